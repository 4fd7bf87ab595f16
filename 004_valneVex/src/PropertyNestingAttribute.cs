/*
 * Lets a grid row expand into a nested PropertyBag. The attribute carries the bag, and the
 * converter reports that bag's properties as the row's children and shows the collapsed row as
 * "(...)".
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

using valneVex.External.Components.PropertyGrid.Flobbster;

namespace valneVex
{
    public class PropertyNestingAttribute : Attribute
    {
        private PropertyBag mNestedPropertyBag;
        public PropertyBag NestedPropertyBag
        {
            get { return mNestedPropertyBag; }
        }

        public PropertyNestingAttribute(PropertyBag nestedPropertyBag)
        {
            mNestedPropertyBag = nestedPropertyBag;
        }
    }

    public class PropertyNestingTypeConverter : ExpandableObjectConverter
    {
        public PropertyNestingTypeConverter() { }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext typeDescContext,
            object propBagValue, Attribute[] attributes)
        {
            // A value that is not a PropertyBag yields null instead of a property list.
            PropertyBag propertyBag = (propBagValue as PropertyBag);
            if (propertyBag == null)
            {
                return null;
            }

            // The attribute filter from the grid is passed straight through to the nested bag.
            return propertyBag.GetProperties(attributes);
        }

        public override Boolean GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override Boolean CanConvertTo(ITypeDescriptorContext typeDescContext, Type destinationType)
        {
            // Claims every destination type. ConvertTo below ignores both the value and the type
            // and always returns the literal text (...).
            return true;
        }

        public override object ConvertTo(ITypeDescriptorContext typeDescContext, System.Globalization.CultureInfo cultureInfo,
            object boolDisplayName, Type destinationType)
        {
            return "" + "(...)" + "";
        }
    }
}
