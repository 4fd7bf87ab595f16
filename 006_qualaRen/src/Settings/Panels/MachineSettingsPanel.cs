/*
 * Lists the machine tools in the profile list inherited from the settings base panel, shows the
 * selected tool's properties in an embedded property grid, and lets the user mark one tool as the
 * default machine, which is stored under the "defaultmachine" app global. InitializeData supplies
 * the model and fills the list through GetMachines, and each selection is shown through
 * SetSelectedObjectData, which loads or creates that tool's MachinetoolProperties. StartEdit opens
 * a transaction on those properties, EditSelectedObject saves and commits it and reloads the list,
 * and EndEdit and CloseDown roll it back. The mDisableChkDefault flag is raised around every
 * change the code makes to the checkbox, so that only user clicks rewrite the stored default.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

using Sylenix.Dental;
using Sylenix.Utils;
using valneVex;
using valneVex.Components;
using valneVex.AppLogic;
using WeifenLuo.WinFormsUI.Docking;
using Sylenix.Graphics;
using valneVex.Settings.Panels;
using landaRex;
using Color = System.Drawing.Color;

namespace qualaRen.Settings.Panels
{
    public partial class MachineSettingsPanel : SettingsBasePanel
    {
        /// <summary>
        /// Only tested for null in GetMachines, so the list stays empty until InitializeData
        /// supplies a model; the machines themselves are read from MachinetoolSet, not from this
        /// model.
        /// </summary>
        private Sylenix.Dental.DomainModel mModel = null; //only set if model has changed

        /// <summary>
        /// Name of the default machine, compared by exact string equality with Machinetool.Name; an
        /// empty string means no default is set.
        /// </summary>
        private string mDefaultMachineName = "";
        /// <summary>
        /// While true, checkbox_CheckedChanged ignores the event, so setting Checked from code does
        /// not overwrite mDefaultMachineName or the app global.
        /// </summary>
        private bool mDisableChkDefault = false;

        PropertyGridPanelMachinetoolProp mPropertyGridPanel;
        public MachineSettingsPanel() 
        {
            InitializeComponent();
            Globals.SetLabelFont(this);

            // Created without an object; InsertProperties fills it later. It goes into the single
            // cell of the data table, which the designer leaves empty.
            mPropertyGridPanel = new PropertyGridPanelMachinetoolProp(null, false);
            mPropertyGridPanel.Dock = DockStyle.Fill;
            this.CustomTableLayoutPanelData.Controls.Add(mPropertyGridPanel, 0, 0);

            mCanEditName = false;
            // Adds ten standard rows to the base height; with a row height of 20 this adds 200
            // pixels.
            this.mBasisSize.Height = this.mBasisSize.Height + Globals.StandardCustomTableLayoutPanelRowHeight * 10; //10 rows
            // Must run after InitializeComponent, because it sets the Enabled state of the
            // checkbox that the designer creates.
            LoadSettings();

            this.InitializeDataControl(this.groupBoxData);

            // Called unconditionally, so creating and deleting stay disabled even when
            // LoadSettings finds "machineCreateDel" set to true.
            this.SetNoCreateDelete();
            this.HideResetButton();
            this.HideImportButton();
            this.HideExportButton();
            this.HidePrintButton();
            // Double buffering with all painting in WM_PAINT reduces flicker when the list and
            // grid are redrawn.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
        }



        /// <summary>
        /// The constructor never fills the list, so this must be called before any machines appear.
        /// </summary>
        public void InitializeData(Sylenix.Dental.DomainModel model)
        {
            mModel = model;
            GetMachines();
        }

        /// <summary>
        /// Skipped entirely when AppGlobals.Instance() returns null, which leaves editing allowed,
        /// the checkbox enabled and no default name. The casts require these keys to hold a bool or
        /// a string.
        /// </summary>
        private void LoadSettings()
        {
            if (AppGlobals.Instance() != null)
            {
                bool tmp = (bool)AppGlobals.Instance().GetValue("machineEdit");
                if (!tmp) //don't allow edit of machines
                    SetNoEdit();

                tmp = (bool)AppGlobals.Instance().GetValue("machineCreateDel");
                if (!tmp) //don't allow create/delete of machines
                    SetNoCreateDelete();

                tmp = (bool)AppGlobals.Instance().GetValue("machineEditDefault");
                checkBoxDefaultMachine.Enabled = tmp;

                mDefaultMachineName = (string)AppGlobals.Instance().GetValue("defaultmachine");

            }
        }

        /// <summary>
        /// Rebuilds the list from scratch and selects a row. With tools [M1, M2] and default "M2",
        /// M2 is selected and the box is checked. With default "" or "M9", row 0 is selected and
        /// the box is unchecked. Null entries are skipped, and any exception is shown in an error
        /// box instead of being thrown.
        /// </summary>
        private void GetMachines()
        {
            if (profileOLV == null)
                return;

            profileOLV.ClearObjects();

            if (mModel == null)
                return;
            try
            {
                Machinetool[] collection = MachinetoolSet.GetMachinetools();
                if (collection != null && collection.Length > 0)
                {
                    // Sorts by the Machinetool comparison, which fixes which tool ends up at index
                    // 0 when there is no default.
                    Array.Sort(collection);
                    foreach (Machinetool pt in collection)
                        if (pt != null)
                            profileOLV.AddObject(new GenericSettingsBasePanel.ProfileItem(pt, pt.Name, Color.Black, FontStyle.Regular, null));

                    // Without this flag, unchecking the box because the stored default "M9" is not
                    // in the list could write "" back to the global and erase it.
                    this.mDisableChkDefault = true;
                    if (mDefaultMachineName != "" && ContainsItemName(mDefaultMachineName))
                    {
                        SelectFirstItemWithName(mDefaultMachineName);
                        if (checkBoxDefaultMachine != null)
                            checkBoxDefaultMachine.Checked = true;
                    }
                    else
                    {
                        profileOLV.SelectedIndex = 0;
                        profileOLV.EnsureVisible(0);
                        if (checkBoxDefaultMachine != null)
                            checkBoxDefaultMachine.Checked = false;
                    }

                    UpdateOLVSize();

                    this.mDisableChkDefault = false;
                }
                else
                    SetSelectedObjectData();
            }
            catch (Exception exc)
            {
                LocString ls = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(exc.Message, ls.GetString(), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
            }
        }


        /// <summary>
        /// Returns false when the base rejects the selection or when the selected item holds no
        /// Machinetool. It returns true otherwise, including when zero or several rows are
        /// selected, where it only disables editing and the checkbox.
        /// </summary>
        protected override bool SetSelectedObjectData()
        {
            if (!base.SetSelectedObjectData())
                return false;

            if (IsExactlyOneValidItemSelected())
            {
                Machinetool materialMachinetool = null;

                if (profileOLV != null
                    && profileOLV.SelectedObject != null
                    && profileOLV.SelectedObject is GenericSettingsBasePanel.ProfileItem
                    && (profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject != null)
                {
                    materialMachinetool = (profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject as Machinetool;
                }

                if (materialMachinetool == null) //Update materialMachines
                {
                    this.mPropertyGridPanel?.InsertProperties((MachinetoolProperties)null);
                    return false;
                }
                else
                {
                    // Properties are looked up for each machine. If none exist, a record is
                    // created and saved at once; if the save fails, it is removed from the set
                    // again and the default checkbox is cleared.
                    MachinetoolPropertiesSet machinetoolPropertySet = new MachinetoolPropertiesSet();
                    MachinetoolProperties mMachinetoolProp = machinetoolPropertySet.GetMachinetoolProperties(materialMachinetool);
                    if (mMachinetoolProp == null)//not been created, try to create it here
                    {
                        mMachinetoolProp = new MachinetoolProperties(materialMachinetool);
                        machinetoolPropertySet.Add(mMachinetoolProp);
                        try
                        {
                            machinetoolPropertySet.SaveChanges();
                        }
                        catch (Exception exc)
                        {
                            Globals.ShowMessageBox(exc.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                            machinetoolPropertySet.Remove(mMachinetoolProp);

                            mDisableChkDefault = true;
                            if (this.checkBoxDefaultMachine != null)
                                this.checkBoxDefaultMachine.Checked = false;
                            mDisableChkDefault = false;
                        }
                    }
                    // The group box is locked after the grid is filled, so the panel's own data
                    // fields stay read-only while the grid shows the tool's values.
                    if (mMachinetoolProp != null)
                    {
                        this.mPropertyGridPanel?.InsertProperties(mMachinetoolProp);
                        SetControlEditable(groupBoxData, false); //Name cannot be changed
                    }

                    if (this.mToolBar != null)
                        this.mToolBar.EnableEditButton(true);

                    // Re-enabled for a single valid selection only when "machineEditDefault"
                    // allows it.
                    if (checkBoxDefaultMachine != null)
                        checkBoxDefaultMachine.Enabled = AppGlobals.Instance() == null || (bool)AppGlobals.Instance().GetValue("machineEditDefault");

                    // The checkbox reflects whether the selected tool's name equals the stored
                    // default. For example, selecting M1 while the default is "M2" unchecks it
                    // without clearing "M2".
                    mDisableChkDefault = true;
                    if (materialMachinetool != null && checkBoxDefaultMachine != null && mDefaultMachineName != "" && materialMachinetool.Name == mDefaultMachineName)
                        checkBoxDefaultMachine.Checked = true;
                    else
                        checkBoxDefaultMachine.Checked = false;
                    mDisableChkDefault = false;

                }

            }
            else
            {
                if (this.mToolBar != null)
                    this.mToolBar.EnableEditButton(false);
                if (checkBoxDefaultMachine != null)
                    checkBoxDefaultMachine.Enabled = false;
            }

            return true;
        }

        /// <summary>
        /// Empties the grid and unchecks the box, with the flag raised so the stored default
        /// survives the clearing.
        /// </summary>
        protected override void ShowClearedObjectData()
        {
            base.ShowClearedObjectData();
            this.mPropertyGridPanel?.InsertProperties((MachinetoolProperties)null);
            if (this.checkBoxDefaultMachine != null)
            {
                mDisableChkDefault = true;
                this.checkBoxDefaultMachine.Checked = false;
                mDisableChkDefault = false;
            }
        }

        /// <summary>
        /// When checked with exactly one row selected, stores that row's machine name, or "" if the
        /// row holds no Machinetool. When unchecked, it clears the name. Checking with zero or
        /// several rows selected keeps the old name but still rewrites it.
        /// </summary>
        private void checkBoxDefaultMachine_CheckedChanged(object sender, EventArgs e)
        {
            if (!mDisableChkDefault)
            {
                if (this.checkBoxDefaultMachine != null && checkBoxDefaultMachine.Checked)
                {
                    if (this.profileOLV != null && this.profileOLV.SelectedIndices.Count == 1)
                    {
                        Machinetool matMT = null;

                        if (profileOLV != null
                            && profileOLV.SelectedObject != null
                            && profileOLV.SelectedObject is GenericSettingsBasePanel.ProfileItem
                            && (profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject != null)
                        {
                            matMT = (profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject as Machinetool;
                        }

                        mDefaultMachineName = (matMT != null) ? matMT.Name : "";
                    }
                }
                else
                    mDefaultMachineName = "";
                // The global is written on every handled change; there is no separate save step
                // for the default.
                AppGlobals.Instance().SetValue("defaultmachine", mDefaultMachineName);
            }
        }

        /// <summary>
        /// Completes the edit opened by StartEdit. It saves the property set, then commits the
        /// transaction, or rolls it back and returns false if the save throws. Returns false
        /// without doing anything if the base refuses or nothing is being edited.
        /// </summary>
        protected override bool EditSelectedObject()
        {
            if (base.EditSelectedObject() && mEditedObject != null)
            {
                // Every return path after this point calls ResumeLayout, which keeps the suspend
                // and resume calls paired.
                SuspendLayout();
                Machinetool materialMachinetool = mEditedObject.ItemObject as Machinetool;
                if (materialMachinetool != null) //Update materialMachines
                {
                    MachinetoolPropertiesSet machinetoolPropertySet = new MachinetoolPropertiesSet();
                    MachinetoolProperties mMachinetoolProp = machinetoolPropertySet.GetMachinetoolProperties(materialMachinetool);
                    try
                    {
                        machinetoolPropertySet.SaveChanges();
                    }
                    catch (Exception exc)
                    {
                        Globals.ShowMessageBox(exc.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                        if (mMachinetoolProp != null)
                            mMachinetoolProp.RollbackTransaction();
                        ResumeLayout();
                        return false;
                    }
                    if (mMachinetoolProp != null)
                        mMachinetoolProp.CommitTransaction();

                    // GetMachines reselects the default machine, or row 0 if there is none, so the
                    // edited tool is selected again by name afterwards; with equal names the first
                    // match wins.
                    GetMachines();
                    if (materialMachinetool != null)
                        SelectFirstItemWithName(materialMachinetool.Name);
                }

                ResumeLayout();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Declared with new, so it runs only when called through a MachineSettingsPanel reference,
        /// and it does not call the base CloseDown. It rolls back any open transaction on the
        /// selected tool's properties, or on the edited object's if no list row holds a tool, and
        /// then disposes the grid. After that, the ?. calls on mPropertyGridPanel do nothing.
        /// </summary>
        public new void CloseDown()
        {
            if ((this.profileOLV != null && this.profileOLV.SelectedIndices.Count == 1 ) || mEditedObject != null)
            {
                Machinetool materialMachinetool = null;

                if (profileOLV.SelectedObject != null
                    && profileOLV.SelectedObject is GenericSettingsBasePanel.ProfileItem
                    && (profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject != null)
                {
                    materialMachinetool = (profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject as Machinetool;
                }
                else
                    if (mEditedObject != null && mEditedObject.ItemObject != null)
                        materialMachinetool = mEditedObject.ItemObject as Machinetool;


                if (materialMachinetool != null) //Update materialMachines
                {
                    MachinetoolPropertiesSet machinetoolPropertySet = new MachinetoolPropertiesSet();
                    MachinetoolProperties mMachinetoolProp = machinetoolPropertySet.GetMachinetoolProperties(materialMachinetool);
                    if (mMachinetoolProp != null)
                        mMachinetoolProp.RollbackTransaction();
                }
            }

            this.mPropertyGridPanel?.Dispose();
            this.mPropertyGridPanel = null;
        }


        /// <summary>
        /// Opens a transaction on the properties of the selected tool, or of the edited object when
        /// no list row holds one, so that EditSelectedObject can commit grid changes and EndEdit or
        /// CloseDown can discard them.
        /// </summary>
        protected override void StartEdit()
        {
            try
            {
                // Window repainting is frozen during the change and always released in finally by
                // passing IntPtr.Zero, even if the body throws.
                Globals.LockWindowUpdate(this.Handle);
                if ((this.profileOLV != null && this.profileOLV.SelectedIndices.Count == 1) || mEditedObject != null)
                {
                    Machinetool materialMachinetool = null;

                    if (profileOLV.SelectedObject != null
                        && profileOLV.SelectedObject is GenericSettingsBasePanel.ProfileItem
                        && (profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject != null)
                    {
                        materialMachinetool = (profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject as Machinetool;
                    }
                    else
                        if (mEditedObject != null && mEditedObject.ItemObject != null)
                            materialMachinetool = mEditedObject.ItemObject as Machinetool;


                    if (materialMachinetool != null) //Update materialMachines
                    {
                        MachinetoolPropertiesSet machinetoolPropertySet = new MachinetoolPropertiesSet();
                        MachinetoolProperties mMachinetoolProp = machinetoolPropertySet.GetMachinetoolProperties(materialMachinetool);
                        if (mMachinetoolProp != null)
                            mMachinetoolProp.StartTransaction();
                    }
                }
            }
            finally
            {
                Globals.LockWindowUpdate(IntPtr.Zero);
            }

        }
        /// <summary>
        /// Discards uncommitted grid changes by rolling back the transaction on the same tool that
        /// StartEdit would choose.
        /// </summary>
        protected override void EndEdit()
        {
            try
            {
                Globals.LockWindowUpdate(this.Handle);
                if ((this.profileOLV != null && this.profileOLV.SelectedIndices.Count == 1) || mEditedObject != null)
                {
                    Machinetool materialMachinetool = null;

                    if (profileOLV.SelectedObject != null
                        && profileOLV.SelectedObject is GenericSettingsBasePanel.ProfileItem
                        && (profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject != null)
                    {
                        materialMachinetool = (profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject as Machinetool;
                    }
                    else
                        if (mEditedObject != null && mEditedObject.ItemObject != null)
                            materialMachinetool = mEditedObject.ItemObject as Machinetool;


                    if (materialMachinetool != null) //Update materialMachines
                    {
                        MachinetoolPropertiesSet machinetoolPropertySet = new MachinetoolPropertiesSet();
                        MachinetoolProperties mMachinetoolProp = machinetoolPropertySet.GetMachinetoolProperties(materialMachinetool);
                        if (mMachinetoolProp != null)
                            mMachinetoolProp.RollbackTransaction();
                    }
                }
                // Shrinking the width by one pixel and restoring it forces a resize and layout
                // pass, while the window lock hides the flicker.
                this.Width = this.Width - 1;
                this.Width = this.Width + 1;
            }
            finally
            {
                Globals.LockWindowUpdate(IntPtr.Zero);
            }
        }
    }
}
