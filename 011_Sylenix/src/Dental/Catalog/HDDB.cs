using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace Sylenix.Dental
{
    /// <summary>
    /// What the import found for an object of an export file.
    /// </summary>
    public enum ImportStatus
    {
        NewObject,
        ExistingIdentical,
        ExistingUpdated,
        ExistingDifferent
    }

    /// <summary>
    /// The catalogues whose entries go into export files (*.hddbexp): each by the element name
    /// of its entries there.
    /// </summary>
    internal static class HDDBKinds
    {
        internal abstract class Kind
        {
            public string Element;
            public abstract bool Owns(object entry);
            public abstract ICatalogEntry Create();
            public abstract ICatalogEntry Find(string id);
            public abstract void Add(ICatalogEntry entry);
            public abstract void Replace(ICatalogEntry old, ICatalogEntry entry);
            public abstract void Save();
        }

        private sealed class Kind<T> : Kind where T : class, ICatalogEntry
        {
            private readonly CatalogStore<T> mStore;
            private readonly Func<T> mCreate;

            public Kind(string element, CatalogStore<T> store, Func<T> create)
            {
                Element = element;
                mStore = store;
                mCreate = create;
            }

            public override bool Owns(object entry) { return entry is T; }
            public override ICatalogEntry Create() { return mCreate(); }
            public override ICatalogEntry Find(string id) { return mStore.Find(id); }
            public override void Add(ICatalogEntry entry) { mStore.Add((T)entry); }
            public override void Save() { mStore.Save(); }

            public override void Replace(ICatalogEntry old, ICatalogEntry entry)
            {
                int i = mStore.Entries.IndexOf((T)old);
                mStore.Entries[i] = (T)entry;
            }
        }

        // Referenced catalogues come first, so an import finds what later entries refer to.
        public static readonly Kind[] All =
        {
            new Kind<Material>("material", MaterialSet.sStore, () => new Material()),
            new Kind<Color>("color", ColorSet.sStore, () => new Color()),
            new Kind<BlankGeometry>("blankgeometry", BlankGeometrySet.sStore, () => new BlankGeometry()),
            new Kind<MillStrategyProfile>("millstrategyprofile", MillStrategyProfileSet.sStore, () => new MillStrategyProfile()),
            new Kind<BlankType>("blanktype", BlankTypeSet.sStore, () => new BlankType()),
            new Kind<ToolHolder>("toolholder", ToolHolderSet.sStore, () => new ToolHolder()),
            new Kind<Tool>("tool", ToolSet.sStore, () => new Tool()),
            new Kind<PartInformation>("partinformation", PartInformationSet.sStore, () => new PartInformation())
        };

        public static Kind Of(object entry)
        {
            return Array.Find(All, k => k.Owns(entry));
        }

        public static Kind Named(string element)
        {
            return Array.Find(All, k => k.Element == element);
        }

        /// <summary>
        /// The entry as written in an export (meshes and pictures inside).
        /// </summary>
        public static XmlElement Write(XmlDocument doc, Kind kind, ICatalogEntry entry)
        {
            XmlElement e = doc.CreateElement(kind.Element);
            bool embed = CatalogXml.Embed;
            CatalogXml.Embed = true;
            try
            {
                entry.WriteTo(e);
            }
            finally
            {
                CatalogXml.Embed = embed;
            }
            return e;
        }
    }

    /// <summary>
    /// Writes catalogue entries into an export file (*.hddbexp): a plain XML file
    /// &lt;hddbexport version="1"&gt; with one element per entry, as the database keeps it, with
    /// its meshes and pictures inside. An entry brings the entries it refers to (a blank type its
    /// material, geometry, colours and milling strategy profiles; a tool its holder), each
    /// written once.
    /// </summary>
    public class HDDBExport : IDisposable
    {
        private string mFile;
        private XmlDocument mDoc;
        private HashSet<string> mWritten;

        public HDDBExport()
        {
        }

        /// <summary>
        /// Starts writing to the file; with overwrite false the entries of an existing export file
        /// are kept and the new ones added.
        /// </summary>
        public void OpenFile(string fileName, bool overwrite)
        {
            mFile = fileName;
            mDoc = new XmlDocument();
            mWritten = new HashSet<string>();
            if (!overwrite && File.Exists(fileName))
            {
                mDoc.Load(fileName);
                foreach (XmlNode n in mDoc.DocumentElement.ChildNodes)
                    if (n is XmlElement)
                        mWritten.Add(((XmlElement)n).GetAttribute("id"));
            }
            else
            {
                XmlElement root = mDoc.CreateElement("hddbexport");
                root.SetAttribute("version", "1");
                mDoc.AppendChild(root);
            }
        }

        public void ExportObject(Material material) { Export(material); }
        public void ExportObject(Color color) { Export(color); }
        public void ExportObject(BlankGeometry geometry) { Export(geometry); }
        public void ExportObject(ToolHolder holder) { Export(holder); }
        public void ExportObject(PartInformation information) { Export(information); }

        public void ExportObject(MillStrategyProfile profile)
        {
            if (profile != null)
                Export(profile.MaterialFilter);
            Export(profile);
        }

        public void ExportObject(Tool tool)
        {
            if (tool != null)
                Export(tool.ToolHldr);
            Export(tool);
        }

        public void ExportObject(BlankType type)
        {
            if (type != null)
            {
                Export(type.Mat);
                Export(type.Geom);
                Export(type.TopColor);
                Export(type.BottomColor);
                foreach (MillStrategyProfile p in type.GetMillStrategyProfiles())
                    ExportObject(p);
            }
            Export(type);
        }

        private void Export(ICatalogEntry entry)
        {
            if (mDoc == null)
                throw new InvalidOperationException("No export file is open.");
            if (entry == null || mWritten.Contains(entry.ID))
                return;
            mDoc.DocumentElement.AppendChild(HDDBKinds.Write(mDoc, HDDBKinds.Of(entry), entry));
            mWritten.Add(entry.ID);
        }

        /// <summary>
        /// Writes the file; nothing happens when none is open.
        /// </summary>
        public void CloseFile()
        {
            if (mDoc == null)
                return;
            XmlDocument doc = mDoc;
            mDoc = null;
            doc.Save(mFile);
        }

        /// <summary>
        /// Whether the file is an export file that is not plain XML (an encrypted one of another
        /// installation; this one writes none). A missing file is not.
        /// </summary>
        public static bool IsFileEncrypted(string fileName)
        {
            if (!File.Exists(fileName))
                return false;
            byte[] head = new byte[64];
            int n;
            using (FileStream f = File.OpenRead(fileName))
                n = f.Read(head, 0, head.Length);
            string text = Encoding.UTF8.GetString(head, 0, n).TrimStart('\uFEFF', ' ', '\t', '\r', '\n');
            return n > 0 && !text.StartsWith("<", StringComparison.Ordinal);
        }

        public void Dispose()
        {
            mDoc = null;
        }
    }

    /// <summary>
    /// Reads an export file (see HDDBExport) into the configuration database.
    /// </summary>
    public class HDDBImport : IDisposable
    {
        private readonly XmlDocument mDoc = new XmlDocument();
        private readonly List<object> mObjects = new List<object>();
        private readonly List<ImportStatus> mStatus = new List<ImportStatus>();

        public HDDBImport(string fileName)
        {
            if (HDDBExport.IsFileEncrypted(fileName))
                throw new InvalidDataException(String.Format("'{0}' is not a plain export file.", fileName));
            mDoc.Load(fileName);
            if (mDoc.DocumentElement == null || mDoc.DocumentElement.Name != "hddbexport")
                throw new InvalidDataException(String.Format("'{0}' is not an export file.", fileName));
        }

        public void ImportObjects(bool overwrite)
        {
            ImportObjects(overwrite, false);
        }

        /// <summary>
        /// Adds the file's entries to the database: a new one is added; one that exists (same
        /// ID) and is identical stays; one that differs is replaced when overwrite is set, added
        /// as a copy (own ID, name marked as imported) when cloneModified is set, and otherwise
        /// left as it is. The changed catalogues are saved.
        /// </summary>
        public void ImportObjects(bool overwrite, bool cloneModified)
        {
            mObjects.Clear();
            mStatus.Clear();
            HashSet<HDDBKinds.Kind> changed = new HashSet<HDDBKinds.Kind>();
            foreach (XmlNode n in mDoc.DocumentElement.ChildNodes)
            {
                XmlElement e = n as XmlElement;
                HDDBKinds.Kind kind = e != null ? HDDBKinds.Named(e.Name) : null;
                if (kind == null)
                    continue;
                ICatalogEntry existing = kind.Find(e.GetAttribute("id"));
                ImportStatus status;
                ICatalogEntry entry = kind.Create();
                if (existing == null)
                {
                    entry.ReadFrom(e);
                    kind.Add(entry);
                    status = ImportStatus.NewObject;
                }
                else if (HDDBKinds.Write(mDoc, kind, existing).OuterXml == e.OuterXml)
                {
                    entry = existing;
                    status = ImportStatus.ExistingIdentical;
                }
                else if (overwrite)
                {
                    entry.ReadFrom(e);
                    kind.Replace(existing, entry);
                    status = ImportStatus.ExistingUpdated;
                }
                else if (cloneModified)
                {
                    XmlElement copy = (XmlElement)e.CloneNode(true);
                    copy.SetAttribute("id", Guid.NewGuid().ToString());
                    copy.SetAttribute("name", e.GetAttribute("name") + " (imported)");
                    entry.ReadFrom(copy);
                    kind.Add(entry);
                    status = ImportStatus.NewObject;
                }
                else
                {
                    entry = existing;
                    status = ImportStatus.ExistingDifferent;
                }
                if (status == ImportStatus.NewObject || status == ImportStatus.ExistingUpdated)
                    changed.Add(kind);
                mObjects.Add(entry);
                mStatus.Add(status);
            }
            foreach (HDDBKinds.Kind kind in HDDBKinds.All)
                if (changed.Contains(kind))
                    kind.Save();
        }

        public uint NrOfImportedObjects()
        {
            return (uint)mObjects.Count;
        }

        public object ImportedObjectAt(uint index)
        {
            return mObjects[(int)index];
        }

        public ImportStatus ImportedStatusAt(uint index)
        {
            return mStatus[(int)index];
        }

        public void Dispose()
        {
        }
    }
}
