using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        // Triple Chance: seats "0".."9" and "00".."99" cloned by Game.Init into the trays' "Container"s, seats
        // "000".."999" into the ten tabs "N00Pan/InnerFrame" of "Triple" (with their headers and row/column groups),
        // chips, random buttons, the three-ring wheel, highlight, win dialog and the trays' play/win captions.
        static GameObject BuildTC(Transform prefabs)
        {
            Game tc = Add<Game>(prefabs, "TC");
            Transform root = tc.transform;

            // seat prefabs: assets beside the game's prefab (their clones are the seats)
            tc.singleBetSlotPrefab = Slot<UISetup>(prefabs, "TCSingleSeat");
            tc.doubleBetSlotPrefab = Slot<UISetup>(prefabs, "TCDoubleSeat");
            tc.tripleBetSlotPrefab = Slot<UISetup>(prefabs, "TCTripleSeat");

            // trays, each the parent of its container (ButtonControl slides the tray); doubles' row/column groups
            tc.singleBetContainer = Make(Make(root, "singleTray").transform, "Container");
            Transform doubleTray = Make(root, "doubleTray").transform;
            tc.doubleBetContainer = Make(doubleTray, "Container");
            TCGroups(doubleTray, 2, 0);

            // "Triple": ten tabs of a hundred seats each, their headers (a click switches tab) and groups
            tripleNumberPanelSwitch triple = Add<tripleNumberPanelSwitch>(root, "Triple");
            tc.tripleBetContainer = triple.gameObject;
            tc.rightPanel = triple.gameObject;
            triple.tripleNumberPan = new GameObject[10];
            triple.tripleBetTabHeader = new Button[10];
            for (int k = 0; k < 10; k++)
            {
                string seat = (k * 100).ToString("D3");
                Button header = ButtonOn(triple.transform, "tab" + seat);
                header.onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), header, ((Action<Button>)TCTabClick).Method));
                header.gameObject.AddComponent<Tab>();
                Text label = Add<Text>(header.transform, "label");
                label.text = seat;
                label.gameObject.AddComponent<Shadow>();
                triple.tripleBetTabHeader[k] = header;
                triple.tripleNumberPan[k] = Make(triple.transform, seat + "Pan");
                Make(triple.tripleNumberPan[k].transform, "InnerFrame");
                TCGroups(triple.tripleNumberPan[k].transform, 3, k);
            }

            // chips, first selected at start
            Transform chips = Make(root, "chips").transform;
            tc.selectedChip = Chips(chips, 1, 5, 10, 50, 100, 500);

            // play buttons (Init wires them); random bets on 5..75 doubles (left) and 5..100 triples of the tab (right)
            tc.clearBtn = ButtonOn(root, "clearBtn");
            tc.rebetBtn = ButtonOn(root, "rebetBtn");
            tc.doubleUpBtn = ButtonOn(root, "doubleUpBtn");
            tc.RemoveBtn = ButtonOn(root, "RemoveBtn");
            tc.infoBtn = ButtonOn(root, "infoBtn");
            tc.muteButton = ButtonOn(root, "muteButton");
            int[] left = { 5, 10, 15, 20, 25, 50, 75 }, right = { 5, 10, 15, 20, 25, 50, 100 };
            tc.secLeftRandom = new Button[7];
            tc.secRightRandom = new Button[7];
            for (int i = 0; i < 7; i++)
            {
                tc.secLeftRandom[i] = ButtonOn(root, "left" + left[i]);
                tc.secRightRandom[i] = ButtonOn(root, "right" + right[i]);
            }

            // history strip: 0..9 outer digits, 10..19 mid digits, 20..29 inner digits, newest first
            Transform history = Make(root, "history").transform;
            tc.gamePlayHis = new Text[30];
            for (int i = 0; i < 30; i++)
            {
                tc.gamePlayHis[i] = Add<Text>(history, new[] { "outer", "mid", "inner" }[i / 10] + i % 10);
            }

            // the wheel: three rings
            tc.wheel = ChanceWheel<Wheel>(root, "outerWheel", "midWheel", "innerWheel").gameObject;

            // highlight of the result: HighlightG's three digits, the animated frame
            Highlight highlight = Add<Highlight>(root, "highlight");
            tc.highlight = highlight.gameObject;
            highlight.HighlightG = Make(highlight.transform, "HighlightG");
            foreach (string digit in new[] { "outer", "mid", "inner" })
            {
                Add<Text>(highlight.HighlightG.transform, digit);
            }
            highlight.frame = Make(highlight.transform, "frame");
            highlight.frame.AddComponent<Animator>();
            highlight.frame.AddComponent<Image>();

            tc.winDialogPrefab = Add<WinDialog>(root, "winDialog").gameObject;
            tc.infoPanel = BuildInfoPanel(root);

            // trays' captions (play and win by section) and the tray slides
            ButtonControl trays = Add<ButtonControl>(root, "buttonControl");
            tc.buttonControl = trays.gameObject;
            trays.single = Tray(trays.transform, "single");
            trays.doubles = new[] { Tray(trays.transform, "double0"), Tray(trays.transform, "double1") };
            trays.triple = new[] { Tray(trays.transform, "triple0"), Tray(trays.transform, "triple1"), Tray(trays.transform, "triple2") };
            for (int i = 0; i < 3; i++)
            {
                trays.startPos[i] = Make(trays.transform, "startPos" + i).transform;
                trays.endPos[i] = Make(trays.transform, "endPos" + i).transform;
                trays.BetButtons[i] = Make(trays.transform, "betButton" + i);
                trays.BetTrayArrows[i] = Add<Image>(trays.transform, "arrow" + i);
            }
            trays.singleBetClose = new[] { Make(trays.transform, "singleBetClose0"), Make(trays.transform, "singleBetClose1") };

            Host.FillPlaceholders(tc.gameObject);
            return tc.gameObject;
        }

        // row "r" groups seats r0..r9, column "c" groups seats 0c..9c (of the tab, for triples)
        static void TCGroups(Transform parent, int section, int tab)
        {
            foreach (bool row in new[] { true, false })
            {
                Transform groups = Make(parent, row ? "rows" : "columns").transform;
                for (int i = 0; i < 10; i++)
                {
                    GroupBtnScript group = Add<GroupBtnScript>(groups, i.ToString());
                    group.row = row;
                    group.section = section;
                    group.tab = tab;
                    group.gameObject.AddComponent<Image>();
                    group.gameObject.AddComponent<Button>().onClick.AddListener(group.btnClick);
                }
            }
        }

        // a header's click: the Inspector's panSwitcher(its index) call, bound to the header so that clones call their own
        static void TCTabClick(Button header)
        {
            tripleNumberPanelSwitch triple = header.GetComponentInParent<tripleNumberPanelSwitch>();
            triple.panSwitcher(Array.IndexOf(triple.tripleBetTabHeader, header));
        }
    }
}
