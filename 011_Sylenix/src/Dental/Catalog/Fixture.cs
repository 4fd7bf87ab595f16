using System;
using System.Collections.Generic;
using System.Xml;
using Sylenix.Geo;

namespace Sylenix.Dental
{
    /// <summary>
    /// A kind of fixture (the clamp holding the blank in a machine): its model file (in the
    /// folder of the setting "fixturespath"), the turn of the view that shows a blank in it as
    /// it sits in the machine, and the blank geometries and machine tools it fits (none, or a
    /// null entry: all). The types come with the configuration database (file
    /// FixtureTypes.xml).
    /// </summary>
    public class FixtureType : CatalogItem
    {
        private const string General = "Form_Settings_Fixture_cat_general|General";
        private const string View = "Form_Settings_Fixture_cat_view|View";

        private readonly CatalogRefList<BlankGeometry> mGeometryFilters = new CatalogRefList<BlankGeometry>(BlankGeometrySet.sStore);
        private readonly CatalogRefList<Machinetool> mMachinetoolFilters = new CatalogRefList<Machinetool>(MachinetoolSet.sStore);

        public FixtureType()
        {
            Define("modelfile", "file", String.Empty, General, "Form_Settings_Fixture_modelfile", "Model file");
            Define("viewprerotationangle", "double", 0.0, View, "Form_Settings_Fixture_viewprerotationangle", "View rotation angle");
            Define("viewprerotationaxisx", "double", 0.0, View, "Form_Settings_Fixture_viewprerotationaxisx", "View rotation axis X");
            Define("viewprerotationaxisy", "double", 0.0, View, "Form_Settings_Fixture_viewprerotationaxisy", "View rotation axis Y");
            Define("viewprerotationaxisz", "double", 1.0, View, "Form_Settings_Fixture_viewprerotationaxisz", "View rotation axis Z");
        }

        public string ModelFileName
        {
            get { return GetValue("modelfile") as string ?? String.Empty; }
            set { SetValue("modelfile", value ?? String.Empty); }
        }

        public double ViewPreRotationAngle
        {
            get { return (double)GetValue("viewprerotationangle"); }
        }

        public Vector3d ViewPreRotationAxis
        {
            get { return new Vector3d((double)GetValue("viewprerotationaxisx"), (double)GetValue("viewprerotationaxisy"), (double)GetValue("viewprerotationaxisz")); }
        }

        #region filters

        public void AddBlankGeometryFilter(BlankGeometry geometry)
        {
            mGeometryFilters.Add(geometry);
        }

        public BlankGeometry[] GetAllBlankGeometryFilters()
        {
            return mGeometryFilters.Entries.ToArray();
        }

        public void RemoveAllBlankGeometryFilters()
        {
            mGeometryFilters.Entries.Clear();
        }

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
        /// The user's settings of the type; null when it has none yet.
        /// </summary>
        public Properties Properties
        {
            get { return FixtureTypePropertiesSet.sStore.Entries.Find(p => p.OwnerID == ID); }
        }

        #endregion

        #region copies and the database

        /// <summary>
        /// A working copy: the values and filters, with its own ID.
        /// </summary>
        public new FixtureType Clone()
        {
            FixtureType copy = CopyAs<FixtureType>();
            copy.mGeometryFilters.Assign(mGeometryFilters);
            copy.mMachinetoolFilters.Assign(mMachinetoolFilters);
            return copy;
        }

        /// <summary>
        /// Takes over the values and filters of the other type.
        /// </summary>
        public void Assign(FixtureType other)
        {
            if (other == null || other == this)
                return;
            base.Assign(other);
            mGeometryFilters.Assign(other.mGeometryFilters);
            mMachinetoolFilters.Assign(other.mMachinetoolFilters);
        }

        internal override void WriteTo(XmlElement e)
        {
            base.WriteTo(e);
            mGeometryFilters.Write(e, "geometryfilter");
            mMachinetoolFilters.Write(e, "machinefilter");
        }

        internal override void ReadFrom(XmlElement e)
        {
            base.ReadFrom(e);
            mGeometryFilters.Read(e, "geometryfilter");
            mMachinetoolFilters.Read(e, "machinefilter");
        }

        #endregion
    }

    /// <summary>
    /// The fixture types of the configuration database and the default fixture per machine tool
    /// and blank geometry.
    /// </summary>
    public static class FixtureTypeSet
    {
        internal static readonly CatalogStore<FixtureType> sStore = new CatalogStore<FixtureType>("FixtureTypes", () => new FixtureType());

        public static FixtureType[] GetAll()
        {
            return sStore.ToArray();
        }

        public static void SaveAll()
        {
            sStore.Save();
        }

        private static string DefaultKey(Machinetool machinetool, BlankGeometry geometry)
        {
            return (machinetool != null ? machinetool.ID : String.Empty) + "|" + (geometry != null ? geometry.ID : String.Empty);
        }

        public static bool IsADefault(Machinetool machinetool, BlankGeometry geometry, FixtureType type)
        {
            return sStore.IsDefault(DefaultKey(machinetool, geometry), type);
        }

        public static void SetAsDefault(Machinetool machinetool, BlankGeometry geometry, FixtureType type)
        {
            sStore.SetDefault(DefaultKey(machinetool, geometry), type);
        }

        public static void RemoveFromDefaults(FixtureType type)
        {
            sStore.RemoveDefaults(type);
        }

        /// <summary>
        /// The defaults are kept in the types' file: writes it.
        /// </summary>
        public static void SaveDefaults()
        {
            sStore.Save();
        }
    }

    /// <summary>
    /// The user's settings of a fixture type (file FixtureTypeProperties.xml).
    /// </summary>
    public class FixtureTypeProperties : OwnedProperties
    {
        public FixtureTypeProperties()
        {
            DefineValues();
        }

        public FixtureTypeProperties(FixtureType type) : base(type)
        {
            DefineValues();
        }

        private void DefineValues()
        {
            Define("useautonest", "bool", false, "Form_Settings_Fixture_cat_general|General", "Form_Settings_Fixture_useautonest", "Automatic nesting");
        }
    }

    public class FixtureTypePropertiesSet : OwnedPropertiesSet<FixtureTypeProperties>
    {
        internal static readonly CatalogStore<FixtureTypeProperties> sStore = new CatalogStore<FixtureTypeProperties>("FixtureTypeProperties", () => new FixtureTypeProperties());

        internal override CatalogStore<FixtureTypeProperties> Store
        {
            get { return sStore; }
        }

        public FixtureTypeProperties GetFixtureTypeProperties(FixtureType type)
        {
            return Of(type);
        }
    }

    /// <summary>
    /// The fixture of a project: one of a fixture type.
    /// </summary>
    public class Fixture : DomainObject
    {
        private readonly FixtureType mType;
        private string mName;

        public Fixture(FixtureType type)
        {
            mType = type;
        }

        public FixtureType Type
        {
            get { return mType; }
        }

        /// <summary>
        /// The fixture's own name; its type's name until one is given.
        /// </summary>
        public string Name
        {
            get { return mName ?? (mType != null ? mType.Name : String.Empty); }
            set { mName = value; raise_FieldChanged(this, "name"); }
        }

        /// <summary>
        /// The name shown for the fixture: the type's name, with its model file when it has one.
        /// </summary>
        public string PrintName
        {
            get
            {
                if (mType == null)
                    return String.Empty;
                string file = mType.ModelFileName;
                return String.IsNullOrEmpty(file) ? mType.Name : mType.Name + " (" + System.IO.Path.GetFileName(file) + ")";
            }
        }
    }
}
