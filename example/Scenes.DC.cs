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
            dc.singleBetSlotPrefab = Slot<ButtonDC>(prefabs, "DCSingleSeat");
            dc.doubleBetSlotPrefab = Slot<ButtonDC>(prefabs, "DCDoubleSeat");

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
            dc.selectedChip = Chips(chips, 1, 5, 10, 50, 100, 500);
            dc.chipHighLight = Make(chips, "chipHighLight");

            // play buttons (Init wires them); random bets on 5..75 double seats
            dc.clearBtn = ButtonOn(root, "clearBtn");
            dc.rebetBtn = ButtonOn(root, "rebetBtn");
            dc.doubleUpBtn = ButtonOn(root, "doubleUpBtn");
            dc.removeBtn = ButtonOn(root, "removeBtn");
            dc.muteButton = ButtonOn(root, "muteButton");
            dc.infoBtn = ButtonOn(root, "infoBtn");
            dc.infoBtn.gameObject.AddComponent<Animator>();
            int[] randoms = { 5, 10, 15, 20, 25, 50, 75 };
            dc.secLeftRandom = new Button[randoms.Length];
            for (int i = 0; i < randoms.Length; i++)
            {
                dc.secLeftRandom[i] = ButtonOn(root, "random" + randoms[i]);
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

            // the wheel: two rings, the inner one's InnerWheel showing the power spin
            WheelDC wheel = ChanceWheel<WheelDC>(root, "midWheel", "innerWheel");
            dc.wheel = wheel.gameObject;
            wheel.transform.Find("innerWheel").gameObject.AddComponent<InnerWheel>();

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
            trays.single = Tray(trays.transform, "singleTrayInfo");
            trays.doubles = new[] { Tray(trays.transform, "doubleTrayInfo"), Tray(trays.transform, "doubleTrayInfo2") };
            trays.startPos = new[] { Make(trays.transform, "startPos0").transform, Make(trays.transform, "startPos1").transform };
            trays.endPos = new[] { Make(trays.transform, "endPos0").transform, Make(trays.transform, "endPos1").transform };
            trays.BetTrayArrows = new[] { Add<Image>(trays.transform, "arrow0"), Add<Image>(trays.transform, "arrow1") };

            Host.FillPlaceholders(dc.gameObject);
            return dc.gameObject;
        }
    }
}
