using System;
using System.IO;
using landaRex;
using Sylenix.Geo;
using Xunit;

namespace fmMeshReducer.Tests
{
    public class MeshReducerTests
    {
        /// <summary>
        /// The reduce mesh page (002 ContentPageReduceMesh) keeps its job in WPF handlers of a
        /// UserControl, which cannot be created without WPF; this runs the kernel calls of
        /// RefreshFileInput and CallMeshReducer in the page's order, with its load tolerance and
        /// its default parameters (tolerance 0.05, angle 20).
        /// </summary>
        [Fact]
        public void ReduceMesh_BinaryStlIsReadReducedAndWritten()
        {
            // A flat 0.4 x 0.4 grid of 20 x 20 cells, two triangles each, as binary STL with every
            // triangle holding its own vertices, as CAD programs export.
            string dir = Path.Combine(Path.GetTempPath(), "fmMeshReducerTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string input = Path.Combine(dir, "part.stl"), output = Path.Combine(dir, "part_tol_0.05_ang_20.stl");
            using (BinaryWriter w = new BinaryWriter(File.Create(input)))
            {
                w.Write(new byte[80]);
                w.Write((uint)800);
                for (int i = 0; i < 20; i++)
                    for (int j = 0; j < 20; j++)
                    {
                        float x0 = i * 0.02f, y0 = j * 0.02f, x1 = x0 + 0.02f, y1 = y0 + 0.02f;
                        foreach (float[] t in new[] { new[] { x0, y0, x1, y0, x1, y1 }, new[] { x0, y0, x1, y1, x0, y1 } })
                        {
                            w.Write(0f); w.Write(0f); w.Write(1f);
                            for (int c = 0; c < 6; c += 2)
                            {
                                w.Write(t[c]); w.Write(t[c + 1]); w.Write(0f);
                            }
                            w.Write((ushort)0);
                        }
                    }
            }

            // RefreshFileInput: the vertices 0.02 apart stay apart at the load tolerance; the
            // 40,084 bytes show as 0.03 MiB.
            Mesh3d inputMesh = MeshLoader.Load(input, 0.01);
            Assert.False(inputMesh.Empty);
            Assert.Equal(800, inputMesh.NrOfPatches);
            Assert.Equal(0.03, MathUtil.Floor(new FileInfo(input).Length / Math.Pow(2, 20), 2));

            // CallMeshReducer: reduce, write, show patch count and reduction.
            Mesh3d outputMesh = inputMesh.GetReducedMesh(0.05, 20);
            Assert.NotNull(outputMesh);
            MeshLoader.Write(output, outputMesh);
            Assert.Equal(84 + 50 * outputMesh.NrOfPatches, new FileInfo(output).Length);
            Assert.InRange(outputMesh.NrOfPatches, 1, inputMesh.NrOfPatches - 1);
            double patchesReduction = ((inputMesh.NrOfPatches - outputMesh.NrOfPatches) / (double)inputMesh.NrOfPatches) * 100.0;
            Assert.InRange(patchesReduction, 1.0, 100.0);
            Assert.Equal(outputMesh.NrOfPatches, MeshLoader.Load(output, 0.01).NrOfPatches);
            Directory.Delete(dir, true);
        }
    }
}
