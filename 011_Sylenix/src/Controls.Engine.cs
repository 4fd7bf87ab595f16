// Stands in for the engine's work behind the draw and set controls (which is not in the tree):
// what a control makes of the points clicked, the rotation shown and the connector set is
// computed here from the scene's view rays and the part's mesh (see ControlGeometry). The native
// controls tell the wrappers when a point was recorded or a rotation is to be applied.
using System;
using System.Collections.Generic;
using fmGraphics;
using fmUtils;
using Sylenix.Geo;
using Sylenix.Graphics;

namespace Sylenix
{
    namespace Dental
    {
        /// <summary>
        /// Attaches a wrapper to what its native control tells (see fmUtils.ObserverRegistry).
        /// The registry holds the wrapper weakly, so the wrapper can still be finalized and then
        /// detach.
        /// </summary>
        internal static class ControlObserver
        {
            public static unsafe int Attach<T>(void* control, T wrapper, Action<T, int, object> handler) where T : class
            {
                WeakReference<T> weak = new WeakReference<T>(wrapper);
                return ObserverRegistry.Attach(control, (ev, arg) =>
                {
                    T target;
                    if (weak.TryGetTarget(out target))
                        handler(target, ev, arg);
                });
            }

            /// <summary>
            /// Keeps the part point under a recorded screen point at its index (null for a point
            /// beside the part), taken when it is recorded, so a later change of view does not
            /// move it.
            /// </summary>
            public static void Record(List<Point3d> points, int index, Point3d partPoint)
            {
                if (index < 0)
                    return;
                while (points.Count <= index)
                    points.Add(null);
                points[index] = partPoint;
            }
        }

        public partial class PartDrawControl
        {
            private NestedPart mPart;
            private int mObserver;
            // The turns shown since the last ApplyCurrentRotation (world coordinates).
            private Matrix3d mRotation = new Matrix3d();

            /// <summary>
            /// Draws the prep line too (with its insertion direction); a null line adds the mode
            /// alone.
            /// </summary>
            public unsafe void AddDrawModePrepLines(PrepLine prepLine)
            {
                mpControl->AddDrawModePrepLines(prepLine != null ? prepLine.Key : 0);
            }

            /// <summary>
            /// Turns the part shown by angle degrees about the axis (world) through the centre of
            /// its box; ApplyCurrentRotation applies the turns to the part's tilt.
            /// </summary>
            public void RotatePart(Vector3d axis, double angle)
            {
                if (mPart == null || axis == null || axis.Length == 0)
                    return;
                mRotation = Matrix3d.CreateRotationMatrix(angle, axis.Unit(), PartGeometry.Center(mPart.BoundingBox)) * mRotation;
            }

            private void onNative(int ev)
            {
                if (ev != sceneControl.kRotationApplied || mPart == null || PartGeometry.IsIdentity(mRotation))
                    return;
                Matrix3d nesting = mPart.NestedPartToWorldTransformation;
                mPart.TiltTransformation = nesting.Inverse() * mRotation * nesting * mPart.TiltTransformation;
                mRotation = new Matrix3d();
            }
        }

        public partial class PrepDrawControl
        {
            private NestedPart mPart;
            private Scene mScene;
            private int mObserver;
            private readonly List<Point3d> mPartPoints = new List<Point3d>();

            /// <summary>
            /// A prep line through the points recorded (those on the part, in the order clicked),
            /// closed unless open, added to the part; null with fewer than three points on the part.
            /// </summary>
            public unsafe PrepLine CreatePrepLine(bool open)
            {
                if (mPart == null || mPart.Part == null)
                    return null;
                Polyline3d curve = new Polyline3d();
                for (int i = 0; i < mpControl->mPoints.size() && i < mPartPoints.Count; i++)
                    if (mPartPoints[i] != null)
                        curve.AddPoint(mPartPoints[i]);
                if (curve.Count < 3)
                    return null;
                if (!open)
                    curve.AddPoint(curve.Point(0));
                PrepLine line = new PrepLine(curve, PrepLineType.Preparation);
                mPart.Part.AddPrepLine(line);
                return line;
            }

            private unsafe void onNative(int ev, object arg)
            {
                if (ev != sceneControl.kPointAdded || !(arg is int))
                    return;
                screenPoint p = mpControl->mPoints.at((int)arg);
                ControlObserver.Record(mPartPoints, (int)arg, ControlGeometry.PartPointAt(mScene, mPart, p.x, p.y));
            }
        }

        public partial class PreplineEditControl
        {
            private NestedPart mPart;
            private PrepLine mPrep;
            private Scene mScene;
            private int mObserver;

            /// <summary>
            /// Grabs or erases the point of the line nearest the view ray at the pixel (within
            /// half the handle size and the pick size), or moves the point grabbed to where the
            /// ray meets the part (a margin line stays on the part, so a ray beside it moves
            /// nothing). A closed line keeps its ends together; an erase leaves three points at
            /// least.
            /// </summary>
            private unsafe void onNative(int ev, uint[] at)
            {
                if (at == null || mPart == null || mPrep == null || mScene == null || mPrep.IsDeleted())
                    return;
                List<Point3d> pts = new List<Point3d>();
                for (uint i = 0; i < mPrep.Curve.Count; i++)
                    pts.Add(mPrep.Curve.Point(i));
                bool closed = pts.Count > 1 && (pts[0] - pts[pts.Count - 1]).Length < 1e-9;
                int last = closed ? pts.Count - 2 : pts.Count - 1;
                if (ev == fmdental.preplineEditControl.kModify)
                {
                    Point3d p = ControlGeometry.PartPointAt(mScene, mPart, at[0], at[1]);
                    int i = mpControl->mGrabbed - 1;
                    if (p == null || i < 0 || i > last)
                        return;
                    pts[i] = p;
                }
                else
                {
                    int nearest = -1;
                    double reach = mpControl->Size() / 2 + at[2] * mScene.PixelSize, best = reach;
                    for (int i = 0; i <= last; i++)
                    {
                        double d = ControlGeometry.DistanceToRay(mScene, at[0], at[1], mPart.PartToWorldTransformation * pts[i]);
                        if (d <= best)
                        {
                            best = d;
                            nearest = i;
                        }
                    }
                    if (ev == fmdental.preplineEditControl.kStartModify)
                        mpControl->mGrabbed = nearest + 1;
                    if (ev != fmdental.preplineEditControl.kErasePoint || nearest < 0 || last < 3)
                        return;
                    pts.RemoveAt(nearest);
                    mpControl->mErased = true;
                }
                if (closed)
                    pts[pts.Count - 1] = pts[0];
                Polyline3d curve = new Polyline3d();
                foreach (Point3d p in pts)
                    curve.AddPoint(p);
                mPrep.Curve = curve;
            }
        }

        public partial class ScrewChannelDrawControl
        {
            private NestedPart mPart;
            private Scene mScene;
            private int mObserver;
            private readonly List<Point3d> mPartPoints = new List<Point3d>();

            /// <summary>
            /// The point of the part clicked as the index-th point, in the world; null for a point
            /// beside the part or an index not recorded.
            /// </summary>
            public Point3d PointWorld(int index)
            {
                if (index < 0 || index >= NrOfPoints() || index >= mPartPoints.Count || mPartPoints[index] == null)
                    return null;
                return mPart.PartToWorldTransformation * mPartPoints[index];
            }

            private unsafe void onNative(int ev, object arg)
            {
                if (ev != sceneControl.kPointAdded || !(arg is int))
                    return;
                screenPoint p = mpControl->mPoints.at((int)arg);
                ControlObserver.Record(mPartPoints, (int)arg, ControlGeometry.PartPointAt(mScene, mPart, p.x, p.y));
            }
        }

        public partial class ConnectorSetControl
        {
            private Scene mScene;

            unsafe public double Angle
            {
                get { return mpControl->mAngle; }
                set { mpControl->mAngle = value; }
            }

            /// <summary>
            /// A connector on the part under the pixel: from where the view ray meets the part,
            /// outwards from the part's centre in the XY plane, twice the diameter long, with the
            /// control's values. Nothing happens beside a part.
            /// </summary>
            public void CreateConnector(uint x, uint y, uint selSize)
            {
                NestedPart part = mScene != null ? mScene.PickSelect(x, y, (uint)PickFilterEnum.PART) as NestedPart : null;
                Point3d hit = ControlGeometry.PartPointAt(mScene, part, x, y);
                if (hit == null)
                    return;
                Point3d start = part.PartToWorldTransformation * hit;
                Point3d centre = PartGeometry.Center(part.BoundingBox);
                Vector3d outwards = new Vector3d(start.X - centre.X, start.Y - centre.Y, 0);
                if (outwards.Length < 1e-9)
                    outwards = new Vector3d(1, 0, 0);
                ModelScene scene = mScene as ModelScene;
                part.CreateSingleConnector(scene != null ? scene.Model : null, start, start + outwards.Unit() * (2 * Diameter), false,
                    Diameter, Angle, DistToPrep, MillingCutPercentage, MillingCutObjectDist, false);
            }
        }

        public partial class SLMSupportPinEditControl
        {
            private NestedPart mPart;
            private SLMSupportStructure mStructure;
            private Scene mScene;
            private int mObserver;
            private int mHovered = -1;

            /// <summary>
            /// The index of the structure's pin under the pixel (within selSize pixels and half
            /// the pin diameter), or -1.
            /// </summary>
            private int pinAt(uint x, uint y, uint selSize)
            {
                if (mStructure == null || mPart == null || mScene == null)
                    return -1;
                Point3d[] pins = mStructure.GetPins();
                for (int i = 0; i < pins.Length; i++)
                {
                    Point3d p = mPart.NestedPartToWorldTransformation * pins[i];
                    double pixel = (ControlGeometry.PointInViewPlane(mScene, x + 1, y, p) - ControlGeometry.PointInViewPlane(mScene, x, y, p)).Length;
                    if (ControlGeometry.DistanceToRay(mScene, x, y, p) <= selSize * pixel + mStructure.PinDiameter / 2)
                        return i;
                }
                return -1;
            }

            /// <summary>
            /// A pin dragged goes where the view ray at the end of the drag meets the part (it
            /// stays where it was beside the part); a pin to erase is removed.
            /// </summary>
            private unsafe void onNative(int ev)
            {
                if (ev == sceneControl.kHovered)
                {
                    mHovered = pinAt(mpControl->mControl.mHover.x, mpControl->mControl.mHover.y, mpControl->mControl.mSelSize);
                    mpControl->mHot = mHovered >= 0;
                }
                else if (ev == sceneControl.kEraseRequested && mHovered >= 0)
                {
                    mStructure.SetPin(mHovered, null);
                    mHovered = -1;
                    mpControl->mHot = false;
                }
                else if (ev == sceneControl.kModifyEnded && mHovered >= 0)
                {
                    Point3d hit = ControlGeometry.PartPointAt(mScene, mPart, mpControl->mEnd.x, mpControl->mEnd.y);
                    if (hit != null)
                        mStructure.SetPin(mHovered, mPart.PartToNestedPartTransformation * hit);
                }
            }
        }

        public partial class SinterPinTopPlaneControl
        {
            private Scene mScene;
            private ObjectSelection mSelection;
            private int mObserver;
            private SinterPin mGrabbed;

            /// <summary>
            /// The pin of the parts selected when the control was made whose top (its position
            /// raised to its part's top plane, see NestedPart.SinterPinTopPlane) lies under the
            /// pixel, within selSize pixels and half the pin's diameter; null if none.
            /// </summary>
            private SinterPin pinTopAt(uint x, uint y, uint selSize)
            {
                if (mScene == null || mSelection == null)
                    return null;
                foreach (object o in mSelection.GetObjects())
                {
                    NestedPart part = o as NestedPart;
                    if (part == null || part.IsDeleted())
                        continue;
                    foreach (SinterPin pin in part.GetSinterPins())
                    {
                        Point3d top = topOf(pin);
                        double pixel = (ControlGeometry.PointInViewPlane(mScene, x + 1, y, top) - ControlGeometry.PointInViewPlane(mScene, x, y, top)).Length;
                        if (ControlGeometry.DistanceToRay(mScene, x, y, top) <= selSize * pixel + pin.Diameter / 2)
                            return pin;
                    }
                }
                return null;
            }

            private static Point3d topOf(SinterPin pin)
            {
                return pin.PinToWorldTrafo * new Point3d(pin.Position.X, pin.Position.Y, pin.NestedPart.SinterPinTopPlane);
            }

            /// <summary>
            /// Over a pin's top the control moves the plane up and down; a drag ended raises or
            /// lowers the top plane of each selected part with pins by the height the grabbed top
            /// was dragged in the view plane.
            /// </summary>
            private unsafe void onNative(int ev)
            {
                if (ev == sceneControl.kHovered)
                {
                    mGrabbed = pinTopAt(mpControl->mControl.mHover.x, mpControl->mControl.mHover.y, mpControl->mControl.mSelSize);
                    mpControl->mHotOperation = mGrabbed != null ? eMoveRotOperation.kMoveZ : eMoveRotOperation.kNone;
                    return;
                }
                if (ev != sceneControl.kModifyEnded || mGrabbed == null || mGrabbed.NestedPart == null)
                    return;
                Point3d grabbed = topOf(mGrabbed);
                Matrix3d toNested = mGrabbed.NestedPart.NestedPartToWorldTransformation.Inverse();
                double dz = (toNested * ControlGeometry.PointInViewPlane(mScene, mpControl->mEnd.x, mpControl->mEnd.y, grabbed)).Z
                    - (toNested * ControlGeometry.PointInViewPlane(mScene, mpControl->mStart.x, mpControl->mStart.y, grabbed)).Z;
                foreach (object o in mSelection.GetObjects())
                {
                    NestedPart part = o as NestedPart;
                    if (part != null && !part.IsDeleted() && part.CountSinterPins() > 0)
                        part.SinterPinTopPlane += dz;
                }
            }
        }

        public partial class TraverseSetControl
        {
            private Scene mScene;
            private int mObserver;
            private NestedPart mStartPart;
            private Point3d mStartPoint;

            unsafe public double Angle
            {
                get { return mpControl->mAngle; }
                set { mpControl->mAngle = value; }
            }

            /// <summary>
            /// The start point is kept on the part under it (part coordinates); at the end point a
            /// traverse joins the two parts: a connector on each from its point towards the
            /// other's, the two connected with each other, with the control's values. Nothing
            /// happens for an end beside a part or a start that was not on one.
            /// </summary>
            private unsafe void onNative(int ev, object arg)
            {
                if (ev != sceneControl.kPointAdded || !(arg is int))
                    return;
                screenPoint p = (int)arg == 0 ? mpControl->mStart : mpControl->mEnd;
                NestedPart part = mScene != null ? mScene.PickSelect(p.x, p.y, (uint)PickFilterEnum.PART) as NestedPart : null;
                Point3d hit = ControlGeometry.PartPointAt(mScene, part, p.x, p.y);
                if ((int)arg == 0)
                {
                    mStartPart = hit != null ? part : null;
                    mStartPoint = hit;
                    return;
                }
                if (mStartPart == null || hit == null)
                    return;
                Point3d start = mStartPart.PartToWorldTransformation * mStartPoint, end = part.PartToWorldTransformation * hit;
                ModelScene scene = mScene as ModelScene;
                DomainModel model = scene != null ? scene.Model : null;
                Connector a = mStartPart.CreateSingleConnector(model, start, end, true, Diameter, Angle, DistToPrep, MillingCutPercentage, MillingCutObjectDist, false);
                Connector b = part.CreateSingleConnector(model, end, start, true, Diameter, Angle, DistToPrep, MillingCutPercentage, MillingCutObjectDist, false);
                if (a != null && b != null)
                {
                    a.ConnectedWith = b;
                    b.ConnectedWith = a;
                }
                mStartPart = null;
            }
        }
    }
}
