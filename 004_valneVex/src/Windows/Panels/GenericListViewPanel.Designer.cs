namespace valneVex.Windows.Panels
{
	partial class GenericListViewPanel
	{
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// CustomTableLayoutPanelContent
		/// </summary>
		protected valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelContent;

		/// <summary>
		/// radioButtonShow
		/// </summary>
		protected System.Windows.Forms.RadioButton radioButtonShow;

		/// <summary>
		/// groupBoxData
		/// </summary>
		protected System.Windows.Forms.GroupBox groupBoxData;

		/// <summary>
		/// CustomTableLayoutPanelData
		/// </summary>
		protected valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelData;

		/// <summary>
		/// listViewData
		/// </summary>
		protected System.Windows.Forms.ListView listViewData;

		/// <summary>
		/// CustomTableLayoutPanelControls
		/// </summary>
		protected valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelControls;

		/// <summary>
		/// buttonAdd
		/// </summary>
		protected System.Windows.Forms.Button buttonAdd;

		/// <summary>
		/// checkBoxAddImmediatley
		/// </summary>
		protected System.Windows.Forms.CheckBox checkBoxAddImmediatley;

		/// <summary>
		/// InitializeComponent
		/// </summary>
		private void InitializeComponent()
		{
			this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
			this.radioButtonShow = new System.Windows.Forms.RadioButton();
			this.groupBoxData = new System.Windows.Forms.GroupBox();
			this.CustomTableLayoutPanelData = new valneVex.Components.CustomTableLayoutPanel();
			this.listViewData = new System.Windows.Forms.ListView();
			this.CustomTableLayoutPanelControls = new valneVex.Components.CustomTableLayoutPanel();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.checkBoxAddImmediatley = new System.Windows.Forms.CheckBox();
			this.CustomTableLayoutPanelControls.SuspendLayout();
			this.CustomTableLayoutPanelData.SuspendLayout();
			this.CustomTableLayoutPanelContent.SuspendLayout();
			this.SuspendLayout();
			this.CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CustomTableLayoutPanelContent.ColumnCount = 1;
			this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanelContent.Controls.Add(this.radioButtonShow, 0, 0);
			this.CustomTableLayoutPanelContent.Controls.Add(this.groupBoxData, 0, 1);
			this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
			this.CustomTableLayoutPanelContent.RowCount = 2;
			this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanelContent.TabIndex = 4;
			this.radioButtonShow.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.radioButtonShow.AutoSize = true;
			this.radioButtonShow.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.radioButtonShow.Name = "radioButtonShow";
			this.radioButtonShow.TabIndex = 20;
			this.radioButtonShow.TabStop = true;
			this.radioButtonShow.Tag = "...";
			this.radioButtonShow.Text = "Show";
			this.radioButtonShow.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.radioButtonShow.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButtonShow.Click += new System.EventHandler(this.radioButtonShow_Click);
			this.groupBoxData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxData.Controls.Add(this.CustomTableLayoutPanelData);
			this.groupBoxData.Name = "groupBoxData";
			this.groupBoxData.TabIndex = 2;
			this.groupBoxData.TabStop = false;
			this.groupBoxData.Tag = "General_Data";
			this.groupBoxData.Text = "Data";
			this.CustomTableLayoutPanelData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CustomTableLayoutPanelData.ColumnCount = 1;
			this.CustomTableLayoutPanelData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanelData.Controls.Add(this.listViewData, 0, 0);
			this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelControls, 0, 1);
			this.CustomTableLayoutPanelData.Name = "CustomTableLayoutPanelData";
			this.CustomTableLayoutPanelData.RowCount = 2;
			this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.CustomTableLayoutPanelData.TabIndex = 4;
			this.listViewData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewData.Name = "listViewData";
			this.listViewData.TabIndex = 15;
			this.CustomTableLayoutPanelControls.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CustomTableLayoutPanelControls.ColumnCount = 2;
			this.CustomTableLayoutPanelControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
			this.CustomTableLayoutPanelControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanelControls.Controls.Add(this.buttonAdd, 0, 0);
			this.CustomTableLayoutPanelControls.Controls.Add(this.checkBoxAddImmediatley, 1, 0);
			this.CustomTableLayoutPanelControls.Name = "CustomTableLayoutPanelControls";
			this.CustomTableLayoutPanelControls.RowCount = 2;
			this.CustomTableLayoutPanelControls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.CustomTableLayoutPanelControls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanelControls.TabIndex = 4;
			this.buttonAdd.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Tag = "...";
			this.buttonAdd.Text = "Add dataset";
			this.buttonAdd.TabIndex = 2;
			this.buttonAdd.UseVisualStyleBackColor = true;
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			landaRex.ControlUtil.SetControlToFixedSize(this.buttonAdd, Globals.StandardDialogButtonSize);
			this.checkBoxAddImmediatley.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.checkBoxAddImmediatley.AutoSize = true;
			this.checkBoxAddImmediatley.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.checkBoxAddImmediatley.Margin = new System.Windows.Forms.Padding(0);
			this.checkBoxAddImmediatley.Name = "checkBoxAddImmediatley";
			this.checkBoxAddImmediatley.TabIndex = 3;
			this.checkBoxAddImmediatley.Tag = "...";
			this.checkBoxAddImmediatley.Text = "Add immediately";
			this.checkBoxAddImmediatley.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.checkBoxAddImmediatley.UseVisualStyleBackColor = true;
			this.checkBoxAddImmediatley.CheckedChanged += new System.EventHandler(this.checkBoxAddImmediatley_CheckedChanged);
			this.Dock = System.Windows.Forms.DockStyle.Fill;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "GenericListViewPanel";
			this.Controls.Add(this.CustomTableLayoutPanelContent);
			this.CustomTableLayoutPanelControls.ResumeLayout(false);
			this.CustomTableLayoutPanelData.ResumeLayout(false);
			this.CustomTableLayoutPanelContent.ResumeLayout(false);
			this.ResumeLayout(false);
		}

	}
}
