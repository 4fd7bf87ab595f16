using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

using zalviNor.Converter;

namespace zalviNor.Utilities
{
    /// <summary>
    /// Shows the texts of a window, page or menu in the current language after a language change.
    /// </summary>
    public class LanguageTranslator
    {
        /// <summary>
        /// Re-reads every LanguageConverter binding (LanguageConverter.SetLanguageBinding) of the
        /// element, of its logical and visual descendants and of their tool tips.
        /// </summary>
        public static void TranslateAllControls(DependencyObject root)
        {
            if (root == null)
                return;
            Translate(root, new HashSet<DependencyObject>());
        }

        private static void Translate(DependencyObject obj, HashSet<DependencyObject> visited)
        {
            if (obj == null || !visited.Add(obj))
                return;

            LocalValueEnumerator localValues = obj.GetLocalValueEnumerator();
            List<DependencyProperty> properties = new List<DependencyProperty>();
            while (localValues.MoveNext())
                properties.Add(localValues.Current.Property);
            foreach (DependencyProperty property in properties)
            {
                BindingExpression expression = BindingOperations.GetBindingExpression(obj, property);
                if (expression != null && expression.ParentBinding.Converter is LanguageConverter)
                    expression.UpdateTarget();
            }

            foreach (object child in LogicalTreeHelper.GetChildren(obj))
                Translate(child as DependencyObject, visited);

            if (obj is Visual || obj is System.Windows.Media.Media3D.Visual3D)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
                    Translate(VisualTreeHelper.GetChild(obj, i), visited);
            }

            FrameworkElement element = obj as FrameworkElement;
            if (element != null)
                Translate(element.ToolTip as DependencyObject, visited);
        }
    }
}
