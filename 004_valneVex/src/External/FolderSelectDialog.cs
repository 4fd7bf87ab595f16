using System;
using System.Windows.Forms;

namespace FolderSelect
{
    /// <summary>
    /// Lets the user choose a folder: FileName is the chosen folder.
    /// </summary>
    public class FolderSelectDialog
    {
        public FolderSelectDialog()
        {
            InitialDirectory = string.Empty;
            Title = string.Empty;
            FileName = string.Empty;
        }

        public string InitialDirectory { get; set; }
        public string Title { get; set; }
        public string FileName { get; set; }

        public bool ShowDialog()
        {
            return ShowDialog(IntPtr.Zero);
        }

        /// <summary>
        /// Owned by the window of the handle (none for IntPtr.Zero).
        /// </summary>
        public bool ShowDialog(IntPtr hWndOwner)
        {
            return ShowDialog(hWndOwner != IntPtr.Zero ? Control.FromHandle(hWndOwner) : null);
        }

        /// <summary>
        /// True when a folder was chosen.
        /// </summary>
        public bool ShowDialog(IWin32Window owner)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = Title;
                dialog.SelectedPath = string.IsNullOrEmpty(FileName) ? InitialDirectory : FileName;
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                    return false;
                FileName = dialog.SelectedPath;
                return true;
            }
        }
    }
}
