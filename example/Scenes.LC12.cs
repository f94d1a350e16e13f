using Aptitude;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        // Lucky 12: twelve seats "00".."23" (3 rows of 4), the row groups R1..R3, RED/BLACK/ODD/EVEN, chips,
        // the spin panel "W00".."W23", the result and a history strip of 10, ticket claim and auto claim.
        static GameObject BuildLC12(Transform prefabs)
        {
            GameLC12 game = Add<GameLC12>(prefabs, "LC12");
            Transform t = game.transform;

            // seats: child 1 shows the stake in its child 0
            game.betButtonContainer = Make(t, "betButtonContainer").transform;
            game.betButtonContainer.gameObject.AddComponent<GridLayoutGroup>();
            game.betButtons = new Button[game.betButtonKeys.Length];
            for (int i = 0; i < game.betButtonKeys.Length; i++)
            {
                ButtonLC12 seat = Add<ButtonLC12>(game.betButtonContainer, game.betButtonKeys[i]);
                seat.gameObject.AddComponent<Image>();
                Button button = seat.gameObject.AddComponent<Button>();
                button.onClick.AddListener(seat.numberSelection);
                Add<Text>(seat.transform, "number").text = game.betButtonKeyValues[i];
                Add<Text>(Add<Image>(seat.transform, "stake").transform, "value");
                game.betButtons[i] = button;
            }

            // row groups: child 0 lights when every seat of the row has a bet; child 3 and the chip show the stake
            game.rowButtonPanel = Make(t, "rowButtonPanel").transform;
            for (int r = 0; r < 3; r++)
            {
                GroupBtnLC group = Add<GroupBtnLC>(game.rowButtonPanel, "R" + (r + 1));
                group._groupType = (GroupBtnLC.GroupType)r;
                group.ConnectButtons = new[] { r + "0", r + "1", r + "2", r + "3" };
                Add<Text>(Add<Image>(group.transform, "total").transform, "txt");
                Make(group.transform, "label1");
                Make(group.transform, "label2");
                Add<Text>(Add<Image>(group.transform, "play").transform, "txt");
            }
            // the groups' chip (GameLC12.Init puts one on each group)
            Image betChip = Add<Image>(t, "betChip");
            betChip.enabled = false;
            Add<Text>(betChip.transform, "txt");
            game.betChipPrefab = betChip.gameObject;

            // GameLC12.Init wires these
            game.redButton = Add<Button>(t, "RED");
            game.blackButton = Add<Button>(t, "BLACK");
            game.oddButton = Add<Button>(t, "ODD");
            game.evenButton = Add<Button>(t, "EVEN");
            ButtonOn(t, "quitBtn", game.Quit);

            // chips: each a HoverButton with its amount
            Transform chips = Make(t, "chips").transform;
            game.selectedChip = Chips(chips, 10, 20, 50, 100, 500);

            // random bets on 4, 6, 8, 10 seats
            game.secLeftRandom = new Button[4];
            for (int i = 0; i < 4; i++)
            {
                game.secLeftRandom[i] = Add<Button>(t, "random" + (4 + 2 * i));
            }

            // the spin panel: panels go off one by one until the result is left
            SpinPanelLC spin = Add<SpinPanelLC>(t, "wheelSpinpanel");
            spin.gameObject.AddComponent<Image>();
            Make(spin.transform, "grid").AddComponent<GridLayoutGroup>();
            spin.spinButtons = new GameObject[game.betButtonKeys.Length];
            for (int i = 0; i < game.betButtonKeys.Length; i++)
            {
                spin.spinButtons[i] = Add<Image>(spin.transform.GetChild(0), "W" + game.betButtonKeys[i]).gameObject;
            }
            game.wheelSpinpanel = spin.gameObject;

            game.numberIcons = LC12Sprites("icon", 12);
            game.numbersSprite = LC12Sprites("number", 12);
            game.powerValSprite = LC12Sprites("power", 5);

            // history strip, newest first: number icon, bonus, number, time
            game.gamePlayHis = new Transform[10];
            Transform history = Make(t, "history").transform;
            for (int i = 0; i < game.gamePlayHis.Length; i++)
            {
                Transform row = Add<Image>(history, "his" + i).transform;
                Add<Image>(row, "icon");
                Add<Image>(row, "bonus");
                Add<Text>(row, "number");
                Add<Text>(row, "time");
                game.gamePlayHis[i] = row;
            }

            game.winDialogPrefab = Add<WinDialog>(t, "winDialog").gameObject;
            game.windialog2X = Add<Windialog2X>(t, "windialog2X").gameObject;
            game.windialog2X.SetActive(false);
            game.windialog2X.GetComponent<Windialog2X>().powerSpinImages = LC12Sprites("power2x", 4);

            game.infoPanel = BuildInfoPanel(t);

            game.claimTicketIF = Add<InputField>(t, "claimTicketIF");
            ButtonOn(t, "claimBtn", game.Claim);
            game.autoClaim = Add<Toggle>(t, "autoClaim");
            // as the Inspector wires it to the screen's AutoClaimToggle (a lambda would reach the prefab, not the clone)
            game.autoClaim.onValueChanged.AddListener(on => UIManager.Instance.game.GetComponent<GameLC12>().AutoClaimToggle());

            Host.FillPlaceholders(game.gameObject);
            return game.gameObject;
        }

        static Sprite[] LC12Sprites(string name, int count)
        {
            Sprite[] sprites = new Sprite[count];
            for (int i = 0; i < count; i++)
            {
                sprites[i] = new Sprite { name = name + i };
            }
            return sprites;
        }
    }
}
