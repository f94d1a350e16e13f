// Stand-in for the Unity engine: Animator, AudioSource, ParticleSystem, Canvas, CanvasGroup record what they are told (no rendering, no sound).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public readonly List<string> Played = new List<string>();   // state names, in order
        public float speed { get; set; } = 1;
        public void Play(string stateName) => Played.Add(stateName);
        public void CrossFade(string stateName, float transitionDuration) => Played.Add(stateName);
    }

    public class AudioSource : Behaviour
    {
        public readonly List<string> Played = new List<string>();   // clip names, in order
        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Played.Add(clip ? clip.name : "null"); }
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public int PlayCount;   // times Play was called
        public void Play() => PlayCount++;
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
