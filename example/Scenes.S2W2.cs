/*
 * Builds the Spin to Win 2 prefab with GameSpin2 on its root. It first makes and fills the seat
 * asset, then the buttons, timer, chips, random buttons, wheel, win dialog, info panel, auto-claim
 * toggle, highlight and ten history cells. The root's placeholders are filled last.
 */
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
            // The root is made by Add, so GameSpin2 sits on it directly; t is its transform and
            // the parent of everything below.
            GameSpin2 game = Add<GameSpin2>(prefabs, "S2W2");
            Transform t = game.transform;

            UISetup seat = Add<UISetup>(prefabs, "S2W2Seat");
            seat.gameObject.AddComponent<Image>();
            seat.gameObject.AddComponent<Button>().onClick.AddListener(seat.numberSelection);
            Add<Text>(seat.transform, "number");
            Transform chips = Add<Animator>(seat.transform, "chips").transform;
            Add<Text>(chips, "chipsTxt").gameObject.AddComponent<Outline>();
            // ChipContainer is made after "number" and "chips", so it is the seat's child 2.
            seat.ChipContainer = Make(seat.transform, "ChipContainer");
            Host.FillPlaceholders(seat.gameObject);
            game.singleBetSlotPrefab = seat.gameObject;
            game.singleBetContainer = Make(t, "BetContainer");
            game.singleBetContainer.AddComponent<GridLayoutGroup>();

            // Four buttons carry a blink child; the eight below come from ButtonOn without one.
            game.betBtn = BlinkButton(t, "betBtn");
            game.clearBtn = BlinkButton(t, "clearBtn");
            game.rebetBtn = BlinkButton(t, "rebetBtn");
            game.takeButton = BlinkButton(t, "takeButton");
            game.infoBtn = ButtonOn(t, "infoBtn");
            game.doubleUpBtn = ButtonOn(t, "doubleUpBtn");
            game.oddsBtn = ButtonOn(t, "oddsBtn");
            game.evensBtn = ButtonOn(t, "evensBtn");
            game.exitButton = ButtonOn(t, "exitButton");
            game.cancelOnebetButton = ButtonOn(t, "cancelOnebetButton");
            game.lowerBtn = ButtonOn(t, "lowerBtn");
            game.higherBtn = ButtonOn(t, "higherBtn");

            GameObject timer = Make(t, "timer");
            timer.AddComponent<Animator>();
            timer.AddComponent<Image>();
            game.txtTimer = Add<Text>(timer.transform, "txtTimer");

            Transform chipBar = Make(t, "chips").transform;
            game.selectedChip = Chips(chipBar, 1, 5, 10, 50, 100);
            // random1..random4 sit directly on the root, not in a container.
            game.secLeftRandom = Enumerable.Range(1, 4).Select(i => ButtonOn(t, "random" + i)).ToArray();

            game.wheel = Make(t, "wheel");
            Wheel wheel = game.wheel.AddComponent<Wheel>();
            wheel.centerWheel = Make(game.wheel.transform, "centerWheel");
            wheel.centerWheel.AddComponent<Animator>();
            // Under centerWheel, child 0 is "idle" (no components) and child 1 is "spin"
            // (Animator).
            Make(wheel.centerWheel.transform, "idle");
            Add<Animator>(wheel.centerWheel.transform, "spin");
            wheel.coinPSPrefab = Add<ParticleSystem>(game.wheel.transform, "coinPS").gameObject;
            SpinWheelnew inner = Ring(game.wheel.transform, "innerWheel", 10);

            game.winDialogPrefab = Make(t, "winDialog");
            game.winDialogPrefab.AddComponent<WinDialog>();
            game.winDialogPrefab.AddComponent<Animator>();
            game.infoPanel = BuildInfoPanel(t);
            // The info panel is built active and then switched off, so the prefab starts with it
            // hidden.
            game.infoPanel.SetActive(false);
            game.autoClaimCheckBox = Add<Toggle>(t, "autoClaim");
            game.highlight = Add<Highlight>(t, "highlight").gameObject;

            game.gamePlayHis = Enumerable.Range(0, 10).Select(i =>
            {
                // The history cells history0..history9 sit directly on the root, not in a strip,
                // each with children number, frame and time.
                GameObject his = Make(t, "history" + i);
                his.AddComponent<Image>();
                Add<Text>(his.transform, "number");
                Make(his.transform, "frame");
                Add<Text>(his.transform, "time");
                return his;
            }).ToArray();
            // The colours form a gradient. For example, i = 0 gives (0, 0.5, 1), i = 5 gives (0.5,
            // 0.5, 0.5) and i = 9 gives (0.9, 0.5, 0.1).
            game.scoreCardColors = Enumerable.Range(0, 10).Select(i => new Color(i / 10f, 0.5f, 1 - i / 10f, 1)).ToArray();

            Host.FillPlaceholders(game.gameObject);
            return game.gameObject;
        }
    }
}
