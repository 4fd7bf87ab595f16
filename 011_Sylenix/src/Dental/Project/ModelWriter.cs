/*
 * Turns a DomainModel into XML under a project root and back: Write fills info, model and parts,
 * and Read builds a fresh model from model and parts only. Catalogue objects are found by name
 * through Catalogs or the static stores, while the blank type may come from a catalog element
 * carried in the file. Each part travels as the base64 bytes of a temporary .hdpartz file, which a
 * finally block deletes. ReadPart must set the nesting transformation before it rebuilds
 * connectors and sinter pins, because it maps their stored positions through that matrix.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using Sylenix.Geo;

namespace Sylenix.Dental
{
    /// <summary>
    /// Writes a model into a project document and makes a model from one (see ProjectFile). The
    /// machine tool, laser sintering machine and fixture type are written by name and found again
    /// by name in the catalogues; the blank's type, material, geometry and colours are carried along and taken
    /// from the database when it has them (by ID). A part is kept as the bytes of its .hdpartz
    /// file (the part file format, PartFile), with the file it came from; a nested part with its
    /// tilt, nesting and scale correction, locks, toolpath state, mill strategy values with their
    /// template (by name), connectors, sinter pins and sinter frame.
    /// </summary>
    internal static class ModelWriter
    {
        public static void Write(XmlElement root, DomainModel model)
        {
            // Read never looks at info: it repeats names, scales, blank height and part names as
            // flat attributes, so ModelDatabaseInfo can show them without rebuilding the model.
            XmlElement info = Add(root, "info");
            XmlElement m = Add(root, "model");
            // Stored as the enum's integer; Read applies it only when it parses as an integer,
            // otherwise the new model keeps its own project type.
            m.SetAttribute("projecttype", ((int)model.GetProjectType()).ToString(CultureInfo.InvariantCulture));
            m.SetAttribute("blankzrotation", Number(model.BlankZRotation));
            Machinetool machine = model.GetMachinetool();
            if (machine != null)
            {
                // A null name is written as an empty string; Read passes the result of
                // Catalogs.Machinetool on even when no tool matches.
                Add(m, "machinetool").SetAttribute("name", machine.Name ?? string.Empty);
                info.SetAttribute("machinetoolname", machine.Name ?? string.Empty);
            }
            if (model.GetLSMachine() != null)
                Add(m, "lsmachine").SetAttribute("name", model.GetLSMachine().Name);
            Fixture fixture = model.GetFixture();
            if (fixture != null)
            {
                XmlElement f = Add(m, "fixture");
                f.SetAttribute("type", fixture.Type != null ? fixture.Type.Name : string.Empty);
                f.SetAttribute("name", fixture.Name ?? string.Empty);
                info.SetAttribute("fixturename", fixture.Type != null ? fixture.Type.Name : string.Empty);
                // The instance name goes to info only when it differs from the type name or there
                // is no type; otherwise ModelDatabaseInfo reports it as empty.
                if (fixture.Type == null || fixture.Name != fixture.Type.Name)
                    info.SetAttribute("fixtureinstancename", fixture.Name ?? string.Empty);
            }
            Blank blank = model.GetBlank();
            if (blank != null)
            {
                WriteBlank(Add(m, "blank"), info, blank);
                // Read tries this carried catalog first and only then looks the blank type up by
                // its name.
                CarryBlankType(Add(m, "catalog"), blank);
            }

            // Deleted nested parts and ones without a Part are skipped, so each written nestedpart
            // has exactly one matching info part name.
            XmlElement parts = Add(root, "parts");
            NestedPart[] nested = model.GetParts();
            if (nested != null)
                foreach (NestedPart np in nested)
                    if (np != null && !np.IsDeleted() && np.Part != null)
                    {
                        WritePart(Add(parts, "nestedpart"), np);
                        Add(info, "part").SetAttribute("name", np.Part.Name ?? string.Empty);
                    }
        }

        private static void WriteBlank(XmlElement b, XmlElement info, Blank blank)
        {
            BlankType type = blank.Type;
            // Each row holds the blank attribute name, the info attribute name and the value, so
            // one loop writes both; row scalex, for example, sets blank scalex and info
            // blankscalex to the same text, with null written as empty.
            string[,] values = {
                { "name", "blankname", blank.Name },
                { "externalid", "blankexternalid", blank.ExternalID },
                { "charge", "blankcharge", blank.Charge },
                { "type", "blanktypename", type != null ? type.Name : null },
                { "material", "materialname", blank.Mat != null ? blank.Mat.Name : null },
                { "scalex", "blankscalex", Number(blank.ScalingX) },
                { "scaley", "blankscaley", Number(blank.ScalingY) },
                { "scalez", "blankscalez", Number(blank.ScalingZ) } };
            for (int i = 0; i < values.GetLength(0); i++)
            {
                b.SetAttribute(values[i, 0], values[i, 2] ?? string.Empty);
                info.SetAttribute(values[i, 1], values[i, 2] ?? string.Empty);
            }
            // Height and colour names go to info only; on reading they come back through the
            // carried blank type.
            info.SetAttribute("blankheight", Number(type != null && type.Geom != null ? type.Geom.Height : 0));
            info.SetAttribute("topcolorname", type != null && type.TopColor != null ? type.TopColor.Name : string.Empty);
            info.SetAttribute("bottomcolorname", type != null && type.BottomColor != null ? type.BottomColor.Name : string.Empty);
        }

        /// <summary>
        /// The catalogue entries the blank uses (its type with material, geometry and colours,
        /// and its own material), so that the project opens where the database lacks them.
        /// </summary>
        private static void CarryBlankType(XmlElement catalog, Blank blank)
        {
            BlankType type = blank.Type;
            bool embed = CatalogXml.Embed;
            // Embed is on only while these entries are written; finally restores the earlier value
            // even when a WriteTo throws.
            CatalogXml.Embed = true;
            try
            {
                Carry(catalog, "blanktype", type);
                if (type != null)
                {
                    Carry(catalog, "material", type.Mat);
                    Carry(catalog, "geometry", type.Geom);
                    Carry(catalog, "topcolor", type.TopColor);
                    Carry(catalog, "bottomcolor", type.BottomColor);
                }
                // Reference comparison: the type's own material instance is not carried twice, and
                // when blankmaterial is absent Read keeps the material the Blank constructor set.
                if (blank.Mat != null && (type == null || blank.Mat != type.Mat))
                    Carry(catalog, "blankmaterial", blank.Mat);
            }
            finally
            {
                CatalogXml.Embed = embed;
            }
        }

        private static void Carry(XmlElement catalog, string name, ICatalogEntry entry)
        {
            if (entry != null)
                entry.WriteTo(Add(catalog, name));
        }

        /// <summary>
        /// The entry the project carries under that name: the database's entry of the same ID,
        /// or else the one the project brings.
        /// </summary>
        private static T Bring<T>(XmlElement catalog, string name, CatalogStore<T> store, Func<T> create) where T : class, ICatalogEntry
        {
            // A missing catalog or element yields null, which lets callers fall back to lookup by
            // name.
            XmlElement e = catalog != null ? catalog[name] : null;
            if (e == null)
                return null;
            // A store entry with the stored ID is used as it is and the carried XML is ignored;
            // only an unknown ID builds a new entry from the element.
            T found = store.Find(e.GetAttribute("id"));
            if (found != null)
                return found;
            T brought = create();
            brought.ReadFrom(e);
            return brought;
        }

        private static BlankType BringBlankType(XmlElement catalog)
        {
            BlankType type = Bring(catalog, "blanktype", BlankTypeSet.sStore, () => new BlankType());
            // A type found in the store keeps its own sub-entries; only a newly built type takes
            // material, geometry and colours from the catalog, and each is set to null when its
            // element is missing.
            if (type == null || BlankTypeSet.sStore.Contains(type))
                return type;
            type.Mat = Bring(catalog, "material", MaterialSet.sStore, () => new Material());
            type.Geom = Bring(catalog, "geometry", BlankGeometrySet.sStore, () => new BlankGeometry());
            type.TopColor = Bring(catalog, "topcolor", ColorSet.sStore, () => new Color());
            type.BottomColor = Bring(catalog, "bottomcolor", ColorSet.sStore, () => new Color());
            return type;
        }

        private static void WritePart(XmlElement e, NestedPart np)
        {
            Part part = np.Part;
            e.SetAttribute("tilt", Matrix(np.TiltTransformation));
            e.SetAttribute("nesting", Matrix(np.NestingTransformation));
            // A null scale correction is written as an empty string, which ParseVector turns into
            // null, so ReadPart leaves the scale unset.
            e.SetAttribute("scale", Vector(np.GetScaleCorrection()));
            e.SetAttribute("userlocked", np.GetUserLocked() ? "1" : "0");
            e.SetAttribute("rotationlocked", np.RotationUserLock ? "1" : "0");
            e.SetAttribute("toolpaths", np.GetToolPathsExist() ? "1" : "0");
            e.SetAttribute("toolpathfolder", np.ToolPathFolder ?? string.Empty);
            e.SetAttribute("modelpath", part.ModelPath ?? string.Empty);
            e.SetAttribute("modelfilename", part.ModelFilename ?? string.Empty);

            // PartFile.Save needs a path, so the part goes through a GUID-named temp file whose
            // bytes are embedded as base64; finally removes the file even when saving fails.
            string temp = Path.Combine(Sylenix.Utils.Global.SystemTempDir(), Guid.NewGuid().ToString("N") + PartFileConst.HDPARTZ);
            try
            {
                PartFile.Save(part, temp);
                Add(e, "part").InnerText = Convert.ToBase64String(File.ReadAllBytes(temp));
            }
            finally
            {
                File.Delete(temp);
            }

            // Values are written as invariant text; ReadPart assigns the template first and then
            // sets each value, so the stored values override the template's.
            MillStrategy strategy = np.MillStrategy;
            if (strategy != null)
            {
                XmlElement s = Add(e, "strategy");
                if (strategy.BaseProfile != null)
                    s.SetAttribute("template", strategy.BaseProfile.Name ?? string.Empty);
                foreach (string name in strategy.GetProperties())
                {
                    object value = strategy.GetValue(name);
                    XmlElement v = Add(s, "value");
                    v.SetAttribute("name", name);
                    v.InnerText = value != null ? Convert.ToString(value, CultureInfo.InvariantCulture) : string.Empty;
                }
            }
            // Null or deleted connectors are skipped; positions are written as AnchorPos and
            // EndPos return them, and ReadPart maps them through the nesting matrix.
            foreach (Connector c in np.GetConnectors())
            {
                if (c == null || c.IsDeleted())
                    continue;
                XmlElement x = Add(e, "connector");
                x.SetAttribute("anchor", Vector(c.AnchorPos));
                x.SetAttribute("end", Vector(c.EndPos));
                x.SetAttribute("diameter", Number(c.Diameter));
                x.SetAttribute("angle", Number(c.Angle));
                x.SetAttribute("cutpercentage", Number(c.MillingCutPercentage));
                x.SetAttribute("cutdistance", Number(c.MillingCutObjectDist));
                // Written only when set; ReadPart treats a missing attribute as false.
                if (c.BlankDependent)
                    x.SetAttribute("blankdependent", "1");
            }
            // Written only when the part has sinter pins; ReadPart sets the plane only when the
            // attribute is present.
            if (np.CountSinterPins() > 0)
                e.SetAttribute("sinterpintopplane", Number(np.SinterPinTopPlane));
            foreach (SLMSupportStructure s in np.GetSupportStructures())
            {
                XmlElement x = Add(e, "supportstructure");
                x.SetAttribute("pindiameter", Number(s.PinDiameter));
                // Pins are joined with semicolons, each as x y z; for example, two pins give "1 2
                // 3;4 5 6".
                x.InnerText = string.Join(";", Array.ConvertAll(s.GetPins(), Vector));
            }
            foreach (SinterPin p in np.GetSinterPins())
            {
                if (p == null || p.IsDeleted())
                    continue;
                XmlElement x = Add(e, "sinterpin");
                x.SetAttribute("position", Vector(p.Position));
                x.SetAttribute("diameter", Number(p.Diameter));
                x.SetAttribute("angle", Number(p.Angle));
            }
            SinterFrame frame = np.SFrame;
            if (frame != null && !frame.IsDeleted())
            {
                // The frame is stored as its five dimensions, and ReadPart rebuilds it from them
                // with CreateSinterFrame.
                XmlElement x = Add(e, "sinterframe");
                x.SetAttribute("wall", Number(frame.WallThickness));
                x.SetAttribute("base", Number(frame.BaseHeight));
                x.SetAttribute("basewidth", Number(frame.BaseExtendedWidth));
                x.SetAttribute("plate", Number(frame.SupportPlateThickness));
                x.SetAttribute("plateoffset", Number(frame.SupportPlateCenterOffset));
            }
        }

        public static DomainModel Read(XmlElement root, string folder)
        {
            DomainModel model = new DomainModel(false);
            XmlElement m = root["model"];
            if (m != null)
            {
                int type;
                if (int.TryParse(m.GetAttribute("projecttype"), NumberStyles.Integer, CultureInfo.InvariantCulture, out type))
                    model.SetProjectType((ProjectType)type);
                model.BlankZRotation = Double(m, "blankzrotation", 0);
                if (m["machinetool"] != null)
                    model.SetMachinetool(Catalogs.Machinetool(m["machinetool"].GetAttribute("name")));
                // The LS machine and the fixture type are found by name; an unknown name leaves
                // the model without one, and then the stored fixture name is lost as well.
                LSMachineType lsType = m["lsmachine"] != null ? LSMachineTypeSet.sStore.FindByName(m["lsmachine"].GetAttribute("name")) : null;
                if (lsType != null)
                    model.SetLSMachine(new LSMachine(lsType));
                XmlElement f = m["fixture"];
                FixtureType fixtureType = f != null ? Catalogs.FixtureType(f.GetAttribute("type")) : null;
                if (fixtureType != null)
                {
                    Fixture fixture = new Fixture(fixtureType);
                    fixture.Name = f.GetAttribute("name");
                    model.SetFixture(fixture);
                }
                XmlElement b = m["blank"];
                // The carried catalog is tried first, then the catalogue by type name; when
                // neither yields a type, no blank is created and its name, charge, material and
                // scales are dropped.
                BlankType blankType = b != null ? BringBlankType(m["catalog"]) ?? Catalogs.BlankType(b.GetAttribute("type"), model) : null;
                if (blankType != null)
                {
                    Blank blank = new Blank(blankType, b.GetAttribute("name"));
                    blank.ExternalID = b.GetAttribute("externalid");
                    blank.Charge = b.GetAttribute("charge");
                    Material material = Bring(m["catalog"], "blankmaterial", MaterialSet.sStore, () => new Material());
                    if (material != null)
                        blank.Mat = material;
                    blank.SetScaleFactors(Double(b, "scalex", 1), Double(b, "scaley", 1), Double(b, "scalez", 1));
                    model.SetBlank(blank);
                }
            }
            XmlElement parts = root["parts"];
            // Only nestedpart elements are read, in document order, and ReadPart adds each one to
            // the model.
            if (parts != null)
                foreach (XmlNode n in parts.ChildNodes)
                    if (n is XmlElement && n.Name == "nestedpart")
                        ReadPart((XmlElement)n, model);
            return model;
        }

        private static void ReadPart(XmlElement e, DomainModel model)
        {
            Part part;
            // Reverse of WritePart: the Part constructor reads the temp file before finally
            // deletes it; a missing part element gives an empty file.
            string temp = Path.Combine(Sylenix.Utils.Global.SystemTempDir(), Guid.NewGuid().ToString("N") + PartFileConst.HDPARTZ);
            try
            {
                File.WriteAllBytes(temp, Convert.FromBase64String(e["part"] != null ? e["part"].InnerText : string.Empty));
                part = new Part(temp);
            }
            finally
            {
                File.Delete(temp);
            }
            part.ModelPath = e.GetAttribute("modelpath");
            part.ModelFilename = e.GetAttribute("modelfilename");
            NestedPart np = model.AddPart(part);
            np.Persistent = true;
            // Scale is applied only when exactly three numbers parse; an empty attribute leaves
            // the default correction.
            Vector3d scale = ParseVector(e.GetAttribute("scale"));
            if (scale != null)
                np.SetScaleCorrection(scale.X, scale.Y, scale.Z);
            np.TiltTransformation = ParseMatrix(e.GetAttribute("tilt"));
            np.NestingTransformation = ParseMatrix(e.GetAttribute("nesting"));
            np.RotationUserLock = e.GetAttribute("rotationlocked") == "1";
            np.ToolPathFolder = e.GetAttribute("toolpathfolder");
            // An unknown template name is ignored; every element child of strategy is then taken
            // as a name and value pair, whatever its element name.
            MillStrategyProfile template = e["strategy"] != null ? MillStrategyProfileSet.sStore.FindByName(e["strategy"].GetAttribute("template")) : null;
            if (template != null)
                np.MillStrategy.Assign(template);
            if (e["strategy"] != null)
                foreach (XmlNode v in e["strategy"].ChildNodes)
                    if (v is XmlElement)
                        np.MillStrategy.SetValue(((XmlElement)v).GetAttribute("name"), v.InnerText);

            // Read once, after the nesting matrix has been set; connector and sinter pin positions
            // are multiplied by it, while support structure pins are passed as stored.
            Matrix3d nesting = np.NestingTransformation;
            foreach (XmlNode x in e.ChildNodes)
            {
                XmlElement c = x as XmlElement;
                if (c == null)
                    continue;
                if (c.Name == "connector")
                {
                    // CreateSingleConnector may return null, and then the blankdependent flag is
                    // not applied.
                    Connector con = np.CreateSingleConnector(model, nesting * ParsePoint(c.GetAttribute("anchor")), nesting * ParsePoint(c.GetAttribute("end")),
                        true, Double(c, "diameter", 0), Double(c, "angle", 0), 0, Double(c, "cutpercentage", 0), Double(c, "cutdistance", 0), false);
                    if (con != null)
                        con.BlankDependent = c.GetAttribute("blankdependent") == "1";
                }
                else if (c.Name == "sinterpin")
                    np.CreateSinterPin(nesting * ParsePoint(c.GetAttribute("position")), Double(c, "diameter", 0), Double(c, "angle", 0));
                else if (c.Name == "supportstructure")
                {
                    // Each support structure starts from a fresh default configuration; a missing
                    // pin diameter keeps the default.
                    SupportStructureConfig config = SupportStructures.GetDefaultConfig();
                    config.PinDiameter = Double(c, "pindiameter", config.PinDiameter);
                    List<Point3d> pins = new List<Point3d>();
                    foreach (string p in c.InnerText.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                        pins.Add(ParsePoint(p));
                    np.AddSupportStructure(new SLMSupportStructure(np, config, pins));
                }
                else if (c.Name == "sinterframe")
                {
                    int result = 0;
                    np.CreateSinterFrame(Double(c, "wall", 0), Double(c, "base", 0), Double(c, "basewidth", 0), Double(c, "plate", 0), Double(c, "plateoffset", 0), ref result);
                }
            }
            if (e.HasAttribute("sinterpintopplane"))
                np.SinterPinTopPlane = Double(e, "sinterpintopplane", 0);
            // Lock and toolpath flags are applied last, after every connector, pin, support
            // structure and frame has been created.
            np.SetUserLocked(e.GetAttribute("userlocked") == "1");
            np.SetToolPathsExist(e.GetAttribute("toolpaths") == "1");
        }

        /// <summary>
        /// The new element is created in the parent's document and appended as the last child, so
        /// siblings keep the order in which they are added.
        /// </summary>
        private static XmlElement Add(XmlElement parent, string name)
        {
            return (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
        }

        /// <summary>
        /// Round-trip R format in invariant culture, so the text parses back through Double or
        /// Numbers to the same value on any locale.
        /// </summary>
        private static string Number(double v)
        {
            return v.ToString("R", CultureInfo.InvariantCulture);
        }

        private static double Double(XmlElement e, string name, double missing)
        {
            double v;
            return double.TryParse(e.GetAttribute(name), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : missing;
        }

        private static string Vector(Coordinates3d v)
        {
            return v == null ? string.Empty : Number(v.X) + " " + Number(v.Y) + " " + Number(v.Z);
        }

        /// <summary>
        /// Splits on spaces and drops empty tokens; a token that is not an invariant-culture number
        /// makes double.Parse throw, which aborts the whole Read, whereas Double falls back to its
        /// default.
        /// </summary>
        private static double[] Numbers(string text)
        {
            List<double> values = new List<double>();
            foreach (string s in (text ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                values.Add(double.Parse(s, CultureInfo.InvariantCulture));
            return values.ToArray();
        }

        private static Vector3d ParseVector(string text)
        {
            double[] v = Numbers(text);
            return v.Length == 3 ? new Vector3d(v[0], v[1], v[2]) : null;
        }

        private static Point3d ParsePoint(string text)
        {
            double[] v = Numbers(text);
            // Anything other than exactly three numbers gives a default-constructed Point3d rather
            // than null.
            return v.Length == 3 ? new Point3d(v[0], v[1], v[2]) : new Point3d();
        }

        /// <summary>
        /// Row-major: index i goes to row i / 4, column i % 4, so i = 6 is row 1, column 2.
        /// </summary>
        private static string Matrix(Matrix3d m)
        {
            string[] v = new string[16];
            for (int i = 0; i < 16; i++)
                v[i] = Number(m.GetElement(i / 4, i % 4));
            return string.Join(" ", v);
        }

        private static Matrix3d ParseMatrix(string text)
        {
            double[] v = Numbers(text);
            Matrix3d m = new Matrix3d();
            // Fills at most 16 elements in the same row-major order; with fewer numbers the rest
            // keep the values of a new Matrix3d, and extra numbers are ignored.
            for (int i = 0; i < 16 && i < v.Length; i++)
                m.SetElement(i / 4, i % 4, v[i]);
            return m;
        }
    }
}
