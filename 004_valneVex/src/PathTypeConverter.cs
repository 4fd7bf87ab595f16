/*
 * Passes path strings through unchanged in both directions, so a property grid shows and edits the
 * raw text with no formatting or checking; null stays null and other types go to the base
 * TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Sylenix.Utils;

namespace valneVex
{
    public class PathTypeConverter : TypeConverter
    {
        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext typeDescContext, Type destinationType)
        {
            if (destinationType == typeof(string))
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
            object path, Type destinationType)
        {
            if (path == null) return null;
            // The check is on the value's type, not on destinationType, so a string value is
            // returned as it is whatever target is asked for.
            if (path.GetType() == typeof(string))
            {
                return path; 
            }
            return base.ConvertTo(typeDescContext, cultureInfo, path, destinationType);
        }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext typeDescContext, System.Globalization.CultureInfo cultureInfo,
            object path)
        {
            if (path == null) return null;
            // Edited text becomes the new value unchanged; empty text is kept as an empty string.
            if (path.GetType() == typeof(string))
            {
                return path;
            }
            return base.ConvertFrom(typeDescContext, cultureInfo, path);
        }
    }
}
