/*
 * A double-buffered DataGridView with three added behaviours. While the left button drags with a
 * SizeWE cursor, it draws a 2-pixel guide line at the mouse x. It can block mouse presses on the
 * headers of listed columns, and subscribers can veto mouse-down and mouse-up by returning false.
 * A right-click on a cell or an empty area opens a context menu, built once on first use, whose
 * copy entry writes the selected rows to the clipboard as delimited text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Sylenix.Geo;
using Sylenix.Graphics;
using Sylenix.Graphics;
using landaRex;
using Sylenix.Dental;
using Sylenix.Dental;


namespace valneVex.Components
{
    public class OptimizedDataGridView : DataGridView
    {
        public delegate bool DataGridViewMouseDownHandler(MouseEventArgs e);
        public delegate bool DataGridViewMouseUpHandler(MouseEventArgs e);
        public delegate void BeforeShowContextMenuHandler(ContextMenuStrip cMenu);
        public delegate void BuildContextMenuHandler(ContextMenuStrip cMenu);

        /// <summary>
        /// Mirrors whether the current cursor is Cursors.SizeWE. It is updated on every
        /// CursorChanged and read by OnMouseMove to detect column resizing.
        /// </summary>
        bool isCursorTypeofSizeWE;
        bool needDrawSplitter;
        Point currentMousePos;

        /// <summary>
        /// Stays null until the first AddColumnPreventReorder call, so the public getter can return
        /// null. Duplicate names are kept.
        /// </summary>
        List<string> mColumnsPreventReorder = null;
        public List<string> ColumnsPreventReorder
        {
            get { return mColumnsPreventReorder; }
        }

        public void AddColumnPreventReorder(string columnName)
        {
            if (mColumnsPreventReorder == null)
            {
                mColumnsPreventReorder = new List<string>();
            }
            mColumnsPreventReorder.Add(columnName);
        }

        #region Construction / Destruction

		public OptimizedDataGridView()
		{
			InitializeComponent();
            DoubleBuffered = true;
            CursorChanged+= DataGridViewEx_CursorChanged;
		}

        #endregion

        #region Event handling

        void DataGridViewEx_CursorChanged(object sender, EventArgs e)
        {
            if (Cursor == Cursors.SizeWE)
                isCursorTypeofSizeWE = true;
            else
                isCursorTypeofSizeWE = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (needDrawSplitter)
            {
                // The header part of the guide is drawn in orange. The body part, in black, runs
                // from just below the header to the control's height.
                Rectangle rect = new Rectangle(currentMousePos.X, 0, 2, this.ColumnHeadersHeight);
                e.Graphics.DrawRectangle(Pens.Orange, rect);
                Rectangle rect2 = new Rectangle(currentMousePos.X, this.ColumnHeadersHeight + 1, 2, this.Height - this.ColumnHeadersHeight);
                e.Graphics.DrawRectangle(Pens.Black, rect2);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // The control is invalidated on every mouse move, whether or not a drag is in
            // progress. This clears the guide as soon as the button is released or the cursor
            // changes.
            if (e.Button == MouseButtons.Left && isCursorTypeofSizeWE)
            {
                this.needDrawSplitter = true;
                this.currentMousePos = new Point(e.X, e.Y);
                this.Invalidate();
            }
            else
            {
                this.needDrawSplitter = false;
                this.Invalidate();
            }
        }

        #endregion

        #region MouseDown

        public event DataGridViewMouseDownHandler DataGridViewMouseDownEvent;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Returning before base.OnMouseDown means the grid's own handling of a press on a
            // listed column's header is skipped entirely.
            if (HitTest_IsColumnPreventReorder(e))
                return;

            // A subscriber that returns false cancels the event. With several subscribers, only
            // the last one's return value counts, as with any multicast delegate.
            bool isPrevent = DataGridViewMouseDownEvent != null && !DataGridViewMouseDownEvent(e);

            if (isPrevent)
                return;

            base.OnMouseDown(e);
        }

        #endregion

        #region MouseUp

        public event DataGridViewMouseUpHandler DataGridViewMouseUpEvent;

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (HitTest_IsColumnPreventReorder(e))
                return;

            bool isPrevent = DataGridViewMouseUpEvent != null && !DataGridViewMouseUpEvent(e);

            if (isPrevent)
                return;

            // The context menu is shown before base.OnMouseUp runs. Right-clicks on headers or
            // other hit types fall through without a menu.
            HitTestInfo hitTest = HitTest(e.X, e.Y);
            if (hitTest != null)
            {
                if (hitTest.Type == DataGridViewHitTestType.Cell || hitTest.Type == DataGridViewHitTestType.None)
                {
                    if ((e.Button & MouseButtons.Right) == MouseButtons.Right)
                    {
                        ShowContextMenu(PointToScreen(e.Location));
                    }
                }
            }
            base.OnMouseUp(e);
        }

        #endregion

        #region HitTest Support

        /// <summary>
        /// Each non-empty listed name is matched to the first column with that Name. The method
        /// returns true only when the point hits that column's header. Names that match no column
        /// are skipped, and a fresh HitTest is made for each matched name.
        /// </summary>
        protected bool HitTest_IsColumnPreventReorder(MouseEventArgs e)
        {
            if (mColumnsPreventReorder != null)
            {
                foreach (string colName in mColumnsPreventReorder)
                {
                    if (colName != null && !colName.Equals(string.Empty))
                    {
                        DataGridViewColumn aColumn = null;
                        foreach (DataGridViewColumn col in this.Columns)
                        {
                            if (col != null && col.Name == colName)
                            {
                                aColumn = col;
                                break;
                            }
                        }
                        if (aColumn != null)
                        {
                            DataGridView.HitTestInfo hitTestInfo = HitTest(e.X, e.Y);
                            if (hitTestInfo.Type ==  DataGridViewHitTestType.ColumnHeader && hitTestInfo.ColumnIndex == Columns.IndexOf(aColumn))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        #endregion

        #region ContextMenu

        /// <summary>
        /// Initialised with an empty delegate so it can be invoked without a null check.
        /// </summary>
        public event BeforeShowContextMenuHandler BeforeShowContextMenuEvent = delegate { };

        private ContextMenuStrip mContextMenu = null;
        private ToolStripMenuItem mMenuItemCopyToCB = null;


        public void ShowContextMenu(Point location)
        {
            BuildContextMenu();
            // Returns without showing the menu again when it already has focus.
            if (mContextMenu.Focused)
            {
                return;
            }
            if (mMenuItemCopyToCB != null)
            {
                // Copy is enabled only when at least one full row is selected.
                mMenuItemCopyToCB.Enabled = (this.SelectedRows != null && this.SelectedRows.Count > 0);
            }

            BeforeShowContextMenuEvent(mContextMenu);

            mContextMenu.Show(location);
            return;
        }

        public ContextMenuStrip GetContextMenu()
        {
            BuildContextMenu();
            return mContextMenu;
        }

        public event BuildContextMenuHandler BuildContextMenuEvent = delegate { };

        /// <summary>
        /// The menu is created once. BuildContextMenuEvent fires only on that first build, so
        /// handlers attached later never get to add items. The "copy" tag identifies the built-in
        /// item.
        /// </summary>
        private void BuildContextMenu()
        {
            if (mContextMenu == null)
            {
                mContextMenu = new ContextMenuStrip();

                mMenuItemCopyToCB = new ToolStripMenuItem(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("General_CopyClipboard", "Copy to clipboard"), Globals.GetOverlayBitmap("copy.bmp", true));

                mMenuItemCopyToCB.Click += new EventHandler(CopyToCB_Click);
                mMenuItemCopyToCB.Tag = "copy";

                mContextMenu.Items.Add(mMenuItemCopyToCB);

                BuildContextMenuEvent(mContextMenu);
            }
        }

        private void CopyToCB_Click(object sender, EventArgs e)
        {
            if (this.SelectedRows != null && this.SelectedRows.Count > 0)
            {
                // Tab is the default separator. The "txtCopyDelimiter" property replaces it only
                // if, after ParseForEscSequences, it is exactly one character. For example, ";"
                // gives ';', while ", " fails char.TryParse and leaves tab.
                char sepChar = '\t';
                if (AppGlobals.Instance() != null)
                {
                    object sepProp = ((Sylenix.Dental.Properties)AppGlobals.Instance()).GetValue("txtCopyDelimiter");
                    if (sepProp != null)
                    {
                        string s = sepProp as string;
                        if (!string.IsNullOrEmpty(s))
                        {
                            s = StringUtil.ParseForEscSequences(s);
                            char c;
                            if (char.TryParse(s, out c))
                            {
                                sepChar = c;
                            }
                        }
                    }
                }

                string result = SelectionToString(sepChar);
                // An empty selection text leaves the clipboard unchanged.
                if (!string.IsNullOrEmpty(result))
                {
                    Clipboard.SetText(result);
                }
            }
        }

        /// <summary>
        /// Writes every row as its cell values joined by the delimiter, then a line break. For
        /// example, cells "a" and "b" with ';' give "a;b". The trailing delimiter is removed before
        /// each line break, and null values append nothing.
        /// </summary>
        public string ContentToString(char delimiter)
        {
            StringBuilder sb = new StringBuilder();

            foreach (DataGridViewRow row in this.Rows)
            {
                if (row != null)
                {
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        if (cell != null)
                        {
                            sb.Append(cell.Value);
                            sb.Append(delimiter);
                        }
                    }
                    sb.Remove((sb.Length - 1), 1);
                    sb.AppendLine();
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Same format as ContentToString, but only for SelectedRows, in the order that collection
        /// enumerates them. It returns an empty string when nothing is selected.
        /// </summary>
        public string SelectionToString(char delimiter)
        {
            StringBuilder sb = new StringBuilder();

            if (this.SelectedRows != null && this.SelectedRows.Count > 0)
            {
                foreach (DataGridViewRow row in this.SelectedRows)
                {
                    if (row != null && row.Cells != null)
                    {
                        foreach (DataGridViewCell cell in row.Cells)
                        {
                            if (cell != null)
                            {
                                sb.Append(cell.Value);
                                sb.Append(delimiter);
                            }
                        }
                        sb.Remove((sb.Length - 1), 1);
                        sb.AppendLine();
                    }
                }
            }
            return sb.ToString();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

        }
        #endregion
    }
}
