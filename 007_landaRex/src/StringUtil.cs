using System;
using System.Text;
using System.Globalization;
using System.Text.RegularExpressions;


namespace landaRex
{
    /// <summary>
    /// string utilities class
    /// </summary>
    public static class StringUtil
    {
        /// <summary>
        /// try to convert the string to a decimal with the current culture, 
        /// if this faild try it with the invariant culture
        /// </summary>
        /// <param name="text">text to convert</param>
        /// <param name="result">output</param>
        /// <returns>true means the text could be converted, false otherwise</returns>
        public static bool CultureParse(string text, ref Decimal result)
        {
            // The current culture is tried first, so "1,5" gives 1.5 under a culture that uses a
            // comma as the decimal mark.
            bool success =
                Decimal.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture.NumberFormat, out result);

            // Falls back to the invariant culture, so a dot decimal such as "1.5" still parses
            // under such a culture.
            if (!success)
            {
                success =
                    Decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture.NumberFormat, out result);
            }
            // This last pass uses the default styles, which allow group separators but no
            // exponent. Under a culture whose group separator is a comma, "1,5" can be read as 15
            // here. On total failure, result is left at 0, not at its value on entry.
            if (!success)
            {
                success =
                    Decimal.TryParse(text, out result);
            }
            return success;
        }

		/// <summary>
		/// try to convert the string to a double with the current culture, 
		/// if this faild try it with the invariant culture
		/// </summary>
		/// <param name="text">text to convert</param>
		/// <param name="result">output</param>
		/// <returns>true means the text could be converted, false otherwise</returns>
		public static bool CultureParse(string text, ref double result)
		{
			// Same three-step order as the decimal overload: current culture, then invariant
			// culture, then default styles.
			bool success =
				double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture.NumberFormat, out result);

			if (!success)
			{
				success =
					double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture.NumberFormat, out result);
			}
			// The default double styles allow both thousands separators and an exponent. Whatever
			// value result held on entry is overwritten, even when every attempt fails.
			if (!success)
			{
				success =
					double.TryParse(text, out result);
			}
			return success;
		}
        /// <summary>
        /// try to convert the string to an integer with the current culture, 
        /// if this faild try it with the invariant culture
        /// </summary>
        /// <param name="text">text to convert</param>
        /// <param name="result">output</param>
        /// <returns>true means the text could be converted, false otherwise</returns>
        public static bool CultureParse(string text, ref int result)
        {
            // Same order as the other overloads. Integer style allows only a sign and surrounding
            // white space, so "1.0" fails every step.
            bool success =
                int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture.NumberFormat, out result);

            if (!success)
            {
                success =
                    int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture.NumberFormat, out result);
            }
            if (!success)
            {
                success =
                    int.TryParse(text, out result);
            }
            return success;

        }

        /// <summary>
        /// function used to make a correct image/sound filter from a given description and sufix
        /// </summary>
        /// <param name="sb">the stringbuilder we append our filter informations in</param>
        /// <param name="decription"></param>
        /// <param name="suffix"></param>
        public static void AppendFilter(ref StringBuilder sb, string decription, string suffix)
        {
            // Builds the file-dialog filter format "Desc (*.png)|*.png". A '|' is inserted only
            // between entries, so the first entry has no leading separator.
            if (sb.Length > 0)
            {
                sb.Append('|');
            }
            sb.Append(decription);
            sb.Append(" (");
            sb.Append(suffix);
            sb.Append(")|");
            sb.Append(suffix);
        }

        /// <summary>
        /// Seperate any string with a given seperator, returns null if the string
        /// is null or empty.
        /// </summary>
        /// <param name="text">the text which should be seperated</param>
        /// <param name="seperator">the seperator .e.g ';'</param>
        /// <returns></returns>
        public static string[] SeperateString(string text, char seperator)
        {
            string[] tmp = null;
            // Null or empty input returns null, not an empty array, so callers must check for
            // null.
            if (text == null || text == "")
            {
                return tmp;                
            }
            char [] delim = new char[]{seperator};
            // Empty entries are kept, so "a;;b" gives three elements.
            tmp = text.Split(delim);

            return tmp;
        }

        /// <summary>
        /// Seperate a given string after (including) the first occurance of
        /// a given seperator, e.g. if we give ',' as an seperator, then
        /// every sign after the first occurance of ',' will be an element of the
        /// result array.
        /// returns an array.
        /// </summary>
        /// <param name="text">the text which should be seperated</param>
        /// <param name="seperator">the seperator .e.g ';'</param>
        /// <returns></returns>
        public static string[] SplitStringAfterChar(string text, char seperator)
        {
            string[] tmp = null;
            if (text == null || text == "")
            {
                return tmp;                
            }
            char [] delim = new char[]{seperator};
            // Splits only at the first separator, so "a,b,c" gives ["a", "b,c"]. Text without the
            // separator gives a single element.
            tmp = text.Split(delim, 2);

            return tmp;
        }

        /// <summary>
        /// Seperate a given string after (including) the first occurance of
        /// a given seperator, e.g. if we give ',' as an seperator, then
        /// every sign after the first occurance of ',' will be an element of the
        /// result array.
        /// returns an array.
        /// </summary>
        /// <param name="text">the text which should be seperated</param>
        /// <param name="seperator">the seperator .e.g ';'</param>
        /// <returns></returns>
        public static string[] SplitStringAfterChar(string text, char seperator, int idx_X)
        {
            string[] tmp = null;
            if (text == null || text == "")
            {
                return tmp;                
            }
            char [] delim = new char[]{seperator};
            // Re-joins the parts around index idx_X. For example, "a,b,c" with idx_X 2 gives
            // ["a,b", "c"]. If idx_X is at or past the number of parts, the second element is
            // empty.
            string[] tmp1 = text.Split(delim);

            if (tmp1 != null)
            {
                StringBuilder sb_1 = new StringBuilder();
                StringBuilder sb_2 = new StringBuilder();
                for(int i = 0; i < idx_X; i++)
                {
                    if (tmp1.Length > i)
                    {
                        if (sb_1.Length > 0)
                        {
                            sb_1.Append(seperator);
                        }
                        sb_1.Append(tmp1[i]);
                    }
                }
                for(int i = idx_X; i < tmp1.Length; i++)
                {	
                    if (sb_2.Length > 0)
                    {
                        sb_2.Append(seperator);
                    }
                    sb_2.Append(tmp1[i]);
                }

                tmp = new string []{sb_1.ToString(), sb_2.ToString()};
            }
            return tmp;
        }

        /// <summary>
        /// Simple "search for pattern" algorithm 
        /// specially designed for localization string search and replace 
        /// algorithms.
        /// </summary>
        /// <param name="input">the input</param>
        /// <param name="pattern">pattern to search for</param>
        /// <returns>true means I have found a match, false otherwise</returns>        
        public static bool SearchForPattern(string input, string pattern, bool ignoreCase)
        {
            if (ignoreCase)
            {
                // The case-insensitive path lowers the text under both the current and the
                // invariant culture.
                return ContainsNonCaseSensitive(input, pattern);
            }
            else
            {
                return input.Contains(pattern);
            }
        }

        /// <summary>
        /// Regular expression string search algorithm
        /// </summary>
        /// <param name="input">the input</param>
        /// <param name="pattern">the regular expression pattern</param>
        /// <returns>true if a match is found, false otherwise</returns>
        public static bool SearchForPattern_RegularExpression(string input, string pattern, bool ignoreCase)
        {
            // Singleline lets '.' also match line breaks.
            RegexOptions options = RegexOptions.Singleline;

            if (ignoreCase)
            {
                options = options | RegexOptions.IgnoreCase;
            }
            try
            {
                // Regular expression for finding a match within a line
                Regex findStr_rex = new Regex(pattern, options);

                if (findStr_rex.IsMatch(input) == true)
                {
                    return true;
                }
                return false;
            }
            // there could be invalid regular expressions, if this
            // is the case we continue with string search
            catch
            {
                // An invalid pattern makes the Regex constructor throw. The same text is then
                // searched as a literal string.
                return SearchForPattern(input, pattern, ignoreCase);
            }
        }

        /// <summary>
        /// compares 2 strings non case sensitive
        /// </summary>
        /// <param name="a">first string</param>
        /// <param name="b">second string</param>
        /// <returns>true means the strings are equal in a non case sensitive way, false otherwise</returns>
        public static bool EqualsNonCaseSensitive(string a, string b)
        {
            // Tries every mix of culture and invariant lowering. Strings count as equal if any one
            // mix matches, which covers culture-specific casing such as the Turkish dotted and
            // dotless i.
            return (a.ToLower().Equals(b.ToLower()) ||
                a.ToLowerInvariant().Equals(b.ToLower()) ||
                a.ToLower().Equals(b.ToLowerInvariant()) ||
                a.ToLowerInvariant().Equals(b.ToLowerInvariant()));
        }

        /// <summary>
        /// checks if a string is contained in another one case insensitive
        /// </summary>
        /// <returns>true means yes, false no</returns>
        public static bool ContainsNonCaseSensitive(string stringToSearch, string pattern)
        {
            // Same four-way lowering as EqualsNonCaseSensitive, applied to a substring test
            // instead of equality.
            return (stringToSearch.ToLower().Contains(pattern.ToLower()) ||
                stringToSearch.ToLowerInvariant().Contains(pattern.ToLower()) ||
                stringToSearch.ToLower().Contains(pattern.ToLowerInvariant()) ||
                stringToSearch.ToLowerInvariant().Contains(pattern.ToLowerInvariant()));
        }

        /// <summary>
        /// encodes all characters in the string in their hexadecimal representation
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string EncodeHexCharacters(string value)
        {
            StringBuilder sb = new StringBuilder(value.Length * 2);
            byte b;
            foreach (char c in value)
            {
                // Only the low 8 bits of each char are kept, so characters above U+00FF cannot
                // round-trip. For example, "Ab" encodes as "4162", two hex digits per char.
                b = (byte)c;
                sb.AppendFormat("{0:x2}", b);
            }
            return sb.ToString();
        }

        /// <summary>
        /// decodes the string to a normal string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string DecodeEncodedHexCharacters(string value)
        {
            StringBuilder sb = new StringBuilder(value.Length * 2);
            // Reads two hex digits per char. Odd-length input makes Substring throw, and non-hex
            // digits make int.Parse throw.
            for (int i = 0; i < value.Length; i += 2)
            {
                sb.Append((char)int.Parse(value.Substring(i, 2), NumberStyles.AllowHexSpecifier));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Parse for Escape sequences.
        /// .e.g \\b\\f\\n\\r\\t\\v\\'
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ParseForEscSequences(string value)
        {
            // parse for backspace
            value = value.Replace("\\b", "\b");
            // parse for formfeed
            value = value.Replace("\\f", "\f");
            // parse for new line
            value = value.Replace("\\n", "\n");
            // parse for carriage return
            value = value.Replace("\\r", "\r");
            // parse for tab
            value = value.Replace("\\t", "\t");
            // parse for vertical tab
            value = value.Replace("\\v", "\v");
            // parse for '
            value = value.Replace("\\'", "'");
            // Each Replace works on the result of the one before. No sequence is defined for a
            // backslash itself, so "\\n" with a doubled backslash still turns its trailing "\n"
            // into a newline.
            return value;
        }
    }
}
