/*
 * Checks how a part built from an STL mesh behaves alone and inside the domain model. The tests
 * cover its bounding box, saving and reloading as a part file, the model's add and remove events,
 * undo and redo of grouped changes, and the nesting transform. Each test writes its own
 * tetrahedron through WriteTetrahedron and creates its own model, so no file or model is shared
 * between tests. Parts reach a model through AddPart, which returns the NestedPart that the later
 * steps act on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Utils;
using Xunit;

namespace Sylenix.Model.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// An ASCII STL file of a tetrahedron spanning 0..10 in X, 0..20 in Y and 0..5 in Z.
        /// </summary>
        private static string WriteTetrahedron()
        {
            // A fresh GUID in the name keeps tests that run in parallel from writing to the same
            // file.
            string file = Path.Combine(Path.GetTempPath(), "ModelTests_" + Guid.NewGuid().ToString("N") + ".stl");
            string[] v = { "0 0 0", "10 0 0", "0 20 0", "0 0 5" };
            // Each row picks three corners from v for one face, and the four faces close the
            // tetrahedron. Its extents come straight from v: 10 in X, 20 in Y and 5 in Z.
            int[][] tris = { new[] { 0, 2, 1 }, new[] { 0, 1, 3 }, new[] { 0, 3, 2 }, new[] { 1, 2, 3 } };
            List<string> lines = new List<string> { "solid t" };
            foreach (int[] t in tris)
            {
                // Every facet normal is zero, so the expected box can only come from the vertex
                // lines.
                lines.Add("facet normal 0 0 0");
                lines.Add("outer loop");
                foreach (int i in t)
                    lines.Add("vertex " + v[i]);
                lines.Add("endloop");
                lines.Add("endfacet");
            }
            lines.Add("endsolid t");
            File.WriteAllLines(file, lines);
            return file;
        }

        [Fact]
        public void PartLoadedFromStl_HasItsBoundingBox()
        {
            Part part = new Part(WriteTetrahedron());

            BoundingBox3d box = part.BoundingBox;
            // Width is the X extent and Depth the Y extent, each checked to six decimals.
            Assert.Equal(10, box.Width, 6);
            Assert.Equal(20, box.Depth, 6);
            Assert.Equal(5, box.Maximum.Z - box.Minimum.Z, 6);
            Assert.EndsWith(".stl", part.ModelFilename);
            // The .xyz path names no existing file, so getting NotSupportedException shows the
            // extension is rejected before any read.
            Assert.Throws<NotSupportedException>(() => new Part(Path.ChangeExtension(part.ModelFilename, ".xyz")));
        }

        [Theory]
        [InlineData(".hdpart")]
        [InlineData(".hdpartz")]
        public void PartFile_SavedAndLoaded_KeepsMeshLinesAndSettings(string ext)
        {
            Part part = new Part(WriteTetrahedron());
            NestedPart np = new DomainModel(true).AddPart(part);
            // The test relies on this search at the origin corner returning an onlay margin line.
            // That line becomes the part's only prep line, and the Undercut flag set here must
            // survive the file.
            np.FindPrepLineNear(new Point3d(0, 0, 0), 0, PrepLineType.OnlayMargin).Undercut = true;
            // The semicolon in the value checks that a separator character inside a property
            // survives saving.
            part.UserProperties.SetValue("note", "a;b");
            string file = Path.ChangeExtension(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")), ext);

            PartFile.Save(part, file);
            Part back = new Part(file);

            Assert.Equal(part.Name, back.Name);
            Assert.Equal(part.Mesh.NrOfPatches, back.Mesh.NrOfPatches);
            Assert.Equal(20, back.BoundingBox.Depth, 6);
            PrepLine line = Assert.Single(back.GetPrepLines());
            Assert.Equal(PrepLineType.OnlayMargin, line.Type);
            Assert.True(line.Undercut);
            // The reloaded line must have as many curve points as the original line had.
            Assert.Equal(part.GetPrepLines()[0].Curve.Count, line.Curve.Count);
            Assert.Equal(1u, back.CountPrepLines());
            Assert.Equal("a;b", back.UserProperties.GetValue("note"));
        }

        [Fact]
        public void PartAddedToModel_RaisesObjectAdded_AndIsFoundAgain()
        {
            DomainModel model = new DomainModel(false);
            List<object> added = new List<object>(), removed = new List<object>();
            model.ObjectAdded += (s, o) => added.Add(o);
            model.ObjectRemoved += (s, o) => removed.Add(o);

            Part part = new Part(WriteTetrahedron());
            NestedPart np = model.AddPart(part);
            PrepLine line = np.FindPrepLineNear(new Point3d(0, 0, 0), 0, PrepLineType.Preparation);

            Assert.Same(np, Assert.Single(added));
            Assert.Same(np, Assert.Single(model.GetParts()));
            Assert.NotNull(line);
            // FindPartOf maps the prep line back to the nested part that holds it.
            Assert.Same(np, model.FindPartOf(line));
            // The native part counts the prep line as an element line.
            Assert.Equal(1u, part.CountPrepLines());
            Assert.Equal(1u, part.CountElementPrepLines());

            // Deleting the nested part raises ObjectRemoved with that same object and drops it
            // from GetParts.
            np.SetDeleted();
            Assert.Same(np, Assert.Single(removed));
            Assert.Empty(model.GetParts());
        }

        [Fact]
        public void Undo_RestoresAChange_AndRedoMakesItAgain()
        {
            DomainModel model = new DomainModel(false);
            UndoManager undo = model.GetUndoManager();
            List<object> removed = new List<object>();
            model.ObjectRemoved += (s, o) => removed.Add(o);

            // There are two transactions: the first adds the part, and the second groups a lock
            // with a property change so that one Undo reverts both.
            undo.StartTransaction();
            NestedPart np = model.AddPart(new Part(WriteTetrahedron()));
            undo.CommitTransaction();
            undo.StartTransaction();
            np.SetUserLocked(true);
            np.Part.UserProperties.SetValue("note", "first");
            undo.CommitTransaction();
            // Setting the user lock is what moves ProcessStatus to Locked.
            Assert.Equal(ProcessStatus.Locked, np.ProcessStatus);

            undo.Undo();
            Assert.False(np.GetUserLocked());
            Assert.Null(np.Part.UserProperties.GetValue("note"));
            // The second Undo reverts the add, which raises ObjectRemoved for the same nested part
            // and leaves nothing further to undo.
            undo.Undo();
            Assert.Empty(model.GetParts());
            Assert.Same(np, Assert.Single(removed));
            Assert.False(undo.CanUndo());

            // Redo brings back the same NestedPart instance, not a copy of it.
            undo.Redo();
            Assert.Same(np, Assert.Single(model.GetParts()));

            // A rolled-back transaction leaves nothing to undo.
            undo.StartTransaction();
            np.SetSystemLocked(true);
            undo.RollbackTransaction();
            Assert.False(np.GetSystemLocked());
            // CanUndo is true here only because of the redone add, and the next Undo reverts that
            // add rather than the rolled-back lock.
            Assert.True(undo.CanUndo());
            undo.Undo();
            Assert.Empty(model.GetParts());
        }

        [Fact]
        public void NestedPartTransform_MovesItsBoundingBox()
        {
            NestedPart np = new DomainModel(true).AddPart(new Part(WriteTetrahedron()));

            // Moving by (5, -3, 2) shifts the box from 0..10, 0..20, 0..5 to a minimum of (5, -3,
            // 2) and a Z maximum of 5 + 2 = 7.
            np.NestingTransformation = Matrix3d.CreateMoveMatrix(new Vector3d(5, -3, 2));
            BoundingBox3d box = np.BoundingBox;
            Assert.Equal(5, box.Minimum.X, 6);
            Assert.Equal(-3, box.Minimum.Y, 6);
            Assert.Equal(7, box.Maximum.Z, 6);

            // Tilting turns the part before the nesting moves it: half round about Z.
            np.Rotate180Deg();
            // After the half turn about Z, the box still starts at Z = 2, and RequiredHeight stays
            // the part's own Z extent of 5.
            Assert.Equal(2, np.BoundingBox.Minimum.Z, 6);
            Assert.Equal(5, np.RequiredHeight, 6);
            Assert.True(np.IsTilted());
        }
    }
}
