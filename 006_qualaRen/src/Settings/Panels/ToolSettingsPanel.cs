/*
 * Edits the domain model's tool records in a settings panel. One side holds a filterable, sorted
 * list; the other holds a form for type, number, comment, geometry values, taper and shank flags
 * and holder, beside a 3D mesh preview. Selecting an item copies its tool into the controls
 * through SetSelectedObjectData and SetValuesFromTool. Create, edit and copy read the controls
 * back through SetToolValues and commit them through one shared ToolSet, undoing the in-memory
 * change when SaveChanges throws. Data-table rows are shown or hidden by the chosen type and by
 * the tool's disabled properties, which ProvokePropertyDisabling and SetLayout recompute. The
 * flags mDisableCheckedChanged and mPanelBasedLayoutUpdate keep values loaded by code from being
 * treated as user edits.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using landaRex;
using valneVex;
using valneVex.Components;
using static landaRex.fmPrintUtil;
using qualaRen.Settings.Print;

using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Utils;
using Color = System.Drawing.Color;


namespace qualaRen.Settings.Panels
{
    public partial class ToolSettingsPanel : SettingsBasePanel
    {
        /// <summary>
        /// Height passed for every row shown or hidden in the data table; -1 means it has not been
        /// captured yet. It is read lazily from row 10, the thick-shank row, which the designer
        /// gives an absolute 30 and which no code here ever hides, so the captured value stays a
        /// real row height even after other rows have collapsed.
        /// </summary>
        private float CustomTableLayoutPanelDataRowHeight = -1;

        /// <summary>
        /// Shared by list loading, create, copy, edit and delete: tools are added to or removed
        /// from this set, and changes are committed with SaveChanges.
        /// </summary>
        private ToolSet toolSet;
        /// <summary>
        /// Sorted by Array.Sort in GetToolHolders. Index i here is the holder at combo index i of
        /// comboBoxHolder, and SetToolValues relies on that to turn the chosen combo position back
        /// into a holder object.
        /// </summary>
        private ToolHolder[] mToolHolders;
        private DomainModel mModel;
        private qualaRen.AppLogic.FilterOperations filterOperations;
        /// <summary>
        /// Tool type entries from FilterOperations, used both for the filter choices and for the
        /// type combo's labels. They must be set before GetToolTypes iterates them.
        /// </summary>
        private EnumItem[] mToolTypes;

        #region Listfiltering code

        /// <summary>
        /// Built in code rather than by the designer: a group box holding the filter grid, placed
        /// in row 0 of a table that InitializeListFiltering inserts above the profile list.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxFiltering;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelListFiltering;

        private valneVex.PropertyGridPanelFiltering mFilteringPropGridPanel;

        #endregion

        /// <summary>
        /// Mesh preview, created in InitializeModelView during InitializeComponent and redrawn by
        /// SetValuesFromTool and GeometricValueChangedEvent.
        /// </summary>
        private valneVex.Windows.Panels.ModelViewPanel mModelViewPanel;

        /// <summary>
        /// Numeric inputs created at runtime inside each field's table cell. The ten geometry
        /// inputs share GeometricValueChangedEvent; mCustomUpDownNumber is the only one not bound
        /// to it.
        /// </summary>
        private valneVex.Components.CustomNumericUpDownControl mCustomUpDownChamferLength;
        private valneVex.Components.CustomNumericUpDownControl mCustomUpDownCornerRadius;
        private valneVex.Components.CustomNumericUpDownControl mCustomUpDownCollarDiameter;
        private valneVex.Components.CustomNumericUpDownControl mCustomUpDownDiameter;
        private valneVex.Components.CustomNumericUpDownControl mCustomUpDownLength;
        private valneVex.Components.CustomNumericUpDownControl mCustomUpDownNumber;
        private valneVex.Components.CustomNumericUpDownControl mCustomUpDownShankDia;
        private valneVex.Components.CustomNumericUpDownControl mCustomUpDownTaperAngle;
        private valneVex.Components.CustomNumericUpDownControl mCustomUpDownTipLength;
        private valneVex.Components.CustomNumericUpDownControl mCustomUpDownTipAngle;
        private valneVex.Components.CustomNumericUpDownControl mCustomUpDownCompensationLength;

        /// <summary>
        /// True while code, not the user, sets the checkbox values, so the CheckedChanged handlers
        /// skip their layout and tool updates.
        /// </summary>
        private bool mDisableCheckedChanged;
        /// <summary>
        /// True only inside a checkbox handler. It makes SetLayout judge row visibility from a
        /// scratch tool built from the checkboxes instead of from the selected stored tool.
        /// </summary>
        private bool mPanelBasedLayoutUpdate;

        /// <summary>
        /// Order matters here. InitializeComponent, which also builds the model view, creates the
        /// table cells that InitializeNumericUpDown fills. InitializeListFiltering sets mToolTypes
        /// before GetToolTypes iterates it. The value-changed handlers are bound last, so values
        /// loaded while the list is first filled do not trigger preview redraws.
        /// </summary>
        public ToolSettingsPanel(DomainModel model)
        {
            mModel = model;

            Font = SystemFonts.MessageBoxFont;

            InitializeComponent();
            InitializeNumericUpDown();

            valneVex.Globals.SetLabelFont(this);
            InitializeListFiltering();
            InitializeFilterPanelSize();
            InitializeImageControl();
           
            // The preferred height is the sum of the absolute row heights of the data table and
            // the base table, rounded; the width adds the horizontal margin. Example: heights
            // 600.4 and 45.2 give 645.6, which rounds to 646.
            mBasisSize.Height = (int)Math.Round(ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelData) + ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelBase));
            mBasisSize.Width = Width + this.Margin.Horizontal;

            // Needs the numeric inputs to exist already, since it sets their decimal places. It
            // may also switch the panel to no-edit or no-create/delete mode.
            LoadSettings();

            this.InitializeDataControl(groupBoxData);
            this.HideResetButton();
            this.HideImportButton();

            GetToolTypes();
            GetToolHolders();
            // GetProfiles reads the type filter, so the filter panel has to be built before this
            // call.
            GetProfiles();

            BindValueChangedEvents();
        }

        /// <summary>
        /// Selects, and scrolls to, the first list item whose tool has the same ID as the given
        /// tool. A null tool or an empty list returns at once, and the selection is unchanged when
        /// no ID matches.
        /// </summary>
        public void SelectTool(Tool tool)
        {
            if (tool == null || profileOLV == null || profileOLV.Objects == null) return;
            
            foreach (ProfileItem profileItem in profileOLV.Objects)
            {
                if (profileItem != null && profileItem.ItemObject != null && (profileItem.ItemObject as Tool).ID == tool.ID)
                {
                    profileOLV.SelectedObject = profileItem;
                    profileOLV.EnsureModelVisible(profileItem);

                    break;
                }
            }
        }

        /// <summary>
        /// Name variant: an exact, case-sensitive match on the item's display name. A blank or
        /// whitespace-only name returns at once.
        /// </summary>
        public void SelectTool(string toolName)
        {
            if (toolName.Trim() == "" || profileOLV == null || profileOLV.Objects == null) return;

            foreach (ProfileItem profileItem in profileOLV.Objects)
            {
                if (profileItem != null && profileItem.ItemObject != null && profileItem.ItemName == toolName)
                {
                    profileOLV.SelectedObject = profileItem;
                    profileOLV.EnsureModelVisible(profileItem);

                    break;
                }
            }
        }

        #region Listfiltering code

        /// <summary>
        /// Creates the tool-type source and the filter UI, then rearranges the base panel's list
        /// table so the filter sits above the list. Row 0 of the new table starts at height 0 and
        /// gets its real height in InitializeFilterPanelSize, which therefore has to run after this
        /// method.
        /// </summary>
        protected void InitializeListFiltering()
        {
            toolSet = new ToolSet();
            filterOperations = new qualaRen.AppLogic.FilterOperations(mModel);

            // FilterOperations must initialize its types before GetToolTypes returns them.
            filterOperations.InitializeToolTypes();
           
            mToolTypes = filterOperations.GetToolTypes();

            groupBoxFiltering = new System.Windows.Forms.GroupBox();

            this.CustomTableLayoutPanelListFiltering = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelListFiltering.ColumnCount = 1;
            this.CustomTableLayoutPanelListFiltering.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100));
            this.CustomTableLayoutPanelListFiltering.RowCount = 2;
            this.CustomTableLayoutPanelListFiltering.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0));
            this.CustomTableLayoutPanelListFiltering.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100));
            this.CustomTableLayoutPanelListFiltering.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelListFiltering.Dock = System.Windows.Forms.DockStyle.Fill;
            // profileOLV is taken out of the list table and added again at row 1, so the filtering
            // table can take row 0.
            this.CustomTableLayoutPanelList.Controls.Remove(profileOLV);
            this.CustomTableLayoutPanelList.Controls.Add(this.CustomTableLayoutPanelListFiltering, 0, 0);
            this.CustomTableLayoutPanelList.Controls.Add(profileOLV, 0, 1);

            this.groupBoxFiltering.Name = "groupBoxFiltering";
            this.groupBoxFiltering.TabStop = false;
            this.groupBoxFiltering.Tag = "Form_Settings_MillStrategyProf_Filter";
            this.groupBoxFiltering.Text = "Show for";
            this.groupBoxFiltering.Dock = DockStyle.Fill;
            this.CustomTableLayoutPanelListFiltering.Controls.Add(this.groupBoxFiltering, 0, 0);

            mFilteringPropGridPanel = new valneVex.PropertyGridPanelFiltering(false);
            mFilteringPropGridPanel.Dock = DockStyle.Fill;
            // Every filter change reloads the list through
            // mFilteringPanel_FilterValuesUpdatedEvent; Dispose removes this subscription again.
            mFilteringPropGridPanel.FilterValuesUpdatedEvent += new valneVex.PropertyGridPanelFiltering.FilterValuesUpdatedEventHandler(mFilteringPanel_FilterValuesUpdatedEvent);
            
            this.InitializeFilter();
            this.groupBoxFiltering.Controls.Add(mFilteringPropGridPanel);
        }

        /// <summary>
        /// Sizes the filter area for six grid rows plus the group box frame and half the system
        /// frame border, using integer division. Example: a 132-pixel grid, 20 pixels of group box
        /// chrome and a 4-pixel border give 132 + 20 + 2 = 154. That height goes to row 0 of both
        /// tables, and the list row takes the rest as 100 percent.
        /// </summary>
        private void InitializeFilterPanelSize()
        {
            mFilteringPropGridPanel.SetHeightFromRows(6);
            float height = mFilteringPropGridPanel.GetAbsoluteHeight() + ControlUtil.GetGroupBoxHeight(groupBoxFiltering) + SystemInformation.FrameBorderSize.Height / 2;
            
            this.CustomTableLayoutPanelListFiltering.RowStyles[0].Height = height;
            this.CustomTableLayoutPanelList.RowStyles[0] = new RowStyle(SizeType.Absolute, height);
            this.CustomTableLayoutPanelList.RowStyles[1] = new RowStyle(SizeType.Percent, 100);
        }

        #endregion

        /// <summary>
        /// Turns on list icons at the standard list icon size, the same size GetProfiles resizes
        /// each tool bitmap to.
        /// </summary>
        protected void InitializeImageControl()
        {
            int iconSize = valneVex.Globals.StandardListIconSize;
            this.ProfileOLV_HasIcons = true;
            this.ProfileOLV_IconSize = new Size(iconSize, iconSize);
        }

        /// <summary>
        /// Puts each numeric input into its designer cell, keyed by the same property name that
        /// GetValue and SetValue use for that field.
        /// </summary>
        private void InitializeNumericUpDown()
        {
            this.mCustomUpDownChamferLength = CreateNumericUpDown(CustomTableLayoutPanelChamferLength, "chamferlength");
            this.mCustomUpDownCornerRadius = CreateNumericUpDown(CustomTableLayoutPanelCornerRadius, "cornerradius");
            this.mCustomUpDownCollarDiameter = CreateNumericUpDown(CustomTableLayoutPanelCollarDiameter,"collardiameter");
            this.mCustomUpDownDiameter = CreateNumericUpDown(CustomTableLayoutPanelDiameter, "diameter");
            this.mCustomUpDownLength = CreateNumericUpDown(CustomTableLayoutPanelLength, "length");
            this.mCustomUpDownShankDia = CreateNumericUpDown(CustomTableLayoutPanelShankDia, "shankdiameter");
            this.mCustomUpDownTaperAngle = CreateNumericUpDown(CustomTableLayoutPanelTaperAngle, "taperangle");
            this.mCustomUpDownTipLength = CreateNumericUpDown(CustomTableLayoutPanelTipLength, "tiplength");
            this.mCustomUpDownTipAngle = CreateNumericUpDown(CustomTableLayoutPanelTipAngle, "tipangle");
            this.mCustomUpDownCompensationLength = CreateNumericUpDown(CustomTableLayoutPanelCompLength, "compensationlength");

            // decimal(1,0,0,false,0) is 1, and decimal(1,0,0,false,1) is 1 scaled by one digit, so
            // 0.1. Chamfer, tool, tip and compensation lengths step by 1 per arrow press;
            // diameters, the corner radius and both angles step by 0.1.
            this.mCustomUpDownChamferLength.Increment = new decimal(1, 0, 0, false, 0);
            this.mCustomUpDownLength.Increment = new decimal(1, 0, 0, false, 0);
            this.mCustomUpDownTipLength.Increment = new decimal(1, 0, 0, false, 0);
            this.mCustomUpDownCompensationLength.Increment = new decimal(1, 0, 0, false, 0);
            this.mCustomUpDownDiameter.Increment = new decimal(1, 0, 0, false, 1);
            this.mCustomUpDownShankDia.Increment = new decimal(1, 0, 0, false, 1);
            this.mCustomUpDownCollarDiameter.Increment = new decimal(1, 0, 0, false, 1);
            this.mCustomUpDownCornerRadius.Increment = new decimal(1, 0, 0, false, 1);
            this.mCustomUpDownTaperAngle.Increment = new decimal(1, 0, 0, false, 1);
            this.mCustomUpDownTipAngle.Increment = new decimal(1, 0, 0, false, 1);

            // The number input has no designer cell. It is created without a parent, placed at
            // column 1, row 1 beside labelNumber, shows no decimals and uses the positive-integer
            // validation mode.
            this.mCustomUpDownNumber = CreateNumericUpDown(null, "number");
            this.CustomTableLayoutPanelData.Controls.Add(this.mCustomUpDownNumber, 1, 1);

            this.mCustomUpDownNumber.DecimalPlaces = 0;
            this.mCustomUpDownNumber.ValMode = CustomNumericUpDownControl.ValidationMode.POSTIVE_INTEGER_WITH_COMMA;
        }

        /// <summary>
        /// Binds all ten geometry inputs to one preview handler. The number box is not bound, so
        /// changing it never redraws the preview. Dispose removes each of these subscriptions.
        /// </summary>
        private void BindValueChangedEvents()
        {
            this.mCustomUpDownChamferLength.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(this.GeometricValueChangedEvent);
            this.mCustomUpDownCornerRadius.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(this.GeometricValueChangedEvent);
            this.mCustomUpDownCollarDiameter.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(this.GeometricValueChangedEvent);
            this.mCustomUpDownDiameter.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(this.GeometricValueChangedEvent);
            this.mCustomUpDownLength.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(this.GeometricValueChangedEvent);
            this.mCustomUpDownShankDia.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(this.GeometricValueChangedEvent);
            this.mCustomUpDownTaperAngle.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(this.GeometricValueChangedEvent);
            this.mCustomUpDownTipLength.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(this.GeometricValueChangedEvent);
            this.mCustomUpDownTipAngle.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(this.GeometricValueChangedEvent);
            this.mCustomUpDownCompensationLength.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(this.GeometricValueChangedEvent);
        }

        // Called whenever the value of one of the numeric input fields is changed.
        private void GeometricValueChangedEvent()
        {
            // Outside new and edit mode this returns at once, so filling the inputs for a selected
            // tool does not come through here; SetValuesFromTool draws that mesh itself.
            if (!mInNewMode && !mInEditMode) return;

            if (mModelViewPanel != null && mEditedObject != null && mEditedObject.ItemObject != null)
            {
                Tool toolDisplay = mEditedObject.ItemObject as Tool;

                // Mesh generation may throw for geometry it cannot build. In that case an empty
                // mesh is shown instead of letting the exception reach the input control that
                // raised the event.
                try 
                {
                    Mesh3d mesh = toolDisplay.Mesh;
                    mModelViewPanel.SetMesh(mesh, true);
                }
                catch (Exception) 
                {
                    mModelViewPanel.SetMesh(new Mesh3d(), true);
                }
            }           
        }
        
        #region Listfiltering code

        /// <summary>
        /// Rebuilds the single type filter. The first entry is "none" with an empty ID, followed by
        /// one entry per tool type holding its label and its value as text. Example: a type with
        /// value 3 gets the ID "3", which GetProfiles later parses back to 3.
        /// </summary>
        private void InitializeFilter()
        {
            try
            {
                mFilteringPropGridPanel.ClearFilter();

                string filterNone = valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("General_Filter_None", "-");

                System.Collections.ArrayList valueList = new System.Collections.ArrayList();
                valueList.Add(new valneVex.PropertyGridPanelFiltering.enumItem(filterNone, "", true));

                if (mToolTypes != null)
                {
                    foreach (EnumItem ei in mToolTypes)
                    {
                        if (ei != null) valueList.Add(new valneVex.PropertyGridPanelFiltering.enumItem(ei.Label.GetString(), ei.Value.ToString(), true));
                    }
                }

                mFilteringPropGridPanel.AddFilter(valueList, valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Tool_type", "Tool type"), filterNone, false);
            }
            catch (Exception exc)
            {
                // A failure only shows the message and refreshes the data area; the filter keeps
                // whatever ClearFilter left behind.
                valneVex.Globals.ShowMessageBox(exc.Message, valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"),
                                                          InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                
                SetSelectedObjectData();
            }
        }

        /// <summary>
        /// Reloads the whole list for the new filter choice; GetProfiles restores the previous
        /// selection by name where it can.
        /// </summary>
        void mFilteringPanel_FilterValuesUpdatedEvent()
        {
            GetProfiles();
        }

        #endregion

        /// <summary>
        /// Called from InitializeComponent. It narrows the image column from the designer's 180 to
        /// 135 pixels and fills that column with the mesh preview.
        /// </summary>
        private void InitializeModelView()
        {
            const int IMAGE_WIDTH = 135;

            this.CustomTableLayoutPanelGroupBox.ColumnStyles[1] = new ColumnStyle(SizeType.Absolute, IMAGE_WIDTH);

            mModelViewPanel = new valneVex.Windows.Panels.ModelViewPanel();            
            mModelViewPanel.Dock = DockStyle.Fill;

            this.CustomTableLayoutPanelModelView.Controls.Add(mModelViewPanel, 0, 0);
        }

        #region Settings Panel

        /// <summary>
        /// Applies user rights and number formatting. Both AppGlobals values are unboxed directly
        /// to bool, so both keys must hold booleans. Each geometry input takes the global
        /// decimal-digit count, while the number box keeps the 0 set in InitializeNumericUpDown.
        /// </summary>
        private void LoadSettings()
        {
            if (AppGlobals.Instance() != null)
            {
                bool allow = (bool) AppGlobals.Instance().GetValue("toolEdit");
                if (!allow) SetNoEdit();

                allow = (bool) AppGlobals.Instance().GetValue("toolCreateDel");
                if (!allow) SetNoCreateDelete();
            }

            mCustomUpDownChamferLength.DecimalPlaces = Globals.NrDecimalDigits();
            mCustomUpDownCornerRadius.DecimalPlaces = Globals.NrDecimalDigits();
            mCustomUpDownCollarDiameter.DecimalPlaces = Globals.NrDecimalDigits();
            mCustomUpDownDiameter.DecimalPlaces = Globals.NrDecimalDigits();
            mCustomUpDownLength.DecimalPlaces = Globals.NrDecimalDigits();
            mCustomUpDownShankDia.DecimalPlaces = Globals.NrDecimalDigits();
            mCustomUpDownTaperAngle.DecimalPlaces = Globals.NrDecimalDigits();
            mCustomUpDownTipLength.DecimalPlaces = Globals.NrDecimalDigits();
            mCustomUpDownTipAngle.DecimalPlaces = Globals.NrDecimalDigits();
            mCustomUpDownCompensationLength.DecimalPlaces = Globals.NrDecimalDigits();
        }
        
        /// <summary>
        /// Fills the type combo from mToolTypes, skipping null entries. GetToolType and
        /// GetToolTypeComboIndex map combo index i to EnumItems[i] of a fresh Tool's type info.
        /// That mapping holds only while this list contains the same types in the same order with
        /// no gaps.
        /// </summary>
        private void GetToolTypes()
        { 
            comboBoxType.Items.Clear();

            foreach (EnumItem ei in mToolTypes)
            {
                if (ei != null) comboBoxType.Items.Add(ei.Label.GetString());
            }
        }

        /// <summary>
        /// Reloads the holder list on every call, including each time the panel becomes visible.
        /// The array is sorted before its names are added, so combo index and array index stay in
        /// step. With no model the combo is left empty.
        /// </summary>
        private void GetToolHolders()
        {
            comboBoxHolder.Items.Clear();
            comboBoxHolder.Text = "";

            if (mModel == null) return;

            ToolHolderSet toolHolderSet = new ToolHolderSet();
            mToolHolders = toolHolderSet.GetAll(mModel);

            if (mToolHolders != null && mToolHolders.Length > 0)
            {
                System.Array.Sort(mToolHolders);
                foreach (ToolHolder th in mToolHolders)
                {
                    comboBoxHolder.Items.Add(th.Name);
                }
            }            
        }

        /// <summary>
        /// Reloads the list from the model, honouring the type filter. The current selection is
        /// remembered by its display text and selected again after the reload; with no tools the
        /// data area is cleared instead. Window drawing is locked between the clear and the refill
        /// once the panel is loaded, and the finally block releases the lock on every path.
        /// </summary>
        protected override void GetProfiles()
        {
            try
            {
                if (mModel == null) return;

                profileOLV.ClearObjects();

                string filterNone = valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("General_Filter_None", "-");
                bool noFilter = true;
                // The filter panel returns the selected ID and sets the ref flag. The "none" entry
                // carries an empty ID, which TryParse rejects, so choosing it loads all tools.
                string filterID = mFilteringPropGridPanel.GetSelectedIDFromEnum(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Tool_type", "Tool type"), ref noFilter);
                int filter = -1;

                Tool[] tools;
                // Loading narrows to one type only when the flag is set and the ID is numeric. For
                // the ID "3" the call becomes GetAll(mModel, 3).
                if (noFilter && int.TryParse(filterID, out filter)) tools = toolSet.GetAll(mModel, filter);
                else tools = toolSet.GetAll(mModel);

                if (this.IsLoaded) valneVex.Globals.LockWindowUpdate(this.Handle);

                string nameSelectedObject = string.Empty;
                if (profileOLV.SelectedObject != null) nameSelectedObject = profileOLV.SelectedObject.ToString();
                    
                if (tools != null && tools.Length > 0)
                {
                    // Sorted with the tools' own comparison, so list order comes from Tool rather
                    // than from storage order.
                    System.Array.Sort(tools);
                    Image profileBitmap;
                    foreach (Tool tool in tools)
                    {
                        if (tool != null)
                        {
                            // Re-applies the tool's own tapered and thick-shank values, so its
                            // dependent properties have their disabled flags set before SetLayout
                            // or PrintObjects read IsDisabled.
                            this.ProvokePropertyDisabling(tool, false);
                            profileBitmap = GraphicsUtil.ResizeImage(qualaRen.AppLogic.ImageOperations.GetToolIcon(tool), valneVex.Globals.StandardListIconSize, valneVex.Globals.StandardListIconSize);
                            // Tools with IsLocalOnly are shown in blue italics; all others in
                            // black regular text.
                            profileOLV.AddObject(new SettingsBasePanel.ProfileItem(tool, tool.Name, tool.IsLocalOnly ? Color.Blue : Color.Black, tool.IsLocalOnly ? FontStyle.Italic : FontStyle.Regular, profileBitmap));                            
                        }
                    }

                    this.SelectFirstItemWithName(nameSelectedObject);
                    this.UpdateOLVSize();
                }
                else
                {
                    SetSelectedObjectData();
                }
            }
            catch (Exception exc)
            {
                valneVex.Globals.ShowMessageBox(exc.Message, valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"),
                                                          InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                
                SetSelectedObjectData();
                return;
            }
            finally
            {
                if (this.IsLoaded) valneVex.Globals.LockWindowUpdate(IntPtr.Zero);
            }
        }

        /// <summary>
        /// Loads the current selection into the form. With one valid item selected, its tool fills
        /// the controls and the toolbar buttons are enabled. Otherwise the tool under edit is used,
        /// or a new default Tool if there is none. The checkbox handlers are muted for the whole
        /// load, so setting the boxes neither rewrites a tool nor triggers a relayout halfway
        /// through.
        /// </summary>
        protected override bool SetSelectedObjectData()
        {
            // Call base method that checks if data can be modified.
            if (!base.SetSelectedObjectData()) return false;

            mDisableCheckedChanged = true;

            Tool tool = null;
            // Is one database item selected?
            if (profileOLV.SelectedObject != null && this.IsExactlyOneValidItemSelected())
            {
                tool = (profileOLV.SelectedObject as ProfileItem).ItemObject as Tool;

                // The holder is chosen by name among the combo items. A tool without a holder, or
                // an empty holder list, clears the choice.
                if (this.comboBoxHolder.Items.Count > 0 && tool.ToolHldr != null) 
                    this.comboBoxHolder.SelectedItem = tool.ToolHldr.Name;
                else this.comboBoxHolder.SelectedIndex = -1;

                mToolBar.EnableDeleteButton(true);
                mToolBar.EnableProtectButton(true);
                mToolBar.EnablePrintButton(true);
                // Delete, protect and print accept several selected items; edit, copy and export
                // need exactly one.
                mToolBar.EnableEditButton(this.IsExactlyOneSelected());
                mToolBar.EnableCopyButton(this.IsExactlyOneSelected());
                mToolBar.EnableExportButton(this.IsExactlyOneSelected());
            }
            else 
            {
                // In new mode, mEditedObject holds the default tool that SetEditLayout wrapped.
                if (mEditedObject == null || mEditedObject.ItemObject == null) tool = new Tool();
                else tool = mEditedObject.ItemObject as Tool;

                this.comboBoxHolder.SelectedIndex = -1;
            }

            // Values are copied only for a single valid selection or for an object under edit; in
            // any other case the controls keep what they already show.
            if (IsExactlyOneValidItemSelected() || (mEditedObject != null && tool != null))
            {
                SetValuesFromTool(tool);
            }

            // SetLayout runs while the handlers are still muted; the flag is cleared only
            // afterwards.
            SetLayout();

            mDisableCheckedChanged = false;

            return true;
        }

        /// <summary>
        /// Shows the default values of a fresh Tool with the checkbox handlers muted, so the
        /// cleared form writes nothing into any edited tool.
        /// </summary>
        protected override void ShowClearedObjectData()
        {
            base.ShowClearedObjectData();

            mDisableCheckedChanged = true;
            SetValuesFromTool(new Tool());
            mDisableCheckedChanged = false;
        }

        /// <summary>
        /// Copies each stored property into its control, but only when the boxed value has the
        /// expected type; a value of another type leaves that control unchanged. Doubles are
        /// unboxed as double and then converted, because unboxing a boxed double straight to
        /// decimal throws. At the end the preview shows the tool's mesh, or an empty mesh if
        /// building it throws.
        /// </summary>
        private void SetValuesFromTool(Tool tool)
        {
            if (tool != null)
            {
                // Set type combo box
                Object obj = tool.GetValue("type");
                // The stored type value becomes a combo position. A value that is not found gives
                // -1, which clears the combo selection.
                if (obj.GetType() == typeof(int)) comboBoxType.SelectedIndex = this.GetToolTypeComboIndex((int)obj);

                // Set number box
                obj = tool.GetValue("number");
                if (obj.GetType() == typeof(int)) mCustomUpDownNumber.Value = (int)obj;

                // Set comment box
                obj = tool.GetValue("comment");
                if (obj.GetType() == typeof(string)) this.textBoxComment.Text = (string)obj;

                // Set diameter
                obj = tool.GetValue("diameter");
                if (obj.GetType() == typeof(double)) mCustomUpDownDiameter.Value = (decimal)(double)obj;

                // Set corner radius
                obj = tool.GetValue("cornerradius");
                if (obj.GetType() == typeof(double)) mCustomUpDownCornerRadius.Value = (decimal)(double)obj;

                // Set collar diameter
                obj = tool.GetValue("collardiameter");
                if (obj.GetType() == typeof(double)) mCustomUpDownCollarDiameter.Value = (decimal)(double)obj;

                // Set length
                obj = tool.GetValue("length");
                if (obj.GetType() == typeof(double)) mCustomUpDownLength.Value = (decimal)(double)obj;

                // Set tapered checkbox
                obj = tool.GetValue("tapered");
                // Setting Checked raises CheckedChanged. SetSelectedObjectData and
                // ShowClearedObjectData set mDisableCheckedChanged around this method so that
                // handler does nothing.
                if (obj.GetType() == typeof(bool)) checkBoxTapered.Checked = (bool)obj;

                // Set thick shank checkbox
                obj = tool.GetValue("thickshank");
                if (obj.GetType() == typeof(bool)) checkBoxThickShank.Checked = (bool)obj;

                // Set taper angle
                obj = tool.GetValue("taperangle");
                if (obj.GetType() == typeof(double)) mCustomUpDownTaperAngle.Value = (decimal)(double)obj;

                // Set tip length
                obj = tool.GetValue("tiplength");
                if (obj.GetType() == typeof(double)) mCustomUpDownTipLength.Value = (decimal)(double)obj;

                // Set tip angle
                obj = tool.GetValue("tipangle");
                if (obj.GetType() == typeof(double)) mCustomUpDownTipAngle.Value = (decimal)(double)obj;

                // Set shank diameter
                obj = tool.GetValue("shankdiameter");
                if (obj.GetType() == typeof(double)) mCustomUpDownShankDia.Value = (decimal)(double)obj;

                // Set chamfer length
                obj = tool.GetValue("chamferlength");
                if (obj.GetType() == typeof(double)) mCustomUpDownChamferLength.Value = (decimal)(double)obj;

                // Set compensation length
                obj = tool.GetValue("compensationlength");
                if (obj.GetType() == typeof(double)) mCustomUpDownCompensationLength.Value = (decimal)(double)obj;

                if (mModelViewPanel != null)
                {
                    try
                    {
                        Mesh3d mesh = tool.Mesh;
                        mModelViewPanel.SetMesh(mesh, true);
                    }
                    catch (Exception)
                    {
                        mModelViewPanel.SetMesh(new Mesh3d(), true);
                    }
                }                
            }
        }

        /// <summary>
        /// Writes every control back into the tool. The name comes from the new-setting text box,
        /// numeric inputs are converted to int or double, and the type combo position is mapped to
        /// its type value, or -1 when nothing is chosen.
        /// </summary>
        private void SetToolValues(Tool tool)
        {
            if (tool != null)
            {
                tool.SetValue("name", this.textBoxNewSettingName.Text);
                tool.SetValue("type", this.GetToolType(comboBoxType.SelectedIndex));
                tool.SetValue("number", (int)(mCustomUpDownNumber.Value));
                tool.SetValue("comment", this.textBoxComment.Text);
                tool.SetValue("diameter", (double)mCustomUpDownDiameter.Value);
                tool.SetValue("cornerradius", (double)mCustomUpDownCornerRadius.Value);
                tool.SetValue("collardiameter", (double)mCustomUpDownCollarDiameter.Value);
                tool.SetValue("length", (double)mCustomUpDownLength.Value);
                tool.SetValue("tapered", checkBoxTapered.Checked);
                tool.SetValue("thickshank", checkBoxThickShank.Checked);
                tool.SetValue("taperangle", (double)mCustomUpDownTaperAngle.Value);
                tool.SetValue("tiplength", (double)mCustomUpDownTipLength.Value);
                tool.SetValue("tipangle", (double)mCustomUpDownTipAngle.Value);
                tool.SetValue("shankdiameter", (double)mCustomUpDownShankDia.Value);
                tool.SetValue("chamferlength", (double)mCustomUpDownChamferLength.Value);
                tool.SetValue("compensationlength", (double)mCustomUpDownCompensationLength.Value);

                // A holder is written only when one is chosen; otherwise the tool keeps its
                // current holder. Indexing mToolHolders with the combo position works because the
                // combo was filled from that array in the same order.
                if (comboBoxHolder.SelectedIndex > -1)
                {
                    ToolHolder holder = mToolHolders[comboBoxHolder.SelectedIndex];                    
                    tool.ToolHldr = holder;
                }
            }
        }

        /// <summary>
        /// Copies all sixteen stored properties, and the holder reference, from one tool to
        /// another. Each value is cast to its exact type, so a property holding a different type
        /// throws InvalidCastException.
        /// </summary>
        private void SetToolValues(Tool from, Tool to)
        {
            if (from == null || to == null) return;

            to.SetValue("name", (string)from.GetValue("name"));
            to.SetValue("type", (int)from.GetValue("type"));
            to.SetValue("number", (int)from.GetValue("number"));
            to.SetValue("comment", (string)from.GetValue("comment"));
            to.SetValue("diameter", (double)from.GetValue("diameter"));
            to.SetValue("cornerradius", (double)from.GetValue("cornerradius"));
            to.SetValue("collardiameter", (double)from.GetValue("collardiameter"));
            to.SetValue("length", (double)from.GetValue("length"));
            to.SetValue("tapered", (bool)from.GetValue("tapered"));
            to.SetValue("thickshank", (bool)from.GetValue("thickshank"));
            to.SetValue("taperangle", (double)from.GetValue("taperangle"));
            to.SetValue("tiplength", (double)from.GetValue("tiplength"));
            to.SetValue("tipangle", (double)from.GetValue("tipangle"));
            to.SetValue("shankdiameter", (double)from.GetValue("shankdiameter"));
            to.SetValue("chamferlength", (double)from.GetValue("chamferlength"));
            to.SetValue("compensationlength", (double)from.GetValue("compensationlength"));

            to.ToolHldr = from.ToolHldr;
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure with a message: empty name, a
        /// name already used by a stored tool (exact, case-sensitive comparison), no type chosen,
        /// no holder chosen. Only after all pass is a tool built from the form, added and saved.
        /// </summary>
        protected override bool CreateNewObject()
        {
            // Is there a name entered?
            if (this.textBoxNewSettingName.Text == "")
            {
                LocString locStrMsg = new LocString("Msg_SelectSpecificPlease", "Please select name");
                locStrMsg.InsertParameter("p1", valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("General_name", "name"));
                LocString locStrTitle = new LocString("Msg_Title_Error", "Error");
                valneVex.Globals.ShowMessageBox(locStrMsg.GetString(), locStrTitle.GetString(),
                                                          InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                return false;
            }

            // Duplicates are checked against every tool in the model, not only those visible under
            // the current filter.
            Tool[] tools = toolSet.GetAll(mModel);

            // Does the selected name exist already?
            if (tools != null && tools.Length > 0)
            {
                foreach (Tool t in tools)
                {
                    if (t != null && t.Name == this.textBoxNewSettingName.Text)
                    {
                        LocString locStrMsg = new LocString("Form_Settings_Tool_CannotCreateTool", string.Format("Cannot create tool '{0}', the name is already in use.", t.Name));
                        locStrMsg.InsertParameter("p1", t.Name);
                        LocString locStrTitle = new LocString("Msg_Title_Error", "Error");

                        valneVex.Globals.ShowMessageBox(locStrMsg.GetString(), locStrTitle.GetString(),
                                                                  InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                        return false;
                    }
                }
            }

            if (this.comboBoxType.SelectedIndex == -1)
            {
                LocString locStrMsg = new LocString("Msg_SelectSpecificPlease", "Please select [p1]");
                locStrMsg.InsertParameter("p1", valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Tool_specific_tool_type", "tool type"));
                LocString locStrTitle = new LocString("Msg_Title_Error", "Error");
                valneVex.Globals.ShowMessageBox(locStrMsg.GetString(), locStrTitle.GetString(),
                                                          InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                return false;
            }

            if (comboBoxHolder.SelectedIndex == -1)
            {
                LocString locStrMsg = new LocString("Msg_SelectSpecificPlease", "Please select tool holder");
                locStrMsg.InsertParameter("p1", valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Milling_toolHolder", "tool holder"));
                LocString locStrTitle = new LocString("Msg_Title_Error", "Error");
                valneVex.Globals.ShowMessageBox(locStrMsg.GetString(), locStrTitle.GetString(),
                                                          InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                return false;
            }

            Tool tool = new Tool();
            tool.SetValue("name", this.textBoxNewSettingName.Text);
            // SetToolValues writes the name again from the same text box, then fills in all other
            // fields.
            SetToolValues(tool);

            // If SaveChanges throws, the tool is removed from the set again and the list reloaded,
            // so the failed tool is not left in the shared ToolSet.
            toolSet.Add(tool);

            try
            {
                toolSet.SaveChanges();

            }
            catch (Exception exc)
            {
                valneVex.Globals.ShowMessageBox(exc.Message, valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"),
                                                          InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);

                toolSet.Remove(tool);
                GetProfiles();
                return false;
            }

            // The default tool set up for new mode is dropped before the reload; after it, the
            // saved tool is selected.
            mEditedObject = null;
            GetProfiles();
            SelectItem(tool);

            return true;
        }

        /// <summary>
        /// The backup is a fresh Tool filled from the form's current values, not a copy of the
        /// stored tool.
        /// </summary>
        protected override Object GetBackupObject()
        {
            Tool backup = new Tool();
            SetToolValues(backup);
            return backup;
        }

        /// <summary>
        /// Restores obj from mEditedObjectBackup through the two-argument SetToolValues. It returns
        /// without change if either is null or is not a Tool.
        /// </summary>
        protected override void ResetDataFromBackupObject(Object obj)
        {
            if (obj == null || mEditedObjectBackup == null) return;

            Tool backup = mEditedObjectBackup as Tool;
            if (backup == null) return;

            Tool tool = obj as Tool;
            if (tool == null) return;

            SetToolValues(backup, tool);
        }

        /// <summary>
        /// Once the base step succeeds, applies the form to the edited tool and saves it. Every
        /// property and the holder are kept in locals first. If SaveChanges throws, they are
        /// written back so the in-memory tool matches its state before the edit, and false is
        /// returned. Both paths reload the list and select the tool again.
        /// </summary>
        protected override bool EditSelectedObject()
        {
            if (base.EditSelectedObject())
            {
                if (mEditedObject != null)
                {
                    Tool currentTool = mEditedObject.ItemObject as Tool;

                    // Save original data, in case edited data is incorrect.
                    string tmpName = (string)currentTool.GetValue("name");
                    int tmpType = (int)currentTool.GetValue("type");
                    int tmpNumber = (int)currentTool.GetValue("number");
                    string tmpComment = (string)currentTool.GetValue("comment");
                    double tmpDiameter = (double)currentTool.GetValue("diameter");
                    double tmpCornerRadius = (double)currentTool.GetValue("cornerradius");
                    double tmpCollarDiameter = (double)currentTool.GetValue("collardiameter");
                    double tmpLength = (double)currentTool.GetValue("length");
                    bool tmpTapered = (bool)currentTool.GetValue("tapered");
                    bool tmpThickShank = (bool)currentTool.GetValue("thickshank");
                    double tmpTaperAngle = (double)currentTool.GetValue("taperangle");
                    double tmpTipLength = (double)currentTool.GetValue("tiplength");
                    double tmpTipAngle = (double)currentTool.GetValue("tipangle");
                    double tmpShankDia = (double)currentTool.GetValue("shankdiameter");
                    double tmpChamferLength = (double)currentTool.GetValue("chamferlength");
                    double tmpCompensationLength = (double)currentTool.GetValue("compensationlength");
                    ToolHolder tmpToolHolder = currentTool.ToolHldr;

                    SetToolValues(currentTool);

                    try
                    {
                        toolSet.SaveChanges();

                    }
                    catch (Exception exc)
                    {
                        valneVex.Globals.ShowMessageBox(exc.Message, valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"),
                                                                  InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                        // Restore original data.
                        currentTool.SetValue("name", tmpName);
                        currentTool.SetValue("type", tmpType);
                        currentTool.SetValue("number", tmpNumber);
                        currentTool.SetValue("comment", tmpComment);
                        currentTool.SetValue("diameter", tmpDiameter);
                        currentTool.SetValue("cornerradius", tmpCornerRadius);
                        currentTool.SetValue("collardiameter", tmpCollarDiameter);
                        currentTool.SetValue("length", tmpLength);
                        currentTool.SetValue("tapered", tmpTapered);
                        currentTool.SetValue("thickshank", tmpThickShank);
                        currentTool.SetValue("taperangle", tmpTaperAngle);
                        currentTool.SetValue("tiplength", tmpTipLength);
                        currentTool.SetValue("tipangle", tmpTipAngle);
                        currentTool.SetValue("shankdiameter", tmpShankDia);
                        currentTool.SetValue("chamferlength", tmpChamferLength);
                        currentTool.SetValue("compensationlength", tmpCompensationLength);
                        currentTool.ToolHldr = tmpToolHolder;

                        GetProfiles();
                        SelectItem(currentTool);

                        return false;
                    }

                    GetProfiles();
                    SelectItem(currentTool);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Disables the filter while editing, because a filter change would reload the list and
        /// replace the item under edit. In new mode a default tool, wrapped as a ProfileItem,
        /// becomes mEditedObject, so the type combo, the checkboxes and the preview have a tool to
        /// write to.
        /// </summary>
        protected override void SetEditLayout(bool edit)
        {
            if (mFilteringPropGridPanel != null)
            {
                mFilteringPropGridPanel.Enabled = !edit;
            }

            base.SetEditLayout(edit);

            if (mInNewMode)
            {
                Tool defaultTool = new Tool();                
                
                Image profileBitmap = GraphicsUtil.ResizeImage(qualaRen.AppLogic.ImageOperations.GetToolIcon(defaultTool), valneVex.Globals.StandardListIconSize, valneVex.Globals.StandardListIconSize);
                mEditedObject = new ProfileItem(defaultTool, defaultTool.Name, defaultTool.IsLocalOnly ? Color.Blue : Color.Black, defaultTool.IsLocalOnly ? FontStyle.Italic : FontStyle.Regular, profileBitmap);
            }
        }

        /// <summary>
        /// Copies only when exactly one item is selected. The copy is built from the form's values,
        /// which show the selected tool, and is given copyName. A failed save removes it from the
        /// set again.
        /// </summary>
        protected override bool CopySelectedObject(string copyName)
        {
            if (profileOLV.SelectedIndices.Count == 1)
            {
                Tool tool = new Tool();
                this.SetToolValues(tool);
                tool.SetValue("name", copyName);

                toolSet.Add(tool);

                try
                {
                    toolSet.SaveChanges();
                }
                catch (System.Exception exc)
                {
                    valneVex.Globals.ShowMessageBox(exc.Message, valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"),
                                                              InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                    toolSet.Remove(tool);
                    GetProfiles();
                    return false;
                }

                GetProfiles();
                SelectItem(tool);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds the single-delete message with the tool's name filled into p1; for a non-Tool
        /// object the message is left unchanged.
        /// </summary>
        protected override void DeleteGetWarningMessagesSingle(ref LocString locStrMsg, Object obj)
        {
            Tool tool = obj as Tool;
            if (tool != null)
            {
                locStrMsg = new LocString("Form_Settings_Tool_DeleteTool", string.Format("Delete the tool '[p1]' ?", tool.Name));
                locStrMsg.InsertParameter("p1", tool.Name);
            }
        }

        protected override void DeleteGetWarningMessagesMultiple(ref LocString locStrMsg)
        {
            locStrMsg = new LocString("Form_Settings_Tool_DeleteTools", "Delete all selected tools?");
        }

        /// <summary>
        /// Only removes the tool from the shared set; DeleteSaveToDatabase commits the removal.
        /// </summary>
        protected override bool DeleteSingleObject(Object obj)
        {
            Tool tool = obj as Tool;

            if (tool != null && toolSet != null)
            {
                toolSet.Remove(tool);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Commits pending removals. An exception from SaveChanges is not caught here and goes to
        /// the caller.
        /// </summary>
        protected override void DeleteSaveToDatabase()
        {
            if (toolSet != null) toolSet.SaveChanges();
        }

        protected override void DeleteDoneUpdateList()
        {
            GetProfiles();
        }

        /// <summary>
        /// Puts a tool back into the shared set; a non-Tool object or a missing set causes no
        /// action.
        /// </summary>
        protected override void DeleteAddToDatabase(Object obj)
        {
            Tool tool = obj as Tool;

            if (tool != null && toolSet != null)
            {
                toolSet.Add(tool);
            }
        }

        /// <summary>
        /// Maps a combo position to the type value at the same position in the Tool type's enum
        /// items. Example: index 0 returns EnumItems[0].Value, while -1 (nothing chosen) or any
        /// index past the end returns -1.
        /// </summary>
        private int GetToolType(int comboIndex)
        {
            PropertyInfo pi = new Tool().GetInfo("type");

            if (comboIndex < 0 || comboIndex >= pi.EnumItems.Length) return -1;

            return (int)pi.EnumItems[comboIndex].Value;
        }

        /// <summary>
        /// Inverse of GetToolType: a linear search for the enum item with this value, returning its
        /// position, or -1 when no item has that value.
        /// </summary>
        private int GetToolTypeComboIndex(int toolIndex)
        {
            PropertyInfo pi = new Tool().GetInfo("type");
            for (int i = 0; i < pi.EnumItems.Length; ++i)
            {
                if ((int)pi.EnumItems[i].Value == toolIndex) return i;
            }

            return -1;
            
        }

        // Called whenever the mill type (Ball, End mill, Bull end mill) is changed.
        private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shows or hides data-table rows by the chosen type value, updates the type picture,
            // relayouts and writes the type into the edited tool. The rows toggled here are 5 (tip
            // angle), 6 (corner radius), 7 (collar diameter) and 9 (tapered).
            try
            {
                valneVex.Globals.LockWindowUpdate(this.Handle);
                               
                // Captures the row height before any row is hidden; see
                // CustomTableLayoutPanelDataRowHeight.
                if (CustomTableLayoutPanelDataRowHeight == -1) { CustomTableLayoutPanelDataRowHeight = CustomTableLayoutPanelData.RowStyles[10].Height; }

                // The corner-radius row is shown only for type value 3, and the input's Visible
                // state is checked so row 6 changes only when needed. Example: switching from 3 to
                // 2 finds the input visible and hides the row; switching from 2 to 1 finds it
                // hidden and does nothing.
                if (GetToolType(comboBoxType.SelectedIndex) == 3 && mCustomUpDownCornerRadius.Visible == false)
                {
                    ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelData, 6, CustomTableLayoutPanelDataRowHeight, true);
                }
                else if (GetToolType(comboBoxType.SelectedIndex) != 3 && mCustomUpDownCornerRadius.Visible == true)
                {
                    ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelData, 6, CustomTableLayoutPanelDataRowHeight, false);
                }

                // Type values 5 and 12 hide the tapered row; every other value shows it.
                if (GetToolType(comboBoxType.SelectedIndex) == 5 || GetToolType(comboBoxType.SelectedIndex) == 12)
                {
                    ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelData, 9, CustomTableLayoutPanelDataRowHeight, false);
                }
                else
                {
                    ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelData, 9, CustomTableLayoutPanelDataRowHeight, true);
                }

                // The tip-angle row is shown for type value 5 only, and the collar-diameter row
                // below for 12 only.
                if (GetToolType(comboBoxType.SelectedIndex) == 5)
                {
                    ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelData, 5, CustomTableLayoutPanelDataRowHeight, true);
                }
                else
                {
                    ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelData, 5, CustomTableLayoutPanelDataRowHeight, false);
                }

                if (GetToolType(comboBoxType.SelectedIndex) == 12)
                {
                    ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelData, 7, CustomTableLayoutPanelDataRowHeight, true);
                }
                else
                {
                    ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelData, 7, CustomTableLayoutPanelDataRowHeight, false);
                }

                // Each of the five handled type values takes its picture from the images folder.
                // Any other value, including -1 for no choice, clears the picture.
                if (GetToolType(comboBoxType.SelectedIndex) == 1)
                {
                    pictureBoxToolType.Image = ObjectCache.GetBitmap("..\\..\\config\\Images\\", Globals.imagePicToolTypeBall, false);
                }
                else if (GetToolType(comboBoxType.SelectedIndex) == 2)
                {
                    pictureBoxToolType.Image = ObjectCache.GetBitmap("..\\..\\config\\Images\\", Globals.imagePicToolTypeEnd, false);
                }
                else if (GetToolType(comboBoxType.SelectedIndex) == 3)
                {
                    pictureBoxToolType.Image = ObjectCache.GetBitmap("..\\..\\config\\Images\\", Globals.imagePicToolTypeBullEnd, false);
                }
                else if (GetToolType(comboBoxType.SelectedIndex) == 5)
                {
                    pictureBoxToolType.Image = ObjectCache.GetBitmap("..\\..\\config\\Images\\", Globals.imagePicToolTypeDrill, false);
                }
                else if (GetToolType(comboBoxType.SelectedIndex) == 12)
                {
                    pictureBoxToolType.Image = ObjectCache.GetBitmap("..\\..\\config\\Images\\", Globals.imagePicToolTypeLollipop, false);
                }
                else
                {
                    pictureBoxToolType.Image = null;
                }
            }
            finally
            {
                // The lock is released before SetLayout, which takes its own lock when the panel
                // is loaded.
                valneVex.Globals.LockWindowUpdate(IntPtr.Zero);
            }

            SetLayout();

            // The new type is written straight into the edited tool and a preview redraw is
            // requested. GeometricValueChangedEvent still returns early outside new and edit mode.
            if (mEditedObject != null && mEditedObject.ItemObject != null)
            {
                Tool tool = mEditedObject.ItemObject as Tool;
                tool.SetValue("type", this.GetToolType(comboBoxType.SelectedIndex));
                this.GeometricValueChangedEvent();
            }
        }

        // Called whenever the tapered checkbox is changed.
        private void checkBoxTapered_CheckedChanged(object sender, EventArgs e)
        {
            // Skipped while the form is being loaded. SetLayout runs with mPanelBasedLayoutUpdate
            // set, so row visibility follows the checkbox states rather than the stored tool; the
            // flag is reset afterwards.
            if (!mDisableCheckedChanged)
            {
                mPanelBasedLayoutUpdate = true;
                SetLayout();

                if (mEditedObject != null && mEditedObject.ItemObject != null)
                {
                    Tool tool = mEditedObject.ItemObject as Tool;
                    tool.SetValue("tapered", checkBoxTapered.Checked);
                    this.GeometricValueChangedEvent();
                }

                mPanelBasedLayoutUpdate = false;
            }
        }

        // Called whenever the thick shank checkbox is changed.
        private void checkBoxThickShank_CheckedChanged(object sender, EventArgs e)
        {
            // Same steps as the tapered handler, for the thick-shank flag.
            if (!mDisableCheckedChanged)
            {
                mPanelBasedLayoutUpdate = true;
                SetLayout();

                if (mEditedObject != null && mEditedObject.ItemObject != null)
                {
                    Tool tool = mEditedObject.ItemObject as Tool;
                    tool.SetValue("thickshank", checkBoxThickShank.Checked);
                    this.GeometricValueChangedEvent();
                }

                mPanelBasedLayoutUpdate = false;
            }
        }

        // Sets the layout. This method will enable or disable settings in the SettingsPanel based on the properties from the current database object.
        private void SetLayout()
        {
            // Shows or hides rows 11 to 14 (taper angle, shank diameter, chamfer length, tip
            // length) depending on whether the matching property of a tool is disabled.
            Tool tool = null;

            bool disposeTool = false;
            try
            {
                if (this.IsLoaded) valneVex.Globals.LockWindowUpdate(this.Handle);
                
                if (CustomTableLayoutPanelDataRowHeight == -1) { CustomTableLayoutPanelDataRowHeight = CustomTableLayoutPanelData.RowStyles[10].Height; }

                // A scratch tool is used during a checkbox change, with nothing selected or with
                // several items selected; its flags come from the checkboxes, so the rows follow
                // the form. Otherwise the selected stored tool is read directly; its flags were
                // set when GetProfiles ran ProvokePropertyDisabling on it.
                if (mPanelBasedLayoutUpdate || profileOLV.SelectedIndex < 0 || profileOLV.SelectedIndices.Count > 1)
                {
                    tool = new Tool();
                    this.ProvokePropertyDisabling(tool, true);
                    disposeTool = true;
                }
                else
                {
                    tool = (profileOLV.SelectedObject as ProfileItem).ItemObject as Tool;
                }

                // Layout is suspended across the four row changes and resumed once.
                CustomTableLayoutPanelData.SuspendLayout();

                // Taper angle.
                PropertyInfo infoTaper = tool.GetInfo("taperangle");
                // A property without info leaves its row as it is.
                if (infoTaper != null) { ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelData, 11, CustomTableLayoutPanelDataRowHeight, !infoTaper.IsDisabled); }

                // Shank diameter.
                PropertyInfo infoShank = tool.GetInfo("shankdiameter");
                if (infoShank != null) { ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelData, 12, CustomTableLayoutPanelDataRowHeight, !infoShank.IsDisabled); }

                // Chamfer length.
                PropertyInfo infoChamfer = tool.GetInfo("chamferlength");
                if (infoChamfer != null) { ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelData, 13, CustomTableLayoutPanelDataRowHeight, !infoChamfer.IsDisabled); }

                // Tip length.
                PropertyInfo infoTip = tool.GetInfo("tiplength");
                if (infoTip != null) { ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelData, 14, CustomTableLayoutPanelDataRowHeight, !infoTip.IsDisabled); }

                CustomTableLayoutPanelData.ResumeLayout();
            }
            finally
            {
                // Only the scratch tool is disposed; the selected tool still belongs to the list.
                if (disposeTool && tool != null)
                {
                    tool.Dispose();
                    tool = null;
                }

                if (this.IsLoaded) valneVex.Globals.LockWindowUpdate(IntPtr.Zero);
            }
        }

        // Called when the panel becomes visible.
        private void ToolSettingsPanel_VisibleChanged(object sender, EventArgs e)
        {
            // GetToolHolders clears the combo, so the holder of a single selected tool is chosen
            // again by name; otherwise the choice is cleared.
            if (this.Visible)
            {
                GetToolHolders();

                if (profileOLV.SelectedIndices.Count == 1 && this.comboBoxHolder.Items.Count > 0 && ((profileOLV.SelectedObject as ProfileItem).ItemObject as Tool).ToolHldr != null)
                    this.comboBoxHolder.SelectedItem = ((profileOLV.SelectedObject as ProfileItem).ItemObject as Tool).ToolHldr.Name;
                else this.comboBoxHolder.SelectedIndex = -1;
                   
                if (mFilteringPropGridPanel != null)
                {
                    // Filter grid column sizes are refreshed once the panel is visible.
                    mFilteringPropGridPanel.UpdateColumnSize();
                }
            }
        }

        /// <summary>
        /// Forces the tool to recompute which properties are disabled. Each flag is set to its
        /// opposite and then back, so the setter runs its enabling logic even though the value ends
        /// unchanged. Example: tapered true is set to false, then to true, and ends true. With
        /// usePanelValues the checkbox states are used instead of the tool's own values.
        /// </summary>
        private void ProvokePropertyDisabling(Tool tool, bool usePanelValues)
        {
            bool tapered, shank;

            if (usePanelValues)
            {
                tapered = this.checkBoxTapered.Checked;
                shank = this.checkBoxThickShank.Checked;
            }
            else
            {
                tapered = (bool)tool.GetValue("tapered");
                shank = (bool)tool.GetValue("thickshank");
            }

            // Invert value, because setting property disables or enables other properties.
            tool.SetValue("tapered", (object)(!tapered));
            tool.SetValue("thickshank", (object)(!shank));

            // Set original value.
            tool.SetValue("tapered", (object)tapered);
            tool.SetValue("thickshank", (object)shank);
        }
        #endregion
        #region Base panel function overrides

        /// <summary>
        /// Exports only Tool objects; null arguments or other types are ignored.
        /// </summary>
        protected override void Export(HDDBExport hddbExport, Object obj)
        {
            if (hddbExport == null || obj == null || !(obj is Tool)) return;

            hddbExport.ExportObject(obj as Tool);
        }

        protected override string GetPrintTitle()
        {
            return valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Milling_Tools", "Tools");
        }

        /// <summary>
        /// Builds the print content for the selected tools. Each tool gets a heading group (name,
        /// "=", a blank line, and the holder if one is set) and a data group with one line per
        /// enabled property. When nothing is selected the result is empty.
        /// </summary>
        protected override landaRex.fmPrintUtil.GraphicalGroups PrintObjects()
        {
            landaRex.fmPrintUtil.GraphicalGroups objectGroups = new landaRex.fmPrintUtil.GraphicalGroups();

            // Check if anything is selected
            if (profileOLV == null || profileOLV.GetItemCount() == 0 ||
                profileOLV.Objects == null || profileOLV.SelectedObjects == null ||
                profileOLV.SelectedIndices == null || profileOLV.SelectedIndices.Count == 0)
            {
                return objectGroups;
            }

            Tool tool = null;
            TextLineGroup propertyGroup;
            object objProperty;
            string valString;

            foreach (ProfileItem profileItem in profileOLV.SelectedObjects)
            {
                // Check for non null object
                if (profileItem != null && profileItem.ItemObject != null)
                {
                    tool = profileItem.ItemObject as Tool;

                    propertyGroup = new TextLineGroup();
                    propertyGroup.Add(new TextLine(tool.Name, true));
                    propertyGroup.Add(new TextLine("=", false));
                    propertyGroup.Add(new TextLine("", false));
                    
                    if (tool.ToolHldr != null) propertyGroup.Add(new TextLine(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Milling_ToolHolder", "Tool holder"), tool.ToolHldr.Name, true, false));

                    objectGroups.Add(propertyGroup);

                    propertyGroup = new TextLineGroup();
                    propertyGroup.Add(new TextLine(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("General_Data", "Data"), true));

                    PropertyInfo pi = null;
                    string[] properties = tool.GetProperties();
                    if (properties != null)
                    {
                        for (int i = 0; i < properties.Length; ++i)
                        {
                            pi = tool.GetInfo(properties[i]);
                            objProperty = tool.GetValue(properties[i]);

                            // Skips disabled properties, the name and holder (both already in the
                            // heading), and the corner radius unless the type value is 3, which
                            // matches when the form shows that row.
                            if (!pi.IsDisabled &&
                                properties[i] != "name" &&
                                properties[i] != "toolholder" &&
                                (properties[i] != "cornerradius" || ((int)tool.GetValue("type")) == 3))
                            {
                                if (objProperty != null)
                                {
                                    // The type is printed as its combo label, found through its
                                    // combo position.
                                    if (properties[i] == "type")
                                        objProperty = comboBoxType.Items[GetToolTypeComboIndex((int)objProperty)];

                                    // Booleans print as the translated Yes or No, other values
                                    // through ToString, and null as an empty string.
                                    if (objProperty.GetType() == typeof(bool))
                                    {
                                        if (StringUtil.EqualsNonCaseSensitive(objProperty.ToString(), "true"))
                                            valString = valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("General_Yes", "Yes");
                                        else
                                            valString = valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("General_No", "No");
                                    }
                                    else
                                    {
                                        valString = objProperty.ToString();
                                    }
                                }
                                else
                                {
                                    valString = "";
                                }

                                // Each line is a tab space, the label, a tab space and the value;
                                // a tapered tool, for example, prints the tapered label followed
                                // by Yes.
                                propertyGroup.Add(new TextLine(SettingsPrintDocument.mTabSpace + pi.Label.GetString() + SettingsPrintDocument.mTabSpace + valString, false));
                            }
                        }
                    }

                    propertyGroup.Add(new TextLine("", false));

                    objectGroups.Add(propertyGroup);
                }
            }

            return objectGroups;
        }
        #endregion
    }
}
