// Stand-in for the CustomControls library (not served by NuGet): an open-file dialog with an
// add-on area. The control itself is the add-on area (a preview, filled by subclasses); ShowDialog
// puts it beside a file list in a window of its own. The settings are read from, and the chosen
// files written back to, the standard OpenFileDialog in OpenDialog, whose FileOk event is raised
// when the user accepts.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CustomControls.OS;

namespace CustomControls.OS
{
    /// <summary>How the file list shows its entries.</summary>
    public enum FolderViewMode
    {
        Icons,
        List,
        Details,
    }
}

namespace CustomControls.Controls
{
    public delegate void FileNameChangedHandler(OpenFileDialogEx sender, string filePath);

    /// <summary>Where the dialog window opens: centred on the screen (Right) or on its owner (Parent); the add-on area stands right of the file list.</summary>
    public enum AddonWindowLocation
    {
        Right,
        Parent,
    }

    public class OpenFileDialogEx : UserControl
    {
        readonly OpenFileDialog mOpenDialog = new OpenFileDialog();
        readonly int mFileListWidth;
        FileListPanel mFileList;

        public OpenFileDialogEx()
            : this(500)
        {
        }

        /// <param name="fileListWidth">The width of the file list beside the add-on area.</param>
        public OpenFileDialogEx(int fileListWidth)
        {
            mFileListWidth = fileListWidth;
            DefaultViewMode = FolderViewMode.Details;
        }

        /// <summary>The standard dialog that holds the settings (folder, filter, title, ...) and the result.</summary>
        public OpenFileDialog OpenDialog
        {
            get { return mOpenDialog; }
        }

        public Icon Icon { get; set; }
        public AddonWindowLocation StartLocation { get; set; }
        public FolderViewMode DefaultViewMode { get; set; }

        /// <summary>The screen bounds of the file list part of the open dialog (empty while it is not shown).</summary>
        protected Rectangle NativeDialogBounds
        {
            get { return mFileList != null && mFileList.IsHandleCreated ? mFileList.RectangleToScreen(mFileList.ClientRectangle) : Rectangle.Empty; }
        }

        /// <summary>A file was selected in the list.</summary>
        public event FileNameChangedHandler FileNameChanged;

        /// <summary>The list moved to another folder.</summary>
        public event FileNameChangedHandler FolderNameChanged;

        /// <summary>The dialog is closing.</summary>
        public event EventHandler ClosingDialog;

        public virtual void OnFileNameChanged(string filePath)
        {
            FileNameChangedHandler handler = FileNameChanged;
            if (handler != null)
                handler(this, filePath);
        }

        public virtual void OnFolderNameChanged(string folderName)
        {
            FileNameChangedHandler handler = FolderNameChanged;
            if (handler != null)
                handler(this, folderName);
        }

        public virtual void OnClosingDialog()
        {
            EventHandler handler = ClosingDialog;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public DialogResult ShowDialog()
        {
            return ShowDialog(null);
        }

        /// <summary>Shows the file list with this control beside it; OK when files were accepted.</summary>
        public DialogResult ShowDialog(IWin32Window owner)
        {
            using (Form host = new Form())
            {
                host.Text = string.IsNullOrEmpty(OpenDialog.Title) ? "Open" : OpenDialog.Title;
                if (Icon != null)
                    host.Icon = Icon;
                host.ShowInTaskbar = false;
                host.MinimizeBox = false;
                host.StartPosition = StartLocation == AddonWindowLocation.Parent && owner != null
                    ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
                host.ClientSize = new Size(mFileListWidth + Width, Math.Max(Height, 400));

                mFileList = new FileListPanel(this);
                mFileList.Dock = DockStyle.Left;
                mFileList.Width = mFileListWidth;
                Dock = DockStyle.Fill;
                host.Controls.Add(this);
                host.Controls.Add(mFileList);
                host.AcceptButton = mFileList.OpenButton;
                host.CancelButton = mFileList.CancelButton;
                host.FormClosing += delegate { OnClosingDialog(); };
                try
                {
                    return host.ShowDialog(owner);
                }
                finally
                {
                    // The control belongs to the caller: it leaves the window before the window goes.
                    host.Controls.Remove(this);
                    mFileList = null;
                }
            }
        }

        /// <summary>Writes the chosen files into OpenDialog and raises its FileOk; false when a handler cancels.</summary>
        internal bool Accept(string[] files, int filterIndex)
        {
            OpenDialog.FileName = files[0];
            typeof(FileDialog).GetField("fileNames", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(OpenDialog, files);
            OpenDialog.FilterIndex = filterIndex;
            CancelEventArgs e = new CancelEventArgs();
            typeof(FileDialog).GetMethod("OnFileOk", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(OpenDialog, new object[] { e });
            return !e.Cancel;
        }
    }
}
