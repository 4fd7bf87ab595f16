using landaRex;

namespace valneVex
{
    /// <summary>
    /// The string helpers of landaRex.StringUtil as extension methods.
    /// </summary>
    public static class StringExtensions
    {
        public static bool ContainsNonCaseSensitive(this string stringToSearch, string pattern)
        {
            return StringUtil.ContainsNonCaseSensitive(stringToSearch, pattern);
        }
    }
}
