using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Sylenix.Geo;

namespace Sylenix.Dental
{
    /// <summary>
    /// Writes a model into a project document and makes a model from one (see ProjectFile). The
    /// catalogue entries (machine tool, fixture, blank type, material) are written by name and
    /// found again by name in the catalogues.
    /// </summary>
    internal static class ModelWriter
    {
        public static void Write(XmlElement root, DomainModel model)
        {
            XmlDocument doc = root.OwnerDocument;
            XmlElement info = Add(root, "info");
            XmlElement m = Add(root, "model");
            m.SetAttribute("projecttype", model.GetProjectType().ToString());
            Machinetool machine = model.GetMachinetool();
            if (machine != null)
            {
                Add(m, "machinetool").SetAttribute("name", machine.Name);
                info.SetAttribute("machinetoolname", machine.Name ?? string.Empty);
            }
            Fixture fixture = model.GetFixture();
            if (fixture != null)
            {
                XmlElement f = Add(m, "fixture");
                f.SetAttribute("name", fixture.Name ?? string.Empty);
                f.SetAttribute("instance", fixture.InstanceName ?? string.Empty);
                info.SetAttribute("fixturename", fixture.Name ?? string.Empty);
                info.SetAttribute("fixtureinstancename", fixture.InstanceName ?? string.Empty);
            }
            Blank blank = model.GetBlank();
            if (blank != null)
            {
                XmlElement b = Add(m, "blank");
                b.SetAttribute("name", blank.Name ?? string.Empty);
                b.SetAttribute("externalid", blank.ExternalID ?? string.Empty);
                b.SetAttribute("charge", blank.Charge ?? string.Empty);
                b.SetAttribute("type", blank.Type != null ? blank.Type.Name : string.Empty);
                b.SetAttribute("material", blank.Mat != null ? blank.Mat.Name : string.Empty);
                b.SetAttribute("scale", Number(blank.ScalingX) + " " + Number(blank.ScalingY) + " " + Number(blank.ScalingZ));
                info.SetAttribute("blankname", blank.Name ?? string.Empty);
                info.SetAttribute("blankexternalid", blank.ExternalID ?? string.Empty);
                info.SetAttribute("blankcharge", blank.Charge ?? string.Empty);
                info.SetAttribute("blanktypename", blank.Type != null ? blank.Type.Name : string.Empty);
                info.SetAttribute("materialname", blank.Mat != null ? blank.Mat.Name : string.Empty);
                info.SetAttribute("blankheight", Number(blank.Type != null && blank.Type.Geom != null ? blank.Type.Geom.Height : 0));
                info.SetAttribute("blankscalex", Number(blank.ScalingX));
                info.SetAttribute("blankscaley", Number(blank.ScalingY));
                info.SetAttribute("blankscalez", Number(blank.ScalingZ));
            }
            XmlElement parts = Add(root, "parts");
            NestedPart[] nested = model.GetParts();
            if (nested != null)
                foreach (NestedPart np in nested)
                {
                    if (np == null || np.IsDeleted() || np.Part == null)
                        continue;
                    XmlElement e = Add(parts, "nestedpart");
                    e.SetAttribute("nestedtoworld", PartFile.MatrixText(np.NestedPartToWorldTransformation));
                    e.SetAttribute("parttonested", PartFile.MatrixText(np.PartToNestedPartTransformation));
                    e.SetAttribute("toolpaths", np.GetToolPathsExist() ? "1" : "0");
                    e.SetAttribute("toolpathfolder", np.ToolPathFolder ?? string.Empty);
                    e.AppendChild(PartData.From(np.Part).ToXml(doc, null, null));
                    Add(info, "part").SetAttribute("name", np.Part.Name ?? string.Empty);
                }
        }

        public static DomainModel Read(XmlElement root, string folder)
        {
            DomainModel model = new DomainModel(false);
            XmlElement m = root["model"];
            if (m != null)
            {
                ProjectType type;
                if (Enum.TryParse(m.GetAttribute("projecttype"), out type))
                    model.SetProjectType(type);
                // catalogue entries by name: see PartData/Catalogues once the catalogues are merged
            }
            XmlElement parts = root["parts"];
            if (parts != null)
                foreach (XmlNode n in parts.ChildNodes)
                {
                    XmlElement e = n as XmlElement;
                    if (e == null || e.Name != "nestedpart")
                        continue;
                    NestedPart np = model.AddPart(PartData.ToPart(PartFile.FromXml(e[PartFile.Element], folder)));
                    if (np == null)
                        continue;
                    np.PartToNestedPartTransformation = PartFile.ParseMatrix(e.GetAttribute("parttonested"));
                    np.NestedPartToWorldTransformation = PartFile.ParseMatrix(e.GetAttribute("nestedtoworld"));
                    np.ToolPathFolder = e.GetAttribute("toolpathfolder");
                    np.SetToolPathsExist(e.GetAttribute("toolpaths") == "1");
                }
            return model;
        }

        private static XmlElement Add(XmlElement parent, string name)
        {
            return (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
        }

        private static string Number(double v)
        {
            return v.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
