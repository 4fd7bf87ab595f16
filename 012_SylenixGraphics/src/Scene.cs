using System;
using System.Collections.Generic;
using System.Drawing;
using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Utils;

namespace Sylenix.Graphics
{
    /// <summary>
    /// Stands in for the scene of the 3D engine (which is not in the tree): nothing is rendered.
    /// It keeps the entities added to it, which objects are shown, and an orthographic camera
    /// (view direction, centre, millimetres per pixel, viewport size) from which it computes view
    /// rays and window coordinates. Picking casts the view ray at a pixel against the bounding
    /// boxes of the shown objects (widened by a few pixels) and returns the nearest object hit
    /// whose kind passes the filter. The objects of the model come from the derived scene.
    /// </summary>
    public class Scene : WrappedUnmanaged
    {
        /// <summary>The kinds of scene objects, as pick filter values.</summary>
        public enum SceneObject : uint
        {
            Part = PickFilterEnum.PART,
            PrepLine = PickFilterEnum.PREPLINE,
            ScrewChannel = PickFilterEnum.SCREWCHANNEL,
            Drawable = PickFilterEnum.DRAWABLE
        }

        /// <summary>
        /// An object that can be picked: the object, its kind, its box in world coordinates and
        /// its rank (a pick prefers the lower rank, so what lies on a part wins over the part).
        /// </summary>
        protected internal class Pickable
        {
            public object Object;
            public uint Kind;
            public BoundingBox3d Box;
            public int Rank;

            public Pickable(object obj, uint kind, BoundingBox3d box, int rank = 0)
            {
                Object = obj;
                Kind = kind;
                Box = box;
                Rank = rank;
            }
        }

        /// <summary>The camera: what SaveView returns and RestoreView takes.</summary>
        private class View
        {
            public Vector3d Direction = new Vector3d(0, 0, -1);
            public Vector3d Up = new Vector3d(0, 1, 0);
            public Point3d Centre = new Point3d();
            public double Scale = 0.1;

            public View Clone()
            {
                View v = new View();
                v.Direction = new Vector3d(Direction.X, Direction.Y, Direction.Z);
                v.Up = new Vector3d(Up.X, Up.Y, Up.Z);
                v.Centre = new Point3d(Centre.X, Centre.Y, Centre.Z);
                v.Scale = Scale;
                return v;
            }
        }

        private const double PickTolerance = 3.0;
        private const double ZoomOutFactor = 1.25;

        private readonly List<Drawable> mEntities = new List<Drawable>();
        private readonly HashSet<object> mHidden = new HashSet<object>();
        private View mView = new View();
        private int mWidth = 800;
        private int mHeight = 600;
        private double mPreAngle;
        private Vector3d mPreAxis = new Vector3d(0, 0, 1);

        public event ChangedHandler ScenePaint;
        public event ChangedHandler SceneInvalid;

        protected Scene()
        {
        }

        public void AddEntity(Drawable entity)
        {
            if (entity != null && !mEntities.Contains(entity))
                mEntities.Add(entity);
        }

        public void RemoveEntity(Drawable entity)
        {
            mEntities.Remove(entity);
        }

        /// <summary>Removes the entities added to the scene.</summary>
        public void Clear()
        {
            mEntities.Clear();
        }

        /// <summary>Removes the entities and shows every object again.</summary>
        public virtual void ClearAll()
        {
            mEntities.Clear();
            mHidden.Clear();
        }

        /// <summary>
        /// The objects of the scene that can be picked; the scene itself holds its entities.
        /// </summary>
        protected internal virtual void CollectPickables(List<Pickable> list)
        {
            foreach (Drawable d in mEntities)
                list.Add(new Pickable(d, (uint)PickFilterEnum.DRAWABLE, d.GetBounds(mView.Scale)));
        }

        #region visibility
        public void Show(object obj, bool regenerate)
        {
            if (obj != null && mHidden.Remove(obj) && regenerate)
                raise_SceneInvalid();
        }

        public void Hide(object obj, bool regenerate)
        {
            if (obj != null && mHidden.Add(obj) && regenerate)
                raise_SceneInvalid();
        }

        public bool IsShown(object obj)
        {
            return obj != null && !mHidden.Contains(obj);
        }

        /// <summary>Hides every object of the scene but the entities.</summary>
        public void HideAll()
        {
            List<Pickable> all = new List<Pickable>();
            CollectPickables(all);
            foreach (Pickable p in all)
                if (!(p.Object is Drawable))
                    mHidden.Add(p.Object);
            raise_SceneInvalid();
        }

        public void ShowAll()
        {
            mHidden.Clear();
            raise_SceneInvalid();
        }
        #endregion

        #region picking
        /// <summary>
        /// The shown object under the pixel whose kind is in filter (PickFilterEnum flags), or
        /// null: of the lowest rank hit, the nearest.
        /// </summary>
        public object PickSelect(uint x, uint y, uint filter)
        {
            Point3d origin;
            Vector3d dir;
            GetViewRayAt(x, y, out origin, out dir);
            List<Pickable> all = new List<Pickable>();
            CollectPickables(all);
            object best = null;
            double bestT = double.MaxValue;
            int bestRank = int.MaxValue;
            double widen = PickTolerance * mView.Scale;
            foreach (Pickable p in all)
            {
                if ((p.Kind & filter) == 0 || !IsShown(p.Object) || p.Box == null)
                    continue;
                double t;
                if (HitBox(origin, dir, p.Box, widen, out t) && (p.Rank < bestRank || (p.Rank == bestRank && t < bestT)))
                {
                    bestT = t;
                    bestRank = p.Rank;
                    best = p.Object;
                }
            }
            return best;
        }

        /// <summary>The real object (not a marker) under the pixel, as PickSelect finds it, or null.</summary>
        public object Pick(int x, int y)
        {
            return PickSelect((uint)Math.Max(x, 0), (uint)Math.Max(y, 0), (uint)CPickFilter.Real);
        }

        /// <summary>Slab test of the ray against the box widened on every side.</summary>
        internal static bool HitBox(Point3d o, Vector3d d, BoundingBox3d box, double widen, out double t)
        {
            double near = double.MinValue, far = double.MaxValue;
            double[] org = { o.X, o.Y, o.Z }, dir = { d.X, d.Y, d.Z };
            double[] min = { box.Minimum.X - widen, box.Minimum.Y - widen, box.Minimum.Z - widen };
            double[] max = { box.Maximum.X + widen, box.Maximum.Y + widen, box.Maximum.Z + widen };
            t = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dir[i]) < 1e-12)
                {
                    if (org[i] < min[i] || org[i] > max[i])
                        return false;
                    continue;
                }
                double t1 = (min[i] - org[i]) / dir[i], t2 = (max[i] - org[i]) / dir[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            t = near;
            return near <= far;
        }
        #endregion

        #region camera
        private Vector3d Right
        {
            get { return mView.Direction.Cross(mView.Up).Unit(); }
        }

        /// <summary>
        /// The view ray through the pixel (x to the right, y down from the top left corner): it
        /// starts in front of everything the scene holds and runs along the view direction.
        /// </summary>
        public void GetViewRayAt(uint x, uint y, out Point3d origin, out Vector3d direction)
        {
            double dx = ((double)x - mWidth / 2.0) * mView.Scale;
            double dy = (mHeight / 2.0 - (double)y) * mView.Scale;
            Vector3d dir = mView.Direction.Unit();
            Point3d onPlane = mView.Centre + Right * dx + mView.Up.Unit() * dy;
            origin = onPlane - dir * 10000.0;
            direction = dir;
        }

        /// <summary>
        /// The window position of a world point: X in pixels from the left, Y in pixels up from the
        /// bottom, negated; Z the depth along the view direction.
        /// </summary>
        public Point3d WorldToWinCoordinates(Point3d world)
        {
            Vector3d rel = world - mView.Centre;
            double x = mWidth / 2.0 + rel.Dot(Right) / mView.Scale;
            double up = mHeight / 2.0 + rel.Dot(mView.Up.Unit()) / mView.Scale;
            return new Point3d(x, -up, rel.Dot(mView.Direction.Unit()));
        }

        /// <summary>Millimetres per pixel of the view.</summary>
        internal double PixelSize
        {
            get { return mView.Scale; }
        }

        public int ViewportHeight()
        {
            return mHeight;
        }

        public void SetViewportSize(int width, int height)
        {
            mWidth = Math.Max(width, 1);
            mHeight = Math.Max(height, 1);
        }

        public Point3d CurrentViewCentre()
        {
            return new Point3d(mView.Centre.X, mView.Centre.Y, mView.Centre.Z);
        }

        public object SaveView()
        {
            return mView.Clone();
        }

        public void RestoreView(object view)
        {
            View v = view as View;
            if (v != null)
            {
                mView = v.Clone();
                raise_ScenePaint();
            }
        }

        /// <summary>Fits the shown objects into the viewport.</summary>
        public void ZoomAll()
        {
            List<Pickable> all = new List<Pickable>();
            CollectPickables(all);
            ZoomToImmediate(Union(all.FindAll(p => IsShown(p.Object) && !(p.Object is Drawable))));
        }

        /// <summary>Fits the selected objects into the viewport (all objects without a selection).</summary>
        public void ZoomSelected()
        {
            List<Pickable> all = new List<Pickable>();
            CollectPickables(all);
            BoundingBox3d box = Union(all.FindAll(p => IsSelected(p.Object)));
            if (box == null)
                ZoomAll();
            else
                ZoomToImmediate(box);
        }

        protected virtual bool IsSelected(object obj)
        {
            return false;
        }

        public void ZoomOut()
        {
            mView.Scale *= ZoomOutFactor;
            raise_ScenePaint();
        }

        /// <summary>Zooms by factor (above 1 enlarges) keeping the world point under the pixel in place.</summary>
        public void Zoom(double factor, int x, int y)
        {
            if (factor <= 0)
                return;
            Point3d o1, o2;
            Vector3d d;
            GetViewRayAt((uint)Math.Max(x, 0), (uint)Math.Max(y, 0), out o1, out d);
            mView.Scale /= factor;
            GetViewRayAt((uint)Math.Max(x, 0), (uint)Math.Max(y, 0), out o2, out d);
            mView.Centre = mView.Centre + (o1 - o2);
            raise_ScenePaint();
        }

        /// <summary>Fits the window rectangle (pixels) into the viewport.</summary>
        public void ZoomWindow(Rectangle window)
        {
            if (window.Width <= 0 || window.Height <= 0)
                return;
            Point3d o;
            Vector3d d;
            GetViewRayAt((uint)Math.Max(window.X + window.Width / 2, 0), (uint)Math.Max(window.Y + window.Height / 2, 0), out o, out d);
            mView.Centre = o + d * 10000.0;
            mView.Scale *= Math.Max((double)window.Width / mWidth, (double)window.Height / mHeight);
            raise_ScenePaint();
        }

        public void ZoomToImmediate(BoundingBox3d box)
        {
            if (box == null || box.Minimum == null || box.Maximum == null)
                return;
            mView.Centre = new Point3d((box.Minimum.X + box.Maximum.X) / 2, (box.Minimum.Y + box.Maximum.Y) / 2, (box.Minimum.Z + box.Maximum.Z) / 2);
            double size = (box.Maximum - box.Minimum).Length;
            if (size > 0)
                mView.Scale = size / Math.Min(mWidth, mHeight);
            raise_ScenePaint();
        }

        /// <summary>Moves the view by a number of pixels.</summary>
        public void Pan(int dx, int dy)
        {
            mView.Centre = mView.Centre - Right * (dx * mView.Scale) + mView.Up.Unit() * (dy * mView.Scale);
            raise_ScenePaint();
        }

        /// <summary>Turns the view about the view centre, half a degree per pixel.</summary>
        public void Rotate(int dx, int dy)
        {
            RotateCamera(mView.Up, -dx * 0.5, mView.Centre, true);
            RotateCamera(Right, -dy * 0.5, mView.Centre, true);
        }

        /// <summary>Turns the camera by angle degrees about the axis through center.</summary>
        public void RotateCamera(Vector3d axis, double angle, Point3d center, bool immediate)
        {
            if (axis == null || axis.Length == 0)
                return;
            Matrix3d r = Matrix3d.CreateRotationMatrix(angle, axis, center);
            mView.Direction = (r * mView.Direction).Unit();
            mView.Up = (r * mView.Up).Unit();
            mView.Centre = r * mView.Centre;
            raise_ScenePaint();
        }

        /// <summary>Looks along the direction (x, y, z) at the pivot.</summary>
        public void SetCustomViewDirection(double x, double y, double z, Point3d pivot)
        {
            Vector3d dir = new Vector3d(x, y, z).Unit();
            if (dir.Length == 0)
                return;
            Vector3d up = Math.Abs(dir.Z) > 0.99 ? new Vector3d(0, 1, 0) : new Vector3d(0, 0, 1);
            mView.Direction = dir;
            mView.Up = (up - dir * up.Dot(dir)).Unit();
            if (pivot != null)
                mView.Centre = new Point3d(pivot.X, pivot.Y, pivot.Z);
            raise_ScenePaint();
        }

        public void SetTopViewImmediate(Point3d pivot)
        {
            SetCustomViewDirection(0, 0, -1, pivot);
        }

        public void SetBottomViewImmediate(Point3d pivot)
        {
            SetCustomViewDirection(0, 0, 1, pivot);
        }

        /// <summary>The turn of the standard views (angle in degrees about an axis).</summary>
        public void SetViewPreRotation(double angle, Vector3d axis)
        {
            mPreAngle = angle;
            mPreAxis = axis != null ? new Vector3d(axis.X, axis.Y, axis.Z) : new Vector3d(0, 0, 1);
        }

        public double GetViewPreAngle()
        {
            return mPreAngle;
        }

        public Vector3d GetViewPreAxis()
        {
            return new Vector3d(mPreAxis.X, mPreAxis.Y, mPreAxis.Z);
        }

        public Matrix3d GetViewPreMatrix()
        {
            return Matrix3d.CreateRotationMatrix(mPreAngle, mPreAxis, null);
        }
        #endregion

        /// <summary>Builds the scene's objects again from the model.</summary>
        public virtual void Regenerate()
        {
            raise_SceneInvalid();
        }

        public void raise_ScenePaint()
        {
            ChangedHandler h = ScenePaint;
            if (h != null)
                h(this);
        }

        public void raise_SceneInvalid()
        {
            ChangedHandler h = SceneInvalid;
            if (h != null)
                h(this);
        }

        private static BoundingBox3d Union(List<Pickable> list)
        {
            BoundingBox3d result = null;
            foreach (Pickable p in list)
            {
                if (p.Box == null)
                    continue;
                if (result == null)
                    result = new BoundingBox3d(new Point3d(p.Box.Minimum.X, p.Box.Minimum.Y, p.Box.Minimum.Z),
                                               new Point3d(p.Box.Maximum.X, p.Box.Maximum.Y, p.Box.Maximum.Z));
                else
                {
                    result.Minimum = new Point3d(Math.Min(result.Minimum.X, p.Box.Minimum.X), Math.Min(result.Minimum.Y, p.Box.Minimum.Y), Math.Min(result.Minimum.Z, p.Box.Minimum.Z));
                    result.Maximum = new Point3d(Math.Max(result.Maximum.X, p.Box.Maximum.X), Math.Max(result.Maximum.Y, p.Box.Maximum.Y), Math.Max(result.Maximum.Z, p.Box.Maximum.Z));
                }
            }
            return result;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                mEntities.Clear();
                mHidden.Clear();
            }
            base.Dispose(disposing);
        }
    }
}
