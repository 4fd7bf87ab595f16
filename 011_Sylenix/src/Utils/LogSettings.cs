using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Sylenix.Utils
{
    /// <summary>
    /// The levels of the Logger's calls, lowest first.
    /// </summary>
    public enum LogLevel
    {
        Trace,
        Debug,
        Info,
        UI
    }

    /// <summary>
    /// A logging topic: the loggers whose name starts with Name log from Level on when Enabled.
    /// Also used as a level entry of the level choices (DisplayName is the level's name).
    /// </summary>
    public class LogClass
    {
        public LogClass(string name, bool enabled, LogLevel level)
        {
            Name = name;
            Enabled = enabled;
            Level = level;
        }

        public string Name { get; set; }
        public bool Enabled { get; set; }
        public LogLevel Level { get; set; }

        public string DisplayName
        {
            get { return Level.ToString(); }
        }

        public override string ToString()
        {
            return DisplayName;
        }

        /// <summary>
        /// One entry per level, for choosing a topic's level.
        /// </summary>
        public static List<LogClass> LogClasses()
        {
            List<LogClass> list = new List<LogClass>();
            foreach (LogLevel level in Enum.GetValues(typeof(LogLevel)))
                list.Add(new LogClass(string.Empty, true, level));
            return list;
        }

        /// <summary>
        /// One entry per level, for choosing the base level.
        /// </summary>
        public static List<LogClass> LogRootClasses()
        {
            return LogClasses();
        }
    }

    /// <summary>
    /// Whether and from which level the Loggers write, overall and per topic; kept in
    /// logsettings.xml in the log folder.
    /// </summary>
    public static class LogSettings
    {
        private static bool mLoaded;
        private static bool mEnabled = true;
        private static LogLevel mRootLevel = LogLevel.Info;
        private static List<LogClass> mClasses = new List<LogClass>();
        private static readonly object mLock = new object();

        public static string GetLogAppDirPath()
        {
            string dir = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Sylenix"), "Log");
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            return dir;
        }

        private static string SettingsFile
        {
            get { return Path.Combine(GetLogAppDirPath(), "logsettings.xml"); }
        }

        public static bool GetLoggingEnabled()
        {
            Load();
            return mEnabled;
        }

        public static void SetLoggingEnabled(bool enabled)
        {
            Load();
            mEnabled = enabled;
        }

        public static LogLevel GetRootLogLevel()
        {
            Load();
            return mRootLevel;
        }

        public static void SetRootLogLevel(LogLevel level)
        {
            Load();
            mRootLevel = level;
        }

        public static List<LogClass> GetLogClasses()
        {
            Load();
            lock (mLock)
                return mClasses.ConvertAll(c => new LogClass(c.Name, c.Enabled, c.Level));
        }

        public static void SetLogClasses(List<LogClass> classes)
        {
            Load();
            lock (mLock)
                mClasses = classes == null ? new List<LogClass>() : new List<LogClass>(classes);
        }

        /// <summary>
        /// Whether a logger of this name writes a line of this level: the longest enabled topic
        /// that the name starts with gives the level, else the base level.
        /// </summary>
        public static bool IsLogged(string loggerName, LogLevel level)
        {
            Load();
            if (!mEnabled)
                return false;
            LogLevel threshold = mRootLevel;
            int matched = -1;
            lock (mLock)
            {
                foreach (LogClass c in mClasses)
                {
                    if (c != null && c.Enabled && !string.IsNullOrEmpty(c.Name) && loggerName != null
                        && loggerName.StartsWith(c.Name, StringComparison.Ordinal) && c.Name.Length > matched)
                    {
                        matched = c.Name.Length;
                        threshold = c.Level;
                    }
                }
            }
            return level >= threshold;
        }

        public static void SaveSettings()
        {
            Load();
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("logsettings");
            root.SetAttribute("enabled", mEnabled ? "true" : "false");
            root.SetAttribute("level", mRootLevel.ToString());
            lock (mLock)
            {
                foreach (LogClass c in mClasses)
                {
                    XmlElement e = doc.CreateElement("class");
                    e.SetAttribute("name", c.Name);
                    e.SetAttribute("enabled", c.Enabled ? "true" : "false");
                    e.SetAttribute("level", c.Level.ToString());
                    root.AppendChild(e);
                }
            }
            doc.AppendChild(root);
            doc.Save(SettingsFile);
        }

        private static void Load()
        {
            if (mLoaded)
                return;
            mLoaded = true;
            try
            {
                if (!File.Exists(SettingsFile))
                    return;
                XmlDocument doc = new XmlDocument();
                doc.Load(SettingsFile);
                XmlElement root = doc.DocumentElement;
                mEnabled = root.GetAttribute("enabled") != "false";
                mRootLevel = ParseLevel(root.GetAttribute("level"), mRootLevel);
                foreach (XmlElement e in root.SelectNodes("class"))
                    mClasses.Add(new LogClass(e.GetAttribute("name"), e.GetAttribute("enabled") != "false", ParseLevel(e.GetAttribute("level"), LogLevel.Trace)));
            }
            catch (Exception)
            {
                // An unreadable settings file leaves the defaults.
            }
        }

        private static LogLevel ParseLevel(string text, LogLevel fallback)
        {
            LogLevel level;
            return Enum.TryParse(text, out level) ? level : fallback;
        }
    }
}
