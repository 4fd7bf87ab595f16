/*
 * Adds point arithmetic and DtConvert text conversion to the shared coordinates: point minus point
 * gives a Vector3d, point plus or minus a vector gives a new Point3d, and text goes through
 * Coordinates3d's Format and Parse.
 */
using System;

namespace Sylenix.Geo
{
    /// <summary>
    /// A point in space. Text form (DtConvert): "x; y; z" with '.' as the decimal separator.
    /// </summary>
    public class Point3d : Coordinates3d
    {
        public Point3d()
        {
        }

        public Point3d(double x, double y, double z) : base(x, y, z)
        {
        }

        public static Point3d operator +(Point3d p, Vector3d v)
        {
            return new Point3d(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        }

        public static Point3d operator -(Point3d p, Vector3d v)
        {
            return new Point3d(p.X - v.X, p.Y - v.Y, p.Z - v.Z);
        }

        public static Vector3d operator -(Point3d a, Point3d b)
        {
            return new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static bool DtConvert(out string text, Point3d p)
        {
            // A null point yields an empty string and false.
            text = p != null ? Format(p.X, p.Y, p.Z) : string.Empty;
            return p != null;
        }

        public static bool DtConvert(out Point3d p, string text)
        {
            double[] c = Parse(text);
            // Text that Parse rejects, such as "1; 2", leaves p null and returns false.
            p = c != null ? new Point3d(c[0], c[1], c[2]) : null;
            return c != null;
        }
    }
}
