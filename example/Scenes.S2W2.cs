using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        // Spin to Win 2 (GameSpin2): seats "0".."9" under "BetContainer" (where GameController finds them), chips,
        // LOWER/HIGHER/EVENS/ODDS, the wheel carrying Wheel and its "innerWheel", a history strip of 10; the seat
        // prefab (root Image, UISetup; [number], [chips (Animator) [chipsTxt (Outline)]]) lies beside the game's.
        static GameObject BuildS2W2(Transform prefabs)
        {
            GameSpin2 game = Add<GameSpin2>(prefabs, "S2W2");
            Transform t = game.transform;

            UISetup seat = Add<UISetup>(prefabs, "S2W2Seat");
            seat.gameObject.AddComponent<Image>();
            seat.gameObject.AddComponent<Button>().onClick.AddListener(seat.numberSelection);
            Add<Text>(seat.transform, "number");
            Transform chips = Add<Animator>(seat.transform, "chips").transform;
            Add<Text>(chips, "chipsTxt").gameObject.AddComponent<Outline>();
            seat.ChipContainer = Make(seat.transform, "ChipContainer");
            Host.FillPlaceholders(seat.gameObject);
            game.singleBetSlotPrefab = seat.gameObject;
            game.singleBetContainer = Make(t, "BetContainer");
            game.singleBetContainer.AddComponent<GridLayoutGroup>();

            game.betBtn = S2W2Button(t, "betBtn", true);
            game.clearBtn = S2W2Button(t, "clearBtn", true);
            game.rebetBtn = S2W2Button(t, "rebetBtn", true);
            game.takeButton = S2W2Button(t, "takeButton", true);
            game.infoBtn = S2W2Button(t, "infoBtn");
            game.doubleUpBtn = S2W2Button(t, "doubleUpBtn");
            game.oddsBtn = S2W2Button(t, "oddsBtn");
            game.evensBtn = S2W2Button(t, "evensBtn");
            game.exitButton = S2W2Button(t, "exitButton");
            game.cancelOnebetButton = S2W2Button(t, "cancelOnebetButton");
            game.lowerBtn = S2W2Button(t, "lowerBtn");
            game.higherBtn = S2W2Button(t, "higherBtn");

            GameObject timer = Make(t, "timer");
            timer.AddComponent<Animator>();
            timer.AddComponent<Image>();
            game.txtTimer = Add<Text>(timer.transform, "txtTimer");

            Transform chipBar = Make(t, "chips").transform;
            game.selectedChip = new[] { 1, 5, 10, 50, 100 }.Select(amount =>
            {
                HoverButton chip = Add<HoverButton>(chipBar, "chip" + amount);
                chip.chips = amount;
                chip.gameObject.AddComponent<Image>();
                chip.gameObject.AddComponent<Button>();
                return chip.gameObject;
            }).ToArray();
            game.secLeftRandom = Enumerable.Range(1, 4).Select(i => S2W2Button(t, "random" + i)).ToArray();

            game.wheel = Make(t, "wheel");
            Wheel wheel = game.wheel.AddComponent<Wheel>();
            wheel.centerWheel = Make(game.wheel.transform, "centerWheel");
            wheel.centerWheel.AddComponent<Animator>();
            Make(wheel.centerWheel.transform, "idle");
            Add<Animator>(wheel.centerWheel.transform, "spin");
            wheel.coinPSPrefab = Add<ParticleSystem>(game.wheel.transform, "coinPS").gameObject;
            SpinWheelnew inner = Add<SpinWheelnew>(game.wheel.transform, "innerWheel");
            inner.prize = Enumerable.Range(0, 10).ToList();
            inner.gameItemNumber = Enumerable.Range(0, 10).ToArray();
            inner.animationCurves = new List<AnimationCurve> { new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)) };
            inner.randomTime = 5;
            inner.swNum = 1;

            game.winDialogPrefab = Make(t, "winDialog");
            game.winDialogPrefab.AddComponent<WinDialog>();
            game.winDialogPrefab.AddComponent<Animator>();
            game.infoPanel = BuildInfoPanel(t);
            game.infoPanel.SetActive(false);
            game.autoClaimCheckBox = Add<Toggle>(t, "autoClaim");
            game.highlight = Add<Highlight>(t, "highlight").gameObject;

            game.gamePlayHis = Enumerable.Range(0, 10).Select(i =>
            {
                GameObject his = Make(t, "history" + i);
                his.AddComponent<Image>();
                Add<Text>(his.transform, "number");
                Make(his.transform, "frame");
                Add<Text>(his.transform, "time");
                return his;
            }).ToArray();
            game.scoreCardColors = Enumerable.Range(0, 10).Select(i => new Color(i / 10f, 0.5f, 1 - i / 10f, 1)).ToArray();

            Host.FillPlaceholders(game.gameObject);
            return game.gameObject;
        }

        // blink: child 0 with the Animator and Image that EnableBlink/DisableBlink switch
        static Button S2W2Button(Transform parent, string name, bool blink = false)
        {
            Button button = Add<Button>(parent, name);
            button.gameObject.AddComponent<Image>();
            if (blink)
            {
                Add<Animator>(button.transform, "blink").gameObject.AddComponent<Image>();
            }
            return button;
        }
    }
}
