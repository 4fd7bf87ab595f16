/*
 * Runs the engine end to end in temporary folders: saving and opening projects, project files that
 * carry their blank types, project locks, calculation runs and the folder they write, merging
 * calculations, the part queue, automatic nesting and scene picking. Setup fills one shared
 * configuration database per process under a lock, and Model builds each test's model from it,
 * writing every part as an STL box. Calculate starts a calculator and blocks until it reports
 * Ended. Read008 reads the calculationInfo.xml that both calculations and merges write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;
using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.GeoGL;
using Xunit;

namespace Sylenix.Engine.Tests
{
    public partial class EngineTests
    {
        /// <summary>
        /// One root per process, and each Folder call adds a unique folder below it, so tests and
        /// test runs never collide.
        /// </summary>
        private static readonly string sRoot = Path.Combine(Path.GetTempPath(), "EngineTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// sLock guards sReady, so the database is filled only once even when several tests call
        /// Setup, directly or through Model.
        /// </summary>
        private static readonly object sLock = new object();
        private static bool sReady;

        /// <summary>
        /// Settings in a folder of their own (nothing of the user's is touched), an empty
        /// configuration database with one material, box blank type and tool.
        /// </summary>
        private static void Setup()
        {
            lock (sLock)
            {
                if (sReady)
                    return;
                // Settings go to a fresh folder first, and the four paths then point to new
                // folders. The configuration database starts empty, and calculation output, the
                // part queue and temp files all stay under sRoot.
                PersistentProperties.SettingsFolder = Folder("settings");
                foreach (string key in new[] { "configdbpath", "calculationpath", "partstatmanagerpath", "temppath" })
                    AppGlobals.Instance().SetValue(key, Folder(key));
                Material mat = new MaterialSet().CreateNewMaterial("Zirconia", false, 1, 1, 1);
                // The box is 98 by 98 by 20. The blank picks and the nesting bounds of ±49 and ±10
                // depend on these sizes.
                BlankGeometry box = new BlankGeometrySet().CreateNewBox("Box 98", 98, 98, 20);
                new BlankTypeSet().CreateNewBlankType("Zirconia box", mat, box, null, null, 0);
                // The single tool; the calculation test expects "Ball 2" in the tools list with a
                // radius of "1".
                Tool tool = new Tool();
                tool.Name = "Ball 2";
                new ToolSet().Add(tool);
                // sReady is set only after everything exists. If any step above throws, it stays
                // false and the next call tries again.
                sReady = true;
            }
        }

        private static string Folder(string name)
        {
            // Each call gives a new, empty folder, so the same name used twice never shares
            // contents.
            string dir = Path.Combine(sRoot, name + "_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>An STL box, size x*y*z at the origin, named name.</summary>
        private static string WriteBox(string name, double x, double y, double z)
        {
            string file = Path.Combine(Folder("parts"), name + ".stl");
            // Corners 0 to 3 form the bottom face and 4 to 7 the top, in the same order.
            double[][] v = { new[] { 0.0, 0, 0 }, new[] { x, 0, 0 }, new[] { x, y, 0 }, new[] { 0, y, 0 },
                             new[] { 0, 0, z }, new[] { x, 0, z }, new[] { x, y, z }, new[] { 0, y, z } };
            // Twelve triangles, two per face, each wound counter-clockwise seen from outside. For
            // example, the bottom 0,2,1 gives a normal along -Z. The facet normal lines are
            // written as zeros.
            int[][] tris = { new[] { 0, 2, 1 }, new[] { 0, 3, 2 }, new[] { 4, 5, 6 }, new[] { 4, 6, 7 }, new[] { 0, 1, 5 }, new[] { 0, 5, 4 },
                             new[] { 1, 2, 6 }, new[] { 1, 6, 5 }, new[] { 2, 3, 7 }, new[] { 2, 7, 6 }, new[] { 3, 0, 4 }, new[] { 3, 4, 7 } };
            List<string> lines = new List<string> { "solid " + name };
            foreach (int[] t in tris)
            {
                lines.Add("facet normal 0 0 0");
                lines.Add("outer loop");
                // Invariant formatting keeps a dot as the decimal separator whatever culture the
                // machine uses.
                foreach (int i in t)
                    lines.Add(FormattableString.Invariant($"vertex {v[i][0]} {v[i][1]} {v[i][2]}"));
                lines.Add("endloop");
                lines.Add("endfacet");
            }
            lines.Add("endsolid " + name);
            File.WriteAllLines(file, lines);
            return file;
        }

        /// <summary>A model with the box blank "name" and one part per name, side by side.</summary>
        private static DomainModel Model(string blankName, params string[] parts)
        {
            Setup();
            DomainModel model = new DomainModel(false);
            // The blank type is looked up by name in the database that Setup filled.
            BlankType type = Array.Find(new BlankTypeSet().GetAll(model), t => t.Name == "Zirconia box");
            Blank blank = new Blank(type, blankName);
            // The external ID is checked after a project is saved and loaded again.
            blank.ExternalID = "ext-" + blankName;
            model.SetBlank(blank);
            for (int i = 0; i < parts.Length; i++)
            {
                // Each part is a 10 by 8 by 6 box. Moved by (-40+15i, -20, -3), the first spans x
                // -40..-30 and the second -25..-15, both at y -20..-12 and z -3..3.
                NestedPart np = model.AddPart(new Part(WriteBox(parts[i], 10, 8, 6)));
                np.NestingTransformation = Matrix3d.CreateMoveMatrix(new Vector3d(-40 + 15 * i, -20, -3));
            }
            return model;
        }

        [Theory]
        [InlineData(".hdproj")]
        [InlineData(".hdprojz")]
        public void ProjectSavedAndOpened_HoldsTheSamePartsAndBlank(string extension)
        {
            DomainModel model = Model("B-17", "crown11", "crown21");
            // Only the second part gets the flag, so the reload shows that the flag is stored per
            // part.
            model.GetParts()[1].SetToolPathsExist(true);
            string file = Path.Combine(Folder("projects"), "case" + extension);
            string image = Path.Combine(Folder("images"), "sketch.png");
            // These bytes only need to come back unchanged through the thumbnail.
            File.WriteAllBytes(image, new byte[] { 137, 80, 78, 71 });

            // The image goes into the project file. A ModelDatabase built with a null model then
            // loads that file into a new model.
            new ModelDatabase(model, file).SaveModel(image);
            DomainModel back = new ModelDatabase(null, file).LoadModel();

            Assert.Equal("B-17", back.GetBlank().Name);
            Assert.Equal("ext-B-17", back.GetBlank().ExternalID);
            Assert.Equal("Zirconia box", back.GetBlank().Type.Name);
            NestedPart[] parts = back.GetParts();
            Assert.Equal(new[] { "crown11", "crown21" }, Array.ConvertAll(parts, p => p.Part.Name));
            for (int i = 0; i < 2; i++)
            {
                // Part positions must survive the round trip to five decimals, checked on the
                // minimum X and maximum Z.
                Assert.Equal(model.GetParts()[i].BoundingBox.Minimum.X, parts[i].BoundingBox.Minimum.X, 5);
                Assert.Equal(model.GetParts()[i].BoundingBox.Maximum.Z, parts[i].BoundingBox.Maximum.Z, 5);
            }
            Assert.False(parts[0].GetToolPathsExist());
            Assert.True(parts[1].GetToolPathsExist());

            ModelDatabaseInfo info = new ModelDatabaseInfo(file);
            Assert.Equal("B-17", info.BlankName);
            Assert.Equal(20, info.BlankHeight, 6);
            Assert.Equal(new[] { "crown11", "crown21" }, info.NestedPartNames);
            // The thumbnail is written with the extension ThumbnailFormat names, and it must be
            // byte-identical to the image given to SaveModel.
            string thumb = Path.Combine(Folder("thumbs"), "t." + info.ThumbnailFormat);
            Assert.True(info.ExtractThumbnail(thumb));
            Assert.Equal(File.ReadAllBytes(image), File.ReadAllBytes(thumb));
        }

        [Fact]
        public void Project_BringsItsBlankType_WhereTheDatabaseLacksIt()
        {
            Setup();
            BlankTypeSet set = new BlankTypeSet();
            // A blank type made only for this test, with its own material and a 98 by 16 disc.
            BlankType type = set.CreateNewBlankType("Carried disc", new MaterialSet().CreateNewMaterial("PMMA", false, 1, 1, 1),
                new BlankGeometrySet().CreateNewDisc("Disc 98", 98, 16), null, null, 0);
            DomainModel model = new DomainModel(false);
            model.SetBlank(new Blank(type, "B-carry"));
            string file = Path.Combine(Folder("projects"), "carry.hdprojz");
            new ModelDatabase(model, file).SaveModel(null);
            // The type is removed after saving, so loading can only get it, with its disc and
            // material, from the project file.
            set.RemoveBlankType(type);

            Blank back = new ModelDatabase(null, file).LoadModel().GetBlank();

            Assert.Equal("Carried disc", back.Type.Name);
            Assert.Equal(BlankGeometryType.Disc, back.Type.Geom.Type);
            Assert.Equal(16, back.Type.Geom.Height, 6);
            Assert.Equal("PMMA", back.Mat.Name);
        }

        [Fact]
        public void LockedProject_CannotBeOpenedByAnotherProgram_ButByItsHolder()
        {
            DomainModel model = Model("B-lock", "crown11");
            string file = Path.Combine(Folder("projects"), "locked.hdproj");
            ModelDatabase db = new ModelDatabase(model, file);
            db.SaveModel(null);
            db.LockModel();
            // The program that holds the lock can still open the file.
            Assert.NotNull(new ModelDatabase(null, file).LoadModel());

            // Overwriting the lock file names this machine with a holder other than this program,
            // and loading then throws IOException.
            File.WriteAllText(file + ".lock", Environment.MachineName + ":1");
            Assert.Throws<IOException>(() => new ModelDatabase(null, file).LoadModel());
            // UnlockModel leaves in place a lock file that it did not write.
            db.UnlockModel();
            Assert.True(File.Exists(file + ".lock"));
        }

        private class CalcRun
        {
            /// <summary>
            /// The calculator's status events are collected in order, and Ended lets the test
            /// thread wait for the final status.
            /// </summary>
            public readonly List<CalculationStatus> Statuses = new List<CalculationStatus>();
            public readonly ManualResetEvent Ended = new ManualResetEvent(false);
            public ModelCalculator Calculator;
        }

        private static CalcRun Calculate(DomainModel model)
        {
            CalcRun run = new CalcRun();
            run.Calculator = new ModelCalculator(model, null, null);
            // The handler is attached before StartCalculations, so the first status, Init, is not
            // missed.
            run.Calculator.CalculationStatusChanged += (s, cs) =>
            {
                run.Statuses.Add(cs);
                if (cs == CalculationStatus.Ended)
                    run.Ended.Set();
            };
            string msg;
            // The pre-check must pass before calculations start; its message is not used.
            Assert.True(run.Calculator.ExternalCanCalculateCheck(model.GetBlank(), model.GetParts(), out msg));
            run.Calculator.StartCalculations(model.GetParts());
            // The wait lasts at most 30 seconds, so a run that never reports Ended fails the test
            // instead of hanging it.
            Assert.True(run.Ended.WaitOne(30000));
            return run;
        }

        /// <summary>The children of a list element of calculationInfo.xml, found the way fmHDCalcMerge reads it.</summary>
        private static List<XmlElement> Read008(string folder, string list, out XmlNode root)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(folder, "calculationInfo.xml"));
            // The first top-level node with children is taken as root. This skips an XML
            // declaration or other leading nodes that have no children.
            root = doc.FirstChild;
            while (root != null && !root.HasChildNodes)
                root = root.NextSibling;
            List<XmlElement> items = new List<XmlElement>();
            // The elements of every child of root named list are gathered in document order. root
            // is handed out so that callers can read sibling elements such as blank.
            foreach (XmlNode n in root.ChildNodes)
                if (n.Name == list)
                    foreach (XmlNode c in n.ChildNodes)
                        items.Add((XmlElement)c);
            return items;
        }

        [Fact]
        public void Calculation_RunsThroughItsStatuses_AndWritesTheFolderTheMergeProgramReads()
        {
            DomainModel model = Model("B-calc", "crown11", "crown21");

            CalcRun run = Calculate(model);

            // Exactly these three statuses arrive, in this order, and the run succeeds.
            Assert.Equal(new[] { CalculationStatus.Init, CalculationStatus.Started, CalculationStatus.Ended }, run.Statuses.ToArray());
            Assert.Equal(CalculationSuccess.OK, run.Calculator.Success);
            string folder = run.Calculator.CalculationPath;
            // The run's folder lies two levels below the calculationpath setting.
            Assert.Equal((string)AppGlobals.Instance().GetValue("calculationpath"), Path.GetDirectoryName(Path.GetDirectoryName(folder)));
            XmlNode root;
            List<XmlElement> parts = Read008(folder, "parts", out root);
            Assert.Equal(new[] { "crown11", "crown21" }, parts.ConvertAll(p => p.GetAttribute("name")));
            Assert.All(parts, p => Assert.Equal("success", p.GetAttribute("calcstatus")));
            XmlElement tool = Assert.Single(Read008(folder, "tools", out root));
            Assert.Equal("Ball 2", tool.GetAttribute("name"));
            Assert.Equal("1", tool.GetAttribute("radius"));
            Assert.Equal("B-calc", root["blank"].GetAttribute("name"));
            List<XmlElement> paths = Read008(folder, "toolpaths", out root);
            // There is one tool path per part, indexed 0 and 1, and each names a file inside the
            // run's folder.
            Assert.Equal(new[] { "0", "1" }, paths.ConvertAll(p => p.GetAttribute("partindex")));
            Assert.All(paths, p => Assert.True(File.Exists(Path.Combine(folder, p.InnerText))));
            Assert.Matches(@"^\d+:\d\d$", paths[0].GetAttribute("G1Time"));
            // Each part is marked as having tool paths, and its tool path folder exists.
            Assert.All(model.GetParts(), np => Assert.True(np.GetToolPathsExist() && Directory.Exists(np.ToolPathFolder)));
        }

        [Fact]
        public void TwoCalculations_MergeIntoOneHoldingBothParts()
        {
            // Two separate runs on two models, each with one part and the same tool.
            string first = Calculate(Model("B-m1", "crown11")).Calculator.CalculationPath;
            string second = Calculate(Model("B-m2", "crown21")).Calculator.CalculationPath;
            string target = Folder("merged");
            List<MergerStatus> statuses = new List<MergerStatus>();
            ManualResetEvent done = new ManualResetEvent(false);

            using (CalculationMerger merger = new CalculationMerger("Merged", target))
            {
                merger.MergerStatusChanged += (s, st) => { statuses.Add(st); if (st == MergerStatus.Done) done.Set(); };
                merger.AddCalculation(first);
                merger.AddCalculation(second);
                // The test waits up to 30 seconds for Done to arrive through the event before the
                // merger is disposed.
                merger.MergeCalculations();
                Assert.True(done.WaitOne(30000));
            }

            // Only Running and then Done are reported.
            Assert.Equal(new[] { MergerStatus.Running, MergerStatus.Done }, statuses.ToArray());
            XmlNode root;
            List<XmlElement> parts = Read008(target, "parts", out root);
            Assert.Equal(new[] { "crown11", "crown21" }, parts.ConvertAll(p => p.GetAttribute("name")));
            // Parts from the two runs are numbered 0 and 1 in the order their runs were added.
            Assert.Equal(new[] { "0", "1" }, parts.ConvertAll(p => p.GetAttribute("index")));
            // The tool both runs share appears only once, and the blank takes the merger's name
            // "Merged".
            Assert.Single(Read008(target, "tools", out root));
            Assert.Equal("Merged", root["blank"].GetAttribute("name"));
            List<XmlElement> paths = Read008(target, "toolpaths", out root);
            Assert.Equal(new[] { "0", "1" }, paths.ConvertAll(p => p.GetAttribute("partindex")));
            Assert.All(paths, p => Assert.True(File.Exists(Path.Combine(target, p.InnerText))));
        }

        [Fact]
        public void PartQueue_ListsWhatTheOrderReaderWrote_AndTrackingTakesASavedPartOut()
        {
            DomainModel model = Model("B-queue");
            // The queue reads item files from the NewFolder subfolder of the partstatmanagerpath
            // setting.
            string dir = Path.Combine((string)AppGlobals.Instance().GetValue("partstatmanagerpath"), PartStatusManager.NewFolder);
            Directory.CreateDirectory(dir);
            string mesh = WriteBox("crown36", 9, 9, 7);
            // An item file with height, name, project and material attributes, and the mesh path
            // as text, relative to the item's folder.
            File.WriteAllText(Path.Combine(dir, "crown36"),
                "<?xml version=\"1.0\"?><partStatusItem><file partheight=\"7.5\" partname=\"crown36\" projectname=\"\" material=\"Zirconia\">" +
                PathRelative(dir, mesh) + "</file></partStatusItem>");
            PartStatusManager manager = new PartStatusManager();

            // GetAllNew resolves the relative path to the full mesh path and the material name to
            // the Zirconia entry of the database.
            PartStatusManagerItem item = Assert.Single(manager.GetAllNew(false, null));
            Assert.Equal(Path.GetFullPath(mesh), item.PartFile);
            Assert.Equal(7.5, item.PartHeight);
            Assert.Equal("Zirconia", item.Material.Name);
            Assert.Equal(PartFileStatus.Unused, manager.GetPartFileStatus(mesh));

            NestedPart np = model.AddPart(new Part(item.PartFile));
            // After a project file is set and the part's status is updated, the item is no longer
            // new, the file reports Empty, and it is listed under the model's blank name.
            manager.SetCurrentProjectfile(Path.Combine(Folder("projects"), "q.hdproj"), model);
            manager.UpdatePartStatus(np);

            Assert.Empty(manager.GetAllNew(false, null));
            Assert.Equal(PartFileStatus.Empty, manager.GetPartFileStatus(mesh));
            Assert.Equal(new[] { "B-queue" }, manager.GetPartNestingBlankNames(mesh));
        }

        private static string PathRelative(string from, string to)
        {
            // The trailing separator makes from a folder URI, so the relative path is taken from
            // inside that folder. The result is unescaped, for example %20 back to a space, and
            // given backslashes.
            Uri a = new Uri(from.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar), b = new Uri(to);
            return Uri.UnescapeDataString(a.MakeRelativeUri(b).ToString()).Replace('/', '\\');
        }

        [Fact]
        public void Nesting_PlacesThePartsInsideTheBlank_ApartFromEachOther()
        {
            DomainModel model = Model("B-nest", "crown11", "crown21", "crown31");
            foreach (NestedPart np in model.GetParts())
                np.NestingTransformation = Matrix3d.CreateMoveMatrix(new Vector3d(200, 200, 50));
            NestInitConditionProperties.Instance().SetValue("location", (int)NestingLocation.GLOBAL);
            AutonestingModule module = AutonestingModule.LoadAutoNesting("autoNestAPI");
            int nested = -1;
            // The handler keeps only the count of parts it reports.
            module.NestingResultOutput += (s, sheet, cut, n) => nested = n;

            module.Initialize(model, model.GetParts());
            module.Nest();
            // Initialize, Nest and Transform are called in this order; the parts stand inside the
            // blank only after Transform.
            module.Transform();

            // All three parts are reported nested, and the name "other" loads no module.
            Assert.Equal(3, nested);
            Assert.Null(AutonestingModule.LoadAutoNesting("other"));
            NestedPart[] parts = model.GetParts();
            foreach (NestedPart np in parts)
            {
                BoundingBox3d b = np.BoundingBox;
                // The limits are the blank's half-sizes: ±49 in X and Y and ±10 in Z.
                Assert.True(b.Minimum.X >= -49 && b.Maximum.X <= 49 && b.Minimum.Y >= -49 && b.Maximum.Y <= 49 && b.Minimum.Z >= -10 && b.Maximum.Z <= 10);
                // Two parts count as apart when their boxes are separated in X or in Y.
                foreach (NestedPart other in parts)
                    if (other != np)
                        Assert.True(b.Maximum.X < other.BoundingBox.Minimum.X || other.BoundingBox.Maximum.X < b.Minimum.X ||
                                    b.Maximum.Y < other.BoundingBox.Minimum.Y || other.BoundingBox.Maximum.Y < b.Minimum.Y);
            }
            // A single Undo reverts the whole nesting and puts the parts back at x 200.
            model.GetUndoManager().Undo();
            Assert.Equal(200, parts[0].BoundingBox.Minimum.X, 6);
        }

        [Fact]
        public void ScenePick_HitsThePartUnderTheMouse_AndNothingBesideOrHidden()
        {
            DomainModel model = Model("B-pick", "crown11");
            NestedPart np = model.GetParts()[0];
            using (ModelScene3d scene = new ModelScene3d())
            {
                scene.Model = model;
                // A 200 by 100 viewport in top view, converted to pixels the same way as Pixel in
                // the control tests.
                scene.SetViewportSize(200, 100);
                scene.SetTopViewImmediate(new Point3d());
                scene.ZoomAll();
                Point3d centre = new Point3d((np.BoundingBox.Minimum.X + np.BoundingBox.Maximum.X) / 2, (np.BoundingBox.Minimum.Y + np.BoundingBox.Maximum.Y) / 2, 0);
                Point3d at = scene.WorldToWinCoordinates(centre);
                uint x = (uint)Math.Round(at.X), y = (uint)Math.Round(scene.ViewportHeight() + at.Y);

                Assert.Same(np, scene.PickSelect(x, y, (uint)Sylenix.Graphics.PickFilterEnum.PART));
                // 30 pixels to the right lies off the part but still on the blank, which the PART
                // filter also returns.
                Assert.Same(model.GetBlank(), scene.PickSelect(x + 30, y, (uint)Sylenix.Graphics.PickFilterEnum.PART));
                // The DRAWABLE filter returns nothing at the part's centre.
                Assert.Null(scene.PickSelect(x, y, (uint)Sylenix.Graphics.PickFilterEnum.DRAWABLE));
                // A hidden part is passed over, and the pick at the same pixel reaches the blank
                // beneath it.
                scene.Hide(np, false);
                Assert.Same(model.GetBlank(), scene.PickSelect(x, y, (uint)Sylenix.Graphics.PickFilterEnum.PART));
            }
        }
    }
}
