using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // Parts that several games' prefabs share.
    public static partial class Scenes
    {
        // a play button whose child 0 blinks (Animator + Image); the game's Init wires its onClick
        static Button BlinkButton(Transform parent, string name)
        {
            Button button = ButtonOn(parent, name);
            Add<Animator>(button.transform, "blink").gameObject.AddComponent<Image>();
            return button;
        }

        // the chip bar's chips "chipN" (HoverButton with its amount, Image, Button), in the order given
        static GameObject[] Chips(Transform chips, params int[] amounts)
        {
            return amounts.Select(amount =>
            {
                HoverButton chip = Add<HoverButton>(chips, "chip" + amount);
                chip.chips = amount;
                chip.gameObject.AddComponent<Image>().sprite = new Sprite { name = "chip" + amount };
                chip.gameObject.AddComponent<Button>();
                return chip.gameObject;
            }).ToArray();
        }

        // a wheel ring spun by SpinWheelnew over `count` items
        static SpinWheelnew Ring(Transform wheel, string name, int count)
        {
            SpinWheelnew ring = Add<SpinWheelnew>(wheel, name);
            ring.prize = Enumerable.Range(0, count).ToList();
            ring.gameItemNumber = Enumerable.Range(0, count).ToArray();
            ring.animationCurves = new List<AnimationCurve> { new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)) };
            ring.randomTime = 5;
            ring.swNum = 1;
            return ring;
        }

        // a Chance game's wheel "wheel": the centre (animated; child 1 an Image), `rings` spun by SpinWheelnew,
        // the power badge; its coins are the asset "<game>Coins" beside the game's prefab
        static T ChanceWheel<T>(Transform game, params string[] rings) where T : Wheel
        {
            T wheel = Add<T>(game, "wheel");
            wheel.centerWheel = Make(wheel.transform, "centerWheel");
            wheel.centerWheel.AddComponent<Animator>();
            Make(wheel.centerWheel.transform, "centre");
            Add<Image>(wheel.centerWheel.transform, "centreGlow");
            foreach (string ring in rings)
            {
                Ring(wheel.transform, ring, 10);
            }
            wheel.powerSpinImg = Add<Image>(wheel.transform, "powerSpinImg");
            wheel.powerValSprite = new Sprite[5];
            for (int i = 0; i < 5; i++)
            {
                wheel.powerValSprite[i] = new Sprite { name = "power" + (i + 1) };
            }
            wheel.coinPSPrefab = Add<ParticleSystem>(game.parent, game.name + "Coins").gameObject;
            return wheel;
        }

        // a number slot prefab: [label (Text, Outline)], [stake (Text)]; a click bets on it
        static GameObject Slot<T>(Transform prefabs, string name) where T : UISetup
        {
            T seat = Add<T>(prefabs, name);
            seat.gameObject.AddComponent<Image>();
            seat.gameObject.AddComponent<Button>().onClick.AddListener(seat.numberSelection);
            Add<Text>(seat.transform, "label").gameObject.AddComponent<Outline>();
            Add<Text>(seat.transform, "stake");
            Host.FillPlaceholders(seat.gameObject);
            return seat.gameObject;
        }

        // a bet tray (its texts and highlights are the prefab's placeholders)
        static buttonTray Tray(Transform parent, string name)
        {
            buttonTray tray = Add<buttonTray>(parent, name);
            tray.gameObject.AddComponent<Animator>();
            return tray;
        }

        // the seats "from", "from + step" ... up to "to"
        static string[] Seats(int from, int to, int step)
        {
            List<string> seats = new List<string>();
            for (int n = from; n <= to; n += step)
            {
                seats.Add(n.ToString());
            }
            return seats.ToArray();
        }

        // a roulette group seat covering `seats`
        static ButtonConnecter RouletteGroup(Transform parent, string name, ButtonConnecter.GroupBetType type, string[] seats)
        {
            ButtonConnecter group = Add<ButtonConnecter>(parent, name);
            group.gameObject.AddComponent<Image>();
            group._groupBetTypes = type;
            group.ConnectButtons = seats;
            return group;
        }
    }
}
