/*
 * Converts catalogue entry data to and from child elements of an entry's XML element, and each
 * Write method has a Read counterpart that mirrors it. Plain values go through their type
 * converter in invariant form, so a file reads the same on any culture. Outlines become
 * semicolon-separated point text. Meshes and pictures become files below the database folder, or
 * base64 inside the element while Embed is set on the calling thread. Readers return null or a
 * caller's fallback on missing or unconvertible data rather than failing, except where a parse
 * throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Sylenix.Geo;

namespace Sylenix.Dental
{
    /// <summary>
    /// How the catalogue entries write their values: each value as
    /// &lt;value name=".."&gt;text&lt;/value&gt; in invariant text form, references to other entries
    /// by their ID, outlines as "x y;x y;...", meshes as STL files in the subfolder "Meshes" of
    /// the database folder, pictures as PNG files in "Icons".
    /// </summary>
    internal static class CatalogXml
    {
        /// <summary>
        /// Each property goes through WriteValue, which skips null values, so such a property keeps
        /// its default when read back.
        /// </summary>
        public static void WriteProperties(XmlElement parent, Properties p)
        {
            foreach (string name in p.GetProperties())
                WriteValue(parent, name, p.GetValue(name));
        }

        /// <summary>
        /// Reads the values of the bag's properties from the element, each converted to the type
        /// of its property; an unreadable value keeps its default. Other values of the element
        /// (the entry's references and the like) are left to the entry.
        /// </summary>
        public static void ReadProperties(XmlElement parent, Properties p)
        {
            // The relative path selects only direct child "value" elements; names the bag does not
            // define are skipped.
            foreach (XmlElement e in parent.SelectNodes("value"))
            {
                PropertyInfo info = p.GetInfo(e.GetAttribute("name"));
                if (info == null)
                    continue;
                object value = e.InnerText;
                // With a null default the raw text is stored as a string; otherwise the text must
                // convert to the default's type, e.g. default 1.5 with text "2.25" gives 2.25,
                // while "abc" fails and the property keeps its current value.
                if (info.DefaultValue != null && !TryParse(e.InnerText, info.DefaultValue.GetType(), out value))
                    continue;
                p.SetValue(info.Name, value);
            }
        }

        public static void WriteValue(XmlElement parent, string name, object value)
        {
            // A null value writes no element, so ReadValue later returns null and the typed
            // readers use their fallback.
            if (value == null)
                return;
            XmlElement e = parent.OwnerDocument.CreateElement("value");
            e.SetAttribute("name", name);
            string text = ToText(value);
            // Empty text leaves the element empty, and its InnerText reads back as an empty
            // string.
            if (text.Length > 0)
                e.InnerText = text;
            parent.AppendChild(e);
        }

        public static string ReadValue(XmlElement parent, string name)
        {
            // The first element with the name wins; null when there is none.
            foreach (XmlElement e in parent.SelectNodes("value"))
                if (e.GetAttribute("name") == name)
                    return e.InnerText;
            return null;
        }

        public static double ReadDouble(XmlElement parent, string name, double fallback)
        {
            object v;
            // A missing value reaches TryParse as null and fails, so e.g. an absent or "abc" value
            // returns the fallback.
            return TryParse(ReadValue(parent, name), typeof(double), out v) ? (double)v : fallback;
        }

        public static bool ReadBool(XmlElement parent, string name, bool fallback)
        {
            object v;
            return TryParse(ReadValue(parent, name), typeof(bool), out v) ? (bool)v : fallback;
        }

        public static string ToText(object value)
        {
            if (value is string)
                return (string)value;
            // The value must not be null, which WriteValue checks; a double 0.5 becomes "0.5"
            // whatever the machine's decimal separator.
            return TypeDescriptor.GetConverter(value.GetType()).ConvertToInvariantString(value);
        }

        public static bool TryParse(string text, Type type, out object value)
        {
            value = null;
            if (text == null)
                return false;
            // Strings are returned untrimmed; every other type is trimmed before conversion.
            if (type == typeof(string))
            {
                value = text;
                return true;
            }
            try
            {
                value = TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text.Trim());
                // Any converter exception, or a null result, counts as failure so the caller falls
                // back.
                return value != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #region lists, outlines, meshes and pictures

        /// <summary>
        /// One element per item, named by the name argument and appended in order.
        /// </summary>
        public static void WriteList(XmlElement parent, string name, IEnumerable<string> items)
        {
            foreach (string item in items)
            {
                XmlElement e = parent.OwnerDocument.CreateElement(name);
                if (item.Length > 0)
                    e.InnerText = item;
                parent.AppendChild(e);
            }
        }

        public static List<string> ReadList(XmlElement parent, string name)
        {
            List<string> items = new List<string>();
            // Items are trimmed, so leading or trailing spaces of an item do not survive a round
            // trip.
            foreach (XmlElement e in parent.SelectNodes(name))
                items.Add(e.InnerText.Trim());
            return items;
        }

        public static string OutlineToText(Polyline2d poly)
        {
            StringBuilder sb = new StringBuilder();
            // A null polyline gives an empty string; only X and Y are written, in round-trip "R"
            // form, e.g. points (1,2) and (3.5,0) give "1 2;3.5 0".
            for (uint i = 0; poly != null && i < poly.Count; i++)
            {
                Point3d p = poly.Point(i);
                if (sb.Length > 0)
                    sb.Append(';');
                sb.Append(p.X.ToString("R", CultureInfo.InvariantCulture)).Append(' ')
                  .Append(p.Y.ToString("R", CultureInfo.InvariantCulture));
            }
            return sb.ToString();
        }

        public static Polyline2d OutlineFromText(string text)
        {
            // Empty text reads back as null rather than an empty polyline, matching a written
            // outline without points.
            if (string.IsNullOrEmpty(text))
                return null;
            Polyline2d poly = new Polyline2d();
            foreach (string point in text.Split(';'))
            {
                string[] xy = point.Trim().Split(' ');
                // A piece that does not split into exactly two parts on single spaces is skipped,
                // e.g. "1  2" with two spaces yields three parts; a non-numeric part makes
                // double.Parse throw.
                if (xy.Length == 2)
                    poly.AddPoint(double.Parse(xy[0], CultureInfo.InvariantCulture), double.Parse(xy[1], CultureInfo.InvariantCulture));
            }
            return poly;
        }

        /// <summary>
        /// While set (on this thread), meshes and pictures are written into the element itself
        /// (base64 of the file) instead of files beside the database: for exports.
        /// </summary>
        [ThreadStatic]
        public static bool Embed;

        /// <summary>
        /// Writes the mesh as "Meshes/&lt;file&gt;.stl" below the database folder and names the file
        /// in the element; an empty mesh writes nothing.
        /// </summary>
        public static void WriteMesh(XmlElement parent, string name, string file, Mesh3d mesh)
        {
            // No element is written, so ReadMesh returns null for it.
            if (mesh == null || mesh.Empty)
                return;
            WriteFile(parent, name, Path.Combine("Meshes", file + ".stl"), path => MeshLoader.Write(path, mesh));
        }

        public static Mesh3d ReadMesh(XmlElement parent, string name)
        {
            return ReadFile(parent, name, path => MeshLoader.Load(path, 0.0));
        }

        private static void WriteFile(XmlElement parent, string name, string relative, Action<string> write)
        {
            XmlElement e = parent.OwnerDocument.CreateElement(name);
            // Embed is thread-static, so only writes on the thread that set it are embedded.
            if (Embed)
            {
                // The writer needs a path, so the data goes through a temporary file that is
                // deleted in finally even when writing throws.
                string tmp = Path.GetTempFileName();
                try
                {
                    write(tmp);
                    e.SetAttribute("data", Convert.ToBase64String(File.ReadAllBytes(tmp)));
                }
                finally
                {
                    File.Delete(tmp);
                }
            }
            else
            {
                string path = Path.Combine(CatalogDatabase.Folder, relative);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                write(path);
                // The stored path uses forward slashes, whatever separator Path.Combine put in.
                e.SetAttribute("file", relative.Replace('\\', '/'));
            }
            parent.AppendChild(e);
        }

        private static T ReadFile<T>(XmlElement parent, string name, Func<string, T> read) where T : class
        {
            // Only the first child element with the name is read.
            XmlElement e = parent.SelectSingleNode(name) as XmlElement;
            if (e == null)
                return null;
            // Embedded data takes precedence over a file name, so an exported element reads
            // without the database folder.
            if (e.HasAttribute("data"))
            {
                string tmp = Path.GetTempFileName();
                try
                {
                    File.WriteAllBytes(tmp, Convert.FromBase64String(e.GetAttribute("data")));
                    return read(tmp);
                }
                finally
                {
                    File.Delete(tmp);
                }
            }
            string path = Path.Combine(CatalogDatabase.Folder, e.GetAttribute("file"));
            // A referenced file that is gone gives null rather than an error.
            return File.Exists(path) ? read(path) : null;
        }

        public static void WritePicture(XmlElement parent, string name, string file, System.Drawing.Bitmap picture)
        {
            if (picture == null)
                return;
            WriteFile(parent, name, Path.Combine("Icons", file + ".png"), path => picture.Save(path, System.Drawing.Imaging.ImageFormat.Png));
        }

        public static System.Drawing.Bitmap ReadPicture(XmlElement parent, string name)
        {
            return ReadFile(parent, name, path =>
            {
                // Copying into a new Bitmap before the loaded image is disposed releases the file,
                // so the temporary file can be deleted afterwards.
                using (System.Drawing.Image image = System.Drawing.Image.FromFile(path))
                    return new System.Drawing.Bitmap(image);
            });
        }

        #endregion
    }
}
