using System;
using System.Xml;

namespace Sylenix.Dental
{
    /// <summary>
    /// The catalogue side of SinterPinProfile: a kind of sinter pin (the support holding a part
    /// during sintering) with its angle and its material (none: every material).
    /// </summary>
    public partial class SinterPinProfile : ICatalogEntry
    {
        private double mAngle;
        private readonly CatalogRef<Material> mMat = new CatalogRef<Material>(MaterialSet.sStore);

        public double Angle
        {
            get { return mAngle; }
            set { mAngle = value; raise_FieldChanged(this, "angle"); }
        }

        public Material Mat
        {
            get { return mMat.Get(); }
            set { mMat.Set(value); raise_FieldChanged(this, "material"); }
        }

        internal unsafe void SetUserdefined(bool userdefined)
        {
            sinterPinProfile()->mUserdefined = userdefined;
        }

        void ICatalogEntry.WriteTo(XmlElement e)
        {
            e.SetAttribute("id", ID);
            e.SetAttribute("name", Name ?? String.Empty);
            CatalogXml.WriteValue(e, "size", Size);
            CatalogXml.WriteValue(e, "angle", mAngle);
            CatalogXml.WriteValue(e, "userdefined", IsUserdefined);
            mMat.Write(e, "material");
        }

        void ICatalogEntry.ReadFrom(XmlElement e)
        {
            ID = e.GetAttribute("id");
            Name = e.GetAttribute("name");
            Size = CatalogXml.ReadDouble(e, "size", 0.0);
            mAngle = CatalogXml.ReadDouble(e, "angle", 0.0);
            SetUserdefined(CatalogXml.ReadBool(e, "userdefined", false));
            mMat.Read(e, "material");
        }
    }

    /// <summary>
    /// The sinter pin profiles of the configuration database (file SinterPinProfiles.xml) and
    /// the default profile per material.
    /// </summary>
    public partial class SinterPinProfileSet
    {
        internal static readonly CatalogStore<SinterPinProfile> sStore = new CatalogStore<SinterPinProfile>("SinterPinProfiles", () => new SinterPinProfile());

        public SinterPinProfile[] GetAll()
        {
            return sStore.ToArray();
        }

        /// <summary>
        /// The profiles for the material: its own and those for every material.
        /// </summary>
        public SinterPinProfile[] GetAll(Material material)
        {
            return sStore.Entries.FindAll(p => p.Mat == null || (material != null && p.Mat.ID == material.ID)).ToArray();
        }

        public SinterPinProfile CreateNewSinterPinProfile(string name, double angle, double size, Material material)
        {
            SinterPinProfile p = new SinterPinProfile();
            p.Name = name;
            p.Angle = angle;
            p.Size = size;
            p.Mat = material;
            p.SetUserdefined(true);
            sStore.Add(p);
            return p;
        }

        public void AddSinterPinProfile(SinterPinProfile profile)
        {
            sStore.Add(profile);
        }

        public void RemoveSinterPinProfile(SinterPinProfile profile)
        {
            sStore.Remove(profile);
        }

        public void SaveAll()
        {
            sStore.Save();
        }

        private static string DefaultKey(Material material)
        {
            return material != null ? material.ID : String.Empty;
        }

        /// <summary>
        /// Whether the profile is the default of its material.
        /// </summary>
        public bool IsADefault(SinterPinProfile profile)
        {
            return profile != null && sStore.IsDefault(DefaultKey(profile.Mat), profile);
        }

        public void SetAsDefault(SinterPinProfile profile)
        {
            if (profile != null)
                sStore.SetDefault(DefaultKey(profile.Mat), profile);
        }

        public void RemoveAsDefault(SinterPinProfile profile)
        {
            sStore.RemoveDefaults(profile);
        }

        /// <summary>
        /// The default profile for every material.
        /// </summary>
        public SinterPinProfile GetDefaultSinterPinProfile()
        {
            return sStore.GetDefault(DefaultKey(null));
        }
    }
}
