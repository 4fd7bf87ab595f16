// Stand-in for InterfaceListView (an ObjectListView-style list library, not served by NuGet): the
// arguments of the list's cell, format, hot item, change, tool tip and drop events.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace InterfaceListView
{
    public delegate void CellEditEventHandler(object sender, CellEditEventArgs e);

    /// <summary>A cell edit starting (Control may be replaced) or finishing (NewValue holds the edit).</summary>
    public class CellEditEventArgs : CancelEventArgs
    {
        public CellEditEventArgs(OLVColumn column, Control control, Rectangle cellBounds, OLVListItem item, int subItemIndex)
        {
            Column = column;
            Control = control;
            CellBounds = cellBounds;
            ListViewItem = item;
            SubItemIndex = subItemIndex;
            RowObject = item != null ? item.RowObject : null;
            Value = column != null ? column.GetValue(RowObject) : null;
        }

        public OLVColumn Column { get; private set; }
        public Control Control { get; set; }
        public Rectangle CellBounds { get; private set; }
        public OLVListItem ListViewItem { get; private set; }
        public int SubItemIndex { get; private set; }
        public object RowObject { get; private set; }
        public object Value { get; private set; }
        public object NewValue { get; set; }
    }

    /// <summary>Shared part of the cell events: where in the list the event happened.</summary>
    public class CellEventArgs : EventArgs
    {
        public ObjectListView ListView { get; internal set; }
        public object Model { get; internal set; }
        public OLVListItem Item { get; internal set; }
        public int RowIndex { get; internal set; }
        public OLVColumn Column { get; internal set; }
        public int ColumnIndex { get; internal set; }
        public Point Location { get; internal set; }
        public bool Handled { get; set; }
    }

    /// <summary>A right click on a cell; a MenuStrip set by the handler is shown there.</summary>
    public class CellRightClickEventArgs : CellEventArgs
    {
        public ContextMenuStrip MenuStrip { get; set; }
    }

    /// <summary>A cell about to be drawn; the handler may change SubItem's colours and font.</summary>
    public class FormatCellEventArgs : CellEventArgs
    {
        public ListViewItem.ListViewSubItem SubItem { get; internal set; }
    }

    /// <summary>The tool tip of a cell about to show; the handler may change or clear Text.</summary>
    public class ToolTipShowingEventArgs : CellEventArgs
    {
        public string Text { get; set; }
    }

    /// <summary>The row (and column) under the mouse changed.</summary>
    public class HotItemChangedEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    /// <summary>The set of row objects changed.</summary>
    public class ItemsChangedEventArgs : EventArgs
    {
    }
}
