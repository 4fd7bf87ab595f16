/*
 * Edits connector profiles: the profiles that are not for screw channels are loaded into
 * profileOLV, the selected profile's values are shown in six numeric up-down controls, a material
 * combo box and two check boxes, and changes go back through ConnectorProfileSet with SaveAll.
 * SetSelectedObjectData fills the controls, and it raises mDisableChkDefault while it does so, so
 * that the material and default handlers do not act on values set by code. Create, edit and copy
 * each save, undo their change if SaveAll throws, and then reload with GetProfiles and reselect a
 * profile. The delete hooks share conProfileSet, which holds the set that GetProfiles loaded last.
 */
using System;
using System.Windows.Forms;
using Sylenix.Dental;
using Sylenix.Utils;
using landaRex;
using valneVex;
using valneVex.AppLogic;
using InfoBox;

namespace qualaRen.Settings.Panels
{
    public partial class ConnectorSettingsPanel : SettingsBasePanel
    {
        #region Private Fields

        /// <summary>
        /// True while code, not the user, sets the material combo box or the default check box;
        /// both change handlers do nothing while it is set.
        /// </summary>
        private bool mDisableChkDefault;
        /// <summary>
        /// Sorted materials, kept in the same order as the combo box items, so combo index i always
        /// refers to mMaterials[i].
        /// </summary>
        private Material[] mMaterials;
        /// <summary>
        /// Set last loaded by GetProfiles; the default check and all delete hooks work on this
        /// instance.
        /// </summary>
        private ConnectorProfileSet conProfileSet;
        /// <summary>
        /// Up-down controls created at run time inside the designer's table panels; their value
        /// ranges are set in InitializeNumericUpDown.
        /// </summary>
        private valneVex.Components.CustomNumericUpDownControl mCustomUpDownAngle;
        private valneVex.Components.CustomNumericUpDownControl mCustomUpDownSize;
        private valneVex.Components.CustomNumericUpDownControl mCustomUpDownDistToPrep;
        private valneVex.Components.CustomNumericUpDownControl mCustomUpDownGroupSize;
        private valneVex.Components.CustomNumericUpDownControl mCustomUpDownCutDepth;
        private valneVex.Components.CustomNumericUpDownControl mCustomUpDownCutSafetyDist;

        #endregion

        #region Ctor

        /// <summary>
        /// The order matters: the up-downs need the designer's table panels, and LoadSettings then
        /// sets decimal places on those up-downs.
        /// </summary>
        public ConnectorSettingsPanel()
        {
            InitializeComponent();

            InitializeNumericUpDown();

            valneVex.Globals.SetLabelFont(this);

            // Keeps the designer's font style (bold) but takes the family and size from the system
            // message box font.
            var origFont = checkBoxDefaultForMaterial.Font;
            checkBoxDefaultForMaterial.Font = ObjectCache.GetFont(
                System.Drawing.SystemFonts.MessageBoxFont.FontFamily.Name,
                System.Drawing.SystemFonts.MessageBoxFont.Size,
                origFont.Style);

            // Fixes both rows at the measured heights of their group boxes so that the table
            // height can be added to mBasisSize, then gives row 0 back its 100 percent share; row
            // 1 stays fixed at the filtering box height.
            CustomTableLayoutPanelContent.RowStyles[0] = new RowStyle(SizeType.Absolute, ControlUtil.GetControlAbsoluteHeight(groupBoxData, false));
            CustomTableLayoutPanelContent.RowStyles[1] = new RowStyle(SizeType.Absolute, ControlUtil.GetControlAbsoluteHeight(groupBoxFiltering, false));
            mBasisSize.Height += (int)Math.Round(ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelContent));
            CustomTableLayoutPanelContent.RowStyles[0] = new RowStyle(SizeType.Percent, 100.0f);

            LoadSettings();

            HideResetButton();
            HideImportButton();
            HideExportButton();
            HidePrintButton();
            InitializeDataControl(groupBoxData, groupBoxFiltering);

            // Materials are loaded before profiles because SetSelectedObjectData selects the combo
            // entry by material name.
            GetMaterials();
            GetProfiles();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Angle, group size and cut depth are whole numbers with zero decimals; the three
        /// millimetre fields get their decimal places later in LoadSettings.
        /// </summary>
        private void InitializeNumericUpDown()
        {
            mCustomUpDownAngle = CreateNumericUpDown(CustomTableLayoutPanelAngle, string.Empty);
            mCustomUpDownAngle.Minimum = 0;
            mCustomUpDownAngle.Maximum = 10;
            mCustomUpDownAngle.Increment = 1;
            mCustomUpDownAngle.DecimalPlaces = 0;
            mCustomUpDownAngle.ValMode = valneVex.Components.CustomNumericUpDownControl.ValidationMode.Loose;

            mCustomUpDownSize = CreateNumericUpDown(CustomTableLayoutPanelSize, string.Empty);
            mCustomUpDownSize.Minimum = (decimal)(0.1);
            mCustomUpDownSize.Maximum = 5;
            mCustomUpDownSize.Increment = (decimal)(0.1);

            mCustomUpDownDistToPrep = CreateNumericUpDown(CustomTableLayoutPanelDistToPrep, string.Empty);
            mCustomUpDownDistToPrep.Minimum = 0;
            mCustomUpDownDistToPrep.Maximum = 10;
            mCustomUpDownDistToPrep.Increment = (decimal)(0.1);

            mCustomUpDownGroupSize = CreateNumericUpDown(CustomTableLayoutPanelGroupSize, string.Empty);
            mCustomUpDownGroupSize.Minimum = 1;
            mCustomUpDownGroupSize.Maximum = 100;
            mCustomUpDownGroupSize.Increment = 1;
            mCustomUpDownGroupSize.DecimalPlaces = 0;
            mCustomUpDownGroupSize.ValMode = valneVex.Components.CustomNumericUpDownControl.ValidationMode.Loose;

            mCustomUpDownCutDepth = CreateNumericUpDown(CustomTableLayoutPanelCutDepth, string.Empty);
            mCustomUpDownCutDepth.Minimum = 0;
            mCustomUpDownCutDepth.Maximum = 100;
            // The cut depth is a percentage from 0 to 100 that steps in tens, so for example 30
            // goes up to 40.
            mCustomUpDownCutDepth.Increment = 10;
            mCustomUpDownCutDepth.DecimalPlaces = 0;
            mCustomUpDownCutDepth.ValMode = valneVex.Components.CustomNumericUpDownControl.ValidationMode.Loose;

            mCustomUpDownCutSafetyDist = CreateNumericUpDown(CustomTableLayoutPanelCutSafetyDist, string.Empty);
            mCustomUpDownCutSafetyDist.Minimum = 0;
            mCustomUpDownCutSafetyDist.Maximum = 5;
            mCustomUpDownCutSafetyDist.Increment = (decimal)(0.1);
        }

        /// <summary>
        /// Editing is turned off only when the global instance exists and its
        /// "connectorSettingEdit" value is false; with no instance, the panel stays editable.
        /// </summary>
        private void LoadSettings()
        {
            if (AppGlobals.Instance() != null)
            {
                //initialize control fmSettings enable by user
                bool bEnable = (bool)AppGlobals.Instance().GetValue("connectorSettingEdit");

                if (bEnable == false)
                    SetNoEdit();
            }
            // The three millimetre fields share one global digit count, so all three always show
            // the same precision.
            mCustomUpDownDistToPrep.DecimalPlaces = Globals.NrDecimalDigits();
            mCustomUpDownSize.DecimalPlaces = Globals.NrDecimalDigits();
            mCustomUpDownCutSafetyDist.DecimalPlaces = Globals.NrDecimalDigits();
        }

        /// <summary>
        /// Sorts the materials in place before the names are added, which keeps the item index
        /// equal to the array index; when no materials exist, the combo box stays empty and
        /// IsValidMaterialSelected is false.
        /// </summary>
        private void GetMaterials()
        {
            comboBoxMaterials.Items.Clear();

            MaterialSet matSet = new MaterialSet();
            mMaterials = matSet.GetAll();
            if (mMaterials != null && mMaterials.Length > 0)
            {
                Array.Sort(mMaterials);

                foreach (Material mat in mMaterials)
                {
                    comboBoxMaterials.Items.Add(mat.Name);
                }
            }
        }

        /// <summary>
        /// Rebuilds the list from a fresh set and replaces conProfileSet with it. Null profiles and
        /// screw channel profiles are skipped, so three loaded profiles with one for screw channels
        /// give two rows, and the first row is selected.
        /// </summary>
        protected override void GetProfiles()
        {
            profileOLV.ClearObjects();

            conProfileSet = new ConnectorProfileSet();

            ConnectorProfile[] arConProfiles = conProfileSet.GetAll();
            if (arConProfiles != null && arConProfiles.Length > 0)
            {
                //actual sorting done by olv
                Array.Sort(arConProfiles);

                foreach (ConnectorProfile prof in arConProfiles)
                {
                    if (prof != null)
                    {
                        if (prof.UseForScrewchannel == false)
                            profileOLV.AddObject(new ProfileItem(prof, prof.Name, System.Drawing.Color.Black, System.Drawing.FontStyle.Regular));
                    }
                }

                if (profileOLV.GetItemCount() > 0)
                {
                    // When the list has rows, the first one is selected, scrolled into view and
                    // the list is resized.
                    profileOLV.SelectedIndex = 0;
                    profileOLV.EnsureVisible(0);
                    UpdateOLVSize();
                }
                else
                    SetSelectedObjectData();
            }
            else
                SetSelectedObjectData();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// True only for an index from 0 to Length-1; with four materials, index -1 (no selection)
        /// or 4 both give false.
        /// </summary>
        protected bool IsValidMaterialSelected { get { return ((comboBoxMaterials != null) && (mMaterials != null) && (comboBoxMaterials.SelectedIndex >= 0) && (comboBoxMaterials.SelectedIndex < mMaterials.Length)); } }

        /// <summary>
        /// With exactly one valid item selected, the controls show that profile, and edit and
        /// delete are enabled only for user-defined profiles. Otherwise the controls show the
        /// values of the set's default profile.
        /// </summary>
        protected override bool SetSelectedObjectData()
        {
            if (base.SetSelectedObjectData() == false)
                return false;

            if (IsExactlyOneValidItemSelected())
            {
                ConnectorProfile connectorProfile = null;
                if (profileOLV != null && profileOLV.SelectedObject != null && profileOLV.SelectedObject is ProfileItem &&
                    (profileOLV.SelectedObject as ProfileItem).ItemObject != null)
                    connectorProfile = (profileOLV.SelectedObject as ProfileItem).ItemObject as ConnectorProfile;

                if (connectorProfile != null)
                {
                    mToolBar.EnableEditButton(connectorProfile.IsUserdefined);
                    mToolBar.EnableDeleteButton(connectorProfile.IsUserdefined);

                    mCustomUpDownAngle.Value = (decimal)connectorProfile.Angle;
                    mCustomUpDownSize.Value = (decimal)connectorProfile.Size;
                    mCustomUpDownDistToPrep.Value = (decimal)connectorProfile.DistToPrep;
                    mCustomUpDownGroupSize.Value = connectorProfile.GroupSize;
                    mCustomUpDownCutDepth.Value = connectorProfile.CutDepthPercentage;
                    mCustomUpDownCutSafetyDist.Value = (decimal)connectorProfile.CutSafetyDistToPart;
                    checkBoxPontics.Checked = connectorProfile.HonourPontics;

                    // Raised so that setting the combo box and the check box below does not
                    // uncheck the default or call SetAsDefault or RemoveAsDefault.
                    mDisableChkDefault = true;

                    if(connectorProfile.Mat != null)
                    {
                        // Selects the combo entry by name; the read-only text box shows the same
                        // material name.
                        comboBoxMaterials.SelectedItem = connectorProfile.Mat != null ? connectorProfile.Mat.Name : null;
                        textBoxFilteringMaterial.Text = connectorProfile.Mat != null ? connectorProfile.Mat.Name : null;

                        if (conProfileSet.IsADefault(connectorProfile))
                            checkBoxDefaultForMaterial.Checked = true;
                        else
                            checkBoxDefaultForMaterial.Checked = false;

                    }
                    else
                    {
                        // Clears the selection while the flag is still raised, so the combo
                        // handler does not copy an empty selection into the text box.
                        comboBoxMaterials.SelectedIndex = -1;
                        textBoxFilteringMaterial.Text = "";
                        checkBoxDefaultForMaterial.Checked = conProfileSet.IsADefault(connectorProfile);
                    }

                    mDisableChkDefault = false;
                }
            }
            else
            {
                // Used when there is no single valid selection: the values come from the set's
                // default profile, and the material combo box and the text box keep their
                // contents.
                ConnectorProfileSet prfset = new ConnectorProfileSet();
                if (prfset != null)
                {
                    ConnectorProfile prf = prfset.GetDefaultConnectorProfile();
                    if (prf != null)
                    {
                        mCustomUpDownSize.Value = (decimal)prf.Size;
                        // The cast through uint drops any fraction, so an angle of 7.6 is shown as
                        // 7.
                        mCustomUpDownAngle.Value = (decimal)(uint)prf.Angle;
                        mCustomUpDownDistToPrep.Value = (decimal)prf.DistToPrep;
                        mCustomUpDownCutDepth.Value = (decimal)(uint)prf.CutDepthPercentage;
                        mCustomUpDownCutSafetyDist.Value = (decimal)prf.CutSafetyDistToPart;
                        mCustomUpDownGroupSize.Value = prf.GroupSize;

                        mDisableChkDefault = true;
                        checkBoxDefaultForMaterial.Checked = false;
                        checkBoxPontics.Checked = prf.HonourPontics;
                        mDisableChkDefault = false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// A change of material made by the user clears an existing default, because unchecking the
        /// box runs checkBoxDefaultProfile_CheckedChanged, which calls RemoveAsDefault. After that,
        /// the new name is shown in the text box.
        /// </summary>
        private void comboBoxMaterials_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!mDisableChkDefault)
            {
                // this means: has a default + selected new one
                if (checkBoxDefaultForMaterial.Checked && textBoxFilteringMaterial.Text != "")
                {
                    checkBoxDefaultForMaterial.Checked = false;
                }

                textBoxFilteringMaterial.Text = comboBoxMaterials.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// Applies the user's check or uncheck at once to the selected profile in conProfileSet,
        /// and creates that set first if it is still null.
        /// </summary>
        private void checkBoxDefaultProfile_CheckedChanged(object sender, EventArgs e)
        {
            if (!mDisableChkDefault)
            {
                ConnectorProfile connectorProfile = null;
                if (profileOLV != null && profileOLV.SelectedObject != null && profileOLV.SelectedObject is ProfileItem &&
                    (profileOLV.SelectedObject as ProfileItem).ItemObject != null)
                    connectorProfile = (profileOLV.SelectedObject as ProfileItem).ItemObject as ConnectorProfile;

                if (connectorProfile != null)
                {
                    if (conProfileSet == null)
                        conProfileSet = new ConnectorProfileSet();

                    if (checkBoxDefaultForMaterial.Checked == true)
                        conProfileSet.SetAsDefault(connectorProfile); // as standard for that material
                    else
                        conProfileSet.RemoveAsDefault(connectorProfile);
                }
            }
        }

        private void checkBoxPontics_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Checks run in this order: the name must not be empty, it must not match any listed
        /// profile, and a valid material must be selected. Each failed check shows an error and
        /// returns false before anything is created.
        /// </summary>
        protected override bool CreateNewObject()
        {
            if (textBoxNewSettingName.Text != "") // Name empty?
            {
                if (profileOLV != null && profileOLV.Objects != null)
                {
                    ConnectorProfile prof = null;
                    foreach (ProfileItem prfItem in profileOLV.Objects)
                    {
                        if (prfItem == null || prfItem.ItemObject == null)
                            continue;

                        prof = prfItem.ItemObject as ConnectorProfile;
                        // An exact, case-sensitive match; for example, a new name "A" when "A" is
                        // listed shows the message with p1 set to "A".
                        if (prof.Name == textBoxNewSettingName.Text)
                        {
                            LocString locStrMsg = new LocString("Form_Settings_Connector_CannotCreateProfile", string.Format("Cannot create connector profile '{0}', the name is already in use.", prof.Name));
                            locStrMsg.InsertParameter("p1", prof.Name);

                            LocString locStr = new LocString("Msg_Title_Error", "Error");
                            valneVex.Globals.ShowMessageBox(locStrMsg.GetString(), locStr.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);
                            return false;
                        }
                    }
                }

                if (!IsValidMaterialSelected)
                {
                    LocString locStrMsg = new LocString("Msg_SelectSpecificPlease", "Please select material");
                    locStrMsg.InsertParameter("p1", MultiLanguageUtil.TranslateStringID("General_material", "material"));

                    LocString locStr = new LocString("Msg_Title_Error", "Error");
                    valneVex.Globals.ShowMessageBox(locStrMsg.GetString(), locStr.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);
                    return false;
                }

                // The index is in range because IsValidMaterialSelected was checked, and it maps
                // to the sorted array.
                Material mat = mMaterials[comboBoxMaterials.SelectedIndex];

                ConnectorProfileSet profileSet = new ConnectorProfileSet();
                ConnectorProfile conProf = profileSet.CreateNewConnectorProfile(textBoxNewSettingName.Text, (double)mCustomUpDownAngle.Value, (double)mCustomUpDownSize.Value, (double)mCustomUpDownDistToPrep.Value, (int)mCustomUpDownGroupSize.Value, checkBoxPontics.Checked, mat, (int)mCustomUpDownCutDepth.Value, (double)mCustomUpDownCutSafetyDist.Value, false);

                // If saving throws, the new profile is removed again and the list is reloaded, so
                // a failed create leaves no entry behind.
                try
                {
                    profileSet.SaveAll();
                }
                catch (Exception ex)
                {
                    valneVex.Globals.ShowMessageBox(ex.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Error);
                    profileSet.RemoveConnectorProfile(conProf);
                    GetProfiles(); // sets instance to previous fmSettings selects the first fmSettings
                    return false;
                }
                // The list is reloaded so that the saved profile appears in it, and then it is
                // selected.
                GetProfiles();
                SelectItem(conProf);
                return true;
            }
            LocString locStrName = new LocString("Msg_SelectSpecificPlease", "Please select name");
            locStrName.InsertParameter("p1", MultiLanguageUtil.TranslateStringID("General_name", "name"));

            LocString locStrTitle = new LocString("Msg_Title_Error", "Error");
            valneVex.Globals.ShowMessageBox(locStrName.GetString(), locStrTitle.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);
            return false;
        }

        /// <summary>
        /// Writes the name and all control values into the profile; the material becomes null when
        /// no valid entry is selected.
        /// </summary>
        private void SetConnectorValues(ConnectorProfile profile)
        {
            if (profile != null)
            {
                profile.Name = textBoxNewSettingName.Text;
                profile.Angle = (double)mCustomUpDownAngle.Value;
                profile.Size = (double)mCustomUpDownSize.Value;
                profile.DistToPrep = (double)mCustomUpDownDistToPrep.Value;
                profile.GroupSize = (uint)mCustomUpDownGroupSize.Value;
                profile.HonourPontics = checkBoxPontics.Checked;
                profile.CutDepthPercentage = (int)mCustomUpDownCutDepth.Value;
                profile.CutSafetyDistToPart = (double)mCustomUpDownCutSafetyDist.Value;
                profile.Mat = IsValidMaterialSelected ? mMaterials[comboBoxMaterials.SelectedIndex] : null;
            }
        }

        /// <summary>
        /// Copies the same nine properties that the other overload writes; nothing happens when
        /// either argument is null.
        /// </summary>
        private void SetConnectorValues(ConnectorProfile from, ConnectorProfile to)
        {
            if (from == null || to == null)
                return;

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

        /// <summary>
        /// Builds a profile from the current control values as a snapshot, then takes it back out
        /// of the set it was created in, so only the returned object keeps it.
        /// </summary>
        protected override object GetBackupObject()
        {
            ConnectorProfileSet connectorProfileSet = new ConnectorProfileSet();
            ConnectorProfile connectorProfile = connectorProfileSet.CreateNewConnectorProfile(textBoxNewSettingName.Text, (double)mCustomUpDownAngle.Value, (double)mCustomUpDownSize.Value, (double)mCustomUpDownDistToPrep.Value, (int)mCustomUpDownGroupSize.Value, checkBoxPontics.Checked, IsValidMaterialSelected ? mMaterials[comboBoxMaterials.SelectedIndex] : null, (int)mCustomUpDownCutDepth.Value, (double)mCustomUpDownCutSafetyDist.Value, false);
            connectorProfileSet.RemoveConnectorProfile(connectorProfile);

            return connectorProfile;
        }

        /// <summary>
        /// The values come from mEditedObjectBackup, not from obj; both must be connector profiles,
        /// or nothing is changed.
        /// </summary>
        protected override void ResetDataFromBackupObject(object obj)
        {
            if (obj == null || mEditedObjectBackup == null)
                return;

            ConnectorProfile backupObject = mEditedObjectBackup as ConnectorProfile;
            if (backupObject == null)
                return; // cannot convert data

            ConnectorProfile objToBeReset = obj as ConnectorProfile;
            if (objToBeReset == null)
                return; // cannot convert data

            SetConnectorValues(backupObject, objToBeReset);
        }

        protected override bool EditSelectedObject()
        {
            // can update the operation values with this method, except bDefault; don't want to call Save before close
            if (base.EditSelectedObject() && mEditedObject != null)
            {
                // The profile is changed in place, so the nine old values are kept first for a
                // rollback.
                ConnectorProfile prof = mEditedObject.ItemObject as ConnectorProfile;

                //save old data for rollback if needed
                string name = prof.Name;
                double angle = prof.Angle;
                double size = prof.Size;
                double distToPrep = prof.DistToPrep;
                uint groupSize = prof.GroupSize;
                bool bPontics = prof.HonourPontics;
                int cutDepth = prof.CutDepthPercentage;
                double cutSafety = prof.CutSafetyDistToPart;

                Material oldMat = prof.Mat;

                SetConnectorValues(prof);

                ConnectorProfileSet profileSet = new ConnectorProfileSet();
                try
                {
                  profileSet.SaveAll();
                }
                catch (Exception e)
                {
                    // If saving fails, all nine values are put back on the same object, and the
                    // list is reloaded with that profile selected again.
                    valneVex.Globals.ShowMessageBox(e.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Error);
                    prof.Name = name;
                    prof.Angle = angle;
                    prof.Size = size;
                    prof.DistToPrep = distToPrep;
                    prof.GroupSize = groupSize;
                    prof.HonourPontics = bPontics;
                    prof.CutDepthPercentage = cutDepth;
                    prof.CutSafetyDistToPart = cutSafety;
                    prof.Mat = oldMat;

                    GetProfiles(); // sets instance to previous fmSettings selects the first fmSettings
                    SelectItem(prof);
                    return false;
                }
                GetProfiles();
                SelectItem(prof);

                return true;
            }
            return false;
        }

        /// <summary>
        /// The copy is built from the control values, which show the selected profile, under
        /// copyName. Unlike create, it is allowed to have no material.
        /// </summary>
        protected override bool CopySelectedObject(string copyName)
        {
            // can copy only if exactly one profile is selected
            if (profileOLV.SelectedIndices.Count == 1)
            {
                ConnectorProfileSet profileSet = new ConnectorProfileSet();
                ConnectorProfile conProf = profileSet.CreateNewConnectorProfile(copyName, (double)mCustomUpDownAngle.Value, (double)mCustomUpDownSize.Value, (double)mCustomUpDownDistToPrep.Value, (int)mCustomUpDownGroupSize.Value, checkBoxPontics.Checked, IsValidMaterialSelected ? mMaterials[comboBoxMaterials.SelectedIndex] : null, (int)mCustomUpDownCutDepth.Value, (double)mCustomUpDownCutSafetyDist.Value, false);

                try
                {
                    profileSet.SaveAll();
                }
                catch (Exception e)
                {
                    valneVex.Globals.ShowMessageBox(e.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Error);
                    // Removes the unsaved copy so that a failed copy leaves no entry behind.
                    profileSet.RemoveConnectorProfile(conProf);

                    GetProfiles(); // sets instance to previous fmSettings selects the first fmSettings
                    return false;
                }
            
                GetProfiles();
                SelectItem(conProf);

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Sets the message only for a connector profile; for any other object, locStrMsg is left
        /// as it was passed in.
        /// </summary>
        protected override void DeleteGetWarningMessagesSingle(ref LocString locStrMsg, Object obj)
        {
            ConnectorProfile profile = obj as ConnectorProfile;

            if (profile != null)
            {
                locStrMsg = new LocString("Form_Settings_Connector_DeleteProfile", string.Format("Delete the connector profile {0} ?", profile.Name));
                locStrMsg.InsertParameter("p1", profile.Name);
            }
        }
        protected override void DeleteGetWarningMessagesMultiple(ref LocString locStrMsg)
        {
            locStrMsg = new LocString("Form_Settings_Connector_DeleteProfiles", "Delete all selected connector profiles?");
        }

        /// <summary>
        /// Removes the profile only from conProfileSet in memory; it is not written until
        /// DeleteSaveToDatabase calls SaveAll on the same instance.
        /// </summary>
        protected override bool DeleteSingleObject(Object obj)
        {
            ConnectorProfile profile = obj as ConnectorProfile;

            if (profile != null && conProfileSet != null)
            {
                conProfileSet.RemoveConnectorProfile(profile);
                return true;
            }

            return false;
        }

        protected override void DeleteSaveToDatabase()
        {
            if (conProfileSet != null)
                conProfileSet.SaveAll();
        }

        /// <summary>
        /// Reloading also replaces conProfileSet with a newly loaded set.
        /// </summary>
        protected override void DeleteDoneUpdateList()
        {
            GetProfiles();
        }

        /// <summary>
        /// Puts the profile back into conProfileSet; nothing happens if it is not a connector
        /// profile or if the set is null.
        /// </summary>
        protected override void DeleteAddToDatabase(Object obj)
        {
            ConnectorProfile profile = obj as ConnectorProfile;

            if (profile != null && conProfileSet != null)
                conProfileSet.AddConnectorProfile(profile);
        }
        #endregion
    }
}
