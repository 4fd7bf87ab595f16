/*
 * Holds three mutable coordinates shared by points and vectors and converts them to and from text:
 * Format writes them with the invariant culture, separated by "; ", and Parse reads such text back
 * while also accepting comma or blank separators.
 */
using System;
using System.Globalization;

namespace Sylenix.Geo
{
    /// <summary>
    /// The three coordinates of a point or vector.
    /// </summary>
    public abstract class Coordinates3d : IDisposable
    {
        protected Coordinates3d() : this(0, 0, 0)
        {
        }

        protected Coordinates3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public override string ToString()
        {
            return Format(X, Y, Z);
        }

        public void Dispose()
        {
        }

        internal static string Format(double x, double y, double z)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}; {1}; {2}", x, y, z);
        }

        /// <summary>
        /// Three numbers separated by ';' (or, without ';', by ',' or blanks); null otherwise.
        /// </summary>
        internal static double[] Parse(string text)
        {
            if (text == null)
                return null;
            // A single ';' anywhere makes ';' the only separator, so "1,5; 2; 3" keeps "1,5" as
            // one part, while without ';' the text "1,5 2 3" splits into four parts and is
            // rejected.
            char[] seps = text.IndexOf(';') >= 0 ? new[] { ';' } : new[] { ',', ' ', '\t' };
            string[] parts = text.Split(seps, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 3)
                return null;
            double[] c = new double[3];
            for (int i = 0; i < 3; i++)
            {
                // The invariant culture is tried first and the current culture is the fallback, so
                // under a culture with a decimal comma "1,5" reads as 1.5.
                if (!double.TryParse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out c[i])
                    && !double.TryParse(parts[i].Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out c[i]))
                    return null;
            }
            return c;
        }
    }
}
