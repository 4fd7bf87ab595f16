using System;
using System.Collections.Generic;
using System.Xml;

namespace Sylenix.Dental
{
    /// <summary>
    /// The catalogue side of MillStrategyProfile: a named milling strategy with the filters
    /// that say where it applies: a material (none: every material), part or blank types and
    /// machine tools (none, or a null entry: every machine).
    /// </summary>
    public partial class MillStrategyProfile : ICatalogEntry
    {
        private MillStrategy mStrategy;
        private readonly CatalogRef<Material> mMaterialFilter = new CatalogRef<Material>(MaterialSet.sStore);
        private List<MillTemplateType> mTypeFilters = new List<MillTemplateType>();
        private readonly CatalogRefList<Machinetool> mMachinetoolFilters = new CatalogRefList<Machinetool>(MachinetoolSet.sStore);

        public MillStrategyProfile(string name, MillStrategy strategy) : this()
        {
            Name = name;
            mStrategy = strategy;
        }

        public MillStrategy MillingStrategy
        {
            get { return mStrategy; }
            set { mStrategy = value; }
        }

        public Material MaterialFilter
        {
            get { return mMaterialFilter.Get(); }
            set { mMaterialFilter.Set(value); }
        }

        public bool IsLocalOnly { get; internal set; }

        public void AddTypeFilter(MillTemplateType type)
        {
            if (type != null && !mTypeFilters.Contains(type))
                mTypeFilters.Add(type);
        }

        public MillTemplateType[] GetAllTypeFilters()
        {
            return mTypeFilters.ToArray();
        }

        public void RemoveAllTypeFilters()
        {
            mTypeFilters.Clear();
        }

        /// <summary>
        /// null stands for every machine tool.
        /// </summary>
        public void AddMachinetoolFilter(Machinetool machinetool)
        {
            mMachinetoolFilters.Add(machinetool);
        }

        public Machinetool[] GetAllMachinetoolFilters()
        {
            return mMachinetoolFilters.Entries.ToArray();
        }

        public void RemoveAllMachinetoolFilters()
        {
            mMachinetoolFilters.Entries.Clear();
        }

        /// <summary>
        /// Whether the profile is for every machine tool (no machine filter, or a null one).
        /// </summary>
        internal bool IsMachineIndependent
        {
            get { return mMachinetoolFilters.Entries.Count == 0 || mMachinetoolFilters.Entries.Contains(null); }
        }

        internal bool IsForMachinetool(Machinetool machinetool)
        {
            return machinetool != null && mMachinetoolFilters.Entries.Exists(m => m != null && m.ID == machinetool.ID);
        }

        /// <summary>
        /// Whether the profile may be given to objects of the type: its strategy serves the type
        /// and its type filters name it.
        /// </summary>
        public bool IsAssignableTo(MillTemplateType type)
        {
            return mStrategy != null && mStrategy.IsValidFor(type) && mTypeFilters.Contains(type);
        }

        /// <summary>
        /// A copy with its own ID and a copy of the strategy; the filters are not copied (the
        /// callers set them).
        /// </summary>
        public MillStrategyProfile Clone()
        {
            MillStrategyProfile copy = new MillStrategyProfile(Name, mStrategy != null ? mStrategy.CloneStrategy() : null);
            return copy;
        }

        /// <summary>
        /// Takes over the name, the strategy, the material and the filters of the other profile.
        /// </summary>
        public void Assign(MillStrategyProfile other)
        {
            if (other == null || other == this)
                return;
            Name = other.Name;
            if (other.mStrategy == null)
                mStrategy = null;
            else if (mStrategy == null)
                mStrategy = other.mStrategy.CloneStrategy();
            else
                mStrategy.Assign(other.mStrategy);
            MaterialFilter = other.MaterialFilter;
            mTypeFilters = new List<MillTemplateType>(other.mTypeFilters);
            mMachinetoolFilters.Assign(other.mMachinetoolFilters);
            raise_FieldChanged(this, "profile");
        }

        #region database

        void ICatalogEntry.WriteTo(XmlElement e)
        {
            e.SetAttribute("id", ID);
            e.SetAttribute("name", Name ?? String.Empty);
            mMaterialFilter.Write(e, "material");
            CatalogXml.WriteList(e, "typefilter", mTypeFilters.ConvertAll(t => t.ToString()));
            mMachinetoolFilters.Write(e, "machinefilter");
            if (mStrategy != null)
            {
                XmlElement s = e.OwnerDocument.CreateElement("strategy");
                mStrategy.WriteTo(s);
                e.AppendChild(s);
            }
        }

        void ICatalogEntry.ReadFrom(XmlElement e)
        {
            ID = e.GetAttribute("id");
            Name = e.GetAttribute("name");
            mMaterialFilter.Read(e, "material");
            mTypeFilters.Clear();
            foreach (string t in CatalogXml.ReadList(e, "typefilter"))
                mTypeFilters.Add(MillTemplateType.FromString(t));
            mMachinetoolFilters.Read(e, "machinefilter");
            XmlElement s = e.SelectSingleNode("strategy") as XmlElement;
            mStrategy = null;
            if (s != null)
            {
                mStrategy = new MillStrategy();
                mStrategy.ReadFrom(s);
            }
        }

        #endregion
    }

    /// <summary>
    /// The milling strategy profiles of the configuration database (file
    /// MillStrategyProfiles.xml) and their defaults per template type, material and machine
    /// tool.
    /// </summary>
    public partial class MillStrategyProfileSet
    {
        internal static readonly CatalogStore<MillStrategyProfile> sStore = new CatalogStore<MillStrategyProfile>("MillStrategyProfiles", () => new MillStrategyProfile());

        public MillStrategyProfile[] GetAll()
        {
            return sStore.ToArray();
        }

        /// <summary>
        /// The profiles for the part type (null: any) and the material (null: any; a profile
        /// without material filter serves every material). With byMachinetool false the machine
        /// filters are not looked at; with it true and no machine tool only the profiles for
        /// every machine are given, with a machine tool only those made for it.
        /// </summary>
        public MillStrategyProfile[] GetAll(IPartType partType, Material material, bool byMachinetool, Machinetool machinetool)
        {
            MillTemplateType type = partType != null ? MillTemplateType.PartTypeDependent(partType) : null;
            List<MillStrategyProfile> result = new List<MillStrategyProfile>();
            foreach (MillStrategyProfile p in sStore.Entries)
            {
                if (type != null && !p.IsAssignableTo(type))
                    continue;
                if (material != null && p.MaterialFilter != null && p.MaterialFilter.ID != material.ID)
                    continue;
                if (byMachinetool && (machinetool == null ? !p.IsMachineIndependent : !p.IsForMachinetool(machinetool)))
                    continue;
                result.Add(p);
            }
            return result.ToArray();
        }

        public void Add(MillStrategyProfile profile)
        {
            sStore.Add(profile);
        }

        public void Remove(MillStrategyProfile profile)
        {
            sStore.Remove(profile);
        }

        public void SaveChanges()
        {
            sStore.Save();
        }

        private static string DefaultKey(MillTemplateType type, Material material, Machinetool machinetool)
        {
            return (type != null ? type.ToString() : String.Empty) + "|" + (material != null ? material.ID : String.Empty)
                + "|" + (machinetool != null ? machinetool.ID : String.Empty);
        }

        public bool IsADefault(MillTemplateType type, Material material, Machinetool machinetool, MillStrategyProfile profile)
        {
            return sStore.IsDefault(DefaultKey(type, material, machinetool), profile);
        }

        public void SetAsDefault(MillTemplateType type, Material material, Machinetool machinetool, MillStrategyProfile profile)
        {
            sStore.SetDefault(DefaultKey(type, material, machinetool), profile);
        }

        /// <summary>
        /// The profile is no longer a default anywhere.
        /// </summary>
        public void RemoveAsDefault(MillStrategyProfile profile)
        {
            sStore.RemoveDefaults(profile);
        }

        /// <summary>
        /// The profile database of this suite is plain XML: nothing is decrypted. True when the
        /// profiles can be read as they are; false when the file cannot be read as plain XML
        /// (e.g. an encrypted one), which is left as it is.
        /// </summary>
        public static bool TryDecryptDatabase()
        {
            try
            {
                sStore.Load();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
