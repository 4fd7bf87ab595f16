using System;
using System.Collections.Generic;
using System.IO;

using landaRex;

namespace zalviNor.Utilities
{
    /// <summary>
    /// The WPF programs' access to the language files, the twin of valneVex.AppLogic.MultiLanguageUtil
    /// of the Windows Forms programs: the same files (read by Sylenix.Utils.LocString), one folder per
    /// language below the language folder, e.g. config\Language\German\language.loc.
    /// </summary>
    public class MultiLanguageUtil
    {
        private string mLanguageFolder;
        private string mLanguageFileName;
        private string mLanguageId;
        private static MultiLanguageUtil mMultiLanguage;

        #region public static methods

        /// <summary>
        /// Makes languageId (the English name in any case, e.g. "german") the language of all
        /// translations; languageFilePath is the folder that holds the language folders.
        /// </summary>
        public static void SetLanguage(string languageFilePath, string languageFileName, string languageId)
        {
            // Each call replaces the shared instance, so the last language set counts.
            mMultiLanguage = new MultiLanguageUtil(languageFilePath, languageFileName, languageId);
        }

        public static string TranslateStringID(string stringID, string defaultText)
        {
            using (Sylenix.Utils.LocString locstr = new Sylenix.Utils.LocString(stringID, defaultText))
            {
                return locstr.GetString();
            }
        }

        /// <summary>
        /// stringID may carry its default text after a '|', e.g. "General_Close|Close".
        /// </summary>
        public static string TranslateStringID(string stringID)
        {
            int separator = (stringID != null) ? stringID.IndexOf('|') : -1;
            if (separator >= 0)
                return TranslateStringID(stringID.Substring(0, separator), stringID.Substring(separator + 1));

            using (Sylenix.Utils.LocString locstr = new Sylenix.Utils.LocString(stringID))
            {
                return locstr.GetString();
            }
        }

        /// <summary>
        /// The languages that have a language file in the language folder, sorted by English name;
        /// empty before SetLanguage. Folders named after no known language are left out.
        /// </summary>
        public static List<CultureUtil.Language> GetSupportedLanguages()
        {
            List<CultureUtil.Language> supported = new List<CultureUtil.Language>();
            if (mMultiLanguage == null)
                return supported;

            string folder = NormalizePath(mMultiLanguage.mLanguageFolder);
            if (!Directory.Exists(folder))
                return supported;

            foreach (CultureUtil.Language language in CultureUtil.LanguagesSorted)
            {
                foreach (string languageFolder in Directory.GetDirectories(folder))
                {
                    if (string.Equals(Path.GetFileName(languageFolder), language.EnglishName, StringComparison.OrdinalIgnoreCase)
                        && File.Exists(Path.Combine(languageFolder, mMultiLanguage.mLanguageFileName)))
                    {
                        supported.Add(language);
                        break;
                    }
                }
            }
            return supported;
        }

        /// <summary>
        /// The language last set, or null when none was set or its name is no known language.
        /// </summary>
        public static CultureUtil.Language SelectedLanguage
        {
            get
            {
                if (mMultiLanguage == null || string.IsNullOrEmpty(mMultiLanguage.mLanguageId))
                    return null;
                return CultureUtil.LanguagesSorted.Find(l => string.Equals(l.EnglishName, mMultiLanguage.mLanguageId, StringComparison.OrdinalIgnoreCase));
            }
        }

        #endregion

        #region Constructors

        public MultiLanguageUtil(string languageFilePath, string languageFileName, string languageId)
        {
            // LocString keeps its search paths statically, so they are cleared first to keep an
            // earlier language folder from staying in the search.
            Sylenix.Utils.LocString.ClearDefaultPath();
            Sylenix.Utils.LocString.AddDefaultPath(languageFilePath);
            Sylenix.Utils.LocString.SetDefaultFile(languageFileName);
            Sylenix.Utils.LocString.SetDefaultLanguage(languageId);

            mLanguageFolder = languageFilePath;
            mLanguageFileName = languageFileName;
            mLanguageId = languageId;
        }

        #endregion

        /// <summary>
        /// The callers build the folder as "&lt;exe&gt;\..\..\config\Language\"; backslashes become
        /// the platform's separator and the ".." steps are resolved.
        /// </summary>
        private static string NormalizePath(string path)
        {
            if (string.IsNullOrEmpty(path))
                return string.Empty;
            string normalized = path.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
            try
            {
                return Path.GetFullPath(normalized);
            }
            catch (Exception)
            {
                return normalized;
            }
        }
    }
}
