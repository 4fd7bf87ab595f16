/*
 * Extends the shared base globals with application-specific text, settings lookups and reactions
 * to settings changes. Language and GetLanProperties read values from AppSettings. PropertyChanged
 * takes a changed setting's name and value and forwards it to the language handler, to the
 * registration singleton's proxy fields, or to the main window's dongle bar.
 * GetTranslatedSalutations turns translated, slash-separated strings into salutation entries, and
 * IsClosing keeps its own flag that hides the base one.
 */
namespace renveDor
{
    using zalviNor;
    using zalviNor.Utilities;
    using Sylenix.Registration;
    using landaRex;
    
    
    /// <summary>
    /// class Globals - Summary description for Globals.
    /// </summary>
    public class Globals : zalviNor.Globals
    {
        /// <summary>
        /// Backs IsClosing. It is separate from any flag in the base class because the property is
        /// declared with new.
        /// </summary>
        private static bool mIsClosing;

        static Globals()
        {
        }
        
        /// <summary>
        /// get program Copyright Information with multi-language support
        /// </summary>
        public static string Copyright
        {
            get
            {
                // Builds multi-line about text. Only the Version label is translated; the version
                // number is fixed at 1.0.
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append("SYLENIX! - SelneFen");
                sb.Append("\n");
                sb.Append(MultiLanguageUtil.TranslateStringID("Form_Dialog_About_Version", "Version"));
                sb.Append(": ");
                sb.Append("1.0");
                sb.Append("\n\n");
                sb.Append("Copyright ©2013-2014 by\n");
                sb.Append("SYLENIX! Technology Systems GmbH");
                return sb.ToString();
            }
        }
        
        /// <summary>
        /// return the overlay ID string
        /// </summary>
        public static string OverlayID
        {
            get
            {
                return "override";
            }
        }
        
        /// <summary>
        /// return the empty string of ticket ID
        /// </summary>
        public static string EmptyTicketID
        {
            get
            {
                return "- None -";
            }
        }
        
        /// <summary>
        /// get the language of the current window
        /// </summary>
        public new static CultureUtil.Language Language
        {
            get
            {
                string setLanguage = null;
                // Falls back to the selected language when settings are unavailable or the
                // language setting is empty or matches nothing.
                if ((zalviNor.Settings.AppSettings.Instance != null))
                {
                    setLanguage = zalviNor.Settings.AppSettings.Instance.Get("language");
                }
                if (!(string.IsNullOrEmpty(setLanguage)))
                {
                    System.Collections.Generic.List<CultureUtil.Language> sortedList = CultureUtil.LanguagesSorted;
                    if ((sortedList != null))
                    {
                        foreach (CultureUtil.Language l in sortedList)
                        {
                            // The match on the English name ignores case, so a stored "german"
                            // selects a language whose EnglishName is "German". The first match in
                            // sorted order wins.
                            if (((l != null) 
                                        && (l.EnglishName.ToLower() == setLanguage.ToLower())))
                            {
                                return l;
                            }
                        }
                    }
                }
                return MultiLanguageUtil.SelectedLanguage;
            }
        }
        
        /// <summary>
        /// Null arguments and unknown field names are ignored. Field names are compared
        /// case-sensitively.
        /// </summary>
        public static void PropertyChanged(string field, string value)
        {
            // check parameters
            if ((field == null)
                        || (value == null))
            {
                return;
            }
            
            // language
            if ((field == "language"))
            {
                LanguageChanged(value);
            }
            else if ((field == "proxyused"))
            {
                // Each proxy setting is dropped when the registration singleton is not available.
                if ((Sylenix.Registration.Globals.Instance() != null))
                {
                    // Only the exact strings "true" or "1" enable the proxy here, so "True"
                    // disables it. GetLanProperties, by contrast, lowercases before comparing.
                    Sylenix.Registration.Globals.Instance().ProxyUsed = ((value == "true") 
                                || (value == "1"));
                }
            }
            else if ((field == "proxyurl"))
            {
                if ((Sylenix.Registration.Globals.Instance() != null))
                {
                    Sylenix.Registration.Globals.Instance().ProxyURL = value;
                }
            }
            else if ((field == "proxyusername"))
            {
                if ((Sylenix.Registration.Globals.Instance() != null))
                {
                    Sylenix.Registration.Globals.Instance().ProxyUser = value;
                }
            }
            else if ((field == "proxypassword"))
            {
                if ((Sylenix.Registration.Globals.Instance() != null))
                {
                    Sylenix.Registration.Globals.Instance().ProxyPass = value;
                }
            }
            else if (((field == "accesslan") 
                        || (field == "lanname")))
            {
                // A change to LAN access or the server name refreshes serials only when the main
                // window is a LicenseCenterWindow with a dongle bar.
                System.Windows.Window win = Globals.GetMainAppWindow();
                if ((win != null))
                {
                    if (win is LicenseCenterWindow)
                    {
                        LicenseCenterWindow lc = win as LicenseCenterWindow;
                        if ((lc != null))
                        {
                            if ((lc.DongleBar != null))
                            {
                                lc.DongleBar.UpdateSerials();
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Male entries come first, then female. Each translation is split on '/', so the female
        /// default "Ms/Miss/Mrs" yields three entries, and empty pieces are dropped. The result may
        /// be empty but is never null.
        /// </summary>
        public static System.Collections.Generic.List<Salutation> GetTranslatedSalutations()
        {
            System.Collections.Generic.List<Salutation> newList = new System.Collections.Generic.List<Salutation>();
            string male_str = MultiLanguageUtil.TranslateStringID("LicCenter_UserInfo_SalutationMale", "Mr");
            if ((string.IsNullOrEmpty(male_str) == false))
            {
                string[] male_strings = StringUtil.SeperateString(male_str, '/');
                if (((male_strings != null) 
                            && (male_strings.Length > 0)))
                {
                    foreach (string maleStr in male_strings)
                    {
                        if ((string.IsNullOrEmpty(maleStr) == false))
                        {
                            newList.Add(new Salutation(maleStr, Gender.Male));
                        }
                    }
                }
            }
            string female_str = MultiLanguageUtil.TranslateStringID("LicCenter_UserInfo_SalutationFemale", "Ms/Miss/Mrs");
            if ((string.IsNullOrEmpty(female_str) == false))
            {
                string[] female_strings = StringUtil.SeperateString(female_str, '/');
                if (((female_strings != null) 
                            && (female_strings.Length > 0)))
                {
                    foreach (string femaleStr in female_strings)
                    {
                        if ((string.IsNullOrEmpty(femaleStr) == false))
                        {
                            newList.Add(new Salutation(femaleStr, Gender.Female));
                        }
                    }
                }
            }
            return newList;
        }
        
        /// <summary>
        /// The outputs default to false and an empty string when the settings are missing or empty.
        /// </summary>
        public static void GetLanProperties(out bool accessLan, out string server)
        {
            accessLan = false;
            server = string.Empty;
            string setAccess = zalviNor.Settings.AppSettings.Instance.Get("accesslan");
            if ((string.IsNullOrEmpty(setAccess) == false))
            {
                // The value is lowercased first, so "TRUE" and "true" both enable LAN access,
                // while anything else, such as "yes", disables it.
                accessLan = ((setAccess.ToLower() == "true") 
                            || (setAccess == "1"));
            }
            setAccess = zalviNor.Settings.AppSettings.Instance.Get("lanname");
            if ((string.IsNullOrEmpty(setAccess) == false))
            {
                // The server name is passed on exactly as stored, without trimming or validation.
                server = setAccess;
            }
        }
        
        /// <summary>
        /// client application is closing or not
        /// </summary>
        public new static bool IsClosing
        {
            get
            {
                return mIsClosing;
            }
            set
            {
                mIsClosing = value;
            }
        }
    }
}
