namespace valneVex.Settings.Panels
{
    partial class GenericDataPanel
    {
        private System.ComponentModel.IContainer components;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelData;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.CustomTableLayoutPanelData = new valneVex.Components.CustomTableLayoutPanel();
            this.SuspendLayout();
            // 
            // CustomTableLayoutPanelData
            // 
            this.CustomTableLayoutPanelData.ColumnCount = 2;
            this.CustomTableLayoutPanelData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelData.Location = new System.Drawing.Point(0, 0);
            this.CustomTableLayoutPanelData.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelData.Name = "CustomTableLayoutPanelData";
            this.CustomTableLayoutPanelData.RowCount = 0;
            this.CustomTableLayoutPanelData.TabIndex = 0;
            this.CustomTableLayoutPanelData.Tag = "";
            // 
            // GenericDataPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CustomTableLayoutPanelData);
            this.Name = "GenericDataPanel";
            this.ResumeLayout(false);
        }
    }
}
