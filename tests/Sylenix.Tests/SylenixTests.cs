/*
 * Tests the application utilities against files in fresh temporary folders. They cover persistent
 * global settings with transactions and missing folder handling, localized strings read from a
 * language file, and number parsing under a comma decimal culture. They also cover STL loading,
 * mesh reduction and writing, and the matrix and vector rules the geometry code relies on. The
 * settings tests point PersistentProperties at a new folder before each Instance call, so each one
 * starts from defaults. The LocString and culture tests undo their static changes in finally
 * blocks.
 */
using System;
using System.Drawing;
using Color = System.Drawing.Color;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Utils;
using Xunit;

namespace Sylenix.Tests
{
    public class SylenixTests
    {
        private static string NewTempFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "SylenixTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void AppGlobals_SettingsPersistAndComeBackTyped()
        {
            // With an empty settings folder the defaults apply, so language reads english and
            // configdbpath names a folder that exists.
            PersistentProperties.SettingsFolder = NewTempFolder();
            AppGlobals ag = AppGlobals.Instance();
            Assert.Equal("english", ag.GetValue("language"));
            Assert.True(Directory.Exists((string)ag.GetValue("configdbpath")));

            // Values as the programs set them: typed, from the command line (-s:name:value) and
            // as text in the current culture (the docking portions).
            ag.SetValue("nrundosteps", 35);
            ag.SetValue("language", "german");
            // These values go in as text and come back typed after reloading: "true" as a bool and
            // the culture-formatted 0.3 as a double.
            ag.SetValue("usebackgroundimage", "true");
            ag.SetValue("DockPanelDockingLeftPortion", 0.3.ToString());
            ag.SetValue("bgllcolor", System.Drawing.Color.FromArgb(1, 2, 3));
            ag.SetValue("global_MainMenu_hidden", "yes");

            // The settings dialog: Cancel rolls back, the rollback after a commit keeps the edits.
            ag.StartTransaction();
            ag.SetValue("nrundosteps", 5);
            // Only the uncommitted 5 is dropped, and the 35 set outside any transaction survives.
            ag.RollbackTransaction();
            Assert.Equal(35, ag.GetValue("nrundosteps"));
            ag.StartTransaction();
            ag.SetValue("foregrtextsize", 14);
            ag.CommitTransaction();
            ag.RollbackTransaction();

            // FinalRelease ends this instance, so the next Instance call builds a new object that
            // reads the values back from the settings folder.
            ag.FinalRelease();
            AppGlobals again = AppGlobals.Instance();
            Assert.NotSame(ag, again);
            Assert.Equal(35, (int)again.GetValue("nrundosteps"));
            Assert.Equal("german", again.GetValue("language"));
            Assert.True((bool)again.GetValue("usebackgroundimage"));
            Assert.Equal(0.3, (double)again.GetValue("DockPanelDockingLeftPortion"));
            // Colors are compared by their ARGB value.
            Assert.Equal(System.Drawing.Color.FromArgb(1, 2, 3).ToArgb(), ((System.Drawing.Color)again.GetValue("bgllcolor")).ToArgb());
            // The value was set as foregrtextsize and is read as foreGrTextsize, so the name
            // lookup ignores case.
            Assert.Equal(14, (int)again.GetValue("foreGrTextsize"));
            Assert.Equal("yes", again.GetValue("global_MainMenu_hidden"));
            // An unknown setting name gives null rather than an exception.
            Assert.Null(again.GetValue("no_such_setting"));
            Assert.Equal("directory", again.GetInfo("calculationpath").Type);
            again.FinalRelease();
        }

        [Fact]
        public void AppGlobals_MissingFolderIsReportedUntilAnswered()
        {
            PersistentProperties.SettingsFolder = NewTempFolder();
            AppGlobals ag = AppGlobals.Instance();
            string gone = Path.Combine(PersistentProperties.SettingsFolder, "gone");
            // The path lies under the fresh settings folder but is never created.
            ag.SetValue("fixturespath", gone);

            // The check throws for the missing folder and records in LastMissDirectory which
            // property and path failed.
            Assert.Throws<DirectoryNotFoundException>(() => ag.CheckConfigDirectories());
            MissingDirectoryData miss = AppGlobals.LastMissDirectory();
            Assert.Equal("fixturespath", miss.PropName);
            Assert.Equal(gone, miss.CurrentPath);

            // Answering with SetFromDefault and handing the record back makes the next check set
            // the value to DefaultPath and clear the record. The DefaultPath folder must exist
            // afterwards.
            miss.Behavior = MissingDirectoryBehavior.SetFromDefault;
            AppGlobals.SetLastMissDirectory(miss);
            ag.CheckConfigDirectories();
            Assert.Null(AppGlobals.LastMissDirectory());
            Assert.Equal(miss.DefaultPath, ag.GetValue("fixturespath"));
            Assert.True(Directory.Exists(miss.DefaultPath));
            ag.FinalRelease();
        }

        [Fact]
        public void LocString_TranslatesThroughTheLanguageFile()
        {
            string dir = NewTempFolder();
            Directory.CreateDirectory(Path.Combine(dir, "German"));
            // The UTF-16 file holds a comment line, a key whose text has a [name] parameter and an
            // escaped \n, and a key with spaces around the equals sign.
            File.WriteAllText(Path.Combine(dir, "German", "language.loc"),
                "# test\r\nMsg_Hello=Hallo [name],\\nwillkommen\r\nGeneral_Close = Schließen\r\n", Encoding.Unicode);
            try
            {
                // LocString keeps its paths, file name and language in static state. The test
                // resets that state here and clears the path again in finally, so other tests are
                // unaffected.
                LocString.ClearDefaultPath();
                LocString.AddDefaultPath(dir + "/");
                LocString.SetDefaultFile("language.loc");
                LocString.SetDefaultLanguage("german");

                LocString hello = new LocString("Msg_Hello", "Hello [name]");
                hello.InsertParameter("name", "Anna");
                // The parameter is filled in and the escaped \n becomes a real newline. On the
                // next line, the spaces around the second value are trimmed.
                Assert.Equal("Hallo Anna,\nwillkommen", hello.GetString());
                Assert.Equal("Schließen", new LocString("General_Close", "Close").GetString());
                // A key that is absent from the file falls back to the default text.
                Assert.Equal("Not here", new LocString("Msg_Missing", "Not here").GetString());

                LocString.SetDefaultLanguage("english");
                // The copy keeps the inserted parameter, so in english the default text comes back
                // with Anna filled in.
                Assert.Equal("Hello Anna", new LocString(hello).GetString());
            }
            finally
            {
                LocString.ClearDefaultPath();
            }
        }

        [Fact]
        public void StringConverter_ReadsBothDecimalSeparators()
        {
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            try
            {
                // In de-DE the comma is the decimal separator, and the old culture is restored in
                // finally.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                // Both separators yield a string that double.Parse reads as 2.5 in this culture,
                // and surrounding spaces are dropped.
                Assert.Equal(2.5, double.Parse(StringConverter.FormatUiDoubleString(" 2.5")));
                Assert.Equal(2.5, double.Parse(StringConverter.FormatUiDoubleString("2,5")));
                // Any text after the number, such as a unit, makes the result null.
                Assert.Null(StringConverter.FormatUiDoubleString("2.5mm"));
                Assert.Equal("-7", StringConverter.FormatUiIntString(" -7 "));
                // The int formatter trims spaces but rejects a decimal point.
                Assert.Null(StringConverter.FormatUiIntString("7.0"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = old;
            }
        }

        [Fact]
        public void Mesh_StlIsReadReducedAndWrittenBack()
        {
            // A flat 1 x 1 square of 4 x 4 cells, two triangles each, as ASCII STL.
            StringBuilder stl = new StringBuilder("solid grid\n");
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    double x0 = i * 0.25, y0 = j * 0.25, x1 = x0 + 0.25, y1 = y0 + 0.25;
                    // Each cell is split along its diagonal from (x0,y0) to (x1,y1), so 16 cells
                    // give 32 triangles, the count checked after loading.
                    foreach (double[][] t in new[] { new[] { new[] { x0, y0 }, new[] { x1, y0 }, new[] { x1, y1 } },
                                                     new[] { new[] { x0, y0 }, new[] { x1, y1 }, new[] { x0, y1 } } })
                    {
                        stl.Append("facet normal 0 0 1\nouter loop\n");
                        foreach (double[] p in t)
                            stl.AppendFormat(CultureInfo.InvariantCulture, "vertex {0} {1} 0\n", p[0], p[1]);
                        stl.Append("endloop\nendfacet\n");
                    }
                }
            stl.Append("endsolid grid\n");
            string dir = NewTempFolder();
            string input = Path.Combine(dir, "grid.stl"), output = Path.Combine(dir, "reduced.stl");
            File.WriteAllText(input, stl.ToString());

            Mesh3d mesh = MeshLoader.Load(input, 0.01);
            Assert.False(mesh.Empty);
            Assert.Equal(32, mesh.NrOfPatches);
            Assert.Equal(1.0, mesh.BoundingBox.Width, 6);

            // Vertices 0.25 apart merge at a tolerance of 0.3; a zero tolerance keeps the mesh.
            Assert.Equal(32, mesh.GetReducedMesh(0.0, 10).NrOfPatches);
            Mesh3d reduced = mesh.GetReducedMesh(0.3, 10);
            // The merge must remove some triangles but not all of them, hence the range 1 to 31.
            Assert.InRange(reduced.NrOfPatches, 1, 31);

            MeshLoader.Write(output, reduced);
            // The expected length follows the binary STL layout: an 80-byte header, a 4-byte
            // triangle count, then 50 bytes per triangle. Write therefore produces binary STL even
            // though the input was ASCII.
            Assert.Equal(84 + 50 * reduced.NrOfPatches, new FileInfo(output).Length);
            Mesh3d back = MeshLoader.Load(output, 0.01);
            Assert.Equal(reduced.NrOfPatches, back.NrOfPatches);
            Assert.Equal(reduced.BoundingBox.Depth, back.BoundingBox.Depth, 6);

            File.WriteAllText(input, "not a mesh");
            // Unreadable input makes Load return null instead of throwing.
            Assert.Null(MeshLoader.Load(input, 0.01));
        }

        [Fact]
        public void Matrix_RotationInverseAndTransformRules()
        {
            Vector3d z = new Vector3d(0, 0, 1);
            // 90 degrees about the vertical line through (1,0,0).
            Matrix3d rot = Matrix3d.CreateRotationMatrix(90, z, new Point3d(1, 0, 0));
            // (2,0,0) sits 1 from the axis point along X. Turning that offset by 90 degrees gives
            // (0,1,0), so the point lands at (1,1,0).
            Point3d p = rot * new Point3d(2, 0, 0);
            Assert.Equal(1, p.X, 9);
            Assert.Equal(1, p.Y, 9);
            Point3d back = rot.Inverse() * p;
            Assert.Equal(2, back.X, 9);
            Assert.Equal(0, back.Y, 9);

            // Vectors are turned but not moved; points are moved.
            Matrix3d move = Matrix3d.CreateMoveMatrix(new Vector3d(5, 0, 0));
            Assert.Equal(1, (move * new Vector3d(1, 0, 0)).X, 9);
            Assert.Equal(6, (move * new Point3d(1, 0, 0)).X, 9);
            // The right-hand matrix applies first: rot takes (2,0,0) to (1,1,0), then move adds 5,
            // giving X = 6.
            Assert.Equal(6, ((move * rot) * new Point3d(2, 0, 0)).X, 9);

            // The signed angle about an axis, and the rotation by it, turn one direction into
            // the other (as the align commands use them).
            Vector3d a = new Vector3d(1, 0, 0), b = new Vector3d(-1, -1, 0);
            double theta = a.AngleTo(b, z);
            // Measured about +Z the angle from a to b is -135. About -Z the sign flips to 135, and
            // with no axis the result is the unsigned 135.
            Assert.Equal(-135, theta, 9);
            Assert.Equal(-theta, a.AngleTo(b, new Vector3d(0, 0, -1)), 9);
            Assert.Equal(135, a.AngleTo(b), 9);
            // Rotating a by theta about Z lines it up with b, so the angle between them becomes 0.
            Vector3d turned = Matrix3d.CreateRotationMatrix(theta, z, new Point3d()) * a;
            Assert.Equal(0, turned.AngleTo(b), 6);

            // A frame along an axis: its inverse gives the distance along the axis as Z.
            Vector3d axis = new Vector3d(0, 3, 4);
            Matrix3d frame = Matrix3d.CreateFromVectorAndPoint(axis, new Point3d(1, 1, 1));
            // The axis normalizes to (0, 0.6, 0.8), so the point 2 along it from (1,1,1) maps to
            // local (0,0,2).
            Point3d local = frame.Inverse() * new Point3d(1, 1 + 0.6 * 2, 1 + 0.8 * 2);
            Assert.Equal(0, local.X, 9);
            Assert.Equal(0, local.Y, 9);
            Assert.Equal(2, local.Z, 9);
            Matrix3d flat = new Matrix3d();
            flat.SetElement(2, 2, 0);
            // Zeroing element (2,2) of a new matrix is expected to make it singular, and Inverse
            // then throws.
            Assert.Throws<InvalidOperationException>(() => flat.Inverse());
        }
    }
}
