/*
 * Extends OpenFileDialogEx with a PartPreviewPanel that previews the highlighted file and lets the
 * caller read back a part type and material afterwards. The constructor creates the panel from the
 * intended part type and material, hides its height and material data, and answers its bounds
 * requests with the native dialog's bounds. It also hooks the dialog's file events and sizes the
 * dialog to the panel plus the window frame. File-name changes reload the panel only when the name
 * differs from mCurrentFileName, and folder changes clear it once; FileOk sets FileOK. Dispose
 * unhooks those events and releases the panel, and does this only once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using valneVex;
using valneVex.AppLogic;
using valneVex.Windows.Dialogs;
using Sylenix.Dental;
using CustomControls.Controls;

namespace qualaRen
{
    //---------------------------------------------------------------------------------
    // Description:
    // File open dialog with preview for 3d objects
    //---------------------------------------------------------------------------------

    public class OpenFileDialogObject : OpenFileDialogEx
    {
        //---------------------------------------------------------------------------------
        #region Private member variables
        //---------------------------------------------------------------------------------
        private bool mHasBeenDisposed = false;
        /// <summary>
        /// Set only by the FileOk handler and never cleared in this class.
        /// </summary>
        private bool fileOK = false;

        /// <summary>
        /// Created in the constructor and set to null in Dispose; PartType, Material and the event
        /// handlers all read it.
        /// </summary>
        private PartPreviewPanel mPreviewPanel;        

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Filename holder to compare if the filename has only been translated. Then the rotation doesn't has to be reset.
        /// </summary>
        //---------------------------------------------------------------------------------
        String mCurrentFileName = "";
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

        public IPartType PartType 
        {
            // Read from the panel at the time of the call; this dialog caches nothing.
            get { return mPreviewPanel.PartType; }
        }

        public Material Material
        {
            get { return mPreviewPanel.Material; }
        }
        //---------------------------------------------------------------------------------
        #endregion
        //---------------------------------------------------------------------------------

        System.Drawing.Rectangle mPreviewPanel_ParentDialogBoundsEvent()
        {
            // Answers the panel's ParentDialogBoundsEvent with the native dialog's bounds, so the
            // panel gets the whole dialog's rectangle rather than only this control's.
            return base.NativeDialogBounds;
        }

        //---------------------------------------------------------------------------------
        // Constructor
        //---------------------------------------------------------------------------------
        public OpenFileDialogObject(IPartType intendedPartType, Material intendedMaterial)
            : base(485)
        {
            // Inherit font from parent
            this.Font = System.Drawing.SystemFonts.MessageBoxFont;

            // Init controls
            InitializeComponent();

            valneVex.Globals.SetLabelFont(this);

            // Shape preview panel            
            mPreviewPanel = new PartPreviewPanel(intendedPartType, intendedMaterial);
            Controls.Add(mPreviewPanel);
            mPreviewPanel.Dock = DockStyle.Fill;
            // The panel's height and material data are hidden right after creation and before the
            // dialog is sized from the panel's AbsoluteHeight below.
            mPreviewPanel.HideHeightData();
            mPreviewPanel.HideMaterialData();
            // The panel raises this event when it needs the dialog's bounds, and the method above
            // answers it.
            mPreviewPanel.ParentDialogBoundsEvent += new PartPreviewPanel.ParentDialogBoundsEventHandler(mPreviewPanel_ParentDialogBoundsEvent);

            // Register events for files
            OpenDialog.FileOk += new CancelEventHandler(OpenFileDialogObject_FileOk);
            // Dispose removes all four handlers with matching delegates, so a handler added here
            // needs a matching removal there.
            FileNameChanged += new FileNameChangedHandler(OpenFileDialogObject_FileNameChanged);
            ClosingDialog += new EventHandler(OpenFileDialogObject_ClosingDialog);
            FolderNameChanged += new FileNameChangedHandler(OpenFileDialogObject_FolderNameChanged);            

            this.ContextMenu = new ContextMenu();

            // Runs after the panel is added, so the panel is among the controls passed in.
            valneVex.AppLogic.MultiLanguageUtil.TranslateCtrl(this);

            // Panel height plus the caption and four frame-border heights, e.g. 400 + 23 + 4 × 4 =
            // 439 for a 23-pixel caption and a 4-pixel border.
            float height = mPreviewPanel.AbsoluteHeight + SystemInformation.CaptionHeight + (SystemInformation.FrameBorderSize.Height * 4);
            // Math.Round rounds halves to even, e.g. 438.5 becomes 438 and 438.6 becomes 439.
            Height = (int)Math.Round(height);
            // The rounded height and the current width, after a screen check, become the dialog's
            // minimum size.
            DialogUtil.SetScreenCheckedMinimumSize(this, Width, Height);
        }
        //---------------------------------------------------------------------------------

        //---------------------------------------------------------------------------------
        // Destructor
        //---------------------------------------------------------------------------------
        ~OpenFileDialogObject()
        {
            // On the finalizer path disposing is false, so the managed cleanup is skipped.
            Dispose(false);
        }

        /// <summary>
        /// Hides the base Dispose, so only calls made through this type reach it; it also
        /// suppresses the finalizer.
        /// </summary>
        public new void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        //---------------------------------------------------------------------------------
        // Event called when an file is selected
        //---------------------------------------------------------------------------------
        void OpenFileDialogObject_FileOk(object sender, CancelEventArgs e)
        {
            // Only a confirmed file sets this flag; callers read it through FileOK.
            fileOK = true;
        }
        //---------------------------------------------------------------------------------

        //---------------------------------------------------------------------------------
        // Event called when an file is selected in preview mode
        //---------------------------------------------------------------------------------
        void OpenFileDialogObject_FileNameChanged(OpenFileDialogEx ctrl, string fileName)
        {
            // For example, a second event for "a.stl" right after the first is ignored, while a
            // switch to "b.stl" reloads the panel.
            if (mCurrentFileName.Equals(fileName))
            {
                return;
            }

            mCurrentFileName = fileName;
            mPreviewPanel.InsertPreviewData(mCurrentFileName);
        }
        //---------------------------------------------------------------------------------
        // Event called when an folder is selected in preview mode
        //---------------------------------------------------------------------------------
        void OpenFileDialogObject_FolderNameChanged(OpenFileDialogEx ctrl, string fileName)
        {
            // Only the first folder change after a file clears the preview; while the name is
            // already empty, further folder changes do nothing.
            if (mCurrentFileName.Equals(""))
            {
                return;
            }
            mCurrentFileName = "";

            // The panel receives the empty name, not the folder path.
            mPreviewPanel.InsertPreviewData(mCurrentFileName);
        }
        //---------------------------------------------------------------------------------
        // Event called when dialog closes
        //---------------------------------------------------------------------------------
        void OpenFileDialogObject_ClosingDialog(object sender, EventArgs e)
        {
            // Only the graphic is cleared; PartType and Material can still be read from the panel
            // until Dispose.
            mPreviewPanel.ClearPreviewGraphic();
        }
        //---------------------------------------------------------------------------------
        // Switch Visibility of part type combo box
        //---------------------------------------------------------------------------------
        public void ShowPartTypeBox(bool show)
        {
            // After Dispose the panel is null and the call does nothing; the same holds for
            // ShowMaterialBox.
            if (mPreviewPanel != null)
            {
                mPreviewPanel.ShowPartTypeBox(show);
            }
        }
        //---------------------------------------------------------------------------------
        // Switch Visibility of material type combo box
        //---------------------------------------------------------------------------------
        public void ShowMaterialBox(bool show)
        {
            if (mPreviewPanel != null)
            {
                mPreviewPanel.ShowMaterialBox(show);
            }
        }
        //---------------------------------------------------------------------------------
        #region private methods
        //---------------------------------------------------------------------------------
        /// <summary>
        /// Clean up
        /// </summary>
        //---------------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // Later calls return at once, so events are unhooked and the panel is disposed only
            // once.
            if (mHasBeenDisposed)
            {
                return;
            }

            if (disposing)
            {
                // Un-register events for files
                OpenDialog.FileOk -= new CancelEventHandler(OpenFileDialogObject_FileOk);
                // Unhooked before the panel is released, so no handler runs against the nulled
                // panel afterwards.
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
                    // With the panel nulled, ShowPartTypeBox and ShowMaterialBox do nothing from
                    // here on.
                    mPreviewPanel = null;
                }
            }

            // Set on both the explicit and the finalizer path, so any later call returns at once.
            mHasBeenDisposed = true; 

            base.Dispose(disposing);
        }
        //---------------------------------------------------------------------------------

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
        #endregion private methods
        //---------------------------------------------------------------------------------
    }
}
