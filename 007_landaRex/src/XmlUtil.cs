using System;
using System.Xml;
using System.Globalization;

namespace landaRex
{
    /// <summary>
    /// simple xml utilities
    /// </summary>
    public class XMLUtil
    {
        /// <summary>
        /// searches for the first child node of a given parent node
        /// which has the name of the identifier
        /// </summary>
        /// <param name="parentNode">node to search</param>
        /// <param name="identifier">name of the child node to search for</param>
        /// <returns>a valid node, or null</returns>
        public static XmlNode GetChildNode(XmlNode parentNode, string identifier)
        {
            if (parentNode == null ||
                identifier == null || identifier.Equals(String.Empty))
            {
                return null;
            }
            // Only direct children are searched, not deeper descendants. Node names are matched
            // case-sensitively and the first match wins.
            if (parentNode.HasChildNodes && parentNode.ChildNodes != null)
            {
                foreach (XmlNode xmlNode in parentNode.ChildNodes)
                {
                    if (xmlNode != null &&
                        xmlNode.Name.Equals(identifier))
                    {
                        return xmlNode;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// returns the inner text of the node or an empty string
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <returns></returns>
        public static string GetValue(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                // A null node gives an empty string rather than null, so the result can be used
                // without a check.
                return String.Empty;
            }
            return xmlNode.InnerText;
        }

        /// <summary>
        /// returns the name of the node
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <returns></returns>
        public static string GetName(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return String.Empty;
            }
            return xmlNode.Name;
        }

        /// <summary>
        /// returns the first attribute with a given name
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <param name="identifier"></param>
        /// <param name="res"></param>
        /// <returns></returns>
        public static bool GetAttribute(XmlNode xmlNode, string identifier, out string res)
        {
            res = String.Empty;
            // Unlike GetChildNode, attribute names are matched case-insensitively.
            if (xmlNode == null ||
                xmlNode.Attributes == null ||
                identifier.Equals(String.Empty))
            {
                return false;
            }

            // The first attribute whose name matches is returned. The out value stays empty when
            // none matches.
            foreach (XmlAttribute xmlAttribute in xmlNode.Attributes)
            {
                if (xmlAttribute != null &&
                    StringUtil.EqualsNonCaseSensitive(xmlAttribute.Name, identifier))
                {
                    res = xmlAttribute.InnerText;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// returns the first integer attribute with a given name
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <param name="identifier"></param>
        /// <param name="res"></param>
        /// <returns></returns>
        public static bool GetAttributeAsInteger(XmlNode xmlNode, string identifier, out int res)
        {
            res = 0;
            if (xmlNode == null ||
                xmlNode.Attributes == null ||
                identifier.Equals(String.Empty))
            {
                return false;
            }

            int localRes;
            bool parseSuccess;

            foreach (XmlAttribute xmlAttribute in xmlNode.Attributes)
            {
                // Only the first attribute with a matching name is considered. If its value does
                // not parse, the method returns false at once without looking at later attributes.
                if (xmlAttribute != null &&
                    StringUtil.EqualsNonCaseSensitive(xmlAttribute.Name, identifier))
                {
                    // try to parse invariant first
                    parseSuccess = int.TryParse(xmlAttribute.InnerText, NumberStyles.Integer, CultureInfo.InvariantCulture.NumberFormat, out localRes);
                    // type to parse with current culture
                    if (!parseSuccess)
                    {
                        // The invariant culture is tried before the current one here, which is the
                        // reverse of StringUtil.CultureParse. Stored XML values are therefore read
                        // in the neutral format first.
                        parseSuccess = int.TryParse(xmlAttribute.InnerText, out localRes);
                    }

                    // if we have succeeded
                    if (parseSuccess)
                    {
                        res = localRes;
                        return true;
                    }
                    else
                    {
                        // res stays 0 on a parse failure.
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// returns the first unsigned integer attribute with a given name
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <param name="identifier"></param>
        /// <param name="res"></param>
        /// <returns></returns>
        public static bool GetAttributeAsUInt32(XmlNode xmlNode, string identifier, out uint res)
        {
            res = 0;
            if (xmlNode == null ||
                xmlNode.Attributes == null ||
                identifier.Equals(String.Empty))
            {
                return false;
            }

            uint localRes;
            bool parseSuccess;

            foreach (XmlAttribute xmlAttribute in xmlNode.Attributes)
            {
                if (xmlAttribute != null &&
                    StringUtil.EqualsNonCaseSensitive(xmlAttribute.Name, identifier))
                {
                    // try with invariant culture first
                    parseSuccess = uint.TryParse(xmlAttribute.InnerText, NumberStyles.Integer, CultureInfo.InvariantCulture.NumberFormat, out localRes);
                    // try with current culture
                    if (!parseSuccess)
                    {
                        parseSuccess = uint.TryParse(xmlAttribute.InnerText, out localRes);
                    }

                    // if we have succeeded
                    if (parseSuccess)
                    {
                        res = localRes;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// returns the first long integer attribute with a given name
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <param name="identifier"></param>
        /// <param name="res"></param>
        /// <returns></returns>
        public static bool GetAttributeAsLong(XmlNode xmlNode, string identifier, out long res)
        {
            res = 0;
            if (xmlNode == null ||
                xmlNode.Attributes == null ||
                identifier.Equals(String.Empty))
            {
                return false;
            }

            long localRes;
            bool parseSuccess;

            foreach (XmlAttribute xmlAttribute in xmlNode.Attributes)
            {
                if (xmlAttribute != null &&
                    StringUtil.EqualsNonCaseSensitive(xmlAttribute.Name, identifier))
                {
                    // try with invariant culture first
                    parseSuccess = long.TryParse(xmlAttribute.InnerText, NumberStyles.Integer, CultureInfo.InvariantCulture.NumberFormat, out localRes);
                    // try with current culture
                    if (!parseSuccess)
                    {
                        parseSuccess = long.TryParse(xmlAttribute.InnerText, out localRes);
                    }

                    // if we have succeeded
                    if (parseSuccess)
                    {
                        res = localRes;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// returns the first double attribute with a given name
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <param name="identifier"></param>
        /// <param name="res"></param>
        /// <returns></returns>
        public static bool GetAttributeAsDouble(XmlNode xmlNode, string identifier, out double res)
        {
            res = 0;
            if (xmlNode == null ||
                xmlNode.Attributes == null ||
                identifier.Equals(String.Empty))
            {
                return false;
            }

            double localRes;
            bool parseSuccess;

            foreach (XmlAttribute xmlAttribute in xmlNode.Attributes)
            {
                if (xmlAttribute != null &&
                    StringUtil.EqualsNonCaseSensitive(xmlAttribute.Name, identifier))
                {
                    // try to parse invariant first
                    parseSuccess = double.TryParse(xmlAttribute.InnerText, NumberStyles.Float, CultureInfo.InvariantCulture.NumberFormat, out localRes);
                    // type to parse with current culture
                    if (!parseSuccess)
                    {
                        parseSuccess = double.TryParse(xmlAttribute.InnerText, out localRes);
                    }

                    // if we have succeeded
                    if (parseSuccess)
                    {
                        res = localRes;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// returns the first bool attribute with a given name
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <param name="identifier"></param>
        /// <param name="res"></param>
        /// <returns></returns>
        public static bool GetAttributeAsBool(XmlNode xmlNode, string identifier, out bool res)
        {
            res = false;
            if (xmlNode == null ||
                xmlNode.Attributes == null ||
                identifier.Equals(String.Empty))
            {
                return false;
            }

            bool localRes;
            bool parseSuccess;

            foreach (XmlAttribute xmlAttribute in xmlNode.Attributes)
            {
                if (xmlAttribute != null &&
                    StringUtil.EqualsNonCaseSensitive(xmlAttribute.Name, identifier))
                {
                    // bool.TryParse accepts only "true" or "false", in any case and with
                    // surrounding white space. Values such as "1" or "yes" return false.
                    parseSuccess = bool.TryParse(xmlAttribute.InnerText, out localRes);
                    // if we have succeeded
                    if (parseSuccess)
                    {
                        res = localRes;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return false;
        }
    }
}
