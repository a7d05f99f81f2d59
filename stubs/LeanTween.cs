// Stand-in for LeanTween, the tweening library: tweens of anchored position, scale and image colour
// over frame time, from the value found to the target, with the four eases the scripts use,
// ping-pong loops and completion callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Records each tween as an LTDescr in one static list, with its start value read when the tween is
/// made. Advance adds the frame time to each tween and applies the eased fraction. A tween that
/// reaches its full time is removed, then its callback runs; ping-pong tweens swing back and forth
/// without end.
/// </summary>
public class LTDescr
{
    internal RectTransform target;
    internal float time, elapsed;
    internal Action<float> apply;
    internal Func<float, float> ease = t => t;
    internal bool pingPong;
    internal Action onComplete;

    public LTDescr setEaseOutCubic() { ease = t => 1 - MathF.Pow(1 - t, 3); return this; }
    public LTDescr setEaseInCubic() { ease = t => t * t * t; return this; }
    public LTDescr setEaseOutBack() { ease = t => 1 + 2.70158f * MathF.Pow(t - 1, 3) + 1.70158f * MathF.Pow(t - 1, 2); return this; }
    public LTDescr setEaseInOutSine() { ease = t => -(MathF.Cos(MathF.PI * t) - 1) / 2; return this; }
    public LTDescr setLoopPingPong() { pingPong = true; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr move(RectTransform rectTransform, Vector3 to, float time) => moveAnchored(rectTransform, to, time);

    public static LTDescr moveAnchored(RectTransform rectTransform, Vector2 to, float time)
    {
        Vector2 from = rectTransform.anchoredPosition;
        return Add(rectTransform, time, t => rectTransform.anchoredPosition = from + (to - from) * t);
    }

    public static LTDescr scale(RectTransform rectTransform, Vector3 to, float time)
    {
        Vector3 from = rectTransform.localScale;
        return Add(rectTransform, time, t => rectTransform.localScale = from + (to - from) * t);
    }

    public static LTDescr color(RectTransform rectTransform, Color to, float time)
    {
        Image image = rectTransform.GetComponent<Image>();
        Color from = image.color;
        return Add(rectTransform, time, t => image.color = new Color(from.r + (to.r - from.r) * t,
            from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t));
    }

    /// <summary>Drops the tweens whose object has ended; running ones go on.</summary>
    public static void detach() => tweens.RemoveAll(tween => tween.target.gameObject.destroyed);

    static LTDescr Add(RectTransform target, float time, Action<float> apply)
    {
        LTDescr tween = new LTDescr { target = target, time = time, apply = apply };
        tweens.Add(tween);
        return tween;
    }

    internal static void Clear() => tweens.Clear();

    internal static void Advance(float seconds)
    {
        detach();
        foreach (LTDescr tween in tweens.ToArray())
        {
            tween.elapsed += seconds;
            if (tween.pingPong)
            {
                float phase = tween.elapsed % (2 * tween.time) / tween.time;
                tween.apply(tween.ease(phase <= 1 ? phase : 2 - phase));
                continue;
            }
            float progress = Math.Min(1, tween.elapsed / tween.time);
            tween.apply(tween.ease(progress));
            if (progress >= 1)
            {
                tweens.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }
    }
}
