using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Xml;
using Sylenix.Geo;
using Sylenix.Utils;

namespace Sylenix.Dental
{
    /// <summary>
    /// A project file (.hdproj, or .hdprojz zipped; see ProjectFile) tied to a model: SaveModel
    /// writes the whole model, LoadModel makes a new model from the file. While a program holds
    /// the project it locks it: a lock file beside it names the program (machine and process);
    /// another program may not open a locked project.
    /// </summary>
    public class ModelDatabase : IDisposable
    {
        public const string ProjectExtension = ProjectFile.Extension;
        private const string LockExtension = ".lock";

        private DomainModel mModel;
        private readonly string mFilename;
        private bool mLocked;

        public ModelDatabase(DomainModel model, string filename)
        {
            mModel = model;
            mFilename = filename != null ? Path.GetFullPath(filename) : null;
        }

        public string Filename
        {
            get { return mFilename; }
        }

        private string LockFile
        {
            get { return mFilename + LockExtension; }
        }

        private static string LockOwner
        {
            get { return Environment.MachineName + ":" + Process.GetCurrentProcess().Id.ToString(CultureInfo.InvariantCulture); }
        }

        public void LockModel()
        {
            if (mFilename == null || mLocked)
                return;
            CheckNotLockedByOther();
            File.WriteAllText(LockFile, LockOwner);
            mLocked = true;
        }

        public void UnlockModel()
        {
            if (!mLocked)
                return;
            mLocked = false;
            if (File.Exists(LockFile) && File.ReadAllText(LockFile) == LockOwner)
                File.Delete(LockFile);
        }

        /// <summary>
        /// Throws when another program on this machine that still runs holds the lock of the
        /// project.
        /// </summary>
        private void CheckNotLockedByOther()
        {
            if (!File.Exists(LockFile))
                return;
            string owner = File.ReadAllText(LockFile);
            string[] p = owner.Split(':');
            int pid;
            if (owner == LockOwner || p.Length != 2 || p[0] != Environment.MachineName ||
                !int.TryParse(p[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out pid) || !Running(pid))
                return;
            LocString msg = new LocString("Msg_EProjectLocked", "The project [File] is opened by another program.");
            msg.InsertParameter("File", mFilename);
            throw new IOException(msg.GetString());
        }

        private static bool Running(int pid)
        {
            try
            {
                return !Process.GetProcessById(pid).HasExited;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        /// <summary>Writes the model into the project file, with the image file as its thumbnail.</summary>
        public void SaveModel(string thumbnailFile)
        {
            XmlDocument doc = ProjectFile.Create();
            ModelWriter.Write(doc.DocumentElement, mModel);
            if (!string.IsNullOrEmpty(thumbnailFile) && File.Exists(thumbnailFile))
            {
                XmlElement thumb = (XmlElement)doc.DocumentElement.AppendChild(doc.CreateElement("thumbnail"));
                thumb.SetAttribute("format", Path.GetExtension(thumbnailFile).TrimStart('.').ToLowerInvariant());
                thumb.InnerText = Convert.ToBase64String(File.ReadAllBytes(thumbnailFile));
            }
            ProjectFile.Save(doc, mFilename);
        }

        /// <summary>A new model holding what the project file holds; the database holds it from then on.</summary>
        public DomainModel LoadModel()
        {
            CheckNotLockedByOther();
            return mModel = ModelWriter.Read(ProjectFile.Load(mFilename).DocumentElement, Path.GetDirectoryName(mFilename));
        }

        public void Dispose()
        {
            UnlockModel();
            GC.SuppressFinalize(this);
        }
    }
}
