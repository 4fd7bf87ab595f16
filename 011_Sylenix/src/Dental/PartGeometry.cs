// Stands in for the geometry algorithms of the kernel's native engine (ray picking on meshes,
// outlines, height search), which are not in the tree: plain computations on the part's mesh.
using System;
using System.Collections.Generic;
using Sylenix.Geo;

namespace Sylenix.Dental
{
    /// <summary>
    /// Geometry of a mesh under a transformation: its box, ray hits, outlines seen from Z and the
    /// height it needs.
    /// </summary>
    internal static class PartGeometry
    {
        public static Point3d ToPoint(Vector3d v)
        {
            return new Point3d(v.X, v.Y, v.Z);
        }

        public static Vector3d ToVector(Point3d p)
        {
            return new Vector3d(p.X, p.Y, p.Z);
        }

        /// <summary>
        /// The vertices of the mesh under m (all of them, or none for an empty mesh).
        /// </summary>
        public static List<Point3d> Vertices(Mesh3d mesh, Matrix3d m)
        {
            List<Point3d> pts = new List<Point3d>();
            if (mesh == null)
                return pts;
            for (int i = 0; i < mesh.VertexCount; i++)
                pts.Add(m * ToPoint(mesh.Vertex(i)));
            return pts;
        }

        /// <summary>
        /// The box around the points; a box at the origin when there are none.
        /// </summary>
        public static BoundingBox3d Box(IEnumerable<Point3d> points)
        {
            Point3d min = null, max = null;
            foreach (Point3d p in points)
            {
                if (min == null)
                {
                    min = new Point3d(p.X, p.Y, p.Z);
                    max = new Point3d(p.X, p.Y, p.Z);
                    continue;
                }
                min.X = Math.Min(min.X, p.X); min.Y = Math.Min(min.Y, p.Y); min.Z = Math.Min(min.Z, p.Z);
                max.X = Math.Max(max.X, p.X); max.Y = Math.Max(max.Y, p.Y); max.Z = Math.Max(max.Z, p.Z);
            }
            return min == null ? new BoundingBox3d() : new BoundingBox3d(min, max);
        }

        public static Point3d Center(BoundingBox3d box)
        {
            return new Point3d((box.Minimum.X + box.Maximum.X) / 2, (box.Minimum.Y + box.Maximum.Y) / 2, (box.Minimum.Z + box.Maximum.Z) / 2);
        }

        /// <summary>
        /// The first triangle of the mesh (under m) the ray from origin along dir hits: the
        /// distance along the unit ray and the triangle, or -1 when it hits none. With frontOnly
        /// only triangles turned towards the ray's origin count (their corners run
        /// counter-clockwise seen from it).
        /// </summary>
        public static double FirstHit(Mesh3d mesh, Matrix3d m, Point3d origin, Vector3d dir, out int triangle, bool frontOnly = false)
        {
            triangle = -1;
            double best = double.MaxValue;
            if (mesh == null || dir == null || dir.Length == 0)
                return -1;
            Vector3d d = dir.Unit();
            Vector3d o = ToVector(origin);
            for (int t = 0; t < mesh.NrOfPatches; t++)
            {
                Vector3d a = ToVector(m * ToPoint(mesh.Vertex(mesh.Corner(t, 0))));
                Vector3d e1 = ToVector(m * ToPoint(mesh.Vertex(mesh.Corner(t, 1)))) - a;
                Vector3d e2 = ToVector(m * ToPoint(mesh.Vertex(mesh.Corner(t, 2)))) - a;
                Vector3d p = d.Cross(e2);
                double det = e1.Dot(p);
                if (Math.Abs(det) < 1e-12 || (frontOnly && det < 0))
                    continue;
                Vector3d s = o - a;
                double u = s.Dot(p) / det;
                if (u < 0 || u > 1)
                    continue;
                Vector3d q = s.Cross(e1);
                double v = d.Dot(q) / det;
                if (v < 0 || u + v > 1)
                    continue;
                double dist = e2.Dot(q) / det;
                if (dist >= 0 && dist < best)
                {
                    best = dist;
                    triangle = t;
                }
            }
            return triangle < 0 ? -1 : best;
        }

        /// <summary>
        /// The nearest point where the ray meets the mesh, or null.
        /// </summary>
        public static Point3d Intersection(Mesh3d mesh, Matrix3d m, Point3d origin, Vector3d dir, bool frontOnly = false)
        {
            int t;
            double dist = FirstHit(mesh, m, origin, dir, out t, frontOnly);
            return dist < 0 ? null : origin + dir.Unit() * dist;
        }

        /// <summary>
        /// The unit normal of the first triangle the ray hits, or null.
        /// </summary>
        public static Vector3d HitNormal(Mesh3d mesh, Matrix3d m, Point3d origin, Vector3d dir, bool frontOnly = false)
        {
            int t;
            if (FirstHit(mesh, m, origin, dir, out t, frontOnly) < 0)
                return null;
            Vector3d n = m * mesh.AreaNormal(t);
            return n.Length > 0 ? n.Unit() : n;
        }

        /// <summary>
        /// The vertex of the first triangle the ray hits that lies nearest to the ray, or null.
        /// </summary>
        public static Point3d NearestVertex(Mesh3d mesh, Matrix3d m, Point3d origin, Vector3d dir, bool frontOnly = false)
        {
            int t;
            if (FirstHit(mesh, m, origin, dir, out t, frontOnly) < 0)
                return null;
            Vector3d d = dir.Unit();
            Point3d best = null;
            double bestDist = double.MaxValue;
            for (int c = 0; c < 3; c++)
            {
                Point3d p = m * ToPoint(mesh.Vertex(mesh.Corner(t, c)));
                Vector3d w = p - origin;
                double dist = (w - d * w.Dot(d)).Length;
                if (dist < bestDist)
                {
                    bestDist = dist;
                    best = p;
                }
            }
            return best;
        }

        /// <summary>
        /// The convex hull of the points seen from Z, counter-clockwise (monotone chain).
        /// </summary>
        public static List<Point3d> HullXY(List<Point3d> points)
        {
            List<Point3d> pts = new List<Point3d>(points);
            pts.Sort((a, b) => a.X != b.X ? a.X.CompareTo(b.X) : a.Y.CompareTo(b.Y));
            if (pts.Count < 3)
                return pts;
            Point3d[] hull = new Point3d[2 * pts.Count];
            int k = 0;
            for (int i = 0; i < pts.Count; i++)
            {
                while (k >= 2 && cross(hull[k - 2], hull[k - 1], pts[i]) <= 0)
                    k--;
                hull[k++] = pts[i];
            }
            for (int i = pts.Count - 2, lower = k + 1; i >= 0; i--)
            {
                while (k >= lower && cross(hull[k - 2], hull[k - 1], pts[i]) <= 0)
                    k--;
                hull[k++] = pts[i];
            }
            List<Point3d> result = new List<Point3d>();
            for (int i = 0; i < k - 1; i++)
                result.Add(hull[i]);
            return result;
        }

        private static double cross(Point3d o, Point3d a, Point3d b)
        {
            return (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);
        }

        /// <summary>
        /// The hull seen from Z, closed, at height z.
        /// </summary>
        public static Polyline3d Outline3d(List<Point3d> points, double z)
        {
            Polyline3d pl = new Polyline3d();
            List<Point3d> hull = HullXY(points);
            foreach (Point3d p in hull)
                pl.AddPoint(new Point3d(p.X, p.Y, z));
            if (hull.Count > 0)
                pl.AddPoint(new Point3d(hull[0].X, hull[0].Y, z));
            return pl;
        }

        /// <summary>
        /// The hull seen from Z, grown by offset away from its centre, closed.
        /// </summary>
        public static Polyline2d Outline2d(List<Point3d> points, double offset)
        {
            Polyline2d pl = new Polyline2d();
            List<Point3d> hull = HullXY(points);
            if (hull.Count == 0)
                return pl;
            double cx = 0, cy = 0;
            foreach (Point3d p in hull)
            {
                cx += p.X;
                cy += p.Y;
            }
            cx /= hull.Count;
            cy /= hull.Count;
            hull.Add(hull[0]);
            foreach (Point3d p in hull)
            {
                double dx = p.X - cx, dy = p.Y - cy, len = Math.Sqrt(dx * dx + dy * dy);
                double f = len > 0 ? (len + offset) / len : 1;
                pl.AddPoint(cx + dx * f, cy + dy * f);
            }
            return pl;
        }

        /// <summary>
        /// The point of the mesh's surface nearest to p (mesh coordinates), or null for an empty
        /// mesh.
        /// </summary>
        public static Point3d NearestOnMesh(Mesh3d mesh, Point3d p)
        {
            Point3d best = null;
            double bestDist = double.MaxValue;
            for (int t = 0; mesh != null && t < mesh.NrOfPatches; t++)
            {
                Point3d q = NearestOnTriangle(p, ToPoint(mesh.Vertex(mesh.Corner(t, 0))), ToPoint(mesh.Vertex(mesh.Corner(t, 1))), ToPoint(mesh.Vertex(mesh.Corner(t, 2))));
                double d = (q - p).Length;
                if (d < bestDist)
                {
                    bestDist = d;
                    best = q;
                }
            }
            return best;
        }

        /// <summary>
        /// The point of the triangle abc nearest to p: its foot on the triangle's plane when that
        /// lies inside, else the nearest point of its edges.
        /// </summary>
        private static Point3d NearestOnTriangle(Point3d p, Point3d a, Point3d b, Point3d c)
        {
            Vector3d n = (b - a).Cross(c - a);
            if (n.Length > 0)
            {
                Point3d q = p - n * ((p - a).Dot(n) / n.Dot(n));
                if ((b - a).Cross(q - a).Dot(n) >= 0 && (c - b).Cross(q - b).Dot(n) >= 0 && (a - c).Cross(q - c).Dot(n) >= 0)
                    return q;
            }
            Point3d best = NearestOnSegment(p, a, b);
            foreach (Point3d e in new[] { NearestOnSegment(p, b, c), NearestOnSegment(p, c, a) })
                if ((e - p).Length < (best - p).Length)
                    best = e;
            return best;
        }

        private static Point3d NearestOnSegment(Point3d p, Point3d a, Point3d b)
        {
            Vector3d ab = b - a;
            double len2 = ab.Dot(ab);
            return len2 > 0 ? a + ab * Math.Max(0, Math.Min(1, (p - a).Dot(ab) / len2)) : a;
        }

        /// <summary>
        /// The rim nearest to p: of the loops of mesh edges where the surface folds back by more
        /// than fold degrees (the sharp edge where a cavity's inner surface meets the outer one) or
        /// ends (the border of a hole), the one passing nearest to p, its points in order (mesh
        /// coordinates); empty when the mesh has no such edge.
        /// </summary>
        public static List<Point3d> RimNear(Mesh3d mesh, double fold, Point3d p)
        {
            List<Point3d> loop = new List<Point3d>();
            if (mesh == null || mesh.Empty || p == null)
                return loop;
            Mesh3d m = mesh.Rebuild(1e-6, null);
            Dictionary<long, List<int>> edges = new Dictionary<long, List<int>>();
            long n = m.VertexCount;
            for (int t = 0; t < m.NrOfPatches; t++)
                for (int c = 0; c < 3; c++)
                {
                    int a = m.Corner(t, c), b = m.Corner(t, (c + 1) % 3);
                    long key = Math.Min(a, b) * n + Math.Max(a, b);
                    List<int> tris;
                    if (!edges.TryGetValue(key, out tris))
                        edges[key] = tris = new List<int>();
                    tris.Add(t);
                }
            double cosFold = Math.Cos(fold * Math.PI / 180);
            Dictionary<int, List<int>> rim = new Dictionary<int, List<int>>();
            foreach (KeyValuePair<long, List<int>> e in edges)
            {
                List<int> tris = e.Value;
                if (tris.Count == 2 && m.AreaNormal(tris[0]).Unit().Dot(m.AreaNormal(tris[1]).Unit()) >= cosFold)
                    continue;
                int a = (int)(e.Key / n), b = (int)(e.Key % n);
                foreach (int[] ab in new[] { new[] { a, b }, new[] { b, a } })
                {
                    List<int> next;
                    if (!rim.TryGetValue(ab[0], out next))
                        rim[ab[0]] = next = new List<int>();
                    next.Add(ab[1]);
                }
            }
            int start = -1;
            double best = double.MaxValue;
            foreach (int v in rim.Keys)
            {
                double d = (ToPoint(m.Vertex(v)) - p).Length;
                if (d < best)
                {
                    best = d;
                    start = v;
                }
            }
            HashSet<int> seen = new HashSet<int>();
            for (int v = start; v >= 0 && seen.Add(v); )
            {
                loop.Add(ToPoint(m.Vertex(v)));
                int following = -1;
                foreach (int w in rim[v])
                    if (!seen.Contains(w))
                    {
                        following = w;
                        break;
                    }
                v = following;
            }
            return loop;
        }

        /// <summary>
        /// The height (Z extent) of the mesh under m.
        /// </summary>
        public static double Height(Mesh3d mesh, Matrix3d m)
        {
            BoundingBox3d box = Box(Vertices(mesh, m));
            return box.Maximum.Z - box.Minimum.Z;
        }

        /// <summary>
        /// The rotation about axis (through centre), within +-limit degrees in steps of step
        /// degrees, that gives the mesh under (rotation * m) the least value of measure; the
        /// identity when no angle does better than none.
        /// </summary>
        public static Matrix3d BestRotation(Vector3d axis, Point3d centre, double limit, double step, Matrix3d m, Func<Matrix3d, double> measure)
        {
            Matrix3d best = new Matrix3d();
            double bestValue = measure(m);
            if (step <= 0 || axis == null || axis.Length == 0)
                return best;
            for (double a = -limit; a <= limit + 1e-9; a += step)
            {
                if (Math.Abs(a) < 1e-9)
                    continue;
                Matrix3d r = Matrix3d.CreateRotationMatrix(a, axis, centre);
                double v = measure(r * m);
                if (v < bestValue - 1e-9)
                {
                    bestValue = v;
                    best = r;
                }
            }
            return best;
        }

        /// <summary>
        /// The area of the triangles of the mesh under m that face downwards (the undercuts a
        /// cutter from above cannot reach).
        /// </summary>
        public static double UndercutArea(Mesh3d mesh, Matrix3d m)
        {
            double area = 0;
            if (mesh == null)
                return 0;
            for (int t = 0; t < mesh.NrOfPatches; t++)
            {
                Vector3d n = m * mesh.AreaNormal(t);
                if (n.Z < 0)
                    area += -n.Z / 2;
            }
            return area;
        }

        public static bool IsIdentity(Matrix3d m)
        {
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    if (Math.Abs(m.GetElement(r, c) - (r == c ? 1 : 0)) > 1e-9)
                        return false;
            return true;
        }

        public static Matrix3d Copy(Matrix3d m)
        {
            Matrix3d c = new Matrix3d();
            if (m != null)
                for (int r = 0; r < 4; r++)
                    for (int k = 0; k < 4; k++)
                        c.SetElement(r, k, m.GetElement(r, k));
            return c;
        }

        public static Matrix3d Scale(double x, double y, double z)
        {
            Matrix3d s = new Matrix3d();
            s.SetElement(0, 0, x);
            s.SetElement(1, 1, y);
            s.SetElement(2, 2, z);
            return s;
        }
    }
}
