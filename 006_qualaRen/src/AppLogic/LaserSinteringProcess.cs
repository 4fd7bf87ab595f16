using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

using Sylenix.Dental;
using Sylenix.Geo;

namespace qualaRen
{
    /// <summary>
    /// Writes the build job of a laser sintering project for the laser sintering machine: a job
    /// folder &lt;calculationpath&gt;\LaserSintering\&lt;yyyyMMdd_Hmm[_n]&gt; with the mesh of every part
    /// (part coordinates, STL) and job.xml naming the machine and, for each part, its mesh file,
    /// its placement (the part-to-world matrix, row by row) and the pins of its support
    /// structures (part coordinates, with their diameter). Deleted parts and parts without a mesh
    /// are left out.
    /// </summary>
    public class LaserSinteringProcess
    {
        public const string JobFileName = "job.xml";

        private DomainModel mModel;
        private string mJobPath;

        public LaserSinteringProcess(DomainModel model)
        {
            mModel = model;
        }

        /// <summary>
        /// The job folder written by the last StartCalculations (empty before).
        /// </summary>
        public string JobPath
        {
            get { return mJobPath ?? string.Empty; }
        }

        public void StartCalculations()
        {
            if (mModel == null)
                throw new InvalidOperationException("No project.");

            mJobPath = CreateJobFolder();
            XmlDocument job = new XmlDocument();
            XmlElement root = job.CreateElement("lsjob");
            job.AppendChild(root);
            LSMachine machine = mModel.GetLSMachine();
            root.SetAttribute("machine", machine != null ? machine.Name : string.Empty);
            root.SetAttribute("created", DateTime.Now.ToString("s", CultureInfo.InvariantCulture));

            NestedPart[] parts = mModel.GetParts();
            int index = 0;
            foreach (NestedPart np in parts ?? new NestedPart[0])
            {
                if (np == null || np.Part == null || np.IsDeleted() || np.Part.Mesh == null || np.Part.Mesh.Empty)
                    continue;
                index++;
                string meshFile = string.Format(CultureInfo.InvariantCulture, "{0:00}_part.stl", index);
                MeshLoader.Write(Path.Combine(mJobPath, meshFile), np.Part.Mesh);

                XmlElement part = job.CreateElement("part");
                part.SetAttribute("name", np.Part.Name);
                part.SetAttribute("mesh", meshFile);
                part.SetAttribute("placement", MatrixText(np.PartToWorldTransformation));
                Matrix3d toPart = np.PartToNestedPartTransformation.Inverse();
                foreach (SLMSupportStructure structure in np.GetSupportStructures())
                    foreach (Point3d pin in structure.GetPins())
                    {
                        Point3d p = toPart * pin;
                        XmlElement support = job.CreateElement("supportpin");
                        support.SetAttribute("diameter", structure.PinDiameter.ToString("R", CultureInfo.InvariantCulture));
                        support.InnerText = string.Join(" ", new[] { p.X, p.Y, p.Z }.Select(v => v.ToString("R", CultureInfo.InvariantCulture)));
                        part.AppendChild(support);
                    }
                root.AppendChild(part);
            }
            job.Save(Path.Combine(mJobPath, JobFileName));
        }

        private static string MatrixText(Matrix3d m)
        {
            string[] values = new string[16];
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    values[r * 4 + c] = m.GetElement(r, c).ToString("R", CultureInfo.InvariantCulture);
            return string.Join(" ", values);
        }

        private static string CreateJobFolder()
        {
            string root = AppGlobals.Instance().GetValue("calculationpath") as string;
            string basePath = Path.Combine(string.IsNullOrEmpty(root) ? Path.GetTempPath() : root, "LaserSintering");
            string stamp = DateTime.Now.ToString("yyyyMMdd_Hmm", CultureInfo.InvariantCulture);
            string path = Path.Combine(basePath, stamp);
            for (int n = 2; Directory.Exists(path); n++)
                path = Path.Combine(basePath, stamp + "_" + n);
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
