using System;
using System.IO;

namespace Sylenix.Utils
{
    /// <summary>
    /// A piece of output for the log folder: Write() resolves the file, given relative to the log
    /// folder (LogSettings.GetLogAppDirPath), makes its folder and hands it to DoWrite.
    /// </summary>
    public abstract class LogObj
    {
        private string mRelFilePath;

        protected LogObj(string relFilePath)
        {
            mRelFilePath = relFilePath;
        }

        public string FilePath
        {
            get { return Path.Combine(LogSettings.GetLogAppDirPath(), mRelFilePath); }
        }

        public void Write()
        {
            string file = FilePath;
            string dir = Path.GetDirectoryName(file);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            DoWrite(file);
        }

        public abstract void DoWrite(string fileToWrite);
    }
}
