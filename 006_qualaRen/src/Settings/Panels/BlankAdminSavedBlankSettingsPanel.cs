/*
 * Shows the saved-blank options from the AppGlobals store as check boxes and writes them back when
 * SaveSettings is called. The constructor builds the designer layout, hides the base panel's
 * unused toolbar buttons and item list, sizes the panel and then calls LoadSettings. Because
 * LoadSettings runs in the constructor and the parent dialog's CheckBox_CheckedChanged is attached
 * later in the Load handler, those initial values do not reach the parent dialog. The Apply and
 * Reset buttons are passed on to the parent dialog, which can turn them on through
 * CheckBox_CheckedChanged or EnableApplyResetButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using valneVex;

using landaRex;

using Sylenix.Dental;

namespace qualaRen.Settings.Panels
{
	public partial class BlankAdminSavedBlankSettingsPanel : SettingsBasePanel
	{
		// Variables for necessary forms
		qualaRen.Settings.Dialogs.BlankAdminSettingsDialog blankAdminSettingsDialog;

		#region "Variables"
		/// <summary>
		/// True only while LoadSettings is copying stored values into the check boxes. It stays
		/// false when no AppGlobals instance exists.
		/// </summary>
		bool loading;
		#endregion

		#region "Constructor"
		/// <summary>
		/// The parent dialog is stored and used later by the Load handler and the toolbar handlers,
		/// so it must not be null.
		/// </summary>
		public BlankAdminSavedBlankSettingsPanel( qualaRen.Settings.Dialogs.BlankAdminSettingsDialog parent ) :
			base()
		{
			//-----------------------------------------
			//	Variable setting
			//-----------------------------------------
			this.blankAdminSettingsDialog = parent;

			// Set before InitializeComponent so that the designer's font-based autoscaling
			// (AutoScaleMode.Font) measures against the message box font.
			this.Font = System.Drawing.SystemFonts.MessageBoxFont;
			InitializeComponent();

			Globals.SetLabelFont( this );

			ControlUtil.SetCheckBoxCheckAlign( groupBoxData, ContentAlignment.MiddleCenter );
			ControlUtil.SetCheckBoxCheckAlign( groupBoxFilters, ContentAlignment.MiddleCenter );

			base.HideNewButton();
			base.HideEditButton();
			base.HideDeleteButton();
			base.HideCopyButton();

			base.HideImportButton();
			base.HideExportButton();
			base.HidePrintButton();

			Load += new EventHandler( this.BlankAdminSavedBlankSettingsPanel_Load );

			// general panel configuration
			// item list is not necessary in this panel
			base.HideItemList();

			// size adjustment of the panel
			InitializeSize();

			// Runs before Load attaches the parent dialog's handlers. Setting the two toggle boxes
			// to true still fires the local CheckedChanged handlers wired by the designer, which
			// enable the areas that start out disabled.
			LoadSettings();
		}

		/// <summary>
		/// Replaces the designer's fixed heights of rows 1 and 3 (220 and 167) with the heights
		/// measured from the two group boxes. The basis width is 350 times the scaling factor, so a
		/// factor of 1.5 gives 525. The basis height adds up three table heights, each rounded on
		/// its own before the sum.
		/// </summary>
		private void InitializeSize()
		{
			// size adjustment of the rows
			( ( TableLayoutPanel )CustomTableLayoutPanelBlankSavingSettings ).RowStyles[ 1 ] = new RowStyle( SizeType.Absolute,
																												ControlUtil.GetControlAbsoluteHeight( groupBoxData,
																																					  false ) );

			( ( TableLayoutPanel )CustomTableLayoutPanelBlankSavingSettings ).RowStyles[ 3 ] = new RowStyle( SizeType.Absolute,
																												ControlUtil.GetControlAbsoluteHeight( groupBoxFilters,
																																					  false ) );
			// initialize width of the basis size
			this.mBasisSize.Width = ( int )( 350 * this.CurrentScalingFactor.Width );

			// height is calculated from:
			// - height of the content table layout panel
			// - height of the blank saving settings table layout panel
			// - height of the base table layout panel
			this.mBasisSize.Height = ( int )( Math.Round( ControlUtil.GetTableAbsoluteHeight( this.CustomTableLayoutPanelContent ) ) +
											  Math.Round( ControlUtil.GetTableAbsoluteHeight( this.CustomTableLayoutPanelBlankSavingSettings ) ) +
											  Math.Round( ControlUtil.GetTableAbsoluteHeight( CustomTableLayoutPanelBase ) ) );
		}
		#endregion

		#region "Methods"
		#region Form
		/// <summary>
		/// Starts with Apply and Reset disabled because nothing has changed yet. Then every check
		/// box is routed to the parent dialog's handler. The activate and filter-selection boxes
		/// also keep their designer handlers, so a change to either of them runs two handlers.
		/// </summary>
		private void BlankAdminSavedBlankSettingsPanel_Load( object sender, EventArgs e )
		{
			//-----------------------------------------
			//	Set the props of the toolbar
			//	button Apply / Reset
			//-----------------------------------------
			EnableApplyResetButton( false );

			// check board events
			this.checkBoxActivateBlankSaving.CheckedChanged += new EventHandler( blankAdminSettingsDialog.CheckBox_CheckedChanged );
			this.checkBoxDataBlankType.CheckedChanged += new EventHandler( blankAdminSettingsDialog.CheckBox_CheckedChanged );
			this.checkBoxDataMaterial.CheckedChanged += new EventHandler( blankAdminSettingsDialog.CheckBox_CheckedChanged );
			this.checkBoxDataColor.CheckedChanged += new EventHandler( blankAdminSettingsDialog.CheckBox_CheckedChanged );
			this.checkBoxFilterSelection.CheckedChanged += new EventHandler( blankAdminSettingsDialog.CheckBox_CheckedChanged );
			this.checkBoxFiltersBlanktype.CheckedChanged += new EventHandler( blankAdminSettingsDialog.CheckBox_CheckedChanged );
			this.checkBoxFiltersMaterial.CheckedChanged += new EventHandler( blankAdminSettingsDialog.CheckBox_CheckedChanged );
			this.checkBoxFiltersColor.CheckedChanged += new EventHandler( blankAdminSettingsDialog.CheckBox_CheckedChanged );
			this.checkBoxFiltersHeight.CheckedChanged += new EventHandler( blankAdminSettingsDialog.CheckBox_CheckedChanged );
			this.checkBoxDataHeight.CheckedChanged += new EventHandler( blankAdminSettingsDialog.CheckBox_CheckedChanged );
			this.checkBoxFixture.CheckedChanged += new EventHandler( blankAdminSettingsDialog.CheckBox_CheckedChanged );
			this.checkBoxMachine.CheckedChanged += new EventHandler( blankAdminSettingsDialog.CheckBox_CheckedChanged );
			this.checkBoxFiltersName.CheckedChanged += new EventHandler( blankAdminSettingsDialog.CheckBox_CheckedChanged );
			this.checkBoxFiltersEmptyBlanks.CheckedChanged += new EventHandler( blankAdminSettingsDialog.CheckBox_CheckedChanged );
		}
		#endregion

		#region Settings
		/// <summary>
		/// Lets callers check whether a check box change comes from LoadSettings rather than from
		/// the user.
		/// </summary>
		public bool Loading
		{
			get
			{
				return loading;
			}
		}

		/// <summary>
		/// Does nothing if no AppGlobals instance exists. Each value is unboxed straight to bool,
		/// so every key read here must hold a boolean.
		/// </summary>
		public void LoadSettings()
		{
			if ( AppGlobals.Instance() != null )
			{
				loading = true;
				
				//-----------------------------------------
				//	Savings settings and displayed blank data
				//-----------------------------------------
				this.checkBoxActivateBlankSaving.Checked = ( bool )AppGlobals.Instance().GetValue( "savedBlank_Activate" );
				// The six displayed-data boxes and the six filter boxes below are only usable
				// while their enclosing panel or group box is enabled. Their values are loaded
				// either way.
				this.checkBoxDataBlankType.Checked = ( bool )AppGlobals.Instance().GetValue( "savedBlanks_DisplayedData_BlankType" );
				this.checkBoxDataMaterial.Checked = ( bool )AppGlobals.Instance().GetValue( "savedBlanks_DisplayedData_Material" );
				this.checkBoxDataColor.Checked = ( bool )AppGlobals.Instance().GetValue( "savedBlanks_DisplayedData_Color" );
				this.checkBoxDataHeight.Checked = ( bool )AppGlobals.Instance().GetValue( "savedBlanks_DisplayedData_Height" );
				this.checkBoxFixture.Checked = ( bool )AppGlobals.Instance().GetValue( "savedBlanks_DisplayedData_Fixture" );
				this.checkBoxMachine.Checked = ( bool )AppGlobals.Instance().GetValue( "savedBlanks_DisplayedData_Machinetool" );
				

				//-----------------------------------------
				//	Filter selection and savings settings
				//-----------------------------------------
				this.checkBoxFilterSelection.Checked = ( bool )AppGlobals.Instance().GetValue( "savedBlanks_Filter" );
				this.checkBoxFiltersBlanktype.Checked = ( bool )AppGlobals.Instance().GetValue( "savedBlanks_SelectFilters_BlankType" );
				this.checkBoxFiltersColor.Checked = ( bool )AppGlobals.Instance().GetValue( "savedBlanks_SelectFilters_Color" );
				this.checkBoxFiltersMaterial.Checked = ( bool )AppGlobals.Instance().GetValue( "savedBlanks_SelectFilters_Material" );
				this.checkBoxFiltersHeight.Checked = ( bool )AppGlobals.Instance().GetValue( "savedBlanks_SelectFilters_Height" );
				this.checkBoxFiltersName.Checked = ( bool )AppGlobals.Instance().GetValue( "savedBlanks_SearchFilters_Name" );
				this.checkBoxFiltersEmptyBlanks.Checked = ( bool )AppGlobals.Instance().GetValue( "savedBlanks_SearchFilters_EmptyBlanks" );

				loading = false;
			}
		}

		/// <summary>
		/// Writes the same fourteen keys that LoadSettings reads. A key renamed in one method must
		/// be renamed in the other, or the saved value and the loaded value drift apart.
		/// </summary>
		public void SaveSettings()
		{
			if ( AppGlobals.Instance() != null )
			{
				//-----------------------------------------
				//	Savings settings and displayed blank data
				//-----------------------------------------
				AppGlobals.Instance().SetValue( "savedBlank_Activate", this.checkBoxActivateBlankSaving.Checked );
				// The values of boxes inside a disabled panel are still saved, so switching blank
				// saving off keeps the detail choices.
				AppGlobals.Instance().SetValue( "savedBlanks_DisplayedData_BlankType", this.checkBoxDataBlankType.Checked );
				AppGlobals.Instance().SetValue( "savedBlanks_DisplayedData_Material", this.checkBoxDataMaterial.Checked );
				AppGlobals.Instance().SetValue( "savedBlanks_DisplayedData_Color", this.checkBoxDataColor.Checked );
				AppGlobals.Instance().SetValue( "savedBlanks_DisplayedData_Height", this.checkBoxDataHeight.Checked );
				AppGlobals.Instance().SetValue( "savedBlanks_DisplayedData_Fixture", this.checkBoxFixture.Checked );
				AppGlobals.Instance().SetValue( "savedBlanks_DisplayedData_Machinetool", this.checkBoxMachine.Checked );
				

				//-----------------------------------------
				//	Filter selection and savings settings
				//-----------------------------------------
				AppGlobals.Instance().SetValue( "savedBlanks_Filter", this.checkBoxFilterSelection.Checked );
				AppGlobals.Instance().SetValue( "savedBlanks_SelectFilters_BlankType", this.checkBoxFiltersBlanktype.Checked );
				AppGlobals.Instance().SetValue( "savedBlanks_SelectFilters_Color", this.checkBoxFiltersColor.Checked );
				AppGlobals.Instance().SetValue( "savedBlanks_SelectFilters_Material", this.checkBoxFiltersMaterial.Checked );
				AppGlobals.Instance().SetValue( "savedBlanks_SelectFilters_Height", this.checkBoxFiltersHeight.Checked );
				AppGlobals.Instance().SetValue( "savedBlanks_SearchFilters_Name", this.checkBoxFiltersName.Checked );
				AppGlobals.Instance().SetValue( "savedBlanks_SearchFilters_EmptyBlanks", this.checkBoxFiltersEmptyBlanks.Checked );
			}
		}
		#endregion

		#region Control events
		/// <summary>
		/// The enabled state follows the check state exactly. Turning the box off disables every
		/// control below it, including the filter group box.
		/// </summary>
		private void checkBoxActivateBlankSaving_CheckedChanged( object sender, EventArgs e )
		{
			if ( this.checkBoxActivateBlankSaving.Checked )
			{
				this.panelBlankSavingSettings.Enabled = true;
			}
			else
			{
				this.panelBlankSavingSettings.Enabled = false;
			}
		}

		/// <summary>
		/// The filter group box sits inside panelBlankSavingSettings. It is usable only when both
		/// this box and the activate box are checked.
		/// </summary>
		private void checkBoxFilterSelection_CheckedChanged( object sender, EventArgs e )
		{
			if ( this.checkBoxFilterSelection.Checked )
			{
				this.groupBoxFilters.Enabled = true;
			}
			else
			{
				this.groupBoxFilters.Enabled = false;
			}
		}
		#endregion
		#endregion

		#region "Toolbar buttons"
		/// <summary>
		/// Reset is handled entirely by the parent dialog.
		/// </summary>
		protected override void buttonReset_Click( object sender, EventArgs e )
		{
			//-----------------------------------------
			// Reset settings 
			//-----------------------------------------
			blankAdminSettingsDialog.ResetButton();
		}

		/// <summary>
		/// Apply is handled entirely by the parent dialog, which decides when SaveSettings is
		/// called.
		/// </summary>
		protected override void buttonApply_Click( object sender, EventArgs e )
		{
			blankAdminSettingsDialog.ApplyButton();
		}

		/// <summary>
		/// Public so that the parent dialog can mark this panel as changed. It only ever enables
		/// the buttons; disabling goes through EnableApplyResetButton.
		/// </summary>
		public void CheckBox_CheckedChanged()
		{
			//-----------------------------------------
			// Enables Apply button an Reset button
			//-----------------------------------------
			EnableApplyResetButton( true );
		}

		/// <summary>
		/// Apply and Reset are always switched together on the toolbar that the base panel
		/// provides.
		/// </summary>
		public void EnableApplyResetButton( bool enable )
		{
			//-----------------------------------------
			// Enables or disables Apply button an Reset button
			//-----------------------------------------
			this.mToolBar.EnableApplyButton( enable );
			this.mToolBar.EnableResetButton( enable );
		}
		#endregion
	}
}
