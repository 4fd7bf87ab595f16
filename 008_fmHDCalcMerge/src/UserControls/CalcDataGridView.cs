/*
 * Shows calculation instances in a grid with a leading checkbox column and one text column for
 * each blank, fixture, machine tool, time stamp and path value, building on CustomDataGridView for
 * column widths, column order and sorting settings. Rows are added and removed one at a time by
 * InsertCalculationInstance and RemoveCalculationInstance, and each row keeps its
 * CalculationInstance in Tag. The Objects, CheckedObjects and SelectedObjects properties read the
 * instances back from Tag. Selection changes, right clicks and the selection helpers raise
 * BlankSelectedEvent with the selected instances, while a mouse-up on the checkbox column or a
 * detected double click raises DGV_DataRowCheckedEvent. Row inserts and removals turn off the
 * selection event through mAllowSelectionChangedEvent and wrap their work in
 * AutomaticSizeChanged.Begin/End, and ColumnWidthChanged stores a width only while IsInAutosize is
 * false. Dropped files are handed to ProjectLogic rather than added to the grid here.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

//fmUtils
using landaRex;
using fmHDCalcMerge.DataModels;
using valneVex.AppLogic;

namespace fmHDCalcMerge.UserControls
{
    using valneVex.Components;

    using Sylenix.Dental;

    using qualaRen.Windows;
    using qualaRen;

    using valneVex.Windows.Dialogs;

    using InfoBoxClasses;
    using MessageBox = System.Windows.Forms.MessageBox;

    public class CalcDataGridView : CustomDataGridView
    {
        #region Events

        /// <summary>
        /// The handler receives the list built by SelectedObjects, so it is empty, not null, when
        /// nothing is selected.
        /// </summary>
        public delegate void BlankSelectedEventHandler(List<CalculationInstance> selObj);
        public event BlankSelectedEventHandler BlankSelectedEvent;

        public delegate void BlankDblClickedEventHandler();
        public event BlankDblClickedEventHandler BlankDblClickedEvent;

        public delegate void GridUpdateEventHandler();
        public event GridUpdateEventHandler GridUpdateEvent;
        #endregion

        #region Members

        /// <summary>
        /// Backing field for the caller-supplied menu whose items OnContextMenuBuild moves into the
        /// base context menu.
        /// </summary>
        private ContextMenuStrip mContextMenuCalcGrid = null;
        public ContextMenuStrip ContextMenuCalcGrid
        {
            get
            {
                return mContextMenuCalcGrid;
            }
            // Assigning a new menu disposes the previous one, so this control owns whatever menu
            // it was last given and a caller must not keep using a menu it has replaced.
            set
            {
                if (mContextMenuCalcGrid != null)
                {
                    mContextMenuCalcGrid.Dispose();
                }
                mContextMenuCalcGrid = value;
            }
        }

        /// <summary>
        /// Kept as a field so handlers can find the checkbox column by reference with
        /// Columns.IndexOf, whatever position the column has.
        /// </summary>
        DataGridViewCheckBoxColumn checkBoxColumn;
        
        /// <summary>
        /// Receives the checkbox value read from the clicked row, the row itself and the grid's
        /// current selection.
        /// </summary>
        public delegate void DGV_DataRowCheckedHandler(bool currentCheckState,
            DataGridViewRow checkedRow, DataGridViewSelectedRowCollection selectedRows);
        /// <summary>
        /// A public delegate field, not an event, so assigning it replaces any earlier handler and
        /// setting it to null stops the notifications.
        /// </summary>
        public DGV_DataRowCheckedHandler DGV_DataRowCheckedEvent = null;

        /// <summary>
        /// Created on the first left mouse-up and used by mDataGridView_MouseUp to time the gap
        /// between two left clicks for its own double-click detection.
        /// </summary>
        System.Diagnostics.Stopwatch stopwatchDoubleClick = null;
        /// <summary>
        /// Hit-test result of the previous left mouse-up; a second click counts as a double click
        /// only if it lands on the same row index.
        /// </summary>
        DataGridView.HitTestInfo lastHitTestInfo = null;

        public delegate void DGV_RowFormattingHandler(
            DataGridViewCellFormattingEventArgs e, DataGridViewRow row);
        /// <summary>
        /// Called from CellFormatting for every data-row cell so an outside handler can style a
        /// cell from the row and its Tag.
        /// </summary>
        public DGV_RowFormattingHandler DGV_RowFormattingEvent = null;
        #endregion

        #region Constructor

        public CalcDataGridView()
        {
            // The value returned by Begin must be passed to the matching End at the end of the
            // constructor, which brackets the whole column setup.
            bool processIdUpdate = CustomDataGridView.AutomaticSizeChanged.Begin();
            // The settings key and the saved width dictionary are set up before BuildGridColumns,
            // which adds columns and restores saved order and sorting.
            columnOrder = "calc_columns";
            mDictionaryWidth = GetDataGridViewColumnWidthDictionary(true);

            BuildGridColumns();

            //Register EventHandlers

            mDataGridView.SelectionChanged += new EventHandler(mDataGridView_SelectionChanged);
            // Size changes go to the base class handler; the other grid events go to handlers
            // defined in this class.
            mDataGridView.SizeChanged += new EventHandler(base.mDataGridView_SizeChanged);
            mDataGridView.MouseDown += new MouseEventHandler(mDataGridView_MouseDown);
            mDataGridView.MouseUp += new MouseEventHandler(mDataGridView_MouseUp);
            mDataGridView.Sorted += new EventHandler(mDataGridView_Sorted);
            mDataGridView.ColumnWidthChanged += new DataGridViewColumnEventHandler(mDataGridView_ColumnWidthChanged);
            mDataGridView.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(mDataGridView_ColumnHeaderMouseClick);
            // These two hooks come from the grid's own mouse events and return a bool to the grid.
            mDataGridView.DataGridViewMouseDownEvent += new OptimizedDataGridView.DataGridViewMouseDownHandler(mDataGridView_DataGridViewMouseDownEvent);
            mDataGridView.DataGridViewMouseUpEvent += new OptimizedDataGridView.DataGridViewMouseUpHandler(mDataGridView_DataGridViewMouseUpEvent);
            mDataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(mDataGridView_CellFormatting);

            // Enables file drops; DragEnter only accepts file lists, and DragDrop passes their
            // paths on.
            this.mDataGridView.AllowDrop = true;
            this.mDataGridView.DragDrop += new DragEventHandler(mDataGridView_DragDrop);
            this.mDataGridView.DragEnter += new DragEventHandler(mDataGridView_DragEnter);			

            CustomDataGridView.AutomaticSizeChanged.End(processIdUpdate);
        }
        #endregion

        #region abstract methods
        /// <summary>
        /// Supplies the settings object the base class uses; BuildGridColumns and SortUpdate read
        /// the saved sort column and direction from it through mProperties.
        /// </summary>
        protected override Properties GetPropertyObject()
        {
            return AppGlobalsCalcMerge.Instance();
        }
        #endregion

        #region Build Grid

        /// <summary>
        /// Builds the columns in display order and then restores the saved column order and sort.
        /// The checkbox column is added first and marked so it cannot be reordered.
        /// IncrementStartingFixedColumns then counts it among the leading fixed columns.
        /// </summary>
        private void BuildGridColumns()
        {
            bool processIdUpdate = CustomDataGridView.AutomaticSizeChanged.Begin();

            checkBoxColumn = new DataGridViewCheckBoxColumn();
            checkBoxColumn.Name = "calc_checked";
            checkBoxColumn.HeaderText = "";
            checkBoxColumn.FalseValue = false;
            checkBoxColumn.TrueValue = true;
            mDataGridView.Columns.Add(checkBoxColumn);
            // Auto-sizing to the displayed cells keeps the checkbox column as narrow as its
            // content, and NotSortable keeps header clicks on it from sorting.
            checkBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            checkBoxColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            AddColumnPreventReorder(checkBoxColumn.Name);
            IncrementStartingFixedColumns();
           
            // Each AddColumn call pairs a translation id for the header with the column name that
            // later code looks up with Columns.Contains.
            AddColumn("savedBlanks_BlankIDParams_Name", "calc_columnName", AppGlobals.Instance());
            AddColumn("savedBlanks_BlankIDParams_ExtID", "calc_columnExtID", AppGlobals.Instance());
            AddColumn("savedBlanks_BlankIDParams_Charge", "calc_columnCharge", AppGlobals.Instance());
            AddColumn("savedBlanks_DisplayedData_BlankType", "calc_columnBlankType", AppGlobals.Instance());
            AddColumn("savedBlanks_DisplayedData_Fixture", "calc_columnFixture", AppGlobals.Instance(), true);
            AddColumn("savedBlanks_DisplayedData_Machinetool", "calc_columnMachinetool", AppGlobals.Instance(), true);
            AddColumn("savedBlanks_DisplayedData_Material", "calc_columnMaterial", AppGlobals.Instance());
            AddColumn("savedBlanks_DisplayedData_Height", "calc_columnHeight", AppGlobals.Instance());
            AddColumn("savedBlanks_FileInfo_TimeStamp", "calc_columnTimeStamp", AppGlobals.Instance());

            // The guard covers the case where AddColumn did not create the column; when it did,
            // the column is typed as DateTime instead of the default.
            if (mDataGridView.Columns.Contains("calc_columnTimeStamp"))
                mDataGridView.Columns["calc_columnTimeStamp"].ValueType = typeof(DateTime);     

            AddColumn("savedBlanks_FileInfo_Path", "calc_columnPath", AppGlobals.Instance());
            
            // Raises GridUpdateEvent; while still inside the constructor nothing can be subscribed
            // yet, so this call notifies no one at construction time.
            GridUpdate();

            // Column order is restored only after every column exists, so saved positions can
            // refer to any of them.
            SortedDictionary<int, string> columnOrder = GetDataGridViewColumnOrderDictionary(false);
            InitializeDataGridViewColumnOrderUserSettings(columnOrder);

            if (mProperties != null)
            {
                // A missing setting becomes an empty string, and the saved name and direction are
                // applied with InitializeDataGridViewSorting. The direction is the text written by
                // mDataGridView_Sorted, such as "ascending".
                string sortingColumn = mProperties.GetValue("calc_SortingColumnName") != null ? (string)mProperties.GetValue("calc_SortingColumnName") : string.Empty;
                string sortingColumnOrder = mProperties.GetValue("calc_SortingColumnType") != null ? (string)mProperties.GetValue("calc_SortingColumnType") : string.Empty;
                InitializeDataGridViewSorting(sortingColumn, sortingColumnOrder);
            }

            CustomDataGridView.AutomaticSizeChanged.End(processIdUpdate);
        }

        /// <summary>
        /// Adds one row for the instance and fills each column that exists; a null instance is
        /// ignored. Missing Machinetool, Fixture or Blank objects give empty strings, and a missing
        /// Blank gives height 0. A column is auto-sized to the new content only when
        /// GetSavedColumnWidth returns -1 for it, so widths saved by the user are not changed.
        /// </summary>
        public void InsertCalculationInstance(CalculationInstance calcInstance)
        {
            if (calcInstance == null)
                return;

            bool processIdUpdate = CustomDataGridView.AutomaticSizeChanged.Begin();

            // Adding a row can change the grid's selection; turning the flag off stops
            // mDataGridView_SelectionChanged from raising BlankSelectedEvent halfway through
            // filling the row.
            mAllowSelectionChangedEvent = false;

            int row = mDataGridView.Rows.Add();
            // The Tag holds the instance that every lookup, the Objects properties, CheckDataRow
            // and SelectDataRow, reads back.
            mDataGridView.Rows[row].Tag = calcInstance;


            // Every new row gets an explicit false in the checkbox cell, which CheckedObjects and
            // DataRowChecked depend on when they unbox the cell value as bool.
            ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "calc_checked", row, false, this.addWidthContent, this.maxWidthContent, false);

            if (this.mDataGridView.Columns.Contains("calc_columnMachinetool"))
            {
                string calcMachinetool = calcInstance.Machinetool != null ? calcInstance.Machinetool.Name : string.Empty;
                ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "calc_columnMachinetool", row, calcMachinetool, this.addWidthContent, this.maxWidthContent, this.GetSavedColumnWidth("calc_columnMachinetool") == -1);
            }


            if (this.mDataGridView.Columns.Contains("calc_columnFixture"))
            {
                string calcFixture = calcInstance.Fixture != null ? calcInstance.Fixture.Name : string.Empty;
                ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "calc_columnFixture", row, calcFixture, this.addWidthContent, this.maxWidthContent, this.GetSavedColumnWidth("calc_columnFixture") == -1);
            }

            if (this.mDataGridView.Columns.Contains("calc_columnName"))
            {
                string calcDataBlankName = calcInstance.Blank != null ? calcInstance.Blank.Name : string.Empty;
                ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "calc_columnName", row, calcDataBlankName, this.addWidthContent, this.maxWidthContent, this.GetSavedColumnWidth("calc_columnName") == -1);
            }

            if (this.mDataGridView.Columns.Contains("calc_columnExtID"))
            {
                string calcDataBlankExtID = calcInstance.Blank != null ? calcInstance.Blank.ExternalID : string.Empty;
                ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "calc_columnExtID", row, calcDataBlankExtID, this.addWidthContent, this.maxWidthContent, this.GetSavedColumnWidth("calc_columnExtID") == -1);
            }

            if (this.mDataGridView.Columns.Contains("calc_columnCharge"))
            {
                string calcDataBlankCharge = calcInstance.Blank != null ? calcInstance.Blank.Charge : string.Empty;
                ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "calc_columnCharge", row, calcDataBlankCharge, this.addWidthContent, this.maxWidthContent, this.GetSavedColumnWidth("calc_columnCharge") == -1);
            }

            if (this.mDataGridView.Columns.Contains("calc_columnBlankType"))
            {
                string calcDataBlankType = calcInstance.Blank != null ? calcInstance.Blank.TypeName : string.Empty;
                ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "calc_columnBlankType", row, calcDataBlankType, this.addWidthContent, this.maxWidthContent, this.GetSavedColumnWidth("calc_columnBlankType") == -1);
            }

            if (this.mDataGridView.Columns.Contains("calc_columnMaterial"))
            {
                string calcDataBlankMaterial = calcInstance.Blank != null ? calcInstance.Blank.MaterialName : string.Empty;
                ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "calc_columnMaterial", row, calcDataBlankMaterial, this.addWidthContent, this.maxWidthContent, this.GetSavedColumnWidth("calc_columnMaterial") == -1);
            }

            if (this.mDataGridView.Columns.Contains("calc_columnHeight"))
            {
                double calcDataBlankHeight = calcInstance.Blank != null ? calcInstance.Blank.Height : 0;
                // The height is formatted as text with the digit count from
                // Globals.NrDecimalDigits, so it is stored and shown as a string rather than a
                // number.
                ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "calc_columnHeight", row, MultiLanguageUtil.FormatDecimalNumber(calcDataBlankHeight, Globals.NrDecimalDigits()), this.addWidthContent, this.maxWidthContent, this.GetSavedColumnWidth("calc_columnHeight") == -1);
            }
            if (this.mDataGridView.Columns.Contains("calc_columnTimeStamp"))
            {
                // The time stamp is passed as-is, unlike the height, and the column was typed as
                // DateTime in BuildGridColumns.
                ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "calc_columnTimeStamp", row, calcInstance.TimeStamp, this.addWidthContent, this.maxWidthContent, this.GetSavedColumnWidth("calc_columnTimeStamp") == -1);
            }

            if (this.mDataGridView.Columns.Contains("calc_columnPath"))
            {
                // The path column shows DateDirectory, the same value RemoveCalculationInstance
                // and SelectDataRow use to match rows.
                ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "calc_columnPath", row, calcInstance.DateDirectory, this.addWidthContent, this.maxWidthContent, this.GetSavedColumnWidth("calc_columnPath") == -1);
            }

            CustomDataGridView.AutomaticSizeChanged.End(processIdUpdate);

            mAllowSelectionChangedEvent = true;
        }

        /// <summary>
        /// Removes the first row whose instance has the same DateDirectory, compared with Equals,
        /// so a different object for the same directory also matches. Returning straight after
        /// Remove keeps the foreach from going on over the changed Rows collection. The finally
        /// block still ends the autosize bracket and turns the selection event back on.
        /// </summary>
        public void RemoveCalculationInstance(CalculationInstance calcInstance)
        {
            if (calcInstance == null || mDataGridView == null || mDataGridView.Rows == null || mDataGridView.Rows.Count == 0)
                return;

            // Begin is called only after the early return above, so the finally block never ends a
            // bracket that was not started.
            bool processIdUpdate = CustomDataGridView.AutomaticSizeChanged.Begin();

            mAllowSelectionChangedEvent = false;

            try
            {
                foreach (DataGridViewRow row in mDataGridView.Rows)
                {
                    if (row != null && row.Tag != null)
                    {
                        CalculationInstance rowCalcInstance = row.Tag as CalculationInstance;

                        if (rowCalcInstance != null && rowCalcInstance.DateDirectory.Equals(calcInstance.DateDirectory))
                        {
                            mDataGridView.Rows.Remove(row);
                            return;
                        }
                    }
                }
            }
            finally
            {
                CustomDataGridView.AutomaticSizeChanged.End(processIdUpdate);
                mAllowSelectionChangedEvent = true;
            }
        }

        #endregion

        #region EventHandler
        
        void mDataGridView_DragEnter(object sender, DragEventArgs e)
        {
            // Only file lists are accepted, and they are shown with the copy cursor; anything else
            // gets DragDropEffects.None, so DragDrop is not raised for it.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Brings the application form to the front and passes each non-empty dropped path to
        /// ProjectLogic.AddProjectListData. Any rows for those files come from that logic calling
        /// InsertCalculationInstance, not from this handler.
        /// </summary>
        private void mDataGridView_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                object dataFileDrop = e.Data.GetData(DataFormats.FileDrop);

                if (dataFileDrop == null)
                    return;

                string[] filesFileDrop = (string[])dataFileDrop;

                // A null or empty path array ends the drop here, before the application form is
                // activated.
                if (filesFileDrop == null || filesFileDrop.Length == 0)
                    return;

                try
                {
                    if (fmHDCalcMerge.Globals.GetApplicationForm() != null)
                    {
                       fmHDCalcMerge.Globals.GetApplicationForm().Activate();
                    }

                    foreach (string file in filesFileDrop)
                    {
                        if (file != null && !file.Equals(string.Empty))
                        {
                            ProjectLogic.AddProjectListData(file);
                        }
                    }
                }
                catch (Exception)
                {

                }
            }
        }
        
        /// <summary>
        /// Called from mDataGridView_MouseUp for any hit on a cell, but it reports only hits in the
        /// checkbox column, found by reference so reordering does not matter.
        /// </summary>
        protected void mDataGridView_CellContentClick(object sender, DataGridView.HitTestInfo info)
        {
            if (info.ColumnIndex == this.mDataGridView.Columns.IndexOf(checkBoxColumn))
                DataRowChecked(this.mDataGridView.Rows[info.RowIndex]);
        }
        /// <summary>
        /// Reads the checkbox value as it is at that moment and passes it with the row and the
        /// current selection to DGV_DataRowCheckedEvent. It does not change the value itself, and
        /// nothing happens when no handler is set.
        /// </summary>
        private void DataRowChecked(DataGridViewRow row)
        {
            if (row != null && DGV_DataRowCheckedEvent != null)
            {
                bool currentCheckState = (bool)row.Cells[this.mDataGridView.Columns.IndexOf(checkBoxColumn)].Value;
                DGV_DataRowCheckedEvent(currentCheckState, row, mDataGridView.SelectedRows);
            }
        }

        /// <summary>
        /// Writes false into the checkbox of every row whose Tag is a CalculationInstance. It goes
        /// through CheckDataRow, so DGV_DataRowCheckedEvent is not raised for these changes.
        /// </summary>
        public void ClearCheckedDataRows()
        {
            if (mDataGridView != null && mDataGridView.Rows.Count > 0)
            {
                for (int i = 0; i < mDataGridView.Rows.Count; i++)
                {
                    object modelObject = GetModelObject(i);

                    if (modelObject != null)
                    {
                        CalculationInstance calcInstance = modelObject as CalculationInstance;

                        if (calcInstance != null)
                        {
                            CheckDataRow(i, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the value directly into the checkbox cell with width adjustment turned off. An
        /// index outside the current rows is ignored.
        /// </summary>
        public void CheckDataRow(int rowIndex, bool check)
        {
            if (mDataGridView == null)
                return;

            if (rowIndex >= 0 && rowIndex < mDataGridView.Rows.Count)
            {
                landaRex.ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "calc_checked", rowIndex, check, this.addWidthContent, this.maxWidthContent, false);
            }
        }

        /// <summary>
        /// Forwards to the index overload using the row's current index, so a row not in this grid
        /// is handled by that overload's range check.
        /// </summary>
        public void CheckDataRow(DataGridViewRow row, bool check)
        {
            if (row != null)
            {
                CheckDataRow(row.Index, check);
            }
        }

        /// <summary>
        /// Matches by object reference, unlike RemoveCalculationInstance and SelectDataRow, which
        /// compare DateDirectory. Only the first matching row is changed.
        /// </summary>
        public void CheckDataRow(CalculationInstance calcInstance, bool check)
        {
            if (mDataGridView != null && mDataGridView.Rows.Count > 0)
            {
                for (int i = 0; i < mDataGridView.Rows.Count; i++)
                {
                    object modelObject = GetModelObject(i);

                    if (modelObject != null)
                    {
                        CalculationInstance ci = modelObject as CalculationInstance;

                        if (ci != null && ci == calcInstance)
                        {
                            CheckDataRow(i, check);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Notifies listeners with the current selection unless an insert or removal has turned the
        /// flag off.
        /// </summary>
        protected void mDataGridView_SelectionChanged(object obj, EventArgs args)
        {
            if (!this.mAllowSelectionChangedEvent)
                return;

            if (BlankSelectedEvent != null)
            {
                BlankSelectedEvent(SelectedObjects);
            }
        }

        /// <summary>
        /// Handles the double click detected in mDataGridView_MouseUp. It hit-tests the cursor
        /// position and, for a data row outside the column headers, reports that row through
        /// DataRowChecked.
        /// </summary>
        private void mDataGridView_OwnDoubleClick(object obj, EventArgs args)
        {
            // The cursor position is converted into this control's coordinates, not the inner
            // grid's, before the grid hit test.
            Point mouseLocation = this.PointToClient(Cursor.Position);
            DataGridView.HitTestInfo info = mDataGridView.HitTest(mouseLocation.X, mouseLocation.Y);
            if (info.Type != DataGridViewHitTestType.ColumnHeader && mDataGridView.Rows.Count > 0)
            {
                if (info.RowIndex >= 0 && info.RowIndex < mDataGridView.Rows.Count)
                {
                    DataRowChecked(mDataGridView.Rows[info.RowIndex]);
                }
            }
        }
		
        /// <summary>
        /// A right click on a row that is not selected replaces the selection with that row and
        /// notifies listeners, so the context menu acts on the clicked row. A right click inside an
        /// existing multi-row selection leaves that selection as it is.
        /// </summary>
        private void  mDataGridView_MouseDown(object sender, MouseEventArgs args)
        {
            if (args.Button == System.Windows.Forms.MouseButtons.Right)
            {
                DataGridView.HitTestInfo info = mDataGridView.HitTest(args.X, args.Y);
                if (info.RowIndex >= 0 && !mDataGridView.Rows[info.RowIndex].Selected)
                {
                    mDataGridView.ClearSelection();
                    mDataGridView.Rows[info.RowIndex].Selected = true;

                    if (BlankSelectedEvent != null)
                    {
                        BlankSelectedEvent(SelectedObjects);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the items of ContextMenuCalcGrid to the front of the base menu. They are copied to
        /// a list first because adding a ToolStripItem to another strip takes it out of its owner's
        /// collection, which would change the collection during the loop.
        /// </summary>
        protected override void OnContextMenuBuild(ContextMenuStrip baseCMenu)
        {
            if (baseCMenu != null && ContextMenuCalcGrid != null)
            {
                // insert own items ahead of basic contextmenu     
                List<ToolStripItem> ownMenu = new List<ToolStripItem>();

                if (ContextMenuCalcGrid.Items != null && ContextMenuCalcGrid.Items.Count > 0)
                {
                    foreach (ToolStripItem item in ContextMenuCalcGrid.Items)
                    {
                        if (item != null)
                        {
                            ownMenu.Add(item);
                        }
                    }
                }
                // After the first build ContextMenuCalcGrid is empty, so later builds add nothing
                // unless the owner fills it again or assigns a new menu.
                ContextMenuCalcGrid.Items.Clear();

                if (ownMenu != null && ownMenu.Count > 0)
                {
                    foreach (ToolStripItem item in ownMenu)
                    {
                        if (item != null)
                        {
                            baseCMenu.Items.Add(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lets the application's UIToolBuilder update the shown menu for the current command
        /// context; nothing is done when the form, the builder or the menu is missing.
        /// </summary>
        protected override void OnContextMenuShown(ContextMenuStrip baseCMenu)
        {
            if (fmHDCalcMerge.Globals.GetApplicationForm() != null && fmHDCalcMerge.Globals.GetApplicationForm().UIToolBuilder != null &&
                baseCMenu != null)
            {
                fmHDCalcMerge.Globals.GetApplicationForm().UIToolBuilder.UpdateContextMenu(
                    valneVex.Globals.GetCommandContext(), baseCMenu, null);
            }
        }

        /// <summary>
        /// Runs the checkbox handling for any cell hit, then does its own double-click detection
        /// for left clicks. With the stopwatch stopped, a click starts it. For example, if the
        /// system double-click time is 500 ms, a second left click on the same row index within 500
        /// ms calls mDataGridView_OwnDoubleClick and stops the stopwatch. A later or other-row
        /// click restarts the timing instead.
        /// </summary>
        private void mDataGridView_MouseUp(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo info = mDataGridView.HitTest(e.X, e.Y);

            if (info.Type == DataGridViewHitTestType.Cell)
            {
                mDataGridView_CellContentClick(sender, info);
            }

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (stopwatchDoubleClick == null)
                    stopwatchDoubleClick = new System.Diagnostics.Stopwatch();

                if (stopwatchDoubleClick.IsRunning)
                {
                    if (stopwatchDoubleClick.ElapsedMilliseconds <= SystemInformation.DoubleClickTime &&
                       lastHitTestInfo != null &&
                       lastHitTestInfo.RowIndex == info.RowIndex)
                    {
                        mDataGridView_OwnDoubleClick(mDataGridView, e);
                        stopwatchDoubleClick.Stop();
                        stopwatchDoubleClick.Reset();
                    }
                    else
                    {
                        // to be on the save side
                        stopwatchDoubleClick.Reset();
                        stopwatchDoubleClick.Start();
                    }
                }
                else
                {
                    stopwatchDoubleClick.Reset();
                    stopwatchDoubleClick.Start();
                }

                // Stored for every left click, so the next click is compared with the most recent
                // one, whatever its result.
                lastHitTestInfo = info;
            }
        }

        /// <summary>
        /// Returns false for a mouse-down on the checkbox cell of a row that is already part of the
        /// selection, and true for every other mouse-down.
        /// </summary>
        private bool mDataGridView_DataGridViewMouseDownEvent(MouseEventArgs e)
        {
            DataGridView.HitTestInfo info = mDataGridView.HitTest(e.X, e.Y);

            if (info.Type == DataGridViewHitTestType.Cell && info.RowIndex >=0 && info.RowIndex < mDataGridView.Rows.Count &&
               info.ColumnIndex == this.mDataGridView.Columns.IndexOf(checkBoxColumn) &&
                mDataGridView.SelectedRows != null && mDataGridView.SelectedRows.Contains(mDataGridView.Rows[info.RowIndex]))
            {
                // do not try to check selected rows
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts every mouse-up by always returning true.
        /// </summary>
        private bool mDataGridView_DataGridViewMouseUpEvent(MouseEventArgs e)
        {            
            return true;
        }

        private void mDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Header cells have RowIndex -1 and are skipped, so the handler only ever receives
            // real rows.
            if (DGV_RowFormattingEvent != null && e.RowIndex >= 0)
            {
                DGV_RowFormattingEvent(e, (mDataGridView.Rows[e.RowIndex]));
            }
        }

        /// <summary>
        /// Stores the sorted column's name and the SortOrder in lower case, for example "ascending"
        /// or "descending". BuildGridColumns and SortUpdate read these back to restore the sort.
        /// </summary>
        private void mDataGridView_Sorted(object sender, EventArgs args)
        {
            Save_DataGridView_Sorting("calc_SortingColumnName", mDataGridView.SortedColumn.Name, 
                "calc_SortingColumnType", mDataGridView.SortOrder.ToString().ToLowerInvariant());
        }

        private void MenuSubItemResetColumnWidth(object sender, EventArgs e)
        {
            ResetColumnWidthToDefault();
        }

        private void MenuSubItemResetColumnOrder(object sender, EventArgs e)
        {
            ResetColumnOrderToDefault();
        }

        /// <summary>
        /// A right click on a column header shows a small menu for resetting column widths or
        /// column order. The mouse X in the event is relative to the header cell, so the header's
        /// offset from GetColumnHeaderMousePosition is added to place the menu under the cursor.
        /// </summary>
        private void mDataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ContextMenu contextMenu = new ContextMenu();
                contextMenu.MenuItems.Add(MultiLanguageUtil.TranslateStringID("Form_Dialog_LoadBlank_ResetColumnWidth", "Reset width of columns to autosize"), MenuSubItemResetColumnWidth);
                contextMenu.MenuItems.Add(MultiLanguageUtil.TranslateStringID("Form_Dialog_LoadBlank_ResetColumnOrder", "Reset order of columns to default"), MenuSubItemResetColumnOrder);

                int columnHeaderMousePosition = base.GetColumnHeaderMousePosition(e.ColumnIndex);

                contextMenu.Show(this, new Point(e.X + columnHeaderMousePosition, e.Y));
            }
        }

        /// <summary>
        /// Saves widths only when the change does not happen during an automatic sizing pass, so
        /// code-driven resizes in the Begin/End brackets are not stored as user choices.
        /// </summary>
        private void mDataGridView_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            string columnName = e.Column.Name;

            if (!CustomDataGridView.AutomaticSizeChanged.IsInAutosize())
            {
                base.SaveColumnWidth(e.Column.Name, e.Column.Width);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Forwards the base class's grid update to GridUpdateEvent subscribers; without a
        /// subscriber it does nothing.
        /// </summary>
        protected override void GridUpdate()
        {
            if (GridUpdateEvent != null)
            {
                GridUpdateEvent();
            }
        }

        /// <summary>
        /// Reapplies the saved sort column and direction and then reports the current selection.
        /// Nothing is done when no settings object is present.
        /// </summary>
        public void SortUpdate()
        {
            if (mProperties != null)
            {
                string sortingColumn = mProperties.GetValue("calc_SortingColumnName") != null ? (string)mProperties.GetValue("calc_SortingColumnName") : string.Empty;
                string sortingColumnOrder = mProperties.GetValue("calc_SortingColumnType") != null ? (string)mProperties.GetValue("calc_SortingColumnType") : string.Empty;
                InitializeDataGridViewSorting(sortingColumn, sortingColumnOrder);
                if (BlankSelectedEvent != null)
                {
                    BlankSelectedEvent(SelectedObjects);
                }
            }
        }

        /// <summary>
        /// Gives ResetColumnOrderToDefault_Custom the default order by column name. The checkbox
        /// column is not listed, since it is kept in front and cannot be reordered.
        /// </summary>
        private void ResetColumnOrderToDefault()
        {
            ArrayList custOrder = new ArrayList();
            custOrder.Add("calc_columnName");
            custOrder.Add("calc_columnExtID");
            custOrder.Add("calc_columnCharge");
            custOrder.Add("calc_columnBlankType");
            custOrder.Add("calc_columnMaterial");
            custOrder.Add("calc_columnColor");
            custOrder.Add("calc_columnHeight");
            custOrder.Add("calc_columnFixture");
            custOrder.Add("calc_columnMachinetool");
            custOrder.Add("calc_columnTimeStamp");
            custOrder.Add("calc_columnPath");

            ResetColumnOrderToDefault_Custom(custOrder);
        }

        /// <summary>
        /// Returns the Tag of the row at the given display index, or null for an index out of range
        /// or a disposed grid.
        /// </summary>
        public object GetModelObject(int index)
        {
            object mObject = null;

            if (mDataGridView != null && index >= 0 && index < mDataGridView.Rows.Count)
            {
                mObject = mDataGridView.Rows[index].Tag;
            }
            return mObject;
        }

        /// <summary>
        /// Builds a new list from the row Tags in display order, skipping rows without a Tag, so
        /// changing the returned list does not change the grid.
        /// </summary>
        public List<CalculationInstance> Objects
        {
            get
            {
                List<CalculationInstance> calcInstances = new List<CalculationInstance>();

                if (mDataGridView != null && mDataGridView.Rows != null && mDataGridView.Rows.Count > 0)
                {
                    foreach (DataGridViewRow row in mDataGridView.Rows)
                    {
                        if (row != null)
                        {
                            object modelObject = row.Tag;

                            if (modelObject != null)
                            {
                                calcInstances.Add((modelObject as CalculationInstance));
                            }
                        }
                    }
                }
                return calcInstances;
            }
        }

        /// <summary>
        /// Collects the instances of rows whose checkbox cell is true; the cast to bool relies on
        /// every row's checkbox having been set, as InsertCalculationInstance does.
        /// </summary>
        public List<CalculationInstance> CheckedObjects
        {
            get
            {
                List<CalculationInstance> calcInstances = new List<CalculationInstance>();

                if (mDataGridView != null && mDataGridView.Rows != null && mDataGridView.Rows.Count > 0)
                {
                    foreach (DataGridViewRow row in mDataGridView.Rows)
                    {
                        if (row != null)
                        {
                            bool check = (bool)row.Cells[this.mDataGridView.Columns.IndexOf(checkBoxColumn)].Value;
                            object modelObject = row.Tag;

                            if (check && modelObject != null)
                            {
                                calcInstances.Add((modelObject as CalculationInstance));
                            }
                        }
                    }
                }
                return calcInstances;
            }
        }

        /// <summary>
        /// Returns false at once when no row is checked at all; otherwise it reads that row's
        /// checkbox cell. Any exception while reading is turned into false.
        /// </summary>
        public bool IsObjectChecked(int rowIndex)
        {
            try
            {
                List<CalculationInstance> checkedObjects = this.CheckedObjects;

                if (checkedObjects == null || checkedObjects.Count == 0)
                    return false;

                if (mDataGridView != null && mDataGridView.Rows.Count > 0 &&
                    rowIndex < mDataGridView.Rows.Count && (bool)mDataGridView.Rows[rowIndex].Cells[this.mDataGridView.Columns.IndexOf(checkBoxColumn)].Value)
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Built from the grid's SelectedRows collection, so the order follows that collection
        /// rather than the display order; this list is what BlankSelectedEvent sends.
        /// </summary>
        public List<CalculationInstance> SelectedObjects
        {
            get
            {
                List<CalculationInstance> calcInstances = new List<CalculationInstance>();

                if (mDataGridView != null && mDataGridView.Rows != null && mDataGridView.Rows.Count > 0 && mDataGridView.SelectedRows != null && mDataGridView.SelectedRows.Count > 0)
                {
                    foreach (DataGridViewRow row in mDataGridView.SelectedRows)
                    {
                        if (row != null)
                        {
                            object modelObject = row.Tag;

                            if (modelObject != null)
                            {
                                calcInstances.Add((modelObject as CalculationInstance));
                            }
                        }
                    }
                }
                return calcInstances;
            }
        }

        /// <summary>
        /// Selects the row in first display position, which depends on the current sort, after
        /// clearing the selection, then notifies listeners. With no rows the selection is only
        /// cleared and no notification is sent.
        /// </summary>
        public void SelectFirstEntry()
        {
            if (mDataGridView != null)
            {
                mDataGridView.ClearSelection();

                if (mDataGridView.Rows != null && mDataGridView.Rows.Count > 0)
                {
                    mDataGridView.Rows[0].Selected = true;

                    if (BlankSelectedEvent != null)
                    {
                        BlankSelectedEvent(SelectedObjects);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the selection and notifies listeners with an empty list.
        /// </summary>
        public void ClearSelection()
        {
            if (mDataGridView != null)
            {
                mDataGridView.ClearSelection();

                if (BlankSelectedEvent != null)
                {
                    BlankSelectedEvent(SelectedObjects);
                }
            }
        }

        /// <summary>
        /// Finds the first row whose instance has the same DateDirectory and adds it to the
        /// selection; rows already selected stay selected. Only the select case is acted on, and a
        /// call with false does not deselect. The search reads calcInstance.DateDirectory, so the
        /// argument must not be null.
        /// </summary>
        public void SelectDataRow(CalculationInstance calcInstance, bool select)
        {
            if (mDataGridView != null && mDataGridView.Rows.Count > 0)
            {
                for (int i = 0; i < mDataGridView.Rows.Count; i++)
                {
                    object modelObject = GetModelObject(i);

                    if (modelObject != null)
                    {
                        CalculationInstance ci = modelObject as CalculationInstance;

                        if (ci != null && ci.DateDirectory.Equals(calcInstance.DateDirectory))
                        {
                            mDataGridView.Rows[i].Selected = true;
                            if (BlankSelectedEvent != null)
                            {
                                BlankSelectedEvent(SelectedObjects);
                            }
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Redraws the grid, which formats the cells again, so DGV_RowFormattingEvent handlers can
        /// restyle rows after their instances change.
        /// </summary>
        public void RefreshList()
        {
            if (mDataGridView == null)
                return;

            mDataGridView.Refresh();
        }

        #endregion

        #region IDispose
        /// <summary>
        /// The mHasBeenDisposed flag makes a second call return at once, so the base class is
        /// disposed only once. Subscribers of the two blank events are removed one by one from
        /// their invocation lists. Once disposal finishes, mDataGridView is null, which is why most
        /// public methods here check it before use.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (mHasBeenDisposed)
                return;

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                } // class specific

                //Unregister all event handler
                if (BlankSelectedEvent != null)
                {
                    foreach (BlankSelectedEventHandler item in BlankSelectedEvent.GetInvocationList())
                        BlankSelectedEvent -= item;
                }

                if (BlankDblClickedEvent != null)
                {
                    foreach (BlankDblClickedEventHandler item in BlankDblClickedEvent.GetInvocationList())
                        BlankDblClickedEvent -= item;
                }

                // The grid is disposed and the field set to null; later calls to the guarded
                // methods then do nothing.
                if (mDataGridView != null)
                {
                    mDataGridView.SelectionChanged -= new EventHandler(mDataGridView_SelectionChanged);
                    mDataGridView.Dispose();
                    mDataGridView = null;
                }
            }

            mHasBeenDisposed = true;

            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code

        private void InitializeComponent()
        {
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PartDataGridView";
            this.Size = new System.Drawing.Size(152, 152);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Container for designer-created components; Dispose disposes it when it is set.
        /// </summary>
        private IContainer components;
        #endregion

    }
}
