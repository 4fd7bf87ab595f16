using System;
using System.Collections.Generic;
using System.IO;
using Sylenix.Geo;
using Sylenix.Utils;

namespace Sylenix.Dental
{
    /// <summary>
    /// The data of a part: the mesh loaded from its file (STL, or the program's own .hdpart and
    /// .hdpartz, see PartFile), its type, name and settings, its prep lines, screw channels and
    /// pontic positions. The native part's vectors prepLines, channels and ponticPositionPoints2
    /// hold one element per prep line and screw channel that is not deleted and per pontic
    /// position, in the order of the lists here.
    /// </summary>
    public partial class Part
    {
        private Mesh3d mMesh = new Mesh3d();
        private string mName = string.Empty;
        private IPartType mType = PartType.Crown();
        private string mModelPath = string.Empty;
        private string mModelFilename = string.Empty;
        private Matrix3d mBaseTransformation = new Matrix3d();
        private Vector3d mOcclusalInsertionDirection = new Vector3d();
        private Properties mUserProperties = new Properties();
        private Material mIntendedMaterial;
        private string mCodeId = string.Empty;
        private readonly List<PrepLine> mPrepLines = new List<PrepLine>();
        private readonly List<ScrewChannel> mScrewChannels = new List<ScrewChannel>();
        private readonly List<Point3d> mPonticPositions = new List<Point3d>();

        public event ObjectAddedHandler ObjectAdded;
        public event ObjectRemovedHandler ObjectRemoved;

        /// <summary>
        /// Loads the part from an STL, .hdpart or .hdpartz file; other files throw.
        /// </summary>
        public Part(string fileName) : this()
        {
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            if (ext == PartFile.HDPART || ext == PartFile.HDPARTZ)
            {
                PartFile.Load(this, fileName);
            }
            else if (ext == ".stl")
            {
                Mesh3d mesh = MeshLoader.Load(fileName, 0.0);
                if (mesh == null)
                    throw new InvalidDataException(message("Msg_Part_NoMesh", "The file holds no mesh: [p1]", fileName));
                mMesh = mesh;
                mName = Path.GetFileNameWithoutExtension(fileName);
            }
            else
            {
                throw new NotSupportedException(message("Msg_Part_FileType", "Parts cannot be read from this kind of file: [p1]", fileName));
            }
            string full = Path.GetFullPath(fileName);
            mModelPath = Path.GetDirectoryName(full) + Path.DirectorySeparatorChar;
            mModelFilename = Path.GetFileName(full);
        }

        private static string message(string id, string text, string fileName)
        {
            LocString ls = new LocString(id, text);
            ls.InsertParameter("p1", fileName);
            return ls.GetString();
        }

        /// <summary>
        /// The patterns of the part files other modules can read ("description|pattern|..."),
        /// or null: this build has no such modules.
        /// </summary>
        public static string GetExternalFileFilters()
        {
            return null;
        }

        /// <summary>
        /// The part's mesh, in part coordinates.
        /// </summary>
        public Mesh3d Mesh
        {
            get { return mMesh; }
            internal set { mMesh = value ?? new Mesh3d(); }
        }

        /// <summary>
        /// The box of the mesh in part coordinates.
        /// </summary>
        public BoundingBox3d BoundingBox
        {
            get { return mMesh.BoundingBox; }
        }

        public string Name
        {
            get { return mName; }
            set { change(mName, value ?? string.Empty, v => mName = v, "name"); }
        }

        public IPartType Type
        {
            get { return mType; }
            set { change(mType, value, v => mType = v, "type"); }
        }

        /// <summary>
        /// The folder of the file the part was loaded from, with a trailing separator.
        /// </summary>
        public string ModelPath
        {
            get { return mModelPath; }
            internal set { mModelPath = value ?? string.Empty; }
        }

        public string ModelFilename
        {
            get { return mModelFilename; }
            internal set { mModelFilename = value ?? string.Empty; }
        }

        /// <summary>
        /// Takes part coordinates to the part's base system (its natural upright position).
        /// </summary>
        public Matrix3d BaseTransformation
        {
            get { return PartGeometry.Copy(mBaseTransformation); }
            set { change(mBaseTransformation, PartGeometry.Copy(value), v => mBaseTransformation = v, "basetransformation"); }
        }

        /// <summary>
        /// The direction the part is inserted in, in part coordinates; zero when none was set.
        /// </summary>
        public Vector3d OcclusalInsertionDirection
        {
            get { return new Vector3d(mOcclusalInsertionDirection.X, mOcclusalInsertionDirection.Y, mOcclusalInsertionDirection.Z); }
            set { change(mOcclusalInsertionDirection, value ?? new Vector3d(), v => mOcclusalInsertionDirection = v, "occlusalinsertiondirection"); }
        }

        /// <summary>
        /// Settings the user attaches to the part.
        /// </summary>
        public Properties UserProperties
        {
            get { return mUserProperties; }
        }

        /// <summary>
        /// The material the part is meant to be made of, or null.
        /// </summary>
        public Material IntendedMaterial
        {
            get { return mIntendedMaterial; }
            set { change(mIntendedMaterial, value, v => mIntendedMaterial = v, "intendedmaterial"); }
        }

        /// <summary>
        /// The identifier of the code the part is protected with; empty for an open part.
        /// </summary>
        public string CodeId()
        {
            return mCodeId;
        }

        /// <summary>
        /// Protects the part with a code (an empty identifier removes the protection).
        /// </summary>
        public unsafe void SetCodeProtection(string codeId, uint code)
        {
            string oldId = mCodeId;
            int oldCode = part()->m_taperCode;
            string newId = codeId ?? string.Empty;
            int newCode = newId.Length == 0 ? 0 : (int)code;
            Action<string, int> set = (id, c) =>
            {
                mCodeId = id;
                part()->m_taperCode = c;
                raise_FieldChanged(this, "code");
            };
            set(newId, newCode);
            UndoManager.Record(() => set(oldId, oldCode), () => set(newId, newCode));
        }

        /// <summary>
        /// Turns the base system so that its Z axis is the given direction (part coordinates).
        /// </summary>
        public void AdjustBaseTransformation(Vector3d zAxis)
        {
            if (zAxis == null || zAxis.Length == 0)
                return;
            Vector3d z = mBaseTransformation.Inverse() * new Vector3d(0, 0, 1);
            Vector3d axis = z.Cross(zAxis);
            double angle = z.AngleTo(zAxis);
            if (axis.Length < 1e-12 || Math.Abs(angle) < 1e-12)
                return;
            // Base * R^-1 takes zAxis to where the old base took its Z axis.
            BaseTransformation = mBaseTransformation * Matrix3d.CreateRotationMatrix(angle, axis, null).Inverse();
        }

        #region prep lines and screw channels

        public PrepLine[] GetPrepLines()
        {
            return mPrepLines.FindAll(p => !p.IsDeleted()).ToArray();
        }

        public ScrewChannel[] GetAllScrewChannels()
        {
            return mScrewChannels.FindAll(c => !c.IsDeleted()).ToArray();
        }

        public void AddPrepLine(PrepLine prepLine)
        {
            if (prepLine == null || mPrepLines.Contains(prepLine))
                return;
            prepLine.Owner = this;
            Action add = () => { mPrepLines.Add(prepLine); syncNative(); raise_ObjectAdded(this, prepLine); };
            Action remove = () => { mPrepLines.Remove(prepLine); syncNative(); raise_ObjectRemoved(this, prepLine); };
            add();
            UndoManager.Record(remove, add);
        }

        internal void AddScrewChannel(ScrewChannel channel)
        {
            if (channel == null || mScrewChannels.Contains(channel))
                return;
            channel.Owner = this;
            Action add = () => { mScrewChannels.Add(channel); syncNative(); raise_ObjectAdded(this, channel); };
            Action remove = () => { mScrewChannels.Remove(channel); syncNative(); raise_ObjectRemoved(this, channel); };
            add();
            UndoManager.Record(remove, add);
        }

        /// <summary>
        /// Replaces a prep line by one moved inwards (towards the line's centre) by maxDist,
        /// staying on the part's mesh: each point goes to the point of the mesh surface nearest
        /// to the moved point.
        /// </summary>
        public void ModifyToInnerPrepLine(PrepLine prep, double maxDist)
        {
            if (prep == null || prep.Curve == null || prep.Curve.Count == 0)
                return;
            Polyline3d curve = prep.Curve;
            Point3d c = PartGeometry.Center(prep.BoundingBox);
            Polyline3d inner = new Polyline3d();
            for (uint i = 0; i < curve.Count; i++)
            {
                Point3d p = curve.Point(i);
                Vector3d toCentre = new Vector3d(c.X - p.X, c.Y - p.Y, 0);
                Point3d moved = toCentre.Length > maxDist ? p + toCentre.Unit() * maxDist : p;
                inner.AddPoint(PartGeometry.NearestOnMesh(mMesh, moved) ?? moved);
            }
            prep.Curve = inner;
        }

        /// <summary>
        /// The places (part coordinates) where the part bridges a gap (pontics).
        /// </summary>
        internal Point3d[] GetPonticPositions()
        {
            return mPonticPositions.ToArray();
        }

        internal void AddPonticPosition(Point3d position)
        {
            Action add = () => { mPonticPositions.Add(position); syncNative(); raise_FieldChanged(this, "ponticpositions"); };
            Action remove = () => { mPonticPositions.Remove(position); syncNative(); raise_FieldChanged(this, "ponticpositions"); };
            add();
            UndoManager.Record(remove, add);
        }

        internal void RemovePonticPosition(Point3d position)
        {
            int index = mPonticPositions.IndexOf(position);
            if (index < 0)
                return;
            Action remove = () => { mPonticPositions.RemoveAt(index); syncNative(); raise_FieldChanged(this, "ponticpositions"); };
            Action add = () => { mPonticPositions.Insert(index, position); syncNative(); raise_FieldChanged(this, "ponticpositions"); };
            remove();
            UndoManager.Record(add, remove);
        }

        /// <summary>
        /// Rewrites the native vectors from the prep lines and screw channels that are not
        /// deleted and the pontic positions (keyed by their place in the list, from 1); a prep
        /// line of a crown element counts as an element line, a closed one with three points or
        /// more as a valid feature line.
        /// </summary>
        internal unsafe void syncNative()
        {
            fmdental.part* p = part();
            if (p == null)
                return;
            p->prepLines.clear();
            foreach (PrepLine line in GetPrepLines())
            {
                int flags = 0;
                if (line.IsElementLine)
                    flags |= fm.elementRef.kElementLine;
                if (line.IsValidFeatureLine)
                    flags |= fm.elementRef.kValidFeatureLine;
                p->prepLines.push_back(new fm.elementRef(line.Key, flags));
            }
            p->channels.clear();
            foreach (ScrewChannel channel in GetAllScrewChannels())
                p->channels.push_back(new fm.elementRef(channel.Key, 0));
            p->ponticPositionPoints2.clear();
            for (int i = 0; i < mPonticPositions.Count; i++)
                p->ponticPositionPoints2.push_back(new fm.elementRef(i + 1, 0));
        }

        #endregion

        #region picking

        public Point3d CalculateMinimumIntersectionPoint(Point3d origin, Vector3d direction)
        {
            return PartGeometry.Intersection(mMesh, new Matrix3d(), origin, direction);
        }

        public Point3d FindMinimumVertexPoint(Point3d origin, Vector3d direction)
        {
            return PartGeometry.NearestVertex(mMesh, new Matrix3d(), origin, direction);
        }

        public Vector3d FindMinimumPatchNormal(Point3d origin, Vector3d direction)
        {
            return PartGeometry.HitNormal(mMesh, new Matrix3d(), origin, direction);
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

        internal void SetLoaded(string name, string codeId)
        {
            mName = name ?? string.Empty;
            mCodeId = codeId ?? string.Empty;
        }

        private void change<T>(T oldValue, T newValue, Action<T> set, string field)
        {
            UndoManager.Change(oldValue, newValue, v => { set(v); raise_FieldChanged(this, field); });
        }
    }
}
