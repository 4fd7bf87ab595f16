using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Sylenix
{
    namespace Dental
    {
        /// <summary>
        /// Reads order files (.hdorder, .dentalprojectorder, and the 3OX orders of the order
        /// reader): a new model holding a part for each part file the order names. An XML order
        /// names its files in element texts or attribute values (e.g. ModelElements/ModelElement/
        /// CAMFiles); another order names one per line. Names are taken relative to the order's
        /// folder; files that do not exist are left out.
        /// </summary>
        public partial class ModelLoader
        {
            private static readonly string[] sPartExtensions = { ".stl", PartFileConst.HDPART, PartFileConst.HDPARTZ };

            public DomainModel Load(string orderFile)
            {
                string folder = Path.GetDirectoryName(Path.GetFullPath(orderFile));
                List<string> files = new List<string>();
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                try
                {
                    doc.Load(orderFile);
                    Collect(doc.DocumentElement, folder, files);
                }
                catch (XmlException)
                {
                    foreach (string line in File.ReadAllLines(orderFile))
                        Add(line, folder, files);
                }
                DomainModel model = new DomainModel(false);
                foreach (string file in files)
                    model.AddPart(new Part(file));
                return model;
            }

            private static void Collect(XmlNode node, string folder, List<string> files)
            {
                if (node == null)
                    return;
                if (node.Attributes != null)
                    foreach (XmlAttribute a in node.Attributes)
                        Add(a.Value, folder, files);
                foreach (XmlNode child in node.ChildNodes)
                {
                    if (child.NodeType == XmlNodeType.Text || child.NodeType == XmlNodeType.CDATA)
                        Add(child.Value, folder, files);
                    else if (child.NodeType == XmlNodeType.Element)
                        Collect(child, folder, files);
                }
            }

            private static void Add(string text, string folder, List<string> files)
            {
                if (string.IsNullOrWhiteSpace(text))
                    return;
                string name = text.Trim().Trim('"').Replace('\\', Path.DirectorySeparatorChar);
                if (Array.FindIndex(sPartExtensions, e => name.EndsWith(e, StringComparison.OrdinalIgnoreCase)) < 0)
                    return;
                string file;
                try
                {
                    file = Path.GetFullPath(Path.Combine(folder, name));
                }
                catch (ArgumentException)
                {
                    return;
                }
                if (File.Exists(file) && !files.Contains(file))
                    files.Add(file);
            }
        }
    }
}
