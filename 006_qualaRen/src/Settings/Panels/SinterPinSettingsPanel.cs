/*
 * A settings panel that lists sintering pin profiles, shows the selected profile's angle, diameter
 * and material, and lets the user create, edit, copy and delete profiles and mark a profile as the
 * default for its material. The constructor builds the controls and sizes the layout. It then
 * fills the material combo box and finally loads the profiles into the list. The base panel calls
 * the create, edit, copy, backup and delete overrides, and each of them works through the shared
 * pinProfileSet field, saves with SaveAll and then calls GetProfiles, which rebuilds the list from
 * a newly created set. While code writes values into the controls, the mDisableChkDefault flag is
 * raised so the change handlers do not treat those writes as user input.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using landaRex;
using valneVex;
using valneVex.AppLogic;
using valneVex.Settings;
using valneVex.Settings.Panels;
using valneVex.Components;
 
namespace qualaRen.Settings.Panels
{
    /// <summary>
    /// Class for the panel that manages the sintering pin profiles
    /// </summary>
    public class SinterPinSettingsPanel : SettingsBasePanel
    {
        /// <summary>
        /// Replaced by a new set on every GetProfiles call. The list items are built from the
        /// profiles that this set's GetAll returned, so later SetAsDefault, SaveAll and removal
        /// calls act on the set that supplied the listed objects.
        /// </summary>
        private Sylenix.Dental.SinterPinProfileSet pinProfileSet;

        /// <summary>
        /// True only while SetSelectedObjectData is writing to the combo box and the check box.
        /// Both change handlers do nothing while it is set, so filling the form never changes a
        /// default or the filtering text.
        /// </summary>
        private bool mDisableChkDefault;

        /// <summary>
        /// Created in InitializeNumericUpDown. The constructor calls it before LoadSettings,
        /// because LoadSettings sets DecimalPlaces on the size control.
        /// </summary>
        private CustomNumericUpDownControl mCustomUpDownAngle = null;
        private CustomNumericUpDownControl mCustomUpDownSize = null;
        /// <summary>
        /// Sorted once in GetMaterials, and the combo box items are added in the same order.
        /// Because of this, comboBoxMaterials.SelectedIndex can be used as an index into this
        /// array.
        /// </summary>
        private Sylenix.Dental.Material[] mMaterials = null;

        #region Constructor, destructor

        /// <summary>
        /// The order of the steps matters: the numeric controls must exist before LoadSettings, and
        /// the materials must be loaded before GetProfiles.
        /// </summary>
        public SinterPinSettingsPanel( )
        {
            // Needed for Windows Form Designer support
            InitializeComponent();
            InitializeNumericUpDown();

            Globals.SetLabelFont( this );

            //Set checkbox to different font
            Font oldFont = checkBoxDefaultForMaterial.Font;
            // Gives the check box the system message box font family and size, while keeping the
            // style the designer gave it.
            checkBoxDefaultForMaterial.Font = ObjectCache.GetFont(System.Drawing.SystemFonts.MessageBoxFont.FontFamily.Name, System.Drawing.SystemFonts.MessageBoxFont.Size, oldFont.Style);

            //Rescale content
            CustomTableLayoutPanelContent.RowStyles[0] = new RowStyle(SizeType.Absolute, ControlUtil.GetControlAbsoluteHeight( groupBoxData, false ));
            CustomTableLayoutPanelContent.RowStyles[1].Height = ControlUtil.GetControlAbsoluteHeight( groupBoxFiltering, false );
            // Row 0 was just set to the absolute height of the data group box, and row 1 to the
            // height of the filtering group box. The table's total height therefore measures the
            // real content, and that height is added to mBasisSize.
            mBasisSize.Height += (int)Math.Round( ControlUtil.GetTableAbsoluteHeight( CustomTableLayoutPanelContent ) );
            // Row 0 goes back to percent sizing, so the data group takes any extra space once the
            // size has been measured.
            CustomTableLayoutPanelContent.RowStyles[0] = new RowStyle(SizeType.Percent, 100.0f);

            LoadSettings();

            //Now hide reset, import, export and print
            HideResetButton();
            HideImportButton();
            HideExportButton();
            HidePrintButton();

            //Set information what is data and what is filtering
            this.InitializeDataControl( groupBoxData, groupBoxFiltering );

            // GetProfiles can call SetSelectedObjectData, which selects the combo item by material
            // name, so the combo items must already be there.
            GetMaterials();

            //Get profiles from database
            GetProfiles();
        }

        /// <summary>
        /// The angle takes whole values from 0 to 10 in steps of 1. The diameter takes values from
        /// 1 to 5 in steps of 0.1. The two decimal places set here for the size are replaced in
        /// LoadSettings.
        /// </summary>
        private void InitializeNumericUpDown() 
        {
            mCustomUpDownAngle = CreateNumericUpDown(CustomTableLayoutPanelAngle, string.Empty);
            mCustomUpDownAngle.Minimum = 0;
            mCustomUpDownAngle.Maximum = 10;
            mCustomUpDownAngle.Increment = 1;
            mCustomUpDownAngle.DecimalPlaces = 0;
            mCustomUpDownAngle.ValMode = CustomNumericUpDownControl.ValidationMode.NumberDecimalDotSeparator;

            mCustomUpDownSize = CreateNumericUpDown(CustomTableLayoutPanelSize, string.Empty);
            mCustomUpDownSize.Minimum = 1;
            mCustomUpDownSize.Maximum = 5;
            mCustomUpDownSize.Increment = (decimal)0.1;
            mCustomUpDownSize.DecimalPlaces = 2;
            mCustomUpDownSize.ValMode = CustomNumericUpDownControl.ValidationMode.DecimalDotSeparator;
        }

        /// <summary>
        /// If the global instance exists and its "sinterPinSettingEdit" value is false, the panel
        /// is switched to no-edit mode. With no instance, editing stays as it is.
        /// </summary>
        private void LoadSettings()
        {
            //Check for editing
            if (Sylenix.Dental.AppGlobals.Instance() != null)
            {
                if (!(bool)Sylenix.Dental.AppGlobals.Instance().GetValue("sinterPinSettingEdit"))
                {
                    SetNoEdit();
                }
            }

            // Replaces the two decimal places from InitializeNumericUpDown with the
            // application-wide digit count.
            mCustomUpDownSize.DecimalPlaces = Globals.NrDecimalDigits();
        }

        #endregion

        #region Getting and setting data

        /// <summary>
        /// Array.Sort uses the materials' own comparison, and the names are added in that sorted
        /// order so combo indices match mMaterials. If no materials are returned, the combo box
        /// stays empty and IsValidMaterialSelected is false.
        /// </summary>
        private void GetMaterials()
        {
            comboBoxMaterials.Items.Clear();
            
            Sylenix.Dental.MaterialSet setMaterial = new Sylenix.Dental.MaterialSet();
            mMaterials = setMaterial.GetAll();

            if (mMaterials != null && mMaterials.Length > 0)
            {
                Array.Sort(mMaterials);

                foreach (Sylenix.Dental.Material mat in mMaterials)
                {
                    comboBoxMaterials.Items.Add(mat.Name);
                }
            }
        }


        /// <summary>
        /// Clears the list and reloads every profile from a new set, sorted by the profiles' own
        /// comparison. Null entries are skipped. The first row is then selected and scrolled into
        /// view. If there are no profiles, SetSelectedObjectData is called directly so the form
        /// shows the default profile's values.
        /// </summary>
        protected override void GetProfiles()
        {
            //First remove all objects
            profileOLV.ClearObjects();

            pinProfileSet = new Sylenix.Dental.SinterPinProfileSet();
            Sylenix.Dental.SinterPinProfile[] profiles = pinProfileSet.GetAll();
            if (profiles != null && profiles.Length > 0)
            {
                Array.Sort(profiles);
                foreach (Sylenix.Dental.SinterPinProfile current in profiles)
                {
                    if (current != null)
                    {
                        profileOLV.AddObject(new ProfileItem(current, current.Name, System.Drawing.Color.Black, FontStyle.Regular, null));
                    }
                }
                profileOLV.SelectedIndex = 0;
                profileOLV.EnsureVisible(0);
                //Hide scroll controls if appropriate
                this.UpdateOLVSize();
            }
            else
            {
                //No profiles found, set items enabled to false
                SetSelectedObjectData();   
            }
        }

        /// <summary>
        /// Checks whether material is selected and format is ok
        /// </summary>
        protected bool IsValidMaterialSelected
        {
            get
            {
                // True only when the combo index is valid for both the combo box and mMaterials.
                // For example, with 3 materials, index 2 passes, and -1 (nothing selected) fails.
                return comboBoxMaterials != null && mMaterials != null && comboBoxMaterials.SelectedIndex >= 0 && comboBoxMaterials.SelectedIndex < mMaterials.Length;
            }
        }


        /// <summary>
        /// Fill in all items from database
        /// </summary>
        protected override bool SetSelectedObjectData()
        {
            // The base class decides first; when it returns false, none of the fields below are
            // touched.
            bool result = base.SetSelectedObjectData();
            if (!result)
            {
                return false;
            }

            //Only if one is selected, otherwise new name etc
            if (this.IsExactlyOneValidItemSelected())
            {
                // Only one row is selected here, so SelectedObject is that row's item, and its
                // ItemObject is the profile shown.
                Sylenix.Dental.SinterPinProfile currentProfile = (profileOLV.SelectedObject as ProfileItem).ItemObject as Sylenix.Dental.SinterPinProfile;

                //Enable or disable delete button and edit based on profile
                mToolBar.EnableEditButton(currentProfile.IsUserdefined);
                // Profiles whose IsUserdefined is false get the edit and delete buttons turned
                // off.
                mToolBar.EnableDeleteButton(currentProfile.IsUserdefined);

                //Set values in text boxes and numeric up downs
                mCustomUpDownAngle.Value = (decimal)currentProfile.Angle;
                // The profile's double values are cast to decimal to fit the numeric controls.
                mCustomUpDownSize.Value = (decimal)currentProfile.Size;


                // Raised before the combo box changes, so comboBoxMaterials_SelectedIndexChanged
                // does not uncheck the box or rewrite the filtering text.
                mDisableChkDefault = true;
                // The combo box is selected by the material's name string. A profile without a
                // material passes null.
                comboBoxMaterials.SelectedItem = currentProfile.Mat != null ? currentProfile.Mat.Name : null;
                textBoxFilteringMaterial.Text = currentProfile.Mat != null ? currentProfile.Mat.Name : null;

                // The check box reflects whether the set counts this profile as a default.
                if (pinProfileSet.IsADefault(currentProfile))
                {
                    checkBoxDefaultForMaterial.Checked = true;
                }
                else
                {
                    checkBoxDefaultForMaterial.Checked = false;
                }

                mDisableChkDefault = false;
            }
            else
            { 
                //No item selected, so select default
                Sylenix.Dental.SinterPinProfileSet pinSet = new Sylenix.Dental.SinterPinProfileSet();
                // This branch runs when no single valid item is selected. It fills the form from
                // the set's default profile, ready for a new profile.
                if (pinSet != null)
                {
                    //Get the default and fill in the settings
                    Sylenix.Dental.SinterPinProfile def = pinSet.GetDefaultSinterPinProfile();
                    if (def != null)
                    {
                        mCustomUpDownSize.Value = (decimal)def.Size;
                        // Casting through uint drops any fraction of the angle; for example, 7.9
                        // becomes 7.
                        mCustomUpDownAngle.Value = (decimal)(uint)def.Angle;

                        mDisableChkDefault = true;
                        // Raised so that clearing the check box here does not reach
                        // checkBoxDefaultProfile_CheckedChanged.
                        checkBoxDefaultForMaterial.Checked = false;
                        textBoxFilteringMaterial.Text = "";
                        mDisableChkDefault = false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Runs when the material changes and the flag is down. If the box is checked and the
        /// filtering text is not empty, the box is unchecked first. That uncheck fires
        /// checkBoxDefaultProfile_CheckedChanged, which calls RemoveAsDefault when one row is
        /// selected. The filtering text then shows the new material's name.
        /// </summary>
        private void comboBoxMaterials_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!mDisableChkDefault)
            {
                //No longer mixed or checked for all
                if (checkBoxDefaultForMaterial.Checked && textBoxFilteringMaterial.Text != "")
                {
                    checkBoxDefaultForMaterial.Checked = false;
                }

                textBoxFilteringMaterial.Text = comboBoxMaterials.SelectedItem.ToString();
                
                //Not necessary to fill in all values here, this will happen when the user saves or selects the checkbox "default for". 
                //It would only create trouble if user selects checkbox, then changes material and select another material.
            }
        }

        /// <summary>
        /// Acts only on user changes with exactly one row selected. It marks the selected profile
        /// as default in pinProfileSet, or removes that mark. No SaveAll is called here.
        /// </summary>
        private void checkBoxDefaultProfile_CheckedChanged( object sender, EventArgs e )
        {
            if (!mDisableChkDefault && profileOLV.SelectedIndices.Count == 1)
            {
                //Get material for this profile
                Sylenix.Dental.SinterPinProfile currentProfile = (profileOLV.SelectedObject as ProfileItem).ItemObject as Sylenix.Dental.SinterPinProfile;
                if (currentProfile != null)
                {
                    if (checkBoxDefaultForMaterial.Checked)
                    {
                        pinProfileSet.SetAsDefault(currentProfile);
                    }
                    else
                    {
                        pinProfileSet.RemoveAsDefault(currentProfile);
                    }
                }
            }
        }

        #endregion

        #region New

        /// <summary>
        /// New Object called
        /// </summary>
        protected override bool CreateNewObject()
        {
            // An empty name skips this whole block and shows the message at the end of the method.
            if (textBoxNewSettingName.Text != "")
            {
                //First check if it is already present
                Sylenix.Dental.SinterPinProfile tmpObject = null;
                if (profileOLV != null && profileOLV.Objects != null)
                {
                    // The duplicate check compares the new name with each listed profile name
                    // using ==, so it is exact and case-sensitive.
                    foreach (ProfileItem item in profileOLV.Objects)
                    {
                        if (item != null && item.ItemObject != null)
                        {
                            tmpObject = item.ItemObject as Sylenix.Dental.SinterPinProfile;
                            if (tmpObject.Name == textBoxNewSettingName.Text)
                            {
                                // A localized message with an English fallback. The p1 parameter
                                // carries the name that clashes.
                                Sylenix.Utils.LocString locStrMsg = new Sylenix.Utils.LocString("Form_Settings_SinterPin_CannotCreateProfile", string.Format("Cannot create sintering pin profile '{0}', the name is already in use.", tmpObject.Name));
                                locStrMsg.InsertParameter("p1", tmpObject.Name);
                                Sylenix.Utils.LocString locTitle = new Sylenix.Utils.LocString("Msg_Title_Error", "Error");
                                Globals.ShowMessageBox(locStrMsg.GetString(), locTitle.GetString(), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);

                                return false;
                            }
                        }
                    }
                }

                //Make sure a material is selected
                if (!IsValidMaterialSelected)
                {
                    // Creation needs a material; the "p1" parameter fills in the translated word
                    // for material.
                    Sylenix.Utils.LocString locStrMsg = new Sylenix.Utils.LocString("Msg_SelectSpecificPlease", "Please select material");
                    locStrMsg.InsertParameter("p1", MultiLanguageUtil.TranslateStringID("General_material", "material") );
                    Sylenix.Utils.LocString locTitle = new Sylenix.Utils.LocString("Msg_Title_Error", "Error");
                    Globals.ShowMessageBox(locStrMsg.GetString(), locTitle.GetString(), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                    return false;
                }

                //Get selected material
                Sylenix.Dental.Material currMaterial = mMaterials[comboBoxMaterials.SelectedIndex];

                //Create the profile
                Sylenix.Dental.SinterPinProfile tmpCheck = pinProfileSet.CreateNewSinterPinProfile(textBoxNewSettingName.Text, (double)mCustomUpDownAngle.Value, (double)mCustomUpDownSize.Value, currMaterial);
                // If SaveAll throws, the new profile is removed from the set again and the list is
                // reloaded. This way the list does not show a profile that was never saved.
                try
                {
                    //Save
                    pinProfileSet.SaveAll();
                }
                catch (Exception ex)
                {
                    Globals.ShowMessageBox(ex.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                    pinProfileSet.RemoveSinterPinProfile(tmpCheck);

                    //Update list
                    GetProfiles();

                    return false;
                }
                //Reset list
                GetProfiles();

                //Select item in list
                base.SelectItem(tmpCheck);

                // Reached only after the save succeeded and the list was rebuilt with the new
                // profile selected.
                return true;
            }

            // Reached only when the name box is empty.
            Sylenix.Utils.LocString locStrMsgName = new Sylenix.Utils.LocString("Msg_SelectSpecificPlease", "Please select name");
            locStrMsgName.InsertParameter("p1", MultiLanguageUtil.TranslateStringID("General_name", "name"));
            Sylenix.Utils.LocString locTitleMsg = new Sylenix.Utils.LocString("Msg_Title_Error", "Error");
            Globals.ShowMessageBox(locStrMsgName.GetString(), locTitleMsg.GetString(), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
            return false;
        }

        /// <summary>
        /// Copies the name, angle, diameter and material from the form into the profile. The
        /// material becomes null when no valid combo entry is selected.
        /// </summary>
        private void SetSinterPinValues(Sylenix.Dental.SinterPinProfile profile)
        {
            if (profile != null)
            {
                profile.Name = textBoxNewSettingName.Text;
                profile.Angle = (double)mCustomUpDownAngle.Value;
                profile.Size = (double)mCustomUpDownSize.Value;
                profile.Mat = IsValidMaterialSelected ? mMaterials[comboBoxMaterials.SelectedIndex] : null;
            }
        }

        /// <summary>
        /// Copies the same four fields from one profile to another. If either argument is null,
        /// nothing is copied.
        /// </summary>
        private void SetSinterPinValues(Sylenix.Dental.SinterPinProfile from, Sylenix.Dental.SinterPinProfile to)
        {
            if (from == null || to == null)
            {
                return;
            }

            to.Name = from.Name;
            to.Angle = from.Angle;
            to.Size = from.Size;
            to.Mat = from.Mat;
        }

        /// <summary>
        /// Builds a snapshot of the current form values through the set's factory method, then
        /// removes it from the set again. The returned profile therefore does not belong to
        /// pinProfileSet. The set is created here if GetProfiles has not run yet.
        /// </summary>
        protected override object GetBackupObject()
        {
            //Create a profile that is always new...
            if (pinProfileSet == null)
            {
                pinProfileSet = new Sylenix.Dental.SinterPinProfileSet();
            }

            //Add a profile to the profile set
            Sylenix.Dental.SinterPinProfile tmpCheck = pinProfileSet.CreateNewSinterPinProfile(textBoxNewSettingName.Text, (double)mCustomUpDownAngle.Value, (double)mCustomUpDownSize.Value, IsValidMaterialSelected ? mMaterials[comboBoxMaterials.SelectedIndex] : null);

            //Remove it again
            pinProfileSet.RemoveSinterPinProfile( tmpCheck );

            //Return the profile
            return tmpCheck;
        }

        /// <summary>
        /// Resets all data from backup;
        /// </summary>
        /// <param name="obj"></param>
        protected override void ResetDataFromBackupObject( object obj )
        {
            // Restores obj from the base class's mEditedObjectBackup field. It returns without
            // changes if either is missing or either is not a sinter pin profile.
            if (obj == null || mEditedObjectBackup == null)
            {
                return;
            }

            //Set values
            Sylenix.Dental.SinterPinProfile backup = mEditedObjectBackup as Sylenix.Dental.SinterPinProfile;
            if (backup == null)
            {
                return;
            }

            //Fill in current object
            Sylenix.Dental.SinterPinProfile currentProfile = obj as Sylenix.Dental.SinterPinProfile;
            if (currentProfile == null)
            {
                return;
            }

            this.SetSinterPinValues(backup, currentProfile);
        }



        #endregion

        #region Edit

        /// <summary>
        /// Runs only when the base edit succeeds and mEditedObject is set. The form values are
        /// written into the listed profile and saved.
        /// </summary>
        protected override bool EditSelectedObject()
        {
            if (base.EditSelectedObject())
            {
                //Now set values
                if (mEditedObject != null)
                {
                    //Name, material
                    Sylenix.Dental.SinterPinProfile tmpSinterPin = mEditedObject.ItemObject as Sylenix.Dental.SinterPinProfile;

                    //Save old values for undo
                    string oldName = tmpSinterPin.Name;
                    // The old values are kept so the profile can be put back if SaveAll throws.
                    double oldAngle = tmpSinterPin.Angle;
                    double oldSize = tmpSinterPin.Size;
                    Sylenix.Dental.Material oldMaterial = tmpSinterPin.Mat;

                    //Set new ones from panel
                    this.SetSinterPinValues( tmpSinterPin );
                    try
                    {
                        //Save
                        pinProfileSet.SaveAll();
                    }
                    catch (Exception ex)
                    {
                        Globals.ShowMessageBox(ex.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                        // Putting back all four fields keeps the in-memory profile the same as
                        // what was last saved. The list is then rebuilt and the profile selected
                        // again.
                        tmpSinterPin.Name = oldName;
                        tmpSinterPin.Angle = oldAngle;
                        tmpSinterPin.Size = oldSize;
                        tmpSinterPin.Mat = oldMaterial;

                        //Update list
                        GetProfiles();

                        //Select item in list
                        base.SelectItem(tmpSinterPin);
                        return false;
                    }

                    //Update list
                    GetProfiles();

                    //Select item in list
                    base.SelectItem(tmpSinterPin);

                    return true;
                }
            }
            return false;
        }

        #endregion

        #region copy

        /// <summary>
        /// Needs exactly one selected row. The copy takes the angle, diameter and material
        /// currently in the form, which SetSelectedObjectData filled from that row, and gives the
        /// copy the name passed in. A failed save removes the copy again.
        /// </summary>
        protected override bool CopySelectedObject(string copyName)
        {
            if (profileOLV.SelectedIndices.Count == 1)
            {
                Sylenix.Dental.SinterPinProfile tmpCheck = pinProfileSet.CreateNewSinterPinProfile(copyName, (double)mCustomUpDownAngle.Value, (double)mCustomUpDownSize.Value, IsValidMaterialSelected ? mMaterials[comboBoxMaterials.SelectedIndex] : null);
                try
                {
                    //Save
                    pinProfileSet.SaveAll();
                }
                catch (Exception ex)
                {
                    Globals.ShowMessageBox(ex.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                    pinProfileSet.RemoveSinterPinProfile(tmpCheck);

                    //Update list
                    GetProfiles();

                    return false;
                }

                //Update list
                GetProfiles();

                //Select item in list
                base.SelectItem(tmpCheck);

                return true;
            }

            return false;
        }
        #endregion
        #region Delete

        /// <summary>
        /// Builds the confirmation text for deleting one profile. If obj is not a profile, the
        /// message passed in is left as it was.
        /// </summary>
        protected override void DeleteGetWarningMessagesSingle(ref Sylenix.Utils.LocString locStrMsg, object obj)
        {
            Sylenix.Dental.SinterPinProfile currentProfile = obj as Sylenix.Dental.SinterPinProfile;
            if (currentProfile != null)
            {
                locStrMsg = new Sylenix.Utils.LocString("Form_Settings_SinterPin_DeleteProfile", string.Format("Delete the sintering pin profile {0} ?", currentProfile.Name));
                locStrMsg.InsertParameter("p1", currentProfile.Name);
            }
        }

        protected override void DeleteGetWarningMessagesMultiple( ref Sylenix.Utils.LocString locStrMsg )
        {
            locStrMsg = new Sylenix.Utils.LocString("Form_Settings_SinterPin_DeleteProfiles", "Delete all selected sinter pin profiles?");
        }

        /// <summary>
        /// Removes the profile from the set only. It returns false if obj is not a profile or there
        /// is no set yet.
        /// </summary>
        protected override bool DeleteSingleObject(object obj)
        {
            Sylenix.Dental.SinterPinProfile currentProfile = obj as Sylenix.Dental.SinterPinProfile;
            if (currentProfile != null && pinProfileSet != null)
            {
                pinProfileSet.RemoveSinterPinProfile(currentProfile);
                return true;
            }

            return false;
        }

        protected override void DeleteSaveToDatabase()
        {
            if (pinProfileSet != null)
            {
                // Saves the set after the delete removals.
                pinProfileSet.SaveAll();
            }
        }

        protected override void DeleteDoneUpdateList()
        {
            // Rebuilds the list, which also replaces pinProfileSet.
            GetProfiles();
        }

        /// <summary>
        /// Adds a profile back into the set, doing the opposite of DeleteSingleObject.
        /// </summary>
        protected override void DeleteAddToDatabase(object obj)
        {
            Sylenix.Dental.SinterPinProfile currentProfile = obj as Sylenix.Dental.SinterPinProfile;
            if (currentProfile != null && pinProfileSet != null)
            {
                pinProfileSet.AddSinterPinProfile(currentProfile);
            }
        }

        #endregion


        /// <summary>
        /// The check box's font came from ObjectCache.GetFont in the constructor. Dispose only
        /// clears the reference to it and does not dispose the font.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();

                if (checkBoxDefaultForMaterial != null && checkBoxDefaultForMaterial.Font != null)
                {
                    checkBoxDefaultForMaterial.Font = null;
                }
            }
            base.Dispose( disposing );
        }

        #region Designer code
        #region Generated code

        private System.ComponentModel.IContainer components = null;
        private CustomTableLayoutPanel CustomTableLayoutPanelContent;
		private System.Windows.Forms.GroupBox groupBoxData;
        private System.Windows.Forms.Label labelName;

        private CustomTableLayoutPanel CustomTableLayoutPanelData;
        private System.Windows.Forms.Label labelAngle;
        private System.Windows.Forms.Label labelSize;
        /// <summary>
        /// Its CheckedChanged event is wired to checkBoxDefaultProfile_CheckedChanged.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxDefaultForMaterial;

        private CustomTableLayoutPanel CustomTableLayoutPanelAngle;
        private CustomTableLayoutPanel CustomTableLayoutPanelSize;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelMaterial;
        /// <summary>
        /// A drop-down list, so only the loaded material names can be chosen. Its
        /// SelectedIndexChanged event is wired to comboBoxMaterials_SelectedIndexChanged.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxMaterials;
        private System.Windows.Forms.Label labelDeg;
        private System.Windows.Forms.GroupBox groupBoxFiltering;
        private CustomTableLayoutPanel CustomTableLayoutPanelFiltering;
        /// <summary>
        /// Read-only. It shows the name of the material that the default check box refers to.
        /// </summary>
        private CustomTextBox textBoxFilteringMaterial;
        #region Windows Forms Designer code
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            CustomTableLayoutPanelContent = new CustomTableLayoutPanel();
            groupBoxData = new System.Windows.Forms.GroupBox();
            CustomTableLayoutPanelData = new CustomTableLayoutPanel();
            labelAngle = new System.Windows.Forms.Label();
            labelSize = new System.Windows.Forms.Label();
            CustomTableLayoutPanelAngle = new CustomTableLayoutPanel();
            labelDeg = new System.Windows.Forms.Label();
            CustomTableLayoutPanelSize = new CustomTableLayoutPanel();
            label1 = new System.Windows.Forms.Label();
            labelMaterial = new System.Windows.Forms.Label();
            comboBoxMaterials = new System.Windows.Forms.ComboBox();
            groupBoxFiltering = new System.Windows.Forms.GroupBox();
            CustomTableLayoutPanelFiltering = new CustomTableLayoutPanel();
            checkBoxDefaultForMaterial = new System.Windows.Forms.CheckBox();
            textBoxFilteringMaterial = new CustomTextBox();
            labelName = new System.Windows.Forms.Label();
            panelContent.SuspendLayout();
            CustomTableLayoutPanelContent.SuspendLayout();
            groupBoxData.SuspendLayout();
            CustomTableLayoutPanelData.SuspendLayout();
            CustomTableLayoutPanelAngle.SuspendLayout();
            CustomTableLayoutPanelSize.SuspendLayout();
            groupBoxFiltering.SuspendLayout();
            CustomTableLayoutPanelFiltering.SuspendLayout();
            SuspendLayout();
            //
            // panelContent
            //
            panelContent.Controls.Add(CustomTableLayoutPanelContent);
            panelContent.Size = new System.Drawing.Size(408, 203);
            //
            // CustomTableLayoutPanelContent
            //
            CustomTableLayoutPanelContent.ColumnCount = 1;
            CustomTableLayoutPanelContent.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            CustomTableLayoutPanelContent.Controls.Add(groupBoxData, 0, 0);
            CustomTableLayoutPanelContent.Controls.Add(groupBoxFiltering, 0, 1);
            CustomTableLayoutPanelContent.Dock = DockStyle.Fill;
            CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
            CustomTableLayoutPanelContent.RowCount = 2;
            CustomTableLayoutPanelContent.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            CustomTableLayoutPanelContent.RowStyles.Add(new RowStyle(SizeType.Absolute, 60F));
            CustomTableLayoutPanelContent.TabIndex = 4;
            //
            // groupBoxData
            //
            groupBoxData.Controls.Add(CustomTableLayoutPanelData);
            groupBoxData.Dock = DockStyle.Fill;
            groupBoxData.Location = new System.Drawing.Point(3, 3);
            groupBoxData.Name = "groupBoxData";
            groupBoxData.Size = new System.Drawing.Size(402, 137);
            groupBoxData.TabIndex = 2;
            groupBoxData.TabStop = false;
            groupBoxData.Tag = "General_Data";
            groupBoxData.Text = "Data";
            //
            // CustomTableLayoutPanelData
            //
            CustomTableLayoutPanelData.ColumnCount = 2;
            CustomTableLayoutPanelData.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, Globals.StandardDataPanelLabelColumnWidth));
            CustomTableLayoutPanelData.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            CustomTableLayoutPanelData.Controls.Add(labelAngle, 0, 0);
            CustomTableLayoutPanelData.Controls.Add(labelSize, 0, 1);
            CustomTableLayoutPanelData.Controls.Add(CustomTableLayoutPanelAngle, 1, 0);
            CustomTableLayoutPanelData.Controls.Add(CustomTableLayoutPanelSize, 1, 1);
            CustomTableLayoutPanelData.Controls.Add(labelMaterial, 0, 2);
            CustomTableLayoutPanelData.Controls.Add(comboBoxMaterials, 1, 2);
            CustomTableLayoutPanelData.Dock = DockStyle.Fill;
            CustomTableLayoutPanelData.Name = "CustomTableLayoutPanelData";
            CustomTableLayoutPanelData.RowCount = 4;
            CustomTableLayoutPanelData.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            CustomTableLayoutPanelData.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            CustomTableLayoutPanelData.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            CustomTableLayoutPanelData.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            CustomTableLayoutPanelData.TabIndex = 0;
            //
            // labelAngle
            //
            labelAngle.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            labelAngle.AutoSize = true;
            labelAngle.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelAngle.Location = new System.Drawing.Point(3, 11);
            labelAngle.Name = "labelAngle";
            labelAngle.Size = new System.Drawing.Size(144, 13);
            labelAngle.TabIndex = 0;
            labelAngle.Tag = "Math_Angle";
            labelAngle.Text = "Angle";
            //
            // labelSize
            //
            labelSize.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            labelSize.AutoSize = true;
            labelSize.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelSize.Location = new System.Drawing.Point(3, 46);
            labelSize.Name = "labelSize";
            labelSize.Size = new System.Drawing.Size(144, 13);
            labelSize.TabIndex = 1;
            labelSize.Tag = "Math_Diameter";
            labelSize.Text = "Diameter";
            //
            // CustomTableLayoutPanelAngle
            //
            CustomTableLayoutPanelAngle.ColumnCount = 2;
            CustomTableLayoutPanelAngle.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            CustomTableLayoutPanelAngle.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50F));
            CustomTableLayoutPanelAngle.Controls.Add(labelDeg, 1, 0);
            CustomTableLayoutPanelAngle.Dock = DockStyle.Fill;
            CustomTableLayoutPanelAngle.Location = new System.Drawing.Point(150, 0);
            CustomTableLayoutPanelAngle.Margin = new Padding(0);
            CustomTableLayoutPanelAngle.Name = "CustomTableLayoutPanelAngle";
            CustomTableLayoutPanelAngle.RowCount = 1;
            CustomTableLayoutPanelAngle.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            CustomTableLayoutPanelAngle.Size = new System.Drawing.Size(246, 35);
            CustomTableLayoutPanelAngle.TabIndex = 8;
            //
            // labelDeg
            //
            labelDeg.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            labelDeg.AutoSize = true;
            labelDeg.Location = new System.Drawing.Point(199, 11);
            labelDeg.Name = "labelDeg";
            labelDeg.Size = new System.Drawing.Size(44, 13);
            labelDeg.TabIndex = 9;
            labelDeg.Tag = "Math_Degrees_Short";
            labelDeg.Text = "deg";
            labelDeg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // CustomTableLayoutPanelSize
            //
            CustomTableLayoutPanelSize.ColumnCount = 2;
            CustomTableLayoutPanelSize.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            CustomTableLayoutPanelSize.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50F));
            CustomTableLayoutPanelSize.Controls.Add(label1, 1, 0);
            CustomTableLayoutPanelSize.Dock = DockStyle.Fill;
            CustomTableLayoutPanelSize.Location = new System.Drawing.Point(150, 35);
            CustomTableLayoutPanelSize.Margin = new Padding(0);
            CustomTableLayoutPanelSize.Name = "CustomTableLayoutPanelSize";
            CustomTableLayoutPanelSize.RowCount = 1;
            CustomTableLayoutPanelSize.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            CustomTableLayoutPanelSize.Size = new System.Drawing.Size(246, 35);
            CustomTableLayoutPanelSize.TabIndex = 9;
            //
            // label1
            //
            label1.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(199, 11);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(44, 13);
            label1.TabIndex = 9;
            label1.Tag = "Math_Millimeter_Short";
            label1.Text = "mm";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // labelMaterial
            //
            labelMaterial.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            labelMaterial.AutoSize = true;
            labelMaterial.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelMaterial.Location = new System.Drawing.Point(3, 81);
            labelMaterial.Name = "labelMaterial";
            labelMaterial.Size = new System.Drawing.Size(144, 13);
            labelMaterial.TabIndex = 10;
            labelMaterial.Tag = "General_Material";
            labelMaterial.Text = "Material";
            //
            // comboBoxMaterials
            //
            comboBoxMaterials.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            comboBoxMaterials.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxMaterials.FormattingEnabled = true;
            comboBoxMaterials.Location = new System.Drawing.Point(153, 77);
            comboBoxMaterials.Name = "comboBoxMaterials";
            comboBoxMaterials.Size = new System.Drawing.Size(240, 21);
            comboBoxMaterials.TabIndex = 11;
            comboBoxMaterials.SelectedIndexChanged += new System.EventHandler(comboBoxMaterials_SelectedIndexChanged);
            //
            // groupBoxFiltering
            //
            groupBoxFiltering.Controls.Add(CustomTableLayoutPanelFiltering);
            groupBoxFiltering.Dock = DockStyle.Fill;
            groupBoxFiltering.Name = "groupBoxFiltering";
            groupBoxFiltering.TabIndex = 4;
            groupBoxFiltering.TabStop = false;
            groupBoxFiltering.Tag = "General_Filtering";
            groupBoxFiltering.Text = "Filtering";
            //
            // CustomTableLayoutPanelFiltering
            //
            CustomTableLayoutPanelFiltering.ColumnCount = 2;
            CustomTableLayoutPanelFiltering.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, Globals.StandardDataPanelLabelColumnWidth));
            CustomTableLayoutPanelFiltering.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            CustomTableLayoutPanelFiltering.Controls.Add(checkBoxDefaultForMaterial, 0, 0);
            CustomTableLayoutPanelFiltering.Controls.Add(textBoxFilteringMaterial, 1, 0);
            CustomTableLayoutPanelFiltering.Dock = DockStyle.Fill;
            CustomTableLayoutPanelFiltering.Name = "CustomTableLayoutPanelFiltering";
            CustomTableLayoutPanelFiltering.RowCount = 1;
            CustomTableLayoutPanelFiltering.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            CustomTableLayoutPanelFiltering.TabIndex = 0;
            //
            // checkBoxDefaultForMaterial
            //
            checkBoxDefaultForMaterial.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            checkBoxDefaultForMaterial.AutoSize = true;
            checkBoxDefaultForMaterial.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            checkBoxDefaultForMaterial.Location = new System.Drawing.Point(3, 9);
            checkBoxDefaultForMaterial.Name = "checkBoxDefaultForMaterial";
            checkBoxDefaultForMaterial.Size = new System.Drawing.Size(114, 17);
            checkBoxDefaultForMaterial.TabIndex = 3;
            checkBoxDefaultForMaterial.Tag = "Form_Settings_SinterPin_DefProfileFor";
            checkBoxDefaultForMaterial.Text = "Default for";
            checkBoxDefaultForMaterial.UseVisualStyleBackColor = true;
            checkBoxDefaultForMaterial.CheckedChanged += new System.EventHandler(checkBoxDefaultProfile_CheckedChanged);
            //
            // textBoxFilteringMaterial
            //
            textBoxFilteringMaterial.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            textBoxFilteringMaterial.Location = new System.Drawing.Point(123, 7);
            textBoxFilteringMaterial.Name = "textBoxFilteringMaterial";
            textBoxFilteringMaterial.ReadOnly = true;
            textBoxFilteringMaterial.Size = new System.Drawing.Size(270, 20);
            textBoxFilteringMaterial.TabIndex = 4;
            //
            // labelName
            //
            labelName.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            labelName.AutoSize = true;
            labelName.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelName.Location = new System.Drawing.Point(3, 11);
            labelName.Name = "labelName";
            labelName.Size = new System.Drawing.Size(344, 13);
            labelName.TabIndex = 0;
            labelName.Tag = "General_Name";
            labelName.Text = "Name";
            //
            // SinterPinSettingsPanel
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "SinterPinSettingsPanel";
            Size = new System.Drawing.Size(708, 283);
            panelContent.ResumeLayout(false);
            CustomTableLayoutPanelContent.ResumeLayout(false);
            groupBoxData.ResumeLayout(false);
            CustomTableLayoutPanelData.ResumeLayout(false);
            CustomTableLayoutPanelData.PerformLayout();
            CustomTableLayoutPanelAngle.ResumeLayout(false);
            CustomTableLayoutPanelAngle.PerformLayout();
            CustomTableLayoutPanelSize.ResumeLayout(false);
            CustomTableLayoutPanelSize.PerformLayout();
            groupBoxFiltering.ResumeLayout(false);
            CustomTableLayoutPanelFiltering.ResumeLayout(false);
            CustomTableLayoutPanelFiltering.PerformLayout();
            ResumeLayout(false);
        }
        #endregion

        #endregion //Generated code
        #endregion //Designer code
    }//End Class
}//End Namespace
