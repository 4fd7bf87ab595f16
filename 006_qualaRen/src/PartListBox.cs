using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using valneVex;
using Sylenix.Dental;
using Color = System.Drawing.Color;

namespace qualaRen
{
    /// <summary>
    /// Specialized listbox displaying a list of ortho parts
    /// In order to have a custom draw of control priority is given to bitmap draw function. 
    /// The draw items function of operation system only works if control is in focus. It then draws the whole control 
    /// by its own, all parts are then drawn according to the selection state.
    /// Some extras:
    /// * Support for multi-drag selecting need a power listbox for operation.
    /// * Enable or Disable the active operation.
    /// * Custom draw to allow selection indicator.
    /// </summary>
    public class PartListBox : ListBox
    {
        #region Public members and standard accessors

        // render our own draw checked items
        bool _isOnPaintEvent = false;
        /// <summary>
        /// OnPaint uses this value to detect if it is a drawitems generated paint.
        /// </summary>
        public bool IsOnPaintEvent
        {
            get
            {
                return _isOnPaintEvent;
            }
            set
            {
                _isOnPaintEvent = value;
            }
        }

        bool _readyToUpdate = true;
        /// <summary>
        /// Reports if control has been given the ready to update parameter - if not we block painting and update
        /// </summary>
        public bool readyToUpdate
        {
            get
            {
                return _readyToUpdate;
            }
            set
            {
                _readyToUpdate = value;
            }
        }

        bool isMousePressedSelected;
        /// <summary>
        /// Event triggered when the mouse selection of items is pressed (is active).
        /// </summary>
        public delegate void MousePressedChanged(bool isMousePressed);
        public MousePressedChanged MousePressedChangedEvent;

        /// <summary>
        /// Reports if mouse selection of items is active.
        /// </summary>
        public bool IsMousePressed { get { return isMousePressedSelected; } }

        bool isEnabled = true;
        /// <summary>
        /// Enables or disables list box.
        /// </summary>
        public bool IsEnabled 
        {
            get
            {
                return isEnabled;
            }
            set
            {
                if (value != isEnabled)
                {
                    isEnabled = value;
                    // Changing SelectionMode can reset the scroll position, so the top row is
                    // saved here and restored below to keep the visible rows from jumping.
                    int topIndex = this.TopIndex;
                    if (isEnabled)
                    {
                        // MultiExtended is the mode the drag selection needs, because it adds
                        // several indices to SelectedIndices.
                        this.SelectionMode = SelectionMode.MultiExtended;
                    }
                    else
                    {
                        // None blocks user selection; the drag handlers also return early while
                        // isEnabled is false.
                        this.SelectionMode = SelectionMode.None;
                    }
                    this.TopIndex = topIndex;
                }            
            }
        }
        #endregion

        #region Private Members

        // The key members to mimemic the selection methods of the explorer list view
        bool isMouseMovedSelected;
        Point mousePressedPosition; // top-left from the user
        Point mouseMovedPosition; // bot-right from the user
        List<int> mSelectedIndicesOnMouseDown = new List<int>();

        // The panel owning this list box
        private ObjectPanel parent;

        /// <summary>
        /// Gets the current top lb item index not including fractal points.
        /// </summary>
        /// <returns></returns>
        private int GetCurrentTopItemIndex()
        {
            // This is the index of the item under the top-left pixel, or -1 when no item is there,
            // for example in an empty list.
            return IndexFromPoint(0, 0);
        }

        /// <summary>
        /// Get the current top scrolled area in pixels.
        /// </summary>
        /// <returns></returns>
        private int GetCurrentScrolledTopArea()
        {
            int topIndex = IndexFromPoint(0, 0);
            if (topIndex == -1) return 0;
            // This is the pixel offset of the first visible item from the top of the whole list,
            // used to turn client y into list y. With top index 3 and ItemHeight 20 it gives 60.
            return topIndex * ItemHeight;
        }
        
        /// <summary>
        /// Capture on mouse down event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            PartListBox_MouseDown(e);
        }


        /// <summary>
        /// Copy of mouse down.
        /// </summary>
        /// <param name="e"></param>
        private void PartListBox_MouseDown(MouseEventArgs e)
        {
            // lets bail if the list box is not enabled
            if (!this.isEnabled) return;

            // first clear down the last memo of the mouse wheel
            PartListBox_ResetMouseEventParams();

            // secondly store down
            mSelectedIndicesOnMouseDown.Clear();
            // This snapshot is what Ctrl or Shift drags keep selected on top of the dragged range.
            foreach (int i in SelectedIndices)
                mSelectedIndicesOnMouseDown.Add(i);

            // Handle right mouse button, we are not interested
            if (e.Button == MouseButtons.Right)
            {
                // A right click cancels any drag state and tells listeners that the press has
                // ended.
                this.isMousePressedSelected = false;
                if (this.MousePressedChangedEvent != null) this.MousePressedChangedEvent(false);
                this.isMouseMovedSelected = false;
                this.Refresh();
                return;
            }

            // if we are hit in the active region we store the mouse down pos
            // and enable drag drop
            if (IndexFromPoint(e.X, e.Y) != -1)
            {
                int scrolledArea = GetCurrentScrolledTopArea();
                int x = e.X;
                // The anchor is stored in list coordinates so it stays on the same item while the
                // list scrolls during the drag. With e.Y 15, top index 2 and ItemHeight 20 it is
                // 55.
                int y = e.Y + scrolledArea; // compensate for scroll in y
                mousePressedPosition = new Point(x, y);
                this.isMousePressedSelected = true;
                if (this.MousePressedChangedEvent != null) this.MousePressedChangedEvent(true);
            }
            
            // disable selection changed event in panel parent 
            // (we re-use the drag and drop function of the explorer list view in the main panel - 
            //  hence no updates)
            if (this.parent != null)
                this.parent.Selection.EnableSelectionChangedEvent = false;
        }

        /// <summary>
        /// Captured when the mouse drags, is allows the dragging.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            PartListBox_MouseMove(e);
        }
        /// <summary>
        /// Copy of above called from other events to compare.
        /// </summary>
        /// <param name="e"></param>
        private void PartListBox_MouseMove(MouseEventArgs e)
        {
            // lets bail if the list box is not enabled
            if (!this.isEnabled) return;

            // Moves matter only while a drag that started on an item is active.
            if (this.isMousePressedSelected)
            {
                // The actual visible top of the list in pixels
                int scrolledArea = this.GetCurrentScrolledTopArea();

                // Get the moved distance
                int x = e.X;
                int y = e.Y + scrolledArea; // compensate for scroll in y
                Point newLocation = new Point(x, y); 

                // invalid: neither x or y changed
                if (newLocation.Equals(mousePressedPosition)) return;

                // invalid: no change in x or y
                if (newLocation.Equals(mouseMovedPosition)) return;

                // assign the new draw dimensions
                mouseMovedPosition = newLocation;
                // This flag makes OnPaint draw the rectangle and makes mouse-up replay the last
                // move.
                this.isMouseMovedSelected = true;

                // Processed logics against the start and end position
                int _marginTop = this.Margin.Top;
                // The division is done in int before the value becomes a float. With ItemHeight 20
                // and margin 3 the step is 23 / 4 = 5 px, so every item is sampled several times.
                float _itemHalfSize = (ItemHeight + _marginTop) / 4; // use a quarter as mouse position is mostly in center of the item

                // Get the current top item index (controls scrolling)
                int scrolledAreaIndex = GetCurrentTopItemIndex();
                if (scrolledAreaIndex < 0) scrolledAreaIndex = 0; // cannot be

                // Select Indexes
                List<int> selectItemsAppliedByMouseMove = new List<int>();
                // The walk goes from the anchor to the current point in steps and maps each
                // sampled y to an item index. Both branches collect the same set, only in the
                // opposite direction.
                if (mousePressedPosition.Y <= mouseMovedPosition.Y)
                {
                    float yMin = mousePressedPosition.Y;
                    float yMax = mouseMovedPosition.Y;
                    while(yMin <= yMax)
                    {
                        float selectionAreaTest = yMin + _marginTop; // test for in the item center
                        // With y 55 and margin 3, 58 / 20 = 2.9, which floors to index 2. Indices
                        // past the last item, from dragging below the list, are dropped.
                        int index = (int)Math.Floor(selectionAreaTest / ItemHeight);
                        if (index >= 0 && index < Items.Count)
                        {
                            if (!selectItemsAppliedByMouseMove.Contains(index))
                                selectItemsAppliedByMouseMove.Add(index);
                        }
                        yMin += _itemHalfSize; // quarter hit in the item area
                    }
                }
                else
                {
                    float yMin = mousePressedPosition.Y;
                    float yMax = mouseMovedPosition.Y;
                    while (yMin >= yMax)
                    {
                        float selectionAreaTest = yMin + _marginTop; // test for in the item center
                        int index = (int)Math.Floor(selectionAreaTest / ItemHeight);
                        if (index >= 0 && index < Items.Count)
                        {
                            if (!selectItemsAppliedByMouseMove.Contains(index))
                                selectItemsAppliedByMouseMove.Add(index);
                        }
                        yMin -= _itemHalfSize; // quarter hit in the item area
                    }
                }

                // Shift and Control both mean "add to the earlier selection", as in the explorer.
                bool ctrlDownOrShiftKey = false;
                ctrlDownOrShiftKey = ctrlDownOrShiftKey || ((ModifierKeys & Keys.Shift) != 0);
                ctrlDownOrShiftKey = ctrlDownOrShiftKey || ((ModifierKeys & Keys.Control) != 0);
                
                // The selection is rebuilt from scratch on every move, so items the drag leaves
                // when it shrinks become deselected again.
                this.SelectedIndices.Clear();
                if (ctrlDownOrShiftKey)
                {
                    // act like the explorer, hold the older selection in place and add to it
                    foreach (int i in mSelectedIndicesOnMouseDown)
                    {
                        // The Contains checks keep an index that is both in the snapshot and in
                        // the dragged range from being added twice.
                        if (!this.SelectedIndices.Contains(i))
                            this.SelectedIndices.Add(i);
                    }
                    foreach (int i in selectItemsAppliedByMouseMove)
                    {
                        if (!this.SelectedIndices.Contains(i))
                            this.SelectedIndices.Add(i);
                    }
                }
                else
                {
                    // select only the items covered by the drag
                    foreach (int i in selectItemsAppliedByMouseMove)
                    {
                        if (!this.SelectedIndices.Contains(i)) this.SelectedIndices.Add(i);
                    }
                }

                // This lets OnPaint draw the new selection even if PartListBox_BeginUpdate had
                // blocked painting.
                _readyToUpdate = true; // enable the update
                this.Refresh();
            }
        }

        /// <summary>
        /// Captured when the mouse is released.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // The drag is finished before base.OnMouseUp runs, so MouseUp subscribers see the
            // final selection and the parent's selection-changed event already re-enabled.
            PartListBox_MouseUp(e);
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Copy of above.
        /// </summary>
        /// <param name="e"></param>
        private void PartListBox_MouseUp(MouseEventArgs e)
        {
            // lets bail if the list box is not enabled
            if (!this.isEnabled) return;

            if (this.isMouseMovedSelected)
            {
                // reset for over-flow, and re-call the mouse move event 
                // in case the wheel is detached from the active screen area
                mouseMovedPosition = new Point(-1, -1);
                PartListBox_MouseMove(e);
            }

            // reset pressed
            isMousePressedSelected = false;
            // Listeners are told the press has ended on every release, whether or not a drag
            // happened.
            if (this.MousePressedChangedEvent != null) this.MousePressedChangedEvent(false);

            // clear down the memo of the mouse wheel
            PartListBox_ResetMouseEventParams();

            // enable disabled selection changed event in panel parent
            // (we re-use the drag and drop function of the explorer list view in the main panel - 
            //  hence no updates)
            if (this.parent != null)
                parent.Selection.EnableSelectionChangedEvent = true;

            // force redraw after refresh of selection
            this.Refresh();
        }

        /// <summary>
        /// Called from below, when the mouse wheel has been detected.
        /// Allows us to from mouse down state simulate a mouse move event to update the 
        /// selection.
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            const int WM_MOUSEWHEEL = 0x020A;
            switch (m.Msg)
            {
                case WM_MOUSEWHEEL:
                    // The wheel message is handled by the base first, so the new top index is in
                    // place before the scroll offset is read.
                    base.WndProc(ref m);
                    // The sentinel forces the replayed move through even if the cursor has not
                    // moved.
                    mouseMovedPosition = new Point(-1, -1);
                    Point p = this.PointToClient(Cursor.Position);
                    // The cursor position is converted from screen to client coordinates. The
                    // replay extends the selection over the rows scrolled into view, and it does
                    // nothing unless a drag is active.
                    PartListBox_MouseMove(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// If focus is lost, we can handling as if the mouse is up.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PartListBox_LostFocus(object sender, EventArgs e)
        {
            // reset pressed
            isMousePressedSelected = false;
            // Losing focus ends the drag like a release, but without replaying the last move. It
            // also re-enables the parent's selection-changed event so that event is not left
            // disabled.
            if (this.MousePressedChangedEvent != null) this.MousePressedChangedEvent(false);

            // clear down the memo of the mouse wheel
            PartListBox_ResetMouseEventParams();

            // enable disabled selection changed event in panel parent
            // (we re-use the drag and drop function of the explorer list view in the main panel - 
            //  hence no updates)
            if (this.parent != null)
                parent.Selection.EnableSelectionChangedEvent = true;
        }

        /// <summary>
        /// Called to reset the mouse event parameters.
        /// </summary>
        private void PartListBox_ResetMouseEventParams()
        {
            // (-1, -1) marks "no position recorded" for both the anchor and the last move.
            this.mousePressedPosition = new Point(-1, -1);
            this.mouseMovedPosition = new Point(-1, -1);
            this.isMousePressedSelected = false;
            this.isMouseMovedSelected = false;
        }


        /// <summary>
        /// Called to draw the custom selection area.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                // While blocked, nothing is painted at all, not even the background.
                if (!this._readyToUpdate) return;

                // Paint our own items and selection draw when available
                if (e != null && e.Graphics != null)
                {
                    using (Region drawClipRegionRemaining = new Region(e.ClipRectangle))
                    {
                        // The background is filled first and items are drawn over it.
                        using (SolidBrush b = new SolidBrush(this.BackColor)) // Get the backcolor
                        {
                            // backcolor fill
                            e.Graphics.FillRegion(b, drawClipRegionRemaining);

                            // draw items
                            if (this.Items != null && this.Items.Count > 0)
                            {
                                // Iterate and draw if inside clip region
                                for (int i = 0; i < this.Items.Count; i++)
                                {
                                    Rectangle itemRect = this.GetItemRectangle(i);
                                    // Only items that touch the invalidated area are drawn.
                                    if (e.ClipRectangle.IntersectsWith(itemRect))
                                    {
                                        // IsOnPaintEvent is true only for the duration of this
                                        // OnDrawItem call.
                                        _isOnPaintEvent = true;

                                        bool isSelected = false;
                                        // The state comes from SelectedIndices, so a drag
                                        // selection shows on the next paint.
                                        if (SelectedIndices != null && SelectedIndices.Contains(i)) isSelected = true;

                                        // NOTE! we use the default so the in-standard code works and custom rendering
                                        // is obsolete
                                        OnDrawItem(new DrawItemEventArgs(e.Graphics, this.Font, itemRect,
                                         i, (isSelected ? DrawItemState.Selected : DrawItemState.Default), this.ForeColor, this.BackColor));
                                        _isOnPaintEvent = false;

                                        // remove item space from the remaining
                                        drawClipRegionRemaining.Complement(itemRect);
                                    }
                                }
                            }

                            // Draw the selection rectangle if needed
                            if (isEnabled && this.isMouseMovedSelected)
                            {
                                int drawTopX = mousePressedPosition.X;
                                if (mouseMovedPosition.X < mousePressedPosition.X) drawTopX = mouseMovedPosition.X;

                                int drawTopY = mousePressedPosition.Y;
                                if (mouseMovedPosition.Y < mousePressedPosition.Y) drawTopY = mouseMovedPosition.Y;
                                // This converts the list-space y back to client y. An anchor of 55
                                // with top index 2 and ItemHeight 20 is drawn at 15.
                                drawTopY = drawTopY - GetCurrentScrolledTopArea(); // compensate for y-scroll in box, so it is drawn on scrolled screen. GetCurrentScrolledTopArea() is always positive.

                                int drawWidthX = Math.Abs(mouseMovedPosition.X - mousePressedPosition.X);
                                int drawHeightY = Math.Abs(mouseMovedPosition.Y - mousePressedPosition.Y);

                                // LinearGradientBrush throws for a rectangle with zero width or
                                // height, which happens on a purely vertical or horizontal drag.
                                if (drawWidthX == 0) drawWidthX = 1; 
                                if (drawHeightY == 0) drawHeightY = 1;

                                Rectangle drawRect = new Rectangle(drawTopX, drawTopY, drawWidthX, drawHeightY);
                                // Alpha 64 keeps the rectangle translucent so the items stay
                                // readable under it.
                                using (LinearGradientBrush gb = new LinearGradientBrush(drawRect,
                                Color.FromArgb(64, 122, 122, 122), Color.FromArgb(64, 255, 255, 255), 45.0f))
                                {
                                    e.Graphics.FillRectangle(gb, drawRect);
                                    e.Graphics.DrawRectangle(Pens.DimGray, drawRect);
                                }
                            }

                        } // using
                    } // using
                }
            }
            catch (Exception ex)
            {
                // Exceptions in painting are shown to the user instead of propagating out of the
                // paint cycle.
                valneVex.Globals.ShowMessageBox(ex.Message, "hyperDENT", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }



        #endregion

        #region Listbox standard and initialization

        /// <summary>
        /// Create the parent panel objectlist.
        /// </summary>
        /// <param name="panelParent"></param>
        /// <param name="itemHeight"></param>
        public PartListBox(ObjectPanel panelParent, int itemHeight)
        {
            this.parent = panelParent;
            PartListBox_ResetMouseEventParams();

            // OwnerDrawFixed gives every item the same ItemHeight, which the y / ItemHeight index
            // arithmetic depends on.
            this.DrawMode = DrawMode.OwnerDrawFixed;
            this.SelectionMode = SelectionMode.MultiExtended;
            this.FormattingEnabled = true;
            this.HorizontalScrollbar = true;
            ItemHeight = itemHeight;
            IntegralHeight = false;
            // UserPaint routes all painting through OnPaint, which draws the items by calling
            // OnDrawItem itself.
            this.SetStyle(ControlStyles.UserPaint // we paint the control ourselves
                | ControlStyles.ResizeRedraw // redraw the whole control on resize
                | ControlStyles.OptimizedDoubleBuffer, // avoids the flicker
                true);
            // A focus loss in the middle of a drag must clear the drag state and restore the
            // parent's event.
            this.LostFocus += new EventHandler(PartListBox_LostFocus);
        }

        /// <summary>
        /// Set list box in a state of updating that block re-drawing.
        /// </summary>
        public void PartListBox_BeginUpdate()
        {
            // This must be paired with PartListBox_EndUpdate. Until then, OnPaint draws nothing
            // unless a drag move sets readyToUpdate again.
            this.readyToUpdate = false;
            this.BeginUpdate();
        }

        /// <summary>
        /// Stop blocking stats of list box.
        /// </summary>
        public void PartListBox_EndUpdate()
        {
            this.readyToUpdate = true;
            this.EndUpdate();
        }

        #endregion
    }
}
