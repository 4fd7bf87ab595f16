namespace qualaRen
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;
    using landaRex;
    using valneVex;
    using valneVex.Components;

    partial class OperationMillingDirectionPanel
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code
        void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(OperationMillingDirectionPanel));
            this.CustomTableLayoutPanelMillDirContent = new valneVex.Components.CustomTableLayoutPanel();
            this.pictureBoxMillingDirection = new System.Windows.Forms.PictureBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.CustomTableLayoutPanel1 = new valneVex.Components.CustomTableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonViewNegX = new System.Windows.Forms.Button();
            this.buttonViewPosX = new System.Windows.Forms.Button();
            this.operationDirectionPanel = new qualaRen.Operations.OperationDirectionPanel(null);
            this.labelRotateView = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelRotateView = new valneVex.Components.CustomTableLayoutPanel();
            this.buttonRotateView = new System.Windows.Forms.Button();
            this.panelDerivedEditable.SuspendLayout();
            this.operationDirectionPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.CustomTableLayoutPanel1.SuspendLayout();
            this.CustomTableLayoutPanelMillDirContent.SuspendLayout();
            this.CustomTableLayoutPanelRotateView.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDerivedEditable
            // 
            this.panelDerivedEditable.Controls.Add(this.CustomTableLayoutPanelMillDirContent);
            // 
            // CustomTableLayoutPanelMillDirContent
            // 
            this.CustomTableLayoutPanelMillDirContent.ColumnCount = 1;
            this.CustomTableLayoutPanelMillDirContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelMillDirContent.Controls.Add(this.pictureBoxMillingDirection, 0, 0);
            this.CustomTableLayoutPanelMillDirContent.Controls.Add(this.groupBox1, 0, 1);
            this.CustomTableLayoutPanelMillDirContent.Controls.Add(this.operationDirectionPanel, 0, 2);
            this.CustomTableLayoutPanelMillDirContent.Controls.Add(this.CustomTableLayoutPanelRotateView, 0, 3);
            this.CustomTableLayoutPanelMillDirContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelMillDirContent.Name = "CustomTableLayoutPanelMillDirContent";
            this.CustomTableLayoutPanelMillDirContent.RowCount = 5;
            this.CustomTableLayoutPanelMillDirContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.CustomTableLayoutPanelMillDirContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.CustomTableLayoutPanelMillDirContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.CustomTableLayoutPanelMillDirContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelMillDirContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.CustomTableLayoutPanelMillDirContent.TabIndex = 0;
            // 
            // pictureBoxMillingDirection
            // 
            this.pictureBoxMillingDirection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            if (Globals.imBmpOperationMillDirection != null)
                this.pictureBoxMillingDirection.Image = (System.Drawing.Image)Globals.imBmpOperationMillDirection;
            this.pictureBoxMillingDirection.Name = "pictureBoxMillingDirection";
            this.pictureBoxMillingDirection.TabIndex = 12;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.CustomTableLayoutPanel1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Tag = "General_Initialize";
            this.groupBox1.Text = "Initialize";
            // 
            // CustomTableLayoutPanel1
            // 
            this.CustomTableLayoutPanel1.ColumnCount = 2;
            this.CustomTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 103F));
            this.CustomTableLayoutPanel1.Controls.Add(this.label4, 0, 0);
            this.CustomTableLayoutPanel1.Controls.Add(this.buttonViewNegX, 1, 0);
            this.CustomTableLayoutPanel1.Controls.Add(this.buttonViewPosX, 1, 1);
            this.CustomTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanel1.Name = "CustomTableLayoutPanel1";
            this.CustomTableLayoutPanel1.RowCount = 2;
            this.CustomTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanel1.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Name = "label4";
            this.label4.TabIndex = 0;
            this.label4.Tag = "Form_Operation_SetMillingDir_AdjustDirFromView";
            this.label4.Text = "Adjust direction from view";
            // 
            // buttonViewNegX
            // 
            this.buttonViewNegX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonViewNegX.BackColor = System.Drawing.SystemColors.Control;
            this.buttonViewNegX.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Maroon;
            this.buttonViewNegX.Name = "buttonViewNegX";
            this.buttonViewNegX.TabIndex = 2;
            this.buttonViewNegX.Tag = "Dental_Occlusal";
            this.buttonViewNegX.Text = "Occlusal";
            this.buttonViewNegX.UseVisualStyleBackColor = true;
            this.buttonViewNegX.Click += new System.EventHandler(ViewButtonEvent);
            ControlUtil.SetControlToFixedHeight(this.buttonViewNegX, Globals.StandardDialogButtonSize);
            // 
            // buttonViewPosX
            // 
            this.buttonViewPosX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonViewPosX.BackColor = System.Drawing.SystemColors.Control;
            this.buttonViewPosX.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Maroon;
            this.buttonViewPosX.Name = "buttonViewPosX";
            this.buttonViewPosX.TabIndex = 1;
            this.buttonViewPosX.Tag = "Dental_Cavity";
            this.buttonViewPosX.Text = "Cavity";
            this.buttonViewPosX.UseVisualStyleBackColor = true;
            this.buttonViewPosX.Click += new System.EventHandler(ViewButtonEvent);
            ControlUtil.SetControlToFixedHeight(this.buttonViewPosX, Globals.StandardDialogButtonSize);
            // 
            // operationDirectionPanel
            // 
            this.operationDirectionPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // CustomTableLayoutPanelRotateView
            // 
            this.CustomTableLayoutPanelRotateView.ColumnCount = 2;
            this.CustomTableLayoutPanelRotateView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelRotateView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 103F));
            this.CustomTableLayoutPanelRotateView.Controls.Add(this.labelRotateView, 0, 0);
            this.CustomTableLayoutPanelRotateView.Controls.Add(this.buttonRotateView, 1, 0);
            this.CustomTableLayoutPanelRotateView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelRotateView.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.CustomTableLayoutPanelRotateView.Name = "CustomTableLayoutPanelRotateView";
            this.CustomTableLayoutPanelRotateView.RowCount = 1;
            this.CustomTableLayoutPanelRotateView.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelRotateView.TabIndex = 10;
            // 
            // labelRotateView
            // 
            this.labelRotateView.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelRotateView.AutoSize = true;
            this.labelRotateView.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRotateView.Name = "labelRotateView";
            this.labelRotateView.TabIndex = 9;
            this.labelRotateView.Tag = "Menu_Part_SetViewToMillDir";
            this.labelRotateView.Text = "Rotate view to milling direction";
            // 
            // buttonRotateView
            // 
            this.buttonRotateView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRotateView.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonRotateView.Name = "buttonRotateView";
            this.buttonRotateView.TabIndex = 1;
            this.buttonRotateView.UseVisualStyleBackColor = true;
            this.buttonRotateView.Tag = "General_Update";
            this.buttonRotateView.Text = "Update";
            this.buttonRotateView.Click += new System.EventHandler(this.buttonRotateView_Click);
            ControlUtil.SetControlToFixedHeight(this.buttonRotateView, Globals.StandardDialogButtonSize);
            // 
            // OperationMillingDirectionPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "OperationMillingDirectionPanel";
            this.Tag = "Form_Operation_SetMillingDir";
            this.groupBox1.ResumeLayout(false);
            this.CustomTableLayoutPanelRotateView.ResumeLayout(false);
            this.CustomTableLayoutPanel1.ResumeLayout(false);
            this.CustomTableLayoutPanel1.PerformLayout();
            this.panelDerivedEditable.ResumeLayout(false);
            this.CustomTableLayoutPanelMillDirContent.ResumeLayout(false);
            this.operationDirectionPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelMillDirContent;
        private System.Windows.Forms.PictureBox pictureBoxMillingDirection;
        private System.Windows.Forms.GroupBox groupBox1;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanel1;
        private System.Windows.Forms.Button buttonViewPosX;
        private System.Windows.Forms.Button buttonViewNegX;
        private System.Windows.Forms.Label label4;
        private Operations.OperationDirectionPanel operationDirectionPanel;
        private System.Windows.Forms.Label labelRotateView;
        private CustomTableLayoutPanel CustomTableLayoutPanelRotateView;
        private System.Windows.Forms.Button buttonRotateView;
    }
}
