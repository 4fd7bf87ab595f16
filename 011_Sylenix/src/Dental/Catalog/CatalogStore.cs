using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Sylenix.Dental
{
    /// <summary>
    /// An entry of a catalogue of the configuration database.
    /// </summary>
    internal interface ICatalogEntry
    {
        string ID { get; }
        string Name { get; }
        void WriteTo(XmlElement e);
        void ReadFrom(XmlElement e);
    }

    /// <summary>
    /// The configuration database: the folder of the setting "configdbpath".
    /// </summary>
    internal static class CatalogDatabase
    {
        public static string Folder
        {
            get { return AppGlobals.Instance().GetValue("configdbpath") as string ?? String.Empty; }
        }
    }

    /// <summary>
    /// One catalogue of the configuration database: its entries and its defaults, kept in one
    /// plain XML file in the folder of the setting "configdbpath":
    /// &lt;catalog kind=".."&gt;&lt;entry id=".." name=".."&gt;(the entry's values)&lt;/entry&gt;...
    /// &lt;default key=".." id=".."/&gt;...&lt;/catalog&gt;. Every set object of a catalogue shares its
    /// store. The file is read on first use and again when the folder setting has changed; Save
    /// writes it whole. An unreadable file throws on use, so the settings dialogs report it.
    /// </summary>
    internal sealed class CatalogStore<T> where T : class, ICatalogEntry
    {
        private readonly string mKind;
        private readonly Func<T> mCreate;
        private List<T> mEntries;
        private List<KeyValuePair<string, string>> mDefaults;
        private string mLoadedFile;

        public CatalogStore(string kind, Func<T> create)
        {
            mKind = kind;
            mCreate = create;
        }

        public string FileName
        {
            get { return Path.Combine(CatalogDatabase.Folder, mKind + ".xml"); }
        }

        public List<T> Entries
        {
            get
            {
                EnsureLoaded();
                return mEntries;
            }
        }

        public T[] ToArray()
        {
            return Entries.ToArray();
        }

        public T Find(string id)
        {
            if (id == null)
                return null;
            return Entries.Find(e => e.ID == id);
        }

        public T FindByName(string name)
        {
            if (name == null)
                return null;
            return Entries.Find(e => e.Name == name);
        }

        public bool Contains(T entry)
        {
            return entry != null && Entries.Contains(entry);
        }

        public void Add(T entry)
        {
            if (entry != null && !Entries.Contains(entry))
                Entries.Add(entry);
        }

        /// <summary>
        /// Takes the entry out of the catalogue with the defaults that name it.
        /// </summary>
        public bool Remove(T entry)
        {
            if (entry == null || !Entries.Remove(entry))
                return false;
            mDefaults.RemoveAll(d => d.Value == entry.ID);
            return true;
        }

        #region defaults

        public T GetDefault(string key)
        {
            EnsureLoaded();
            foreach (KeyValuePair<string, string> d in mDefaults)
                if (d.Key == key)
                    return Find(d.Value);
            return null;
        }

        public bool IsDefault(string key, T entry)
        {
            return entry != null && GetDefault(key) == entry;
        }

        public bool IsDefaultOfAnyKey(T entry)
        {
            EnsureLoaded();
            return entry != null && mDefaults.Exists(d => d.Value == entry.ID);
        }

        /// <summary>
        /// Makes the entry the default for the key, replacing the one before.
        /// </summary>
        public void SetDefault(string key, T entry)
        {
            RemoveDefault(key);
            if (entry != null)
                mDefaults.Add(new KeyValuePair<string, string>(key, entry.ID));
        }

        public void RemoveDefault(string key)
        {
            EnsureLoaded();
            mDefaults.RemoveAll(d => d.Key == key);
        }

        public void RemoveDefaults(T entry)
        {
            EnsureLoaded();
            if (entry != null)
                mDefaults.RemoveAll(d => d.Value == entry.ID);
        }

        #endregion

        #region file

        private void EnsureLoaded()
        {
            if (mEntries != null && mLoadedFile == FileName)
                return;
            Load();
        }

        /// <summary>
        /// Reads the file; a catalogue without a file is empty.
        /// </summary>
        public void Load()
        {
            string file = FileName;
            List<T> entries = new List<T>();
            List<KeyValuePair<string, string>> defaults = new List<KeyValuePair<string, string>>();
            if (File.Exists(file))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    XmlElement e = node as XmlElement;
                    if (e == null)
                        continue;
                    if (e.Name == "entry")
                    {
                        T entry = mCreate();
                        entry.ReadFrom(e);
                        entries.Add(entry);
                    }
                    else if (e.Name == "default")
                        defaults.Add(new KeyValuePair<string, string>(e.GetAttribute("key"), e.GetAttribute("id")));
                }
            }
            mEntries = entries;
            mDefaults = defaults;
            mLoadedFile = file;
        }

        public void Save()
        {
            EnsureLoaded();
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = doc.CreateElement("catalog");
            root.SetAttribute("kind", mKind);
            doc.AppendChild(root);
            foreach (T entry in mEntries)
            {
                XmlElement e = doc.CreateElement("entry");
                entry.WriteTo(e);
                root.AppendChild(e);
            }
            foreach (KeyValuePair<string, string> d in mDefaults)
            {
                XmlElement e = doc.CreateElement("default");
                e.SetAttribute("key", d.Key);
                e.SetAttribute("id", d.Value);
                root.AppendChild(e);
            }
            string file = FileName;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            string tmp = file + ".tmp";
            doc.Save(tmp);
            if (File.Exists(file))
                File.Delete(file);
            File.Move(tmp, file);
            mLoadedFile = file;
        }

        #endregion
    }
}
