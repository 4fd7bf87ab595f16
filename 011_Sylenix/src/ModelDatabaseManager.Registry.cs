/*
 * Keeps the list of saved projects as an XML file of project elements, each holding a full file
 * path and an archived flag. Every public method loads the file anew, changes the document in
 * memory, and saves it only when something changed, so no state lives between calls. Paths are
 * compared as full paths without regard to case. GetAll builds an item for each listed file that
 * still exists, which reads that project file, and keeps the items the switched-on filters let
 * through.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Sylenix
{
    namespace Dental
    {
        /// <summary>
        /// The blank administration: the list of saved projects, modeldatabases.xml in the
        /// configuration database folder ("configdbpath"), one entry per project file with its
        /// archive flag. What is shown of a project is read from the project file itself.
        /// </summary>
        public partial class ModelDatabaseManager
        {
            private const string RegistryFile = "modeldatabases.xml";

            private static string RegistryPath
            {
                // A missing or non-string configdbpath gives an empty folder, so the bare file
                // name is used relative to the current directory.
                get { return Path.Combine(AppGlobals.Instance().GetValue("configdbpath") as string ?? string.Empty, RegistryFile); }
            }

            private static XmlDocument Load()
            {
                XmlDocument doc = new XmlDocument();
                // A missing file yields an empty document with only the root element; nothing is
                // written until Save.
                if (File.Exists(RegistryPath))
                    doc.Load(RegistryPath);
                else
                    doc.AppendChild(doc.CreateElement("modeldatabases"));
                return doc;
            }

            private static void Save(XmlDocument doc)
            {
                // The folder is created first so that a first save into a new configuration folder
                // succeeds.
                Directory.CreateDirectory(Path.GetDirectoryName(RegistryPath));
                doc.Save(RegistryPath);
            }

            private static List<XmlElement> Entries(XmlDocument doc)
            {
                List<XmlElement> list = new List<XmlElement>();
                // Only direct child elements named project count; other nodes are skipped.
                foreach (XmlNode n in doc.DocumentElement.ChildNodes)
                    if (n is XmlElement && n.Name == "project")
                        list.Add((XmlElement)n);
                return list;
            }

            private static XmlElement Find(XmlDocument doc, string file)
            {
                // Both sides are full paths, so a relative name matches its absolute form, as do
                // names that differ only in case.
                string full = Path.GetFullPath(file);
                return Entries(doc).Find(e => string.Equals(e.GetAttribute("file"), full, StringComparison.OrdinalIgnoreCase));
            }

            public void AddModelDatabase(string file)
            {
                if (string.IsNullOrEmpty(file))
                    return;
                XmlDocument doc = Load();
                // A file that is already listed stays as it is, archived flag included.
                if (Find(doc, file) != null)
                    return;
                XmlElement e = doc.CreateElement("project");
                e.SetAttribute("file", Path.GetFullPath(file));
                e.SetAttribute("archived", "false");
                doc.DocumentElement.AppendChild(e);
                Save(doc);
            }

            /// <summary>Takes the saved project in (it is read anew each time it is listed).</summary>
            public void UpdateModelDatabase(string file)
            {
                // Only the path is stored, so an update registers a file that is not yet listed
                // and otherwise changes nothing.
                AddModelDatabase(file);
            }

            /// <summary>Takes the project out of the administration (the file stays).</summary>
            public void RemoveModelDatabase(string file)
            {
                if (string.IsNullOrEmpty(file))
                    return;
                XmlDocument doc = Load();
                XmlElement e = Find(doc, file);
                // The file is rewritten only when an entry was actually removed.
                if (e != null)
                {
                    doc.DocumentElement.RemoveChild(e);
                    Save(doc);
                }
            }

            public void MoveModelDatabaseToArchive(string file)
            {
                if (string.IsNullOrEmpty(file))
                    return;
                XmlDocument doc = Load();
                XmlElement e = Find(doc, file);
                if (e != null)
                {
                    // No method here sets the flag back to false; a file that is not listed is not
                    // added.
                    e.SetAttribute("archived", "true");
                    Save(doc);
                }
            }

            /// <summary>
            /// The saved projects whose file exists and whose blank passes the filters that are
            /// switched on: material, blank type, height range, top or bottom colour.
            /// </summary>
            public ModelDatabaseManagerItem[] GetAll(bool filterMaterial, Material material, bool filterBlankType, BlankType blankType,
                                                     bool filterHeight, double minHeight, double maxHeight, bool filterColor, Color color)
            {
                List<ModelDatabaseManagerItem> items = new List<ModelDatabaseManagerItem>();
                foreach (XmlElement e in Entries(Load()))
                {
                    string file = e.GetAttribute("file");
                    // Entries whose file is gone stay in the registry but are not listed.
                    if (!File.Exists(file))
                        continue;
                    // Only the exact value true counts as archived.
                    ModelDatabaseManagerItem item = new ModelDatabaseManagerItem(file, e.GetAttribute("archived") == "true");
                    // A filter that is off lets everything pass; one that is on fails when its
                    // reference is null. The height range includes both ends, e.g. 10 to 20 lets
                    // 20 pass, and the colour may match the top or the bottom.
                    bool pass = (!filterMaterial || (material != null && item.MaterialName == material.Name)) &&
                                (!filterBlankType || (blankType != null && item.BlankTypeName == blankType.Name)) &&
                                (!filterHeight || (item.BlankHeight >= minHeight && item.BlankHeight <= maxHeight)) &&
                                (!filterColor || (color != null && (item.TopColorName == color.Name || item.BottomColorName == color.Name)));
                    // Rejected items are disposed here; the returned ones are the caller's to
                    // dispose, as ContainsAnything does.
                    if (pass)
                        items.Add(item);
                    else
                        item.Dispose();
                }
                return items.ToArray();
            }

            public bool ContainsAnything(bool filterMaterial, Material material, bool filterBlankType, BlankType blankType,
                                         bool filterHeight, double minHeight, double maxHeight, bool filterColor, Color color)
            {
                // Builds and disposes the whole list just to test for one match, so every listed
                // project file is read.
                ModelDatabaseManagerItem[] items = GetAll(filterMaterial, material, filterBlankType, blankType, filterHeight, minHeight, maxHeight, filterColor, color);
                foreach (ModelDatabaseManagerItem item in items)
                    item.Dispose();
                return items.Length > 0;
            }
        }
    }
}
