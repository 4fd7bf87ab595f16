namespace qualaRen
{
    partial class ObjectPanel
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.CustomTableLayoutPanelObjects = new valneVex.Components.CustomTableLayoutPanel();
            this.SuspendLayout();
            // 
            // CustomTableLayoutPanelObjects
            // 
            this.CustomTableLayoutPanelObjects.ColumnCount = 2;
            this.CustomTableLayoutPanelObjects.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelObjects.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelObjects.Location = new System.Drawing.Point(0, 0);
            this.CustomTableLayoutPanelObjects.Name = "CustomTableLayoutPanelObjects";
            this.CustomTableLayoutPanelObjects.RowCount = 3;
            this.CustomTableLayoutPanelObjects.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelObjects.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.CustomTableLayoutPanelObjects.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelObjects.Size = new System.Drawing.Size(254, 518);
            this.CustomTableLayoutPanelObjects.TabIndex = 0;
            // 
            // ObjectPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CustomTableLayoutPanelObjects);
            this.MinimumSize = new System.Drawing.Size(50, 200);
            this.Name = "ObjectPanel";
            this.Size = new System.Drawing.Size(254, 518);
            this.ResumeLayout(false);
        }

        #endregion

        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelObjects;
    }
}
