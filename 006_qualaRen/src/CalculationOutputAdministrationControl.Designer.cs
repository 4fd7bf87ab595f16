namespace qualaRen
{
    partial class CalculationOutputAdministrationControl
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
            this.splitContainerContent = new valneVex.Components.CustomSplitContainer();
            this.dataGridViewCalculationOverview = new valneVex.Components.OptimizedDataGridView();
            this.columnCalculationID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnStatus = new System.Windows.Forms.DataGridViewImageColumn();
            this.columnCancel = new System.Windows.Forms.DataGridViewButtonColumn();
            this.CustomTableLayoutPanelContent.SuspendLayout();
            this.splitContainerContent.Panel1.SuspendLayout();
            this.splitContainerContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCalculationOverview)).BeginInit();
            this.SuspendLayout();
            // 
            // CustomTableLayoutPanelContent
            // 
            this.CustomTableLayoutPanelContent.ColumnCount = 1;
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.Controls.Add(this.splitContainerContent, 0, 0);
            this.CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContent.Location = new System.Drawing.Point(0, 0);
            this.CustomTableLayoutPanelContent.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
            this.CustomTableLayoutPanelContent.RowCount = 1;
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.CustomTableLayoutPanelContent.Size = new System.Drawing.Size(712, 308);
            this.CustomTableLayoutPanelContent.TabIndex = 0;
            // 
            // splitContainerContent
            // 
            this.splitContainerContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerContent.Location = new System.Drawing.Point(0, 0);
            this.splitContainerContent.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainerContent.Name = "splitContainerContent";
            this.splitContainerContent.Panel1.Controls.Add(this.dataGridViewCalculationOverview);
            this.splitContainerContent.Size = new System.Drawing.Size(712, 308);
            this.splitContainerContent.SplitterDistance = 238;
            this.splitContainerContent.TabIndex = 1;
            // 
            // dataGridViewCalculationOverview
            // 
            this.dataGridViewCalculationOverview.AllowUserToAddRows = false;
            this.dataGridViewCalculationOverview.AllowUserToDeleteRows = false;
            this.dataGridViewCalculationOverview.AllowUserToResizeColumns = false;
            this.dataGridViewCalculationOverview.AllowUserToResizeRows = false;
            this.dataGridViewCalculationOverview.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewCalculationOverview.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnCalculationID,
            this.ColumnStatus,
            this.columnCancel});
            this.dataGridViewCalculationOverview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewCalculationOverview.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewCalculationOverview.MultiSelect = false;
            this.dataGridViewCalculationOverview.Name = "dataGridViewCalculationOverview";
            this.dataGridViewCalculationOverview.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewCalculationOverview.Size = new System.Drawing.Size(238, 308);
            this.dataGridViewCalculationOverview.TabIndex = 0;
            this.dataGridViewCalculationOverview.SelectionChanged += new System.EventHandler(this.dataGridViewCalculationOverview_SelectionChanged);
            this.dataGridViewCalculationOverview.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewCalculationOverview_CellContentClick);
            // 
            // columnCalculationID
            // 
            this.columnCalculationID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnCalculationID.HeaderText = "Calculation ID";
            this.columnCalculationID.Name = "columnCalculationID";
            this.columnCalculationID.ReadOnly = true;
            // 
            // ColumnStatus
            // 
            this.ColumnStatus.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.ColumnStatus.HeaderText = "Status";
            this.ColumnStatus.Name = "ColumnStatus";
            this.ColumnStatus.ReadOnly = true;
            this.ColumnStatus.Width = 43;
            // 
            // columnCancel
            // 
            this.columnCancel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.columnCancel.HeaderText = "Cancel";
            this.columnCancel.Name = "columnCancel";
            this.columnCancel.Text = "";
            this.columnCancel.Width = 46;
            // 
            // CalculationOutputAdministrationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CustomTableLayoutPanelContent);
            this.Name = "CalculationOutputAdministrationControl";
            this.Size = new System.Drawing.Size(712, 308);
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            this.splitContainerContent.Panel1.ResumeLayout(false);
            this.splitContainerContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCalculationOverview)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelContent;
        private valneVex.Components.OptimizedDataGridView dataGridViewCalculationOverview;
        private valneVex.Components.CustomSplitContainer splitContainerContent;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCalculationID;
        private System.Windows.Forms.DataGridViewImageColumn ColumnStatus;
        private System.Windows.Forms.DataGridViewButtonColumn columnCancel;
    }
}
