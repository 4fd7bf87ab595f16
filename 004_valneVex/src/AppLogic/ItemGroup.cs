using System.Collections;
using System.Collections.Generic;
using System.Xml;
using landaRex;
using Sylenix.Dental;

namespace valneVex.AppLogic
{
    /// <summary>
    /// The flags of an ItemGroup, the bit positions in its BitArray.
    /// </summary>
    public enum ItemGroupFlag
    {
        IGF_HIDDEN = 0,
        IGF_BOLD = 1,
        IGF_NO_ICON = 2,
        IGF_HEADER = 3,
        IGF_DROPDOWN = 4,
        IGF_RADIOGROUP = 5,
        IGF_CASCADING = 6,
        IGF_GENERATE_CHECK_MARK = 7
    }

    /// <summary>
    /// An item the UIToolBuilder keeps by name (e.g. a radio button group).
    /// </summary>
    public interface IGroupItem
    {
        string Name { get; }
    }

    /// <summary>
    /// One entry of the menu settings: a strip, a menu, a command item or a separator, with its
    /// flags and child entries. Read from the menu XML, where each entry is an element whose child
    /// elements hold its settings (name, type, hidden, bold, checkmark, category, hideicon,
    /// cascading, splitelement, radiobuttongroup, enabled) and whose child "items" holds its
    /// entries.
    /// </summary>
    public class ItemGroup
    {
        private static readonly string[] FlagAttributes = { "hidden", "bold", "hideicon", "category", "splitelement", "radiobuttongroup", "cascading", "checkmark" };
        private static readonly ItemGroupFlag[] FlagOfAttribute = { ItemGroupFlag.IGF_HIDDEN, ItemGroupFlag.IGF_BOLD, ItemGroupFlag.IGF_NO_ICON, ItemGroupFlag.IGF_HEADER, ItemGroupFlag.IGF_DROPDOWN, ItemGroupFlag.IGF_RADIOGROUP, ItemGroupFlag.IGF_CASCADING, ItemGroupFlag.IGF_GENERATE_CHECK_MARK };

        private string mTypeString;
        private string mNameString;
        private string mXmlName;
        private BitArray mFlags;
        private bool mEnabled = true;
        /// <summary>
        /// A licence condition of the "hidden" setting ("cl:feature" or "!cl:feature"), evaluated
        /// by HandleScripts.
        /// </summary>
        private string mHiddenCondition;
        private List<ItemGroup> mChildItemGroups = new List<ItemGroup>();

        public ItemGroup(string typeString, string nameString, BitArray flags)
        {
            mTypeString = typeString ?? string.Empty;
            mNameString = nameString ?? string.Empty;
            mXmlName = mNameString;
            mFlags = flags != null ? flags : new BitArray(8);
        }

        /// <summary>
        /// A group holding the given entries (e.g. the buttons of a radio group).
        /// </summary>
        public ItemGroup(List<ItemGroup> childItemGroups) : this(string.Empty, string.Empty, null)
        {
            if (childItemGroups != null)
                mChildItemGroups.AddRange(childItemGroups);
        }

        public bool Enabled
        {
            get { return mEnabled; }
            set { mEnabled = value; }
        }

        public bool GetFlag(ItemGroupFlag flag)
        {
            return mFlags.Get((int)flag);
        }

        public string GetNameString()
        {
            return mNameString;
        }

        public string GetTypeString()
        {
            return mTypeString;
        }

        /// <summary>
        /// The name of the entry's XML element.
        /// </summary>
        public string GetXmlName()
        {
            return mXmlName;
        }

        public List<ItemGroup> GetChildItemGroups()
        {
            return mChildItemGroups;
        }

        public void AddChildItem(ItemGroup itemGroup)
        {
            if (itemGroup != null)
                mChildItemGroups.Add(itemGroup);
        }

        /// <summary>
        /// Reads the entries of an "items" element. With useOverlayStructure the overlay's entries
        /// of the parent replace those of the base file. Returns true if an entry's visibility
        /// depends on a licence condition.
        /// </summary>
        public bool FillChildItems(XmlNode itemsNode, string parentXmlName, XmlDocument xmlDocument, XmlDocument xmlDocumentOverlay, bool useOverlayStructure)
        {
            if (itemsNode == null)
                return false;

            if (useOverlayStructure)
            {
                XmlNode overlayParent = UIToolBuilder.GetXmlNodeOverlay(xmlDocumentOverlay, parentXmlName);
                XmlNode overlayItems = overlayParent != null ? FindChild(overlayParent, "items") : null;
                if (overlayItems != null)
                    itemsNode = overlayItems;
            }

            bool conditions = false;
            foreach (XmlNode node in itemsNode.ChildNodes)
            {
                if (node.NodeType != XmlNodeType.Element)
                    continue;

                XmlNode overlayNode = UIToolBuilder.GetXmlNodeOverlay(xmlDocumentOverlay, parentXmlName + "." + node.Name);
                string name = UIToolBuilder.GetAttributeOverlay(node, overlayNode, "name");
                ItemGroup child = new ItemGroup(UIToolBuilder.GetAttributeOverlay(node, overlayNode, "type"),
                                                name.Length > 0 ? name : node.Name, null);
                child.mXmlName = node.Name;
                child.ReadSettings(node, overlayNode);
                conditions |= child.mHiddenCondition != null;

                XmlNode childItems = FindChild(node, "items");
                if (childItems != null)
                    conditions |= child.FillChildItems(childItems, node.Name, xmlDocument, xmlDocumentOverlay, useOverlayStructure);
                mChildItemGroups.Add(child);
            }
            return conditions;
        }

        private void ReadSettings(XmlNode node, XmlNode overlayNode)
        {
            for (int i = 0; i < FlagAttributes.Length; i++)
            {
                string value = UIToolBuilder.GetAttributeOverlay(node, overlayNode, FlagAttributes[i]);
                if (value.Length == 0)
                    continue;
                if (FlagOfAttribute[i] == ItemGroupFlag.IGF_HIDDEN && (value.StartsWith("cl:") || value.StartsWith("!cl:")))
                    mHiddenCondition = value;
                else
                    mFlags.Set((int)FlagOfAttribute[i], StringUtil.EqualsNonCaseSensitive(value, "true"));
            }

            string enabled = UIToolBuilder.GetAttributeOverlay(node, overlayNode, "enabled");
            if (enabled.Length > 0)
                mEnabled = !StringUtil.EqualsNonCaseSensitive(enabled, "false");
        }

        /// <summary>
        /// Evaluates the licence conditions of this entry and its entries: "cl:feature" hides the
        /// entry when the feature is licensed, "!cl:feature" when it is not.
        /// </summary>
        public void HandleScripts()
        {
            if (mHiddenCondition != null)
            {
                bool negated = mHiddenCondition.StartsWith("!");
                bool licensed = hyperDENT.cl(mHiddenCondition.Substring(negated ? 4 : 3));
                mFlags.Set((int)ItemGroupFlag.IGF_HIDDEN, negated ? !licensed : licensed);
            }
            foreach (ItemGroup child in mChildItemGroups)
                child.HandleScripts();
        }

        private static XmlNode FindChild(XmlNode node, string name)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element && StringUtil.EqualsNonCaseSensitive(child.Name, name))
                    return child;
            }
            return null;
        }
    }
}
