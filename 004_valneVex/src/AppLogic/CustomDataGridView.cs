using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Sylenix.Dental;
using valneVex.Components;

namespace valneVex.AppLogic
{
    /// <summary>
    /// Base of the list grids of the programs (parts, blanks, calculations): an OptimizedDataGridView
    /// whose column widths, column order and sorting are kept in the settings (GetPropertyObject)
    /// under the key columnOrder, whose columns can be shown by a visibility setting, and whose
    /// context menu the subclass fills.
    /// </summary>
    public class CustomDataGridView : UserControl
    {
        /// <summary>
        /// Brackets size changes made by code, so they are not saved as widths the user chose.
        /// </summary>
        public static class AutomaticSizeChanged
        {
            private static int mDepth;

            /// <summary>
            /// Starts a bracket; returns the state to give to End.
            /// </summary>
            public static bool Begin()
            {
                bool wasInAutosize = mDepth > 0;
                mDepth++;
                return wasInAutosize;
            }

            public static void End(bool wasInAutosize)
            {
                mDepth = wasInAutosize ? Math.Max(mDepth - 1, 1) : 0;
            }

            public static bool IsInAutosize()
            {
                return mDepth > 0;
            }
        }

        protected OptimizedDataGridView mDataGridView;
        protected Properties mProperties;
        /// <summary>
        /// The settings key of the grid's column order and widths (e.g. "part_columns").
        /// </summary>
        protected string columnOrder = string.Empty;
        protected Dictionary<string, int> mDictionaryWidth = new Dictionary<string, int>();
        protected bool mAllowSelectionChangedEvent = true;
        protected bool mHasBeenDisposed;
        protected bool filterUsed;
        protected int mMaxTextWidth;
        /// <summary>
        /// Added to a cell's text width, and the largest width, when a column is fitted to it.
        /// </summary>
        protected int addWidthContent = 12;
        protected int maxWidthContent = 400;

        private int mStartingFixedColumns;

        public CustomDataGridView()
        {
            mProperties = GetPropertyObject();

            mDataGridView = new OptimizedDataGridView();
            mDataGridView.Dock = DockStyle.Fill;
            mDataGridView.AllowUserToAddRows = false;
            mDataGridView.AllowUserToResizeRows = false;
            mDataGridView.AllowUserToOrderColumns = true;
            mDataGridView.ReadOnly = true;
            mDataGridView.RowHeadersVisible = false;
            mDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            mDataGridView.BackgroundColor = SystemColors.Window;
            mDataGridView.BuildContextMenuEvent += new OptimizedDataGridView.BuildContextMenuHandler(OnContextMenuBuild);
            mDataGridView.BeforeShowContextMenuEvent += new OptimizedDataGridView.BeforeShowContextMenuHandler(OnContextMenuShown);
            mDataGridView.ColumnDisplayIndexChanged += new DataGridViewColumnEventHandler(DataGridView_ColumnDisplayIndexChanged);
            Controls.Add(mDataGridView);
        }

        #region for the subclasses
        /// <summary>
        /// The settings the grid's layout is kept in.
        /// </summary>
        protected virtual Properties GetPropertyObject()
        {
            return AppGlobals.Instance();
        }

        /// <summary>
        /// Fills the grid.
        /// </summary>
        protected virtual void GridUpdate()
        {
        }

        /// <summary>
        /// Adds the subclass's entries to the context menu (once).
        /// </summary>
        protected virtual void OnContextMenuBuild(ContextMenuStrip baseCMenu)
        {
        }

        /// <summary>
        /// Updates the entries before the context menu shows.
        /// </summary>
        protected virtual void OnContextMenuShown(ContextMenuStrip baseCMenu)
        {
        }

        /// <summary>
        /// Shows the row again after a search and unselects it; the first row shown is reported.
        /// </summary>
        protected virtual void ClearSearch_Select(int rowIndex, ref int firstVisibleIndex)
        {
            mDataGridView.Rows[rowIndex].Visible = true;
            mDataGridView.Rows[rowIndex].Selected = false;
            if (firstVisibleIndex == -1)
                firstVisibleIndex = rowIndex;
        }

        /// <summary>
        /// Undoes a search: rows are shown again (see ClearSearch_Select) and the first shown
        /// row is selected.
        /// </summary>
        protected void ClearSearch()
        {
            int firstVisibleIndex = -1;
            for (int i = 0; i < mDataGridView.Rows.Count; i++)
                ClearSearch_Select(i, ref firstVisibleIndex);
            if (firstVisibleIndex >= 0)
            {
                mDataGridView.Rows[firstVisibleIndex].Selected = true;
                mDataGridView.FirstDisplayedScrollingRowIndex = firstVisibleIndex;
            }
        }

        /// <summary>
        /// The last column takes the free width of the grid.
        /// </summary>
        protected void mDataGridView_SizeChanged(object sender, EventArgs e)
        {
            DataGridViewColumn last = mDataGridView.Columns.GetLastColumn(DataGridViewElementStates.Visible, DataGridViewElementStates.None);
            if (last == null)
                return;
            int free = mDataGridView.ClientSize.Width - mDataGridView.Columns.GetColumnsWidth(DataGridViewElementStates.Visible);
            if (free <= 0)
                return;
            bool state = AutomaticSizeChanged.Begin();
            last.Width += free;
            AutomaticSizeChanged.End(state);
        }
        #endregion

        #region columns
        /// <summary>
        /// A text column named name, headed by its translation and as wide as saved.
        /// </summary>
        protected DataGridViewColumn AddColumn(string visibilitySetting, string name)
        {
            return AddColumn(visibilitySetting, name, null, false);
        }

        /// <summary>
        /// As AddColumn; the column shows only while the bool setting visibilitySetting of
        /// properties is not false.
        /// </summary>
        protected DataGridViewColumn AddColumn(string visibilitySetting, string name, Properties properties)
        {
            return AddColumn(visibilitySetting, name, properties, false);
        }

        /// <summary>
        /// As AddColumn; with alwaysVisible the visibility setting is ignored.
        /// </summary>
        protected DataGridViewColumn AddColumn(string visibilitySetting, string name, Properties properties, bool alwaysVisible)
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.Name = name;
            column.HeaderText = MultiLanguageUtil.TranslateStringID(name);
            column.SortMode = DataGridViewColumnSortMode.Automatic;
            int width = GetSavedColumnWidth(name);
            if (width > 0)
                column.Width = width;
            if (properties != null && !alwaysVisible)
            {
                object visible = properties.GetValue(visibilitySetting);
                if (visible is bool)
                    column.Visible = (bool)visible;
            }
            bool state = AutomaticSizeChanged.Begin();
            mDataGridView.Columns.Add(column);
            AutomaticSizeChanged.End(state);
            return column;
        }

        /// <summary>
        /// The column keeps its place when the user reorders columns.
        /// </summary>
        protected void AddColumnPreventReorder(string columnName)
        {
            mDataGridView.AddColumnPreventReorder(columnName);
        }

        /// <summary>
        /// One more leading column stays out of the saved order.
        /// </summary>
        protected void IncrementStartingFixedColumns()
        {
            mStartingFixedColumns++;
        }

        /// <summary>
        /// The offset of the column in the grid, for placing a menu at its header.
        /// </summary>
        protected int GetColumnHeaderMousePosition(int columnIndex)
        {
            if (columnIndex < 0 || columnIndex >= mDataGridView.Columns.Count)
                return 0;
            return mDataGridView.GetColumnDisplayRectangle(columnIndex, false).X;
        }
        #endregion

        #region widths
        /// <summary>
        /// The saved width of the column; -1 when none is saved.
        /// </summary>
        protected int GetSavedColumnWidth(string name)
        {
            int width;
            return name != null && mDictionaryWidth != null && mDictionaryWidth.TryGetValue(name, out width) ? width : -1;
        }

        protected void SaveColumnWidth(string name, int width)
        {
            if (name == null)
                return;
            if (mDictionaryWidth == null)
                mDictionaryWidth = new Dictionary<string, int>();
            mDictionaryWidth[name] = width;
            StringBuilder value = new StringBuilder();
            foreach (KeyValuePair<string, int> entry in mDictionaryWidth)
                value.Append(entry.Key).Append('=').Append(entry.Value.ToString(CultureInfo.InvariantCulture)).Append(';');
            SetSetting(columnOrder + "_width", value.ToString());
        }

        /// <summary>
        /// The widths saved in the settings (fromSettings) or those of the grid's columns.
        /// </summary>
        protected Dictionary<string, int> GetDataGridViewColumnWidthDictionary(bool fromSettings)
        {
            Dictionary<string, int> widths = new Dictionary<string, int>();
            if (!fromSettings)
            {
                foreach (DataGridViewColumn column in mDataGridView.Columns)
                    widths[column.Name] = column.Width;
                return widths;
            }
            foreach (string entry in GetSetting(columnOrder + "_width").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] pair = entry.Split('=');
                int width;
                if (pair.Length == 2 && int.TryParse(pair[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out width))
                    widths[pair[0]] = width;
            }
            return widths;
        }

        /// <summary>
        /// Forgets the saved widths and fits the columns to their content.
        /// </summary>
        protected void ResetColumnWidthToDefault()
        {
            mDictionaryWidth = new Dictionary<string, int>();
            SetSetting(columnOrder + "_width", string.Empty);
            bool state = AutomaticSizeChanged.Begin();
            mDataGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            AutomaticSizeChanged.End(state);
            mDataGridView_SizeChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Remembers the width the last column took from its content (after a fill), for
        /// InitializeRightColumnWidth.
        /// </summary>
        public void SaveLastColumnWidth()
        {
            DataGridViewColumn last = mDataGridView.Columns.GetLastColumn(DataGridViewElementStates.Visible, DataGridViewElementStates.None);
            if (last != null && mMaxTextWidth < last.Width)
                mMaxTextWidth = last.Width;
        }

        /// <summary>
        /// The last column takes the free width of the view, or gives width back when the columns
        /// are wider than the view.
        /// </summary>
        public void InitializeRightColumnWidth()
        {
            bool state = AutomaticSizeChanged.Begin();
            landaRex.ControlUtil.AdjustRightColumnWidthToView(mDataGridView, mMaxTextWidth, 3, -1,
                mDataGridView.Columns.GetLastColumn(DataGridViewElementStates.Visible, DataGridViewElementStates.None));
            AutomaticSizeChanged.End(state);
        }

        /// <summary>
        /// The columns take the widths saved in the settings; the others shrink to their header,
        /// so the rows filled next widen them to their content.
        /// </summary>
        public void InitializeColumnSize()
        {
            mDictionaryWidth = GetDataGridViewColumnWidthDictionary(true);
            bool state = AutomaticSizeChanged.Begin();
            foreach (DataGridViewColumn column in mDataGridView.Columns)
            {
                if (column.InheritedAutoSizeMode != DataGridViewAutoSizeColumnMode.None)
                    continue;
                int width = GetSavedColumnWidth(column.Name);
                column.Width = width > 0 ? width : column.GetPreferredWidth(DataGridViewAutoSizeColumnMode.ColumnHeader, true);
            }
            AutomaticSizeChanged.End(state);
        }
        #endregion

        #region rows
        /// <summary>
        /// Removes every row, and the width the last column took from them, for a new fill.
        /// </summary>
        public void ClearGridData()
        {
            bool state = AutomaticSizeChanged.Begin();
            mDataGridView.Rows.Clear();
            mMaxTextWidth = 0;
            AutomaticSizeChanged.End(state);
        }
        #endregion

        #region order
        /// <summary>
        /// Display position to column name: the order saved in the settings (fromSettings) or
        /// the grid's current one. Fixed leading columns are left out.
        /// </summary>
        protected SortedDictionary<int, string> GetDataGridViewColumnOrderDictionary(bool fromSettings)
        {
            SortedDictionary<int, string> order = new SortedDictionary<int, string>();
            if (fromSettings)
            {
                string[] names = GetSetting(columnOrder + "_order").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < names.Length; i++)
                    order[i] = names[i];
                return order;
            }
            foreach (DataGridViewColumn column in mDataGridView.Columns)
            {
                if (column.Index >= mStartingFixedColumns)
                    order[column.DisplayIndex - mStartingFixedColumns] = column.Name;
            }
            return order;
        }

        /// <summary>
        /// Arranges the columns by the saved order, else by the given default.
        /// </summary>
        protected void InitializeDataGridViewColumnOrderUserSettings(SortedDictionary<int, string> defaultOrder)
        {
            SortedDictionary<int, string> saved = GetDataGridViewColumnOrderDictionary(true);
            ApplyOrder(saved.Count > 0 ? saved.Values : (IEnumerable<string>)(defaultOrder != null ? defaultOrder.Values : null));
        }

        /// <summary>
        /// Arranges the columns in the order of the names and saves it.
        /// </summary>
        protected void ResetColumnOrderToDefault_Custom(ArrayList order)
        {
            List<string> names = new List<string>();
            if (order != null)
            {
                foreach (object name in order)
                    names.Add(name as string);
            }
            ApplyOrder(names);
            SaveColumnOrder();
        }

        /// <summary>
        /// Brings the saved column order up to the grid's columns, whose custom field columns
        /// may have changed since it was saved: columns gone are dropped, new ones are put in
        /// at their place in the grid.
        /// </summary>
        protected void Save_ColumnCustomFields()
        {
            List<string> saved = new List<string>(GetDataGridViewColumnOrderDictionary(true).Values);
            if (saved.Count == 0)
                return;
            List<string> current = new List<string>(GetDataGridViewColumnOrderDictionary(false).Values);
            List<string> order = saved.FindAll(current.Contains);
            for (int i = 0; i < current.Count; i++)
            {
                if (!order.Contains(current[i]))
                    order.Insert(Math.Min(i, order.Count), current[i]);
            }
            if (string.Join(";", order.ToArray()) != string.Join(";", saved.ToArray()))
                SetSetting(columnOrder + "_order", string.Join(";", order.ToArray()));
        }

        private void ApplyOrder(IEnumerable<string> names)
        {
            if (names == null)
                return;
            int displayIndex = mStartingFixedColumns;
            bool state = AutomaticSizeChanged.Begin();
            foreach (string name in names)
            {
                if (name != null && mDataGridView.Columns.Contains(name) && displayIndex < mDataGridView.Columns.Count)
                    mDataGridView.Columns[name].DisplayIndex = displayIndex++;
            }
            AutomaticSizeChanged.End(state);
        }

        /// <summary>
        /// Saves the order the columns are shown in.
        /// </summary>
        public void SaveColumnDisplayOrder()
        {
            SaveColumnOrder();
        }

        private void SaveColumnOrder()
        {
            SetSetting(columnOrder + "_order", string.Join(";", new List<string>(GetDataGridViewColumnOrderDictionary(false).Values).ToArray()));
        }

        private void DataGridView_ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (!AutomaticSizeChanged.IsInAutosize())
                SaveColumnOrder();
        }
        #endregion

        #region sorting
        /// <summary>
        /// Sorts by the named column; sortType "descending" sorts descending.
        /// </summary>
        protected void InitializeDataGridViewSorting(string columnName, string sortType)
        {
            if (string.IsNullOrEmpty(columnName) || !mDataGridView.Columns.Contains(columnName))
                return;
            bool descending = string.Equals(sortType, "descending", StringComparison.OrdinalIgnoreCase);
            mDataGridView.Sort(mDataGridView.Columns[columnName], descending ? System.ComponentModel.ListSortDirection.Descending : System.ComponentModel.ListSortDirection.Ascending);
        }

        /// <summary>
        /// After the rows were filled again: a sorted grid is sorted again and the rows at the
        /// given indexes (those selected before) are selected again.
        /// </summary>
        protected void ResetSortingSelection(ArrayList selectedRows)
        {
            DataGridViewColumn sortedColumn = mDataGridView.SortedColumn;
            if (sortedColumn == null || mDataGridView.SortOrder == SortOrder.None)
                return;
            mDataGridView.Sort(sortedColumn, mDataGridView.SortOrder == SortOrder.Descending ? System.ComponentModel.ListSortDirection.Descending : System.ComponentModel.ListSortDirection.Ascending);
            if (selectedRows == null || selectedRows.Count == 0)
                return;
            mDataGridView.ClearSelection();
            foreach (object index in selectedRows)
            {
                if (index is int && (int)index >= 0 && (int)index < mDataGridView.Rows.Count && mDataGridView.Rows[(int)index].Visible)
                    mDataGridView.Rows[(int)index].Selected = true;
            }
        }

        protected void Save_DataGridView_Sorting(string columnNameSetting, string columnName, string sortTypeSetting, string sortType)
        {
            SetSetting(columnNameSetting, columnName ?? string.Empty);
            SetSetting(sortTypeSetting, sortType ?? string.Empty);
        }
        #endregion

        #region settings
        private string GetSetting(string name)
        {
            object value = mProperties != null ? mProperties.GetValue(name) : null;
            return value as string ?? string.Empty;
        }

        private void SetSetting(string name, string value)
        {
            if (mProperties != null && !string.IsNullOrEmpty(name))
                mProperties.SetValue(name, value);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && mDataGridView != null && !mDataGridView.IsDisposed)
            {
                mDataGridView.BuildContextMenuEvent -= new OptimizedDataGridView.BuildContextMenuHandler(OnContextMenuBuild);
                mDataGridView.BeforeShowContextMenuEvent -= new OptimizedDataGridView.BeforeShowContextMenuHandler(OnContextMenuShown);
            }
            mHasBeenDisposed = true;
            base.Dispose(disposing);
        }
    }
}
