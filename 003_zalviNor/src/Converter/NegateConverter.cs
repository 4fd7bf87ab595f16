using System;
using System.Globalization;
using System.Windows.Data;

namespace zalviNor.Converter
{
    /// <summary>
    /// Binds a bool to its opposite, e.g. a button that is enabled while a check box is not checked.
    /// </summary>
    public class NegateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool && (bool)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool && (bool)value);
        }
    }
}
