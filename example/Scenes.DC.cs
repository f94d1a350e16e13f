using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        // Double Chance: seats "0".."9" and "00".."99" cloned by GameDCPrint.Init into the trays' "Container"s,
        // row/column group buttons, chips, random buttons, the two-ring wheel (WheelDC), highlight and win dialog.
        static GameObject BuildDC(Transform prefabs)
        {
            GameDCPrint dc = Add<GameDCPrint>(prefabs, "DC");
            Transform root = dc.transform;

            // seat prefabs: assets beside the game's prefab (their clones are the seats)
            dc.singleBetSlotPrefab = DCSeat(prefabs, "DCSingleSeat");
            dc.doubleBetSlotPrefab = DCSeat(prefabs, "DCDoubleSeat");

            // trays, each the parent of its container (ButtonControlDC slides the tray)
            dc.singleBetContainer = Make(Make(root, "singleTray").transform, "Container");
            dc.doubleBetContainer = Make(Make(root, "doubleTray").transform, "Container");

            // group buttons: a row "r" is seats r0..r9, a column "c" is seats 0c..9c
            foreach (bool row in new[] { true, false })
            {
                Transform groups = Make(root, row ? "rows" : "columns").transform;
                for (int i = 0; i < 10; i++)
                {
                    GroupBtnDC group = Add<GroupBtnDC>(groups, i.ToString());
                    group.row = row;
                    group.section = 2;
                    group.gameObject.AddComponent<Image>();
                    group.gameObject.AddComponent<Button>().onClick.AddListener(group.btnClick);
                }
            }

            // chips, first selected at start
            Transform chips = Make(root, "chips").transform;
            int[] amounts = { 1, 5, 10, 50, 100, 500 };
            dc.selectedChip = new GameObject[amounts.Length];
            for (int i = 0; i < amounts.Length; i++)
            {
                HoverButton chip = Add<HoverButton>(chips, "chip" + amounts[i]);
                chip.chips = amounts[i];
                chip.gameObject.AddComponent<Image>();
                chip.gameObject.AddComponent<Button>();
                dc.selectedChip[i] = chip.gameObject;
            }
            dc.chipHighLight = Make(chips, "chipHighLight");

            // play buttons (Init wires them); random bets on 5..75 double seats
            dc.clearBtn = DCButton(root, "clearBtn");
            dc.rebetBtn = DCButton(root, "rebetBtn");
            dc.doubleUpBtn = DCButton(root, "doubleUpBtn");
            dc.removeBtn = DCButton(root, "removeBtn");
            dc.muteButton = DCButton(root, "muteButton");
            dc.infoBtn = DCButton(root, "infoBtn");
            dc.infoBtn.gameObject.AddComponent<Animator>();
            int[] randoms = { 5, 10, 15, 20, 25, 50, 75 };
            dc.secLeftRandom = new Button[randoms.Length];
            for (int i = 0; i < randoms.Length; i++)
            {
                dc.secLeftRandom[i] = DCButton(root, "random" + randoms[i]);
            }

            dc.infoPanel = BuildInfoPanel(root);

            // history strip: 0..9 first digits (with the draw's time), 10..19 second digits
            Transform history = Make(root, "history").transform;
            dc.gamePlayHis = new Text[20];
            dc.spinTime = new Text[10];
            for (int i = 0; i < 20; i++)
            {
                dc.gamePlayHis[i] = Add<Text>(history, (i < 10 ? "first" : "second") + i % 10);
            }
            for (int i = 0; i < 10; i++)
            {
                dc.spinTime[i] = Add<Text>(history, "time" + i);
            }

            // the wheel: centre (animated, child 1 an Image), two rings spun by SpinWheelnew, power badge
            WheelDC wheel = Add<WheelDC>(root, "wheel");
            dc.wheel = wheel.gameObject;
            wheel.centerWheel = Make(wheel.transform, "centerWheel");
            wheel.centerWheel.AddComponent<Animator>();
            Make(wheel.centerWheel.transform, "centre");
            Add<Image>(wheel.centerWheel.transform, "centreGlow");
            DCRing(wheel.transform, "midWheel");
            DCRing(wheel.transform, "innerWheel").gameObject.AddComponent<InnerWheel>();
            wheel.powerSpinImg = Add<Image>(wheel.transform, "powerSpinImg");
            wheel.powerValSprite = new Sprite[5];
            for (int i = 0; i < 5; i++)
            {
                wheel.powerValSprite[i] = new Sprite { name = "power" + (i + 1) };
            }
            wheel.coinPSPrefab = Add<ParticleSystem>(prefabs, "DCCoins").gameObject;

            // highlight of the result: mid and inner digits
            Highlight highlight = Add<Highlight>(root, "highlight");
            dc.highlight = highlight.gameObject;
            highlight.midHighlight = Make(highlight.transform, "midHighlight");
            Add<Text>(highlight.midHighlight.transform, "digit");
            highlight.innerHighlight = Make(highlight.transform, "innerHighlight");
            Add<Text>(highlight.innerHighlight.transform, "digit");
            highlight.HighlightG = Make(highlight.transform, "HighlightG");
            highlight.HighlightG.AddComponent<Animator>();

            // win dialog and trays
            WinDialog win = Add<WinDialog>(root, "winDialog");
            win.winTxt = Add<Text>(win.transform, "winTxt");
            win.winSingleTxt = Add<Text>(win.transform, "winSingleTxt");
            win.winDoubleTxt = Add<Text>(win.transform, "winDoubleTxt");
            dc.winDialogPrefab = win.gameObject;

            ButtonControlDC trays = Add<ButtonControlDC>(root, "buttonControl");
            dc.buttonControl = trays.gameObject;
            trays.single = DCTray(trays.transform, "singleTrayInfo");
            trays.doubles = new[] { DCTray(trays.transform, "doubleTrayInfo"), DCTray(trays.transform, "doubleTrayInfo2") };
            trays.startPos = new[] { Make(trays.transform, "startPos0").transform, Make(trays.transform, "startPos1").transform };
            trays.endPos = new[] { Make(trays.transform, "endPos0").transform, Make(trays.transform, "endPos1").transform };
            trays.BetTrayArrows = new[] { Add<Image>(trays.transform, "arrow0"), Add<Image>(trays.transform, "arrow1") };

            Host.FillPlaceholders(dc.gameObject);
            return dc.gameObject;
        }

        static GameObject DCSeat(Transform prefabs, string name)
        {
            ButtonDC seat = Add<ButtonDC>(prefabs, name);
            seat.gameObject.AddComponent<Image>();
            seat.gameObject.AddComponent<Button>().onClick.AddListener(seat.numberSelection);
            Add<Text>(seat.transform, "label").gameObject.AddComponent<Outline>();
            Add<Text>(seat.transform, "stake");
            Host.FillPlaceholders(seat.gameObject);
            return seat.gameObject;
        }

        static Button DCButton(Transform parent, string name)
        {
            Button button = Add<Button>(parent, name);
            button.gameObject.AddComponent<Image>();
            return button;
        }

        static SpinWheelnew DCRing(Transform wheel, string name)
        {
            SpinWheelnew ring = Add<SpinWheelnew>(wheel, name);
            ring.prize = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            ring.gameItemNumber = new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            ring.animationCurves = new List<AnimationCurve> { new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)) };
            ring.randomTime = 5;
            ring.swNum = 1;
            return ring;
        }

        static buttonTray DCTray(Transform parent, string name)
        {
            buttonTray tray = Add<buttonTray>(parent, name);
            tray.gameObject.AddComponent<Animator>();
            tray.playHightlight = Make(tray.transform, "playHightlight");
            tray.winHightlight = Make(tray.transform, "winHightlight");
            tray.PlayTxt = Add<Text>(tray.transform, "PlayTxt");
            tray.winTxt = Add<Text>(tray.transform, "winTxt");
            return tray;
        }
    }
}
