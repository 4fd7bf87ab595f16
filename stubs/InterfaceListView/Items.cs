// Stand-in for InterfaceListView (an ObjectListView-style list library, not served by NuGet): the
// row item, the groups and the overlay text of the list.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace InterfaceListView
{
    /// <summary>A row of the list, showing one row object.</summary>
    public class OLVListItem : ListViewItem
    {
        public OLVListItem(object rowObject)
        {
            RowObject = rowObject;
        }

        public object RowObject { get; private set; }
    }

    /// <summary>A group of rows that share the value of the grouping column.</summary>
    public class OLVGroup
    {
        public OLVGroup(object key, string header)
        {
            Key = key;
            Header = header;
            Items = new List<OLVListItem>();
        }

        public object Key { get; private set; }
        public string Header { get; set; }
        /// <summary>The key (string) or index (int) of the group's image in the list's GroupImageList.</summary>
        public object TitleImage { get; set; }
        public List<OLVListItem> Items { get; private set; }
    }

    /// <summary>What the list groups by, handed to the column's GroupFormatter.</summary>
    public class GroupingParameters
    {
        public GroupingParameters(ObjectListView listView, OLVColumn groupByColumn)
        {
            ListView = listView;
            GroupByColumn = groupByColumn;
        }

        public ObjectListView ListView { get; private set; }
        public OLVColumn GroupByColumn { get; private set; }
    }

    /// <summary>A text drawn over the list (the message of an empty list).</summary>
    public class TextOverlay
    {
        public TextOverlay()
        {
            TextColor = Color.DarkBlue;
            BackColor = Color.Transparent;
            BorderWidth = 0f;
            Alignment = ContentAlignment.MiddleCenter;
            Wrap = true;
        }

        public string Text { get; set; }
        public Color TextColor { get; set; }
        public Color BackColor { get; set; }
        public float BorderWidth { get; set; }
        public Font Font { get; set; }
        public ContentAlignment Alignment { get; set; }
        public bool Wrap { get; set; }

        internal void Draw(Graphics g, Rectangle bounds, Font defaultFont)
        {
            if (string.IsNullOrEmpty(Text))
                return;
            Font font = Font ?? defaultFont;
            TextFormatFlags flags = TextFormatFlags.NoPrefix | (Wrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine);
            switch (Alignment)
            {
                case ContentAlignment.TopLeft: flags |= TextFormatFlags.Top | TextFormatFlags.Left; break;
                case ContentAlignment.TopCenter: flags |= TextFormatFlags.Top | TextFormatFlags.HorizontalCenter; break;
                case ContentAlignment.TopRight: flags |= TextFormatFlags.Top | TextFormatFlags.Right; break;
                case ContentAlignment.MiddleLeft: flags |= TextFormatFlags.VerticalCenter | TextFormatFlags.Left; break;
                case ContentAlignment.MiddleRight: flags |= TextFormatFlags.VerticalCenter | TextFormatFlags.Right; break;
                case ContentAlignment.BottomLeft: flags |= TextFormatFlags.Bottom | TextFormatFlags.Left; break;
                case ContentAlignment.BottomCenter: flags |= TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter; break;
                case ContentAlignment.BottomRight: flags |= TextFormatFlags.Bottom | TextFormatFlags.Right; break;
                default: flags |= TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter; break;
            }
            Rectangle textBounds = Rectangle.Inflate(bounds, -4, -4);
            if (BackColor.A > 0)
            {
                using (SolidBrush brush = new SolidBrush(BackColor))
                    g.FillRectangle(brush, bounds);
            }
            TextRenderer.DrawText(g, Text, font, textBounds, TextColor, flags);
        }
    }

    /// <summary>Plain checks on the list's window.</summary>
    public static class NativeMethods
    {
        /// <summary>Whether the rows are taller than the list, so that it scrolls vertically.</summary>
        public static bool HasVerticalScrollBar(ListView listView)
        {
            if (listView == null || listView.Items.Count == 0)
                return false;
            Rectangle last = listView.GetItemRect(listView.Items.Count - 1);
            Rectangle first = listView.GetItemRect(0);
            return first.Top < 0 || last.Bottom > listView.ClientSize.Height;
        }
    }
}
