using System;
using System.Collections.Generic;
using System.Xml;

namespace Sylenix.Dental
{
    /// <summary>
    /// A kind of connector (the bar holding a part in the blank): its size and angle, its
    /// distance from the preparation line, how many are set per part group, whether pontics get
    /// their own, how deep the milling cuts it (percent of its size) and the safety distance of
    /// that cut to the part; a profile for screw channel connectors or for ordinary ones, for
    /// a material (none: every material).
    /// </summary>
    public class ConnectorProfile : CatalogItem
    {
        private const string General = "Form_Settings_Connector_cat_general|General";

        private readonly CatalogRef<Material> mMat = new CatalogRef<Material>(MaterialSet.sStore);

        public ConnectorProfile()
        {
            Define("size", "double", 1.5, General, "Form_Settings_Connector_size", "Size");
            Define("angle", "double", 0.0, General, "Form_Settings_Connector_angle", "Angle");
            Define("disttoprep", "double", 0.5, General, "Form_Settings_Connector_disttoprep", "Distance to preparation line");
            Define("groupsize", "int", 1, General, "Form_Settings_Connector_groupsize", "Group size");
            Define("honourpontics", "bool", false, General, "Form_Settings_Connector_honourpontics", "Connectors for pontics");
            Define("cutdepthpercentage", "int", 80, General, "Form_Settings_Connector_cutdepthpercentage", "Cut depth (%)");
            Define("cutsafetydisttopart", "double", 0.2, General, "Form_Settings_Connector_cutsafetydisttopart", "Cut safety distance to the part");
            Define("useforscrewchannel", "bool", false, null, "Form_Settings_Connector_useforscrewchannel", "For screw channels");
            Define("userdefined", "bool", false, null, "Form_Settings_Connector_userdefined", "User-defined");
        }

        public double Size { get { return (double)GetValue("size"); } set { SetValue("size", value); } }
        public double Angle { get { return (double)GetValue("angle"); } set { SetValue("angle", value); } }
        public double DistToPrep { get { return (double)GetValue("disttoprep"); } set { SetValue("disttoprep", value); } }
        public int GroupSize { get { return (int)GetValue("groupsize"); } set { SetValue("groupsize", value); } }
        public bool HonourPontics { get { return (bool)GetValue("honourpontics"); } set { SetValue("honourpontics", value); } }
        public int CutDepthPercentage { get { return (int)GetValue("cutdepthpercentage"); } set { SetValue("cutdepthpercentage", value); } }
        public double CutSafetyDistToPart { get { return (double)GetValue("cutsafetydisttopart"); } set { SetValue("cutsafetydisttopart", value); } }
        public bool UseForScrewchannel { get { return (bool)GetValue("useforscrewchannel"); } set { SetValue("useforscrewchannel", value); } }

        /// <summary>
        /// Whether the user made the profile (the shipped ones are not).
        /// </summary>
        public bool IsUserdefined
        {
            get { return (bool)GetValue("userdefined"); }
            internal set { SetValue("userdefined", value); }
        }

        public Material Mat
        {
            get { return mMat.Get(); }
            set { mMat.Set(value); raise_FieldChanged(this, "material"); }
        }

        internal override void WriteTo(XmlElement e)
        {
            base.WriteTo(e);
            mMat.Write(e, "material");
        }

        internal override void ReadFrom(XmlElement e)
        {
            base.ReadFrom(e);
            mMat.Read(e, "material");
        }
    }

    /// <summary>
    /// The connector profiles of the configuration database (file ConnectorProfiles.xml) and the
    /// default profile per material and kind (screw channel or ordinary).
    /// </summary>
    public class ConnectorProfileSet : IDisposable
    {
        internal static readonly CatalogStore<ConnectorProfile> sStore = new CatalogStore<ConnectorProfile>("ConnectorProfiles", () => new ConnectorProfile());

        public ConnectorProfileSet()
        {
        }

        public ConnectorProfile[] GetAll()
        {
            return sStore.ToArray();
        }

        /// <summary>
        /// The profiles for the material: its own and those for every material.
        /// </summary>
        public ConnectorProfile[] GetAll(Material material)
        {
            return sStore.Entries.FindAll(p => p.Mat == null || (material != null && p.Mat.ID == material.ID)).ToArray();
        }

        public ConnectorProfile CreateNewConnectorProfile(string name, double angle, double size, double distToPrep, int groupSize,
            bool honourPontics, Material material, int cutDepthPercentage, double cutSafetyDistToPart, bool useForScrewchannel)
        {
            ConnectorProfile p = new ConnectorProfile();
            p.Name = name;
            p.Angle = angle;
            p.Size = size;
            p.DistToPrep = distToPrep;
            p.GroupSize = groupSize;
            p.HonourPontics = honourPontics;
            p.Mat = material;
            p.CutDepthPercentage = cutDepthPercentage;
            p.CutSafetyDistToPart = cutSafetyDistToPart;
            p.UseForScrewchannel = useForScrewchannel;
            p.IsUserdefined = true;
            sStore.Add(p);
            return p;
        }

        public void AddConnectorProfile(ConnectorProfile profile)
        {
            sStore.Add(profile);
        }

        public void RemoveConnectorProfile(ConnectorProfile profile)
        {
            sStore.Remove(profile);
        }

        public void SaveAll()
        {
            sStore.Save();
        }

        private static string DefaultKey(ConnectorProfile profile)
        {
            return DefaultKey(profile.UseForScrewchannel, profile.Mat);
        }

        private static string DefaultKey(bool screwchannel, Material material)
        {
            return (screwchannel ? "screwchannel|" : "|") + (material != null ? material.ID : String.Empty);
        }

        /// <summary>
        /// Whether the profile is the default of its material and kind.
        /// </summary>
        public bool IsADefault(ConnectorProfile profile)
        {
            return profile != null && sStore.IsDefault(DefaultKey(profile), profile);
        }

        public void SetAsDefault(ConnectorProfile profile)
        {
            if (profile != null)
                sStore.SetDefault(DefaultKey(profile), profile);
        }

        public void RemoveAsDefault(ConnectorProfile profile)
        {
            sStore.RemoveDefaults(profile);
        }

        /// <summary>
        /// The default ordinary profile for every material (the application's default).
        /// </summary>
        public ConnectorProfile GetDefaultConnectorProfile()
        {
            return sStore.GetDefault(DefaultKey(false, null));
        }

        public void Dispose()
        {
        }
    }
}
