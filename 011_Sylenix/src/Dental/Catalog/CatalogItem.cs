using System;
using System.Xml;
using Sylenix.Utils;

namespace Sylenix.Dental
{
    /// <summary>
    /// An entry of a catalogue of the configuration database: a bag of named values (shown by
    /// the property grids) with an ID and a name. The name is the value "name" (hidden from the
    /// grids). An entry that came with a project and is not in the database is local only.
    /// </summary>
    public abstract class CatalogItem : Properties, ICatalogEntry, IComparable
    {
        protected CatalogItem()
        {
            Define("name", "string", String.Empty, null, "General_name", "Name");
        }

        public virtual string Name
        {
            get { return GetValue("name") as string ?? String.Empty; }
            set { SetValue("name", value ?? String.Empty); }
        }

        public bool IsLocalOnly { get; internal set; }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Entries sort by name.
        /// </summary>
        public int CompareTo(object obj)
        {
            CatalogItem other = obj as CatalogItem;
            return other == null ? 1 : String.Compare(Name, other.Name, StringComparison.CurrentCulture);
        }

        /// <summary>
        /// Defines a value. category is "stringId|default text"; null hides the value from the
        /// property grids.
        /// </summary>
        protected PropertyInfo Define(string name, string type, object defaultValue, string category,
            string labelId, string labelText)
        {
            LocString cat = null;
            if (category != null)
            {
                string[] parts = category.Split('|');
                cat = new LocString(parts[0], parts.Length > 1 ? parts[1] : parts[0]);
            }
            PropertyInfo info = new PropertyInfo(name, type, defaultValue, new LocString(labelId, labelText), cat);
            info.IsDisabled = category == null;
            AddProperty(info);
            return info;
        }

        /// <summary>
        /// A copy with its own ID, in no catalogue yet.
        /// </summary>
        protected T CopyAs<T>() where T : CatalogItem
        {
            T copy = (T)base.Clone();
            copy.ID = Guid.NewGuid().ToString();
            copy.IsLocalOnly = false;
            return copy;
        }

        void ICatalogEntry.WriteTo(XmlElement e)
        {
            e.SetAttribute("id", ID);
            e.SetAttribute("name", Name);
            WriteTo(e);
        }

        void ICatalogEntry.ReadFrom(XmlElement e)
        {
            if (e.HasAttribute("id"))
                ID = e.GetAttribute("id");
            ReadFrom(e);
            if (e.HasAttribute("name"))
                Name = e.GetAttribute("name");
        }

        /// <summary>
        /// Writes the values; entries with more than values add theirs.
        /// </summary>
        internal virtual void WriteTo(XmlElement e)
        {
            CatalogXml.WriteProperties(e, this);
        }

        internal virtual void ReadFrom(XmlElement e)
        {
            CatalogXml.ReadProperties(e, this);
        }
    }
}
