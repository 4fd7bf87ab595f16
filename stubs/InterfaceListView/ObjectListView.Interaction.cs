// Stand-in for InterfaceListView (an ObjectListView-style list library, not served by NuGet): the
// mouse and keyboard side of the list: cell editing, hot item, cell tool tips, right clicks, drag
// and drop.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace InterfaceListView
{
    public partial class ObjectListView
    {
        public event CellEditEventHandler CellEditStarting;
        public event CellEditEventHandler CellEditFinishing;
        public event EventHandler<HotItemChangedEventArgs> HotItemChanged;
        public event EventHandler<ToolTipShowingEventArgs> CellToolTipShowing;
        public event EventHandler<CellRightClickEventArgs> CellRightClick;
        public event EventHandler<OlvDropEventArgs> CanDrop;
        public event EventHandler<OlvDropEventArgs> Dropped;

        CellEditEventArgs mCellEdit;

        #region Cell editing

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (CellEditActivation == CellEditActivateMode.DoubleClick && e.Button == MouseButtons.Left)
                StartCellEdit(e.Location);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (CellEditActivation == CellEditActivateMode.SingleClick && e.Button == MouseButtons.Left)
                StartCellEdit(e.Location);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && e.KeyCode == Keys.F2 && CellEditActivation != CellEditActivateMode.None)
            {
                OLVListItem item = SelectedItem;
                if (item != null)
                    StartCellEdit(item, 0);
            }
        }

        void StartCellEdit(Point location)
        {
            ListViewHitTestInfo hit = HitTest(location);
            OLVListItem item = hit.Item as OLVListItem;
            if (item == null || hit.SubItem == null)
                return;
            StartCellEdit(item, item.SubItems.IndexOf(hit.SubItem));
        }

        /// <summary>
        /// Opens an editor over the cell: CellEditStarting may cancel or replace it (Control); the
        /// edit ends when the editor loses the focus or on Enter (Escape cancels it).
        /// </summary>
        void StartCellEdit(OLVListItem item, int subItemIndex)
        {
            if (mCellEdit != null || item == null || subItemIndex < 0 || subItemIndex >= Columns.Count)
                return;
            OLVColumn column = Columns[subItemIndex] as OLVColumn;
            if (column == null || !column.IsEditable)
                return;
            Rectangle bounds = item.SubItems[subItemIndex].Bounds;
            if (subItemIndex == 0 && Columns.Count > 1)
                bounds.Width = Columns[0].Width;
            TextBox textBox = new TextBox();
            textBox.Text = column.GetStringValue(item.RowObject);
            // The editor is always a TextBox holding the cell's text, unlike the library, which
            // picks the editor by the type of the cell value (for example a check box for a bool
            // or a combo box for an enum) before raising CellEditStarting.
            CellEditEventArgs e = new CellEditEventArgs(column, textBox, bounds, item, subItemIndex);
            OnCellEditStarting(e);
            if (e.Cancel || e.Control == null)
            {
                if (e.Control != textBox)
                    textBox.Dispose();
                if (e.Control != null && e.Control != textBox)
                    e.Control.Dispose();
                return;
            }
            if (e.Control != textBox)
                textBox.Dispose();
            mCellEdit = e;
            Control editor = e.Control;
            editor.Bounds = bounds;
            editor.Font = editor.Font ?? Font;
            editor.LostFocus += CellEditor_LostFocus;
            editor.KeyDown += CellEditor_KeyDown;
            Controls.Add(editor);
            editor.BringToFront();
            editor.Focus();
        }

        void CellEditor_LostFocus(object sender, EventArgs e)
        {
            FinishCellEdit(false);
        }

        void CellEditor_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter and Escape end the edit in this stub; the library also moves the editor
            // to the next or previous cell on Tab.
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                FinishCellEdit(false);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                FinishCellEdit(true);
            }
        }

        /// <summary>Ends the edit: CellEditFinishing sees the new value; unless cancelled it is written to the object.</summary>
        void FinishCellEdit(bool cancel)
        {
            CellEditEventArgs started = mCellEdit;
            if (started == null)
                return;
            mCellEdit = null;
            Control editor = started.Control;
            CellEditEventArgs e = new CellEditEventArgs(started.Column, editor, started.CellBounds, started.ListViewItem, started.SubItemIndex);
            e.NewValue = ValueOf(editor);
            e.Cancel = cancel;
            OnCellEditFinishing(e);
            if (!e.Cancel)
            {
                e.Column.PutValue(e.RowObject, e.NewValue);
                RefreshItem(e.ListViewItem);
            }
            editor.LostFocus -= CellEditor_LostFocus;
            editor.KeyDown -= CellEditor_KeyDown;
            Controls.Remove(editor);
            editor.Dispose();
            Focus();
        }

        static object ValueOf(Control editor)
        {
            if (editor is ComboBox)
                return ((ComboBox)editor).SelectedItem ?? editor.Text;
            if (editor is CheckBox)
                return ((CheckBox)editor).Checked;
            if (editor is NumericUpDown)
                return ((NumericUpDown)editor).Value;
            return editor.Text;
        }

        protected virtual void OnCellEditStarting(CellEditEventArgs e)
        {
            CellEditEventHandler handler = CellEditStarting;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnCellEditFinishing(CellEditEventArgs e)
        {
            CellEditEventHandler handler = CellEditFinishing;
            if (handler != null)
                handler(this, e);
        }

        #endregion

        #region Hot item, tool tips, right click

        T CellArgs<T>(Point location) where T : CellEventArgs, new()
        {
            T args = new T();
            args.ListView = this;
            args.Location = location;
            args.RowIndex = -1;
            args.ColumnIndex = -1;
            ListViewHitTestInfo hit = HitTest(location);
            OLVListItem item = hit.Item as OLVListItem;
            if (item != null)
            {
                args.Item = item;
                args.Model = item.RowObject;
                args.RowIndex = item.Index;
                args.ColumnIndex = hit.SubItem != null ? item.SubItems.IndexOf(hit.SubItem) : 0;
                if (args.ColumnIndex >= 0 && args.ColumnIndex < Columns.Count)
                    args.Column = Columns[args.ColumnIndex] as OLVColumn;
            }
            return args;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            CellEventArgs cell = CellArgs<CellEventArgs>(e.Location);
            if (cell.RowIndex == mHotRow && cell.ColumnIndex == mHotColumn)
                return;
            // These arguments carry no row or column, unlike the library, whose hot item arguments
            // give the new and the previous hot row and column.
            HotItemChangedEventArgs hot = new HotItemChangedEventArgs();
            mHotRow = cell.RowIndex;
            mHotColumn = cell.ColumnIndex;
            EventHandler<HotItemChangedEventArgs> hotHandler = HotItemChanged;
            if (hotHandler != null)
                hotHandler(this, hot);
            ShowCellToolTip(e.Location);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            mHotRow = mHotColumn = -1;
            mToolTipText = null;
            mCellToolTip.SetToolTip(this, null);
        }

        /// <summary>Shows the tool tip that CellToolTipShowing gives for the cell under the mouse.</summary>
        void ShowCellToolTip(Point location)
        {
            EventHandler<ToolTipShowingEventArgs> handler = CellToolTipShowing;
            string text = null;
            if (handler != null)
            {
                ToolTipShowingEventArgs args = CellArgs<ToolTipShowingEventArgs>(location);
                if (args.Item != null)
                {
                    args.Text = args.Column != null ? args.Column.GetStringValue(args.Model) : args.Item.Text;
                    handler(this, args);
                    text = args.Text;
                }
            }
            if (text == mToolTipText)
                return;
            mToolTipText = text;
            mCellToolTip.SetToolTip(this, string.IsNullOrEmpty(text) ? null : text);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Right)
                return;
            CellRightClickEventArgs args = CellArgs<CellRightClickEventArgs>(e.Location);
            EventHandler<CellRightClickEventArgs> handler = CellRightClick;
            if (handler != null)
                handler(this, args);
            if (!args.Handled && args.MenuStrip != null)
                args.MenuStrip.Show(this, e.Location);
        }

        #endregion

        #region Drag and drop

        public IDragSource DragSource { get; set; }

        public IDropSink DropSink
        {
            get { return mDropSink; }
            set
            {
                mDropSink = value;
                if (mDropSink != null)
                    mDropSink.ListView = this;
                AllowDrop = mDropSink != null;
            }
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            if (DragSource == null)
                return;
            object data = DragSource.StartDrag(this, e.Button, e.Item as OLVListItem);
            // Every effect is allowed and the drag source hears nothing when the drag ends, unlike
            // the library, which asks the source for the allowed effects and calls its EndDrag
            // with the result.
            if (data != null)
                DoDragDrop(data, DragDropEffects.All);
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);
            if (DropSink != null)
                DropSink.DragOver(e);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            if (DropSink != null)
                DropSink.DragOver(e);
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            if (DropSink != null)
                DropSink.Drop(e);
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            if (DropSink != null)
                DropSink.DragLeave();
        }

        protected internal virtual void OnCanDrop(OlvDropEventArgs e)
        {
            EventHandler<OlvDropEventArgs> handler = CanDrop;
            if (handler != null)
                handler(this, e);
        }

        protected internal virtual void OnDropped(OlvDropEventArgs e)
        {
            EventHandler<OlvDropEventArgs> handler = Dropped;
            if (handler != null)
                handler(this, e);
        }

        #endregion
    }
}
