/*
 * Keeps the managed parts of a blank geometry (extrusion outline, freeform mesh, attached mesh and
 * common properties) next to the native struct reached through blankGeometry(), and moves both to
 * and from a catalogue XML element. The extrusion and freeform setters write the shape type and
 * derived sizes into the native struct and clear the other managed shape, so at most one of Poly
 * and Mesh is set. ReadFrom picks a shape setter from the stored type before reading the remaining
 * values. BlankGeometrySet works on one static CatalogStore that every instance shares. Its
 * CreateNew methods put a user-defined geometry into that store at once, and SaveAll writes the
 * store out.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Sylenix.Geo;

namespace Sylenix.Dental
{
    /// <summary>
    /// The catalogue side of BlankGeometry: its ID, the outline of an extrusion, the mesh of a
    /// freeform geometry, a mesh attached to the blank (e.g. a holder), the values common to all
    /// shapes, and how it is kept in the database (file BlankGeometries.xml).
    /// </summary>
    public partial class BlankGeometry : ICatalogEntry
    {
        private Polyline2d mPoly;
        private Mesh3d mMesh;
        private Mesh3d mAttachment;
        /// <summary>
        /// Each geometry builds its own Properties, so changing the rim distance of one geometry
        /// leaves every other geometry unchanged.
        /// </summary>
        private Properties mCommonProperties = CreateCommonProperties();

        /// <summary>
        /// The outline of an extrusion (null for the other shapes).
        /// </summary>
        public Polyline2d Poly
        {
            get { return mPoly; }
        }

        /// <summary>
        /// The mesh of a freeform geometry (null for the other shapes).
        /// </summary>
        public Mesh3d Mesh
        {
            get { return mMesh; }
        }

        public Mesh3d Attachment
        {
            get { return mAttachment; }
            set { mAttachment = value; }
        }

        /// <summary>
        /// The values every shape has (shown in the geometry settings' grid).
        /// </summary>
        public Properties CommonProperties
        {
            get { return mCommonProperties; }
        }

        private static Properties CreateCommonProperties()
        {
            Properties p = new Properties();
            // A single double property with a default of 1.0 and a localized label and category.
            // ReadFrom overwrites it when the element holds a common section.
            p.AddProperty(new PropertyInfo("rimdistance", "double", 1.0,
                new Sylenix.Utils.LocString("Form_Settings_Geometry_rimdistance", "Distance of the parts from the rim"),
                new Sylenix.Utils.LocString("Form_Settings_Geometry_cat_common", "General")));
            return p;
        }

        internal unsafe void SetLocalOnly(bool localOnly)
        {
            // Writes straight into the native struct through the pointer from blankGeometry(); no
            // managed field keeps a copy.
            blankGeometry()->local_only = localOnly;
        }

        internal unsafe void SetUserdefined(bool userdefined)
        {
            blankGeometry()->mUserdefined = userdefined;
        }

        /// <summary>
        /// Makes the geometry an extrusion of the outline by the height.
        /// </summary>
        public unsafe void SetExtrusionParams(Polyline2d outline, double height)
        {
            // The native type and height are set from the arguments. Width and depth come from the
            // outline's box: the points (-5,-3), (5,-3), (5,3), (-5,3) give width 10 and depth 6.
            // A null or empty outline gives 0 for both.
            fmdental.blankGeometry* g = blankGeometry();
            g->mBlankType = (int)BlankGeometryType.Extrusion;
            g->mHeight = height;
            mPoly = outline;
            // Clearing the mesh keeps a former freeform mesh from being written with this
            // extrusion.
            mMesh = null;
            BoundingBox3d box = OutlineBox(outline);
            g->mWidth = box != null ? box.Width : 0.0;
            g->mDepth = box != null ? box.Depth : 0.0;
        }

        /// <summary>
        /// Makes the geometry the freeform shape of the mesh; its sizes are those of the mesh's
        /// box.
        /// </summary>
        public unsafe void SetFreeformParams(Mesh3d mesh)
        {
            fmdental.blankGeometry* g = blankGeometry();
            g->mBlankType = (int)BlankGeometryType.Freeform;
            mMesh = mesh;
            mPoly = null;
            // A null or empty mesh leaves all three sizes at 0. Otherwise they are the extents of
            // the mesh's bounding box.
            BoundingBox3d box = mesh != null && !mesh.Empty ? mesh.BoundingBox : null;
            g->mWidth = box != null ? box.Width : 0.0;
            g->mDepth = box != null ? box.Depth : 0.0;
            g->mHeight = box != null ? box.Height : 0.0;
        }

        /// <summary>
        /// Whether the file holds a mesh (STL) with triangles.
        /// </summary>
        public static bool IsAValidFreeformFile(string path)
        {
            try
            {
                // Any exception while loading counts as an invalid file, as does a null result or
                // a mesh with no triangles.
                Mesh3d mesh = MeshLoader.Load(path, 0.0);
                return mesh != null && !mesh.Empty;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The outline of the blank seen from above, centred at the origin: a circle for a disc,
        /// a rectangle for a box, a lying cylinder and a freeform, the outline of an extrusion.
        /// </summary>
        internal Polyline2d GetTopOutline()
        {
            Polyline2d p = new Polyline2d();
            switch (Type)
            {
                case BlankGeometryType.Disc:
                    // The disc becomes 72 points, one every 5 degrees, at half the diameter. For a
                    // diameter of 98 the first point is (49, 0).
                    for (int i = 0; i < 72; i++)
                    {
                        double a = 2.0 * Math.PI * i / 72;
                        p.AddPoint(0.5 * Diameter * Math.Cos(a), 0.5 * Diameter * Math.Sin(a));
                    }
                    break;
                case BlankGeometryType.Extrusion:
                    // The outline's points are copied unchanged and their Z is dropped. A null
                    // outline gives an empty polyline.
                    for (uint i = 0; mPoly != null && i < mPoly.Count; i++)
                        p.AddPoint(mPoly.Point(i).X, mPoly.Point(i).Y);
                    break;
                case BlankGeometryType.Cylinder:
                    // A lying cylinder seen from above is a rectangle of its width by its
                    // diameter.
                    AddRectangle(p, Width, Diameter);
                    break;
                default:
                    // Box and freeform both use Width by Depth. For a freeform these are the
                    // extents of the mesh box, but the rectangle is always centred at the origin.
                    AddRectangle(p, Width, Depth);
                    break;
            }
            return p;
        }

        /// <summary>
        /// Adds the four corners counter-clockwise from the lower left, without repeating the first
        /// point at the end.
        /// </summary>
        private static void AddRectangle(Polyline2d p, double width, double depth)
        {
            p.AddPoint(-0.5 * width, -0.5 * depth);
            p.AddPoint(0.5 * width, -0.5 * depth);
            p.AddPoint(0.5 * width, 0.5 * depth);
            p.AddPoint(-0.5 * width, 0.5 * depth);
        }

        private static BoundingBox3d OutlineBox(Polyline2d outline)
        {
            // Returning null makes the extrusion setter store 0 for width and depth.
            if (outline == null || outline.Count == 0)
                return null;
            // The minimum starts at MaxValue and the maximum at MinValue so that the first point
            // replaces both. Z stays 0, so the box is flat.
            Point3d min = new Point3d(double.MaxValue, double.MaxValue, 0.0);
            Point3d max = new Point3d(double.MinValue, double.MinValue, 0.0);
            for (uint i = 0; i < outline.Count; i++)
            {
                Point3d q = outline.Point(i);
                min.X = Math.Min(min.X, q.X); min.Y = Math.Min(min.Y, q.Y);
                max.X = Math.Max(max.X, q.X); max.Y = Math.Max(max.Y, q.Y);
            }
            return new BoundingBox3d(min, max);
        }

        #region database

        /// <summary>
        /// The ID and name are written as attributes and every other value goes through
        /// CatalogXml.WriteValue. All four sizes are written whatever the shape, and the outline
        /// only when one is set. The meshes are stored under names built from the ID, such as
        /// "geometry_" + ID.
        /// </summary>
        void ICatalogEntry.WriteTo(XmlElement e)
        {
            e.SetAttribute("id", ID);
            e.SetAttribute("name", Name ?? String.Empty);
            CatalogXml.WriteValue(e, "type", Type.ToString());
            CatalogXml.WriteValue(e, "width", Width);
            CatalogXml.WriteValue(e, "depth", Depth);
            CatalogXml.WriteValue(e, "height", Height);
            CatalogXml.WriteValue(e, "diameter", Diameter);
            CatalogXml.WriteValue(e, "tolerancewidth", WidthTolerance);
            CatalogXml.WriteValue(e, "tolerancedepth", DepthTolerance);
            CatalogXml.WriteValue(e, "toleranceheight", HeightTolerance);
            CatalogXml.WriteValue(e, "tolerancediameter", DiameterTolerance);
            CatalogXml.WriteValue(e, "implantpositiondatavalid", ImplantPositionDataValid);
            CatalogXml.WriteValue(e, "screwholeoccdiameter", ScrewHoleOccDiameter);
            CatalogXml.WriteValue(e, "userdefined", IsUserdefined);
            if (mPoly != null)
                CatalogXml.WriteValue(e, "outline", CatalogXml.OutlineToText(mPoly));
            CatalogXml.WriteMesh(e, "mesh", "geometry_" + ID, mMesh);
            CatalogXml.WriteMesh(e, "attachment", "attachment_" + ID, mAttachment);
            XmlElement common = e.OwnerDocument.CreateElement("common");
            CatalogXml.WriteProperties(common, mCommonProperties);
            e.AppendChild(common);
        }

        unsafe void ICatalogEntry.ReadFrom(XmlElement e)
        {
            ID = e.GetAttribute("id");
            Name = e.GetAttribute("name");
            BlankGeometryType type;
            // A missing or unknown type name makes the geometry a box.
            if (!Enum.TryParse(CatalogXml.ReadValue(e, "type") ?? String.Empty, out type))
                type = BlankGeometryType.Box;
            double width = CatalogXml.ReadDouble(e, "width", 0.0);
            double depth = CatalogXml.ReadDouble(e, "depth", 0.0);
            double height = CatalogXml.ReadDouble(e, "height", 0.0);
            double diameter = CatalogXml.ReadDouble(e, "diameter", 0.0);
            // The shape setter must run before the remaining values, because it rewrites the
            // sizes. An extrusion recomputes width and depth from its outline, and a freeform
            // recomputes all three sizes from its mesh, so the stored values for those are not
            // used.
            switch (type)
            {
                case BlankGeometryType.Disc: SetDiscParams(diameter, height); break;
                case BlankGeometryType.Cylinder: SetCylinderParams(diameter, width); break;
                case BlankGeometryType.Extrusion: SetExtrusionParams(CatalogXml.OutlineFromText(CatalogXml.ReadValue(e, "outline")), height); break;
                case BlankGeometryType.Freeform: SetFreeformParams(CatalogXml.ReadMesh(e, "mesh")); break;
                default: SetBoxParams(width, depth, height); break;
            }
            // The tolerances are read after the shape is set, and each one that is missing falls
            // back to 0.
            WidthTolerance = CatalogXml.ReadDouble(e, "tolerancewidth", 0.0);
            DepthTolerance = CatalogXml.ReadDouble(e, "tolerancedepth", 0.0);
            HeightTolerance = CatalogXml.ReadDouble(e, "toleranceheight", 0.0);
            DiameterTolerance = CatalogXml.ReadDouble(e, "tolerancediameter", 0.0);
            // A prefabricated blank's implant interface: the occlusal screw hole it holds.
            blankGeometry()->mIposDataValid = CatalogXml.ReadBool(e, "implantpositiondatavalid", false);
            blankGeometry()->mIposHoleOccDiameter = CatalogXml.ReadDouble(e, "screwholeoccdiameter", 0.0);
            // A geometry whose element has no userdefined value counts as not user-defined.
            SetUserdefined(CatalogXml.ReadBool(e, "userdefined", false));
            // Assigned directly, replacing any attachment the geometry held before.
            mAttachment = CatalogXml.ReadMesh(e, "attachment");
            XmlElement common = e.SelectSingleNode("common") as XmlElement;
            // Without a common element, the common properties keep the defaults from
            // CreateCommonProperties.
            if (common != null)
                CatalogXml.ReadProperties(common, mCommonProperties);
        }

        #endregion
    }

    /// <summary>
    /// The blank geometries of the configuration database (file BlankGeometries.xml). A new
    /// geometry is in the set until it is removed.
    /// </summary>
    public partial class BlankGeometrySet
    {
        /// <summary>
        /// Static, so every BlankGeometrySet, including one made with new just for a single call,
        /// works on the same geometries. The lambda gives the store a way to make empty geometries.
        /// </summary>
        internal static readonly CatalogStore<BlankGeometry> sStore = new CatalogStore<BlankGeometry>("BlankGeometries", () => new BlankGeometry());

        /// <summary>
        /// The geometries of the database and the one of the model's blank if it is not in it.
        /// </summary>
        public BlankGeometry[] GetAll(DomainObject model)
        {
            // Entries of the model that are not in the store are added through the Geom of each.
            return CatalogLocal.WithLocal(sStore, model, t => new[] { t.Geom });
        }

        public BlankGeometry CreateNewBox(string name, double width, double depth, double height)
        {
            // Every CreateNew method goes through New, so the geometry is in the store before its
            // shape is set. It is written to the file only by SaveAll.
            BlankGeometry g = New(name);
            g.SetBoxParams(width, depth, height);
            return g;
        }

        public BlankGeometry CreateNewCylinder(string name, double diameter, double width)
        {
            BlankGeometry g = New(name);
            g.SetCylinderParams(diameter, width);
            return g;
        }

        public BlankGeometry CreateNewDisc(string name, double diameter, double height)
        {
            BlankGeometry g = New(name);
            g.SetDiscParams(diameter, height);
            return g;
        }

        public BlankGeometry CreateNewExtrusion(string name, Polyline2d outline, double height)
        {
            BlankGeometry g = New(name);
            g.SetExtrusionParams(outline, height);
            return g;
        }

        public BlankGeometry CreateNewFreeform(string name, Mesh3d mesh)
        {
            BlankGeometry g = New(name);
            g.SetFreeformParams(mesh);
            return g;
        }

        private static BlankGeometry New(string name)
        {
            BlankGeometry g = new BlankGeometry();
            g.Name = name;
            // Geometries created here are flagged as user-defined in the native struct. Those read
            // from the database take the flag from the file instead.
            g.SetUserdefined(true);
            sStore.Add(g);
            return g;
        }

        public void AddBlankGeometry(BlankGeometry geometry)
        {
            sStore.Add(geometry);
        }

        public void RemoveBlankGeometry(BlankGeometry geometry)
        {
            sStore.Remove(geometry);
        }

        public void SaveAll()
        {
            // Writes the whole store. Creations, additions and removals exist only in memory until
            // this is called.
            sStore.Save();
        }
    }
}
