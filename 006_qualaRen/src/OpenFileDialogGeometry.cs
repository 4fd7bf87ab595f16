/*
 * Extends OpenFileDialogEx with a GeometryPreviewPanel that fills the custom area and previews the
 * file the user points at. InitializeComponent calls InitializePanelControls, which creates the
 * panel and hooks the dialog's file, folder, closing and FileOk events; a Load handler then sizes
 * the dialog to the panel's height. A file-name change loads that file into the panel, a folder
 * change passes an empty name, closing clears the preview, and FileOk sets the FileOK flag the
 * caller reads afterwards. Dispose unhooks those events before releasing the panel and guards
 * itself against running twice.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CustomControls.Controls;

namespace qualaRen
{
    //---------------------------------------------------------------------------------
    // Description:
    // File open dialog with preview for geometry objects
    //---------------------------------------------------------------------------------
    public class OpenFileDialogGeometry : OpenFileDialogEx
    {
        //---------------------------------------------------------------------------------
        #region Private member variables
        //---------------------------------------------------------------------------------
        private bool mHasBeenDisposed = false;
        /// <summary>
        /// Set by the FileOk handler and never reset in this class, so once true it stays true for
        /// this instance.
        /// </summary>
        private bool fileOK = false;

        /// <summary>
        /// Created in InitializePanelControls and set to null in Dispose; every event handler and
        /// the Load handler use it.
        /// </summary>
        private GeometryPreviewPanel mPreviewPanel;

        private System.ComponentModel.IContainer components;
        //---------------------------------------------------------------------------------
        #endregion
        //---------------------------------------------------------------------------------

        //---------------------------------------------------------------------------------
        #region Public members
        //---------------------------------------------------------------------------------
        public bool FileOK
        {
            get { return fileOK; }
        }
        //---------------------------------------------------------------------------------
        #endregion
        //---------------------------------------------------------------------------------

        String mCurrentFileName = "";

        //---------------------------------------------------------------------------------
        // Constructor
        //---------------------------------------------------------------------------------
        public OpenFileDialogGeometry()
            : base(485)
        {
            // Inherit font from parent
            this.Font = System.Drawing.SystemFonts.MessageBoxFont;

            // Init controls
            InitializeComponent();

            // Runs after InitializeComponent, so the preview panel already exists and is among the
            // controls these calls receive.
            valneVex.Globals.SetLabelFont(this);
            valneVex.AppLogic.MultiLanguageUtil.TranslateCtrl(this);

            // Add startup event
            Load += new EventHandler(OpenFileDialogGeometry_Load);
        }
        //---------------------------------------------------------------------------------

        //---------------------------------------------------------------------------------
        // Initialize controls for panel
        //---------------------------------------------------------------------------------
        private void InitializePanelControls()
        {            
            // Shape preview panel
            mPreviewPanel = new GeometryPreviewPanel();
            // Fill makes the panel cover this control's whole client area.
            mPreviewPanel.Dock = DockStyle.Fill;
            Controls.Add(mPreviewPanel);

            // Register events for files
            OpenDialog.FileOk += new CancelEventHandler(OpenFileDialogObject_FileOk);
            // Dispose removes all four handlers with matching delegates; any handler added here
            // needs a matching removal there.
            FileNameChanged += new FileNameChangedHandler(OpenFileDialogObject_FileNameChanged);
            ClosingDialog += new EventHandler(OpenFileDialogObject_ClosingDialog);
            FolderNameChanged += new FileNameChangedHandler(OpenFileDialogObject_FolderNameChanged);

            this.ContextMenu = new ContextMenu();
        }
        //---------------------------------------------------------------------------------

        //---------------------------------------------------------------------------------
        // Load event, change dialog size
        //---------------------------------------------------------------------------------
        void OpenFileDialogGeometry_Load(object sender, EventArgs e)
        {
            // The height comes from the panel alone and is rounded with Math.Round's
            // round-half-to-even default, e.g. 412.6 becomes 413 and 412.5 becomes 412. The
            // rounded size, after a screen check, then becomes the minimum size.
            float height = mPreviewPanel.AbsoluteHeight;
            Height = (int)Math.Round(height);
            valneVex.Windows.Dialogs.DialogUtil.SetScreenCheckedMinimumSize(this, Width, Height);
        }
        //---------------------------------------------------------------------------------

        //---------------------------------------------------------------------------------
        // Destructor
        //---------------------------------------------------------------------------------
        ~OpenFileDialogGeometry()
        {
            // On the finalizer path disposing is false, so only the disposed flag and the base
            // cleanup run; event removal and panel disposal are skipped.
            Dispose(false);
        }

        /// <summary>
        /// Hides the base Dispose instead of overriding it, so a call through a base-typed
        /// reference does not reach this method; it also suppresses the finalizer.
        /// </summary>
        public new void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        //---------------------------------------------------------------------------------

        //---------------------------------------------------------------------------------
        // Event called when an file is selected
        //---------------------------------------------------------------------------------
        void OpenFileDialogObject_FileOk(object sender, CancelEventArgs e)
        {
            // Only a confirmed file sets this flag; callers read it through FileOK once the dialog
            // is done.
            fileOK = true;
        }
        
        // Event called when an file is selected in stl preview mode
        void OpenFileDialogObject_FileNameChanged(OpenFileDialogEx ctrl, string fileName)
        {
            // Each notification reloads the preview, even when the same name arrives again.
            mCurrentFileName = fileName;
   
            mPreviewPanel.InsertPreviewData(mCurrentFileName);
        }

        //---------------------------------------------------------------------------------
        // Event called when an folder is selected in preview mode
        //---------------------------------------------------------------------------------
        void OpenFileDialogObject_FolderNameChanged(OpenFileDialogEx ctrl, string fileName)
        {
            // The panel receives an empty name instead of the folder path, and the last file name
            // is forgotten.
            mCurrentFileName = "";
            mPreviewPanel.InsertPreviewData(mCurrentFileName);
        }
        //---------------------------------------------------------------------------------
        // Event called when dialog closes
        //---------------------------------------------------------------------------------
        void OpenFileDialogObject_ClosingDialog(object sender, EventArgs e)
        {
            // Only the preview graphic is cleared; the panel itself stays until Dispose.
            mPreviewPanel.ClearPreviewGraphic();
        }
        //---------------------------------------------------------------------------------
        // Clean up
        //---------------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // Second and later calls return at once, so unhooking and panel disposal happen only
            // once.
            if (mHasBeenDisposed)
            {
                return;
            }

            if (disposing)
            {
                // Un-register events for files
                OpenDialog.FileOk -= new CancelEventHandler(OpenFileDialogObject_FileOk);
                // Events are unhooked before the panel is released, so no later notification
                // reaches a handler that would use the nulled panel.
                FileNameChanged -= new FileNameChangedHandler(OpenFileDialogObject_FileNameChanged);
                ClosingDialog -= new EventHandler(OpenFileDialogObject_ClosingDialog);
                FolderNameChanged -= new FileNameChangedHandler(OpenFileDialogObject_FolderNameChanged);

                if (components != null)
                {
                    components.Dispose();
                }

                if (mPreviewPanel != null)
                {
                    mPreviewPanel.Dispose();
                    // Nulling the field leaves no reference to the disposed panel in this dialog.
                    mPreviewPanel = null;
                }
            }

            // Set on both paths, so any later call, explicit or from the finalizer, returns at
            // once.
            mHasBeenDisposed = true;

            base.Dispose(disposing);
        }
        //---------------------------------------------------------------------------------
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        //---------------------------------------------------------------------------------
        private void InitializeComponent()
        {
            this.SuspendLayout();
            InitializePanelControls();
            //
            // OpenFileDialogObject
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "OpenFileDialogObject";
            this.Size = new System.Drawing.Size(330, 459);
            this.ResumeLayout(false);

        }
        //---------------------------------------------------------------------------------
        #endregion

    }
}
