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
        private readonly CatalogRef<Material> mMat = new CatalogRef<Material>(MaterialSet.sStore);
        private readonly CatalogRef<BlankGeometry> mGeom = new CatalogRef<BlankGeometry>(BlankGeometrySet.sStore);
        private readonly CatalogRef<Color> mTopColor = new CatalogRef<Color>(ColorSet.sStore);
        private readonly CatalogRef<Color> mBottomColor = new CatalogRef<Color>(ColorSet.sStore);
        private readonly CatalogRefList<MillStrategyProfile> mProfiles = new CatalogRefList<MillStrategyProfile>(MillStrategyProfileSet.sStore);
        private double mTransparency = 0.65;

        private void DefineValues()
        {
            AddProperty(new PropertyInfo("extcode", "string", String.Empty,
                new Sylenix.Utils.LocString("Form_Settings_BlankTypes_extcode", "External code"),
                new Sylenix.Utils.LocString("Form_Settings_BlankTypes_cat_codes", "Codes")));
            AddProperty(new PropertyInfo("namevalidation", "bool", false,
                new Sylenix.Utils.LocString("Form_Settings_BlankTypes_namevalidation", "Blank names are validated"),
                new Sylenix.Utils.LocString("Form_Settings_BlankTypes_cat_codes", "Codes")));
            PropertyInfo lastBlank = new PropertyInfo("lastblank", "string", String.Empty,
                new Sylenix.Utils.LocString("Form_Settings_BlankTypes_lastblank", "Last blank made with the code"), null);
            lastBlank.IsDisabled = true;
            AddProperty(lastBlank);
        }

        public Material Mat
        {
            get { return mMat.Get(); }
            set { mMat.Set(value); raise_FieldChanged(this, "material"); }
        }

        public BlankGeometry Geom
        {
            get { return mGeom.Get(); }
            set { mGeom.Set(value); raise_FieldChanged(this, "geometry"); }
        }

        public Color TopColor
        {
            get { return mTopColor.Get(); }
            set { mTopColor.Set(value); raise_FieldChanged(this, "topcolor"); }
        }

        public Color BottomColor
        {
            get { return mBottomColor.Get(); }
            set { mBottomColor.Set(value); raise_FieldChanged(this, "bottomcolor"); }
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

        internal unsafe void SetUserdefined(bool userdefined)
        {
            blankType()->mUserdefinedGeometry = userdefined;
        }

        public void AddMillStrategyProfile(MillStrategyProfile profile)
        {
            if (profile != null)
                mProfiles.Add(profile);
        }

        public void ClearAllMillStrategyProfiles()
        {
            mProfiles.Entries.Clear();
        }

        public MillStrategyProfile[] GetMillStrategyProfiles()
        {
            return mProfiles.Entries.ToArray();
        }

        #region database

        void ICatalogEntry.WriteTo(XmlElement e)
        {
            e.SetAttribute("id", ID);
            e.SetAttribute("name", Name ?? String.Empty);
            CatalogXml.WriteProperties(e, this);
            mMat.Write(e, "material");
            mGeom.Write(e, "geometry");
            mTopColor.Write(e, "topcolor");
            mBottomColor.Write(e, "bottomcolor");
            CatalogXml.WriteValue(e, "transparency", mTransparency);
            CatalogXml.WriteValue(e, "userdefined", IsUserdefined);
            mProfiles.Write(e, "millstrategyprofile");
        }

        void ICatalogEntry.ReadFrom(XmlElement e)
        {
            ID = e.GetAttribute("id");
            Name = e.GetAttribute("name");
            CatalogXml.ReadProperties(e, this);
            mMat.Read(e, "material");
            mGeom.Read(e, "geometry");
            mTopColor.Read(e, "topcolor");
            mBottomColor.Read(e, "bottomcolor");
            mTransparency = CatalogXml.ReadDouble(e, "transparency", mTransparency);
            SetUserdefined(CatalogXml.ReadBool(e, "userdefined", false));
            mProfiles.Read(e, "millstrategyprofile");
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

        public BlankType[] GetAll()
        {
            return sStore.ToArray();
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
            t.SetUserdefined(true);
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
