/*
 * Builds the Spin to Win prefab. It makes the seat asset first, then the game's containers,
 * buttons, timer, chip bar, wheel, highlight, win dialog, history strip and info panel, assigning
 * each into GameSpinPrint fields. A single Host.FillPlaceholders over the root runs at the end.
 * BuildS2WSeat makes the seat beside the game's prefab under `prefabs` and fills it on its own,
 * since the root's fill does not reach it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        // Spin to Win: GameSpinPrint with its seats "0".."9" (made by Init from the seat prefab), chips, buttons, wheel and history strip.
        static GameObject BuildS2W(Transform prefabs)
        {
            GameObject root = Make(prefabs, "S2W");
            GameSpinPrint game = root.AddComponent<GameSpinPrint>();
            game.singleBetSlotPrefab = BuildS2WSeat(prefabs);
            // BetContainer is left empty here; its GridLayoutGroup lays out whatever seats are put
            // into it.
            game.singleBetContainer = Make(root.transform, "BetContainer");
            game.singleBetContainer.AddComponent<GridLayoutGroup>();
            game.betSlotInfoLayer = Make(root.transform, "betSlotInfoLayer");

            // Init wires the buttons (the others are placeholders named after their fields); those that blink
            // carry their blink as child 0; the random bet buttons (2, 4, 6, 8 seats) show a sprite
            game.betBtn = BlinkButton(root.transform, "betBtn");
            game.clearBtn = BlinkButton(root.transform, "clearBtn");
            game.rebetBtn = BlinkButton(root.transform, "rebetBtn");
            game.takeButton = BlinkButton(root.transform, "takeButton");
            // The four random buttons, randomBtn1..randomBtn4, come from ButtonOn and so have no
            // blink child.
            game.secLeftRandom = new Button[4];
            for (int i = 0; i < game.secLeftRandom.Length; i++)
            {
                game.secLeftRandom[i] = ButtonOn(root.transform, "randomBtn" + (i + 1));
            }

            // the timer's frame blinks
            GameObject timer = Make(root.transform, "timer");
            timer.AddComponent<Animator>();
            timer.AddComponent<Image>();
            game.txtTimer = Add<Text>(timer.transform, "txtTimer");

            // chips
            GameObject chips = Make(root.transform, "chips");
            game.selectedChip = Chips(chips.transform, 1, 5, 10, 50, 100, 500);
            // chipHighLight is made after the six chips, so it is the bar's last child. The chips
            // keep indexes 0..5 in the order 1, 5, 10, 50, 100, 500.
            game.chipHighLight = Make(chips.transform, "chipHighLight");

            // the wheel: WheelSTW, its spinning "innerWheel" (SpinWheelnew) and the centre
            WheelSTW wheel = Add<WheelSTW>(root.transform, "wheel");
            game.wheel = wheel.gameObject;
            // There is one box sprite. The power sprites are named power1x..power5x, so index i
            // holds power i + 1.
            wheel.boxSprites = new[] { new Sprite { name = "box" } };
            wheel.powerValSprite = new Sprite[5];
            for (int i = 0; i < wheel.powerValSprite.Length; i++)
            {
                wheel.powerValSprite[i] = new Sprite { name = "power" + (i + 1) + "x" };
            }
            wheel.powerSpinImg = Add<Image>(wheel.transform, "powerSpinImg");
            // The coin particle system sits inside the wheel here, whereas ChanceWheel puts it
            // beside the game's prefab.
            wheel.coinPSPrefab = Add<ParticleSystem>(wheel.transform, "coinPS").gameObject;
            wheel.centerWheel = Add<Animator>(wheel.transform, "centerWheel").gameObject;
            // Ring gives innerWheel prize and gameItemNumber 0..9, one linear curve, randomTime 5
            // and swNum 1. Its child "innerWheelAnim" carries InnerWheelSTW.
            SpinWheelnew spin = Ring(wheel.transform, "innerWheel", 10);
            Add<InnerWheelSTW>(spin.transform, "innerWheelAnim");

            Highlight highlight = Add<Highlight>(root.transform, "highlight");
            game.highlight = highlight.gameObject;
            highlight.frame = Make(highlight.transform, "frame");
            highlight.frame.AddComponent<Image>();
            highlight.frame.AddComponent<Animator>();

            WinDialog win = Add<WinDialog>(root.transform, "winDialog");
            win.gameObject.AddComponent<Animator>();
            game.winDialogPrefab = win.gameObject;

            // history strip: newest first, each cell [number, power, time]
            GameObject history = Make(root.transform, "history");
            game.gamePlayHis = new GameObject[10];
            game.scoreCardColors = new Color[10];
            for (int i = 0; i < game.gamePlayHis.Length; i++)
            {
                GameObject cell = Make(history.transform, "cell" + i);
                cell.AddComponent<Image>();
                Add<Text>(cell.transform, "number");
                Make(cell.transform, "power");
                Add<Text>(cell.transform, "time");
                game.gamePlayHis[i] = cell;
                // The colours alternate by index: even cells are white and odd cells are red, so
                // cell0 is white and cell1 is red.
                game.scoreCardColors[i] = i % 2 == 0 ? Color.white : Color.red;
            }

            game.infoPanel = BuildInfoPanel(root.transform);

            // The fill runs once, after every child above has been made.
            Host.FillPlaceholders(root);
            return root;
        }

        // a seat: [chips label [amount]], [number plate (Image, Animator) [number (Text, Outline)]]; a click bets on it
        static GameObject BuildS2WSeat(Transform prefabs)
        {
            // The seat's root holds UISetup, Image and Button. Its child 0 is "chipsLabel" and its
            // child 1 is "plate".
            UISetup seat = Add<UISetup>(prefabs, "S2WSeat");
            seat.gameObject.AddComponent<Image>();
            Button button = seat.gameObject.AddComponent<Button>();
            button.onClick.AddListener(seat.numberSelection);
            GameObject label = Make(seat.transform, "chipsLabel");
            Add<Text>(label.transform, "amount");
            GameObject plate = Make(seat.transform, "plate");
            plate.AddComponent<Image>();
            plate.AddComponent<Animator>();
            Text number = Add<Text>(plate.transform, "number");
            number.gameObject.AddComponent<Outline>();
            Host.FillPlaceholders(seat.gameObject);
            return seat.gameObject;
        }
    }
}
