using System;

namespace Sylenix.Geo
{
    /// <summary>
    /// A 4x4 homogeneous transformation acting on column vectors (p' = M * p): the upper 3x3
    /// block turns and scales, column 3 moves. A new matrix is the identity. Angles are in
    /// degrees.
    /// </summary>
    public class Matrix3d : IDisposable
    {
        private double[,] mM = new double[4, 4];

        public Matrix3d()
        {
            for (int i = 0; i < 4; i++)
                mM[i, i] = 1.0;
        }

        public void SetElement(int row, int col, double value)
        {
            mM[row, col] = value;
        }

        public double GetElement(int row, int col)
        {
            return mM[row, col];
        }

        /// <summary>
        /// The rotation by angle degrees about the line through point along axis (right-hand
        /// rule).
        /// </summary>
        public static Matrix3d CreateRotationMatrix(double angle, Vector3d axis, Point3d point)
        {
            Vector3d u = axis.Unit();
            double a = angle * Math.PI / 180.0, c = Math.Cos(a), s = Math.Sin(a), t = 1 - c;
            Matrix3d r = new Matrix3d();
            r.mM[0, 0] = t * u.X * u.X + c;       r.mM[0, 1] = t * u.X * u.Y - s * u.Z; r.mM[0, 2] = t * u.X * u.Z + s * u.Y;
            r.mM[1, 0] = t * u.X * u.Y + s * u.Z; r.mM[1, 1] = t * u.Y * u.Y + c;       r.mM[1, 2] = t * u.Y * u.Z - s * u.X;
            r.mM[2, 0] = t * u.X * u.Z - s * u.Y; r.mM[2, 1] = t * u.Y * u.Z + s * u.X; r.mM[2, 2] = t * u.Z * u.Z + c;
            if (point == null)
                return r;
            Vector3d p = new Vector3d(point.X, point.Y, point.Z);
            return CreateMoveMatrix(p) * r * CreateMoveMatrix(-p);
        }

        public static Matrix3d CreateMoveMatrix(Vector3d move)
        {
            Matrix3d m = new Matrix3d();
            m.mM[0, 3] = move.X;
            m.mM[1, 3] = move.Y;
            m.mM[2, 3] = move.Z;
            return m;
        }

        /// <summary>
        /// The frame whose Z axis is the direction of zAxis and whose origin is point (the world
        /// origin for null): it maps frame coordinates to world coordinates. X and Y are chosen at
        /// right angles to Z.
        /// </summary>
        public static Matrix3d CreateFromVectorAndPoint(Vector3d zAxis, Point3d point)
        {
            Vector3d z = zAxis.Unit();
            Vector3d helper = Math.Abs(z.X) < 0.9 ? new Vector3d(1, 0, 0) : new Vector3d(0, 1, 0);
            Vector3d y = z.Cross(helper).Unit();
            Vector3d x = y.Cross(z);
            Matrix3d m = new Matrix3d();
            Vector3d[] axes = { x, y, z };
            for (int c = 0; c < 3; c++)
            {
                m.mM[0, c] = axes[c].X;
                m.mM[1, c] = axes[c].Y;
                m.mM[2, c] = axes[c].Z;
            }
            if (point != null)
            {
                m.mM[0, 3] = point.X;
                m.mM[1, 3] = point.Y;
                m.mM[2, 3] = point.Z;
            }
            return m;
        }

        /// <summary>
        /// The inverse matrix (Gauss-Jordan with pivoting); a singular matrix throws an
        /// InvalidOperationException.
        /// </summary>
        public Matrix3d Inverse()
        {
            double[,] a = (double[,])mM.Clone();
            Matrix3d inv = new Matrix3d();
            double[,] b = inv.mM;
            for (int col = 0; col < 4; col++)
            {
                int pivot = col;
                for (int r = col + 1; r < 4; r++)
                    if (Math.Abs(a[r, col]) > Math.Abs(a[pivot, col]))
                        pivot = r;
                if (Math.Abs(a[pivot, col]) < 1e-300)
                    throw new InvalidOperationException("The matrix cannot be inverted.");
                for (int c = 0; c < 4; c++)
                {
                    double t = a[col, c]; a[col, c] = a[pivot, c]; a[pivot, c] = t;
                    t = b[col, c]; b[col, c] = b[pivot, c]; b[pivot, c] = t;
                }
                double d = a[col, col];
                for (int c = 0; c < 4; c++)
                {
                    a[col, c] /= d;
                    b[col, c] /= d;
                }
                for (int r = 0; r < 4; r++)
                {
                    if (r == col || a[r, col] == 0)
                        continue;
                    double f = a[r, col];
                    for (int c = 0; c < 4; c++)
                    {
                        a[r, c] -= f * a[col, c];
                        b[r, c] -= f * b[col, c];
                    }
                }
            }
            return inv;
        }

        public static Matrix3d operator *(Matrix3d a, Matrix3d b)
        {
            Matrix3d m = new Matrix3d();
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                {
                    double s = 0;
                    for (int k = 0; k < 4; k++)
                        s += a.mM[r, k] * b.mM[k, c];
                    m.mM[r, c] = s;
                }
            return m;
        }

        /// <summary>
        /// A point is moved and turned (a projective row 3 divides by w).
        /// </summary>
        public static Point3d operator *(Matrix3d m, Point3d p)
        {
            double[,] a = m.mM;
            double x = a[0, 0] * p.X + a[0, 1] * p.Y + a[0, 2] * p.Z + a[0, 3];
            double y = a[1, 0] * p.X + a[1, 1] * p.Y + a[1, 2] * p.Z + a[1, 3];
            double z = a[2, 0] * p.X + a[2, 1] * p.Y + a[2, 2] * p.Z + a[2, 3];
            double w = a[3, 0] * p.X + a[3, 1] * p.Y + a[3, 2] * p.Z + a[3, 3];
            if (w != 0 && w != 1)
                return new Point3d(x / w, y / w, z / w);
            return new Point3d(x, y, z);
        }

        /// <summary>
        /// A vector is only turned (and scaled), never moved.
        /// </summary>
        public static Vector3d operator *(Matrix3d m, Vector3d v)
        {
            double[,] a = m.mM;
            return new Vector3d(a[0, 0] * v.X + a[0, 1] * v.Y + a[0, 2] * v.Z,
                                a[1, 0] * v.X + a[1, 1] * v.Y + a[1, 2] * v.Z,
                                a[2, 0] * v.X + a[2, 1] * v.Y + a[2, 2] * v.Z);
        }

        public void Dispose()
        {
        }
    }
}
