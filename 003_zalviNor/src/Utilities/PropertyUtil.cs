using System.Collections.Generic;
using System.Windows;

namespace zalviNor.Utilities
{
    /// <summary>
    /// Keeps named string values (e.g. "identifier" of a toolbar button) in an element's Tag.
    /// </summary>
    public class PropertyUtil
    {
        /// <summary>
        /// A Tag that holds something else is replaced by the value table.
        /// </summary>
        public static void SetTagProperty(FrameworkElement element, string name, string value)
        {
            if (element == null || name == null)
                return;
            Dictionary<string, string> properties = element.Tag as Dictionary<string, string>;
            if (properties == null)
            {
                properties = new Dictionary<string, string>();
                element.Tag = properties;
            }
            properties[name] = value;
        }

        /// <summary>
        /// Null when the element has no value of that name.
        /// </summary>
        public static string GetTagProperty(FrameworkElement element, string name)
        {
            if (element == null || name == null)
                return null;
            Dictionary<string, string> properties = element.Tag as Dictionary<string, string>;
            string value;
            if (properties == null || !properties.TryGetValue(name, out value))
                return null;
            return value;
        }
    }
}
