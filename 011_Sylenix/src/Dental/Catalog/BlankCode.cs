using System;
using System.Globalization;

namespace Sylenix.Dental
{
    /// <summary>
    /// Blank codes, as typed or scanned when a blank is created: "KEY", "KEY*F" or
    /// "KEY*FX*FY*FZ", where KEY is the external code of a blank type or of a material (case
    /// ignored) and F, FX.. are scale factors of the blank (one factor: uniform scaling). A case
    /// code "TYPECODE:ID" carries the blank type's code and the blank's name (its ID code).
    /// </summary>
    internal static class BlankCode
    {
        public static string Key(string code)
        {
            if (code == null)
                return String.Empty;
            int star = code.IndexOf('*');
            return (star < 0 ? code : code.Substring(0, star)).Trim();
        }

        public static bool KeyMatches(string code, string externalCode)
        {
            return !String.IsNullOrEmpty(externalCode) && String.Equals(Key(code), externalCode.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The scale factors the code carries; false when it carries none or an unreadable one.
        /// </summary>
        public static bool ScaleFactors(string code, out double x, out double y, out double z, out bool uniform)
        {
            x = y = z = 1.0;
            uniform = true;
            if (code == null)
                return false;
            string[] parts = code.Split('*');
            if (parts.Length != 2 && parts.Length != 4)
                return false;
            double[] f = new double[parts.Length - 1];
            for (int i = 1; i < parts.Length; i++)
                if (!Double.TryParse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out f[i - 1]) || f[i - 1] <= 0.0)
                    return false;
            x = f[0];
            y = f.Length == 3 ? f[1] : f[0];
            z = f.Length == 3 ? f[2] : f[0];
            uniform = f.Length == 1;
            return true;
        }

        public static bool SplitCaseCode(string caseCode, out string typeCode, out string idCode)
        {
            typeCode = idCode = null;
            if (String.IsNullOrEmpty(caseCode))
                return false;
            int colon = caseCode.IndexOf(':');
            if (colon <= 0)
                return false;
            typeCode = caseCode.Substring(0, colon).Trim();
            idCode = caseCode.Substring(colon + 1).Trim();
            return typeCode.Length > 0;
        }
    }
}
