using System.ComponentModel;
using landaRex;
using valneVex;

namespace qualaRen.Dialogs.Blank.NewBlankDialog
{
    partial class NewBlankPanel
    {
        private System.ComponentModel.IContainer components = null;
        protected bool dataVisible = true;
        protected valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelContent;
        protected System.Windows.Forms.GroupBox groupBoxSelectBlankType;
        protected System.Windows.Forms.GroupBox groupBoxData;
        protected System.Windows.Forms.GroupBox groupBoxFiltering;
        protected System.Windows.Forms.GroupBox groupBoxBlankID;
        protected valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelNaming;
        protected System.Windows.Forms.Label labelName;
        protected System.Windows.Forms.Label labelAutomatic;
        protected valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanel2;
        protected System.Windows.Forms.Button buttonGenerate;
        protected System.Windows.Forms.Label labelExternalID;
        protected System.Windows.Forms.Label labelCharge;
        protected valneVex.Components.CustomTextBox textBoxName;
        protected valneVex.Components.CustomTextBox textBoxExternalID;
        protected valneVex.Components.CustomTextBox textBoxCharge;
        protected valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelData;
        protected System.Windows.Forms.Label labelBlankTypeMaterial;
        protected System.Windows.Forms.Label labelBlankTypeGeometry;
        protected System.Windows.Forms.Label labelBlankTypeFixtures;
        protected System.Windows.Forms.ListBox listBoxFixtures;
        protected System.Windows.Forms.Label textBoxMaterial;
        protected System.Windows.Forms.Label textBoxGeometry;
        protected System.Windows.Forms.Label labelBlankTypeColor;
        protected System.Windows.Forms.Label textBoxColor;
        protected System.Drawing.SizeF mCurrentScaleFactor = new System.Drawing.SizeF(-1,-1);

        protected virtual bool DisplayScalingInput
        {
            get { return true; }
        }

        protected virtual bool EnableScalingInput
        {
            get { return true; }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (mHasBeenDisposed)
                return;
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (mSelectionPanel != null)
                {
                    mSelectionPanel.Dispose();
                    mSelectionPanel = null;
                }
                if (textBoxName != null)
                    textBoxName.Leave -= new System.EventHandler(this.textBoxName_Leave);
                if (this.buttonGenerate != null)
                    this.buttonGenerate.Click -= new System.EventHandler(this.buttonGenerate_Click);
            }
            mHasBeenDisposed = true;
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
            this.groupBoxSelectBlankType = new System.Windows.Forms.GroupBox();
            this.groupBoxData = new System.Windows.Forms.GroupBox();
            this.CustomTableLayoutPanelData = new valneVex.Components.CustomTableLayoutPanel();
            this.labelBlankTypeMaterial = new System.Windows.Forms.Label();
            this.labelBlankTypeGeometry = new System.Windows.Forms.Label();
            this.labelBlankTypeFixtures = new System.Windows.Forms.Label();
            this.labelBlankTypeColor = new System.Windows.Forms.Label();
            this.textBoxMaterial = new System.Windows.Forms.Label();
            this.textBoxGeometry = new System.Windows.Forms.Label();
            this.listBoxFixtures = new System.Windows.Forms.ListBox();
            this.textBoxColor = new System.Windows.Forms.Label();
            this.groupBoxFiltering = new System.Windows.Forms.GroupBox();
            this.groupBoxBlankID = new System.Windows.Forms.GroupBox();
            this.CustomTableLayoutPanelNaming = new valneVex.Components.CustomTableLayoutPanel();
            this.labelName = new System.Windows.Forms.Label();
            this.labelAutomatic = new System.Windows.Forms.Label();
            this.labelExternalID = new System.Windows.Forms.Label();
            this.labelCharge = new System.Windows.Forms.Label();
            this.textBoxName = new valneVex.Components.CustomTextBox();
            this.CustomTableLayoutPanel2 = new valneVex.Components.CustomTableLayoutPanel();
            this.buttonGenerate = new System.Windows.Forms.Button();
            this.textBoxExternalID = new valneVex.Components.CustomTextBox();
            this.textBoxCharge = new valneVex.Components.CustomTextBox();
            this.CustomTableLayoutPanelContent.SuspendLayout();
            this.groupBoxData.SuspendLayout();
            this.CustomTableLayoutPanelData.SuspendLayout();
            this.groupBoxBlankID.SuspendLayout();
            this.CustomTableLayoutPanelNaming.SuspendLayout();
            this.CustomTableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // CustomTableLayoutPanelContent
            // 
            this.CustomTableLayoutPanelContent.ColumnCount = 1;
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.Controls.Add(this.groupBoxFiltering, 0, 0);
            this.CustomTableLayoutPanelContent.Controls.Add(this.groupBoxSelectBlankType, 0, 1);
            this.CustomTableLayoutPanelContent.Controls.Add(this.groupBoxData, 0, 2);
            this.CustomTableLayoutPanelContent.Controls.Add(this.groupBoxBlankID, 0, 3);
            this.CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContent.Location = new System.Drawing.Point(0, 0);
            this.CustomTableLayoutPanelContent.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
            this.CustomTableLayoutPanelContent.RowCount = 5;
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.Size = new System.Drawing.Size(150, 150);
            this.CustomTableLayoutPanelContent.TabIndex = 1;
            // 
            // groupBoxSelectBlankType
            // 
            this.groupBoxSelectBlankType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxSelectBlankType.Location = new System.Drawing.Point(3, 3);
            this.groupBoxSelectBlankType.Name = "groupBoxSelectBlankType";
            this.groupBoxSelectBlankType.Size = new System.Drawing.Size(144, 154);
            this.groupBoxSelectBlankType.TabIndex = 0;
            this.groupBoxSelectBlankType.TabStop = false;
            this.groupBoxSelectBlankType.Tag = "Form_Dialog_NewBlank_SelectBlankType";
            this.groupBoxSelectBlankType.Text = "Select blank type";
            // 
            // groupBoxData
            // 
            this.groupBoxData.Controls.Add(this.CustomTableLayoutPanelData);
            this.groupBoxData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxData.Location = new System.Drawing.Point(3, 163);
            this.groupBoxData.Name = "groupBoxData";
            this.groupBoxData.Size = new System.Drawing.Size(144, 194);
            this.groupBoxData.TabIndex = 1;
            this.groupBoxData.TabStop = false;
            this.groupBoxData.Tag = "Form_Dialog_NewBlank_BlankTypeData";
            this.groupBoxData.Text = "Blank type data";
            // 
            // CustomTableLayoutPanelData
            // 
            this.CustomTableLayoutPanelData.ColumnCount = 2;
            this.CustomTableLayoutPanelData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.CustomTableLayoutPanelData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelData.Controls.Add(this.labelBlankTypeMaterial, 0, 0);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelBlankTypeGeometry, 0, 1);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelBlankTypeFixtures, 0, 2);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelBlankTypeColor, 0, 3);
            this.CustomTableLayoutPanelData.Controls.Add(this.textBoxMaterial, 1, 0);
            this.CustomTableLayoutPanelData.Controls.Add(this.textBoxGeometry, 1, 1);
            this.CustomTableLayoutPanelData.Controls.Add(this.listBoxFixtures, 1, 2);
            this.CustomTableLayoutPanelData.Controls.Add(this.textBoxColor, 1, 3);
            this.CustomTableLayoutPanelData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelData.Location = new System.Drawing.Point(3, 16);
            this.CustomTableLayoutPanelData.Name = "CustomTableLayoutPanelData";
            this.CustomTableLayoutPanelData.RowCount = 5;
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 64F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelData.Size = new System.Drawing.Size(138, 175);
            this.CustomTableLayoutPanelData.TabIndex = 1;
            // 
            // labelBlankTypeMaterial
            // 
            this.labelBlankTypeMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBlankTypeMaterial.AutoSize = true;
            this.labelBlankTypeMaterial.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBlankTypeMaterial.Location = new System.Drawing.Point(3, 11);
            this.labelBlankTypeMaterial.Name = "labelBlankTypeMaterial";
            this.labelBlankTypeMaterial.Size = new System.Drawing.Size(134, 13);
            this.labelBlankTypeMaterial.TabIndex = 0;
            this.labelBlankTypeMaterial.Tag = "General_Material";
            this.labelBlankTypeMaterial.Text = "Material";
            // 
            // labelBlankTypeGeometry
            // 
            this.labelBlankTypeGeometry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBlankTypeGeometry.AutoSize = true;
            this.labelBlankTypeGeometry.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBlankTypeGeometry.Location = new System.Drawing.Point(3, 46);
            this.labelBlankTypeGeometry.Name = "labelBlankTypeGeometry";
            this.labelBlankTypeGeometry.Size = new System.Drawing.Size(134, 13);
            this.labelBlankTypeGeometry.TabIndex = 1;
            this.labelBlankTypeGeometry.Tag = "Math_Geometry";
            this.labelBlankTypeGeometry.Text = "Geometry";
            //
            // labelBlankTypeFixtures
            //
            this.labelBlankTypeFixtures.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBlankTypeFixtures.AutoSize = true;
            this.labelBlankTypeFixtures.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBlankTypeFixtures.Location = new System.Drawing.Point(3, 98);
            this.labelBlankTypeFixtures.Name = "labelBlankTypeFixtures";
            this.labelBlankTypeFixtures.Size = new System.Drawing.Size(134, 13);
            this.labelBlankTypeFixtures.TabIndex = 2;
            this.labelBlankTypeFixtures.Tag = "Milling_Fixtures";
            this.labelBlankTypeFixtures.Text = "Fixtures";
            // 
            // labelBlankTypeColor
            // 
            this.labelBlankTypeColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBlankTypeColor.AutoSize = true;
            this.labelBlankTypeColor.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBlankTypeColor.Location = new System.Drawing.Point(3, 151);
            this.labelBlankTypeColor.Name = "labelBlankTypeColor";
            this.labelBlankTypeColor.Size = new System.Drawing.Size(134, 13);
            this.labelBlankTypeColor.TabIndex = 8;
            this.labelBlankTypeColor.Tag = "General_Color";
            this.labelBlankTypeColor.Text = "Color";
            // 
            // textBoxMaterial
            // 
            this.textBoxMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxMaterial.AutoSize = true;
            this.textBoxMaterial.Name = "textBoxMaterial";
            //
            // textBoxGeometry
            //
            this.textBoxGeometry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxGeometry.AutoSize = true;
            this.textBoxGeometry.Name = "textBoxMaterial";
            //
            // listBoxFixtures
            //
            this.listBoxFixtures.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxFixtures.Enabled = false;
            this.listBoxFixtures.FormattingEnabled = true;
            this.listBoxFixtures.Location = new System.Drawing.Point(143, 73);
            this.listBoxFixtures.Name = "listBoxFixtures";
            this.listBoxFixtures.Size = new System.Drawing.Size(1, 56);
            this.listBoxFixtures.TabIndex = 5;
            // 
            // textBoxColor
            // 
            this.textBoxColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxColor.AutoSize = true;
            this.textBoxColor.Name = "textBoxMaterial";
            // 
            // groupBoxFiltering
            // 
            this.groupBoxFiltering.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxFiltering.Location = new System.Drawing.Point(3, 3);
            this.groupBoxFiltering.Name = "groupBoxFiltering";
            this.groupBoxFiltering.Size = new System.Drawing.Size(144, 1);
            this.groupBoxFiltering.TabIndex = 3;
            this.groupBoxFiltering.TabStop = false;
            this.groupBoxFiltering.Tag = "Form_Dialog_NewBlank_FiltBlankTypeSel";
            this.groupBoxFiltering.Text = "Filter blank type selection";
            // 
            // groupBoxBlankID
            // 
            this.groupBoxBlankID.Controls.Add(this.CustomTableLayoutPanelNaming);
            this.groupBoxBlankID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxBlankID.Location = new System.Drawing.Point(3, 363);
            this.groupBoxBlankID.Name = "groupBoxBlankID";
            this.groupBoxBlankID.Size = new System.Drawing.Size(144, 164);
            this.groupBoxBlankID.TabIndex = 4;
            this.groupBoxBlankID.TabStop = false;
            this.groupBoxBlankID.Tag = "Form_Dialog_NewBlank_BlankID";
            this.groupBoxBlankID.Text = "Blank identification";
            // 
            // CustomTableLayoutPanelNaming
            // 
            this.CustomTableLayoutPanelNaming.ColumnCount = 2;
            this.CustomTableLayoutPanelNaming.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.CustomTableLayoutPanelNaming.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelNaming.Controls.Add(this.labelName, 0, 0);
            this.CustomTableLayoutPanelNaming.Controls.Add(this.labelAutomatic, 0, 1);
            this.CustomTableLayoutPanelNaming.Controls.Add(this.labelExternalID, 0, 2);
            this.CustomTableLayoutPanelNaming.Controls.Add(this.labelCharge, 0, 3);
            this.CustomTableLayoutPanelNaming.Controls.Add(this.textBoxName, 1, 0);
            this.CustomTableLayoutPanelNaming.Controls.Add(this.CustomTableLayoutPanel2, 1, 1);
            this.CustomTableLayoutPanelNaming.Controls.Add(this.textBoxExternalID, 1, 2);
            this.CustomTableLayoutPanelNaming.Controls.Add(this.textBoxCharge, 1, 3);
            this.CustomTableLayoutPanelNaming.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelNaming.Location = new System.Drawing.Point(3, 16);
            this.CustomTableLayoutPanelNaming.Name = "CustomTableLayoutPanelNaming";
            this.CustomTableLayoutPanelNaming.RowCount = 5;
            this.CustomTableLayoutPanelNaming.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelNaming.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelNaming.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelNaming.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelNaming.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelNaming.Size = new System.Drawing.Size(138, 145);
            this.CustomTableLayoutPanelNaming.TabIndex = 2;
            // 
            // labelName
            // 
            this.labelName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelName.AutoSize = true;
            this.labelName.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelName.Location = new System.Drawing.Point(3, 11);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(134, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Tag = "Form_Dialog_NewBlank_Name";
            this.labelName.Text = "Name";
            // 
            // labelAutomatic
            // 
            this.labelAutomatic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelAutomatic.AutoSize = true;
            this.labelAutomatic.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAutomatic.Location = new System.Drawing.Point(3, 48);
            this.labelAutomatic.Name = "labelAutomatic";
            this.labelAutomatic.Size = new System.Drawing.Size(134, 13);
            this.labelAutomatic.TabIndex = 1;
            this.labelAutomatic.Tag = "General_Automatic";
            this.labelAutomatic.Text = "Automatic";
            // 
            // labelExternalID
            // 
            this.labelExternalID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelExternalID.AutoSize = true;
            this.labelExternalID.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelExternalID.Location = new System.Drawing.Point(3, 86);
            this.labelExternalID.Name = "labelExternalID";
            this.labelExternalID.Size = new System.Drawing.Size(134, 13);
            this.labelExternalID.TabIndex = 3;
            this.labelExternalID.Tag = "General_ExternalID";
            this.labelExternalID.Text = "External ID";
            // 
            // labelCharge
            // 
            this.labelCharge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCharge.AutoSize = true;
            this.labelCharge.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCharge.Location = new System.Drawing.Point(3, 121);
            this.labelCharge.Name = "labelCharge";
            this.labelCharge.Size = new System.Drawing.Size(134, 13);
            this.labelCharge.TabIndex = 4;
            this.labelCharge.Tag = "General_Charge";
            this.labelCharge.Text = "Charge";
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxName.Location = new System.Drawing.Point(143, 7);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(1, 20);
            this.textBoxName.TabIndex = 5;
            // 
            // CustomTableLayoutPanel2
            // 
            this.CustomTableLayoutPanel2.ColumnCount = 2;
            this.CustomTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, Globals.StandardDialogButtonAndMarginSize.Width));
            this.CustomTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel2.Controls.Add(this.buttonGenerate, 0, 0);
            this.CustomTableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanel2.Name = "CustomTableLayoutPanel2";
            this.CustomTableLayoutPanel2.RowCount = 1;
            this.CustomTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel2.TabIndex = 2;
            // 
            // buttonGenerate
            // 
            this.buttonGenerate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGenerate.Name = "buttonGenerate";
            this.buttonGenerate.TabIndex = 0;
            this.buttonGenerate.Tag = "General_Generate";
            this.buttonGenerate.Text = "Generate";
            this.buttonGenerate.UseVisualStyleBackColor = true;
            this.buttonGenerate.Click += new System.EventHandler(this.buttonGenerate_Click);
            ControlUtil.SetControlToFixedSize(this.buttonGenerate, Globals.StandardDialogButtonSize);
            // 
            // textBoxExternalID
            // 
            this.textBoxExternalID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxExternalID.Location = new System.Drawing.Point(143, 82);
            this.textBoxExternalID.Name = "textBoxExternalID";
            this.textBoxExternalID.Size = new System.Drawing.Size(1, 20);
            this.textBoxExternalID.TabIndex = 6;
            // 
            // textBoxCharge
            // 
            this.textBoxCharge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCharge.Location = new System.Drawing.Point(143, 117);
            this.textBoxCharge.Name = "textBoxCharge";
            this.textBoxCharge.Size = new System.Drawing.Size(1, 20);
            this.textBoxCharge.TabIndex = 7;

            InitializePanelControls();

            // 
            // NewBlankParameterPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CustomTableLayoutPanelContent);
            this.Name = "NewBlankParameterPanel";
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            this.groupBoxData.ResumeLayout(false);
            this.CustomTableLayoutPanelData.ResumeLayout(false);
            this.CustomTableLayoutPanelData.PerformLayout();
            this.groupBoxBlankID.ResumeLayout(false);
            this.CustomTableLayoutPanelNaming.ResumeLayout(false);
            this.CustomTableLayoutPanelNaming.PerformLayout();
            this.CustomTableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
