/*
 * Static helpers that size, position, measure and restyle Windows Forms controls. Several methods
 * walk a control tree depth-first through Controls and change matching children. Grid column
 * widths are found by measuring text with a Graphics taken from a throwaway Bitmap, and widths
 * only grow up to caller-given limits. TableLayoutPanel rows and columns are hidden by hiding
 * their cell controls and collapsing their style to zero, and GetControlAbsoluteHeight relies on
 * that collapse when it adds up container heights through GetTableAbsoluteHeight,
 * GetGroupBoxHeight and GetTabControlHeight. The static groupBoxHeight and groupBoxWidth fields
 * keep the last measured group box border size, shared by every caller.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

#endregion

namespace landaRex
{
    /// <summary>
    /// Provides utility methods for Windows Forms controls.
    /// </summary>
    public class ControlUtil
    {
        /// <summary>
        /// Last border-and-caption height measured by GetGroupBoxHeight; a call with a null box
        /// returns this value, so it stays 0 until a real group box has been measured once.
        /// </summary>
        private static int groupBoxHeight;
        /// <summary>
        /// Last border width computed by GetGroupBoxWidth, overwritten on each call to it.
        /// </summary>
        private static int groupBoxWidth;

        /// <summary>
        /// Calculate the size of an object based on a new size and the design time scale size, saved in the owner
        /// </summary>
        /// <param name="designTimeScaleDimensions"></param>
        /// <param name="owner"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static SizeF GetScaledSize(SizeF designTimeScaleDimensions, Form owner, SizeF value)
        {
            // A null owner gives a 1x1 size, not the unscaled value.
            if (owner == null)
            {
                return new SizeF(1.0F, 1.0F);
            }

            // AutoScaleDimensions is the owner's current scale base, for example a font-based 7x15
            // on a large-font system against a design-time 6x13.
            var scale = owner.AutoScaleDimensions;
            // Exact float equality is used, so an unchanged scale returns the value untouched
            // without any rounding drift.
            if (scale.Width == designTimeScaleDimensions.Width
                && scale.Height == designTimeScaleDimensions.Height)
            {
                return value;
            }

            // Worked example: design 6x13, runtime 7x15, value 120x26 gives 120/6=20 and 26/13=2,
            // so the result is 20*7 by 2*15 = 140x30.
            var scaleWidth = value.Width / designTimeScaleDimensions.Width;
            var scaleHeight = value.Height / designTimeScaleDimensions.Height;

            return new SizeF(scaleWidth * scale.Width, scaleHeight * scale.Height);
        }

        /// <summary>
        /// Ensures that a child form (dialog, messagebox etc.) will never be partly displayed outside the
        /// visible area of the application (mainFrame)
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="mainApp"></param>
        public static void SetDialogPosition(Form owner, Form mainApp)
        {
            // Both forms are required; with either one missing the dialog keeps its current
            // location.
            if (owner == null || mainApp == null) return;

            // Gap in pixels kept between the dialog and each inner edge of the main window.
            int distanceToBorder = 40;
            // Cursor.Position is in screen coordinates, the same space as Form.Location, so the
            // values can be compared directly.
            Point cursorPoint = Cursor.Position;

            // Half the dialog size, used to centre the dialog horizontally on the cursor; doubling
            // it later rebuilds the full size, minus one pixel for an odd dimension.
            Size owSize = owner.Size;
            owSize.Width = owSize.Width / 2;
            owSize.Height = owSize.Height / 2;

            // The main window's inner rectangle is its bounds shrunk by its Margin on every side.
            Point appLocation = mainApp.Location;
            appLocation.X = appLocation.X + mainApp.Margin.Left;
            appLocation.Y = appLocation.Y + mainApp.Margin.Top;

            Size appSize = mainApp.Size;
            appSize.Width = appSize.Width - mainApp.Margin.Horizontal;
            appSize.Height = appSize.Height - mainApp.Margin.Vertical;

            // Start position: horizontally centred on the cursor, and moved up by the owner's
            // title bar and border height, so the cursor lands near the top of the client area.
            Point newLocation = new Point(cursorPoint.X - owSize.Width, cursorPoint.Y - ControlUtil.GetTitleBarHeight(owner));
            Point newLocLeft = new Point(cursorPoint.X - owSize.Width, cursorPoint.Y - ControlUtil.GetTitleBarHeight(owner));
            // Estimated bottom-right corner of the dialog at the start position, used for the
            // right and bottom overflow tests.
            Point newLocRight = new Point(cursorPoint.X + owSize.Width, cursorPoint.Y + owSize.Height * 2 - ControlUtil.GetTitleBarHeight(owner));

            // outside left?
            if (newLocLeft.X < appLocation.X + distanceToBorder)
            {
                // The left test runs first, so a dialog wider than the main window is aligned to
                // the left edge.
                newLocation.X = appLocation.X + distanceToBorder;
            }
            // outside right?
            else if (newLocRight.X > appLocation.X + appSize.Width - distanceToBorder)
            {
                // Right edge placed distanceToBorder inside the window; example: window X=0 width
                // 1000, dialog 400 wide, cursor X=900 gives right corner 1100 > 960, so X =
                // 1000-400-40 = 560.
                newLocation.X = appLocation.X + appSize.Width - (owSize.Width * 2) - distanceToBorder;
            }

            // outside top?
            if (newLocLeft.Y < appLocation.Y + distanceToBorder)
            {
                // The top test likewise wins over the bottom test when the dialog is taller than
                // the window.
                newLocation.Y = appLocation.Y + distanceToBorder;
            }
            // outside bottom?
            else if (newLocRight.Y > appLocation.Y + appSize.Height - distanceToBorder)
            {
                // Bottom edge placed distanceToBorder above the window's inner bottom, in the same
                // way as the right edge.
                newLocation.Y = appLocation.Y + appSize.Height - (owSize.Height * 2) - distanceToBorder;
            }

            // Only the location changes; the dialog's size is not touched.
            owner.Location = newLocation;
        }

        /// <summary>
        /// Sets the margin of every NumericUpDown in the control and its children (recursively).
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="size"></param>
        public static void AdjustNumericUpDownMargins(Control ctrl, int size)
        {
            if (ctrl == null) return;

            // Exact type comparison, so classes derived from NumericUpDown keep their margin.
            if (ctrl.GetType() == typeof(NumericUpDown))
            {
                ((NumericUpDown)ctrl).Margin = new Padding(size);
            }

            // Recursion also visits the NumericUpDown's own inner child controls.
            foreach (Control c in ctrl.Controls)
            {
                AdjustNumericUpDownMargins(c, size);
            }
        }

        /// <summary>
        ///     Initialize Size of TableLayoutPanel with utmost picturebox
        /// </summary>
        /// <param name="CustomTableLayoutPanel"></param>
        /// <param name="pictureBox"></param>
        public static void InitializeOperationImage(TableLayoutPanel CustomTableLayoutPanel, PictureBox pictureBox)
        {
            if (CustomTableLayoutPanel == null || pictureBox == null) return;
            // Without an image there is nothing to size the box from, so the layout is left as it
            // is.
            if (pictureBox.Image == null) return;

            // Two extra pixels leave room for the one-pixel FixedSingle border on each side; a
            // 32x32 image gives a 34x34 box.
            Size graphicSize = new Size(pictureBox.Image.Width + 2, pictureBox.Image.Height + 2);

            // Equal minimum and maximum sizes pin the box, so layout panels cannot stretch or
            // shrink it.
            pictureBox.MaximumSize = graphicSize;
            pictureBox.MinimumSize = graphicSize;
            pictureBox.Size = graphicSize;
            // Only the first row is resized, to the box height plus 4 pixels (38 for a 32x32
            // image).
            if (CustomTableLayoutPanel.RowCount > 0)
            {
                CustomTableLayoutPanel.RowStyles[0] = new RowStyle(SizeType.Absolute, graphicSize.Height + 4);
            }

            // CenterImage draws the image at native size inside the fixed box, with no scaling.
            pictureBox.BorderStyle = BorderStyle.FixedSingle;
            pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
        }

        /// <summary>
        /// Checks the container and the container's children (recursively) if there's a control of the given control type.
        /// </summary>
        /// <param name="ctrlContainer">control container</param>
        /// <param name="ctrlType">control type</param>
        /// <returns></returns>
        public static bool ContainsControlType(Control ctrlContainer, Type ctrlType)
        {
            if (ctrlContainer != null && ctrlType != null)
            {
                // Exact type match on the container itself first, then depth-first into children;
                // the search stops at the first hit.
                if (ctrlContainer.GetType() == ctrlType)
                {
                    return true;
                }

                foreach (Control ctrlChild in ctrlContainer.Controls)
                {
                    if (ContainsControlType(ctrlChild, ctrlType))
                    {
                        return true;
                    }
                }
            }

            // False is returned for a null container or type, and when no control in the tree
            // matches.
            return false;
        }

        /// <summary>
        /// Returns the first control of the specified type if it exists, otherwise null.
        /// </summary>
        /// <param name="ctrlContainer"></param>
        /// <param name="ctrlType"></param>
        /// <returns></returns>
        public static Control GetFirstControlOfType(Control ctrlContainer, Type ctrlType)
        {
            if (ctrlContainer != null && ctrlType != null)
            {
                // The container itself is returned when it already has the requested type.
                if (ctrlContainer.GetType() == ctrlType)
                {
                    return ctrlContainer;
                }

                // Pre-order search in Controls order, so a match in an earlier child's subtree
                // wins over a direct match in a later child.
                foreach (Control ctrlChild in ctrlContainer.Controls)
                {
                    Control ctrlTemp = GetFirstControlOfType(ctrlChild, ctrlType);
                    if (ctrlTemp != null)
                    {
                        return ctrlTemp;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Widens header columns so their word-wrapped header text fits; columns named in
        /// dictionaryWidth are skipped whatever value they map to, unless that value is -1.
        /// </summary>
        public static void InitializeDataGridViewColumnWidth(DataGridView gridView, int minColumnWidth, int maxColumnWidth, int addColumnWidth, SortedDictionary<string, int> dictionaryWidth)
        {
            if (gridView == null || dictionaryWidth == null) return;

            int width = -1;

            foreach (DataGridViewColumn col in gridView.Columns)
            {
                // Reset for each column so an earlier column's value does not carry over.
                width = -1;
                if (dictionaryWidth != null)
                {
                    // TryGetValue sets width to 0 on a miss, hence the reset to -1 just below.
                    bool ret = dictionaryWidth.TryGetValue(col.Name, out width);
                    if (!ret)
                    {
                        width = -1;
                    }
                }
                if (width == -1)
                {
                    // The Bitmap only supplies a Graphics object for MeasureString; both are
                    // disposed at the end of each column.
                    using (Bitmap bmp = new Bitmap(col.Width, gridView.ColumnHeadersHeight))
                    using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bmp))
                    {
                        // Spaces become line breaks, so the measured width is that of the longest
                        // word, the way the header looks when it wraps one word per line.
                        string ss = col.HeaderText.Replace(' ', '\n');
                        int need = (int)graphics.MeasureString(ss, gridView.Font).Width + addColumnWidth;
                        int current = col.Width;
                        // Columns are only widened, never narrowed, and the min/max clamp applies
                        // only when a widening is needed.
                        if (need > current)
                        {
                            // Example: min 50, max 200, add 10, text measures 35 with the column
                            // at 40, so need is 45 > 40 and the column is set to 50.
                            if (need < minColumnWidth)
                            {
                                col.Width = minColumnWidth;
                            }
                            else if (need > maxColumnWidth)
                            {
                                col.Width = maxColumnWidth;
                            }
                            else
                            {
                                col.Width = need;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives a width of minWidthHeader to columns whose dictionary value is -1, that exist in
        /// the grid, and whose width is currently 0.
        /// </summary>
        public static void InitializeDataGridViewMinWidth(DataGridView mDataGridView, SortedDictionary<string, int> dictionaryWidth, int minWidthHeader)
        {
            if (mDataGridView == null || dictionaryWidth == null) return;

            int width = -1;
            foreach (string s in dictionaryWidth.Keys)
            {
                width = -1;
                // The key comes from the dictionary's own Keys, so the lookup finds it and width
                // holds the stored value.
                bool ret = dictionaryWidth.TryGetValue(s, out width);
                if (!ret)
                {
                    width = -1;
                }
                // Columns.Contains is checked before the name indexer is used, so keys without a
                // matching grid column are skipped.
                if (width == -1 && mDataGridView.Columns.Contains(s) && mDataGridView.Columns[s].Width == 0)
                {
                    mDataGridView.Columns[s].Width = minWidthHeader;
                }
            }
        }

        /// <summary>
        /// inserts new text value and adjusts column width if neccessary
        /// </summary>
        /// <param name="gridView"></param>
        /// <param name="columnID"></param>
        /// <param name="rowIndex"></param>
        /// <param name="stringValue"></param>
        /// <param name="addToTextWidth"></param>
        /// <param name="maxWidth"></param>
        /// <param name="autoSize"></param>
        public static void InsertDataCellAdjustColumnWidth(DataGridView gridView, string columnID, int rowIndex, object stringValue, int addToTextWidth, int maxWidth, bool autoSize = true)
        {
            // rowIndex must lie in 0..RowCount-1, and a null value or grid ends the call without
            // writing anything.
            if (gridView == null || stringValue == null || rowIndex < 0 || rowIndex > gridView.RowCount - 1) return;

            // Columns are found by Name; the break below stops after the first match, so duplicate
            // names only affect the first such column.
            foreach (DataGridViewColumn col in gridView.Columns)
            {
                if (col.Name == columnID)
                {
                    // The Bitmap exists only to obtain a Graphics object for measuring.
                    using (Bitmap bmp = new Bitmap(col.Width, gridView.Rows[rowIndex].Height))
                    using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bmp))
                    {
                        // Only string, DateTime and bool values, matched by exact type, are
                        // written into the cell; any other type leaves the cell unchanged but is
                        // still measured through ToString below.
                        if (stringValue.GetType() == typeof(string))
                        {
                            gridView[col.Index, rowIndex].Value = (string)stringValue;
                        }
                        else if (stringValue.GetType() == typeof(DateTime))
                        {
                            gridView[col.Index, rowIndex].Value = (DateTime)stringValue;
                        }
                        else if (stringValue.GetType() == typeof(bool))
                        {
                            gridView[col.Index, rowIndex].Value = (bool)stringValue;
                        }

                        int need = 0;

                        // With autoSize false the value is written and the column width is left
                        // alone.
                        if (autoSize)
                        {
                            // Example: text measuring 118 plus addToTextWidth 12 gives need 130; a
                            // 100-wide column with maxWidth 250 becomes 130, and with maxWidth 120
                            // it becomes 120.
                            need = (int)graphics.MeasureString(stringValue.ToString(), gridView.Font).Width + addToTextWidth;
                            // The column only grows; shorter values never narrow it.
                            if (need > col.Width)
                            {
                                if (need < maxWidth)
                                {
                                    col.Width = need;
                                }
                                else
                                {
                                    col.Width = maxWidth;
                                }
                            }
                        }

                        // Leaves the column loop after the first matching column; the using blocks
                        // still dispose the Graphics and Bitmap.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// adjust the utmost right column width of a datagridview to fill the view
        /// </summary>
        /// <param name="gridView"></param>
        /// <param name="maxTextWidth"></param>
        /// <param name="smallDiffFactor"></param>
        /// <param name="lastColumnOptimalWidth"></param>
        /// <param name="lastColumn"></param>
        public static void AdjustRightColumnWidthToView(DataGridView gridView, int maxTextWidth, int smallDiffFactor, int lastColumnOptimalWidth, DataGridViewColumn lastColumn)
        {
            if (gridView == null || lastColumn == null) return;

            // Width the visible columns need, plus one pixel.
            int widthColumnViewMissing = gridView.Columns.GetColumnsWidth(DataGridViewElementStates.Visible) + 1;
            if (gridView.RowHeadersVisible)
            {
                // The row header strip takes horizontal space too when shown.
                widthColumnViewMissing += gridView.RowHeadersWidth;
            }
            // Total height of visible rows plus the header, compared with the grid height to see
            // whether rows overflow.
            int heightViewMissing = gridView.Rows.GetRowsHeight(DataGridViewElementStates.Visible);
            if (gridView.ColumnHeadersVisible)
            {
                heightViewMissing += gridView.ColumnHeadersHeight;
            }
            // When the rows are taller than the grid a vertical scrollbar takes width from the
            // columns, so its width is added to what is needed.
            if (gridView.Height < heightViewMissing) //recalculate according to vertical scrollbar
            {
                widthColumnViewMissing += SystemInformation.VerticalScrollBarWidth;
            }

            // Free space is given to the last column minus smallDiffFactor; example: grid 800,
            // needed 700, factor 2 makes the last column 98 wider.
            if (gridView.Width > widthColumnViewMissing)
            {
                int plus = gridView.Width - widthColumnViewMissing;
                lastColumn.Width = lastColumn.Width + plus - smallDiffFactor;
            }
            else if (gridView.Width < widthColumnViewMissing) // make last column smaller if no more free place in view
            {
                // Overflow is taken from the last column, but not below lastColumnOptimalWidth.
                int minus = widthColumnViewMissing - gridView.Width;
                // Example: last column 300, overflow 150, factor 2 gives 148; with optimal width
                // 120 it becomes 148, with optimal width 200 it is set to 200 instead.
                if (lastColumnOptimalWidth < lastColumn.Width - minus - smallDiffFactor)
                {
                    lastColumn.Width = lastColumn.Width - minus - smallDiffFactor;
                }
                else
                {
                    // This branch can also widen the column when it is currently narrower than the
                    // optimal width.
                    lastColumn.Width = lastColumnOptimalWidth;
                }
            }
        }

        /// <summary>
        /// Hides or shows one row by switching its cell controls and setting an absolute row height
        /// of defHeight or 0; the row's earlier SizeType is not kept.
        /// </summary>
        public static void SetTableRowVisibility(TableLayoutPanel table, int row, float defHeight, bool visible)
        {
            // Only the upper bound of row is checked against RowCount.
            if(table != null && table.RowCount > row)
            {
                for(int c = 0; c < table.ColumnCount; c++)
                {
                    // Empty cells return null and are skipped.
                    Control ctrl = table.GetControlFromPosition(c, row);
                    if(ctrl != null)
                    {
                        ctrl.Visible = visible;
                    }
                }
                if(visible)
                {
                    table.RowStyles[row] = new RowStyle(SizeType.Absolute, defHeight);
                }
                else
                {
                    // A zero absolute height collapses the row; GetControlAbsoluteHeight and
                    // GetTableAbsoluteHeight then count it as 0.
                    table.RowStyles[row] = new RowStyle(SizeType.Absolute, 0);
                }
            }
        }

        /// <summary>
        /// Like SetTableRowVisibility, but the row becomes a 100 percent row when shown, sharing
        /// leftover space with any other percent rows, and 0 percent when hidden.
        /// </summary>
        public static void SetTableRowVisibilityFullPercent(TableLayoutPanel table, int row, bool visible)
        {
            if (table != null && table.RowCount > row)
            {
                for (int c = 0; c < table.ColumnCount; c++)
                {
                    Control ctrl = table.GetControlFromPosition(c, row);
                    if (ctrl != null)
                    {
                        ctrl.Visible = visible;
                    }
                }
                if (visible)
                {
                    table.RowStyles[row] = new RowStyle(SizeType.Percent, 100F);
                }
                else
                {
                    table.RowStyles[row] = new RowStyle(SizeType.Percent, 0F);
                }
            }
        }

        /// <summary>
        /// Column counterpart of SetTableRowVisibility: cell controls switch visibility and the
        /// column gets an absolute width of defWidth or 0.
        /// </summary>
        public static void SetTableColumnVisibility(TableLayoutPanel table, int column, float defWidth, bool visible)
        {
            if (table != null && table.ColumnCount > column)
            {
                for (int r = 0; r < table.RowCount; r++)
                {
                    Control ctrl = table.GetControlFromPosition(column, r);
                    if (ctrl != null)
                    {
                        ctrl.Visible = visible;
                    }
                }
                if (visible)
                {
                    table.ColumnStyles[column] = new ColumnStyle(SizeType.Absolute, defWidth);
                }
                else
                {
                    table.ColumnStyles[column] = new ColumnStyle(SizeType.Absolute, 0);
                }
            }
        }

        /// <summary>
        /// Set all row style heights in a TableLayoutPanel (depending on height given)
        /// </summary>
        /// <param name="table"></param>
        /// <param name="height"></param>
        public static void AdjustAbsTableRows(TableLayoutPanel table, float height)
        {
            if (table != null)
            {
                for (int r = 0; r < table.RowCount; r++)
                {
                    // Only absolute rows are overwritten; percent and auto-size rows keep their
                    // styles. Example: styles Absolute 20, Percent 50, Absolute 30 with height 25
                    // become Absolute 25, Percent 50, Absolute 25.
                    if (table.RowStyles[r].SizeType == SizeType.Absolute)
                    {
                        // This also brings back rows collapsed to 0 by SetTableRowVisibility,
                        // giving them the new height.
                        table.RowStyles[r] = new RowStyle(SizeType.Absolute, height);
                    }
                }
            }
        }

        /// <summary>
        /// Set all column style widths in a TableLayoutPanel (depending on width given)
        /// </summary>
        /// <param name="table"></param>
        /// <param name="width"></param>
        public static void AdjustAbsTableColumns(TableLayoutPanel table, float width)
        {
            if (table != null)
            {
                for (int c = 0; c < table.ColumnCount; c++)
                {
                    // Only absolute columns get the new width; percent and auto-size columns keep
                    // theirs, and zero-width hidden columns reappear at the new width.
                    if (table.ColumnStyles[c].SizeType == SizeType.Absolute)
                    {
                        table.ColumnStyles[c] = new ColumnStyle(SizeType.Absolute, width);
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 for a null form.
        /// </summary>
        public static int GetTitleBarHeight(Form owner)
        {
            if (owner == null) return 0;
            // Outer height minus client height, so the value covers the title bar plus the top and
            // bottom borders; the dialog positioning uses it as the title bar offset.
            int titleBarHeight = owner.Height - owner.ClientSize.Height;

            return titleBarHeight;
        }

        public static int GetTabControlHeight(TabControl p)
        {
            // Outer height minus display area gives the tab strip and borders, to which the margin
            // and the tab caption's vertical Padding.Y are added; p must not be null.
            int height = p.Height - p.DisplayRectangle.Height + p.Margin.Vertical + p.Padding.Y;

            return height;
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Parnterprojekt, no resources for refactoring.")]
        public static int GetGroupBoxHeight(GroupBox p)
        {
            // A null box returns the last measured value, 0 if none has been measured yet.
            if (p == null) return groupBoxHeight;

            //to protect from hiding the group box will be hidden in a tablelayoutpanel
            Control ctrl = p.Parent;
            // -1 marks that the box was not found in a table cell, so it is not re-added
            // afterwards.
            int row = -1;
            int col = -1;
            // When the box sits in a TableLayoutPanel its cell is located and the box is detached,
            // so its height can be set freely and it can go back into the same cell.
            if (ctrl != null && CommonUtil.IsFromBaseType(typeof(TableLayoutPanel), ctrl))
            {
                TableLayoutPanel ownerTable = ctrl as TableLayoutPanel;
                for (int r = 0; r < ownerTable.RowCount; r++)
                {
                    if (ownerTable.RowStyles.Count >= r)
                    {
                        for (int c = 0; c < ownerTable.ColumnCount; c++)
                        {
                            if (ownerTable.ColumnStyles.Count >= c)
                            {
                                Control ctrlPos = ownerTable.GetControlFromPosition(c, r);

                                if (ctrlPos != null && ctrlPos.Equals(p))
                                {
                                    row = r;
                                    col = c;
                                    // Setting both counters to their limits ends the inner and
                                    // outer loops right after the match.
                                    r = ownerTable.RowCount;
                                    c = ownerTable.ColumnCount;
                                    ownerTable.Controls.Remove(p);
                                }
                            }
                        }
                    }
                }
            }
            // The fixed height of 100 only makes DisplayRectangle current; the box keeps this
            // height after the call.
            p.Height = 100;
            // Example: height 100, display height 81, margin 3+3 and padding 3+3 give 19 + 6 + 6 =
            // 31, stored in the shared field.
            groupBoxHeight = p.Height - p.DisplayRectangle.Height + p.Margin.Vertical + p.Padding.Vertical;
            if (ctrl != null && CommonUtil.IsFromBaseType(typeof(TableLayoutPanel), ctrl) && row >= 0 && col >= 0)
            {
                TableLayoutPanel ownerTable = ctrl as TableLayoutPanel;
                // Re-inserted at the remembered column and row; its original height is not
                // restored.
                ownerTable.Controls.Add(p, col, row);
            }

            return groupBoxHeight;
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Parnterprojekt, no resources for refactoring.")]
        public static int GetGroupBoxWidth(GroupBox p = null)
        {
            // Unlike GetGroupBoxHeight, a null argument measures a new unparented GroupBox with
            // default margin and padding instead of returning the stored value.
            if (p == null) p = new GroupBox();
            //to protect from hiding the group box will be hidden in a tablelayoutpanel
            Control ctrl = p.Parent;
            int row = -1;
            int col = -1;
            // Same detach, measure and re-add sequence as GetGroupBoxHeight, applied to width.
            if (ctrl != null && CommonUtil.IsFromBaseType(typeof(TableLayoutPanel), ctrl))
            {
                TableLayoutPanel ownerTable = ctrl as TableLayoutPanel;
                for (int r = 0; r < ownerTable.RowCount; r++)
                {
                    if (ownerTable.RowStyles.Count >= r)
                    {
                        for (int c = 0; c < ownerTable.ColumnCount; c++)
                        {
                            if (ownerTable.ColumnStyles.Count >= c)
                            {
                                Control ctrlPos = ownerTable.GetControlFromPosition(c, r);

                                if (ctrlPos != null && ctrlPos.Equals(p))
                                {
                                    row = r;
                                    col = c;
                                    r = ownerTable.RowCount;
                                    c = ownerTable.ColumnCount;
                                    ownerTable.Controls.Remove(p);
                                }
                            }
                        }
                    }
                }
            }
            // The box keeps the width of 100 after the call.
            p.Width = 100;
            // Border width plus horizontal margin and padding, stored in groupBoxWidth.
            groupBoxWidth = p.Width - p.DisplayRectangle.Width + p.Margin.Horizontal + p.Padding.Horizontal;
            if (ctrl != null && CommonUtil.IsFromBaseType(typeof(TableLayoutPanel), ctrl) && row >= 0 && col >= 0)
            {
                TableLayoutPanel ownerTable = ctrl as TableLayoutPanel;
                ownerTable.Controls.Add(p, col, row);
            }

            return groupBoxWidth;
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Parnterprojekt, no resources for refactoring.")]
        public static float GetControlAbsoluteHeight(Control ctrl, bool onlyMaxChildHeight)
        {
            float returnValue = 0;
            if (ctrl == null) return returnValue;

            float currentMaxChildHeight = 0;
            float newHeight = 0;

            //tablelayoutpanel
            if (CommonUtil.IsFromBaseType(typeof(TableLayoutPanel), ctrl))
            {
                // A table adds the sum of its absolute row heights, then the heights of the
                // controls in its visible cells.
                TableLayoutPanel tempTab = ctrl as TableLayoutPanel;
                if (tempTab != null)
                {
                    newHeight += GetTableAbsoluteHeight(tempTab);
                    // Controls already counted; a control spanning several cells is returned for
                    // each of its cells and must be added once.
                    List<Control> controlSoFar = new List<Control>();
                    for (int r = 0; r < tempTab.RowCount; r++)
                    {
                        // Rows without a matching RowStyle entry are skipped instead of indexed.
                        if (tempTab.RowStyles.Count > r)
                        {
                            // Rows collapsed to an absolute height of 0, as SetTableRowVisibility
                            // does, add no child heights.
                            if (tempTab.RowStyles[r].SizeType != SizeType.Absolute || ((tempTab.RowStyles[r].SizeType == SizeType.Absolute) && tempTab.RowStyles[r].Height != 0))
                            {
                                for (int c = 0; c < tempTab.ColumnCount; c++)
                                {
                                    //tablehelper: (all subcontrols have to be checked)
                                    Control ctrlPos = tempTab.GetControlFromPosition(c, r);
                                    if (ctrlPos != null)
                                    {
                                        bool alreadyTested = false;
                                        foreach (Control ctrlList in controlSoFar)
                                        {
                                            if (ctrlList != null && ctrlPos.Equals(ctrlList))
                                            {
                                                alreadyTested = true;
                                            }
                                        }
                                        if (!alreadyTested)
                                        {
                                            controlSoFar.Add(ctrlPos);
                                            // Table children are measured with false whatever
                                            // value the caller passed.
                                            newHeight += GetControlAbsoluteHeight(ctrlPos, false);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (CommonUtil.IsFromBaseType(typeof(GroupBox), ctrl))
            {
                // Group box border and caption height plus the sum of its children;
                // GetGroupBoxHeight also resizes the box and may detach and re-add it to its
                // table.
                newHeight += GetGroupBoxHeight(ctrl as GroupBox);

                foreach (Control ctrlPos in ctrl.Controls)
                {
                    newHeight += GetControlAbsoluteHeight(ctrlPos, onlyMaxChildHeight);
                }
            }
            else if (CommonUtil.IsFromBaseType(typeof(TabControl), ctrl))
            {
                // A tab control adds its strip height once plus only its tallest page, because
                // only one page shows at a time.
                newHeight += GetTabControlHeight(ctrl as TabControl);

                //tabcontrol height should be calculated based on the height of highest tabpage
                float maxChildHeight = 0;

                foreach (Control ctrlPos in ctrl.Controls)
                {
                    maxChildHeight = Math.Max(maxChildHeight, GetControlAbsoluteHeight(ctrlPos, onlyMaxChildHeight));
                }

                newHeight += maxChildHeight;
            }
            else if (CommonUtil.IsFromBaseType(typeof(TabPage), ctrl))
            {
                // A tab page adds its own margin and padding plus the sum of its children.
                newHeight += ctrl.Margin.Vertical + ctrl.Padding.Vertical;

                foreach (Control ctrlPos in ctrl.Controls)
                {
                    newHeight +=  GetControlAbsoluteHeight(ctrlPos, onlyMaxChildHeight);
                }
            }
            else if (CommonUtil.IsFromBaseType(typeof(Panel), ctrl))
            {
                // TableLayoutPanel and TabPage also derive from Panel in Windows Forms; their
                // branches come before this one, so moving this branch up could change how they
                // are measured.
                newHeight += ctrl.Margin.Vertical + ctrl.Padding.Vertical;

                foreach (Control ctrlPos in ctrl.Controls)
                {
                    newHeight += GetControlAbsoluteHeight(ctrlPos, onlyMaxChildHeight);
                }
            }
            else //others if controls (labels etc. too)
            {
                // A control without children, such as a Label, adds 0 because its own Height is
                // never used; a group box holding only two labels yields just the box's border
                // height.
                foreach (Control ctrlPos in ctrl.Controls)
                {
                    newHeight += GetControlAbsoluteHeight(ctrlPos, onlyMaxChildHeight);
                }
            }

            //if all childs should be added, no maxChildHeight needs to be set
            if (onlyMaxChildHeight)
            {
                currentMaxChildHeight = Math.Max(currentMaxChildHeight, newHeight);
            }
            else
            {
                returnValue += newHeight;
            }

            if (onlyMaxChildHeight)
            {
                returnValue = currentMaxChildHeight;
            }
            
            return returnValue;
        }

        /// <summary>
        /// Sums absolute row heights only; example: Absolute 30, Percent 50, Absolute 0 gives 30.
        /// </summary>
        public static float GetTableAbsoluteHeight(TableLayoutPanel table)
        {
            float returnValue = 0;
            if (table != null)
            {
                for (int r = 0; r < table.RowCount; r++)
                {
                    // RowStyles is indexed for each row below RowCount, so it must hold at least
                    // RowCount entries.
                    if (table.RowStyles[r].SizeType == SizeType.Absolute)
                    {
                        returnValue += table.RowStyles[r].Height;
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Sums absolute column widths only; percent and auto-size columns add 0, and ColumnStyles
        /// must hold at least ColumnCount entries.
        /// </summary>
        public static float GetTableAbsoluteWidth(TableLayoutPanel table)
        {
            float returnValue = 0;
            if (table != null)
            {
                for (int c = 0; c < table.ColumnCount; c++)
                {
                    if (table.ColumnStyles[c].SizeType == SizeType.Absolute)
                    {
                        returnValue += table.ColumnStyles[c].Width;
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Shows all table cell borders for each table with single border style. Intended for test purposes only.
        /// </summary>
        /// <param name="ctrl"></param>
        public static void ShowTableBorders(Control ctrl)
        {
            if (ctrl == null) return;

            // Matches TableLayoutPanel and classes derived directly from it; types further down
            // the inheritance chain are not changed.
            if (ctrl.GetType().Equals(typeof(TableLayoutPanel)) || (ctrl.GetType().BaseType.Equals(typeof(TableLayoutPanel))))
            {
                ((TableLayoutPanel)ctrl).CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            }

            // Recursion continues through the whole tree, so nested tables get borders as well.
            foreach (Control c in ctrl.Controls)
            {
                ShowTableBorders(c);
            }
        }

        /// <summary>
        /// Inserts a row at index, shifting row styles and controls at or below it down by one;
        /// RowStyles is expected to hold one entry per row before the call.
        /// </summary>
        public static void InsertTableRow(TableLayoutPanel panel, int index, RowStyle row)
        {
            if (panel == null || index < 0 || row == null) return;

            // RowCount grows first, so the later checks and loop bounds use the new count.
            panel.RowCount += 1;

            // An index beyond the last row only appends the style; no controls move.
            if (index >= panel.RowCount)
            {
                panel.RowStyles.Add(row);
                return;
            }

            // A placeholder extends RowStyles by one so the copy loop has a target slot at i + 1.
            panel.RowStyles.Add(new RowStyle());
            // Copies from the bottom up so no style is overwritten before it has been moved;
            // example: 3 rows and index 1 give styles[3]=styles[2], styles[2]=styles[1], then the
            // new style at 1.
            for (int i = panel.RowCount - 2; i >= index; i--)
            {
                panel.RowStyles[i + 1] = new RowStyle(panel.RowStyles[i].SizeType, panel.RowStyles[i].Height);
            }

            // Controls in rows at or below index move down one row; SetRow changes positions, not
            // the Controls collection, so the loop can continue.
            foreach (Control ctrl in panel.Controls)
            {
                int r = panel.GetRow(ctrl);
                if (r >= index)
                {
                    panel.SetRow(ctrl, r + 1);
                }
            }
            // The new style takes the slot at index, whose old style was already copied down, so
            // RowStyles keeps one entry per row.
            panel.RowStyles[index] = row;
        }

        public static void InsertButtonImage(Button button, Bitmap bmp)
        {
            if (button == null || bmp == null) return;

            // MakeTransparent changes the passed Bitmap itself, so every other user of the same
            // Bitmap sees the transparent pixels too.
            bmp.MakeTransparent(Color.FromArgb(255, 0, 255));
            // Tag and Text are cleared so the button shows only the centred image.
            button.Tag = "";
            button.Text = "";
            button.Image = bmp;
            button.ImageAlign = ContentAlignment.MiddleCenter;
        }
        public static void InsertButtonImage(RadioButton rButton, Bitmap bmp)
        {
            if (rButton == null || bmp == null) return;

            // Same treatment as the Button overload, applied to a RadioButton.
            bmp.MakeTransparent(Color.FromArgb(255, 0, 255));
            rButton.Tag = "";
            rButton.Text = "";
            rButton.Image = bmp;
            rButton.ImageAlign = ContentAlignment.MiddleCenter;
        }

        public static void SetControlToFixedSize(Control c, Size s)
        {
            if (c == null) return;

            // The chained assignment sets MaximumSize, then MinimumSize, then Size, all to s,
            // which locks the control's size.
            c.Size = c.MinimumSize = c.MaximumSize = s;
        }

        public static void SetControlToFixedHeight(Control c, Size s)
        {
            if (c == null) return;

            // Only the height is fixed; a 0 width in MinimumSize and MaximumSize leaves the width
            // unconstrained.
            c.Size = new Size(c.Width, s.Height);
            c.MinimumSize = c.MaximumSize = new Size(0, s.Height);
        }

        public static void SetControlToFixedWidth(Control c, Size s)
        {
            if (c == null) return;

            // Only the width is fixed; a 0 height in the size limits leaves the height
            // unconstrained.
            c.Size = new Size(s.Width, c.Height);
            c.MinimumSize = c.MaximumSize = new Size(s.Width, 0);
        }

        /// <summary>
        /// creates a tooltip with a delay of 5000ms; this means the tooltip will be destroyed after 5s
        /// </summary>
        /// <returns></returns>
        public static ToolTip CreateCommonToolTip()
        {
            // Delays are in milliseconds: 0.3 s before showing and between tips, 5 s visible;
            // ShowAlways shows tips even when the form is not active.
            return new ToolTip()
            {
                AutoPopDelay = 5000,
                InitialDelay = 300,
                ReshowDelay = 300,
                UseFading = false,
                UseAnimation = false,
                ShowAlways = true
            };
        }

        /// <summary>
        /// set a tooltip for a label containing text
        /// </summary>
        /// <param name="label"></param>
        /// <param name="toolTip"></param>
        /// <param name="color"></param>
        public static void SetToolTipForLongTextInLabels(ref Label label, ref ToolTip toolTip, Color color)
        {
            // toolTip is passed by ref because SetToolTipForLongText creates one when it is null,
            // and the caller gets that instance back.
            if (label == null) return;

            // The text width is measured with the label's own font and compared with the label
            // width.
            Size textSize = TextRenderer.MeasureText(label.Text, label.Font);
            bool ret = SetToolTipForLongText(textSize.Width, label.Width, ref toolTip, color);
            if (!ret)
            {
                // When the text fits, the tip is deactivated and any open tip is hidden.
                toolTip.Hide(label);
            }
            // The text is registered either way, so the tip is ready once a later call reactivates
            // it.
            toolTip.SetToolTip(label, label.Text);
        }

        /// <summary>
        /// set a tooltip for a toolstripstatuslabel containing text
        /// </summary>
        /// <param name="tItem"></param>
        /// <param name="color"></param>
        public static void SetToolTipForLongTextInToolStrips(ref ToolStripStatusLabel tItem, Color color)
        {
            if (tItem == null) return;

            // With AutoToolTip off, the item shows ToolTipText, and an empty string means no tip.
            tItem.AutoToolTip = false;
            // The tip is set to the full text only when the rendered text is wider than the item.
            if (TextRenderer.MeasureText(tItem.Text, tItem.Font).Width > tItem.Width)
            {
                tItem.ToolTipText = tItem.Text;
            }
            else
            {
                tItem.ToolTipText = string.Empty;
            }
        }

        private static bool SetToolTipForLongText(int textWidth, int compWidth, ref ToolTip toolTip, Color color)
        {
            if (toolTip == null)
            {
                // A missing ToolTip is created here; the ref parameter hands it back to the
                // caller.
                toolTip = new ToolTip();
            }
            toolTip.AutoPopDelay = 0; //live as long as control is active/hovered 
            toolTip.InitialDelay = 0;
            toolTip.ReshowDelay = 0;
            toolTip.UseFading = false;
            toolTip.UseAnimation = false;
            toolTip.BackColor = Color.White;
            // Background and text colours are set, but on a default ToolTip they only take effect
            // when it is drawn by the owner.
            toolTip.ForeColor = color;

            // Active switches the whole ToolTip on or off, so a ToolTip shared by several labels
            // follows the last label checked.
            if (textWidth > compWidth)
            {
                toolTip.ShowAlways = true;
                toolTip.Active = true;     
                return true;
            }

            toolTip.ShowAlways = false;
            toolTip.Active = false; 
            return false;
        }

        public static void SetEnableDefaultColors(Control ctrl, bool enable)
        {
            if (ctrl != null)
            {
                // Only colours change; the control's Enabled property is not touched.
                if (enable)
                {
                    ctrl.BackColor = SystemColors.ControlLightLight;
                    ctrl.ForeColor = SystemColors.ControlText;
                }
                else
                {
                    ctrl.BackColor = SystemColors.Control;
                    ctrl.ForeColor = SystemColors.GrayText;
                }
            }
        }

        public static void SetControlFontToBold(Control ctrl)
        {
            if (ctrl == null || ctrl.Font == null) return;

            // The bold font comes from ObjectCache.GetFont; the control keeps its current font
            // when that returns null.
            Font newFont = ObjectCache.GetFont(ctrl.Font, FontStyle.Bold);
            if (newFont != null)
            {
                ctrl.Font = newFont;
            }
        }

        public static void SetControlFontToBold(ToolStripItem ctrl)
        {
            if (ctrl == null || ctrl.Font == null) return;

            // Same as the Control overload, for ToolStripItem, which is not a Control.
            Font newFont = ObjectCache.GetFont(ctrl.Font, FontStyle.Bold);
            if (newFont != null)
            {
                ctrl.Font = newFont;
            }
        }

        public static void SetCheckBoxCheckAlign(Control ctrl, ContentAlignment align)
        {
            if (ctrl == null) return;

            // Only descendants are visited; a CheckBox passed as ctrl itself is not changed.
            foreach (Control c in ctrl.Controls)
            {
                if (c != null)
                {
                    // The is test also matches classes derived from CheckBox, and a matching
                    // CheckBox's own children are not searched.
                    if (c is CheckBox)
                    {
                        (c as CheckBox).CheckAlign = align;
                    }
                    else
                    {
                        SetCheckBoxCheckAlign(c, align);
                    }
                }
            }
        }

        public static void SetRadioButtonCheckAlign(Control ctrl, ContentAlignment align)
        {
            if (ctrl == null) return;

            foreach (Control c in ctrl.Controls)
            {
                if (c != null)
                {
                    // Same walk as SetCheckBoxCheckAlign, matching RadioButton and its subclasses.
                    if (c is RadioButton)
                    {
                        (c as RadioButton).CheckAlign = align;
                    }
                    else
                    {
                        SetRadioButtonCheckAlign(c, align);
                    }
                }
            }
        }

        public static void SetLabelToSeparatorLine(ref Label label, Orientation orientation)
        {
            if (label == null) return;

            if (orientation == Orientation.Horizontal)
            {
                // AutoSize is turned off so the one-pixel height is not replaced by a text-based
                // size.
                label.AutoSize = false;
                label.Height = 1;
                // Left and right anchors stretch the line with its container's width.
                label.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                label.BorderStyle = BorderStyle.None;
                label.BackColor = GraphicsUtil.GroupBoxCaptionColor;
            }       
            else
            {
                // Vertical line: one pixel wide, stretched by top and bottom anchors.
                label.Width = 1;
                label.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
                label.BorderStyle = BorderStyle.None;
                label.BackColor = GraphicsUtil.GroupBoxCaptionColor;
            }
        }

        /// <summary>
        /// switch one splitcontainer orientation and keep the relation of the splitter positions
        /// </summary>
        /// <param name="splitContainer"></param>
        /// <param name="orientation"></param>
        public static void SwitchSplitContainerOrientation(SplitContainer splitContainer, Orientation orientation)
        {
            // A Horizontal orientation stacks the panels, so SplitterDistance is measured along
            // the height; Vertical measures along the width.
            int size = splitContainer.Orientation == Orientation.Horizontal ? splitContainer.Height : splitContainer.Width;
            int splitterDist = splitContainer.SplitterDistance;
            // Ratio rounded to two decimals; the current size must be non-zero. Example: distance
            // 100 of height 300 gives 0.33.
            decimal val = Math.Round((decimal)splitterDist / (decimal)size, 2); //percentage between height and splitterdistance

            splitContainer.Orientation = orientation;

            // The size is read again after the switch because the distance now runs along the
            // other axis.
            int newSize = splitContainer.Orientation == Orientation.Horizontal ? splitContainer.Height : splitContainer.Width;
            // Example: new width 600 times 0.33 gives 198, with the fraction dropped by the int
            // cast.
            int newSplitterDist = (int)((decimal)newSize * val);
            splitContainer.SplitterDistance = newSplitterDist;
        }

        /// <summary>
        /// double buffering avoids flickering during updating controls
        /// </summary>
        /// <param name="ctrl"></param>
        public static void SetDoubleBuffered(Control ctrl)
        {
            // according to http://stackoverflow.com/questions/76993/how-to-double-buffer-net-controls-on-a-form
            // Reflection is used here to be independent from .NET FW version
            // so no this.DoubleBuffered = true; can be used here
            if (SystemInformation.TerminalServerSession) //if running via remote desktop: avoid drawing errors
            {
                return;
            }
            // A null control does nothing; ctrl itself is not styled, only its descendants.
            if (ctrl == null) return;

            foreach (Control c in ctrl.Controls)
            {
                if (c != null)
                {
                    // Only Form and Panel descendants get the styles; other controls are only
                    // searched for such children.
                    if (CommonUtil.IsFromBaseType(typeof(Form), c) ||
                        CommonUtil.IsFromBaseType(typeof(Panel), c))
                    {
                        // SetStyle is a protected Control method, so it is found by reflection as
                        // a non-public instance method named setstyle in any case with two
                        // parameters.
                        MethodInfo mi = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
                                        .FirstOrDefault(mthd =>
                                            StringUtil.EqualsNonCaseSensitive(mthd.Name, "setstyle") && mthd.GetParameters().Length == 2);
                        if (mi != null)
                        {
                            // UserPaint, AllPaintingInWmPaint and the two double-buffer flags are
                            // switched on together.
                            mi.Invoke(c, new object[] { ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true });
                        }

                        // UpdateStyles is also protected; calling it applies the new styles to the
                        // existing window.
                        MethodInfo mi2 = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
                                        .FirstOrDefault(mthd =>
                                            StringUtil.EqualsNonCaseSensitive(mthd.Name, "updatestyles") && mthd.GetParameters().Length == 0);
                        if (mi2 != null)
                        {
                            mi2.Invoke(c, new object[] { });
                        }
                    }

                    // Recursion reaches every child, so Form and Panel descendants at any depth
                    // are styled.
                    SetDoubleBuffered(c);
                }
            }
        }
    }
}
