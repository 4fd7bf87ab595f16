// Stand-in for InterfaceListView (an ObjectListView-style list library, not served by NuGet): drag
// and drop of row objects, and the rearranging drop target that moves them inside the list.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace InterfaceListView
{
    /// <summary>The dragged row objects and the list they come from.</summary>
    public class OLVDataObject : DataObject
    {
        public OLVDataObject(ObjectListView listView, IList modelObjects)
        {
            ListView = listView;
            ModelObjects = modelObjects;
            StringBuilderText(modelObjects);
        }

        public ObjectListView ListView { get; private set; }
        public IList ModelObjects { get; private set; }

        void StringBuilderText(IList modelObjects)
        {
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            foreach (object o in modelObjects)
                text.AppendLine(o == null ? string.Empty : o.ToString());
            SetText(text.ToString());
        }
    }

    /// <summary>Where a drop lands relative to the row under the mouse.</summary>
    public enum DropTargetLocation
    {
        None,
        Background,
        Item,
        AboveItem,
        BelowItem,
    }

    /// <summary>Starts the drag of the selected rows.</summary>
    public interface IDragSource
    {
        object StartDrag(ObjectListView olv, MouseButtons button, OLVListItem item);
    }

    /// <summary>Drags the selected row objects of the list.</summary>
    public class SimpleDragSource : IDragSource
    {
        public object StartDrag(ObjectListView olv, MouseButtons button, OLVListItem item)
        {
            if (button != MouseButtons.Left || olv.SelectedObjects.Count == 0)
                return null;
            return new OLVDataObject(olv, olv.SelectedObjects);
        }
    }

    /// <summary>Takes drops on the list.</summary>
    public interface IDropSink
    {
        ObjectListView ListView { get; set; }
        void DragOver(DragEventArgs args);
        void Drop(DragEventArgs args);
        void DragLeave();
    }

    /// <summary>A drop on the list: the dragged data, the row it lands on and where.</summary>
    public class OlvDropEventArgs : EventArgs
    {
        public object DataObject { get; internal set; }
        public ObjectListView ListView { get; internal set; }
        public int DropTargetIndex { get; internal set; }
        public DropTargetLocation DropTargetLocation { get; internal set; }
        public OLVListItem DropTargetItem { get; internal set; }
        public DragDropEffects Effect { get; set; }
        public bool Handled { get; set; }
    }

    /// <summary>
    /// Lets the user move rows to another place in the same list: a drop raises the list's
    /// CanDrop (during the drag) and Dropped events; when no Dropped handler takes the drop, the
    /// dragged objects are moved before (or after) the target row.
    /// </summary>
    public class RearrangingDropSink : IDropSink
    {
        public RearrangingDropSink(bool acceptDropsFromOtherLists)
        {
            AcceptExternal = acceptDropsFromOtherLists;
        }

        public bool AcceptExternal { get; set; }
        public ObjectListView ListView { get; set; }

        OlvDropEventArgs Describe(DragEventArgs args)
        {
            OlvDropEventArgs e = new OlvDropEventArgs();
            e.ListView = ListView;
            e.DataObject = args.Data != null && args.Data.GetDataPresent(typeof(OLVDataObject))
                ? args.Data.GetData(typeof(OLVDataObject)) : args.Data;
            Point p = ListView.PointToClient(new Point(args.X, args.Y));
            OLVListItem item = ListView.GetItemAt(p.X, p.Y) as OLVListItem;
            if (item == null)
            {
                e.DropTargetIndex = -1;
                e.DropTargetLocation = DropTargetLocation.Background;
            }
            else
            {
                Rectangle r = item.Bounds;
                e.DropTargetItem = item;
                e.DropTargetIndex = item.Index;
                e.DropTargetLocation = p.Y < r.Top + r.Height / 2 ? DropTargetLocation.AboveItem : DropTargetLocation.BelowItem;
            }
            OLVDataObject data = e.DataObject as OLVDataObject;
            bool fromHere = data != null && data.ListView == ListView;
            e.Effect = data != null && (fromHere || AcceptExternal) ? DragDropEffects.Move : DragDropEffects.None;
            return e;
        }

        public void DragOver(DragEventArgs args)
        {
            OlvDropEventArgs e = Describe(args);
            ListView.OnCanDrop(e);
            args.Effect = e.Effect;
        }

        public void Drop(DragEventArgs args)
        {
            OlvDropEventArgs e = Describe(args);
            if (e.Effect == DragDropEffects.None)
                return;
            ListView.OnDropped(e);
            if (e.Handled)
                return;
            OLVDataObject data = e.DataObject as OLVDataObject;
            if (data == null)
                return;
            int index = e.DropTargetIndex < 0 ? ListView.GetItemCount() : e.DropTargetIndex;
            if (e.DropTargetLocation == DropTargetLocation.BelowItem)
                index++;
            ListView.MoveObjects(index, data.ModelObjects);
        }

        public void DragLeave()
        {
        }
    }
}
