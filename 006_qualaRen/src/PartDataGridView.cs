/*
 * Shows the parts that PartStatusManager.GetAllNew returns, which the delete prompts call the
 * input queue, as rows in a grid with fixed columns plus one column for each non-hidden
 * PartInformation entry. The constructor builds the columns, then restores the saved column order
 * and sort. GetAllNewParts refills the rows, filtered by material and by a name pattern. Selection
 * and double-clicks are passed on to the owner as parameterless events. Deleting through the
 * context menu or the Delete key asks for confirmation, then removes the part from the queue and
 * from the grid. Bulk changes are wrapped in AutomaticSizeChanged.Begin/End so that user width
 * changes can be told apart from automatic sizing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Sylenix.Dental;
using Sylenix.Utils;

using InfoBox;
using valneVex;
using valneVex.AppLogic;
using valneVex.Windows.Dialogs;
using landaRex;

namespace qualaRen
{
    /// <summary>
    /// mDataGridView, the width, order and sort persistence helpers, and the context menu hooks
    /// overridden below are members this class uses but does not declare, so they come from
    /// CustomDataGridView.
    /// </summary>
    public class PartDataGridView : CustomDataGridView
    {
        // Delegate
        public delegate void NewPartSelectedEventHandler();
        // Events
        public event NewPartSelectedEventHandler NewPartSelectedEvent;

        /// <summary>
        /// Raised only by mDataGridView_DoubleClick, and only when the click is outside the column
        /// headers and at least one row is selected.
        /// </summary>
        public delegate void PartDblClickedEventHandler();
        public event PartDblClickedEventHandler PartDblClickedEvent;

        /// <summary>
        /// Raised through the GridUpdate override. BuildGridColumns calls it from the constructor,
        /// when no handler can have been attached yet.
        /// </summary>
        public delegate void GridUpdateEventHandler();
        public event GridUpdateEventHandler GridUpdateEvent;

        // Menu Items
        private ToolStripMenuItem mMenuItemDelete;

        // Constructor
        public PartDataGridView(bool _filterUsed)
        {
            // Disable AUTOSIZE / RESIZE for the complete DataGridView
            // -> System is extremely slow!
            bool savedAutomaticSizeChanged = AutomaticSizeChanged.Begin();

            //--------------------------------------------------
            // DataSource
            //--------------------------------------------------
            columnOrder = @"part_columns";
            mDictionaryWidth = GetDataGridViewColumnWidthDictionary(true);

            filterUsed = _filterUsed;

            //--------------------------------------------------
            // Columns
            //--------------------------------------------------

            BuildGridColumns();

            //--------------------------------------------------
            // events
            //--------------------------------------------------
            this.mDataGridView.SelectionChanged += new EventHandler(mDataGridView_SelectionChanged);
            // Dispose detaches each of these handlers using new delegates for the same methods.
            // That works because delegate removal matches on target and method, not on the
            // delegate instance.
            this.mDataGridView.DoubleClick += new EventHandler(mDataGridView_DoubleClick);
            this.mDataGridView.SizeChanged += new EventHandler(mDataGridView_SizeChanged);
            this.mDataGridView.MouseDown += new MouseEventHandler(mDataGridView_MouseDown);
            this.mDataGridView.Sorted += new EventHandler(mDataGridView_Sorted);
            this.mDataGridView.UserDeletingRow += new DataGridViewRowCancelEventHandler(mDataGridView_UserDeletingRow);
            this.mDataGridView.ColumnWidthChanged += new DataGridViewColumnEventHandler(mDataGridView_ColumnWidthChanged);
            this.mDataGridView.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(mDataGridView_ColumnHeaderMouseClick);

            // End receives the flag saved by Begin, so the nested Begin/End pair inside
            // BuildGridColumns unwinds back to this outer state.
            AutomaticSizeChanged.End(savedAutomaticSizeChanged);
        }

        // Fields
        private IContainer components = null;

        // Properties
        public PartStatusManagerItem SelectedPart
        {
            // Returns null unless exactly one row is selected, so callers that work on several
            // parts must use SelectedParts.
            get
            {
                if ((mDataGridView.SelectedRows.Count == 0) ||
                    (mDataGridView.SelectedRows.Count > 1)) 
                {
                    return (null);
                }

                // The 'as' cast also yields null when the row's Tag is not a
                // PartStatusManagerItem.
                return (mDataGridView.SelectedRows[0].Tag as PartStatusManagerItem);
            }
        }
        /// <summary>
        /// Returns null rather than an empty array when nothing is selected. Otherwise it returns
        /// one entry per selected row, in the order of mDataGridView.SelectedRows.
        /// </summary>
        public PartStatusManagerItem[] SelectedParts
        {
            get
            {
                if (mDataGridView.SelectedRows.Count == 0)
                {
                    return (null);
                }

                PartStatusManagerItem[] list = new PartStatusManagerItem[mDataGridView.SelectedRows.Count];

                for (int i = 0; i < mDataGridView.SelectedRows.Count; i++)
                {
                    // An entry is null wherever the row's Tag is not a PartStatusManagerItem,
                    // because of the 'as' cast.
                    list[i] = mDataGridView.SelectedRows[i].Tag as PartStatusManagerItem;
                }

                return (list);
            }
        }

        // Construction
        private void BuildGridColumns()
        {
            // Disable AUTOSIZE / RESIZE for the complete DataGridView
            // -> System is extremely slow!
            bool savedAutomaticSizeChanged = AutomaticSizeChanged.Begin();

            //-- name
            mDataGridView.Columns.Add("part_columnName", MultiLanguageUtil.TranslateStringID("General_Name", "Name"));
            //-- material
            mDataGridView.Columns.Add("part_columnMaterial", MultiLanguageUtil.TranslateStringID("General_Material", "Material"));
            //-- height
            mDataGridView.Columns.Add("part_columnHeight", MultiLanguageUtil.TranslateStringID("Math_Height", "Height"));
            //-- project
            mDataGridView.Columns.Add("part_columnProject", MultiLanguageUtil.TranslateStringID("General_Project", "Project"));
            //-- customfields
            PartInformationSet customSetInformationSet = new PartInformationSet();
            // Custom columns are named "part_column" + ID and skip hidden entries.
            // ResetColumnOrderToDefault and GetAllNewParts use the same naming and the same skip,
            // so all three must change together.
            PartInformation[] list = customSetInformationSet.GetAll();
            if (list != null && list.Length > 0)
            {
                foreach (PartInformation info in list)
                {
                    if (info.Hidden)
                        continue;

                    // The column header is the entry's Label resolved through LocString, not the
                    // Name that GetAllNewParts uses to look up the cell value.
                    LocString name = new LocString(info.Label);
                    mDataGridView.Columns.Add("part_column" + info.ID, name.GetString());
                }
            }
            //-- date of last modification
            mDataGridView.Columns.Add("part_columnTimeStamp", MultiLanguageUtil.TranslateStringID("Form_Dialog_LoadBlank_LastSaved", "Last saved"));
            // Declares the values of this column as DateTime, matching the File.GetLastWriteTime
            // values that GetAllNewParts stores in it.
            if (mDataGridView.Columns.Contains("part_columnTimeStamp"))
                mDataGridView.Columns["part_columnTimeStamp"].ValueType = typeof(DateTime);
            //-- path
            mDataGridView.Columns.Add("part_columnPath", MultiLanguageUtil.TranslateStringID("General_Path", "Path"));
            
            // create columnlists for custom columns
            Save_ColumnCustomFields();
            
            // This is reached only from the constructor, before any caller can subscribe, so
            // GridUpdateEvent has no handlers at this point.
            GridUpdate();

	        // save column names to init load sorting
            SortedDictionary<int, string> columnOrderDictionary = GetDataGridViewColumnOrderDictionary(false);

            // set restored column order
            InitializeDataGridViewColumnOrderUserSettings(columnOrderDictionary);

            // These keys are the ones mDataGridView_Sorted writes, so the last sort the user chose
            // is reapplied when the grid is built. The casts require the stored values to be
            // strings or null.
            string sortColumn = (string)AppGlobals.Instance().GetValue(@"loadPartDialogSortingColumnName");
            string sortType = (string)AppGlobals.Instance().GetValue(@"loadPartDialogSortingType");
            InitializeDataGridViewSorting(sortColumn, sortType);

            AutomaticSizeChanged.End(savedAutomaticSizeChanged);
        }

        // Column Order/Width/Frozen
        private void mDataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Only a right-click on a header opens this menu. It offers two entries: reset widths
            // to autosize and reset the column order.
            if (e.Button == MouseButtons.Right)
            {
                ContextMenu menu = new ContextMenu();
                menu.MenuItems.Add(MultiLanguageUtil.TranslateStringID("Form_Dialog_LoadBlank_ResetColumnWidth", "Reset width of columns to autosize"), new EventHandler(MenuSubItemResetColumnWidth));
                menu.MenuItems.Add(MultiLanguageUtil.TranslateStringID("Form_Dialog_LoadBlank_ResetColumnOrder", "Reset order of columns to default"), new EventHandler(MenuSubItemResetColumnOrder));

                // e.X is relative to the clicked header cell. The offset from
                // GetColumnHeaderMousePosition is added to it so the menu appears near the pointer
                // in this control's coordinates.
                int headerMousePosition = GetColumnHeaderMousePosition(e.ColumnIndex);
                menu.Show(this, new Point(e.X + headerMousePosition, e.Y));
            }
        }

        private void MenuSubItemResetColumnWidth(object sender, EventArgs e)
        {
            ResetColumnWidthToDefault();
        }
        private void MenuSubItemResetColumnOrder(object sender, EventArgs e)
        {
            ResetColumnOrderToDefault();
        }

        private void mDataGridView_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // Widths are saved only for changes made outside a Begin/End bracket. The widening
            // that InsertDataCellAdjustColumnWidth does while rows are filled therefore never
            // overwrites a width the user chose.
            if (!AutomaticSizeChanged.IsInAutosize())
            {
                string colName = e.Column.Name;
                SaveColumnWidth(e.Column.Name, e.Column.Width);
            }
        }

        // Events
        protected override void GridUpdate()
        {
            // GridUpdateEvent is a plain event with no arguments. This override only forwards the
            // base-class call to it.
            if (this.GridUpdateEvent != null)
            {
                this.GridUpdateEvent();
            }
        }

        /// <summary>
        /// Builds the default order from the same sequence BuildGridColumns adds columns in: fixed
        /// columns, then non-hidden custom columns, then timestamp and path.
        /// </summary>
        private void ResetColumnOrderToDefault()
        {
            ArrayList userColumnOrder = new ArrayList();
            userColumnOrder.Add("part_columnName");
            userColumnOrder.Add("part_columnMaterial");
            userColumnOrder.Add("part_columnHeight");
            userColumnOrder.Add("part_columnProject");
            PartInformationSet customSetInformationSet = new PartInformationSet();
            PartInformation[] list = customSetInformationSet.GetAll();
            if (list != null && list.Length > 0)
            {
                foreach (PartInformation info in list)
                {
                    if (info.Hidden)
                        continue;

                    userColumnOrder.Add("part_column" + info.ID);
                }
            }
            userColumnOrder.Add("part_columnTimeStamp");
            userColumnOrder.Add("part_columnPath");

            ResetColumnOrderToDefault_Custom(userColumnOrder);
        }

        /// <summary>
        /// A null materialFilter turns material filtering off, because the first argument to
        /// GetAllNew is then false. A heightscalefactor of zero or less leaves heights unscaled,
        /// and an empty name keeps every part.
        /// </summary>
        public void GetAllNewParts(Material materialFilter, double heightscalefactor, string name)
        {
            // Disable AUTOSIZE / RESIZE for the complete DataGridView
            // -> System is extremely slow!
            bool savedAutomaticSizeChanged = AutomaticSizeChanged.Begin();

            // Selection changes are muted while the rows are cleared and rebuilt, so the owner
            // does not get a NewPartSelectedEvent for every intermediate change. They are
            // re-enabled at the end of the method.
            this.mAllowSelectionChangedEvent = false;
            
            //remember selectedrows
            ArrayList selectedRows = new ArrayList();
            // The indexes of the selected rows are recorded before clearing and handed to
            // ResetSortingSelection. They are positions, so after a refresh they can point at
            // different parts.
            foreach (DataGridViewRow row in mDataGridView.Rows)
            {
                if (row.Selected)
                {
                    selectedRows.Add(row.Index);
                }
            }

            //clear all existing rows and selections
            mDataGridView.ClearSelection();
            mDataGridView.Rows.Clear();
            
            //insert rows and label sorting here
            PartStatusManager partManager = new PartStatusManager();
            PartStatusManagerItem[] partlist = null;
            partlist = partManager.GetAllNew((materialFilter != null), materialFilter);

            if (partlist != null && partlist.Length > 0)
            {
                this.mAllowSelectionChangedEvent = false;

                for (int i = 0; i < partlist.Length; i++)
                {
                    // search for filter criteria
                    bool condition = true;
                    // A non-empty name is treated as a pattern by
                    // StringUtil.SearchForPattern_RegularExpression against each part name, with
                    // true as its third argument.
                    if (!name.Equals(""))
                    {
                        condition = StringUtil.SearchForPattern_RegularExpression(partlist[i].PartName, name, true);
                    }

                    if (condition)
                    {
                        //add row to datagrid
                        mDataGridView.Rows.Add(1);
                        // The item is stored in the row's Tag. SelectedPart, SelectedParts and the
                        // delete code read it back from there.
                        mDataGridView.Rows[mDataGridView.Rows.Count - 1].Tag = partlist[i];
                        // In each InsertDataCellAdjustColumnWidth call below, the last argument is
                        // true only when GetSavedColumnWidth returns -1 for that column, meaning
                        // no width has been saved for it.
                        mDataGridView.Rows[mDataGridView.Rows.Count - 1].Selected = false;

                        //insert part data in row and adjust column width if needed
                        ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "part_columnName", mDataGridView.Rows.Count - 1, partlist[i].PartName, addWidthContent, maxWidthContent, GetSavedColumnWidth("part_columnName") == -1);

                        // When a part has no material, its material cell is left empty.
                        if (partlist[i].Material != null)
                            ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "part_columnMaterial", mDataGridView.Rows.Count - 1, partlist[i].Material.Name, addWidthContent, maxWidthContent, GetSavedColumnWidth("part_columnMaterial") == -1);

                        // Worked example: a stored height of 12.5 with heightscalefactor 2 is
                        // shown as 25, formatted to Globals.NrDecimalDigits() decimal places. With
                        // a factor of 0, 12.5 is shown unchanged.
                        double shownPartHeight = partlist[i].PartHeight;
                        if (heightscalefactor > 0)
                        {
                            shownPartHeight *= heightscalefactor;
                        }
                        ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "part_columnHeight", mDataGridView.Rows.Count - 1, MultiLanguageUtil.FormatDecimalNumber(shownPartHeight, Globals.NrDecimalDigits()), addWidthContent, maxWidthContent, GetSavedColumnWidth("part_columnHeight") == -1);
                        
                        ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "part_columnProject", mDataGridView.Rows.Count - 1, partlist[i].ProjectName, addWidthContent, maxWidthContent, GetSavedColumnWidth("part_columnProject") == -1);
                        PartInformationSet customSetInformationSet = new PartInformationSet();
                        // The custom field list is read again for every row that is added.
                        PartInformation[] customSetInformationList = customSetInformationSet.GetAll();
                        if (customSetInformationList != null && customSetInformationList.Length > 0)
                        {
                            foreach (PartInformation info in customSetInformationList)
                            {
                                if (info.Hidden)
                                    continue;
                                // The Contains check skips entries that got no column when
                                // BuildGridColumns ran. Values are looked up by the entry's Name.
                                if (mDataGridView.Columns.Contains("part_column" + info.ID))
                                    ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "part_column" + info.ID, mDataGridView.Rows.Count - 1, partlist[i].GetCustomDatum(info.Name), addWidthContent, maxWidthContent, GetSavedColumnWidth("part_column" + info.ID) == -1);
                            }
                        }
                        // The Last saved column is read from the part file's last write time when
                        // the row is built, not from the item itself.
                        ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "part_columnTimeStamp", mDataGridView.Rows.Count - 1, File.GetLastWriteTime(partlist[i].PartFile), addWidthContent, maxWidthContent, GetSavedColumnWidth("part_columnTimeStamp") == -1);
                        ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "part_columnPath", mDataGridView.Rows.Count - 1, partlist[i].PartFile, addWidthContent, maxWidthContent, GetSavedColumnWidth("part_columnPath") == -1);
                    }
                }

                // Previous selections are restored only when the new list is not empty. If it is
                // empty, the grid stays cleared with nothing selected.
                ResetSortingSelection(selectedRows);
            }
            // re-enable AUTOSIZE / RESIZE
            AutomaticSizeChanged.End(savedAutomaticSizeChanged);

            this.mAllowSelectionChangedEvent = true;
        }

        // Event-Handling
        private void mDataGridView_SelectionChanged(Object obj, EventArgs args)
        {
            // This flag is false while GetAllNewParts is rebuilding the rows.
            if (!this.mAllowSelectionChangedEvent)
            {
                return;
            }

            if (this.NewPartSelectedEvent != null)
            {
                this.NewPartSelectedEvent();
            }
        }

        private void mDataGridView_DoubleClick(Object obj, EventArgs args)
        {
            // The hit test rejects double-clicks on the column headers, which would otherwise open
            // the selected part whenever a column header is double-clicked.
            Point p = this.PointToClient(Control.MousePosition);
            DataGridView.HitTestInfo hit = mDataGridView.HitTest(p.X, p.Y);
            if ((hit.Type != DataGridViewHitTestType.ColumnHeader) &&
                (mDataGridView.SelectedRows.Count > 0) &&
                (this.PartDblClickedEvent != null))
            {
                this.PartDblClickedEvent();
            }
        }

        private void mDataGridView_MouseDown(object sender, MouseEventArgs args)
        {
            if (args.Button == MouseButtons.Right)
            {
                DataGridView.HitTestInfo hitTestInfo = mDataGridView.HitTest(args.X, args.Y);
                // A right-click on an unselected row adds it to the selection, so the context
                // menu's Delete acts on the row under the pointer. Existing selected rows stay
                // selected.
                if (hitTestInfo.RowIndex >= 0 && !mDataGridView.Rows[hitTestInfo.RowIndex].Selected)
                {
                    mDataGridView.Rows[hitTestInfo.RowIndex].Selected = true;
                }
            }
        }

        protected override void OnContextMenuBuild(ContextMenuStrip baseCMenu)
        {
            if (baseCMenu != null)
            {
                // The Delete item is added to the menu the base class builds. Its Tag is set to
                // "delete".
                this.mMenuItemDelete = new ToolStripMenuItem(MultiLanguageUtil.TranslateStringID("General_Delete", "Delete"), valneVex.Globals.GetOverlayBitmap("delete.bmp", true));
                this.mMenuItemDelete.Click += new EventHandler(MenuSubItemDelete);
                this.mMenuItemDelete.Tag = "delete";
                baseCMenu.Items.Add(this.mMenuItemDelete);
            }
        }

        protected override void OnContextMenuShown(ContextMenuStrip baseCMenu)
        {
            if (this.mDataGridView != null && this.mMenuItemDelete != null)
            {
                // The item is disabled when no row is selected. This keeps MenuSubItemDelete from
                // running with an empty selection.
                this.mMenuItemDelete.Enabled = (this.mDataGridView.SelectedRows != null && this.mDataGridView.SelectedRows.Count > 0);
            }
        }

        private void mDataGridView_Sorted(object sender, EventArgs args)
        {
            // The sort order is stored in lowercase, for example "ascending", under the keys
            // BuildGridColumns reads back on the next construction.
            Save_DataGridView_Sorting("loadPartDialogSortingColumnName", mDataGridView.SortedColumn.Name, "loadPartDialogSortingType", mDataGridView.SortOrder.ToString().ToLowerInvariant());
        }

        /// <summary>
        /// -1 means no Delete-key deletion is in progress. Otherwise it counts the UserDeletingRow
        /// calls still expected for the current key press.
        /// </summary>
        private int mSelectedRowCount = -1;

        /// <summary>
        /// Removes a single part from the queue through PartStatusManager.DeleteFromNew, but only
        /// after the user answers Yes. The caller removes the grid row, and only when this returns
        /// true.
        /// </summary>
        private bool DeleteRow()
        {
            LocString message = new LocString("Form_Dialog_LoadPart_Delete", string.Format("Delete part '{0}' from input queue?", this.SelectedPart.PartName));
            // The part name is put both into the fallback text and into parameter p1, so the
            // translated message can also show it.
            message.InsertParameter("p1", this.SelectedPart.PartName);
            
            LocString caption = new LocString("Msg_Title_Warning", "Warning");
            InformationBoxResult result = valneVex.Globals.ShowMessageBox(message.GetString(), caption.GetString(), InformationBoxButtons.YesNo, InformationBoxIcon.Warning);
            if (result == InformationBoxResult.Yes)
            {
                PartStatusManager manager = new PartStatusManager();
                manager.DeleteFromNew(this.SelectedPart.PartFile);
                
                return (true);
            }

            return (false);
        }
        /// <summary>
        /// Asks a single question for the whole selection, then deletes each selected part's file
        /// from the queue. Grid rows are left for the caller to remove.
        /// </summary>
        private bool DeleteRows()
        {
            InformationBoxResult result = valneVex.Globals.ShowMessageBox(MultiLanguageUtil.TranslateStringID("Form_Dialog_LoadPart_DeleteParts", "Delete selected parts from input queue?"), MultiLanguageUtil.TranslateStringID("Msg_Title_Warning", "Warning"), InformationBoxButtons.YesNo, InformationBoxIcon.Warning);
            if (result == InformationBoxResult.Yes)
            {
                PartStatusManager manager = new PartStatusManager();
                for (int i = 0; i < this.mDataGridView.SelectedRows.Count; i++)
                {
                    manager.DeleteFromNew((mDataGridView.SelectedRows[i].Tag as PartStatusManagerItem).PartFile);
                }

                return (true);
            }

            return (false);
        }

        /// <summary>
        /// With more than one selected row, one prompt covers all of them. Otherwise the single-row
        /// prompt names the part.
        /// </summary>
        private void MenuSubItemDelete(object sender, EventArgs e)
        {
            if (mDataGridView.SelectedRows.Count > 1)
            {
                if (DeleteRows())
                {
                    // The rows are copied to a list first, because removing a row from the grid
                    // changes SelectedRows while it is being walked.
                    List<DataGridViewRow> delete_list = new List<DataGridViewRow>();
                    for (int i = 0; i < mDataGridView.SelectedRows.Count; i++)
                    {
                        delete_list.Add(mDataGridView.SelectedRows[i]);
                    }
                    for (int j = 0; j < delete_list.Count; j++)
                    {
                        mDataGridView.Rows.Remove(delete_list[j]);
                    }
                }
            }
            else
            {
                if (DeleteRow())
                {
                    mDataGridView.Rows.Remove(mDataGridView.SelectedRows[0]);
                }
            }
        }

        private void mDataGridView_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // The grid's own removal is always cancelled. Rows disappear only through the explicit
            // Remove calls below, after the user confirms.
            e.Cancel = true;

            //bad style, solved as workaround :-(
            if (mSelectedRowCount == -1)
            {
                // The count is taken on the first call of a key press. With three rows selected,
                // this call stores 3, prompts and deletes, and the decrement leaves 2. Two more
                // calls bring it to 0, where it goes back to -1 so the next Delete prompts again.
                mSelectedRowCount = mDataGridView.SelectedRows.Count;
                if (mDataGridView.SelectedRows.Count > 1)
                {
                    if (DeleteRows())
                    {
                        List<DataGridViewRow> delete_list = new List<DataGridViewRow>();
                        for (int i = 0; i < mDataGridView.SelectedRows.Count; i++)
                        {
                            delete_list.Add(mDataGridView.SelectedRows[i]);
                        }
                        for (int j = 0; j < delete_list.Count; j++)
                        {
                            mDataGridView.Rows.Remove(delete_list[j]);
                        }
                    }
                }
                else
                {
                    if (DeleteRow())
                    {
                        mDataGridView.Rows.Remove(mDataGridView.SelectedRows[0]);
                    }
                }
            }

            // Runs on every call, including the first, so the counter reaches zero after one call
            // per row that was selected.
            mSelectedRowCount--;
            if (mSelectedRowCount == 0)
            {
                mSelectedRowCount = -1;
            }
        }

        // System
        protected override void Dispose(bool disposing)
        {
            // A second Dispose returns at once, because mDataGridView and the handler lists have
            // already been released.
            if (mHasBeenDisposed)
            {
                return;
            }

            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }

                // Each subscriber is removed one by one, so the owners are no longer reachable
                // through this control's events.
                if (this.NewPartSelectedEvent != null)
                {
                    foreach (NewPartSelectedEventHandler d in this.NewPartSelectedEvent.GetInvocationList())
                    {
                        this.NewPartSelectedEvent -= d;
                    }
                }

                if (this.PartDblClickedEvent != null)
                {
                    foreach (PartDblClickedEventHandler d in this.PartDblClickedEvent.GetInvocationList())
                    {
                        this.PartDblClickedEvent -= d;
                    }
                }

                // The grid handlers are removed before the grid is disposed and the field is set
                // to null. OnContextMenuShown checks for that null.
                if (this.mDataGridView != null)
                {
                    this.mDataGridView.SelectionChanged -= new EventHandler(mDataGridView_SelectionChanged);
                    this.mDataGridView.DoubleClick -= new EventHandler(mDataGridView_DoubleClick);
                    this.mDataGridView.SizeChanged -= new EventHandler(mDataGridView_SizeChanged);
                    this.mDataGridView.MouseDown -= new MouseEventHandler(mDataGridView_MouseDown);
                    this.mDataGridView.Sorted -= new EventHandler(mDataGridView_Sorted);
                    this.mDataGridView.UserDeletingRow -= new DataGridViewRowCancelEventHandler(mDataGridView_UserDeletingRow);
                    this.mDataGridView.ColumnWidthChanged -= new DataGridViewColumnEventHandler(mDataGridView_ColumnWidthChanged);
                    this.mDataGridView.ColumnHeaderMouseClick -= new DataGridViewCellMouseEventHandler(mDataGridView_ColumnHeaderMouseClick);
                    this.mDataGridView.Dispose();
                    this.mDataGridView = null;
                }
            }
            this.mHasBeenDisposed = true;

            // base.Dispose runs on every first call, whether disposing is true or false.
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PartDataGridView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PartDataGridView";
            this.Size = new System.Drawing.Size(152, 152);
            this.ResumeLayout(false);
        }
    }
}
