using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        // Roulette RT2 (GameR2): table cells "0".."37" (37 is 00), group seats, chips, the wheel with the ball's
        // landing places on its orbit, the second wheel's result images and the history panel.
        static GameObject BuildRT2(Transform prefabs)
        {
            GameObject root = Make(prefabs, "RT2");
            GameR2 game = root.AddComponent<GameR2>();

            // the table: each BetButton sits in a cell whose Image marks a bet ("0": the cell's child 1);
            // the button's child 0 is its label
            game.buttonContainer = Make(root.transform, "table").transform;
            game.BetButtons = new Button[38];
            for (int i = 0; i < 38; i++)
            {
                GameObject cell = Make(game.buttonContainer, "cell" + i);
                cell.AddComponent<Image>();
                Button button = Add<Button>(cell.transform, i.ToString());
                button.gameObject.AddComponent<Image>();
                Add<Text>(button.transform, "label").text = i == 37 ? "00" : i.ToString();
                if (i == 0)
                {
                    Add<Image>(cell.transform, "zeroMark");
                }
                game.BetButtons[i] = button;
            }

            // chips (each one's sprite colours the chips of its value)
            Transform chips = Make(root.transform, "chips").transform;
            int[] values = { 5, 10, 50, 100, 500, 1000 };
            game.selectedChip = new GameObject[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                Button chip = Add<Button>(chips, "chip" + values[i]);
                chip.gameObject.AddComponent<Image>().sprite = new Sprite { name = "chip" + values[i] };
                chip.gameObject.AddComponent<HoverButton>().chips = values[i];
                game.selectedChip[i] = chip.gameObject;
            }

            // the bet chip (an asset beside the game): child 0 its value, child 1/0/0 the sum shown on the table
            GameObject betChip = Make(prefabs, "RT2BetChip");
            betChip.AddComponent<Image>();
            BetChip chipScript = betChip.AddComponent<BetChip>();
            Add<Text>(betChip.transform, "value");
            chipScript.chipHighLightTxt = Add<Text>(Make(Make(betChip.transform, "sum").transform, "bg").transform, "sumTxt");
            game.betChipPrefab = betChip;

            // the wheel: the ball lands on placeHolders[number], on the ball's last circle (radius 200)
            WheelR2 wheel = Add<WheelR2>(root.transform, "wheel");
            wheel.mDFT = 10;
            wheel.placeHolders = new Transform[38];
            for (int i = 0; i < 38; i++)
            {
                Transform place = Make(wheel.transform, "place" + i).transform;
                float angle = 2 * (float)System.Math.PI * i / 38;
                place.localPosition = new Vector3(Mathf.Cos(angle) * 200, Mathf.Sin(angle) * 200, 0);
                wheel.placeHolders[i] = place;
            }
            wheel.Ball1 = Add<BallR2>(wheel.transform, "ball").transform;
            game.wheel = wheel.gameObject;

            SecondWheelSpinner second = Add<SecondWheelSpinner>(root.transform, "secondWheel");
            second.spinnerImage = Add<Image>(second.transform, "spinnerImage");
            second.resultImages = new Sprite[38];
            for (int i = 0; i < 38; i++)
            {
                second.resultImages[i] = new Sprite { name = "result" + (i == 37 ? "00" : i.ToString()) };
            }
            game.secondSpinWheel = second;

            // the strip of the last results
            Transform strip = Make(root.transform, "history").transform;
            game.gamePlayHis = new Text[10];
            for (int i = 0; i < 10; i++)
            {
                game.gamePlayHis[i] = Add<Text>(strip, "his" + i);
            }

            // the history panel (info button), its rows made from a row asset; its close hides it
            GameHistoryPanel panel = Add<GameHistoryPanel>(root.transform, "gameHistoryPanel");
            LastGameHistory row = Add<LastGameHistory>(prefabs, "RT2HistoryRow");
            Host.FillPlaceholders(row.gameObject);
            panel.historyPrefab = row.gameObject;
            panel.historyContent = Make(panel.transform, "content").transform;
            InfoWire(Add<Button>(panel.transform, "closeBtn"), InfoCloseParent);
            game.gameHistoryPanel = panel.gameObject;

            Host.FillPlaceholders(betChip);
            Host.FillPlaceholders(root);

            // the seats come after the placeholders: BetButton.wheelPlaceHolder stays null (RT1's wheel markers)
            foreach (Button button in game.BetButtons)
            {
                button.gameObject.AddComponent<BetButton>();
            }

            // group seats: name, type, numbers covered
            Transform groups = Make(root.transform, "groups").transform;
            RouletteGroup(groups, "1-12", ButtonConnecter.GroupBetType.C1, Seats(1, 12, 1)).isButtonGroup = true;
            RouletteGroup(groups, "13-24", ButtonConnecter.GroupBetType.C2, Seats(13, 24, 1)).isButtonGroup = true;
            RouletteGroup(groups, "25-36", ButtonConnecter.GroupBetType.C3, Seats(25, 36, 1)).isButtonGroup = true;
            RouletteGroup(groups, "row1", ButtonConnecter.GroupBetType.R1, Seats(1, 34, 3)).isButtonGroup = true;
            RouletteGroup(groups, "row2", ButtonConnecter.GroupBetType.R2, Seats(2, 35, 3)).isButtonGroup = true;
            RouletteGroup(groups, "row3", ButtonConnecter.GroupBetType.R3, Seats(3, 36, 3)).isButtonGroup = true;
            RouletteGroup(groups, "1-18", ButtonConnecter.GroupBetType.FH, Seats(1, 18, 1)).isButtonGroup = true;
            RouletteGroup(groups, "19-36", ButtonConnecter.GroupBetType.SH, Seats(19, 36, 1)).isButtonGroup = true;
            RouletteGroup(groups, "EVEN", ButtonConnecter.GroupBetType.EVEN, Seats(2, 36, 2)).isButtonGroup = true;
            RouletteGroup(groups, "ODD", ButtonConnecter.GroupBetType.ODD, Seats(1, 35, 2)).isButtonGroup = true;
            RouletteGroup(groups, "RED", ButtonConnecter.GroupBetType.RED, game.redButtonID).isButtonGroup = true;
            RouletteGroup(groups, "BLACK", ButtonConnecter.GroupBetType.BLACK, game.blackButtonID).isButtonGroup = true;
            RouletteGroup(groups, "0-00", ButtonConnecter.GroupBetType.Connecter, new[] { "0", "37" }).isButtonGroup = true;
            return root;
        }
    }
}
