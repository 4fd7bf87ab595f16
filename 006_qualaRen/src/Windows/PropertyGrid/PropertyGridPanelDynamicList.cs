/*
 * Shows an editable list of property objects in the left pane of a split container and a property
 * grid for the selected object in the right pane. The constructor stores the list, the model and
 * the behaviour flags, then builds the layout: a one-cell table holding the split container, the
 * list view with its columns, and the property panel. On Load the rows are built from the backing
 * list, the first object is selected and the splitter is fitted to the longest row text. Every
 * selection change, whether from the user or from code, goes through
 * SelectedCategoryChangedByUser. That method pushes the selected object into the grid, moves the
 * field-change subscription onto it and raises OLVSelectionChanged. Adding and removing change the
 * backing list first, then rebuild every row and reselect.
 */
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using static valneVex.PropertyGridBasePanel;
using valneVex.Components;
using InterfaceListView;
using valneVex.AppLogic;
using valneVex;
using System.Drawing;

namespace qualaRen.Windows.PropertyGrid {
    /// <summary>
    /// Many protected virtual methods are empty hooks, so subclasses decide icons, drop handling,
    /// right-click and cell-edit behaviour.
    /// </summary>
    public class PropertyGridPanelDynamicList : UserControl {
        /// <summary>
        /// Receives a newly built list of the selected rows; it is empty, never null, when nothing
        /// is selected.
        /// </summary>
        public delegate void OLVSelectionChangedHandler(List<CategoryItem> list);

        #region Private Vars
        /// <summary>
        /// Backing data: PropList is the collection that rows are rebuilt from and that add/remove
        /// change, and PropInfo creates new entries.
        /// </summary>
        private valneVex.UIObjectListEditor.PropertyList mPropList;
        /// <summary>
        /// Only passed on to the property grid panel when it is created.
        /// </summary>
        private Sylenix.Dental.DomainModel mModel;

        /// <summary>
        /// Set true while the user drags the splitter and reset to false when the control loads.
        /// </summary>
        protected bool isCategoryListSplitterMoved = false;

        /// <summary>
        /// The three column objects are recreated each time the list view is built; the dummy
        /// column only soaks up leftover width.
        /// </summary>
        protected OLVColumn olvCategoryIcon;
        protected OLVColumn olvCategoryName;
        protected OLVColumn olvCategoryDummy;

        /// <summary>
        /// These three flags are read by InitializeCategoryOLV during construction, so they must
        /// hold their final values before InitializeComponent runs.
        /// </summary>
        private bool mAllowDragDrop = false;
        private bool mAllowMultiSelect = false;
        private bool mViewOnly = false;
        private Size categoryOLV_IconSize;
        #endregion


        /// <summary>
        /// Fields are assigned before InitializeComponent because it calls InitializeControls,
        /// which reads the flags and mModel. Loading the rows is deferred to the Load event.
        /// </summary>
        public PropertyGridPanelDynamicList(valneVex.UIObjectListEditor.PropertyList propList, Sylenix.Dental.DomainModel model, bool allowDragDrop, bool allowMultiSelect, bool readOnly) {
            mAllowDragDrop = allowDragDrop;
            mAllowMultiSelect = allowMultiSelect;
            mViewOnly = readOnly;

            mModel = model;
            mPropList = propList;
            InitializeComponent();

            this.Load += PropertyGridPanelDynamicList_Load;
        }

        /// <summary>
        /// Called from InitializeComponent while the table layout is suspended. The list view must
        /// be built before its columns, and both before it is placed in Panel1.
        /// </summary>
        private void InitializeControls() {
            mSplitContainer = new valneVex.Components.CustomSplitContainer();
            mSplitContainer.Dock = DockStyle.Fill;
            mSplitContainer.Orientation = Orientation.Vertical;
            mSplitContainer.SplitterMoving += new SplitterCancelEventHandler(this.splitContainer_SplitterMoving);
            mSplitContainer.MouseDoubleClick += new MouseEventHandler(this.splitContainer_MouseDoubleClick);

            mCustomTableLayoutPanelContent.Controls.Add(mSplitContainer, 0, 0);


            InitializeCategoryOLV(mAllowDragDrop, mAllowMultiSelect, mViewOnly);
            InitializeCategoryOLV_Columns();

            // *** set the parent to the splitcontainer
            if (mCategoriesOLV != null) {
                mSplitContainer.Panel1.Controls.Clear();
                mSplitContainer.Panel1.Controls.Add(mCategoriesOLV);

                if (OLVSelectionChanged != null) {
                    OLVSelectionChanged(this.SelectedListItems);
                }
            }


            // Created with no properties object; SelectedCategoryChangedByUser fills it through
            // SetProperties once a row is selected.
            mPropGridPanel = new PropertyGridPanelFMDentalProp(null, mModel, mViewOnly, default(CategoryMode), null, default(CategoryFilter), null);
            mPropGridPanel.SetColumnWidth();

            if (mSplitContainer != null) {
                mSplitContainer.Panel2.Controls.Clear();
                mSplitContainer.Panel2.Controls.Add(mPropGridPanel);
            }
            mPropGridPanel.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Order matters: rows must exist before selecting the first object, and the width is
        /// measured after filling, because AdjustListWidth returns 0 for an empty list and
        /// SetCategoryListWidth then leaves the splitter where it is.
        /// </summary>
        private void PropertyGridPanelDynamicList_Load(object sender, System.EventArgs e) {
            UpdateItemsOLV();
            SelectPropItem(mPropList.PropList.Count > 0 ? mPropList.PropList[0] : null);
            isCategoryListSplitterMoved = false;
            SetCategoryListWidth(AdjustListWidth());
        }

        protected void splitContainer_SplitterMoving(object sender, SplitterCancelEventArgs e) {
            isCategoryListSplitterMoved = true;
        }

        /// <summary>
        /// Refits the list when a double-click lands within the splitter band, from
        /// SplitterDistance-2 to SplitterDistance+3 inclusive. Example: distance 150 accepts X
        /// values 148 to 153.
        /// </summary>
        protected void splitContainer_MouseDoubleClick(object sender, MouseEventArgs e) {
            if (mSplitContainer == null)
                return;

            int lower = mSplitContainer.SplitterDistance - 2;
            int upper = mSplitContainer.SplitterDistance + 3;

            if (e.X >= lower && e.X <= upper) {
                // a double click on the splitter occured
                SetCategoryListWidth(AdjustListWidth());
            }
        }

        /// <summary>
        /// A width of 0 or less, as AdjustListWidth gives for an empty list, leaves the splitter
        /// unchanged; otherwise the value is truncated, so 187.6 becomes 187.
        /// </summary>
        protected void SetCategoryListWidth(float width) {
            if (mCategoriesOLV != null) {
                // workaround to determine correct widths of item texts, which have been changed
                // just by setting category name in property grid
                mCategoriesOLV.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                // Shrinking and regrowing by one pixel makes the control go through two size
                // changes while its final width stays the same.
                mCategoriesOLV.Width = mCategoriesOLV.Width - 1;
                mCategoriesOLV.Width = mCategoriesOLV.Width + 1;
            }

            if (mSplitContainer != null && width > 0) {
                mSplitContainer.SplitterDistance = (int)width;
            }
        }

        /// <summary>
        /// Returns the splitter distance needed to show the widest row text. Each non-null row
        /// object's ToString is measured in the list font, with a floor of 20 scaled pixels; 25
        /// scaled pixels of padding are added, plus the icon column width and 6 scaled pixels when
        /// icons show. Example at scale 1: widest text 80.7 gives 80, then 105; with a visible
        /// 50-pixel icon column the result is 161.
        /// </summary>
        private float AdjustListWidth() {
            if (mCategoriesOLV == null || mCategoriesOLV.Objects == null || mCategoriesOLV.GetItemCount() <= 0)
                return 0;

            float maxwidth = 20f * CurrentScalingFactor.Width;

            // The off-screen bitmap only provides a Graphics to measure with, and both are
            // disposed after the loop.
            using (Bitmap temp = new Bitmap(mCategoriesOLV.Width, mCategoriesOLV.Height)) {
                using (Graphics g = Graphics.FromImage(temp)) {
                    foreach (var obj in mCategoriesOLV.Objects) {
                        if (obj == null)
                            continue;

                        string objString = obj.ToString();
                        SizeF stringLength = g.MeasureString(objString, mCategoriesOLV.Font);
                        int width = (int)stringLength.Width;
                        if (width > maxwidth)
                            maxwidth = width;
                    }
                }
            }

            float adjust = maxwidth + CurrentScalingFactor.Width * 25f;

            if (olvCategoryIcon != null && olvCategoryIcon.IsVisible) {
                adjust += (olvCategoryIcon.Width + (CurrentScalingFactor.Width * 6f));
            }

            return adjust;
        }

        /// <summary>
        /// Gives the list keyboard focus only if it does not already have it, and makes it first in
        /// tab order.
        /// </summary>
        public void SetFocusOnCategoryList() {
            if (mCategoriesOLV != null && !mCategoriesOLV.Focused) {
                mCategoriesOLV.Focus();
                mCategoriesOLV.TabIndex = 0;
            }
        }

        /// <summary>
        /// Does nothing if PropInfo is missing or CreateListItem returns null. Otherwise the new
        /// object is appended to PropList, rows are rebuilt and the new row is selected, which also
        /// shows it in the grid.
        /// </summary>
        public void AddListItem() {

            if (mPropList != null && mPropList.PropInfo != null) {

                Sylenix.Dental.Properties addObject = mPropList.PropInfo.CreateListItem();
                if (addObject != null && mPropList.PropList != null) {
                    mPropList.PropList.Add(addObject);
                    UpdateItemsOLV();
                    SelectPropItem(addObject);
                }
            }
        }

        /// <summary>
        /// Removes the Properties behind every selected row from the backing list, then rebuilds
        /// the rows and selects the first remaining object, or clears the selection if none are
        /// left. With nothing selected, it still rebuilds and reselects the first object.
        /// </summary>
        public void RemoveListItem() {

            if (mPropList != null && mPropList.PropList != null) {
                List<CategoryItem> selectedItems = this.SelectedListItems;

                if (selectedItems != null) {

                    foreach (var citem in selectedItems) {
                        Sylenix.Dental.Properties deleteObject = null;
                        if (citem != null && citem.ItemObject != null) {
                            deleteObject = citem.ItemObject as Sylenix.Dental.Properties;
                        }

                        if (deleteObject != null) {
                            mPropList.PropList.Remove(deleteObject);
                        }
                    }
                    UpdateItemsOLV();
                    SelectPropItem(mPropList.PropList.Count > 0 ? mPropList.PropList[0] : null);
                }
            }
        }

        /// <summary>
        /// Rebuilds every row from PropList, skipping null entries, with the text from
        /// ObjectDisplayName and a black colour. Clearing the rows drops the selection, so the
        /// finally block pushes an empty selection to the grid and to subscribers; callers then
        /// reselect through SelectPropItem.
        /// </summary>
        private float UpdateItemsOLV() {
            float objecttreeListWidth = 0f;
            // to prevent screen flickering during update set window updating disabled
            try {
                Globals.LockWindowUpdate(this.Handle);

                if (mCategoriesOLV != null) {
                    mCategoriesOLV.ClearObjects();

                    if (mPropList != null && mPropList.PropList != null) {
                        foreach (Sylenix.Dental.Properties item in mPropList.PropList) {
                            if (item != null) {
                                mCategoriesOLV.AddObject(new valneVex.PropertyGridBasePanel.CategoryItem(item, item.ObjectDisplayName, System.Drawing.Color.Black, null));
                            }
                        }
                    }
                }
            }
            finally {
                // Runs inside finally so the grid is resynchronised and the window update lock is
                // released even if filling the rows throws.
                SelectedCategoryChangedByUser();
                Globals.LockWindowUpdate(IntPtr.Zero);
            }

            return objecttreeListWidth;
        }

        /// <summary>
        /// Disposes any earlier list view and builds a new one. Frozen stays true during setup.
        /// Setting CategoryOLV_HasIcons here already rebuilds the columns, and it has to come after
        /// the column objects are created, because its setter uses them.
        /// </summary>
        private void InitializeCategoryOLV(bool allowDragDrop, bool allowMultiSelect, bool viewOnly) {
            mAllowDragDrop = allowDragDrop;
            mAllowMultiSelect = allowMultiSelect;
            mViewOnly = viewOnly;

            // *** dispose the existing content of the category OLV
            if (mCategoriesOLV != null) {
                mCategoriesOLV.Dispose();
                mCategoriesOLV = null;
            }

            mCategoriesOLV = new ProfileObjectListView();
            mCategoriesOLV.Dock = System.Windows.Forms.DockStyle.Fill;
            mCategoriesOLV.MouseDown += new System.Windows.Forms.MouseEventHandler(this.categoriesOLV_MouseDown);
            mCategoriesOLV.KeyDown += new System.Windows.Forms.KeyEventHandler(this.categoriesOLV_KeyDown);

            mCategoriesOLV.Frozen = true;

            this.olvCategoryIcon = new OLVColumn();
            this.olvCategoryName = new OLVColumn();
            this.olvCategoryDummy = new OLVColumn();

            mCategoriesOLV.EmptyListMsg = EmptyProfileListMessage();
            this.mCategoriesOLV.ItemsChanged += new EventHandler<InterfaceListView.ItemsChangedEventArgs>(this.categoryOLV_ItemsChanged);

            this.mCategoriesOLV.HotItemChanged += new EventHandler<InterfaceListView.HotItemChangedEventArgs>(this.categoryOLV_HotItemChanged);
            this.mCategoriesOLV.CellToolTipShowing += new EventHandler<ToolTipShowingEventArgs>(this.categoryOLV_CellToolTipShowing);
            this.mCategoriesOLV.CellRightClick += new EventHandler<CellRightClickEventArgs>(this.categoryOLV_CellRightClick);

            this.mCategoriesOLV.CellEditStarting += new CellEditEventHandler(this.categoryOLV_CellEditStarting);
            this.mCategoriesOLV.CellEditFinishing += new CellEditEventHandler(this.categoryOLV_CellEditFinishing);

            // 
            // olvCategoryName
            // 
            this.olvCategoryName.AspectName = "ItemName";
            this.olvCategoryName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // The name column may shrink to 50 but not below; ItemsChanged later auto-sizes it to
            // its content.
            this.olvCategoryName.MinimumWidth = 50;
            this.olvCategoryName.Width = 100;
            // 
            // olvCategoryDummy
            // 
            this.olvCategoryDummy.AspectName = "";
            // A zero-width column that takes whatever free space remains, so the name and icon
            // columns keep their own widths.
            this.olvCategoryDummy.MinimumWidth = 0;
            this.olvCategoryDummy.Width = 0;
            this.olvCategoryDummy.FillsFreeSpace = true;
            this.olvCategoryDummy.FillsFreeLastColumnSpace = true;

            // 
            // olvCategoryIcon
            // 
            this.olvCategoryIcon.AspectName = "ItemIcon";
            this.olvCategoryIcon.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvCategoryIcon.Groupable = false;
            this.olvCategoryIcon.Sortable = false;
            this.olvCategoryIcon.Text = valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Form_Settings_PartTypeSettings_Icon", "Icon");
            this.olvCategoryIcon.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // use empty string as AspectToStringConverter since we are using images and not strings, otherwise the image is not visible in the column
            this.olvCategoryIcon.AspectToStringConverter = delegate(object x) { return string.Empty; };
            // Equal minimum, maximum and width keep the icon column at exactly 50 pixels until
            // CategoryOLV_IconSize changes them.
            this.olvCategoryIcon.Width = 50;
            this.olvCategoryIcon.MinimumWidth = 50;
            this.olvCategoryIcon.MaximumWidth = 50;
            // Both getters call GetCategoryIcon, which returns null here, so no icon is shown
            // unless a subclass overrides it; a row that is not a CategoryItem reaches it as null.
            this.olvCategoryIcon.AspectGetter = delegate(object x) {
                if (x == null)
                    return null;
                else return GetCategoryIcon(x as CategoryItem);
            };

            this.olvCategoryIcon.ImageGetter = delegate(object row) {
                if (row == null)
                    return null;

                return GetCategoryIcon(row as CategoryItem);
            };

            CategoryOLV_HasIcons = false;
            mCategoriesOLV.CheckBoxes = false;
            mCategoriesOLV.FormatCell += new EventHandler<FormatCellEventArgs>(this.ProfileOLV_FormatCell);
            mCategoriesOLV.UseCellFormatEvents = true;

            mCategoriesOLV.SelectionChanged += new EventHandler(this.categoryOLV_SelectionChanged);

            // Relies on mAllowDragDrop having been assigned at the top of this method.
            CategoryOLV_RearrangingDragDrop = AllowDragDrop;
            mCategoriesOLV.MultiSelect = AllowMultiSelect;

            mCategoriesOLV.Frozen = false;
        }

        /// <summary>
        /// Keeps only the first non-identity scale: while the stored factor is still 1×1 the
        /// incoming factor is multiplied in, and later calls leave it alone. Example: a first call
        /// with 1.5×1.5 stores 1.5×1.5, and a following 2×2 is ignored.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified) {
            base.ScaleControl(factor, specified);
            if (mCurrentScaleFactor.Width == 1 && mCurrentScaleFactor.Height == 1) {
                mCurrentScaleFactor = new SizeF(mCurrentScaleFactor.Width * factor.Width, mCurrentScaleFactor.Height * factor.Height);
            }
        }

        /// <summary>
        /// Used by AdjustListWidth so that padding and minimum widths grow with the display scale.
        /// </summary>
        public SizeF CurrentScalingFactor {
            get { return mCurrentScaleFactor; }
        }

        public bool AllowDragDrop {
            get { return mAllowDragDrop; }
        }

        public bool AllowMultiSelect {
            get { return mAllowMultiSelect; }
        }

        public bool ViewOnly {
            get { return mViewOnly; }
        }


        /// <summary>
        /// Null when nothing is selected or when the selected object is not a CategoryItem.
        /// </summary>
        public CategoryItem SelectedListItem {
            get {
                if (mCategoriesOLV != null && mCategoriesOLV.SelectedObject != null) {
                    CategoryItem item = mCategoriesOLV.SelectedObject as CategoryItem;
                    return item;
                }

                return null;
            }
        }

        /// <summary>
        /// Builds a new list on each call and skips null entries. The foreach casts every selected
        /// object to CategoryItem, as the rows built by UpdateItemsOLV are.
        /// </summary>
        public List<CategoryItem> SelectedListItems {
            get {
                var categoryList = new List<CategoryItem>();

                if (mCategoriesOLV.SelectedObjects != null) {
                    foreach (CategoryItem item in mCategoriesOLV.SelectedObjects) {
                        if (item != null) {
                            categoryList.Add(item);
                        }
                    }
                }

                return categoryList;
            }
        }

        /// <summary>
        /// Selects the first row whose object Equals props; if no row matches, the current
        /// selection stays. Null clears the selection. The grid and subscribers are updated in
        /// every case that gets past the first check, so code-driven selection behaves like a user
        /// click.
        /// </summary>
        public void SelectPropItem(Sylenix.Dental.Properties props) {
            if (mCategoriesOLV == null || mCategoriesOLV.Objects == null)
                return;

            if (props != null) {
                foreach (CategoryItem item in mCategoriesOLV.Objects) {
                    if (item != null && item.ItemObject != null) {
                        Sylenix.Dental.Properties p = item.ItemObject as Sylenix.Dental.Properties;
                        if (p != null && p.Equals(props)) {
                            mCategoriesOLV.SelectedObject = item;
                            break;
                        }
                    }
                }
            }
            else {
                mCategoriesOLV.SelectedObject = null;
            }

            SelectedCategoryChangedByUser();
        }

        protected virtual System.Drawing.Image GetCategoryIcon(CategoryItem cItem) {
            return null;
        }

        protected ProfileObjectListView mCategoriesOLV;
        /// <summary>
        /// Rebuilds both the full and the visible column sets. The icon column is included only
        /// while it is visible, and then it is shown first. Example: with icons the display order
        /// is icon, name, dummy; without icons it is name, dummy.
        /// </summary>
        private void InitializeCategoryOLV_Columns() {
            if (mCategoriesOLV == null)
                mCategoriesOLV = new ProfileObjectListView();

            mCategoriesOLV.Columns.Clear();
            mCategoriesOLV.AllColumns.Clear();

            this.mCategoriesOLV.AllColumns.Add(this.olvCategoryName);

            if (olvCategoryIcon.IsVisible) {
                this.mCategoriesOLV.AllColumns.Add(this.olvCategoryIcon);
            }

            this.mCategoriesOLV.AllColumns.Add(this.olvCategoryDummy);

            mCategoriesOLV.Columns.Add(this.olvCategoryName);

            if (olvCategoryIcon.IsVisible) {
                mCategoriesOLV.Columns.Add(this.olvCategoryIcon);
                this.olvCategoryIcon.DisplayIndex = 0;
                this.olvCategoryName.DisplayIndex = 1;
            }
            else {
                this.olvCategoryName.DisplayIndex = 0;
            }

            mCategoriesOLV.Columns.Add(this.olvCategoryDummy);
        }

        private void ProfileOLV_FormatCell(object sender, FormatCellEventArgs e) {
            Object model = e.Model;
        }

        /// <summary>
        /// Setting this rebuilds the columns at once, so toggling icons takes effect without
        /// recreating the list view.
        /// </summary>
        public bool CategoryOLV_HasIcons {
            get { return olvCategoryIcon.IsVisible; }
            set {
                olvCategoryIcon.IsVisible = value;
                InitializeCategoryOLV_Columns();
            }
        }

        /// <summary>
        /// Fits rows and the icon column to the icon size: row height is height-1 and the column is
        /// fixed at width+6. Example: 32×32 icons give 31-pixel rows and a 38-pixel column. The
        /// list view and icon column must already exist.
        /// </summary>
        public Size CategoryOLV_IconSize {
            get { return categoryOLV_IconSize; }
            set {
                categoryOLV_IconSize = value;
                mCategoriesOLV.RowHeight = categoryOLV_IconSize.Height - 1;
                int widthBorder = 6;
                olvCategoryIcon.MinimumWidth = categoryOLV_IconSize.Width + widthBorder;
                olvCategoryIcon.Width = categoryOLV_IconSize.Width + widthBorder;
                olvCategoryIcon.MaximumWidth = categoryOLV_IconSize.Width + widthBorder;
            }
        }

        /// <summary>
        /// Reports true while a drag source is installed. Setting true installs a drag source and a
        /// rearranging drop sink and subscribes the drop handlers; setting false removes all of
        /// them.
        /// </summary>
        public bool CategoryOLV_RearrangingDragDrop {
            get { return mCategoriesOLV.DragSource != null; }
            set {
                if (value) {
                    mCategoriesOLV.DragSource = new InterfaceListView.SimpleDragSource();
                    mCategoriesOLV.DropSink = new InterfaceListView.RearrangingDropSink(false);
                    mCategoriesOLV.Dropped += new EventHandler<OlvDropEventArgs>(categoryOLV_Dropped);
                    mCategoriesOLV.CanDrop += new EventHandler<OlvDropEventArgs>(categoryOLV_CanDrop);
                }
                else {
                    mCategoriesOLV.DragSource = null;
                    mCategoriesOLV.DropSink = null;
                    mCategoriesOLV.Dropped -= new EventHandler<OlvDropEventArgs>(categoryOLV_Dropped);
                    mCategoriesOLV.CanDrop -= new EventHandler<OlvDropEventArgs>(categoryOLV_CanDrop);
                }
            }
        }

        /// <summary>
        /// Ignores drops on an empty list, with dragging off, or with data that is not an
        /// OLVDataObject. The dragged CategoryItems are passed to ItemDropped with the target
        /// index, or -1 when the drop lands below an item; how the backing list is reordered is
        /// left to the override.
        /// </summary>
        protected void categoryOLV_Dropped(object sender, OlvDropEventArgs e) {
            if (mCategoriesOLV.GetItemCount() < 1 || mCategoriesOLV.DragSource == null || e.DataObject == null) {
                return;
            }

            InterfaceListView.OLVDataObject objects = e.DataObject as InterfaceListView.OLVDataObject;
            if (objects == null)
                return;

            List<CategoryItem> draggedItems = new List<CategoryItem>();

            foreach (var draggedObj in objects.ModelObjects) {
                if (draggedObj != null) {
                    CategoryItem draggedCategory = draggedObj as CategoryItem;
                    if (draggedCategory != null) {
                        draggedItems.Add(draggedCategory);
                    }
                }
            }

            int droppedToIndex = e.DropTargetIndex;
            if (e.DropTargetLocation == DropTargetLocation.BelowItem) {
                droppedToIndex = -1;
            }

            ItemDropped(droppedToIndex, draggedItems);

            e.Handled = true;
        }

        /// <summary>
        /// Raised from SelectedCategoryChangedByUser, and once during InitializeControls.
        /// </summary>
        public event OLVSelectionChangedHandler OLVSelectionChanged;
        private void categoryOLV_SelectionChanged(object sender, EventArgs e) {
            SelectedCategoryChangedByUser();
        }

        /// <summary>
        /// Keeps the name column wide enough for its content whenever rows are added or removed.
        /// </summary>
        protected void categoryOLV_ItemsChanged(object sender, InterfaceListView.ItemsChangedEventArgs e) {
            this.olvCategoryName.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        /// <summary>
        /// Hook for right-clicks; clicked item is null when the click hits no row.
        /// </summary>
        protected virtual void categoriesOLV_ListRightClickedEvent(object listItemClicked, MouseEventArgs e) {

        }

        /// <summary>
        /// On a right-click over an unselected row, that row is selected first, so the hook sees it
        /// as selected. A right-click on a row that is already selected keeps the current
        /// multi-selection. An empty list returns before the hook is called.
        /// </summary>
        private void categoriesOLV_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {

            if (mCategoriesOLV.GetItemCount() < 1)
                return;

            if (e.Button == System.Windows.Forms.MouseButtons.Right) {
                object clickedItem = mCategoriesOLV.GetItemAt(e.X, e.Y);
                if (clickedItem != null && clickedItem is InterfaceListView.OLVListItem) {
                    InterfaceListView.OLVListItem clickedListItem = clickedItem as InterfaceListView.OLVListItem;
                    if (!clickedListItem.Selected) {
                        mCategoriesOLV.SelectedItem = clickedListItem;
                    }
                }

                categoriesOLV_ListRightClickedEvent(clickedItem, e);
            }
        }

        /// <summary>
        /// KeyData includes modifiers, so only a plain Delete removes rows, and never in view-only
        /// mode.
        /// </summary>
        private void categoriesOLV_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
            if (e.KeyData == (System.Windows.Forms.Keys.Delete) && !mViewOnly) {
                RemoveListItem();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Central sync point. The selected Properties go to the grid, and the FieldChanged
        /// subscription is moved from the previous object to the new one, unhooking before
        /// mCurrentProps is replaced, so only the shown object can rename its row. When the grid
        /// panel does not exist yet, grid and subscription are skipped but subscribers are still
        /// told.
        /// </summary>
        protected virtual void SelectedCategoryChangedByUser() {
            CategoryItem cItem = SelectedListItem;
            Sylenix.Dental.Properties p = null;

            if (cItem != null && cItem.ItemObject != null) {
                p = cItem.ItemObject as Sylenix.Dental.Properties;
            }

            if (mPropGridPanel != null) {
                mPropGridPanel.SetProperties(p);
                mPropGridPanel.SetColumnWidth();

                if (mCurrentProps != null) {
                    mCurrentProps.FieldChanged -= CurrentProps_FieldChanged;
                }

                mCurrentProps = p;

                if (mCurrentProps != null) {
                    mCurrentProps.FieldChanged += CurrentProps_FieldChanged;
                } 
            }

            if (OLVSelectionChanged != null) {
                OLVSelectionChanged(this.SelectedListItems);
            }
        }

        /// <summary>
        /// The object currently shown in the grid and the only one whose FieldChanged is
        /// subscribed.
        /// </summary>
        protected Sylenix.Dental.Properties mCurrentProps;
        /// <summary>
        /// Whatever field changed, the selected row's text is reset from ObjectDisplayName, that
        /// row is redrawn and the splitter refitted, so renaming in the grid shows at once in the
        /// list.
        /// </summary>
        protected void CurrentProps_FieldChanged(object p1, string p2) {
            if (mCurrentProps != null && mCategoriesOLV != null && mCategoriesOLV.SelectedObject != null) {
                CategoryItem sItem = mCategoriesOLV.SelectedObject as CategoryItem;

                if (sItem != null) {
                    sItem.ItemName = mCurrentProps.ObjectDisplayName;
                    mCategoriesOLV.RefreshObject(sItem);
                    SetCategoryListWidth(AdjustListWidth());
                }
            }
        }

        /// <summary>
        /// Hook called after a drop with the target index and the dragged rows; the base class
        /// changes neither the backing list nor the rows.
        /// </summary>
        protected virtual void ItemDropped(int droppedToIndex, List<CategoryItem> draggedCategories) {
        }

        protected virtual void categoryOLV_CanDrop(object sender, OlvDropEventArgs e) {
        }

        protected virtual bool mListBoxCategories_ItemEditAllowedEvent(int listItemIndex) {
            return false;
        }

        protected virtual void mListBoxCategories_ItemEditedEvent(int listItemIndex, string newName) {

        }

        /// <summary>
        /// Text the list shows when it has no rows; subclasses can override it.
        /// </summary>
        protected virtual string EmptyProfileListMessage() {
            return MultiLanguageUtil.TranslateStringID("Form_Settings_General_EmptyListMsg", "This list is empty");
        }

        protected virtual void categoryOLV_HotItemChanged(object sender, InterfaceListView.HotItemChangedEventArgs e) {

        }

        protected virtual void categoryOLV_CellToolTipShowing(object sender, ToolTipShowingEventArgs e) {

        }

        protected virtual void categoryOLV_CellRightClick(object sender, CellRightClickEventArgs e) {

        }

        protected virtual void categoryOLV_CellEditFinishing(object sender, CellEditEventArgs e) {

        }

        protected virtual void categoryOLV_CellEditStarting(object sender, CellEditEventArgs e) {

        }

        /// <summary>
        /// Unhooking FieldChanged stops the last shown Properties object from keeping a delegate to
        /// this disposed control. Removing newly created delegates works because delegate equality
        /// compares target and method.
        /// </summary>
        protected override void Dispose (bool disposing) {
            if (disposing) {
                if (components != null)
                    components.Dispose();

                if (mCurrentProps != null) {
                    mCurrentProps.FieldChanged -= CurrentProps_FieldChanged;
                }

                if (mCategoriesOLV != null) {
                    mCategoriesOLV.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.categoriesOLV_MouseDown);
                    mCategoriesOLV.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.categoriesOLV_KeyDown);
                    this.mCategoriesOLV.ItemsChanged -= new EventHandler<InterfaceListView.ItemsChangedEventArgs>(this.categoryOLV_ItemsChanged);
                    this.mCategoriesOLV.HotItemChanged -= new EventHandler<InterfaceListView.HotItemChangedEventArgs>(this.categoryOLV_HotItemChanged);
                    this.mCategoriesOLV.CellToolTipShowing -= new EventHandler<ToolTipShowingEventArgs>(this.categoryOLV_CellToolTipShowing);
                    this.mCategoriesOLV.CellRightClick -= new EventHandler<CellRightClickEventArgs>(this.categoryOLV_CellRightClick);
                    this.mCategoriesOLV.CellEditStarting -= new CellEditEventHandler(this.categoryOLV_CellEditStarting);
                    this.mCategoriesOLV.CellEditFinishing -= new CellEditEventHandler(this.categoryOLV_CellEditFinishing);
                    mCategoriesOLV.FormatCell -= new EventHandler<FormatCellEventArgs>(this.ProfileOLV_FormatCell);
                    mCategoriesOLV.SelectionChanged -= new EventHandler(this.categoryOLV_SelectionChanged);
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer Variables
        private System.ComponentModel.IContainer components = null;
        private CustomTableLayoutPanel mCustomTableLayoutPanelContent;
        protected CustomSplitContainer mSplitContainer;
        private PropertyGridPanelFMDentalProp mPropGridPanel;
        /// <summary>
        /// The 1×1 start value is how ScaleControl knows that no scaling has been recorded yet.
        /// </summary>
        protected SizeF mCurrentScaleFactor = new SizeF(1, 1);
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Builds a single-cell table that fills the control. InitializeControls runs while the
        /// table's layout is suspended, then the table is added to this control and layout is
        /// resumed.
        /// </summary>
        private void InitializeComponent() {
            this.mCustomTableLayoutPanelContent = new CustomTableLayoutPanel();
            this.mCustomTableLayoutPanelContent.SuspendLayout();
            // 
            // mCustomTableLayoutPanelContent
            // 
            this.mCustomTableLayoutPanelContent.ColumnCount = 1;
            this.mCustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mCustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mCustomTableLayoutPanelContent.Margin = new System.Windows.Forms.Padding(0);
            this.mCustomTableLayoutPanelContent.Name = "mCustomTableLayoutPanelContent";
            this.mCustomTableLayoutPanelContent.RowCount = 1;
            this.mCustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mCustomTableLayoutPanelContent.TabIndex = 1;

            this.InitializeControls();
            //
            // PropertyGridPanelDynamicList
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mCustomTableLayoutPanelContent);
            this.Name = "PropertyGridPanelDynamicList";

            this.mCustomTableLayoutPanelContent.ResumeLayout(false);
            this.mCustomTableLayoutPanelContent.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion




    }
}
