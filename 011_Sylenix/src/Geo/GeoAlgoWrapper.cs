using System;
using System.Collections.Generic;

namespace Sylenix.Geo
{
    public static class GeoAlgoWrapper
    {
        /// <summary>
        /// A base system at the mean of the origins of the given frames, parallel to the world
        /// axes (the world origin for no frames).
        /// </summary>
        public static Matrix3d GetTrafoGeoOrigin(Matrix3d[] trafos)
        {
            double x = 0, y = 0, z = 0;
            int n = 0;
            if (trafos != null)
            {
                foreach (Matrix3d m in trafos)
                {
                    if (m == null)
                        continue;
                    x += m.GetElement(0, 3);
                    y += m.GetElement(1, 3);
                    z += m.GetElement(2, 3);
                    n++;
                }
            }
            return n == 0 ? new Matrix3d() : Matrix3d.CreateMoveMatrix(new Vector3d(x / n, y / n, z / n));
        }

        /// <summary>
        /// The outer boundary of all outlines together, holes ignored, taken as the convex hull
        /// of their points with each corner moved outward from the hull's centre by offset: a
        /// closed polyline, or null when the outlines hold fewer than three points.
        /// </summary>
        public static Polyline2d GetPolylineBoundary(Polyline2d[] outlines, PolyBoundaryType type, double offset)
        {
            List<double[]> pts = new List<double[]>();
            if (outlines != null)
                foreach (Polyline2d pl in outlines)
                    if (pl != null)
                        for (uint i = 0; i < pl.Count; i++)
                        {
                            Point3d p = pl.Point(i);
                            pts.Add(new[] { p.X, p.Y });
                        }
            if (pts.Count < 3)
                return null;
            pts.Sort((a, b) => a[0] != b[0] ? a[0].CompareTo(b[0]) : a[1].CompareTo(b[1]));
            // Andrew's monotone chain: lower hull, then upper hull, counter-clockwise.
            double[][] hull = new double[2 * pts.Count][];
            int k = 0;
            for (int i = 0; i < pts.Count; i++)
            {
                while (k >= 2 && Cross(hull[k - 2], hull[k - 1], pts[i]) <= 0)
                    k--;
                hull[k++] = pts[i];
            }
            for (int i = pts.Count - 2, lower = k + 1; i >= 0; i--)
            {
                while (k >= lower && Cross(hull[k - 2], hull[k - 1], pts[i]) <= 0)
                    k--;
                hull[k++] = pts[i];
            }
            k--;
            Polyline2d result = new Polyline2d();
            double cx = 0, cy = 0;
            for (int i = 0; i < k; i++)
            {
                cx += hull[i][0] / k;
                cy += hull[i][1] / k;
            }
            for (int i = 0; i <= k; i++)
            {
                double[] p = hull[i % k];
                double dx = p[0] - cx, dy = p[1] - cy, l = Math.Sqrt(dx * dx + dy * dy);
                double f = l > 0 ? offset / l : 0;
                result.AddPoint(p[0] + dx * f, p[1] + dy * f);
            }
            return result;
        }

        private static double Cross(double[] o, double[] a, double[] b)
        {
            return (a[0] - o[0]) * (b[1] - o[1]) - (a[1] - o[1]) * (b[0] - o[0]);
        }
    }
}
