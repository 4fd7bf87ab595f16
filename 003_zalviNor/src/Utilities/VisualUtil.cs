using System;
using System.Windows;
using System.Windows.Media;

namespace zalviNor.Utilities
{
    /// <summary>
    /// Searches the visual tree, e.g. for the panel or check boxes a list view generates.
    /// </summary>
    public class VisualUtil
    {
        /// <summary>
        /// Depth first, the element itself included; the type must match exactly. Templates not
        /// yet applied are applied on the way, so generated parts are found. Null if none.
        /// </summary>
        public static Visual GetDescendantByType(Visual element, Type type)
        {
            if (element == null)
                return null;
            if (element.GetType() == type)
                return element;

            FrameworkElement frameworkElement = element as FrameworkElement;
            if (frameworkElement != null)
                frameworkElement.ApplyTemplate();

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                Visual found = GetDescendantByType(VisualTreeHelper.GetChild(element, i) as Visual, type);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
