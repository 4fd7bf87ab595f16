/*
 * Shows and edits blank types, each a named mix of material, geometry, top and bottom color,
 * transparency and an optional milling strategy profile, listed from the domain model. The
 * constructor fills the material, geometry, color and milling strategy lists before it loads the
 * blank types, so that choosing a blank type can select its values in combo boxes that already
 * hold items. Create, edit and copy read mMaterials, mBlankGeometries and mColors at the matching
 * combo box's SelectedIndex, so each array must keep the order its combo box was filled in. These
 * three operations save through a fresh BlankTypeSet and undo their change when saving throws,
 * while deletion goes through the shared mBlankTypeSet. Once a material is set, the milling
 * strategy combo box begins with an empty entry, so its index is one higher than the matching
 * entry in mCurrentBlankTypeMillStratProfiles.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;

using InfoBox;

using Sylenix.Dental;
using Sylenix.Utils;

using landaRex;
using valneVex;
using valneVex.Components;
using valneVex.Settings.Panels;
using valneVex.Windows.Dialogs;
using valneVex.Graphics;
using valneVex.AppLogic;

using Color = Sylenix.Dental.Color;


namespace qualaRen.Settings.Panels
{
    /// <summary>
    /// Implements the hooks of SettingsBasePanel for blank types: filling the controls from the
    /// selected list item, creating, editing, copying, deleting and exporting; the list control
    /// profileOLV and the toolbar come from the base class.
    /// </summary>
    public class BlankTypeSettingsPanel : SettingsBasePanel
    {

        #region Fields

        /// <summary>
        /// Scaled row height of the data table, computed on first use by ShowBlankTypeDataRow; -1
        /// means it has not been computed yet.
        /// </summary>
        private float CustomTableLayoutPanelDataRowHeight = -1.0f;

        /// <summary>
        /// Color and transparency controls are created in code, not by the designer, and placed
        /// into the empty cells of data table rows 2 to 4.
        /// </summary>
        private CustomColorListComboBox mTopColorComboBox;
        private CustomColorListComboBox mBottomColorComboBox;
        private CustomNumericUpDownControl mCustomUpDownTransparency;
        /// <summary>
        /// Sorted in place before their combo box is filled, so combo index i and array index i
        /// name the same geometry; the same holds for mMaterials.
        /// </summary>
        private BlankGeometry[] mBlankGeometries;
        private Material[] mMaterials;
        /// <summary>
        /// Not sorted; combo index i is used as mColors[i], which relies on the color combo boxes
        /// listing colors in the order AddCustomColor added them.
        /// </summary>
        private Color[] mColors;
        private DomainModel mModel;
        private valneVex.Graphics.ModelView3D mModelView;
        /// <summary>
        /// Profiles whose material filter matches the current material, in combo box order without
        /// the leading empty entry: combo index 3 maps to element 2.
        /// </summary>
        private List<MillStrategyProfile> mCurrentBlankTypeMillStratProfiles = new List<MillStrategyProfile>();
        /// <summary>
        /// Every milling strategy profile valid for blank-type-dependent templates, independent of
        /// material; the source that SetMillStrategyProfilesList(Material) filters.
        /// </summary>
        private List<MillStrategyProfile> mAllMillStrategyProfiles;
        /// <summary>
        /// Single set kept for the panel's lifetime and used only by the delete hooks, so removal,
        /// saving and re-adding during one delete act on the same set.
        /// </summary>
        private BlankTypeSet mBlankTypeSet;
        /// <summary>
        /// Cleared while SetSelectedObjectData fills the controls, so that setting the material
        /// there does not rebuild the milling strategy list through
        /// comboBoxMaterials_SelectedIndexChanged.
        /// </summary>
        private bool mAllowMaterialsSelectedIndexChanged = true;
        private ToolTip mToolTip;
        private System.ComponentModel.IContainer components;


        #endregion Fields


        #region Methods


        #region Constructor etc.

        /// <summary>
        /// Steps run in a fixed order: designer controls, then the added color and transparency
        /// controls, then row sizes, then permissions and buttons, then the lookup lists, and only
        /// then the blank type list.
        /// </summary>
        public BlankTypeSettingsPanel(DomainModel model, valneVex.Graphics.ModelView3D modelView)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Has to follow InitializeComponent because it adds controls to
            // CustomTableLayoutPanelData, which only exists afterwards, and has to precede
            // GetColors, which skips filling while the color combo boxes are null.
            InitializeNumericUpDown();

            mModel = model;
            mModelView = modelView;

            // Manually init the CustomTableLayoutPanel
            Globals.SetLabelFont(this);

            // Sets row heights before the table height is measured on the next lines, so the
            // panel's base size matches the rows that are actually shown.
            InitializeSize();

            mAllMillStrategyProfiles = new List<MillStrategyProfile>();
            mBlankTypeSet = new BlankTypeSet();

            // Grows the base height by the data table's absolute height, rounded to whole pixels.
            mBasisSize.Height += (int)Math.Round(ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelData));

            // Applies edit and create/delete permissions before the toolbar buttons get their
            // images.
            LoadSettings();
            HideResetButton();
            HideImportButton();
            HidePrintButton();
            InitializeButtons();

            InitializeDataControl(this.groupBoxData);


            // Fills the lookup combo boxes first; SetSelectedObjectData only selects a material,
            // geometry or color when its combo box already has items.
            GetGeometries();
            GetMaterials();
            GetColors();

            // Loads the milling strategy profiles before GetProfiles, because selecting a blank
            // type builds its profile list from mAllMillStrategyProfiles.
            GetMillingStrategyProfiles();
            GetProfiles();

            // Subscribed last, so filling the material combo box during construction does not run
            // the handler.
            this.comboBoxMaterials.SelectedIndexChanged += new System.EventHandler(this.comboBoxMaterials_SelectedIndexChanged);
        } // BlankTypeSettingsPanel


        /// <summary>
        /// Creates the two color pickers and the transparency field and places them in column 1 of
        /// rows 2, 3 and 4, next to labels the designer put in column 0.
        /// </summary>
        private void InitializeNumericUpDown()
        {
            this.mTopColorComboBox = new CustomColorListComboBox();
            this.CustomTableLayoutPanelData.Controls.Add(this.mTopColorComboBox, 1, 2);
            this.mTopColorComboBox.Anchor = System.Windows.Forms.AnchorStyles.None | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.mBottomColorComboBox = new CustomColorListComboBox();
            this.CustomTableLayoutPanelData.Controls.Add(this.mBottomColorComboBox, 1, 3);
            this.mBottomColorComboBox.Anchor = System.Windows.Forms.AnchorStyles.None | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.mCustomUpDownTransparency = new CustomNumericUpDownControl();
            // Fixes the width at 100 and adds one pixel to the control's default height.
            this.mCustomUpDownTransparency.Size = new System.Drawing.Size(100, this.mCustomUpDownTransparency.Size.Height + 1);
            this.CustomTableLayoutPanelData.Controls.Add(this.mCustomUpDownTransparency, 1, 4);
            this.mCustomUpDownTransparency.Anchor = System.Windows.Forms.AnchorStyles.None | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            // Transparency runs from 0 to 1 with two decimals; decimal(65, 0, 0, false, 2) is 65
            // scaled by 10^-2, so the default is 0.65, and decimal(1, 0, 0, false, 2) gives a step
            // of 0.01.
            this.mCustomUpDownTransparency.Minimum = new decimal(0);
            this.mCustomUpDownTransparency.Maximum = new decimal(1);
            this.mCustomUpDownTransparency.Value = new decimal(65, 0, 0, false, 2);
            this.mCustomUpDownTransparency.Increment = new decimal(1, 0, 0, false, 2);
            this.mCustomUpDownTransparency.DecimalPlaces = 2;
            this.mCustomUpDownTransparency.ValMode = CustomNumericUpDownControl.ValidationMode.AllowDecNumbers;
        }

        /// <summary>
        /// Gives the add and remove milling strategy buttons an image from the relative image
        /// folder and a translated tooltip; the tooltip object is kept so Dispose can release it.
        /// </summary>
        private void InitializeButtons()
        {
            ControlUtil.InsertButtonImage(buttonNewMillStrategyProfile, PathUtil.GetBitmap(@"..\..\config\Images\", Globals.imageButtonAdd, true));
            mToolTip = ControlUtil.CreateCommonToolTip();
            mToolTip.SetToolTip(buttonNewMillStrategyProfile, MultiLanguageUtil.TranslateStringID("Form_Settings_BlankTypes_AddMillStrat", "Add milling strategy"));
            ControlUtil.InsertButtonImage(buttonDeleteMillStrategyProfile, PathUtil.GetBitmap(@"..\..\config\Images\", Globals.imageButtonRemove, true));
            mToolTip.SetToolTip(buttonDeleteMillStrategyProfile, MultiLanguageUtil.TranslateStringID("Form_Settings_BlankTypes_RemoveMillStrat", "Remove milling strategy"));
        }


        /// <summary>
        /// Reads two boolean switches from the application globals; each one that is false locks
        /// the panel by SetNoEdit or SetNoCreateDelete. Without an AppGlobals instance nothing is
        /// locked.
        /// </summary>
        private void LoadSettings()
        {
            if (AppGlobals.Instance() != null)
            {
                // For blank type editing
                bool bAllow = (bool)AppGlobals.Instance().GetValue("blankTypeEdit");
                if (!bAllow)
                    SetNoEdit();
                // For blank type creation and deletion
                Boolean createDel = (bool)AppGlobals.Instance().GetValue("blankTypeCreateDel");
                if (!createDel)
                    SetNoCreateDelete();
            }
        }


        /// <summary>
        /// Rows 0 to 4 (material, geometry, top color, bottom color, transparency) get the scaled
        /// row height; row 5, the milling strategy row, is collapsed to height 0.
        /// </summary>
        private void InitializeSize()
        {
            ShowBlankTypeDataRow(0, true);
            ShowBlankTypeDataRow(1, true);
            ShowBlankTypeDataRow(2, true);
            ShowBlankTypeDataRow(3, true);
            ShowBlankTypeDataRow(4, true);
            ShowBlankTypeDataRow(5, false);
        } // InitializeSize


        /// <summary>
        /// Shown rows get the cached scaled height, hidden rows height 0 and are made invisible.
        /// Example: a base row height of 32 and a vertical scaling factor of 1.5 cache 48.
        /// </summary>
        private void ShowBlankTypeDataRow(int rowIndex, bool show)
        {
            // Computed once because the scaling factor is read from the panel at the time of the
            // first call.
            if (CustomTableLayoutPanelDataRowHeight == -1.0f)
                CustomTableLayoutPanelDataRowHeight = Globals.CustomTableLayoutPanelRowHeight * CurrentScalingFactor.Height;
            if (show)
                ControlUtil.SetTableRowVisibility(this.CustomTableLayoutPanelData, rowIndex, CustomTableLayoutPanelDataRowHeight, true);
            else
                ControlUtil.SetTableRowVisibility(this.CustomTableLayoutPanelData, rowIndex, 0.0f, false);
        } // ShowBlankTypeDataRow


        #endregion Constructor etc.


        #region Communication to Model


        /// <summary>
        /// Retrieve BlankTypes and put them into the OLV.
        /// </summary>
        override protected void GetProfiles()
        {
            // Clear the listbox
            this.profileOLV.ClearObjects();

            // Do we have a model?
            if (mModel == null) return;

            // Get the world blank types
            BlankTypeSet blankTypeSet = new BlankTypeSet();
            // A fresh set is read on each call, so the list always reflects the model's current
            // blank types rather than any earlier set.
            BlankType[] bt = blankTypeSet.GetAll(mModel);

            
            // Fill the listbox
            if ((bt != null) && (bt.Length > 0))
            {
                // Sorting uses the blank types' own comparison, so the list order comes from
                // BlankType, not from the model.
                System.Array.Sort(bt);

                foreach (BlankType profile in bt)
                {
                    if (profile != null)
                    {
                        string strProfileName = profile.Name;

                        // Blank types that are only local are drawn blue and italic, all others
                        // black and regular.
                        this.profileOLV.AddObject(new ProfileItem(profile, strProfileName, (profile.IsLocalOnly ? System.Drawing.Color.Blue : System.Drawing.Color.Black),
                                 profile.IsLocalOnly ? System.Drawing.FontStyle.Italic : System.Drawing.FontStyle.Regular, null));
                    }
                }

                // Select first item of list
                this.profileOLV.SelectedIndex = 0; 				        // set cursor to 1st entry
                // Selecting and revealing the first entry gives the panel a current item right
                // after every reload.
                this.profileOLV.EnsureVisible(0);					    // make 1st entry visible

                // Only runs when at least one blank type exists; for an empty or missing list the
                // else branch lets SetSelectedObjectData clear the controls instead.
                UpdateOLVSize();
            }
            else SetSelectedObjectData();
        } // GetProfiles


        /// <summary>
        /// Clears the combo box even when there is no model, so stale names never stay;
        /// mBlankGeometries then keeps its previous content.
        /// </summary>
        private void GetGeometries()
        {
            this.comboBoxGeometries.Items.Clear();
            this.comboBoxGeometries.Text = "";
            if (mModel == null) return;
            // Get all geometries
            BlankGeometrySet geoSet = new BlankGeometrySet();
            // Reads the geometries of the given model; the array is then sorted so that combo
            // index and array index agree.
            mBlankGeometries = geoSet.GetAll(mModel);

            // Fill all geometries in combobox
            if ((mBlankGeometries != null) && (mBlankGeometries.Length > 0))
            {
                System.Array.Sort(mBlankGeometries);
                foreach (BlankGeometry g in mBlankGeometries)
                {
                    this.comboBoxGeometries.Items.Add(g.Name);
                }
            }
        } // GetGeometries


        /// <summary>
        /// Unlike geometries and colors, materials are read without the model, so this runs even
        /// when mModel is null.
        /// </summary>
        private void GetMaterials()
        {
            this.comboBoxMaterials.Items.Clear();
            this.comboBoxMaterials.Text = "";

            // Get all Materials
            MaterialSet businessMaterial = new MaterialSet();
            // Materials are later found by the combo box index, so the sorted order below must not
            // change after filling.
            mMaterials = businessMaterial.GetAll();

            // Fill all Materials in combobox
            if ((mMaterials != null) && (mMaterials.Length > 0))
            {
                System.Array.Sort(mMaterials);
                foreach (Material g in mMaterials)
                {
                    this.comboBoxMaterials.Items.Add(g.Name);
                }
            }
        } // GetMaterials


        /// <summary>
        /// Does nothing while the color combo boxes are not yet created; both boxes get the same
        /// list so a top and a bottom color index both point into mColors.
        /// </summary>
        private void GetColors()
        {
            if ((this.mTopColorComboBox != null) && (this.mBottomColorComboBox != null))
            {
                this.mTopColorComboBox.Items.Clear();
                this.mBottomColorComboBox.Items.Clear();
                if (mModel == null) return;

                // Get all colors
                ColorSet colorSet = new ColorSet();
                // Colors stay in the order the set returns them, since the combo boxes are filled
                // in that same order.
                mColors = colorSet.GetAll(mModel);

                // Fill all colors in combobox
                if ((mColors != null) && (mColors.Length > 0))
                {
                    foreach (Color c in mColors)
                    {
                        mTopColorComboBox.AddCustomColor(c.Name, c.Red, c.Green, c.Blue);
                        mBottomColorComboBox.AddCustomColor(c.Name, c.Red, c.Green, c.Blue);
                    }
                }
            }
        } // GetColors


        /// <summary>
        /// Rebuilds mAllMillStrategyProfiles from scratch; profiles without a milling strategy, or
        /// whose strategy is not valid for blank-type-dependent templates, are left out.
        /// </summary>
        private void GetMillingStrategyProfiles()
        {
            this.mAllMillStrategyProfiles.Clear();
            // Get the world milling strategy profiles
            MillStrategyProfileSet mstratProfileSet = new MillStrategyProfileSet();
            // Read without the model, so the list holds every stored profile before filtering.
            MillStrategyProfile[] msps = mstratProfileSet.GetAll();
            if ((msps != null) && (msps.Length > 0))
            {
                System.Array.Sort(msps);
                foreach (MillStrategyProfile msp in msps)
                    if (msp.MillingStrategy != null)
                        if (msp.MillingStrategy.IsValidFor(MillTemplateType.BlankTypeDependent()))
                            mAllMillStrategyProfiles.Add(msp);
            }
        }


        /// <param name="blankType"></param>
        private void SetMillStrategyProfilesList(BlankType blankType)
        {
            // Clears the combo box text as well as its items, then lets the material overload
            // rebuild the list for the blank type's material.
            if (this.comboBoxMillStrategyProfiles != null)
            {
                this.comboBoxMillStrategyProfiles.Items.Clear();
                this.comboBoxMillStrategyProfiles.Text = "";
            }
            if (this.mCurrentBlankTypeMillStratProfiles != null)
                this.mCurrentBlankTypeMillStratProfiles.Clear();

            // A null blank type leaves both the combo box and the current list empty.
            if (blankType == null) return;
            SetMillStrategyProfilesList(blankType.Mat);

            // With no profile for this material there is nothing to select, so the combo box stays
            // on the entry chosen by the material overload.
            if ((this.mCurrentBlankTypeMillStratProfiles == null) || (this.mCurrentBlankTypeMillStratProfiles.Count == 0)) return;
            // Only the first profile attached to the blank type is looked up; it is found by ID
            // among the material's profiles.
            MillStrategyProfile[] msps = blankType.GetMillStrategyProfiles();
            if ((msps == null) || (msps.Length == 0) || (msps[0] == null)) return;
            if (this.mCurrentBlankTypeMillStratProfiles != null)
                for (int index = 0; index < this.mCurrentBlankTypeMillStratProfiles.Count; ++index)
                    if (mCurrentBlankTypeMillStratProfiles[index].ID == msps[0].ID)
                    {
                        // Adds 1 because entry 0 is the empty choice: a match at list index 2
                        // selects combo index 3.
                        this.comboBoxMillStrategyProfiles.SelectedIndex = index + 1;
                        break;
                    }
        }


        /// <param name="material"></param>
        private void SetMillStrategyProfilesList(Material material)
        {
            // Rebuilds the milling strategy choices for one material: an empty first entry, then
            // every profile whose material filter has the same ID, with the profiles copied into
            // mCurrentBlankTypeMillStratProfiles in the same order.
            if (comboBoxMillStrategyProfiles != null)
            {
                this.comboBoxMillStrategyProfiles.Items.Clear();
            }
            if (mCurrentBlankTypeMillStratProfiles != null)
                this.mCurrentBlankTypeMillStratProfiles.Clear();

            // For a null material both lists stay empty and no index is selected; the empty first
            // entry is only added for a real material.
            if (material == null) return;
            if (comboBoxMillStrategyProfiles != null)
                this.comboBoxMillStrategyProfiles.Items.Add("");

            if (mAllMillStrategyProfiles != null)
            {
                foreach (MillStrategyProfile msp in mAllMillStrategyProfiles)
                {
                    // Matches by ID, not by reference, so profiles read separately from the
                    // material still match.
                    if ((msp != null) && (msp.MaterialFilter != null) && (msp.MaterialFilter.ID == material.ID))
                    {
                        if (mCurrentBlankTypeMillStratProfiles != null)
                            mCurrentBlankTypeMillStratProfiles.Add(msp);
                        if (comboBoxMillStrategyProfiles != null)
                            if (comboBoxMillStrategyProfiles.Items != null)
                                comboBoxMillStrategyProfiles.Items.Add(msp.Name);
                    }
                }
            }
            // Starts on the empty entry, meaning no milling strategy profile is chosen.
            if (comboBoxMillStrategyProfiles != null)
                this.comboBoxMillStrategyProfiles.SelectedIndex = 0;
        }


        #endregion Communication to Model


        #region Panel requirements (overrides)

        /// <returns>True: OK, false: selection not allowed</returns>
        override protected bool SetSelectedObjectData()
        {
            // When the base class refuses the selection the controls stay as they are and false is
            // passed on.
            if (!base.SetSelectedObjectData()) return false;
            // Blocks the material change handler while the controls are set, and turns it back on
            // before returning in both branches.
            this.mAllowMaterialsSelectedIndexChanged = false;

            // Controls are filled only when one valid item is selected; with none or several, the
            // else branch blanks them.
            if ((this.profileOLV != null) && (this.profileOLV.SelectedObject != null) && IsExactlyOneValidItemSelected())
            {

                // The list holds ProfileItem wrappers, so the blank type is taken from ItemObject.
                BlankType selectedObject = (this.profileOLV.SelectedObject as ProfileItem).ItemObject as BlankType;

                // Edit and delete buttons
                mToolBar.EnableEditButton(selectedObject.IsUserdefined);
                // Edit, delete and export are offered only for user-defined blank types.
                mToolBar.EnableDeleteButton(selectedObject.IsUserdefined);
                mToolBar.EnableExportButton(selectedObject.IsUserdefined);


                // Show the material used by the blank
                if (comboBoxMaterials.Items.Count > 0)
                    this.comboBoxMaterials.SelectedItem = selectedObject.Mat.Name;

                // Show the geometry used by the blank
                if (comboBoxGeometries.Items.Count > 0)
                    this.comboBoxGeometries.SelectedItem = selectedObject.Geom.Name;

                // Show the top color used by the blank
                if ((this.mTopColorComboBox != null) && (this.mTopColorComboBox.Items.Count > 0))
                    if (selectedObject.TopColor != null)
                        this.mTopColorComboBox.Select(selectedObject.TopColor.Name);
                    else
                        this.mTopColorComboBox.SelectedIndex = 0;

                // Show the bottom color used by the blank
                if ((this.mBottomColorComboBox != null) && (this.mBottomColorComboBox.Items.Count > 0))
                    if (selectedObject.BottomColor != null)
                        this.mBottomColorComboBox.Select(selectedObject.BottomColor.Name);
                    else
                        this.mBottomColorComboBox.SelectedIndex = 0;

                // Show the transparency used by the blank
                this.mCustomUpDownTransparency.Value = (decimal)selectedObject.Transparency;

                // Builds the milling strategy list from the blank's material and selects its first
                // profile; this runs while the material handler is blocked, so that handler cannot
                // replace the selection afterwards.
                this.SetMillStrategyProfilesList(selectedObject);
                
            }
            else
            {
                // Not exact one item selected, do nothing
                // Set selected index to -1, nothing shows in controls
                this.comboBoxMaterials.SelectedIndex = -1;
                // Index -1 leaves the combo boxes blank, and transparency goes back to the default
                // 0.65 set in InitializeNumericUpDown.
                this.comboBoxGeometries.SelectedIndex = -1;
                this.mTopColorComboBox.SelectedIndex = -1;
                this.mBottomColorComboBox.SelectedIndex = -1;
                this.mCustomUpDownTransparency.Value = new decimal(65, 0, 0, false, 2);
                // A typed null variable picks the Material overload; a bare null literal would be
                // ambiguous between the BlankType and Material overloads.
                Material material = null;
                SetMillStrategyProfilesList(material);
            }
            this.mAllowMaterialsSelectedIndexChanged = true;

            return true;
        }


        /// <summary>
        /// Checks the inputs in a fixed order, stopping with a message at the first missing name,
        /// taken name, material, geometry, top color or bottom color; it then builds the blank
        /// type, saves it and reloads the list.
        /// </summary>
        override protected bool CreateNewObject()
        {
            if ((this.textBoxNewSettingName != null) && (this.mTopColorComboBox != null) && 
                (this.mBottomColorComboBox != null) && (this.comboBoxMaterials != null) &&
                (this.comboBoxGeometries != null) && (this.mCustomUpDownTransparency != null))
            {
                // Check name
                if (this.textBoxNewSettingName.Text == string.Empty)
                {
                    // Fills placeholder p1 of the shared message with the translated word for the
                    // missing field; the material, geometry and color checks below do the same.
                    LocString locString = new LocString("Msg_SelectSpecificPlease", "Please select name");
                    locString.InsertParameter("p1", MultiLanguageUtil.TranslateStringID("General_name", "name"));
                    LocString caption = new LocString("Msg_Title_Error", "Error");

                    Globals.ShowMessageBox(locString.GetString(), caption.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Hand);
                    return false;
                }

                // Check name of blank type. If creating a blank type with a taken name, no blank type will be shown in the listbox and the user
                // will not be able to see why.
                if (this.profileOLV != null)
                {
                    // Compares with an exact, case-sensitive string match against each listed
                    // blank type's name.
                    if (this.profileOLV.Objects != null)
                    {
                        foreach (ProfileItem profileItem in this.profileOLV.Objects)
                        {
                            if ((profileItem != null) && (profileItem.ItemObject != null))
                            {
                                BlankType blankType = profileItem.ItemObject as BlankType;
                                if ((blankType != null) && (blankType.Name == this.textBoxNewSettingName.Text))
                                {
                                    // The fallback text already contains the name, and p1 carries
                                    // it for the translated text.
                                    LocString locString = new LocString("Form_Settings_BlankTypes_CannotCreateType", "Cannot create blank type '" + blankType.Name + "', the name is already in use.");
                                    locString.InsertParameter("p1", blankType.Name);
                                    LocString caption = new LocString("Msg_Title_Error", "Error");

                                    Globals.ShowMessageBox(locString.GetString(), caption.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Hand);
                                    return false;
                                }
                            }
                        }
                    }
                }

                // Check material
                if (comboBoxMaterials.SelectedIndex == -1)
                {
                    LocString locString = new LocString("Msg_SelectSpecificPlease", "Please select material");
                    locString.InsertParameter("p1", MultiLanguageUtil.TranslateStringID("General_material", "material"));
                    LocString caption = new LocString("Msg_Title_Error", "Error");

                    Globals.ShowMessageBox(locString.GetString(), caption.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Hand);
                    return false;
                }

                // Check geometry
                if (comboBoxGeometries.SelectedIndex == -1)
                {
                    LocString locString = new LocString("Msg_SelectSpecificPlease", "Please select geometry");
                    locString.InsertParameter("p1", MultiLanguageUtil.TranslateStringID("Math_geometry", "geometry"));
                    LocString caption = new LocString("Msg_Title_Error", "Error");

                    Globals.ShowMessageBox(locString.GetString(), caption.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Hand);
                    return false;
                }

                // Check top color
                if (mTopColorComboBox.SelectedIndex == -1)
                {
                    LocString locString = new LocString("Msg_SelectSpecificPlease", "Please select top color");
                    locString.InsertParameter("p1", MultiLanguageUtil.TranslateStringID("Form_Settings_Blank_topColor", "top color"));
                    LocString caption = new LocString("Msg_Title_Error", "Error");

                    Globals.ShowMessageBox(locString.GetString(), caption.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Hand);
                    return false;
                }

                // Check bottom color
                if (mBottomColorComboBox.SelectedIndex == -1)
                {
                    LocString locString = new LocString("Msg_SelectSpecificPlease", "Please select bottom color");
                    locString.InsertParameter("p1", MultiLanguageUtil.TranslateStringID("Form_Settings_Blank_bottomColor", "bottom color"));
                    LocString caption = new LocString("Msg_Title_Error", "Error");

                    Globals.ShowMessageBox(locString.GetString(), caption.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Hand);
                    return false;
                }

                // Get material
                Material selectedMaterial = null;
                // Bounds checks keep a combo index without a matching array entry from being read;
                // a missing value ends creation with false and no message.
                if ((mMaterials != null) && (comboBoxMaterials.SelectedIndex >= 0) &&
                    (comboBoxMaterials.SelectedIndex < mMaterials.Length))
                    selectedMaterial = mMaterials[comboBoxMaterials.SelectedIndex];

                // Get geometry
                BlankGeometry selectedGeometry = null;
                if ((mBlankGeometries != null) && (comboBoxGeometries.SelectedIndex >= 0) &&
                    (comboBoxGeometries.SelectedIndex < mBlankGeometries.Length))
                    selectedGeometry = mBlankGeometries[comboBoxGeometries.SelectedIndex];

                // Get colors
                Color selectedTopColor = null;
                Color selectedBottomColor = null;
                if (mColors != null)
                {
                    // Both color boxes index into the same mColors array, so top and bottom can be
                    // the same color.
                    if ((mTopColorComboBox.SelectedIndex >= 0) &&
                        (mTopColorComboBox.SelectedIndex < mColors.Length))
                        selectedTopColor = mColors[mTopColorComboBox.SelectedIndex];

                    if ((mBottomColorComboBox.SelectedIndex >= 0) &&
                        (mBottomColorComboBox.SelectedIndex < mColors.Length))
                        selectedBottomColor = mColors[mBottomColorComboBox.SelectedIndex];
                }

                // Reached only if an index had no array entry, since the -1 cases already returned
                // with a message.
                if ((selectedMaterial == null) || (selectedGeometry == null) || (selectedTopColor == null) || (selectedBottomColor == null))
                    return false;
                
                // Create the new blank type and save the settings to the model.
                BlankTypeSet newBlankTypeSet = new BlankTypeSet();
                // Transparency is converted from the control's decimal to double.
                BlankType newBlankType = newBlankTypeSet.CreateNewBlankType(this.textBoxNewSettingName.Text, selectedMaterial,
                    selectedGeometry, selectedTopColor, selectedBottomColor,
                    (double)this.mCustomUpDownTransparency.Value);
                // A milling strategy profile is attached only for a combo index above 0; index 0
                // is the empty entry and means none, and index n takes list element n - 1.
                if (newBlankType != null)
                    if ((mCurrentBlankTypeMillStratProfiles != null) && (comboBoxMillStrategyProfiles != null) &&
                        (this.comboBoxMillStrategyProfiles.SelectedIndex > 0) &&
                        (this.comboBoxMillStrategyProfiles.SelectedIndex - 1 < this.mCurrentBlankTypeMillStratProfiles.Count))
                    newBlankType.AddMillStrategyProfile(mCurrentBlankTypeMillStratProfiles[this.comboBoxMillStrategyProfiles.SelectedIndex - 1]);

                // On a failed save the new blank type is removed from the set again and the list
                // reloaded, so no half-created entry stays visible.
                try
                {
                    // Save changes to the interface. (not the model)
                    newBlankTypeSet.SaveAll();
                }
                catch (Exception ex)
                {
                    Globals.ShowMessageBox(ex.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Hand);

                    // Set back values
                    if ((newBlankTypeSet != null) && (newBlankType != null))
                        newBlankTypeSet.RemoveBlankType(newBlankType);
                    GetProfiles();

                    return false;
                }

                // Reloads the list and selects the new entry, since GetProfiles itself selects the
                // first entry.
                GetProfiles();
                SelectItem(newBlankType);
                return true;
            }
            return false;
        }


        /// <summary>
        /// Runs only when the base class accepts the edit and supplies mEditedObject; the values
        /// are copied from the controls onto the blank type, and all old values are restored if
        /// saving throws.
        /// </summary>
        override protected bool EditSelectedObject()
        {
            // The combo box indices are read directly here, without the bounds checks
            // CreateNewObject uses.
            if (base.EditSelectedObject())
            {
                if (this.mEditedObject != null)
                {
                    BlankType selectedObject = this.mEditedObject.ItemObject as BlankType;

                    // Store old values
                    string oldName = selectedObject.Name;

                    // The old values, including the list of milling strategy profiles, are kept so
                    // the catch block can put back the state as it was.
                    Material oldMaterial = selectedObject.Mat;

                    BlankGeometry oldGeometry = selectedObject.Geom;

                    Color oldTopColor = selectedObject.TopColor;

                    Color oldBottomColor = selectedObject.BottomColor;

                    double oldTransparency = selectedObject.Transparency;

                    selectedObject.Name = this.textBoxNewSettingName.Text;
 
                    Material newMaterial = this.mMaterials[this.comboBoxMaterials.SelectedIndex];
                    selectedObject.Mat = newMaterial;

                    BlankGeometry newGeometry = this.mBlankGeometries[this.comboBoxGeometries.SelectedIndex];
                    selectedObject.Geom = newGeometry;

                    // If color is changed the blank have to regenerated.
                    bool regenerate = false;
                    // Only top color, bottom color and transparency decide regeneration; a change
                    // of name, material or geometry alone does not set the flag. Colors are
                    // compared with HasEqualColor, so a different color object with the same color
                    // does not count as a change.
                    Color newTopColor = this.mColors[this.mTopColorComboBox.SelectedIndex];
                    if (!regenerate)
                        if ((selectedObject.TopColor == null) || !selectedObject.TopColor.HasEqualColor(newTopColor))
                            regenerate = true;
                    selectedObject.TopColor = newTopColor;

                    Color newBottomColor = this.mColors[this.mBottomColorComboBox.SelectedIndex];
                    if (!regenerate)
                        if ((selectedObject.BottomColor == null) || !selectedObject.BottomColor.HasEqualColor(newBottomColor))
                            regenerate = true;
                    selectedObject.BottomColor = newBottomColor;

                    // Example: 0.65 stored and 0.70 in the control sets regenerate; the same value
                    // leaves it unchanged.
                    if (!regenerate)
                        if (selectedObject.Transparency != (double)this.mCustomUpDownTransparency.Value)
                            regenerate = true;
                    selectedObject.Transparency = (double)this.mCustomUpDownTransparency.Value;

                    // The profiles are replaced by the one chosen in the combo box, or by none
                    // when the empty entry 0 is selected.
                    MillStrategyProfile[] oldProfiles = selectedObject.GetMillStrategyProfiles();
                    selectedObject.ClearAllMillStrategyProfiles();
                    if (this.comboBoxMillStrategyProfiles.SelectedIndex > 0)
                    {
                        selectedObject.AddMillStrategyProfile(mCurrentBlankTypeMillStratProfiles[this.comboBoxMillStrategyProfiles.SelectedIndex - 1]);
                    }

                    // Create set
                    BlankTypeSet newBlankTypeSet = new BlankTypeSet();

                    // Save the changes have been made before
                    try
                    {
                        // Save changes of interface
                        newBlankTypeSet.SaveAll();
                    }
                    catch (Exception ex)
                    {
                        Globals.ShowMessageBox(ex.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Hand);

                        // Set back values
                        selectedObject.Name        = oldName;
                        selectedObject.Mat         = oldMaterial;
                        selectedObject.Geom        = oldGeometry;
                        selectedObject.TopColor    = oldTopColor;
                        selectedObject.BottomColor = oldBottomColor;
                        selectedObject.Transparency = oldTransparency;
                        // Restores each old profile in its previous order after clearing the ones
                        // just added.
                        selectedObject.ClearAllMillStrategyProfiles();
                        if (oldProfiles != null)
                            foreach (MillStrategyProfile msp in oldProfiles)
                                selectedObject.AddMillStrategyProfile(msp);

                        // Reloading rebuilds the list items, so the edited blank type is selected
                        // again by object.
                        GetProfiles();
                        SelectItem(selectedObject);

                        return false;
                    }

                    GetProfiles();
                    SelectItem(selectedObject);

                    // The scene is regenerated only when the model has a blank, its type has the
                    // edited blank type's ID, and a color or the transparency changed.
                    if (mModel.GetBlank() != null)
                        if (regenerate)
                        {
                            Blank blank = this.mModel.GetBlank();
                            if (blank.Type.ID == selectedObject.ID)
                                mModelView.Handler.Scene.Regenerate();
                        }
                    return true;
                }
            }
            return false;
        }



        /// <param name="copyName"></param>
        override protected bool CopySelectedObject(string copyName)
        {
            // Copies take material, geometry, colors, transparency and milling strategy profile
            // from the controls, which show the selected blank type, and only while exactly one
            // item is selected and all four combo boxes have a selection.
            if ((this.profileOLV.SelectedIndices.Count == 1) && (this.comboBoxMaterials.SelectedIndex > -1) &&
                (this.comboBoxGeometries.SelectedIndex > -1) &&
                (this.mTopColorComboBox.SelectedIndex > -1) && (this.mBottomColorComboBox.SelectedIndex > -1))
            {
                // Get material
                Material selectedMaterial = this.mMaterials[this.comboBoxMaterials.SelectedIndex];

                // Get geometry
                BlankGeometry selectedGeometry = this.mBlankGeometries[this.comboBoxGeometries.SelectedIndex];

                // Get colors
                Color selectedTopColor = this.mColors[this.mTopColorComboBox.SelectedIndex];
                Color selectedBottomColor = this.mColors[this.mBottomColorComboBox.SelectedIndex];
                    
                // Create the new blank type and save the settings to the model.
                BlankTypeSet newBlankTypeSet = new BlankTypeSet();
                // Uses the name passed in by the caller rather than the name text box.
                BlankType newBlankType = newBlankTypeSet.CreateNewBlankType(copyName, selectedMaterial,
                    selectedGeometry, selectedTopColor, selectedBottomColor,
                    (double)this.mCustomUpDownTransparency.Value);
                if (this.comboBoxMillStrategyProfiles.SelectedIndex > 0)
                    newBlankType.AddMillStrategyProfile(mCurrentBlankTypeMillStratProfiles[this.comboBoxMillStrategyProfiles.SelectedIndex - 1]);

                // On a failed save the copy is removed from its set and the list reloaded, the
                // same as in CreateNewObject.
                try
                {
                    // Save changes to the interface. (not the model)
                    newBlankTypeSet.SaveAll();
                }
                catch (Exception ex)
                {
                    Globals.ShowMessageBox(ex.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Hand);

                    // Set back values
                    newBlankTypeSet.RemoveBlankType(newBlankType);
                    GetProfiles();

                    return false;
                }

                GetProfiles();
                SelectItem(newBlankType);
                return true;
            }
            return false;
        }


        /// <param name="locStrMsg"></param>
        /// <param name="obj"></param>
        override protected void DeleteGetWarningMessagesSingle(ref LocString locStrMsg, object obj)
        {
            // Other objects leave the message unchanged.
            BlankType blankType = obj as BlankType;
            if (blankType != null)
            {
                // The fallback text already contains the name, and p1 carries it for the
                // translated text.
                locStrMsg = new LocString("Form_Settings_BlankTypes_DeleteType", "Delete the blank type " + blankType.Name + " ?");
                locStrMsg.InsertParameter("p1", blankType.Name);
            }
        } // DeleteGetWarningMessagesSingle


        /// <param name="locStrMsg"></param>
        override protected void DeleteGetWarningMessagesMultiple(ref LocString locStrMsg)
        {
            // Used when several blank types are selected, so no name is inserted.
            locStrMsg = new LocString("Form_Settings_BlankTypes_DeleteTypes", "Delete all selected blank types?");
        } // DeleteGetWarningMessagesMultiple


        /// <param name="obj"></param>
        override protected bool DeleteSingleObject(object obj)
        {
            // Removes from the shared mBlankTypeSet only; nothing is stored until
            // DeleteSaveToDatabase calls SaveAll on the same set.
            BlankType blankType = obj as BlankType;
            if ((blankType != null) && (mBlankTypeSet != null))
            {
                mBlankTypeSet.RemoveBlankType(blankType);
                return true;
            }
            return false;
        } // DeleteSingleObject


        /// <summary>
        /// Saves every pending removal made through DeleteSingleObject in one call.
        /// </summary>
        override protected void DeleteSaveToDatabase()
        {
            if (mBlankTypeSet != null)
                mBlankTypeSet.SaveAll();
        } // DeleteSaveToDatabase


        /// <summary>
        /// Reloads the list so deleted blank types disappear and the first remaining entry is
        /// selected.
        /// </summary>
        override protected void DeleteDoneUpdateList()
        {
            GetProfiles();      // update list
        } // DeleteDoneupdateList


        /// <param name="obj"></param>
        override protected void DeleteAddToDatabase(object obj)
        {
            // Puts a blank type back into the shared set, undoing a DeleteSingleObject on it.
            BlankType blankType = obj as BlankType;
            if ((blankType != null) && (mBlankTypeSet != null))
                mBlankTypeSet.AddBlankType(blankType);
        }


        /// <summary>
        /// Each time the panel becomes visible the material and geometry lists are read again, and
        /// the selected blank type's material and geometry are reselected by name, since refilling
        /// clears the selection.
        /// </summary>
        private void BlankTypeSettingsPanel_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                // Reselection needs a selected list item and a non-empty combo box; otherwise the
                // combo box stays blank.
                this.GetMaterials();
                if ((this.profileOLV != null) && (this.profileOLV.SelectedObject != null) &&
                    (this.profileOLV.SelectedIndices.Count > 0) && (this.comboBoxMaterials.Items.Count > 0))
                    this.comboBoxMaterials.SelectedItem = (((this.profileOLV.SelectedObject as ProfileItem).ItemObject as BlankType).Mat).Name;

                // Same refresh as for materials above, applied to geometries.
                this.GetGeometries();
                if ((this.profileOLV != null) && (this.profileOLV.SelectedObject != null) &&
                    (this.profileOLV.SelectedIndices.Count > 0) && (this.comboBoxGeometries.Items.Count > 0))
                    this.comboBoxGeometries.SelectedItem = ((this.profileOLV.SelectedObject as ProfileItem).ItemObject as BlankType).Geom.Name;
            }
        }


        /// <summary>
        /// Only blank types are passed to the export; other or null objects are ignored.
        /// </summary>
        override protected void Export(HDDBExport hddbExport, object obj)
        {
            if ((hddbExport != null) && (obj != null) && (obj is BlankType))
                hddbExport.ExportObject(obj as BlankType);
        }


        #endregion Panel requirements (overrides)


        #region Eventhandler

        /// <summary>
        /// Rebuilds the milling strategy choices for the newly picked material, only in edit or new
        /// mode and not while SetSelectedObjectData is filling the controls; index -1 passes null,
        /// which empties the list.
        /// </summary>
        private void comboBoxMaterials_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mAllowMaterialsSelectedIndexChanged)
            {
                if ((mInEditMode) || (mInNewMode))
                {
                    Material selectedMaterial = null;
                    if (this.comboBoxMaterials.SelectedIndex >= 0)
                        selectedMaterial = mMaterials[this.comboBoxMaterials.SelectedIndex];
                    SetMillStrategyProfilesList(selectedMaterial);
                }
            }
        }

        /// <summary>
        /// Creates a milling strategy profile for the selected material: asks for a unique name,
        /// lets the user set the template parameters, saves the profile and then selects it in the
        /// combo box.
        /// </summary>
        private void buttonNewMillStrategyProfile_Click(object sender, EventArgs e)
        {
            if (this.comboBoxMaterials.SelectedIndex == -1)
            {
                LocString locString = new LocString("Msg_SelectSpecificPlease", "Please select material");
                locString.InsertParameter("p1", MultiLanguageUtil.TranslateStringID("General_material", "material"));
                LocString caption = new LocString("Msg_Title_Error", "Error");

                Globals.ShowMessageBox(locString.GetString(), caption.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Hand);
                return;
            }

            // Stays empty unless the dialog ends with OK, a non-empty name and a name not used by
            // any stored profile, whatever that profile's material.
            string name = "";
            using (GenericDataDialog nameDialog = new GenericDataDialog(MultiLanguageUtil.TranslateStringID("Form_Settings_BlankTypes_EnterStratName", "Please enter a name for the milling strategy"),
                                                                        Globals.StandardGenericDialogWidth, Globals.StandardGenericDialogHight,
                                                                        0, false, true))
            {
                // Get the text in the textBox and save it
                TextBox textBoxName = (TextBox)nameDialog.DataPanel.CreateDataRow(MultiLanguageUtil.TranslateStringID("General_Name", "Name"),
                                    "", typeof(TextBox), "", Globals.StandardCustomTableLayoutPanelRowHeight, true);
                // Sizes the label column to the new row and puts the first focus on the name box.
                nameDialog.DataPanel.UpdateLabelColumnWidth();
                nameDialog.DataPanel.ControlWithInitFocus = textBoxName;
                DialogResult dlgResult = DialogUtil.ShowModalDialog(nameDialog, this); 
                if ((dlgResult == DialogResult.OK) && (textBoxName.Text != ""))
                {
                    // Check name
                    MillStrategyProfileSet millStrategyProfileSet = new MillStrategyProfileSet();
                    MillStrategyProfile[] msps = millStrategyProfileSet.GetAll();
                    // Names are compared exactly, case-sensitive, against all stored profiles.
                    foreach (MillStrategyProfile msp in msps)
                    {
                        if (textBoxName.Text == msp.Name)
                        {
                            using (LocString locString = new LocString("Form_Dialog_SaveProfile_CannotCreate", "Cannot create profile '" + textBoxName.Text + "', the name is already in use."))
                            {
                                locString.InsertParameter("p1", textBoxName.Text);
                                using (LocString caption = new LocString("Msg_Title_Error", "Error"))
                                {
                                    Globals.ShowMessageBox(locString.GetString(), caption.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Hand);
                                }
                            }

                            return;
                        }
                    }

                    name = textBoxName.Text;
                }
                else return;
            }

            // Read after the dialog closes; the material check at the start makes the index at
            // least 0.
            Material selectedMaterial = mMaterials[this.comboBoxMaterials.SelectedIndex];
            // The new profile's strategy is always of the blank-type-dependent template type, so
            // GetMillingStrategyProfiles keeps it when it filters.
            MillStrategy millStrategy = new MillStrategy(MillTemplateType.BlankTypeDependent());
            MillStrategyProfile profile = new MillStrategyProfile(name, millStrategy);
            if (profile == null) return;
            // The material filter decides in which material's list the profile appears later.
            profile.MaterialFilter = selectedMaterial;
            PropertyGridDialogMillStrategy dlg = new PropertyGridDialogMillStrategy(millStrategy, selectedMaterial,
                MultiLanguageUtil.TranslateStringID("TP_data", "Template parameters"),
                this.mModel, false);
            {
                // Starts the transaction before the parameter dialog edits the strategy, so Cancel
                // or a failed save can roll the edits back.
                profile.StartTransaction();
                // Restores the dialog's stored position and size under the key
                // "templateparameterDialog", the same key used to save them after the dialog
                // closes.
                DialogUtil.InitDialogPositionAndSize("templateparameterDialog", dlg, -1, -1, Globals.StandardBigDialogWidth, Globals.StandardBigDialogHeight);
                if (DialogUtil.ShowModalDialog(dlg, this) == DialogResult.OK)
                {
                    MillStrategyProfileSet millStrategyProfileSet = new MillStrategyProfileSet();
                    millStrategyProfileSet.Add(profile);
                    try
                    {
                        // On failure the profile is removed from the set again, its strategy edits
                        // are rolled back, and profile is set to null to skip the commit below.
                        millStrategyProfileSet.SaveChanges();
                    }
                    catch (Exception ex)
                    {
                        Globals.ShowMessageBox(ex.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Hand);
                        millStrategyProfileSet.Remove(profile);
                        profile.MillingStrategy.RollbackTransaction();
                        profile = null;
                    }

                    if (profile != null)
                    {
                        // Commits the strategy edits only after saving succeeded, then reloads all
                        // profiles so the new one is part of mAllMillStrategyProfiles.
                        profile.MillingStrategy.CommitTransaction();
                        GetMillingStrategyProfiles();
                        if (this.profileOLV != null)
                        {
                            if (this.profileOLV.SelectedObject != null)
                            {
                                // Rebuilds the list for the selected blank type; the new profile
                                // appears there only if its material filter matches that blank
                                // type's material.
                                BlankType blank = (this.profileOLV.SelectedObject as ProfileItem).ItemObject as BlankType;
                                if (blank != null)
                                    this.SetMillStrategyProfilesList(blank);
                                if (this.mCurrentBlankTypeMillStratProfiles != null)
                                    for (int i = 0; i < this.mCurrentBlankTypeMillStratProfiles.Count; ++i)
                                    {
                                        if (mCurrentBlankTypeMillStratProfiles[i].ID == profile.ID)
                                        {
                                            if (this.comboBoxMillStrategyProfiles == null) break;
                                            // Selects the new profile in place of the blank type's
                                            // own profile; i + 1 skips the empty entry.
                                            this.comboBoxMillStrategyProfiles.SelectedIndex = i + 1;
                                            break;
                                        }
                                    }
                            }
                        }
                    }
                }
                else
                    profile.MillingStrategy.RollbackTransaction();
                // Saved after both OK and Cancel.
                DialogUtil.SaveDialogPositionAndSize("templateparameterDialog", dlg);
            }
        }

        /// <summary>
        /// Deletes the milling strategy profile selected in the combo box after a password check
        /// and a confirmation, then rebuilds the profile lists.
        /// </summary>
        private void buttonDeleteMillStrategyProfile_Click(object sender, EventArgs e)
        {
            if ((this.comboBoxMillStrategyProfiles != null) && (this.comboBoxMillStrategyProfiles.SelectedIndex > 0))
            {
                MillStrategyProfile msp = null;
                // Combo index n maps to list element n - 1; index 0, the empty entry, never gets
                // this far because of the outer check.
                if ((this.mCurrentBlankTypeMillStratProfiles != null) && (this.comboBoxMillStrategyProfiles.SelectedIndex - 1 >= 0) &&
                    (this.comboBoxMillStrategyProfiles.SelectedIndex - 1 < this.mCurrentBlankTypeMillStratProfiles.Count))
                    msp = mCurrentBlankTypeMillStratProfiles[this.comboBoxMillStrategyProfiles.SelectedIndex - 1];
                // Nothing happens unless a profile was found and ShowMillStrategy.PasswordControl
                // returns true for it.
                if ((msp != null) && qualaRen.Commands.ShowMillStrategy.PasswordControl(msp, false, this))
                {
                    LocString locString = new LocString("Form_Settings_MillStrategyProf_DeleteProfile", "Delete the milling strategy profile " + msp.Name + " ?");
                    locString.InsertParameter("p1", msp.Name);
                    LocString caption = new LocString("Msg_Title_Warning", "Warning");

                    InfoBox.InformationBoxResult res = Globals.ShowMessageBox(locString.GetString(), caption.GetString(), InformationBoxButtons.OKCancel, InformationBoxIcon.Question);
                    if (res == InformationBoxResult.OK)
                    {
                        MillStrategyProfileSet millStrategyProfileSet = new MillStrategyProfileSet();
                        // On a failed save the profile is added back to the set and the lists stay
                        // as they were.
                        millStrategyProfileSet.Remove(msp);
                        try
                        {
                            millStrategyProfileSet.SaveChanges();
                        }
                        catch (Exception ex)
                        {
                            Globals.ShowMessageBox(ex.Message,
                                                   MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"),
                                                   InformationBoxButtons.OK, InformationBoxIcon.Hand);
                            millStrategyProfileSet.Add(msp);
                            return;
                        }
                        // Reloads every profile and rebuilds the list for the selected blank type;
                        // without a selected blank type the list is cleared.
                        this.GetMillingStrategyProfiles();
                        BlankType blankType = null;
                        if ((this.profileOLV != null) && (this.profileOLV.SelectedObject != null) && (this.profileOLV.SelectedObject is ProfileItem) &&
                            ((this.profileOLV.SelectedObject as ProfileItem).ItemObject != null))
                                blankType = (this.profileOLV.SelectedObject as ProfileItem).ItemObject as BlankType;
                        this.SetMillStrategyProfilesList(blankType);
                    }
                }
            }
        }

        #endregion


        /// <summary>
        /// Besides the designer components, the tooltip made in InitializeButtons is released,
        /// after first removing all its tooltip texts.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                if (mToolTip != null)
                {
                    mToolTip.RemoveAll();
                    mToolTip.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Windows Designer generated code

        private CustomTableLayoutPanel CustomTableLayoutPanelContent;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.GroupBox groupBoxData;
        /// <summary>
        /// Seven rows: material, geometry, top color, bottom color, transparency and milling
        /// strategy, each 32 high, then one row that fills the rest; column 1 of rows 2 to 4 stays
        /// empty for the controls added in code.
        /// </summary>
        private CustomTableLayoutPanel CustomTableLayoutPanelData;
        private System.Windows.Forms.Label labelMaterial;
        private System.Windows.Forms.Label labelGeometry;
        private System.Windows.Forms.ComboBox comboBoxMaterials;
        private System.Windows.Forms.ComboBox comboBoxGeometries;
        private System.Windows.Forms.Label labelTopColor;
        private System.Windows.Forms.Label labelMillStrategyProfiles;
        /// <summary>
        /// Starts invisible like the rest of the milling strategy row, which InitializeSize also
        /// collapses to height 0.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxMillStrategyProfiles;
        private System.Windows.Forms.Button buttonNewMillStrategyProfile;
        private CustomTableLayoutPanel CustomTableLayoutPanelMillStrategyProfiles;
        private System.Windows.Forms.Button buttonDeleteMillStrategyProfile;
        private System.Windows.Forms.Label labelBottomColor;
        private System.Windows.Forms.Label labelTransparency;

        /// <summary>
        /// Also connects the add and remove buttons to their click handlers and the panel's
        /// VisibleChanged event to the handler that refreshes the material and geometry lists.
        /// </summary>
        private void InitializeComponent()
        {
            this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
            this.groupBoxData = new System.Windows.Forms.GroupBox();
            this.CustomTableLayoutPanelData = new valneVex.Components.CustomTableLayoutPanel();
            this.labelMaterial = new System.Windows.Forms.Label();
            this.labelGeometry = new System.Windows.Forms.Label();
            this.comboBoxMaterials = new System.Windows.Forms.ComboBox();
            this.comboBoxGeometries = new System.Windows.Forms.ComboBox();
            this.labelTopColor = new System.Windows.Forms.Label();
            this.labelMillStrategyProfiles = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelMillStrategyProfiles = new valneVex.Components.CustomTableLayoutPanel();
            this.comboBoxMillStrategyProfiles = new System.Windows.Forms.ComboBox();
            this.buttonNewMillStrategyProfile = new System.Windows.Forms.Button();
            this.buttonDeleteMillStrategyProfile = new System.Windows.Forms.Button();
            this.labelBottomColor = new System.Windows.Forms.Label();
            this.labelTransparency = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.panelContent.SuspendLayout();
            this.CustomTableLayoutPanelContent.SuspendLayout();
            this.groupBoxData.SuspendLayout();
            this.CustomTableLayoutPanelData.SuspendLayout();
            this.CustomTableLayoutPanelMillStrategyProfiles.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.CustomTableLayoutPanelContent);
            this.panelContent.Size = new System.Drawing.Size(469, 317);
            // 
            // CustomTableLayoutPanelContent
            // 
            this.CustomTableLayoutPanelContent.ColumnCount = 1;
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.Controls.Add(this.groupBoxData, 0, 0);
            this.CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContent.Location = new System.Drawing.Point(0, 0);
            this.CustomTableLayoutPanelContent.Margin = new System.Windows.Forms.Padding(4);
            this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
            this.CustomTableLayoutPanelContent.RowCount = 1;
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 319F));
            this.CustomTableLayoutPanelContent.Size = new System.Drawing.Size(469, 317);
            this.CustomTableLayoutPanelContent.TabIndex = 4;
            // 
            // groupBoxData
            // 
            this.groupBoxData.Controls.Add(this.CustomTableLayoutPanelData);
            this.groupBoxData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxData.Location = new System.Drawing.Point(4, 4);
            this.groupBoxData.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxData.Name = "groupBoxData";
            this.groupBoxData.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxData.Size = new System.Drawing.Size(461, 309);
            this.groupBoxData.TabIndex = 2;
            this.groupBoxData.TabStop = false;
            this.groupBoxData.Tag = "General_Data";
            this.groupBoxData.Text = "Data";
            // 
            // CustomTableLayoutPanelData
            // 
            this.CustomTableLayoutPanelData.ColumnCount = 2;
            this.CustomTableLayoutPanelData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 164F));
            this.CustomTableLayoutPanelData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelData.Controls.Add(this.labelMaterial, 0, 0);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelGeometry, 0, 1);
            this.CustomTableLayoutPanelData.Controls.Add(this.comboBoxMaterials, 1, 0);
            this.CustomTableLayoutPanelData.Controls.Add(this.comboBoxGeometries, 1, 1);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelTopColor, 0, 2);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelMillStrategyProfiles, 0, 5);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelMillStrategyProfiles, 1, 5);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelBottomColor, 0, 3);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelTransparency, 0, 4);
            this.CustomTableLayoutPanelData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelData.Location = new System.Drawing.Point(4, 20);
            this.CustomTableLayoutPanelData.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.CustomTableLayoutPanelData.Name = "CustomTableLayoutPanelData";
            this.CustomTableLayoutPanelData.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.CustomTableLayoutPanelData.RowCount = 7;
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelData.Size = new System.Drawing.Size(453, 285);
            this.CustomTableLayoutPanelData.TabIndex = 0;
            // 
            // labelMaterial
            // 
            this.labelMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelMaterial.AutoSize = true;
            this.labelMaterial.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMaterial.Location = new System.Drawing.Point(4, 8);
            this.labelMaterial.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelMaterial.Name = "labelMaterial";
            this.labelMaterial.Size = new System.Drawing.Size(156, 13);
            this.labelMaterial.TabIndex = 0;
            this.labelMaterial.Tag = "General_Material";
            this.labelMaterial.Text = "Material";
            // 
            // labelGeometry
            // 
            this.labelGeometry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelGeometry.AutoSize = true;
            this.labelGeometry.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelGeometry.Location = new System.Drawing.Point(4, 37);
            this.labelGeometry.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelGeometry.Name = "labelGeometry";
            this.labelGeometry.Size = new System.Drawing.Size(156, 13);
            this.labelGeometry.TabIndex = 1;
            this.labelGeometry.Tag = "Math_Geometry";
            this.labelGeometry.Text = "Geometry";
            // 
            // comboBoxMaterials
            // 
            this.comboBoxMaterials.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxMaterials.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMaterials.FormattingEnabled = true;
            this.comboBoxMaterials.Location = new System.Drawing.Point(168, 4);
            this.comboBoxMaterials.Margin = new System.Windows.Forms.Padding(4);
            this.comboBoxMaterials.Name = "comboBoxMaterials";
            this.comboBoxMaterials.Size = new System.Drawing.Size(281, 23);
            this.comboBoxMaterials.TabIndex = 3;
            // 
            // comboBoxGeometries
            // 
            this.comboBoxGeometries.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxGeometries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGeometries.FormattingEnabled = true;
            this.comboBoxGeometries.Location = new System.Drawing.Point(168, 33);
            this.comboBoxGeometries.Margin = new System.Windows.Forms.Padding(4);
            this.comboBoxGeometries.Name = "comboBoxGeometries";
            this.comboBoxGeometries.Size = new System.Drawing.Size(281, 23);
            this.comboBoxGeometries.TabIndex = 4;
            // 
            // labelTopColor
            // 
            this.labelTopColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTopColor.AutoSize = true;
            this.labelTopColor.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTopColor.Location = new System.Drawing.Point(4, 66);
            this.labelTopColor.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelTopColor.Name = "labelTopColor";
            this.labelTopColor.Size = new System.Drawing.Size(156, 13);
            this.labelTopColor.TabIndex = 6;
            this.labelTopColor.Tag = "Form_Settings_Blank_TopColor";
            this.labelTopColor.Text = "Top color";
            // 
            // labelMillStrategyProfiles
            // 
            this.labelMillStrategyProfiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelMillStrategyProfiles.AutoSize = true;
            this.labelMillStrategyProfiles.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMillStrategyProfiles.Location = new System.Drawing.Point(4, 153);
            this.labelMillStrategyProfiles.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelMillStrategyProfiles.Name = "labelMillStrategyProfiles";
            this.labelMillStrategyProfiles.Size = new System.Drawing.Size(156, 13);
            this.labelMillStrategyProfiles.TabIndex = 7;
            this.labelMillStrategyProfiles.Tag = "Form_Settings_MillStrategyProf";
            this.labelMillStrategyProfiles.Text = "Milling strategy profiles";
            this.labelMillStrategyProfiles.Visible = false;
            // 
            // CustomTableLayoutPanelMillStrategyProfiles
            // 
            this.CustomTableLayoutPanelMillStrategyProfiles.ColumnCount = 3;
            this.CustomTableLayoutPanelMillStrategyProfiles.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelMillStrategyProfiles.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.CustomTableLayoutPanelMillStrategyProfiles.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.CustomTableLayoutPanelMillStrategyProfiles.Controls.Add(this.comboBoxMillStrategyProfiles, 0, 0);
            this.CustomTableLayoutPanelMillStrategyProfiles.Controls.Add(this.buttonNewMillStrategyProfile, 1, 0);
            this.CustomTableLayoutPanelMillStrategyProfiles.Controls.Add(this.buttonDeleteMillStrategyProfile, 2, 0);
            this.CustomTableLayoutPanelMillStrategyProfiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelMillStrategyProfiles.Location = new System.Drawing.Point(164, 145);
            this.CustomTableLayoutPanelMillStrategyProfiles.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelMillStrategyProfiles.Name = "CustomTableLayoutPanelMillStrategyProfiles";
            this.CustomTableLayoutPanelMillStrategyProfiles.RowCount = 1;
            this.CustomTableLayoutPanelMillStrategyProfiles.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelMillStrategyProfiles.Size = new System.Drawing.Size(289, 29);
            this.CustomTableLayoutPanelMillStrategyProfiles.TabIndex = 8;
            this.CustomTableLayoutPanelMillStrategyProfiles.Visible = false;
            // 
            // comboBoxMillStrategyProfiles
            // 
            this.comboBoxMillStrategyProfiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxMillStrategyProfiles.FormattingEnabled = true;
            this.comboBoxMillStrategyProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMillStrategyProfiles.Location = new System.Drawing.Point(4, 4);
            this.comboBoxMillStrategyProfiles.Margin = new System.Windows.Forms.Padding(4);
            this.comboBoxMillStrategyProfiles.Name = "comboBoxMillStrategyProfiles";
            this.comboBoxMillStrategyProfiles.Size = new System.Drawing.Size(189, 23);
            this.comboBoxMillStrategyProfiles.TabIndex = 0;
            this.comboBoxMillStrategyProfiles.Visible = false;
            // 
            // buttonNewMillStrategyProfile
            // 
            this.buttonNewMillStrategyProfile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonNewMillStrategyProfile.Location = new System.Drawing.Point(201, 4);
            this.buttonNewMillStrategyProfile.Margin = new System.Windows.Forms.Padding(4);
            this.buttonNewMillStrategyProfile.Name = "buttonNewMillStrategyProfile";
            this.buttonNewMillStrategyProfile.Size = new System.Drawing.Size(38, 21);
            this.buttonNewMillStrategyProfile.TabIndex = 1;
            this.buttonNewMillStrategyProfile.UseVisualStyleBackColor = true;
            this.buttonNewMillStrategyProfile.Visible = false;
            this.buttonNewMillStrategyProfile.Click += new System.EventHandler(this.buttonNewMillStrategyProfile_Click);
            // 
            // buttonDeleteMillStrategyProfile
            // 
            this.buttonDeleteMillStrategyProfile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDeleteMillStrategyProfile.Location = new System.Drawing.Point(247, 4);
            this.buttonDeleteMillStrategyProfile.Margin = new System.Windows.Forms.Padding(4);
            this.buttonDeleteMillStrategyProfile.Name = "buttonDeleteMillStrategyProfile";
            this.buttonDeleteMillStrategyProfile.Size = new System.Drawing.Size(38, 21);
            this.buttonDeleteMillStrategyProfile.TabIndex = 2;
            this.buttonDeleteMillStrategyProfile.UseVisualStyleBackColor = true;
            this.buttonDeleteMillStrategyProfile.Visible = false;
            this.buttonDeleteMillStrategyProfile.Click += new System.EventHandler(this.buttonDeleteMillStrategyProfile_Click);
            // 
            // labelBottomColor
            // 
            this.labelBottomColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBottomColor.AutoSize = true;
            this.labelBottomColor.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBottomColor.Location = new System.Drawing.Point(4, 95);
            this.labelBottomColor.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelBottomColor.Name = "labelBottomColor";
            this.labelBottomColor.Size = new System.Drawing.Size(156, 13);
            this.labelBottomColor.TabIndex = 9;
            this.labelBottomColor.Tag = "Form_Settings_Blank_BottomColor";
            this.labelBottomColor.Text = "Bottom color";
            // 
            // labelTransparency
            // 
            this.labelTransparency.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTransparency.AutoSize = true;
            this.labelTransparency.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTransparency.Location = new System.Drawing.Point(4, 124);
            this.labelTransparency.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelTransparency.Name = "labelTransparency";
            this.labelTransparency.Size = new System.Drawing.Size(156, 13);
            this.labelTransparency.TabIndex = 10;
            this.labelTransparency.Tag = "General_Transparency";
            this.labelTransparency.Text = "Transparency";
            // 
            // labelName
            // 
            this.labelName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelName.AutoSize = true;
            this.labelName.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelName.Location = new System.Drawing.Point(3, 11);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(344, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Tag = "General_Name";
            this.labelName.Text = "Name";
            // 
            // BlankTypeSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.Name = "BlankTypeSettingsPanel";
            this.Size = new System.Drawing.Size(819, 409);
            this.VisibleChanged += new System.EventHandler(this.BlankTypeSettingsPanel_VisibleChanged);
            this.panelContent.ResumeLayout(false);
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            this.groupBoxData.ResumeLayout(false);
            this.CustomTableLayoutPanelData.ResumeLayout(false);
            this.CustomTableLayoutPanelData.PerformLayout();
            this.CustomTableLayoutPanelMillStrategyProfiles.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion Methods
    }
} // namespace fmHyperDent
