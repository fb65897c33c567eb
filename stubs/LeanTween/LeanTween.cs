// Stand-in for LeanTween (plug-in): tweens move their values over their durations in the engine's frame loop and call their completion actions.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tweens the game starts. Each runs at the end of every frame (after LateUpdate): it waits out its
/// delay, reads its start value, moves to the end value over its duration (a duration of 0 ends in its
/// first frame) and then calls its completion action. A tween whose object is destroyed stops silently.
/// </summary>
public static class LeanTween
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween()
    {
        Engine.ResetHook += cancelAll;
    }

    public static LTDescr alpha(GameObject gameObject, float to, float time)
    {
        return Add(gameObject, time, () => new Vector3(GetAlpha(gameObject), 0f, 0f),
            v => SetAlpha(gameObject, v.x), new Vector3(to, 0f, 0f));
    }

    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float alpha, float time)
    {
        return Add(canvasGroup, time, () => new Vector3(canvasGroup.alpha, 0f, 0f),
            v => canvasGroup.alpha = v.x, new Vector3(alpha, 0f, 0f));
    }

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        LTDescr d = Add(null, delayTime, null, null, Vector3.zero);
        d.onComplete = callback;
        return d;
    }

    public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback)
    {
        LTDescr d = Add(gameObject, delayTime, null, null, Vector3.zero);
        d.onComplete = callback;
        return d;
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, () => t.localPosition, v => t.localPosition = v, to);
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, () => t.localPosition, v =>
        {
            Vector3 p = t.localPosition;
            t.localPosition = new Vector3(v.x, p.y, p.z);
        }, new Vector3(to, 0f, 0f));
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, () => t.localPosition, v =>
        {
            Vector3 p = t.localPosition;
            t.localPosition = new Vector3(p.x, v.y, p.z);
        }, new Vector3(0f, to, 0f));
    }

    /// <summary>Moves a UI element's anchored position on y.</summary>
    public static LTDescr moveY(RectTransform rectTrans, float to, float time)
    {
        return Add(rectTrans, time, () => rectTrans.anchoredPosition3D, v =>
        {
            Vector3 p = rectTrans.anchoredPosition3D;
            rectTrans.anchoredPosition3D = new Vector3(p.x, v.y, p.z);
        }, new Vector3(0f, to, 0f));
    }

    /// <summary>Turns the local z angle (degrees) from its current value to the given one.</summary>
    public static LTDescr rotateZ(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, () => new Vector3(0f, 0f, t.localEulerAngles.z), v =>
        {
            Vector3 e = t.localEulerAngles;
            t.localEulerAngles = new Vector3(e.x, e.y, v.z);
        }, new Vector3(0f, 0f, to));
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, () => t.localScale, v => t.localScale = v, to);
    }

    public static LTDescr scaleY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, () => t.localScale, v =>
        {
            Vector3 s = t.localScale;
            t.localScale = new Vector3(s.x, v.y, s.z);
        }, new Vector3(0f, to, 0f));
    }

    /// <summary>Stops every tween without calling its completion action.</summary>
    public static void cancelAll()
    {
        foreach (LTDescr d in tweens)
        {
            d.removed = true;
        }
        tweens.Clear();
    }

    private static LTDescr Add(UnityEngine.Object owner, float time, Func<Vector3> readFrom, Action<Vector3> write, Vector3 to)
    {
        LTDescr d = new LTDescr();
        d.hasOwner = !ReferenceEquals(owner, null);
        d.owner = owner;
        d.duration = time;
        d.readFrom = readFrom;
        d.write = write;
        d.to = to;
        tweens.Add(d);
        // Re-subscribing each time keeps exactly one subscription, even after the engine is reset.
        Engine.FrameEndHook -= Update;
        Engine.FrameEndHook += Update;
        return d;
    }

    private static void Update()
    {
        if (tweens.Count == 0)
        {
            return;
        }
        // A snapshot: completion actions start new tweens (they run from the next frame) or cancel all.
        LTDescr[] running = tweens.ToArray();
        foreach (LTDescr d in running)
        {
            if (d.removed)
            {
                continue;
            }
            if (d.OwnerGone)
            {
                Remove(d);
                continue;
            }
            bool done;
            try
            {
                done = d.Step(d.useUnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
            }
            catch (Exception e)
            {
                Remove(d);
                Debug.LogException(e);
                continue;
            }
            if (!done)
            {
                continue;
            }
            Remove(d);
            if (d.onComplete != null)
            {
                try
                {
                    d.onComplete();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    private static void Remove(LTDescr d)
    {
        d.removed = true;
        tweens.Remove(d);
    }

    private static float GetAlpha(GameObject gameObject)
    {
        SpriteRenderer sprite = gameObject.GetComponent<SpriteRenderer>();
        if (sprite != null)
        {
            return sprite.color.a;
        }
        Graphic graphic = gameObject.GetComponent<Graphic>();
        if (graphic != null)
        {
            return graphic.color.a;
        }
        Renderer renderer = gameObject.GetComponent<Renderer>();
        if (renderer != null && renderer.material != null)
        {
            return renderer.material.color.a;
        }
        return 1f;
    }

    private static void SetAlpha(GameObject gameObject, float alpha)
    {
        SpriteRenderer sprite = gameObject.GetComponent<SpriteRenderer>();
        if (sprite != null)
        {
            Color c = sprite.color;
            c.a = alpha;
            sprite.color = c;
            return;
        }
        Graphic graphic = gameObject.GetComponent<Graphic>();
        if (graphic != null)
        {
            Color c = graphic.color;
            c.a = alpha;
            graphic.color = c;
            return;
        }
        Renderer renderer = gameObject.GetComponent<Renderer>();
        if (renderer != null && renderer.material != null)
        {
            Color c = renderer.material.color;
            c.a = alpha;
            renderer.material.color = c;
        }
    }
}
