// Part of the UnityEngine maths stand-in (Unity engine): number text as Unity's runtime prints it (invariant culture, no "-0.0").
using System;
using System.Globalization;

namespace UnityEngine
{
    internal static class MathText
    {
        /// <summary>Formats like Unity's Mono runtime: a value that rounds to zero prints without a minus sign.</summary>
        internal static string F(float value, string format)
        {
            string s = value.ToString(format, CultureInfo.InvariantCulture);
            if (s.Length > 1 && s[0] == '-')
            {
                for (int i = 1; i < s.Length; i++)
                {
                    char c = s[i];
                    if (c != '0' && c != '.')
                    {
                        return s;
                    }
                }
                return s.Substring(1);
            }
            return s;
        }
    }
}
