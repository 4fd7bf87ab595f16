using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Sylenix.Dental
{
    /// <summary>
    /// What a project file says about its blank (the "info" element the project file carries)
    /// and its thumbnail, read without loading the model. A file that cannot be read gives
    /// empty values.
    /// </summary>
    public class ModelDatabaseInfo
    {
        private readonly XmlElement mInfo;
        private readonly XmlElement mThumbnail;
        private readonly string[] mPartNames;

        public ModelDatabaseInfo(string file)
        {
            List<string> names = new List<string>();
            try
            {
                XmlDocument doc = ProjectFile.Load(file);
                mInfo = doc.DocumentElement["info"];
                mThumbnail = doc.DocumentElement["thumbnail"];
                if (mInfo != null)
                    foreach (XmlNode n in mInfo.SelectNodes("part"))
                        names.Add(((XmlElement)n).GetAttribute("name"));
            }
            catch (Exception ex) when (ex is IOException || ex is XmlException || ex is UnauthorizedAccessException || ex is InvalidDataException)
            {
            }
            mPartNames = names.ToArray();
        }

        private string Text(string name)
        {
            return mInfo != null ? mInfo.GetAttribute(name) : string.Empty;
        }

        private double Number(string name, double missing)
        {
            double v;
            return double.TryParse(Text(name), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : missing;
        }

        public string BlankName { get { return Text("blankname"); } }
        public string BlankExternalId { get { return Text("blankexternalid"); } }
        public string BlankCharge { get { return Text("blankcharge"); } }
        public string BlankTypeName { get { return Text("blanktypename"); } }
        public string MaterialName { get { return Text("materialname"); } }
        public string TopColorName { get { return Text("topcolorname"); } }
        public string BottomColorName { get { return Text("bottomcolorname"); } }
        public string MachinetoolName { get { return Text("machinetoolname"); } }
        public string FixtureName { get { return Text("fixturename"); } }
        public string FixtureInstanceName { get { return Text("fixtureinstancename"); } }
        public double BlankHeight { get { return Number("blankheight", 0); } }
        public double BlankScaleX { get { return Number("blankscalex", 1); } }
        public double BlankScaleY { get { return Number("blankscaley", 1); } }
        public double BlankScaleZ { get { return Number("blankscalez", 1); } }

        /// <summary>The names of the parts nested in the blank.</summary>
        public string[] NestedPartNames
        {
            get { return mPartNames; }
        }

        /// <summary>The image format of the thumbnail (its file extension, e.g. "png").</summary>
        public string ThumbnailFormat
        {
            get { return mThumbnail != null && mThumbnail.GetAttribute("format").Length > 0 ? mThumbnail.GetAttribute("format") : "png"; }
        }

        /// <summary>Writes the thumbnail to the file; false when the project has none.</summary>
        public bool ExtractThumbnail(string file)
        {
            if (mThumbnail == null || mThumbnail.InnerText.Length == 0)
                return false;
            File.WriteAllBytes(file, Convert.FromBase64String(mThumbnail.InnerText));
            return true;
        }
    }
}
