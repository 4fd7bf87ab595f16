using System;
using System.Collections.Generic;
using Sylenix.Geo;
using Sylenix.Utils;

namespace Sylenix.Dental
{
    /// <summary>
    /// The data of a screw channel, in part coordinates: its axis through the centre of the
    /// interface, the radii (kept by the native channel), the thread, the external geometry
    /// placed on it, and the planes and corners added to that geometry. The native vectors
    /// m_extraPlanes and m_extraErosionParts hold one element per plane and corner that is not
    /// deleted.
    /// </summary>
    public partial class ScrewChannel
    {
        private static int sNextKey = 1;

        private Point3d mCenter = new Point3d();
        private Vector3d mMainAxis = new Vector3d(0, 0, 1);
        private ScrewChannelThread mThread;
        private Part mExternalGeometry;
        private Matrix3d mExternalGeometryTrafo = new Matrix3d();
        private string mNameHint = string.Empty;
        private readonly List<MillBoundary> mPlanes = new List<MillBoundary>();
        private readonly List<ImplantInterfaceCorner> mCorners = new List<ImplantInterfaceCorner>();

        public event ObjectAddedHandler ObjectAdded;
        public event ObjectRemovedHandler ObjectRemoved;

        /// <summary>
        /// A channel along axis through center with the given radius.
        /// </summary>
        internal unsafe ScrewChannel(Point3d center, Vector3d axis, double radius) : this()
        {
            Key = sNextKey++;
            mCenter = center;
            mMainAxis = axis.Length > 0 ? axis.Unit() : new Vector3d(0, 0, 1);
            screwChannel()->mMaxRadius = radius;
            screwChannel()->mMinRadius = radius;
            screwChannel()->update_extern_geom_to_changed_radius();
        }

        /// <summary>
        /// The key of the channel in the native part's channels vector.
        /// </summary>
        internal int Key { get; private set; }

        internal Part Owner { get; set; }

        public Point3d Center
        {
            get { return new Point3d(mCenter.X, mCenter.Y, mCenter.Z); }
        }

        /// <summary>
        /// The unit direction of the channel.
        /// </summary>
        public Vector3d MainAxis
        {
            get { return new Vector3d(mMainAxis.X, mMainAxis.Y, mMainAxis.Z); }
        }

        /// <summary>
        /// The text the design program gave the channel, if any.
        /// </summary>
        public string NameHint
        {
            get { return mNameHint; }
            set { change(mNameHint, value ?? string.Empty, v => mNameHint = v, "namehint"); }
        }

        public ScrewChannelThread Thread
        {
            get { return mThread; }
            set { change(mThread, value, v => mThread = v, "thread"); }
        }

        /// <summary>
        /// The geometry of the implant interface placed on the channel, or null.
        /// </summary>
        public Part ExternalGeometry
        {
            get { return mExternalGeometry; }
            set { change(mExternalGeometry, value, v => mExternalGeometry = v, "externalgeometry"); }
        }

        /// <summary>
        /// Takes the external geometry's coordinates to the part's base system.
        /// </summary>
        public Matrix3d ExternalGeometryTrafo
        {
            get { return PartGeometry.Copy(mExternalGeometryTrafo); }
            set { change(mExternalGeometryTrafo, PartGeometry.Copy(value), v => mExternalGeometryTrafo = v, "externalgeometrytrafo"); }
        }

        /// <summary>
        /// A channel that is not parallel to the Z axis of the part's base system.
        /// </summary>
        public bool IsAngledScrewChannel
        {
            get
            {
                Vector3d z = Owner != null ? Owner.BaseTransformation.Inverse() * new Vector3d(0, 0, 1) : new Vector3d(0, 0, 1);
                double angle = mMainAxis.AngleTo(z);
                return Math.Min(angle, 180 - angle) > 1.0;
            }
        }

        /// <summary>
        /// The largest diameter of the channel under the transformation (across the axis).
        /// </summary>
        public double GetScaledMaxDiameter(Matrix3d trafo)
        {
            return 2 * MaxRadius * scaleAcross(trafo);
        }

        public double GetScaledMinDiameter(Matrix3d trafo)
        {
            return 2 * MinRadius * scaleAcross(trafo);
        }

        private double scaleAcross(Matrix3d trafo)
        {
            if (trafo == null)
                return 1;
            Vector3d across = mMainAxis.Cross(Math.Abs(mMainAxis.X) < 0.9 ? new Vector3d(1, 0, 0) : new Vector3d(0, 1, 0)).Unit();
            return (trafo * across).Length;
        }

        /// <summary>
        /// Moves the external geometry along the channel axis (eMoveUp/eMoveDown, by value mm)
        /// or turns it about the axis (eRotateCcw/eRotateCw, by value degrees).
        /// </summary>
        public void MoveExternalGeometry(MoveMode mode, double value)
        {
            Matrix3d m;
            switch (mode)
            {
                case MoveMode.eMoveUp: m = Matrix3d.CreateMoveMatrix(mMainAxis * value); break;
                case MoveMode.eMoveDown: m = Matrix3d.CreateMoveMatrix(mMainAxis * -value); break;
                case MoveMode.eRotateCcw: m = Matrix3d.CreateRotationMatrix(value, mMainAxis, mCenter); break;
                default: m = Matrix3d.CreateRotationMatrix(-value, mMainAxis, mCenter); break;
            }
            ExternalGeometryTrafo = m * mExternalGeometryTrafo;
        }

        #region planes and corners

        public MillBoundary[] GetAllPlaneBoundaries()
        {
            return mPlanes.FindAll(p => !p.IsDeleted()).ToArray();
        }

        public ImplantInterfaceCorner[] GetAllCorners()
        {
            return mCorners.FindAll(c => !c.IsDeleted()).ToArray();
        }

        public ImplantInterfaceCorner AddCorner(Point3d position)
        {
            ImplantInterfaceCorner corner = new ImplantInterfaceCorner(position);
            corner.Owner = this;
            addTo(mCorners, corner);
            return corner;
        }

        public void DeleteCorner(ImplantInterfaceCorner corner)
        {
            if (corner != null && mCorners.Contains(corner))
                corner.SetDeleted();
        }

        public void DeletePlaneBoundary(MillBoundary boundary)
        {
            if (boundary != null && mPlanes.Contains(boundary))
                boundary.SetDeleted();
        }

        /// <summary>
        /// The plane across the channel at the height of pointHeight (projected on the axis),
        /// bounded by the circle about the axis through pointPlane: added to the channel's
        /// planes and returned; null when the point lies on the axis.
        /// </summary>
        public MillBoundary FindPlanarSurfaceNear(Point3d pointPlane, Vector3d viewDir, Point3d pointHeight, int category)
        {
            if (pointPlane == null || pointHeight == null)
                return null;
            Point3d centre = mCenter + mMainAxis * (pointHeight - mCenter).Dot(mMainAxis);
            Vector3d radial = pointPlane - centre;
            radial = radial - mMainAxis * radial.Dot(mMainAxis);
            double r = radial.Length;
            if (r < 1e-9)
                return null;
            Vector3d u = radial.Unit(), v = mMainAxis.Cross(u);
            Polyline3d curve = new Polyline3d();
            for (int i = 0; i <= 32; i++)
            {
                double a = 2 * Math.PI * i / 32;
                curve.AddPoint(centre + u * (r * Math.Cos(a)) + v * (r * Math.Sin(a)));
            }
            MillBoundary boundary = new MillBoundary(curve, "Plane", category);
            boundary.Owner = this;
            addTo(mPlanes, boundary);
            return boundary;
        }

        private void addTo<T>(List<T> list, T item)
        {
            Action add = () => { list.Add(item); syncNative(); raise_ObjectAdded(this, item); };
            Action remove = () => { list.Remove(item); syncNative(); raise_ObjectRemoved(this, item); };
            add();
            UndoManager.Record(remove, add);
        }

        /// <summary>
        /// Rewrites the native vectors of planes and corners from those not deleted.
        /// </summary>
        internal unsafe void syncNative()
        {
            fmdental.screw_channel* p = screwChannel();
            if (p == null)
                return;
            p->m_extraPlanes.clear();
            foreach (MillBoundary b in GetAllPlaneBoundaries())
                p->m_extraPlanes.push_back(new fmGraphics.eclipsedChannelPlane { mKey = b.Key });
            p->m_extraErosionParts.clear();
            foreach (ImplantInterfaceCorner c in GetAllCorners())
                p->m_extraErosionParts.push_back(new Geo.geometricShapes.fm_horn2Shape { mKey = c.Key });
        }

        #endregion

        protected override void OnDeletedChanged()
        {
            if (Owner != null)
                Owner.syncNative();
        }

        public void raise_ObjectAdded(object pSender, object pObj)
        {
            ObjectAddedHandler ev = ObjectAdded;
            if (ev != null)
                ev(pSender, pObj);
        }

        public void raise_ObjectRemoved(object pSender, object pObj)
        {
            ObjectRemovedHandler ev = ObjectRemoved;
            if (ev != null)
                ev(pSender, pObj);
        }

        private void change<T>(T oldValue, T newValue, Action<T> set, string field)
        {
            UndoManager.Change(oldValue, newValue, v => { set(v); raise_FieldChanged(this, field); });
        }
    }
}
