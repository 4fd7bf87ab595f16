using System;
using System.Collections.Generic;
using Sylenix.Geo;
using Sylenix.Utils;

namespace Sylenix.Dental
{
    /// <summary>
    /// The open project: its nested parts, the blank (and its turn about Z), the fixture, the
    /// machine tool or laser-sintering machine, the project type and the undo history. Adding,
    /// removing and deleting parts raise ObjectAdded and ObjectRemoved; every change is recorded
    /// by an open transaction of the model's UndoManager. A preview model (ctor(true)) keeps no
    /// undo history: GetUndoManager answers null.
    /// </summary>
    public class DomainModel : DomainObject
    {
        private readonly UndoManager mUndoManager;
        private readonly List<NestedPart> mParts = new List<NestedPart>();
        private Blank mBlank;
        private Fixture mFixture;
        private Machinetool mMachinetool;
        private LSMachine mLSMachine;
        private ProjectType mProjectType = ProjectType.Milling;
        private double mBlankZRotation;
        // The status each part had at the last IdleProcessing.
        private readonly Dictionary<NestedPart, ProcessStatus> mReportedStatus = new Dictionary<NestedPart, ProcessStatus>();

        public event ObjectAddedHandler ObjectAdded;
        public event ObjectRemovedHandler ObjectRemoved;

        public DomainModel(bool preview)
        {
            IsPreview = preview;
            if (!preview)
                mUndoManager = new UndoManager();
        }

        public bool IsPreview { get; private set; }

        public UndoManager GetUndoManager()
        {
            return mUndoManager;
        }

        #region parts

        /// <summary>
        /// The parts of the project that are not deleted, in the order they were added.
        /// </summary>
        public NestedPart[] GetParts()
        {
            return mParts.FindAll(p => !p.IsDeleted()).ToArray();
        }

        /// <summary>
        /// Places the part in the project and answers its nested part.
        /// </summary>
        public NestedPart AddPart(Part part)
        {
            if (part == null)
                return null;
            NestedPart np = new NestedPart(part);
            AddNestedPart(np);
            return np;
        }

        public void AddNestedPart(NestedPart np)
        {
            if (np == null || mParts.Contains(np))
                return;
            Action add = () => link(np);
            Action remove = () => unlink(np);
            add();
            UndoManager.Record(remove, add);
        }

        /// <summary>
        /// Takes the part out of the project without deleting it (it may be added again).
        /// </summary>
        public void UnlinkNestedPart(NestedPart np)
        {
            if (np == null || !mParts.Contains(np))
                return;
            Action remove = () => unlink(np);
            Action add = () => link(np);
            remove();
            UndoManager.Record(add, remove);
        }

        private void link(NestedPart np)
        {
            mParts.Add(np);
            np.Model = this;
            if (!np.IsDeleted())
                raise_ObjectAdded(this, np);
        }

        private void unlink(NestedPart np)
        {
            mParts.Remove(np);
            mReportedStatus.Remove(np);
            if (np.Model == this)
                np.Model = null;
            if (!np.IsDeleted())
                raise_ObjectRemoved(this, np);
        }

        /// <summary>
        /// A part of the project was deleted (or its deletion undone).
        /// </summary>
        internal void PartDeletedChanged(NestedPart np)
        {
            if (!mParts.Contains(np))
                return;
            if (np.IsDeleted())
                raise_ObjectRemoved(this, np);
            else
                raise_ObjectAdded(this, np);
        }

        /// <summary>
        /// The nested part an object belongs to (the nested part itself, its part, a prep line,
        /// screw channel, connector, pin, frame or support structure of it, or a plane or corner
        /// of one of its screw channels), or null.
        /// </summary>
        public NestedPart FindPartOf(object obj)
        {
            if (obj == null)
                return null;
            NestedPart np = obj as NestedPart;
            if (np != null)
                return mParts.Contains(np) ? np : null;
            if (obj is Connector) return ofNested(((Connector)obj).NestedPart);
            if (obj is SinterPin) return ofNested(((SinterPin)obj).NestedPart);
            if (obj is SinterFrame) return ofNested(((SinterFrame)obj).NestedPart);
            if (obj is SLMSupportStructure) return ofNested(((SLMSupportStructure)obj).NestedPart);
            Part part = obj as Part;
            if (obj is PrepLine) part = ((PrepLine)obj).Owner;
            ScrewChannel sc = obj as ScrewChannel ?? FindScrewChannelOf(obj);
            if (sc != null) part = sc.Owner;
            if (part == null)
                return null;
            foreach (NestedPart p in mParts)
                if (p.Part == part)
                    return p;
            return null;
        }

        /// <summary>
        /// The screw channel a plane boundary or corner belongs to, or null.
        /// </summary>
        public ScrewChannel FindScrewChannelOf(object obj)
        {
            if (obj is MillBoundary) return ((MillBoundary)obj).Owner;
            if (obj is ImplantInterfaceCorner) return ((ImplantInterfaceCorner)obj).Owner;
            return null;
        }

        private NestedPart ofNested(NestedPart np)
        {
            return np != null && mParts.Contains(np) ? np : null;
        }

        /// <summary>
        /// Places the part as it sits in a prefabricated stock: its box centre on the Z axis, its
        /// base on Z = 0.
        /// </summary>
        public void PlacePartInPrefabStock(NestedPart np)
        {
            if (np == null)
                return;
            BoundingBox3d b = np.BoundingBox;
            Point3d c = PartGeometry.Center(b);
            np.NestingTransformation = Matrix3d.CreateMoveMatrix(new Vector3d(-c.X, -c.Y, -b.Minimum.Z)) * np.NestingTransformation;
        }

        /// <summary>
        /// Runs the engine's checks of the parts (their messages) and announces (FieldChanged
        /// "processstatus" of the part) the parts whose process status changed since the last
        /// call; called when the program is idle.
        /// </summary>
        public void IdleProcessing()
        {
            foreach (NestedPart np in GetParts())
            {
                np.CheckPlacement(this);
                ProcessStatus now = np.ProcessStatus, before;
                if (mReportedStatus.TryGetValue(np, out before) && before == now)
                    continue;
                bool known = mReportedStatus.ContainsKey(np);
                mReportedStatus[np] = now;
                if (known)
                    np.raise_FieldChanged(np, "processstatus");
            }
        }

        #endregion

        #region blank, fixture, machines

        public Blank GetBlank()
        {
            return mBlank;
        }

        public void SetBlank(Blank blank)
        {
            change(mBlank, blank, v => mBlank = v, "blank");
        }

        /// <summary>
        /// The material of the blank, or null without a blank.
        /// </summary>
        public Material GetMaterial()
        {
            return mBlank != null ? mBlank.Mat : null;
        }

        /// <summary>
        /// The turn of the blank about Z, in degrees.
        /// </summary>
        public double BlankZRotation
        {
            get { return mBlankZRotation; }
            set { change(mBlankZRotation, value, v => mBlankZRotation = v, "blankzrotation"); }
        }

        public Fixture GetFixture()
        {
            return mFixture;
        }

        public void SetFixture(Fixture fixture)
        {
            change(mFixture, fixture, v => mFixture = v, "fixture");
        }

        public Machinetool GetMachinetool()
        {
            return mMachinetool;
        }

        public void SetMachinetool(Machinetool machinetool)
        {
            change(mMachinetool, machinetool, v => mMachinetool = v, "machinetool");
        }

        public LSMachine GetLSMachine()
        {
            return mLSMachine;
        }

        public void SetLSMachine(LSMachine machine)
        {
            change(mLSMachine, machine, v => mLSMachine = v, "lsmachine");
        }

        public ProjectType GetProjectType()
        {
            return mProjectType;
        }

        public void SetProjectType(ProjectType type)
        {
            change(mProjectType, type, v => mProjectType = v, "projecttype");
        }

        #endregion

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
