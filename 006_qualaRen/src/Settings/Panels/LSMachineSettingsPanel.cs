/*
 * Shows every LS machine type in a profile list, and shows the selected machine's properties in an
 * embedded property grid. Once InitializeData supplies a model, GetMachines fills the list from
 * LSMachineTypeSet. Selecting exactly one item loads that machine's properties record, creating
 * and saving one if none exists, and shows it read-only. StartEdit opens a transaction on the
 * selected machine's properties, EditSelectedObject saves and commits it, and EndEdit and
 * CloseDown roll it back. Each of these steps builds a fresh LSMachineTypePropertiesSet and looks
 * the properties up again by machine instead of keeping the record in a field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using valneVex;
using valneVex.AppLogic;
using valneVex.Components;
using valneVex.Settings.Panels;

using Sylenix.Utils;
using Sylenix.Dental;

using InfoBox;

namespace qualaRen.Settings.Panels
{
    public class LSMachineSettingsPanel : SettingsBasePanel
    {
        private string mDefaultMachineName = "";

        /// <summary>
        /// Set by InitializeData; while it is null, GetMachines leaves the list empty.
        /// </summary>
        private DomainModel mModel          = null;

        private bool mDisableChkDefault     = false;

        /// <summary>
        /// Disposed and set to null by CloseDown, so every later use checks it for null first.
        /// </summary>
        private PropertyGridPanelFMDentalProp mPropertyGridPanel = null;

        public LSMachineSettingsPanel()
        {
            InitializeComponent();
            Globals.SetLabelFont(this);

            // mModel is still null here, because InitializeData is only called after construction.
            mPropertyGridPanel = new PropertyGridPanelFMDentalProp(null, mModel, false, false);
            mPropertyGridPanel.Dock = DockStyle.Fill;
            CustomTableLayoutPanelData.Controls.Add(mPropertyGridPanel, 0, 0);

            mCanEditName = false;
            // Adds ten standard row heights to the basis size to make room for the property grid.
            mBasisSize.Height += (Globals.StandardCustomTableLayoutPanelRowHeight * 10);

            InitializeDataControl(groupBoxData);
            // The panel offers no create, delete, reset, import, export or print actions, only
            // selection and editing of existing machine types.
            SetNoCreateDelete();
            HideResetButton();
            HideImportButton();
            HideExportButton();
            HidePrintButton();

            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public void InitializeData(DomainModel model)
        {
            mModel = model;
            GetMachines();
        }

		/// <summary>
		/// Clears the list before anything else, so repeated calls such as the one after a
		/// successful edit rebuild it instead of appending duplicates. Array.Sort uses the machine
		/// type's own IComparable ordering; if that is missing it throws InvalidOperationException,
		/// which the catch below reports. Null entries are skipped. An empty or null result calls
		/// SetSelectedObjectData so the data area matches the empty selection.
		/// </summary>
		void GetMachines()
		{
			if (profileOLV == null)
				return;

			profileOLV.ClearObjects();

			if (mModel == null)
				return;

			try
			{
                LSMachineType[] types = LSMachineTypeSet.GetAll();
                if ((types != null) && (types.Length > 0))
                {
                    Array.Sort(types);
                    foreach (LSMachineType machine in types)
                    {
                        if (machine != null)
                            profileOLV.AddObject(new ProfileItem(machine, machine.Name));
                    }
                    UpdateOLVSize();
                }
                else
                    SetSelectedObjectData();
			}
			catch (Exception ex)
			{
				// Any exception while loading is only reported, and the list keeps whatever items
				// were added before the failure.
				LocString locRightsMessageBoxTitle = new LocString("Msg_Title_Error", "Error");
				Globals.ShowMessageBox(ex.Message, locRightsMessageBoxTitle.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);
			}
		}

        /// <summary>
        /// Loads the properties of the single selected machine into the grid and sets whether the
        /// edit button is enabled. It returns false only when the base class rejects the selection;
        /// otherwise it returns true, even when nothing is selected.
        /// </summary>
        protected override bool SetSelectedObjectData()
        {
            bool ret = base.SetSelectedObjectData();
            if (!ret)
                return false;

            if (IsExactlyOneValidItemSelected())
            {
                LSMachineType machine = null;
                // machine stays null unless the selection is a ProfileItem that wraps an
                // LSMachineType.
                if ((profileOLV != null) &&
                    (profileOLV.SelectedObject != null) &&
                    (profileOLV.SelectedObject is ProfileItem) &&
                    ((profileOLV.SelectedObject as ProfileItem).ItemObject != null))
                {
                    machine = (profileOLV.SelectedObject as ProfileItem).ItemObject as LSMachineType;
                }
                LSMachineTypePropertiesSet props = new LSMachineTypePropertiesSet();
                LSMachineTypeProperties properties = props.GetLSMachineTypeProperties(machine);

                // With no stored properties record, one is created for the machine and saved at
                // once. If saving fails, the new record is removed from the set again, but the
                // local object is still passed to the grid below.
                if (properties == null)
                {
                    properties = new LSMachineTypeProperties(machine);
                    props.Add(properties);
                    try
                    {
                        props.SaveChanges();
                    }
                    catch (Exception ex)
                    {
						Globals.ShowMessageBox(ex.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Error);
                        props.Remove(properties);
                    }
                }
                if (properties != null)
                {
                    if (mPropertyGridPanel != null)
                        mPropertyGridPanel.SetProperties(properties);

                    // The grid starts read-only and only becomes editable through the edit flow.
                    SetControlEditable(groupBoxData, false);
                }
                // The edit button is enabled only while exactly one valid item is selected.
                if (mToolBar != null)
                    mToolBar.EnableEditButton(true);
            }
            else
            {
                if (mToolBar != null)
                    mToolBar.EnableEditButton(false);
            }

            return true;
        }

        protected override void ShowClearedObjectData()
        {
            base.ShowClearedObjectData();
            if (mPropertyGridPanel != null)
                mPropertyGridPanel.SetProperties(null);
        }

        /// <summary>
        /// After the base class accepts the edit, saves the machine's properties. If saving fails,
        /// the transaction is rolled back and the method returns false. On success it commits,
        /// rebuilds the list and reselects the machine by name, because GetMachines replaced every
        /// list item.
        /// </summary>
        protected override bool EditSelectedObject()
        {
            if (base.EditSelectedObject())
            {
                if (mEditedObject != null)
                {
                    // Each exit path below calls ResumeLayout to match this call.
                    SuspendLayout();

                    LSMachineType machine = mEditedObject.ItemObject as LSMachineType;
                    if (machine != null)
                    {
                        LSMachineTypePropertiesSet props = new LSMachineTypePropertiesSet();
                        LSMachineTypeProperties properties = props.GetLSMachineTypeProperties(machine);

                        try
                        {
                            props.SaveChanges();
                        }
                        catch (Exception ex)
                        {
						    Globals.ShowMessageBox(ex.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Error);
                            if (properties != null)
                                properties.RollbackTransaction();
                            ResumeLayout();
                            return false;
                        }
                        if (properties != null)
                            properties.CommitTransaction();

                        GetMachines();
                        if (machine != null)
                            SelectFirstItemWithName(machine.Name);
                    }


                    ResumeLayout();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Call when the panel closes. Any transaction still open for the selected machine, or else
        /// for the edited one, is rolled back so uncommitted property changes are discarded. The
        /// grid is then disposed, so the panel must not show properties afterwards.
        /// </summary>
        public void CloseDown()
        {
            if (((profileOLV != null) && (profileOLV.SelectedIndices.Count == 1)) || (mEditedObject != null))
            {
                LSMachineType machine = null;
                if ((profileOLV.SelectedObject != null) &&
                    (profileOLV.SelectedObject is ProfileItem) &&
                    ((profileOLV.SelectedObject as ProfileItem).ItemObject != null))
                {
                    machine = (profileOLV.SelectedObject as ProfileItem).ItemObject as LSMachineType;
                }
                else if ((mEditedObject != null) &&
                    (mEditedObject.ItemObject != null))
                {
                    machine = mEditedObject.ItemObject as LSMachineType;
                }

                if (machine != null)
                {
                    LSMachineTypePropertiesSet props = new LSMachineTypePropertiesSet();
                    LSMachineTypeProperties properties = props.GetLSMachineTypeProperties(machine);
                    if (properties != null)
                        properties.RollbackTransaction();
                }
            }
            if (mPropertyGridPanel != null)
            {
                mPropertyGridPanel.Dispose();
                mPropertyGridPanel = null;
            }
        }

        /// <summary>
        /// Opens a transaction on the properties of the selected machine, or else the edited
        /// machine, so that a later rollback can undo changes made in the grid. Window repainting
        /// is locked during the work, and the finally block always unlocks it, even if an exception
        /// is thrown.
        /// </summary>
        protected override void StartEdit()
        {
            try
            {
                Globals.LockWindowUpdate(Handle);

                if (((profileOLV != null) && (profileOLV.SelectedIndices.Count == 1)) || (mEditedObject != null))
                {
                    LSMachineType machine = null;
                    if ((profileOLV.SelectedObject != null) &&
                        (profileOLV.SelectedObject is ProfileItem) &&
                        ((profileOLV.SelectedObject as ProfileItem).ItemObject != null))
                    {
                        machine = (profileOLV.SelectedObject as ProfileItem).ItemObject as LSMachineType;
                    }
                    else if ((mEditedObject != null) &&
                        (mEditedObject.ItemObject != null))
                    {
                        machine = mEditedObject.ItemObject as LSMachineType;
                    }

                    if (machine != null)
                    {
                        LSMachineTypePropertiesSet props = new LSMachineTypePropertiesSet();
                        LSMachineTypeProperties properties = props.GetLSMachineTypeProperties(machine);
                        if (properties != null)
                            properties.StartTransaction();
                     }
                }
            }
            finally
            {
                Globals.LockWindowUpdate(IntPtr.Zero);
            }
        }

        /// <summary>
        /// Rolls back the properties transaction of the selected or edited machine, so any change
        /// not already committed by EditSelectedObject is discarded. Like StartEdit, it locks
        /// repainting and always unlocks it in the finally block.
        /// </summary>
        protected override void EndEdit()
        {
            try
            {
                Globals.LockWindowUpdate(Handle);

                if (((profileOLV != null) && (profileOLV.SelectedIndices.Count == 1)) || (mEditedObject != null))
                {
                    LSMachineType machine = null;
                    if ((profileOLV.SelectedObject != null) &&
                        (profileOLV.SelectedObject is ProfileItem) &&
                        ((profileOLV.SelectedObject as ProfileItem).ItemObject != null))
                    {
                        machine = (profileOLV.SelectedObject as ProfileItem).ItemObject as LSMachineType;
                    }
                    else if ((mEditedObject != null) &&
                        (mEditedObject.ItemObject != null))
                    {
                        machine = mEditedObject.ItemObject as LSMachineType;
                    }

                    if (machine != null)
                    {
                        LSMachineTypePropertiesSet props = new LSMachineTypePropertiesSet();
                        LSMachineTypeProperties properties = props.GetLSMachineTypeProperties(machine);
                        if (properties != null)
                            properties.RollbackTransaction();
                     }
                }

                // Shrinking and restoring the width by one pixel forces a resize and relayout, so
                // the controls redraw for the new edit state.
                Width -= 1;
                Width += 1;
            }
            finally
            {
                Globals.LockWindowUpdate(IntPtr.Zero);
            }
        }

        #region Base Members Overrides



        /// <summary>
        /// Releases only the designer components; the property grid is released by CloseDown.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.CustomTableLayoutPanelContent = new CustomTableLayoutPanel();
            this.groupBoxData = new GroupBox();
            this.CustomTableLayoutPanelData = new CustomTableLayoutPanel();
            this.panelContent.SuspendLayout();
            this.CustomTableLayoutPanelContent.SuspendLayout();
            this.groupBoxData.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.CustomTableLayoutPanelContent);
            // 
            // CustomTableLayoutPanelContent
            // 
            this.CustomTableLayoutPanelContent.ColumnCount = 1;
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.Controls.Add(this.groupBoxData, 0, 0);
            this.CustomTableLayoutPanelContent.Dock = DockStyle.Fill;
            this.CustomTableLayoutPanelContent.Location = new Point(0, 0);
            this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
            this.CustomTableLayoutPanelContent.RowCount = 1;
            this.CustomTableLayoutPanelContent.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.TabIndex = 2;
            // 
			// groupBoxData
			// 
			this.groupBoxData.Controls.Add(this.CustomTableLayoutPanelData);
			this.groupBoxData.Dock = DockStyle.Fill;
			this.groupBoxData.Name           = "groupBoxData";
			this.groupBoxData.TabIndex       = 4;
			this.groupBoxData.TabStop        = false;
			this.groupBoxData.Tag            = "General_Data";
			this.groupBoxData.Text           = "Data";
            // 
            // CustomTableLayoutPanelData
            // 
			this.CustomTableLayoutPanelData.ColumnCount      = 1;
			this.CustomTableLayoutPanelData.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.CustomTableLayoutPanelData.Dock             = DockStyle.Fill;
			this.CustomTableLayoutPanelData.Name             = "CustomTableLayoutPanelData";
			this.CustomTableLayoutPanelData.RowCount         = 1;
			this.CustomTableLayoutPanelData.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.CustomTableLayoutPanelData.TabIndex         = 0;


            // 
            // MachineSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode       = System.Windows.Forms.AutoScaleMode.Font;
            this.Name                = "MachineSettingsPanel";
            this.panelContent.ResumeLayout(false);
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            this.CustomTableLayoutPanelContent.PerformLayout();
            this.groupBoxData.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private IContainer components           = null;
        private CustomTableLayoutPanel CustomTableLayoutPanelContent;
        private System.Windows.Forms.GroupBox groupBoxData;
        private CustomTableLayoutPanel CustomTableLayoutPanelData;

        #endregion

        #endregion
    }
}
