/*
 * Shows a page-setup form for project printing and keeps its choices in the application-wide
 * settings store reached through AppGlobals.Instance(). The constructor builds the designer
 * layout, adds a font-size spinner by hand, fixes the window size from the layout tables, and then
 * calls LoadSettings to copy the stored values into the controls. The checkboxes, radio buttons
 * and spinner send their change events to handlers that only enable OK. Pressing OK calls
 * SaveSettings, which writes each control state back under the same keys LoadSettings reads.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using landaRex;
using fmUtils;
using Sylenix.Dental;
using valneVex;
using valneVex.Components;
using valneVex.Windows.Dialogs;


namespace qualaRen
{
    /// <summary>
    /// Takes the print document, domain model and 3D view from the caller. Apart from the font-size
    /// spinner, all of its layout is built in InitializeComponent.
    /// </summary>
    public class HDProjectPrintPageSetupDialog : System.Windows.Forms.Form
    {
        // REFERENCES
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Outer two-row table: the settings table fills row 0, and the OK/Cancel strip sits in row
        /// 1, whose height is fixed to the standard dialog button size.
        /// </summary>
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelContent;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanel1;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        /// <summary>
        /// Holds nine fixed-height rows plus a filling last row. Its height is one of the two table
        /// heights summed into the form height in the constructor.
        /// </summary>
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelSetupParameters;
        private System.Windows.Forms.GroupBox groupBoxProject;
        private System.Windows.Forms.GroupBox groupBoxParts;
        /// <summary>
        /// Bold heading above the project group box; its flag is stored separately from the
        /// individual items inside that box.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxProjectInfoDisplay;
        private System.Windows.Forms.CheckBox checkBoxPartInfoDisplay;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelProjectInfo;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelPartInfo;
        private System.Windows.Forms.Label labelMachine;
        private System.Windows.Forms.CheckBox checkBoxMachine;
        private System.Windows.Forms.Label labelFixture;
        private System.Windows.Forms.CheckBox checkBoxFixture;
        private System.Windows.Forms.Label labelBlank;
        private System.Windows.Forms.CheckBox checkBoxBlank;
        private System.Windows.Forms.Label labelBlankType;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanel5;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanel2;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanel3;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanel4;
        private System.Windows.Forms.CheckBox checkBoxBlankType;
        private System.Windows.Forms.Label labelMaterial;
        private System.Windows.Forms.CheckBox checkBoxMaterial;
        private System.Windows.Forms.Label labelBlankGeometry;
        private System.Windows.Forms.CheckBox checkBoxBlankGeometry;
        private System.Windows.Forms.Label labelColor;
        private System.Windows.Forms.CheckBox checkBoxColor;
        private System.Windows.Forms.Label labelPartType;
        private System.Windows.Forms.CheckBox checkBoxPartType;
        private System.Windows.Forms.Label labelPartPath;
        private System.Windows.Forms.CheckBox checkBoxPartPath;
        private System.Windows.Forms.Label labelTemplate;
        private System.Windows.Forms.CheckBox checkBoxPartTemplate;
        private System.Windows.Forms.Label labelPartInfo;
        private System.Windows.Forms.CheckBox checkBoxPartInfo;
        private System.Windows.Forms.Label labelPartTools;
        private System.Windows.Forms.CheckBox checkBoxPartTools;
        /// <summary>
        /// This checkbox and checkBoxUsePartGroupMargin have no handlers of their own; their change
        /// events are wired to checkBoxPartInfoDisplay_CheckedChanged.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxOverallToolsDisplay;
        private System.Windows.Forms.CheckBox checkBoxUsePartGroupMargin;

        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelDefaultFontSize;
        private System.Windows.Forms.Label labelDefaultFontSize;
        /// <summary>
        /// Created in the constructor rather than in InitializeComponent, so it stays null until
        /// the constructor has placed it in the font-size table.
        /// </summary>
        private valneVex.Components.CustomNumericUpDownControl customUpDownDefaultFontSize;
        private System.Windows.Forms.Label labelPartSelection;
        private System.Windows.Forms.GroupBox groupBoxPartSelection;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelPartSelections;
        /// <summary>
        /// The three part-selection radio buttons share one table panel, so checking one clears the
        /// others. They are still stored as three separate boolean settings.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonPartSelectionProjToolpaths;
        private System.Windows.Forms.RadioButton radioButtonPartSelectionBlankToolpaths;
        private System.Windows.Forms.RadioButton radioButtonPartSelectionAll;
        private System.Windows.Forms.Label labelPartSelectionProjToolpaths;
        private System.Windows.Forms.Label labelPartSelectionBlankToolpaths;
        private System.Windows.Forms.Label labelPartSelectionAll;

        // MEMBERS
        private qualaRen.AppLogic.HDProjectPrintDocument mPrintDocument;
        private DomainModel mModel;
        private valneVex.Graphics.ModelView3D mModelView;


        // CONSTRUCTORS

        public HDProjectPrintPageSetupDialog(
            qualaRen.AppLogic.HDProjectPrintDocument printDocu, DomainModel model,
            valneVex.Graphics.ModelView3D modelView)
        {
            mPrintDocument = printDocu;
            mModel = model;
            mModelView = modelView;
          
            // Controls that set no font of their own inherit this form font; the bold headings set
            // explicit fonts in InitializeComponent.
            this.Font = SystemFonts.MessageBoxFont;
            
            InitializeComponent();

            // Added after InitializeComponent because the target table must already exist. It goes
            // into column 1, row 0, beside the label in the 190-pixel column 0.
            customUpDownDefaultFontSize = new CustomNumericUpDownControl();
            CustomTableLayoutPanelDefaultFontSize.Controls.Add(customUpDownDefaultFontSize, 1, 0);
            customUpDownDefaultFontSize.Size = new System.Drawing.Size(100, customUpDownDefaultFontSize.Size.Height + 1);
            customUpDownDefaultFontSize.Anchor = (AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right);
            // The range is 3 to 20, shown with two decimals and stepping by 1, so 8.25 steps up to
            // 9.25.
            customUpDownDefaultFontSize.Minimum = (decimal)3.0;
            customUpDownDefaultFontSize.Maximum = (decimal)20.0;
            customUpDownDefaultFontSize.Increment = (decimal)1.0;
            customUpDownDefaultFontSize.DecimalPlaces = 2;
            customUpDownDefaultFontSize.ValMode = CustomNumericUpDownControl.ValidationMode.PositiveValuesIncludingZero;
            // The spinner's changes go to the same enable-OK logic as the checkbox and radio
            // handlers.
            customUpDownDefaultFontSize.ValueChangedEvent += customUpDownUsePartGroupMargin_ValueChangedEvent;

            Globals.SetLabelFont(this);

            // Set Alignment of the radio/check button
            ControlUtil.SetRadioButtonCheckAlign(groupBoxPartSelection, ContentAlignment.MiddleCenter);
            // Alignment is applied per container, so each group box gets its own call; the
            // part-selection group uses the radio-button variant.
            ControlUtil.SetCheckBoxCheckAlign(groupBoxProject, ContentAlignment.MiddleCenter);
            ControlUtil.SetCheckBoxCheckAlign(groupBoxParts, ContentAlignment.MiddleCenter);
            
            MaximizeBox = false;
            // The form height is the two tables' absolute heights, each rounded, plus the form
            // padding, the caption bar and the frame border at top and bottom. For scale, the
            // parameter table's fixed rows alone total 741 pixels: six rows of 35 plus 116, 235
            // and 180.
            Height = (int)(Math.Round((double)ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelContent))
                + Math.Round((double)ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelSetupParameters))
                + Padding.Vertical + SystemInformation.CaptionHeight + SystemInformation.FrameBorderSize.Height * 2);
            
            // The computed size becomes the minimum through DialogUtil. With the maximum set to
            // the same size, the dialog cannot be resized larger than the size it opens at.
            DialogUtil.SetScreenCheckedMinimumSize(this, Width, Height);
            // the maximum size will only apply to columns and rows with a percent sizing
            MaximumSize = Size;
            valneVex.AppLogic.MultiLanguageUtil.TranslateCtrl(this);
            LoadSettings();
            // Assigning Checked in LoadSettings raises CheckedChanged whenever a stored value
            // differs from the designer default, and that enables OK. Disabling OK here means it
            // only reacts to edits the user makes.
            buttonOK.Enabled = false;
        }


        // METHODS

        private void LoadSettings()
        {
            // Without a settings instance, the controls keep their designer defaults:
            // project-with-toolpaths is selected and every checkbox is cleared.
            if (AppGlobals.Instance() != null)
            {
                // Reading stops at the first stored selection that is true. For example, stored
                // flags false, true, false check the blank-toolpaths button, and printPartSelAll
                // is never read.
                radioButtonPartSelectionProjToolpaths.Checked = (bool)AppGlobals.Instance().GetValue("printPartSelProjWithToolp");

                if (radioButtonPartSelectionProjToolpaths.Checked == false)
                {
                    radioButtonPartSelectionBlankToolpaths.Checked = (bool)AppGlobals.Instance().GetValue("printPartSelBlankWithToolp");

                    if (radioButtonPartSelectionBlankToolpaths.Checked == false)
                        radioButtonPartSelectionAll.Checked = (bool)AppGlobals.Instance().GetValue("printPartSelAll");
                }

                // Each (bool) cast unboxes the stored object. A value that is not a boxed bool
                // throws InvalidCastException, and a null throws NullReferenceException, rather
                // than falling back to a default.
                checkBoxProjectInfoDisplay.Checked = (bool)AppGlobals.Instance().GetValue("printDisplayProjInfo");
                checkBoxMachine.Checked = (bool)AppGlobals.Instance().GetValue("printDisplayMachine");
                checkBoxFixture.Checked = (bool)AppGlobals.Instance().GetValue("printDisplayFixture");
                checkBoxBlank.Checked = (bool)AppGlobals.Instance().GetValue("printDisplayBlank");
                checkBoxBlankType.Checked = (bool)AppGlobals.Instance().GetValue("printDisplayBlankType");
                checkBoxMaterial.Checked = (bool)AppGlobals.Instance().GetValue("printDisplayBlankMaterial");
                checkBoxBlankGeometry.Checked = (bool)AppGlobals.Instance().GetValue("printDisplayBlankGeo");
                checkBoxColor.Checked = (bool)AppGlobals.Instance().GetValue("printDisplayBlankColor");
                checkBoxPartInfoDisplay.Checked = (bool)AppGlobals.Instance().GetValue("printDisplayPartInfo");
                checkBoxPartType.Checked = (bool)AppGlobals.Instance().GetValue("printDisplayPartType");
                checkBoxPartPath.Checked = (bool)AppGlobals.Instance().GetValue("printDisplayPartPath");
                checkBoxPartTemplate.Checked = (bool)AppGlobals.Instance().GetValue("printDisplayPartTemplate");
                checkBoxPartInfo.Checked = (bool)AppGlobals.Instance().GetValue("printDisplayPartUserInfo");
                checkBoxPartTools.Checked = (bool)AppGlobals.Instance().GetValue("printDisplayPartTools");
                checkBoxOverallToolsDisplay.Checked = (bool)AppGlobals.Instance().GetValue("printDisplayOverallTools");
                checkBoxUsePartGroupMargin.Checked = (bool)AppGlobals.Instance().GetValue("printUsePartGroupMargin");
                // The size must unbox as exactly a double. It then passes through float before
                // becoming decimal, so a stored 9.0 shows as 9.00 in the spinner.
                float vPrintDefaultFontSize = (float)((double)AppGlobals.Instance().GetValue("printDefaultFontSize"));
                customUpDownDefaultFontSize.Value = (decimal)vPrintDefaultFontSize;
            }
        }

        /// <summary>
        /// Writes all three radio flags. Because the buttons are mutually exclusive, at most one
        /// flag is true, which matches the if-chain in LoadSettings.
        /// </summary>
        private void SaveSettings()
        {
            if (AppGlobals.Instance() != null)
            {
                AppGlobals.Instance().SetValue("printPartSelProjWithToolp", radioButtonPartSelectionProjToolpaths.Checked);
                AppGlobals.Instance().SetValue("printPartSelBlankWithToolp", radioButtonPartSelectionBlankToolpaths.Checked);
                AppGlobals.Instance().SetValue("printPartSelAll", radioButtonPartSelectionAll.Checked);
                AppGlobals.Instance().SetValue("printDisplayProjInfo", checkBoxProjectInfoDisplay.Checked);
                AppGlobals.Instance().SetValue("printDisplayMachine", checkBoxMachine.Checked);
                AppGlobals.Instance().SetValue("printDisplayFixture", checkBoxFixture.Checked);
                AppGlobals.Instance().SetValue("printDisplayBlank", checkBoxBlank.Checked);
                AppGlobals.Instance().SetValue("printDisplayBlankType", checkBoxBlankType.Checked);
                AppGlobals.Instance().SetValue("printDisplayBlankMaterial", checkBoxMaterial.Checked);
                AppGlobals.Instance().SetValue("printDisplayBlankGeo", checkBoxBlankGeometry.Checked);
                AppGlobals.Instance().SetValue("printDisplayBlankColor", checkBoxColor.Checked);
                AppGlobals.Instance().SetValue("printDisplayPartInfo", checkBoxPartInfoDisplay.Checked);
                AppGlobals.Instance().SetValue("printDisplayPartType", checkBoxPartType.Checked);
                AppGlobals.Instance().SetValue("printDisplayPartPath", checkBoxPartPath.Checked);
                AppGlobals.Instance().SetValue("printDisplayPartTemplate", checkBoxPartTemplate.Checked);
                AppGlobals.Instance().SetValue("printDisplayPartUserInfo", checkBoxPartInfo.Checked);
                AppGlobals.Instance().SetValue("printDisplayPartTools", checkBoxPartTools.Checked);
                AppGlobals.Instance().SetValue("printDisplayOverallTools", checkBoxOverallToolsDisplay.Checked);
                AppGlobals.Instance().SetValue("printUsePartGroupMargin", checkBoxUsePartGroupMargin.Checked);
                // Stored as a double, matching the double unboxing in LoadSettings.
                AppGlobals.Instance().SetValue("printDefaultFontSize", (double)customUpDownDefaultFontSize.Value);
            }
        }

        /// <summary>
        /// Only the OK path persists settings. Cancel has no click handler, so closing through it
        /// leaves the store unchanged.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            SaveSettings();
        }

        private void checkBoxProjectInfoDisplay_CheckedChanged(object sender, System.EventArgs e)
        {
            // Once enabled, OK stays enabled, even if the user changes a setting back to its
            // loaded value.
            if (buttonOK.Enabled == false) buttonOK.Enabled = true;
        }

        private void checkBoxMachine_CheckedChanged(object sender, System.EventArgs e)
        {
            if (buttonOK.Enabled == false) buttonOK.Enabled = true;
        }

        private void checkBoxFixture_CheckedChanged(object sender, System.EventArgs e)
        {
            if (buttonOK.Enabled == false) buttonOK.Enabled = true;
        }

        private void checkBoxBlank_CheckedChanged(object sender, System.EventArgs e)
        {
            if (buttonOK.Enabled == false) buttonOK.Enabled = true;
        }
        
        private void checkBoxBlankType_CheckedChanged(object sender, System.EventArgs e)
        {
            if (buttonOK.Enabled == false) buttonOK.Enabled = true;
        }

        private void checkBoxMaterial_CheckedChanged(object sender, System.EventArgs e)
        {
            if (buttonOK.Enabled == false) buttonOK.Enabled = true;
        }

        private void checkBoxBlankGeometry_CheckedChanged(object sender, System.EventArgs e)
        {
            if (buttonOK.Enabled == false) buttonOK.Enabled = true;
        }

        private void checkBoxColor_CheckedChanged(object sender, System.EventArgs e)
        {
            if (buttonOK.Enabled == false) buttonOK.Enabled = true;
        }

        /// <summary>
        /// Also receives the change events of checkBoxOverallToolsDisplay and
        /// checkBoxUsePartGroupMargin.
        /// </summary>
        private void checkBoxPartInfoDisplay_CheckedChanged(object sender, System.EventArgs e)
        {
            if (buttonOK.Enabled == false) buttonOK.Enabled = true;
        }

        private void checkBoxPartType_CheckedChanged(object sender, System.EventArgs e)
        {
            if (buttonOK.Enabled == false) buttonOK.Enabled = true;
        }

        private void checkBoxPartPath_CheckedChanged(object sender, System.EventArgs e)
        {
            if (buttonOK.Enabled == false) buttonOK.Enabled = true;
        }

        private void checkBoxPartTemplate_CheckedChanged(object sender, System.EventArgs e)
        {
            if (buttonOK.Enabled == false) buttonOK.Enabled = true;
        }

        private void checkBoxPartInfo_CheckedChanged(object sender, System.EventArgs e)
        {
            if (buttonOK.Enabled == false) buttonOK.Enabled = true;
        }

        private void checkBoxPartTools_CheckedChanged(object sender, System.EventArgs e)
        {
            if (buttonOK.Enabled == false) buttonOK.Enabled = true;
        }

        private void radioButtonPartSelectionProjToolpaths_CheckedChanged(object sender, EventArgs e)
        {
            if (buttonOK.Enabled == false) buttonOK.Enabled = true;
        }

        private void radioButtonPartSelectionBlankToolpaths_CheckedChanged(object sender, EventArgs e)
        {
            if (buttonOK.Enabled == false) buttonOK.Enabled = true;
        }

        private void radioButtonPartSelectionAll_CheckedChanged(object sender, EventArgs e)
        {
            if (buttonOK.Enabled == false) buttonOK.Enabled = true;
        }

        /// <summary>
        /// Subscribed in the constructor to the font-size spinner's ValueChangedEvent, whatever its
        /// name suggests.
        /// </summary>
        private void customUpDownUsePartGroupMargin_ValueChangedEvent()
        {
            if (buttonOK.Enabled == false) buttonOK.Enabled = true;
        }

        /// <summary>
        /// Method to reset components if needed
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // base.Dispose also disposes the child controls held in the form's Controls
            // collection, so they need no separate disposal here.
            base.Dispose(disposing);
        }

        
        
        /// <summary>
        /// Method for initializing the components.
        /// </summary>
        private void InitializeComponent()
        {
            this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanel1 = new valneVex.Components.CustomTableLayoutPanel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.CustomTableLayoutPanelSetupParameters = new valneVex.Components.CustomTableLayoutPanel();
            this.groupBoxProject = new System.Windows.Forms.GroupBox();
            this.CustomTableLayoutPanelProjectInfo = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanel5 = new valneVex.Components.CustomTableLayoutPanel();
            this.labelBlankType = new System.Windows.Forms.Label();
            this.labelMachine = new System.Windows.Forms.Label();
            this.checkBoxMachine = new System.Windows.Forms.CheckBox();
            this.labelFixture = new System.Windows.Forms.Label();
            this.checkBoxFixture = new System.Windows.Forms.CheckBox();
            this.labelBlank = new System.Windows.Forms.Label();
            this.checkBoxBlank = new System.Windows.Forms.CheckBox();
            this.CustomTableLayoutPanel2 = new valneVex.Components.CustomTableLayoutPanel();
            this.labelColor = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanel3 = new valneVex.Components.CustomTableLayoutPanel();
            this.labelBlankGeometry = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanel4 = new valneVex.Components.CustomTableLayoutPanel();
            this.labelMaterial = new System.Windows.Forms.Label();
            this.checkBoxBlankType = new System.Windows.Forms.CheckBox();
            this.checkBoxMaterial = new System.Windows.Forms.CheckBox();
            this.checkBoxBlankGeometry = new System.Windows.Forms.CheckBox();
            this.checkBoxColor = new System.Windows.Forms.CheckBox();
            this.groupBoxParts = new System.Windows.Forms.GroupBox();
            this.CustomTableLayoutPanelPartInfo = new valneVex.Components.CustomTableLayoutPanel();
            this.labelPartType = new System.Windows.Forms.Label();
            this.checkBoxPartType = new System.Windows.Forms.CheckBox();
            this.labelPartPath = new System.Windows.Forms.Label();
            this.checkBoxPartPath = new System.Windows.Forms.CheckBox();
            this.labelTemplate = new System.Windows.Forms.Label();
            this.checkBoxPartTemplate = new System.Windows.Forms.CheckBox();
            this.labelPartInfo = new System.Windows.Forms.Label();
            this.checkBoxPartInfo = new System.Windows.Forms.CheckBox();
            this.labelPartTools = new System.Windows.Forms.Label();
            this.checkBoxPartTools = new System.Windows.Forms.CheckBox();
            this.checkBoxProjectInfoDisplay = new System.Windows.Forms.CheckBox();
            this.checkBoxPartInfoDisplay = new System.Windows.Forms.CheckBox();
            this.checkBoxOverallToolsDisplay = new System.Windows.Forms.CheckBox();
            this.checkBoxUsePartGroupMargin = new System.Windows.Forms.CheckBox();
            this.CustomTableLayoutPanelDefaultFontSize = new valneVex.Components.CustomTableLayoutPanel();
            this.labelDefaultFontSize = new System.Windows.Forms.Label();

            this.labelPartSelection = new System.Windows.Forms.Label();
            this.groupBoxPartSelection = new System.Windows.Forms.GroupBox();
            this.CustomTableLayoutPanelPartSelections = new valneVex.Components.CustomTableLayoutPanel();
            this.radioButtonPartSelectionProjToolpaths = new System.Windows.Forms.RadioButton();
            this.radioButtonPartSelectionBlankToolpaths = new System.Windows.Forms.RadioButton();
            this.radioButtonPartSelectionAll = new System.Windows.Forms.RadioButton();
            this.labelPartSelectionProjToolpaths = new System.Windows.Forms.Label();
            this.labelPartSelectionBlankToolpaths = new System.Windows.Forms.Label();
            this.labelPartSelectionAll = new System.Windows.Forms.Label();

            this.CustomTableLayoutPanelContent.SuspendLayout();
            this.CustomTableLayoutPanel1.SuspendLayout();
            this.CustomTableLayoutPanelSetupParameters.SuspendLayout();
            this.groupBoxProject.SuspendLayout();
            this.CustomTableLayoutPanelProjectInfo.SuspendLayout();
            this.CustomTableLayoutPanel5.SuspendLayout();
            this.CustomTableLayoutPanel2.SuspendLayout();
            this.CustomTableLayoutPanel3.SuspendLayout();
            this.CustomTableLayoutPanel4.SuspendLayout();
            this.groupBoxParts.SuspendLayout();
            this.CustomTableLayoutPanelPartInfo.SuspendLayout();
            this.groupBoxPartSelection.SuspendLayout();
            this.CustomTableLayoutPanelPartSelections.SuspendLayout();
            
            this.SuspendLayout();
            // 
            // CustomTableLayoutPanelContent
            // 
            this.CustomTableLayoutPanelContent.ColumnCount = 1;
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.Controls.Add(this.CustomTableLayoutPanel1, 0, 1);
            this.CustomTableLayoutPanelContent.Controls.Add(this.CustomTableLayoutPanelSetupParameters, 0, 0);
            this.CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
            this.CustomTableLayoutPanelContent.RowCount = 2;
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.StandardDialogButtonAndMarginSize.Height));
            this.CustomTableLayoutPanelContent.TabIndex = 2;
            // 
            // CustomTableLayoutPanel1
            // 
            this.CustomTableLayoutPanel1.ColumnCount = 4;
            this.CustomTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.StandardDialogButtonAndMarginSize.Width));
            this.CustomTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.StandardDialogButtonAndMarginSize.Width));
            this.CustomTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanel1.Controls.Add(this.buttonOK, 1, 0);
            this.CustomTableLayoutPanel1.Controls.Add(this.buttonCancel, 2, 0);
            this.CustomTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanel1.Name = "CustomTableLayoutPanel1";
            this.CustomTableLayoutPanel1.RowCount = 1;
            this.CustomTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel1.TabIndex = 5;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonOK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonOK.Enabled = false;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Tag = "General_OK";
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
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
            // CustomTableLayoutPanelSetupParameters
            // 
            this.CustomTableLayoutPanelSetupParameters.ColumnCount = 2;
            this.CustomTableLayoutPanelSetupParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 190F));
            this.CustomTableLayoutPanelSetupParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelSetupParameters.Controls.Add(this.labelPartSelection, 0, 0);
            this.CustomTableLayoutPanelSetupParameters.Controls.Add(this.groupBoxPartSelection, 0, 1);
            this.CustomTableLayoutPanelSetupParameters.Controls.Add(this.checkBoxProjectInfoDisplay, 0, 2);
            this.CustomTableLayoutPanelSetupParameters.Controls.Add(this.groupBoxProject, 0, 3);
            this.CustomTableLayoutPanelSetupParameters.Controls.Add(this.checkBoxPartInfoDisplay, 0, 4);
            this.CustomTableLayoutPanelSetupParameters.Controls.Add(this.groupBoxParts, 0, 5);
            this.CustomTableLayoutPanelSetupParameters.Controls.Add(this.checkBoxOverallToolsDisplay, 0, 6);
            this.CustomTableLayoutPanelSetupParameters.Controls.Add(this.checkBoxUsePartGroupMargin, 0, 7);
            this.CustomTableLayoutPanelSetupParameters.Controls.Add(this.CustomTableLayoutPanelDefaultFontSize, 0, 8);

            this.CustomTableLayoutPanelSetupParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelSetupParameters.Location = new System.Drawing.Point(0, 0);
            this.CustomTableLayoutPanelSetupParameters.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelSetupParameters.Name = "CustomTableLayoutPanelSetupParameters";
            this.CustomTableLayoutPanelSetupParameters.RowCount = 10;

            this.CustomTableLayoutPanelSetupParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelSetupParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 116F));
            this.CustomTableLayoutPanelSetupParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelSetupParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 235F));
            this.CustomTableLayoutPanelSetupParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelSetupParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.CustomTableLayoutPanelSetupParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35f));
            this.CustomTableLayoutPanelSetupParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35f));
            this.CustomTableLayoutPanelSetupParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35f));
            this.CustomTableLayoutPanelSetupParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));

            this.CustomTableLayoutPanelSetupParameters.Size = new System.Drawing.Size(342, 604);
            this.CustomTableLayoutPanelSetupParameters.TabIndex = 6;
            // 
            // groupBoxProject
            // 
            this.CustomTableLayoutPanelSetupParameters.SetColumnSpan(this.groupBoxProject, 2);
            this.groupBoxProject.Controls.Add(this.CustomTableLayoutPanelProjectInfo);
            this.groupBoxProject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxProject.Location = new System.Drawing.Point(3, 189);
            this.groupBoxProject.Name = "groupBoxProject";
            this.groupBoxProject.Size = new System.Drawing.Size(336, 229);
            this.groupBoxProject.TabIndex = 0;
            this.groupBoxProject.TabStop = false;
            this.groupBoxProject.Tag = "Form_Dialog_PrintPageSetup_ProjInfo";
            this.groupBoxProject.Text = "Project information";
            // 
            // CustomTableLayoutPanelProjectInfo
            // 
            this.CustomTableLayoutPanelProjectInfo.ColumnCount = 2;
            this.CustomTableLayoutPanelProjectInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelProjectInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));

            this.CustomTableLayoutPanelProjectInfo.Controls.Add(this.labelMachine, 1, 0);
            this.CustomTableLayoutPanelProjectInfo.Controls.Add(this.checkBoxMachine, 0, 0);
            this.CustomTableLayoutPanelProjectInfo.Controls.Add(this.labelFixture, 1, 1);
            this.CustomTableLayoutPanelProjectInfo.Controls.Add(this.checkBoxFixture, 0, 1);
            this.CustomTableLayoutPanelProjectInfo.Controls.Add(this.labelBlank, 1, 2);
            this.CustomTableLayoutPanelProjectInfo.Controls.Add(this.checkBoxBlank, 0, 2);
            this.CustomTableLayoutPanelProjectInfo.Controls.Add(this.CustomTableLayoutPanel5, 1, 3);
            this.CustomTableLayoutPanelProjectInfo.Controls.Add(this.CustomTableLayoutPanel4, 1, 4);
            this.CustomTableLayoutPanelProjectInfo.Controls.Add(this.CustomTableLayoutPanel3, 1, 5);
            this.CustomTableLayoutPanelProjectInfo.Controls.Add(this.CustomTableLayoutPanel2, 1, 6);
            this.CustomTableLayoutPanelProjectInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelProjectInfo.Location = new System.Drawing.Point(3, 16);
            this.CustomTableLayoutPanelProjectInfo.Name = "CustomTableLayoutPanelProjectInfo";
            this.CustomTableLayoutPanelProjectInfo.RowCount = 8;
            this.CustomTableLayoutPanelProjectInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.CustomTableLayoutPanelProjectInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.CustomTableLayoutPanelProjectInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.CustomTableLayoutPanelProjectInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.CustomTableLayoutPanelProjectInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.CustomTableLayoutPanelProjectInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.CustomTableLayoutPanelProjectInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.CustomTableLayoutPanelProjectInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));

            this.CustomTableLayoutPanelProjectInfo.Size = new System.Drawing.Size(330, 210);
            this.CustomTableLayoutPanelProjectInfo.TabIndex = 0;
            // 
            // CustomTableLayoutPanel5
            // 
            this.CustomTableLayoutPanel5.ColumnCount = 2;
            this.CustomTableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel5.Controls.Add(this.checkBoxBlankType, 0, 0);
            this.CustomTableLayoutPanel5.Controls.Add(this.labelBlankType, 1, 0);
            this.CustomTableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanel5.Location = new System.Drawing.Point(0, 90);
            this.CustomTableLayoutPanel5.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanel5.Name = "CustomTableLayoutPanel5";
            this.CustomTableLayoutPanel5.RowCount = 1;
            this.CustomTableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel5.Size = new System.Drawing.Size(184, 30);
            this.CustomTableLayoutPanel5.TabIndex = 10;
            // 
            // labelBlankType
            // 
            this.labelBlankType.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelBlankType.AutoSize = true;
            this.labelBlankType.Location = new System.Drawing.Point(33, 8);
            this.labelBlankType.Name = "labelBlankType";
            this.labelBlankType.Size = new System.Drawing.Size(148, 13);
            this.labelBlankType.TabIndex = 6;
            this.labelBlankType.Tag = "General_Type";
            this.labelBlankType.Text = "Type";
            // 
            // labelMachine
            // 
            this.labelMachine.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelMachine.AutoSize = true;
            this.labelMachine.Location = new System.Drawing.Point(3, 8);
            this.labelMachine.Name = "labelMachine";
            this.labelMachine.Size = new System.Drawing.Size(178, 13);
            this.labelMachine.TabIndex = 0;
            this.labelMachine.Tag = "Milling_Machine";
            this.labelMachine.Text = "Machine";
            // 
            // checkBoxMachine
            // 
            this.checkBoxMachine.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.checkBoxMachine.AutoSize = true;
            this.checkBoxMachine.Location = new System.Drawing.Point(187, 8);
            this.checkBoxMachine.Name = "checkBoxMachine";
            this.checkBoxMachine.Size = new System.Drawing.Size(140, 14);
            this.checkBoxMachine.TabIndex = 1;
            this.checkBoxMachine.UseVisualStyleBackColor = true;
            this.checkBoxMachine.CheckedChanged += new System.EventHandler(this.checkBoxMachine_CheckedChanged);
            // 
            // labelFixture
            // 
            this.labelFixture.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelFixture.AutoSize = true;
            this.labelFixture.Location = new System.Drawing.Point(3, 38);
            this.labelFixture.Name = "labelFixture";
            this.labelFixture.Size = new System.Drawing.Size(178, 13);
            this.labelFixture.TabIndex = 2;
            this.labelFixture.Tag = "Milling_Fixture";
            this.labelFixture.Text = "Fixture";
            // 
            // checkBoxFixture
            // 
            this.checkBoxFixture.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.checkBoxFixture.AutoSize = true;
            this.checkBoxFixture.Location = new System.Drawing.Point(187, 38);
            this.checkBoxFixture.Name = "checkBoxFixture";
            this.checkBoxFixture.Size = new System.Drawing.Size(140, 14);
            this.checkBoxFixture.TabIndex = 3;
            this.checkBoxFixture.UseVisualStyleBackColor = true;
            this.checkBoxFixture.CheckedChanged += new System.EventHandler(this.checkBoxFixture_CheckedChanged);
            // 
            // labelBlank
            // 
            this.labelBlank.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelBlank.AutoSize = true;
            this.labelBlank.Location = new System.Drawing.Point(3, 68);
            this.labelBlank.Name = "labelBlank";
            this.labelBlank.Size = new System.Drawing.Size(178, 13);
            this.labelBlank.TabIndex = 4;
            this.labelBlank.Tag = "Milling_Blank";
            this.labelBlank.Text = "Blank";
            // 
            // checkBoxBlank
            // 
            this.checkBoxBlank.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.checkBoxBlank.AutoSize = true;
            this.checkBoxBlank.Location = new System.Drawing.Point(187, 68);
            this.checkBoxBlank.Name = "checkBoxBlank";
            this.checkBoxBlank.Size = new System.Drawing.Size(140, 14);
            this.checkBoxBlank.TabIndex = 5;
            this.checkBoxBlank.UseVisualStyleBackColor = true;
            this.checkBoxBlank.CheckedChanged += new System.EventHandler(this.checkBoxBlank_CheckedChanged);
            // 
            // CustomTableLayoutPanel2
            // 
            this.CustomTableLayoutPanel2.ColumnCount = 2;
            this.CustomTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel2.Controls.Add(this.checkBoxColor, 0, 0);
            this.CustomTableLayoutPanel2.Controls.Add(this.labelColor, 1, 0);
            this.CustomTableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanel2.Location = new System.Drawing.Point(0, 180);
            this.CustomTableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanel2.Name = "CustomTableLayoutPanel2";
            this.CustomTableLayoutPanel2.RowCount = 1;
            this.CustomTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel2.Size = new System.Drawing.Size(184, 30);
            this.CustomTableLayoutPanel2.TabIndex = 7;
            // 
            // labelColor
            // 
            this.labelColor.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelColor.AutoSize = true;
            this.labelColor.Location = new System.Drawing.Point(33, 8);
            this.labelColor.Name = "labelColor";
            this.labelColor.Size = new System.Drawing.Size(148, 13);
            this.labelColor.TabIndex = 0;
            this.labelColor.Tag = "General_Color";
            this.labelColor.Text = "Color";
            // 
            // CustomTableLayoutPanel3
            // 
            this.CustomTableLayoutPanel3.ColumnCount = 2;
            this.CustomTableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel3.Controls.Add(this.checkBoxBlankGeometry, 0, 0);
            this.CustomTableLayoutPanel3.Controls.Add(this.labelBlankGeometry, 1, 0);
            this.CustomTableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanel3.Location = new System.Drawing.Point(0, 150);
            this.CustomTableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanel3.Name = "CustomTableLayoutPanel3";
            this.CustomTableLayoutPanel3.RowCount = 1;
            this.CustomTableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel3.Size = new System.Drawing.Size(184, 30);
            this.CustomTableLayoutPanel3.TabIndex = 8;
            // 
            // labelBlankGeometry
            // 
            this.labelBlankGeometry.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelBlankGeometry.AutoSize = true;
            this.labelBlankGeometry.Location = new System.Drawing.Point(33, 8);
            this.labelBlankGeometry.Name = "labelBlankGeometry";
            this.labelBlankGeometry.Size = new System.Drawing.Size(148, 13);
            this.labelBlankGeometry.TabIndex = 0;
            this.labelBlankGeometry.Tag = "Math_Geometry";
            this.labelBlankGeometry.Text = "Geometry";
            // 
            // CustomTableLayoutPanel4
            // 
            this.CustomTableLayoutPanel4.ColumnCount = 2;
            this.CustomTableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel4.Controls.Add(this.checkBoxMaterial, 0, 0);
            this.CustomTableLayoutPanel4.Controls.Add(this.labelMaterial, 1, 0);
            this.CustomTableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanel4.Location = new System.Drawing.Point(0, 120);
            this.CustomTableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanel4.Name = "CustomTableLayoutPanel4";
            this.CustomTableLayoutPanel4.RowCount = 1;
            this.CustomTableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel4.Size = new System.Drawing.Size(184, 30);
            this.CustomTableLayoutPanel4.TabIndex = 9;
            // 
            // labelMaterial
            // 
            this.labelMaterial.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelMaterial.AutoSize = true;
            this.labelMaterial.Location = new System.Drawing.Point(33, 8);
            this.labelMaterial.Name = "labelMaterial";
            this.labelMaterial.Size = new System.Drawing.Size(148, 13);
            this.labelMaterial.TabIndex = 0;
            this.labelMaterial.Tag = "General_Material";
            this.labelMaterial.Text = "Material";
            // 
            // checkBoxBlankType
            // 
            this.checkBoxBlankType.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.checkBoxBlankType.AutoSize = true;
            this.checkBoxBlankType.Location = new System.Drawing.Point(187, 98);
            this.checkBoxBlankType.Name = "checkBoxBlankType";
            this.checkBoxBlankType.Size = new System.Drawing.Size(140, 14);
            this.checkBoxBlankType.TabIndex = 11;
            this.checkBoxBlankType.UseVisualStyleBackColor = true;
            this.checkBoxBlankType.CheckedChanged += new System.EventHandler(this.checkBoxBlankType_CheckedChanged);
            // 
            // checkBoxMaterial
            // 
            this.checkBoxMaterial.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.checkBoxMaterial.AutoSize = true;
            this.checkBoxMaterial.Location = new System.Drawing.Point(187, 128);
            this.checkBoxMaterial.Name = "checkBoxMaterial";
            this.checkBoxMaterial.Size = new System.Drawing.Size(140, 14);
            this.checkBoxMaterial.TabIndex = 12;
            this.checkBoxMaterial.UseVisualStyleBackColor = true;
            this.checkBoxMaterial.CheckedChanged += new System.EventHandler(this.checkBoxMaterial_CheckedChanged);
            // 
            // checkBoxBlankGeometry
            // 
            this.checkBoxBlankGeometry.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.checkBoxBlankGeometry.AutoSize = true;
            this.checkBoxBlankGeometry.Location = new System.Drawing.Point(187, 158);
            this.checkBoxBlankGeometry.Name = "checkBoxBlankGeometry";
            this.checkBoxBlankGeometry.Size = new System.Drawing.Size(140, 14);
            this.checkBoxBlankGeometry.TabIndex = 13;
            this.checkBoxBlankGeometry.UseVisualStyleBackColor = true;
            this.checkBoxBlankGeometry.CheckedChanged += new System.EventHandler(this.checkBoxBlankGeometry_CheckedChanged);
            // 
            // checkBoxColor
            // 
            this.checkBoxColor.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.checkBoxColor.AutoSize = true;
            this.checkBoxColor.Location = new System.Drawing.Point(187, 188);
            this.checkBoxColor.Name = "checkBoxColor";
            this.checkBoxColor.Size = new System.Drawing.Size(140, 14);
            this.checkBoxColor.TabIndex = 14;
            this.checkBoxColor.UseVisualStyleBackColor = true;
            this.checkBoxColor.CheckedChanged += new System.EventHandler(this.checkBoxColor_CheckedChanged);
            // 
            // groupBoxParts
            // 
            this.CustomTableLayoutPanelSetupParameters.SetColumnSpan(this.groupBoxParts, 2);
            this.groupBoxParts.Controls.Add(this.CustomTableLayoutPanelPartInfo);
            this.groupBoxParts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxParts.Location = new System.Drawing.Point(3, 459);
            this.groupBoxParts.Name = "groupBoxParts";
            this.groupBoxParts.Size = new System.Drawing.Size(336, 139);
            this.groupBoxParts.TabIndex = 1;
            this.groupBoxParts.TabStop = false;
            this.groupBoxParts.Tag = "Form_Dialog_PrintPageSetup_PartInfo";
            this.groupBoxParts.Text = "Part information";
            // 
            // CustomTableLayoutPanelPartInfo
            // 
            this.CustomTableLayoutPanelPartInfo.ColumnCount = 2;
            this.CustomTableLayoutPanelPartInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelPartInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelPartInfo.Controls.Add(this.labelPartType, 1, 0);
            this.CustomTableLayoutPanelPartInfo.Controls.Add(this.checkBoxPartType, 0, 0);
            this.CustomTableLayoutPanelPartInfo.Controls.Add(this.labelPartPath, 1, 1);
            this.CustomTableLayoutPanelPartInfo.Controls.Add(this.checkBoxPartPath, 0, 1);
            this.CustomTableLayoutPanelPartInfo.Controls.Add(this.labelTemplate, 1, 2);
            this.CustomTableLayoutPanelPartInfo.Controls.Add(this.checkBoxPartTemplate, 0, 2);
            this.CustomTableLayoutPanelPartInfo.Controls.Add(this.labelPartInfo, 1, 3);
            this.CustomTableLayoutPanelPartInfo.Controls.Add(this.checkBoxPartInfo, 0, 3);
            this.CustomTableLayoutPanelPartInfo.Controls.Add(this.labelPartTools, 1, 4);
            this.CustomTableLayoutPanelPartInfo.Controls.Add(this.checkBoxPartTools, 0, 4);

            this.CustomTableLayoutPanelPartInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelPartInfo.Location = new System.Drawing.Point(3, 16);
            this.CustomTableLayoutPanelPartInfo.Name = "CustomTableLayoutPanelPartInfo";
            this.CustomTableLayoutPanelPartInfo.RowCount = 6;
            this.CustomTableLayoutPanelPartInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.CustomTableLayoutPanelPartInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.CustomTableLayoutPanelPartInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.CustomTableLayoutPanelPartInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.CustomTableLayoutPanelPartInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.CustomTableLayoutPanelPartInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));

            this.CustomTableLayoutPanelPartInfo.Size = new System.Drawing.Size(330, 120);
            this.CustomTableLayoutPanelPartInfo.TabIndex = 0;
            // 
            // labelPartType
            // 
            this.labelPartType.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelPartType.AutoSize = true;
            this.labelPartType.Location = new System.Drawing.Point(3, 8);
            this.labelPartType.Name = "labelPartType";
            this.labelPartType.Size = new System.Drawing.Size(178, 13);
            this.labelPartType.TabIndex = 0;
            this.labelPartType.Tag = "General_Type";
            this.labelPartType.Text = "Type";
            // 
            // checkBoxPartType
            // 
            this.checkBoxPartType.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.checkBoxPartType.AutoSize = true;
            this.checkBoxPartType.Location = new System.Drawing.Point(187, 8);
            this.checkBoxPartType.Name = "checkBoxPartType";
            this.checkBoxPartType.Size = new System.Drawing.Size(140, 14);
            this.checkBoxPartType.TabIndex = 1;
            this.checkBoxPartType.UseVisualStyleBackColor = true;
            this.checkBoxPartType.CheckedChanged += new System.EventHandler(this.checkBoxPartType_CheckedChanged);
            // 
            // labelPartPath
            // 
            this.labelPartPath.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelPartPath.AutoSize = true;
            this.labelPartPath.Location = new System.Drawing.Point(3, 38);
            this.labelPartPath.Name = "labelPartPath";
            this.labelPartPath.Size = new System.Drawing.Size(178, 13);
            this.labelPartPath.TabIndex = 2;
            this.labelPartPath.Tag = "General_Path";
            this.labelPartPath.Text = "Path";
            // 
            // checkBoxPartPath
            // 
            this.checkBoxPartPath.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.checkBoxPartPath.AutoSize = true;
            this.checkBoxPartPath.Location = new System.Drawing.Point(187, 38);
            this.checkBoxPartPath.Name = "checkBoxPartPath";
            this.checkBoxPartPath.Size = new System.Drawing.Size(140, 14);
            this.checkBoxPartPath.TabIndex = 3;
            this.checkBoxPartPath.UseVisualStyleBackColor = true;
            this.checkBoxPartPath.CheckedChanged += new System.EventHandler(this.checkBoxPartPath_CheckedChanged);
            // 
            // labelTemplate
            // 
            this.labelTemplate.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelTemplate.AutoSize = true;
            this.labelTemplate.Location = new System.Drawing.Point(3, 68);
            this.labelTemplate.Name = "labelTemplate";
            this.labelTemplate.Size = new System.Drawing.Size(178, 13);
            this.labelTemplate.TabIndex = 4;
            this.labelTemplate.Tag = "Milling_Template";
            this.labelTemplate.Text = "Template";
            // 
            // checkBoxPartTemplate
            // 
            this.checkBoxPartTemplate.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.checkBoxPartTemplate.AutoSize = true;
            this.checkBoxPartTemplate.Location = new System.Drawing.Point(187, 68);
            this.checkBoxPartTemplate.Name = "checkBoxPartTemplate";
            this.checkBoxPartTemplate.Size = new System.Drawing.Size(140, 14);
            this.checkBoxPartTemplate.TabIndex = 5;
            this.checkBoxPartTemplate.UseVisualStyleBackColor = true;
            this.checkBoxPartTemplate.CheckedChanged += new System.EventHandler(this.checkBoxPartTemplate_CheckedChanged);
            // 
            // labelPartInfo
            // 
            this.labelPartInfo.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelPartInfo.AutoSize = true;
            this.labelPartInfo.Location = new System.Drawing.Point(3, 98);
            this.labelPartInfo.Name = "labelPartInfo";
            this.labelPartInfo.Size = new System.Drawing.Size(178, 13);
            this.labelPartInfo.TabIndex = 6;
            this.labelPartInfo.Tag = "General_Information";
            this.labelPartInfo.Text = "Information";
            // 
            // checkBoxPartInfo
            // 
            this.checkBoxPartInfo.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.checkBoxPartInfo.AutoSize = true;
            this.checkBoxPartInfo.Location = new System.Drawing.Point(187, 98);
            this.checkBoxPartInfo.Name = "checkBoxPartInfo";
            this.checkBoxPartInfo.Size = new System.Drawing.Size(140, 14);
            this.checkBoxPartInfo.TabIndex = 7;
            this.checkBoxPartInfo.UseVisualStyleBackColor = true;
            this.checkBoxPartInfo.CheckedChanged += new System.EventHandler(this.checkBoxPartInfo_CheckedChanged);
            // 
            // labelPartTools
            // 
            this.labelPartTools.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelPartTools.AutoSize = true;
            this.labelPartTools.Location = new System.Drawing.Point(3, 98);
            this.labelPartTools.Name = "labelPartTools";
            this.labelPartTools.Size = new System.Drawing.Size(178, 13);
            this.labelPartTools.TabIndex = 6;
            this.labelPartTools.Tag = "Milling_Tools";
            this.labelPartTools.Text = "Tools";
            // 
            // checkBoxPartTools
            // 
            this.checkBoxPartTools.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.checkBoxPartTools.AutoSize = true;
            this.checkBoxPartTools.Location = new System.Drawing.Point(187, 98);
            this.checkBoxPartTools.Name = "checkBoxPartTools";
            this.checkBoxPartTools.Size = new System.Drawing.Size(140, 14);
            this.checkBoxPartTools.TabIndex = 7;
            this.checkBoxPartTools.UseVisualStyleBackColor = true;
            this.checkBoxPartTools.CheckedChanged += new System.EventHandler(this.checkBoxPartTools_CheckedChanged);
          
            // 
            // checkBoxProjectInfoDisplay
            // 
            this.checkBoxProjectInfoDisplay.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.checkBoxProjectInfoDisplay.AutoSize = true;
            this.checkBoxProjectInfoDisplay.Font = ObjectCache.GetFont("Microsoft Sans Serif", (float)8.25, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.checkBoxProjectInfoDisplay.Location = new System.Drawing.Point(3, 160);
            this.checkBoxProjectInfoDisplay.Name = "checkBoxProjectInfoDisplay";
            this.checkBoxProjectInfoDisplay.Size = new System.Drawing.Size(184, 17);
            this.checkBoxProjectInfoDisplay.TabIndex = 4;
            this.checkBoxProjectInfoDisplay.Tag = "Form_Dialog_PrintPageSetup_ProjInfoDisplay";
            this.checkBoxProjectInfoDisplay.Text = "Display project information";
            this.checkBoxProjectInfoDisplay.UseVisualStyleBackColor = true;
            this.checkBoxProjectInfoDisplay.CheckedChanged += new System.EventHandler(this.checkBoxProjectInfoDisplay_CheckedChanged);
            // 
            // checkBoxPartInfoDisplay
            // 
            this.checkBoxPartInfoDisplay.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.checkBoxPartInfoDisplay.AutoSize = true;
            this.checkBoxPartInfoDisplay.Font = ObjectCache.GetFont("Microsoft Sans Serif", (float)8.25, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.checkBoxPartInfoDisplay.Location = new System.Drawing.Point(3, 430);
            this.checkBoxPartInfoDisplay.Name = "checkBoxPartInfoDisplay";
            this.checkBoxPartInfoDisplay.Size = new System.Drawing.Size(184, 17);
            this.checkBoxPartInfoDisplay.TabIndex = 5;
            this.checkBoxPartInfoDisplay.Tag = "Form_Dialog_PrintPageSetup_PartInfoDisplay";
            this.checkBoxPartInfoDisplay.Text = "Display part information";
            this.checkBoxPartInfoDisplay.UseVisualStyleBackColor = true;
            this.checkBoxPartInfoDisplay.CheckedChanged += new System.EventHandler(this.checkBoxPartInfoDisplay_CheckedChanged);
            // 
            // checkBoxOverallToolsDisplay
            // 
            this.checkBoxOverallToolsDisplay.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.checkBoxOverallToolsDisplay.AutoSize = true;
            this.checkBoxOverallToolsDisplay.Font = ObjectCache.GetFont("Microsoft Sans Serif", (float)8.25, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.checkBoxOverallToolsDisplay.Location = new System.Drawing.Point(3, 430);
            this.checkBoxOverallToolsDisplay.Name = "checkBoxOverallToolsDisplay";
            this.checkBoxOverallToolsDisplay.Size = new System.Drawing.Size(184, 17);
            this.checkBoxOverallToolsDisplay.TabIndex = 5;
            this.checkBoxOverallToolsDisplay.Tag = "Setup_ProjectPrintSettings_DisplayOverallTools";
            this.checkBoxOverallToolsDisplay.Text = "Display overall used tools";
            this.checkBoxOverallToolsDisplay.UseVisualStyleBackColor = true;
            this.checkBoxOverallToolsDisplay.CheckedChanged += new System.EventHandler(this.checkBoxPartInfoDisplay_CheckedChanged);
            // 
            // checkBoxUsePartGroupMargin
            // 
            this.checkBoxUsePartGroupMargin.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.checkBoxUsePartGroupMargin.AutoSize = true;
            this.checkBoxUsePartGroupMargin.Font = ObjectCache.GetFont("Microsoft Sans Serif", (float)8.25, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.checkBoxUsePartGroupMargin.Location = new System.Drawing.Point(3, 430);
            this.checkBoxUsePartGroupMargin.Name = "checkBoxUsePartGroupMargin";
            this.checkBoxUsePartGroupMargin.Size = new System.Drawing.Size(184, 17);
            this.checkBoxUsePartGroupMargin.TabIndex = 5;
            this.checkBoxUsePartGroupMargin.Tag = "Setup_ProjectPrintSettings_UsePartGroupMargin";
            this.checkBoxUsePartGroupMargin.Text = "Use margin between part groups";
            this.checkBoxUsePartGroupMargin.UseVisualStyleBackColor = true;
            this.checkBoxUsePartGroupMargin.CheckedChanged += new System.EventHandler(this.checkBoxPartInfoDisplay_CheckedChanged);
            //
            // CustomTableLayoutPanelDefaultFontSize
            // 
            this.CustomTableLayoutPanelSetupParameters.SetColumnSpan(this.CustomTableLayoutPanelDefaultFontSize, 2);
            this.CustomTableLayoutPanelDefaultFontSize.ColumnCount = 2;
            this.CustomTableLayoutPanelDefaultFontSize.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 190F));
            this.CustomTableLayoutPanelDefaultFontSize.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));

            this.CustomTableLayoutPanelDefaultFontSize.Controls.Add(this.labelDefaultFontSize, 0, 0);

            this.CustomTableLayoutPanelDefaultFontSize.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelDefaultFontSize.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelDefaultFontSize.Name = "CustomTableLayoutPanelUsePartGroupMargin";
            this.CustomTableLayoutPanelDefaultFontSize.RowCount = 1;
            this.CustomTableLayoutPanelDefaultFontSize.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));

            this.CustomTableLayoutPanelDefaultFontSize.TabIndex = 10;
            // 
            // labelDefaultFontSize
            // 
            this.labelDefaultFontSize.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelDefaultFontSize.AutoSize = true;
            this.labelDefaultFontSize.Font = ObjectCache.GetFont("Microsoft Sans Serif", (float)8.25, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.labelDefaultFontSize.Name = "labelUsePartGroupMargin";
            this.labelDefaultFontSize.TabIndex = 6;
            this.labelDefaultFontSize.Tag = "Setup_ProjectPrintSettings_DefaultFontSize";
            this.labelDefaultFontSize.Text = "Default font size";
            // 
            // labelPartSelection
            // 
            this.labelPartSelection.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelPartSelection.AutoSize = true;
            this.labelPartSelection.Font = ObjectCache.GetFont("Microsoft Sans Serif", (float)8.25, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.labelPartSelection.Location = new System.Drawing.Point(3, 11);
            this.labelPartSelection.Name = "labelPartSelection";
            this.labelPartSelection.Size = new System.Drawing.Size(184, 13);
            this.labelPartSelection.TabIndex = 6;
            this.labelPartSelection.Tag = "Form_Dialog_Print_PrintPartSel";
            this.labelPartSelection.Text = "Print part selection";
            // 
            // groupBoxPartSelection
            // 
            this.CustomTableLayoutPanelSetupParameters.SetColumnSpan(this.groupBoxPartSelection, 2);
            this.groupBoxPartSelection.Controls.Add(this.CustomTableLayoutPanelPartSelections);
            this.groupBoxPartSelection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxPartSelection.Location = new System.Drawing.Point(3, 38);
            this.groupBoxPartSelection.Name = "groupBoxPartSelection";
            this.groupBoxPartSelection.Size = new System.Drawing.Size(336, 110);
            this.groupBoxPartSelection.TabIndex = 7;
            this.groupBoxPartSelection.TabStop = false;
            this.groupBoxPartSelection.Tag = "Form_Dialog_Print_PartSel";
            this.groupBoxPartSelection.Text = "Part selections";
            // 
            // CustomTableLayoutPanelPartSelections
            // 
            this.CustomTableLayoutPanelPartSelections.ColumnCount = 2;
            this.CustomTableLayoutPanelPartSelections.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelPartSelections.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            
            this.CustomTableLayoutPanelPartSelections.Controls.Add(this.radioButtonPartSelectionProjToolpaths, 0, 0);
            this.CustomTableLayoutPanelPartSelections.Controls.Add(this.radioButtonPartSelectionBlankToolpaths, 0, 1);
            this.CustomTableLayoutPanelPartSelections.Controls.Add(this.radioButtonPartSelectionAll, 0, 2);
            this.CustomTableLayoutPanelPartSelections.Controls.Add(this.labelPartSelectionProjToolpaths, 1, 0);
            this.CustomTableLayoutPanelPartSelections.Controls.Add(this.labelPartSelectionBlankToolpaths, 1, 1);
            this.CustomTableLayoutPanelPartSelections.Controls.Add(this.labelPartSelectionAll, 1, 2);

            this.CustomTableLayoutPanelPartSelections.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelPartSelections.Location = new System.Drawing.Point(3, 16);
            this.CustomTableLayoutPanelPartSelections.Name = "CustomTableLayoutPanelPartSelections";
            this.CustomTableLayoutPanelPartSelections.RowCount = 4;
            this.CustomTableLayoutPanelPartSelections.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.CustomTableLayoutPanelPartSelections.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.CustomTableLayoutPanelPartSelections.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.CustomTableLayoutPanelPartSelections.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelPartSelections.Size = new System.Drawing.Size(330, 91);
            this.CustomTableLayoutPanelPartSelections.TabIndex = 0;
            // 
            // radioButtonPartSelectionProjToolpaths
            // 
            this.radioButtonPartSelectionProjToolpaths.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.radioButtonPartSelectionProjToolpaths.AutoSize = true;
            this.radioButtonPartSelectionProjToolpaths.Checked = true;
            this.radioButtonPartSelectionProjToolpaths.Location = new System.Drawing.Point(187, 8);
            this.radioButtonPartSelectionProjToolpaths.Name = "radioButtonPartSelectionProjToolpaths";
            this.radioButtonPartSelectionProjToolpaths.Size = new System.Drawing.Size(140, 13);
            this.radioButtonPartSelectionProjToolpaths.TabIndex = 0;
            this.radioButtonPartSelectionProjToolpaths.TabStop = true;
            this.radioButtonPartSelectionProjToolpaths.UseVisualStyleBackColor = true;
            this.radioButtonPartSelectionProjToolpaths.CheckedChanged += new System.EventHandler(this.radioButtonPartSelectionProjToolpaths_CheckedChanged);
            // 
            // radioButtonPartSelectionBlankToolpaths
            // 
            this.radioButtonPartSelectionBlankToolpaths.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.radioButtonPartSelectionBlankToolpaths.AutoSize = true;
            this.radioButtonPartSelectionBlankToolpaths.Location = new System.Drawing.Point(187, 38);
            this.radioButtonPartSelectionBlankToolpaths.Name = "radioButtonPartSelectionBlankToolpaths";
            this.radioButtonPartSelectionBlankToolpaths.Size = new System.Drawing.Size(140, 13);
            this.radioButtonPartSelectionBlankToolpaths.TabIndex = 1;
            this.radioButtonPartSelectionBlankToolpaths.TabStop = true;
            this.radioButtonPartSelectionBlankToolpaths.UseVisualStyleBackColor = true;
            this.radioButtonPartSelectionBlankToolpaths.CheckedChanged += new System.EventHandler(this.radioButtonPartSelectionBlankToolpaths_CheckedChanged);
            // 
            // radioButtonPartSelectionAll
            // 
            this.radioButtonPartSelectionAll.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.radioButtonPartSelectionAll.AutoSize = true;
            this.radioButtonPartSelectionAll.Location = new System.Drawing.Point(187, 68);
            this.radioButtonPartSelectionAll.Name = "radioButtonPartSelectionAll";
            this.radioButtonPartSelectionAll.Size = new System.Drawing.Size(140, 13);
            this.radioButtonPartSelectionAll.TabIndex = 2;
            this.radioButtonPartSelectionAll.TabStop = true;
            this.radioButtonPartSelectionAll.UseVisualStyleBackColor = true;
            this.radioButtonPartSelectionAll.CheckedChanged += new System.EventHandler(this.radioButtonPartSelectionAll_CheckedChanged);
            // 
            // labelPartSelectionProjToolpaths
            // 
            this.labelPartSelectionProjToolpaths.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelPartSelectionProjToolpaths.AutoSize = true;
            this.labelPartSelectionProjToolpaths.Location = new System.Drawing.Point(3, 8);
            this.labelPartSelectionProjToolpaths.Name = "labelPartSelectionProjToolpaths";
            this.labelPartSelectionProjToolpaths.Size = new System.Drawing.Size(178, 13);
            this.labelPartSelectionProjToolpaths.TabIndex = 3;
            this.labelPartSelectionProjToolpaths.Tag = "Form_Dialog_Print_PartSel_Proj";
            this.labelPartSelectionProjToolpaths.Text = "All in project with toolpaths";
            // 
            // labelPartSelectionBlankToolpaths
            // 
            this.labelPartSelectionBlankToolpaths.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelPartSelectionBlankToolpaths.AutoSize = true;
            this.labelPartSelectionBlankToolpaths.Location = new System.Drawing.Point(3, 38);
            this.labelPartSelectionBlankToolpaths.Name = "labelPartSelectionBlankToolpaths";
            this.labelPartSelectionBlankToolpaths.Size = new System.Drawing.Size(178, 13);
            this.labelPartSelectionBlankToolpaths.TabIndex = 4;
            this.labelPartSelectionBlankToolpaths.Tag = "Form_Dialog_Print_PartSel_Blank";
            this.labelPartSelectionBlankToolpaths.Text = "All in blank with toolpaths";
            // 
            // labelPartSelectionAll
            // 
            this.labelPartSelectionAll.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelPartSelectionAll.AutoSize = true;
            this.labelPartSelectionAll.Location = new System.Drawing.Point(3, 68);
            this.labelPartSelectionAll.Name = "labelPartSelectionAll";
            this.labelPartSelectionAll.Size = new System.Drawing.Size(178, 13);
            this.labelPartSelectionAll.TabIndex = 5;
            this.labelPartSelectionAll.Tag = "Form_Dialog_Print_PartSel_All";
            this.labelPartSelectionAll.Text = "All in blank";
            // 
            // HDProjectPrintPageSetupDialog
            // 
            this.Width = 350;
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.CustomTableLayoutPanelContent);
            this.Name = "HDProjectPrintPageSetupDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Tag = "Form_Dialog_Print_PageSetup";
            this.Text = "Print project Page Setup";
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            this.CustomTableLayoutPanel1.ResumeLayout(false);
            this.CustomTableLayoutPanelSetupParameters.ResumeLayout(false);
            this.CustomTableLayoutPanelSetupParameters.PerformLayout();
            this.groupBoxProject.ResumeLayout(false);
            this.CustomTableLayoutPanelProjectInfo.ResumeLayout(false);
            this.CustomTableLayoutPanelProjectInfo.PerformLayout();
            this.CustomTableLayoutPanel5.ResumeLayout(false);
            this.CustomTableLayoutPanel5.PerformLayout();
            this.CustomTableLayoutPanel2.ResumeLayout(false);
            this.CustomTableLayoutPanel2.PerformLayout();
            this.CustomTableLayoutPanel3.ResumeLayout(false);
            this.CustomTableLayoutPanel3.PerformLayout();
            this.CustomTableLayoutPanel4.ResumeLayout(false);
            this.CustomTableLayoutPanel4.PerformLayout();
            this.groupBoxParts.ResumeLayout(false);
            this.CustomTableLayoutPanelPartInfo.ResumeLayout(false);
            this.CustomTableLayoutPanelPartInfo.PerformLayout();
            this.groupBoxPartSelection.ResumeLayout(false);
            this.CustomTableLayoutPanelPartSelections.ResumeLayout(false);
            this.CustomTableLayoutPanelPartSelections.PerformLayout();

            this.ResumeLayout(false);
        }
    }
}
