/*
 * Converts bool property values to and from the localized Yes and No words for display in a
 * property grid, and offers true and false as the fixed list of choices. ConvertTo and ConvertFrom
 * each look up the same two localized strings, so text shown by one is read back by the other.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace valneVex
{
    public class BooleanTypeConverter : System.ComponentModel.TypeConverter
    {
        /// <summary>
        /// Claims string as a target so the grid asks this converter for display text instead of
        /// using the default bool text.
        /// </summary>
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
            object boolDisplayName, Type destinationType)
        {
            // A null value yields null rather than the No text.
            if (boolDisplayName == null) return null;
            if (destinationType == typeof (string))
            {
                // LocString takes a key plus fallback text; both objects are disposed as soon as
                // the text has been read.
                using (var yes = new Sylenix.Utils.LocString("General_Yes", "Yes"))
                using (var no = new Sylenix.Utils.LocString("General_No", "No"))
                {
                    return (bool) boolDisplayName ? yes.GetString() : no.GetString();
                }
            }
            return base.ConvertTo(typeDescContext, cultureInfo, boolDisplayName, destinationType);
        }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext typeDescContext, System.Globalization.CultureInfo cultureInfo,
            object boolDisplayName)
        {
            // Text is matched exactly against the localized words; anything else, including a
            // different casing, falls through to false.
            if (boolDisplayName.GetType() == typeof(string))
            {
                using (var yes = new Sylenix.Utils.LocString("General_Yes", "Yes"))
                {
                    if ((string)boolDisplayName == yes.GetString())
                    {
                        return true;
                    }
                }
                using (var no = new Sylenix.Utils.LocString("General_No", "No"))
                {
                    if ((string)boolDisplayName == no.GetString())
                    {
                        return false;
                    }
                }
                return false;
            }
            return base.ConvertFrom(typeDescContext, cultureInfo, boolDisplayName);
        }
        
        /// <summary>
        /// Returning true together with GetStandardValues makes the grid show a drop-down; its
        /// entries pass through ConvertTo, so the user picks Yes or No.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext typeDescContext)
        {
            return true;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext typeDescContext)
        {
            var boolValues = new [] { true, false };
            var standardValues = new TypeConverter.StandardValuesCollection(boolValues);
            return standardValues;
        } 
    }
}
