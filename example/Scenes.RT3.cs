using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        // Roulette RT3: table cells (glow + BetButton "0".."37", 37 = 00), group spots, chips, the wheel panel with
        // WheelR3 (place holders "P0".."P37" on the ball's last circle), the piller and the play buttons with blink children.
        static GameObject BuildRT3(Transform prefabs)
        {
            GameObject root = Make(prefabs, "RT3");
            GameR3 game = root.AddComponent<GameR3>();

            GameObject chip = Make(prefabs, "RT3BetChip");
            chip.AddComponent<Image>();
            chip.AddComponent<BetChip>();
            Add<Text>(chip.transform, "value");
            game.betChipPrefab = chip;

            // the table and the chips are filled in after the placeholders: BetButton and ButtonConnecter find their
            // chipV and wheelPlaceHolder at Start (a placeholder would stand for a wheel marker that RT3 has not)
            Transform table = Make(root.transform, "table").transform;
            game.buttonContainer = table;
            game.BetButtons = new Button[38];
            Transform chips = Make(root.transform, "chips").transform;
            int[] values = { 10, 50, 100, 500, 1000 };
            game.selectedChip = new GameObject[values.Length];

            Transform buttons = Make(root.transform, "buttons").transform;
            game.clearBtn = Blinking(buttons, "clearBtn");
            game.repeatBtn = Blinking(buttons, "repeatBtn");
            game.betButton = Blinking(buttons, "betBtn");
            game.doubleBtn = Blinking(buttons, "doubleBtn");
            game.infoBtn = Blinking(buttons, "infoBtn");
            game.refreshBtn = Blinking(buttons, "refreshBtn");
            game.exitBtn = Blinking(buttons, "exitBtn");
            game.muteBtn = Blinking(buttons, "muteBtn");
            game.takeBtn = Blinking(buttons, "takeBtn");

            game.TimerImage = Add<Image>(root.transform, "TimerImage");
            Add<Image>(game.TimerImage.transform, "blink").gameObject.AddComponent<Animator>();

            game.gamePlayHis = new Text[10];
            Transform history = Make(root.transform, "history").transform;
            for (int i = 0; i < game.gamePlayHis.Length; i++) game.gamePlayHis[i] = Add<Text>(history, "his" + i);

            Transform panel = Make(root.transform, "wheelPanel").transform;
            panel.gameObject.AddComponent<CanvasGroup>();
            WheelR3 wheel = Add<WheelR3>(panel, "wheel");
            game.wheel = wheel.gameObject;
            wheel.mDFT = 10;
            wheel.placeHolders = new Transform[38];
            for (int n = 0; n < 38; n++)
            {
                float a = n * 2 * (float)System.Math.PI / 38;
                wheel.placeHolders[n] = Make(wheel.transform, "P" + n).transform;
                wheel.placeHolders[n].localPosition = new Vector3(Mathf.Sin(a) * 200, Mathf.Cos(a) * 200, 0);
            }
            wheel.Ball1 = Add<BallR3>(wheel.transform, "ball").transform;
            wheel.wheelImage = Add<Image>(panel, "wheelImage").gameObject;

            game.pillerAnim = Add<Animator>(root.transform, "piller");
            game.pillerAnim.gameObject.AddComponent<PillerController>();

            Host.FillPlaceholders(root);

            for (int n = 0; n < 38; n++)
            {
                Transform cell = Make(table, "cell" + n).transform;
                Add<Image>(cell, "glow").gameObject.AddComponent<Animator>();
                Button button = Add<Button>(cell, n.ToString());
                button.gameObject.AddComponent<Image>();
                button.gameObject.AddComponent<BetButton>();
                Add<Text>(button.transform, "label").text = n == 37 ? "00" : n.ToString();
                game.BetButtons[n] = button;
            }
            Group(table, "1st12", ButtonConnecter.GroupBetType.R1, Range(1, 12, 1));
            Group(table, "2nd12", ButtonConnecter.GroupBetType.R2, Range(13, 24, 1));
            Group(table, "3rd12", ButtonConnecter.GroupBetType.R3, Range(25, 36, 1));
            Group(table, "col1", ButtonConnecter.GroupBetType.C1, Range(1, 34, 3));
            Group(table, "col2", ButtonConnecter.GroupBetType.C2, Range(2, 35, 3));
            Group(table, "col3", ButtonConnecter.GroupBetType.C3, Range(3, 36, 3));
            Group(table, "1to18", ButtonConnecter.GroupBetType.FH, Range(1, 18, 1));
            Group(table, "19to36", ButtonConnecter.GroupBetType.SH, Range(19, 36, 1));
            Group(table, "even", ButtonConnecter.GroupBetType.EVEN, Range(2, 36, 2));
            Group(table, "odd", ButtonConnecter.GroupBetType.ODD, Range(1, 35, 2));
            Group(table, "red", ButtonConnecter.GroupBetType.RED, game.redButtonID);
            Group(table, "black", ButtonConnecter.GroupBetType.BLACK, game.blackButtonID);
            Group(table, "1-2", ButtonConnecter.GroupBetType.Connecter, new[] { "1", "2" });
            Group(table, "1-2-4-5", ButtonConnecter.GroupBetType.Connecter, new[] { "1", "2", "4", "5" });

            for (int i = 0; i < values.Length; i++)
            {
                Button button = Add<Button>(chips, "chip" + values[i]);
                button.gameObject.AddComponent<Image>();
                button.gameObject.AddComponent<HoverButton>().chips = values[i];
                game.selectedChip[i] = button.gameObject;
            }

            return root;

            // (local helpers: the other games' builders share this partial class)
            static string[] Range(int from, int to, int step)
            {
                var seats = new System.Collections.Generic.List<string>();
                for (int n = from; n <= to; n += step) seats.Add(n.ToString());
                return seats.ToArray();
            }

            static void Group(Transform parent, string name, ButtonConnecter.GroupBetType type, string[] seats)
            {
                ButtonConnecter group = Add<ButtonConnecter>(parent, name);
                group.gameObject.AddComponent<Image>();
                group._groupBetTypes = type;
                group.ConnectButtons = seats;
            }

            // a play button whose child 0 blinks (Animator + Image); GameR3.Init wires its onClick
            static Button Blinking(Transform parent, string name)
            {
                Button button = Add<Button>(parent, name);
                button.gameObject.AddComponent<Image>();
                Add<Image>(button.transform, "blink").gameObject.AddComponent<Animator>();
                return button;
            }
        }
    }
}
