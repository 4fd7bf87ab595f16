namespace qualaRen
{
    partial class OpenProjectPreviewDialog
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
            this.CustomTableLayoutPanel = new valneVex.Components.CustomTableLayoutPanel();
            this.groupBoxPreview = new System.Windows.Forms.GroupBox();
            this.CustomTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // CustomTableLayoutPanel
            // 
            this.CustomTableLayoutPanel.ColumnCount = 1;
            this.CustomTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.CustomTableLayoutPanel.Controls.Add(this.groupBoxPreview, 0, 0);
            this.CustomTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.CustomTableLayoutPanel.Name = "CustomTableLayoutPanel";
            this.CustomTableLayoutPanel.RowCount = 2;
            this.CustomTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 280F));
            this.CustomTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel.Size = new System.Drawing.Size(338, 610);
            this.CustomTableLayoutPanel.TabIndex = 0;
            // 
            // groupBoxPreview
            // 
            this.groupBoxPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxPreview.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.groupBoxPreview.Location = new System.Drawing.Point(3, 3);
            this.groupBoxPreview.Name = "groupBoxPreview";
            this.groupBoxPreview.Size = new System.Drawing.Size(332, 274);
            this.groupBoxPreview.TabIndex = 0;
            this.groupBoxPreview.TabStop = false;
            this.groupBoxPreview.Tag = "General_Preview";
            this.groupBoxPreview.Text = "Preview";
            // 
            // OpenProjectPreviewDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CustomTableLayoutPanel);
            this.Name = "OpenProjectPreviewDialog";
            this.Size = new System.Drawing.Size(338, 610);
            this.CustomTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanel;
        private System.Windows.Forms.GroupBox groupBoxPreview;
    }
}
