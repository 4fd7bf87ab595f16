using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using Sylenix.Utils;

using zalviNor.Utilities;

namespace zalviNor.Converter
{
    /// <summary>
    /// Shows a string id (or a LocString) in the current language. The binding is set once; a
    /// language change re-reads it through LanguageTranslator.TranslateAllControls.
    /// </summary>
    public class LanguageConverter : IValueConverter
    {
        /// <summary>
        /// Binds the property to the LocString, so the text keeps the LocString's parameters.
        /// </summary>
        public static void SetLanguageBinding(DependencyObject target, DependencyProperty property, LocString text)
        {
            if (target == null || property == null || text == null)
                return;
            SetBinding(target, property, text, null);
        }

        /// <summary>
        /// Binds the property to a string id; defaultText is shown when the language file lacks the id.
        /// </summary>
        public static void SetLanguageBinding(DependencyObject target, DependencyProperty property, string stringId, string defaultText)
        {
            if (target == null || property == null)
                return;
            SetBinding(target, property, stringId, defaultText);
        }

        private static void SetBinding(DependencyObject target, DependencyProperty property, object source, string defaultText)
        {
            Binding binding = new Binding();
            binding.Source = source;
            binding.Mode = BindingMode.OneWay;
            binding.Converter = new LanguageConverter();
            binding.ConverterParameter = defaultText;
            BindingOperations.SetBinding(target, property, binding);
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            LocString locString = value as LocString;
            if (locString != null)
                return locString.GetString();

            string stringId = value as string;
            string defaultText = parameter as string;
            if (string.IsNullOrEmpty(stringId))
                return defaultText ?? string.Empty;
            return MultiLanguageUtil.TranslateStringID(stringId, defaultText);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
