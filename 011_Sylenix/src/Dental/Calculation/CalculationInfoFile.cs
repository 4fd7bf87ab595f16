using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Sylenix.Dental
{
    /// <summary>
    /// The description of a calculation folder, calculationInfo.xml, as the calculation merge
    /// program reads it back: under the root, the elements machinetool (name, text value),
    /// fixture (name), blank (name, charge, externalid, typename, geotypename, materialname,
    /// height, toolpathlengthfactor) and the lists parts/part (index, name, elementtype,
    /// constructiontype, usertype, calcstatus), tools/tool (index, id, type, name, radius),
    /// ncss/ncs (index, o, x, y, z) and toolpaths/toolpath (partindex, toolindex, ncsindex,
    /// frameid, frame_o/x/y/z, G0Length, G1Length, G0Time, G1Time as minutes:seconds; text: the
    /// toolpath file relative to the calculation folder).
    /// </summary>
    internal static class CalculationInfoFile
    {
        public const string FileName = "calculationInfo.xml";
        /// <summary>The empty file that marks the folder of a blank as holding calculations.</summary>
        public const string FolderMarker = "hdcalcfldr";

        public static XmlDocument Create()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = doc.CreateElement("calculation");
            doc.AppendChild(root);
            foreach (string list in new[] { "parts", "tools", "ncss", "toolpaths" })
                root.AppendChild(doc.CreateElement(list));
            return doc;
        }

        public static XmlDocument Load(string folder)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(folder, FileName));
            return doc;
        }

        public static void Save(XmlDocument doc, string folder)
        {
            doc.Save(Path.Combine(folder, FileName));
        }

        /// <summary>The single element of that name under the root, created when missing.</summary>
        public static XmlElement Section(XmlDocument doc, string name)
        {
            XmlElement e = doc.DocumentElement[name];
            if (e == null)
            {
                e = doc.CreateElement(name);
                doc.DocumentElement.AppendChild(e);
            }
            return e;
        }

        /// <summary>Adds an element with the attributes given as name/value pairs.</summary>
        public static XmlElement Add(XmlElement parent, string name, params object[] attributes)
        {
            XmlElement e = parent.OwnerDocument.CreateElement(name);
            for (int i = 0; i + 1 < attributes.Length; i += 2)
                e.SetAttribute((string)attributes[i], Format(attributes[i + 1]));
            parent.AppendChild(e);
            return e;
        }

        public static string Format(object value)
        {
            if (value == null)
                return string.Empty;
            if (value is double)
                return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            if (value is TimeSpan)
            {
                TimeSpan t = (TimeSpan)value;
                return string.Format(CultureInfo.InvariantCulture, "{0}:{1:00}", (int)t.TotalMinutes, t.Seconds);
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static int IntAttribute(XmlElement e, string name)
        {
            int v;
            return int.TryParse(e.GetAttribute(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
        }
    }
}
