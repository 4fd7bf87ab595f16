using System;

namespace Sylenix.Geo
{
    /// <summary>
    /// A direction or displacement in space. Angles are in degrees.
    /// </summary>
    public class Vector3d : Coordinates3d
    {
        public Vector3d()
        {
        }

        public Vector3d(double x, double y, double z) : base(x, y, z)
        {
        }

        public double Length
        {
            get { return Math.Sqrt(X * X + Y * Y + Z * Z); }
        }

        internal double Dot(Vector3d v)
        {
            return X * v.X + Y * v.Y + Z * v.Z;
        }

        internal Vector3d Cross(Vector3d v)
        {
            return new Vector3d(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);
        }

        /// <summary>
        /// The vector scaled to length 1; a zero vector stays zero.
        /// </summary>
        internal Vector3d Unit()
        {
            double l = Length;
            return l > 0 ? new Vector3d(X / l, Y / l, Z / l) : new Vector3d();
        }

        /// <summary>
        /// The angle between the two directions, 0 to 180 degrees.
        /// </summary>
        public double AngleTo(Vector3d v)
        {
            return Math.Atan2(Cross(v).Length, Dot(v)) * 180.0 / Math.PI;
        }

        /// <summary>
        /// The signed angle (-180 to 180 degrees) by which this direction turns into v about
        /// refAxis, counted counter-clockwise when refAxis points at the viewer; both directions
        /// are first projected onto the plane at right angles to refAxis.
        /// </summary>
        public double AngleTo(Vector3d v, Vector3d refAxis)
        {
            Vector3d n = refAxis.Unit();
            Vector3d a = this - n * Dot(n);
            Vector3d b = v - n * v.Dot(n);
            return Math.Atan2(a.Cross(b).Dot(n), a.Dot(b)) * 180.0 / Math.PI;
        }

        public static Vector3d operator +(Vector3d a, Vector3d b)
        {
            return new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vector3d operator -(Vector3d a, Vector3d b)
        {
            return new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Vector3d operator -(Vector3d a)
        {
            return new Vector3d(-a.X, -a.Y, -a.Z);
        }

        public static Vector3d operator *(Vector3d a, double f)
        {
            return new Vector3d(a.X * f, a.Y * f, a.Z * f);
        }

        public static Vector3d operator *(double f, Vector3d a)
        {
            return a * f;
        }

        public static bool DtConvert(out string text, Vector3d v)
        {
            text = v != null ? Format(v.X, v.Y, v.Z) : string.Empty;
            return v != null;
        }

        public static bool DtConvert(out Vector3d v, string text)
        {
            double[] c = Parse(text);
            v = c != null ? new Vector3d(c[0], c[1], c[2]) : null;
            return c != null;
        }
    }
}
