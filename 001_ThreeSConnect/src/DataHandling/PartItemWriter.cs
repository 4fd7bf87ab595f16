/*
 * Converts between XML part descriptions and PartItem objects, and offers static helpers for
 * searching XML trees and reading attribute values as text, integer, double or time. ReadPartItems
 * feeds each path to ReadPartItemInfo. That method finds the root, the OrderInfo node and the
 * ModelElement nodes, then builds one PartItem per ModelElement that has an .stl path. It first
 * copies the element's own leaf values as attributes, then adds OrderInfo values the part does not
 * have yet. WritePartItemInfos checks the folder named by the 'partstatmanagerpath' setting and
 * writes one small partStatusItem file per named part into its "new" subfolder. The static
 * AttributeFilter list is shared by both copy loops, and problems are shown in modal error boxes
 * while the methods return null or skip the item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;

using zalviNor;

using ThreeSConnect.Properties;

namespace ThreeSConnect.DataHandling
{
    using zalviNor.DataBinding;
    using Sylenix.Dental;
    using InfoBox;

    public class PartItemWriter
    {
        #region "Public methods"
        /// <summary>
        /// Will be used when this program is called from the partstatmanager to load/change/get the items
        /// </summary>
        /// <param name="callListPartInqueue"></param>
        /// <returns></returns>
        public static List<PartItem> ReadPartItems(List<string> callListPartInqueue)
        {
            // The result is never null: when no path yields parts, an empty list comes back.
            List<PartItem> loadedParts = new List<PartItem>();

            if ((callListPartInqueue != null) && (callListPartInqueue.Count > 0))
            {
                foreach (string path3ox in callListPartInqueue)
                {
                    if (path3ox != null)
                    {
                        // ReadPartItemInfo returns null for an unreadable file after showing its
                        // own error box. Such files are skipped, so one bad file does not stop the
                        // rest, but the user may see one box per bad file.
                        List<PartItem> partsOf3OX = PartItemWriter.ReadPartItemInfo(path3ox);

                        if (partsOf3OX != null)
                        {
                            loadedParts.AddRange(partsOf3OX);
                        }
                    }
                }
            }

            return loadedParts;
        }

        public static List<PartItem> ReadPartItemInfo(string path3ox)
        {
            // A null or empty path returns null silently, unlike a missing or malformed file,
            // which also shows an error box.
            if ((path3ox == null) || (path3ox.Equals(string.Empty)))
            {
                return null;
            }

            // Load the 3OX-file to read it
            XmlDocument XMLPartStatusItem = new XmlDocument();
            // With no resolver, Load does not fetch external resources such as a DTD referenced by
            // the file.
            XMLPartStatusItem.XmlResolver = null;

            if (File.Exists(path3ox))
            {
                try
                {
                    XMLPartStatusItem.Load(path3ox);
                }
                catch
                {
                    Sylenix.Utils.LocString msg = new Sylenix.Utils.LocString("Msg_EInvalidXml", string.Format("File [File] is not a valid XML-file!", path3ox));
                    msg.InsertParameter("File", path3ox);
                    Sylenix.Utils.LocString title = new Sylenix.Utils.LocString("Msg_Title_Error", "Error");
                    CustomMessageBox.ShowMessageBox(msg.GetString(), title.GetString(), InformationBoxButtons.OK, InformationBoxIcon.ERROR);
                    return null;
                }
            }
            else
            {
                Sylenix.Utils.LocString msg = new Sylenix.Utils.LocString("Msg_EFileNotFound", string.Format("File [File] not found!", path3ox));
                msg.InsertParameter("File", path3ox);
                Sylenix.Utils.LocString title = new Sylenix.Utils.LocString("Msg_Title_Error", "Error");
                CustomMessageBox.ShowMessageBox(msg.GetString(), title.GetString(), InformationBoxButtons.OK, InformationBoxIcon.ERROR);
                return null;
            }

            // Retrieves the rootNode = 3OX
            XmlNode rootNode = XMLPartStatusItem.FirstChild;
            // The root is the first top-level node that has children. For example, with an XML
            // declaration, then a comment, then the main element, the declaration and the comment
            // have no children and are passed over, so the main element is chosen.
            while ((rootNode != null) && !rootNode.HasChildNodes)
            {
                rootNode = rootNode.NextSibling;
            }

            List<PartItem> parts = new List<PartItem>();
            if ((rootNode != null) && rootNode.HasChildNodes && (rootNode.ChildNodes != null))
            {
                //Get OrderInfo-node
                XmlNode orderInfoNode = GetFirstChildNodeWithName(rootNode, "OrderInfo");

                //Get ModelElements-nodes
                XmlNode modelElementsNode = GetFirstChildNodeWithName(rootNode, "ModelElements");
                if (modelElementsNode != null)
                {
                    // Only direct children named ModelElement count. If there are none, the method
                    // returns an empty list, not null.
                    List<XmlNode> modelElementNodes = GetAllChildNodes(modelElementsNode, "ModelElement");
                    if ((modelElementNodes != null) && (modelElementNodes.Count > 0))
                    {
                        foreach (XmlNode modelElementNode in modelElementNodes)
                        {
                            if (modelElementNode != null)
                            {
                                PartItem partItem = new PartItem();

                                // Get mesh-file-path
                                XmlNode camFilesNode = GetFirstChildNodeWithName(modelElementNode, "CAMFiles");
                                if (camFilesNode != null)
                                {
                                    // The extension match is case-sensitive, so a path ending in
                                    // ".STL" is not found. The helper returns string.Empty rather
                                    // than null when nothing matches.
                                    string meshFilePath = GetFirstPathValueWithExtension(camFilesNode, ".stl");
                                    if ((meshFilePath != null) && !meshFilePath.Equals(string.Empty))
                                    {
                                        if (AppGlobals.Instance() != null)
                                        {
                                            // The 'partstatmanagerpath' property falls back to an
                                            // empty string when unset. The mesh path is passed to
                                            // RelativePathTo together with the "new" subfolder of
                                            // that directory, the same folder WritePartItemInfos
                                            // writes into.
                                            string partStatManagerdir = (((Sylenix.Dental.Properties)AppGlobals.Instance()).GetValue("partstatmanagerpath") != null) ? ((Sylenix.Dental.Properties)AppGlobals.Instance()).GetValue("partstatmanagerpath") as string : string.Empty;
                                            string p3oxWriteDirectory = Path.Combine(partStatManagerdir, @"new\");
                                            meshFilePath = landaRex.PathUtil.RelativePathTo(p3oxWriteDirectory, meshFilePath);
                                        }

                                        partItem.MeshFilePath = meshFilePath;
                                    }
                                }

                                // The part name is the mesh file name without its extension; for
                                // example, a path ending in crown_12.stl gives crown_12. When no
                                // .stl path was set the name is empty or null, and the
                                // ModelElement is skipped, so it never appears in the result.
                                string partName = Path.GetFileNameWithoutExtension(partItem.MeshFilePath);
                                if ((partName == null) || partName.Equals(string.Empty))
                                {
                                    continue;
                                }
                                // These three entries are added before any values copied from the
                                // XML.
                                partItem.AddAttribute("partheight", "0");
                                partItem.AddAttribute("partname", partName);
                                partItem.AddAttribute("projectname", "");

                                if (modelElementNode.HasChildNodes && (modelElementNode.ChildNodes != null))
                                {
                                    foreach (XmlNode xmlNode in modelElementNode.ChildNodes)
                                    {
                                        // Only element children that hold text and no child
                                        // elements of their own are copied, and names in
                                        // AttributeFilter are left out. The element name becomes
                                        // the attribute key unchanged; empty elements such as
                                        // <Color/> fail IsValueNode and are not copied.
                                        if ((xmlNode != null) && (xmlNode.NodeType == XmlNodeType.Element) && IsValueNode(xmlNode) && !AttributeFilter.Contains(xmlNode.Name))
                                        {
                                            // Material is stored under the key "material". A
                                            // displayname attribute on it, matched in any letter
                                            // case, becomes "materialname".
                                            if (xmlNode.Name.Equals("Material"))
                                            {
                                                partItem.AddAttribute("material", xmlNode.InnerText);

                                                if ((xmlNode.Attributes != null) && (xmlNode.Attributes.Count > 0))
                                                {
                                                    foreach (XmlAttribute xmlAttribute in xmlNode.Attributes)
                                                    {
                                                        if ((xmlAttribute != null) && xmlAttribute.Name.ToLower().Equals("displayname"))
                                                        {
                                                            partItem.AddAttribute("materialname", xmlAttribute.Value);
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                partItem.AddAttribute(xmlNode.Name, xmlNode.InnerText);
                                            }
                                        }
                                    }
                                }

                                // OrderInfo values apply to every part of the file. Each one is
                                // added only when the part has no attribute of that name yet, so a
                                // ModelElement's own value takes precedence, and an OrderInfo
                                // Material is never copied.
                                if ((orderInfoNode != null) && orderInfoNode.HasChildNodes && (orderInfoNode.ChildNodes != null))
                                {
                                    foreach (XmlNode xmlNode in orderInfoNode.ChildNodes)
                                    {
                                        if ((xmlNode != null) && (xmlNode.NodeType == XmlNodeType.Element) && IsValueNode(xmlNode) && !AttributeFilter.Contains(xmlNode.Name) && !xmlNode.Name.Equals("Material") && !partItem.AttributeExists(xmlNode.Name))
                                        {
                                            partItem.AddAttribute(xmlNode.Name, xmlNode.InnerText);
                                        }
                                    }
                                }

                                parts.Add(partItem);
                            }
                        }
                    }
                }
            }

            return parts;
        }

        /// <summary>
        /// Does nothing for a null or empty list. Otherwise it needs the settings instance and an
        /// existing, writable 'partstatmanagerpath' folder; if any of these is missing, one error
        /// box is shown and no file is written.
        /// </summary>
        public static void WritePartItemInfos(List<PartItem> partItems)
        {
            if ((partItems == null) || (partItems.Count == 0))
            {
                // nothing to write
                return;
            }

            // get App globals
            AppGlobals _appGlobals = AppGlobals.Instance();
            if (_appGlobals == null)
            {
                Sylenix.Utils.LocString msg = new Sylenix.Utils.LocString("Connect_SettingsNotFound", "hyperDENT settings could not be found.");
                Sylenix.Utils.LocString title = new Sylenix.Utils.LocString("Msg_Title_Error", "Error");
                CustomMessageBox.ShowMessageBox(msg.GetString(), title.GetString(), InformationBoxButtons.OK, InformationBoxIcon.ERROR);
                return;
            }

            // get directory for p3ox-files
            string partstatmanager_dir = (((Sylenix.Dental.Properties)_appGlobals).GetValue("partstatmanagerpath") != null) ? ((Sylenix.Dental.Properties)_appGlobals).GetValue("partstatmanagerpath") as string : string.Empty;
            // The null check and the empty-string check come before Directory.Exists, so an unset
            // setting is reported as a missing directory.
            if ((partstatmanager_dir == null) || partstatmanager_dir.Equals(string.Empty) || !Directory.Exists(partstatmanager_dir))
            {
                Sylenix.Utils.LocString msg = new Sylenix.Utils.LocString("Msg_EDirNotFound", string.Format("Directory [Dir] not found!", partstatmanager_dir));
                msg.InsertParameter("Dir", partstatmanager_dir);
                Sylenix.Utils.LocString title = new Sylenix.Utils.LocString("Msg_Title_Error", "Error");
                CustomMessageBox.ShowMessageBox(msg.GetString(), title.GetString(), InformationBoxButtons.OK, InformationBoxIcon.ERROR);
                return;
            }
            else if (!landaRex.PathUtil.HasFolderWritePermission(partstatmanager_dir))
            {
                Sylenix.Utils.LocString msg = new Sylenix.Utils.LocString("Msg_EDirNotWriteable", string.Format("Directory [Dir] not writeable!", partstatmanager_dir));
                msg.InsertParameter("Dir", partstatmanager_dir);
                Sylenix.Utils.LocString title = new Sylenix.Utils.LocString("Msg_Title_Error", "Error");
                CustomMessageBox.ShowMessageBox(msg.GetString(), title.GetString(), InformationBoxButtons.OK, InformationBoxIcon.ERROR);
                return;
            }

            // The trailing backslash makes the result a folder path ending in a separator,
            // "<dir>\new\", matching the folder used in ReadPartItemInfo.
            string p3oxWriteDirectory = Path.Combine(partstatmanager_dir, @"new\");
            if (!Directory.Exists(p3oxWriteDirectory))
            {
                // Existence is checked again after creation, and writing is abandoned with an
                // error box if the folder still does not exist.
                Directory.CreateDirectory(p3oxWriteDirectory);
                if (!Directory.Exists(p3oxWriteDirectory))
                {
                    Sylenix.Utils.LocString msg = new Sylenix.Utils.LocString("Msg_ECreateDir", string.Format("Error creating directory [Dir]!", p3oxWriteDirectory));
                    msg.InsertParameter("Dir", p3oxWriteDirectory);
                    Sylenix.Utils.LocString title = new Sylenix.Utils.LocString("Msg_Title_Error", "Error");
                    CustomMessageBox.ShowMessageBox(msg.GetString(), title.GetString(), InformationBoxButtons.OK, InformationBoxIcon.ERROR);
                    return;
                }
            }

            foreach (PartItem partItem in partItems)
            {
                if (partItem != null)
                {
                    // Parts without a PartName are skipped without any message.
                    string partName = partItem.PartName;
                    if ((partName != null) && !partName.Equals(string.Empty))
                    {
                        XmlDocument p3oxDocument = new XmlDocument();
                        try
                        {
                            // create new xml document
                            XmlDeclaration declaration = p3oxDocument.CreateXmlDeclaration("1.0", "UTF-8", null);
                            p3oxDocument.AppendChild(declaration);
                            XmlNode p3ox_node = p3oxDocument.CreateElement("partStatusItem");
                            p3oxDocument.AppendChild(p3ox_node);
                            // Each output file holds a single file element: its text is the mesh
                            // path, and each part attribute becomes an XML attribute on it.
                            XmlNode filesNode = p3oxDocument.CreateElement("file");
                            filesNode.InnerText = partItem.MeshFilePath;

                            // set file attributes
                            List<Tuple<string, string>> attributes = partItem.Attributes;
                            if ((attributes != null) && (attributes.Count > 0))
                            {
                                foreach (Tuple<string, string> attribute in attributes)
                                {
                                    if ((attribute != null) && (attribute.Item1 != null) && !attribute.Item1.Equals(string.Empty))
                                    {
                                        XmlAttribute xmlAttribute = p3oxDocument.CreateAttribute(attribute.Item1);
                                        // A null value is written as an empty attribute instead of
                                        // being dropped.
                                        xmlAttribute.InnerText = attribute.Item2 != null ? attribute.Item2 : string.Empty;
                                        // Appending an attribute whose name is already on the
                                        // element replaces the earlier one, so with duplicate keys
                                        // the last value in the list is the one written.
                                        filesNode.Attributes.Append(xmlAttribute);
                                    }
                                }
                            }

                            p3ox_node.AppendChild(filesNode);
                        }
                        catch (Exception ex)
                        {
                            Sylenix.Utils.LocString title = new Sylenix.Utils.LocString("Msg_Title_Error", "Error");
                            CustomMessageBox.ShowMessageBox(ex.Message, title.GetString(), InformationBoxButtons.OK, InformationBoxIcon.ERROR);
                            // A failure while building one document skips only that part; the loop
                            // goes on with the next.
                            continue;
                        }

                        // save the document
                        string writeP3oxPath = Path.Combine(p3oxWriteDirectory, partName);
                        try
                        {
                            p3oxDocument.Save(writeP3oxPath);
                        }
                        catch (Exception)
                        {
                            // A failed save is reported for that file only, and the remaining
                            // parts are still written.
                            Sylenix.Utils.LocString msg = new Sylenix.Utils.LocString("Msg_EWriteFile", string.Format("Error writing file [File]", writeP3oxPath));
                            msg.InsertParameter("File", writeP3oxPath);
                            Sylenix.Utils.LocString title = new Sylenix.Utils.LocString("Msg_Title_Error", "Error");
                            CustomMessageBox.ShowMessageBox(msg.GetString(), title.GetString(), InformationBoxButtons.OK, InformationBoxIcon.ERROR);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Returns the attribute-value for the given XmlItem. In case
        /// there's no attribute with the given identifier, string.Empty will be returned.
        /// </summary>
        /// <param name="xmlNode">The XmlItem</param>
        /// <param name="identifier">The attribute name</param>
        /// <returns>The value of the attribute in case there's such, otherwise string.Empty will be returned.</returns>
        public static string GetAttribute(XmlNode xmlNode, string identifier)
        {
            // identifier must not be null, since it is dereferenced before any match is tried.
            // Names are compared with landaRex.StringUtil.EqualsNonCaseSensitive, and the first
            // matching attribute wins.
            if ((xmlNode == null) || (xmlNode.Attributes == null) || identifier.Equals(string.Empty))
            {
                return string.Empty;
            }

            foreach (XmlAttribute attribute in xmlNode.Attributes)
            {
                if ((attribute != null) && landaRex.StringUtil.EqualsNonCaseSensitive(attribute.Name, identifier))
                {
                    return attribute.InnerText;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the attribute-value casted in Integer for the given XmlItem. In case
        /// there's no attribute with the given identifier or the attribute's value could not
        /// be casted to Integer 0 will be returned.
        /// </summary>
        /// <param name="xmlNode">The XmlItem</param>
        /// <param name="identifier">The attribute name</param>
        /// <returns></returns>
        public static int GetAttributeAsInteger(XmlNode xmlNode, string identifier)
        {
            if ((xmlNode == null) || (xmlNode.Attributes == null) || identifier.Equals(string.Empty))
            {
                return 0;
            }

            foreach (XmlAttribute attribute in xmlNode.Attributes)
            {
                if ((attribute != null) && landaRex.StringUtil.EqualsNonCaseSensitive(attribute.Name, identifier))
                {
                    int intValue;
                    // The invariant culture is tried first, then the current culture. For example,
                    // " -7 " parses to -7, and "abc" makes the method return 0. A missing
                    // attribute also gives 0, so the two cases cannot be told apart.
                    bool ok = Int32.TryParse(attribute.InnerText, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out intValue);
                    if (!ok)
                    {
                        ok = Int32.TryParse(attribute.InnerText, out intValue);
                    }

                    return ok ? intValue : 0;
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns the attribute-value cast to a double for the given XmlItem. In case
        /// there's no attribute with the given identifier or the attribute's value could not
        /// be cast to a double then 0 will be returned.
        /// </summary>
        /// <param name="xmlNode">The XmlItem</param>
        /// <param name="identifier">The attribute name</param>
        /// <returns></returns>
        public static double GetAttributeAsDouble(XmlNode xmlNode, string identifier)
        {
            if ((xmlNode == null) || (xmlNode.Attributes == null) || identifier.Equals(string.Empty))
            {
                return 0f;
            }

            foreach (XmlAttribute attribute in xmlNode.Attributes)
            {
                if ((attribute != null) && landaRex.StringUtil.EqualsNonCaseSensitive(attribute.Name, identifier))
                {
                    double dblValue;
                    // Invariant parsing comes first, so "2.5" is read as 2.5 under any culture.
                    // "2,5" fails that step and is read by the current culture: as 2.5 where the
                    // comma is the decimal separator, or as 25 where it is a group separator.
                    bool ok = Double.TryParse(attribute.InnerText, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out dblValue);
                    if (!ok)
                    {
                        ok = Double.TryParse(attribute.InnerText, out dblValue);
                    }

                    return ok ? dblValue : 0f;
                }
            }

            return 0f;
        }

        /// <summary>
        /// Gets the attribute-value cast to a TimeSpan. In case the value of attribute with given identifier
        /// could not be cast to a TimeSpan, an empty TimeSpan will be returned.
        /// </summary>
        /// <param name="xmlNode">The XML-node</param>
        /// <param name="identifier">The name of the attribute</param>
        /// <returns></returns>
        public static TimeSpan GetAttributeAsTime(XmlNode xmlNode, string identifier)
        {
            if ((xmlNode == null) || (xmlNode.Attributes == null) || identifier.Equals(string.Empty))
            {
                return new TimeSpan();
            }

            foreach (XmlAttribute attribute in xmlNode.Attributes)
            {
                if ((attribute != null) && landaRex.StringUtil.EqualsNonCaseSensitive(attribute.Name, identifier))
                {
                    // The first two pieces from SeperateString with ':' are hours and minutes, and
                    // any further pieces are ignored. A piece that does not parse counts as 0. For
                    // example, pieces "1" and "30" give 1 h 30 min, and "0" and "90" also give 1 h
                    // 30 min because TimeSpan carries minutes over into hours.
                    string[] timeParts = landaRex.StringUtil.SeperateString(attribute.InnerText, ':');
                    int hour = 0, minute = 0;

                    if (timeParts != null)
                    {
                        if (timeParts.Length > 0)
                        {
                            int intValue;
                            bool ok = Int32.TryParse(timeParts[0], System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out intValue);
                            if (!ok)
                            {
                                ok = Int32.TryParse(timeParts[0], out intValue);
                            }
                            hour = ok ? intValue : 0;
                        }

                        if (timeParts.Length > 1)
                        {
                            int intValue;
                            bool ok = Int32.TryParse(timeParts[1], System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out intValue);
                            if (!ok)
                            {
                                ok = Int32.TryParse(timeParts[1], out intValue);
                            }
                            minute = ok ? intValue : 0;
                        }
                    }

                    // Seconds are always 0, and a value without ':' yields only hours.
                    return new TimeSpan(0, hour, minute, 0);
                }
            }

            return new TimeSpan();
        }

        /// <summary>
        /// Returns the value for the given XmlItem. In case of failure string.Empty will be returned.
        /// </summary>
        /// <param name="xmlNode">The XmlItem</param>
        /// <returns>The value of the XmlItem, in case of failure string.Empty will be returned.</returns>
        public static string GetValue(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return string.Empty;
            }

            // InnerText joins the text of all descendants, so on an element with children this is
            // their concatenated text, not one value.
            return xmlNode.InnerText;
        }

        /// <summary>
        /// Returns the child-node with given name, null if there's no child-node with given name.
        /// </summary>
        /// <param name="parentNode">The firstChild</param>
        /// <param name="identifier">Child-node name</param>
        /// <returns></returns>
        public static XmlNode GetChildNode(XmlNode parentNode, string identifier)
        {
            // Searches direct children only, compares names exactly and case-sensitively, and
            // returns the first match.
            if ((parentNode == null) || (identifier == null) || identifier.Equals(string.Empty))
            {
                return null;
            }

            if (parentNode.HasChildNodes && (parentNode.ChildNodes != null))
            {
                foreach (XmlNode xmlNode in parentNode.ChildNodes)
                {
                    if ((xmlNode != null) && xmlNode.Name.Equals(identifier))
                    {
                        return xmlNode;
                    }
                }
            }

            return null;
        }

        public static List<XmlNode> GetAllChildNodes(XmlNode parentNode, string identifier)
        {
            // Returns null for a null parent or a missing name, but an empty list when there are
            // simply no matches, so callers must handle both.
            if ((parentNode == null) || (identifier == null) || identifier.Equals(string.Empty))
            {
                return null;
            }

            List<XmlNode> childNodes = new List<XmlNode>();

            if (parentNode.HasChildNodes && (parentNode.ChildNodes != null))
            {
                foreach (XmlNode xmlNode in parentNode.ChildNodes)
                {
                    if ((xmlNode != null) && xmlNode.Name.Equals(identifier))
                    {
                        childNodes.Add(xmlNode);
                    }
                }
            }

            return childNodes;
        }

        /// <summary>
        /// Search runs in three passes: direct children, then grandchildren, then a full recursive
        /// search into each child in order. A match two levels down is therefore preferred over a
        /// deeper one under an earlier child. Below that depth, the whole subtree of the first
        /// child is searched before the second child.
        /// </summary>
        public static XmlNode GetFirstChildNodeWithName(XmlNode parentNode, string identifier)
        {
            if ((parentNode == null) || (identifier == null) || identifier.Equals(string.Empty))
            {
                return null;
            }

            if (parentNode.HasChildNodes && (parentNode.ChildNodes != null))
            {
                foreach (XmlNode xmlNode in parentNode.ChildNodes)
                {
                    if ((xmlNode != null) && xmlNode.Name.Equals(identifier))
                    {
                        return xmlNode;
                    }
                }
            }

            if (parentNode.HasChildNodes && (parentNode.ChildNodes != null))
            {
                foreach (XmlNode xmlNode in parentNode.ChildNodes)
                {
                    if (xmlNode != null)
                    {
                        XmlNode childNode = GetChildNode(xmlNode, identifier);
                        if (childNode != null)
                        {
                            return childNode;
                        }
                    }
                }
            }

            if (parentNode.HasChildNodes && (parentNode.ChildNodes != null))
            {
                foreach (XmlNode xmlNode in parentNode.ChildNodes)
                {
                    if (xmlNode != null)
                    {
                        // This recursion repeats the first two passes one level lower; that adds
                        // work but cannot change which node is found.
                        XmlNode childNode = GetFirstChildNodeWithName(xmlNode, identifier);
                        if (childNode != null)
                        {
                            return childNode;
                        }
                    }
                }
            }

            return null;
        }

        public static bool IsValueNode(XmlNode parentNode)
        {
            // True only for a node that has children, none of which are elements. For example,
            // <Color>white</Color> gives true, while <Color/> and <Color><Shade/></Color> give
            // false. A bare text node has no children and also gives false.
            if ((parentNode != null) && parentNode.HasChildNodes && (parentNode.ChildNodes != null))
            {
                foreach (XmlNode xmlNode in parentNode.ChildNodes)
                {
                    if ((xmlNode != null) && (xmlNode.NodeType == XmlNodeType.Element))
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks in this order: the node's own InnerText, only when the node holds text and no
        /// child elements and its extension equals the argument; then attribute values whose extension equals
        /// the argument exactly and case-sensitively, so ".STL" does not match ".stl"; then each
        /// child, recursively. Never returns null; returns string.Empty when nothing is found.
        /// </summary>
        public static string GetFirstPathValueWithExtension(XmlNode parentNode, string extension)
        {
            if (parentNode != null)
            {
                string value = parentNode.InnerText;
                // IsValueNode guards this step because an element's InnerText joins all descendant
                // text, which could end in the wanted extension without being one path. Text nodes
                // themselves never pass IsValueNode, so a path held as text is matched at its
                // parent element.
                if ((value != null) && !value.Equals(string.Empty) && IsValueNode(parentNode) && string.Equals(System.IO.Path.GetExtension(value), extension))
                {
                    return value;
                }

                //check attributes
                if ((parentNode.Attributes != null) && (parentNode.Attributes.Count > 0))
                {
                    foreach (XmlAttribute attribute in parentNode.Attributes)
                    {
                        if ((attribute != null) && (attribute.Value != null) && !attribute.Value.Equals(string.Empty))
                        {
                            value = attribute.Value;
                            string _extension = System.IO.Path.GetExtension(value);
                            if ((_extension != null) && !_extension.Equals(string.Empty) && _extension.Equals(extension))
                            {
                                return value;
                            }
                        }
                    }
                }

                // check child nodes
                if (parentNode.HasChildNodes && (parentNode.ChildNodes != null))
                {
                    // Children are searched depth-first in document order, so the first match in
                    // that order is returned even if a later sibling holds a shallower one.
                    foreach (XmlNode xmlNode in parentNode.ChildNodes)
                    {
                        if (xmlNode != null)
                        {
                            string childnode_value = GetFirstPathValueWithExtension(xmlNode, extension);
                            if ((childnode_value != null) && !childnode_value.Equals(string.Empty))
                            {
                                return childnode_value;
                            }
                        }
                    }
                }
            }

            return string.Empty;
        }
        #endregion

        /// <summary>
        /// Names are matched exactly and case-sensitively. Listed elements are kept out of both the
        /// ModelElement and the OrderInfo copy loops in ReadPartItemInfo.
        /// </summary>
        private static readonly List<string> AttributeFilter = new List<string>() { "ModelElementIndex", "NoOfUnits", "ModelFileName", "SystemLanguage", "StatusCode" };
    }
}
