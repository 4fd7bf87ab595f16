using System;
using System.Drawing;
using System.Windows.Forms;

using qualaRen.Dialogs.Blank;
using Sylenix.Dental;
using valneVex.AppLogic;
using valneVex.Components;
using valneVex.Windows.Dialogs;
using landaRex;

namespace qualaRen
{
    /// <summary>
    /// Chooses a saved blank of the blank administration (a project saved with its partly milled
    /// blank). In LoadBlank mode the saved blank replaces the blank of the current project and
    /// keeps its parts; in LoadProject mode the saved project is opened. "New" sets up a new blank
    /// and "Existing" opens any project file instead.
    /// </summary>
    public class OpenBlankDialog : Form
    {
        public enum LoadMode
        {
            LoadProject,
            LoadBlank
        }

        private DomainModel mModel;
        private LoadMode mLoadMode;
        /// <summary>
        /// A second Dispose call returns at once, before base.Dispose.
        /// </summary>
        private bool mHasBeenDisposed;

        private BlankDataGridView mBlankDataGridView;
        private CustomTableLayoutPanel CustomTableLayoutPanelContent;
        private Button buttonNew;
        private Button buttonExisting;
        private Button buttonOK;

        public OpenBlankDialog(DomainModel model, LoadMode mode)
        {
            mModel = model;
            mLoadMode = mode;

            Font = SystemFonts.MessageBoxFont;
            InitializeComponent();
            valneVex.Globals.SetLabelFont(this);

            mBlankDataGridView.GridUpdateEvent += new BlankDataGridView.GridUpdateEventHandler(mBlankDataGridView_GridUpdate);
            mBlankDataGridView.NewBlankSelectedEvent += new BlankDataGridView.NewBlankSelectedEventHandler(mBlankDataGridView_NewBlankSelected);
            mBlankDataGridView.BlankDblClickedEvent += new BlankDataGridView.BlankDblClickedEventHandler(mBlankDataGridView_BlankDblClicked);
            // The grid filled itself once while it was built, before these handlers were added.
            mBlankDataGridView_GridUpdate();

            MultiLanguageUtil.TranslateCtrl(this);
        }

        public LoadMode Mode
        {
            get { return mLoadMode; }
        }

        private void mBlankDataGridView_GridUpdate()
        {
            // After the grid reloads, the selection may have changed, so OK is enabled again from
            // the new state.
            mBlankDataGridView.GetBlanks(null, null, null, string.Empty, false, 0.0, 0.0, true);
            mBlankDataGridView_NewBlankSelected();
        }

        private void mBlankDataGridView_NewBlankSelected()
        {
            // OK is usable only while a saved blank is selected.
            buttonOK.Enabled = mBlankDataGridView.SelectedBlank != null;
        }

        private void mBlankDataGridView_BlankDblClicked()
        {
            LoadSelectedBlank();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            LoadSelectedBlank();
        }

        /// <summary>
        /// Loads the selected saved blank as the mode says; the dialog closes only when loading
        /// worked, so another blank can be chosen after an error.
        /// </summary>
        private void LoadSelectedBlank()
        {
            ModelDatabaseManagerItem item = mBlankDataGridView.SelectedBlank;
            fmHyperDentForm form = Globals.GetApplicationForm();
            // With no selection or no application form nothing happens, and the dialog stays open.
            if (item == null || form == null)
                return;

            bool success = (mLoadMode == LoadMode.LoadBlank) ? form.LoadBlank(item.DatabaseFile) : form.OpenModel(item.DatabaseFile);
            if (success)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void buttonNew_Click(object sender, EventArgs e)
        {
            using (Dialogs.Blank.NewBlankDialog.NewBlankDialog dlg = new Dialogs.Blank.NewBlankDialog.NewBlankDialog(mModel, null))
            {
                using (valneVex.Globals.SetFormIcon(dlg, "blank_new.png"))
                {
                    // This dialog closes with OK only when the new blank dialog returns OK.
                    // Cancelling it leaves this dialog open.
                    if (DialogUtil.ShowModalDialog(dlg, this) == DialogResult.OK)
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                }
            }
        }

        private void buttonExisting_Click(object sender, EventArgs e)
        {
            using (OpenProjectPreviewDialog dlg = new OpenProjectPreviewDialog())
            {
                // The icon is disposed only after the file dialog has closed.
                using (Icon icon = GraphicsUtil.ImageToIcon(valneVex.Globals.GetOverlayBitmap(valneVex.Globals.imageButtonOpen, true)))
                {
                    dlg.Icon = icon;
                    DialogUtil.ShowModalDialog(dlg, this);
                    fmHyperDentForm form = Globals.GetApplicationForm();
                    // FileOK is false when no file was chosen, and then the dialog stays open.
                    if (dlg.FileOK && form != null)
                    {
                        string file = dlg.OpenDialog.FileName;
                        bool success = (mLoadMode == LoadMode.LoadBlank) ? form.LoadBlank(file) : form.OpenModel(file);
                        if (success)
                        {
                            DialogResult = DialogResult.OK;
                            Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// OK, Existing and New have DialogResult.None, so only their handlers close the dialog
        /// after a successful load. Cancel closes it by itself.
        /// </summary>
        private void InitializeComponent()
        {
            mBlankDataGridView = new BlankDataGridView(false);
            FlowLayoutPanel buttons;
            CustomTableLayoutPanelContent = DialogButtonRow.CreateLayout(mBlankDataGridView, out buttons);

            SuspendLayout();
            CancelButton = DialogButtonRow.AddButton(buttons, "buttonCancel", "General_Cancel", "Cancel", DialogResult.Cancel);
            buttonOK = DialogButtonRow.AddButton(buttons, "buttonOK", "General_OK", "OK", DialogResult.None);
            buttonOK.Click += new EventHandler(buttonOK_Click);
            AcceptButton = buttonOK;
            buttonExisting = DialogButtonRow.AddButton(buttons, "buttonExisting", "Form_Dialog_LoadBlank_Existing", "Existing", DialogResult.None);
            buttonExisting.Click += new EventHandler(buttonExisting_Click);
            buttonNew = DialogButtonRow.AddButton(buttons, "buttonNew", "Form_Dialog_LoadBlank_New", "New", DialogResult.None);
            buttonNew.Click += new EventHandler(buttonNew_Click);
            // A new blank replaces the blank of the current project, so it is offered only there.
            buttonNew.Visible = (mLoadMode == LoadMode.LoadBlank);

            Controls.Add(CustomTableLayoutPanelContent);
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Tag = (mLoadMode == LoadMode.LoadBlank) ? "Form_Dialog_LoadBlank" : "Form_Dialog_LoadProject";
            Text = (mLoadMode == LoadMode.LoadBlank) ? "Choose blank" : "Open project";
            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (mHasBeenDisposed)
                return;

            // The handlers are removed only on an explicit Dispose, not during finalization.
            if (disposing && mBlankDataGridView != null)
            {
                mBlankDataGridView.GridUpdateEvent -= new BlankDataGridView.GridUpdateEventHandler(mBlankDataGridView_GridUpdate);
                mBlankDataGridView.NewBlankSelectedEvent -= new BlankDataGridView.NewBlankSelectedEventHandler(mBlankDataGridView_NewBlankSelected);
                mBlankDataGridView.BlankDblClickedEvent -= new BlankDataGridView.BlankDblClickedEventHandler(mBlankDataGridView_BlankDblClicked);
                buttonOK.Click -= new EventHandler(buttonOK_Click);
                buttonNew.Click -= new EventHandler(buttonNew_Click);
                buttonExisting.Click -= new EventHandler(buttonExisting_Click);
            }
            mHasBeenDisposed = true;
            base.Dispose(disposing);
        }
    }
}
