using System;
using System.Collections.Generic;
using Sylenix.Geo;
using Sylenix.Utils;

namespace Sylenix.Dental
{
    /// <summary>
    /// A part placed in the project: the part, its placement (part coordinates go through the
    /// tilt and the scale correction to nested-part coordinates, the nesting takes those to the
    /// world), its connectors, sinter pins, sinter frame and support structures, the mill
    /// strategy, locks and messages. Every change is announced through FieldChanged and recorded
    /// by an open UndoManager transaction. The engine operations are in NestedPart.Engine.cs.
    /// </summary>
    public partial class NestedPart : DomainObject, IDeleteable
    {
        private Part mPart;
        private Matrix3d mTilt = new Matrix3d();
        private Matrix3d mNesting = new Matrix3d();
        private Vector3d mScaleCorrection = new Vector3d(1, 1, 1);
        private readonly List<Connector> mConnectors = new List<Connector>();
        private readonly List<SinterPin> mSinterPins = new List<SinterPin>();
        private readonly List<SLMSupportStructure> mSupportStructures = new List<SLMSupportStructure>();
        private SinterFrame mSinterFrame;
        private MillStrategy mMillStrategy = new MillStrategy();
        private ObjectMessages mMessages = new ObjectMessages();
        private bool mUserLocked;
        private bool mSystemLocked;
        private bool mToolPathsExist;
        private bool mRotationUserLock;
        private Vector3d mTiltAxis;
        private string mToolPathFolder = string.Empty;

        public NestedPart(Part part)
        {
            mPart = part;
            UpdateDependents = true;
            mMillStrategy.FieldChanged += (sender, field) => { if (field == "millstrategy") raise_FieldChanged(this, field); };
        }

        /// <summary>
        /// The model the part was added to, or null.
        /// </summary>
        internal DomainModel Model { get; set; }

        public Part Part
        {
            get { return mPart; }
            set { change(mPart, value, v => mPart = v, "part"); }
        }

        #region transformations

        /// <summary>
        /// Part to nested-part coordinates: the tilt after the scale correction.
        /// </summary>
        public Matrix3d PartToNestedPartTransformation
        {
            get
            {
                return mTilt * PartGeometry.Scale(mScaleCorrection.X, mScaleCorrection.Y, mScaleCorrection.Z);
            }
        }

        public Matrix3d NestedPartToWorldTransformation
        {
            get { return PartGeometry.Copy(mNesting); }
        }

        public Matrix3d PartToWorldTransformation
        {
            get { return NestedPartToWorldTransformation * PartToNestedPartTransformation; }
        }

        public Matrix3d TiltTransformation
        {
            get { return PartGeometry.Copy(mTilt); }
            set { change(mTilt, PartGeometry.Copy(value), v => mTilt = v, "transformation"); }
        }

        public Matrix3d NestingTransformation
        {
            get { return PartGeometry.Copy(mNesting); }
            set { change(mNesting, PartGeometry.Copy(value), v => mNesting = v, "transformation"); }
        }

        /// <summary>
        /// Places the part so that its part-to-world transformation is trafo: the tilt stays,
        /// the nesting takes the rest.
        /// </summary>
        public void SetTiltAndNestingTransformation(Matrix3d trafo)
        {
            NestingTransformation = trafo * PartToNestedPartTransformation.Inverse();
        }

        public Vector3d GetScaleCorrection()
        {
            return new Vector3d(mScaleCorrection.X, mScaleCorrection.Y, mScaleCorrection.Z);
        }

        public void SetScaleCorrection(double x, double y, double z)
        {
            change(mScaleCorrection, new Vector3d(x, y, z), v => mScaleCorrection = v, "scalecorrection");
        }

        public bool IsTilted()
        {
            return !PartGeometry.IsIdentity(mTilt);
        }

        /// <summary>
        /// The box of the part in the world.
        /// </summary>
        public BoundingBox3d BoundingBox
        {
            get { return PartGeometry.Box(WorldVertices()); }
        }

        /// <summary>
        /// The radius of the sphere about the box centre that holds the part.
        /// </summary>
        public double BoundingSphereRadius
        {
            get
            {
                List<Point3d> pts = WorldVertices();
                Point3d c = PartGeometry.Center(PartGeometry.Box(pts));
                double r = 0;
                foreach (Point3d p in pts)
                    r = Math.Max(r, (p - c).Length);
                return r;
            }
        }

        /// <summary>
        /// The height the part needs in the blank (its Z extent in the world).
        /// </summary>
        public double RequiredHeight
        {
            get { return PartGeometry.Height(mesh(), PartToWorldTransformation); }
        }

        internal List<Point3d> WorldVertices()
        {
            return PartGeometry.Vertices(mesh(), PartToWorldTransformation);
        }

        internal List<Point3d> NestedVertices()
        {
            return PartGeometry.Vertices(mesh(), PartToNestedPartTransformation);
        }

        private Mesh3d mesh()
        {
            return mPart != null ? mPart.Mesh : null;
        }

        #endregion

        #region state

        public MillStrategy MillStrategy
        {
            get { return mMillStrategy; }
        }

        public ObjectMessages Messages
        {
            get { return mMessages; }
        }

        /// <summary>
        /// Locked when the user or the system locked it, it has tool paths or is deleted;
        /// otherwise red while it cannot be calculated (no valid mill strategy, or an error
        /// message), yellow with warnings, green when ready.
        /// </summary>
        public ProcessStatus ProcessStatus
        {
            get
            {
                if (IsDeleted() || mUserLocked || mSystemLocked || mToolPathsExist)
                    return ProcessStatus.Locked;
                bool warning = false;
                foreach (ObjectMessageItem m in mMessages)
                {
                    if (m.Severtiy == MessageSeverity.Error)
                        return ProcessStatus.NotReady;
                    warning |= m.Severtiy == MessageSeverity.Warning;
                }
                if (mMillStrategy == null || !mMillStrategy.IsValid())
                    return ProcessStatus.NotReady;
                return warning ? ProcessStatus.Problems : ProcessStatus.Ready;
            }
        }

        public bool GetUserLocked()
        {
            return mUserLocked;
        }

        public void SetUserLocked(bool locked)
        {
            change(mUserLocked, locked, v => mUserLocked = v, "userlocked");
        }

        public bool GetSystemLocked()
        {
            return mSystemLocked;
        }

        public void SetSystemLocked(bool locked)
        {
            change(mSystemLocked, locked, v => mSystemLocked = v, "systemlocked");
        }

        public bool GetToolPathsExist()
        {
            return mToolPathsExist;
        }

        public void SetToolPathsExist(bool exist)
        {
            change(mToolPathsExist, exist, v => mToolPathsExist = v, "toolpathsexist");
        }

        /// <summary>
        /// The folder the part's tool paths were calculated into (empty before).
        /// </summary>
        public string ToolPathFolder
        {
            get { return mToolPathFolder; }
            set { change(mToolPathFolder, value ?? string.Empty, v => mToolPathFolder = v, "toolpathfolder"); }
        }

        /// <summary>
        /// The user forbids turning the part.
        /// </summary>
        public bool RotationUserLock
        {
            get { return mRotationUserLock; }
            set { change(mRotationUserLock, value, v => mRotationUserLock = v, "rotationuserlock"); }
        }

        /// <summary>
        /// The part may not be turned: the user forbids it or connectors hold it.
        /// </summary>
        public bool RotationLock
        {
            get { return mRotationUserLock || CountConnectors() > 0; }
        }

        /// <summary>
        /// Whether moving the part updates its connectors, pins and frame (off while several
        /// changes are made in a row).
        /// </summary>
        public bool UpdateDependents { get; set; }

        /// <summary>
        /// True for a part read from a project file, which belongs to that file's blank; false for
        /// a part added to the project since.
        /// </summary>
        public bool Persistent { get; set; }

        public bool IsPersistent()
        {
            return Persistent;
        }

        public override bool CanEdit(DomainObject model)
        {
            return !IsDeleted() && !mUserLocked && !mSystemLocked;
        }

        protected override void OnDeletedChanged()
        {
            if (Model != null)
                Model.PartDeletedChanged(this);
        }

        #endregion

        #region connectors, pins, frame

        public uint CountConnectors()
        {
            return (uint)GetConnectors().Length;
        }

        public Connector[] GetConnectors()
        {
            return mConnectors.FindAll(c => !c.IsDeleted()).ToArray();
        }

        public void DeleteConnectorAt(int index)
        {
            Connector[] connectors = GetConnectors();
            if (index >= 0 && index < connectors.Length)
                connectors[index].SetDeleted();
        }

        public uint CountSinterPins()
        {
            return (uint)GetSinterPins().Length;
        }

        public SinterPin[] GetSinterPins()
        {
            return mSinterPins.FindAll(p => !p.IsDeleted()).ToArray();
        }

        /// <summary>
        /// The sinter frame, or null.
        /// </summary>
        public SinterFrame SFrame
        {
            get { return mSinterFrame != null && !mSinterFrame.IsDeleted() ? mSinterFrame : null; }
        }

        public SLMSupportStructure[] GetSupportStructures()
        {
            return mSupportStructures.FindAll(s => !s.IsDeleted()).ToArray();
        }

        /// <summary>
        /// Marks the world point as a pontic position of the part (kept in part coordinates);
        /// false without a part or point.
        /// </summary>
        public bool AddPonticPosition(Point3d position)
        {
            if (mPart == null || position == null)
                return false;
            mPart.AddPonticPosition(PartToWorldTransformation.Inverse() * position);
            return true;
        }

        /// <summary>
        /// Removes the pontic position nearest to the world point if it lies within maxDist of
        /// it; false when none does.
        /// </summary>
        public bool RemovePonticPositionNear(Point3d position, double maxDist)
        {
            if (mPart == null || position == null)
                return false;
            Matrix3d toWorld = PartToWorldTransformation;
            Point3d nearest = null;
            double best = maxDist;
            foreach (Point3d p in mPart.GetPonticPositions())
            {
                double d = (toWorld * p - position).Length;
                if (d <= best)
                {
                    best = d;
                    nearest = p;
                }
            }
            if (nearest == null)
                return false;
            mPart.RemovePonticPosition(nearest);
            return true;
        }

        internal void addItem<T>(List<T> list, T item, string field)
        {
            Action add = () => { list.Add(item); raise_FieldChanged(this, field); };
            Action remove = () => { list.Remove(item); raise_FieldChanged(this, field); };
            add();
            UndoManager.Record(remove, add);
        }

        internal void setFrame(SinterFrame frame)
        {
            change(mSinterFrame, frame, v => mSinterFrame = v, "sinterframe");
        }

        #endregion

        private void change<T>(T oldValue, T newValue, Action<T> set, string field)
        {
            UndoManager.Change(oldValue, newValue, v => { set(v); raise_FieldChanged(this, field); });
        }
    }
}
