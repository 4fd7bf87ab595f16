/*
 * Saves a part to its own XML part format and loads it back, as plain XML (.hdpart) or as
 * gzip-compressed XML (.hdpartz), chosen by the file extension. Save reads the part's public state
 * into one XML document, and the mesh goes either to a separate STL file beside it or into the XML
 * as base64. Load parses that document and feeds each value back through the part's setters and
 * Add methods. Those setters and Add methods record undo steps and raise change events, so loading
 * into an open transaction records them.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Xml;
using Sylenix.Geo;

namespace Sylenix.Dental
{
    /// <summary>
    /// The program's own part files. A .hdpart file is XML:
    /// &lt;hdpart version="1" name=".." type="(part type identifier)" codeid=".." material="(intended material, by name)"&gt;
    ///   &lt;mesh file="(STL file, relative to the .hdpart file)"/&gt;
    ///   &lt;basetransformation&gt;(16 numbers, row by row)&lt;/basetransformation&gt;
    ///   &lt;occlusal&gt;x y z&lt;/occlusal&gt;
    ///   &lt;prepline type="(PrepLineType)" undercut="true|false" category="n" insert="x y z"&gt;x y z;x y z;...&lt;/prepline&gt;
    ///   &lt;screwchannel center="x y z" axis="x y z" radius="r" namehint=".."/&gt;
    ///   &lt;pontic&gt;x y z&lt;/pontic&gt; (a pontic position)
    ///   &lt;property name=".."&gt;(value)&lt;/property&gt; (the user properties, as text)
    /// &lt;/hdpart&gt;
    /// A .hdpartz file is self-contained: the same XML, gzip-compressed, with the mesh inside
    /// (&lt;mesh&gt;base64 of the binary STL&lt;/mesh&gt;). Numbers are written invariantly.
    /// </summary>
    internal static class PartFile
    {
        public const string HDPART = ".hdpart";
        public const string HDPARTZ = ".hdpartz";

        public static void Save(Part part, string fileName)
        {
            // The extension is compared case-insensitively; every extension other than .hdpartz
            // gives plain XML.
            bool packed = Path.GetExtension(fileName).ToLowerInvariant() == HDPARTZ;
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("hdpart");
            doc.AppendChild(root);
            root.SetAttribute("version", "1");
            root.SetAttribute("name", part.Name);
            // A part without a type is written with an empty identifier.
            root.SetAttribute("type", part.Type != null ? part.Type.IdentifierString : string.Empty);
            root.SetAttribute("codeid", part.CodeId());
            if (part.IntendedMaterial != null)
                root.SetAttribute("material", part.IntendedMaterial.Name);

            XmlElement mesh = add(root, "mesh", null);
            // A packed file passes the STL through a temporary file and embeds its bytes. A plain
            // one writes it beside the part file under the same name, e.g. case.hdpart gets
            // case.stl.
            string stl = packed ? Path.GetTempFileName() : Path.ChangeExtension(fileName, ".stl");
            MeshLoader.Write(stl, part.Mesh);
            if (packed)
            {
                mesh.InnerText = Convert.ToBase64String(File.ReadAllBytes(stl));
                File.Delete(stl);
            }
            else
                mesh.SetAttribute("file", Path.GetFileName(stl));

            Matrix3d b = part.BaseTransformation;
            string[] m = new string[16];
            // Row-major: element i is row i/4 and column i%4, e.g. i=6 is row 1, column 2. Load
            // reads it back in the same order.
            for (int i = 0; i < 16; i++)
                m[i] = num(b.GetElement(i / 4, i % 4));
            add(root, "basetransformation", string.Join(" ", m));
            add(root, "occlusal", vec(part.OcclusalInsertionDirection));
            foreach (PrepLine line in part.GetPrepLines())
            {
                // Points are joined by ";" and each point's coordinates by spaces, the layout Load
                // splits on.
                string[] pts = new string[line.Curve.Count];
                for (uint i = 0; i < line.Curve.Count; i++)
                    pts[i] = vec(line.Curve.Point(i));
                XmlElement e = add(root, "prepline", string.Join(";", pts));
                e.SetAttribute("type", line.Type.ToString());
                e.SetAttribute("undercut", line.Undercut ? "true" : "false");
                e.SetAttribute("category", line.Category.ToString(CultureInfo.InvariantCulture));
                e.SetAttribute("insert", vec(line.InsertionDirection));
            }
            foreach (ScrewChannel sc in part.GetAllScrewChannels())
            {
                XmlElement e = add(root, "screwchannel", null);
                e.SetAttribute("center", vec(sc.Center));
                e.SetAttribute("axis", vec(sc.MainAxis));
                e.SetAttribute("radius", num(sc.MaxRadius));
                e.SetAttribute("namehint", sc.NameHint);
            }
            // Pontic positions are stored as the part holds them, in part coordinates.
            foreach (Point3d pontic in part.GetPonticPositions())
                add(root, "pontic", vec(pontic));
            foreach (string name in part.UserProperties.GetProperties())
            {
                object value = part.UserProperties.GetValue(name);
                // Values are stored as invariant text. Load sets them back as strings, whatever
                // type they had.
                add(root, "property", value != null ? Convert.ToString(value, CultureInfo.InvariantCulture) : string.Empty).SetAttribute("name", name);
            }

            // The inner gzip stream is disposed before the file stream, which completes the
            // compressed data before the file closes.
            using (Stream file = File.Create(fileName))
            using (Stream s = packed ? (Stream)new GZipStream(file, CompressionMode.Compress) : file)
                doc.Save(s);
        }

        public static void Load(Part part, string fileName)
        {
            // Uses the same extension rule as Save, so the extension has to match how the file was
            // written.
            bool packed = Path.GetExtension(fileName).ToLowerInvariant() == HDPARTZ;
            XmlDocument doc = new XmlDocument();
            using (Stream file = File.OpenRead(fileName))
            using (Stream s = packed ? (Stream)new GZipStream(file, CompressionMode.Decompress) : file)
                doc.Load(s);
            XmlElement root = doc.DocumentElement;
            if (root == null || root.Name != "hdpart")
                throw new InvalidDataException("Not a part file: " + fileName);

            // Name and code id are assigned directly, with no undo step or change event.
            // Everything after this goes through the recording setters.
            part.SetLoaded(root.GetAttribute("name"), root.GetAttribute("codeid"));
            // An unknown or empty identifier keeps the type the part already has.
            IPartType type = partType(root.GetAttribute("type"));
            if (type != null)
                part.Type = type;
            // The intended material is looked up by its stored name in a new MaterialSet.
            part.IntendedMaterial = new MaterialSet().GetMaterialByName(root.GetAttribute("material"));

            XmlElement mesh = root["mesh"];
            if (mesh != null)
            {
                string stl = mesh.GetAttribute("file");
                // A non-empty file attribute means a plain file. Otherwise the element's text is
                // base64 STL, which is written to a temporary file so MeshLoader can read it.
                if (stl.Length > 0)
                    part.Mesh = MeshLoader.Load(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(fileName)), stl), 0.0);
                else
                {
                    string tmp = Path.GetTempFileName();
                    File.WriteAllBytes(tmp, Convert.FromBase64String(mesh.InnerText));
                    part.Mesh = MeshLoader.Load(tmp, 0.0);
                    File.Delete(tmp);
                }
            }
            XmlElement b = root["basetransformation"];
            if (b != null)
            {
                double[] v = nums(b.InnerText);
                Matrix3d m = new Matrix3d();
                // At most 16 numbers are used. Fewer leave the remaining elements as a new
                // Matrix3d holds them.
                for (int i = 0; i < 16 && i < v.Length; i++)
                    m.SetElement(i / 4, i % 4, v[i]);
                part.BaseTransformation = m;
            }
            XmlElement occ = root["occlusal"];
            if (occ != null)
                part.OcclusalInsertionDirection = toVec(occ.InnerText);
            foreach (XmlElement e in root.SelectNodes("prepline"))
            {
                Polyline3d curve = new Polyline3d();
                // Every point needs at least three space-separated numbers, or the index below
                // throws. Numbers beyond the third are ignored.
                foreach (string p in e.InnerText.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    double[] v = nums(p);
                    curve.AddPoint(new Point3d(v[0], v[1], v[2]));
                }
                PrepLineType t;
                // A type that does not parse falls back to Preparation. Undercut is set only by
                // the exact text "true", and a missing or non-integer category leaves the line's
                // own value.
                PrepLine line = new PrepLine(curve, Enum.TryParse(e.GetAttribute("type"), out t) ? t : PrepLineType.Preparation);
                line.Undercut = e.GetAttribute("undercut") == "true";
                int category;
                if (int.TryParse(e.GetAttribute("category"), NumberStyles.Integer, CultureInfo.InvariantCulture, out category))
                    line.Category = category;
                line.InsertionDirection = toVec(e.GetAttribute("insert"));
                part.AddPrepLine(line);
            }
            foreach (XmlElement e in root.SelectNodes("screwchannel"))
            {
                Vector3d c = toVec(e.GetAttribute("center"));
                // The stored centre is read as a vector and turned into a point. The radius
                // attribute has to hold at least one number.
                ScrewChannel sc = new ScrewChannel(new Point3d(c.X, c.Y, c.Z), toVec(e.GetAttribute("axis")), nums(e.GetAttribute("radius"))[0]);
                sc.NameHint = e.GetAttribute("namehint");
                part.AddScrewChannel(sc);
            }
            foreach (XmlElement e in root.SelectNodes("pontic"))
            {
                // Pontic positions go through AddPonticPosition, which resynchronises the native
                // vector after each one.
                Vector3d v = toVec(e.InnerText);
                part.AddPonticPosition(new Point3d(v.X, v.Y, v.Z));
            }
            foreach (XmlElement e in root.SelectNodes("property"))
                part.UserProperties.SetValue(e.GetAttribute("name"), e.InnerText);
        }

        private static IPartType partType(string identifier)
        {
            // Tries part type values 0 to 63 and returns the first valid type whose identifier
            // matches exactly, or null when none does.
            for (int i = 0; i < 64; i++)
            {
                PartType t = PartType.FromPartTypeValue(i);
                if (t != null && t.IsValid && t.IdentifierString == identifier)
                    return t;
            }
            return null;
        }

        private static XmlElement add(XmlElement parent, string name, string text)
        {
            XmlElement e = parent.OwnerDocument.CreateElement(name);
            // A null text leaves the element empty, as for mesh and screwchannel elements, which
            // carry their data in attributes.
            if (text != null)
                e.InnerText = text;
            parent.AppendChild(e);
            return e;
        }

        private static string num(double v)
        {
            // The "R" format round-trips the double, so a loaded number equals the saved one.
            return v.ToString("R", CultureInfo.InvariantCulture);
        }

        private static string vec(Coordinates3d v)
        {
            return num(v.X) + " " + num(v.Y) + " " + num(v.Z);
        }

        private static double[] nums(string text)
        {
            // Splits on spaces only and skips runs of spaces. A token that is not an
            // invariant-culture number throws FormatException.
            string[] parts = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            double[] v = new double[parts.Length];
            for (int i = 0; i < parts.Length; i++)
                v[i] = double.Parse(parts[i], CultureInfo.InvariantCulture);
            return v;
        }

        private static Vector3d toVec(string text)
        {
            double[] v = nums(text ?? string.Empty);
            // Anything other than exactly three numbers gives a new Vector3d, e.g. "1 2" or an
            // absent attribute.
            return v.Length == 3 ? new Vector3d(v[0], v[1], v[2]) : new Vector3d();
        }
    }
}
