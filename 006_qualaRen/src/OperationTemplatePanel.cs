/*
 * A docked operation panel that applies a mill strategy profile to every selected nested part.
 * Once initialized against a model view and selection, each selection change runs the same
 * refresh. The refresh collects the distinct part types of the selection and fills the combo box
 * with profiles valid for the blank's material, the machine tool and each of those types. It then
 * preselects the base profile shared by all selected parts, highlighting it when any part's
 * strategy differs from it. Accept assigns the chosen profile to each selected part's mill
 * strategy inside a single undo transaction.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Sylenix.Utils;
using Sylenix.Dental;
using valneVex;
using valneVex.Components;
using valneVex.Graphics;
using valneVex.AppLogic;
using landaRex;
using qualaRen.AppLogic;
using InfoBox;
using Color = System.Drawing.Color;

namespace qualaRen
{
    public class OperationTemplatePanel : OperationBasePanel
    {
        /// <summary>
        /// Set in InitializePartControl; supplies the machine tool for profile lookup and the undo
        /// manager used on accept.
        /// </summary>
        private DomainModel mModel;
        /// <summary>
        /// Material of the model's blank. While it is null, UpdateSelectedPartTypes leaves the part
        /// type list empty, so no profiles are offered.
        /// </summary>
        private Material mMaterial;
        /// <summary>
        /// Distinct part types among the selected nested parts. Duplicates are detected with
        /// EqualsPartType, not by reference.
        /// </summary>
        private List<IPartType> mSelectedPartTypes = new List<IPartType>();
        /// <summary>
        /// Kept parallel to the combo box items: item i in the combo is the profile at index i
        /// here. buttonAccept_Click relies on this to turn SelectedIndex into a profile.
        /// </summary>
        private List<MillStrategyProfile> mSelectedPartTypeProfiles = new List<MillStrategyProfile>();
        /// <summary>
        /// True only while SelectCommonBaseProfile sets the combo selection in code. This stops the
        /// change handler from resetting the modified highlight it is about to apply.
        /// </summary>
        private bool mDisableSelectedIndexChanged;

        private System.ComponentModel.IContainer components;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelParameters;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelComboBox;
        private System.Windows.Forms.PictureBox pictureBoxTemplate;
        private System.Windows.Forms.GroupBox groupBoxTemplateProfiles;
        private valneVex.Components.CustomColorListComboBox comboBoxTemplateProfiles;

        public OperationTemplatePanel()
        {
            Font = SystemFonts.MessageBoxFont;            
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            Globals.SetLabelFont(this);
            ControlUtil.InitializeOperationImage(CustomTableLayoutPanelParameters, pictureBoxTemplate);

            // BasisHeight includes the parameters table height, so the panel starts tall enough
            // for the picture and the profile group.
            Height = BasisHeight;
            Width = (int)Math.Round(Globals.OperationPanelMinWidth);

            this.SetLockedSize();

            this.comboBoxTemplateProfiles.DropDownStyle = ComboBoxStyle.DropDownList;

            showAcceptButton = true;
            closeOnAccept = false;
            disableSelect = false;
        }

        protected override int BasisHeight
        {
            // Adds the absolute height of the parameters table, which holds the picture and the
            // combo group, to the base panel height.
            get { return (int)(base.BasisHeight + ControlUtil.GetControlAbsoluteHeight(this.CustomTableLayoutPanelParameters, false)); }
        }

        /// <summary>
        /// Rebuilds mSelectedPartTypes from scratch on each call, so types from a previous
        /// selection never linger. Non-nested objects and nested parts without a part are ignored.
        /// For example, selecting parts of types A, A and B yields [A, B].
        /// </summary>
        private void UpdateSelectedPartTypes()
        {
            //selected geometry
            this.mSelectedPartTypes.Clear();
            if (mSelection != null && mMaterial != null)
            {
                // Check selected parts
                object[] objects = this.mSelection.GetObjects();

                if (objects == null || objects.Length == 0)
                    return;

                foreach (object o in objects)
                {
                    NestedPart nesting = o as NestedPart;
                    
                    if (nesting == null || nesting.Part == null)
                        continue;
                    
                    bool alreadySelected = false;

                    // Linear search with EqualsPartType rather than a set, because equality here
                    // is defined by the part type itself.
                    foreach (IPartType part in mSelectedPartTypes)
                    {
                        if (part.EqualsPartType(nesting.Part.Type))
                        {
                            alreadySelected = true;
                            break;
                        }
                    }
                    if (!alreadySelected)
                    {
                        mSelectedPartTypes.Add(nesting.Part.Type);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the combo items and the parallel profile list together so their indices stay
        /// aligned. It refills them only when at least one part type is selected, so an empty
        /// selection leaves the combo empty.
        /// </summary>
        private void UpdateProfileSelection()
        {
            this.comboBoxTemplateProfiles.Items.Clear();
            this.mSelectedPartTypeProfiles.Clear();

            if (mSelectedPartTypes.Count > 0)
            {
                // Check selected parts
                object[] objects = this.mSelection.GetObjects();

                if (objects == null || objects.Length == 0)
                    return;

                // commonPartType ends up as the type of the first selected part when every nested
                // part shares its IdentifierString; otherwise it is reset to null before the
                // lookup.
                IPartType commonPartType = null;
                bool commonPartTypeFound = true;

                string tmp = "";
                if (objects != null)
                {
                    for (int i = 0; i < objects.Length; i++)
                    {
                        NestedPart nesting = objects[i] as NestedPart;
                        if (nesting != null && nesting.Part != null)
                        {
                            if (i == 0)
                            {
                                tmp = nesting.Part.Type.IdentifierString;
                                commonPartType = nesting.Part.Type;
                            }
                            else
                                if (nesting.Part.Type.IdentifierString != tmp)
                                {
                                    commonPartTypeFound = false;
                                }
                        }
                    }
                    if (!commonPartTypeFound)
                    {
                        commonPartType = null;
                    }
                }
                
                // When the selection mixes part types, commonPartType is null here, and the lookup
                // is made without a specific part type.
                List<MillStrategyProfile> millStrategyProfiles = FilterOperations.GetValidMillStrategies(commonPartType, this.mMaterial, this.mModel.GetMachinetool());
                if (millStrategyProfiles != null && millStrategyProfiles.Count > 0)
                {
                    foreach (MillStrategyProfile profile in millStrategyProfiles)
                    {
                        if (profile != null)
                        {
                            // A profile is kept only if it is assignable to the
                            // part-type-dependent template of every selected type. For example,
                            // with types A and B selected, a profile assignable to A but not to B
                            // is dropped.
                            bool isValidForSelection = true;

                            //profiles must match partType of every selected part
                            foreach (IPartType partType in mSelectedPartTypes)
                            {
                                if (!profile.IsAssignableTo(MillTemplateType.PartTypeDependent(partType)))
                                {
                                    isValidForSelection = false;
                                    break;
                                }
                            }
                            if (isValidForSelection)
                            {
                                this.mSelectedPartTypeProfiles.Add(profile);
                                // The name is added at the same position as the profile above,
                                // which preserves the index mapping used on accept.
                                this.comboBoxTemplateProfiles.Items.Add(profile.Name);
                            }
                        }
                    }
                }
                
                // Called after all names are in place, because the resize measures every combo
                // item.
                UpdateProfileComboBoxWidth();
            }
        }

        /// <summary>
        /// Preselects a profile only when every selected nested part has a mill strategy with a
        /// base profile and all of those base profiles are the same object. Any nested part without
        /// one, or a second distinct base profile, returns without changing the selection.
        /// </summary>
        private void SelectCommonBaseProfile()
        {
            //there's an established base profile for each select part -> select corresponding base profile in list
            if (mSelectedPartTypeProfiles == null || mSelectedPartTypeProfiles.Count == 0)
            {
                return;
            }
            object[] objects = this.mSelection.GetObjects();
            if (objects == null || objects.Length == 0)
                return;

            MillStrategyProfile commonBaseProfile = null;
            MillStrategy millStrategy = null;
            bool modified = false;
            foreach (Object o in objects)
            {
                NestedPart nesting = o as NestedPart;
                if (nesting != null && nesting.Part != null)
                {
                    millStrategy = nesting.MillStrategy;
                    if (millStrategy == null || millStrategy.BaseProfile == null)
                    {
                        return; 
                    }
                    if (commonBaseProfile == null)
                    {
                        commonBaseProfile = millStrategy.BaseProfile;
                    }
                    else if (commonBaseProfile != millStrategy.BaseProfile)
                    {
                        return; //no common profile
                    }
                    // modified becomes true once any part's strategy differs from its base
                    // profile, and is then no longer rechecked.
                    if (!modified)
                    {
                        if (!millStrategy.IsEqualToBaseProfile())
                        {
                            modified = true;
                        }
                    }
                }
            }
            
            // Matching against the offered profiles uses ID, whereas the loop above compares base
            // profiles by reference. If the common base profile is not among the filtered
            // profiles, nothing is selected.
            foreach (MillStrategyProfile profile in mSelectedPartTypeProfiles)
            {
                if (profile.ID == commonBaseProfile.ID)
                {
                    mDisableSelectedIndexChanged = true;
                    this.comboBoxTemplateProfiles.SelectedItem = profile.Name;
                    // Runs after SelectedItem is set, because SetProfileNameLayout only shows the
                    // highlight when the combo has text.
                    SetProfileNameLayout(modified);
                    mDisableSelectedIndexChanged = false;
                    break;
                }
            }
        }

        /// <summary>
        /// Shows a red background with beige text when the displayed profile has modified
        /// strategies and the combo has text. Otherwise it restores window background and black
        /// text and turns the background display off.
        /// </summary>
        private void SetProfileNameLayout(bool modified)
        {
            if (modified && this.comboBoxTemplateProfiles.Text != "")
            {
                //set valueText if modified
                this.comboBoxTemplateProfiles.HighlightColor = Color.FromName("Red");
                this.comboBoxTemplateProfiles.HighlightTextColor = Color.FromName("Beige");
                this.comboBoxTemplateProfiles.ShowBackgroundColor = true;
            }
            else
            {
                this.comboBoxTemplateProfiles.HighlightColor = Color.FromName("Window");
                this.comboBoxTemplateProfiles.HighlightTextColor = Color.FromName("Black");
                this.comboBoxTemplateProfiles.ShowBackgroundColor = false;
            }

        }

        /// <summary>
        /// Measures each item name in the combo's font on a throwaway bitmap sized like the combo.
        /// Bold fonts get an extra 20 percent. The widest result is compared with the combo width
        /// minus 12, and the float window or the panel is widened by the difference. For example, a
        /// 200-wide combo gives 188; if the longest name measures 230, the window grows by 42.
        /// </summary>
        private void UpdateProfileComboBoxWidth()
        {
            if (comboBoxTemplateProfiles.Items.Count > 0)
            {
                // When the panel is floating, the float window is resized instead of the panel
                // itself.
                FloatWindow fw = this.GetFloatWindow();
                int width = this.comboBoxTemplateProfiles.Size.Width - 12;
                using (Bitmap bmp = new Bitmap(this.comboBoxTemplateProfiles.Size.Width, comboBoxTemplateProfiles.Size.Height))
                {
                    using (Graphics graphics = Graphics.FromImage(bmp))
                    {
                        float maxWidth = width;

                        foreach (Object item in comboBoxTemplateProfiles.Items)
                        {
                            float itemWidth = graphics.MeasureString(item.ToString(), comboBoxTemplateProfiles.Font).Width;
                            if (comboBoxTemplateProfiles.Font.Bold)
                            {
                                itemWidth = itemWidth * 1.2f;
                            }
                            if (itemWidth > maxWidth)
                            {
                                maxWidth = itemWidth;
                            }
                        }
                        if (maxWidth > width)
                        {
                            if (fw != null)
                            {
                                SetFloatWindowSize(fw.Size.Width + (int)(maxWidth - width), fw.Size.Height);
                            }
                            else
                            {
                                this.Width = this.Width + (int)(maxWidth - width);
                                // Reapplied after changing Width so the locked size matches the
                                // new width.
                                SetLockedSize();
                            }
                        }
                        else if (maxWidth < width)
                        {
                            if (fw != null)
                            {
                                SetFloatWindowSize(fw.Size.Width - (int)(width - maxWidth), fw.Size.Height);
                            }
                            else
                            {
                                this.Width = this.Width - (int)(width - maxWidth);
                                SetLockedSize();
                            }
                        }
                    }
                }
            }
        }

        public override bool InitializePartControl(
            WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel,
            ModelView3D modelView,
            ObjectSelection selection,
            bool saveRestoreView)
        {
            // Succeeds only if base initialization succeeds and a selection, a model view and a
            // model are present. A model without a blank shows an error box and returns false
            // before any state is stored or any event is hooked.
            if (base.InitializePartControl(
                dockPanel,
                modelView,
                selection,
                saveRestoreView) &&
                selection != null &&
                modelView != null &&
                modelView.Handler.Scene.Model != null)
            {
                Blank blank = modelView.Handler.Scene.Model.GetBlank();
                if (blank == null)
                {
                    Globals.ShowMessageBox(MultiLanguageUtil.TranslateStringID("Command_SetSinterFrame_NoBlank", "No blank selected."),
                        new object[] { MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OKCancel, InformationBoxIcon.Error });
                    return false;
                }

                mModel = modelView.Handler.Scene.Model;
                mMaterial = blank.Mat;

                // Removed again in CloseDown. Without that, the panel would keep refreshing on
                // selection changes after it is closed.
                mSelection.Changed += new ChangedHandler(mSelection_Changed);
                InsertTemplateData();
                return true;
            }
            return false;
        }

        private void mSelection_Changed(object obj)
        {
            InsertTemplateData();
        }

        private void InsertTemplateData()
        {
            // Detached for the whole refresh, so clearing, refilling and preselecting the combo
            // does not count as a user choice that enables Accept.
            comboBoxTemplateProfiles.SelectedIndexChanged -= comboBoxTemplateProfiles_SelectedIndexChanged;

            // Part types must be rebuilt first, because the profile list is filtered by them.
            UpdateSelectedPartTypes();
            UpdateProfileSelection();
            // Clears any previous selection before SelectCommonBaseProfile, so a selection without
            // a common base profile shows no profile.
            comboBoxTemplateProfiles.SelectedIndex = -1;
            SelectCommonBaseProfile();
            
            comboBoxTemplateProfiles.SelectedIndexChanged += comboBoxTemplateProfiles_SelectedIndexChanged;

            // Accept stays disabled after each refresh until the user picks a profile.
            EnableAcceptButton(false);
        }

        public override void CloseDown()
        {
            if (mSelection != null)
            {
                mSelection.Changed -= mSelection_Changed;
            }
            base.CloseDown();
        }

        /// <summary>
        /// Each user change enables Accept. Choosing a profile explicitly also clears the modified
        /// highlight, unless the change comes from the programmatic preselection.
        /// </summary>
        private void comboBoxTemplateProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableAcceptButton(true);
            if (!mDisableSelectedIndexChanged && comboBoxTemplateProfiles.SelectedIndex > -1 && mSelectedPartTypeProfiles.Count > 0)
            {
                SetProfileNameLayout(false);
            }
        }

        protected override void buttonAccept_Click(object sender, EventArgs e)
        {
            // The combo index selects the profile from the parallel list. If nothing is selected
            // or no profiles are offered, accept does nothing.
            if (mSelectedPartTypeProfiles.Count > 0 && comboBoxTemplateProfiles.SelectedIndex > -1)
            {
                MillStrategyProfile profile = mSelectedPartTypeProfiles[comboBoxTemplateProfiles.SelectedIndex];
                
                // Check selected parts
                object[] objects = mSelection.GetObjects();

                if (objects == null || objects.Length == 0)
                    return;

                // All assignments share one transaction, so a single undo reverts the profile on
                // every selected part.
                mModel.GetUndoManager().StartTransaction();
                
                foreach (object o in objects)
                {
                    NestedPart nesting = o as NestedPart;

                    // Nested parts without a mill strategy are skipped and keep their current
                    // state.
                    if (nesting != null && nesting.MillStrategy != null)
                    {
                        nesting.MillStrategy.Assign(profile);
                    }
                }
                // Commit changes
                mModel.GetUndoManager().CommitTransaction();
                // Disabled again so the same choice is not reapplied until the user changes the
                // selection in the combo.
                EnableAcceptButton(false);
            }
        }

        // ############################################################
        // IDisposable

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, not when called from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.CustomTableLayoutPanelParameters = new valneVex.Components.CustomTableLayoutPanel();
            this.pictureBoxTemplate = new System.Windows.Forms.PictureBox();
            this.groupBoxTemplateProfiles = new System.Windows.Forms.GroupBox();
            this.comboBoxTemplateProfiles = new valneVex.Components.CustomColorListComboBox();
            this.CustomTableLayoutPanelComboBox = new valneVex.Components.CustomTableLayoutPanel();
            this.panelDerivedEditable.SuspendLayout();
            this.CustomTableLayoutPanelParameters.SuspendLayout();
            this.CustomTableLayoutPanelComboBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDerivedEditable
            // 
            this.panelDerivedEditable.Controls.Add(this.CustomTableLayoutPanelParameters);
            // 
            // CustomTableLayoutPanelParameters
            // 
            this.CustomTableLayoutPanelParameters.ColumnCount = 1;
            this.CustomTableLayoutPanelParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelParameters.Controls.Add(this.pictureBoxTemplate, 0, 0);
            this.CustomTableLayoutPanelParameters.Controls.Add(this.groupBoxTemplateProfiles, 0, 1);
            this.CustomTableLayoutPanelParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelParameters.Name = "CustomTableLayoutPanelParameters";
            this.CustomTableLayoutPanelParameters.RowCount = 2;
            this.CustomTableLayoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.CustomTableLayoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelParameters.TabIndex = 1;
            // 
            // pictureBoxTemplate
            // 
            this.pictureBoxTemplate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            if (Globals.imBmpOperationTemplate != null)
                this.pictureBoxTemplate.Image = Globals.imBmpOperationTemplate;
            this.pictureBoxTemplate.Name = "pictureBoxTemplate";
            this.pictureBoxTemplate.TabIndex = 12;
            // 
            // groupBoxTemplateProfiles
            // 
            this.groupBoxTemplateProfiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxTemplateProfiles.Name = "groupBoxTemplateProfiles";
            this.groupBoxTemplateProfiles.TabIndex = 0;
            this.groupBoxTemplateProfiles.TabStop = false;
            this.groupBoxTemplateProfiles.Tag = "Form_Operation_Template_Profiles";
            this.groupBoxTemplateProfiles.Text = "Template profiles";
            this.groupBoxTemplateProfiles.Controls.Add(this.CustomTableLayoutPanelComboBox);
            // 
            // CustomTableLayoutPanelComboBox
            // 
            this.CustomTableLayoutPanelComboBox.ColumnCount = 1;
            this.CustomTableLayoutPanelComboBox.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelComboBox.Controls.Add(this.comboBoxTemplateProfiles, 0, 0);
            this.CustomTableLayoutPanelComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelComboBox.Name = "CustomTableLayoutPanelComboBox";
            this.CustomTableLayoutPanelComboBox.RowCount = 1;
            this.CustomTableLayoutPanelComboBox.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelComboBox.TabIndex = 0;
            // 
            // comboBoxTemplateProfiles
            // 
            this.comboBoxTemplateProfiles.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxTemplateProfiles.FormattingEnabled = true;
            this.comboBoxTemplateProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTemplateProfiles.Name = "comboBoxTemplateProfiles";
            this.comboBoxTemplateProfiles.TabIndex = 1;
            this.comboBoxTemplateProfiles.SelectedIndexChanged += new System.EventHandler(this.comboBoxTemplateProfiles_SelectedIndexChanged);
            // 
            // OperationTemplatePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "OperationTemplatePanel";
            this.Tag = "Form_Dialog_Template";
            this.panelDerivedEditable.ResumeLayout(false);
            this.CustomTableLayoutPanelComboBox.ResumeLayout(false);
            this.CustomTableLayoutPanelParameters.ResumeLayout(false);
            this.CustomTableLayoutPanelParameters.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
