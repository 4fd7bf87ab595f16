/*
 * Stores a triangle mesh as two flat lists, three coordinates per vertex and three vertex indices
 * per triangle, so vertex i starts at position 3i and triangle t at position 3t. AddVertex appends
 * a vertex and returns the index that AddTriangle later refers to. Rebuild merges close vertices
 * through a grid of cells and drops triangles that collapse or repeat. GetReducedMesh first
 * averages triangle normals per vertex and lets Rebuild merge only vertices whose normals agree,
 * and the Cell struct keys both the grid and the set of triangles already seen.
 */
using System;
using System.Collections.Generic;

namespace Sylenix.Geo
{
    /// <summary>
    /// A triangle mesh: shared vertices and triangles (the patches) given by three vertex
    /// indices each.
    /// </summary>
    public class Mesh3d : IDisposable
    {
        private List<double> mCoords = new List<double>();
        private List<int> mTriangles = new List<int>();

        public Mesh3d()
        {
        }

        public bool Empty
        {
            // Counts triangles only, so a mesh holding vertices but no triangles is Empty.
            get { return mTriangles.Count == 0; }
        }

        public int NrOfPatches
        {
            get { return mTriangles.Count / 3; }
        }

        public void Clear()
        {
            mCoords.Clear();
            mTriangles.Clear();
        }

        /// <summary>
        /// The box around all vertices; a box at the origin for an empty mesh.
        /// </summary>
        public BoundingBox3d BoundingBox
        {
            get
            {
                // Decides by vertices, not triangles; with none, both corners stay at the origin.
                if (mCoords.Count == 0)
                    return new BoundingBox3d();
                Point3d min = new Point3d(double.MaxValue, double.MaxValue, double.MaxValue);
                Point3d max = new Point3d(double.MinValue, double.MinValue, double.MinValue);
                for (int i = 0; i < mCoords.Count; i += 3)
                {
                    min.X = Math.Min(min.X, mCoords[i]); max.X = Math.Max(max.X, mCoords[i]);
                    min.Y = Math.Min(min.Y, mCoords[i + 1]); max.Y = Math.Max(max.Y, mCoords[i + 1]);
                    min.Z = Math.Min(min.Z, mCoords[i + 2]); max.Z = Math.Max(max.Z, mCoords[i + 2]);
                }
                return new BoundingBox3d(min, max);
            }
        }

        internal int VertexCount
        {
            get { return mCoords.Count / 3; }
        }

        internal int AddVertex(double x, double y, double z)
        {
            mCoords.Add(x);
            mCoords.Add(y);
            mCoords.Add(z);
            // The index of the vertex just added: 0 for the first call, 1 for the second.
            return mCoords.Count / 3 - 1;
        }

        internal void AddTriangle(int a, int b, int c)
        {
            // Indices are stored as given; an index outside the added vertices throws
            // ArgumentOutOfRangeException only when Vertex reads it.
            mTriangles.Add(a);
            mTriangles.Add(b);
            mTriangles.Add(c);
        }

        internal Vector3d Vertex(int index)
        {
            return new Vector3d(mCoords[3 * index], mCoords[3 * index + 1], mCoords[3 * index + 2]);
        }

        internal int Corner(int triangle, int corner)
        {
            return mTriangles[3 * triangle + corner];
        }

        /// <summary>
        /// The triangle's normal scaled by twice its area.
        /// </summary>
        internal Vector3d AreaNormal(int triangle)
        {
            Vector3d a = Vertex(Corner(triangle, 0));
            return (Vertex(Corner(triangle, 1)) - a).Cross(Vertex(Corner(triangle, 2)) - a);
        }

        /// <summary>
        /// A reduced copy: vertices closer than tolerance are merged into the first of them,
        /// provided their normals (the area-weighted mean of the normals of their triangles)
        /// differ by at most angle degrees, so sharp edges and corners stay; triangles that
        /// collapse or repeat are dropped.
        /// </summary>
        public Mesh3d GetReducedMesh(double tolerance, uint angle)
        {
            Vector3d[] normals = new Vector3d[VertexCount];
            for (int v = 0; v < normals.Length; v++)
                normals[v] = new Vector3d();
            for (int t = 0; t < NrOfPatches; t++)
            {
                // The cross product's length is twice the triangle's area, so larger triangles
                // weigh more in each corner's sum.
                Vector3d n = AreaNormal(t);
                for (int c = 0; c < 3; c++)
                    normals[Corner(t, c)] = normals[Corner(t, c)] + n;
            }
            for (int v = 0; v < normals.Length; v++)
                normals[v] = normals[v].Unit();
            // Angles above 180 are capped, and the small subtraction keeps angle 0 from rejecting
            // equal normals through rounding; for angle 30 the bound is about 0.866, for 180 it
            // lies below -1 so every pair passes.
            double minCos = Math.Cos(Math.Min(angle, 180u) * Math.PI / 180.0) - 1e-9;
            return Rebuild(tolerance, (a, b) => normals[a].Dot(normals[b]) >= minCos);
        }

        /// <summary>
        /// Merges vertices closer than tolerance (equal ones for tolerance 0) that mayMerge
        /// allows, drops collapsed and repeated triangles and gives the result as a new mesh.
        /// </summary>
        internal Mesh3d Rebuild(double tolerance, Func<int, int, bool> mayMerge)
        {
            Mesh3d result = new Mesh3d();
            int[] map = new int[VertexCount];
            List<int> reps = new List<int>();
            // The cell is as large as tolerance; for tolerance 0 a tiny cell plus the distance
            // test below merge only equal points.
            double cell = tolerance > 0 ? tolerance : 1e-9;
            Dictionary<Cell, List<int>> grid = new Dictionary<Cell, List<int>>();
            for (int v = 0; v < map.Length; v++)
            {
                Vector3d p = Vertex(v);
                Cell home = new Cell(p, cell);
                map[v] = -1;
                // A point within tolerance of v lies in its home cell or one of the 26 neighbours,
                // since each axis differs by at most one cell; the loops stop at the first
                // representative that passes.
                for (int dx = -1; dx <= 1 && map[v] < 0; dx++)
                    for (int dy = -1; dy <= 1 && map[v] < 0; dy++)
                        for (int dz = -1; dz <= 1 && map[v] < 0; dz++)
                        {
                            List<int> list;
                            if (!grid.TryGetValue(new Cell(home.X + dx, home.Y + dy, home.Z + dz), out list))
                                continue;
                            foreach (int r in list)
                            {
                                // Distance is measured to the representative, not to vertices
                                // already merged into it, so with tolerance 0.1 the points 0, 0.08
                                // and 0.16 on a line give two vertices: 0.08 joins 0, and 0.16 is
                                // 0.16 away and starts its own.
                                if ((Vertex(reps[r]) - p).Length <= tolerance && (mayMerge == null || mayMerge(reps[r], v)))
                                {
                                    map[v] = r;
                                    break;
                                }
                            }
                        }
                if (map[v] < 0)
                {
                    // A representative's position in reps equals its vertex index in result
                    // because both grow together, so map yields result indices directly.
                    map[v] = reps.Count;
                    reps.Add(v);
                    result.AddVertex(p.X, p.Y, p.Z);
                    List<int> list;
                    if (!grid.TryGetValue(home, out list))
                        grid[home] = list = new List<int>();
                    list.Add(map[v]);
                }
            }
            HashSet<Cell> seen = new HashSet<Cell>();
            for (int t = 0; t < NrOfPatches; t++)
            {
                int a = map[Corner(t, 0)], b = map[Corner(t, 1)], c = map[Corner(t, 2)];
                // Two corners merged into one vertex, so the triangle has collapsed.
                if (a == b || b == c || a == c)
                    continue;
                // Minimum, sum and maximum fix the three distinct indices in any order, so a
                // triangle repeated with rotated or reversed corners is dropped after its first
                // appearance.
                if (!seen.Add(new Cell(Math.Min(a, Math.Min(b, c)), a + b + c, Math.Max(a, Math.Max(b, c)))))
                    continue;
                result.AddTriangle(a, b, c);
                // Distinct but collinear corners give a zero normal; such a triangle is removed
                // again while its key stays in seen.
                if (result.AreaNormal(result.NrOfPatches - 1).Length == 0)
                    result.mTriangles.RemoveRange(result.mTriangles.Count - 3, 3);
            }
            return result;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Three integers: a grid cell, or the sorted corner indices of a triangle.
        /// </summary>
        private struct Cell : IEquatable<Cell>
        {
            public readonly long X, Y, Z;

            public Cell(long x, long y, long z)
            {
                X = x;
                Y = y;
                Z = z;
            }

            /// <summary>
            /// Floor puts negative coordinates in the lower cell: x = -0.05 with size 0.1 falls in
            /// cell -1, where truncation would give 0.
            /// </summary>
            public Cell(Vector3d p, double size)
                : this((long)Math.Floor(p.X / size), (long)Math.Floor(p.Y / size), (long)Math.Floor(p.Z / size))
            {
            }

            public bool Equals(Cell o)
            {
                return X == o.X && Y == o.Y && Z == o.Z;
            }

            public override bool Equals(object o)
            {
                return o is Cell && Equals((Cell)o);
            }

            public override int GetHashCode()
            {
                // The products are combined with XOR and truncated to int; equal cells give equal
                // codes, and collisions only cost lookup time since Equals decides.
                return (int)(X * 73856093 ^ Y * 19349663 ^ Z * 83492791);
            }
        }
    }
}
