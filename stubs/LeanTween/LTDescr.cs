// Stand-in for LeanTween's LTDescr (plug-in): one running tween, with the chained settings the game uses.
using System;
using UnityEngine;

/// <summary>
/// A tween: after its delay, it reads its start value, then moves it to the end value over its duration
/// (eased), and calls its completion action when done.
/// </summary>
public class LTDescr
{
    internal bool hasOwner;
    internal UnityEngine.Object owner;
    internal bool removed;
    internal float delay;
    internal float duration;
    internal float passed;
    internal bool started;
    internal bool useUnscaledTime;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal Action onComplete;

    // Reads the current value when the tween starts (null for a delayed call).
    internal Func<Vector3> readFrom;
    // Writes a value between start and end.
    internal Action<Vector3> write;
    internal Vector3 from;
    internal Vector3 to;

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        return this;
    }

    public LTDescr setIgnoreTimeScale(bool useUnScaledTime)
    {
        useUnscaledTime = useUnScaledTime;
        return this;
    }

    /// <summary>True when the tween's GameObject has been destroyed.</summary>
    internal bool OwnerGone
    {
        get { return hasOwner && owner == null; }
    }

    /// <summary>Advances the tween by dt seconds; true when it has finished.</summary>
    internal bool Step(float dt)
    {
        if (!started)
        {
            delay -= dt;
            if (delay > 0f)
            {
                return false;
            }
            // The time left over after the delay counts towards the tween.
            dt = -delay;
            started = true;
            if (readFrom != null)
            {
                from = readFrom();
            }
        }
        passed += dt;
        bool done = passed >= duration;
        if (write != null)
        {
            float t = done ? 1f : Ease(ease, passed / duration);
            write(new Vector3(
                from.x + (to.x - from.x) * t,
                from.y + (to.y - from.y) * t,
                from.z + (to.z - from.z) * t));
        }
        return done;
    }

    private static float Ease(LeanTweenType type, float t)
    {
        switch (type)
        {
            case LeanTweenType.easeInQuart:
                return t * t * t * t;
            case LeanTweenType.easeOutQuart:
                float u = 1f - t;
                return 1f - u * u * u * u;
            case LeanTweenType.easeInExpo:
                return t <= 0f ? 0f : (float)Math.Pow(2.0, 10.0 * (t - 1.0));
            case LeanTweenType.easeOutExpo:
                return t >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * t);
            default:
                return t;
        }
    }
}
