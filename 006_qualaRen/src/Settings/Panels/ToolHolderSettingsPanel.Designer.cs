namespace qualaRen.Settings.Panels
{
    partial class ToolHolderSettingsPanel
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
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                if (mCustomUpDownHolderDia1 != null)
                    mCustomUpDownHolderDia1.ValueChangedEvent -= GeometricValueChangedEvent;

                if (mCustomUpDownHolderDia2 != null)
                    mCustomUpDownHolderDia2.ValueChangedEvent -= GeometricValueChangedEvent;

                if (mCustomUpDownHolderHeadDia1 != null)
                    mCustomUpDownHolderHeadDia1.ValueChangedEvent -= GeometricValueChangedEvent;

                if (mCustomUpDownHolderHeadDia2 != null)
                    mCustomUpDownHolderHeadDia2.ValueChangedEvent -= GeometricValueChangedEvent;

                if (mCustomUpDownHolderHeadLength1 != null)
                    mCustomUpDownHolderHeadLength1.ValueChangedEvent -= GeometricValueChangedEvent;

                if (mCustomUpDownHolderHeadLength2 != null)
                    mCustomUpDownHolderHeadLength2.ValueChangedEvent -= GeometricValueChangedEvent;

                if (mCustomUpDownHolderLength1 != null)
                    mCustomUpDownHolderLength1.ValueChangedEvent -= GeometricValueChangedEvent;

                if (mCustomUpDownHolderLength2 != null)
                    mCustomUpDownHolderLength2.ValueChangedEvent -= GeometricValueChangedEvent;
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
            this.groupBoxData = new System.Windows.Forms.GroupBox();
            this.CustomTableLayoutPanelGroupBox = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelImage = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelModelView = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelData = new valneVex.Components.CustomTableLayoutPanel();
            this.labelHeadDia1 = new System.Windows.Forms.Label();
            this.labelHeadDia2 = new System.Windows.Forms.Label();
            this.labelHeadLength1 = new System.Windows.Forms.Label();
            this.labelHeadLength2 = new System.Windows.Forms.Label();
            this.labelHolderDia1 = new System.Windows.Forms.Label();
            this.labelHolderDia2 = new System.Windows.Forms.Label();
            this.labelHolderLength1 = new System.Windows.Forms.Label();
            this.labelHolderLength2 = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelHolderHeadDia1 = new valneVex.Components.CustomTableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelHolderHeadDia2 = new valneVex.Components.CustomTableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelHolderHeadLength1 = new valneVex.Components.CustomTableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelHolderHeadLength2 = new valneVex.Components.CustomTableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelHolderDia1 = new valneVex.Components.CustomTableLayoutPanel();
            this.label7 = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelHolderLength1 = new valneVex.Components.CustomTableLayoutPanel();
            this.label8 = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelHolderLength2 = new valneVex.Components.CustomTableLayoutPanel();
            this.label9 = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelHolderDia2 = new valneVex.Components.CustomTableLayoutPanel();
            this.label6 = new System.Windows.Forms.Label();
            this.pictureBoxHolder = new System.Windows.Forms.PictureBox();
            this.labelName = new System.Windows.Forms.Label();
            this.panelContent.SuspendLayout();
            this.CustomTableLayoutPanelContent.SuspendLayout();
            this.groupBoxData.SuspendLayout();
            this.CustomTableLayoutPanelImage.SuspendLayout();
            this.CustomTableLayoutPanelModelView.SuspendLayout();
            this.CustomTableLayoutPanelData.SuspendLayout();
            this.CustomTableLayoutPanelHolderHeadDia1.SuspendLayout();
            this.CustomTableLayoutPanelHolderHeadDia2.SuspendLayout();
            this.CustomTableLayoutPanelHolderHeadLength1.SuspendLayout();
            this.CustomTableLayoutPanelHolderHeadLength2.SuspendLayout();
            this.CustomTableLayoutPanelHolderDia1.SuspendLayout();
            this.CustomTableLayoutPanelHolderLength1.SuspendLayout();
            this.CustomTableLayoutPanelHolderLength2.SuspendLayout();
            this.CustomTableLayoutPanelHolderDia2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHolder)).BeginInit();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.CustomTableLayoutPanelContent);
            this.panelContent.Size = new System.Drawing.Size(550, 305);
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
            this.CustomTableLayoutPanelContent.Size = new System.Drawing.Size(550, 305);
            this.CustomTableLayoutPanelContent.TabIndex = 4;
            // 
            // groupBoxData
            // 
            this.groupBoxData.Controls.Add(this.CustomTableLayoutPanelGroupBox);
            this.groupBoxData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxData.Name = "groupBoxData";
            this.groupBoxData.TabIndex = 2;
            this.groupBoxData.TabStop = false;
            this.groupBoxData.Tag = "General_Data";
            this.groupBoxData.Text = "Data";
            // 
            // CustomTableLayoutPanelGroupBox
            // 
            this.CustomTableLayoutPanelGroupBox.ColumnCount = 1;
            this.CustomTableLayoutPanelGroupBox.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelGroupBox.Controls.Add(this.CustomTableLayoutPanelData, 0, 0);
            this.CustomTableLayoutPanelGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelGroupBox.Name = "CustomTableLayoutPanelGroupBox";
            this.CustomTableLayoutPanelGroupBox.RowCount = 1;
            this.CustomTableLayoutPanelGroupBox.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelGroupBox.TabIndex = 0;
            // 
            // CustomTableLayoutPanelData
            // 
            this.CustomTableLayoutPanelData.ColumnCount = 3;
            this.CustomTableLayoutPanelData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 135F));
            this.CustomTableLayoutPanelData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.CustomTableLayoutPanelData.Controls.Add(this.labelHeadDia1, 0, 0);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelHeadDia2, 0, 1);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelHeadLength1, 0, 2);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelHeadLength2, 0, 3);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelHolderDia1, 0, 4);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelHolderDia2, 0, 5);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelHolderLength1, 0, 6);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelHolderLength2, 0, 7);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelModelView, 0, 8);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelHolderHeadDia1, 1, 0);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelHolderHeadDia2, 1, 1);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelHolderHeadLength1, 1, 2);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelHolderHeadLength2, 1, 3);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelHolderDia1, 1, 4);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelHolderDia2, 1, 5);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelHolderLength1, 1, 6);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelHolderLength2, 1, 7);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelImage, 2, 0);
            this.CustomTableLayoutPanelData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelData.Name = "CustomTableLayoutPanelData";
            this.CustomTableLayoutPanelData.RowCount = 9;
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelData.TabIndex = 0;
            // 
            // CustomTableLayoutPanelModelView
            // 
            this.CustomTableLayoutPanelModelView.ColumnCount = 1;
            this.CustomTableLayoutPanelModelView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelData.SetColumnSpan(this.CustomTableLayoutPanelModelView, 3);
            this.CustomTableLayoutPanelModelView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelModelView.Name = "CustomTableLayoutPanelModelView";
            this.CustomTableLayoutPanelModelView.RowCount = 1;
            this.CustomTableLayoutPanelModelView.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelModelView.TabIndex = 0;
            // 
            // labelHeadDia1
            // 
            this.labelHeadDia1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHeadDia1.AutoSize = true;
            this.labelHeadDia1.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeadDia1.Location = new System.Drawing.Point(3, 11);
            this.labelHeadDia1.Name = "labelHeadDia1";
            this.labelHeadDia1.Size = new System.Drawing.Size(129, 13);
            this.labelHeadDia1.TabIndex = 9;
            this.labelHeadDia1.Tag = "ToolHolder_headdia1";
            this.labelHeadDia1.Text = "Head diameter 1";
            // 
            // labelHeadDia2
            // 
            this.labelHeadDia2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHeadDia2.AutoSize = true;
            this.labelHeadDia2.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeadDia2.Location = new System.Drawing.Point(3, 46);
            this.labelHeadDia2.Name = "labelHeadDia2";
            this.labelHeadDia2.Size = new System.Drawing.Size(129, 13);
            this.labelHeadDia2.TabIndex = 10;
            this.labelHeadDia2.Tag = "ToolHolder_headdia2";
            this.labelHeadDia2.Text = "Head diameter 2";
            // 
            // labelHeadLength1
            // 
            this.labelHeadLength1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHeadLength1.AutoSize = true;
            this.labelHeadLength1.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeadLength1.Location = new System.Drawing.Point(3, 81);
            this.labelHeadLength1.Name = "labelHeadLength1";
            this.labelHeadLength1.Size = new System.Drawing.Size(129, 13);
            this.labelHeadLength1.TabIndex = 11;
            this.labelHeadLength1.Tag = "ToolHolder_headlength1";
            this.labelHeadLength1.Text = "Head length 1";
            // 
            // labelHeadLength2
            // 
            this.labelHeadLength2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHeadLength2.AutoSize = true;
            this.labelHeadLength2.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeadLength2.Location = new System.Drawing.Point(3, 116);
            this.labelHeadLength2.Name = "labelHeadLength2";
            this.labelHeadLength2.Size = new System.Drawing.Size(129, 13);
            this.labelHeadLength2.TabIndex = 12;
            this.labelHeadLength2.Tag = "ToolHolder_headlength2";
            this.labelHeadLength2.Text = "Head length 2";
            // 
            // labelHolderDia1
            // 
            this.labelHolderDia1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHolderDia1.AutoSize = true;
            this.labelHolderDia1.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHolderDia1.Location = new System.Drawing.Point(3, 151);
            this.labelHolderDia1.Name = "labelHolderDia1";
            this.labelHolderDia1.Size = new System.Drawing.Size(129, 13);
            this.labelHolderDia1.TabIndex = 13;
            this.labelHolderDia1.Tag = "ToolHolder_dia1";
            this.labelHolderDia1.Text = "Diameter 1";
            // 
            // labelHolderDia2
            // 
            this.labelHolderDia2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHolderDia2.AutoSize = true;
            this.labelHolderDia2.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHolderDia2.Location = new System.Drawing.Point(3, 186);
            this.labelHolderDia2.Name = "labelHolderDia2";
            this.labelHolderDia2.Size = new System.Drawing.Size(129, 13);
            this.labelHolderDia2.TabIndex = 14;
            this.labelHolderDia2.Tag = "ToolHolder_dia2";
            this.labelHolderDia2.Text = "Diameter 2";
            // 
            // labelHolderLength1
            // 
            this.labelHolderLength1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHolderLength1.AutoSize = true;
            this.labelHolderLength1.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHolderLength1.Location = new System.Drawing.Point(3, 221);
            this.labelHolderLength1.Name = "labelHolderLength1";
            this.labelHolderLength1.Size = new System.Drawing.Size(129, 13);
            this.labelHolderLength1.TabIndex = 17;
            this.labelHolderLength1.Tag = "ToolHolder_length1";
            this.labelHolderLength1.Text = "Length 1";
            // 
            // labelHolderLength2
            // 
            this.labelHolderLength2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHolderLength2.AutoSize = true;
            this.labelHolderLength2.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHolderLength2.Location = new System.Drawing.Point(3, 256);
            this.labelHolderLength2.Name = "labelHolderLength2";
            this.labelHolderLength2.Size = new System.Drawing.Size(129, 13);
            this.labelHolderLength2.TabIndex = 18;
            this.labelHolderLength2.Tag = "ToolHolder_length2";
            this.labelHolderLength2.Text = "Length 2";
            // 
            // CustomTableLayoutPanelHolderHeadDia1
            // 
            this.CustomTableLayoutPanelHolderHeadDia1.ColumnCount = 2;
            this.CustomTableLayoutPanelHolderHeadDia1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelHolderHeadDia1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.CustomTableLayoutPanelHolderHeadDia1.Controls.Add(this.label1, 1, 0);
            this.CustomTableLayoutPanelHolderHeadDia1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelHolderHeadDia1.Location = new System.Drawing.Point(135, 0);
            this.CustomTableLayoutPanelHolderHeadDia1.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelHolderHeadDia1.Name = "CustomTableLayoutPanelHolderHeadDia1";
            this.CustomTableLayoutPanelHolderHeadDia1.RowCount = 1;
            this.CustomTableLayoutPanelHolderHeadDia1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelHolderHeadDia1.Size = new System.Drawing.Size(203, 35);
            this.CustomTableLayoutPanelHolderHeadDia1.TabIndex = 19;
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
            // CustomTableLayoutPanelHolderHeadDia2
            // 
            this.CustomTableLayoutPanelHolderHeadDia2.ColumnCount = 2;
            this.CustomTableLayoutPanelHolderHeadDia2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelHolderHeadDia2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.CustomTableLayoutPanelHolderHeadDia2.Controls.Add(this.label2, 1, 0);
            this.CustomTableLayoutPanelHolderHeadDia2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelHolderHeadDia2.Location = new System.Drawing.Point(135, 35);
            this.CustomTableLayoutPanelHolderHeadDia2.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelHolderHeadDia2.Name = "CustomTableLayoutPanelHolderHeadDia2";
            this.CustomTableLayoutPanelHolderHeadDia2.RowCount = 1;
            this.CustomTableLayoutPanelHolderHeadDia2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelHolderHeadDia2.Size = new System.Drawing.Size(203, 35);
            this.CustomTableLayoutPanelHolderHeadDia2.TabIndex = 20;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(166, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 9;
            this.label2.Tag = "Math_Millimeter_Short";
            this.label2.Text = "mm";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanelHolderHeadLength1
            // 
            this.CustomTableLayoutPanelHolderHeadLength1.ColumnCount = 2;
            this.CustomTableLayoutPanelHolderHeadLength1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelHolderHeadLength1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.CustomTableLayoutPanelHolderHeadLength1.Controls.Add(this.label3, 1, 0);
            this.CustomTableLayoutPanelHolderHeadLength1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelHolderHeadLength1.Location = new System.Drawing.Point(135, 70);
            this.CustomTableLayoutPanelHolderHeadLength1.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelHolderHeadLength1.Name = "CustomTableLayoutPanelHolderHeadLength1";
            this.CustomTableLayoutPanelHolderHeadLength1.RowCount = 1;
            this.CustomTableLayoutPanelHolderHeadLength1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelHolderHeadLength1.Size = new System.Drawing.Size(203, 35);
            this.CustomTableLayoutPanelHolderHeadLength1.TabIndex = 21;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(166, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(34, 13);
            this.label3.TabIndex = 9;
            this.label3.Tag = "Math_Millimeter_Short";
            this.label3.Text = "mm";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanelHolderHeadLength2
            // 
            this.CustomTableLayoutPanelHolderHeadLength2.ColumnCount = 2;
            this.CustomTableLayoutPanelHolderHeadLength2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelHolderHeadLength2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.CustomTableLayoutPanelHolderHeadLength2.Controls.Add(this.label4, 1, 0);
            this.CustomTableLayoutPanelHolderHeadLength2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelHolderHeadLength2.Location = new System.Drawing.Point(135, 105);
            this.CustomTableLayoutPanelHolderHeadLength2.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelHolderHeadLength2.Name = "CustomTableLayoutPanelHolderHeadLength2";
            this.CustomTableLayoutPanelHolderHeadLength2.RowCount = 1;
            this.CustomTableLayoutPanelHolderHeadLength2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelHolderHeadLength2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelHolderHeadLength2.Size = new System.Drawing.Size(203, 35);
            this.CustomTableLayoutPanelHolderHeadLength2.TabIndex = 23;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(166, 11);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(34, 13);
            this.label4.TabIndex = 9;
            this.label4.Tag = "Math_Millimeter_Short";
            this.label4.Text = "mm";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanelHolderDia1
            // 
            this.CustomTableLayoutPanelHolderDia1.ColumnCount = 2;
            this.CustomTableLayoutPanelHolderDia1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelHolderDia1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.CustomTableLayoutPanelHolderDia1.Controls.Add(this.label7, 1, 0);
            this.CustomTableLayoutPanelHolderDia1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelHolderDia1.Location = new System.Drawing.Point(135, 140);
            this.CustomTableLayoutPanelHolderDia1.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelHolderDia1.Name = "CustomTableLayoutPanelHolderDia1";
            this.CustomTableLayoutPanelHolderDia1.RowCount = 1;
            this.CustomTableLayoutPanelHolderDia1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelHolderDia1.Size = new System.Drawing.Size(203, 35);
            this.CustomTableLayoutPanelHolderDia1.TabIndex = 24;
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(166, 11);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(34, 13);
            this.label7.TabIndex = 9;
            this.label7.Tag = "Math_Millimeter_Short";
            this.label7.Text = "mm";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanelHolderLength1
            // 
            this.CustomTableLayoutPanelHolderLength1.ColumnCount = 2;
            this.CustomTableLayoutPanelHolderLength1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelHolderLength1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.CustomTableLayoutPanelHolderLength1.Controls.Add(this.label8, 1, 0);
            this.CustomTableLayoutPanelHolderLength1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelHolderLength1.Location = new System.Drawing.Point(135, 210);
            this.CustomTableLayoutPanelHolderLength1.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelHolderLength1.Name = "CustomTableLayoutPanelHolderLength1";
            this.CustomTableLayoutPanelHolderLength1.RowCount = 1;
            this.CustomTableLayoutPanelHolderLength1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelHolderLength1.Size = new System.Drawing.Size(203, 35);
            this.CustomTableLayoutPanelHolderLength1.TabIndex = 25;
            // 
            // label8
            // 
            this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(166, 11);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(34, 13);
            this.label8.TabIndex = 9;
            this.label8.Tag = "Math_Millimeter_Short";
            this.label8.Text = "mm";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanelHolderLength2
            // 
            this.CustomTableLayoutPanelHolderLength2.ColumnCount = 2;
            this.CustomTableLayoutPanelHolderLength2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelHolderLength2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.CustomTableLayoutPanelHolderLength2.Controls.Add(this.label9, 1, 0);
            this.CustomTableLayoutPanelHolderLength2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelHolderLength2.Location = new System.Drawing.Point(135, 245);
            this.CustomTableLayoutPanelHolderLength2.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelHolderLength2.Name = "CustomTableLayoutPanelHolderLength2";
            this.CustomTableLayoutPanelHolderLength2.RowCount = 1;
            this.CustomTableLayoutPanelHolderLength2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelHolderLength2.Size = new System.Drawing.Size(203, 35);
            this.CustomTableLayoutPanelHolderLength2.TabIndex = 26;
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(166, 11);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(34, 13);
            this.label9.TabIndex = 9;
            this.label9.Tag = "Math_Millimeter_Short";
            this.label9.Text = "mm";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanelHolderDia2
            // 
            this.CustomTableLayoutPanelHolderDia2.ColumnCount = 2;
            this.CustomTableLayoutPanelHolderDia2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelHolderDia2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.CustomTableLayoutPanelHolderDia2.Controls.Add(this.label6, 1, 0);
            this.CustomTableLayoutPanelHolderDia2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelHolderDia2.Location = new System.Drawing.Point(135, 175);
            this.CustomTableLayoutPanelHolderDia2.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelHolderDia2.Name = "CustomTableLayoutPanelHolderDia2";
            this.CustomTableLayoutPanelHolderDia2.RowCount = 1;
            this.CustomTableLayoutPanelHolderDia2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelHolderDia2.Size = new System.Drawing.Size(203, 35);
            this.CustomTableLayoutPanelHolderDia2.TabIndex = 27;
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(166, 11);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(34, 13);
            this.label6.TabIndex = 9;
            this.label6.Tag = "Math_Millimeter_Short";
            this.label6.Text = "mm";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanelImage
            // 
            this.CustomTableLayoutPanelImage.ColumnCount = 1;
            this.CustomTableLayoutPanelData.SetRowSpan(this.CustomTableLayoutPanelImage, 8);
            this.CustomTableLayoutPanelImage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelImage.Controls.Add(this.pictureBoxHolder, 0, 1);
            this.CustomTableLayoutPanelImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelImage.Name = "CustomTableLayoutPanelImage";
            this.CustomTableLayoutPanelImage.RowCount = 3;
            this.CustomTableLayoutPanelImage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelImage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.CustomTableLayoutPanelImage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelImage.TabIndex = 0;
            // 
            // pictureBoxHolder
            // 
            this.pictureBoxHolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.pictureBoxHolder.Image = landaRex.ObjectCache.GetBitmap("..\\..\\config\\Images\\", Globals.imagePicToolHolder, false);
            this.pictureBoxHolder.Name = "pictureBoxHolder";
            this.pictureBoxHolder.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxHolder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxHolder.TabIndex = 0;
            this.pictureBoxHolder.TabStop = false;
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

            this.InitializeModelView();

            // 
            // ToolHolderSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ToolHolderSettingsPanel";
            this.panelContent.ResumeLayout(false);
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            this.groupBoxData.ResumeLayout(false);
            this.CustomTableLayoutPanelData.ResumeLayout(false);
            this.CustomTableLayoutPanelData.PerformLayout();
            this.CustomTableLayoutPanelHolderHeadDia1.ResumeLayout(false);
            this.CustomTableLayoutPanelHolderHeadDia1.PerformLayout();
            this.CustomTableLayoutPanelHolderHeadDia2.ResumeLayout(false);
            this.CustomTableLayoutPanelHolderHeadDia2.PerformLayout();
            this.CustomTableLayoutPanelHolderHeadLength1.ResumeLayout(false);
            this.CustomTableLayoutPanelHolderHeadLength1.PerformLayout();
            this.CustomTableLayoutPanelHolderHeadLength2.ResumeLayout(false);
            this.CustomTableLayoutPanelHolderHeadLength2.PerformLayout();
            this.CustomTableLayoutPanelHolderDia1.ResumeLayout(false);
            this.CustomTableLayoutPanelHolderDia1.PerformLayout();
            this.CustomTableLayoutPanelHolderLength1.ResumeLayout(false);
            this.CustomTableLayoutPanelHolderLength1.PerformLayout();
            this.CustomTableLayoutPanelHolderLength2.ResumeLayout(false);
            this.CustomTableLayoutPanelHolderLength2.PerformLayout();
            this.CustomTableLayoutPanelHolderDia2.ResumeLayout(false);
            this.CustomTableLayoutPanelHolderDia2.PerformLayout();
            this.CustomTableLayoutPanelImage.ResumeLayout(false);
            this.CustomTableLayoutPanelModelView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHolder)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelContent;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.GroupBox groupBoxData;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelGroupBox;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelImage;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelModelView;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelData;
        private System.Windows.Forms.Label labelHeadDia2;
        private System.Windows.Forms.Label labelHeadLength1;
        private System.Windows.Forms.Label labelHeadLength2;
        private System.Windows.Forms.Label labelHolderDia1;
        private System.Windows.Forms.Label labelHolderDia2;
        private System.Windows.Forms.Label labelHolderLength1;
        private System.Windows.Forms.Label labelHolderLength2;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelHolderHeadDia1;
        private System.Windows.Forms.Label label1;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelHolderHeadDia2;
        private System.Windows.Forms.Label label2;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelHolderHeadLength1;
        private System.Windows.Forms.Label label3;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelHolderHeadLength2;
        private System.Windows.Forms.Label label4;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelHolderDia1;
        private System.Windows.Forms.Label label7;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelHolderLength1;
        private System.Windows.Forms.Label label8;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelHolderLength2;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label labelHeadDia1;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelHolderDia2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.PictureBox pictureBoxHolder;
    }
}
