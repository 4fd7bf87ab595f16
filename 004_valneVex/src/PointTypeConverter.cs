/*
 * Shows a Point3d as text and parses edited text back into a Point3d, both through
 * Point3d.DtConvert, whose bool result says whether conversion worked. When typed text cannot be
 * parsed, the value the grid item already holds is returned, so a bad edit leaves the point as it
 * was.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Sylenix.Geo;
using Sylenix.Dental;
using Sylenix.Utils;


namespace valneVex
{
    public class PointTypeConverter : TypeConverter
    {
        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext typeDescContext, Type destinationType)
        {
            if (destinationType == typeof(Point3d))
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
            object objPt, Type destinationType)
        {
            if (objPt == null) return null;
            // Only a Point3d going to string is formatted here; a failed DtConvert shows empty
            // text instead of partial output.
            if (destinationType == typeof(string) && objPt.GetType() == typeof(Point3d))
            {
                string str = string.Empty;                
                var status = Point3d.DtConvert(out str, (Point3d) objPt);
                if (!status)
                    return string.Empty;
				return str;
			}
            return base.ConvertTo(typeDescContext, cultureInfo, objPt, destinationType);
        }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext typeDescContext, System.Globalization.CultureInfo cultureInfo,
            object displayName)
        {
            if (displayName == null) return null;
            if (displayName.GetType() == typeof(string))
            {
                var pt = new Point3d();
                if (Point3d.DtConvert(out pt, (string) displayName))
                {
                    return pt;
    			}
                // Parsing failed: fall back to the grid item's current value; with no context, no
                // grid item or no current value the result is null.
                if (typeDescContext == null)
                    return null;
                var gridItem = typeDescContext as System.Windows.Forms.GridItem;
                if (gridItem == null)
                    return null;
                if (gridItem.Value == null)
                    return null;
                // The as-cast yields null if the stored value is not a Point3d.
                pt = gridItem.Value as Point3d;
                return pt; 
            }
            return base.ConvertFrom(typeDescContext, cultureInfo, displayName);
        }
    } 
}
