using System;

namespace Sylenix.Utils
{
    public static class StringMatch
    {
        /// <summary>
        /// True when text matches pattern, compared without case; in the pattern '*' stands for
        /// any run of characters and '?' for one character, e.g. "SYL-1234" matches "syl-*".
        /// </summary>
        public static bool Matches(string text, string pattern)
        {
            if (text == null || pattern == null)
                return false;
            string t = text.ToUpperInvariant();
            string p = pattern.ToUpperInvariant();
            int ti = 0, pi = 0, starP = -1, starT = 0;
            while (ti < t.Length)
            {
                if (pi < p.Length && (p[pi] == '?' || p[pi] == t[ti]))
                {
                    ti++;
                    pi++;
                }
                else if (pi < p.Length && p[pi] == '*')
                {
                    starP = pi++;
                    starT = ti;
                }
                else if (starP >= 0)
                {
                    pi = starP + 1;
                    ti = ++starT;
                }
                else
                    return false;
            }
            while (pi < p.Length && p[pi] == '*')
                pi++;
            return pi == p.Length;
        }
    }
}
