using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Sylenix.Utils
{
    /// <summary>
    /// A translatable text: a string id plus the default (English) text, with named parameters
    /// written as "[name]" in the text. GetString looks the id up in the language file and fills
    /// in the parameters; an id that the file does not hold gives the default text.
    ///
    /// Language file ("language.loc", the name set by SetDefaultFile): for each folder added by
    /// AddDefaultPath, "&lt;folder&gt;/&lt;language&gt;/&lt;file&gt;" is read (the language folder
    /// name compared without case, e.g. "English" for "english"), else "&lt;folder&gt;/&lt;file&gt;".
    /// The encoding comes from the byte order mark (UTF-16 LE, UTF-16 BE or UTF-8, as
    /// valneVex.AppLogic.MultiLanguageUtil detects it), else the system ANSI code page. Each line
    /// holds "StringId=Text" (blanks around the id and before the text are ignored); blank lines
    /// and lines starting with '#' or ';' are skipped; in the text "\n" stands for a line break,
    /// "\t" for a tab and "\\" for a backslash. With an overlay id set, the entries of
    /// "&lt;overlay&gt;_&lt;file&gt;" in the same folder replace those of the base file.
    /// </summary>
    public class LocString : IDisposable
    {
        private string mStringId;
        private string mDefaultText;
        private List<KeyValuePair<string, string>> mParameters = new List<KeyValuePair<string, string>>();

        private static readonly object sLock = new object();
        private static List<string> sDefaultPaths = new List<string>();
        private static string sDefaultFile = "language.loc";
        private static string sDefaultLanguage = "english";
        private static string sOverlayId;
        private static Dictionary<string, string> sTable;
        private static string sTableKey;

        public LocString() : this(null, null)
        {
        }

        /// <summary>
        /// Without a default text the id itself is shown when the language file lacks it; an id
        /// of the form "id|text" gives the id and the default text.
        /// </summary>
        public LocString(string stringId) : this(stringId, null)
        {
            int bar = stringId != null ? stringId.IndexOf('|') : -1;
            if (bar >= 0)
            {
                mStringId = stringId.Substring(0, bar);
                mDefaultText = stringId.Substring(bar + 1);
            }
        }

        public LocString(string stringId, string defaultText)
        {
            mStringId = stringId;
            mDefaultText = defaultText;
        }

        public LocString(LocString other)
        {
            if (other != null)
            {
                mStringId = other.mStringId;
                mDefaultText = other.mDefaultText;
                mParameters.AddRange(other.mParameters);
            }
        }

        /// <summary>
        /// Replaces "[name]" in the text by value; a later call for the same name replaces the
        /// earlier value.
        /// </summary>
        public void InsertParameter(string name, string value)
        {
            if (string.IsNullOrEmpty(name))
                return;
            mParameters.RemoveAll(p => p.Key == name);
            mParameters.Add(new KeyValuePair<string, string>(name, value ?? string.Empty));
        }

        /// <summary>
        /// The same for a number or another value, written as the current culture writes it.
        /// </summary>
        public void InsertParameter(string name, object value)
        {
            InsertParameter(name, value != null ? Convert.ToString(value, CultureInfo.CurrentCulture) : null);
        }

        public string GetStringId()
        {
            return mStringId;
        }

        public string GetString()
        {
            string text = null;
            if (!string.IsNullOrEmpty(mStringId))
            {
                Dictionary<string, string> table = CurrentTable();
                if (table != null)
                    table.TryGetValue(mStringId, out text);
            }
            if (text == null)
                text = mDefaultText ?? mStringId ?? string.Empty;
            foreach (KeyValuePair<string, string> p in mParameters)
                text = text.Replace("[" + p.Key + "]", p.Value);
            return text;
        }

        public override string ToString()
        {
            return GetString();
        }

        public void Dispose()
        {
        }

        #region language file settings

        public static void SetOverlayId(string overlayId)
        {
            Change(() => sOverlayId = overlayId);
        }

        public static void SetDefaultFile(string fileName)
        {
            Change(() => sDefaultFile = fileName);
        }

        public static void SetDefaultLanguage(string language)
        {
            Change(() => sDefaultLanguage = language);
        }

        public static void AddDefaultPath(string path)
        {
            Change(() =>
            {
                if (!string.IsNullOrEmpty(path) && !sDefaultPaths.Contains(path))
                    sDefaultPaths.Add(path);
            });
        }

        public static void ClearDefaultPath()
        {
            Change(() => sDefaultPaths.Clear());
        }

        private static void Change(Action change)
        {
            lock (sLock)
            {
                change();
                sTable = null;
            }
        }

        #endregion

        #region reading the language file

        /// <summary>
        /// The table is read once per file and kept until a setting changes or the file is
        /// written again.
        /// </summary>
        private static Dictionary<string, string> CurrentTable()
        {
            lock (sLock)
            {
                string file = FindLanguageFile();
                if (file == null)
                    return null;
                string overlay = string.IsNullOrEmpty(sOverlayId) ? null
                    : Path.Combine(Path.GetDirectoryName(file), sOverlayId + "_" + Path.GetFileName(file));
                string key = file + "|" + File.GetLastWriteTimeUtc(file).Ticks + "|" + overlay
                    + (overlay != null && File.Exists(overlay) ? File.GetLastWriteTimeUtc(overlay).Ticks.ToString() : "");
                if (sTable == null || sTableKey != key)
                {
                    Dictionary<string, string> table = new Dictionary<string, string>();
                    ReadFile(file, table);
                    if (overlay != null && File.Exists(overlay))
                        ReadFile(overlay, table);
                    sTable = table;
                    sTableKey = key;
                }
                return sTable;
            }
        }

        private static string FindLanguageFile()
        {
            if (string.IsNullOrEmpty(sDefaultFile))
                return null;
            foreach (string path in sDefaultPaths)
            {
                string folder = NormalizePath(path);
                if (!Directory.Exists(folder))
                    continue;
                if (!string.IsNullOrEmpty(sDefaultLanguage))
                {
                    foreach (string dir in Directory.GetDirectories(folder))
                    {
                        if (string.Equals(Path.GetFileName(dir), sDefaultLanguage, StringComparison.OrdinalIgnoreCase)
                            && File.Exists(Path.Combine(dir, sDefaultFile)))
                            return Path.Combine(dir, sDefaultFile);
                    }
                }
                if (File.Exists(Path.Combine(folder, sDefaultFile)))
                    return Path.Combine(folder, sDefaultFile);
            }
            return null;
        }

        /// <summary>
        /// The callers build the folder as "&lt;exe&gt;\..\..\config\Language\"; backslashes are
        /// turned into the platform separator and the ".." steps resolved.
        /// </summary>
        private static string NormalizePath(string path)
        {
            string p = path.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
            try
            {
                return Path.GetFullPath(p);
            }
            catch (Exception)
            {
                return p;
            }
        }

        private static void ReadFile(string file, Dictionary<string, string> table)
        {
            using (StreamReader reader = new StreamReader(file, Encoding.Default, true))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string trimmed = line.TrimStart();
                    if (trimmed.Length == 0 || trimmed[0] == '#' || trimmed[0] == ';')
                        continue;
                    int eq = trimmed.IndexOf('=');
                    if (eq <= 0)
                        continue;
                    string id = trimmed.Substring(0, eq).Trim();
                    table[id] = Unescape(trimmed.Substring(eq + 1).TrimStart());
                }
            }
        }

        private static string Unescape(string text)
        {
            if (text.IndexOf('\\') < 0)
                return text;
            StringBuilder sb = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\\' && i + 1 < text.Length)
                {
                    char n = text[i + 1];
                    if (n == 'n') { sb.Append('\n'); i++; continue; }
                    if (n == 't') { sb.Append('\t'); i++; continue; }
                    if (n == '\\') { sb.Append('\\'); i++; continue; }
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        #endregion
    }
}
