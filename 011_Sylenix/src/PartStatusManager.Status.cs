using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Sylenix
{
    namespace Dental
    {
        /// <summary>
        /// The part queue and the part tracking, kept as files in the part status folder (the
        /// "partstatmanagerpath" setting). The queue is its subfolder "new": one status file per
        /// part, &lt;partStatusItem&gt;&lt;file attribute="value" ...&gt;part file&lt;/file&gt;&lt;/partStatusItem&gt;,
        /// the part file relative to that folder (as the order reader writes them). The tracking is
        /// partstatus.xml in the folder: for each part file, the projects and blanks it was saved
        /// in. Both are on when the folder exists.
        /// </summary>
        public partial class PartStatusManager
        {
            public const string NewFolder = "new";
            private const string TrackingFile = "partstatus.xml";

            private readonly bool mConfigured = Configure();
            private string mProjectFile;
            private DomainModel mModel;

            private static unsafe bool Configure()
            {
                string dir = Folder;
                bool on = !string.IsNullOrEmpty(dir) && Directory.Exists(dir);
                fmdental.partStatusManager* p = fmdental.partStatusManager.Instance();
                p->mPartInQueueEnabled = on;
                p->mPartTrackingEnabled = on;
                return on;
            }

            private static string Folder
            {
                get { return AppGlobals.Instance().GetValue("partstatmanagerpath") as string; }
            }

            /// <summary>The project the parts of the model are saved in (null: none).</summary>
            public void SetCurrentProjectfile(string projectFile, DomainModel model)
            {
                mProjectFile = projectFile;
                mModel = model;
            }

            public void ConnectToModel(DomainModel model)
            {
                mModel = model;
            }

            public void DisconnectFromModel(DomainModel model)
            {
                if (mModel == model)
                    mModel = null;
            }

            /// <summary>
            /// Records that the part's file is nested in the current project's blank, and takes it
            /// out of the queue.
            /// </summary>
            public void UpdatePartStatus(NestedPart part)
            {
                Part p = part != null ? part.Part : null;
                if (!mConfigured || p == null || string.IsNullOrEmpty(p.ModelFilename) || string.IsNullOrEmpty(mProjectFile))
                    return;
                string file = Path.GetFullPath(Path.Combine(p.ModelPath ?? string.Empty, p.ModelFilename));
                Blank blank = mModel != null ? mModel.GetBlank() : null;
                XmlDocument doc = LoadTracking();
                XmlElement entry = FindTracked(doc, file);
                if (entry == null)
                {
                    entry = doc.CreateElement("part");
                    entry.SetAttribute("file", file);
                    doc.DocumentElement.AppendChild(entry);
                }
                string project = Path.GetFullPath(mProjectFile);
                foreach (XmlElement nested in Elements(entry, "nested"))
                    if (string.Equals(nested.GetAttribute("project"), project, StringComparison.OrdinalIgnoreCase))
                        entry.RemoveChild(nested);
                XmlElement n = doc.CreateElement("nested");
                n.SetAttribute("project", project);
                n.SetAttribute("blank", blank != null && blank.Name != null ? blank.Name : string.Empty);
                entry.AppendChild(n);
                doc.Save(Path.Combine(Folder, TrackingFile));
                DeleteFromNew(file);
            }

            /// <summary>
            /// How far the part file is used up: Empty once its part is nested in a saved project,
            /// Unused before.
            /// </summary>
            public PartFileStatus GetPartFileStatus(string partFile)
            {
                return GetPartNestingBlankNames(partFile).Length > 0 ? PartFileStatus.Empty : PartFileStatus.Unused;
            }

            /// <summary>The blanks the part file is nested in.</summary>
            public string[] GetPartNestingBlankNames(string partFile)
            {
                List<string> names = new List<string>();
                if (mConfigured && !string.IsNullOrEmpty(partFile))
                {
                    XmlElement entry = FindTracked(LoadTracking(), Path.GetFullPath(partFile));
                    if (entry != null)
                        foreach (XmlElement nested in Elements(entry, "nested"))
                            names.Add(nested.GetAttribute("blank"));
                }
                return names.ToArray();
            }

            /// <summary>The parts in the queue, of the given material only when filtered.</summary>
            public PartStatusManagerItem[] GetAllNew(bool filterMaterial, Material material)
            {
                List<PartStatusManagerItem> items = new List<PartStatusManagerItem>();
                string dir = mConfigured ? Path.Combine(Folder, NewFolder) : null;
                if (dir == null || !Directory.Exists(dir))
                    return items.ToArray();
                foreach (string statusFile in Directory.GetFiles(dir))
                {
                    PartStatusManagerItem item = ReadItem(statusFile);
                    if (item == null)
                        continue;
                    Material m = filterMaterial ? item.Material : null;
                    if (!filterMaterial || (material != null && m != null && m.Name == material.Name))
                        items.Add(item);
                    else
                        item.Dispose();
                }
                return items.ToArray();
            }

            /// <summary>Takes the part file out of the queue.</summary>
            public void DeleteFromNew(string partFile)
            {
                if (!mConfigured || string.IsNullOrEmpty(partFile))
                    return;
                foreach (PartStatusManagerItem item in GetAllNew(false, null))
                {
                    if (string.Equals(Path.GetFullPath(item.PartFile), Path.GetFullPath(partFile), StringComparison.OrdinalIgnoreCase))
                        File.Delete(item.StatusFile);
                    item.Dispose();
                }
            }

            /// <summary>
            /// Drops queue entries whose part file is gone and tracking entries whose part file or
            /// project is gone.
            /// </summary>
            public void RemoveAllInvalidReferences()
            {
                if (!mConfigured)
                    return;
                foreach (PartStatusManagerItem item in GetAllNew(false, null))
                {
                    if (!File.Exists(item.PartFile))
                        File.Delete(item.StatusFile);
                    item.Dispose();
                }
                XmlDocument doc = LoadTracking();
                foreach (XmlElement entry in Elements(doc.DocumentElement, "part"))
                {
                    foreach (XmlElement nested in Elements(entry, "nested"))
                        if (!File.Exists(nested.GetAttribute("project")))
                            entry.RemoveChild(nested);
                    if (!File.Exists(entry.GetAttribute("file")) || Elements(entry, "nested").Count == 0)
                        doc.DocumentElement.RemoveChild(entry);
                }
                doc.Save(Path.Combine(Folder, TrackingFile));
            }

            private static PartStatusManagerItem ReadItem(string statusFile)
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                try
                {
                    doc.Load(statusFile);
                }
                catch (XmlException)
                {
                    return null;
                }
                XmlElement file = doc.DocumentElement != null ? doc.DocumentElement["file"] : null;
                if (file == null || file.InnerText.Trim().Length == 0)
                    return null;
                Dictionary<string, string> data = new Dictionary<string, string>();
                foreach (XmlAttribute a in file.Attributes)
                    data[a.Name] = a.Value;
                string partFile = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(statusFile), file.InnerText.Trim().Replace('\\', Path.DirectorySeparatorChar)));
                return new PartStatusManagerItem(statusFile, partFile, data);
            }

            private static XmlDocument LoadTracking()
            {
                XmlDocument doc = new XmlDocument();
                string path = Path.Combine(Folder, TrackingFile);
                if (File.Exists(path))
                    doc.Load(path);
                else
                    doc.AppendChild(doc.CreateElement("partstatus"));
                return doc;
            }

            private static XmlElement FindTracked(XmlDocument doc, string file)
            {
                return Elements(doc.DocumentElement, "part").Find(e => string.Equals(e.GetAttribute("file"), file, StringComparison.OrdinalIgnoreCase));
            }

            /// <summary>The child elements of that name (a list of its own, so they may be removed while walking it).</summary>
            private static List<XmlElement> Elements(XmlElement parent, string name)
            {
                List<XmlElement> list = new List<XmlElement>();
                foreach (XmlNode n in parent.ChildNodes)
                    if (n is XmlElement && n.Name == name)
                        list.Add((XmlElement)n);
                return list;
            }

            /// <summary>The material of the catalogue with that ID or name, or null.</summary>
            internal static Material FindMaterial(string idOrName, string name)
            {
                Material[] all = new MaterialSet().GetAll();
                if (all != null)
                    foreach (Material m in all)
                        if (m != null && ((idOrName.Length > 0 && (m.ID == idOrName || m.Name == idOrName)) || (name.Length > 0 && m.Name == name)))
                            return m;
                return null;
            }
        }
    }
}
