namespace qualaRen.Settings.Panels
{
	partial class BlankAdminSavedBlankSettingsPanel
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
			this.checkBoxActivateBlankSaving = new System.Windows.Forms.CheckBox();
			this.panelBlankSavingSettings = new System.Windows.Forms.Panel();
			this.CustomTableLayoutPanelBlankSavingSettings = new valneVex.Components.CustomTableLayoutPanel();
			this.labelDisplayedBlankData = new System.Windows.Forms.Label();
			this.groupBoxData = new System.Windows.Forms.GroupBox();
			this.CustomTableLayoutPanelData = new valneVex.Components.CustomTableLayoutPanel();
			this.labelBlankType = new System.Windows.Forms.Label();
			this.labelMaterial = new System.Windows.Forms.Label();
			this.checkBoxDataBlankType = new System.Windows.Forms.CheckBox();
			this.checkBoxDataMaterial = new System.Windows.Forms.CheckBox();
			this.checkBoxDataColor = new System.Windows.Forms.CheckBox();
			this.labelColor = new System.Windows.Forms.Label();
			this.labelHeight = new System.Windows.Forms.Label();
			this.checkBoxDataHeight = new System.Windows.Forms.CheckBox();
			this.labelFixture = new System.Windows.Forms.Label();
			this.checkBoxFixture = new System.Windows.Forms.CheckBox();
			this.labelMachine = new System.Windows.Forms.Label();
			this.checkBoxMachine = new System.Windows.Forms.CheckBox();
			this.checkBoxFilterSelection = new System.Windows.Forms.CheckBox();
			this.groupBoxFilters = new System.Windows.Forms.GroupBox();
			this.CustomTableLayoutPanelFilters = new valneVex.Components.CustomTableLayoutPanel();
			this.labelFilterColor = new System.Windows.Forms.Label();
			this.checkBoxFiltersColor = new System.Windows.Forms.CheckBox();
			this.labelFilterMaterial = new System.Windows.Forms.Label();
			this.labelFilterBlanktype = new System.Windows.Forms.Label();
			this.checkBoxFiltersBlanktype = new System.Windows.Forms.CheckBox();
			this.checkBoxFiltersMaterial = new System.Windows.Forms.CheckBox();
			this.labelFilterHeight = new System.Windows.Forms.Label();
			this.checkBoxFiltersHeight = new System.Windows.Forms.CheckBox();
			this.labelFilterName = new System.Windows.Forms.Label();
			this.checkBoxFiltersName = new System.Windows.Forms.CheckBox();
			this.labelFilterEmptyBlanks = new System.Windows.Forms.Label();
			this.checkBoxFiltersEmptyBlanks = new System.Windows.Forms.CheckBox();
			this.labelName = new System.Windows.Forms.Label();
			this.panelContent.SuspendLayout();
			this.CustomTableLayoutPanelContent.SuspendLayout();
			this.panelBlankSavingSettings.SuspendLayout();
			this.CustomTableLayoutPanelBlankSavingSettings.SuspendLayout();
			this.groupBoxData.SuspendLayout();
			this.CustomTableLayoutPanelData.SuspendLayout();
			this.groupBoxFilters.SuspendLayout();
			this.CustomTableLayoutPanelFilters.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelContent
			// 
			this.panelContent.Controls.Add( this.CustomTableLayoutPanelContent );
			this.panelContent.Size = new System.Drawing.Size( 350, 545 );
									// 
			// CustomTableLayoutPanelContent
			// 
			this.CustomTableLayoutPanelContent.ColumnCount = 1;
			this.CustomTableLayoutPanelContent.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
			this.CustomTableLayoutPanelContent.Controls.Add( this.checkBoxActivateBlankSaving, 0, 0 );
			this.CustomTableLayoutPanelContent.Controls.Add( this.panelBlankSavingSettings, 0, 1 );
			this.CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CustomTableLayoutPanelContent.Location = new System.Drawing.Point( 0, 0 );
			this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
			this.CustomTableLayoutPanelContent.RowCount = 2;
			this.CustomTableLayoutPanelContent.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 40F ) );
			this.CustomTableLayoutPanelContent.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
			this.CustomTableLayoutPanelContent.Size = new System.Drawing.Size( 350, 545 );
			this.CustomTableLayoutPanelContent.TabIndex = 0;
			// 
			// checkBoxActivateBlankSaving
			// 
			this.checkBoxActivateBlankSaving.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.checkBoxActivateBlankSaving.AutoSize = true;
			this.checkBoxActivateBlankSaving.Font = landaRex.ObjectCache.GetFont( "Microsoft Sans Serif", 8.25F, ( ( System.Drawing.FontStyle )( ( System.Drawing.FontStyle.Bold ) ) ), System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.checkBoxActivateBlankSaving.Location = new System.Drawing.Point( 3, 11 );
			this.checkBoxActivateBlankSaving.Name = "checkBoxActivateBlankSaving";
			this.checkBoxActivateBlankSaving.Size = new System.Drawing.Size( 344, 17 );
			this.checkBoxActivateBlankSaving.TabIndex = 0;
			this.checkBoxActivateBlankSaving.Tag = "Form_Settings_BlankAdmin_SavedBlanks_Activate";
			this.checkBoxActivateBlankSaving.Text = "Activate blank saving and reuse";
			this.checkBoxActivateBlankSaving.UseVisualStyleBackColor = true;
			this.checkBoxActivateBlankSaving.CheckedChanged += new System.EventHandler( this.checkBoxActivateBlankSaving_CheckedChanged );
			// 
			// panelBlankSavingSettings
			// 
			this.panelBlankSavingSettings.Controls.Add( this.CustomTableLayoutPanelBlankSavingSettings );
			this.panelBlankSavingSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelBlankSavingSettings.Enabled = false;
			this.panelBlankSavingSettings.Location = new System.Drawing.Point( 0, 40 );
			this.panelBlankSavingSettings.Margin = new System.Windows.Forms.Padding( 0 );
			this.panelBlankSavingSettings.Padding = new System.Windows.Forms.Padding( 0 );
			this.panelBlankSavingSettings.Name = "panelBlankSavingSettings";
			this.panelBlankSavingSettings.Size = new System.Drawing.Size( 350, 505 );
			this.panelBlankSavingSettings.TabIndex = 1;
											// 
			// CustomTableLayoutPanelBlankSavingSettings
			// 
			this.CustomTableLayoutPanelBlankSavingSettings.ColumnCount = 1;
			this.CustomTableLayoutPanelBlankSavingSettings.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
			this.CustomTableLayoutPanelBlankSavingSettings.Controls.Add( this.labelDisplayedBlankData, 0, 0 );
			this.CustomTableLayoutPanelBlankSavingSettings.Controls.Add( this.groupBoxData, 0, 1 );
			this.CustomTableLayoutPanelBlankSavingSettings.Controls.Add( this.checkBoxFilterSelection, 0, 2 );
			this.CustomTableLayoutPanelBlankSavingSettings.Controls.Add( this.groupBoxFilters, 0, 3 );
			this.CustomTableLayoutPanelBlankSavingSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CustomTableLayoutPanelBlankSavingSettings.Location = new System.Drawing.Point( 0, 0 );
			this.CustomTableLayoutPanelBlankSavingSettings.Margin = new System.Windows.Forms.Padding( 0 );
			this.CustomTableLayoutPanelBlankSavingSettings.Name = "CustomTableLayoutPanelBlankSavingSettings";
			this.CustomTableLayoutPanelBlankSavingSettings.RowCount = 5;
			this.CustomTableLayoutPanelBlankSavingSettings.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 40F ) );
			this.CustomTableLayoutPanelBlankSavingSettings.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 220F ) );
			this.CustomTableLayoutPanelBlankSavingSettings.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 40F ) );
			this.CustomTableLayoutPanelBlankSavingSettings.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 167F ) );
			this.CustomTableLayoutPanelBlankSavingSettings.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
			this.CustomTableLayoutPanelBlankSavingSettings.Size = new System.Drawing.Size( 350, 505 );
			this.CustomTableLayoutPanelBlankSavingSettings.TabIndex = 0;
			// 
			// labelDisplayedBlankData
			// 
			this.labelDisplayedBlankData.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.labelDisplayedBlankData.AutoSize = true;
			this.labelDisplayedBlankData.Font = landaRex.ObjectCache.GetFont( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.labelDisplayedBlankData.Location = new System.Drawing.Point( 3, 23 );
			this.labelDisplayedBlankData.Name = "labelDisplayedBlankData";
			this.labelDisplayedBlankData.Size = new System.Drawing.Size( 344, 13 );
			this.labelDisplayedBlankData.TabIndex = 0;
			this.labelDisplayedBlankData.Tag = "Form_Settings_BlankAdmin_SavedBlanks_Display";
			this.labelDisplayedBlankData.Text = "Displayed used blank data";
			// 
			// groupBoxData
			// 
			this.groupBoxData.Controls.Add( this.CustomTableLayoutPanelData );
			this.groupBoxData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxData.Location = new System.Drawing.Point( 3, 63 );
			this.groupBoxData.Name = "groupBoxData";
			this.groupBoxData.Size = new System.Drawing.Size( 344, 214 );
			this.groupBoxData.TabIndex = 2;
			this.groupBoxData.TabStop = false;
			this.groupBoxData.Tag = "General_Data";
			this.groupBoxData.Text = "Data";
			// 
			// CustomTableLayoutPanelData
			// 
			this.CustomTableLayoutPanelData.ColumnCount = 2;
			this.CustomTableLayoutPanelData.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Absolute, 28F ) );
			this.CustomTableLayoutPanelData.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
			this.CustomTableLayoutPanelData.Controls.Add( this.labelBlankType, 1, 0 );
			this.CustomTableLayoutPanelData.Controls.Add( this.labelMaterial, 1, 1 );
			this.CustomTableLayoutPanelData.Controls.Add( this.checkBoxDataBlankType, 0, 0 );
			this.CustomTableLayoutPanelData.Controls.Add( this.checkBoxDataMaterial, 0, 1 );
			this.CustomTableLayoutPanelData.Controls.Add( this.checkBoxDataColor, 0, 2 );
			this.CustomTableLayoutPanelData.Controls.Add( this.labelColor, 1, 2 );
			this.CustomTableLayoutPanelData.Controls.Add( this.labelHeight, 1, 3 );
			this.CustomTableLayoutPanelData.Controls.Add( this.checkBoxDataHeight, 0, 3 );
			this.CustomTableLayoutPanelData.Controls.Add( this.labelMachine, 1, 4 );
			this.CustomTableLayoutPanelData.Controls.Add( this.checkBoxMachine, 0, 4 );
			this.CustomTableLayoutPanelData.Controls.Add( this.labelFixture, 1, 5 );
			this.CustomTableLayoutPanelData.Controls.Add( this.checkBoxFixture, 0, 5 );
			this.CustomTableLayoutPanelData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CustomTableLayoutPanelData.Location = new System.Drawing.Point( 3, 19 );
			this.CustomTableLayoutPanelData.Name = "CustomTableLayoutPanelData";
			this.CustomTableLayoutPanelData.RowCount = 7;
			this.CustomTableLayoutPanelData.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 32F ) );
			this.CustomTableLayoutPanelData.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 32F ) );
			this.CustomTableLayoutPanelData.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 32F ) );
			this.CustomTableLayoutPanelData.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 32F ) );
			this.CustomTableLayoutPanelData.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 32F ) );
			this.CustomTableLayoutPanelData.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 32F ) );
			this.CustomTableLayoutPanelData.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
			this.CustomTableLayoutPanelData.Size = new System.Drawing.Size( 338, 192 );
			this.CustomTableLayoutPanelData.TabIndex = 0;
			// 
			// labelBlankType
			// 
			this.labelBlankType.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.labelBlankType.AutoSize = true;
			this.labelBlankType.Font = landaRex.ObjectCache.GetFont( "Microsoft Sans Serif", 8.25F, ( ( System.Drawing.FontStyle )( ( System.Drawing.FontStyle.Regular ) ) ), System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.labelBlankType.Location = new System.Drawing.Point( 3, 9 );
			this.labelBlankType.Name = "labelBlankType";
			this.labelBlankType.Size = new System.Drawing.Size( 157, 13 );
			this.labelBlankType.TabIndex = 0;
			this.labelBlankType.Tag = "Form_Settings_Blank_Type";
			this.labelBlankType.Text = "Blank type";
			// 
			// labelMaterial
			// 
			this.labelMaterial.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.labelMaterial.AutoSize = true;
			this.labelMaterial.Font = landaRex.ObjectCache.GetFont( "Microsoft Sans Serif", 8.25F, ( ( System.Drawing.FontStyle )( ( System.Drawing.FontStyle.Regular ) ) ), System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.labelMaterial.Location = new System.Drawing.Point( 3, 40 );
			this.labelMaterial.Name = "labelMaterial";
			this.labelMaterial.Size = new System.Drawing.Size( 157, 13 );
			this.labelMaterial.TabIndex = 1;
			this.labelMaterial.Tag = "General_Material";
			this.labelMaterial.Text = "Material";
			// 
			// checkBoxDataBlankType
			// 
			this.checkBoxDataBlankType.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.checkBoxDataBlankType.AutoSize = true;
			this.checkBoxDataBlankType.Location = new System.Drawing.Point( 166, 8 );
			this.checkBoxDataBlankType.Name = "checkBoxDataBlankType";
			this.checkBoxDataBlankType.Size = new System.Drawing.Size( 169, 14 );
			this.checkBoxDataBlankType.TabIndex = 7;
			this.checkBoxDataBlankType.UseVisualStyleBackColor = true;
			// 
			// checkBoxDataMaterial
			// 
			this.checkBoxDataMaterial.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.checkBoxDataMaterial.AutoSize = true;
			this.checkBoxDataMaterial.Location = new System.Drawing.Point( 166, 39 );
			this.checkBoxDataMaterial.Name = "checkBoxDataMaterial";
			this.checkBoxDataMaterial.Size = new System.Drawing.Size( 169, 14 );
			this.checkBoxDataMaterial.TabIndex = 8;
			this.checkBoxDataMaterial.UseVisualStyleBackColor = true;
			// 
			// checkBoxDataColor
			// 
			this.checkBoxDataColor.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.checkBoxDataColor.AutoSize = true;
			this.checkBoxDataColor.Location = new System.Drawing.Point( 166, 70 );
			this.checkBoxDataColor.Name = "checkBoxDataColor";
			this.checkBoxDataColor.Size = new System.Drawing.Size( 169, 14 );
			this.checkBoxDataColor.TabIndex = 9;
			this.checkBoxDataColor.UseVisualStyleBackColor = true;
			// 
			// labelColor
			// 
			this.labelColor.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.labelColor.AutoSize = true;
			this.labelColor.Location = new System.Drawing.Point( 3, 70 );
			this.labelColor.Name = "labelColor";
			this.labelColor.Size = new System.Drawing.Size( 36, 15 );
			this.labelColor.TabIndex = 11;
			this.labelColor.Tag = "General_Color";
			this.labelColor.Text = "Color";
			// 
			// labelHeight
			// 
			this.labelHeight.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.labelHeight.AutoSize = true;
			this.labelHeight.Location = new System.Drawing.Point( 3, 101 );
			this.labelHeight.Name = "labelHeight";
			this.labelHeight.Size = new System.Drawing.Size( 157, 15 );
			this.labelHeight.TabIndex = 12;
			this.labelHeight.Tag = "Math_Height";
			this.labelHeight.Text = "Height";
			// 
			// checkBoxDataHeight
			// 
			this.checkBoxDataHeight.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.checkBoxDataHeight.AutoSize = true;
			this.checkBoxDataHeight.Location = new System.Drawing.Point( 166, 101 );
			this.checkBoxDataHeight.Name = "checkBoxDataHeight";
			this.checkBoxDataHeight.Size = new System.Drawing.Size( 169, 14 );
			this.checkBoxDataHeight.TabIndex = 13;
			this.checkBoxDataHeight.UseVisualStyleBackColor = true;
			// 
			// labelMachine
			// 
			this.labelMachine.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.labelMachine.AutoSize = true;
			this.labelMachine.Location = new System.Drawing.Point( 3, 101 );
			this.labelMachine.Name = "labelMachine";
			this.labelMachine.Size = new System.Drawing.Size( 157, 15 );
			this.labelMachine.TabIndex = 12;
			this.labelMachine.Tag = "Milling_Machine";
			this.labelMachine.Text = "Machine";
			// 
			// checkBoxMachine
			// 
			this.checkBoxMachine.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.checkBoxMachine.AutoSize = true;
			this.checkBoxMachine.Location = new System.Drawing.Point( 166, 101 );
			this.checkBoxMachine.Name = "checkBoxMachine";
			this.checkBoxMachine.Size = new System.Drawing.Size( 169, 14 );
			this.checkBoxMachine.TabIndex = 13;
			this.checkBoxMachine.UseVisualStyleBackColor = true;
			// 
			// labelFixture
			// 
			this.labelFixture.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.labelFixture.AutoSize = true;
			this.labelFixture.Location = new System.Drawing.Point( 3, 101 );
			this.labelFixture.Name = "labelFixture";
			this.labelFixture.Size = new System.Drawing.Size( 157, 15 );
			this.labelFixture.TabIndex = 12;
			this.labelFixture.Tag = "Milling_Fixture";
			this.labelFixture.Text = "Fixture";
			// 
			// checkBoxFixture
			// 
			this.checkBoxFixture.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.checkBoxFixture.AutoSize = true;
			this.checkBoxFixture.Location = new System.Drawing.Point( 166, 101 );
			this.checkBoxFixture.Name = "checkBoxFixture";
			this.checkBoxFixture.Size = new System.Drawing.Size( 169, 14 );
			this.checkBoxFixture.TabIndex = 13;
			this.checkBoxFixture.UseVisualStyleBackColor = true;
			// 
			// checkBoxFilterSelection
			// 
			this.checkBoxFilterSelection.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.checkBoxFilterSelection.AutoSize = true;
			this.checkBoxFilterSelection.Font = landaRex.ObjectCache.GetFont( "Microsoft Sans Serif", 8.25F, ( ( System.Drawing.FontStyle )( ( System.Drawing.FontStyle.Bold ) ) ), System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.checkBoxFilterSelection.Location = new System.Drawing.Point( 3, 291 );
			this.checkBoxFilterSelection.Name = "checkBoxFilterSelection";
			this.checkBoxFilterSelection.Size = new System.Drawing.Size( 344, 17 );
			this.checkBoxFilterSelection.TabIndex = 4;
			this.checkBoxFilterSelection.Tag = "Form_Settings_BlankAdmin_NewBlanks_Filter";
			this.checkBoxFilterSelection.Text = "Filter blank type selection";
			this.checkBoxFilterSelection.UseVisualStyleBackColor = true;
			this.checkBoxFilterSelection.CheckedChanged += new System.EventHandler( this.checkBoxFilterSelection_CheckedChanged );
			// 
			// groupBoxFilters
			// 
			this.groupBoxFilters.Controls.Add( this.CustomTableLayoutPanelFilters );
			this.groupBoxFilters.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxFilters.Enabled = false;
			this.groupBoxFilters.Location = new System.Drawing.Point( 3, 323 );
			this.groupBoxFilters.Name = "groupBoxFilters";
			this.groupBoxFilters.Size = new System.Drawing.Size( 344, 161 );
			this.groupBoxFilters.TabIndex = 5;
			this.groupBoxFilters.TabStop = false;
			this.groupBoxFilters.Tag = "General_Filters";
			this.groupBoxFilters.Text = "Filters";
			// 
			// CustomTableLayoutPanelFilters
			// 
			this.CustomTableLayoutPanelFilters.ColumnCount = 2;
			this.CustomTableLayoutPanelFilters.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Absolute, 28F ) );
			this.CustomTableLayoutPanelFilters.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
			this.CustomTableLayoutPanelFilters.Controls.Add( this.checkBoxFiltersBlanktype, 0, 0 );
			this.CustomTableLayoutPanelFilters.Controls.Add( this.labelFilterBlanktype, 1, 0 );
			this.CustomTableLayoutPanelFilters.Controls.Add( this.checkBoxFiltersMaterial, 0, 1 );
			this.CustomTableLayoutPanelFilters.Controls.Add( this.labelFilterMaterial, 1, 1 );
			this.CustomTableLayoutPanelFilters.Controls.Add( this.checkBoxFiltersColor, 0, 2 );
			this.CustomTableLayoutPanelFilters.Controls.Add( this.labelFilterColor, 1, 2 );
			this.CustomTableLayoutPanelFilters.Controls.Add( this.checkBoxFiltersHeight, 0, 3 );
			this.CustomTableLayoutPanelFilters.Controls.Add( this.labelFilterHeight, 1, 3 );
			this.CustomTableLayoutPanelFilters.Controls.Add( this.checkBoxFiltersName, 0, 4 );
			this.CustomTableLayoutPanelFilters.Controls.Add( this.labelFilterName, 1, 4 );
			this.CustomTableLayoutPanelFilters.Controls.Add( this.checkBoxFiltersEmptyBlanks, 0, 5 );
			this.CustomTableLayoutPanelFilters.Controls.Add( this.labelFilterEmptyBlanks, 1, 5 );
			this.CustomTableLayoutPanelFilters.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CustomTableLayoutPanelFilters.Location = new System.Drawing.Point( 3, 19 );
			this.CustomTableLayoutPanelFilters.Name = "CustomTableLayoutPanelFilters";
			this.CustomTableLayoutPanelFilters.RowCount = 7;
			this.CustomTableLayoutPanelFilters.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 32F ) );
			this.CustomTableLayoutPanelFilters.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 32F ) );
			this.CustomTableLayoutPanelFilters.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 32F ) );
			this.CustomTableLayoutPanelFilters.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 32F ) );
			this.CustomTableLayoutPanelFilters.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 32F ) );
			this.CustomTableLayoutPanelFilters.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 32F ) );
			this.CustomTableLayoutPanelFilters.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
			this.CustomTableLayoutPanelFilters.Size = new System.Drawing.Size( 338, 139 );
			this.CustomTableLayoutPanelFilters.TabIndex = 0;
			// 
			// labelFilterColor
			// 
			this.labelFilterColor.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.labelFilterColor.AutoSize = true;
			this.labelFilterColor.Location = new System.Drawing.Point( 3, 70 );
			this.labelFilterColor.Name = "labelFilterColor";
			this.labelFilterColor.Size = new System.Drawing.Size( 157, 15 );
			this.labelFilterColor.TabIndex = 10;
			this.labelFilterColor.Tag = "General_Color";
			this.labelFilterColor.Text = "Color";
			// 
			// checkBoxFiltersColor
			// 
			this.checkBoxFiltersColor.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.checkBoxFiltersColor.AutoSize = true;
			this.checkBoxFiltersColor.Location = new System.Drawing.Point( 166, 70 );
			this.checkBoxFiltersColor.Name = "checkBoxFiltersColor";
			this.checkBoxFiltersColor.Size = new System.Drawing.Size( 169, 14 );
			this.checkBoxFiltersColor.TabIndex = 11;
			this.checkBoxFiltersColor.UseVisualStyleBackColor = true;
			// 
			// labelFilterName
			// 
			this.labelFilterName.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.labelFilterName.AutoSize = true;
			this.labelFilterName.Location = new System.Drawing.Point( 3, 70 );
			this.labelFilterName.Name = "labelFilterName";
			this.labelFilterName.Size = new System.Drawing.Size( 157, 15 );
			this.labelFilterName.TabIndex = 10;
			this.labelFilterName.Tag = "General_Name";
			this.labelFilterName.Text = "Name";
			// 
			// checkBoxFiltersName
			// 
			this.checkBoxFiltersName.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.checkBoxFiltersName.AutoSize = true;
			this.checkBoxFiltersName.Location = new System.Drawing.Point( 166, 70 );
			this.checkBoxFiltersName.Name = "checkBoxFiltersName";
			this.checkBoxFiltersName.Size = new System.Drawing.Size( 169, 14 );
			this.checkBoxFiltersName.TabIndex = 11;
			this.checkBoxFiltersName.UseVisualStyleBackColor = true;
			// 
			// labelFilterEmptyBlanks
			// 
			this.labelFilterEmptyBlanks.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.labelFilterEmptyBlanks.AutoSize = true;
			this.labelFilterEmptyBlanks.Location = new System.Drawing.Point( 3, 70 );
			this.labelFilterEmptyBlanks.Name = "labelFilterEmptyBlanks";
			this.labelFilterEmptyBlanks.Size = new System.Drawing.Size( 157, 15 );
			this.labelFilterEmptyBlanks.TabIndex = 10;
			this.labelFilterEmptyBlanks.Tag = "Form_Dialog_LoadBlank_EmptyBlanks";
			this.labelFilterEmptyBlanks.Text = "Show empty blanks";
			// 
			// checkBoxFiltersEmptyBlanks
			// 
			this.checkBoxFiltersEmptyBlanks.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.checkBoxFiltersEmptyBlanks.AutoSize = true;
			this.checkBoxFiltersEmptyBlanks.Location = new System.Drawing.Point( 166, 70 );
			this.checkBoxFiltersEmptyBlanks.Name = "checkBoxFiltersEmptyBlanks";
			this.checkBoxFiltersEmptyBlanks.Size = new System.Drawing.Size( 169, 14 );
			this.checkBoxFiltersEmptyBlanks.TabIndex = 11;
			this.checkBoxFiltersEmptyBlanks.UseVisualStyleBackColor = true;
			// 
			// labelFilterMaterial
			// 
			this.labelFilterMaterial.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.labelFilterMaterial.AutoSize = true;
			this.labelFilterMaterial.Font = landaRex.ObjectCache.GetFont( "Microsoft Sans Serif", 8.25F, ( ( System.Drawing.FontStyle )( ( System.Drawing.FontStyle.Regular ) ) ), System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.labelFilterMaterial.Location = new System.Drawing.Point( 3, 40 );
			this.labelFilterMaterial.Name = "labelFilterMaterial";
			this.labelFilterMaterial.Size = new System.Drawing.Size( 157, 13 );
			this.labelFilterMaterial.TabIndex = 4;
			this.labelFilterMaterial.Tag = "General_Material";
			this.labelFilterMaterial.Text = "Material";
			// 
			// labelFilterBlanktype
			// 
			this.labelFilterBlanktype.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.labelFilterBlanktype.AutoSize = true;
			this.labelFilterBlanktype.Font = landaRex.ObjectCache.GetFont( "Microsoft Sans Serif", 8.25F, ( ( System.Drawing.FontStyle )( ( System.Drawing.FontStyle.Regular ) ) ), System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.labelFilterBlanktype.Location = new System.Drawing.Point( 3, 9 );
			this.labelFilterBlanktype.Name = "labelFilterBlanktype";
			this.labelFilterBlanktype.Size = new System.Drawing.Size( 157, 13 );
			this.labelFilterBlanktype.TabIndex = 6;
			this.labelFilterBlanktype.Tag = "Form_Settings_Blank_Type";
			this.labelFilterBlanktype.Text = "Blank type";
			// 
			// checkBoxFiltersBlanktype
			// 
			this.checkBoxFiltersBlanktype.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.checkBoxFiltersBlanktype.AutoSize = true;
			this.checkBoxFiltersBlanktype.Font = landaRex.ObjectCache.GetFont( "Microsoft Sans Serif", 8.25F, ( ( System.Drawing.FontStyle )( ( System.Drawing.FontStyle.Bold ) ) ), System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.checkBoxFiltersBlanktype.Location = new System.Drawing.Point( 166, 8 );
			this.checkBoxFiltersBlanktype.Name = "checkBoxFiltersBlanktype";
			this.checkBoxFiltersBlanktype.Size = new System.Drawing.Size( 169, 14 );
			this.checkBoxFiltersBlanktype.TabIndex = 9;
			this.checkBoxFiltersBlanktype.Tag = "";
			this.checkBoxFiltersBlanktype.UseVisualStyleBackColor = true;
			// 
			// checkBoxFiltersMaterial
			// 
			this.checkBoxFiltersMaterial.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.checkBoxFiltersMaterial.AutoSize = true;
			this.checkBoxFiltersMaterial.Font = landaRex.ObjectCache.GetFont( "Microsoft Sans Serif", 8.25F, ( ( System.Drawing.FontStyle )( ( System.Drawing.FontStyle.Bold ) ) ), System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.checkBoxFiltersMaterial.Location = new System.Drawing.Point( 166, 39 );
			this.checkBoxFiltersMaterial.Name = "checkBoxFiltersMaterial";
			this.checkBoxFiltersMaterial.Size = new System.Drawing.Size( 169, 14 );
			this.checkBoxFiltersMaterial.TabIndex = 7;
			this.checkBoxFiltersMaterial.Tag = "";
			this.checkBoxFiltersMaterial.UseVisualStyleBackColor = true;
			// 
			// labelFilterHeight
			// 
			this.labelFilterHeight.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.labelFilterHeight.AutoSize = true;
			this.labelFilterHeight.Location = new System.Drawing.Point( 3, 101 );
			this.labelFilterHeight.Name = "labelFilterHeight";
			this.labelFilterHeight.Size = new System.Drawing.Size( 157, 15 );
			this.labelFilterHeight.TabIndex = 12;
			this.labelFilterHeight.Tag = "Math_Height";
			this.labelFilterHeight.Text = "Height";
			// 
			// checkBoxFiltersHeight
			// 
			this.checkBoxFiltersHeight.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.checkBoxFiltersHeight.AutoSize = true;
			this.checkBoxFiltersHeight.Location = new System.Drawing.Point( 166, 101 );
			this.checkBoxFiltersHeight.Name = "checkBoxFiltersHeight";
			this.checkBoxFiltersHeight.Size = new System.Drawing.Size( 169, 14 );
			this.checkBoxFiltersHeight.TabIndex = 13;
			this.checkBoxFiltersHeight.UseVisualStyleBackColor = true;
			// 
			// labelName
			// 
			this.labelName.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.labelName.AutoSize = true;
			this.labelName.Font = landaRex.ObjectCache.GetFont( "Microsoft Sans Serif", 8.25F, ( ( System.Drawing.FontStyle )( ( System.Drawing.FontStyle.Regular ) ) ), System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.labelName.Location = new System.Drawing.Point( 3, 8 );
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size( 163, 13 );
			this.labelName.TabIndex = 0;
			this.labelName.Tag = "General_Name";
			this.labelName.Text = "Name";
			// 
			// BlankAdminSavedBlankSettingsPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 7F, 15F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Margin = new System.Windows.Forms.Padding( 5 );
			this.Name = "BlankAdminSavedBlankSettingsPanel";
			this.Size = new System.Drawing.Size( 700, 637 );
			this.panelContent.ResumeLayout( false );
			this.CustomTableLayoutPanelContent.ResumeLayout( false );
			this.CustomTableLayoutPanelContent.PerformLayout();
			this.panelBlankSavingSettings.ResumeLayout( false );
			this.CustomTableLayoutPanelBlankSavingSettings.ResumeLayout( false );
			this.CustomTableLayoutPanelBlankSavingSettings.PerformLayout();
			this.groupBoxData.ResumeLayout( false );
			this.CustomTableLayoutPanelData.ResumeLayout( false );
			this.CustomTableLayoutPanelData.PerformLayout();
			this.groupBoxFilters.ResumeLayout( false );
			this.CustomTableLayoutPanelFilters.ResumeLayout( false );
			this.CustomTableLayoutPanelFilters.PerformLayout();
			this.ResumeLayout( false );

		}
		#endregion

		private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelContent;
		private System.Windows.Forms.CheckBox checkBoxActivateBlankSaving;
		private System.Windows.Forms.Panel panelBlankSavingSettings;
		private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelBlankSavingSettings;
		private System.Windows.Forms.Label labelDisplayedBlankData;
		private System.Windows.Forms.GroupBox groupBoxData;
		private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelData;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelBlankType;
		private System.Windows.Forms.Label labelMaterial;
		private System.Windows.Forms.CheckBox checkBoxDataBlankType;
		private System.Windows.Forms.CheckBox checkBoxDataMaterial;
		private System.Windows.Forms.CheckBox checkBoxDataColor;
		private System.Windows.Forms.CheckBox checkBoxFilterSelection;
		private System.Windows.Forms.GroupBox groupBoxFilters;
		private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelFilters;
		private System.Windows.Forms.CheckBox checkBoxFiltersBlanktype;
		private System.Windows.Forms.CheckBox checkBoxFiltersMaterial;
		private System.Windows.Forms.Label labelFilterMaterial;
		private System.Windows.Forms.Label labelFilterBlanktype;
		private System.Windows.Forms.Label labelFilterColor;
		private System.Windows.Forms.CheckBox checkBoxFiltersColor;
		private System.Windows.Forms.Label labelColor;
		private System.Windows.Forms.Label labelFilterHeight;
		private System.Windows.Forms.CheckBox checkBoxFiltersHeight;
		private System.Windows.Forms.Label labelHeight;
		private System.Windows.Forms.CheckBox checkBoxDataHeight;
		private System.Windows.Forms.Label labelFixture;
		private System.Windows.Forms.CheckBox checkBoxFixture;
		private System.Windows.Forms.Label labelMachine;
		private System.Windows.Forms.CheckBox checkBoxMachine;
		private System.Windows.Forms.Label labelFilterName;
		private System.Windows.Forms.CheckBox checkBoxFiltersName;
		private System.Windows.Forms.Label labelFilterEmptyBlanks;
		private System.Windows.Forms.CheckBox checkBoxFiltersEmptyBlanks;
	}
}
