using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        // Joker: twelve card seats named value digit + suit digit ("00".."23"; values J Q K, suits H S D C, as the
        // code parses them and the server sends its results), the suit rows "AH".."AC" and value columns "AJ".."AK",
        // chips, random bets, the wheel panel (cards "<seat>W", rows, columns), the two-ring wheel, result, history.
        static readonly string[] JJValues = { "J", "Q", "K" }, JJSuits = { "H", "S", "D", "C" };

        static GameObject BuildJJ(Transform prefabs)
        {
            GameJoker game = Add<GameJoker>(prefabs, "JJ");
            Transform t = game.transform;

            // a seat's or group's chip (Init puts one on each as child 3: Image, child 0 Text)
            Image chipV = Add<Image>(prefabs, "JJChip");
            Add<Text>(chipV.transform, "txt");
            game.chipVPrefab = chipV.gameObject;

            // the table: seats (label, card, frame; the chip comes as child 3), suit rows, value columns
            game.betButtonContainer = Make(t, "betButtonContainer").transform;
            game.WheelPanel = Add<Image>(t, "WheelPanel").gameObject;
            Transform cards = Make(game.WheelPanel.transform, "cards").transform;
            game.wheelPanelButtons = new Transform[12];
            for (int v = 0; v < 3; v++)
            {
                for (int s = 0; s < 4; s++)
                {
                    string seat = v.ToString() + s;
                    ButtonJJ button = JJCell<ButtonJJ>(game.betButtonContainer, seat, JJValues[v] + JJSuits[s]);
                    button.gameObject.AddComponent<Button>().onClick.AddListener(button.numberSelection);
                    Transform cell = JJCell<Image>(cards, seat + "W", JJValues[v] + JJSuits[s]).transform;
                    cell.GetChild(1).gameObject.AddComponent<SpriteChangeJJ>();
                    cell.GetChild(1).gameObject.AddComponent<Animator>();
                    game.wheelPanelButtons[v * 4 + s] = cell;
                    button.wheelButton = cell;      // as Init sets it (no placeholder child)
                }
            }
            game.rowButtonPanel = Make(t, "rowButtonPanel").transform;
            game.rowWheelPanel = Make(game.WheelPanel.transform, "rows").transform;
            for (int s = 0; s < 4; s++)
            {
                JJGroup(game.rowButtonPanel, "A" + JJSuits[s], true, s, new[] { "0" + s, "1" + s, "2" + s },
                        JJCell<Image>(game.rowWheelPanel, "A" + JJSuits[s] + "W", JJSuits[s]).transform);
            }
            game.columnButtonPanel = Make(t, "columnButtonPanel").transform;
            game.columnWheelPanel = Make(game.WheelPanel.transform, "columns").transform;
            for (int v = 0; v < 3; v++)
            {
                JJGroup(game.columnButtonPanel, "A" + JJValues[v], false, v, new[] { v + "0", v + "1", v + "2", v + "3" },
                        JJCell<Image>(game.columnWheelPanel, "A" + JJValues[v] + "W", JJValues[v]).transform);
            }
            game.normalSprite = new Sprite { name = "normal" };
            game.betSprite = new Sprite { name = "bet" };
            game.winSprite = new Sprite { name = "win" };

            // chips, ascending (ButtonJJ grades its chip by the seven)
            Transform chips = Make(t, "chips").transform;
            game.selectedChip = Chips(chips, 10, 20, 50, 100, 500, 1000, 5000);

            // play buttons (Init wires them), quit, random bets on 4, 6, 8, 10 cards
            game.clearBtn = ButtonOn(t, "clearBtn");
            game.rebetBtn = ButtonOn(t, "rebetBtn");
            game.doubleUpBtn = ButtonOn(t, "doubleUpBtn");
            game.RemoveBtn = ButtonOn(t, "RemoveBtn");
            game.infoBtn = ButtonOn(t, "infoBtn");
            game.muteBtn = ButtonOn(t, "muteBtn");
            game.muteOn = new Sprite { name = "muteOn" };
            game.muteOff = new Sprite { name = "muteOff" };
            ButtonOn(t, "quitBtn", game.Quit);
            game.secLeftRandom = new Button[4];
            for (int i = 0; i < 4; i++)
            {
                game.secLeftRandom[i] = ButtonOn(t, "random" + (4 + 2 * i));
            }

            // the wheel: animated centre, value ring and suit ring, power-spin badge
            WheelJJ wheel = Add<WheelJJ>(t, "wheel");
            game.wheel = wheel.gameObject;
            wheel.centerWheel = Make(wheel.transform, "centerWheel");
            wheel.centerWheel.AddComponent<Animator>();
            Ring(wheel.transform, "outerWheel", 3);
            Ring(wheel.transform, "midWheel", 4);
            wheel.powerSpinImg = Add<Image>(wheel.transform, "powerSpinImg");
            wheel.powerValSprite = LC12Sprites("power", 5);
            wheel.coinPSPrefab = Add<ParticleSystem>(prefabs, "JJCoins").gameObject;

            HighLightJJ highlight = Add<HighLightJJ>(t, "highlight");
            game.highlight = highlight.gameObject;
            highlight.frame = Make(highlight.transform, "frame");
            highlight.frame.AddComponent<Animator>();
            highlight.HighLightBG = Make(highlight.transform, "HighLightBG");

            // the result card: value and suit sprites
            game.CardValueI = JJSprites(JJValues);
            game.CardSuiteI = JJSprites(JJSuits);
            game.Result = Make(t, "Result").transform;
            Add<Image>(game.Result, "value");
            Add<Image>(game.Result, "suit");

            // history strip, newest first: card (value, suit), bonus badge
            Transform history = Make(t, "history").transform;
            game.gamePlayHis = new Transform[10];
            for (int i = 0; i < game.gamePlayHis.Length; i++)
            {
                Transform row = Make(history, "his" + i).transform;
                Transform card = Make(row, "card").transform;
                Add<Image>(card, "value");
                Add<Image>(card, "suit");
                Add<Image>(row, "bonus");
                game.gamePlayHis[i] = row;
            }

            WinDialog win = Add<WinDialog>(t, "winDialog");
            win.winTxt = Add<Text>(win.transform, "winTxt");
            game.winDialogPrefab = win.gameObject;
            game.infoPanel = BuildInfoPanel(t);

            Host.FillPlaceholders(game.gameObject);
            return game.gameObject;
        }

        // a table or wheel-panel cell: [label (Text)], [card (Image)], [frame]; Init adds the chip as child 3
        static T JJCell<T>(Transform parent, string name, string label) where T : Component
        {
            T cell = Add<T>(parent, name);
            if (cell.GetComponent<Image>() == null)
            {
                cell.gameObject.AddComponent<Image>();
            }
            Add<Text>(cell.transform, "label").text = label;
            Add<Image>(cell.transform, "card");
            Make(cell.transform, "frame");
            return cell;
        }

        static void JJGroup(Transform parent, string name, bool row, int tab, string[] seats, Transform wheelButton)
        {
            GroupButtonJJ group = JJCell<GroupButtonJJ>(parent, name, name);
            group.wheelButton = wheelButton;
            group.row = row;
            group.tab = tab;
            group.ConnectButtons = seats;
            group.gameObject.AddComponent<Button>().onClick.AddListener(group.ClickBtn);
        }

        static Sprite[] JJSprites(string[] names)
        {
            Sprite[] sprites = new Sprite[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                sprites[i] = new Sprite { name = names[i] };
            }
            return sprites;
        }
    }
}
