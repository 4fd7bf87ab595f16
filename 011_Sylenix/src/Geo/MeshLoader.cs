/*
 * Load reads the whole file, picks the binary or ASCII reader and gets a mesh with one vertex per
 * triangle corner; Rebuild, with no normal condition, then merges corners closer than tolerance
 * into shared vertices. Write produces the binary layout: an 80-byte header, a triangle count,
 * then 50 bytes per triangle.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Sylenix.Geo
{
    /// <summary>
    /// Reads STL meshes (binary and ASCII) and writes binary STL.
    /// </summary>
    public static class MeshLoader
    {
        /// <summary>
        /// Reads the file and joins vertices closer than tolerance; null when the file is not an
        /// STL mesh.
        /// </summary>
        public static Mesh3d Load(string path, double tolerance)
        {
            byte[] data = File.ReadAllBytes(path);
            Mesh3d soup = IsBinary(data) ? ReadBinary(data) : ReadAscii(data);
            // A null reader result, from a truncated binary or malformed ASCII file, gives null
            // without merging.
            return soup != null ? soup.Rebuild(tolerance, null) : null;
        }

        public static void Write(string path, Mesh3d mesh)
        {
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                byte[] header = new byte[80];
                Encoding.ASCII.GetBytes("binary STL").CopyTo(header, 0);
                w.Write(header);
                w.Write((uint)mesh.NrOfPatches);
                for (int t = 0; t < mesh.NrOfPatches; t++)
                {
                    // Each normal is recomputed from the corners, and all values are narrowed to
                    // float.
                    Vector3d n = mesh.AreaNormal(t).Unit();
                    w.Write((float)n.X); w.Write((float)n.Y); w.Write((float)n.Z);
                    for (int c = 0; c < 3; c++)
                    {
                        Vector3d v = mesh.Vertex(mesh.Corner(t, c));
                        w.Write((float)v.X); w.Write((float)v.Y); w.Write((float)v.Z);
                    }
                    // The two-byte attribute field that follows the 48 bytes of normal and
                    // corners.
                    w.Write((ushort)0);
                }
            }
        }

        /// <summary>
        /// Binary when the size fits the triangle count in the header; an ASCII file starts with
        /// "solid".
        /// </summary>
        private static bool IsBinary(byte[] data)
        {
            // The long product avoids int overflow; a file of two triangles must be exactly 84 +
            // 100 = 184 bytes, and the length check before ToUInt32 keeps short files from being
            // read past their end.
            if (data.Length >= 84 && 84 + 50L * BitConverter.ToUInt32(data, 80) == data.Length)
                return true;
            string start = Encoding.ASCII.GetString(data, 0, Math.Min(data.Length, 512)).TrimStart();
            // Otherwise a leading "solid" means ASCII; a file shorter than 84 bytes without it
            // goes to ReadAscii, which then returns null.
            return !start.StartsWith("solid", StringComparison.OrdinalIgnoreCase) && data.Length >= 84;
        }

        private static Mesh3d ReadBinary(byte[] data)
        {
            long count = BitConverter.ToUInt32(data, 80);
            // A file shorter than the declared count gives null; bytes beyond it are ignored.
            if (84 + 50 * count > data.Length)
                return null;
            Mesh3d mesh = new Mesh3d();
            for (long t = 0; t < count; t++)
            {
                // Skips the 12-byte stored normal; the corners follow as three floats each, 12
                // bytes per corner.
                int at = (int)(84 + 50 * t + 12);
                int[] idx = new int[3];
                for (int c = 0; c < 3; c++, at += 12)
                    idx[c] = mesh.AddVertex(BitConverter.ToSingle(data, at), BitConverter.ToSingle(data, at + 4), BitConverter.ToSingle(data, at + 8));
                mesh.AddTriangle(idx[0], idx[1], idx[2]);
            }
            return mesh;
        }

        /// <summary>
        /// Takes the vertices of each "outer loop ... endloop"; a loop of more than three vertices
        /// is split into a fan.
        /// </summary>
        private static Mesh3d ReadAscii(byte[] data)
        {
            string[] tokens = Encoding.ASCII.GetString(data).Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            // Keywords match regardless of case, and tokens other than outer, vertex and endloop,
            // such as facet normals, are passed over.
            if (tokens.Length == 0 || !tokens[0].Equals("solid", StringComparison.OrdinalIgnoreCase))
                return null;
            Mesh3d mesh = new Mesh3d();
            List<int> loop = new List<int>();
            for (int i = 0; i < tokens.Length; i++)
            {
                string tok = tokens[i].ToLowerInvariant();
                if (tok == "outer")
                    loop.Clear();
                else if (tok == "vertex")
                {
                    double x, y, z;
                    // A vertex needs three following tokens that parse as invariant-culture
                    // numbers; one failure rejects the whole file.
                    if (i + 3 >= tokens.Length || !ParseNumber(tokens[i + 1], out x) || !ParseNumber(tokens[i + 2], out y) || !ParseNumber(tokens[i + 3], out z))
                        return null;
                    loop.Add(mesh.AddVertex(x, y, z));
                    i += 3;
                }
                else if (tok == "endloop")
                {
                    // Fan triangulation: corners v0..v3 give (v0,v1,v2) and (v0,v2,v3), and a loop
                    // of fewer than three corners adds no triangle, though its vertices stay.
                    for (int k = 2; k < loop.Count; k++)
                        mesh.AddTriangle(loop[0], loop[k - 1], loop[k]);
                }
            }
            return mesh;
        }

        private static bool ParseNumber(string s, out double d)
        {
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
        }
    }
}
