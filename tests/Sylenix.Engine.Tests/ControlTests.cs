/*
 * Drives the scene controls the way mouse commands do: setting a connector with a click, turning a
 * part for its milling direction, drawing a manual prep line, dragging a connector, adding pontic
 * positions and picking points on the blank. TopView returns a 400 by 300 top view zoomed to the
 * whole model. Pixel turns a world point into the window pixel a click there would have, so each
 * test can click where it knows the part lies. Most tests wrap their edits in an undo transaction
 * and then check that Undo reverts them.
 */
using System;
using System.IO;
using Sylenix.Dental;
using Sylenix.Geo;
using Xunit;

namespace Sylenix.Engine.Tests
{
    /// <summary>
    /// The draw, set and move controls as the main program's commands use them, on a model whose
    /// one part is the box x -40..-30, y -20..-12, z -3..3, seen from above.
    /// </summary>
    public partial class EngineTests
    {
        /// <summary>
        /// Every control test clicks through this scene, so the pixel mapping in Pixel depends on
        /// this viewport size and view.
        /// </summary>
        private static ModelScene3d TopView(DomainModel model)
        {
            ModelScene3d scene = new ModelScene3d();
            scene.Model = model;
            scene.SetViewportSize(400, 300);
            scene.SetTopViewImmediate(new Point3d());
            scene.ZoomAll();
            return scene;
        }

        /// <summary>
        /// The window Y from WorldToWinCoordinates is offset by the viewport height to give the
        /// pixel row the controls take; ScenePick applies the same conversion.
        /// </summary>
        private static void Pixel(ModelScene3d scene, Point3d world, out uint x, out uint y)
        {
            Point3d at = scene.WorldToWinCoordinates(world);
            x = (uint)Math.Round(at.X);
            y = (uint)Math.Round(scene.ViewportHeight() + at.Y);
        }

        [Fact]
        public void ConnectorSetOnAClick_LeadsOutwardsFromThePointClicked_AndUndoRemovesIt()
        {
            DomainModel model = Model("B-con", "crown11");
            NestedPart np = model.GetParts()[0];
            using (ModelScene3d scene = TopView(model))
            using (ConnectorSetControl control = new ConnectorSetControl(scene))
            {
                // Both values are checked afterwards: the angle directly, and the diameter through
                // the connector the click creates.
                control.Diameter = 1.5;
                control.Angle = 2;
                uint x, y;
                Pixel(scene, new Point3d(-31, -16, 3), out x, out y);
                // Both clicks run in one transaction, so a single Undo removes whatever they
                // created.
                model.GetUndoManager().StartTransaction();
                control.CreateConnector(x, y, 4);
                // The second click is at the origin, off the part at x -40..-30, so it creates
                // nothing; only one connector exists afterwards.
                Pixel(scene, new Point3d(0, 0, 10), out x, out y);
                control.CreateConnector(x, y, 4);
                model.GetUndoManager().CommitTransaction();

                Connector c = Assert.Single(np.GetConnectors());
                // Anchor and end are stored in nested-part space, and the transformation brings
                // them into world space for the checks.
                Point3d start = np.NestedPartToWorldTransformation * c.AnchorPos, end = np.NestedPartToWorldTransformation * c.EndPos;
                Assert.Equal(-31, start.X, 0);
                Assert.Equal(3, start.Z, 6);
                // The connector is 3 long and starts at the clicked point on the top face, z 3.
                // The click at x -31 is 1 from the part's right side at -30, so leading outwards
                // means running towards +X.
                Assert.Equal(3, (end - start).Length, 6);
                Assert.True(end.X - start.X > 2.9);
                Assert.Equal(2, c.Angle);
                model.GetUndoManager().Undo();
                Assert.Empty(np.GetConnectors());
            }
        }

        [Fact]
        public void MillingDirectionTurns_ReachThePartWhenApplied()
        {
            DomainModel model = Model("B-rot", "crown11");
            NestedPart np = model.GetParts()[0];
            using (ModelScene3d scene = TopView(model))
            using (PartDrawControl control = new PartDrawControl(np, scene))
            {
                // The two 45-degree turns about Y only preview the rotation: the bounding box
                // keeps its height of 6 until the rotation is applied.
                control.RotatePart(new Vector3d(0, 1, 0), 45);
                control.RotatePart(new Vector3d(0, 1, 0), 45);
                Assert.Equal(6, np.BoundingBox.Height, 6);

                control.ApplyCurrentRotation();
                control.ApplyCurrentRotation();

                // After applying, the 90 degrees about Y have swapped the 10 extent in X with the
                // 6 extent in Z, and the box stays centred at x -35, the middle of -40..-30.
                Assert.Equal(10, np.BoundingBox.Height, 6);
                Assert.Equal(6, np.BoundingBox.Width, 6);
                Assert.Equal(-35, (np.BoundingBox.Minimum.X + np.BoundingBox.Maximum.X) / 2, 6);
            }
        }

        [Fact]
        public void ManualPrepLine_RunsThroughThePointsClicked_ThoughTheViewTurnsBetweenClicks()
        {
            DomainModel model = Model("B-prep", "crown11");
            NestedPart np = model.GetParts()[0];
            // Three points on the top face, z 3, inside the part's outline.
            Point3d[] clicked = { new Point3d(-38, -18, 3), new Point3d(-32, -18, 3), new Point3d(-35, -14, 3) };
            using (ModelScene3d scene = TopView(model))
            {
                PrepDrawControl control = new PrepDrawControl(np, scene);
                foreach (Point3d p in clicked)
                {
                    uint x, y;
                    Pixel(scene, p, out x, out y);
                    control.AddPoint(x, y, 8);
                    // Turning the view by 20 after each click checks that each point is taken in
                    // the view it was clicked in, not in the view at the end.
                    scene.Rotate(20, 0);
                }
                PrepLine line = control.CreatePrepLine(false);

                Assert.Same(line, Assert.Single(np.Part.GetPrepLines()));
                // Three clicks give four curve points because the line closes by repeating its
                // first point, hence clicked[i % 3], so i 3 is compared with clicked[0].
                Assert.Equal(4, line.Curve.Count);
                // Each curve point, moved from part space into world space, must lie within 0.5 of
                // its click.
                for (uint i = 0; i < 4; i++)
                    Assert.True((np.PartToWorldTransformation * line.Curve.Point(i) - clicked[i % 3]).Length < 0.5);

                // The corner pixels 0,0 to 2,2 miss the part, so no prep line is made and the part
                // keeps its one line.
                PrepDrawControl beside = new PrepDrawControl(np, scene);
                beside.AddPoint(0, 0, 8);
                beside.AddPoint(1, 1, 8);
                beside.AddPoint(2, 2, 8);
                Assert.Null(beside.CreatePrepLine(false));
            }
        }

        [Fact]
        public void ConnectorDrag_MovesTheSameConnector_AndUndoPutsItBack()
        {
            DomainModel model = Model("B-drag", "crown11");
            NestedPart np = model.GetParts()[0];
            // A connector from the part's right side at x -30 running 3 towards +X at height 0.
            Connector c = np.CreateSingleConnector(model, new Point3d(-30, -16, 0), new Point3d(-27, -16, 0), false, 1.5, 2, 0, 0, 0, false);
            using (ModelScene3d scene = TopView(model))
            using (ConnectorMoveControl control = new ConnectorMoveControl(c, scene))
            {
                control.Size = 0.8;
                control.AttachToScene();
                uint x, y;
                Pixel(scene, new Point3d(-27, -16, 0), out x, out y);
                model.GetUndoManager().StartTransaction();
                // The press on the end point's pixel must grab the handle. The drag of 10 pixels
                // to the right then moves the end and leaves the anchor where it is.
                Assert.True(control.StartModify(x, y, 4));
                control.Modify(x + 5, y);
                control.EndModify(x + 10, y);
                model.GetUndoManager().CommitTransaction();

                Assert.Same(c, Assert.Single(np.GetConnectors()));
                double moved = (np.NestedPartToWorldTransformation * c.EndPos).X;
                // The same connector object was moved, not replaced: its end lies past x -26 and
                // its anchor stays at -30.
                Assert.True(moved > -26);
                Assert.Equal(-30, (np.NestedPartToWorldTransformation * c.AnchorPos).X, 6);
                // Undo of the drag transaction puts the end back at x -27.
                model.GetUndoManager().Undo();
                Assert.Equal(-27, (np.NestedPartToWorldTransformation * c.EndPos).X, 6);
            }
        }

        [Fact]
        public void PonticPositions_AreAddedAndRemovedNearTheClick_AndKeptInThePartFile()
        {
            DomainModel model = Model("B-pontic", "crown11");
            NestedPart np = model.GetParts()[0];

            // The positions at x -35 and -31 are 4 apart. The point -33 is 2 from each, outside
            // the radius of 1.0, so nothing is removed. The point -35.5 is 0.5 from -35 and
            // removes that position.
            Assert.True(np.AddPonticPosition(new Point3d(-35, -16, 3)));
            Assert.True(np.AddPonticPosition(new Point3d(-31, -16, 3)));
            Assert.False(np.RemovePonticPositionNear(new Point3d(-33, -16, 3), 1.0));
            Assert.True(np.RemovePonticPositionNear(new Point3d(-35.5, -16, 3), 1.0));
            string file = Path.Combine(Folder("parts"), "pontic.hdpartz");
            new PartSaver(np, file).DoSave();

            // One position remains, both in the part and in a Part read back from the saved file.
            Assert.Equal(1u, np.Part.CountPonticPositions());
            Assert.Equal(1u, new Part(file).CountPonticPositions());
        }

        [Fact]
        public void PicksOnTheBlank_MeetItsShape_FromOutsideOnlyWhenAsked()
        {
            DomainModel model = Model("B-border");
            Blank box = model.GetBlank();
            Vector3d down = new Vector3d(0, 0, -1);

            // The box blank from Setup is 98 by 98 by 20 and centred on the origin. A ray down
            // from above meets the top at z 10 with normal +Z, and the vertex nearest x 40 lies at
            // x ±49.
            Assert.Equal(10, box.CalculateMinimumIntersectionPoint(new Point3d(5, 5, 100), down, true).Z, 6);
            Assert.Equal(1, box.FindMinimumPatchNormal(new Point3d(5, 5, 100), down, true).Z, 6);
            Assert.Equal(49, Math.Abs(box.FindMinimumVertexPoint(new Point3d(40, 40, 100), down, true).X), 6);
            // From the origin, which lies inside the blank, the pick with true finds nothing; with
            // false the ray meets the bottom at z -10.
            Assert.Null(box.CalculateMinimumIntersectionPoint(new Point3d(), down, true));
            Assert.Equal(-10, box.CalculateMinimumIntersectionPoint(new Point3d(), down, false).Z, 6);

            // A cylinder 20 across and 60 long, lying on its side, so its height is 20.
            BlankType lying = new BlankTypeSet().CreateNewBlankType("Lying cylinder", box.Mat,
                new BlankGeometrySet().CreateNewCylinder("Cylinder 20", 20, 60), null, null, 0);
            Blank cylinder = new Blank(lying, "B-cyl");
            Assert.Equal(20, cylinder.BoundingBox.Height, 6);
            // At x 25, within half the length of 30, the ray meets the top at z 10; at x 35 it
            // passes beyond the end and finds nothing.
            Assert.Equal(10, cylinder.CalculateMinimumIntersectionPoint(new Point3d(25, 0, 100), down, true).Z, 6);
            Assert.Null(cylinder.CalculateMinimumIntersectionPoint(new Point3d(35, 0, 100), down, true));
        }
    }
}
