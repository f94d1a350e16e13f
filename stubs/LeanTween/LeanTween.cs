// A small working replacement of LeanTween: the tweens src calls, advanced frame by frame by the engine stand-in's player loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only two of LeanTween's many LeanTweenType values exist in this stub.
/// </summary>
public enum LeanTweenType { notUsed, animationCurve }

public class LTDescr
{
    internal GameObject target;
    internal Func<Action<float>> begin;  // reads the start values when the tween starts; gives the setter for 0..1
    internal Action<float> apply;
    internal float duration, delay, passed;
    internal int runs = 1;               // runs left; <= 0: endless
    internal bool pingPong, backwards, easeInOutBack, done;
    internal int createdFrame;
    internal Action onComplete;

    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    // A count of 0 or less repeats without end, as do loop types set without a count.
    public LTDescr setLoopCount(int loopCount) { runs = loopCount; return this; }
    public LTDescr setRepeat(int repeat) { runs = repeat; return this; }
    /// <summary>
    /// The type given is ignored here and only turns a single-run tween endless, unlike LeanTween,
    /// which stores it as the tween's loop type.
    /// </summary>
    public LTDescr setLoopType(LeanTweenType loopType) { if (runs == 1) runs = 0; return this; }
    public LTDescr setLoopPingPong(int loops) { pingPong = true; runs = loops; return this; }
    // Paths never turn the object (every caller passes false).
    public LTDescr setOrientToPath(bool doesOrient) { return this; }
    public LTDescr setEaseInOutBack() { easeInOutBack = true; return this; }

    float Ease(float t)
    {
        if (!easeInOutBack) return t;
        const float c = 1.70158f * 1.525f;
        return t < 0.5f
            ? (float)(Math.Pow(2 * t, 2) * ((c + 1) * 2 * t - c) / 2)
            : (float)((Math.Pow(2 * t - 2, 2) * ((c + 1) * (t * 2 - 2) + c) + 2) / 2);
    }

    // Advances by dt; true when finished.
    internal bool Advance(float dt)
    {
        if (delay > 0) { delay -= dt; if (delay > 0) return false; dt = -delay; delay = 0; }
        if (apply == null) apply = begin();
        passed += dt;
        float t = duration <= 0 ? 1 : Math.Min(passed / duration, 1);
        apply(Ease(backwards ? 1 - t : t));
        if (t < 1) return false;
        if (runs == 1) return true;
        if (runs > 1) runs--;
        passed = duration > 0 ? passed - duration : 0;
        if (pingPong) backwards = !backwards;
        return false;
    }
}

// A path through control points: each group of four (start, control, control, end) is a cubic Bezier segment.
public class LTBezierPath
{
    public Vector3[] pts;

    public LTBezierPath(Vector3[] pts) { this.pts = pts; }

    public Vector3 point(float ratio)
    {
        int segments = pts.Length / 4;
        if (segments == 0) return LeanTween.Polyline(pts, ratio);
        float s = Mathf.Clamp01(ratio) * segments;
        int i = Math.Min((int)s, segments - 1);
        float t = s - i, u = 1 - t;
        Vector3 a = pts[i * 4], b = pts[i * 4 + 1], c = pts[i * 4 + 2], d = pts[i * 4 + 3];
        return a * (u * u * u) + b * (3 * u * u * t) + c * (3 * u * t * t) + d * (t * t * t);
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween()
    {
        Host.tweens += Update;
        Host.resetHooks += tweens.Clear;
    }

    static void Update()
    {
        foreach (var tween in tweens.ToArray())
        {
            if (tween.done || tween.createdFrame >= Host.frame) continue;
            if (!tween.target) { tween.done = true; continue; }
            if (!tween.Advance(Time.deltaTime)) continue;
            tween.done = true;
            tweens.Remove(tween);
            try { tween.onComplete?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
        }
        tweens.RemoveAll(t => t.done);
    }

    static LTDescr Add(GameObject target, float time, Func<Action<float>> begin)
    {
        var tween = new LTDescr { target = target, duration = time, begin = begin, createdFrame = Host.frame };
        tweens.Add(tween);
        return tween;
    }

    internal static Vector3 Polyline(Vector3[] pts, float ratio)
    {
        if (pts.Length == 1) return pts[0];
        float s = Mathf.Clamp01(ratio) * (pts.Length - 1);
        int i = Math.Min((int)s, pts.Length - 2);
        return Vector3.Lerp(pts[i], pts[i + 1], s - i);
    }

    public static LTDescr scale(GameObject go, Vector3 to, float time) =>
        Add(go, time, () => { Vector3 from = go.transform.localScale; return t => go.transform.localScale = Vector3.Lerp(from, to, t); });
    public static LTDescr scale(RectTransform rect, Vector3 to, float time) => scale(rect.gameObject, to, time);

    public static LTDescr move(GameObject go, Vector3 to, float time) =>
        Add(go, time, () => { Vector3 from = go.transform.position; return t => go.transform.position = Vector3.Lerp(from, to, t); });

    // To where the transform is when the tween starts.
    public static LTDescr move(GameObject go, Transform to, float time) =>
        Add(go, time, () => { Vector3 from = go.transform.position, end = to.position; return t => go.transform.position = Vector3.Lerp(from, end, t); });

    public static LTDescr moveLocal(GameObject go, Vector3 to, float time) =>
        Add(go, time, () => { Vector3 from = go.transform.localPosition; return t => go.transform.localPosition = Vector3.Lerp(from, to, t); });

    public static LTDescr moveLocal(GameObject go, Vector3[] to, float time)
    {
        var path = new LTBezierPath(to);
        return Add(go, time, () => t => go.transform.localPosition = path.point(t));
    }

    // Through every point in turn (straight lines between them).
    public static LTDescr moveSplineLocal(GameObject go, Vector3[] to, float time) =>
        Add(go, time, () => t => go.transform.localPosition = Polyline(to, t));

    public static LTDescr moveLocalX(GameObject go, float to, float time) =>
        Add(go, time, () =>
        {
            float from = go.transform.localPosition.x;
            return t => { var p = go.transform.localPosition; p.x = from + (to - from) * t; go.transform.localPosition = p; };
        });

    public static LTDescr moveLocalY(GameObject go, float to, float time) =>
        Add(go, time, () =>
        {
            float from = go.transform.localPosition.y;
            return t => { var p = go.transform.localPosition; p.y = from + (to - from) * t; go.transform.localPosition = p; };
        });

    public static LTDescr rotateAroundLocal(GameObject go, Vector3 axis, float add, float time) =>
        Add(go, time, () => { Quaternion from = go.transform.localRotation; return t => go.transform.localRotation = from * Quaternion.AngleAxis(add * t, axis); });

    // The alpha of the object's Graphic (Image, Text).
    public static LTDescr alpha(GameObject go, float to, float time) =>
        Add(go, time, () =>
        {
            var g = go.GetComponent<Graphic>();
            if (g == null) return t => { };
            float from = g.color.a;
            return t => { var c = g.color; c.a = from + (to - from) * t; g.color = c; };
        });
    public static LTDescr alpha(RectTransform rect, float to, float time) => alpha(rect.gameObject, to, time);

    public static LTDescr color(RectTransform rect, Color to, float time) =>
        Add(rect.gameObject, time, () =>
        {
            var g = rect.GetComponent<Graphic>();
            if (g == null) return t => { };
            Color from = g.color;
            return t => g.color = Color.Lerp(from, to, t);
        });

    public static void cancel(GameObject go)
    {
        foreach (var t in tweens.Where(t => ReferenceEquals(t.target, go))) t.done = true;
        tweens.RemoveAll(t => t.done);
    }
    public static void cancel(RectTransform rect) => cancel(rect.gameObject);
    public static void cancelAll()
    {
        foreach (var t in tweens) t.done = true;
        tweens.Clear();
    }

    public static bool isTweening(GameObject go) => tweens.Any(t => !t.done && ReferenceEquals(t.target, go));
}
