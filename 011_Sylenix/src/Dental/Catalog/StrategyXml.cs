/*
 * Turns a bag of strategy parameters into "parameter" elements and back. WriteParameters writes
 * one element per property with its type, labels, default, current value, hidden flag and enum
 * items. ReadParameters rebuilds a PropertyInfo from each element, adds it to the bag and then
 * sets its value, using ClrType to choose what the texts parse to. Labels are written as id|text
 * by Text and split again by Loc.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Sylenix.Utils;

namespace Sylenix.Dental
{
    /// <summary>
    /// How strategy parameters are written: each as
    /// &lt;parameter name=".." type=".." label="id|text" category="id|text" default=".." value=".."
    /// [hidden="true"]&gt;&lt;item value=".." label="id|text"/&gt;...&lt;/parameter&gt; (items for an
    /// enum), values in invariant text form. The templates of the database use the same form.
    /// </summary>
    internal static class StrategyXml
    {
        /// <summary>
        /// Each child is made through the parent's owner document and appended only after all its
        /// attributes and items are in place.
        /// </summary>
        public static void WriteParameters(XmlElement parent, Properties bag)
        {
            foreach (string name in bag.GetProperties())
            {
                PropertyInfo info = bag.GetInfo(name);
                XmlElement e = parent.OwnerDocument.CreateElement("parameter");
                e.SetAttribute("name", name);
                e.SetAttribute("type", info.Type);
                e.SetAttribute("label", Text(info.Label));
                e.SetAttribute("category", Text(info.Category));
                if (info.DefaultValue != null)
                    e.SetAttribute("default", CatalogXml.ToText(info.DefaultValue));
                // A null default or null value leaves its attribute out, so on reading that
                // parameter is defined but gets no value from the file.
                object value = bag.GetValue(name);
                if (value != null)
                    e.SetAttribute("value", CatalogXml.ToText(value));
                if (info.IsDisabled)
                    e.SetAttribute("hidden", "true");
                // Items are written only for enum parameters, as child elements of the parameter,
                // each value in the same text form as the value attribute.
                if (info.IsEnum)
                    foreach (EnumItem item in info.EnumItems)
                    {
                        XmlElement i = parent.OwnerDocument.CreateElement("item");
                        i.SetAttribute("value", CatalogXml.ToText(item.Value));
                        i.SetAttribute("label", Text(item.Label));
                        e.AppendChild(i);
                    }
                parent.AppendChild(e);
            }
        }

        /// <summary>
        /// Defines the parameters of the element in the bag and sets their values.
        /// </summary>
        public static void ReadParameters(XmlElement parent, Properties bag)
        {
            foreach (XmlElement e in parent.SelectNodes("parameter"))
            {
                string type = e.GetAttribute("type");
                Type clr = ClrType(type);
                // GetAttribute gives the empty string for a missing attribute, so a default is
                // always parsed; only the value attribute is checked with HasAttribute below.
                object def = Parse(e.GetAttribute("default"), clr);
                // Without a label the parameter's name is shown; without a category an empty
                // LocString is used.
                PropertyInfo info = new PropertyInfo(e.GetAttribute("name"), type, def,
                    Loc(e.GetAttribute("label"), e.GetAttribute("name")), Loc(e.GetAttribute("category"), null));
                // Only the exact text "true" hides the parameter; any other text, or no attribute,
                // leaves it visible.
                info.IsDisabled = e.GetAttribute("hidden") == "true";
                List<EnumItem> items = new List<EnumItem>();
                // An item without a label shows its value text; its value is parsed to the
                // parameter's type, so enum items hold ints.
                foreach (XmlElement i in e.SelectNodes("item"))
                    items.Add(new EnumItem(Loc(i.GetAttribute("label"), i.GetAttribute("value")), Parse(i.GetAttribute("value"), clr)));
                // EnumItems is assigned only when at least one item was found, so a non-enum
                // parameter keeps what a new PropertyInfo starts with.
                if (items.Count > 0)
                    info.EnumItems = items.ToArray();
                bag.AddProperty(info);
                // The property is added first and its value is then set by name.
                if (e.HasAttribute("value"))
                    bag.SetValue(info.Name, Parse(e.GetAttribute("value"), clr));
            }
        }

        /// <summary>
        /// "enum" values are stored as ints, and any name not listed, "string" included, parses as
        /// string.
        /// </summary>
        private static Type ClrType(string type)
        {
            switch (type)
            {
                case "bool": return typeof(bool);
                case "int":
                case "enum": return typeof(int);
                case "double": return typeof(double);
                default: return typeof(string);
            }
        }

        /// <summary>
        /// When parsing fails, string parameters keep the raw text (empty for null) and every other
        /// type gets null.
        /// </summary>
        private static object Parse(string text, Type type)
        {
            object value;
            return CatalogXml.TryParse(text, type, out value) ? value : (type == typeof(string) ? (object)(text ?? String.Empty) : null);
        }

        /// <summary>
        /// A null id gives "|text"; a null LocString gives the empty string, which Loc reads back
        /// as the fallback.
        /// </summary>
        private static string Text(LocString s)
        {
            if (s == null)
                return String.Empty;
            return (s.GetStringId() ?? String.Empty) + "|" + s.GetString();
        }

        /// <summary>
        /// Splits at the first bar only, so the display text may hold bars, e.g. "a|b|c" gives id
        /// "a" and text "b|c"; without a bar the whole text is both id and text.
        /// </summary>
        private static LocString Loc(string text, string fallback)
        {
            if (String.IsNullOrEmpty(text))
                return fallback != null ? new LocString(fallback, fallback) : new LocString();
            int bar = text.IndexOf('|');
            return bar < 0 ? new LocString(text, text) : new LocString(text.Substring(0, bar), text.Substring(bar + 1));
        }
    }
}
