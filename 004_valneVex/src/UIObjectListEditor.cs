using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Sylenix.Dental;

namespace valneVex
{
    /// <summary>
    /// Edits a list-valued property (a list of Properties objects) in a modal dialog that a
    /// program supplies by overriding EditObjectList. The row carries its PropertyInfo in a
    /// PropertyGridBasePanel.PropertyInfoAttribute; it creates new list entries.
    /// </summary>
    public abstract class UIObjectListEditor : UITypeEditor
    {
        /// <summary>
        /// A list of Properties objects together with the PropertyInfo that describes the list.
        /// </summary>
        public class PropertyList
        {
            private PropertyInfo mPropInfo;
            private List<Properties> mPropList;

            public PropertyList(PropertyInfo propInfo, List<Properties> propList)
            {
                mPropInfo = propInfo;
                mPropList = propList;
            }

            public PropertyInfo PropInfo
            {
                get { return mPropInfo; }
            }

            public List<Properties> PropList
            {
                get { return mPropList; }
            }
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            List<Properties> list = value as List<Properties>;
            if (list == null || context == null || context.PropertyDescriptor == null)
                return value;

            PropertyInfo propInfo = null;
            PropertyGridBasePanel.PropertyInfoAttribute infoAttribute =
                context.PropertyDescriptor.Attributes[typeof(PropertyGridBasePanel.PropertyInfoAttribute)] as PropertyGridBasePanel.PropertyInfoAttribute;
            if (infoAttribute != null)
                propInfo = infoAttribute.PropInfo;

            PropertyList result = EditObjectList(new PropertyList(propInfo, list), context.PropertyDescriptor.DisplayName);
            if (result == null || result.PropList == null)
                return value;
            // A new list instance, so the grid sees a changed value and writes it back.
            return new List<Properties>(result.PropList);
        }

        /// <summary>
        /// Shows the list in an editor and gives back the edited list (the same instance, changed
        /// in place, or unchanged when the user cancels).
        /// </summary>
        protected abstract PropertyList EditObjectList(PropertyList propList, string dialogTitle);
    }
}
