/*
 * Builds the RT3 roulette prefab under `prefabs` in two passes. The first pass makes the bet chip
 * asset, the play buttons, timer, history, wheel panel and piller, then runs Host.FillPlaceholders
 * over the root. The second pass, run after that fill, adds the table's 38 cells, its group spots
 * and the chip bar, so the fill never reaches them. The returned root carries GameR3 with its
 * fields assigned here.
 */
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

            // The bet chip is made under `prefabs`, as a sibling of "RT3" rather than its child,
            // so game.betChipPrefab points to a separate asset.
            GameObject chip = Make(prefabs, "RT3BetChip");
            chip.AddComponent<Image>();
            chip.AddComponent<BetChip>();
            Add<Text>(chip.transform, "value");
            game.betChipPrefab = chip;

            // the table and the chips are filled in after the placeholders: BetButton and ButtonConnecter find their
            // chipV and wheelPlaceHolder at Start (a placeholder would stand for a wheel marker that RT3 has not)
            Transform table = Make(root.transform, "table").transform;
            // Only the containers exist at this point. BetButtons gets 38 slots, one per number
            // 0..37, which the loop after the fill fills by index.
            game.buttonContainer = table;
            game.BetButtons = new Button[38];
            Transform chips = Make(root.transform, "chips").transform;

            Transform buttons = Make(root.transform, "buttons").transform;
            // These buttons sit under "buttons" rather than on the root. game.betButton is the one
            // named "betBtn".
            game.clearBtn = BlinkButton(buttons, "clearBtn");
            game.repeatBtn = BlinkButton(buttons, "repeatBtn");
            game.betButton = BlinkButton(buttons, "betBtn");
            game.doubleBtn = BlinkButton(buttons, "doubleBtn");
            game.infoBtn = BlinkButton(buttons, "infoBtn");
            game.refreshBtn = BlinkButton(buttons, "refreshBtn");
            game.exitBtn = BlinkButton(buttons, "exitBtn");
            game.muteBtn = BlinkButton(buttons, "muteBtn");
            game.takeBtn = BlinkButton(buttons, "takeBtn");

            // The timer's blink is a child of TimerImage itself, carrying both an Image and an
            // Animator.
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
                // Place n sits at angle n·2π/38, with sin for x and cos for y, so P0 is at (0,
                // 200) and the numbers advance clockwise. For example, n = 19 gives a = π and (0,
                // -200). The index is the number itself, not a wheel order.
                float a = n * 2 * (float)System.Math.PI / 38;
                wheel.placeHolders[n] = Make(wheel.transform, "P" + n).transform;
                wheel.placeHolders[n].localPosition = new Vector3(Mathf.Sin(a) * 200, Mathf.Cos(a) * 200, 0);
            }
            // The ball is added after the 38 places, so it is the wheel's last child.
            wheel.Ball1 = Add<BallR3>(wheel.transform, "ball").transform;
            // wheelImage is a sibling of the wheel under the panel, so the panel's CanvasGroup
            // covers both.
            wheel.wheelImage = Add<Image>(panel, "wheelImage").gameObject;

            game.pillerAnim = Add<Animator>(root.transform, "piller");
            game.pillerAnim.gameObject.AddComponent<PillerController>();

            Host.FillPlaceholders(root);

            // In each cell, child 0 is "glow" (Image, Animator) and child 1 is the button named by
            // its number; 37 is labelled 00.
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
            // The group spots sit on the table beside the cells. Here R1..R3 are the dozens
            // (Seats(13, 24, 1) gives 13..24) and C1..C3 are the columns (Seats(1, 34, 3) gives 1,
            // 4, ..., 34, twelve numbers).
            RouletteGroup(table, "1st12", ButtonConnecter.GroupBetType.R1, Seats(1, 12, 1));
            RouletteGroup(table, "2nd12", ButtonConnecter.GroupBetType.R2, Seats(13, 24, 1));
            RouletteGroup(table, "3rd12", ButtonConnecter.GroupBetType.R3, Seats(25, 36, 1));
            RouletteGroup(table, "col1", ButtonConnecter.GroupBetType.C1, Seats(1, 34, 3));
            RouletteGroup(table, "col2", ButtonConnecter.GroupBetType.C2, Seats(2, 35, 3));
            RouletteGroup(table, "col3", ButtonConnecter.GroupBetType.C3, Seats(3, 36, 3));
            RouletteGroup(table, "1to18", ButtonConnecter.GroupBetType.FH, Seats(1, 18, 1));
            RouletteGroup(table, "19to36", ButtonConnecter.GroupBetType.SH, Seats(19, 36, 1));
            RouletteGroup(table, "even", ButtonConnecter.GroupBetType.EVEN, Seats(2, 36, 2));
            RouletteGroup(table, "odd", ButtonConnecter.GroupBetType.ODD, Seats(1, 35, 2));
            RouletteGroup(table, "red", ButtonConnecter.GroupBetType.RED, game.redButtonID);
            RouletteGroup(table, "black", ButtonConnecter.GroupBetType.BLACK, game.blackButtonID);
            // Only two Connecter spots are built: the pair 1-2 and the square 1-2-4-5.
            RouletteGroup(table, "1-2", ButtonConnecter.GroupBetType.Connecter, new[] { "1", "2" });
            RouletteGroup(table, "1-2-4-5", ButtonConnecter.GroupBetType.Connecter, new[] { "1", "2", "4", "5" });

            // The chip bar gets five chips, 10 to 1000, also made after the fill; selectedChip
            // holds their GameObjects in this order.
            game.selectedChip = Chips(chips, 10, 50, 100, 500, 1000);

            return root;
        }
    }
}
