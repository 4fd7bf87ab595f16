/*
 * Lets the user pick one template (a mill strategy profile) that suits the blank's material, the
 * machine and every selected part type, and give it to all selected parts. InitializePartControl
 * subscribes to selection changes, and each change runs InsertTemplateData, which reads the
 * material, collects the distinct part types, fills the combo box and preselects the template the
 * parts share. The combo box items and mSelectedPartTypeProfiles are filled together, so an item
 * index is also an index into that list, and buttonAccept_Click relies on this. CloseDown removes
 * the selection subscription.
 */
using Sylenix.Dental;
using landaRex;
using System;

using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using valneVex;

namespace qualaRen.Operations.LaserSintering
{
    public partial class OperationLaserSinteringTemplatePanel : OperationBasePanel
    {
        private Sylenix.Dental.DomainModel mModel;
        private Sylenix.Dental.Material mMaterial;
        /// <summary>
        /// Distinct part types of the current selection, rebuilt from scratch by
        /// UpdateSelectedPartTypes on every selection change.
        /// </summary>
        private List<Sylenix.Dental.IPartType> mSelectedPartTypes = new List<Sylenix.Dental.IPartType>();
        /// <summary>
        /// Kept index-aligned with comboBoxTemplateProfiles.Items: entry i is the profile whose
        /// name is shown as item i.
        /// </summary>
        private List<Sylenix.Dental.MillStrategyProfile> mSelectedPartTypeProfiles = new List<Sylenix.Dental.MillStrategyProfile>();
        /// <summary>
        /// True while SelectCommonBaseProfile sets the index from code, so the change handler does
        /// not clear the "modified" highlight it has just set.
        /// </summary>
        private bool mDisableSelectedIndexChanged;

        public OperationLaserSinteringTemplatePanel()
        {
            // Set before InitializeComponent so the child controls created there inherit this
            // font.
            Font = System.Drawing.SystemFonts.MessageBoxFont;
            InitializeComponent();

            valneVex.Globals.SetLabelFont(this);

            ControlUtil.InitializeOperationImage(CustomTableLayoutPanelParameters, pictureBoxTemplate);
            // BasisHeight is overridden below to include the parameters table.
            Height = this.BasisHeight;
            Width = Convert.ToInt32(Math.Round(valneVex.Globals.OperationPanelMinWidth));
            SetLockedSize();
            // A drop-down list allows no free text, so a choice always has a SelectedIndex that
            // can be mapped to a profile.
            comboBoxTemplateProfiles.DropDownStyle = ComboBoxStyle.DropDownList;
            showAcceptButton = true;
            closeOnAccept = false;
            disableSelect = false;
        }

        #region overrides
        protected override int BasisHeight
        {
            get
            {
                // Base height plus the height of the image and template table.
                return (int)(base.BasisHeight + ControlUtil.GetControlAbsoluteHeight(this.CustomTableLayoutPanelParameters, false));
            }
        }
        #endregion

        /// <summary>
        /// The selected parts (with a part): none without a selection or material.
        /// </summary>
        private List<NestedPart> SelectedParts()
        {
            List<NestedPart> parts = new List<NestedPart>();
            // Without a material the list stays empty, so no part types, templates or assignments
            // follow. A null object list counts as empty, and objects that are not NestedPart or
            // have no Part are skipped.
            if (mSelection != null && mMaterial != null)
                foreach (object o in mSelection.GetObjects() ?? new object[0])
                    if (o is NestedPart && ((NestedPart)o).Part != null)
                        parts.Add((NestedPart)o);
            return parts;
        }

        /// <summary>
        /// The part types of the selected parts, each once.
        /// </summary>
        private void UpdateSelectedPartTypes()
        {
            mSelectedPartTypes.Clear();
            // Duplicates are detected with EqualsPartType rather than by reference; for example,
            // three parts of two types give two entries, in order of first appearance.
            foreach (NestedPart part in SelectedParts())
                if (!mSelectedPartTypes.Exists(t => t.EqualsPartType(part.Part.Type)))
                    mSelectedPartTypes.Add(part.Part.Type);
        }

        /// <summary>
        /// Lists the templates of the blank's material (and the machine) that can be given to
        /// every selected part type: those of the one type the selected parts share, else those
        /// of any type.
        /// </summary>
        private void UpdateProfileSelection()
        {
            // Both lists are cleared together so their indices stay aligned.
            comboBoxTemplateProfiles.Items.Clear();
            mSelectedPartTypeProfiles.Clear();
            if (mSelectedPartTypes.Count == 0)
                return;
            // A type is passed to the filter only when every selected part shares it; otherwise
            // null is passed.
            IPartType common = mSelectedPartTypes.Count == 1 ? mSelectedPartTypes[0] : null;
            List<MillStrategyProfile> profiles = qualaRen.AppLogic.FilterOperations.GetValidMillStrategies(common, mMaterial, mModel.GetMachinetool());
            foreach (MillStrategyProfile profile in profiles ?? new List<MillStrategyProfile>())
                if (profile != null && mSelectedPartTypes.TrueForAll(t => profile.IsAssignableTo(MillTemplateType.PartTypeDependent(t))))
                {
                    mSelectedPartTypeProfiles.Add(profile);
                    comboBoxTemplateProfiles.Items.Add(profile.Name);
                }
            // Items changed, so the panel width is adapted to the longest name.
            UpdateProfileComboBoxWidth();
        }

        /// <summary>
        /// Shows the template all selected parts are based on, marked when one of them was changed
        /// from it; nothing when they have no common one.
        /// </summary>
        private void SelectCommonBaseProfile()
        {
            MillStrategyProfile common = null;
            bool modified = false;
            foreach (NestedPart part in SelectedParts())
            {
                MillStrategy strategy = part.MillStrategy;
                // Any part without a strategy or base profile, or with a different base profile,
                // leaves the freshly cleared list with no selection.
                if (strategy == null || strategy.BaseProfile == null || (common != null && common != strategy.BaseProfile))
                    return;
                common = strategy.BaseProfile;
                // One part differing from its base profile is enough to mark the shared template
                // as modified.
                modified |= !strategy.IsEqualToBaseProfile();
            }
            // Matched by ID, not by reference. The index is -1 when there are no parts or the
            // shared template is not among those offered.
            int index = common != null ? mSelectedPartTypeProfiles.FindIndex(p => p.ID == common.ID) : -1;
            if (index < 0)
                return;
            mDisableSelectedIndexChanged = true;
            comboBoxTemplateProfiles.SelectedIndex = index;
            SetProfileNameLayout(modified);
            mDisableSelectedIndexChanged = false;
        }

        private void SetProfileNameLayout(bool modified)
        {
            // The highlight is used only when an item is actually shown; an empty text always gets
            // the plain colours.
            if (modified && comboBoxTemplateProfiles.Text != "")
            {
                comboBoxTemplateProfiles.HighlightColor = System.Drawing.Color.FromName("Red");
                comboBoxTemplateProfiles.HighlightTextColor = System.Drawing.Color.FromName("Beige");
                comboBoxTemplateProfiles.ShowBackgroundColor = true;
            }
            else
            {
                comboBoxTemplateProfiles.HighlightColor = System.Drawing.Color.FromName("Window");
                comboBoxTemplateProfiles.HighlightTextColor = System.Drawing.Color.FromName("Black");
                comboBoxTemplateProfiles.ShowBackgroundColor = false;
            }
        }

        private void UpdateProfileComboBoxWidth()
        {
            if (comboBoxTemplateProfiles.Items.Count > 0)
            {
                // When the panel is floating, the float window is resized; otherwise the panel
                // width is changed and the size locked again.
                WeifenLuo.WinFormsUI.Docking.FloatWindow fw = GetFloatWindow();
                // Reference width: the combo box width less 12.
                int normalWidth = comboBoxTemplateProfiles.Size.Width - 12;
                // The bitmap only provides a Graphics for measuring the text; nothing is drawn.
                using (System.Drawing.Bitmap bm = new System.Drawing.Bitmap(comboBoxTemplateProfiles.Size.Width, comboBoxTemplateProfiles.Size.Height))
                {
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bm))
                    {
                        float width = normalWidth;
                        foreach (var item in comboBoxTemplateProfiles.Items)
                        {
                            float newWidth = g.MeasureString(item.ToString(), comboBoxTemplateProfiles.Font).Width;
                            if (comboBoxTemplateProfiles.Font.Bold)
                            {
                                // Bold text is allowed 20% extra width.
                                newWidth *= 1.2f;
                            }
                            if (newWidth > width)
                            {
                                width = newWidth;
                            }
                        }
                        // The excess width is added; for example, with normalWidth 188 and the
                        // widest name at 240, the window or panel grows by 52.
                        if (width > normalWidth)
                        {
                            if (fw != null)
                            {
                                this.SetFloatWindowSize((int)(fw.Size.Width + (width - normalWidth)), fw.Size.Height);
                            }
                            else
                            {
                                this.Width = this.Width + (int)(width - normalWidth);
                                SetLockedSize();
                            }
                        }
                        else if (width < normalWidth)
                        {
                            if (fw != null)
                            {
                                this.SetFloatWindowSize((int)(fw.Size.Width - (normalWidth - width)), fw.Size.Height);
                            }
                            else
                            {
                                this.Width = this.Width - (int)(normalWidth - width);
                                SetLockedSize();
                            }
                        }
                    }
                }
            }
        }

        #region Assemble view

        public override bool InitializePartControl(WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel, valneVex.Graphics.ModelView3D modelView, Sylenix.Dental.ObjectSelection selection, bool saveRestoreView)
        {
            // Subscribes and fills the list only if the base setup succeeded and a model is
            // loaded; otherwise returns false.
            if (base.InitializePartControl(dockPanel, modelView, selection, saveRestoreView) && selection != null && modelView != null && modelView.Handler.Scene.Model != null)
            {
                // Paired with the unsubscribe in CloseDown.
                mSelection.Changed += this.mSelection_Changed;
                InsertTemplateData();

                return true;
            }
            return false;
        }

        private void mSelection_Changed(object obj)
        {
            InsertTemplateData();
        }

        /// <summary>
        /// Fills the template list for the selection without enabling Accept; the material is the
        /// blank's (for laser sintering the blank of the machine).
        /// </summary>
        private void InsertTemplateData()
        {
            // Model and material are re-read on every call, so a changed blank is picked up on the
            // next selection change.
            mModel = mModelView != null ? mModelView.Handler.Scene.Model : null;
            Blank blank = mModel != null ? mModel.GetBlank() : null;
            mMaterial = blank != null ? blank.Mat : null;

            // Detached during the refill so clearing and preselecting items does not enable
            // Accept.
            comboBoxTemplateProfiles.SelectedIndexChanged -= comboBoxTemplateProfiles_SelectedIndexChanged;
            UpdateSelectedPartTypes();
            // The list is cleared first, so nothing stays chosen unless the parts share a template.
            UpdateProfileSelection();
            SelectCommonBaseProfile();
            comboBoxTemplateProfiles.SelectedIndexChanged += comboBoxTemplateProfiles_SelectedIndexChanged;
            // Accept stays disabled until the user picks a template.
            EnableAcceptButton(false);
        }
        #endregion

        #region Event handling methods
        public override void CloseDown()
        {
            if (mSelection != null)
            {
                // Without this, the closed panel would keep refilling on every selection change.
                mSelection.Changed -= this.mSelection_Changed;
            }
            base.CloseDown();
        }

        private void comboBoxTemplateProfiles_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            // Any choice by the user, including the preselected template again, enables Accept.
            EnableAcceptButton(true);
            // A template chosen by hand is shown unmarked.
            if (!mDisableSelectedIndexChanged && comboBoxTemplateProfiles.SelectedIndex > -1)
                SetProfileNameLayout(false);
        }

        /// <summary>
        /// Gives the chosen template to every selected part with a strategy, as one undo step.
        /// </summary>
        protected override void buttonAccept_Click(object sender, EventArgs e)
        {
            int index = comboBoxTemplateProfiles.SelectedIndex;
            // Nothing is assigned when no template is chosen or the index does not match the
            // profile list.
            if (index < 0 || index >= mSelectedPartTypeProfiles.Count)
                return;
            // All assignments form one transaction, so a single undo reverts them together.
            mModel.GetUndoManager().StartTransaction();
            foreach (NestedPart part in SelectedParts())
                if (part.MillStrategy != null)
                    part.MillStrategy.Assign(mSelectedPartTypeProfiles[index]);
            mModel.GetUndoManager().CommitTransaction();
            // Disabled again so the same assignment is not repeated without a new choice.
            EnableAcceptButton(false);
        }
        #endregion

    }
}
