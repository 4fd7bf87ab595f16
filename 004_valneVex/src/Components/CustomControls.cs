using System.Windows.Forms;

namespace valneVex.Components
{
    /// <summary>
    /// Table layout panel of the dialogs and panels. SuspendLayoutMode/ResumeLayoutMode hold the
    /// layout of the panel and of every panel in it while many rows change.
    /// </summary>
    public class CustomTableLayoutPanel : TableLayoutPanel
    {
        public CustomTableLayoutPanel() : base()
        {
            DoubleBuffered = true;
        }

        public CustomTableLayoutPanel(System.ComponentModel.IContainer container) : this()
        {
            if (container != null)
                container.Add(this);
        }

        public void SuspendLayoutMode()
        {
            SuspendLayout();
            foreach (Control child in Controls)
            {
                CustomTableLayoutPanel panel = child as CustomTableLayoutPanel;
                if (panel != null)
                    panel.SuspendLayoutMode();
            }
        }

        public void ResumeLayoutMode()
        {
            foreach (Control child in Controls)
            {
                CustomTableLayoutPanel panel = child as CustomTableLayoutPanel;
                if (panel != null)
                    panel.ResumeLayoutMode();
            }
            ResumeLayout(true);
        }
    }

    public class CustomTextBox : TextBox
    {
    }

    public class CustomButton : Button
    {
    }

    public class CustomSplitContainer : SplitContainer
    {
    }

    public class CustomTrackBar : TrackBar
    {
    }

    /// <summary>
    /// How a CustomObjectListView sizes its columns when the list is resized.
    /// </summary>
    public enum ColumnResizeMode
    {
        NoColumnResize,
        FillFreeSpaceToLastNonfixedColumn
    }
}
