/*
 * Shows a hand-built list of properties in the panel's grid by filling a PropertyBag whose values
 * are supplied on request. Each Insert call appends one PropertySpec to the bag and then
 * re-selects the bag in the grid, so the grid is rebuilt after every addition. When the grid asks
 * for a value, PropertyBag_GetValue returns the spec's stored default, or for list entries builds
 * a CustomItemList from the spec's ItemListAttribute. Disposal unhooks the bag's events and clears
 * it.
 */
using System;
using System.ComponentModel;
using valneVex.External.Components.PropertyGrid.Flobbster;
using valneVex.External.Components.PropertyGrid.EggHeadCafe;
using System.Drawing.Design;

namespace valneVex
{
    public class PropertyGridPanelGeneric : PropertyGridBasePanel
    {
        /// <summary>
        /// Created in the constructor and set to null by Dispose(true). Its GetValue event supplies
        /// every value the grid displays.
        /// </summary>
        private PropertyBag mPropertyBag;
        /// <summary>
        /// Makes Dispose(bool) run its body at most once, whether it is reached from Dispose() or
        /// from the finalizer.
        /// </summary>
        private bool mHasBeenDisposed;
        private System.ComponentModel.IContainer components;

        public PropertyGridPanelGeneric()
        {
            InitializeComponent();
            mPropertyBag = new PropertyBag();
            mPropertyBag.GetValue += new PropertySpecEventHandler(PropertyBag_GetValue);
            mPropertyBag.SetValue += new PropertySpecEventHandler(PropertyBag_SetValue);
        }

        private void InsertProperty()
        {
            // Assigning the bag again makes the grid read the updated Properties collection, and
            // Refresh then repaints it with the new entries.
            propertyGrid.SelectedObject = mPropertyBag;
            propertyGrid.Refresh();
        }

        public void Insert<T>(string category, string name, T value, string description, bool editable)
        {
            mPropertyBag.Properties.Add(new PropertySpec(name, typeof(T), category, description, value));
            // Replacing Attributes with only ReadOnlyAttribute.Yes makes the grid show the row but
            // refuse edits. The index Count - 1 targets the spec that was just added.
            if (!editable)
            {
                mPropertyBag.Properties[mPropertyBag.Properties.Count - 1].Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
            }

            InsertProperty();
        }

        public void Insert(string category, string name, string selectedItem, string description, ItemListAttribute itemListAtt)
        {
            mPropertyBag.Properties.Add(new PropertySpec(name, typeof(UIListBoxEditor), category, description, selectedItem, typeof(UIListBoxEditor), typeof(UITypeEditor)));
            // The attribute array holds only the item list, so the list sits at index 0, which is
            // where PropertyBag_GetValue reads it.
            mPropertyBag.Properties[mPropertyBag.Properties.Count - 1].Attributes = new Attribute[] { itemListAtt };

            InsertProperty();
        }

        [AttributeUsage(AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Method)]
        public class ItemListAttribute : Attribute
        {
            public string[] Items;

            public ItemListAttribute(string[] items)
            {
                Items = items;
            }
        }

        private void PropertyBag_GetValue(object sender, PropertySpecEventArgs e)
        {
            // A spec with no converter type name gets its stored default value back. Any other
            // spec is treated as a list entry, and its Attributes[0] is cast to ItemListAttribute,
            // which throws if it holds something else.
            if (e.Property.ConverterTypeName == null)
            {
                e.Value = e.Property.DefaultValue;
            }
            else
            {
                // With a font height of 13 the first argument is 52. Items ["A", "B", "C"] with
                // default "B" become (0, A, false), (1, B, true), (2, C, false): the index counts
                // up per item, and the flag marks the entry whose text equals the default's
                // string.
                CustomItemList itemList = new CustomItemList(4 * propertyGrid.Font.Height, 0);

                ItemListAttribute sender2 = (ItemListAttribute)e.Property.Attributes[0];
                int SelectedItem = 0;
                foreach (string item in sender2.Items)
                {
                    if (item == e.Property.DefaultValue.ToString())
                    {
                        itemList.Items.Add(new CustomItem(SelectedItem, item, true));
                    }
                    else
                    {
                        itemList.Items.Add(new CustomItem(SelectedItem, item, false));
                    }
                    SelectedItem++;
                }
                e.Value = itemList;
            }
        }

        private void PropertyBag_SetValue(object sender, PropertySpecEventArgs e)
        {
        }

        protected override void toolStripButtonSave_Click(object sender, EventArgs e)
        {
        }

        protected override void toolStripButtonReset_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Counts the specs added by Insert; nothing but Dispose removes them.
        /// </summary>
        public override bool IsNotEmpty()
        {
            return mPropertyBag.Properties.Count > 0;
        }

        ~PropertyGridPanelGeneric()
        {
            Dispose(false);
        }

        /// <summary>
        /// Hides the base Dispose, so callers holding this type run Dispose(true) and then skip the
        /// finalizer, which would otherwise call Dispose(false).
        /// </summary>
        public new void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (mHasBeenDisposed == true)
            {
                return;
            }

            if (disposing == true)
            {
                if (components != null)
                    components.Dispose();

                if (mPropertyBag != null)
                {
                    // Removing the handlers drops the bag's references to this panel. A new
                    // delegate for the same method matches the one added in the constructor.
                    mPropertyBag.GetValue -= new PropertySpecEventHandler(PropertyBag_GetValue);
                    mPropertyBag.SetValue -= new PropertySpecEventHandler(PropertyBag_SetValue);
                    mPropertyBag.Properties.Clear();
                    mPropertyBag = null;
                }
            }

            mHasBeenDisposed = true;

            // Release unmanaged resources. If disposing is false,
            // only the following code is executed.

            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
