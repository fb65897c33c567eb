// Stand-in for UnityEngine.Gradient (Unity engine): keeps colour and alpha keys and evaluates them (blend or fixed) as Unity does.
using System;

namespace UnityEngine
{
    public enum GradientMode
    {
        Blend = 0,
        Fixed = 1
    }

    [Serializable]
    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color col, float time)
        {
            this.color = col;
            this.time = time;
        }
    }

    [Serializable]
    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;

        public GradientAlphaKey(float alpha, float time)
        {
            this.alpha = alpha;
            this.time = time;
        }
    }

    /// <summary>A new gradient is white and opaque from 0 to 1, as in Unity.</summary>
    [Serializable]
    public class Gradient
    {
        private GradientColorKey[] m_ColorKeys = new GradientColorKey[] { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        private GradientAlphaKey[] m_AlphaKeys = new GradientAlphaKey[] { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public GradientMode mode = GradientMode.Blend;

        public GradientColorKey[] colorKeys
        {
            get { return (GradientColorKey[])m_ColorKeys.Clone(); }
            set { SetKeys(value, m_AlphaKeys); }
        }

        public GradientAlphaKey[] alphaKeys
        {
            get { return (GradientAlphaKey[])m_AlphaKeys.Clone(); }
            set { SetKeys(m_ColorKeys, value); }
        }

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            m_ColorKeys = colorKeys == null ? new GradientColorKey[0] : (GradientColorKey[])colorKeys.Clone();
            m_AlphaKeys = alphaKeys == null ? new GradientAlphaKey[0] : (GradientAlphaKey[])alphaKeys.Clone();
            Array.Sort(m_ColorKeys, (p, q) => p.time.CompareTo(q.time));
            Array.Sort(m_AlphaKeys, (p, q) => p.time.CompareTo(q.time));
        }

        /// <summary>The colour at time (clamped to 0..1); alpha comes from the alpha keys.</summary>
        public Color Evaluate(float time)
        {
            time = Mathf.Clamp01(time);
            Color c = Color.white;
            int n = m_ColorKeys.Length;
            if (n > 0)
            {
                int i = NextKey(n, k => m_ColorKeys[k].time, time);
                if (i == 0 || i == n || mode == GradientMode.Fixed)
                {
                    c = m_ColorKeys[Math.Min(i, n - 1)].color;
                }
                else
                {
                    GradientColorKey lo = m_ColorKeys[i - 1];
                    GradientColorKey hi = m_ColorKeys[i];
                    c = Color.LerpUnclamped(lo.color, hi.color, Fraction(lo.time, hi.time, time));
                }
            }
            float alpha = 1f;
            int m = m_AlphaKeys.Length;
            if (m > 0)
            {
                int i = NextKey(m, k => m_AlphaKeys[k].time, time);
                if (i == 0 || i == m || mode == GradientMode.Fixed)
                {
                    alpha = m_AlphaKeys[Math.Min(i, m - 1)].alpha;
                }
                else
                {
                    GradientAlphaKey lo = m_AlphaKeys[i - 1];
                    GradientAlphaKey hi = m_AlphaKeys[i];
                    alpha = Mathf.LerpUnclamped(lo.alpha, hi.alpha, Fraction(lo.time, hi.time, time));
                }
            }
            c.a = alpha;
            return c;
        }

        // Index of the first key whose time is at or after t (count when none is).
        private static int NextKey(int count, Func<int, float> timeOf, float t)
        {
            for (int k = 0; k < count; k++)
            {
                if (timeOf(k) >= t)
                {
                    return k;
                }
            }
            return count;
        }

        private static float Fraction(float from, float to, float t)
        {
            return to > from ? (t - from) / (to - from) : 1f;
        }
    }
}
