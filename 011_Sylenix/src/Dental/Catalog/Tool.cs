/*
 * Describes a milling tool as a bag of typed, labelled properties and builds its turned mesh from
 * them, with a set that reaches every tool through one shared store. The constructor defines each
 * property and its default. Mesh reads them back through D and the type value and lays out
 * (radius, height) points from the tip up, which RevolvedMesh turns into a mesh. The tool holder
 * is a reference into ToolHolderSet's store, written and read after the base properties.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Sylenix.Geo;
using Sylenix.Utils;

namespace Sylenix.Dental
{
    /// <summary>
    /// A milling tool: its kind (ball, end or bull end mill), number, sizes and holder. Its mesh
    /// is the tool's outline turned about its axis, tip at the origin.
    /// </summary>
    public class Tool : CatalogItem
    {
        /// <summary>
        /// These are the values stored under "type" and listed as its enum items; Mesh and
        /// ToolSet.GetAll compare against them.
        /// </summary>
        public const int kBallMill = 0, kEndMill = 1, kBullEndMill = 2;

        /// <summary>
        /// Category texts in the same id|text form that StrategyXml uses for labels.
        /// </summary>
        private const string General = "Form_Settings_Tool_cat_general|General";
        private const string Geometry = "Form_Settings_Tool_cat_geometry|Geometry";

        /// <summary>
        /// Resolved against the holder store shared by every ToolHolderSet.
        /// </summary>
        private readonly CatalogRef<ToolHolder> mHolder = new CatalogRef<ToolHolder>(ToolHolderSet.sStore);

        public Tool()
        {
            // Each Define gives the name, type name, default, category, label id and label text;
            // the defaults describe a ball mill 2 wide with a tip 5 long, a shank 3 wide and a
            // length of 15.
            Define("type", "enum", kBallMill, General, "Form_Settings_Tool_type", "Type").EnumItems = new[]
            {
                new EnumItem(new LocString("Form_Settings_Tool_type_ball", "Ball mill"), kBallMill),
                new EnumItem(new LocString("Form_Settings_Tool_type_end", "End mill"), kEndMill),
                new EnumItem(new LocString("Form_Settings_Tool_type_bullend", "Bull end mill"), kBullEndMill)
            };
            Define("number", "int", 1, General, "Form_Settings_Tool_number", "Number");
            Define("comment", "string", String.Empty, General, "Form_Settings_Tool_comment", "Comment");
            Define("diameter", "double", 2.0, Geometry, "Form_Settings_Tool_diameter", "Diameter");
            Define("cornerradius", "double", 0.0, Geometry, "Form_Settings_Tool_cornerradius", "Corner radius");
            Define("collardiameter", "double", 2.0, Geometry, "Form_Settings_Tool_collardiameter", "Collar diameter");
            Define("length", "double", 15.0, Geometry, "Form_Settings_Tool_length", "Length");
            Define("tapered", "bool", false, Geometry, "Form_Settings_Tool_tapered", "Tapered");
            Define("thickshank", "bool", false, Geometry, "Form_Settings_Tool_thickshank", "Thick shank");
            Define("taperangle", "double", 0.0, Geometry, "Form_Settings_Tool_taperangle", "Taper angle");
            Define("tiplength", "double", 5.0, Geometry, "Form_Settings_Tool_tiplength", "Tip length");
            Define("tipangle", "double", 0.0, Geometry, "Form_Settings_Tool_tipangle", "Tip angle");
            Define("shankdiameter", "double", 3.0, Geometry, "Form_Settings_Tool_shankdiameter", "Shank diameter");
            Define("chamferlength", "double", 0.0, Geometry, "Form_Settings_Tool_chamferlength", "Chamfer length");
            Define("compensationlength", "double", 0.0, Geometry, "Form_Settings_Tool_compensationlength", "Compensation length");
        }

        /// <summary>
        /// The kind of tool (kBallMill, kEndMill, kBullEndMill).
        /// </summary>
        public int Type
        {
            // "type" is defined as an enum whose items are ints, so the stored value is a boxed
            // int; the cast throws for anything else.
            get { return (int)GetValue("type"); }
        }

        public double Diameter
        {
            get { return (double)GetValue("diameter"); }
        }

        public ToolHolder ToolHldr
        {
            get { return mHolder.Get(); }
            set { mHolder.Set(value); raise_FieldChanged(this, "toolholder"); }
        }

        /// <summary>
        /// The unboxing cast throws for null or any value that is not a boxed double, so pass only
        /// names defined as "double".
        /// </summary>
        private double D(string name)
        {
            return (double)GetValue(name);
        }

        /// <summary>
        /// The tool's outline turned about its axis: the cutting part (rounded at the tip for a
        /// ball mill, with the corner radius for a bull end mill), widened by the taper angle
        /// when tapered, up to the collar, then the shank up to the tool's length.
        /// </summary>
        public Mesh3d Mesh
        {
            get
            {
                double r = 0.5 * D("diameter");
                // A negative tip length counts as zero, and the length is at least the tip, so the
                // shank never ends below it.
                double tip = Math.Max(D("tiplength"), 0.0);
                double length = Math.Max(D("length"), tip);
                double rCollar = 0.5 * D("collardiameter");
                double rShank = 0.5 * D("shankdiameter");
                int type = (int)GetValue("type");
                // Corner radius at the tip: the full radius for a ball mill, the given corner
                // radius capped at the radius for a bull end mill, and zero for an end mill.
                double corner = type == kBallMill ? r : type == kBullEndMill ? Math.Min(D("cornerradius"), r) : 0.0;
                List<KeyValuePair<double, double>> p = new List<KeyValuePair<double, double>>();
                // Points are (radius, height) pairs from the tip up; the first sits where the flat
                // of the tip ends, which is on the axis for a ball mill.
                p.Add(new KeyValuePair<double, double>(r - corner, 0.0));
                // A quarter circle in eight steps about the corner centre (r - corner, corner),
                // skipped when there is no corner; for the default ball mill, with r = 1, it runs
                // from (0, 0) up to (1, 1).
                for (int i = 1; i <= 8 && corner > 0.0; i++)
                {
                    double a = 0.5 * Math.PI * i / 8;
                    p.Add(new KeyValuePair<double, double>(r - corner + corner * Math.Sin(a), corner - corner * Math.Cos(a)));
                }
                double rTop = r;
                if ((bool)GetValue("tapered"))
                    rTop = r + (tip - corner) * Math.Tan(D("taperangle") * Math.PI / 180.0);
                p.Add(new KeyValuePair<double, double>(rTop, tip));
                // At the tip height the outline steps out to the collar, never narrower than the
                // cutting part's top, then slopes over the chamfer length to the shank radius and
                // runs up to the full length.
                p.Add(new KeyValuePair<double, double>(Math.Max(rCollar, rTop), tip));
                p.Add(new KeyValuePair<double, double>(rShank, tip + D("chamferlength")));
                p.Add(new KeyValuePair<double, double>(rShank, length));
                return RevolvedMesh.Create(p);
            }
        }

        /// <summary>
        /// The holder reference follows the base properties under "toolholder", the same name that
        /// ReadFrom reads and that the setter reports.
        /// </summary>
        internal override void WriteTo(XmlElement e)
        {
            base.WriteTo(e);
            mHolder.Write(e, "toolholder");
        }

        internal override void ReadFrom(XmlElement e)
        {
            base.ReadFrom(e);
            mHolder.Read(e, "toolholder");
        }
    }

    /// <summary>
    /// The tools of the configuration database (file Tools.xml).
    /// </summary>
    public class ToolSet : IDisposable
    {
        /// <summary>
        /// Static, so every ToolSet shares one store: a tool added through one set is seen through
        /// all of them.
        /// </summary>
        internal static readonly CatalogStore<Tool> sStore = new CatalogStore<Tool>("Tools", () => new Tool());

        public ToolSet()
        {
        }

        public Tool[] GetAll(DomainObject model)
        {
            return sStore.ToArray();
        }

        public Tool[] GetAll()
        {
            return sStore.ToArray();
        }

        /// <summary>
        /// The tools of the type (see Tool's "type"); every tool for a negative type.
        /// </summary>
        public Tool[] GetAll(DomainObject model, int toolType)
        {
            // A negative type selects every tool; otherwise tools are matched on their stored
            // "type" value, e.g. 2 for bull end mills.
            if (toolType < 0)
                return GetAll(model);
            return sStore.Entries.FindAll(t => (int)t.GetValue("type") == toolType).ToArray();
        }

        public void Add(Tool tool)
        {
            sStore.Add(tool);
        }

        public void Remove(Tool tool)
        {
            sStore.Remove(tool);
        }

        /// <summary>
        /// Saves the shared store, so changes made through any ToolSet are written.
        /// </summary>
        public void SaveChanges()
        {
            sStore.Save();
        }

        public void Dispose()
        {
        }
    }
}
