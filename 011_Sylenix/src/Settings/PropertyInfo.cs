using System;
using Sylenix.Utils;

namespace Sylenix.Dental
{
    public delegate void FieldChangedHandler(object sender, string field);

    public delegate void PropertyInfoChangedHandler(object sender, string field);

    public delegate void ChangedHandler(object sender);

    /// <summary>
    /// One choice of an enum property: the label shown and the value stored.
    /// </summary>
    public class EnumItem
    {
        public EnumItem(LocString label, object value)
        {
            Label = label;
            Value = value;
        }

        public LocString Label { get; private set; }
        public object Value { get; private set; }
    }

    /// <summary>
    /// Describes one named value of a Properties bag: its type name ("bool", "int", "double",
    /// "string", "color", "directory", "file", "list", "point3d", "vector3d", ...), the texts the
    /// property grids show and the flags they honour.
    /// </summary>
    public class PropertyInfo
    {
        public PropertyInfo(string name, string type, object defaultValue, LocString label, LocString category)
        {
            Name = name;
            Type = type ?? string.Empty;
            DefaultValue = defaultValue;
            Label = label ?? new LocString(name, name);
            Category = category ?? new LocString();
            Description = new LocString();
            LabelPrefix = string.Empty;
            CustomType = string.Empty;
        }

        public string Name { get; private set; }
        public string Type { get; private set; }
        /// <summary>
        /// A finer kind of an ordinary type, e.g. "scalingvalue" for a double.
        /// </summary>
        public string CustomType { get; internal set; }
        public LocString Label { get; private set; }
        public string LabelPrefix { get; internal set; }
        public LocString Description { get; internal set; }
        public LocString Category { get; private set; }
        public object DefaultValue { get; private set; }
        public bool IsConstant { get; internal set; }
        public bool IsDisabled { get; internal set; }
        public EnumItem[] EnumItems { get; internal set; }

        public bool IsEnum
        {
            get { return EnumItems != null && EnumItems.Length > 0; }
        }

        /// <summary>
        /// For a "list" property: the bag a new list entry starts from.
        /// </summary>
        internal Properties ListItemTemplate { get; set; }

        /// <summary>
        /// A new entry for a "list" property, a copy of its template; null for other types.
        /// </summary>
        public Properties CreateListItem()
        {
            return ListItemTemplate != null ? ListItemTemplate.Clone() : null;
        }

        internal PropertyInfo Copy()
        {
            return (PropertyInfo)MemberwiseClone();
        }
    }
}
