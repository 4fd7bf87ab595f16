using System;
using System.Windows.Forms;

namespace valneVex.AppLogic
{
    /// <summary>
    /// Split button of the built tool strips: the button runs the last chosen drop-down entry,
    /// and shows its image and text.
    /// </summary>
    public class ToolStripSplitButtonEx : ToolStripSplitButton
    {
        public ToolStripSplitButtonEx() : base()
        {
            DisplayStyle = ToolStripItemDisplayStyle.Image;
        }

        /// <summary>
        /// Adds an entry; the first entry becomes the default one.
        /// </summary>
        public void AddDropDownItem(ToolStripItemEx item)
        {
            if (item == null)
                return;
            DropDownItems.Add(item);
            item.Click += new EventHandler(DropDownItem_Click);
            if (DefaultItem == null)
                SetDefault(item);
        }

        private void DropDownItem_Click(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            if (item != null)
                SetDefault(item);
        }

        private void SetDefault(ToolStripItem item)
        {
            DefaultItem = item;
            Image = item.Image;
            Text = item.Text;
            ToolTipText = item.Text;
        }

        protected override void OnButtonClick(EventArgs e)
        {
            base.OnButtonClick(e);
            if (DefaultItem != null && DefaultItem.Enabled)
                DefaultItem.PerformClick();
        }
    }
}
