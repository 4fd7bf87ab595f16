using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace valneVex.External.Components.PropertyGrid.EggHeadCafe
{
    /// <summary>
    /// An entry of a pick list: an id, its text and whether it is the chosen one.
    /// </summary>
    public class CustomItem
    {
        public CustomItem(int integerID, string description, bool selected)
        {
            IntegerID = integerID;
            Description = description;
            Selected = selected;
        }

        public int IntegerID { get; set; }
        public string Description { get; set; }
        public bool Selected { get; set; }

        public override string ToString()
        {
            return Description;
        }
    }

    /// <summary>
    /// A pick list shown in a property grid row; its text is that of the chosen entry. Height
    /// and Width size the drop-down list (0: as wide as the row).
    /// </summary>
    public class CustomItemList
    {
        private List<CustomItem> mItems = new List<CustomItem>();

        public CustomItemList()
        {
        }

        public CustomItemList(int height, int width)
        {
            Height = height;
            Width = width;
        }

        public List<CustomItem> Items
        {
            get { return mItems; }
        }

        public int Height { get; set; }
        public int Width { get; set; }

        /// <summary>
        /// The first chosen entry, or null.
        /// </summary>
        public CustomItem SelectedItem
        {
            get { return mItems.Find(delegate(CustomItem item) { return item != null && item.Selected; }); }
        }

        public override string ToString()
        {
            CustomItem selected = SelectedItem;
            return selected != null ? selected.ToString() : string.Empty;
        }
    }

    /// <summary>
    /// Edits a CustomItemList value in a drop-down list; the value returned is a new list with
    /// the clicked entry chosen.
    /// </summary>
    public class UIListBoxEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            CustomItemList list = value as CustomItemList;
            IWindowsFormsEditorService service = provider != null ? provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService : null;
            if (list == null || service == null)
                return value;

            using (ListBox listBox = new ListBox())
            {
                listBox.BorderStyle = BorderStyle.None;
                listBox.IntegralHeight = false;
                foreach (CustomItem item in list.Items)
                    listBox.Items.Add(item);
                listBox.SelectedItem = list.SelectedItem;
                if (list.Height > 0)
                    listBox.Height = list.Height;
                if (list.Width > 0)
                    listBox.Width = list.Width;
                listBox.Click += delegate { service.CloseDropDown(); };
                listBox.KeyDown += delegate(object sender, KeyEventArgs e)
                {
                    if (e.KeyCode == Keys.Return)
                        service.CloseDropDown();
                };

                service.DropDownControl(listBox);

                CustomItem chosen = listBox.SelectedItem as CustomItem;
                if (chosen == null || chosen == list.SelectedItem)
                    return value;

                CustomItemList result = new CustomItemList(list.Height, list.Width);
                foreach (CustomItem item in list.Items)
                    result.Items.Add(new CustomItem(item.IntegerID, item.Description, item == chosen));
                return result;
            }
        }
    }
}
