namespace qualaRen.Settings.Panels
{
    using System.Windows.Forms;

    partial class ToolSettingsPanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelContent;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.GroupBox groupBoxData;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelGroupBox;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelModelView;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelData;
        private Label labelType;
        private Label labelNumber;
        private Label labelComment;
        private Label labelDiameter;
        private Label labelCornerRadius;
        private Label labelCollarDiameter;
        private Label labelLength;
        private Label labelTapered;
        private Label labelThickShank;
        private GroupBox groupBoxGeometryDataBar;
        private Label labelGeometry;
        private Label labelTaperAngle;
        private Label labelTipLength;
        private Label labelShankDia;
        private Label labelChamferLength;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelChamferLength;
        private Label label15;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelLength;
        private Label label12;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelCornerRadius;
        private Label labeldeg;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelCollarDiameter;
        private Label labelMMcollardia;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelDiameter;
        private Label label10;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelTaperAngle;
        private Label label16;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelTipLength;
        private Label label17;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelShankDia;
        private Label label14;
        private CheckBox checkBoxTapered;
        private CheckBox checkBoxThickShank;
        private ComboBox comboBoxType;
        private Label labelHolder;
        private ComboBox comboBoxHolder;
        private GroupBox groupBox1;
        private PictureBox pictureBoxToolType;
        private valneVex.Components.CustomTextBox textBoxComment;
        private Label labelCompLength;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelCompLength;
        private Label label2;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanel1;
        private Label label1;
        private Label labelTipAngle;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelTipAngle;
        private Label label3;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (mCustomUpDownChamferLength != null)
                {
                    mCustomUpDownChamferLength.ValueChangedEvent -= new global::valneVex.Components.CustomNumericUpDownControl.ValueChanged(this.GeometricValueChangedEvent);
                    mCustomUpDownChamferLength.GetValidValueEvent -= new global::valneVex.Components.CustomNumericUpDownControl.GetValidValue(this.GetValidValue);
                }
                if (mCustomUpDownCornerRadius != null)
                {
                    mCustomUpDownCornerRadius.ValueChangedEvent -= new global::valneVex.Components.CustomNumericUpDownControl.ValueChanged(this.GeometricValueChangedEvent);
                    mCustomUpDownCornerRadius.GetValidValueEvent -= new global::valneVex.Components.CustomNumericUpDownControl.GetValidValue(this.GetValidValue);
                }
                if (mCustomUpDownCollarDiameter != null)
                {
                    mCustomUpDownCollarDiameter.ValueChangedEvent -= new global::valneVex.Components.CustomNumericUpDownControl.ValueChanged(this.GeometricValueChangedEvent);
                    mCustomUpDownCollarDiameter.GetValidValueEvent -= new global::valneVex.Components.CustomNumericUpDownControl.GetValidValue(this.GetValidValue);
                }
                if (mCustomUpDownDiameter != null)
                {
                    mCustomUpDownDiameter.ValueChangedEvent -= new global::valneVex.Components.CustomNumericUpDownControl.ValueChanged(this.GeometricValueChangedEvent);
                    mCustomUpDownDiameter.GetValidValueEvent -= new global::valneVex.Components.CustomNumericUpDownControl.GetValidValue(this.GetValidValue);
                }
                if (mCustomUpDownLength != null)
                {
                    mCustomUpDownLength.ValueChangedEvent -= new global::valneVex.Components.CustomNumericUpDownControl.ValueChanged(this.GeometricValueChangedEvent);
                    mCustomUpDownLength.GetValidValueEvent -= new global::valneVex.Components.CustomNumericUpDownControl.GetValidValue(this.GetValidValue);
                }
                if (mCustomUpDownShankDia != null)
                {
                    mCustomUpDownShankDia.ValueChangedEvent -= new global::valneVex.Components.CustomNumericUpDownControl.ValueChanged(this.GeometricValueChangedEvent);
                    mCustomUpDownShankDia.GetValidValueEvent -= new global::valneVex.Components.CustomNumericUpDownControl.GetValidValue(this.GetValidValue);
                }
                if (mCustomUpDownTaperAngle != null)
                {
                    mCustomUpDownTaperAngle.ValueChangedEvent -= new global::valneVex.Components.CustomNumericUpDownControl.ValueChanged(this.GeometricValueChangedEvent);
                    mCustomUpDownTaperAngle.GetValidValueEvent -= new global::valneVex.Components.CustomNumericUpDownControl.GetValidValue(this.GetValidValue);
                }
                if (mCustomUpDownTipLength != null)
                {
                    mCustomUpDownTipLength.ValueChangedEvent -= new global::valneVex.Components.CustomNumericUpDownControl.ValueChanged(this.GeometricValueChangedEvent);
                    mCustomUpDownTipLength.GetValidValueEvent -= new global::valneVex.Components.CustomNumericUpDownControl.GetValidValue(this.GetValidValue);
                }
                if (mCustomUpDownTipAngle != null)
                {
                    mCustomUpDownTipAngle.ValueChangedEvent -= new global::valneVex.Components.CustomNumericUpDownControl.ValueChanged(this.GeometricValueChangedEvent);
                    mCustomUpDownTipAngle.GetValidValueEvent -= new global::valneVex.Components.CustomNumericUpDownControl.GetValidValue(this.GetValidValue);
                }
                if (mCustomUpDownCompensationLength != null)
                {
                    mCustomUpDownCompensationLength.ValueChangedEvent -= new global::valneVex.Components.CustomNumericUpDownControl.ValueChanged(this.GeometricValueChangedEvent);
                    mCustomUpDownCompensationLength.GetValidValueEvent -= new global::valneVex.Components.CustomNumericUpDownControl.GetValidValue(this.GetValidValue);
                }
                if (checkBoxTapered != null)
                {
                    checkBoxTapered.CheckedChanged -= new System.EventHandler(checkBoxTapered_CheckedChanged);
                }
                if (checkBoxThickShank != null)
                {
                    checkBoxThickShank.CheckedChanged -= new System.EventHandler(checkBoxThickShank_CheckedChanged);
                }
                if (comboBoxType != null)
                {
                    comboBoxType.SelectedIndexChanged -= new System.EventHandler(comboBoxType_SelectedIndexChanged);
                }
                if (mFilteringPropGridPanel != null)
                {
                    mFilteringPropGridPanel.FilterValuesUpdatedEvent -= new global::valneVex.PropertyGridPanelFiltering.FilterValuesUpdatedEventHandler(this.mFilteringPanel_FilterValuesUpdatedEvent);
                }
                this.VisibleChanged -= new System.EventHandler(this.ToolSettingsPanel_VisibleChanged);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolSettingsPanel));
            this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
            this.groupBoxData = new System.Windows.Forms.GroupBox();
            this.CustomTableLayoutPanelGroupBox = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelModelView = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelData = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelChamferLength = new valneVex.Components.CustomTableLayoutPanel();
            this.label15 = new System.Windows.Forms.Label();
            this.labelType = new System.Windows.Forms.Label();
            this.labelNumber = new System.Windows.Forms.Label();
            this.labelComment = new System.Windows.Forms.Label();
            this.labelDiameter = new System.Windows.Forms.Label();
            this.labelCornerRadius = new System.Windows.Forms.Label();
            this.labelCollarDiameter = new System.Windows.Forms.Label();
            this.labelLength = new System.Windows.Forms.Label();
            this.labelTapered = new System.Windows.Forms.Label();
            this.labelThickShank = new System.Windows.Forms.Label();
            this.groupBoxGeometryDataBar = new System.Windows.Forms.GroupBox();
            this.labelGeometry = new System.Windows.Forms.Label();
            this.labelTaperAngle = new System.Windows.Forms.Label();
            this.labelTipLength = new System.Windows.Forms.Label();
            this.labelShankDia = new System.Windows.Forms.Label();
            this.labelChamferLength = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelLength = new valneVex.Components.CustomTableLayoutPanel();
            this.label12 = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelCornerRadius = new valneVex.Components.CustomTableLayoutPanel();
            this.labeldeg = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelCollarDiameter = new valneVex.Components.CustomTableLayoutPanel();
            this.labelMMcollardia = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelDiameter = new valneVex.Components.CustomTableLayoutPanel();
            this.label10 = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelTaperAngle = new valneVex.Components.CustomTableLayoutPanel();
            this.label16 = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelTipLength = new valneVex.Components.CustomTableLayoutPanel();
            this.label17 = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelShankDia = new valneVex.Components.CustomTableLayoutPanel();
            this.label14 = new System.Windows.Forms.Label();
            this.checkBoxTapered = new System.Windows.Forms.CheckBox();
            this.checkBoxThickShank = new System.Windows.Forms.CheckBox();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.labelHolder = new System.Windows.Forms.Label();
            this.comboBoxHolder = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBoxComment = new valneVex.Components.CustomTextBox();
            this.labelCompLength = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelCompLength = new valneVex.Components.CustomTableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.labelTipAngle = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelTipAngle = new valneVex.Components.CustomTableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.pictureBoxToolType = new System.Windows.Forms.PictureBox();
            this.labelName = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanel1 = new valneVex.Components.CustomTableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.panelContent.SuspendLayout();
            this.CustomTableLayoutPanelContent.SuspendLayout();
            this.groupBoxData.SuspendLayout();
            this.CustomTableLayoutPanelModelView.SuspendLayout();
            this.CustomTableLayoutPanelData.SuspendLayout();
            this.CustomTableLayoutPanelChamferLength.SuspendLayout();
            this.CustomTableLayoutPanelLength.SuspendLayout();
            this.CustomTableLayoutPanelCornerRadius.SuspendLayout();
            this.CustomTableLayoutPanelCollarDiameter.SuspendLayout();
            this.CustomTableLayoutPanelDiameter.SuspendLayout();
            this.CustomTableLayoutPanelTaperAngle.SuspendLayout();
            this.CustomTableLayoutPanelTipLength.SuspendLayout();
            this.CustomTableLayoutPanelShankDia.SuspendLayout();
            this.CustomTableLayoutPanelCompLength.SuspendLayout();
            this.CustomTableLayoutPanelTipAngle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxToolType)).BeginInit();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.CustomTableLayoutPanelContent);
            this.panelContent.Size = new System.Drawing.Size(550, 585);
            // 
            // CustomTableLayoutPanelContent
            // 
            this.CustomTableLayoutPanelContent.ColumnCount = 1;
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.Controls.Add(this.groupBoxData, 0, 0);
            this.CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContent.Location = new System.Drawing.Point(0, 0);
            this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
            this.CustomTableLayoutPanelContent.RowCount = 1;
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.TabIndex = 4;
            // 
            // groupBoxData
            // 
            this.groupBoxData.Controls.Add(this.CustomTableLayoutPanelGroupBox);
            this.groupBoxData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxData.Location = new System.Drawing.Point(0, 0);
            this.groupBoxData.Name = "groupBoxData";
            this.groupBoxData.TabIndex = 2;
            this.groupBoxData.TabStop = false;
            this.groupBoxData.Tag = "General_Data";
            this.groupBoxData.Text = "Data";
            // 
            // CustomTableLayoutPanelGroupBox
            // 
            this.CustomTableLayoutPanelGroupBox.ColumnCount = 2;
            this.CustomTableLayoutPanelGroupBox.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelGroupBox.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.CustomTableLayoutPanelGroupBox.Controls.Add(this.CustomTableLayoutPanelData, 0, 0);
            this.CustomTableLayoutPanelGroupBox.Controls.Add(this.CustomTableLayoutPanelModelView, 1, 0);
            this.CustomTableLayoutPanelGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelGroupBox.Name = "CustomTableLayoutPanelGroupBox";
            this.CustomTableLayoutPanelGroupBox.RowCount = 1;
            this.CustomTableLayoutPanelGroupBox.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelGroupBox.TabIndex = 0;
            // 
            // CustomTableLayoutPanelModelView
            // 
            this.CustomTableLayoutPanelModelView.ColumnCount = 1;
            this.CustomTableLayoutPanelModelView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelModelView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelModelView.Name = "CustomTableLayoutPanelModelView";
            this.CustomTableLayoutPanelModelView.RowCount = 1;
            this.CustomTableLayoutPanelModelView.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelModelView.TabIndex = 0;
            // 
            // CustomTableLayoutPanelData
            // 
            this.CustomTableLayoutPanelData.ColumnCount = 2;
            this.CustomTableLayoutPanelData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 135F));
            this.CustomTableLayoutPanelData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelData.Controls.Add(this.labelType, 0, 0);
            this.CustomTableLayoutPanelData.Controls.Add(this.comboBoxType, 1, 0);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelNumber, 0, 1);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelComment, 0, 2);
            this.CustomTableLayoutPanelData.Controls.Add(this.textBoxComment, 1, 2);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelGeometry, 0, 3);
            this.CustomTableLayoutPanelData.Controls.Add(this.groupBoxGeometryDataBar, 1, 3);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelDiameter, 0, 4);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelDiameter, 1, 4);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelTipAngle, 0, 5);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelTipAngle, 1, 5);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelCornerRadius, 0, 6);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelCornerRadius, 1, 6);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelCollarDiameter, 0, 7);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelCollarDiameter, 1, 7);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelLength, 0, 8);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelLength, 1, 8);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelTapered, 0, 9);
            this.CustomTableLayoutPanelData.Controls.Add(this.checkBoxTapered, 1, 9);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelThickShank, 0, 10);
            this.CustomTableLayoutPanelData.Controls.Add(this.checkBoxThickShank, 1, 10);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelTaperAngle, 0, 11);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelTaperAngle, 1, 11);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelShankDia, 0, 12);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelShankDia, 1, 12);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelChamferLength, 0, 13);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelChamferLength, 1, 13);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelTipLength, 0, 14);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelTipLength, 1, 14);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelCompLength, 0, 15);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelCompLength, 1, 15);
            this.CustomTableLayoutPanelData.Controls.Add(this.groupBox1, 1, 16);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelHolder, 0, 17);
            this.CustomTableLayoutPanelData.Controls.Add(this.comboBoxHolder, 1, 17);
            this.CustomTableLayoutPanelData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelData.Name = "CustomTableLayoutPanelData";
            this.CustomTableLayoutPanelData.RowCount = 19;
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelData.TabIndex = 0;
            // 
            // CustomTableLayoutPanelChamferLength
            // 
            this.CustomTableLayoutPanelChamferLength.ColumnCount = 2;
            this.CustomTableLayoutPanelChamferLength.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelChamferLength.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.CustomTableLayoutPanelChamferLength.Controls.Add(this.label15, 1, 0);
            this.CustomTableLayoutPanelChamferLength.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelChamferLength.Location = new System.Drawing.Point(135, 395);
            this.CustomTableLayoutPanelChamferLength.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelChamferLength.Name = "CustomTableLayoutPanelChamferLength";
            this.CustomTableLayoutPanelChamferLength.RowCount = 1;
            this.CustomTableLayoutPanelChamferLength.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelChamferLength.Size = new System.Drawing.Size(203, 35);
            this.CustomTableLayoutPanelChamferLength.TabIndex = 34;
            // 
            // label15
            // 
            this.label15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(166, 11);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(34, 13);
            this.label15.TabIndex = 9;
            this.label15.Tag = "Math_Millimeter_Short";
            this.label15.Text = "mm";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelType
            // 
            this.labelType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelType.AutoSize = true;
            this.labelType.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelType.Location = new System.Drawing.Point(3, 11);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(129, 13);
            this.labelType.TabIndex = 0;
            this.labelType.Tag = "General_Type";
            this.labelType.Text = "Type";
            // 
            // labelNumber
            // 
            this.labelNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelNumber.AutoSize = true;
            this.labelNumber.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNumber.Location = new System.Drawing.Point(3, 46);
            this.labelNumber.Name = "labelNumber";
            this.labelNumber.Size = new System.Drawing.Size(129, 13);
            this.labelNumber.TabIndex = 1;
            this.labelNumber.Tag = "General_Number";
            this.labelNumber.Text = "Number";
            // 
            // labelComment
            // 
            this.labelComment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelComment.AutoSize = true;
            this.labelComment.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelComment.Location = new System.Drawing.Point(3, 81);
            this.labelComment.Name = "labelComment";
            this.labelComment.Size = new System.Drawing.Size(129, 13);
            this.labelComment.TabIndex = 2;
            this.labelComment.Tag = "General_Comment";
            this.labelComment.Text = "Comment";
            // 
            // labelDiameter
            // 
            this.labelDiameter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDiameter.AutoSize = true;
            this.labelDiameter.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDiameter.Location = new System.Drawing.Point(3, 136);
            this.labelDiameter.Name = "labelDiameter";
            this.labelDiameter.Size = new System.Drawing.Size(129, 13);
            this.labelDiameter.TabIndex = 3;
            this.labelDiameter.Tag = "Math_Diameter";
            this.labelDiameter.Text = "Diameter";
            // 
            // labelCornerRadius
            // 
            this.labelCornerRadius.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCornerRadius.AutoSize = true;
            this.labelCornerRadius.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCornerRadius.Location = new System.Drawing.Point(3, 206);
            this.labelCornerRadius.Name = "labelCornerRadius";
            this.labelCornerRadius.Size = new System.Drawing.Size(129, 13);
            this.labelCornerRadius.TabIndex = 4;
            this.labelCornerRadius.Tag = "Tool_cradius";
            this.labelCornerRadius.Text = "Corner radius";
            // 
            // labelCollarDiameter
            // 
            this.labelCollarDiameter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCollarDiameter.AutoSize = true;
            this.labelCollarDiameter.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCollarDiameter.Location = new System.Drawing.Point(3, 206);
            this.labelCollarDiameter.Name = "labelCollarDiameter";
            this.labelCollarDiameter.Size = new System.Drawing.Size(129, 13);
            this.labelCollarDiameter.TabIndex = 4;
            this.labelCollarDiameter.Tag = "Tool_collardiameter";
            this.labelCollarDiameter.Text = "Collar diameter";
            // 
            // labelLength
            // 
            this.labelLength.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelLength.AutoSize = true;
            this.labelLength.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLength.Location = new System.Drawing.Point(3, 241);
            this.labelLength.Name = "labelLength";
            this.labelLength.Size = new System.Drawing.Size(129, 13);
            this.labelLength.TabIndex = 5;
            this.labelLength.Tag = "Tool_length";
            this.labelLength.Text = "Length";
            // 
            // labelTapered
            // 
            this.labelTapered.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTapered.AutoSize = true;
            this.labelTapered.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTapered.Location = new System.Drawing.Point(3, 273);
            this.labelTapered.Name = "labelTapered";
            this.labelTapered.Size = new System.Drawing.Size(129, 13);
            this.labelTapered.TabIndex = 6;
            this.labelTapered.Tag = "Tool_tapered";
            this.labelTapered.Text = "Tapered";
            // 
            // labelThickShank
            // 
            this.labelThickShank.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelThickShank.AutoSize = true;
            this.labelThickShank.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelThickShank.Location = new System.Drawing.Point(3, 303);
            this.labelThickShank.Name = "labelThickShank";
            this.labelThickShank.Size = new System.Drawing.Size(129, 13);
            this.labelThickShank.TabIndex = 7;
            this.labelThickShank.Tag = "Tool_thickshank";
            this.labelThickShank.Text = "Thick shank";
            // 
            // groupBoxGeometryDataBar
            // 
            this.groupBoxGeometryDataBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxGeometryDataBar.Location = new System.Drawing.Point(138, 113);
            this.groupBoxGeometryDataBar.Name = "groupBoxGeometryDataBar";
            this.groupBoxGeometryDataBar.Size = new System.Drawing.Size(197, 4);
            this.groupBoxGeometryDataBar.TabIndex = 27;
            this.groupBoxGeometryDataBar.TabStop = false;
            this.groupBoxGeometryDataBar.Tag = "";
            // 
            // labelGeometry
            // 
            this.labelGeometry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelGeometry.AutoSize = true;
            this.labelGeometry.Location = new System.Drawing.Point(3, 108);
            this.labelGeometry.Margin = new System.Windows.Forms.Padding(3);
            this.labelGeometry.Name = "labelGeometry";
            this.labelGeometry.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelGeometry.Size = new System.Drawing.Size(129, 13);
            this.labelGeometry.TabIndex = 28;
            this.labelGeometry.Tag = "Math_Geometry";
            this.labelGeometry.Text = "Geometry";
            this.labelGeometry.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelTaperAngle
            // 
            this.labelTaperAngle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTaperAngle.AutoSize = true;
            this.labelTaperAngle.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTaperAngle.Location = new System.Drawing.Point(3, 336);
            this.labelTaperAngle.Name = "labelTaperAngle";
            this.labelTaperAngle.Size = new System.Drawing.Size(129, 13);
            this.labelTaperAngle.TabIndex = 29;
            this.labelTaperAngle.Tag = "Tool_taperangle";
            this.labelTaperAngle.Text = "Cone angle";
            // 
            // labelTipLength
            // 
            this.labelTipLength.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTipLength.AutoSize = true;
            this.labelTipLength.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTipLength.Location = new System.Drawing.Point(3, 441);
            this.labelTipLength.Name = "labelTipLength";
            this.labelTipLength.Size = new System.Drawing.Size(129, 13);
            this.labelTipLength.TabIndex = 30;
            this.labelTipLength.Tag = "Tool_tiplength";
            this.labelTipLength.Text = "Tip length";
            // 
            // labelShankDia
            // 
            this.labelShankDia.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelShankDia.AutoSize = true;
            this.labelShankDia.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelShankDia.Location = new System.Drawing.Point(3, 371);
            this.labelShankDia.Name = "labelShankDia";
            this.labelShankDia.Size = new System.Drawing.Size(129, 13);
            this.labelShankDia.TabIndex = 31;
            this.labelShankDia.Tag = "Tool_shankdia";
            this.labelShankDia.Text = "Shank diameter";
            // 
            // labelChamferLength
            // 
            this.labelChamferLength.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelChamferLength.AutoSize = true;
            this.labelChamferLength.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelChamferLength.Location = new System.Drawing.Point(3, 406);
            this.labelChamferLength.Name = "labelChamferLength";
            this.labelChamferLength.Size = new System.Drawing.Size(129, 13);
            this.labelChamferLength.TabIndex = 32;
            this.labelChamferLength.Tag = "Tool_chamferlen";
            this.labelChamferLength.Text = "Chamfer length";
            // 
            // CustomTableLayoutPanelLength
            // 
            this.CustomTableLayoutPanelLength.ColumnCount = 2;
            this.CustomTableLayoutPanelLength.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelLength.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.CustomTableLayoutPanelLength.Controls.Add(this.label12, 1, 0);
            this.CustomTableLayoutPanelLength.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelLength.Location = new System.Drawing.Point(135, 230);
            this.CustomTableLayoutPanelLength.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelLength.Name = "CustomTableLayoutPanelLength";
            this.CustomTableLayoutPanelLength.RowCount = 1;
            this.CustomTableLayoutPanelLength.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelLength.Size = new System.Drawing.Size(203, 35);
            this.CustomTableLayoutPanelLength.TabIndex = 35;
            // 
            // label12
            // 
            this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(166, 11);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(34, 13);
            this.label12.TabIndex = 9;
            this.label12.Tag = "Math_Millimeter_Short";
            this.label12.Text = "mm";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanelCornerRadius
            // 
            this.CustomTableLayoutPanelCornerRadius.ColumnCount = 2;
            this.CustomTableLayoutPanelCornerRadius.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelCornerRadius.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.CustomTableLayoutPanelCornerRadius.Controls.Add(this.labeldeg, 1, 0);
            this.CustomTableLayoutPanelCornerRadius.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelCornerRadius.Location = new System.Drawing.Point(135, 195);
            this.CustomTableLayoutPanelCornerRadius.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelCornerRadius.Name = "CustomTableLayoutPanelCornerRadius";
            this.CustomTableLayoutPanelCornerRadius.RowCount = 1;
            this.CustomTableLayoutPanelCornerRadius.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelCornerRadius.Size = new System.Drawing.Size(203, 35);
            this.CustomTableLayoutPanelCornerRadius.TabIndex = 34;
            // 
            // labeldeg
            // 
            this.labeldeg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labeldeg.AutoSize = true;
            this.labeldeg.Location = new System.Drawing.Point(166, 11);
            this.labeldeg.Name = "labeldeg";
            this.labeldeg.Size = new System.Drawing.Size(34, 13);
            this.labeldeg.TabIndex = 9;
            this.labeldeg.Tag = "Math_Millimeter_Short";
            this.labeldeg.Text = "mm";
            this.labeldeg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanelCollarDiameter
            // 
            this.CustomTableLayoutPanelCollarDiameter.ColumnCount = 2;
            this.CustomTableLayoutPanelCollarDiameter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelCollarDiameter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.CustomTableLayoutPanelCollarDiameter.Controls.Add(this.labelMMcollardia, 1, 0);
            this.CustomTableLayoutPanelCollarDiameter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelCollarDiameter.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelCollarDiameter.Name = "CustomTableLayoutPanelCollarDiameter";
            this.CustomTableLayoutPanelCollarDiameter.RowCount = 1;
            this.CustomTableLayoutPanelCollarDiameter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelCollarDiameter.TabIndex = 66;
            // 
            // labelMMcollardia
            // 
            this.labelMMcollardia.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelMMcollardia.AutoSize = true;
            this.labelMMcollardia.Location = new System.Drawing.Point(166, 11);
            this.labelMMcollardia.Name = "labelMMcollardia";
            this.labelMMcollardia.Size = new System.Drawing.Size(34, 13);
            this.labelMMcollardia.TabIndex = 9;
            this.labelMMcollardia.Tag = "Math_Millimeter_Short";
            this.labelMMcollardia.Text = "mm";
            this.labelMMcollardia.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanelDiameter
            // 
            this.CustomTableLayoutPanelDiameter.ColumnCount = 2;
            this.CustomTableLayoutPanelDiameter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelDiameter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.CustomTableLayoutPanelDiameter.Controls.Add(this.label10, 1, 0);
            this.CustomTableLayoutPanelDiameter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelDiameter.Location = new System.Drawing.Point(135, 125);
            this.CustomTableLayoutPanelDiameter.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelDiameter.Name = "CustomTableLayoutPanelDiameter";
            this.CustomTableLayoutPanelDiameter.RowCount = 1;
            this.CustomTableLayoutPanelDiameter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelDiameter.Size = new System.Drawing.Size(203, 35);
            this.CustomTableLayoutPanelDiameter.TabIndex = 33;
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(166, 11);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(34, 13);
            this.label10.TabIndex = 9;
            this.label10.Tag = "Math_Millimeter_Short";
            this.label10.Text = "mm";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanelTaperAngle
            // 
            this.CustomTableLayoutPanelTaperAngle.ColumnCount = 2;
            this.CustomTableLayoutPanelTaperAngle.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelTaperAngle.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.CustomTableLayoutPanelTaperAngle.Controls.Add(this.label16, 1, 0);
            this.CustomTableLayoutPanelTaperAngle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelTaperAngle.Location = new System.Drawing.Point(135, 325);
            this.CustomTableLayoutPanelTaperAngle.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelTaperAngle.Name = "CustomTableLayoutPanelTaperAngle";
            this.CustomTableLayoutPanelTaperAngle.RowCount = 1;
            this.CustomTableLayoutPanelTaperAngle.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelTaperAngle.Size = new System.Drawing.Size(203, 35);
            this.CustomTableLayoutPanelTaperAngle.TabIndex = 38;
            // 
            // label16
            // 
            this.label16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(166, 11);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(34, 13);
            this.label16.TabIndex = 9;
            this.label16.Tag = "Math_Degrees_Short";
            this.label16.Text = "deg";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanelTipLength
            // 
            this.CustomTableLayoutPanelTipLength.ColumnCount = 2;
            this.CustomTableLayoutPanelTipLength.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelTipLength.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.CustomTableLayoutPanelTipLength.Controls.Add(this.label17, 1, 0);
            this.CustomTableLayoutPanelTipLength.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelTipLength.Location = new System.Drawing.Point(135, 430);
            this.CustomTableLayoutPanelTipLength.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelTipLength.Name = "CustomTableLayoutPanelTipLength";
            this.CustomTableLayoutPanelTipLength.RowCount = 1;
            this.CustomTableLayoutPanelTipLength.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelTipLength.Size = new System.Drawing.Size(203, 35);
            this.CustomTableLayoutPanelTipLength.TabIndex = 39;
            // 
            // label17
            // 
            this.label17.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(166, 11);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(34, 13);
            this.label17.TabIndex = 9;
            this.label17.Tag = "Math_Millimeter_Short";
            this.label17.Text = "mm";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanelShankDia
            // 
            this.CustomTableLayoutPanelShankDia.ColumnCount = 2;
            this.CustomTableLayoutPanelShankDia.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelShankDia.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.CustomTableLayoutPanelShankDia.Controls.Add(this.label14, 1, 0);
            this.CustomTableLayoutPanelShankDia.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelShankDia.Location = new System.Drawing.Point(135, 360);
            this.CustomTableLayoutPanelShankDia.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelShankDia.Name = "CustomTableLayoutPanelShankDia";
            this.CustomTableLayoutPanelShankDia.RowCount = 1;
            this.CustomTableLayoutPanelShankDia.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelShankDia.Size = new System.Drawing.Size(203, 35);
            this.CustomTableLayoutPanelShankDia.TabIndex = 40;
            // 
            // label14
            // 
            this.label14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(166, 11);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(34, 13);
            this.label14.TabIndex = 9;
            this.label14.Tag = "Math_Millimeter_Short";
            this.label14.Text = "mm";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // checkBoxTapered
            // 
            this.checkBoxTapered.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxTapered.AutoSize = true;
            this.checkBoxTapered.Location = new System.Drawing.Point(138, 273);
            this.checkBoxTapered.Name = "checkBoxTapered";
            this.checkBoxTapered.Size = new System.Drawing.Size(197, 14);
            this.checkBoxTapered.TabIndex = 41;
            this.checkBoxTapered.UseVisualStyleBackColor = true;
            this.checkBoxTapered.CheckedChanged += new System.EventHandler(this.checkBoxTapered_CheckedChanged);
            // 
            // checkBoxThickShank
            // 
            this.checkBoxThickShank.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxThickShank.AutoSize = true;
            this.checkBoxThickShank.Location = new System.Drawing.Point(138, 303);
            this.checkBoxThickShank.Name = "checkBoxThickShank";
            this.checkBoxThickShank.Size = new System.Drawing.Size(197, 14);
            this.checkBoxThickShank.TabIndex = 42;
            this.checkBoxThickShank.UseVisualStyleBackColor = true;
            this.checkBoxThickShank.CheckedChanged += new System.EventHandler(this.checkBoxThickShank_CheckedChanged);
            // 
            // comboBoxType
            // 
            this.comboBoxType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.Location = new System.Drawing.Point(138, 7);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(197, 21);
            this.comboBoxType.TabIndex = 43;
            this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
            // 
            // labelHolder
            // 
            this.labelHolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHolder.AutoSize = true;
            this.labelHolder.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHolder.Location = new System.Drawing.Point(3, 536);
            this.labelHolder.Name = "labelHolder";
            this.labelHolder.Size = new System.Drawing.Size(129, 13);
            this.labelHolder.TabIndex = 45;
            this.labelHolder.Tag = "Milling_Holder";
            this.labelHolder.Text = "Holder";
            // 
            // comboBoxHolder
            // 
            this.comboBoxHolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxHolder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHolder.FormattingEnabled = true;
            this.comboBoxHolder.Location = new System.Drawing.Point(138, 532);
            this.comboBoxHolder.Name = "comboBoxHolder";
            this.comboBoxHolder.Size = new System.Drawing.Size(197, 21);
            this.comboBoxHolder.TabIndex = 46;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Location = new System.Drawing.Point(138, 513);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(197, 4);
            this.groupBox1.TabIndex = 47;
            this.groupBox1.TabStop = false;
            this.groupBox1.Tag = "";
            // 
            // textBoxComment
            // 
            this.textBoxComment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxComment.Location = new System.Drawing.Point(138, 77);
            this.textBoxComment.Name = "textBoxComment";
            this.textBoxComment.Size = new System.Drawing.Size(197, 20);
            this.textBoxComment.TabIndex = 48;
            // 
            // labelCompLength
            // 
            this.labelCompLength.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCompLength.AutoSize = true;
            this.labelCompLength.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCompLength.Location = new System.Drawing.Point(3, 472);
            this.labelCompLength.Name = "labelCompLength";
            this.labelCompLength.Size = new System.Drawing.Size(129, 26);
            this.labelCompLength.TabIndex = 49;
            this.labelCompLength.Tag = "Tool_compensationlength";
            this.labelCompLength.Text = "5X compensation length";
            // 
            // CustomTableLayoutPanelCompLength
            // 
            this.CustomTableLayoutPanelCompLength.ColumnCount = 2;
            this.CustomTableLayoutPanelCompLength.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelCompLength.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.CustomTableLayoutPanelCompLength.Controls.Add(this.label2, 1, 0);
            this.CustomTableLayoutPanelCompLength.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelCompLength.Location = new System.Drawing.Point(135, 465);
            this.CustomTableLayoutPanelCompLength.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelCompLength.Name = "CustomTableLayoutPanelCompLength";
            this.CustomTableLayoutPanelCompLength.RowCount = 1;
            this.CustomTableLayoutPanelCompLength.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelCompLength.Size = new System.Drawing.Size(203, 40);
            this.CustomTableLayoutPanelCompLength.TabIndex = 50;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(166, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 9;
            this.label2.Tag = "Math_Millimeter_Short";
            this.label2.Text = "mm";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelTipAngle
            // 
            this.labelTipAngle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTipAngle.AutoSize = true;
            this.labelTipAngle.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTipAngle.Location = new System.Drawing.Point(3, 171);
            this.labelTipAngle.Name = "labelTipAngle";
            this.labelTipAngle.Size = new System.Drawing.Size(129, 13);
            this.labelTipAngle.TabIndex = 51;
            this.labelTipAngle.Tag = "Tool_tipangle";
            this.labelTipAngle.Text = "Tip angle";
            // 
            // CustomTableLayoutPanelTipAngle
            // 
            this.CustomTableLayoutPanelTipAngle.ColumnCount = 2;
            this.CustomTableLayoutPanelTipAngle.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelTipAngle.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.CustomTableLayoutPanelTipAngle.Controls.Add(this.label3, 1, 0);
            this.CustomTableLayoutPanelTipAngle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelTipAngle.Location = new System.Drawing.Point(135, 160);
            this.CustomTableLayoutPanelTipAngle.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelTipAngle.Name = "CustomTableLayoutPanelTipAngle";
            this.CustomTableLayoutPanelTipAngle.RowCount = 1;
            this.CustomTableLayoutPanelTipAngle.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelTipAngle.Size = new System.Drawing.Size(203, 35);
            this.CustomTableLayoutPanelTipAngle.TabIndex = 52;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(166, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(34, 13);
            this.label3.TabIndex = 9;
            this.label3.Tag = "Math_Degrees_Short";
            this.label3.Text = "deg";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pictureBoxToolType
            // 
            this.pictureBoxToolType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxToolType.Name = "pictureBoxToolType";
            this.pictureBoxToolType.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxToolType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxToolType.TabIndex = 0;
            this.pictureBoxToolType.TabStop = false;
            // 
            // labelName
            // 
            this.labelName.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.labelName.AutoSize = true;
            this.labelName.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelName.Location = new System.Drawing.Point(3, 11);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(344, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Tag = "General_Name";
            this.labelName.Text = "Name";
            // 
            // CustomTableLayoutPanel1
            // 
            this.CustomTableLayoutPanel1.ColumnCount = 2;
            this.CustomTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.CustomTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.CustomTableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanel1.Name = "CustomTableLayoutPanel1";
            this.CustomTableLayoutPanel1.RowCount = 1;
            this.CustomTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.CustomTableLayoutPanel1.Size = new System.Drawing.Size(200, 100);
            this.CustomTableLayoutPanel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(166, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 13);
            this.label1.TabIndex = 9;
            this.label1.Tag = "Math_Millimeter_Short";
            this.label1.Text = "mm";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ToolSettings
            // 
            this.InitializeModelView();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ToolSettingsPanel";
            this.VisibleChanged += new System.EventHandler(this.ToolSettingsPanel_VisibleChanged);
            this.panelContent.ResumeLayout(false);
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            this.groupBoxData.ResumeLayout(false);
            this.CustomTableLayoutPanelData.ResumeLayout(false);
            this.CustomTableLayoutPanelData.PerformLayout();
            this.CustomTableLayoutPanelChamferLength.ResumeLayout(false);
            this.CustomTableLayoutPanelChamferLength.PerformLayout();
            this.CustomTableLayoutPanelLength.ResumeLayout(false);
            this.CustomTableLayoutPanelLength.PerformLayout();
            this.CustomTableLayoutPanelCollarDiameter.ResumeLayout(false);
            this.CustomTableLayoutPanelCollarDiameter.PerformLayout();
            this.CustomTableLayoutPanelCornerRadius.ResumeLayout(false);
            this.CustomTableLayoutPanelCornerRadius.PerformLayout();
            this.CustomTableLayoutPanelDiameter.ResumeLayout(false);
            this.CustomTableLayoutPanelDiameter.PerformLayout();
            this.CustomTableLayoutPanelTaperAngle.ResumeLayout(false);
            this.CustomTableLayoutPanelTaperAngle.PerformLayout();
            this.CustomTableLayoutPanelTipLength.ResumeLayout(false);
            this.CustomTableLayoutPanelTipLength.PerformLayout();
            this.CustomTableLayoutPanelShankDia.ResumeLayout(false);
            this.CustomTableLayoutPanelShankDia.PerformLayout();
            this.CustomTableLayoutPanelCompLength.ResumeLayout(false);
            this.CustomTableLayoutPanelCompLength.PerformLayout();
            this.CustomTableLayoutPanelTipAngle.ResumeLayout(false);
            this.CustomTableLayoutPanelTipAngle.PerformLayout();
            this.CustomTableLayoutPanelModelView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxToolType)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
