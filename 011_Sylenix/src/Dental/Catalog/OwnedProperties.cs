using System;
using System.Xml;

namespace Sylenix.Dental
{
    /// <summary>
    /// The user's own settings of a catalogue entry that is not edited itself (a machine tool,
    /// a fixture type, a laser sintering machine type): a bag tied to the entry by its ID, kept
    /// in a catalogue of its own.
    /// </summary>
    public abstract class OwnedProperties : CatalogItem
    {
        private string mOwnerID = String.Empty;

        protected OwnedProperties()
        {
        }

        protected OwnedProperties(CatalogItem owner)
        {
            if (owner != null)
            {
                mOwnerID = owner.ID;
                Name = owner.Name;
            }
        }

        internal string OwnerID
        {
            get { return mOwnerID; }
        }

        internal override void WriteTo(XmlElement e)
        {
            e.SetAttribute("owner", mOwnerID);
            base.WriteTo(e);
        }

        internal override void ReadFrom(XmlElement e)
        {
            mOwnerID = e.GetAttribute("owner");
            base.ReadFrom(e);
        }
    }

    /// <summary>
    /// The base of the sets of OwnedProperties.
    /// </summary>
    public abstract class OwnedPropertiesSet<T> : IDisposable where T : OwnedProperties
    {
        internal abstract CatalogStore<T> Store { get; }

        internal T Of(ICatalogEntry owner)
        {
            return owner == null ? null : Store.Entries.Find(p => p.OwnerID == owner.ID);
        }

        public void Add(T properties)
        {
            Store.Add(properties);
        }

        public void Remove(T properties)
        {
            Store.Remove(properties);
        }

        public void SaveChanges()
        {
            Store.Save();
        }

        public void Dispose()
        {
        }
    }
}
