/*
 * Shows a small fixed-size dialog with three choices: open an existing file, create a new blank
 * through a nested dialog, or cancel. The constructor builds the controls, sets the height from
 * the layout, restores the saved screen position and translates the text. The closing handler
 * stores the position again. The Existing button goes through a preview dialog and the application
 * form, and the New button goes through the nested blank dialog. Each closes this dialog only when
 * its step succeeds. Dispose unhooks the handlers once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using qualaRen.Commands;
using Sylenix.Dental;
using valneVex;
using valneVex.Commands;
using valneVex.Components;
using valneVex.Windows.Dialogs;
using valneVex.AppLogic;
using landaRex;

namespace qualaRen
{
    public class NewBlankDialogNoBlankAdmin : Form
    {
        #region Members
        private DomainModel mModel;
        #endregion

        #region Members
        private bool mHasBeenDisposed;
        private IContainer components;
        private CustomTableLayoutPanel CustomTableLayoutPanelContent;
        private Panel panelContent;
        private Button buttonCancel;
        public Button buttonExisting;
        private CustomTableLayoutPanel CustomTableLayoutPanelButtons;
        public Button buttonNew;
        public enum LoadMode
        {
            LoadProject,
            LoadBlank
        }
        private LoadMode mLoadMode = LoadMode.LoadBlank;
        /// <summary>
        /// A value of (-1, -1) means no factor has been recorded yet, so ScaleControl keeps only
        /// the first factor it sees.
        /// </summary>
        private SizeF mCurrentScaleFactor = new SizeF(-1, -1);
        #endregion

        #region Constructors
        public NewBlankDialogNoBlankAdmin(DomainModel model)
        {
            mModel = model;
            this.Font = SystemFonts.MessageBoxFont;
            
            InitializeComponent();
            valneVex.Globals.SetLabelFont(this);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            // Height is the title bar, plus the frame border counted twice for top and bottom,
            // plus the absolute height of the content table.
            this.Height = (int)(ControlUtil.GetTitleBarHeight(this) + SystemInformation.FrameBorderSize.Height * 2 + ControlUtil.GetTableAbsoluteHeight(this.CustomTableLayoutPanelContent));

            // The key must match the one used in the closing handler so the saved position is read
            // back.
            DialogUtil.InitDialogPosition("NewBlankDialogNoBlankAdmin", this, this.Top, this.Left);
            FormClosing += new FormClosingEventHandler(NewBlankDialogNoBlankAdmin_FormClosing);

            // Minimum and maximum are both set to the size just computed, which locks the dialog
            // against resizing.
            MinimumSize = Size;
            MaximumSize = Size;
            FormBorderStyle = FormBorderStyle.FixedDialog;

            // Translation runs last so it reaches every control created above.
            MultiLanguageUtil.TranslateCtrl(this);
        }

        private void NewBlankDialogNoBlankAdmin_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogUtil.SaveDialogPosition("NewBlankDialogNoBlankAdmin", this);
        }

        ~NewBlankDialogNoBlankAdmin()
        {
            Dispose(false);
        }

        /// <summary>
        /// Calls Dispose(true) and then suppresses the finalizer, because the managed cleanup has
        /// already run.
        /// </summary>
        public new void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);

            // For example, if the first call passes 1.25 by 1.25, that factor is stored and later
            // calls leave it unchanged.
            if (mCurrentScaleFactor.Width == -1 && mCurrentScaleFactor.Height == -1)
                mCurrentScaleFactor = new SizeF(factor.Width, factor.Height);
        }
        #endregion

        #region Properties
        public SizeF CurrentScalingFactor
        {
            get { return mCurrentScaleFactor; }
        }
        #endregion
        
        private void LoadBlankCommandExe(BlankType type, double scalingX, double scalingY, double scalingZ, string name, string extID, string charge)
        {
            // Without a command handler nothing happens, including the step that records the
            // last-used type.
            if (valneVex.Commands.CommandHandler.GetInstance() == null)
                return;

            fmHyperDentForm appForm = Globals.GetApplicationForm();
            // When a model database and a current blank both exist, a fresh temporary model is
            // loaded before the command runs.
            if (appForm.mModelDatabase != null && mModel.GetBlank() != null)
            {
                DomainModel tempModel = new DomainModel(false);
                appForm.LoadBlank(tempModel, null);
            }

            Command command = new LoadBlank(scalingX, scalingY, scalingZ, type, name, extID, charge);
            valneVex.Commands.CommandHandler.GetInstance().CommandExe(command);
            AppGlobals.Instance().SetValue("lastUsedBlankTypeID", type.ID);
        }

        private void buttonExisting_Click(object sender, EventArgs e)
        {
            using (OpenProjectPreviewDialog dlg = new OpenProjectPreviewDialog())
            {
                // The using block disposes the icon only after the modal preview dialog has
                // returned.
                using (Icon icon = GraphicsUtil.ImageToIcon(valneVex.Globals.GetOverlayBitmap(valneVex.Globals.imageButtonOpen, true)))
                {
                    dlg.Icon = icon;
                    DialogUtil.ShowModalDialog(dlg, this);
                    if (dlg.FileOK)
                    {
                        // Load model
                        fmHyperDentForm form = Globals.GetApplicationForm();
                        if (form != null)
                        {
                            bool success = false;

                            // The choice follows mLoadMode, which starts as LoadBlank.
                            if (mLoadMode == LoadMode.LoadBlank)
                                success = form.LoadBlank(dlg.OpenDialog.FileName);
                            else
                                success = form.OpenModel(dlg.OpenDialog.FileName);

                            // If loading fails, the dialog stays open.
                            if (success)
                                Close();
                        }
                    }
                }
            }
        }

        private void buttonNew_Click(object sender, EventArgs e)
        {
            using (Dialogs.Blank.NewBlankDialog.NewBlankDialog dlg = new Dialogs.Blank.NewBlankDialog.NewBlankDialog(mModel, null))
            {
               using (valneVex.Globals.SetFormIcon(dlg, "blank_new.png"))
               {

                   // Only an OK result closes this dialog, so cancelling the nested dialog returns
                   // here.
                   if (DialogUtil.ShowModalDialog(dlg, this) == DialogResult.OK)
                       Close();
               }
           }
        }
        
        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // The flag turns repeated calls, including a later call from the finalizer, into
            // no-ops.
            if (mHasBeenDisposed)
                return;

            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                if (buttonNew != null)
                    buttonNew.Click -= new EventHandler(buttonNew_Click);

                if (buttonExisting != null)
                    buttonExisting.Click -= new EventHandler(buttonExisting_Click);

                // Removes the handler that the constructor attached.
                FormClosing -= new FormClosingEventHandler(NewBlankDialogNoBlankAdmin_FormClosing);
            }

            mHasBeenDisposed = true;

            base.Dispose(disposing);
        }
        #endregion
        /// <summary>
        /// The content table has three rows, and its fixed-height middle row holds the button
        /// table. That table has five columns: two 50% fillers center three fixed-width columns
        /// holding Existing, New and Cancel. Enter triggers Existing, and Escape triggers Cancel,
        /// which closes with DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent() {
            this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
            this.panelContent = new System.Windows.Forms.Panel();
            this.CustomTableLayoutPanelButtons = new valneVex.Components.CustomTableLayoutPanel();
            this.buttonExisting = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonNew = new System.Windows.Forms.Button();
            this.CustomTableLayoutPanelContent.SuspendLayout();
            this.CustomTableLayoutPanelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // CustomTableLayoutPanelContent
            // 
            this.CustomTableLayoutPanelContent.ColumnCount = 1;
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.Controls.Add(this.CustomTableLayoutPanelButtons, 0, 1);
            this.CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContent.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
            this.CustomTableLayoutPanelContent.RowCount = 3;
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.StandardDialogButtonAndMarginSize.Height));
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.TabIndex = 2;
            // 
            // panelContent
            // 
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContent.Margin = new System.Windows.Forms.Padding(0);
            this.panelContent.Name = "panelContent";
            this.panelContent.TabIndex = 4;
            // 
            // CustomTableLayoutPanelButtons
            // 
            this.CustomTableLayoutPanelButtons.ColumnCount = 5;
            this.CustomTableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.StandardDialogButtonAndMarginSize.Width));
            this.CustomTableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.StandardDialogButtonAndMarginSize.Width));
            this.CustomTableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.StandardDialogButtonAndMarginSize.Width));
            this.CustomTableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelButtons.Controls.Add(this.buttonExisting, 1, 0);
            this.CustomTableLayoutPanelButtons.Controls.Add(this.buttonCancel, 3, 0);
            this.CustomTableLayoutPanelButtons.Controls.Add(this.buttonNew, 2, 0);
            this.CustomTableLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelButtons.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelButtons.Name = "CustomTableLayoutPanelButtons";
            this.CustomTableLayoutPanelButtons.RowCount = 1;
            this.CustomTableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelButtons.TabIndex = 5;
            // 
            // buttonExisting
            // 
            this.buttonExisting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonExisting.Name = "buttonExisting";
            this.buttonExisting.TabIndex = 3;
            this.buttonExisting.Tag = "General_Existing";
            this.buttonExisting.Text = "Existing";
            this.buttonExisting.UseVisualStyleBackColor = true;
            this.buttonExisting.Click += new System.EventHandler(this.buttonExisting_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Tag = "General_Cancel";
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonNew
            // 
            this.buttonNew.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.TabIndex = 4;
            this.buttonNew.Tag = "General_New";
            this.buttonNew.Text = "New";
            this.buttonNew.UseVisualStyleBackColor = true;
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // NewBlankDialogNoBlankAdmin
            // 
            this.AcceptButton = this.buttonExisting;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.CustomTableLayoutPanelContent);
            this.Name = "NewBlankDialogNoBlankAdmin";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Tag = "Form_Dialog_NewBlank";
            this.Text = "New blank";
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            this.CustomTableLayoutPanelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
