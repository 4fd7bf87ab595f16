/*
 * Turns an insertion direction into three display angles in degrees and formats them either as
 * three translated text lines or as one compact "x | y | z" string.
 * CalculateInsertDirAnglesAroundAxis first maps the direction by the scene's view pre-matrix, so
 * the angles follow the orientation set by the view pre-rotation. The two formatters take the
 * vector it returns. Each method catches any exception and returns a default-constructed vector or
 * an empty string instead.
 */
using System.Text;

using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Utils;

using valneVex.AppLogic;

using landaRex;

namespace qualaRen.AppLogic
{
    public class GeometricUtilities
    {        
        // function expects normalized insert direction as parameter
        public static Vector3d CalculateInsertDirAnglesAroundAxis(Vector3d insDir)
        {
            // A null direction returns a default-constructed vector instead of throwing.
            if(insDir == null)
            {
                return new Vector3d();
            }
            
            try
            {
                if (Globals.GetCommandContext() != null && Globals.GetCommandContext().Scene != null)
                {
                    Matrix3d matrix = Globals.GetCommandContext().Scene.GetViewPreMatrix();

                    if (matrix != null)
                    {
                        // The direction is mapped into the displayed orientation only when a scene
                        // and a pre-matrix exist; otherwise the raw direction is used.
                        insDir = matrix * insDir;
                    }
                }

                Vector3d zAxis = new Vector3d(0, 0, 1);

                double eps = 1E-5;

                // projection of insertion direction on the planes of the coordinate system
                Vector3d projXaxis = new Vector3d(insDir.X, 0, insDir.Z);
                Vector3d projYaxis = new Vector3d(0, insDir.Y, insDir.Z);

                // Calculate the angle between the projected normalized plane vector and the z axis
                double xAngle = projYaxis.Length < eps ? 0.0 : projYaxis.AngleTo(zAxis);
                // xAngle comes from the projection onto the YZ plane and yAngle from the XZ plane.
                // A projection shorter than eps, such as a direction lying along the other axis,
                // yields 0 instead of an angle to a near-zero vector.
                double yAngle = projXaxis.Length < eps ? 0.0 : projXaxis.AngleTo(zAxis);
                double zAngle = insDir.Length < eps ? 0.0 : insDir.AngleTo(zAxis);

                // Angles above 90 are folded to 180 minus the angle, which keeps each result in
                // 0..90. Example: 150 becomes 90 - 60 = 30, so a direction and its opposite report
                // the same values.
                if (xAngle > 90)
                {
                    xAngle = 90 - (xAngle - 90);
                }

                if (yAngle > 90)
                {
                    yAngle = 90 - (yAngle - 90);
                }

                if (zAngle > 90)
                {
                    zAngle = 90 - (zAngle - 90);
                }

                // clamp to .1 min value
                xAngle = MathUtil.Floor(xAngle, 3);
                yAngle = MathUtil.Floor(yAngle, 3);
                zAngle = MathUtil.Floor(zAngle, 3);

                // Flooring is applied before ceiling, so the final ceiling step works on the
                // already floored value.
                xAngle = MathUtil.Ceiling(xAngle, 1);
                yAngle = MathUtil.Ceiling(yAngle, 1);
                zAngle = MathUtil.Ceiling(zAngle, 1);

                return new Vector3d(xAngle, yAngle, zAngle);
            }
            catch
            {
                return new Vector3d();
            }
        }

        /// <summary>
        /// Each value is formatted as "{0,4:0.0}", which gives one decimal right-aligned to width 4
        /// in the current culture. If padding was added, one more space is prepended. Example: 5
        /// becomes " 5.0" and then "  5.0", while 45 stays "45.0". The lines are joined with "\n",
        /// and the last line has no trailing newline. A null vector ends up as an empty string
        /// through the catch.
        /// </summary>
        public static string GetFormattedInsertDirAngleInfo(Vector3d angleVec)
        {
            try
            {
                StringBuilder stringBuilder = new StringBuilder();
                string angleString = string.Empty;

                angleString = string.Format("{0,4:0.0}", angleVec.X);
                // The extra space is added only to already padded values, so values of 9.9 and
                // below are indented one character more.
                if (angleString.Length > 0 && angleString[0] == ' ') angleString = " " + angleString;
                stringBuilder.Append(angleString + " ");
                stringBuilder.Append(MultiLanguageUtil.TranslateStringID("Math_Degrees_Short", "deg") + " - ");
                stringBuilder.Append(MultiLanguageUtil.TranslateStringID("Math_AngleX", "Angle around x-axis") + "\n");

                angleString = string.Format("{0,4:0.0}", angleVec.Y);
                if (angleString.Length > 0 && angleString[0] == ' ') angleString = " " + angleString;
                stringBuilder.Append(angleString + " ");
                stringBuilder.Append(MultiLanguageUtil.TranslateStringID("Math_Degrees_Short", "deg") + " - ");
                stringBuilder.Append(MultiLanguageUtil.TranslateStringID("Math_AngleY", "Angle around y-axis") + "\n");

                angleString = string.Format("{0,4:0.0}", angleVec.Z);
                if (angleString.Length > 0 && angleString[0] == ' ') angleString = " " + angleString;
                stringBuilder.Append(angleString + " ");
                stringBuilder.Append(MultiLanguageUtil.TranslateStringID("Math_Degrees_Short", "deg") + " - ");
                stringBuilder.Append(MultiLanguageUtil.TranslateStringID("Math_AngleZAbs", "Angle absolute to the z-axis"));
                
                return stringBuilder.ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Uses the same padding rule without labels. The X part keeps a trailing space before the
        /// separator. Example: (5, 30, 90) gives "  5.0  | 30.0 | 90.0".
        /// </summary>
        public static string GetShortFormattedInsertDirAngleInfo(Vector3d angleVec)
        {
            try
            {
                StringBuilder stringBuilder = new StringBuilder();
                string angleString = string.Empty;

                angleString = string.Format("{0,4:0.0}", angleVec.X);
                if (angleString.Length > 0 && angleString[0] == ' ') angleString = " " + angleString;
                stringBuilder.Append(angleString + " ");

                stringBuilder.Append(" | ");

                angleString = string.Format("{0,4:0.0}", angleVec.Y);
                if (angleString.Length > 0 && angleString[0] == ' ') angleString = " " + angleString;
                stringBuilder.Append(angleString);

                stringBuilder.Append(" | ");

                angleString = string.Format("{0,4:0.0}", angleVec.Z);
                if (angleString.Length > 0 && angleString[0] == ' ') angleString = " " + angleString;
                stringBuilder.Append(angleString);

                return stringBuilder.ToString();
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
