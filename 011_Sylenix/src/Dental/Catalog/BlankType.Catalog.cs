using System;
using System.Collections.Generic;
using System.Xml;

namespace Sylenix.Dental
{
    /// <summary>
    /// The catalogue side of BlankType: a kind of blank of a material, a geometry and colours,
    /// the milling strategy profiles for its blanks, its external code (the key of blank codes,
    /// see BlankCode) and whether blank names of the type must follow the naming rule
    /// (Blank.IsBlankNameValid).
    /// </summary>
    public partial class BlankType : ICatalogEntry
    {
        private string mID = Guid.NewGuid().ToString();
        private Material mMat;
        private BlankGeometry mGeom;
        private Color mTopColor;
        private Color mBottomColor;
        private double mTransparency = 0.65;
        private List<MillStrategyProfile> mProfiles = new List<MillStrategyProfile>();
        // References read from the database, resolved on first use.
        private string mMatID, mGeomID, mTopColorID, mBottomColorID;
        private List<string> mProfileIDs;

        private void DefineValues()
        {
            AddProperty(new PropertyInfo("extcode", "string", String.Empty,
                new Sylenix.Utils.LocString("Form_Settings_BlankTypes_extcode", "External code"),
                new Sylenix.Utils.LocString("Form_Settings_BlankTypes_cat_codes", "Codes")));
            AddProperty(new PropertyInfo("namevalidation", "bool", false,
                new Sylenix.Utils.LocString("Form_Settings_BlankTypes_namevalidation", "Blank names are validated"),
                new Sylenix.Utils.LocString("Form_Settings_BlankTypes_cat_codes", "Codes")));
        }

        public string ID
        {
            get { return mID; }
        }

        public Material Mat
        {
            get
            {
                if (mMat == null && mMatID != null)
                    mMat = MaterialSet.sStore.Find(mMatID);
                return mMat;
            }
            set { mMat = value; mMatID = null; raise_FieldChanged(this, "material"); }
        }

        public BlankGeometry Geom
        {
            get
            {
                if (mGeom == null && mGeomID != null)
                    mGeom = BlankGeometrySet.sStore.Find(mGeomID);
                return mGeom;
            }
            set { mGeom = value; mGeomID = null; raise_FieldChanged(this, "geometry"); }
        }

        public Color TopColor
        {
            get
            {
                if (mTopColor == null && mTopColorID != null)
                    mTopColor = ColorSet.sStore.Find(mTopColorID);
                return mTopColor;
            }
            set { mTopColor = value; mTopColorID = null; raise_FieldChanged(this, "topcolor"); }
        }

        public Color BottomColor
        {
            get
            {
                if (mBottomColor == null && mBottomColorID != null)
                    mBottomColor = ColorSet.sStore.Find(mBottomColorID);
                return mBottomColor;
            }
            set { mBottomColor = value; mBottomColorID = null; raise_FieldChanged(this, "bottomcolor"); }
        }

        /// <summary>
        /// From 0 (opaque) to 1.
        /// </summary>
        public double Transparency
        {
            get { return mTransparency; }
            set { mTransparency = Math.Max(0.0, Math.Min(1.0, value)); raise_FieldChanged(this, "transparency"); }
        }

        public string ExternalCode
        {
            get { return GetValue("extcode") as string ?? String.Empty; }
            set { SetValue("extcode", value ?? String.Empty); }
        }

        public bool NameValidation
        {
            get { return (bool)GetValue("namevalidation"); }
            set { SetValue("namevalidation", value); }
        }

        internal unsafe void SetLocalOnly(bool localOnly)
        {
            blankType()->local_only = localOnly;
        }

        public void AddMillStrategyProfile(MillStrategyProfile profile)
        {
            ResolveProfiles();
            if (profile != null && !mProfiles.Contains(profile))
                mProfiles.Add(profile);
        }

        public void ClearAllMillStrategyProfiles()
        {
            ResolveProfiles();
            mProfiles.Clear();
        }

        public MillStrategyProfile[] GetMillStrategyProfiles()
        {
            ResolveProfiles();
            return mProfiles.ToArray();
        }

        private void ResolveProfiles()
        {
            if (mProfileIDs == null)
                return;
            foreach (string id in mProfileIDs)
            {
                MillStrategyProfile p = MillStrategyProfileSet.sStore.Find(id);
                if (p != null)
                    mProfiles.Add(p);
            }
            mProfileIDs = null;
        }

        #region database

        void ICatalogEntry.WriteTo(XmlElement e)
        {
            e.SetAttribute("id", mID);
            e.SetAttribute("name", Name ?? String.Empty);
            CatalogXml.WriteProperties(e, this);
            CatalogXml.WriteValue(e, "material", Mat != null ? Mat.ID : null);
            CatalogXml.WriteValue(e, "geometry", Geom != null ? Geom.ID : null);
            CatalogXml.WriteValue(e, "topcolor", TopColor != null ? TopColor.ID : null);
            CatalogXml.WriteValue(e, "bottomcolor", BottomColor != null ? BottomColor.ID : null);
            CatalogXml.WriteValue(e, "transparency", mTransparency);
            List<string> ids = new List<string>();
            foreach (MillStrategyProfile p in GetMillStrategyProfiles())
                ids.Add(p.ID);
            CatalogXml.WriteList(e, "millstrategyprofile", ids);
        }

        void ICatalogEntry.ReadFrom(XmlElement e)
        {
            mID = e.GetAttribute("id");
            Name = e.GetAttribute("name");
            CatalogXml.ReadProperties(e, this);
            mMatID = CatalogXml.ReadValue(e, "material");
            mGeomID = CatalogXml.ReadValue(e, "geometry");
            mTopColorID = CatalogXml.ReadValue(e, "topcolor");
            mBottomColorID = CatalogXml.ReadValue(e, "bottomcolor");
            mTransparency = CatalogXml.ReadDouble(e, "transparency", mTransparency);
            mProfiles.Clear();
            mProfileIDs = CatalogXml.ReadList(e, "millstrategyprofile");
        }

        #endregion
    }

    /// <summary>
    /// The blank types of the configuration database (file BlankTypes.xml). A new type is in
    /// the set until it is removed.
    /// </summary>
    public partial class BlankTypeSet
    {
        internal static readonly CatalogStore<BlankType> sStore = new CatalogStore<BlankType>("BlankTypes", () => new BlankType());

        /// <summary>
        /// The types of the database and the one of the model's blank if it is not in it.
        /// </summary>
        public BlankType[] GetAll(DomainObject model)
        {
            return CatalogLocal.WithLocal(sStore, model, t => new[] { t });
        }

        public BlankType CreateNewBlankType(string name, Material material, BlankGeometry geometry, Color topColor, Color bottomColor, double transparency)
        {
            BlankType t = new BlankType();
            t.Name = name;
            t.Mat = material;
            t.Geom = geometry;
            t.TopColor = topColor;
            t.BottomColor = bottomColor;
            t.Transparency = transparency;
            sStore.Add(t);
            return t;
        }

        public void AddBlankType(BlankType type)
        {
            sStore.Add(type);
        }

        public void RemoveBlankType(BlankType type)
        {
            sStore.Remove(type);
        }

        public void SaveAll()
        {
            sStore.Save();
        }

        internal BlankType GetBlankTypeByID(string id)
        {
            return sStore.Find(id);
        }

        public bool IsExternalCodeValid(string code)
        {
            return GetBlankTypeFromExternalCode(code) != null;
        }

        /// <summary>
        /// The type whose external code is the key of the blank code (see BlankCode).
        /// </summary>
        public BlankType GetBlankTypeFromExternalCode(string code)
        {
            return sStore.Entries.Find(t => BlankCode.KeyMatches(code, t.ExternalCode));
        }

        public bool GetScaleFactorsFromExternalCode(string code, out double scaleX, out double scaleY, out double scaleZ, out bool uniform)
        {
            return BlankCode.ScaleFactors(code, out scaleX, out scaleY, out scaleZ, out uniform);
        }

        /// <summary>
        /// The blank code of a case code "TYPECODE:ID" whose type code names a type.
        /// </summary>
        public bool GetExternalTypeCodeFromCaseCode(string caseCode, out string typeCode)
        {
            string id;
            if (BlankCode.SplitCaseCode(caseCode, out typeCode, out id) && IsExternalCodeValid(typeCode))
                return true;
            typeCode = null;
            return false;
        }

        /// <summary>
        /// The blank name (ID code) of a case code "TYPECODE:ID".
        /// </summary>
        public bool GetExternalIdCodeFromCaseCode(string caseCode, out string idCode)
        {
            string typeCode;
            if (BlankCode.SplitCaseCode(caseCode, out typeCode, out idCode) && idCode.Length > 0)
                return true;
            idCode = null;
            return false;
        }

        /// <summary>
        /// Notes in the type of the code the name of the blank made with it; false when the code
        /// names no type.
        /// </summary>
        public bool SetUsed(string code, string blankName)
        {
            BlankType t = GetBlankTypeFromExternalCode(code);
            if (t == null)
                return false;
            t.SetValue("lastblank", blankName ?? String.Empty);
            return true;
        }

    }
}
