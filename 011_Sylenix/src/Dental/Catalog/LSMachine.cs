/*
 * Describes a laser sintering machine type as a catalogue item and keeps the types in their own
 * store. A type's two numeric settings live in the item's value bag, defined in the constructor.
 * Its material and colour are references into the material and colour stores, and its outline and
 * fixture mesh are kept in fields. WriteTo and ReadFrom carry all of these through one XML
 * element. LSMachineTypeProperties adds a per-type output directory, and LSMachine ties a project
 * to one type.
 */
using System;
using System.Xml;
using Sylenix.Geo;

namespace Sylenix.Dental
{
    /// <summary>
    /// A kind of laser sintering machine: the material and colour of what it builds, its build
    /// plate (an outline extruded by a depth, shown with a transparency) and an optional mesh of
    /// its fixture. The types come with the configuration database (file LSMachineTypes.xml).
    /// </summary>
    public class LSMachineType : CatalogItem
    {
        /// <summary>
        /// The category both values of the type are defined under.
        /// </summary>
        private const string General = "Form_Settings_LSMachine_cat_general|General";

        /// <summary>
        /// Material and colour are held as references over their stores; WriteTo and ReadFrom go
        /// through the references under "material" and "color".
        /// </summary>
        private readonly CatalogRef<Material> mMaterial = new CatalogRef<Material>(MaterialSet.sStore);
        private readonly CatalogRef<Color> mColor = new CatalogRef<Color>(ColorSet.sStore);
        private Polyline2d mModelPolyline;
        private Mesh3d mFixtureMesh;

        public LSMachineType()
        {
            // The defaults are a 10.0 depth and a 0.65 transparency, and the getters below rely on
            // these being doubles.
            Define("modelextdepth", "double", 10.0, General, "Form_Settings_LSMachine_modelextdepth", "Build plate depth");
            Define("transparency", "double", 0.65, General, "Form_Settings_LSMachine_transparency", "Transparency");
        }

        public Material Material
        {
            get { return mMaterial.Get(); }
        }

        public Color Color
        {
            get { return mColor.Get(); }
        }

        public Polyline2d ModelPolyline
        {
            get { return mModelPolyline; }
        }

        public double ModelExtDepth
        {
            // The unboxing cast holds only while the bag keeps the value as the double defined in
            // the constructor.
            get { return (double)GetValue("modelextdepth"); }
        }

        public double Transparency
        {
            get { return (double)GetValue("transparency"); }
        }

        public Mesh3d FixtureMesh
        {
            get { return mFixtureMesh; }
        }

        internal override void WriteTo(XmlElement e)
        {
            base.WriteTo(e);
            mMaterial.Write(e, "material");
            mColor.Write(e, "color");
            // The outline is written only when present, but ReadFrom always passes the "outline"
            // value to OutlineFromText.
            if (mModelPolyline != null)
                CatalogXml.WriteValue(e, "outline", CatalogXml.OutlineToText(mModelPolyline));
            // The mesh name joins "lsfixture_" with the ID, so each type's fixture gets its own
            // name. The call is made even when there is no mesh.
            CatalogXml.WriteMesh(e, "fixturemesh", "lsfixture_" + ID, mFixtureMesh);
        }

        internal override void ReadFrom(XmlElement e)
        {
            // The base part is read first, matching WriteTo, which writes it first.
            base.ReadFrom(e);
            mMaterial.Read(e, "material");
            mColor.Read(e, "color");
            mModelPolyline = CatalogXml.OutlineFromText(CatalogXml.ReadValue(e, "outline"));
            mFixtureMesh = CatalogXml.ReadMesh(e, "fixturemesh");
        }
    }

    public static class LSMachineTypeSet
    {
        /// <summary>
        /// The factory makes empty types for the store, which ReadFrom then fills.
        /// </summary>
        internal static readonly CatalogStore<LSMachineType> sStore = new CatalogStore<LSMachineType>("LSMachineTypes", () => new LSMachineType());

        public static LSMachineType[] GetAll()
        {
            return sStore.ToArray();
        }
    }

    /// <summary>
    /// The user's settings of a laser sintering machine type (file LSMachineTypeProperties.xml).
    /// </summary>
    public class LSMachineTypeProperties : OwnedProperties
    {
        public LSMachineTypeProperties()
        {
            // Both constructors define the same value, so one made by the store's factory matches
            // one made for a type.
            DefineValues();
        }

        public LSMachineTypeProperties(LSMachineType type) : base(type)
        {
            DefineValues();
        }

        private void DefineValues()
        {
            Define("outputpath", "directory", String.Empty, "Form_Settings_LSMachine_cat_output|Output", "Form_Settings_LSMachine_outputpath", "Output directory");
        }
    }

    public class LSMachineTypePropertiesSet : OwnedPropertiesSet<LSMachineTypeProperties>
    {
        internal static readonly CatalogStore<LSMachineTypeProperties> sStore = new CatalogStore<LSMachineTypeProperties>("LSMachineTypeProperties", () => new LSMachineTypeProperties());

        internal override CatalogStore<LSMachineTypeProperties> Store
        {
            get { return sStore; }
        }

        public LSMachineTypeProperties GetLSMachineTypeProperties(LSMachineType type)
        {
            return Of(type);
        }
    }

    /// <summary>
    /// The laser sintering machine of a project: one of a machine type.
    /// </summary>
    public class LSMachine : DomainObject
    {
        private readonly LSMachineType mType;

        public LSMachine(LSMachineType type)
        {
            mType = type;
        }

        public LSMachineType Type
        {
            get { return mType; }
        }

        public string Name
        {
            // Without a type the machine's name is empty rather than null.
            get { return mType != null ? mType.Name : String.Empty; }
        }
    }
}
