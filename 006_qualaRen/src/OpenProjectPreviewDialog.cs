/*
 * Runs a project-file open dialog with a preview pane. The hosted BlankPreviewPanel is refreshed
 * when the highlighted file changes, releases its image on folder changes and is disposed when the
 * dialog closes. The last used folder and filter index are restored from AppGlobals on
 * construction and written back when a file is accepted, which also sets FileOK.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.IO;

using CustomControls.Controls;
using Sylenix.Dental;
using Sylenix.Utils;
using valneVex.AppLogic;
using valneVex.Windows.Dialogs;
using landaRex;
using InfoBox;

namespace qualaRen
{
    public partial class OpenProjectPreviewDialog : OpenFileDialogEx
    {
        /// <summary>
        /// Set only by the FileOk handler, so it stays false unless a file is accepted.
        /// </summary>
        private bool fileOK = false;

        public bool FileOK
        {
            get { return fileOK; }
        }

        #region Preview
        private BlankPreviewPanel mPreviewPanel = new BlankPreviewPanel();

        public OpenProjectPreviewDialog()
        {
            this.Font = SystemFonts.MessageBoxFont;
            InitializeComponent();
            InitializeSettings();
            valneVex.Globals.SetLabelFont(this);

            groupBoxPreview.Controls.Add(mPreviewPanel);
            mPreviewPanel.Dock = DockStyle.Fill;
            // The preview row gets the panel height plus 30 scaled units, and the dialog 40 more.
            // With AbsoluteHeight 250 and scale 1.25, the row is 287.5 and the height is
            // Math.Round(337.5) = 338.
            float previewHeight = mPreviewPanel.AbsoluteHeight + mPreviewPanel.CurrentScalingFactor.Height * 30;
            
            this.CustomTableLayoutPanel.RowStyles[0].Height = previewHeight ;
            this.Height = (int)Math.Round(previewHeight + mPreviewPanel.CurrentScalingFactor.Height * 40);

            DialogUtil.SetScreenCheckedMinimumSize(this, this.Width, this.Height);

            mPreviewPanel.ParentDialogBoundsEvent += new BlankPreviewPanel.ParentDialogBoundsEventHandler(mPreviewPanel_ParentDialogBoundsEvent);
            this.OpenDialog.FileOk += new CancelEventHandler(OpenProjectPreviewDialog_FileOk);

            this.ContextMenu = new ContextMenu();
            
            MultiLanguageUtil.TranslateCtrl(this);
        }

        private void InitializeSettings()
        {
            try
            {
                this.OpenDialog.Filter = Globals.ProjectFileFilter(true);
                if (AppGlobals.Instance().GetValue("lastUsedProjectFilter") != null)
                {
                    // The stored value is the boxed FilterIndex written by the FileOk handler, so
                    // it unboxes as int; without a stored value the first filter is used.
                    this.OpenDialog.FilterIndex = (int)AppGlobals.Instance().GetValue("lastUsedProjectFilter");
                }
                else
                {
                    this.OpenDialog.FilterIndex = 1;
                }

                this.OpenDialog.RestoreDirectory = true;
                string folderName = AppGlobals.Instance().GetValue("lastUsedProjectFolder") as string;
                if (folderName != null)
                {
                    this.OpenDialog.InitialDirectory = folderName;
                }
            }
            catch (Exception ex)
            {
                // A failure while reading settings is shown in an error box, and construction
                // continues with whatever was set up to that point.
                LocString title = new LocString("Msg_Title_Error", "Error");
                valneVex.Globals.ShowMessageBox(ex.Message, new object[] { title.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error });
            }
        }

        public override void OnFileNameChanged(string filePath)
        {
            try
            {
                mPreviewPanel.InsertPreviewData(filePath);
                // The row height is recomputed because the preview height can change per file.
                // Exceptions from the preview are discarded so that browsing continues.
                this.CustomTableLayoutPanel.RowStyles[0].Height = mPreviewPanel.AbsoluteHeight + mPreviewPanel.CurrentScalingFactor.Height * 30;
            }
            catch (Exception)
            {
            }
        }

        public override void OnFolderNameChanged(string folderName)
        {
            mPreviewPanel.ForcePreviewImageDispose();
        }

        public override void OnClosingDialog()
        {
            if (mPreviewPanel != null)
            {
                this.mPreviewPanel.Dispose();
                // Setting the field to null after disposing means a second close skips the
                // disposal.
                this.mPreviewPanel = null;
            }
        }

        void OpenProjectPreviewDialog_FileOk(object sender, CancelEventArgs e)
        {
            fileOK = true;
            // Saves the chosen file's folder and the filter index, which InitializeSettings reads
            // back for the next dialog.
            AppGlobals.Instance().SetValue("lastUsedProjectFolder", Path.GetDirectoryName(this.OpenDialog.FileName));
            AppGlobals.Instance().SetValue("lastUsedProjectFilter", this.OpenDialog.FilterIndex);
        }

        private Rectangle mPreviewPanel_ParentDialogBoundsEvent()
        {
            return NativeDialogBounds;
        }
        #endregion

        #region ScalingFactors
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);

            // Keeps only the first factor other than (1, 1), in the same way as the template
            // panel.
            if (mCurrentScaleFactor.Width == 1 && mCurrentScaleFactor.Height == 1)
            {
                mCurrentScaleFactor = new SizeF(mCurrentScaleFactor.Width * factor.Width,
                                                         mCurrentScaleFactor.Height * factor.Height);
            }
        }

        public SizeF CurrentScalingFactor
        {
            get
            {
                return mCurrentScaleFactor;
            }
        }
        private SizeF mCurrentScaleFactor = new System.Drawing.SizeF(1.0F, 1.0F);
        #endregion
    }
}
