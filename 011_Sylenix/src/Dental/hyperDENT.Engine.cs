using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Sylenix.Geo;
using Sylenix.Utils;

namespace Sylenix.Dental
{
    /// <summary>
    /// The engine's entry points for the programs: start-up, clean-up, the automatic adjustment
    /// of a dropped part, the automatic project name, the toolpath viewer and the bound curves
    /// shown while a part is moved. The toolpath viewer is a program of its own, not in the tree:
    /// it is started when installed beside the programs, otherwise launching it reports that it
    /// cannot be started.
    /// </summary>
    public static partial class hyperDENT
    {
        private const string ViewerProgram = "hyperVIEW.exe";
        private const int CircleSegments = 64;

        /// <summary>
        /// Loads the settings and makes the working folders of the engine (the temporary and the
        /// calculation folder; the part status folder is made by whoever sets up part tracking).
        /// </summary>
        public static void ExternalInitialize()
        {
            AppGlobals globals = AppGlobals.Instance();
            foreach (string key in new[] { "temppath", "calculationpath" })
            {
                string dir = globals.GetValue(key) as string;
                if (!string.IsNullOrEmpty(dir))
                    Directory.CreateDirectory(dir);
            }
        }

        /// <summary>
        /// Removes what aborted calculations left behind: folders of a calculation without its
        /// description that have not been written to for an hour.
        /// </summary>
        public static void AutoCleanup()
        {
            string root = AppGlobals.Instance().GetValue("calculationpath") as string;
            if (string.IsNullOrEmpty(root) || !Directory.Exists(root))
                return;
            foreach (string blankDir in Directory.GetDirectories(root))
            {
                if (!File.Exists(Path.Combine(blankDir, CalculationInfoFile.FolderMarker)))
                    continue;
                foreach (string calcDir in Directory.GetDirectories(blankDir))
                {
                    try
                    {
                        if (!File.Exists(Path.Combine(calcDir, CalculationInfoFile.FileName)) &&
                            DateTime.Now - Directory.GetLastWriteTime(calcDir) > TimeSpan.FromHours(1))
                            Directory.Delete(calcDir, true);
                    }
                    catch (IOException)
                    {
                    }
                    catch (UnauthorizedAccessException)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Brings a dropped part into the blank: a part whose box does not lie within the blank
        /// is moved to the blank's centre.
        /// </summary>
        public static void AutoAdjust(NestedPart part, DomainModel model)
        {
            BoundingBox3d box = EngineGeometry.PartBox(part);
            BoundingBox3d blank = model != null ? EngineGeometry.BlankBox(model.GetBlank()) : null;
            if (box == null || blank == null || Inside(box, blank))
                return;
            Vector3d move = new Vector3d((blank.Minimum.X + blank.Maximum.X - box.Minimum.X - box.Maximum.X) / 2,
                                         (blank.Minimum.Y + blank.Maximum.Y - box.Minimum.Y - box.Maximum.Y) / 2,
                                         (blank.Minimum.Z + blank.Maximum.Z - box.Minimum.Z - box.Maximum.Z) / 2);
            part.NestingTransformation = Matrix3d.CreateMoveMatrix(move) * part.NestingTransformation;
        }

        /// <summary>
        /// The file a project is saved to without asking: the blank's name in the last project
        /// folder used; null when the blank has no name or there is no such folder.
        /// </summary>
        public static string GetAutoProjectName(DomainModel model)
        {
            Blank blank = model != null ? model.GetBlank() : null;
            string folder = AppGlobals.Instance().GetValue("lastUsedProjectFolder") as string;
            if (blank == null || string.IsNullOrEmpty(blank.Name) || string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return null;
            string name = blank.Name;
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            return Path.Combine(folder, name + ModelDatabase.ProjectExtension);
        }

        public static void LaunchHyperVIEW()
        {
            LaunchHyperVIEW((string)null);
        }

        /// <summary>Shows the toolpaths of a part (its calculation folder).</summary>
        public static void LaunchHyperVIEW(NestedPart part)
        {
            LaunchHyperVIEW(part != null ? part.ToolPathFolder : null);
        }

        /// <summary>Starts the toolpath viewer on a calculation folder.</summary>
        public static void LaunchHyperVIEW(string directory)
        {
            string viewer = Path.Combine(Path.GetDirectoryName(typeof(hyperDENT).Assembly.Location), ViewerProgram);
            if (!File.Exists(viewer))
            {
                LocString msg = new LocString("Msg_HyperVIEWNotFound", "The toolpath viewer [File] cannot be started: it is not installed.");
                msg.InsertParameter("File", viewer);
                throw new FileNotFoundException(msg.GetString(), viewer);
            }
            ProcessStartInfo start = new ProcessStartInfo(viewer);
            if (!string.IsNullOrEmpty(directory))
                start.Arguments = "\"" + directory + "\"";
            Process.Start(start);
        }

        /// <summary>
        /// The outline of the blank (a rectangle, or a circle for a disc or cylinder) at the
        /// bottom and at the top of the part's box: a part inside the blank lies within them.
        /// </summary>
        public static Polyline3d[] CalculateBoundCurvesForPartMove(NestedPart part, DomainModel model)
        {
            BoundingBox3d box = EngineGeometry.PartBox(part);
            Blank b = model != null ? model.GetBlank() : null;
            BoundingBox3d blank = EngineGeometry.BlankBox(b);
            if (box == null || blank == null)
                return null;
            BlankGeometryType type = b.Type.Geom.Type;
            bool round = type == BlankGeometryType.Disc || type == BlankGeometryType.Cylinder;
            List<Polyline3d> curves = new List<Polyline3d>();
            foreach (double z in new[] { box.Minimum.Z, box.Maximum.Z })
            {
                Polyline3d curve = new Polyline3d();
                if (round)
                {
                    double r = (blank.Maximum.X - blank.Minimum.X) / 2;
                    for (int i = 0; i <= CircleSegments; i++)
                    {
                        double a = 2 * Math.PI * i / CircleSegments;
                        curve.AddPoint(new Point3d(r * Math.Cos(a), r * Math.Sin(a), z));
                    }
                }
                else
                {
                    curve.AddPoint(new Point3d(blank.Minimum.X, blank.Minimum.Y, z));
                    curve.AddPoint(new Point3d(blank.Maximum.X, blank.Minimum.Y, z));
                    curve.AddPoint(new Point3d(blank.Maximum.X, blank.Maximum.Y, z));
                    curve.AddPoint(new Point3d(blank.Minimum.X, blank.Maximum.Y, z));
                    curve.AddPoint(new Point3d(blank.Minimum.X, blank.Minimum.Y, z));
                }
                curves.Add(curve);
            }
            return curves.ToArray();
        }

        private static bool Inside(BoundingBox3d inner, BoundingBox3d outer)
        {
            return inner.Minimum.X >= outer.Minimum.X && inner.Maximum.X <= outer.Maximum.X &&
                   inner.Minimum.Y >= outer.Minimum.Y && inner.Maximum.Y <= outer.Maximum.Y &&
                   inner.Minimum.Z >= outer.Minimum.Z && inner.Maximum.Z <= outer.Maximum.Z;
        }
    }
}
