using System;
using System.Collections.Generic;
using Sylenix.Geo;

namespace Sylenix.Graphics
{
    /// <summary>
    /// Stands in for the move/rotate handles of the 3D engine (which is not in the tree): nothing
    /// is rendered. The handles are found from the view ray under the mouse: the drawables added
    /// to the XY move are the XY handle (their boxes, widened by the pick size), the Z axis of the
    /// base system, ZSize long, is the Z handle. A drag moves in the XY plane of the base system
    /// or along its Z axis; each step goes to the functor as a move in world coordinates and
    /// moves the base system with it.
    /// </summary>
    public class MoveRotationControl : IDisposable
    {
        /// <summary>
        /// The handle under the mouse. The HO_ names are other spellings of the same handles.
        /// </summary>
        public enum HotOperationType
        {
            kHotOperationNone,
            kHotOperationMoveXY,
            kHotOperationMoveX,
            kHotOperationMoveY,
            kHotOperationMoveZ,
            kHotOperationRotateCenter,
            HO_TRANSLATEXY = kHotOperationMoveXY,
            HO_TRANSLATEZ = kHotOperationMoveZ,
            HO_ROTATEZ = kHotOperationRotateCenter
        }

        private Scene mScene;
        private bool mAttached;
        private readonly List<Drawable> mXYMove = new List<Drawable>();
        private TransformationFunctor mFunctor;
        private HotOperationType mHot = HotOperationType.kHotOperationNone;
        private bool mModifying;
        private Point3d mLast;

        public MoveRotationControl(Scene scene)
        {
            mScene = scene;
            BaseSystem = new Matrix3d();
        }

        /// <summary>The coordinate system the handles are placed in (the identity at first).</summary>
        public Matrix3d BaseSystem { get; set; }

        public double XSize { get; set; }
        public double YSize { get; set; }
        public double ZSize { get; set; }
        public bool XRotationEnabled { get; set; }
        public bool YRotationEnabled { get; set; }
        public bool ZRotationEnabled { get; set; }
        public double RotationShpereRadius { get; set; }
        public bool ShowRotationArea { get; set; }
        public bool TiltInsteadMove { get; set; }
        public bool ModifyInMainViewsOnly { get; set; }

        /// <summary>The outline, in the XY plane of the base system, a Z rotation stays within.</summary>
        public Polyline2d ZRotationArea { get; set; }

        public HotOperationType HotOperation
        {
            get { return mHot; }
        }

        public bool IsAttached
        {
            get { return mAttached; }
        }

        public void SetFunctor(TransformationFunctor functor)
        {
            mFunctor = functor;
        }

        public void AddToXYMove(Drawable drawable)
        {
            if (drawable != null)
                mXYMove.Add(drawable);
        }

        public void AttachToScene()
        {
            mAttached = mScene != null;
        }

        public void DetachFromScene()
        {
            mAttached = false;
            mHot = HotOperationType.kHotOperationNone;
            mModifying = false;
        }

        public void Hover(uint x, uint y, uint selSize)
        {
            if (!mModifying)
                mHot = FindHandle(x, y, selSize);
        }

        public bool StartModify(uint x, uint y, uint selSize)
        {
            mHot = FindHandle(x, y, selSize);
            mLast = mHot != HotOperationType.kHotOperationNone ? PointOnHandle(x, y) : null;
            mModifying = mLast != null;
            if (!mModifying)
                mHot = HotOperationType.kHotOperationNone;
            return mModifying;
        }

        public void Modify(uint x, uint y)
        {
            if (!mModifying)
                return;
            Point3d now = PointOnHandle(x, y);
            if (now == null)
                return;
            Vector3d step = now - mLast;
            mLast = now;
            if (step.Length == 0)
                return;
            Matrix3d move = Matrix3d.CreateMoveMatrix(step);
            BaseSystem = move * BaseSystem;
            if (mFunctor != null)
                mFunctor.Apply(move);
        }

        public void EndModify(uint x, uint y)
        {
            Modify(x, y);
            if (mModifying && mFunctor != null)
                mFunctor.End();
            mModifying = false;
            mHot = HotOperationType.kHotOperationNone;
        }

        private Point3d Origin
        {
            get { return BaseSystem * new Point3d(); }
        }

        private Vector3d ZAxis
        {
            get { return (BaseSystem * new Vector3d(0, 0, 1)).Unit(); }
        }

        private HotOperationType FindHandle(uint x, uint y, uint selSize)
        {
            if (!mAttached || mScene == null)
                return HotOperationType.kHotOperationNone;
            Point3d o;
            Vector3d d;
            mScene.GetViewRayAt(x, y, out o, out d);
            double tolerance = Math.Max(selSize, 1) * mScene.PixelSize;
            if (ZSize > 0 && DistanceToAxis(o, d) <= tolerance)
                return HotOperationType.kHotOperationMoveZ;
            foreach (Drawable drawable in mXYMove)
            {
                BoundingBox3d box = drawable.GetBounds(mScene.PixelSize);
                double t;
                if (box != null && Scene.HitBox(o, d, box, tolerance, out t))
                    return HotOperationType.kHotOperationMoveXY;
            }
            return HotOperationType.kHotOperationNone;
        }

        /// <summary>Distance between the view ray and the Z handle (a segment ZSize long).</summary>
        private double DistanceToAxis(Point3d o, Vector3d d)
        {
            Vector3d z = ZAxis;
            Vector3d w = o - Origin;
            double b = z.Dot(d), den = 1 - b * b;
            if (Math.Abs(den) < 1e-9)
                return double.MaxValue;
            double s = Math.Max(0, Math.Min(ZSize, (z.Dot(w) - b * d.Dot(w)) / den));
            double t = (b * z.Dot(w) - d.Dot(w)) / den;
            Vector3d gap = (o + d * t) - (Origin + z * s);
            return gap.Length;
        }

        /// <summary>
        /// Where the view ray at the pixel meets the handle being dragged: the XY plane of the base
        /// system, or (for Z) the point of the Z axis nearest to the ray.
        /// </summary>
        private Point3d PointOnHandle(uint x, uint y)
        {
            Point3d o;
            Vector3d d;
            mScene.GetViewRayAt(x, y, out o, out d);
            Vector3d z = ZAxis;
            if (mHot == HotOperationType.kHotOperationMoveZ)
            {
                Vector3d w = o - Origin;
                double b = z.Dot(d), den = 1 - b * b;
                if (Math.Abs(den) < 1e-9)
                    return null;
                return Origin + z * ((z.Dot(w) - b * d.Dot(w)) / den);
            }
            double dn = d.Dot(z);
            if (Math.Abs(dn) < 1e-9)
                return null;
            return o + d * ((Origin - o).Dot(z) / dn);
        }

        public void Dispose()
        {
            DetachFromScene();
            mXYMove.Clear();
            mFunctor = null;
            mScene = null;
        }
    }
}
