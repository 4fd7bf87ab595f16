// Stand-in for InterfaceListView (an ObjectListView-style list library, not served by NuGet): a
// Windows Forms ListView in details view whose rows are objects; the columns' aspect getters fill
// the cells. It sorts by a clicked column, groups, filters, edits cells, drags and drops rows,
// keeps its column layout as a state string and shows a message when empty.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace InterfaceListView
{
    /// <summary>Decides which row objects the list shows.</summary>
    public interface IModelFilter
    {
        bool Filter(object modelObject);
    }

    public partial class ObjectListView : ListView
    {
        public enum ColumnSelectBehaviour { None, InlineMenu, Submenu, ModelDialog }
        public enum CellEditActivateMode { None, SingleClick, DoubleClick, F2Only }

        readonly List<OLVColumn> mAllColumns = new List<OLVColumn>();
        readonly Label mEmptyListLabel = new Label();
        readonly ToolTip mCellToolTip = new ToolTip();
        IEnumerable mObjects;
        int mFreezeCount;
        bool mNeedsRebuild;
        OLVColumn mSortColumn;
        SortOrder mSortOrder = SortOrder.None;
        int mRowHeight = -1;
        ImageList mRowHeightImageList;
        int mHotRow = -1, mHotColumn = -1;
        string mToolTipText;
        bool mSelectionChangedPending;
        bool mInFreeSpaceResize;
        IDropSink mDropSink;

        /// <summary>True while the user drags a column divider.</summary>
        protected bool isUser_HDN_TRACKW;

        public ObjectListView()
        {
            View = View.Details;
            FullRowSelect = true;
            HideSelection = false;
            ShowGroups = false;
            OwnerDraw = true;
            ShowImagesOnSubItems = true;
            EmptyListMsgOverlay = new TextOverlay();
            mEmptyListLabel.AutoSize = false;
            mEmptyListLabel.Visible = false;
            mEmptyListLabel.TextAlign = ContentAlignment.TopCenter;
            mEmptyListLabel.ForeColor = Color.Gray;
            Controls.Add(mEmptyListLabel);
        }

        #region Settings

        /// <summary>Every column the list knows, shown or not.</summary>
        public List<OLVColumn> AllColumns
        {
            get { return mAllColumns; }
        }

        public OLVColumn GetColumn(int index)
        {
            return (OLVColumn)Columns[index];
        }

        public string EmptyListMsg
        {
            get { return EmptyListMsgOverlay.Text; }
            set
            {
                EmptyListMsgOverlay.Text = value;
                UpdateEmptyListMessage();
            }
        }

        public TextOverlay EmptyListMsgOverlay { get; private set; }

        public CellEditActivateMode CellEditActivation { get; set; }
        /// <summary>
        /// Setting the filter here does not rebuild the rows, and the filter acts whenever it is
        /// set; in the library the setter filters the rows at once, and filters act only while
        /// UseFiltering is on.
        /// </summary>
        public IModelFilter AdditionalFilter { get; set; }
        public bool UseCellFormatEvents { get; set; }
        public bool ShowImagesOnSubItems { get; set; }
        public bool ShowHeaderInAllViews { get; set; }
        public bool HasCollapsibleGroups { get; set; }
        /// <summary>
        /// Nothing in this stub reads these two, so rows get no alternating colour and no highlight
        /// under the mouse, unlike the library, which paints both when they are on.
        /// </summary>
        public bool UseAlternatingBackColors { get; set; }
        public bool UseHotItem { get; set; }
        /// <summary>
        /// Never read here, so a group's TitleImage is not drawn, unlike the library, which shows
        /// it in the group header.
        /// </summary>
        public ImageList GroupImageList { get; set; }

        // The labels and switches of the header's right-click menu.
        public bool ShowCommandMenuOnRightClick { get; set; }
        /// <summary>
        /// No header menu is built from these in this stub, unlike the library, which on a right
        /// click on the header offers sort, group and column choices labelled with these texts.
        /// </summary>
        public bool ShowFilterMenuOnRightClick { get; set; }
        public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }
        public string MenuLabelColumns { get; set; }
        public string MenuLabelGroupBy { get; set; }
        public string MenuLabelLockGroupingOn { get; set; }
        public string MenuLabelSelectColumns { get; set; }
        public string MenuLabelSortAscending { get; set; }
        public string MenuLabelSortDescending { get; set; }
        public string MenuLabelTurnOffGroups { get; set; }
        public string MenuLabelUnlockGroupingOn { get; set; }
        public string MenuLabelUnsort { get; set; }

        /// <summary>The height of a row, set through a small image list of that height.</summary>
        public int RowHeight
        {
            get { return mRowHeight; }
            set
            {
                mRowHeight = value;
                if (SmallImageList == null || SmallImageList == mRowHeightImageList)
                {
                    mRowHeightImageList = new ImageList();
                    // A value below 1 gives a one-pixel-high image list here, unlike the library,
                    // where -1 brings back the default row height.
                    mRowHeightImageList.ImageSize = new Size(1, Math.Max(1, Math.Min(256, value)));
                    SmallImageList = mRowHeightImageList;
                }
            }
        }

        #endregion

        #region Freezing

        /// <summary>While frozen, changes to the objects are kept and the rows rebuilt on unfreezing.</summary>
        public bool Frozen
        {
            get { return mFreezeCount > 0; }
            set
            {
                if (value)
                    Freeze();
                else if (mFreezeCount > 0)
                {
                    mFreezeCount = 1;
                    Unfreeze();
                }
            }
        }

        public void Freeze()
        {
            mFreezeCount++;
        }

        public void Unfreeze()
        {
            if (mFreezeCount == 0)
                return;
            mFreezeCount--;
            if (mFreezeCount == 0)
            {
                if (mNeedsRebuild)
                    BuildList();
                ResizeFreeSpaceFillingColumns();
            }
        }

        #endregion

        #region Objects

        /// <summary>
        /// The row objects: the collection given to SetObjects, or an ArrayList once objects were
        /// added, removed or moved.
        /// </summary>
        public IEnumerable Objects
        {
            get { return mObjects; }
            set { SetObjects(value); }
        }

        public void SetObjects(IEnumerable collection)
        {
            mObjects = collection;
            BuildList();
            OnItemsChanged(new ItemsChangedEventArgs());
        }

        public void AddObject(object modelObject)
        {
            AddObjects(new object[] { modelObject });
        }

        public void AddObjects(ICollection modelObjects)
        {
            if (modelObjects == null)
                return;
            ArrayList list = ObjectsAsList();
            list.AddRange(modelObjects);
            SetObjectsKeepingSelection(list);
        }

        public void RemoveObject(object modelObject)
        {
            RemoveObjects(new object[] { modelObject });
        }

        public void RemoveObjects(ICollection modelObjects)
        {
            if (modelObjects == null)
                return;
            ArrayList list = ObjectsAsList();
            foreach (object o in modelObjects)
                list.Remove(o);
            SetObjectsKeepingSelection(list);
        }

        public void ClearObjects()
        {
            SetObjects(null);
        }

        /// <summary>Moves the objects so that they stand before the row at index (as shown).</summary>
        internal void MoveObjects(int index, ICollection modelObjects)
        {
            ArrayList shown = new ArrayList();
            for (int i = 0; i < GetItemCount(); i++)
                shown.Add(GetModelObject(i));
            int target = index;
            foreach (object o in modelObjects)
            {
                int at = shown.IndexOf(o);
                if (at < 0)
                    continue;
                if (at < target)
                    target--;
                shown.RemoveAt(at);
            }
            ArrayList list = ObjectsAsList();
            foreach (object o in modelObjects)
                list.Remove(o);
            target = Math.Max(0, Math.Min(target, shown.Count));
            shown.InsertRange(target, modelObjects);
            // Objects hidden by the filter keep their place at the end.
            foreach (object o in list)
                if (!shown.Contains(o))
                    shown.Add(o);
            mSortColumn = null;
            mSortOrder = SortOrder.None;
            SetObjects(shown);
            SelectedObjects = new ArrayList(modelObjects);
        }

        public void RefreshObject(object modelObject)
        {
            RefreshObjects(new object[] { modelObject });
        }

        public void RefreshObjects(IList modelObjects)
        {
            if (modelObjects == null)
                return;
            foreach (OLVListItem item in Items)
                if (modelObjects.Contains(item.RowObject))
                    FillItem(item);
            Invalidate();
        }

        public void RefreshItem(OLVListItem item)
        {
            if (item == null)
                return;
            FillItem(item);
            Invalidate(item.Bounds);
        }

        public int GetItemCount()
        {
            return Items.Count;
        }

        public OLVListItem GetItem(int index)
        {
            return index >= 0 && index < Items.Count ? (OLVListItem)Items[index] : null;
        }

        public object GetModelObject(int index)
        {
            OLVListItem item = GetItem(index);
            return item != null ? item.RowObject : null;
        }

        OLVListItem ModelToItem(object modelObject)
        {
            foreach (OLVListItem item in Items)
                if (Equals(item.RowObject, modelObject))
                    return item;
            return null;
        }

        public void EnsureModelVisible(object modelObject)
        {
            OLVListItem item = ModelToItem(modelObject);
            if (item != null)
                item.EnsureVisible();
        }

        ArrayList ObjectsAsList()
        {
            ArrayList list = new ArrayList();
            if (mObjects != null)
                foreach (object o in mObjects)
                    list.Add(o);
            return list;
        }

        void SetObjectsKeepingSelection(ArrayList list)
        {
            IList selected = SelectedObjects;
            SetObjects(list);
            SelectedObjects = selected;
        }

        #endregion

        #region Selection

        /// <summary>The selected object when exactly one row is selected, else null.</summary>
        public object SelectedObject
        {
            get { return SelectedIndices.Count == 1 ? GetModelObject(SelectedIndices[0]) : null; }
            set { SelectedObjects = value == null ? new ArrayList() : new ArrayList { value }; }
        }

        /// <summary>The selected objects, as a new list in row order.</summary>
        public IList SelectedObjects
        {
            get
            {
                ArrayList list = new ArrayList();
                foreach (int i in SelectedIndices)
                    list.Add(GetModelObject(i));
                return list;
            }
            set { SelectObjects(value); }
        }

        public void SelectObjects(IList modelObjects)
        {
            BeginUpdate();
            try
            {
                SelectedIndices.Clear();
                if (modelObjects != null)
                {
                    OLVListItem first = null;
                    foreach (OLVListItem item in Items)
                    {
                        if (modelObjects.Contains(item.RowObject))
                        {
                            item.Selected = true;
                            first = first ?? item;
                        }
                    }
                    if (first != null)
                        first.Focused = true;
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>The index of the only selected row, or -1; setting it selects that row alone.</summary>
        public int SelectedIndex
        {
            get { return SelectedIndices.Count == 1 ? SelectedIndices[0] : -1; }
            set
            {
                SelectedIndices.Clear();
                if (value >= 0 && value < Items.Count)
                {
                    Items[value].Selected = true;
                    Items[value].Focused = true;
                }
            }
        }

        public OLVListItem SelectedItem
        {
            get { return SelectedIndices.Count == 1 ? GetItem(SelectedIndices[0]) : null; }
            set { SelectedIndex = value != null ? value.Index : -1; }
        }

        /// <summary>Raised once after the selection changed (however many rows it touched).</summary>
        public event EventHandler SelectionChanged;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!IsHandleCreated)
            {
                OnSelectionChanged(EventArgs.Empty);
                return;
            }
            if (mSelectionChangedPending)
                return;
            mSelectionChangedPending = true;
            BeginInvoke((MethodInvoker)delegate
            {
                mSelectionChangedPending = false;
                OnSelectionChanged(EventArgs.Empty);
            });
        }

        protected virtual void OnSelectionChanged(EventArgs e)
        {
            EventHandler handler = SelectionChanged;
            if (handler != null)
                handler(this, e);
        }

        #endregion

        #region Building the rows

        public event EventHandler<ItemsChangedEventArgs> ItemsChanged;
        public event EventHandler<FormatCellEventArgs> FormatCell;

        protected virtual void OnItemsChanged(ItemsChangedEventArgs e)
        {
            UpdateEmptyListMessage();
            EventHandler<ItemsChangedEventArgs> handler = ItemsChanged;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>Makes one row per shown object, sorted by the sort column and grouped when ShowGroups is on.</summary>
        protected void BuildList()
        {
            if (Frozen)
            {
                mNeedsRebuild = true;
                return;
            }
            mNeedsRebuild = false;
            IList selected = SelectedObjects;
            List<object> models = new List<object>();
            if (mObjects != null)
                foreach (object o in mObjects)
                    if (AdditionalFilter == null || AdditionalFilter.Filter(o))
                        models.Add(o);
            if (mSortColumn != null && mSortOrder != SortOrder.None && Columns.Contains(mSortColumn))
                SortModels(models);

            BeginUpdate();
            try
            {
                Items.Clear();
                Groups.Clear();
                List<OLVListItem> items = new List<OLVListItem>();
                foreach (object model in models)
                {
                    OLVListItem item = new OLVListItem(model);
                    FillItem(item);
                    items.Add(item);
                }
                if (ShowGroups)
                    BuildGroups(items);
                Items.AddRange(items.ToArray());
            }
            finally
            {
                EndUpdate();
            }
            if (selected.Count > 0)
                SelectObjects(selected);
            UpdateEmptyListMessage();
            ResizeFreeSpaceFillingColumns();
        }

        void SortModels(List<object> models)
        {
            OLVColumn column = mSortColumn;
            Comparison<object> compare = delegate(object a, object b)
            {
                object va = column.GetValue(a), vb = column.GetValue(b);
                int result;
                if (va == null || vb == null)
                    result = va == null ? (vb == null ? 0 : -1) : 1;
                else if (va is IComparable && va.GetType() == vb.GetType())
                    result = ((IComparable)va).CompareTo(vb);
                else
                    result = string.Compare(column.GetStringValue(a), column.GetStringValue(b), StringComparison.CurrentCultureIgnoreCase);
                return mSortOrder == SortOrder.Descending ? -result : result;
            };
            // A stable sort keeps equal rows in their given order.
            List<KeyValuePair<int, object>> indexed = new List<KeyValuePair<int, object>>();
            for (int i = 0; i < models.Count; i++)
                indexed.Add(new KeyValuePair<int, object>(i, models[i]));
            indexed.Sort((x, y) =>
            {
                int c = compare(x.Value, y.Value);
                return c != 0 ? c : x.Key.CompareTo(y.Key);
            });
            for (int i = 0; i < models.Count; i++)
                models[i] = indexed[i].Value;
        }

        void BuildGroups(List<OLVListItem> items)
        {
            OLVColumn column = mSortColumn != null && mSortColumn.Groupable && Columns.Contains(mSortColumn) ? mSortColumn : null;
            if (column == null)
                foreach (ColumnHeader header in Columns)
                    if (header is OLVColumn c && c.Groupable)
                    {
                        column = c;
                        break;
                    }
            if (column == null)
                return;
            GroupingParameters parms = new GroupingParameters(this, column);
            Dictionary<object, OLVGroup> groups = new Dictionary<object, OLVGroup>();
            List<OLVGroup> order = new List<OLVGroup>();
            object nullKey = new object();
            foreach (OLVListItem item in items)
            {
                object key = column.GetValue(item.RowObject) ?? nullKey;
                OLVGroup group;
                if (!groups.TryGetValue(key, out group))
                {
                    group = new OLVGroup(key == nullKey ? null : key, column.GetStringValue(item.RowObject));
                    groups.Add(key, group);
                    order.Add(group);
                }
                group.Items.Add(item);
            }
            // Groups are added in the order in which their first row appears, unlike the library,
            // which sorts the groups by their keys.
            foreach (OLVGroup group in order)
            {
                if (column.GroupFormatter != null)
                    column.GroupFormatter(group, parms);
                ListViewGroup lvg = new ListViewGroup(group.Header);
                lvg.Tag = group;
                Groups.Add(lvg);
                foreach (OLVListItem item in group.Items)
                    item.Group = lvg;
            }
        }

        /// <summary>Fills the cells of the row from its object through the columns.</summary>
        void FillItem(OLVListItem item)
        {
            item.UseItemStyleForSubItems = false;
            item.SubItems.Clear();
            object model = item.RowObject;
            for (int i = 0; i < Columns.Count; i++)
            {
                OLVColumn column = Columns[i] as OLVColumn;
                string text = column != null ? column.GetStringValue(model) : string.Empty;
                ListViewItem.ListViewSubItem sub;
                if (i == 0)
                {
                    item.Text = text;
                    sub = item.SubItems[0];
                }
                else
                    sub = item.SubItems.Add(text);
                sub.ForeColor = ForeColor;
                sub.BackColor = BackColor;
                sub.Font = Font;
                if (UseCellFormatEvents && column != null)
                {
                    FormatCellEventArgs args = new FormatCellEventArgs();
                    args.ListView = this;
                    args.Model = model;
                    args.Item = item;
                    args.Column = column;
                    args.ColumnIndex = i;
                    args.RowIndex = item.Index;
                    args.SubItem = sub;
                    OnFormatCell(args);
                }
            }
        }

        protected virtual void OnFormatCell(FormatCellEventArgs e)
        {
            EventHandler<FormatCellEventArgs> handler = FormatCell;
            if (handler != null)
                handler(this, e);
        }

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            base.OnColumnClick(e);
            OLVColumn column = Columns[e.Column] as OLVColumn;
            if (column == null || !column.Sortable || HeaderStyle != ColumnHeaderStyle.Clickable)
                return;
            mSortOrder = column == mSortColumn && mSortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            mSortColumn = column;
            BuildList();
        }

        void UpdateEmptyListMessage()
        {
            TextOverlay overlay = EmptyListMsgOverlay;
            bool show = Items.Count == 0 && overlay != null && !string.IsNullOrEmpty(overlay.Text);
            if (show)
            {
                mEmptyListLabel.Text = overlay.Text;
                mEmptyListLabel.Font = overlay.Font ?? Font;
                mEmptyListLabel.ForeColor = overlay.TextColor;
                mEmptyListLabel.BackColor = overlay.BackColor.A > 0 ? overlay.BackColor : BackColor;
                mEmptyListLabel.TextAlign = overlay.Alignment;
                int top = HeaderStyle == ColumnHeaderStyle.None ? 4 : Font.Height + 12;
                mEmptyListLabel.Bounds = new Rectangle(4, top, Math.Max(0, ClientSize.Width - 8), Math.Max(0, ClientSize.Height - top - 4));
                mEmptyListLabel.BringToFront();
            }
            mEmptyListLabel.Visible = show;
        }

        #endregion

        #region Drawing

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            if (View != View.Details)
                e.DrawDefault = true;
            base.OnDrawItem(e);
        }

        /// <summary>Draws a cell: its background, the image of the column's ImageGetter and the text.</summary>
        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            base.OnDrawSubItem(e);
            OLVListItem item = e.Item as OLVListItem;
            OLVColumn column = e.ColumnIndex < Columns.Count ? Columns[e.ColumnIndex] as OLVColumn : null;
            if (item == null || column == null || e.SubItem == null)
            {
                e.DrawDefault = true;
                return;
            }
            Rectangle bounds = e.Bounds;
            bool selected = item.Selected && (Focused || !HideSelection);
            Color back = selected ? SystemColors.Highlight : e.SubItem.BackColor;
            Color fore = selected ? SystemColors.HighlightText : e.SubItem.ForeColor;
            using (SolidBrush brush = new SolidBrush(back))
                e.Graphics.FillRectangle(brush, bounds);

            int x = bounds.X + 2;
            Image image = e.ColumnIndex == 0 || ShowImagesOnSubItems ? GetCellImage(column, item.RowObject) : null;
            if (image != null)
            {
                int h = Math.Min(image.Height, bounds.Height - 2);
                int w = image.Height > 0 ? image.Width * h / image.Height : 0;
                Rectangle imageBounds = new Rectangle(x, bounds.Y + (bounds.Height - h) / 2, w, h);
                if (string.IsNullOrEmpty(e.SubItem.Text) && column.TextAlign == HorizontalAlignment.Center)
                    imageBounds.X = bounds.X + (bounds.Width - w) / 2;
                e.Graphics.DrawImage(image, imageBounds);
                x += w + 2;
            }
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;
            if (column.TextAlign == HorizontalAlignment.Center)
                flags |= TextFormatFlags.HorizontalCenter;
            else if (column.TextAlign == HorizontalAlignment.Right)
                flags |= TextFormatFlags.Right;
            Rectangle textBounds = new Rectangle(x, bounds.Y, Math.Max(0, bounds.Right - x - 2), bounds.Height);
            TextRenderer.DrawText(e.Graphics, e.SubItem.Text, e.SubItem.Font ?? Font, textBounds, fore, flags);
        }

        Image GetCellImage(OLVColumn column, object model)
        {
            object image = column.GetImage(model);
            if (image is Image)
                return (Image)image;
            if (SmallImageList == null || SmallImageList == mRowHeightImageList)
                return null;
            if (image is int && (int)image >= 0 && (int)image < SmallImageList.Images.Count)
                return SmallImageList.Images[(int)image];
            if (image is string && SmallImageList.Images.ContainsKey((string)image))
                return SmallImageList.Images[(string)image];
            return null;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ResizeFreeSpaceFillingColumns();
            UpdateEmptyListMessage();
        }

        #endregion

        #region Column widths

        protected override void OnColumnWidthChanging(ColumnWidthChangingEventArgs e)
        {
            isUser_HDN_TRACKW = true;
            OLVColumn column = Columns[e.ColumnIndex] as OLVColumn;
            if (column != null)
            {
                if (column.MinimumWidth != -1 && e.NewWidth < column.MinimumWidth)
                    e.NewWidth = column.MinimumWidth;
                if (column.MaximumWidth != -1 && e.NewWidth > column.MaximumWidth)
                    e.NewWidth = column.MaximumWidth;
            }
            base.OnColumnWidthChanging(e);
        }

        protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            if (!isUser_HDN_TRACKW)
                ResizeFreeSpaceFillingColumns();
            isUser_HDN_TRACKW = false;
        }

        void ResizeFreeSpaceFillingColumns()
        {
            if (Frozen || mInFreeSpaceResize || View != View.Details || Columns.Count == 0)
                return;
            int freeSpace = ClientSize.Width;
            foreach (ColumnHeader header in Columns)
            {
                OLVColumn column = header as OLVColumn;
                if (column == null || !column.FillsFreeSpace)
                    freeSpace -= header.Width;
            }
            mInFreeSpaceResize = true;
            try
            {
                ResizeFreeSpaceFillingColumns(freeSpace);
            }
            finally
            {
                mInFreeSpaceResize = false;
            }
        }

        /// <summary>Shares the free width among the FillsFreeSpace columns by their FreeSpaceProportion (0 counts as 100).</summary>
        protected virtual void ResizeFreeSpaceFillingColumns(int freeSpace)
        {
            List<OLVColumn> filling = new List<OLVColumn>();
            int total = 0;
            foreach (ColumnHeader header in Columns)
            {
                OLVColumn column = header as OLVColumn;
                if (column != null && column.FillsFreeSpace)
                {
                    filling.Add(column);
                    total += column.FreeSpaceProportion > 0 ? (int)column.FreeSpaceProportion : 100;
                }
            }
            if (filling.Count == 0)
                return;
            freeSpace = Math.Max(0, freeSpace);
            int left = freeSpace;
            for (int i = 0; i < filling.Count; i++)
            {
                OLVColumn column = filling[i];
                int proportion = column.FreeSpaceProportion > 0 ? (int)column.FreeSpaceProportion : 100;
                int width = i == filling.Count - 1 ? left : freeSpace * proportion / total;
                if (column.MinimumWidth != -1 && width < column.MinimumWidth)
                    width = column.MinimumWidth;
                if (column.MaximumWidth != -1 && width > column.MaximumWidth)
                    width = column.MaximumWidth;
                left -= width;
                if (column.Width != width)
                    column.Width = width;
            }
        }

        #endregion

        #region State

        /// <summary>The column layout (widths, order, visibility) and sorting, as ASCII bytes.</summary>
        public byte[] SaveState()
        {
            // The state is a text format of this stub's own; the library's SaveState serialises a
            // state object in binary form, so bytes saved by one are not restored by the other.
            StringBuilder text = new StringBuilder("OLV1");
            text.Append(';').Append(mSortColumn != null ? AllColumns.IndexOf(mSortColumn) : -1);
            text.Append(';').Append((int)mSortOrder);
            foreach (OLVColumn column in AllColumns)
            {
                text.Append(';').Append(column.Width.ToString(CultureInfo.InvariantCulture));
                text.Append(',').Append(Columns.Contains(column) ? column.DisplayIndex : -1);
                text.Append(',').Append(column.IsVisible ? 1 : 0);
            }
            return Encoding.ASCII.GetBytes(text.ToString());
        }

        /// <summary>Restores what SaveState gave; a state of another column set is ignored.</summary>
        public bool RestoreState(byte[] state)
        {
            if (state == null)
                return false;
            string[] parts = Encoding.ASCII.GetString(state).Split(';');
            if (parts.Length != AllColumns.Count + 3 || parts[0] != "OLV1")
                return false;
            try
            {
                int sortIndex = int.Parse(parts[1], CultureInfo.InvariantCulture);
                SortOrder sortOrder = (SortOrder)int.Parse(parts[2], CultureInfo.InvariantCulture);
                for (int i = 0; i < AllColumns.Count; i++)
                {
                    string[] values = parts[i + 3].Split(',');
                    OLVColumn column = AllColumns[i];
                    column.IsVisible = values[2] == "1";
                    column.Width = int.Parse(values[0], CultureInfo.InvariantCulture);
                    int displayIndex = int.Parse(values[1], CultureInfo.InvariantCulture);
                    if (displayIndex >= 0 && Columns.Contains(column) && displayIndex < Columns.Count)
                        column.DisplayIndex = displayIndex;
                }
                mSortColumn = sortIndex >= 0 && sortIndex < AllColumns.Count ? AllColumns[sortIndex] : null;
                mSortOrder = sortOrder;
                BuildList();
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        #endregion
    }
}
