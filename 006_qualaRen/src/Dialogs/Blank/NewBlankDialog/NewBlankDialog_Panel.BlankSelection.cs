/*
 * Builds and runs the blank-selection page of the new-blank dialog: a filtering grid (material,
 * geometry, color, minimum height) above a drop-down blank-type selector, both filled from a
 * FilterOperations object built from the domain model. Construction calls InitializeComponent,
 * which calls InitializePanelControlsDerived to create the selector, create the filter grid, fill
 * it in InitializeFilter and hide it when it has no filters or is switched off. Filter selections
 * are first copied from an optional parent filter grid. Every later filter change flows through
 * SetSelectedBlankTypeData, which reads the chosen values back and narrows the blank-type combo
 * box. Blank-type and scaling changes re-evaluate whether the parent dialog's OK button is
 * enabled.
 */
using System.Collections;
using System.Windows.Forms;
using qualaRen.AppLogic;
using valneVex.AppLogic;
using landaRex;
using Sylenix.Dental;

namespace qualaRen.Dialogs.Blank.NewBlankDialog
{
  /// <summary>
  /// Container class with panel for selecting blank.
  /// </summary>
  public class NewBlankPanel_BlankSelection : NewBlankPanel
  {

    #region private variables

    #region system

    /// <summary>
    /// Set from the constructor argument; not read anywhere else in this class.
    /// </summary>
    private bool									mPreselectFromModel;

    #endregion

    #region controls

    /// <summary>
    /// The panel's own filter grid, created in InitializePanelControlsDerived; it is disposed and
    /// set to null in Dispose, and SetSelectedBlankTypeData stops early once it is null.
    /// </summary>
    valneVex.PropertyGridPanelFiltering		mFilteringPropGridPanel;
    /// <summary>
    /// Filter grid of the calling dialog, possibly null; it is only read, to copy its current
    /// selections into the new grid during InitializeFilter.
    /// </summary>
    valneVex.PropertyGridPanelFiltering		mFilteringPropGridPanelFromParent;

    #endregion 

    /// <summary>
    /// Built from the model during initialization; it supplies every list (materials, geometries,
    /// colors, blank types, minimum heights) shown in the filters and the lookups by ID.
    /// </summary>
    FilterOperations								mFilterOperations;

    /// <summary>
    /// Cleared only by HideGroupBoxFiltering; PanelHeight reads it to decide whether row 0 of the
    /// content table gets any height.
    /// </summary>
    private bool									filteringVisible = true; // switched of if not filters

    #endregion

    #region public functions
    
    /// <summary>
    /// Constructor. 
    /// </summary>
    public	NewBlankPanel_BlankSelection		(Sylenix.Dental.DomainModel			model,
																				bool											preselectFromModel,
                                         valneVex.PropertyGridPanelFiltering		filteringPropGridPanel)
      : base(model)
		{

      // Both values are stored before InitializeComponent, because InitializeComponent runs
      // InitializePanelControlsDerived, which reads the parent filter grid.
      mPreselectFromModel				= preselectFromModel;
      mFilteringPropGridPanelFromParent = filteringPropGridPanel;
			
      // Assigned before InitializeComponent builds the child controls, so layout with
      // AutoScaleMode.Font starts from the message-box font.
      this.Font							 = System.Drawing.SystemFonts.MessageBoxFont;

			InitializeComponent();
      
      // for localization
      valneVex.Globals.SetLabelFont(this);

    } // constructor

    #endregion

    #region update front end

    /// <summary>
    /// Runs once, from InitializeComponent inside SuspendLayout; it relies on mModel already being
    /// set by the base constructor.
    /// </summary>
    protected void InitializePanelControlsDerived()
    {

      #region initilize the FilterOperations object from the DomainModel

      // The four Initialize calls fill the lists that the selector and InitializeFilter read next,
      // so they must run before either is created.
      mFilterOperations = new FilterOperations(mModel);

      mFilterOperations.InitializeMaterials();
      mFilterOperations.InitializeBlankGeometries();
      mFilterOperations.InitializeColors();
      mFilterOperations.InitializeBlankTypes();

      #endregion
      
      #region initialize selection

		// The selector gets the same FilterOperations instance, so it works with the same lists as
		// the filter grid.
		mSelectionPanel											= new BlankSelectionPanel_DropDown(this.mModel, mFilterOperations);

      // Changing the blank type refreshes the information shown for that type and re-evaluates the
      // OK button.
      SelectionPanel.BlankTypeChangedEvent						+= new BlankSelectionPanel.BlankTypeChangedEventHandler(mSelectionPanel_BlankTypeChangedEvent);
      groupBoxSelectBlankType.Controls.Add(SelectionPanel);
      SelectionPanel.Dock										= System.Windows.Forms.DockStyle.Fill;

			SelectionPanel.BlankScalingPanel.PanelHeightChangedEvent+=new BlankScalingPanel.PanelHeightChangedEventHandler(mSelectionPanel_PanelHeightChangedEvent);
			if (SelectionPanel.BlankScalingPanel != null) {
				SelectionPanel.BlankScalingPanel.ValueChangedEvent	+=  new BlankScalingPanel.ValueChangedEventHandler(mSelectionPanel_ValueChangedEvent);
			}

      #endregion
      
      #region initialize filtering controls

      // The filter-update handler is attached before InitializeFilter fills the grid; after that,
      // every user change to a filter ends in SetSelectedBlankTypeData(null).
      mFilteringPropGridPanel									= new valneVex.PropertyGridPanelFiltering(true);
      groupBoxFiltering.Controls.Add(mFilteringPropGridPanel);
      mFilteringPropGridPanel.Dock								= System.Windows.Forms.DockStyle.Fill;
      
      mFilteringPropGridPanel  .FilterValuesUpdatedEvent		+= new valneVex.PropertyGridPanelFiltering.FilterValuesUpdatedEventHandler(mFilteringPanel_FilterValuesUpdatedEvent);

      InitializeFilter();
      // Sizes the grid for six rows regardless of how many filters InitializeFilter added.
      mFilteringPropGridPanel.SetHeightFromRows(6);
      
      #endregion

			#region hide filtering if applicable

			// Filtering is hidden when the "newBlanks_Filter" setting exists and is false, or when
			// no filter was added; a missing setting keeps filtering visible as long as at least
			// one filter exists.
			if (((AppGlobals.Instance().GetValue("newBlanks_Filter")					!= null) 
				   &&
				   (!(bool)AppGlobals.Instance().GetValue("newBlanks_Filter")))
				  ||
          mFilteringPropGridPanel == null
          ||
          mFilteringPropGridPanel.NumFilters == 0) {
        HideGroupBoxFiltering();
      }

      #endregion

    } // InitializeControls

    /// <summary>
    /// Height of panel.
    /// </summary>
    public	override int PanelHeight 
    {
      // The getter has side effects: each read rewrites the absolute heights of all four table
      // rows and returns the total absolute height of the content table.
      get
      {
        // Layout is suspended while the four row styles are replaced and resumed without forcing a
        // layout pass; the caller decides when to lay out.
        CustomTableLayoutPanelContent.SuspendLayout();
        
                                        // GroupBoxFiltering (Filtering), has row height of Absolute 0.0
        if (filteringVisible) {
          // Row 0 holds the filter group box frame plus the grid's own height; once
          // HideGroupBoxFiltering has run it stays at 0.
          CustomTableLayoutPanelContent.RowStyles[0]								= new RowStyle(SizeType.Absolute,	ControlUtil.GetGroupBoxHeight(groupBoxFiltering)	+ mFilteringPropGridPanel.GetAbsoluteHeight());
        } else {
          CustomTableLayoutPanelContent.RowStyles[0]								= new RowStyle(SizeType.Absolute,	0.0F);
        }
                                        // GroupBoxSelectBlankType (SelectBlank), has row height of Percent 100.0
        CustomTableLayoutPanelContent.RowStyles[1]									= new RowStyle(SizeType.Absolute,	(float)( ControlUtil.GetGroupBoxHeight(groupBoxSelectBlankType)
                                                                                                                                                                  +
                                                                                                                                                                  SelectionPanel.GetPanelHeight() ) );

                                        // GroupboxData (Data), has row height of Absolute 0.0
        if (dataVisible) {
          // dataVisible comes from the base panel; when it is false the data row collapses to 0,
          // like the filter row.
          CustomTableLayoutPanelContent.RowStyles[2]								= new RowStyle(SizeType.Absolute,	 ControlUtil.GetGroupBoxHeight(groupBoxData)
                                                                                                              +
                                                                                                              ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelData));
        } else {
          CustomTableLayoutPanelContent.RowStyles[2]								= new RowStyle(SizeType.Absolute,	0.0F);
        }
                                        // GroupBoxBlankID (Naming), has row height of Absolute
        CustomTableLayoutPanelContent.RowStyles[3]									= new RowStyle(SizeType.Absolute,	 ControlUtil.GetGroupBoxHeight(groupBoxBlankID)
                                                                                                              +
                                                                                                              ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelNaming));

        CustomTableLayoutPanelContent.ResumeLayout(false);

        // With filtering hidden and no data row, for example, only rows 1 and 3 contribute to the
        // returned height.
        return (int)ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelContent);
      }
    }

    public override void Shown()
    {
      // !!! adapt the width of the property value column - from the initializeFilter function, we know first here the true width of the filtering group box. So we can update the width of the property value column
      mFilteringPropGridPanel.UpdateColumnSize();
    }

    #endregion

    #region filter functions

    /// <summary>
    /// Initialize filter. 
    /// </summary>
    void	InitializeFilter					( )
    {

      // Clearing first lets the grid be filled from scratch; every filter below is added only when
      // its own setting is true.
      mFilteringPropGridPanel.ClearFilter();

      string NONE_CHOICE_STRING						= MultiLanguageUtil.TranslateStringID("General_Filter_None", "-");
      // The same isValid flag is passed by ref to each parent lookup and tested right after that
      // call, so each result depends only on the latest lookup.
      bool   isValid = true;

      // flags for understanding if selection shall occur

      bool												selectFilters_Material		= (AppGlobals.Instance().GetValue("newBlanks_SelectFilters_Material") != null) && ((bool)AppGlobals.Instance().GetValue("newBlanks_SelectFilters_Material"));
      // Each flag is false when its setting is absent, so a filter only appears when its setting
      // exists and is true.
      bool												selectFilters_Height			= (AppGlobals.Instance().GetValue("newBlanks_SelectFilters_Height")		!= null) && ((bool)AppGlobals.Instance().GetValue("newBlanks_SelectFilters_Height"));
      bool												selectFilters_BlankGeometry	= (AppGlobals.Instance().GetValue("newBlanks_SelectFilters_Geometry")		!= null) && ((bool)AppGlobals.Instance().GetValue("newBlanks_SelectFilters_Geometry"));
      bool												selectFilters_Color					=	(AppGlobals.Instance().GetValue("newBlanks_SelectFilters_Color")		!= null) && ((bool)AppGlobals.Instance().GetValue("newBlanks_SelectFilters_Color"));
      
      // initialze filter controls from SelectionDialog from model and input parameters

      Sylenix.Dental.Material locMaterial = mModel.GetMaterial();

      // Material

      if (selectFilters_Material)
      {
        // Each filter list starts with a "none" entry whose ID is an empty string, followed by the
        // entries from FilterOperations.
        Material[]												materials					= this.mFilterOperations.GetMaterialsValidForSelection;
        ArrayList													materialList			= new ArrayList();

        materialList.Add( new valneVex.PropertyGridPanelFiltering.enumItem(NONE_CHOICE_STRING, "", true) );
        
        if (materials != null &&
            materials.Length > 0)
        {
          foreach (Material mat in materials)
          {
            // Null materials are skipped, so the list may be shorter than the array plus one.
            if (mat != null) {
              materialList.Add( new valneVex.PropertyGridPanelFiltering.enumItem(mat.Name, mat.ID, true) );
            }
          }
        }


        mFilteringPropGridPanel.AddFilter(materialList, MultiLanguageUtil.TranslateStringID("General_Material", "Material"), NONE_CHOICE_STRING, false);
        
        // The material preselected is the model's material unless the parent grid holds a valid
        // selection whose ID matches a selectable material; for example, parent ID "M2" with
        // materials M1 and M2 picks M2, while an ID not in the list keeps the model's material.
        if (this.mFilteringPropGridPanelFromParent != null)
        {
          string	selMaterial		= this.mFilteringPropGridPanelFromParent.GetSelectedIDFromEnum(MultiLanguageUtil.TranslateStringID("General_Material", "Material"), ref isValid);
          if (isValid &&
              materials != null &&
              materials.Length > 0)
          {
            foreach (Material mat in materials)
            {
              if (mat != null &&
                  mat.ID == selMaterial)
              {
                locMaterial = mat;
                break;
              }
            }
          }
        }
        // When neither the model nor the parent gives a material, the grid keeps its default
        // selection.
        if (locMaterial != null) {
          mFilteringPropGridPanel.FilterValueSetSelectionEnum(MultiLanguageUtil.TranslateStringID("General_Material", "Material"), locMaterial.ID);
        }
      } // Material

      // BlankGeometry

      if (selectFilters_BlankGeometry)
      {
        BlankGeometry[]										geometries				= this.mFilterOperations.GetGeometries();
        ArrayList													geometryList			= new ArrayList();
        
        geometryList.Add( new valneVex.PropertyGridPanelFiltering.enumItem(NONE_CHOICE_STRING, "", true) );

        // Unlike the material and color loops, this loop does not check the entries for null.
        if (geometries != null)
        {
          foreach (BlankGeometry geom in geometries)
          {
            geometryList.Add( new valneVex.PropertyGridPanelFiltering.enumItem(geom.Name, geom.ID, true) );
          }
        }

        mFilteringPropGridPanel.AddFilter(geometryList,	MultiLanguageUtil.TranslateStringID("Math_Geometry", "Geometry"), NONE_CHOICE_STRING, false);
        // The parent's geometry ID is passed on as it is, without checking it against the geometry
        // list.
        if (this.mFilteringPropGridPanelFromParent != null)
        {
          string	selGeom		= this.mFilteringPropGridPanelFromParent.GetSelectedIDFromEnum(MultiLanguageUtil.TranslateStringID("Math_Geometry", "Geometry"), ref isValid);
          if (isValid)
          {
            mFilteringPropGridPanel.FilterValueSetSelectionEnum(MultiLanguageUtil.TranslateStringID("Math_Geometry", "Geometry"), selGeom);
          }
        }
      } // if (selectFilters_BlankGeometry)

      // Color

      if (selectFilters_Color)
      {
        Sylenix.Dental.Color[]								colors						= this.mFilterOperations.GetColors();
        ArrayList													colorList					= new ArrayList();
        
        colorList.Add( new valneVex.PropertyGridPanelFiltering.enumItem(NONE_CHOICE_STRING, "", true) );

        if (colors != null)
        {
          foreach (Sylenix.Dental.Color col in colors)
          {
            if (col != null)
            {
              colorList.Add( new valneVex.PropertyGridPanelFiltering.enumItem(col.Name, col.ID, true) );
            }
          }
        }
        // Color follows the same pattern as geometry: a "none" entry, the non-null colors, then
        // the parent's selection when valid.
        mFilteringPropGridPanel.AddFilter(colorList, MultiLanguageUtil.TranslateStringID("General_Color", "Color"), NONE_CHOICE_STRING, false);
        if (this.mFilteringPropGridPanelFromParent != null)
        {
          string	selCol		= this.mFilteringPropGridPanelFromParent.GetSelectedIDFromEnum(MultiLanguageUtil.TranslateStringID("General_Color", "Color"), ref isValid);
          if (isValid)
          {
            mFilteringPropGridPanel.FilterValueSetSelectionEnum(MultiLanguageUtil.TranslateStringID("General_Color", "Color"), selCol);
          }
        }
      } // if (selectFilters_Color)

      // MinimumHeight
      
      if (selectFilters_Height)
      {
        // The minimum-height list is built for the material chosen above, so the material section
        // must run before this one.
        ArrayList													minHeightIDsNAMEs	= this.mFilterOperations.BuildMinHeightFilterList(locMaterial);
		
        mFilteringPropGridPanel.AddFilter(minHeightIDsNAMEs, MultiLanguageUtil.TranslateStringID("Form_Dialog_LoadBlank_MinHeight", "Minimum height"), NONE_CHOICE_STRING, false);
				// Index 1 is selected by default; a valid selection in the parent grid then
				// replaces it.
				mFilteringPropGridPanel.FilterValueSetSelectionIndexEnum(MultiLanguageUtil.TranslateStringID("Form_Dialog_LoadBlank_MinHeight", "Minimum height"), 1);
        if (this.mFilteringPropGridPanelFromParent != null)
        {
          string	selMinHeightID		= this.mFilteringPropGridPanelFromParent.GetSelectedIDFromEnum(MultiLanguageUtil.TranslateStringID("Form_Dialog_LoadBlank_MinHeight", "Minimum height"), ref isValid);
          if (isValid)
          {
            mFilteringPropGridPanel.FilterValueSetSelectionEnum(MultiLanguageUtil.TranslateStringID("Form_Dialog_LoadBlank_MinHeight", "Minimum height"), selMinHeightID);
          }
        }
      } // if (selectFilters_Height)

      // BlankType

      Sylenix.Dental.BlankType								locBlankType					= null;

      // The blank type is only taken from the parent grid; without a parent or with an invalid
      // selection, null is passed on and no specific type is requested.
      if (this.mFilteringPropGridPanelFromParent != null)
      {
        string	selBlankTypeID		= this.mFilteringPropGridPanelFromParent.GetSelectedIDFromEnum(MultiLanguageUtil.TranslateStringID("Milling_BlankType", "Blank type"), ref isValid);
        if (isValid)
        {
          locBlankType			= this.mFilterOperations.GetBlankType(selBlankTypeID);
        }
      }

      // Goes through the override below, which reads back the filters just set and fills the
      // blank-type combo box.
      SetSelectedBlankTypeData(locBlankType);


    } // InitializeFilter

    /// <summary>
    /// Returns null when the selector held in mSelectionPanel is not a
    /// BlankSelectionPanel_DropDown.
    /// </summary>
    private	BlankSelectionPanel_DropDown		SelectionPanel
    {
      get
      {
        return mSelectionPanel != null &&
               mSelectionPanel is BlankSelectionPanel_DropDown ?
                  mSelectionPanel as BlankSelectionPanel_DropDown :
                  null;
      }
    }

    /// <summary>
    /// Scaling value changes re-evaluate the OK button only while the panel is not closing and not
    /// in evaluation mode.
    /// </summary>
    protected void mSelectionPanel_ValueChangedEvent()		
    {
      if (!this.IsClosing &&
				  !IsEvaluation) {
        SetParentOKEnable();
      }
    }


    /// <summary>
    /// Refreshes the information for the newly selected type first, then re-evaluates the OK button
    /// for it.
    /// </summary>
    private void mSelectionPanel_BlankTypeChangedEvent ()
    {
      SetInformationFromData(SelectionPanel.GetSelectedBlankType());
      SetParentOKEnable();
    }

    /// <summary>
    /// Selected blank type. 
    /// if no blank type is selected, null will be returned 
    /// </summary>
    public override Sylenix.Dental.BlankType Selected
    {
      get 
      {
        return SelectionPanel.GetSelectedBlankType();
      }
    }

    #endregion

		#region private functions

		/// <summary>
		/// Collapses row 0 right away and sets the flag so later PanelHeight reads keep that row at
		/// 0.
		/// </summary>
		void HideGroupBoxFiltering()
    {
      ControlUtil.SetTableRowVisibility(this.CustomTableLayoutPanelContent, 0, 0.0F, false);
      this.filteringVisible     = false;
    }

    #endregion

    #region State functions

		/// <summary>
		/// Load settings. 
		/// </summary>
		protected override void LoadSettings()
		{
			base.LoadSettings();
		}

    #endregion

		/// <summary>
		/// Process command key. 
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Return or Tab while the name box has focus moves focus to the parent's OK button (if
			// enabled) and is consumed; any other key, or the same keys elsewhere, go to the base
			// handling.
			if (keyData					== Keys.Return | keyData == Keys.Tab) 
			{
				if (this.textBoxName.Focused) {	
          SetParentOKFocusIfEnabled();

					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Check if selection can be made. Supress if requirements are not fulfilled. Set OK button accordingly. 
		/// </summary>
    protected override bool SetParentOKEnableNoSelection()
    {
      // Without a parent dialog there is no OK button to update, so the result is false.
      if (mParent == null) {
        return false;
      }

      // OK is enabled only when a blank type is selected and the scaling input is valid; Enabled
      // is written only when its value actually changes.
      if (Selected != null &&
          this.mSelectionPanel.BlankScalingPanel.ScalingInputValid()) {
        if (!mParent.OkButton.Enabled) {
          mParent.OkButton.Enabled = true;
        }
        return true;
      } else {
        if (mParent.OkButton.Enabled) {
          mParent.OkButton.Enabled = false;
        }
        return false;
      }
    }


    /// <summary>
    /// Called from InitializeFilter and on every filter change; it reads the current selections
    /// from this panel's own grid, not the parent's, and narrows the blank-type combo box to match
    /// them.
    /// </summary>
    protected override void SetSelectedBlankTypeData(BlankType selBlankType)
    {
      base.SetSelectedBlankTypeData(selBlankType);
      // After Dispose the grid is null, so late calls return here after the base update.
      if (this.mFilteringPropGridPanel == null) return;

      // similar to function InitializeFilter

      string NONE_CHOICE_STRING						= MultiLanguageUtil.TranslateStringID("General_Filter_None", "-");
      bool    isValid = true;



			// flags for understanding if the respective panel is visible or not. Correct calculation of its height
			bool												selectFilters_Height			= (AppGlobals.Instance().GetValue("newBlanks_SelectFilters_Height")			!= null) && ((bool)AppGlobals.Instance().GetValue("newBlanks_SelectFilters_Height"));

			// initialze filter control from SelectionDialog from model and input parameters

			Sylenix.Dental.Material locMaterial = null;

      // Material

      bool    selectFilters_Material						= (AppGlobals.Instance().GetValue("newBlanks_SelectFilters_Material") != null) && ((bool)AppGlobals.Instance().GetValue("newBlanks_SelectFilters_Material"));
      // Unlike InitializeFilter, the material starts as null here, so only a valid grid selection
      // that matches a selectable material sets it.
      if (selectFilters_Material)
      {
        string selMaterial = this.mFilteringPropGridPanel.GetSelectedIDFromEnum(MultiLanguageUtil.TranslateStringID("General_Material", "Material"), ref isValid);
        if (isValid)
        {
          Sylenix.Dental.Material[] materials					= this.mFilterOperations.GetMaterialsValidForSelection;
          if (materials != null &&
              materials.Length > 0)
          {
            foreach (Sylenix.Dental.Material mat in materials)
            {
              if (mat != null &&
                  mat.ID == selMaterial)
              {
                locMaterial = mat;
                break;
              }
            }
          }
        }
        else
        {
          // An invalid material selection hides all scaling controls.
          mSelectionPanel.BlankScalingPanel.Scaling_HideAll();
        }
      } // Material
 
			// min height

			if (selectFilters_Height)
      {
				// The height list depends on the material, so it is rebuilt for the current
				// material, and the previously selected index is read before it is replaced.
				ArrayList													minHeightIDsNAMEs		= this.mFilterOperations.BuildMinHeightFilterList(locMaterial);
        int																indexMinHeight				= this.mFilteringPropGridPanel.GetSelectedIndexFromEnum(MultiLanguageUtil.TranslateStringID("Form_Dialog_LoadBlank_MinHeight", "Minimum height"), ref isValid);
        mFilteringPropGridPanel.AddFilter(minHeightIDsNAMEs,	MultiLanguageUtil.TranslateStringID("Form_Dialog_LoadBlank_MinHeight", "Minimum height"), NONE_CHOICE_STRING, false);
        // The old index is restored only when it is 0 or more; the same index may name a different
        // value in the rebuilt list.
        if (indexMinHeight >= 0)
        {
          mFilteringPropGridPanel.FilterValueSetSelectionIndexEnum(MultiLanguageUtil.TranslateStringID("Form_Dialog_LoadBlank_MinHeight", "Minimum height"), indexMinHeight);
        }
      } // (selectFilters_Height)

      // BlankGeometry and Color

      Sylenix.Dental.BlankGeometry				filterBlankGeometry = null;
      bool																selectFilters_BlankGeometry	= (AppGlobals.Instance().GetValue("newBlanks_SelectFilters_Geometry") != null) && ((bool)AppGlobals.Instance().GetValue("newBlanks_SelectFilters_Geometry"));
      // Geometry and color are looked up by the selected ID; with the filter switched off, an
      // invalid selection or no match, they stay null.
      if (selectFilters_BlankGeometry)
      {
        string selGeom = this.mFilteringPropGridPanel.GetSelectedIDFromEnum(MultiLanguageUtil.TranslateStringID("Math_Geometry", "Geometry"), ref isValid);
        if (isValid)
        {
          Sylenix.Dental.BlankGeometry[] geoms = this.mFilterOperations.GetGeometries();
          if (geoms != null &&
              geoms.Length > 0)
          {
            foreach (Sylenix.Dental.BlankGeometry geom in geoms)
            {
              if (geom != null &&
                  geom.ID == selGeom)
              {
                filterBlankGeometry = geom;
                break;
              }
            }
          }
        }
      } // if (selectFilters_BlankGeometry)

      Sylenix.Dental.Color						filterColor					= null;
      bool																selectFilters_Color					= (AppGlobals.Instance().GetValue("newBlanks_SelectFilters_Color")		!= null) && ((bool)AppGlobals.Instance().GetValue("newBlanks_SelectFilters_Color"));
      if (selectFilters_Color)
      {
        string selCol = this.mFilteringPropGridPanel.GetSelectedIDFromEnum(MultiLanguageUtil.TranslateStringID("General_Color", "Color"), ref isValid);
        if (isValid)
        {
          Sylenix.Dental.Color[] cols = this.mFilterOperations.GetColors();
          if (cols != null &&
              cols.Length > 0)
          {
            foreach (Sylenix.Dental.Color col in cols)
            {
              if (col != null &&
                  col.ID == selCol)
              {
                filterColor = col;
                break;
              }
            }
          }
        }
      } // if (selectFilters_Color)


      // minHeight takes the parsed selection; minHeightOriginal is filled only when that parse
      // leaves minHeight at 0, from the entry at index 1, the same index selected by default in
      // InitializeFilter.
      double														minHeight						= 0.0;
      double														minHeightOriginal		= 0.0;
      bool																hasMinHeight				= false;

      if (selectFilters_Height)
      {
        string minHeightString = this.mFilteringPropGridPanel.GetSelectedStringFromEnum(MultiLanguageUtil.TranslateStringID("Form_Dialog_LoadBlank_MinHeight", "Minimum height"), ref isValid);
        hasMinHeight = this.mFilterOperations.GetMinHeight(minHeightString, ref minHeight);
        // For example, a selection that parses to 0 makes the code parse the index-1 entry into
        // minHeightOriginal instead, while minHeight stays 0.
        if (minHeight == 0)
        {
          // not a number - try to have a look at the original value from settings
          minHeightString = this.mFilteringPropGridPanel.GetSelectedStringFromIndexEnum(MultiLanguageUtil.TranslateStringID("Form_Dialog_LoadBlank_MinHeight", "Minimum height"), 1, ref isValid);
          this.mFilterOperations.GetMinHeight(minHeightString, ref minHeightOriginal);
        }
      }
      
      // An empty ID is passed when no blank type was given, as happens on every filter change.
      string curBlankTypeID											= string.Empty;
      if (selBlankType != null) {
        curBlankTypeID = selBlankType.ID;
      }

      // All collected filter values go to the selector in one call, together with the blank type
      // that should stay selected where possible.
      SelectionPanel.UpdateBlankTypeComboBox(locMaterial, hasMinHeight, minHeight, minHeightOriginal, filterBlankGeometry, filterColor, curBlankTypeID);

    } // SetSelectedBlankTypeData (Sylenix.Dental.BlankType selBlankType)

    /// <summary>
    /// A filter change requests no specific blank type; the combo box is only refilled for the new
    /// filter values.
    /// </summary>
    private void mFilteringPanel_FilterValuesUpdatedEvent()
    {
      SetSelectedBlankTypeData(null);
    }

    #region disposal

    /// <summary>
    /// destructor
    /// </summary>
    ~NewBlankPanel_BlankSelection ()
    {
      // The finalizer passes false, so the managed cleanup block in Dispose is skipped.
      Dispose(false);
    }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
        // Disposing the grid and clearing the field makes later SetSelectedBlankTypeData calls
        // return early.
        if (this.mFilteringPropGridPanel != null)
        {
          mFilteringPropGridPanel.Dispose();
          mFilteringPropGridPanel		= null;
        }  

        // Removing the handlers from the selector stops it from calling into this panel after
        // disposal; a new delegate for the same method and target removes the one added earlier.
        if (this.SelectionPanel != null)
        {
          SelectionPanel.BlankTypeChangedEvent                -= new BlankSelectionPanel.BlankTypeChangedEventHandler(mSelectionPanel_BlankTypeChangedEvent);

					if (SelectionPanel.BlankScalingPanel != null) {
						SelectionPanel.BlankScalingPanel.PanelHeightChangedEvent		-= new BlankScalingPanel.PanelHeightChangedEventHandler(mSelectionPanel_PanelHeightChangedEvent);
						SelectionPanel.BlankScalingPanel.ValueChangedEvent				-= new BlankScalingPanel.ValueChangedEventHandler(mSelectionPanel_ValueChangedEvent);
					}
        }
        
        if (this.mFilteringPropGridPanel != null)
        {
          mFilteringPropGridPanel.FilterValuesUpdatedEvent    -= new valneVex.PropertyGridPanelFiltering.FilterValuesUpdatedEventHandler(mFilteringPanel_FilterValuesUpdatedEvent);
				}
      } //disposing

			// The base cleanup runs last, after this panel's own controls and handlers are
			// released.
			base.Dispose( disposing );
		} // Dispose

    #endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{ 

      this.SuspendLayout();

      InitializePanelControlsDerived(); 
 
      this.AutoScaleDimensions                      = new System.Drawing.SizeF(6, 13);
      this.AutoScaleMode                            = System.Windows.Forms.AutoScaleMode.Font;
      this.Name                                     = "NewBlankPanel_BlankSelection";
      
      this.ResumeLayout(false);
    } // InitializeComponent

    #endregion

  } // class NewBlankPanel_BlankSelection

} // namespace
