// Stand-in for UnityEngine.Random (Unity engine): a seedable xorshift128 generator; Range(int) excludes max, Range(float) includes it.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static uint s0;
        private static uint s1;
        private static uint s2;
        private static uint s3;

        static Random()
        {
            InitState(Environment.TickCount);
        }

        /// <summary>Restarts the sequence: the same seed gives the same numbers.</summary>
        public static void InitState(int seed)
        {
            unchecked
            {
                s0 = (uint)seed;
                s1 = s0 * 1812433253u + 1u;
                s2 = s1 * 1812433253u + 1u;
                s3 = s2 * 1812433253u + 1u;
            }
        }

        /// <summary>A float in [minInclusive, maxInclusive].</summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = (NextUInt() & 0x7FFFFFu) / 8388607f;
            return minInclusive + (maxInclusive - minInclusive) * t;
        }

        /// <summary>An int in [minInclusive, maxExclusive); min when they are equal; (max, min] when max is below min.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive == minInclusive)
            {
                return minInclusive;
            }
            unchecked
            {
                if (maxExclusive > minInclusive)
                {
                    uint span = (uint)((long)maxExclusive - minInclusive);
                    return (int)(minInclusive + (long)(NextUInt() % span));
                }
                uint back = (uint)((long)minInclusive - maxExclusive);
                return (int)(minInclusive - (long)(NextUInt() % back));
            }
        }

        private static uint NextUInt()
        {
            unchecked
            {
                uint t = s0 ^ (s0 << 11);
                s0 = s1;
                s1 = s2;
                s2 = s3;
                s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
                return s3;
            }
        }
    }
}
