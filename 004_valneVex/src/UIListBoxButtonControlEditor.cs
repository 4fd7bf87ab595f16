using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using valneVex.External.Components.PropertyGrid.EggHeadCafe;

namespace valneVex
{
    /// <summary>
    /// Edits a CustomItemList value in a drop-down UIListBoxButtonControl: a list with icons, an
    /// optional filter panel and View/OK/Cancel buttons. Derived editors fill the list
    /// (GetProfileList), set the control up (List_Init_Custom), show an entry (View) and give the
    /// tool tip text of an entry.
    /// </summary>
    public class UIListBoxButtonControlEditor : UITypeEditor, IDisposable
    {
        protected UIListBoxButtonControl mListBoxButtonControl;
        private bool mHasBeenDisposed;

        public UIListBoxButtonControlEditor()
        {
        }

        ~UIListBoxButtonControlEditor()
        {
            Dispose(false);
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService service = provider == null ? null :
                provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (service == null)
                return value;

            CustomItemList current = value as CustomItemList;
            if (mListBoxButtonControl == null || mListBoxButtonControl.IsDisposed)
            {
                mListBoxButtonControl = new UIListBoxButtonControl();
                mListBoxButtonControl.ViewCustomItemEvent += mListBoxButtonControl_ViewCustomItemEvent;
                mListBoxButtonControl.GetCustomItemDataEvent += mListBoxButtonControl_GetCustomItemDataEvent;
                List_Init_Custom();
            }

            CustomItemList items = GetProfileList(current != null ? current.SelectedItem : null) ?? current;
            if (items == null)
                return value;
            mListBoxButtonControl.InsertData(service, items);
            service.DropDownControl(mListBoxButtonControl);

            CustomItemList result = mListBoxButtonControl.GetValue() as CustomItemList;
            if (result == null || result.SelectedItem == null)
                return value;
            if (current != null && current.SelectedItem != null &&
                current.SelectedItem.ToString() == result.SelectedItem.ToString())
                return value;
            result.Height = items.Height;
            result.Width = items.Width;
            return result;
        }

        /// <summary>Sets the control up once, after it is created (icons, filter panel).</summary>
        protected virtual void List_Init_Custom()
        {
        }

        /// <summary>Shows the entry chosen with the View button.</summary>
        protected virtual void mListBoxButtonControl_ViewCustomItemEvent(CustomItem selected, Control parentCtrl)
        {
        }

        /// <summary>The text shown beside the chosen entry.</summary>
        protected virtual string mListBoxButtonControl_GetCustomItemDataEvent(CustomItem selected)
        {
            return string.Empty;
        }

        /// <summary>
        /// The entries to show, with <paramref name="selected"/> chosen; null shows the value's own
        /// entries.
        /// </summary>
        protected virtual CustomItemList GetProfileList(CustomItem selected)
        {
            return null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (mHasBeenDisposed)
                return;
            if (disposing && mListBoxButtonControl != null)
            {
                mListBoxButtonControl.ViewCustomItemEvent -= mListBoxButtonControl_ViewCustomItemEvent;
                mListBoxButtonControl.GetCustomItemDataEvent -= mListBoxButtonControl_GetCustomItemDataEvent;
                mListBoxButtonControl.Dispose();
                mListBoxButtonControl = null;
            }
            mHasBeenDisposed = true;
        }
    }
}
