using System;
using System.Collections.Generic;

namespace zalviNor.DataBinding
{
    /// <summary>
    /// A checkable entry described by named text attributes (e.g. the values of a part read from
    /// an order file), kept in the order they were added.
    /// </summary>
    public class CheckableAttributeDataItem : CheckableDataItem
    {
        private List<Tuple<string, string>> mAttributes;

        public CheckableAttributeDataItem()
        {
            mAttributes = new List<Tuple<string, string>>();
        }

        /// <summary>
        /// Starts with a copy of the given attributes (none for null).
        /// </summary>
        public CheckableAttributeDataItem(List<Tuple<string, string>> attributes)
        {
            mAttributes = (attributes != null) ? new List<Tuple<string, string>>(attributes) : new List<Tuple<string, string>>();
        }

        /// <summary>
        /// The attributes in the order added; the list is the item's own.
        /// </summary>
        public List<Tuple<string, string>> Attributes
        {
            get
            {
                return mAttributes;
            }
        }

        /// <summary>
        /// The value of the attribute of that name (exact case), or null. Among several of one name
        /// the last added counts, as in the part files written from the list.
        /// </summary>
        public string GetAttribute(string name)
        {
            Tuple<string, string> attribute = mAttributes.FindLast(a => a != null && a.Item1 == name);
            return (attribute != null) ? attribute.Item2 : null;
        }

        /// <summary>
        /// Appends the attribute, also when one of that name exists.
        /// </summary>
        public void AddAttribute(string name, string value)
        {
            mAttributes.Add(Tuple.Create(name, value));
        }

        public bool AttributeExists(string name)
        {
            return mAttributes.Exists(a => a != null && a.Item1 == name);
        }
    }
}
