/*
 * A drop-down picker control that shows the items of a CustomItemList in an object list view, with
 * an optional filter panel above and a Cancel/OK/View tool strip below. InsertData fills the list,
 * remembers which item arrived marked as selected, and keeps the editor service that hosts the
 * drop-down. OK, Enter or a double-click sets mSelectCurrent and closes the drop-down, while
 * Cancel or Escape only closes it. GetValue then rebuilds a list whose Selected flags mark either
 * the current row or the initially selected row. Host code supplies icons, info text and the view
 * action through events.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using valneVex.External.Components.PropertyGrid.EggHeadCafe;
using System.Windows.Forms.Design;
using landaRex;
using valneVex.AppLogic;
using InterfaceListView;
using valneVex.Components;

namespace valneVex
{
    public partial class UIListBoxButtonControl : UserControl
    {
        /// <summary>
        /// Assigned only when InsertData receives a non-null service, so a later call with null
        /// keeps the earlier one; while it is null, Cancel and SelectAndClose close nothing.
        /// </summary>
        private IWindowsFormsEditorService mWinEditService;

        /// <summary>
        /// Raised by the View button with the selected item and this control as the parent, so the
        /// handler can show details next to the picker.
        /// </summary>
        public delegate void ViewCustomItem(CustomItem selected, Control parentCtrl);
        public event ViewCustomItem ViewCustomItemEvent;
        /// <summary>
        /// Queried on each selection change; the returned text goes into the info label beside the
        /// item name.
        /// </summary>
        public delegate string GetCustomItemData(CustomItem selected);
        public event GetCustomItemData GetCustomItemDataEvent;

        protected ToolStripButton mToolStripButtonView;
        protected ToolStripButton mToolStripButtonOK;
        protected ToolStripButton mToolStripButtonCancel;
        /// <summary>
        /// Set to true only by SelectAndClose and reset to false at the end of InsertData; GetValue
        /// uses it to choose between the current selection and mInitialSelected.
        /// </summary>
        bool mSelectCurrent = false;
        /// <summary>
        /// Index of the last item in InsertData whose Selected is true; it is not reset per call,
        /// so when no item is marked it keeps its previous value (0 on a new control).
        /// </summary>
        int mInitialSelected = 0;
        private bool isFilterPanelShown = false;

        /// <summary>
        /// The buttons must be created before BuildToolStrip adds them, and SetImageScalingSize
        /// reads their images, so these three calls must run in this order after
        /// InitializeComponent.
        /// </summary>
        public UIListBoxButtonControl()
        {
            InitializeComponent();
            InitializeToolStripButtons();
            BuildToolStrip();
            SetImageScalingSize();

            MultiLanguageUtil.TranslateCtrl(this);
        }

        private void InitializeDataControls()
        {
            InitializeProfileOLV();
        }

        /// <summary>
        /// value must be non-null because its Items are read directly. The call replaces all rows
        /// and re-evaluates the initial selection, with drawing held by LockWindowUpdate until the
        /// finally block passes zero to release it, even if filling throws.
        /// </summary>
        public void InsertData(IWindowsFormsEditorService editorService, CustomItemList value)
        {
            if (profileOLV == null)
            {
                return;
            }

            try
            {
                Globals.LockWindowUpdate(Handle);

                if (editorService != null)
                {
                    mWinEditService = editorService;
                }

                profileOLV.ClearObjects();

                // If items 2 and 4 both arrive with Selected set, the later one wins and
                // mInitialSelected becomes 4.
                for (int idx = 0; idx < value.Items.Count; idx++)
                {
                    profileOLV.AddObject(value.Items[idx]);

                    if (value.Items[idx].Selected == true)
                    {
                        mInitialSelected = idx;
                    }
                }
                // select first item and initial selected item to simulate onselect event
                if (profileOLV.GetItemCount() > 0)
                {
                    // After ClearObjects nothing is selected, so setting 0 first makes sure the
                    // selection handler runs and fills the labels and button states even when the
                    // target index is also 0; the second assignment then moves to the initial
                    // item.
                    profileOLV.SelectedIndex = 0;
                    profileOLV.SelectedIndex = mInitialSelected;
                }
                if (editorService != null)
                {
                    // Only in drop-down mode: a maximum height of 400 with 0 meaning no width
                    // limit. For example, value.Height 150 plus a toolbar height of 90 gives 240,
                    // while a sum above 400 is clamped.
                    MaximumSize = new Size(0, 400);
                    int toolbarHeight = (int)Math.Round(ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelControls));
                    this.Height = value.Height + toolbarHeight;
                    CustomTableLayoutPanelContent.BackColor = Color.FromName("Control");
                }

                // SelectedIndex is -1 on an empty list, so the range check keeps EnsureVisible
                // from being called with an invalid row.
                if (profileOLV.SelectedIndex >= 0 && profileOLV.SelectedIndex < profileOLV.GetItemCount())
                {
                    profileOLV.EnsureVisible(profileOLV.SelectedIndex);
                }
                mSelectCurrent = false;
            }
            finally
            {
                // After fitting columns to content, shrinking and restoring the width by one pixel
                // leaves the size unchanged but makes the list go through a resize, so the
                // free-space-filling dummy column lays out again.
                profileOLV.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                profileOLV.Width--;
                profileOLV.Width++;

                Globals.LockWindowUpdate((IntPtr)0);
            }
        }

        /// <summary>
        /// Null until ShowFilterPanel is first set to true.
        /// </summary>
        public PropertyGridPanelFiltering FilterPanel
        {
            get
            {
                return filteringPropGridPanel;
            }
        }

        /// <summary>
        /// Write-only and a no-op when the value does not change. Each switch to true builds a new
        /// group box and filtering panel in row 0 of the content table and replaces the field
        /// references; switching to false collapses row 0 and hides both.
        /// </summary>
        public bool ShowFilterPanel
        {
            set
            {
                if (isFilterPanelShown == value)
                {
                    return;
                }
                isFilterPanelShown = value;
                if (isFilterPanelShown)
                {
                    groupBoxFiltering = new GroupBox();
                    groupBoxFiltering.Name = "groupBoxFiltering";
                    groupBoxFiltering.TabStop = false;
                    // The Tag keeps the string ID, while Text gets the translated caption with
                    // "Show for" as the fallback.
                    groupBoxFiltering.Tag = "Form_Settings_MillStrategyProf_Filter";
                    groupBoxFiltering.Text = MultiLanguageUtil.TranslateStringID("Form_Settings_MillStrategyProf_Filter", "Show for");
                    groupBoxFiltering.Dock = DockStyle.Fill;
                    CustomTableLayoutPanelContent.Controls.Add(groupBoxFiltering, 0, 0);

                    filteringPropGridPanel = new PropertyGridPanelFiltering(false);
                    filteringPropGridPanel.Dock = DockStyle.Fill;
                    groupBoxFiltering.Controls.Add(filteringPropGridPanel);
                    groupBoxFiltering.Show();
                    filteringPropGridPanel.Show();
                    SetFilterPanelHeight();
                    return;
                }
                // Row 0 is given height 0 and hidden, so the list takes the freed space.
                ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelContent, 0, 0, false);
                if (groupBoxFiltering != null)
                {
                    groupBoxFiltering.Hide();
                }
                if (filteringPropGridPanel != null)
                {
                    filteringPropGridPanel.Hide();
                }
            }
        }

        /// <summary>
        /// Does nothing until ShowFilterPanel has built the panel. The row height is the panel
        /// sized for six property rows, plus the group box chrome and half the frame border height;
        /// for example, 120 + 20 + 5/2 gives 142, because the integer division drops the remainder.
        /// </summary>
        public void SetFilterPanelHeight()
        {
            if (CustomTableLayoutPanelContent == null || groupBoxFiltering == null || filteringPropGridPanel == null)
            {
                return;
            }
            filteringPropGridPanel.SetHeightFromRows(6);
            float filterPanelHeight = (float)(filteringPropGridPanel.GetAbsoluteHeight() + ControlUtil.GetGroupBoxHeight(groupBoxFiltering) + (SystemInformation.FrameBorderSize.Height / 2));
            ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelContent, 0, filterPanelHeight, true);
        }

        /// <summary>
        /// Each button shows only an image loaded from the relative config images folder, with
        /// magenta drawn as transparent. The Tag holds the translation string ID and the tooltip
        /// holds the English default.
        /// </summary>
        private void InitializeToolStripButtons()
        {
            // this is view button
            mToolStripButtonView = new ToolStripButton();
            mToolStripButtonView.DisplayStyle = ToolStripItemDisplayStyle.Image;
            mToolStripButtonView.Image = PathUtil.GetBitmap("..\\..\\config\\Images\\", Globals.imageButtonViewZoom, true);
            mToolStripButtonView.ImageTransparentColor = Color.Magenta;
            mToolStripButtonView.Tag = "General_View";
            mToolStripButtonView.ToolTipText = "View";
            mToolStripButtonView.Click += new EventHandler(mToolStripButtonView_Click);

            // this is accept buttton
            mToolStripButtonOK = new ToolStripButton();
            mToolStripButtonOK.DisplayStyle = ToolStripItemDisplayStyle.Image;
            mToolStripButtonOK.Image = PathUtil.GetBitmap("..\\..\\config\\Images\\", Globals.imageButtonAccept, true);
            mToolStripButtonOK.ImageTransparentColor = Color.Magenta;
            mToolStripButtonOK.Tag = "General_OK";
            mToolStripButtonOK.ToolTipText = "OK";
            mToolStripButtonOK.Click += new EventHandler(mToolStripButtonOK_Click);

            // this is cancel button
            mToolStripButtonCancel = new ToolStripButton();
            mToolStripButtonCancel.DisplayStyle = ToolStripItemDisplayStyle.Image;
            mToolStripButtonCancel.Image = PathUtil.GetBitmap("..\\..\\config\\Images\\", Globals.imageButtonRemove, true);
            mToolStripButtonCancel.ImageTransparentColor = Color.Magenta;
            mToolStripButtonCancel.Tag = "General_Cancel";
            mToolStripButtonCancel.ToolTipText = "Cancel";
            mToolStripButtonCancel.Click += new EventHandler(mToolStripButtonCancel_Click);
        }

        /// <summary>
        /// Adds the cancel, accept and view buttons to the ToolStrip.
        /// </summary>
        private void BuildToolStrip()
        {
            // The designer sets RightToLeft.Yes on this strip, so items are laid out from the
            // right and Cancel, added first, sits at the right edge.
            toolStripButtons.Items.AddRange(new ToolStripItem[] {
				mToolStripButtonCancel,mToolStripButtonOK,mToolStripButtonView});
        }

        /// <summary>
        /// Sets the ImageScalingSize of the ToolStrip to the largest
        /// button image size, so the button images are shown at full size.
        /// </summary>
        protected void SetImageScalingSize()
        {
            // Only items whose exact type is ToolStripButton are measured, and each one must have
            // an Image. For example, images of 16x16 and 24x20 give an ImageScalingSize of 24x20,
            // taking the widest width and the tallest height even if they come from different
            // buttons.
            int maxWidth = 0;
            int maxHeight = 0;

            ToolStripButton tb = null;
            foreach (object o in toolStripButtons.Items)
            {
                if (o.GetType() == typeof(ToolStripButton))
                {
                    tb = (ToolStripButton)o;
                    if (tb.Image.Size.Width > maxWidth)
                    {
                        maxWidth = tb.Image.Size.Width;
                    }
                    if (tb.Image.Size.Height > maxHeight)
                    {
                        maxHeight = tb.Image.Size.Height;
                    }

                }
            }
            toolStripButtons.ImageScalingSize = new Size(maxWidth, maxHeight);
        }

        /// <summary>
        /// Fires only when a handler is attached and a row is selected; if the selected object is
        /// not a CustomItem, the as cast passes null.
        /// </summary>
        private void mToolStripButtonView_Click(object sender, EventArgs e)
        {
            if (ViewCustomItemEvent != null && profileOLV != null && profileOLV.SelectedObject != null)
            {
                ViewCustomItemEvent(profileOLV.SelectedObject as CustomItem, this);
            }
        }

        private void mToolStripButtonCancel_Click(object sender, EventArgs e)
        {
            Cancel();
        }

        private void mToolStripButtonOK_Click(object sender, EventArgs e)
        {
            SelectAndClose();
        }

        /// <summary>
        /// Write-only; enabling the list means unfreezing it, so true sets Frozen to false.
        /// </summary>
        public bool EnableOLV
        {
            set
            {
                if (profileOLV != null)
                {
                    profileOLV.Frozen = !value;
                }
            }
        }

        /// <summary>
        /// Closes the drop-down without touching mSelectCurrent, so GetValue reports the item that
        /// was selected when the data arrived.
        /// </summary>
        private void Cancel()
        {
            if (mWinEditService != null)
            {
                mWinEditService.CloseDropDown();
            }
        }

        private void SelectAndClose()
        {
            // The flag must be set before closing so that GetValue, read after the drop-down
            // closes, reports the row currently selected.
            mSelectCurrent = true;
            if (mWinEditService != null)
            {
                mWinEditService.CloseDropDown();
            }
        }

        /// <summary>
        /// Key presses are run through the KeyDown handler first, so Enter and Escape reach the
        /// control even while the list has focus; a handled key returns true and is consumed before
        /// base processing.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            KeyEventArgs e = new KeyEventArgs(keyData);
            this.UIListBoxButtonControl_KeyDown(null, e);

            if (e != null && e.Handled)
            {
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void UIListBoxButtonControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the exact key data counts, so Enter or Escape with a modifier such as Shift is
            // not handled here.
            if (e.KeyData == Keys.Return)
            {
                SelectAndClose();
                e.Handled = true;
            }
            else
            {
                if (e.KeyData == Keys.Escape)
                {
                    Cancel();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Returns a new list holding the same CustomItem objects, whose Selected flags are
        /// rewritten in place. For example, with three items, an initial index of 0 and row 2
        /// picked before OK, only item 2 is marked; after Cancel only item 0 is marked. If OK was
        /// pressed with no row selected, no item is marked.
        /// </summary>
        public object GetValue()
        {
            CustomItemList list = new CustomItemList();
            int idx = 0;
            if (profileOLV != null && profileOLV.Objects != null)
            {
                foreach (object o in profileOLV.Objects)
                {
                    CustomItem c = o as CustomItem;
                    if (c != null)
                    {
                        if ((mSelectCurrent == true && profileOLV.SelectedIndex == idx) || (mSelectCurrent == false && mInitialSelected == idx))
                        {
                            c.Selected = true;
                        }
                        else
                        {
                            c.Selected = false;
                        }
                        list.Items.Add(c);
                        // idx advances only for CustomItem objects, so it lines up with list
                        // indexes only while every row is a CustomItem.
                        idx++;
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Returns null when nothing is selected or when the selected object is not a CustomItem.
        /// </summary>
        public CustomItem GetSelectedItem()
        {
            if (profileOLV == null || profileOLV.SelectedObject == null)
            {
                return null;
            }
            return profileOLV.SelectedObject as CustomItem;
        }

        private void profileOLV_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            SelectAndClose();
        }

        /// <summary>
        /// A CustomItem with blank display text can still be accepted but not viewed. When no
        /// CustomItem is selected, both View and OK are disabled, and the labels keep their last
        /// text.
        /// </summary>
        private void profileOLV_SelectionChanged(object sender, EventArgs e)
        {
            if (profileOLV != null && profileOLV.SelectedObject != null)
            {
                CustomItem customItem = profileOLV.SelectedObject as CustomItem;
                if (customItem != null)
                {
                    labelSelectedItemName.Text = customItem.ToString();
                    if (GetCustomItemDataEvent != null)
                    {
                        // Without a handler, the info label keeps whatever text it showed before.
                        labelSelectedItemInfo1.Text = GetCustomItemDataEvent(customItem);
                    }
                    if (customItem.ToString().Trim() == "")
                    {
                        mToolStripButtonView.Enabled = false;
                        mToolStripButtonOK.Enabled = true;
                    }
                    else
                    {
                        mToolStripButtonView.Enabled = true;
                        mToolStripButtonOK.Enabled = true;
                    }
                    return;
                }
            }

            mToolStripButtonView.Enabled = false;
            mToolStripButtonOK.Enabled = false;
        }

        #region ------- ProfileOLV --------
        /// <summary>
        /// Three columns: an optional fixed-width icon column, the item text, and a zero-width
        /// dummy that takes up the remaining width.
        /// </summary>
        protected OLVColumn olvProfileIcon;
        protected OLVColumn olvProfileName;
        protected OLVColumn olvProfileDummy;
        public delegate Image GetIcon(CustomItem cItem);
        public event GetIcon GetIconEvent;
        private Size profileOLV_IconSize;

        /// <summary>
        /// Runs inside InitializeComponent by way of InitializeDataControls. The list stays frozen
        /// while its columns and handlers are set up, and is unfrozen at the end.
        /// </summary>
        private void InitializeProfileOLV()
        {
            if (profileOLV == null)
            {
                return;
            }

            // This font is a new object owned by the list and is disposed in Dispose.
            profileOLV.Font = new Font(ObjectCache.GetFont(this.Font, FontStyle.Regular), FontStyle.Regular);

            profileOLV.Frozen = true;
            olvProfileIcon = new OLVColumn();
            olvProfileName = new OLVColumn();
            olvProfileDummy = new OLVColumn();

            olvProfileName.AspectName = "Description";
            olvProfileName.TextAlign = HorizontalAlignment.Left;
            olvProfileName.MinimumWidth = 50;
            olvProfileName.Width = 100;

            olvProfileDummy.AspectName = "";
            olvProfileDummy.MinimumWidth = 0;
            olvProfileDummy.Width = 0;
            olvProfileDummy.FillsFreeSpace = true;
            olvProfileDummy.FillsFreeLastColumnSpace = true;

            olvProfileIcon.AspectName = "";
            olvProfileIcon.HeaderTextAlign = HorizontalAlignment.Center;
            olvProfileIcon.Groupable = false;
            olvProfileIcon.Sortable = false;
            olvProfileIcon.Text = MultiLanguageUtil.TranslateStringID("Form_Settings_PartTypeSettings_Icon", "Icon");
            olvProfileIcon.TextAlign = HorizontalAlignment.Center;
            olvProfileIcon.Width = 50;
            olvProfileIcon.MinimumWidth = 50;
            olvProfileIcon.MaximumWidth = 50;

            // The icon cell's text is blanked so that only the image from ImageGetter is drawn in
            // that column.
            olvProfileIcon.AspectToStringConverter = new AspectToStringConverterDelegate(delegate (object x)
            {
                return string.Empty;
            });

            olvProfileIcon.AspectGetter = new AspectGetterDelegate(delegate (object x)
            {
                if (x == null)
                {
                    return null;
                }
                return GetProfileIcon(x as CustomItem);
            });

            olvProfileIcon.ImageGetter = new ImageGetterDelegate(delegate (object row)
            {
                if (row == null)
                {
                    return null;
                }
                return GetProfileIcon(row as CustomItem);
            });

            profileOLV.SelectedIndexChanged += new System.EventHandler(profileOLV_SelectionChanged);
            profileOLV.MouseDoubleClick += new MouseEventHandler(profileOLV_MouseDoubleClick);
            profileOLV.ItemsChanged += new EventHandler<ItemsChangedEventArgs>(profileOLV_ItemsChanged);
            // The setter rebuilds the column set, so the list starts with only the name and dummy
            // columns.
            ProfileOLV_HasIcons = false;
            profileOLV.MultiSelect = false;
            profileOLV.Frozen = false;
        }

        /// <summary>
        /// Get an image that will be used to represent CustomItem cItem in column 0.
        /// This procedure raises GetIconEvent for ProfileOLV and can be overridden by
        /// a derived class to supply the image in another way.
        /// </summary>
        protected virtual Image GetProfileIcon(CustomItem cItem)
        {
            if (this.GetIconEvent != null)
            {
                return GetIconEvent(cItem);
            }

            return null;
        }

        /// <summary>
        /// Refits the name column to its content whenever the items change.
        /// </summary>
        protected void profileOLV_ItemsChanged(object sender, ItemsChangedEventArgs e)
        {
            olvProfileName.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        /// <summary>
        /// Needs the column objects created by InitializeProfileOLV. It clears both column
        /// collections and refills them in the same order, with the icon column first only when it
        /// is visible, so the visible columns match the full column set.
        /// </summary>
        private void InitializeProfileOLV_Columns()
        {
            if (profileOLV == null)
            {
                return;
            }
            profileOLV.Columns.Clear();
            profileOLV.AllColumns.Clear();
            if (olvProfileIcon.IsVisible)
            {
                profileOLV.AllColumns.Add(olvProfileIcon);
            }
            profileOLV.AllColumns.Add(olvProfileName);
            profileOLV.AllColumns.Add(olvProfileDummy);
            if (olvProfileIcon.IsVisible)
            {
                profileOLV.Columns.Add(olvProfileIcon);
            }
            profileOLV.Columns.Add(olvProfileName);
            profileOLV.Columns.Add(olvProfileDummy);
        }

        public bool ProfileOLV_HasIcons
        {
            get
            {
                return olvProfileIcon.IsVisible;
            }
            set
            {
                this.olvProfileIcon.IsVisible = value;
                InitializeProfileOLV_Columns();
            }
        }

        /// <summary>
        /// The row height becomes the icon height minus one, and the icon column is fixed to the
        /// icon width plus a 6-pixel margin. For example, a 32x32 icon gives rows 31 high and an
        /// icon column exactly 38 wide.
        /// </summary>
        public Size ProfileOLV_IconSize
        {
            get
            {
                return profileOLV_IconSize;
            }
            set
            {
                int cellMargin = 6;

                profileOLV_IconSize = value;

                profileOLV.RowHeight = profileOLV_IconSize.Height - 1;

                olvProfileIcon.MinimumWidth = profileOLV_IconSize.Width + cellMargin;
                olvProfileIcon.Width = profileOLV_IconSize.Width + cellMargin;
                olvProfileIcon.MaximumWidth = profileOLV_IconSize.Width + cellMargin;
            }
        }

        /// <summary>
        /// The handler removal and the disposal of the list font created in InitializeProfileOLV
        /// sit under the same check as components, so they run only when disposing with components
        /// non-null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
                if (profileOLV != null)
                {
                    profileOLV.SelectedIndexChanged -= new System.EventHandler(profileOLV_SelectionChanged);
                    profileOLV.MouseDoubleClick -= new MouseEventHandler(profileOLV_MouseDoubleClick);
                    profileOLV.ItemsChanged -= new EventHandler<ItemsChangedEventArgs>(profileOLV_ItemsChanged);
                    if (profileOLV.Font != null)
                    {
                        profileOLV.Font.Dispose();
                    }
                }
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
