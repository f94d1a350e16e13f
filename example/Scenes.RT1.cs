using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        // The RT1 roulette prefab: GameR with its buttons, chips, history strip and timer; the table's number seats
        // "0".."36" and "37" (shown as 00) with BetButton, its group seats with ButtonConnecter (named by the bet, the
        // seats they cover in ConnectButtons); the wheel (WheelR1) with a pocket per number ("17WP", WheelMarker) on the
        // ball's orbit, in the wheel's order. The bet chips are prefabs of their own beside it.
        static GameObject BuildRT1(Transform prefabs)
        {
            GameObject root = Make(prefabs, "RT1");
            GameR game = root.AddComponent<GameR>();

            game.betChipPrefab = Add<BetChip>(prefabs, "RT1BetChip").gameObject;
            game.betChipPrefab.AddComponent<Image>();
            Add<Text>(game.betChipPrefab.transform, "value");
            game.wheelBetChipPrefab = Add<Image>(prefabs, "RT1WheelChip").gameObject;
            Add<Text>(game.wheelBetChipPrefab.transform, "value");

            // the play buttons: GameR.Init wires them; child 0 is the blink
            game.betBtn = BlinkButton(root.transform, "betBtn");
            game.takeBtn = BlinkButton(root.transform, "takeBtn");
            game.clearBtn = BlinkButton(root.transform, "clearBtn");
            game.repeatBtn = BlinkButton(root.transform, "repeatBtn");
            game.doubleBtn = BlinkButton(root.transform, "doubleBtn");
            game.infoBtn = BlinkButton(root.transform, "infoBtn");
            game.refreshBtn = BlinkButton(root.transform, "refreshBtn");
            game.exitBtn = BlinkButton(root.transform, "exitBtn");
            game.muteBtn = BlinkButton(root.transform, "muteBtn");
            game.removeBtn = BlinkButton(root.transform, "removeBtn");

            Transform chips = Make(root.transform, "chips").transform;
            game.selectedChip = Chips(chips, 10, 50, 100, 500, 1000, 5000).Select(chip => chip.GetComponent<Button>()).ToArray();

            Image timer = Add<Image>(root.transform, "timer");
            timer.gameObject.AddComponent<Animator>();
            game.TimerImage = Add<Image>(timer.transform, "TimerImage");

            // the last results: a cell (colour) / ball (sprite) / number
            Transform history = Make(root.transform, "history").transform;
            game.gamePlayHis = Enumerable.Range(0, 10).Select(i =>
            {
                Image cell = Add<Image>(history, "his" + i);
                return Add<Text>(Add<Image>(cell.transform, "ball").transform, "number");
            }).ToArray();

            // the table: each seat's cell holds the seat (named by its number), whose child 0 is its label
            game.buttonContainer = Make(root.transform, "table").transform;
            for (int n = 0; n <= 37; n++)
            {
                Image cell = Add<Image>(game.buttonContainer, "cell" + n);
                BetButton seat = Add<BetButton>(cell.transform, n.ToString());
                seat.gameObject.AddComponent<Button>();
                seat.gameObject.AddComponent<Image>();
                seat.red = game.redButtonID.Contains(n.ToString());
                Add<Text>(seat.transform, "label").text = n == 37 ? "00" : n.ToString();
            }

            // the group seats, by the seats they cover
            Transform groups = Make(game.buttonContainer, "groups").transform;
            void Group(string name, ButtonConnecter.GroupBetType type, IEnumerable<int> seats) =>
                RouletteGroup(groups, name, type, seats.Select(s => s.ToString()).ToArray());
            ButtonConnecter.GroupBetType connecter = ButtonConnecter.GroupBetType.Connecter;
            for (int n = 1; n <= 36; n++)
            {
                if (n % 3 != 0) Group(n + "_" + (n + 1), connecter, new[] { n, n + 1 });
                if (n <= 33) Group(n + "_" + (n + 3), connecter, new[] { n, n + 3 });
                if (n % 3 == 1) Group(n + "_" + (n + 2), connecter, new[] { n, n + 1, n + 2 });
                if (n % 3 != 0 && n <= 32) Group(n + "_" + (n + 4), connecter, new[] { n, n + 1, n + 3, n + 4 });
                if (n % 3 == 1 && n <= 31) Group(n + "_" + (n + 5), connecter, Enumerable.Range(n, 6));
            }
            Group("R1", ButtonConnecter.GroupBetType.R1, Enumerable.Range(1, 12));
            Group("R2", ButtonConnecter.GroupBetType.R2, Enumerable.Range(13, 12));
            Group("R3", ButtonConnecter.GroupBetType.R3, Enumerable.Range(25, 12));
            Group("C1", ButtonConnecter.GroupBetType.C1, Enumerable.Range(1, 36).Where(n => n % 3 == 1));
            Group("C2", ButtonConnecter.GroupBetType.C2, Enumerable.Range(1, 36).Where(n => n % 3 == 2));
            Group("C3", ButtonConnecter.GroupBetType.C3, Enumerable.Range(1, 36).Where(n => n % 3 == 0));
            Group("FH", ButtonConnecter.GroupBetType.FH, Enumerable.Range(1, 18));
            Group("SH", ButtonConnecter.GroupBetType.SH, Enumerable.Range(19, 18));
            Group("RED", ButtonConnecter.GroupBetType.RED, game.redButtonID.Select(int.Parse));
            Group("BLACK", ButtonConnecter.GroupBetType.BLACK, game.blackButtonID.Select(int.Parse));
            Group("EVEN", ButtonConnecter.GroupBetType.EVEN, Enumerable.Range(1, 36).Where(n => n % 2 == 0));
            Group("ODD", ButtonConnecter.GroupBetType.ODD, Enumerable.Range(1, 36).Where(n => n % 2 == 1));

            // the wheel: the ball circles at radius 270 (Ball: x = sin, y = cos of its angle); a pocket per number
            // at its angle; mDFT catches the ball within one frame's step (4 rad/s, 1/30 s: 36 units)
            WheelR1 wheel = Add<WheelR1>(root.transform, "wheel");
            game.wheel = wheel.gameObject;
            wheel.mDFT = 20;
            wheel.Ball1 = Add<Ball>(wheel.transform, "ball").transform;
            int[] order = { 0, 28, 9, 26, 30, 11, 7, 20, 32, 17, 5, 22, 34, 15, 3, 24, 36, 13, 1, 37, 27, 10, 25, 29, 12, 8, 19, 31, 18, 6, 21, 33, 16, 4, 23, 35, 14, 2 };
            wheel.placeHolders = new Transform[38];
            for (int i = 0; i < order.Length; i++)
            {
                float angle = 2 * (float)System.Math.PI * i / order.Length;
                Transform pocket = Add<WheelMarker>(wheel.transform, order[i] + "WP").transform;
                pocket.localPosition = new Vector3(Mathf.Sin(angle) * 270, Mathf.Cos(angle) * 270, 0);
                wheel.placeHolders[order[i]] = pocket;
            }
            game.infoPanel = BuildInfoPanel(root.transform);

            Host.FillPlaceholders(root);
            Host.FillPlaceholders(game.betChipPrefab);
            return root;
        }
    }
}
