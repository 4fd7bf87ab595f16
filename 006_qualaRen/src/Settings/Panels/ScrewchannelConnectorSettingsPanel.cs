/*
 * Lists, creates, copies, edits and deletes screw-channel connector profiles in a settings panel.
 * Only profiles flagged UseForScrewchannel are listed, sorted, and picking one fills four numeric
 * fields, the material combo, a read-only material text box and a default-for-material checkbox.
 * Create, copy and edit build or change a ConnectorProfile from the field values and save through
 * a ConnectorProfileSet; if saving throws, they undo the change and reload the list. The flag
 * mDisableChkDefault is raised while code sets the combo and checkbox, so their handlers don't
 * treat those changes as user input. mMaterials is kept in the same order as the combo items,
 * because the combo's SelectedIndex is used to index it.
 */
using System;
using System.Windows.Forms;

using Sylenix.Dental;
using Sylenix.Utils;
using valneVex;
using valneVex.Components;
using valneVex.Settings.Panels;
using landaRex;


namespace qualaRen.Settings.Panels
{
    /// <summary>
    /// The profile list (profileOLV), the toolbar and the edit flow come from SettingsBasePanel.
    /// This class fills the data fields from the selected profile and saves changes through
    /// ConnectorProfileSet.
    /// </summary>
    public class ScrewchannelConnectorSettingsPanel : SettingsBasePanel
    {
        /// <summary>
        /// Set while code changes the material combo or the default checkbox. Their change handlers
        /// check it, so a programmatic change neither clears the filter text nor sets or removes a
        /// default.
        /// </summary>
        private bool mDisableChkDefault = false;
        /// <summary>
        /// The four up-down controls are created in InitializeNumericUpDown rather than by the
        /// designer, each placed into its own table-layout cell.
        /// </summary>
        private valneVex.Components.CustomNumericUpDownControl mCustomUpDownAngle;
        private valneVex.Components.CustomNumericUpDownControl mCustomUpDownSize;
        private valneVex.Components.CustomNumericUpDownControl mCustomUpDownCutDepth;
        private valneVex.Components.CustomNumericUpDownControl mCustomUpDownCutSafetyDist;
       
        /// <summary>
        /// Sorted in the same order as the combo items, so comboBoxMaterials.SelectedIndex i names
        /// mMaterials[i].
        /// </summary>
        private Material[] mMaterials = null;
        /// <summary>
        /// Replaced on every GetProfiles call. The delete overrides remove from and save this
        /// instance, so they act on the set that filled the current list.
        /// </summary>
        private ConnectorProfileSet conProfileSet = null;
        
        public ScrewchannelConnectorSettingsPanel()
        {
            InitializeComponent();

            InitializeNumericUpDown();

            valneVex.Globals.SetLabelFont(this);

            System.Drawing.Font font = this.checkBoxDefaultForMaterial.Font;
            this.checkBoxDefaultForMaterial.Font = ObjectCache.GetFont(System.Drawing.SystemFonts.MessageBoxFont.FontFamily.Name, System.Drawing.SystemFonts.MessageBoxFont.Size, font.Style);

            // Both content rows are first fixed to the measured heights of the two group boxes, so
            // that the table height added to mBasisSize below covers both boxes.
            this.CustomTableLayoutPanelContent.RowStyles[0] = new RowStyle(SizeType.Absolute, ControlUtil.GetControlAbsoluteHeight(groupBoxData, false));
            this.CustomTableLayoutPanelContent.RowStyles[1] = new RowStyle(SizeType.Absolute, ControlUtil.GetControlAbsoluteHeight(groupBoxFiltering, false));

            // Adds the rounded total table height to the base size.
            this.mBasisSize.Height += (int)Math.Round(ControlUtil.GetTableAbsoluteHeight(this.CustomTableLayoutPanelContent));

            // Row 0 is switched back to a 100% share once measuring is done, so the data group box
            // takes any extra height when the panel is resized.
            CustomTableLayoutPanelContent.RowStyles[0] = new RowStyle(SizeType.Percent, 100.0F);
           
            // This must run after InitializeNumericUpDown because it sets DecimalPlaces on those
            // controls, which are null before that.
            LoadSettings();

            HideResetButton();
            HideImportButton();
            HideExportButton();
            HidePrintButton();
            
            InitializeDataControl(this.groupBoxData, this.groupBoxFiltering);

            // Materials are loaded before profiles, so the combo already holds material names when
            // the first profile's data is shown.
            GetMaterials();
            GetProfiles();
        }


        /// <summary>
        /// Ranges: angle 0 to 10 in steps of 1 with no decimals; size 0.1 to 5 in steps of 0.1; cut
        /// depth 0 to 100 in steps of 10 with no decimals; safety distance 0 to 5 in steps of 0.1.
        /// The decimal places for size and safety distance are set later in LoadSettings.
        /// </summary>
        private void InitializeNumericUpDown()
        {
            this.mCustomUpDownAngle = CreateNumericUpDown(this.CustomTableLayoutPanelAngle, System.String.Empty);
            this.mCustomUpDownAngle.Minimum = new decimal(0);
            this.mCustomUpDownAngle.Maximum = new decimal(10);
            this.mCustomUpDownAngle.Increment = new decimal(1);
            this.mCustomUpDownAngle.DecimalPlaces = 0;
            this.mCustomUpDownAngle.ValMode = CustomNumericUpDownControl.ValidationMode.NumberOnly;

            this.mCustomUpDownSize = CreateNumericUpDown(this.CustomTableLayoutPanelSize, System.String.Empty);
            this.mCustomUpDownSize.Minimum = new decimal(0.1);
            this.mCustomUpDownSize.Maximum = new decimal(5);
            this.mCustomUpDownSize.Increment = new decimal(0.1);

            this.mCustomUpDownCutDepth = CreateNumericUpDown(this.CustomTableLayoutPanelCutDepth, System.String.Empty);
            this.mCustomUpDownCutDepth.Minimum = new decimal(0);
            this.mCustomUpDownCutDepth.Maximum = new decimal(100);
            this.mCustomUpDownCutDepth.Increment = new decimal(10);
            this.mCustomUpDownCutDepth.DecimalPlaces = 0;
            this.mCustomUpDownCutDepth.ValMode = CustomNumericUpDownControl.ValidationMode.NumberOnly;

            this.mCustomUpDownCutSafetyDist = CreateNumericUpDown(this.CustomTableLayoutPanelCutSafetyDist, System.String.Empty);
            this.mCustomUpDownCutSafetyDist.Minimum = new decimal(0);
            this.mCustomUpDownCutSafetyDist.Maximum = new decimal(5);
            this.mCustomUpDownCutSafetyDist.Increment = new decimal(0.1);
        }

        /// <summary>
        /// When AppGlobals exists, the stored "connectorSettingEdit" value must be a boolean, or
        /// the unboxing cast throws. False switches the panel to read-only through SetNoEdit.
        /// </summary>
        private void LoadSettings()
        {

            if (AppGlobals.Instance() != null)
            {
                bool edit = (bool)AppGlobals.Instance().GetValue("connectorSettingEdit");
                if (edit == false)
                {
                    SetNoEdit();
                }
            }

            // Size and safety distance follow the global decimal-digit setting, while angle and
            // cut depth stay whole numbers.
            mCustomUpDownSize.DecimalPlaces = Globals.NrDecimalDigits();
            mCustomUpDownCutSafetyDist.DecimalPlaces = Globals.NrDecimalDigits();
        }

        /// <summary>
        /// Rebuilds the combo from all materials. With a null or empty result the combo stays
        /// empty, and IsValidMaterialSelected stays false.
        /// </summary>
        private void GetMaterials()
        {
            comboBoxMaterials.Items.Clear();

            MaterialSet materialSet = new MaterialSet();
            mMaterials = materialSet.GetAll();
            
            if (mMaterials != null && mMaterials.Length > 0)
            {
                // Array.Sort needs Material to be comparable. Sorting before adding the names
                // keeps combo indices aligned with mMaterials.
                System.Array.Sort(mMaterials);

                foreach (Material mat in mMaterials)
                {
                    comboBoxMaterials.Items.Add(mat.Name);
                }
            }
        }
        
        /// <summary>
        /// Creates a fresh ConnectorProfileSet, sorts all of its profiles and lists only the
        /// non-null ones flagged UseForScrewchannel. The first row is then selected and scrolled
        /// into view.
        /// </summary>
        protected override void GetProfiles()
        {
            
            this.profileOLV.ClearObjects();

            this.conProfileSet = new ConnectorProfileSet();

            ConnectorProfile[] profiles = this.conProfileSet.GetAll();

            if (profiles != null && profiles.Length > 0)
            {
                System.Array.Sort(profiles);

                foreach (ConnectorProfile profile in profiles)
                {
                    if (profile != null && profile.UseForScrewchannel)
                    {
                        this.profileOLV.AddObject(new ProfileItem(profile, profile.Name));
                    }
                }

                // The count can be zero even when profiles exist, for example 4 profiles with none
                // flagged for screw channels. In that case the fields are reset directly through
                // SetSelectedObjectData, because there is no selection to show.
                if (this.profileOLV.GetItemCount() > 0)
                {
                    this.profileOLV.SelectedIndex = 0;
                    this.profileOLV.EnsureVisible(0);

                    this.UpdateOLVSize();
                }
                else
                {
                    this.SetSelectedObjectData();
                }

            }
            else
            {
                this.SetSelectedObjectData();
            }
        }


        /// <summary>
        /// True only when the combo index lies inside mMaterials. SelectedIndex -1, a null array,
        /// or an empty array all give false. With 3 materials, index 2 is valid.
        /// </summary>
        protected bool IsValidMaterialSelected
        {
            get
            {
                return (this.comboBoxMaterials != null) && (this.mMaterials != null) && (this.comboBoxMaterials.SelectedIndex >= 0) && (this.comboBoxMaterials.SelectedIndex < this.mMaterials.Length);
            }
        }


        /// <summary>
        /// Stops with false when the base refuses. Otherwise it shows the single selected profile,
        /// or resets the fields when zero or several rows are selected.
        /// </summary>
        protected override bool SetSelectedObjectData()
        {
            if (!base.SetSelectedObjectData())
            {
                return false;
            }

            if (IsExactlyOneValidItemSelected())
            {
                ConnectorProfile conProfile = (profileOLV.SelectedObject as ProfileItem).ItemObject as ConnectorProfile;
                // Only user-defined profiles can be edited or deleted from the toolbar.
                this.mToolBar.EnableEditButton(conProfile.IsUserdefined);
                this.mToolBar.EnableDeleteButton(conProfile.IsUserdefined);
                
                mCustomUpDownAngle.Value = (decimal)conProfile.Angle;
                mCustomUpDownSize.Value = (decimal)conProfile.Size;
                mCustomUpDownCutDepth.Value = (decimal)conProfile.CutDepthPercentage;
                mCustomUpDownCutSafetyDist.Value = (decimal)conProfile.CutSafetyDistToPart;

                // Guard raised: setting SelectedItem would otherwise clear the checkbox in the
                // combo handler, and setting Checked would write a default through the checkbox
                // handler.
                mDisableChkDefault = true;
                if (conProfile.Mat != null)
                {
                    this.comboBoxMaterials.SelectedItem = conProfile.Mat != null ? conProfile.Mat.Name : null;
                    this.textBoxFilteringMaterial.Text = conProfile.Mat != null ? conProfile.Mat.Name : null;

                    // Default status is asked of a new ConnectorProfileSet, not of conProfileSet.
                    ConnectorProfileSet cps = new ConnectorProfileSet();
                    if (cps.IsADefault(conProfile) == true)
                    {
                        checkBoxDefaultForMaterial.Checked = true;
                    }
                    else
                    {
                        checkBoxDefaultForMaterial.Checked = false;
                    }
                }
                else
                {
                    // The guard matters here too: with SelectedIndex -1, the combo handler would
                    // call ToString on a null SelectedItem.
                    comboBoxMaterials.SelectedIndex = -1;
                    textBoxFilteringMaterial.Text = "";
                    checkBoxDefaultForMaterial.Checked = new ConnectorProfileSet().IsADefault(conProfile);
                }

                mDisableChkDefault = false;
            }
            else
            {
                // 0.1 is the size minimum and 0 is the minimum of the other three fields, so these
                // reset values stay inside each control's range.
                mCustomUpDownSize.Value = 0.1M;
                mCustomUpDownAngle.Value = 0;
                mCustomUpDownCutDepth.Value = 0;
                mCustomUpDownCutSafetyDist.Value = 0;

                mDisableChkDefault = true;
                checkBoxDefaultForMaterial.Checked = false;
                mDisableChkDefault = false;
            }

            return true;
        }

        

        #region comboBoxes

        /// <summary>
        /// Runs only for user changes. It copies the newly chosen material name into the read-only
        /// filter box.
        /// </summary>
        private void comboBoxMaterials_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!mDisableChkDefault)
            {
                // A profile marked as default for the old material loses that mark. Unchecking
                // fires checkBoxDefaultProfile_CheckedChanged with the guard down, which calls
                // RemoveAsDefault on the selected profile.
                if (this.checkBoxDefaultForMaterial.Checked && this.textBoxFilteringMaterial.Text != "")
                {
                    checkBoxDefaultForMaterial.Checked = false;
                }

                this.textBoxFilteringMaterial.Text = this.comboBoxMaterials.SelectedItem.ToString();
            }
        }

        #endregion comboBoxes

        #region checkBoxes

        /// <summary>
        /// Writes the user's default toggle for the selected profile through a new
        /// ConnectorProfileSet. It does nothing while the guard is set or when no row is selected.
        /// </summary>
        private void checkBoxDefaultProfile_CheckedChanged(object sender, EventArgs e)
        {
            if (!mDisableChkDefault && profileOLV.SelectedIndices.Count > 0)
            {
                ConnectorProfile conProfile = (profileOLV.SelectedObject as ProfileItem).ItemObject as ConnectorProfile;
                ConnectorProfileSet cps = new ConnectorProfileSet();
                if (this.checkBoxDefaultForMaterial.Checked == true)
                {
                    cps.SetAsDefault(conProfile);
                }
                else
                {
                    cps.RemoveAsDefault(conProfile);
                }
            }
        }

        private void checkBoxPontics_CheckedChanged(object sender, EventArgs e)
        {
        }

        #endregion checkBoxes

        #region common operations

        /// <summary>
        /// Creating needs a non-empty name that no listed profile already uses and a selected
        /// material. On success the profile is saved, the list is reloaded and the new profile is
        /// selected. Every rejection shows an error box and returns false.
        /// </summary>
        protected override bool CreateNewObject()
        {
            LocString locMsg;
            LocString locString;

            if (this.textBoxNewSettingName != null && this.textBoxNewSettingName.Text != "")
            {
                if (profileOLV != null && profileOLV.Objects != null)
                {
                    ConnectorProfile compareProfile = null;
                    foreach (ProfileItem pItem in profileOLV.Objects)
                    {
                        if (pItem != null || pItem.ItemObject != null)
                        {
                            compareProfile = pItem.ItemObject as ConnectorProfile;
                            // String equality is ordinal and case-sensitive, so "Pin" and "pin"
                            // are both accepted. Names are compared only with the listed
                            // screw-channel profiles.
                            if (compareProfile.Name == this.textBoxNewSettingName.Text)
                            {
                                // The English fallback already contains the name, and p1 carries
                                // it for translated text.
                                locMsg = new LocString("Form_Settings_Connector_CannotCreateProfile", string.Format("Cannot create connector profile '{0}', the name is already in use.", compareProfile.Name));
                                locMsg.InsertParameter("p1", compareProfile.Name);

                                locString = new LocString("Msg_Title_Error", "Error");

                                valneVex.Globals.ShowMessageBox(locMsg.GetString(), locString.GetString(), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                                
                                return false;
                            }
                        }
                    }
                }

                // Unlike copy and the backup snapshot, creating refuses a null material.
                if (!IsValidMaterialSelected)
                {
                    locMsg = new LocString("Msg_SelectSpecificPlease", "Please select material");
                    locMsg.InsertParameter("p1", valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("General_material", "material"));

                    locString = new LocString("Msg_Title_Error", "Error");
                    valneVex.Globals.ShowMessageBox(locMsg.GetString(), locString.GetString(), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);

                    return false;
                }

                var selectedMat = this.mMaterials[this.comboBoxMaterials.SelectedIndex];

                var connectorSet = new ConnectorProfileSet();

                // The literal arguments 0.0, 1, false and true are the same in create, copy and
                // GetBackupObject, so all three paths build profiles the same way apart from name
                // and material.
                var newConProfile = connectorSet.CreateNewConnectorProfile(this.textBoxNewSettingName.Text, (double)this.mCustomUpDownAngle.Value, (double)this.mCustomUpDownSize.Value, 0.0, 1, false, selectedMat, (int)this.mCustomUpDownCutDepth.Value, (double)this.mCustomUpDownCutSafetyDist.Value, true);

                try
                {
                    connectorSet.SaveAll();
                }
                catch (Exception e)
                {
                    // If saving throws, the new profile is removed from connectorSet again and the
                    // list is reloaded.
                    valneVex.Globals.ShowMessageBox(e.Message, valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                    connectorSet.RemoveConnectorProfile(newConProfile);
                    GetProfiles();

                    return false;
                }

                // The list is reloaded before selecting, because SelectItem needs the new profile
                // to be listed.
                GetProfiles();

                SelectItem(newConProfile);

                return true;
            }

            // Reached when the name box is missing or empty.
            locMsg = new LocString("Msg_SelectSpecificPlease", "Please select name");
            locMsg.InsertParameter("p1", valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("General_name", "name"));

            locString = new LocString("Msg_Title_Error", "Error");
            valneVex.Globals.ShowMessageBox(locMsg.GetString(), locString.GetString(), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);

            return false;
        }

        /// <summary>
        /// Writes the panel's fields into the profile. The material becomes null when none is
        /// selected. DistToPrep, GroupSize and HonourPontics are not touched, so they keep their
        /// values.
        /// </summary>
        private void SetConnectorValues(ConnectorProfile profile)
        {
            if (profile != null)
            {
                profile.Name = this.textBoxNewSettingName.Text;
                profile.Angle = (double)this.mCustomUpDownAngle.Value;
                profile.Size = (double)this.mCustomUpDownSize.Value;
                profile.CutDepthPercentage = (int)this.mCustomUpDownCutDepth.Value;
                profile.CutSafetyDistToPart = (double)this.mCustomUpDownCutSafetyDist.Value;
                profile.Mat = IsValidMaterialSelected ? this.mMaterials[this.comboBoxMaterials.SelectedIndex] : null;
            }
        }

        /// <summary>
        /// Copies all nine profile fields, including the three without a control on this panel.
        /// ResetDataFromBackupObject uses this to restore an edited profile in place.
        /// </summary>
        private void SetConnectorValues(ConnectorProfile from, ConnectorProfile to)
        {
            if (from != null && to != null)
            {
                to.Name = from.Name;
                to.Angle = from.Angle;
                to.Size = from.Size;
                to.DistToPrep = from.DistToPrep;
                to.GroupSize = from.GroupSize;
                to.HonourPontics = from.HonourPontics;
                to.CutDepthPercentage = from.CutDepthPercentage;
                to.CutSafetyDistToPart = from.CutSafetyDistToPart;
                to.Mat = from.Mat;
            }
        }

        /// <summary>
        /// Builds a snapshot of the current field values, then removes it from connectorSet so it
        /// exists only as a detached object. Because restoring copies every field, the fields
        /// without a control take the values this snapshot received from the literal arguments.
        /// </summary>
        protected override object GetBackupObject()
        {
            ConnectorProfileSet connectorSet = new ConnectorProfileSet();

            ConnectorProfile newConProfile = connectorSet.CreateNewConnectorProfile(this.textBoxNewSettingName.Text,
                                                                                 (double)this.mCustomUpDownAngle.Value,
                                                                                 (double)this.mCustomUpDownSize.Value,
                                                                                 0.0,
                                                                                 1,
                                                                                 false,
                                                                                 IsValidMaterialSelected ? this.mMaterials[this.comboBoxMaterials.SelectedIndex] : null, 
                                                                                 (int)this.mCustomUpDownCutDepth.Value,
                                                                                 (double)this.mCustomUpDownCutSafetyDist.Value,
                                                                                 true);
            connectorSet.RemoveConnectorProfile(newConProfile);

            return newConProfile;
        }

        /// <summary>
        /// Does nothing unless both obj and mEditedObjectBackup are ConnectorProfiles. Otherwise
        /// the backup's values are copied into obj itself, so existing references see the restored
        /// data.
        /// </summary>
        protected override void ResetDataFromBackupObject(object obj)
        {
            if (obj == null || this.mEditedObjectBackup == null)
            {
                return;
            }

            ConnectorProfile backupConnectorProfile = this.mEditedObjectBackup as ConnectorProfile;
            if (backupConnectorProfile == null)
            {
                return;
            }

            ConnectorProfile editedConnector = obj as ConnectorProfile;
            if (editedConnector == null)
            {
                return;
            }

            SetConnectorValues(backupConnectorProfile, editedConnector);
        }
        
        /// <summary>
        /// Needs the base edit step to succeed and mEditedObject to be set. It writes the fields
        /// into the profile, saves, and returns true after reloading and reselecting it.
        /// </summary>
        protected override bool EditSelectedObject()
        {
            if (base.EditSelectedObject())
            {
                if (this.mEditedObject != null)
                {
                    ConnectorProfile conProfile = this.mEditedObject.ItemObject as ConnectorProfile;

                    // The snapshot also covers DistToPrep, GroupSize and HonourPontics.
                    // SetConnectorValues leaves those alone, but restoring them too makes the
                    // rollback complete.
                    String tmpName = conProfile.Name;
                    double tmpAngle = conProfile.Angle;
                    double tmpSize = conProfile.Size;
                    double tmpDist = conProfile.DistToPrep;
                    UInt32 tmpGroupSize = conProfile.GroupSize;
                    bool tmpPonpics = conProfile.HonourPontics;
                    int tmpCutDepth = conProfile.CutDepthPercentage;
                    double tmpSafetyDist = conProfile.CutSafetyDistToPart;
                    Material tmpMat = conProfile.Mat;
                                        
                    SetConnectorValues(conProfile);

                    // The save goes through a new ConnectorProfileSet instance.
                    Sylenix.Dental.ConnectorProfileSet database = new Sylenix.Dental.ConnectorProfileSet();
                    try
                    {

                        database.SaveAll();
                    }
                    catch (Exception e)
                    {
                        valneVex.Globals.ShowMessageBox(e.Message, valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                        // If saving throws, all nine fields get their earlier values back, then
                        // the list is reloaded and the profile reselected so the row shows the
                        // restored name.
                        conProfile.Name = tmpName;
                        conProfile.Angle = tmpAngle;
                        conProfile.Size = tmpSize;
                        conProfile.DistToPrep = tmpDist;
                        conProfile.GroupSize = tmpGroupSize;
                        conProfile.HonourPontics = tmpPonpics;
                        conProfile.CutDepthPercentage = tmpCutDepth;
                        conProfile.CutSafetyDistToPart = tmpSafetyDist;
                        conProfile.Mat = tmpMat;

                        GetProfiles();
                        SelectItem(conProfile);
                        return false;
                    }

                    GetProfiles();
                    SelectItem(conProfile);

                    return true;
                }
            }
            

            return false;
        }
        
        /// <summary>
        /// Works only with exactly one row selected. The copy takes the current field values, not
        /// the stored profile's values, and unlike create it accepts a null material.
        /// </summary>
        protected override bool CopySelectedObject(String copyName)
        {
            if (profileOLV.SelectedIndices.Count == 1)
            {
                var connectorSet = new ConnectorProfileSet();

                var connectorCopy = connectorSet.CreateNewConnectorProfile(copyName, (double)this.mCustomUpDownAngle.Value, (double)this.mCustomUpDownSize.Value, 0.0, 1, false, IsValidMaterialSelected ? this.mMaterials[this.comboBoxMaterials.SelectedIndex] : null, (int)this.mCustomUpDownCutDepth.Value, (double)this.mCustomUpDownCutSafetyDist.Value, true);

                try
                {
                    connectorSet.SaveAll();
                }
                catch (Exception e)
                {
                    valneVex.Globals.ShowMessageBox(e.Message, valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                    // If saving throws, the copy is removed from connectorSet again and the list
                    // is reloaded.
                    connectorSet.RemoveConnectorProfile(connectorCopy);
                    GetProfiles();
                    return false;
                }

                GetProfiles();

                SelectItem(connectorCopy);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Leaves locStrMsg unchanged when obj is not a ConnectorProfile.
        /// </summary>
        protected override void DeleteGetWarningMessagesSingle(ref LocString locStrMsg, Object obj)
        {
            ConnectorProfile profileForDelete = obj as ConnectorProfile;
            if (profileForDelete != null)
            {
                locStrMsg = new LocString("Form_Settings_Connector_DeleteProfile", string.Format("Delete the connector profile {0} ?", profileForDelete.Name));
                locStrMsg.InsertParameter("p1", profileForDelete.Name);
            }
        }

        protected override void DeleteGetWarningMessagesMultiple(ref LocString locStrMsg)
        {
            locStrMsg = new LocString("Form_Settings_Connector_DeleteProfiles", "Delete all selected connector profiles?");
        }
        
        /// <summary>
        /// Removes the profile from conProfileSet only; nothing is saved until
        /// DeleteSaveToDatabase. Returns false for a non-profile object or when no set has been
        /// loaded.
        /// </summary>
        protected override bool DeleteSingleObject(Object obj)
        {
            ConnectorProfile profileForDelete = obj as ConnectorProfile;
            if (profileForDelete != null && this.conProfileSet != null)
            {
                this.conProfileSet.RemoveConnectorProfile(profileForDelete);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Exceptions from SaveAll are not caught here and reach the caller.
        /// </summary>
        protected override void DeleteSaveToDatabase()
        {
            if (this.conProfileSet != null)
            {
                this.conProfileSet.SaveAll();
            }
        }

        /// <summary>
        /// Reloading also replaces conProfileSet with a new instance.
        /// </summary>
        protected override void DeleteDoneUpdateList()
        {
            GetProfiles();
        }

        /// <summary>
        /// Puts the profile back into conProfileSet, the same set DeleteSingleObject removed it
        /// from.
        /// </summary>
        protected override void DeleteAddToDatabase(object obj)
        {
            ConnectorProfile profileForDelete = obj as ConnectorProfile;
            if (profileForDelete != null && this.conProfileSet != null)
            {
                this.conProfileSet.AddConnectorProfile(profileForDelete);
            }
        }
        
        #endregion common operations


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

                // The checkbox font comes from ObjectCache. The reference is cleared here rather
                // than the font being disposed.
                if (this.checkBoxDefaultForMaterial != null && this.checkBoxDefaultForMaterial.Font != null)
                {
                    this.checkBoxDefaultForMaterial.Font = null;
                }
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
            this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
            this.groupBoxData = new System.Windows.Forms.GroupBox();
            this.CustomTableLayoutPanelData = new valneVex.Components.CustomTableLayoutPanel();
            this.labelCutSafetyDist = new System.Windows.Forms.Label();
            this.labelCutDepth = new System.Windows.Forms.Label();
            this.labelAngle = new System.Windows.Forms.Label();
            this.labelSize = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelAngle = new valneVex.Components.CustomTableLayoutPanel();
            this.labelDeg = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelSize = new valneVex.Components.CustomTableLayoutPanel();
            this.labelmm = new System.Windows.Forms.Label();
            this.labelMaterial = new System.Windows.Forms.Label();
            this.comboBoxMaterials = new System.Windows.Forms.ComboBox();
            this.labelDistToPrep = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelCutDepth = new valneVex.Components.CustomTableLayoutPanel();
            this.labelCutDepth_Percent = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelCutSafetyDist = new valneVex.Components.CustomTableLayoutPanel();
            this.labelCutSafetyDist_mm = new System.Windows.Forms.Label();
            this.groupBoxFiltering = new System.Windows.Forms.GroupBox();
            this.CustomTableLayoutPanelFiltering = new valneVex.Components.CustomTableLayoutPanel();
            this.textBoxFilteringMaterial = new valneVex.Components.CustomTextBox();
            this.checkBoxDefaultForMaterial = new System.Windows.Forms.CheckBox();
            this.labelName = new System.Windows.Forms.Label();
            this.panelContent.SuspendLayout();
            this.CustomTableLayoutPanelContent.SuspendLayout();
            this.groupBoxData.SuspendLayout();
            this.CustomTableLayoutPanelData.SuspendLayout();
            this.CustomTableLayoutPanelAngle.SuspendLayout();
            this.CustomTableLayoutPanelSize.SuspendLayout();
            this.CustomTableLayoutPanelCutDepth.SuspendLayout();
            this.CustomTableLayoutPanelCutSafetyDist.SuspendLayout();
            this.groupBoxFiltering.SuspendLayout();
            this.CustomTableLayoutPanelFiltering.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.CustomTableLayoutPanelContent);
            // 
            // CustomTableLayoutPanelContent
            // 
            this.CustomTableLayoutPanelContent.ColumnCount = 1;
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.Controls.Add(this.groupBoxData, 0, 0);
            this.CustomTableLayoutPanelContent.Controls.Add(this.groupBoxFiltering, 0, 1);
            this.CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
            this.CustomTableLayoutPanelContent.RowCount = 2;
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.CustomTableLayoutPanelContent.TabIndex = 4;
            // 
            // groupBoxData
            // 
            this.groupBoxData.Controls.Add(this.CustomTableLayoutPanelData);
            this.groupBoxData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxData.Name = "groupBoxData";
            this.groupBoxData.TabIndex = 2;
            this.groupBoxData.TabStop = false;
            this.groupBoxData.Tag = "General_Data";
            this.groupBoxData.Text = "Data";
            // 
            // CustomTableLayoutPanelData
            // 
            this.CustomTableLayoutPanelData.ColumnCount = 2;
            this.CustomTableLayoutPanelData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.StandardDataPanelLabelColumnWidth));
            this.CustomTableLayoutPanelData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelData.Controls.Add(this.labelAngle, 0, 0);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelAngle, 1, 0);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelSize, 0, 1);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelSize, 1, 1);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelCutDepth, 0, 2);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelCutDepth, 1, 2);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelCutSafetyDist, 0, 3);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelCutSafetyDist, 1, 3);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelMaterial, 0, 4);
            this.CustomTableLayoutPanelData.Controls.Add(this.comboBoxMaterials, 1, 4);
            this.CustomTableLayoutPanelData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelData.Name = "CustomTableLayoutPanelData";
            this.CustomTableLayoutPanelData.RowCount = 6;
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelData.TabIndex = 0;
            // 
            // labelCutSafetyDist
            // 
            this.labelCutSafetyDist.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelCutSafetyDist.AutoSize = true;
            this.labelCutSafetyDist.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCutSafetyDist.Location = new System.Drawing.Point(3, 191);
            this.labelCutSafetyDist.Name = "labelCutSafetyDist";
            this.labelCutSafetyDist.Size = new System.Drawing.Size(144, 13);
            this.labelCutSafetyDist.TabIndex = 19;
            this.labelCutSafetyDist.Tag = "Form_Operation_SetConnectors_SupportPin_MillingCutSafe";
            this.labelCutSafetyDist.Text = "Cut safety distance";
            // 
            // labelCutDepth
            // 
            this.labelCutDepth.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelCutDepth.AutoSize = true;
            this.labelCutDepth.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCutDepth.Location = new System.Drawing.Point(3, 156);
            this.labelCutDepth.Name = "labelCutDepth";
            this.labelCutDepth.Size = new System.Drawing.Size(144, 13);
            this.labelCutDepth.TabIndex = 18;
            this.labelCutDepth.Tag = "Form_Operation_SetConnectors_SupportPin_MillingCut";
            this.labelCutDepth.Text = "Cut depth";
            // 
            // labelAngle
            // 
            this.labelAngle.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelAngle.AutoSize = true;
            this.labelAngle.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAngle.Location = new System.Drawing.Point(3, 11);
            this.labelAngle.Name = "labelAngle";
            this.labelAngle.Size = new System.Drawing.Size(144, 13);
            this.labelAngle.TabIndex = 0;
            this.labelAngle.Tag = "Math_Angle";
            this.labelAngle.Text = "Angle";
            // 
            // labelSize
            // 
            this.labelSize.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelSize.AutoSize = true;
            this.labelSize.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSize.Name = "labelSize";
            this.labelSize.TabIndex = 1;
            this.labelSize.Tag = "Form_Operation_SetScrewChannelConnectors_WallThickness";
            this.labelSize.Text = "Wall thickness";
            // 
            // CustomTableLayoutPanelAngle
            // 
            this.CustomTableLayoutPanelAngle.ColumnCount = 2;
            this.CustomTableLayoutPanelAngle.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelAngle.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.CustomTableLayoutPanelAngle.Controls.Add(this.labelDeg, 1, 0);
            this.CustomTableLayoutPanelAngle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelAngle.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelAngle.Name = "CustomTableLayoutPanelAngle";
            this.CustomTableLayoutPanelAngle.RowCount = 1;
            this.CustomTableLayoutPanelAngle.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelAngle.TabIndex = 8;
            // 
            // labelDeg
            // 
            this.labelDeg.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelDeg.AutoSize = true;
            this.labelDeg.Location = new System.Drawing.Point(162, 11);
            this.labelDeg.Name = "labelDeg";
            this.labelDeg.Size = new System.Drawing.Size(45, 13);
            this.labelDeg.TabIndex = 8;
            this.labelDeg.Tag = "Math_Degrees_Short";
            this.labelDeg.Text = "deg";
            this.labelDeg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanelSize
            // 
            this.CustomTableLayoutPanelSize.ColumnCount = 2;
            this.CustomTableLayoutPanelSize.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelSize.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.CustomTableLayoutPanelSize.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.CustomTableLayoutPanelSize.Controls.Add(this.labelmm, 1, 0);
            this.CustomTableLayoutPanelSize.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelSize.Location = new System.Drawing.Point(150, 35);
            this.CustomTableLayoutPanelSize.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelSize.Name = "CustomTableLayoutPanelSize";
            this.CustomTableLayoutPanelSize.RowCount = 1;
            this.CustomTableLayoutPanelSize.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelSize.Size = new System.Drawing.Size(210, 35);
            this.CustomTableLayoutPanelSize.TabIndex = 9;
            // 
            // labelmm
            // 
            this.labelmm.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelmm.AutoSize = true;
            this.labelmm.Location = new System.Drawing.Point(162, 11);
            this.labelmm.Name = "labelmm";
            this.labelmm.Size = new System.Drawing.Size(45, 13);
            this.labelmm.TabIndex = 9;
            this.labelmm.Tag = "Math_Millimeter_Short";
            this.labelmm.Text = "mm";
            this.labelmm.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelMaterial
            // 
            this.labelMaterial.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelMaterial.AutoSize = true;
            this.labelMaterial.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMaterial.Location = new System.Drawing.Point(3, 226);
            this.labelMaterial.Name = "labelMaterial";
            this.labelMaterial.Size = new System.Drawing.Size(144, 13);
            this.labelMaterial.TabIndex = 10;
            this.labelMaterial.Tag = "General_Material";
            this.labelMaterial.Text = "Material";
            // 
            // comboBoxMaterials
            // 
            this.comboBoxMaterials.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxMaterials.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMaterials.FormattingEnabled = true;
            this.comboBoxMaterials.Location = new System.Drawing.Point(153, 222);
            this.comboBoxMaterials.Name = "comboBoxMaterials";
            this.comboBoxMaterials.Size = new System.Drawing.Size(204, 21);
            this.comboBoxMaterials.TabIndex = 11;
            this.comboBoxMaterials.SelectedIndexChanged += new System.EventHandler(this.comboBoxMaterials_SelectedIndexChanged);
            // 
            // labelDistToPrep
            // 
            this.labelDistToPrep.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelDistToPrep.AutoSize = true;
            this.labelDistToPrep.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDistToPrep.Location = new System.Drawing.Point(3, 74);
            this.labelDistToPrep.Name = "labelDistToPrep";
            this.labelDistToPrep.Size = new System.Drawing.Size(144, 26);
            this.labelDistToPrep.TabIndex = 13;
            this.labelDistToPrep.Tag = "Form_Operation_SetConnectors_SupportPin_DistToPrep";
            this.labelDistToPrep.Text = "Distance to preparation line";
            // 
            // CustomTableLayoutPanelCutDepth
            // 
            this.CustomTableLayoutPanelCutDepth.ColumnCount = 2;
            this.CustomTableLayoutPanelCutDepth.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelCutDepth.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.CustomTableLayoutPanelCutDepth.Controls.Add(this.labelCutDepth_Percent, 1, 0);
            this.CustomTableLayoutPanelCutDepth.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelCutDepth.Location = new System.Drawing.Point(150, 145);
            this.CustomTableLayoutPanelCutDepth.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelCutDepth.Name = "CustomTableLayoutPanelCutDepth";
            this.CustomTableLayoutPanelCutDepth.RowCount = 1;
            this.CustomTableLayoutPanelCutDepth.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelCutDepth.Size = new System.Drawing.Size(210, 35);
            this.CustomTableLayoutPanelCutDepth.TabIndex = 16;
            // 
            // labelCutDepth_Percent
            // 
            this.labelCutDepth_Percent.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelCutDepth_Percent.AutoSize = true;
            this.labelCutDepth_Percent.Location = new System.Drawing.Point(162, 11);
            this.labelCutDepth_Percent.Name = "label4";
            this.labelCutDepth_Percent.Size = new System.Drawing.Size(45, 13);
            this.labelCutDepth_Percent.TabIndex = 10;
            this.labelCutDepth_Percent.Tag = "Math_Percentage_Sign";
            this.labelCutDepth_Percent.Text = "%";
            this.labelCutDepth_Percent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanelCutSafetyDist
            // 
            this.CustomTableLayoutPanelCutSafetyDist.ColumnCount = 2;
            this.CustomTableLayoutPanelCutSafetyDist.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelCutSafetyDist.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.CustomTableLayoutPanelCutSafetyDist.Controls.Add(this.labelCutSafetyDist_mm, 1, 0);
            this.CustomTableLayoutPanelCutSafetyDist.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelCutSafetyDist.Location = new System.Drawing.Point(150, 180);
            this.CustomTableLayoutPanelCutSafetyDist.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelCutSafetyDist.Name = "CustomTableLayoutPanelCutSafetyDist";
            this.CustomTableLayoutPanelCutSafetyDist.RowCount = 1;
            this.CustomTableLayoutPanelCutSafetyDist.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelCutSafetyDist.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelCutSafetyDist.Size = new System.Drawing.Size(210, 35);
            this.CustomTableLayoutPanelCutSafetyDist.TabIndex = 17;
            // 
            // labelCutSafetyDist_mm
            // 
            this.labelCutSafetyDist_mm.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelCutSafetyDist_mm.AutoSize = true;
            this.labelCutSafetyDist_mm.Location = new System.Drawing.Point(162, 11);
            this.labelCutSafetyDist_mm.Name = "label3";
            this.labelCutSafetyDist_mm.Size = new System.Drawing.Size(45, 13);
            this.labelCutSafetyDist_mm.TabIndex = 10;
            this.labelCutSafetyDist_mm.Tag = "Math_Millimeter_Short";
            this.labelCutSafetyDist_mm.Text = "mm";
            this.labelCutSafetyDist_mm.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBoxFiltering
            // 
            this.groupBoxFiltering.Controls.Add(this.CustomTableLayoutPanelFiltering);
            this.groupBoxFiltering.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxFiltering.Name = "groupBoxFiltering";
            this.groupBoxFiltering.TabIndex = 4;
            this.groupBoxFiltering.TabStop = false;
            this.groupBoxFiltering.Tag = "General_Filtering";
            this.groupBoxFiltering.Text = "Filtering";
            // 
            // CustomTableLayoutPanelFiltering
            // 
            this.CustomTableLayoutPanelFiltering.ColumnCount = 2;
            this.CustomTableLayoutPanelFiltering.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.StandardDataPanelLabelColumnWidth));
            this.CustomTableLayoutPanelFiltering.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelFiltering.Controls.Add(this.textBoxFilteringMaterial, 1, 0);
            this.CustomTableLayoutPanelFiltering.Controls.Add(this.checkBoxDefaultForMaterial, 0, 0);
            this.CustomTableLayoutPanelFiltering.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelFiltering.Name = "CustomTableLayoutPanelFiltering";
            this.CustomTableLayoutPanelFiltering.RowCount = 1;
            this.CustomTableLayoutPanelFiltering.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelFiltering.TabIndex = 0;
            // 
            // textBoxFilteringMaterial
            // 
            this.textBoxFilteringMaterial.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxFilteringMaterial.Location = new System.Drawing.Point(123, 7);
            this.textBoxFilteringMaterial.Name = "textBoxFilteringMaterial";
            this.textBoxFilteringMaterial.ReadOnly = true;
            this.textBoxFilteringMaterial.Size = new System.Drawing.Size(234, 20);
            this.textBoxFilteringMaterial.TabIndex = 5;
            // 
            // checkBoxDefaultForMaterial
            // 
            this.checkBoxDefaultForMaterial.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.checkBoxDefaultForMaterial.AutoSize = true;
            this.checkBoxDefaultForMaterial.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxDefaultForMaterial.Location = new System.Drawing.Point(3, 9);
            this.checkBoxDefaultForMaterial.Name = "checkBoxDefaultForMaterial";
            this.checkBoxDefaultForMaterial.Size = new System.Drawing.Size(114, 17);
            this.checkBoxDefaultForMaterial.TabIndex = 3;
            this.checkBoxDefaultForMaterial.Tag = "Form_Settings_Connector_DefProfileFor";
            this.checkBoxDefaultForMaterial.Text = "Default for";
            this.checkBoxDefaultForMaterial.UseVisualStyleBackColor = true;
            this.checkBoxDefaultForMaterial.CheckedChanged += new System.EventHandler(this.checkBoxDefaultProfile_CheckedChanged);
            // 
            // labelName
            // 
            this.labelName.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelName.AutoSize = true;
            this.labelName.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelName.Location = new System.Drawing.Point(3, 11);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(344, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Tag = "General_Name";
            this.labelName.Text = "Name";
            // 
            // ScrewchannelConnectorSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ScrewchannelConnectorSettingsPanel";
            this.panelContent.ResumeLayout(false);
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            this.groupBoxData.ResumeLayout(false);
            this.CustomTableLayoutPanelData.ResumeLayout(false);
            this.CustomTableLayoutPanelData.PerformLayout();
            this.CustomTableLayoutPanelAngle.ResumeLayout(false);
            this.CustomTableLayoutPanelAngle.PerformLayout();
            this.CustomTableLayoutPanelSize.ResumeLayout(false);
            this.CustomTableLayoutPanelSize.PerformLayout();
            this.CustomTableLayoutPanelCutDepth.ResumeLayout(false);
            this.CustomTableLayoutPanelCutDepth.PerformLayout();
            this.CustomTableLayoutPanelCutSafetyDist.ResumeLayout(false);
            this.CustomTableLayoutPanelCutSafetyDist.PerformLayout();
            this.groupBoxFiltering.ResumeLayout(false);
            this.CustomTableLayoutPanelFiltering.ResumeLayout(false);
            this.CustomTableLayoutPanelFiltering.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelContent;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.GroupBox groupBoxData;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelData;
        private System.Windows.Forms.Label labelAngle;
        private System.Windows.Forms.Label labelSize;
        /// <summary>
        /// Its CheckedChanged handler writes default status; mDisableChkDefault suppresses that
        /// while code sets Checked.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxDefaultForMaterial;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelAngle;
        private System.Windows.Forms.Label labelDeg;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelSize;
        private System.Windows.Forms.Label labelmm;
        private System.Windows.Forms.Label labelMaterial;
        /// <summary>
        /// Items are material names in the sorted order of mMaterials, so an index means the same
        /// in both.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxMaterials;
        private System.Windows.Forms.Label labelDistToPrep;
        private System.Windows.Forms.GroupBox groupBoxFiltering;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelFiltering;
        /// <summary>
        /// Read-only. It mirrors the selected or loaded material name, and the combo handler checks
        /// it before unchecking the default.
        /// </summary>
        private valneVex.Components.CustomTextBox textBoxFilteringMaterial;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelCutDepth;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelCutSafetyDist;
        private System.Windows.Forms.Label labelCutDepth_Percent;
        private System.Windows.Forms.Label labelCutSafetyDist_mm;
        private System.Windows.Forms.Label labelCutSafetyDist;
        private System.Windows.Forms.Label labelCutDepth;
    }
}
