/*
 * Extends an open-file dialog with a group box whose caption is a check box and which holds a 3D
 * preview panel. Each new file name is loaded as a mesh and handed to the panel, and a folder
 * change empties the preview. Unchecking the box hides the mesh without unloading it. The check
 * state is read from the application settings during construction and written back when the dialog
 * closes. FileOK becomes true when the inner dialog accepts a file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CustomControls.Controls;
using Sylenix.Dental;
using Sylenix.Geo;
using valneVex.AppLogic;
using valneVex.Windows.Panels;

namespace valneVex
{
    /// <summary>
    /// An open-file dialog with a 3D preview of the selected mesh file; the preview can be
    /// switched off with the check box of its group. FileOK tells whether a file was accepted.
    /// </summary>
    public class OpenFilePreviewDialog : OpenFileDialogEx
    {
        /// <summary>
        /// A group box with a check box in its caption.
        /// </summary>
        protected class CheckGroupBox : GroupBox
        {
            private CheckBox mCheckBox = new CheckBox();

            public CheckGroupBox()
            {
                mCheckBox.AutoSize = true;
                // Placed on the caption line of the group box, so the check box takes the place of
                // the caption.
                mCheckBox.Location = new Point(8, 0);
                mCheckBox.CheckedChanged += delegate { OnCheckedChanged(); };
                Controls.Add(mCheckBox);
            }

            public event EventHandler CheckedChanged;

            public bool Checked
            {
                get { return mCheckBox.Checked; }
                set { mCheckBox.Checked = value; }
            }

            /// <summary>
            /// The caption text is held by the check box, so setting Text labels the check box
            /// rather than the frame.
            /// </summary>
            public override string Text
            {
                get { return mCheckBox != null ? mCheckBox.Text : base.Text; }
                set { if (mCheckBox != null) mCheckBox.Text = value; }
            }

            private void OnCheckedChanged()
            {
                if (CheckedChanged != null)
                    CheckedChanged(this, EventArgs.Empty);
            }
        }

        protected CheckGroupBox groupBoxPreview;
        private ModelViewPanel mModelViewPanel;
        private Mesh3d mMesh;
        private string mCurrentFileName = string.Empty;
        private bool mFileOK;
        private bool mHasBeenDisposed;

        public OpenFilePreviewDialog() : base()
        {
            Font = SystemFonts.MessageBoxFont;
            Size = new Size(350, 400);

            mModelViewPanel = new ModelViewPanel();
            mModelViewPanel.Dock = DockStyle.Fill;
            groupBoxPreview = new CheckGroupBox();
            groupBoxPreview.Dock = DockStyle.Fill;
            groupBoxPreview.Tag = "General_Preview";
            groupBoxPreview.Text = MultiLanguageUtil.TranslateStringID("General_Preview", "Preview");
            groupBoxPreview.Controls.Add(mModelViewPanel);
            // Toggling the box sends the current mesh, or null, to the panel again; no file is
            // reloaded.
            groupBoxPreview.CheckedChanged += delegate { ShowPreview(); };
            Controls.Add(groupBoxPreview);

            OpenDialog.FileOk += new CancelEventHandler(OpenDialog_FileOk);
            FileNameChanged += new FileNameChangedHandler(Dialog_FileNameChanged);
            FolderNameChanged += new FileNameChangedHandler(Dialog_FolderNameChanged);
            ClosingDialog += delegate { SaveSettings(); };

            // Settings load last, after the handlers are attached, so restoring the check state
            // takes the same CheckedChanged path as a user click.
            LoadSettings();
        }

        public bool FileOK
        {
            get { return mFileOK; }
        }

        /// <summary>
        /// Reads whether the preview is shown from the settings.
        /// </summary>
        protected virtual void LoadSettings()
        {
            // Only a stored bool is used; a missing value or a value of another type leaves the
            // box unchecked.
            object show = AppGlobals.Instance() != null ? AppGlobals.Instance().GetValue("defaultShowPreview") : null;
            if (show is bool)
                groupBoxPreview.Checked = (bool)show;
        }

        protected virtual void SaveSettings()
        {
            if (AppGlobals.Instance() != null)
                AppGlobals.Instance().SetValue("defaultShowPreview", groupBoxPreview.Checked);
        }

        private void OpenDialog_FileOk(object sender, CancelEventArgs e)
        {
            // Set on accept and never reset within the dialog, so it stays true once a file has
            // been accepted.
            mFileOK = true;
        }

        private void Dialog_FileNameChanged(OpenFileDialogEx sender, string fileName)
        {
            // A repeated notification for the same name is ignored, so the file is not read again.
            if (fileName == null || fileName.Equals(mCurrentFileName))
                return;
            mCurrentFileName = fileName;
            LoadMesh();
        }

        private void Dialog_FolderNameChanged(OpenFileDialogEx sender, string folderName)
        {
            // With no file selected there is nothing to clear; otherwise the preview is emptied
            // for the new folder.
            if (mCurrentFileName.Length == 0)
                return;
            mCurrentFileName = string.Empty;
            LoadMesh();
        }

        /// <summary>
        /// Reads the selected file as a mesh; a file that is no mesh shows nothing.
        /// </summary>
        private void LoadMesh()
        {
            // The previous mesh is disposed before any load, so a failed load leaves an empty
            // preview rather than the old file.
            if (mMesh != null)
            {
                mMesh.Dispose();
                mMesh = null;
            }
            if (mCurrentFileName.Length > 0 && File.Exists(mCurrentFileName))
            {
                try
                {
                    // Any exception from the loader counts as a file that is not a readable mesh,
                    // and the preview then shows nothing.
                    mMesh = MeshLoader.Load(mCurrentFileName, 0.01);
                }
                catch (Exception)
                {
                    mMesh = null;
                }
            }
            ShowPreview();
        }

        private void ShowPreview()
        {
            // Unchecked passes null but keeps mMesh, so checking the box again shows the mesh
            // without reloading it.
            mModelViewPanel.SetMesh(groupBoxPreview.Checked ? mMesh : null, true);
        }

        protected override void Dispose(bool disposing)
        {
            // The mesh and the panel are released only once, while base.Dispose runs on every
            // call.
            if (!mHasBeenDisposed && disposing)
            {
                if (mMesh != null)
                    mMesh.Dispose();
                mModelViewPanel.Dispose();
                mHasBeenDisposed = true;
            }
            base.Dispose(disposing);
        }
    }
}
