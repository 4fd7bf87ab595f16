using System;
using System.IO;
using System.IO.Compression;
using System.Xml;

namespace Sylenix.Dental
{
    /// <summary>
    /// The project file: one XML document, root "hdproject", as it is in a .hdproj file and as
    /// the entry "project.xml" of the zip archive a .hdprojz file is. Under the root: "info" (the
    /// names shown in the blank administration), "thumbnail" (the project image, base64, its
    /// format as attribute), "model" (project type, machine tool, fixture, blank) and "parts"
    /// (the nested parts, each with its part as a part file element, see PartFile).
    /// </summary>
    internal static class ProjectFile
    {
        public const string Extension = ".hdproj";
        public const string ZippedExtension = ".hdprojz";
        public const string Root = "hdproject";
        private const string Entry = "project.xml";

        public static bool IsZipped(string file)
        {
            return string.Equals(Path.GetExtension(file), ZippedExtension, StringComparison.OrdinalIgnoreCase);
        }

        public static XmlDocument Create()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            doc.AppendChild(doc.CreateElement(Root));
            return doc;
        }

        public static XmlDocument Load(string file)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            if (IsZipped(file))
            {
                using (ZipArchive zip = ZipFile.OpenRead(file))
                {
                    ZipArchiveEntry entry = zip.GetEntry(Entry);
                    if (entry == null)
                        throw new InvalidDataException(file);
                    using (Stream s = entry.Open())
                        doc.Load(s);
                }
            }
            else
                doc.Load(file);
            if (doc.DocumentElement == null || doc.DocumentElement.Name != Root)
                throw new InvalidDataException(file);
            return doc;
        }

        /// <summary>Writes the document beside the file first, then replaces the file.</summary>
        public static void Save(XmlDocument doc, string file)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(file));
            Directory.CreateDirectory(dir);
            string temp = Path.Combine(dir, Path.GetFileName(file) + ".tmp");
            if (IsZipped(file))
            {
                if (File.Exists(temp))
                    File.Delete(temp);
                using (ZipArchive zip = ZipFile.Open(temp, ZipArchiveMode.Create))
                using (Stream s = zip.CreateEntry(Entry).Open())
                    doc.Save(s);
            }
            else
                doc.Save(temp);
            if (File.Exists(file))
                File.Delete(file);
            File.Move(temp, file);
        }
    }
}
