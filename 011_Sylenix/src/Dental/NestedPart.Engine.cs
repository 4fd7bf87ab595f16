// Stands in for the engine operations of a nested part in the kernel's native engine
// (connector and pin construction, tilting and height search, feature detection, support
// structures), which are not in the tree: each computes its result from the part's mesh and
// boxes, plainly, as said at each member.
using System;
using System.Collections.Generic;
using Sylenix.Geo;

namespace Sylenix.Dental
{
    public partial class NestedPart
    {
        #region placement

        /// <summary>
        /// Moves the part so that its box centre lies on the Z axis of the world.
        /// </summary>
        public void CenterPart()
        {
            Point3d c = PartGeometry.Center(BoundingBox);
            NestingTransformation = Matrix3d.CreateMoveMatrix(new Vector3d(-c.X, -c.Y, 0)) * mNesting;
        }

        public void MoveAlong(Vector3d direction, double distance)
        {
            if (direction == null || direction.Length == 0)
                return;
            NestingTransformation = Matrix3d.CreateMoveMatrix(direction.Unit() * distance) * mNesting;
        }

        /// <summary>
        /// Turns the part by angle degrees about the line through point along axis (world).
        /// </summary>
        public void RotateAround(Point3d point, Vector3d axis, double angle)
        {
            if (axis == null || axis.Length == 0)
                return;
            NestingTransformation = Matrix3d.CreateRotationMatrix(angle, axis, point) * mNesting;
        }

        /// <summary>
        /// Places the part beside the parts already in the model (to the +X side of all of
        /// them, 2 mm apart), its base on Z = 0.
        /// </summary>
        public void SetPositionFromModel(DomainModel model)
        {
            BoundingBox3d own = PartGeometry.Box(NestedVertices());
            double x = 0;
            bool any = false;
            if (model != null)
                foreach (NestedPart other in model.GetParts())
                {
                    if (other == this || other.IsDeleted() || other.Part == null)
                        continue;
                    BoundingBox3d b = other.BoundingBox;
                    x = any ? Math.Max(x, b.Maximum.X) : b.Maximum.X;
                    any = true;
                }
            double dx = any ? x + 2.0 - own.Minimum.X : -(own.Minimum.X + own.Maximum.X) / 2;
            double dy = -(own.Minimum.Y + own.Maximum.Y) / 2;
            NestingTransformation = Matrix3d.CreateMoveMatrix(new Vector3d(dx, dy, -own.Minimum.Z));
        }

        /// <summary>
        /// Places the part's box centre where the view ray meets the plane Z = 0 (or, for a ray
        /// parallel to it, at the ray's origin projected on it).
        /// </summary>
        public void SetPositionFromViewRay(Point3d origin, Vector3d direction)
        {
            if (origin == null)
                return;
            Point3d target = new Point3d(origin.X, origin.Y, 0);
            if (direction != null && Math.Abs(direction.Z) > 1e-12)
                target = origin + direction * (-origin.Z / direction.Z);
            Point3d c = PartGeometry.Center(PartGeometry.Box(NestedVertices()));
            NestingTransformation = Matrix3d.CreateMoveMatrix(new Vector3d(target.X - c.X, target.Y - c.Y, -c.Z));
        }

        #endregion

        #region tilting

        public void ResetTilting()
        {
            TiltTransformation = new Matrix3d();
        }

        /// <summary>
        /// Turns the part half round (180 degrees about the Z axis through its box centre).
        /// </summary>
        public void Rotate180Deg()
        {
            Point3d c = PartGeometry.Center(PartGeometry.Box(NestedVertices()));
            TiltTransformation = Matrix3d.CreateRotationMatrix(180, new Vector3d(0, 0, 1), c) * mTilt;
        }

        /// <summary>
        /// The axis later tilting keeps to (nested-part coordinates).
        /// </summary>
        public void LockTiltAxis(Vector3d axis)
        {
            mTiltAxis = axis != null && axis.Length > 0 ? axis.Unit() : null;
        }

        /// <summary>
        /// Turns the part about Z so that the given axis lies along the world X axis.
        /// </summary>
        public void AlignTiltAxis(Vector3d axis)
        {
            if (axis == null || new Vector3d(axis.X, axis.Y, 0).Length < 1e-12)
                return;
            double angle = Math.Atan2(axis.Y, axis.X) * 180 / Math.PI;
            Point3d c = PartGeometry.Center(PartGeometry.Box(NestedVertices()));
            TiltTransformation = Matrix3d.CreateRotationMatrix(-angle, new Vector3d(0, 0, 1), c) * mTilt;
        }

        /// <summary>
        /// Tilts the part about axis (or, for a zero axis, about the locked tilt axis, else X
        /// then Y) within +-angleLimits degrees in steps of angleStep, to the least height.
        /// </summary>
        public void MinimizeRequiredHeight(Vector3d axis, double angleLimits, double angleStep)
        {
            optimize(axis, angleLimits, angleStep, m => PartGeometry.Height(mesh(), m));
        }

        public void MinimizeRequiredHeight(double angleLimits, double angleStep)
        {
            optimize(null, angleLimits, angleStep, m => PartGeometry.Height(mesh(), m));
        }

        /// <summary>
        /// Tilts the part within 20 degrees to the least undercut area (downward-facing surface).
        /// </summary>
        public void OptimizeMachiningInclinations(Vector3d axis)
        {
            optimize(axis, 20, 1, m => PartGeometry.UndercutArea(mesh(), m));
        }

        public void OptimizeMachiningInclinations()
        {
            optimize(null, 20, 1, m => PartGeometry.UndercutArea(mesh(), m));
        }

        public void OptimizeInclinationsFor(Vector3d axis)
        {
            optimize(axis, 20, 1, m => PartGeometry.UndercutArea(mesh(), m));
        }

        private void optimize(Vector3d axis, double limit, double step, Func<Matrix3d, double> measure)
        {
            if (mesh() == null || mesh().Empty)
                return;
            List<Vector3d> axes = new List<Vector3d>();
            if (axis != null && axis.Length > 0)
                axes.Add(axis);
            else if (mTiltAxis != null)
                axes.Add(mTiltAxis);
            else
            {
                axes.Add(new Vector3d(1, 0, 0));
                axes.Add(new Vector3d(0, 1, 0));
            }
            Matrix3d scale = PartGeometry.Scale(mScaleCorrection.X, mScaleCorrection.Y, mScaleCorrection.Z);
            Matrix3d tilt = mTilt;
            foreach (Vector3d a in axes)
            {
                Point3d c = PartGeometry.Center(PartGeometry.Box(PartGeometry.Vertices(mesh(), tilt * scale)));
                tilt = PartGeometry.BestRotation(a, c, limit, step, tilt * scale, measure) * tilt;
            }
            TiltTransformation = tilt;
        }

        /// <summary>
        /// Turns the part a quarter turn about Z for each step of the connection direction
        /// (0: +X, 1: -X, 2: +Y, 3: -Y), so that side faces the connector.
        /// </summary>
        public void RotatePartForSingleConnect(int direction)
        {
            double[] angles = { 0, 180, 90, 270 };
            if (direction < 0 || direction >= angles.Length || angles[direction] == 0)
                return;
            Point3d c = PartGeometry.Center(PartGeometry.Box(NestedVertices()));
            TiltTransformation = Matrix3d.CreateRotationMatrix(angles[direction], new Vector3d(0, 0, 1), c) * mTilt;
        }

        #endregion

        #region picking

        public Point3d CalculateMinimumIntersectionPoint(Point3d origin, Vector3d direction)
        {
            return PartGeometry.Intersection(mesh(), PartToWorldTransformation, origin, direction);
        }

        public Point3d FindMinimumVertexPoint(Point3d origin, Vector3d direction)
        {
            return PartGeometry.NearestVertex(mesh(), PartToWorldTransformation, origin, direction);
        }

        public Vector3d FindMinimumPatchNormal(Point3d origin, Vector3d direction)
        {
            return PartGeometry.HitNormal(mesh(), PartToWorldTransformation, origin, direction);
        }

        #endregion

        #region outlines

        /// <summary>
        /// The outline of the part seen from Z (its convex hull) at the middle of its height.
        /// </summary>
        public Polyline3d GetEquatorInZView()
        {
            List<Point3d> pts = WorldVertices();
            BoundingBox3d b = PartGeometry.Box(pts);
            return PartGeometry.Outline3d(pts, (b.Minimum.Z + b.Maximum.Z) / 2);
        }

        public Polyline3d GetMillingOutlineTop()
        {
            List<Point3d> pts = WorldVertices();
            return PartGeometry.Outline3d(pts, PartGeometry.Box(pts).Maximum.Z);
        }

        public Polyline3d GetMillingOutlineBottom()
        {
            List<Point3d> pts = WorldVertices();
            return PartGeometry.Outline3d(pts, PartGeometry.Box(pts).Minimum.Z);
        }

        /// <summary>
        /// The outline of the sinter frame seen from Z (the part's outline grown by the wall
        /// thickness), or null without a frame.
        /// </summary>
        public Polyline2d GetSinterFrameCompleteEquatorInZView()
        {
            SinterFrame f = SFrame;
            return f == null ? null : PartGeometry.Outline2d(WorldVertices(), f.WallThickness);
        }

        /// <summary>
        /// The outline of the sinter frame's base (grown further by the base width), or null.
        /// </summary>
        public Polyline2d GetSinterFrameBaseCompleteEquatorInZView()
        {
            SinterFrame f = SFrame;
            return f == null ? null : PartGeometry.Outline2d(WorldVertices(), f.WallThickness + f.BaseExtendedWidth);
        }

        /// <summary>
        /// The area the connectors hold, seen from Z in nested-part coordinates: the hull of
        /// the part and the connector ends.
        /// </summary>
        public Polyline2d ConnectorsOutline
        {
            get
            {
                List<Point3d> pts = NestedVertices();
                foreach (Connector c in GetConnectors())
                    pts.Add(c.EndPos);
                return PartGeometry.Outline2d(pts, 0);
            }
        }

        #endregion

        #region connectors, pins, frame, supports

        /// <summary>
        /// Sets groupSize connectors (at least one), spread evenly about the part from +X, at
        /// the middle of its height: each from the part's box side outwards, twice its diameter
        /// long. Existing connectors stay.
        /// </summary>
        public void SuggestConnectors(DomainModel model, double diameter, double angle, double distToPrep, long groupSize, bool honourPontics, double cutDepthPercentage, double cutSafetyDist)
        {
            long n = Math.Max(1, groupSize);
            for (long i = 0; i < n; i++)
            {
                double a = 2 * Math.PI * i / n;
                addConnector(new Vector3d(Math.Cos(a), Math.Sin(a), 0), diameter, angle, cutDepthPercentage, cutSafetyDist);
            }
        }

        /// <summary>
        /// One connector on the side the direction names (0: +X, 1: -X, 2: +Y, 3: -Y; a free
        /// direction connects towards +X).
        /// </summary>
        public Connector CreateSingleConnector(DomainModel model, Enum direction, double diameter, double angle, double distToPrep, double cutDepthPercentage, double cutSafetyDist, bool autoconnect)
        {
            Vector3d[] dirs = { new Vector3d(1, 0, 0), new Vector3d(-1, 0, 0), new Vector3d(0, 1, 0), new Vector3d(0, -1, 0) };
            int d = Convert.ToInt32(direction);
            return addConnector(d >= 0 && d < dirs.Length ? dirs[d] : dirs[0], diameter, angle, cutDepthPercentage, cutSafetyDist);
        }

        /// <summary>
        /// One connector from start to end (world points). Without freeXYZ the end keeps the
        /// height of the start.
        /// </summary>
        public Connector CreateSingleConnector(DomainModel model, Point3d start, Point3d end, bool freeXYZ, double diameter, double angle, double distToPrep, double cutDepthPercentage, double cutSafetyDist, bool autoconnect)
        {
            if (start == null || end == null)
                return null;
            Matrix3d toNested = mNesting.Inverse();
            Point3d a = toNested * start, e = toNested * end;
            if (!freeXYZ)
                e = new Point3d(e.X, e.Y, a.Z);
            Connector c = new Connector(this, a, e, diameter, angle);
            c.MillingCutPercentage = cutDepthPercentage;
            c.MillingCutObjectDist = cutSafetyDist;
            addItem(mConnectors, c, "connectors");
            return c;
        }

        /// <summary>
        /// A connector along each screw channel, from the channel centre against its axis, held
        /// by the blank's implant interface (blank dependent): as thick as the blank's occlusal
        /// screw hole with the wall thickness on both sides, twice that long.
        /// </summary>
        public void CreateScrewchannelConnector(DomainModel model, double wallThickness, double angle, double cutDepthPercentage, double cutSafetyDist)
        {
            if (mPart == null)
                return;
            Blank blank = model != null ? model.GetBlank() : null;
            BlankGeometry geom = blank != null && blank.Type != null ? blank.Type.Geom : null;
            double diameter = (geom != null ? geom.ScrewHoleOccDiameter : 0) + 2 * wallThickness;
            Matrix3d m = PartToNestedPartTransformation;
            foreach (ScrewChannel sc in mPart.GetAllScrewChannels())
            {
                Point3d a = m * sc.Center;
                Vector3d axis = m * sc.MainAxis;
                Connector c = new Connector(this, a, a - axis.Unit() * (2 * diameter), diameter, angle);
                c.MillingCutPercentage = cutDepthPercentage;
                c.MillingCutObjectDist = cutSafetyDist;
                c.BlankDependent = true;
                addItem(mConnectors, c, "connectors");
            }
        }

        private Connector addConnector(Vector3d dir, double diameter, double angle, double cutDepthPercentage, double cutSafetyDist)
        {
            BoundingBox3d b = PartGeometry.Box(NestedVertices());
            Point3d c = PartGeometry.Center(b);
            double hx = (b.Maximum.X - b.Minimum.X) / 2, hy = (b.Maximum.Y - b.Minimum.Y) / 2;
            double t = Math.Min(Math.Abs(dir.X) > 1e-12 ? hx / Math.Abs(dir.X) : double.MaxValue, Math.Abs(dir.Y) > 1e-12 ? hy / Math.Abs(dir.Y) : double.MaxValue);
            Point3d anchor = c + dir * t;
            Connector con = new Connector(this, anchor, anchor + dir * (2 * diameter), diameter, angle);
            con.MillingCutPercentage = cutDepthPercentage;
            con.MillingCutObjectDist = cutSafetyDist;
            addItem(mConnectors, con, "connectors");
            return con;
        }

        private double? mSinterPinTopPlane;

        /// <summary>
        /// The height (nested-part Z) the sinter pins of the part stand up to from their
        /// positions: the top of the part until it is set (the change is recorded by an open
        /// UndoManager transaction).
        /// </summary>
        public double SinterPinTopPlane
        {
            get { return mSinterPinTopPlane ?? PartGeometry.Box(NestedVertices()).Maximum.Z; }
            set { Sylenix.Utils.UndoManager.Change(SinterPinTopPlane, value, v => { mSinterPinTopPlane = v; raise_FieldChanged(this, "sinterpins"); }); }
        }

        /// <summary>
        /// A sinter pin at the given world point.
        /// </summary>
        public SinterPin CreateSinterPin(Point3d position, double diameter, double angle)
        {
            if (position == null)
                return null;
            SinterPin pin = new SinterPin(this, mNesting.Inverse() * position, diameter, angle);
            addItem(mSinterPins, pin, "sinterpins");
            return pin;
        }

        /// <summary>
        /// A sinter frame about the part; result is 0 (built) or a frameConstrInfo value:
        /// tooFewElements without an element prep line, falseParameter for a wall thickness or
        /// base height not above 0. A frame built replaces the one before.
        /// </summary>
        public SinterFrame CreateSinterFrame(double wallThickness, double baseHeight, double baseExtendedWidth, double supportPlateThickness, double supportPlateCenterOffset, ref int result)
        {
            if (mPart == null || mPart.CountElementPrepLines() == 0)
            {
                result = (int)frameConstrInfo.tooFewElements;
                return null;
            }
            if (wallThickness <= 0 || baseHeight <= 0)
            {
                result = (int)frameConstrInfo.falseParameter;
                return null;
            }
            SinterFrame frame = new SinterFrame(this);
            frame.WallThickness = wallThickness;
            frame.BaseHeight = baseHeight;
            frame.BaseExtendedWidth = baseExtendedWidth;
            frame.SupportPlateThickness = supportPlateThickness;
            frame.SupportPlateCenterOffset = supportPlateCenterOffset;
            if (mSinterFrame != null && !mSinterFrame.IsDeleted())
                mSinterFrame.SetDeleted();
            setFrame(frame);
            result = 0;
            return frame;
        }

        /// <summary>
        /// The support structure of a laser-sintered part from the parameters given: a pin
        /// wherever a vertical ray from below, on a grid of the pin distance over the part's box,
        /// meets the part on a face turned down by no more than the maximum angle from straight
        /// down (any downward face without an angle).
        /// </summary>
        public SLMSupportStructure GeneratePrimarySupportStructure(SupportStructureConfig config)
        {
            List<Point3d> pins = new List<Point3d>();
            BoundingBox3d b = PartGeometry.Box(NestedVertices());
            double step = config != null && config.PinDistance > 0 ? config.PinDistance : 2.0;
            double minDown = config != null && config.FltMaxAngle > 0 ? Math.Cos(config.FltMaxAngle * Math.PI / 180) : 1e-9;
            Matrix3d toWorld = mNesting, toNested = mNesting.Inverse();
            Vector3d up = toWorld * new Vector3d(0, 0, 1);
            for (double x = b.Minimum.X + step / 2; x < b.Maximum.X; x += step)
                for (double y = b.Minimum.Y + step / 2; y < b.Maximum.Y; y += step)
                {
                    Point3d origin = toWorld * new Point3d(x, y, b.Minimum.Z - 1);
                    Point3d hit = CalculateMinimumIntersectionPoint(origin, up);
                    Vector3d normal = FindMinimumPatchNormal(origin, up);
                    if (hit != null && normal != null && -(toNested * normal).Z >= minDown)
                        pins.Add(toNested * hit);
                }
            SLMSupportStructure s = new SLMSupportStructure(this, config, pins);
            AddSupportStructure(s);
            return s;
        }

        internal void AddSupportStructure(SLMSupportStructure s)
        {
            addItem(mSupportStructures, s, "supportstructures");
        }

        #endregion

        #region feature detection

        /// <summary>
        /// A prep line of the given type about the cavity clicked: the rim of the mesh nearest the
        /// point (world), where the surface folds back by more than 90 + angle degrees (the sharp
        /// margin where the cavity's inner surface meets the outer one) or ends, closed, in part
        /// coordinates. Added to the part; null when there is no such rim.
        /// </summary>
        public PrepLine FindPrepLineNear(Point3d point, double angle, PrepLineType type)
        {
            if (point == null || mPart == null)
                return null;
            List<Point3d> rim = PartGeometry.RimNear(mesh(), 90 + angle, PartToWorldTransformation.Inverse() * point);
            if (rim.Count < 3)
                return null;
            Polyline3d curve = new Polyline3d();
            foreach (Point3d p in rim)
                curve.AddPoint(p);
            curve.AddPoint(rim[0]);
            PrepLine line = new PrepLine(curve, type);
            mPart.AddPrepLine(line);
            return line;
        }

        /// <summary>
        /// A screw channel through the circle the three picked points (world) lie on: its centre,
        /// the circle's normal as axis and its radius; added to the part. Null for points on
        /// one line.
        /// </summary>
        public ScrewChannel FindScrewChannelNear(Point3d p0, Point3d p1, Point3d p2, bool plateau, double angleTolerance, double minCylinderLength)
        {
            if (p0 == null || p1 == null || p2 == null || mPart == null)
                return null;
            Matrix3d toPart = PartToWorldTransformation.Inverse();
            Vector3d a = PartGeometry.ToVector(toPart * p0), b = PartGeometry.ToVector(toPart * p1), c = PartGeometry.ToVector(toPart * p2);
            Vector3d ab = b - a, ac = c - a, n = ab.Cross(ac);
            double n2 = n.Dot(n);
            if (n2 < 1e-12)
                return null;
            Vector3d centre = a + (n.Cross(ab) * ac.Dot(ac) + ac.Cross(n) * ab.Dot(ab)) * (1 / (2 * n2));
            ScrewChannel channel = new ScrewChannel(PartGeometry.ToPoint(centre), n, (a - centre).Length);
            mPart.AddScrewChannel(channel);
            return channel;
        }

        /// <summary>
        /// Joins the channels into one: mean centre and axis, the largest radius; the others are
        /// deleted.
        /// </summary>
        public void MergeScrewChannels(List<ScrewChannel> channels)
        {
            if (channels == null || channels.Count < 2 || mPart == null)
                return;
            Vector3d centre = new Vector3d(), axis = new Vector3d();
            double radius = 0;
            foreach (ScrewChannel sc in channels)
            {
                centre = centre + PartGeometry.ToVector(sc.Center);
                axis = axis + (sc.MainAxis.Dot(channels[0].MainAxis) < 0 ? -sc.MainAxis : sc.MainAxis);
                radius = Math.Max(radius, sc.MaxRadius);
            }
            ScrewChannel merged = new ScrewChannel(PartGeometry.ToPoint(centre * (1.0 / channels.Count)), axis, radius);
            foreach (ScrewChannel sc in channels)
                sc.SetDeleted();
            mPart.AddScrewChannel(merged);
        }

        /// <summary>
        /// The lines the regions of a bite splint or denture are built from (mode names the
        /// kind): for COffset2dPolyline the given line grown by 1 mm, otherwise the part's
        /// outline at the middle of its height. Added to the part as a surface line; false when
        /// there is nothing to build from.
        /// </summary>
        public bool GenerateBiteSplintParameters(PrepLine preSelected, string mode = "BiteSplint")
        {
            if (mPart == null || mesh() == null || mesh().Empty)
                return false;
            Polyline3d curve;
            if (mode == "COffset2dPolyline")
            {
                if (preSelected == null || preSelected.Curve.Count < 3)
                    return false;
                List<Point3d> pts = new List<Point3d>();
                for (uint i = 0; i < preSelected.Curve.Count; i++)
                    pts.Add(preSelected.Curve.Point(i));
                Polyline2d grown = PartGeometry.Outline2d(pts, 1.0);
                double z = PartGeometry.Center(preSelected.BoundingBox).Z;
                curve = new Polyline3d();
                for (uint i = 0; i < grown.Count; i++)
                    curve.AddPoint(new Point3d(grown.Point(i).X, grown.Point(i).Y, z));
            }
            else
            {
                List<Point3d> pts = PartGeometry.Vertices(mesh(), new Matrix3d());
                BoundingBox3d b = PartGeometry.Box(pts);
                curve = PartGeometry.Outline3d(pts, (b.Minimum.Z + b.Maximum.Z) / 2);
            }
            mPart.AddPrepLine(new PrepLine(curve, PrepLineType.Surface));
            return true;
        }

        #endregion

        #region checks

        // Whether the part's messages hold the warning of CheckPlacement.
        private bool mOutsideBlankReported;

        /// <summary>
        /// The engine's check of the part's place, run when the program is idle: a warning in the
        /// part's messages while its box does not lie within the blank's. The messages are
        /// written only when the result changes (the check is their only source here).
        /// </summary>
        internal void CheckPlacement(DomainModel model)
        {
            BoundingBox3d blank = model != null ? EngineGeometry.BlankBox(model.GetBlank()) : null;
            BoundingBox3d box = EngineGeometry.PartBox(this);
            bool outside = blank != null && box != null &&
                (box.Minimum.X < blank.Minimum.X || box.Maximum.X > blank.Maximum.X ||
                 box.Minimum.Y < blank.Minimum.Y || box.Maximum.Y > blank.Maximum.Y ||
                 box.Minimum.Z < blank.Minimum.Z || box.Maximum.Z > blank.Maximum.Z);
            if (outside == mOutsideBlankReported)
                return;
            mOutsideBlankReported = outside;
            mMessages.Clear();
            if (outside)
                mMessages.Add(MessageSeverity.Warning, new Sylenix.Utils.LocString("Msg_PartOutsideBlank", "The part does not lie within the blank."));
        }

        #endregion
    }
}
