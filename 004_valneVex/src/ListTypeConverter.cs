/*
 * Shows a list-valued property as the fixed text "(...)" and hands incoming values back untouched,
 * so the grid displays a placeholder instead of the list contents.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;
using Sylenix.Dental;

namespace valneVex
{
    public class ListTypeConverter : TypeConverter
    {
        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext typeDescContext, Type destinationType)
        {
            if (destinationType == typeof(List<Properties>))
            {
                return true;
            }
            return base.CanConvertTo(typeDescContext, destinationType);
        }

        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext typeDescContext, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(typeDescContext, sourceType);
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext typeDescContext, CultureInfo cultureInfo,
            object obj, Type destinationType)
        {
            // The same placeholder comes back for any value and any destination type, including
            // null.
            return "(...)";
        }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext typeDescContext, System.Globalization.CultureInfo cultureInfo,
            object obj)
        {
            // No parsing happens; the object given, string or not, becomes the result.
            return obj;
        }
    }
}
