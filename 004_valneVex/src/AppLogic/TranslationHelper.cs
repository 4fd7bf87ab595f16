namespace valneVex.AppLogic
{
    /// <summary>
    /// Lets user interfaces that do not know the program's language table (detached UIs) have
    /// their texts translated: the program attaches its translator to TranslationEvent.
    /// </summary>
    public static class TranslationHelper
    {
        public delegate string TranslationEventHandler(string stringID, string defaultText);

        public static event TranslationEventHandler TranslationEvent;

        /// <summary>
        /// The translated text, or the default text when no translator is attached or it knows
        /// no text.
        /// </summary>
        public static string Translate(string stringID, string defaultText)
        {
            TranslationEventHandler handler = TranslationEvent;
            string text = handler != null ? handler(stringID, defaultText) : null;
            return string.IsNullOrEmpty(text) ? defaultText : text;
        }
    }
}
