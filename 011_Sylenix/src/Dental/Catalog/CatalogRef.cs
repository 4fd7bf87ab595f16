using System;
using System.Collections.Generic;
using System.Xml;

namespace Sylenix.Dental
{
    /// <summary>
    /// A reference from one catalogue entry to an entry of another catalogue, written as the
    /// other's ID and found again on first use after reading (so the catalogues may be read in
    /// any order).
    /// </summary>
    internal sealed class CatalogRef<T> where T : class, ICatalogEntry
    {
        private readonly CatalogStore<T> mStore;
        private T mEntry;
        private string mID;

        public CatalogRef(CatalogStore<T> store)
        {
            mStore = store;
        }

        public T Get()
        {
            if (mEntry == null && mID != null)
                mEntry = mStore.Find(mID);
            return mEntry;
        }

        public void Set(T entry)
        {
            mEntry = entry;
            mID = null;
        }

        public void Write(XmlElement e, string name)
        {
            T entry = Get();
            CatalogXml.WriteValue(e, name, entry != null ? entry.ID : null);
        }

        public void Read(XmlElement e, string name)
        {
            mEntry = null;
            mID = CatalogXml.ReadValue(e, name);
        }
    }

    /// <summary>
    /// A list of references (see CatalogRef); a null entry (written as an empty ID) stands for
    /// "all" where a filter allows it. IDs not found on reading are dropped.
    /// </summary>
    internal sealed class CatalogRefList<T> where T : class, ICatalogEntry
    {
        private readonly CatalogStore<T> mStore;
        private List<T> mEntries = new List<T>();
        private List<string> mIDs;

        public CatalogRefList(CatalogStore<T> store)
        {
            mStore = store;
        }

        public List<T> Entries
        {
            get
            {
                if (mIDs != null)
                {
                    foreach (string id in mIDs)
                    {
                        T entry = id.Length == 0 ? null : mStore.Find(id);
                        if (entry != null || id.Length == 0)
                            mEntries.Add(entry);
                    }
                    mIDs = null;
                }
                return mEntries;
            }
        }

        public void Add(T entry)
        {
            if (!Entries.Contains(entry))
                Entries.Add(entry);
        }

        public void Assign(CatalogRefList<T> other)
        {
            mEntries = new List<T>(other.Entries);
            mIDs = null;
        }

        public void Write(XmlElement e, string name)
        {
            List<string> ids = new List<string>();
            foreach (T entry in Entries)
                ids.Add(entry != null ? entry.ID : String.Empty);
            CatalogXml.WriteList(e, name, ids);
        }

        public void Read(XmlElement e, string name)
        {
            mEntries.Clear();
            mIDs = CatalogXml.ReadList(e, name);
        }
    }
}
