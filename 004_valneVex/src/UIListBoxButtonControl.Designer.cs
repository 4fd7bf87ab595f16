using landaRex;

namespace valneVex
{
    partial class UIListBoxButtonControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelSelectedItemName;
        protected valneVex.Components.ProfileObjectListView profileOLV;
        protected PropertyGridPanelFiltering filteringPropGridPanel;
        private System.Windows.Forms.GroupBox groupBoxFiltering;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelControls;
        private System.Windows.Forms.ToolStrip toolStripButtons;
        private System.Windows.Forms.Label labelSelectedItemInfo1;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelContent;

        private void InitializeComponent()
        {
            this.profileOLV = new valneVex.Components.ProfileObjectListView();
            this.CustomTableLayoutPanelControls = new valneVex.Components.CustomTableLayoutPanel();
            this.labelSelectedItemName = new System.Windows.Forms.Label();
            this.toolStripButtons = new System.Windows.Forms.ToolStrip();
            this.labelSelectedItemInfo1 = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelControls.SuspendLayout();
            this.CustomTableLayoutPanelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // profileOLV
            // 
            this.profileOLV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.profileOLV.Margin = new System.Windows.Forms.Padding(0);
            this.profileOLV.Name = "profileOLV";
            this.profileOLV.TabIndex = 1;
            // 
            // CustomTableLayoutPanelControls
            // 
            this.CustomTableLayoutPanelControls.ColumnCount = 2;
            this.CustomTableLayoutPanelControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.CustomTableLayoutPanelControls.Controls.Add(this.labelSelectedItemName, 0, 0);
            this.CustomTableLayoutPanelControls.Controls.Add(this.toolStripButtons, 0, 1);
            this.CustomTableLayoutPanelControls.Controls.Add(this.labelSelectedItemInfo1, 1, 0);
            this.CustomTableLayoutPanelControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelControls.Location = new System.Drawing.Point(0, 227);
            this.CustomTableLayoutPanelControls.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelControls.Name = "CustomTableLayoutPanelControls";
            this.CustomTableLayoutPanelControls.RowCount = 3;
            this.CustomTableLayoutPanelControls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.CustomTableLayoutPanelControls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.CustomTableLayoutPanelControls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelControls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.CustomTableLayoutPanelControls.Size = new System.Drawing.Size(200, 70);
            this.CustomTableLayoutPanelControls.TabIndex = 2;
            // 
            // labelSelectedItemName
            // 
            this.labelSelectedItemName.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelSelectedItemName.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSelectedItemName.Location = new System.Drawing.Point(3, 6);
            this.labelSelectedItemName.Name = "labelSelectedItemName";
            this.labelSelectedItemName.Size = new System.Drawing.Size(114, 18);
            this.labelSelectedItemName.TabIndex = 0;
            this.labelSelectedItemName.Text = "labelSelectedItemName";
            this.labelSelectedItemName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelSelectedItemName.AutoSize = true;
            // 
            // toolStripButtons
            // 
            this.toolStripButtons.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.CustomTableLayoutPanelControls.SetColumnSpan(this.toolStripButtons, 2);
            this.toolStripButtons.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripButtons.Location = new System.Drawing.Point(0, 37);
            this.toolStripButtons.Name = "toolStripButtons";
            this.toolStripButtons.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.toolStripButtons.Size = new System.Drawing.Size(200, 25);
            this.toolStripButtons.TabIndex = 1;
            // 
            // labelSelectedItemInfo1
            // 
            this.labelSelectedItemInfo1.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelSelectedItemInfo1.AutoSize = true;
            this.labelSelectedItemInfo1.Location = new System.Drawing.Point(123, 8);
            this.labelSelectedItemInfo1.Name = "labelSelectedItemInfo1";
            this.labelSelectedItemInfo1.Size = new System.Drawing.Size(74, 13);
            this.labelSelectedItemInfo1.TabIndex = 2;
            this.labelSelectedItemInfo1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanelContent
            // 
            this.CustomTableLayoutPanelContent.ColumnCount = 1;
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.Controls.Add(this.profileOLV, 0, 1);
            this.CustomTableLayoutPanelContent.Controls.Add(this.CustomTableLayoutPanelControls, 0, 2);
            this.CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
            this.CustomTableLayoutPanelContent.RowCount = 3;
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.CustomTableLayoutPanelContent.TabIndex = 2;
            InitializeDataControls();
            // 
            // UIListBoxButtonControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CustomTableLayoutPanelContent);
            this.Name = "UIListBoxButtonControl";
            this.Size = new System.Drawing.Size(200, 297);
            this.CustomTableLayoutPanelControls.ResumeLayout(false);
            this.CustomTableLayoutPanelControls.PerformLayout();
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
