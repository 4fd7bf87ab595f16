using System;
using System.Collections.Generic;

namespace Sylenix.Geo
{
    public enum PolyBoundaryType
    {
        IGNORE_HOLES
    }

    /// <summary>
    /// A polyline in the XY plane. Point(i) gives a copy of the i-th point with Z = 0.
    /// </summary>
    public class Polyline2d : IDisposable
    {
        private List<double[]> mPoints = new List<double[]>();

        public int Count
        {
            get { return mPoints.Count; }
        }

        public Point3d Point(uint index)
        {
            double[] p = mPoints[(int)index];
            return new Point3d(p[0], p[1], 0);
        }

        public void AddPoint(double x, double y)
        {
            mPoints.Add(new[] { x, y });
        }

        /// <summary>
        /// Transforms each point (taken at Z = 0) and keeps X and Y of the result.
        /// </summary>
        public void TransformBy(Matrix3d m)
        {
            for (int i = 0; i < mPoints.Count; i++)
            {
                Point3d p = m * new Point3d(mPoints[i][0], mPoints[i][1], 0);
                mPoints[i] = new[] { p.X, p.Y };
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A polyline in space. Point(i) gives a copy of the i-th point.
    /// </summary>
    public class Polyline3d : IDisposable
    {
        private List<Point3d> mPoints = new List<Point3d>();

        public int Count
        {
            get { return mPoints.Count; }
        }

        public Point3d Point(uint index)
        {
            Point3d p = mPoints[(int)index];
            return new Point3d(p.X, p.Y, p.Z);
        }

        public void AddPoint(Point3d p)
        {
            mPoints.Add(new Point3d(p.X, p.Y, p.Z));
        }

        public void TransformBy(Matrix3d m)
        {
            for (int i = 0; i < mPoints.Count; i++)
                mPoints[i] = m * mPoints[i];
        }

        /// <summary>
        /// The polyline seen along Z, as a 2d polyline.
        /// </summary>
        public Polyline2d GetProjected()
        {
            Polyline2d pl = new Polyline2d();
            foreach (Point3d p in mPoints)
                pl.AddPoint(p.X, p.Y);
            return pl;
        }

        /// <summary>
        /// The polyline flattened onto the plane Z = 0.
        /// </summary>
        public Polyline3d GetZProjection()
        {
            Polyline3d pl = new Polyline3d();
            foreach (Point3d p in mPoints)
                pl.mPoints.Add(new Point3d(p.X, p.Y, 0));
            return pl;
        }

        public void Dispose()
        {
        }
    }
}
