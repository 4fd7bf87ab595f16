using System;
using System.Drawing;
using System.Windows.Forms;

namespace valneVex
{
    /// <summary>
    /// A list box that shows output lines, each in its own colour. A new line can replace the last one
    /// (progress messages), and the box always scrolls to the newest line.
    /// </summary>
    public class ListBoxOutput : ListBox
    {
        /// <summary>One line of output with its colour.</summary>
        private class OutputLine
        {
            public string Text;
            public Color Color;

            public override string ToString()
            {
                return Text;
            }
        }

        public ListBoxOutput()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            HorizontalScrollbar = true;
        }

        /// <summary>Adds a line in the control's text colour; with overwriteLast it replaces the last line.</summary>
        public void InsertTextLine(string text, bool overwriteLast)
        {
            InsertTextLine(text, Color.Empty, overwriteLast);
        }

        /// <summary>Adds a line in the given colour; with overwriteLast it replaces the last line.</summary>
        public void InsertTextLine(string text, Color color, bool overwriteLast)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string, Color, bool>(InsertTextLine), text, color, overwriteLast);
                return;
            }
            OutputLine line = new OutputLine { Text = text ?? string.Empty, Color = color };
            BeginUpdate();
            if (overwriteLast && Items.Count > 0)
                Items[Items.Count - 1] = line;
            else
                Items.Add(line);
            EndUpdate();
            TopIndex = Math.Max(0, Items.Count - 1);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                object item = Items[e.Index];
                OutputLine line = item as OutputLine;
                Color color = (line != null && !line.Color.IsEmpty) ? line.Color : e.ForeColor;
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                    color = e.ForeColor;
                TextRenderer.DrawText(e.Graphics, item.ToString(), e.Font, e.Bounds, color,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
