using System;
using System.Collections.Generic;
using System.Windows.Forms;
using valneVex.Commands;

namespace valneVex.AppLogic
{
    /// <summary>
    /// Tool strip buttons of which one is checked at a time. Items are keyed by the name of the
    /// command they run (or by their name).
    /// </summary>
    public class ToolStripRadioButtonGroup : IGroupItem
    {
        private string mName;
        private List<ToolStripButton> mItems = new List<ToolStripButton>();

        public ToolStripRadioButtonGroup(string name)
        {
            mName = name;
        }

        public string Name
        {
            get { return mName; }
        }

        public List<ToolStripButton> Items
        {
            get { return mItems; }
        }

        public void AddItem(ToolStripButton button)
        {
            if (button == null || mItems.Contains(button))
                return;
            button.CheckOnClick = false;
            button.Click += new EventHandler(Button_Click);
            mItems.Add(button);
        }

        private void Button_Click(object sender, EventArgs e)
        {
            Check(sender as ToolStripButton);
        }

        /// <summary>
        /// Checks the button whose command type name (or item name) is identifier.
        /// </summary>
        public void CheckItem(string identifier)
        {
            foreach (ToolStripButton button in mItems)
            {
                if (identifier != null && identifier.Equals(GetKey(button)))
                {
                    Check(button);
                    return;
                }
            }
        }

        private void Check(ToolStripButton checkedButton)
        {
            if (checkedButton == null)
                return;
            foreach (ToolStripButton button in mItems)
                button.Checked = (button == checkedButton);
        }

        private static string GetKey(ToolStripButton button)
        {
            CommandEntry entry = button.Tag as CommandEntry;
            if (entry != null && entry.CmdType != null)
                return entry.CmdType.Name;
            return button.Name;
        }
    }
}
