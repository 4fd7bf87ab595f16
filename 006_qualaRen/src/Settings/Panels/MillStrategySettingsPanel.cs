/*
 * Shows milling strategy profiles in a filtered list next to a data panel for the selected
 * profile, and supplies the profile-specific parts of edit, copy, delete, protect, export and
 * print through overrides of the base settings panel. Construction builds the GUI:
 * InitializeComponent calls InitializePanelControls, which sets up filterOperations, the three
 * filter drop-downs and the data panel. Profiles are read only when the Load event calls
 * InitializeData. After that, every filter change, edit, copy or delete rebuilds the list through
 * GetProfiles. One MillStrategyProfileSet is shared with the data panel and is the only store that
 * changes are added to, removed from and saved through. Password checks through
 * ShowMillStrategy.PasswordControl guard editing, copying, deleting, printing, exporting and
 * protecting.
 */
using System;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

using Sylenix.Dental;
using Sylenix.Utils;
using Sylenix.Geo;
using landaRex;
using static landaRex.fmPrintUtil;
using valneVex;
using valneVex.AppLogic;
using valneVex.Graphics;
using valneVex.Commands;
using valneVex.Components;
using valneVex.Windows.Dialogs;
using valneVex.Settings.Panels;
using qualaRen.Commands;
using qualaRen.AppLogic;
using qualaRen.Settings.Print;

using InfoBox;
using Color = System.Drawing.Color;

namespace qualaRen.Settings.Panels
{
	/// <summary>
	/// Fields such as profileOLV, mToolBar, mInEditMode, mEditedObject and textBoxNewSettingName
	/// are not declared here, so they come from SettingsBasePanel; this class only fills in the
	/// behaviour specific to milling strategy profiles.
	/// </summary>
	public class MillStrategySettingsPanel: SettingsBasePanel
	{	
		// GUI components
		private CustomTableLayoutPanel					millStrategyCustomTableLayoutPanel;
		/// <summary>
		/// Created in InitializeListFiltering and given the selected profile by
		/// SetSelectedObjectData; it stays null until InitializeComponent has run, which is why
		/// Load and SetEditLayout check it.
		/// </summary>
		private MillStrategyDataPanel					millStrategyDataPanel;

		// other "global" variables
		private DomainModel								mModel;
		private ModelView3D								mModelView;
		private GroupBox								groupBoxFiltering;
		private CustomTableLayoutPanel					CustomTableLayoutPanelListFiltering;
		private PropertyGridPanelFiltering				mFilteringPropGridPanel;
		private FilterOperations						filterOperations;
		/// <summary>
		/// The single profile set for this panel, created in the constructor and handed to the data
		/// panel as well, so both see the same profiles; Add and Remove only change it in memory
		/// until SaveChanges is called.
		/// </summary>
		private MillStrategyProfileSet					mMillStartProfileSet;
		private MillStrategyProfile[]					mMillStartProfiles;
		private Material[]								mMaterials;
		private Machinetool[]							allMachines;
		private ArrayList								partTypesBackup;
		private ArrayList								machinetoolsBackup;
		private System.ComponentModel.IContainer		components;


		//*********** class constructor ****************
		public MillStrategySettingsPanel( DomainModel model, ModelView3D modelView ): base()
		{	
			// The model and view are stored before InitializeComponent, because
			// InitializePanelControls passes them on to FilterOperations and the data panel.
			mModel = model;
			mModelView = modelView;
			mMillStartProfileSet = new MillStrategyProfileSet();

			mMillStartProfiles = mMillStartProfileSet.GetAll();

			// Needs to be called before InitializeComponent!
			mGetMultiDeleteObjectsBundled = true;

			// setup GUI
			this.Font = SystemFonts.MessageBoxFont;
			// InitializeComponent calls InitializePanelControls, which creates the filter panel
			// and its layout table, so InitializeFilterPanelSize must run after it or it would
			// dereference null fields.
			InitializeComponent();
			Globals.SetLabelFont(this);
			
			InitializeFilterPanelSize();

			// set size
			mBasisSize.Height = 477;

			// Data loading is deferred to the Load event, so the profile list and the edit
			// permission are read only once the panel is actually loaded.
			Load += new System.EventHandler(MillStrategySettingsPanel_Load);
			mToolBar.EnableApplyButton(false);

			// The protect button is shown because this panel overrides Protect to set or remove
			// passwords on the selected profiles.
			ShowProtectButton();

			// Do not use new for this panel			
			HideNewButton();

			// Importing is disabled since built in items must be added when a new DB setup is installed,
			// where the milling strategy profiles are a distinct part.
			HideImportButton();

			// No reset supported yet
			HideResetButton();
		}


		//*********** InitializeControls ***************
		private void InitializePanelControls()
		{
			// Initialize the filter operations class
			filterOperations = new FilterOperations( mModel );
			// The three lookup lists must be initialised here, before InitializeListFiltering
			// calls InitializeFilter, which reads materials, part types and machines from
			// filterOperations.
			filterOperations.InitializeMaterials();
			filterOperations.InitializePartTypes();
			filterOperations.InitializeMachinetools();

			// Filtering and Profile list view
			InitializeListFiltering();
		}


		//*********** InitializeListFiltering ***************
		private void InitializeListFiltering()
		{
			// Decrease width of left panel to 40%
			CustomTableLayoutPanelBase.ColumnStyles[ 0 ] = new ColumnStyle( SizeType.Percent, 40 );
			// The two columns of the base layout are split 40/60, which leaves the wider column
			// for the data panel.
			CustomTableLayoutPanelBase.ColumnStyles[ 1 ] = new ColumnStyle( SizeType.Percent, 60 );

			// Add Filtering to the list, along with the profile list
			// Initialize layout
			CustomTableLayoutPanelListFiltering = new CustomTableLayoutPanel();

			// Set up the sizes and styles for TOP layout
			CustomTableLayoutPanelListFiltering.ColumnCount = 1;
			CustomTableLayoutPanelListFiltering.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 100.0F ) );
			CustomTableLayoutPanelListFiltering.RowCount = 2;
			// Row 0 holds the filter group box and starts with an absolute height of 0;
			// InitializeFilterPanelSize later sets that height from the filter rows, and row 1
			// gets whatever space is left.
			CustomTableLayoutPanelListFiltering.RowStyles.Add( new RowStyle( SizeType.Absolute, 0 ) );
			CustomTableLayoutPanelListFiltering.RowStyles.Add( new RowStyle( SizeType.Percent, 100.0F ) );
			CustomTableLayoutPanelListFiltering.Margin = new System.Windows.Forms.Padding( 0 );
			CustomTableLayoutPanelListFiltering.Dock = DockStyle.Fill;

			// The list is taken out and added back in row 1, so that the new filter table can take
			// row 0 above it.
			CustomTableLayoutPanelList.Controls.Remove( profileOLV );
			CustomTableLayoutPanelList.Controls.Add( CustomTableLayoutPanelListFiltering, 0, 0 );
			CustomTableLayoutPanelList.Controls.Add( profileOLV, 0, 1 );

			groupBoxFiltering = new GroupBox();
			groupBoxFiltering.Name = "groupBoxFiltering";
			groupBoxFiltering.TabStop = false;
			groupBoxFiltering.Tag = "Form_Settings_MillStrategyProf_Filter";
			groupBoxFiltering.Text = "Show for";
			groupBoxFiltering.Dock = DockStyle.Fill;
			CustomTableLayoutPanelListFiltering.Controls.Add( groupBoxFiltering, 0, 0 );

			mFilteringPropGridPanel = new PropertyGridPanelFiltering(false);
			mFilteringPropGridPanel.Dock = DockStyle.Fill;
			// Any change to a filter value raises this event, which refills the list; Dispose
			// removes this handler again.
			mFilteringPropGridPanel.FilterValuesUpdatedEvent += new PropertyGridPanelFiltering.FilterValuesUpdatedEventHandler( mFilteringPanel_FilterValuesUpdatedEvent );

			// The filter entries are filled before the filter panel is put into the group box.
			InitializeFilter();
			
			groupBoxFiltering.Controls.Add( mFilteringPropGridPanel );

			
			// Content area ***************************
			// Initialize layout
			millStrategyCustomTableLayoutPanel = new CustomTableLayoutPanel();
			panelContent.Controls.Add( millStrategyCustomTableLayoutPanel );

			// Set up the sizes and styles for layout
			millStrategyCustomTableLayoutPanel.ColumnCount = 1;
			millStrategyCustomTableLayoutPanel.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 100.0F ) );
			millStrategyCustomTableLayoutPanel.Dock = DockStyle.Fill;
			millStrategyCustomTableLayoutPanel.Name = "CustomTableLayoutPanelContent";
			millStrategyCustomTableLayoutPanel.RowCount = 1;
			millStrategyCustomTableLayoutPanel.RowStyles.Add( new RowStyle( SizeType.Percent, 100.0F ) );

			// Add mill strategy data panel
			millStrategyDataPanel = new MillStrategyDataPanel( mModel, mModelView, mMillStartProfileSet );
			millStrategyCustomTableLayoutPanel.Controls.Add( millStrategyDataPanel, 0, 0 );
			millStrategyDataPanel.Dock = DockStyle.Fill;

			// Set the panel to not have edit state from start
			millStrategyDataPanel.SetEditMode( false );		
		}


		//*********** InitializeFilter ***************
		private void InitializeFilter()
		{
			try
			{
				// The filter is cleared first, so calling this again rebuilds the three drop-downs
				// instead of adding them a second time.
				mFilteringPropGridPanel.ClearFilter();

				// "None" enum item for all filter items
				String strNone = MultiLanguageUtil.TranslateStringID("General_Filter_None", "-");

				// Get all material instances of the mill tool type
				mMaterials = filterOperations.GetMaterials();

				// Add enum items
				ArrayList l = new ArrayList();

				// Each drop-down starts with a "None" entry with an empty ID, followed by one
				// entry per item; when the lookup returns null, only the "None" entry is listed.
				l.Add( new PropertyGridPanelFiltering.enumItem( strNone, "", true ) );
	
				if ( mMaterials != null )
				{
					foreach ( Material m in mMaterials )
						l.Add( new PropertyGridPanelFiltering.enumItem( m.Name, m.ID, true ) );
				}
				// The translated label is also the key GetProfiles uses to read the selection
				// back, so both places must use the same string ID and default text.
				mFilteringPropGridPanel.AddFilter( l, MultiLanguageUtil.TranslateStringID("General_Material","Material"), strNone, false );

				// Get all partTypes 
				IPartType[] partTypes = filterOperations.GetPartTypes();

				// Add enum items
				l = new ArrayList();

				l.Add( new PropertyGridPanelFiltering.enumItem( strNone, "", true ) );
				if ( partTypes != null )
				{
					foreach ( IPartType pt in partTypes )
					{
						// Part types are shown by their display string and identified by their
						// identifier string, which GetPartType later resolves back to an
						// IPartType.
						l.Add( new PropertyGridPanelFiltering.enumItem( pt.DisplayString, pt.IdentifierString, true ) );
					}
				}
				mFilteringPropGridPanel.AddFilter( l, MultiLanguageUtil.TranslateStringID("General_PartType","Part type"), strNone, false );


				// Get all Machinetools 
				Machinetool[] e = filterOperations.GetMachinetools();

				// Add enum items
				l = new ArrayList();

				l.Add( new PropertyGridPanelFiltering.enumItem( strNone, "", true ) );
				if ( e != null )
				{
					foreach ( Machinetool ft in e )
					{
						l.Add( new PropertyGridPanelFiltering.enumItem( ft.Name, ft.ID, true ) );
					}
				}
				mFilteringPropGridPanel.AddFilter( l, MultiLanguageUtil.TranslateStringID("Milling_Machine","Machine"), strNone, false );

			}
			catch (Exception ex)
			{
				// If building the filters fails, the error is shown and the data panel is
				// refreshed through SetSelectedObjectData, instead of the exception leaving the
				// constructor.
				Globals.ShowMessageBox( ex.Message, new object[]{MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Error});
				SetSelectedObjectData();
			}
		}
		
		
		//********** InitializeData ***************
		private void InitializeData()
		{
			// The edit permission is checked before the profiles are listed, so a panel set to
			// no-edit never shows an editable state.
			LoadSettings();
			partTypesBackup = new ArrayList();
			machinetoolsBackup = new ArrayList();
			allMachines = filterOperations.GetMachinetools();
			// Fills the list using the filter values that are currently selected; at load time
			// these are the "None" defaults.
			GetProfiles();
		}


		//********** InitializeFilterPanelSize ***************
		private void InitializeFilterPanelSize()
		{		
			// The filter panel is sized for 6 rows. The row heights of both the inner filter table
			// and the outer list table are set to that height plus the group box frame, and the
			// list below takes the remaining 100 percent.
			mFilteringPropGridPanel.SetHeightFromRows( 6 );
			float absoluteHeight = mFilteringPropGridPanel.GetAbsoluteHeight() + ControlUtil.GetGroupBoxHeight(groupBoxFiltering);
			CustomTableLayoutPanelListFiltering.RowStyles[0].Height = absoluteHeight;
			CustomTableLayoutPanelList.RowStyles[0] = new RowStyle(SizeType.Absolute, absoluteHeight);
			CustomTableLayoutPanelList.RowStyles[1] = new RowStyle(SizeType.Percent, 100.0F);

			// Change icon sizes
			int iconSize = Globals.StandardListIconSize;
			// Turning icons on makes the list ask GetProfileIcon for each row, which is how
			// protected profiles get their lock icons.
			ProfileOLV_HasIcons = true;
			ProfileOLV_IconSize = new System.Drawing.Size(iconSize, iconSize);
		}
		

		//********** MillStrategySettingsPanel_Load ***************
		private void MillStrategySettingsPanel_Load( object sender, System.EventArgs e )
		{
			// All profile data is loaded here and not in the constructor.
			InitializeData();

			// Initialize drop down boxes widths
			if (millStrategyDataPanel != null)
			{
				// The column widths of the data panel's default lists are set once the data
				// exists.
				millStrategyDataPanel.ListViewDefaultsResize();
			}
		}


		//*********** GetMinimumHeight ***************
		public int GetMinimumHeight()
		{
				// The minimum height is the sum of the absolute rows in the base layout table and
				// the data panel's own minimum height.
				return (int)(ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelBase) + millStrategyDataPanel.GetMinimumHeight());
		}

		//*********** ProcessCmdKey ***************
		protected override bool ProcessCmdKey( ref Message msg, Keys keyData ) 
		{
			// Key handling is passed on unchanged to the base panel.
			return base.ProcessCmdKey(ref msg, keyData);
		}


		//*********** mFilteringPanel_FilterValuesUpdatedEvent ***************
		private void mFilteringPanel_FilterValuesUpdatedEvent()
		{
			// The list is rebuilt with the new filter values; GetProfiles then selects the
			// previously selected item again by name, if it is still listed.
			GetProfiles();
		}

		
		//*********** CloseDown ***************
		public void CloseDown()
		{
			// Only a single selected profile or an object currently being edited can have pending
			// changes, so in every other case the method skips straight to refreshing the
			// application form.
			if (((profileOLV != null) && (profileOLV.SelectedIndices.Count == 1))
				|| (mEditedObject != null))
			{
				if (mInEditMode)
				{
					// When changes are pending, the user is asked: Yes saves them under the name
					// in the name box, and No discards them. Edits that changed nothing are reset
					// without asking.
					if (millStrategyDataPanel.IsValuesChanged())
					{

						LocString l = new LocString("Msg_Title_Warning", "Warning");
						String strMsg = MultiLanguageUtil.TranslateStringID("Form_Settings_MillStrategyProf_SaveChanges", "Save changes before closing?");

						// Display a warning messsage
						InformationBoxResult iBoxRes = Globals.ShowMessageBox(strMsg, new object[]{l.GetString(), InformationBoxButtons.YesNo, InformationBoxIcon.Warning});

						// Check result
						if (iBoxRes == InformationBoxResult.Yes)
						{
							millStrategyDataPanel.SaveDataToObject( textBoxNewSettingName.Text );
						}
						else
						{
							millStrategyDataPanel.ResetValues();
						}
					}
					else
					{
						millStrategyDataPanel.ResetValues();
					}
				}
			}

			// The application form can be null here, so it is checked before its object panel is
			// refreshed with the selected object info.
			fmHyperDentForm ff = Globals.GetApplicationForm();

			if ( ff != null && ff.ObjectPanel != null )
			{
				ff.ObjectPanel.UpdateSelectedObjectInfo();
			}
		}
		

		//*********** LoadSettings ***************
		private void LoadSettings()
		{
			// The "millStrategySettingEdit" value is read as a bool; when it is false, the panel
			// is put into no-edit mode through SetNoEdit.
			if (AppGlobals.Instance() != null)
			{
				// Check if mill strategy settings are allowed to be edited
				bool editMatSetting = (bool)AppGlobals.Instance().GetValue( "millStrategySettingEdit" );

				if ( editMatSetting == false )
				{
					SetNoEdit();
				}
			}
		}

		//********** GetProfiles ***************
		protected override void GetProfiles()
		{
			try
			{
				// "None" enum item for all filter items
				String strNone = MultiLanguageUtil.TranslateStringID("General_Filter_None", "-");

				// The same isFound flag is passed by reference to all three lookups.
				bool isFound = true;
				// Get filter values from the enums
				String idForMaterial = mFilteringPropGridPanel.GetSelectedIDFromEnum( MultiLanguageUtil.TranslateStringID("General_Material","Material"), ref isFound );
				Material material = filterOperations.GetMaterial( idForMaterial );

				String idForPartType = mFilteringPropGridPanel.GetSelectedIDFromEnum( MultiLanguageUtil.TranslateStringID("General_PartType","Part type"), ref isFound );
				IPartType partType = filterOperations.GetPartType( idForPartType );

				String idForMachinetool = mFilteringPropGridPanel.GetSelectedIDFromEnum( MultiLanguageUtil.TranslateStringID("Milling_Machine","Machine"), ref isFound );
				Machinetool machine = filterOperations.GetMachineTool( idForMachinetool );

				MillStrategyProfile[] mi = null;

				// With no machine selected, one query returns the profiles for the chosen part
				// type and material with no machine restriction.
				if ( machine == null )
				{
					mi = mMillStartProfileSet.GetAll( partType, material, false, null );
				}
				else
				{
					// With a machine selected, two queries are joined: profiles for that machine
					// and profiles for no machine. For example, 2 general and 3 machine profiles
					// give an array of 5, with indices 0–1 general and 2–4 machine-specific;
					// Array.Sort then reorders them by the profiles' own comparison.
					MillStrategyProfile[] mimachine = mMillStartProfileSet.GetAll( partType, material, true, machine );
					MillStrategyProfile[] mi2 = mMillStartProfileSet.GetAll( partType, material, true, null );
					mi = new MillStrategyProfile[mimachine.Length + mi2.Length];
					for (int i = 0; i < mi2.Length; i++)
					{
						mi[i] = mi2[i];
					}
					for (int i = 0; i < mimachine.Length; i++)
					{
						mi[i + mi2.Length] = mimachine[i];
					}

				}

				// List view headings update/resize

				if ( IsLoaded )
					Globals.LockWindowUpdate( Handle );

				if (profileOLV != null)
				{
					// The string form of the current selection is kept, so the same profile can be
					// selected again after the list has been cleared and refilled.
					String sSelectedItem = string.Empty;
					if (profileOLV.SelectedObject != null)
					{
						sSelectedItem = profileOLV.SelectedObject.ToString();
					}

					profileOLV.ClearObjects();
					if (mi!= null && mi.Length > 0)
					{
						Array.Sort( mi );
						foreach (MillStrategyProfile j in mi)
						{
							if (j != null)
							{
								// Profiles whose strategy contains local-only data are shown in
								// blue italics, all others in black regular text.
								profileOLV.AddObject(new GenericSettingsBasePanel.ProfileItem(
									j,
									j.Name,
									(j.MillingStrategy.ContainsLocalOnlyData()) ? Color.Blue : Color.Black,
									(j.MillingStrategy.ContainsLocalOnlyData()) ? FontStyle.Italic : FontStyle.Regular,
									null));
							}
						}
						// The first item whose name matches is selected again; if nothing was
						// selected before, an empty name is passed.
						SelectFirstItemWithName( sSelectedItem );
						UpdateOLVSize();
					}
					else
						SetSelectedObjectData();
				}
			}
			catch (Exception e)
			{
				// Errors from the queries or from sorting are shown to the user, and the data
				// panel is refreshed from whatever is still selected.
				Globals.ShowMessageBox( e.Message, new object[]{MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Error});
				SetSelectedObjectData();
			}
			finally
			{
				if ( IsLoaded )
					Globals.LockWindowUpdate( IntPtr.Zero );
			}
		}
		

		//*********** SetSelectedObjectData ***************
		protected override bool SetSelectedObjectData()
		{
			// Update edit box or similiar for new settings
			if ( !base.SetSelectedObjectData() )
				return false;

			bool objectFound = false;

			// Get mill strategy profile
			if ((profileOLV.SelectedObject != null) && (IsExactlyOneValidItemSelected()))
			{
				// A profile is shown only when exactly one valid row is selected and its item
				// really holds a MillStrategyProfile.
				MillStrategyProfile sp = ((profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject) as MillStrategyProfile;

				if (sp != null)
				{
					millStrategyDataPanel.Profile = sp;
					objectFound = true;
				}
			}

			if ( objectFound == false )
			{
				// Without a profile, the data panel is emptied and its relation and default boxes
				// are disabled.
				millStrategyDataPanel.Profile = null;
				millStrategyDataPanel.EnableRelationBoxes( false );
				millStrategyDataPanel.EnableDefaultBox( false );
			}
			else // Enable things
			{
				// Relation boxes stay disabled even when a profile is shown; only the default box
				// is enabled.
				millStrategyDataPanel.EnableRelationBoxes( false );				
				millStrategyDataPanel.EnableDefaultBox( true );	
				mToolBar.EnableDeleteButton( true );
				mToolBar.EnableProtectButton( true );
				mToolBar.EnablePrintButton( true );
				// Edit, copy and export act on a single profile, so they are enabled only when
				// exactly one row is selected, while delete, protect and print can also work on
				// several.
				mToolBar.EnableEditButton( IsExactlyOneSelected() );
				mToolBar.EnableCopyButton( IsExactlyOneSelected() );
				mToolBar.EnableExportButton( IsExactlyOneSelected() );
			}

			return true;
		}

		//*********** CreateNewObject ***************
        protected override bool CreateNewObject()
        {
			// New profiles are not created from this panel; the new button is hidden in the
			// constructor.
			return false;
        }

		

		//*********** EditSelectedObject ***************
        protected override bool EditSelectedObject()
        {
			// The base panel handles the edit first; only when it succeeds and an object is being
			// edited is the data saved under the name in the name box.
			if ( base.EditSelectedObject() )
			{

				if ( mEditedObject != null )
				{
					string newName = textBoxNewSettingName.Text;
					millStrategyDataPanel.SaveDataToObject( newName );
					// The name is also set directly on the profile, so the rebuilt list shows it
					// and SelectFirstItemWithName can find it.
					millStrategyDataPanel.Profile.Name = newName;

					GetProfiles();
					SelectFirstItemWithName( newName );

					return true;
				}
			}
			return false;
		}

		//*********** StartEdit ***************
		protected override void StartEdit()
		{
			if ((profileOLV.SelectedIndices.Count == 1)
				|| (mEditedObject != null))
			{
				object item;
				if (profileOLV.SelectedIndices.Count == 1)
					item = (profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject;
				else
					item = mEditedObject.ItemObject;
			}
		}
		//*********** CopySelectedObject ***************
        protected override bool CopySelectedObject( string copyName )
        {
			// Copying needs exactly one selected row.
			if( profileOLV.SelectedIndices.Count == 1 )
			{
				MillStrategyProfile orig = ((profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject) as MillStrategyProfile;

				if( orig != null )
				{
					// The clone gets the new name. Its material filter, part type filters and
					// machine filters are then copied one by one from the original, so the copy is
					// listed under the same filters.
					MillStrategyProfile copy = orig.Clone();
					copy.Name = copyName;
					copy.MaterialFilter = orig.MaterialFilter;

					MillTemplateType[] filters = orig.GetAllTypeFilters();
					if ( filters != null )
					{
						foreach (MillTemplateType type in filters )
						{
							copy.AddTypeFilter( type );
						}
					}
					Machinetool[] machines = orig.GetAllMachinetoolFilters();
					if( machines != null )
					{
						foreach( Machinetool machine in machines )
						{
							copy.AddMachinetoolFilter( machine );
						}
					}
					
					// The copy is added to the shared set before saving; if SaveChanges throws, it
					// is removed again and the list is rebuilt, so the set matches what was
					// stored.
					mMillStartProfileSet.Add(copy);
					
					try
					{
						mMillStartProfileSet.SaveChanges();
					}
					catch( Exception e )
					{
						Globals.ShowMessageBox( e.Message, new object[]{MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK,
																	InformationBoxIcon.Error});
						
						mMillStartProfileSet.Remove(copy);
						GetProfiles();
						return false;
					}	

					
					GetProfiles();
					// After a successful save the list is rebuilt and the new copy is selected by
					// its name.
					SelectFirstItemWithName( copyName );
					return true;
				}
			}
			
			return false;
		}
		
		//*********** DeleteGetWarningMessages ***************
		protected override void DeleteGetWarningMessagesSingle(ref LocString locStrMsg, object obj)
		{
			MillStrategyProfile miProf = obj as MillStrategyProfile;
			if (miProf != null)
			{
				// The default English text is formatted with the profile name, and the name is
				// also inserted as parameter p1 for the translated text.
				locStrMsg = new LocString("Form_Settings_MillStrategyProf_DeleteProfile", String.Format("Delete the milling strategy profile {0} ?", miProf.Name));

				locStrMsg.InsertParameter( "p1", miProf.Name );
			}
		}
		
		//*********** DeleteGetWarningMessages ***************
		protected override void DeleteGetWarningMessagesMultiple(ref LocString locStrMsg)
		{
			// With several objects selected, one general question covers all of them.
			locStrMsg = new LocString("Form_Settings_MillStrategyProf_DeleteProfiles", "Delete all selected milling strategy profiles?");
		}
		
		//*********** DeleteObject ***************
		protected override bool DeleteSingleObject( object obj )
		{
			MillStrategyProfile sp = obj as MillStrategyProfile;
			
			// A profile is removed only after its password check passes. The removal happens in
			// memory only; DeleteSaveToDatabase writes it through SaveChanges.
			if (sp != null && mMillStartProfileSet != null && ShowMillStrategy.PasswordControl(sp, false, this))
			{							
				mMillStartProfileSet.Remove(sp);			
				return true;							
			}								
							
			return false;				
		}


		//*********** DeleteMultipleObjects ***************
		protected override bool DeleteMultipleObjects(System.Collections.Generic.List<object> objs)
		{
			// Nothing to delete, or no profile set, returns false.
			if( objs == null || objs.Count == 0 || mMillStartProfileSet == null )
			{
				return false;
			}

			// Only non-null MillStrategyProfile objects are collected; anything else in objs is
			// ignored.
			System.Collections.Generic.List<MillStrategyProfile> selectedProfiles = new System.Collections.Generic.List<MillStrategyProfile>();
			foreach(object obj in objs)
			{
				if(obj != null)
				{
					MillStrategyProfile profile = obj as MillStrategyProfile;
					if (profile != null)
					{
						selectedProfiles.Add(profile);
					}
				}
			}
			// One password check covers all collected profiles: either all of them are removed
			// from the set or none is.
			if (ShowMillStrategy.PasswordControl(new System.Collections.Generic.List<MillStrategyProfile>(selectedProfiles), false, null, null, this))
			{
				foreach(MillStrategyProfile profile in selectedProfiles)
				{
					if(profile != null)
					{
						mMillStartProfileSet.Remove( profile);
					}
				}
				return true;
			}		
			return false;				
		}
		//*********** DeleteSaveToDatabase ***************
		protected override void DeleteSaveToDatabase()
		{
			//Save the change to the database
			if (mMillStartProfileSet != null)
			{
				// Writes the removals made by the delete overrides through the shared set.
				mMillStartProfileSet.SaveChanges();
			}
		}
		//*********** DeleteDoneUpdateList ***************
		protected override void DeleteDoneUpdateList()
		{

			// The list is rebuilt so that deleted profiles disappear from it.
			GetProfiles();
		}
		
		//*********** DeleteAddToDatabase ***************
		protected override void DeleteAddToDatabase(object obj)
		{
			MillStrategyProfile sp = obj as MillStrategyProfile;
			
			if (sp != null && mMillStartProfileSet != null)
			{
				// Puts a profile back into the in-memory set; it is stored only on the next
				// SaveChanges.
				mMillStartProfileSet.Add(sp);
			}
		}
		private void buttonEditMillStrategy_Click(object sender, System.EventArgs e)
		{
			MillStrategyProfile g = ((profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject) as MillStrategyProfile;
			// The strategy command runs only when the selected profile has a material filter and a
			// command handler instance exists.
			if (g.MaterialFilter == null) return;
			if (CommandHandler.GetInstance() == null) return;
			CommandHandler.GetInstance().CommandExe(new ShowMillStrategy(g, mModel, false));
		}

		protected override bool ExportValidation(string exportFile, System.Collections.Generic.List<object>expObjects)
		{
			// An empty export list passes validation.
			if (expObjects == null || expObjects.Count == 0)
				return true;

			System.Collections.Generic.List<MillStrategyProfile> millStrategyProfiles = new System.Collections.Generic.List<MillStrategyProfile>();
			foreach(object obj in expObjects)
			{
				if(obj != null && obj is MillStrategyProfile)
				{
					millStrategyProfiles.Add(obj as MillStrategyProfile);
				}
			}
			// Profiles are exported without a password check only when the target file is
			// encrypted; otherwise every profile being exported must pass the check, or the export
			// is refused.
			if (!HDDBExport.IsFileEncrypted(exportFile)&& !ShowMillStrategy.PasswordControl(millStrategyProfiles, true, null, null, this))
			{
				return false;
			}

			return true;
		}
		protected override void Export(HDDBExport hddbExport, object obj)
		{
			// Objects that are null or not profiles are skipped.
			if (hddbExport == null || obj == null || !(obj is MillStrategyProfile))
				return;

			hddbExport.ExportObject(obj as MillStrategyProfile);
		}
		protected override void buttonEdit_Click(object sender, System.EventArgs e)
		{
			GenericSettingsBasePanel.ProfileItem pItem = profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem;
			if (pItem == null || pItem.ItemObject == null) return;

			MillStrategyProfile pi = pItem.ItemObject as MillStrategyProfile;

			if (pi != null)
			{
				// Only entering edit mode asks for the password; leaving edit mode never does.
				if (!mInEditMode && ! (ShowMillStrategy.PasswordControl(pi, true, this)))
					return;

				if (mInEditMode)
				{
					// Leaving edit mode through this button discards unsaved values in the data
					// panel.
					millStrategyDataPanel.ResetValues();
				}

				// mInEditMode still holds the state from before the click here, so the data panel
				// is switched to the opposite state before the base handler runs.
				millStrategyDataPanel.SetEditMode(!mInEditMode);

				base.buttonEdit_Click(sender, e);
			}
		}

		protected override void buttonCopy_Click(object sender, System.EventArgs e)
		{
			MillStrategyProfile pi = null;
			// A password is asked for only when exactly one row is selected; a failed check stops
			// the copy before the base handler runs.
			if (profileOLV.GetItemCount() > 0
				&& profileOLV.SelectedIndices.Count == 1)
			{
				pi = ((profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject) as MillStrategyProfile;
			}

			if (pi != null && !(ShowMillStrategy.PasswordControl(pi, true, this)))
				return;

			base.buttonCopy_Click(sender, e);
		}

		protected void ResetFilterValues()
		{
			// Refreshes the data panel from the single selected profile.
			if (profileOLV != null
				&& profileOLV.GetItemCount() > 0
				&& profileOLV.SelectedIndices.Count == 1)
			{
				MillStrategyProfile sp = ((profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject) as MillStrategyProfile;

				if (sp != null)
				{
					SetSelectedObjectData();
				}
			}
		}

		
		//*********** SetEditLayout ***************
		protected override void SetEditLayout( bool edit )
		{
			// The filters are disabled while editing, so the list cannot be rebuilt under the
			// profile being edited.
			if ( mFilteringPropGridPanel != null )
				mFilteringPropGridPanel.Enabled = !edit;
				
			if ( millStrategyDataPanel != null )
			{
				millStrategyDataPanel.SetEditMode( edit );
			}

			// The base layout is updated after the filter panel and the data panel have been
			// switched.
			base.SetEditLayout( edit );
		}
		
		protected override void Protect(Object[] objects)
		{
			// An empty or null selection does nothing.
			if(objects == null || objects.Length == 0)
			{
				return;
			}

			System.Collections.Generic.List<MillStrategyProfile> monitors = new System.Collections.Generic.List<MillStrategyProfile>();
			foreach(Object obj in objects)
			{
				if(obj != null && obj is MillStrategyProfile)
				{
					monitors.Add(obj as MillStrategyProfile);
				}
			}
			// The old password of every selected profile must be entered first; if any check
			// fails, nothing is changed.
			if (!(ShowMillStrategy.PasswordControl(new System.Collections.Generic.List<MillStrategyProfile>(monitors), true, new LocString("Form_Settings_MillStrategyProf_EnterOld", "Enter old password for milling strategy profile '[p1]'"), new LocString("Form_Settings_MillStrategyProf_EnterOlds", "Enter old password for the listed milling strategy profiles"), this)))
				return;

			bool changed = false;

			// The dialog repeats until a password is set, passwords are removed, or the dialog is
			// cancelled. Mismatched entries, or declining to remove passwords, show the dialog
			// again.
			while(true)
			{
				MillStrategyProfile obj = null;
				// The profiles are counted to pick the message: two or more use the plural text,
				// and exactly one uses its name as parameter p1.
				int selected = 0;
				foreach(Object o in objects)
				if (o is MillStrategyProfile)
				{
					if (obj == null)
						obj = o as MillStrategyProfile;
					selected++;
				}
				LocString message = null;
				if (selected > 1)
					message = new LocString("Form_Settings_MillStrategyProf_EnterNew", "Enter new password for selected milling strategy profiles");
				else if (obj != null)
				{
					message = new LocString("Form_Settings_MillStrategyProf_EnterNewSingle", String.Format("Enter new password for milling strategy profile '{0}'", obj.Name));
					message.InsertParameter("p1", obj.Name);
				}
				// The dialog and its icon are both disposed at the end of each pass through the
				// loop.
				using (GenericDataDialog g = new GenericDataDialog(message.GetString(), Globals.StandardGenericDialogWidth, Globals.StandardGenericDialogHight, 0, false, true, MultiLanguageUtil.TranslateStringID("Form_Settings_MillStrategyProf_EnterShort", "Enter password")))
				using(System.Drawing.Icon icon = Globals.SetFormIcon(g, "password.bmp"))
				{
					TextBox tb1 = (TextBox)g.DataPanel.CreateDataRow(MultiLanguageUtil.TranslateStringID("General_Password", "Password"), "", typeof(TextBox), "", Globals.StandardCustomTableLayoutPanelRowHeight, true);
					tb1.PasswordChar = '*';
					TextBox tb2 = (TextBox)g.DataPanel.CreateDataRow(MultiLanguageUtil.TranslateStringID("General_Confirm", "Confirm"), "", typeof(TextBox), "", Globals.StandardCustomTableLayoutPanelRowHeight, true);
					tb2.PasswordChar = '*';
					g.DataPanel.ControlWithInitFocus = tb1;
					DialogResult dr = DialogUtil.ShowModalDialog(g, this);
					if (dr == DialogResult.OK)
					{
						// If the two entries differ, an error is shown and the loop asks again.
						if (tb1.Text != tb2.Text)
						{
							Globals.ShowMessageBox(MultiLanguageUtil.TranslateStringID("Form_Settings_MillStrategyProf_NewInvalid", "Passwords do not match. Please try again."), new object[]{MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK,
																InformationBoxIcon.Error});
						}
						else if (tb1.Text != "")
						{
							foreach (Object o in objects)
								if (o is MillStrategyProfile)
								{
									MillStrategy ms = (o as MillStrategyProfile).MillingStrategy;
									ms.SetPassword(tb1.Text);
									changed = true;
								}
							if (changed)
								try
								{
									mMillStartProfileSet.SaveChanges();
									if (profileOLV != null && profileOLV.Objects != null)
									{
										System.Collections.Generic.List<object> list = new System.Collections.Generic.List<object>();
										foreach (object o in profileOLV.Objects)
											if (o != null)
												list.Add(o as object);
										// Every listed object is refreshed, so the protection
										// icons from GetProfileIcon are redrawn for the new state.
										profileOLV.RefreshObjects((IList)list);
									}
								}
								catch (Exception e)
								{
									Globals.ShowMessageBox(e.Message, new object[]{MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Error});
								}
							break;
						}
						else
						{
							// Confirming an empty password removes protection from all selected
							// profiles by setting an empty password; answering No shows the
							// password dialog again.
							InformationBoxResult res = Globals.ShowMessageBox(MultiLanguageUtil.TranslateStringID("Form_Settings_MillStrategyProf_RemoveOld", "Remove passwords for selected milling strategy profiles?"), new object[]{"", InformationBoxButtons.YesNo, InformationBoxIcon.Question});
							if (res == InformationBoxResult.Yes)
							{
								foreach (Object o in objects)
									if (o is MillStrategyProfile)
									{
										MillStrategy ms = (o as MillStrategyProfile).MillingStrategy;
										ms.SetPassword("");
										changed = true;
									}
								if (changed)
								try
								{
									mMillStartProfileSet.SaveChanges();
									if (profileOLV != null && profileOLV.Objects != null)
									{
										System.Collections.Generic.List<object> list = new System.Collections.Generic.List<object>();
										foreach (object o in profileOLV.Objects)
											if (o != null)
												list.Add(o as object);
										profileOLV.RefreshObjects((IList)list);
									}
								}
								catch (Exception e)
								{
									Globals.ShowMessageBox(e.Message, new object[]{MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Error});
								}
								break;
							}
						}
					}
					else
						break;
				}
			}
		}

		protected override void buttonPrint_Click(object sender, EventArgs e)
		{
			// Printing needs at least one selected row.
			if(profileOLV == null || 
				profileOLV.Objects == null ||
				profileOLV.SelectedObjects == null ||
				profileOLV.SelectedIndices == null ||
				profileOLV.SelectedIndices.Count == 0)
			{
				return;
			}

			System.Collections.Generic.List<MillStrategyProfile> selectedProfiles = new System.Collections.Generic.List<MillStrategyProfile>();
			foreach (GenericSettingsBasePanel.ProfileItem pItem in profileOLV.SelectedObjects)
			{
				if(pItem != null && pItem.ItemObject != null)
				{
					selectedProfiles.Add(pItem.ItemObject as MillStrategyProfile);
				}
			}
			// Every selected profile must pass its password check before the base panel prints
			// anything.
			if (!(ShowMillStrategy.PasswordControl(selectedProfiles, true, null, null, this)))
				return;

			base.buttonPrint_Click(sender, e);
		}
		
		//*********** GetPrintTitle ***************
		protected override String GetPrintTitle()
		{
			// Gives the translated heading used for the printed document.
			return MultiLanguageUtil.TranslateStringID("Form_Settings_MillStrategyProf", "Milling strategy profiles");
		}
		
		//*********** PrintObjects ***************
		protected override GraphicalGroups PrintObjects()
		{
			GraphicalGroups groups = new GraphicalGroups();
			
			// With no selection, an empty set of groups is returned, so nothing is printed.
			if(profileOLV == null || 
				profileOLV.GetItemCount() == 0 ||
				profileOLV.Objects == null ||
				profileOLV.SelectedObjects == null ||
				profileOLV.SelectedIndices == null ||
				profileOLV.SelectedIndices.Count == 0)
			{
				return groups;
			}

			System.Collections.Generic.List<MillStrategyProfile> selectedProfiles = new System.Collections.Generic.List<MillStrategyProfile>();
			foreach (GenericSettingsBasePanel.ProfileItem pItem in profileOLV.SelectedObjects)
			{
				if(pItem != null && pItem.ItemObject != null)
				{
					selectedProfiles.Add(pItem.ItemObject as MillStrategyProfile);
				}
			}

			foreach (MillStrategyProfile profile in selectedProfiles)
			{
				TextLineGroup lineGroup;

				// The first group of each profile holds its name, an underline marker, a blank
				// line and the material, or "-" when none is set.
				lineGroup = new TextLineGroup();
				lineGroup.Add(new TextLine(profile.Name, true));
				lineGroup.Add(new TextLine ("=", false));
				lineGroup.Add(new TextLine("", false));
				if (profile.MaterialFilter != null && profile.MaterialFilter.Name != null)
					lineGroup.Add(new TextLine(MultiLanguageUtil.TranslateStringID("General_Material", "Material"), profile.MaterialFilter.Name, true, false));
				else
					lineGroup.Add(new TextLine(MultiLanguageUtil.TranslateStringID("General_Material", "Material"), "-", true, false));
				
				MillTemplateType[] types = profile.GetAllTypeFilters();
				Machinetool[] machines = profile.GetAllMachinetoolFilters();
				// The part type section is printed only when both the type filters and the machine
				// filters exist. Each type gets one line per machine, and "(default)" is added
				// where the set marks that combination as a default.
				if (types != null && machines != null)
				{
					lineGroup.Add(new TextLine(MultiLanguageUtil.TranslateStringID("General_PartTypes", "Part types"), "", true, false));
					string def = "(" + MultiLanguageUtil.TranslateStringID("General_default", "default") + ")";
					string st = "";
					foreach (MillTemplateType t in types)
					{
						lineGroup.Add(new TextLine(SettingsPrintDocument.mTabSpace + t.LocString, false));
						
						foreach (Machinetool f in machines)
						{
							if (mMillStartProfileSet.IsADefault(t, profile.MaterialFilter, f, profile))
								st = def;
							else
								st = "";
							string s2 = MultiLanguageUtil.TranslateStringID("Form_Settings_MillStrategyProf_AllMachines", "All machines");
							// A null machine entry is printed as "All machines".
							if (f != null)
								s2 = f.Name;
							lineGroup.Add(new TextLine(SettingsPrintDocument.mTabSpace + SettingsPrintDocument.mTabSpace + s2 + SettingsPrintDocument.mTabSpace + st, false));
						}
					}
				}

				groups.Add(lineGroup);

				// The second group lists the strategy's global parameters, leaving out disabled
				// ones and the "joboid" entry.
				PropertyInfo pInfo = null;
				lineGroup = new TextLineGroup();
				lineGroup.Add( new TextLine(MultiLanguageUtil.TranslateStringID("TP_cat_general", "General settings"), true));
				IProperties prop = profile.MillingStrategy.GlobalParameters;
				String[] propName = prop.GetProperties();
				if (propName != null)
				{
					foreach ( String name in propName )
					{
						pInfo = prop.GetInfo(name);

						if (pInfo.IsDisabled)
						{
							continue;
						}

						if (pInfo.Name == "joboid") continue;

						bool propIsEnum = pInfo.IsEnum;

						object obj = prop.GetValue(name);
						String human;
						if (obj != null)
						{
							human = obj.ToString();
							// Booleans are printed as translated Yes or No; enum values are
							// replaced by the label of the item whose value has the same string
							// form, and keep their raw text if none matches; null values print as
							// an empty string.
							if (obj.GetType() == typeof(System.Boolean))
							{
								if (human.Equals("true", StringComparison.OrdinalIgnoreCase))
									human = MultiLanguageUtil.TranslateStringID("General_Yes", "Yes");
								else
									human = MultiLanguageUtil.TranslateStringID("General_No", "No");
							}
							else
								if ( propIsEnum )
							{
								foreach (EnumItem item in pInfo.EnumItems)
								{
									if (item.Value.ToString() == obj.ToString())
									{
										human =  item.Label.GetString();
										break;
									}
								}
							}
						}
						else
						{
							human = "";
						}

						lineGroup.Add(new TextLine(SettingsPrintDocument.mTabSpace + pInfo.Label.GetString() + SettingsPrintDocument.mTabSpace + human, false));
					}
				}
				groups.Add(lineGroup);

				MillStrategyJob[] jobs = profile.MillingStrategy.GetJobs();

				// Each job gets its own group whose title is the translated "Job" followed
				// directly by its number, starting at 1; three jobs give Job1, Job2 and Job3, each
				// next to the job's name.
				int i = 1;
				if (jobs != null)
				{
					foreach (MillStrategyJob j in jobs)
					{
						lineGroup = new TextLineGroup();
						lineGroup.Add(new TextLine(MultiLanguageUtil.TranslateStringID("General_Job", "Job") + i.ToString(), j.Name, true, false));
						i++;
						prop = j.Parameters;
						propName = prop.GetProperties();

						if (propName != null)
						{
							foreach (String name in propName)
							{
								pInfo = prop.GetInfo(name);
								if (pInfo.IsDisabled)
								{
									continue;
								}

								if (pInfo.Name == "joboid") continue;

								bool propIsEnum = pInfo.IsEnum;


								object obj = prop.GetValue(name);
								String human;
								if (obj != null)
								{
									human = obj.ToString();
									if (obj.GetType() == typeof(System.Boolean))
									{
										if (human.Equals("true", StringComparison.OrdinalIgnoreCase))
											human = MultiLanguageUtil.TranslateStringID("General_Yes", "Yes");
										else
											human = MultiLanguageUtil.TranslateStringID("General_No", "No");
									}
									else if (obj.GetType() == typeof(Tool))
									{
										human = (obj as Tool).Name;
									}
									else if (propIsEnum)
									{
										foreach (EnumItem item in pInfo.EnumItems)
										{
											if (item.Value.ToString() == obj.ToString())
											{
												human = item.Label.GetString();
												break;
											}
										}
									}
								}
								else
								{
									human = "";
								}

								lineGroup.Add(new TextLine(SettingsPrintDocument.mTabSpace + pInfo.Label.GetString() + SettingsPrintDocument.mTabSpace + human, false));
							}
						}
						groups.Add(lineGroup);
					}
				}
			}

			// The groups are returned in profile order: for each profile, filters first, then
			// general parameters, then one group per job.
			return groups;
		}
		
		protected override System.Drawing.Image GetProfileIcon(GenericSettingsBasePanel.ProfileItem pItem)
		{
			// No icon is shown for empty items or items without a strategy.
			if (pItem == null || pItem.ItemObject == null) return null;
			MillStrategyProfile spItem = pItem.ItemObject as MillStrategyProfile;
			if (spItem == null || spItem.MillingStrategy == null)
				return null;
			// The password icon takes precedence. Only an unprotected, code-protected strategy
			// gets the valid or invalid icon, chosen by IsLicensed; each image is scaled to a
			// square the height of a list row.
			if (spItem.MillingStrategy.IsPasswordProtected())
				return landaRex.GraphicsUtil.ResizeImage(Globals.imBmpButtonSettingProtect, profileOLV.RowHeight, profileOLV.RowHeight);
			else if (spItem.MillingStrategy.IsCodeProtected())
				if (spItem.MillingStrategy.IsLicensed('w'))
					return landaRex.GraphicsUtil.ResizeImage(Globals.imBmpCodeProtectValid, profileOLV.RowHeight, profileOLV.RowHeight);
				else
					return landaRex.GraphicsUtil.ResizeImage(Globals.imBmpCodeProtectInvalid, profileOLV.RowHeight, profileOLV.RowHeight);
			else
				return null;
		}
		
		//*********** Dispose ***************
		protected override void Dispose(bool disposing)
		{
			// Dispose self
			if (disposing && components != null)
			{
				components.Dispose();

				// Removing the handler with a new delegate works because delegates for the same
				// method on the same object compare as equal.
				if ( mFilteringPropGridPanel != null )
					mFilteringPropGridPanel.FilterValuesUpdatedEvent -= new PropertyGridPanelFiltering.FilterValuesUpdatedEventHandler( mFilteringPanel_FilterValuesUpdatedEvent  );				
			}

			// Dispose base
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			panelContent.SuspendLayout();
			SuspendLayout();
			// 
			// panelContent
			// 
			panelContent.Dock = DockStyle.Fill;
			panelContent.Size = new System.Drawing.Size(424, 295);
			// 
			// MillStrategySettingsPanel
			// 
			InitializePanelControls();
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Name = "MillStrategySettingsPanel";
			Size = new System.Drawing.Size(724, 375);
			panelContent.ResumeLayout(false);
			ResumeLayout(false);

		}
		#endregion

	}
}
