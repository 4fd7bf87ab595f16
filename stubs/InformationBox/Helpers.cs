// Stand-in for the InformationBox library (namespace InfoBox), not served by NuGet: the hooks by
// which the program translates the box's button texts and gives it its parent window.
using System.Windows.Forms;

namespace InfoBox
{
    /// <summary>Translates the texts of the box (button labels) through the program's language table.</summary>
    public static class TranslationHelperInfoBox
    {
        public delegate string TranslationInfoBoxEventHandler(string stringID, string defaultText);

        public static event TranslationInfoBoxEventHandler TranslationInfoBoxEvent;

        /// <summary>The translated text, or the default text when no translator is attached.</summary>
        internal static string Translate(string stringID, string defaultText)
        {
            TranslationInfoBoxEventHandler handler = TranslationInfoBoxEvent;
            string text = handler != null ? handler(stringID, defaultText) : null;
            return string.IsNullOrEmpty(text) ? defaultText : text;
        }
    }

    /// <summary>Gives the box the control to centre on and the form that owns it.</summary>
    public static class ParentHelperInfoBox
    {
        public delegate Control ParentInfoBoxEventHandler();
        public delegate Form ParentFormInfoBoxEventHandler();

        public static event ParentInfoBoxEventHandler ParentInfoBoxEvent;
        public static event ParentFormInfoBoxEventHandler ParentFormInfoBoxEvent;

        internal static Control GetParentControl()
        {
            ParentInfoBoxEventHandler handler = ParentInfoBoxEvent;
            return handler != null ? handler() : null;
        }

        internal static Form GetParentForm()
        {
            ParentFormInfoBoxEventHandler handler = ParentFormInfoBoxEvent;
            return handler != null ? handler() : null;
        }
    }
}

// Namespaces that the program imports from the library without naming any of their types.
namespace InfoBoxExtender
{
    internal static class NamespaceMarker { }
}

namespace InfoBoxClasses
{
    internal static class NamespaceMarker { }
}

namespace infoBox
{
    internal static class NamespaceMarker { }
}
