using System.Text;
using Sylenix.Dental;
using zalviNor.Utilities;

namespace ThreeSConnect
{
    public class Globals : zalviNor.Globals
    {
        /// <summary>
        /// Copyright text
        /// </summary>
        public static string Copyright
        {
            get
            {
                var strCopyright = new StringBuilder();

                strCopyright.Append(Globals.TranslatedAppName);
                strCopyright.Append("\n");
                strCopyright.Append(MultiLanguageUtil.TranslateStringID("Form_Dialog_About_Version", "Version"));
                strCopyright.Append(": ");
                strCopyright.Append(AppGlobals.Instance().AppVersion());

                strCopyright.Append("\n\n");

                strCopyright.Append("Copyright ©2013-2014 by\n");
                strCopyright.Append("SYLENIX! Technology Systems GmbH");
                return strCopyright.ToString();
            }
        }

        /// <summary>
        /// Translated application name
        /// </summary>
        public static string TranslatedAppName
        {
            get
            {
                // Looked up by the string ID "Connect_Title" on every read, with a default text
                // passed alongside.
                return MultiLanguageUtil.TranslateStringID("Connect_Title", "hyperDENT Connect");
            }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public Globals()
        {

        }
    }
}
