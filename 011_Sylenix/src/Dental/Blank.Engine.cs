// Stands in for the engine's geometry of the blank (its box, its mesh and the picks on it),
// which is not in the tree: the blank's shape is built from its geometry's sizes, centred at the
// origin where the scene places it (see EngineGeometry.BlankBox), and picked like a part's mesh.
using System;
using System.Collections.Generic;
using Sylenix.Geo;

namespace Sylenix.Dental
{
    public partial class Blank
    {
        /// <summary>
        /// The blank's box in the world; a box at the origin for a blank without geometry.
        /// </summary>
        public BoundingBox3d BoundingBox
        {
            get { return EngineGeometry.BlankBox(this) ?? new BoundingBox3d(); }
        }

        /// <summary>
        /// Where the view ray first meets the blank, or null. With frontFacesOnly only the faces
        /// turned towards the viewer count (the outside of the blank seen from the ray's origin).
        /// </summary>
        public Point3d CalculateMinimumIntersectionPoint(Point3d origin, Vector3d direction, bool frontFacesOnly)
        {
            return PartGeometry.Intersection(shape(), new Matrix3d(), origin, direction, frontFacesOnly);
        }

        /// <summary>
        /// The corner of the blank's face the view ray first meets that lies nearest to the ray,
        /// or null.
        /// </summary>
        public Point3d FindMinimumVertexPoint(Point3d origin, Vector3d direction, bool frontFacesOnly)
        {
            return PartGeometry.NearestVertex(shape(), new Matrix3d(), origin, direction, frontFacesOnly);
        }

        /// <summary>
        /// The outward unit normal of the blank's face the view ray first meets, or null.
        /// </summary>
        public Vector3d FindMinimumPatchNormal(Point3d origin, Vector3d direction, bool frontFacesOnly)
        {
            return PartGeometry.HitNormal(shape(), new Matrix3d(), origin, direction, frontFacesOnly);
        }

        /// <summary>
        /// The blank's surface in the world, faces turned outwards: a box, a disc (72 sides) and
        /// an extrusion stand upright on their outline, a cylinder (72 sides) lies along X, a
        /// freeform is its mesh moved to the origin; null without geometry.
        /// </summary>
        private Mesh3d shape()
        {
            BlankGeometry geom = mType != null ? mType.Geom : null;
            BoundingBox3d box = EngineGeometry.BlankBox(this);
            if (geom == null || box == null)
                return null;
            Mesh3d mesh = new Mesh3d();
            List<double[]> outline = new List<double[]>();
            switch (geom.Type)
            {
                case BlankGeometryType.Freeform:
                    if (geom.Mesh == null)
                        return null;
                    Point3d c = PartGeometry.Center(geom.Mesh.BoundingBox);
                    foreach (Point3d v in PartGeometry.Vertices(geom.Mesh, new Matrix3d()))
                        mesh.AddVertex(v.X - c.X, v.Y - c.Y, v.Z - c.Z);
                    for (int t = 0; t < geom.Mesh.NrOfPatches; t++)
                        mesh.AddTriangle(geom.Mesh.Corner(t, 0), geom.Mesh.Corner(t, 1), geom.Mesh.Corner(t, 2));
                    return mesh;
                case BlankGeometryType.Cylinder:
                    for (int i = 0; i < 72; i++)
                    {
                        double a = 2.0 * Math.PI * i / 72;
                        outline.Add(new[] { 0.5 * geom.Diameter * Math.Cos(a), 0.5 * geom.Diameter * Math.Sin(a) });
                    }
                    // The circle lies in Y and Z, the cylinder's length along X.
                    addPrism(mesh, outline, box.Minimum.X, box.Maximum.X, (u, v, w) => new[] { w, u, v });
                    return mesh;
                default:
                    Polyline2d top = geom.GetTopOutline();
                    for (uint i = 0; i < top.Count; i++)
                        outline.Add(new[] { top.Point(i).X, top.Point(i).Y });
                    addPrism(mesh, outline, box.Minimum.Z, box.Maximum.Z, (u, v, w) => new[] { u, v, w });
                    return mesh;
            }
        }

        /// <summary>
        /// Adds the closed prism of the outline (u, v) between the heights w0 and w1; place turns
        /// (u, v, w) into world coordinates (keeping the handedness).
        /// </summary>
        private static void addPrism(Mesh3d mesh, List<double[]> outline, double w0, double w1, Func<double, double, double, double[]> place)
        {
            int n = outline.Count;
            if (n > 1 && outline[0][0] == outline[n - 1][0] && outline[0][1] == outline[n - 1][1])
                outline.RemoveAt(--n);
            if (n < 3)
                return;
            double area = 0;
            for (int i = 0; i < n; i++)
                area += outline[i][0] * outline[(i + 1) % n][1] - outline[(i + 1) % n][0] * outline[i][1];
            if (area < 0)
                outline.Reverse();
            int[] bottom = new int[n], top = new int[n];
            for (int i = 0; i < n; i++)
            {
                double[] b = place(outline[i][0], outline[i][1], w0), t = place(outline[i][0], outline[i][1], w1);
                bottom[i] = mesh.AddVertex(b[0], b[1], b[2]);
                top[i] = mesh.AddVertex(t[0], t[1], t[2]);
            }
            for (int i = 0; i < n; i++)
            {
                int j = (i + 1) % n;
                mesh.AddTriangle(bottom[i], bottom[j], top[j]);
                mesh.AddTriangle(bottom[i], top[j], top[i]);
            }
            foreach (int[] tri in earClip(outline))
            {
                mesh.AddTriangle(top[tri[0]], top[tri[1]], top[tri[2]]);
                mesh.AddTriangle(bottom[tri[0]], bottom[tri[2]], bottom[tri[1]]);
            }
        }

        /// <summary>
        /// The triangles of a counter-clockwise polygon (corner indices, counter-clockwise), cut
        /// off one ear at a time.
        /// </summary>
        private static List<int[]> earClip(List<double[]> p)
        {
            List<int[]> result = new List<int[]>();
            List<int> left = new List<int>();
            for (int i = 0; i < p.Count; i++)
                left.Add(i);
            while (left.Count > 3)
            {
                int ear = -1;
                for (int k = 0; k < left.Count && ear < 0; k++)
                {
                    int a = left[(k + left.Count - 1) % left.Count], b = left[k], c = left[(k + 1) % left.Count];
                    if (cross(p[a], p[b], p[c]) <= 0)
                        continue;
                    bool empty = true;
                    foreach (int q in left)
                        if (q != a && q != b && q != c && cross(p[a], p[b], p[q]) >= 0 && cross(p[b], p[c], p[q]) >= 0 && cross(p[c], p[a], p[q]) >= 0)
                            empty = false;
                    if (empty)
                        ear = k;
                }
                if (ear < 0)
                    ear = 0;
                result.Add(new[] { left[(ear + left.Count - 1) % left.Count], left[ear], left[(ear + 1) % left.Count] });
                left.RemoveAt(ear);
            }
            result.Add(new[] { left[0], left[1], left[2] });
            return result;
        }

        private static double cross(double[] o, double[] a, double[] b)
        {
            return (a[0] - o[0]) * (b[1] - o[1]) - (a[1] - o[1]) * (b[0] - o[0]);
        }
    }
}
