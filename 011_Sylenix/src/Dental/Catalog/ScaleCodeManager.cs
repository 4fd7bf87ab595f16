using System;

namespace Sylenix.Dental
{
    /// <summary>
    /// Scale codes: the form in which a blank's scale factors are entered and shown, the factor
    /// as printed on the blank, rounded to four decimal places (e.g. 1.2345). The blank keeps the
    /// factor itself; every factor that is entered as a code lies within the code range.
    /// </summary>
    public static class ScaleCodeManager
    {
        private const int kDecimalPlaces = 4;
        private const double kMin = 0.5;
        private const double kMax = 2.0;

        public static int ScaleCodeDecimalPlaces()
        {
            return kDecimalPlaces;
        }

        public static double ScaleCodeMin()
        {
            return kMin;
        }

        public static double ScaleCodeMax()
        {
            return kMax;
        }

        public static double ScaleCodeStep()
        {
            return Math.Pow(10.0, -kDecimalPlaces);
        }

        public static bool NonUniformScalingSupported()
        {
            return true;
        }

        public static double ScaleFactorToScaleCode(double factor)
        {
            return Math.Round(factor, kDecimalPlaces, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// The factor of a code; a code outside the range is taken at the nearest end of it.
        /// </summary>
        public static double ScaleCodeToScaleFactor(double code)
        {
            return Math.Max(kMin, Math.Min(kMax, Math.Round(code, kDecimalPlaces, MidpointRounding.AwayFromZero)));
        }
    }
}
