/*
 * Shows the parts queue in a grid filtered by the blank's material, previews the selected entry
 * and loads the chosen entries into the project. The constructor hooks three grid events and then
 * runs the grid-update handler once. That handler refills the grid and then refreshes the Load
 * button and the preview from the current selection. The Load button and a double-click both go to
 * LoadSelectedParts. It loads each entry's file through the model view, applies the preview's part
 * type and material, passes the loaded parts to the application form and closes the dialog with
 * OK. Dispose removes the handlers once, guarded by mHasBeenDisposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Sylenix.Dental;
using valneVex.AppLogic;
using valneVex.Components;
using valneVex.Graphics;

namespace qualaRen
{
    /// <summary>
    /// Loads parts from the part queue (the new parts the part status manager knows). The list
    /// is filtered by the blank's material; the preview shows the selected part and lets the user
    /// set its part type and material. "Load" adds the selected parts to the project the way the
    /// open-part file dialog does.
    /// </summary>
    public class OpenPartDialog : Form
    {
        /// <summary>
        /// Loads each queue entry's part file; when it is null, LoadSelectedParts returns without
        /// loading anything.
        /// </summary>
        private ModelView3D mModelView;
        /// <summary>
        /// Source of the blank whose material filters the grid; with no model the filter material
        /// is null.
        /// </summary>
        private DomainModel mModel;
        /// <summary>
        /// Set at the end of the first Dispose, so a second call skips unhooking and the base
        /// Dispose.
        /// </summary>
        private bool mHasBeenDisposed;

        private PartDataGridView mPartDataGridView;
        private PartPreviewPanel mPartPreviewPanel;
        private SplitContainer splitContainer;
        private CustomTableLayoutPanel CustomTableLayoutPanelContent;
        private Button buttonLoad;

        public OpenPartDialog(ModelView3D modelView, DomainModel model)
        {
            mModelView = modelView;
            mModel = model;

            Font = SystemFonts.MessageBoxFont;
            InitializeComponent();
            valneVex.Globals.SetLabelFont(this);

            // The handlers are removed again in Dispose with equal delegates.
            mPartDataGridView.GridUpdateEvent += new PartDataGridView.GridUpdateEventHandler(mPartDataGridView_GridUpdate);
            mPartDataGridView.NewPartSelectedEvent += new PartDataGridView.NewPartSelectedEventHandler(mPartDataGridView_NewPartSelected);
            mPartDataGridView.PartDblClickedEvent += new PartDataGridView.PartDblClickedEventHandler(mPartDataGridView_PartDblClicked);
            // The grid filled itself once while it was built, before these handlers were added.
            mPartDataGridView_GridUpdate();

            // Runs after InitializeComponent, so the buttons built there are translated as well.
            MultiLanguageUtil.TranslateCtrl(this);
        }

        /// <summary>
        /// Null when there is no model or the model has no blank; the result is passed to
        /// GetAllNewParts as the filter.
        /// </summary>
        private Material BlankMaterial
        {
            get
            {
                Blank blank = (mModel != null) ? mModel.GetBlank() : null;
                return (blank != null) ? blank.Mat : null;
            }
        }

        private void mPartDataGridView_GridUpdate()
        {
            // The refill is followed by the selection handler, so the Load button and preview
            // match the grid's rows after every refresh.
            mPartDataGridView.GetAllNewParts(BlankMaterial, 0.0, string.Empty);
            mPartDataGridView_NewPartSelected();
        }

        private void mPartDataGridView_NewPartSelected()
        {
            PartStatusManagerItem[] parts = mPartDataGridView.SelectedParts;
            // Any selection enables Load; with none selected Load is disabled and, when
            // SelectedPart is also null, the preview is cleared.
            buttonLoad.Enabled = parts != null && parts.Length > 0;

            // The preview follows the single SelectedPart, while loading uses the whole
            // SelectedParts array.
            PartStatusManagerItem part = mPartDataGridView.SelectedPart;
            if (part != null)
                mPartPreviewPanel.InsertPreviewData(part);
            else
                mPartPreviewPanel.ClearPreviewGraphic();
        }

        private void mPartDataGridView_PartDblClicked()
        {
            LoadSelectedParts();
        }

        private void buttonLoad_Click(object sender, EventArgs e)
        {
            LoadSelectedParts();
        }

        /// <summary>
        /// Loads the selected queue entries. With one part the part type and material of the
        /// preview are applied; with several only to parts without margin lines and screw
        /// channels, as the open-part file dialog does.
        /// </summary>
        private void LoadSelectedParts()
        {
            PartStatusManagerItem[] items = mPartDataGridView.SelectedParts;
            fmHyperDentForm form = Globals.GetApplicationForm();
            // On any missing input it returns without closing, so the dialog stays open.
            if (items == null || items.Length == 0 || mModelView == null || form == null)
                return;

            bool multi = items.Length > 1;
            // Read once before the loop, so every loaded part gets the same type and material from
            // the preview.
            IPartType partType = mPartPreviewPanel.PartType;
            Material material = mPartPreviewPanel.Material;
            List<NestedPart> loaded = new List<NestedPart>();

            foreach (PartStatusManagerItem item in items)
            {
                if (item == null)
                    continue;
                // Entries whose file yields no NestedPart or no Part are skipped and are not
                // passed on.
                NestedPart np = mModelView.LoadObject(item.PartFile);
                if (np == null || np.Part == null)
                    continue;

                // Example: with three parts selected, one of them with two prep lines, that part
                // keeps its type and the other two get the preview's type; a single part gets the
                // type regardless.
                if (partType != null && (!multi || (np.Part.CountPrepLines() == 0 && np.Part.CountScrewChannels() == 0)))
                    np.Part.Type = partType;
                // The material is applied in single and multiple loads alike, and only when it
                // differs from the part's current one.
                if (material != null && material != np.Part.IntendedMaterial)
                    np.Part.IntendedMaterial = material;
                loaded.Add(np);
            }

            // Runs even when every entry was skipped, so the dialog then closes with OK and an
            // empty list.
            form.ObjectsDropped(loaded);
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Grid on the left and preview on the right of the splitter, with a button row below. Load
        /// has DialogResult.None, so clicking it does not close the form by itself;
        /// LoadSelectedParts closes it after loading.
        /// </summary>
        private void InitializeComponent()
        {
            mPartDataGridView = new PartDataGridView(false);
            mPartPreviewPanel = new PartPreviewPanel();
            splitContainer = new SplitContainer();
            splitContainer.SuspendLayout();
            SuspendLayout();

            splitContainer.Orientation = Orientation.Vertical;
            mPartDataGridView.Dock = DockStyle.Fill;
            mPartPreviewPanel.Dock = DockStyle.Fill;
            splitContainer.Panel1.Controls.Add(mPartDataGridView);
            splitContainer.Panel2.Controls.Add(mPartPreviewPanel);

            FlowLayoutPanel buttons;
            CustomTableLayoutPanelContent = DialogButtonRow.CreateLayout(splitContainer, out buttons);
            CancelButton = DialogButtonRow.AddButton(buttons, "buttonCancel", "General_Cancel", "Cancel", DialogResult.Cancel);
            buttonLoad = DialogButtonRow.AddButton(buttons, "buttonLoad", "General_Load", "Load", DialogResult.None);
            buttonLoad.Click += new EventHandler(buttonLoad_Click);
            AcceptButton = buttonLoad;

            Controls.Add(CustomTableLayoutPanelContent);
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Tag = "Form_Dialog_LoadPart";
            Text = "Load parts";
            splitContainer.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Unhooks the grid events and the Load click only on an explicit dispose; the flag then
        /// makes later calls return at once.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (mHasBeenDisposed)
                return;

            if (disposing && mPartDataGridView != null)
            {
                mPartDataGridView.GridUpdateEvent -= new PartDataGridView.GridUpdateEventHandler(mPartDataGridView_GridUpdate);
                mPartDataGridView.NewPartSelectedEvent -= new PartDataGridView.NewPartSelectedEventHandler(mPartDataGridView_NewPartSelected);
                mPartDataGridView.PartDblClickedEvent -= new PartDataGridView.PartDblClickedEventHandler(mPartDataGridView_PartDblClicked);
                buttonLoad.Click -= new EventHandler(buttonLoad_Click);
            }
            mHasBeenDisposed = true;
            base.Dispose(disposing);
        }
    }
}
