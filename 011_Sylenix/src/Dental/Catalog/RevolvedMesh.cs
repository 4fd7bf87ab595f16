using System;
using System.Collections.Generic;
using Sylenix.Geo;

namespace Sylenix.Dental
{
    /// <summary>
    /// The meshes of tools and tool holders: a profile of (radius, height) points turned about
    /// the Z axis, closed at both ends.
    /// </summary>
    internal static class RevolvedMesh
    {
        private const int kSegments = 32;

        /// <summary>
        /// profile runs from the bottom (z smallest) to the top; points with radius 0 lie on the
        /// axis. An empty mesh for fewer than two points.
        /// </summary>
        public static Mesh3d Create(IList<KeyValuePair<double, double>> profile)
        {
            Mesh3d mesh = new Mesh3d();
            if (profile == null || profile.Count < 2)
                return mesh;
            int n = profile.Count;
            int[,] ring = new int[n, kSegments];
            for (int i = 0; i < n; i++)
                for (int s = 0; s < kSegments; s++)
                {
                    double a = 2.0 * Math.PI * s / kSegments;
                    double r = Math.Max(0.0, profile[i].Key);
                    ring[i, s] = mesh.AddVertex(r * Math.Cos(a), r * Math.Sin(a), profile[i].Value);
                }
            for (int i = 0; i + 1 < n; i++)
                for (int s = 0; s < kSegments; s++)
                {
                    int t = (s + 1) % kSegments;
                    mesh.AddTriangle(ring[i, s], ring[i, t], ring[i + 1, t]);
                    mesh.AddTriangle(ring[i, s], ring[i + 1, t], ring[i + 1, s]);
                }
            int bottom = mesh.AddVertex(0.0, 0.0, profile[0].Value);
            int top = mesh.AddVertex(0.0, 0.0, profile[n - 1].Value);
            for (int s = 0; s < kSegments; s++)
            {
                int t = (s + 1) % kSegments;
                mesh.AddTriangle(bottom, ring[0, t], ring[0, s]);
                mesh.AddTriangle(top, ring[n - 1, s], ring[n - 1, t]);
            }
            return mesh;
        }
    }
}
