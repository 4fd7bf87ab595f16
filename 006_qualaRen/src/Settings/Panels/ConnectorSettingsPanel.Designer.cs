#pragma warning disable 1591

namespace qualaRen.Settings.Panels
{
    partial class ConnectorSettingsPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();

                if (this.checkBoxDefaultForMaterial != null && this.checkBoxDefaultForMaterial.Font != null)
                    this.checkBoxDefaultForMaterial.Font = null;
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
            this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
            this.groupBoxData = new System.Windows.Forms.GroupBox();
            this.CustomTableLayoutPanelData = new valneVex.Components.CustomTableLayoutPanel();
            this.labelCutSafetyDist = new System.Windows.Forms.Label();
            this.labelCutDepth = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelGroupSize = new valneVex.Components.CustomTableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.labelAngle = new System.Windows.Forms.Label();
            this.labelSize = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelAngle = new valneVex.Components.CustomTableLayoutPanel();
            this.labelDeg = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelSize = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelPontics = new valneVex.Components.CustomTableLayoutPanel();
            this.checkBoxPontics = new System.Windows.Forms.CheckBox();
            this.labelmm = new System.Windows.Forms.Label();
            this.labelMaterial = new System.Windows.Forms.Label();
            this.comboBoxMaterials = new System.Windows.Forms.ComboBox();
            this.labelGroupSize = new System.Windows.Forms.Label();
            this.labelDistToPrep = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelDistToPrep = new valneVex.Components.CustomTableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelCutDepth = new valneVex.Components.CustomTableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelCutSafetyDist = new valneVex.Components.CustomTableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBoxFiltering = new System.Windows.Forms.GroupBox();
            this.CustomTableLayoutPanelFiltering = new valneVex.Components.CustomTableLayoutPanel();
            this.textBoxFilteringMaterial = new valneVex.Components.CustomTextBox();
            this.checkBoxDefaultForMaterial = new System.Windows.Forms.CheckBox();
            this.labelName = new System.Windows.Forms.Label();
            this.labelPontics = new System.Windows.Forms.Label();
            this.panelContent.SuspendLayout();
            this.CustomTableLayoutPanelContent.SuspendLayout();
            this.groupBoxData.SuspendLayout();
            this.CustomTableLayoutPanelData.SuspendLayout();
            this.CustomTableLayoutPanelGroupSize.SuspendLayout();
            this.CustomTableLayoutPanelPontics.SuspendLayout();
            this.CustomTableLayoutPanelAngle.SuspendLayout();
            this.CustomTableLayoutPanelSize.SuspendLayout();
            this.CustomTableLayoutPanelDistToPrep.SuspendLayout();
            this.CustomTableLayoutPanelCutDepth.SuspendLayout();
            this.CustomTableLayoutPanelCutSafetyDist.SuspendLayout();
            this.groupBoxFiltering.SuspendLayout();
            this.CustomTableLayoutPanelFiltering.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.CustomTableLayoutPanelContent);
            this.panelContent.Size = new System.Drawing.Size(372, 355);
            // 
            // CustomTableLayoutPanelContent
            // 
            this.CustomTableLayoutPanelContent.ColumnCount = 1;
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.Controls.Add(this.groupBoxData, 0, 0);
            this.CustomTableLayoutPanelContent.Controls.Add(this.groupBoxFiltering, 0, 1);
            this.CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
            this.CustomTableLayoutPanelContent.RowCount = 2;
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.CustomTableLayoutPanelContent.TabIndex = 4;
            // 
            // groupBoxData
            // 
            this.groupBoxData.Controls.Add(this.CustomTableLayoutPanelData);
            this.groupBoxData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxData.Location = new System.Drawing.Point(3, 3);
            this.groupBoxData.Name = "groupBoxData";
            this.groupBoxData.Size = new System.Drawing.Size(366, 289);
            this.groupBoxData.TabIndex = 2;
            this.groupBoxData.TabStop = false;
            this.groupBoxData.Tag = "General_Data";
            this.groupBoxData.Text = "Data";
            // 
            // CustomTableLayoutPanelData
            // 
            this.CustomTableLayoutPanelData.ColumnCount = 2;
            this.CustomTableLayoutPanelData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.StandardDataPanelLabelColumnWidth));
            this.CustomTableLayoutPanelData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelData.Controls.Add(this.labelCutSafetyDist, 0, 5);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelCutDepth, 0, 4);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelGroupSize, 1, 3);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelAngle, 0, 0);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelSize, 0, 1);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelAngle, 1, 0);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelSize, 1, 1);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelMaterial, 0, 6);
            this.CustomTableLayoutPanelData.Controls.Add(this.comboBoxMaterials, 1, 6);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelGroupSize, 0, 3);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelDistToPrep, 0, 2);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelDistToPrep, 1, 2);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelCutDepth, 1, 4);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelCutSafetyDist, 1, 5);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelPontics, 0, 7);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelPontics, 1, 7);
            this.CustomTableLayoutPanelData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelData.Name = "CustomTableLayoutPanelData";
            this.CustomTableLayoutPanelData.RowCount = 9;
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelData.TabIndex = 0;
            // 
            // labelCutSafetyDist
            // 
            this.labelCutSafetyDist.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCutSafetyDist.AutoSize = true;
            this.labelCutSafetyDist.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCutSafetyDist.Location = new System.Drawing.Point(3, 191);
            this.labelCutSafetyDist.Name = "labelCutSafetyDist";
            this.labelCutSafetyDist.Size = new System.Drawing.Size(144, 13);
            this.labelCutSafetyDist.TabIndex = 19;
            this.labelCutSafetyDist.Tag = "Form_Operation_SetConnectors_SupportPin_MillingCutSafe";
            this.labelCutSafetyDist.Text = "Cut safety distance";
            // 
            // labelCutDepth
            // 
            this.labelCutDepth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCutDepth.AutoSize = true;
            this.labelCutDepth.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCutDepth.Location = new System.Drawing.Point(3, 156);
            this.labelCutDepth.Name = "labelCutDepth";
            this.labelCutDepth.Size = new System.Drawing.Size(144, 13);
            this.labelCutDepth.TabIndex = 18;
            this.labelCutDepth.Tag = "Form_Operation_SetConnectors_SupportPin_MillingCut";
            this.labelCutDepth.Text = "Cut depth";
            // 
            // CustomTableLayoutPanelGroupSize
            // 
            this.CustomTableLayoutPanelGroupSize.ColumnCount = 2;
            this.CustomTableLayoutPanelGroupSize.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelGroupSize.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.CustomTableLayoutPanelGroupSize.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.CustomTableLayoutPanelGroupSize.Controls.Add(this.label2, 1, 0);
            this.CustomTableLayoutPanelGroupSize.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelGroupSize.Location = new System.Drawing.Point(150, 105);
            this.CustomTableLayoutPanelGroupSize.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelGroupSize.Name = "CustomTableLayoutPanelGroupSize";
            this.CustomTableLayoutPanelGroupSize.RowCount = 1;
            this.CustomTableLayoutPanelGroupSize.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelGroupSize.Size = new System.Drawing.Size(210, 40);
            this.CustomTableLayoutPanelGroupSize.TabIndex = 15;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(162, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 13);
            this.label2.TabIndex = 9;
            this.label2.Tag = "General_pieces";
            this.label2.Text = "pieces";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelAngle
            // 
            this.labelAngle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelAngle.AutoSize = true;
            this.labelAngle.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAngle.Location = new System.Drawing.Point(3, 11);
            this.labelAngle.Name = "labelAngle";
            this.labelAngle.Size = new System.Drawing.Size(144, 13);
            this.labelAngle.TabIndex = 0;
            this.labelAngle.Tag = "Math_Angle";
            this.labelAngle.Text = "Angle";
            // 
            // labelSize
            // 
            this.labelSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSize.AutoSize = true;
            this.labelSize.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSize.Location = new System.Drawing.Point(3, 46);
            this.labelSize.Name = "labelSize";
            this.labelSize.Size = new System.Drawing.Size(144, 13);
            this.labelSize.TabIndex = 1;
            this.labelSize.Tag = "Math_Diameter";
            this.labelSize.Text = "Diameter";
            // 
            // CustomTableLayoutPanelAngle
            // 
            this.CustomTableLayoutPanelAngle.ColumnCount = 2;
            this.CustomTableLayoutPanelAngle.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelAngle.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.CustomTableLayoutPanelAngle.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.CustomTableLayoutPanelAngle.Controls.Add(this.labelDeg, 1, 0);
            this.CustomTableLayoutPanelAngle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelAngle.Location = new System.Drawing.Point(150, 0);
            this.CustomTableLayoutPanelAngle.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelAngle.Name = "CustomTableLayoutPanelAngle";
            this.CustomTableLayoutPanelAngle.RowCount = 1;
            this.CustomTableLayoutPanelAngle.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelAngle.Size = new System.Drawing.Size(210, 35);
            this.CustomTableLayoutPanelAngle.TabIndex = 8;
            // 
            // labelDeg
            // 
            this.labelDeg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDeg.AutoSize = true;
            this.labelDeg.Location = new System.Drawing.Point(162, 11);
            this.labelDeg.Name = "labelDeg";
            this.labelDeg.Size = new System.Drawing.Size(45, 13);
            this.labelDeg.TabIndex = 8;
            this.labelDeg.Tag = "Math_Degrees_Short";
            this.labelDeg.Text = "deg";
            this.labelDeg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanelSize
            // 
            this.CustomTableLayoutPanelSize.ColumnCount = 2;
            this.CustomTableLayoutPanelSize.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelSize.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.CustomTableLayoutPanelSize.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.CustomTableLayoutPanelSize.Controls.Add(this.labelmm, 1, 0);
            this.CustomTableLayoutPanelSize.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelSize.Location = new System.Drawing.Point(150, 35);
            this.CustomTableLayoutPanelSize.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelSize.Name = "CustomTableLayoutPanelSize";
            this.CustomTableLayoutPanelSize.RowCount = 1;
            this.CustomTableLayoutPanelSize.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelSize.Size = new System.Drawing.Size(210, 35);
            this.CustomTableLayoutPanelSize.TabIndex = 9;
            // 
            // labelmm
            // 
            this.labelmm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelmm.AutoSize = true;
            this.labelmm.Location = new System.Drawing.Point(162, 11);
            this.labelmm.Name = "labelmm";
            this.labelmm.Size = new System.Drawing.Size(45, 13);
            this.labelmm.TabIndex = 9;
            this.labelmm.Tag = "Math_Millimeter_Short";
            this.labelmm.Text = "mm";
            this.labelmm.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelMaterial
            // 
            this.labelMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelMaterial.AutoSize = true;
            this.labelMaterial.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMaterial.Location = new System.Drawing.Point(3, 226);
            this.labelMaterial.Name = "labelMaterial";
            this.labelMaterial.Size = new System.Drawing.Size(144, 13);
            this.labelMaterial.TabIndex = 10;
            this.labelMaterial.Tag = "General_Material";
            this.labelMaterial.Text = "Material";
            // 
            // comboBoxMaterials
            // 
            this.comboBoxMaterials.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxMaterials.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMaterials.FormattingEnabled = true;
            this.comboBoxMaterials.Location = new System.Drawing.Point(153, 222);
            this.comboBoxMaterials.Name = "comboBoxMaterials";
            this.comboBoxMaterials.Size = new System.Drawing.Size(204, 21);
            this.comboBoxMaterials.TabIndex = 11;
            this.comboBoxMaterials.SelectedIndexChanged += new System.EventHandler(this.comboBoxMaterials_SelectedIndexChanged);
            // 
            // labelGroupSize
            // 
            this.labelGroupSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelGroupSize.AutoSize = true;
            this.labelGroupSize.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelGroupSize.Location = new System.Drawing.Point(3, 118);
            this.labelGroupSize.Name = "labelGroupSize";
            this.labelGroupSize.Size = new System.Drawing.Size(144, 13);
            this.labelGroupSize.TabIndex = 14;
            this.labelGroupSize.Tag = "General_GroupSize";
            this.labelGroupSize.Text = "Group size";
            // 
            // labelDistToPrep
            // 
            this.labelDistToPrep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDistToPrep.AutoSize = true;
            this.labelDistToPrep.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDistToPrep.Location = new System.Drawing.Point(3, 74);
            this.labelDistToPrep.Name = "labelDistToPrep";
            this.labelDistToPrep.Size = new System.Drawing.Size(144, 26);
            this.labelDistToPrep.TabIndex = 13;
            this.labelDistToPrep.Tag = "Form_Operation_SetConnectors_SupportPin_DistToPrep";
            this.labelDistToPrep.Text = "Distance to preparation line";
            // 
            // CustomTableLayoutPanelDistToPrep
            // 
            this.CustomTableLayoutPanelDistToPrep.ColumnCount = 2;
            this.CustomTableLayoutPanelDistToPrep.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelDistToPrep.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.CustomTableLayoutPanelDistToPrep.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.CustomTableLayoutPanelDistToPrep.Controls.Add(this.label1, 1, 0);
            this.CustomTableLayoutPanelDistToPrep.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelDistToPrep.Location = new System.Drawing.Point(150, 70);
            this.CustomTableLayoutPanelDistToPrep.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelDistToPrep.Name = "CustomTableLayoutPanelDistToPrep";
            this.CustomTableLayoutPanelDistToPrep.RowCount = 1;
            this.CustomTableLayoutPanelDistToPrep.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelDistToPrep.Size = new System.Drawing.Size(210, 35);
            this.CustomTableLayoutPanelDistToPrep.TabIndex = 12;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(162, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(45, 13);
            this.label1.TabIndex = 9;
            this.label1.Tag = "Math_Millimeter_Short";
            this.label1.Text = "mm";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanelCutDepth
            // 
            this.CustomTableLayoutPanelCutDepth.ColumnCount = 2;
            this.CustomTableLayoutPanelCutDepth.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelCutDepth.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.CustomTableLayoutPanelCutDepth.Controls.Add(this.label4, 1, 0);
            this.CustomTableLayoutPanelCutDepth.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelCutDepth.Location = new System.Drawing.Point(150, 145);
            this.CustomTableLayoutPanelCutDepth.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelCutDepth.Name = "CustomTableLayoutPanelCutDepth";
            this.CustomTableLayoutPanelCutDepth.RowCount = 1;
            this.CustomTableLayoutPanelCutDepth.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelCutDepth.Size = new System.Drawing.Size(210, 35);
            this.CustomTableLayoutPanelCutDepth.TabIndex = 16;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(162, 11);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(45, 13);
            this.label4.TabIndex = 10;
            this.label4.Tag = "Math_Percentage_Sign";
            this.label4.Text = "%";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanelCutSafetyDist
            // 
            this.CustomTableLayoutPanelCutSafetyDist.ColumnCount = 2;
            this.CustomTableLayoutPanelCutSafetyDist.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelCutSafetyDist.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.CustomTableLayoutPanelCutSafetyDist.Controls.Add(this.label3, 1, 0);
            this.CustomTableLayoutPanelCutSafetyDist.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelCutSafetyDist.Location = new System.Drawing.Point(150, 180);
            this.CustomTableLayoutPanelCutSafetyDist.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelCutSafetyDist.Name = "CustomTableLayoutPanelCutSafetyDist";
            this.CustomTableLayoutPanelCutSafetyDist.RowCount = 1;
            this.CustomTableLayoutPanelCutSafetyDist.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelCutSafetyDist.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelCutSafetyDist.Size = new System.Drawing.Size(210, 35);
            this.CustomTableLayoutPanelCutSafetyDist.TabIndex = 17;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Name = "label3";
            this.label3.TabIndex = 10;
            this.label3.Tag = "Math_Millimeter_Short";
            this.label3.Text = "mm";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBoxFiltering
            // 
            this.groupBoxFiltering.Controls.Add(this.CustomTableLayoutPanelFiltering);
            this.groupBoxFiltering.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxFiltering.Name = "groupBoxFiltering";
            this.groupBoxFiltering.TabIndex = 4;
            this.groupBoxFiltering.TabStop = false;
            this.groupBoxFiltering.Tag = "General_Filtering";
            this.groupBoxFiltering.Text = "Filtering";
            // 
            // CustomTableLayoutPanelFiltering
            // 
            this.CustomTableLayoutPanelFiltering.ColumnCount = 2;
            this.CustomTableLayoutPanelFiltering.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.StandardDataPanelLabelColumnWidth));
            this.CustomTableLayoutPanelFiltering.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelFiltering.Controls.Add(this.textBoxFilteringMaterial, 1, 0);
            this.CustomTableLayoutPanelFiltering.Controls.Add(this.checkBoxDefaultForMaterial, 0, 0);
            this.CustomTableLayoutPanelFiltering.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelFiltering.Name = "CustomTableLayoutPanelFiltering";
            this.CustomTableLayoutPanelFiltering.RowCount = 1;
            this.CustomTableLayoutPanelFiltering.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelFiltering.TabIndex = 0;
            // 
            // textBoxFilteringMaterial
            // 
            this.textBoxFilteringMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFilteringMaterial.Location = new System.Drawing.Point(123, 7);
            this.textBoxFilteringMaterial.Name = "textBoxFilteringMaterial";
            this.textBoxFilteringMaterial.ReadOnly = true;
            this.textBoxFilteringMaterial.Size = new System.Drawing.Size(234, 20);
            this.textBoxFilteringMaterial.TabIndex = 5;
            // 
            // checkBoxDefaultForMaterial
            // 
            this.checkBoxDefaultForMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxDefaultForMaterial.AutoSize = true;
            this.checkBoxDefaultForMaterial.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxDefaultForMaterial.Location = new System.Drawing.Point(3, 9);
            this.checkBoxDefaultForMaterial.Name = "checkBoxDefaultForMaterial";
            this.checkBoxDefaultForMaterial.Size = new System.Drawing.Size(114, 17);
            this.checkBoxDefaultForMaterial.TabIndex = 3;
            this.checkBoxDefaultForMaterial.Tag = "Form_Settings_Connector_DefProfileFor";
            this.checkBoxDefaultForMaterial.Text = "Default for";
            this.checkBoxDefaultForMaterial.UseVisualStyleBackColor = true;
            this.checkBoxDefaultForMaterial.CheckedChanged += new System.EventHandler(this.checkBoxDefaultProfile_CheckedChanged);
            // 
            // labelName
            // 
            this.labelName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelName.AutoSize = true;
            this.labelName.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelName.Location = new System.Drawing.Point(3, 11);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(344, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Tag = "General_Name";
            this.labelName.Text = "Name";
            // 
            // labelPontics
            // 
            this.labelPontics.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPontics.AutoSize = true;
            this.labelPontics.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPontics.Location = new System.Drawing.Point(3, 260);
            this.labelPontics.Name = "labelPontics";
            this.labelPontics.Size = new System.Drawing.Size(142, 13);
            this.labelPontics.TabIndex = 22;
            this.labelPontics.Tag = "Form_Operation_SetConnectors_SupportPin_Pontics";
            this.labelPontics.Text = "Connectors at pontic position";
            // 
            // checkBoxPontics
            // 
            this.checkBoxPontics.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxPontics.AutoSize = true;
            this.checkBoxPontics.CheckAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.checkBoxPontics.Enabled = true;
            this.checkBoxPontics.Location = new System.Drawing.Point(5, 120);
            this.checkBoxPontics.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
            this.checkBoxPontics.Name = "checkBoxPontics";
            this.checkBoxPontics.Size = new System.Drawing.Size(72, 14);
            this.checkBoxPontics.TabIndex = 25;
            this.checkBoxPontics.UseVisualStyleBackColor = true;
            this.checkBoxPontics.CheckedChanged += new System.EventHandler(this.checkBoxPontics_CheckedChanged);
            // 
            // CustomTableLayoutPanelPontics
            // 
            this.CustomTableLayoutPanelPontics.ColumnCount = 2;
            this.CustomTableLayoutPanelPontics.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelPontics.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.CustomTableLayoutPanelPontics.Controls.Add(this.checkBoxPontics, 0, 0);
            this.CustomTableLayoutPanelPontics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelPontics.Location = new System.Drawing.Point(148, 251);
            this.CustomTableLayoutPanelPontics.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelPontics.Name = "CustomTableLayoutPanelPontics";
            this.CustomTableLayoutPanelPontics.RowCount = 1;
            this.CustomTableLayoutPanelPontics.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelPontics.Size = new System.Drawing.Size(223, 32);
            this.CustomTableLayoutPanelPontics.TabIndex = 23;
            // 
            // ConnectorSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ConnectorSettingsPanel";
            this.Size = new System.Drawing.Size(672, 435);
            this.panelContent.ResumeLayout(false);
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            this.groupBoxData.ResumeLayout(false);
            this.CustomTableLayoutPanelData.ResumeLayout(false);
            this.CustomTableLayoutPanelData.PerformLayout();
            this.CustomTableLayoutPanelGroupSize.ResumeLayout(false);
            this.CustomTableLayoutPanelGroupSize.PerformLayout();
            this.CustomTableLayoutPanelAngle.ResumeLayout(false);
            this.CustomTableLayoutPanelPontics.ResumeLayout(false);
            this.CustomTableLayoutPanelAngle.PerformLayout();
            this.CustomTableLayoutPanelSize.ResumeLayout(false);
            this.CustomTableLayoutPanelSize.PerformLayout();
            this.CustomTableLayoutPanelDistToPrep.ResumeLayout(false);
            this.CustomTableLayoutPanelDistToPrep.PerformLayout();
            this.CustomTableLayoutPanelCutDepth.ResumeLayout(false);
            this.CustomTableLayoutPanelCutDepth.PerformLayout();
            this.CustomTableLayoutPanelCutSafetyDist.ResumeLayout(false);
            this.CustomTableLayoutPanelCutSafetyDist.PerformLayout();
            this.groupBoxFiltering.ResumeLayout(false);
            this.CustomTableLayoutPanelFiltering.ResumeLayout(false);
            this.CustomTableLayoutPanelFiltering.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelContent;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelPontics;
        private System.Windows.Forms.GroupBox groupBoxData;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelData;
        private System.Windows.Forms.Label labelAngle;
        private System.Windows.Forms.Label labelSize;
        private System.Windows.Forms.CheckBox checkBoxDefaultForMaterial;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelAngle;
        private System.Windows.Forms.Label labelDeg;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelSize;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelPontics;
        private System.Windows.Forms.Label labelmm;
        private System.Windows.Forms.Label labelMaterial;
        private System.Windows.Forms.ComboBox comboBoxMaterials;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelDistToPrep;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelDistToPrep;
        private System.Windows.Forms.Label labelGroupSize;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelGroupSize;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBoxFiltering;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelFiltering;
        private valneVex.Components.CustomTextBox textBoxFilteringMaterial;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelCutDepth;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelCutSafetyDist;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelCutSafetyDist;
        private System.Windows.Forms.Label labelCutDepth;
        private System.Windows.Forms.CheckBox checkBoxPontics;
    }
}

#pragma warning restore 1591
