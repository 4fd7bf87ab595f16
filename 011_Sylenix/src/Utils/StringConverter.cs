using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Sylenix.Utils
{
    /// <summary>
    /// Checks numbers typed by the user and brings them into the form that double.Parse and
    /// int.Parse read with the current culture. Both return null for text that is not a number.
    /// </summary>
    public static class StringConverter
    {
        private static readonly Regex sDouble = new Regex(@"^[+-]?(\d+([.,]\d*)?|[.,]\d+)([eE][+-]?\d+)?$");
        private static readonly Regex sInt = new Regex(@"^[+-]?\d+$");

        /// <summary>
        /// Accepts '.' and ',' as the decimal separator (no digit grouping) and gives the number
        /// with the current culture's separator, e.g. " 2.5" gives "2,5" under a German culture.
        /// </summary>
        public static string FormatUiDoubleString(string text)
        {
            if (text == null)
                return null;
            string s = text.Trim();
            if (!sDouble.IsMatch(s))
                return null;
            string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            return s.Replace(".", sep).Replace(",", sep);
        }

        public static string FormatUiIntString(string text)
        {
            if (text == null)
                return null;
            string s = text.Trim();
            return sInt.IsMatch(s) ? s : null;
        }
    }
}
