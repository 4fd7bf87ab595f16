/*
 * Provides the base settings panel: a list of ProfileItem rows on the left, a name box and content
 * area on the right, and a toolbar row at the bottom. The toolbar buttons drive two flags: New
 * toggles mInNewMode, Edit toggles mInEditMode, and Apply clears whichever is set once the
 * matching virtual hook succeeds. Selection changes run from profileOLV_SelectionChanged through
 * SelectedObjectChanged and SetSelectedObjectData into TestForEmptyList, and guard flags stop each
 * step from re-entering. Derived panels register their editable controls with
 * InitializeDataControl and do the real create, edit, delete, copy and backup work by overriding
 * the empty or trivial virtual hooks. InitializeComponent creates the toolbar through
 * InitializePanelControls before the constructor measures the panel and sets up the list columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Color = System.Drawing.Color;

using landaRex;

using Sylenix.Utils;
using Sylenix.Dental;

using valneVex.Components;
using valneVex.AppLogic;
using InterfaceListView;
using InfoBox;


namespace valneVex.Settings.Panels
{
	/// <summary>
	/// Derived panels inherit the list, name box and toolbar plumbing and override the virtual
	/// hooks; most base hooks do nothing or return true.
	/// </summary>
	public class GenericSettingsBasePanel : UserControl
	{
        /// <summary>
        /// Raised with no arguments when Escape is pressed or Cancel is clicked; the panel never
        /// closes itself.
        /// </summary>
        public delegate void CloseDialog();
        public event CloseDialog CloseDialogEvent;
        /// <summary>
        /// When false, EditSelectedObject skips name validation, the name box stays disabled during
        /// edit, the list is disabled while editing, and Apply keeps mEditedObject.
        /// </summary>
        protected bool mCanEditName = true; 
        /// <summary>
        /// Toggled by buttonNew_Click and cleared by a successful Apply; while set, Ctrl+A is
        /// ignored and TestForEmptyList leaves the toolbar alone.
        /// </summary>
        protected bool mInNewMode;
        /// <summary>
        /// Toggled by ButtonEdit, which serves as both start and cancel, and cleared by a
        /// successful Apply; Dispose restores the backup if the panel is disposed while this is
        /// still set.
        /// </summary>
        protected bool mInEditMode;
        /// <summary>
        /// Set to the selected ProfileItem when an edit starts on a single row, and cleared when
        /// that edit is cancelled; it supplies the old name, the restore target and the object
        /// GetValidValue writes to.
        /// </summary>
        protected ProfileItem mEditedObject;
        /// <summary>
        /// Holds whatever GetBackupObject returned at edit start; the base class only stores and
        /// clears it, so overrides of ResetDataFromBackupObject read it back.
        /// </summary>
        protected object mEditedObjectBackup;
        /// <summary>
        /// Enabled only while creating or editing; InitializeDataControl registers it and starts it
        /// disabled.
        /// </summary>
        private Control mDataContainer;
        /// <summary>
        /// Mirrors the data container: enabled while browsing, disabled during new or edit mode and
        /// when several rows are selected.
        /// </summary>
        private Control mFilterContainer;
        /// <summary>
        /// Raised around programmatic selection changes so the selection handlers don't overwrite
        /// the name box or reload object data mid-change.
        /// </summary>
        private bool mDisableObjectNameSelect;
        protected SettingsToolBar mToolBar;
        /// <summary>
        /// Makes Dispose(bool) run its cleanup once; a second call returns at once.
        /// </summary>
        private bool mHasBeenDisposed;
        /// <summary>
        /// Chooses the delete path for multi-selection: true passes all wrapped objects to
        /// DeleteMultipleObjects in one call, false calls DeleteSingleObject once per row.
        /// </summary>
        protected bool mGetMultiDeleteObjectsBundled;
        /// <summary>
        /// Raised by SelectAllObjects while it selects every row, so SetSelectedObjectData ignores
        /// the selection events that fire in between.
        /// </summary>
        private bool isListUpdate;
        /// <summary>
        /// Re-entrancy guard for profileOLV_SelectionChanged, because the handler itself can change
        /// the selection through ButtonEdit and SelectedObjectChanged.
        /// </summary>
        private bool mSelectionChanged_Update;
        /// <summary>
        /// Backing field for AllowDragDrop; profileOLV_Dropped also checks it and ignores drops
        /// while it is false.
        /// </summary>
        private bool mAllowDragDrop;
        private System.ComponentModel.IContainer components;
#region Members Panel Size

        /// <summary>
        /// Starts at the global panel size; the constructor replaces the height with the base
        /// table's absolute height, and HideItemList subtracts the collapsed list column and name
        /// row.
        /// </summary>
        protected Size mBasisSize = new Size(Globals.SettingsPanelWidth, Globals.SettingsPanelHeight);
        /// <summary>
        /// (-1, -1) means no scaling has been seen yet; ScaleControl stores only the first factor
        /// it receives.
        /// </summary>
        private SizeF mCurrentScaleFactor = new SizeF(-1, -1);        
        /// <summary>
        /// Set by the Load handler just before OnPanelLoad, so overrides of that hook already see
        /// IsLoaded as true.
        /// </summary>
        private bool isLoaded;
#endregion Members Panel Size
        /// <summary>
        /// The order matters: InitializeComponent creates the controls and the toolbar, then the
        /// toolbar row is sized, the basis size is measured, the browse layout is applied, and only
        /// then are the list columns built on the existing profileOLV.
        /// </summary>
        public GenericSettingsBasePanel()
		{
			// Set before InitializeComponent, so the controls built there and the font-based
			// autoscaling it configures start from the system message box font.
			this.Font = SystemFonts.MessageBoxFont;
			
			InitializeComponent();
            Globals.SetLabelFont(this);
			
            // Row 2 of the base table is the bottom row (32 pixels absolute in the designer) that
            // holds the toolbar's table; it is resized to the toolbar's own height. mToolBar
            // already exists here because InitializeComponent calls InitializePanelControls.
            if (CustomTableLayoutPanelBase != null && mToolBar != null)
                CustomTableLayoutPanelBase.RowStyles[2].Height = mToolBar.ToolStripHeight;

            // Protect starts hidden for every panel; a derived panel opts in with
            // ShowProtectButton.
            if (mToolBar != null)
                mToolBar.HideProtectButton();


            #region Get Basis Size of Panel
            // IMPORTANT: 
            // Each derived panel class (subject to be embedded in FormSettings)
            // must pass the size of its outer TableLayoutPanel's client area as
            // std. panel size (basis size) -> panelStandardSize.
            // This value will be used in FormSettings for panel percentual size
            // calculation.

            if (this.Controls != null)
            {
                // Searches all descendants for the control named in the designer; only the first
                // match is used.
                Control[] foundCtrls = this.Controls.Find("CustomTableLayoutPanelBase", true);

                if (foundCtrls != null && foundCtrls.Length > 0 && foundCtrls[0] != null)
                {
                    CustomTableLayoutPanel customTableLayoutPanel = foundCtrls[0] as CustomTableLayoutPanel;
                    // Only the height is replaced; the width keeps Globals.SettingsPanelWidth. The
                    // as-cast yields null if the found control is not a CustomTableLayoutPanel,
                    // and that null is passed to the helper as is.
                    mBasisSize.Height = (int)Math.Round(ControlUtil.GetTableAbsoluteHeight(customTableLayoutPanel));
                }
            }
            #endregion Get Basis Size of Panel


            // Starts in browse mode with the name box disabled and the list enabled. SetEditLayout
            // is virtual, so a derived override runs here before the derived constructor body has
            // run.
            SetEditLayout(false);

            #region Initialize ProfileOLV
            // Needs profileOLV, which only exists after InitializeComponent has run.
            InitializeProfileOLV();
            #endregion
        }

        /// <summary>
        /// Called from inside InitializeComponent while layout is suspended. It creates the
        /// toolbar, docks its ToolStrip into cell (0,0) of the buttons table, and routes all eleven
        /// toolbar events to the virtual button handlers.
        /// </summary>
        private void InitializePanelControls()
        {
            #region Toolbar Init Part One
            // Resets the basis size to the global defaults before the constructor adjusts the
            // height.
            mBasisSize = new Size(Globals.SettingsPanelWidth, Globals.SettingsPanelHeight);


            mToolBar = new SettingsToolBar();
            mToolBar.Margin = new Padding(0);
            if (mToolBar.ToolStrip != null)
            {
                // The grip is hidden so the strip cannot be dragged out of its cell.
                mToolBar.ToolStrip.GripStyle = ToolStripGripStyle.Hidden;
                
                if (CustomTableLayoutPanelButtons != null
                    && CustomTableLayoutPanelButtons.Controls != null)
                    CustomTableLayoutPanelButtons.Controls.Add(mToolBar.ToolStrip, 0, 0);
                
                mToolBar.ToolStrip.Margin = new Padding(2);

                // Anchored to the bottom and both sides so the strip stretches with the buttons
                // row and sits at its lower edge.
                mToolBar.ToolStrip.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            }

            // The handlers are virtual, so a derived override receives the toolbar event without
            // subscribing again.
            mToolBar.NewEvent += new SettingsToolBar.New(buttonNew_Click);
            mToolBar.EditEvent += new SettingsToolBar.Edit(buttonEdit_Click);
            mToolBar.ApplyEvent += new SettingsToolBar.Apply(buttonApply_Click);
            mToolBar.DeleteEvent += new SettingsToolBar.Delete(buttonDelete_Click);
            mToolBar.CopyEvent += new SettingsToolBar.Copy(buttonCopy_Click);
            mToolBar.ResetEvent += new SettingsToolBar.Reset(buttonReset_Click);
            mToolBar.ImportEvent += new SettingsToolBar.Import(buttonImport_Click);
            mToolBar.ExportEvent += new SettingsToolBar.Export(buttonExport_Click);
            mToolBar.ProtectEvent += new SettingsToolBar.Protect(buttonProtect_Click);
            mToolBar.PrintEvent += new SettingsToolBar.Print(buttonPrint_Click);
            mToolBar.CancelEvent += new SettingsToolBar.Cancel(buttonCancel_Click);
            #endregion Toolbar Init Part One
        }


        /// <summary>
        /// Runs only if Dispose was never called; with disposing false, Dispose(bool) skips all
        /// managed cleanup.
        /// </summary>
        ~GenericSettingsBasePanel()
        {
            Dispose(false);
        }

        /// <summary>
        /// Hides Component.Dispose for calls made through this type. Both that path and the base
        /// path end in Dispose(bool), where mHasBeenDisposed turns any second call into a no-op.
        /// </summary>
        public new void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #region Scale Control
        /// <summary>
        /// Base scaling always runs; only the first factor is recorded, and later calls don't
        /// change CurrentScalingFactor.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);

            // save current scaling factor 
            if (mCurrentScaleFactor.Width == -1 && mCurrentScaleFactor.Height == -1)
            {
                 mCurrentScaleFactor = new SizeF(factor.Width, factor.Height);
            }
        }

        /// <summary>
        /// Returns (-1, -1) until the first ScaleControl call.
        /// </summary>
        public SizeF CurrentScalingFactor
        {
            get { return mCurrentScaleFactor; }
        }

        /// <summary>
        /// Reflects the constructor's height measurement and any reductions made by HideItemList.
        /// </summary>
        public Size BasisPanelSize
        {
            get { return mBasisSize; }
        }


        #endregion Scale Control

        #region Protected Methods
        /// <summary>
        /// Collapses the list column (column 0) and the name row (row 0) of the base table to zero
        /// and hides the list. The amount subtracted is the style's stored Width or Height value:
        /// the designer gives column 0 Percent 40, so Width drops by 40, and row 0 Absolute 40, so
        /// Height drops by 40 pixels.
        /// </summary>
        protected void HideItemList()
        {
            if (Controls == null) return;

            Control[] foundCtrls = this.Controls.Find("CustomTableLayoutPanelBase", true);

            if (foundCtrls != null && foundCtrls.Length > 0 && foundCtrls[0] != null)
            {
                CustomTableLayoutPanel customTableLayoutPanel = foundCtrls[0] as CustomTableLayoutPanel;

                if (customTableLayoutPanel != null)
                {
                    if (customTableLayoutPanel.ColumnStyles != null && customTableLayoutPanel.ColumnStyles.Count > 0)
                    {
                        // Subtracted before the style is replaced, because the replacement's width
                        // is 0.
                        mBasisSize.Width = mBasisSize.Width - (int)customTableLayoutPanel.ColumnStyles[0].Width;
                        customTableLayoutPanel.ColumnStyles[0] = new ColumnStyle(SizeType.Absolute, 0);
                    }

                    if (profileOLV != null)
                        profileOLV.Hide();

                    if (customTableLayoutPanel.RowStyles != null && customTableLayoutPanel.RowStyles.Count > 0)
                    {
                        mBasisSize.Height = mBasisSize.Height - (int)customTableLayoutPanel.RowStyles[0].Height;
                        customTableLayoutPanel.RowStyles[0] = new RowStyle(SizeType.Absolute, 0);
                    }

                    if (labelName != null)
                        labelName.Visible = true;

                    if (textBoxNewSettingName != null)
                        textBoxNewSettingName.Visible = true;
                }
            }
        }

        /// <summary>
        /// Base behaviour keeps the name box and the list in opposite states: editing enables the
        /// name box and disables the list. Overrides can add their own controls to this switch.
        /// </summary>
        protected virtual void SetEditLayout(bool edit)
        {
            if (textBoxNewSettingName != null)
                textBoxNewSettingName.Enabled = edit;

            if (profileOLV != null)
                SetControlUserEditEnabled(profileOLV, !edit);
        }

        /// <summary>
        /// Stores the container that holds the object's editable fields and locks it for browse
        /// mode. Apply and Reset start disabled until New or Edit enables them.
        /// </summary>
        protected void InitializeDataControl(Control dataContainer)
        {
            mDataContainer = dataContainer;

            if (mDataContainer != null)
                SetControlEditable(mDataContainer, false);

            if (mToolBar != null)
            {
                mToolBar.EnableApplyButton(false);
                mToolBar.EnableResetButton(false);
            }
        }

        /// <summary>
        /// A null data container leaves any earlier registration in place; the filter container
        /// starts enabled because the panel starts in browse mode.
        /// </summary>
        protected void InitializeDataControl(Control dataContainer, Control filterContainer)
        {
            if (dataContainer != null)
                InitializeDataControl(dataContainer);

            mFilterContainer = filterContainer;

            if (mFilterContainer != null)
                SetControlEditable(mFilterContainer, true);
        }
        #endregion Protected Methods

        #region Keyboard events

        /// <summary>
        /// Runs before the focused child control sees the key, so the shortcuts below take priority
        /// over child controls.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (ProcessCmdKeyExtern(ref msg, keyData)) 
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Public so other code can forward keys to the panel. Escape is always consumed, even with
        /// no subscribers. Ctrl+A works only while browsing. Delete works only while the toolbar's
        /// delete button is enabled, so the key follows the same rules as the button.
        /// </summary>
        public bool ProcessCmdKeyExtern(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Escape))
            {
                if (CloseDialogEvent != null)
                    CloseDialogEvent();

                return true;
            }

            if (keyData == (Keys.A | Keys.Control) && (!mInEditMode && !mInNewMode))
            {
                SelectAllObjects();
                return true;
            }

            if ((keyData == (Keys.Delete)) && mToolBar != null && mToolBar.DeleteButtonEnabled())
            {
                DeleteSelectedObject();
                return true;
            }

            return false;
        }

        #endregion Keyboard events

        #region Controls
        /// <summary>
        /// Makes the panel read-only by hiding every button that creates, changes or removes an
        /// object; Import, Export, Print and Cancel are left as they are.
        /// </summary>
        protected void SetNoEdit()
        {
            HideNewButton();
            HideEditButton();
            HideDeleteButton();
            HideResetButton();
            HideApplyButton();
            HideCopyButton();
        }

        /// <summary>
        /// Keeps Edit, Apply and Reset, so existing objects can still be changed but none can be
        /// added, copied or deleted.
        /// </summary>
        protected void SetNoCreateDelete()
        {
            HideNewButton();
            HideDeleteButton();
            HideCopyButton();
        }

        /// <summary>
        /// Per-panel hook around the static walker; every enable and disable in this class goes
        /// through it, so an override can special-case controls.
        /// </summary>
        protected virtual void SetControlEditable(Control ctrl, bool editable)
        {
            SetControlUserEditEnabled(ctrl, editable);
        }

        /// <summary>
        /// Walks a control tree and switches user input on or off by type. The branches are tried
        /// top to bottom and the first match wins. Labels are left alone, containers recurse into
        /// their children, plain inputs toggle Enabled, and a few types keep their look by changing
        /// their input mode instead. Unknown controls fall through to recursion into their
        /// children.
        /// </summary>
        public static void SetControlUserEditEnabled(Control ctrl, bool editable)
        {
            if (ctrl == null) return;

            // These controls will deal with the various derived controls in their overload
            // Leave it here so it at far not get into the else part of this method.
            if (CommonUtil.IsFromBaseType(typeof(System.Windows.Forms.Label), ctrl))
            {
                // Labels never change, so text stays readable in both modes.
                return;
            }
            else
                if (CommonUtil.IsFromBaseType(typeof(System.Windows.Forms.TableLayoutPanel), ctrl) ||
                    CommonUtil.IsFromBaseType(typeof(System.Windows.Forms.GroupBox), ctrl) ||
                    CommonUtil.IsFromBaseType(typeof(System.Windows.Forms.Panel), ctrl) ||
                    CommonUtil.IsFromBaseType(typeof(System.Windows.Forms.TabPage), ctrl) ||
                    CommonUtil.IsFromBaseType(typeof(System.Windows.Forms.TabControl), ctrl) ||
                    CommonUtil.IsFromBaseType(typeof(CustomNumericUpDownControl), ctrl))
                {
                    // A CustomNumericUpDownControl is treated as a container here: its child
                    // controls are switched, not the control itself.
                    if (ctrl.Controls != null)
                    {
                        foreach (Control c in ctrl.Controls)
                            SetControlUserEditEnabled(c, editable);
                    }
                }
                else
                    if (CommonUtil.IsFromBaseType(typeof(valneVex.Components.CustomObjectListView), ctrl))
                    {
                        ctrl.Enabled = editable;
                    }
                    else
                        if (CommonUtil.IsFromBaseType(typeof(System.Windows.Forms.Button), ctrl) ||
                            CommonUtil.IsFromBaseType(typeof(System.Windows.Forms.RadioButton), ctrl) ||
                            CommonUtil.IsFromBaseType(typeof(System.Windows.Forms.TextBox), ctrl) ||
                            CommonUtil.IsFromBaseType(typeof(System.Windows.Forms.ComboBox), ctrl) ||
                            CommonUtil.IsFromBaseType(typeof(System.Windows.Forms.ListView), ctrl) ||
                            CommonUtil.IsFromBaseType(typeof(System.Windows.Forms.NumericUpDown), ctrl) ||
                            CommonUtil.IsFromBaseType(typeof(PropertyGridBasePanel), ctrl) ||
                            CommonUtil.IsFromBaseType(typeof(CoordinateControl), ctrl) ||
                            CommonUtil.IsFromBaseType(typeof(CoordinateSystemControl), ctrl))
                        {
                            // Enabled is toggled directly, which also greys these controls out
                            // while locked.
                            ctrl.Enabled = editable;
                        }
                        else
                            if (CommonUtil.IsFromBaseType(typeof(System.Windows.Forms.CheckBox), ctrl))
                            {
                                CheckBox chkBox = ctrl as CheckBox;
                                if (chkBox != null)
                                {
                                    // AutoCheck false stops clicks from toggling the box while it
                                    // stays enabled, so its text is not greyed; the fore colour is
                                    // forced to black in both modes.
                                    chkBox.AutoCheck = editable;
                                    chkBox.ForeColor = System.Drawing.Color.Black;
                                }
                            }
                            else
                                if (CommonUtil.IsFromBaseType(typeof(System.Windows.Forms.CheckedListBox), ctrl))
                                {
                                    // Tested before the ListBox branch because CheckedListBox
                                    // derives from ListBox. Locking sets SelectionMode to None and
                                    // paints the system Control colour instead of disabling the
                                    // control.
                                    CheckedListBox chkBox_list = ctrl as CheckedListBox;
                                    if (editable)
                                    {
                                        chkBox_list.SelectionMode = SelectionMode.One;
                                        chkBox_list.BackColor = System.Drawing.Color.FromName("Window");
                                    }
                                    else
                                    {
                                        chkBox_list.SelectionMode = SelectionMode.None;
                                        chkBox_list.BackColor = System.Drawing.Color.FromName("Control");
                                    }
                                }
                                else
                                    if (CommonUtil.IsFromBaseType(typeof(System.Windows.Forms.ListBox), ctrl))
                                    {
                                        // Same treatment as the checked list: SelectionMode None
                                        // plus the Control background stands in for a disabled
                                        // state.
                                        ListBox listBox = ctrl as ListBox;
                                        if (editable)
                                        {
                                            listBox.SelectionMode = SelectionMode.One;
                                            listBox.BackColor = System.Drawing.Color.FromName("Window");
                                        }
                                        else
                                        {
                                            listBox.SelectionMode = SelectionMode.None;
                                            listBox.BackColor = System.Drawing.Color.FromName("Control");
                                        }
                                    }
                                    else
                                        if (CommonUtil.IsFromBaseType(typeof(System.Windows.Forms.RichTextBox), ctrl))
                                        {
                                            // RichTextBox derives from TextBoxBase rather than
                                            // TextBox, so it lands here: it becomes read-only with
                                            // a Control-coloured background, and its text can
                                            // still be selected and scrolled.
                                            RichTextBox rtxBox = ctrl as RichTextBox;
                                            rtxBox.ReadOnly = !editable;
                                            if (editable)
                                                rtxBox.BackColor = System.Drawing.Color.FromName("Window");
                                            else
                                                rtxBox.BackColor = System.Drawing.Color.FromName("Control");
                                        }
                                        else
                                            if (CommonUtil.IsFromBaseType(typeof(SettingsToolBar), ctrl))
                                            {
                                                // The toolbar's buttons are managed through their
                                                // own Enable methods, so only a layout pass is
                                                // requested here.
                                                ctrl.PerformLayout();
                                            }
                                            else
                                                if (ctrl.Controls != null)
                                                {
                                                    foreach (Control c in ctrl.Controls)
                                                        SetControlUserEditEnabled(c, editable);
                                                }

        }

        #endregion

        #region Toolbar Management

        /// <summary>
        /// Each Hide/Show wrapper below only forwards to the toolbar when it exists, so derived
        /// panels can call them at any time after construction.
        /// </summary>
        protected void HideNewButton()
        {
            if (mToolBar != null)
                mToolBar.HideNewButton();
        }

        protected void HideEditButton()
        {
            if (mToolBar != null)
                mToolBar.HideEditButton();
        }

        protected void HideDeleteButton()
        {
            if (mToolBar != null)
                mToolBar.HideDeleteButton();
        }

        protected void HideCopyButton()
        {
            if (mToolBar != null)
                mToolBar.HideCopyButton();
        }

        protected void HidePrintButton()
        {
            if (mToolBar != null)
                mToolBar.HidePrintButton();
        }

        protected void HideCancelButton()
        {
            if (mToolBar != null)
                mToolBar.HideCancelButton();
        }

        protected void HideResetButton()
        {
            if (mToolBar != null)
                mToolBar.HideResetButton();
        }

        protected void HideApplyButton()
        {
            if (mToolBar != null)
                mToolBar.HideApplyButton();
        }

        protected void HideImportButton()
        {
            if (mToolBar != null)
                mToolBar.HideImportButton();
        }

        protected void HideExportButton()
        {
            if (mToolBar != null)
                mToolBar.HideExportButton();
        }

        protected void ShowProtectButton()
        {
            if (mToolBar != null)
                mToolBar.ShowProtectButton();
        }

        /// <summary>
        /// Called by ButtonEdit when an edit starts, before the selected item is stored and backed
        /// up.
        /// </summary>
        protected virtual void StartEdit()
        {
        }

        /// <summary>
        /// Called by ButtonEdit when an edit is cancelled, after ResetDataFromBackupObject. A
        /// successful Apply does not call it; Post_EditSelectedObject runs instead.
        /// </summary>
        protected virtual void EndEdit()
        {
        }
        #endregion Toolbar Management

        #region Object List Management

        protected virtual void GetProfiles()
        {
        }

        /// <summary>
        /// Called by buttonCopy_Click with a name that ContainsItemName found unused; the override
        /// does the copying and adding.
        /// </summary>
        protected virtual bool CopySelectedObject(string copyName)
        {
            return false;
        }

        /// <summary>
        /// Deletes the selected rows after a Yes/No warning. With several rows,
        /// DeleteGetWarningMessagesMultiple builds the message and the delete hooks run as chosen
        /// by mGetMultiDeleteObjectsBundled; with one row, DeleteGetWarningMessagesSingle builds
        /// it. Persistence is a single DeleteSaveToDatabase call afterwards. If that throws, the
        /// error is shown and each selected object is passed to DeleteAddToDatabase before the list
        /// is rebuilt.
        /// </summary>
        protected virtual void DeleteSelectedObject()
        {
            if (profileOLV == null || profileOLV.SelectedIndices == null || profileOLV.SelectedIndices.Count <= 0)
                return;

            bool deleteDone = false;
            if (profileOLV.SelectedIndices.Count > 1)
            { 
                #region Multiple Selection
                // ! more that one item selected !
                LocString locStrMsg = new LocString();
                // Passed by ref so the override can replace the LocString entirely.
                DeleteGetWarningMessagesMultiple(ref locStrMsg);


                LocString captionDeleteLS = new LocString("Msg_Title_Warning", "Warning");
                InformationBoxResult result = Globals.ShowMessageBox(locStrMsg.GetString(), captionDeleteLS.GetString(), InformationBoxButtons.YesNo, InformationBoxIcon.Warning);

                if (result == InformationBoxResult.Yes)
                {
                    if (profileOLV.SelectedObjects != null)
                    {
                        // Rows without a wrapped object are skipped in both branches.
                        if (mGetMultiDeleteObjectsBundled)
                        {
                            List<Object> deleteObjects = new List<Object>();
                            foreach (ProfileItem pItem in profileOLV.SelectedObjects)
                            {
                                if (pItem != null && pItem.ItemObject != null)
                                    deleteObjects.Add(pItem.ItemObject);
                            }
                            DeleteMultipleObjects(deleteObjects);
                        }
                        else
                            foreach (ProfileItem pItem in profileOLV.SelectedObjects)
                                if (pItem != null && pItem.ItemObject != null)
                                    DeleteSingleObject(pItem.ItemObject);
                    }

                    // Set on Yes regardless of what the delete hooks returned, so the save step
                    // always follows a confirmed delete.
                    deleteDone = true;
                }
                #endregion
            }
            else
                if (profileOLV.SelectedObject != null)
                {
                    #region Sinlge Object Selection
                    // ! no multiple selection !
                    ProfileItem pItem = profileOLV.SelectedObject as ProfileItem;

                    // A single selected row that is not a ProfileItem, or wraps no object, is
                    // ignored without a prompt.
                    if (pItem != null && pItem.ItemObject != null)
                    {
                        LocString locStrMsg = new LocString();
                        DeleteGetWarningMessagesSingle(ref locStrMsg, pItem.ItemObject);

                        LocString captionDeleteLS = new LocString("Msg_Title_Warning", "Warning");
                        InformationBoxResult result = Globals.ShowMessageBox(locStrMsg.GetString(), captionDeleteLS.GetString(), InformationBoxButtons.YesNo, InformationBoxIcon.Warning);
                        if (result == InformationBoxResult.Yes)
                        {
                            DeleteSingleObject(pItem.ItemObject);
                            deleteDone = true;
                        }
                    }
                    #endregion
                }

            if (deleteDone)
            {
                try
                {
                    #region Database
                    // Runs only after all in-memory deletions, so one save covers a whole
                    // multi-selection.
                    DeleteSaveToDatabase();

                    #endregion Database
                }
                catch(Exception ex)
                {
                    // The message showed here is very brief, 
                    // only for main exceptions connected with
                    // database dependent concept.
                    Globals.ShowMessageBox(ex.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Error);

                    // Uses the current list selection to put objects back, so this works only for
                    // rows that are still selected at this point.
                    if (profileOLV.SelectedObjects != null)
                        foreach (ProfileItem pItem in profileOLV.SelectedObjects)
                            if (pItem != null && pItem.ItemObject != null)
                                DeleteAddToDatabase(pItem.ItemObject);
                    DeleteDoneUpdateList();
                    // An empty name makes SelectFirstItemWithName fall back to the first row.
                    SelectFirstItemWithName("");
                    
                    return;
                }

                DeleteDoneUpdateList();
            }
        }

        /// <summary>
        /// The default message is an empty LocString; overrides supply the warning text shown in
        /// the confirmation box.
        /// </summary>
        protected virtual void DeleteGetWarningMessagesSingle(ref LocString locStrMsg, Object obj) 
        {
            locStrMsg = new LocString();
        }

        protected virtual void DeleteGetWarningMessagesMultiple(ref LocString locStrMsg)
        {
            locStrMsg = new LocString();
        }

        /// <summary>
        /// Default reports success without doing anything; the overrides do the actual removal.
        /// </summary>
        protected virtual bool DeleteSingleObject(Object obj)
        {
            return true;
        }

        protected virtual bool DeleteMultipleObjects(List<object> objs)
        {
            return true;
        }

        /// <summary>
        /// Called once after the confirmed deletions; an exception thrown here triggers the re-add
        /// path in DeleteSelectedObject.
        /// </summary>
        protected virtual void DeleteSaveToDatabase() { }

        /// <summary>
        /// Called on both the success and the failure path to rebuild the list after a delete.
        /// </summary>
        protected virtual void DeleteDoneUpdateList() { }
        /// <summary>
        /// Called per selected object only when DeleteSaveToDatabase throws.
        /// </summary>
        protected virtual void DeleteAddToDatabase(Object obj) { }


        /// <summary>
        /// Selects every non-null row while the list is frozen and isListUpdate suppresses
        /// SetSelectedObjectData. After unfreezing, SelectedObjectChanged runs once for the final
        /// selection, so with more than one row the name box ends up cleared.
        /// </summary>
        protected virtual void SelectAllObjects()
        {
            if (profileOLV != null)
            {
                isListUpdate = true;
                profileOLV.Frozen = true;

                List<object> selObjs = new List<object>();
                if (profileOLV.Objects != null)
                {
                    foreach (object obj in profileOLV.Objects)
                        if (obj != null)
                            selObjs.Add(obj);
                }
                profileOLV.SelectObjects(selObjs);

                profileOLV.Frozen = false;
                isListUpdate = false;

                SelectedObjectChanged();
            }
        }

        /// <summary>
        /// Base validation for Apply in edit mode. Returning false keeps the panel in edit mode. It
        /// only checks a rename, when names are editable and the trimmed text differs from the
        /// item's current name. It writes the new name nowhere; overrides that call it must apply
        /// the rename themselves.
        /// </summary>
        protected virtual bool EditSelectedObject()
        {
            #region Get Name
            if (mCanEditName && mEditedObject != null && textBoxNewSettingName != null && mEditedObject.ItemName != textBoxNewSettingName.Text.Trim())
            {
                string newProfileName =
                textBoxNewSettingName != null
                    ? textBoxNewSettingName.Text.Trim()
                    : string.Empty;

                // A name that trims to empty, e.g. "   ", is rejected with an error box.
                if (newProfileName == "")
                {
                    LocString noNameLS = new LocString("Msg_SelectSpecificPlease", "Please select name");
                    noNameLS.InsertParameter("p1", MultiLanguageUtil.TranslateStringID("General_name", "name"));
                    LocString captionErrorLS = new LocString("Msg_Title_Error", "Error");
                    Globals.ShowMessageBox(noNameLS.GetString(), captionErrorLS.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);

                    return false;
                }

                // Checked against every row, including the edited one; since its own old name
                // differs from the new one, this only trips on another item. Example: renaming "A"
                // to "B" fails while a row named "B" exists. The comparison is case-sensitive.
                if (ContainsItemName(newProfileName))
                {
                    LocString sameNameLS = new LocString("Form_Settings_CannotRename", string.Format("Cannot rename to '{0}', this name is already in use.", newProfileName));
                    sameNameLS.InsertParameter("p1", newProfileName);

                    LocString captionErrorLS = new LocString("Msg_Title_Error", "Error");
                    Globals.ShowMessageBox(sameNameLS.GetString(), captionErrorLS.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);

                    return false;
                }
            }

            #endregion

            return true;
        }

        /// <summary>
        /// Called by Apply in new mode; returning false leaves new mode and the toolbar unchanged
        /// so the user can correct input.
        /// </summary>
        protected virtual bool CreateNewObject()
        {
            return true;
        }

        /// <summary>
        /// Wraps SetSelectedObjectData in a window-update lock so the field refresh paints once,
        /// and the finally block releases the lock even if an override throws. Returns false while
        /// mDisableObjectNameSelect is raised.
        /// </summary>
        private bool SelectedObjectChanged()
        {
            bool retVal = false;
            if (mDisableObjectNameSelect)   // set in buttonNew_Click
                return retVal;

            try
            {
                Globals.LockWindowUpdate(this.Handle);
                retVal = SetSelectedObjectData();
            }
            finally
            {
                Globals.LockWindowUpdate(IntPtr.Zero);
            }
            return retVal;
        }

        /// <summary>
        /// Base refresh after a selection change: with exactly one ProfileItem selected its name
        /// goes into the name box, otherwise ShowClearedObjectData runs; TestForEmptyList then
        /// updates the toolbar. Overrides typically also load the object's fields.
        /// </summary>
        protected virtual bool SetSelectedObjectData()
        {
            if (isListUpdate || mDisableObjectNameSelect)    // In the middle of rebulding the list
                return false;
            
            if (IsExactlyOneValidItemSelected() && textBoxNewSettingName != null && profileOLV != null && profileOLV.SelectedObject != null && profileOLV.SelectedObject is ProfileItem)
            {
                textBoxNewSettingName.Text = (profileOLV.SelectedObject as ProfileItem).ItemName;
            }
            else
                ShowClearedObjectData();

            TestForEmptyList();

            return true;
        }

        /// <summary>
        /// Override to blank any extra fields; the base only empties the name box.
        /// </summary>
        protected virtual void ShowClearedObjectData()
        {
            if (textBoxNewSettingName != null)
                textBoxNewSettingName.Text = string.Empty;
        }

        /// <summary>
        /// Counts selected indices only; callers check separately whether the row is a ProfileItem.
        /// </summary>
        public bool IsExactlyOneValidItemSelected()
        {
            return (profileOLV != null && profileOLV.SelectedIndices.Count == 1);
        }


        /// <summary>
        /// Receives the target index, or -1 for a drop below an item, and the dragged ProfileItems;
        /// the base does no reordering.
        /// </summary>
        protected virtual void ItemDropped(int droppedToIndex, List<ProfileItem> draggedProfiles) { }


        /// <summary>
        /// Selects the first row whose wrapped object is the same reference as item, or a string
        /// row whose text equals item.ToString(), and scrolls it into view. The type test is exact,
        /// so instances of a class derived from ProfileItem don't match the first rule. If nothing
        /// matches, no row is selected here.
        /// </summary>
        protected void SelectItem(object item)
        {
            if (profileOLV != null)
            {
                if (profileOLV.SelectedObjects != null)
                    profileOLV.SelectedObjects.Clear();

                if (item != null && profileOLV.Objects != null)
                {
                    foreach (object p in profileOLV.Objects)
                    {
                        if (p != null)
                        {
                            if ((p.GetType() == typeof(ProfileItem) && (p as ProfileItem).ItemObject == item) ||
                                (p.GetType() == typeof(string) && p.ToString() == item.ToString()))
                            {
                                profileOLV.SelectedObject = p;
                                profileOLV.EnsureModelVisible(p);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Selects the first row whose name matches exactly and scrolls to it. A null or empty
        /// name, or a name with no match, selects row 0 instead. Example: "Missing" on a three-row
        /// list selects the first row; on an empty list nothing happens.
        /// </summary>
        protected void SelectFirstItemWithName(string name)
        {
            if (profileOLV != null)
            {
                if (profileOLV.SelectedObjects != null)
                    profileOLV.SelectedObjects.Clear();

                if (name == null || name == string.Empty)
                {
                    if (profileOLV.GetItemCount() > 0)
                    {
                        profileOLV.SelectedIndex = 0;
                        profileOLV.EnsureVisible(0);
                    }
                    return;
                }

                if (profileOLV.Objects != null)
                {
                    foreach (object p in profileOLV.Objects)
                    {
                        if (p != null && name.Length > 0)
                        {
                            if ((p.GetType() == typeof(ProfileItem) && (p as ProfileItem).ItemName == name) ||
                                (p.GetType() == typeof(string) && p.ToString() == name))
                            {
                                profileOLV.SelectedObject = p;
                                profileOLV.EnsureModelVisible(p);
                                return;
                            }
                        }
                    }
                }

                if (profileOLV.GetItemCount() > 0)
                {
                    profileOLV.SelectedIndex = 0;
                    profileOLV.EnsureVisible(0);
                }
            }
        }


        private bool IsItemIndexSelected(int index)
        {
            if (profileOLV != null && index >= 0 && profileOLV.SelectedIndices != null)
            {
                if (profileOLV.SelectedIndices.Contains(index))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Case-sensitive exact match. The ToString test also covers rows of any type, including
        /// ProfileItem subclasses, because ProfileItem.ToString returns ItemName.
        /// </summary>
        protected bool ContainsItemName(string name)
        {
            if (profileOLV != null && profileOLV.Objects != null)
            {
                foreach (object p in profileOLV.Objects)
                {
                    if (p != null && ((p.GetType() == typeof(ProfileItem) && (p as ProfileItem).ItemName == name) || p.ToString() == name))
                        return true;
                }
            }
            return false;
        }

        private string SelectedName()
        {
            if (profileOLV != null)
            {
                if (profileOLV.GetItemCount() == 0 || profileOLV.SelectedObject == null)
                    return string.Empty;

                if (profileOLV.SelectedObject.GetType() == typeof(ProfileItem))
                    return (profileOLV.SelectedObject as ProfileItem).ItemName;
                else
                    return profileOLV.SelectedObject.ToString().Trim();
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Re-selects the current row, or the edited object when nothing is selected. ProfileItem
        /// rows are passed by their wrapped object and other rows as themselves, which matches
        /// SelectItem's two matching rules. The window lock keeps this from flickering.
        /// </summary>
        private void ResetData()
        {
            if (profileOLV != null)
            {
                try
                {
                    Globals.LockWindowUpdate(this.Handle);
                    if (profileOLV.SelectedIndex > -1 || mEditedObject != null)
                    {
                        if (profileOLV.SelectedIndex > -1 && profileOLV.SelectedObject != null)
                        {
                            ProfileItem selItem = profileOLV.SelectedObject as ProfileItem;
                            SelectItem(selItem != null ? selItem.ItemObject : profileOLV.SelectedObject);
                        }
                        else
                        {
                            SelectItem(mEditedObject != null ? mEditedObject.ItemObject : null);
                        }
                    }
                }
                finally
                {
                    Globals.LockWindowUpdate(IntPtr.Zero);
                }
            }
        }

        /// <summary>
        /// Adjusts the toolbar and containers whenever the list selection changes. With several
        /// rows, Edit, Copy and the filter are disabled. A change during edit mode is treated as
        /// cancelling the edit through ButtonEdit, and the method returns early without refreshing
        /// data. Otherwise, outside both modes, the name box and the object data are refreshed.
        /// </summary>
        private void profileOLV_SelectionChanged(Object sender, EventArgs e)
        {
            if (mSelectionChanged_Update)
                return;

            try
            {
                // Raised before any work that might change the selection again; the finally block
                // clears it even on early return or exception.
                mSelectionChanged_Update = true;

                if (!mDisableObjectNameSelect && profileOLV != null)
                {
                    if (profileOLV.SelectedIndices != null && profileOLV.SelectedIndices.Count > 1)
                    {
                        if (mToolBar != null)
                        {
                            mToolBar.EnableEditButton(false);
                            mToolBar.EnableCopyButton(false);
                        }

                        SetControlEditable(mFilterContainer, false);
                    }
                    else if (!mInEditMode && !mInNewMode)
                    {
                        if (mToolBar != null)
                        {
                            mToolBar.EnableNewButton(true);
                            mToolBar.EnableEditButton(true);
                            mToolBar.EnableDeleteButton(true);
                            mToolBar.EnableCopyButton(true);
                        }

                        SetControlEditable(mFilterContainer, true);
                    }

                    // ButtonEdit toggles mInEditMode off here, which takes its cancel path and
                    // restores the backup; the early return skips SelectedObjectChanged and
                    // TestForEmptyList.
                    if (mInEditMode)
                    {
                        ButtonEdit();
                        return;
                    }

                    if (!mInEditMode && !mInNewMode)
                    {
                        if (textBoxNewSettingName != null)
                        {
                            // The name box is filled only for a single ProfileItem row; string
                            // rows and multi-selection leave it empty.
                            if (profileOLV.GetItemCount() > 0 && profileOLV.SelectedIndices != null && profileOLV.SelectedIndices.Count == 1)
                                textBoxNewSettingName.Text = (profileOLV.SelectedObject is ProfileItem) ? (profileOLV.SelectedObject as ProfileItem).ItemName : "";
                            else
                                textBoxNewSettingName.Text = "";
                        }
                    }

                    SelectedObjectChanged();
                }

                TestForEmptyList();
            }
            finally
            {
                mSelectionChanged_Update = false;
            }
        }

        #region Drag and Drop
        /// <summary>
        /// The setter also installs or removes the list's drag source, drop sink and Dropped
        /// handler through ProfileOLV_RearrangingDragDrop.
        /// </summary>
        protected bool AllowDragDrop
        {
            get { return mAllowDragDrop; }
            set
            {
                mAllowDragDrop = value;
                ProfileOLV_RearrangingDragDrop = mAllowDragDrop;
            }

        }
        #endregion Drag and Drop

        /// <summary>
        /// Reads false without a list; setting it is ignored without a list.
        /// </summary>
        protected bool AllowMultiSelect
        {
            get
            {
                if (profileOLV == null)
                    return false;

                return profileOLV.MultiSelect;
            }
            set
            {
                if (profileOLV != null)
                    profileOLV.MultiSelect = value;
            }
        }

        #endregion Object List Management

        #region Event Handlers
        /// <summary>
        /// Locks the toolbar and both containers when the list is empty or nothing is selected, but
        /// only while browsing. New, Import and Reset keep their state. It never re-enables
        /// anything; profileOLV_SelectionChanged and the mode handlers do that.
        /// </summary>
        private void TestForEmptyList()
        {
            if (profileOLV != null)
            {
                if (profileOLV.GetItemCount() == 0 || profileOLV.SelectedIndices.Count == 0)
                {
                    if (!mInNewMode && !mInEditMode)
                    { 
                        if (mToolBar != null)
                        {
                            mToolBar.EnableApplyButton(false);
                            mToolBar.EnableEditButton(false);
                            mToolBar.EnableDeleteButton(false);
                            mToolBar.EnableCopyButton(false);
                            mToolBar.EnableExportButton(false);
                            mToolBar.EnableProtectButton(false);
                            mToolBar.EnablePrintButton(false);
                        }

                        SetControlEditable(mDataContainer, false);
                        SetControlEditable(mFilterContainer, false);
                    }
                }
            }
        }
        #region Toolbar Events
        /// <summary>
        /// Toggles new mode, so the same button starts and cancels creation. Entering mode clears
        /// the selection and the name box under mDisableObjectNameSelect, then refreshes, which
        /// shows cleared data because nothing is selected. Leaving mode selects row 0 under the
        /// same guard, then refreshes so the name box shows that row's name.
        /// </summary>
        protected virtual void buttonNew_Click(Object sender, EventArgs e)
        {
            try
            {
                Globals.LockWindowUpdate(this.Handle);
                mInNewMode = !mInNewMode;

                if (mToolBar != null)
                {
                    mToolBar.EnableApplyButton(mInNewMode);
                    mToolBar.EnableEditButton(!mInNewMode);
                    mToolBar.EnableDeleteButton(!mInNewMode);
                    mToolBar.EnableCopyButton(!mInNewMode);
                    mToolBar.EnableExportButton(!mInNewMode);
                    mToolBar.EnableImportButton(!mInNewMode);
                    mToolBar.EnableProtectButton(!mInNewMode);
                    mToolBar.EnablePrintButton(!mInNewMode);
                }

                if (profileOLV != null)
                    profileOLV.Freeze();

                // The toolbar button is relabelled as a cancel button, and the data container
                // opens while the filter locks.
                if (mInNewMode)
                {
                    if (mToolBar != null)
                        mToolBar.SetButtonCancelNewLayout();

                    SetEditLayout(true);
                    SetControlEditable(mDataContainer, true);
                    SetControlEditable(mFilterContainer, false);

                    // Unselect all selected items and clear list name text
                    mDisableObjectNameSelect = true;
                    if (profileOLV != null && profileOLV.SelectedIndices != null)
                        profileOLV.SelectedIndices.Clear();
                    if (textBoxNewSettingName != null)
                        textBoxNewSettingName.Text = "";
                    mDisableObjectNameSelect = false;
                    // With no selection this runs ShowClearedObjectData, so overrides blank their
                    // fields for the new object.
                    SelectedObjectChanged();
                }
                else
                {
                    if (mToolBar != null)
                        mToolBar.SetButtonNewLayout();

                    SetEditLayout(false);
                    SetControlEditable(mDataContainer, false);
                    SetControlEditable(mFilterContainer, true);

                    if (profileOLV != null && profileOLV.GetItemCount() > 0)
                    {
                        // Suppresses the selection handlers while row 0 is selected; the explicit
                        // SelectedObjectChanged below then does the refresh once.
                        mDisableObjectNameSelect = true;
                        profileOLV.SelectedIndex = 0;
                        profileOLV.EnsureVisible(0);
                        mDisableObjectNameSelect = false;
                    }
                    if (textBoxNewSettingName != null)
                        textBoxNewSettingName.Text = "";
                    SelectedObjectChanged();
                }

                if (profileOLV != null)
                    profileOLV.Unfreeze();
            }
            finally
            {
                Globals.LockWindowUpdate(System.IntPtr.Zero);
            }
        }

        protected virtual void buttonEdit_Click(Object sender, EventArgs e)
        {
            ButtonEdit();
        }

        /// <summary>
        /// Toggles edit mode; it is also how an edit is cancelled, from the button or from a
        /// selection change. It runs only when the list has rows or an edit is already open. The
        /// detailed start and cancel work happens only with exactly one row selected. Starting
        /// calls StartEdit, then stores the row and its backup. Cancelling restores from the
        /// backup, calls EndEdit and drops both.
        /// </summary>
        protected void ButtonEdit()
        {
            if (profileOLV != null)
            {
                try
                {
                    Globals.LockWindowUpdate(this.Handle);

                    if (profileOLV.GetItemCount() > 0 || mInEditMode)
                    {
                        mInEditMode = !mInEditMode;

                        if (mToolBar != null)
                        {
                            mToolBar.EnableApplyButton(mInEditMode);
                            mToolBar.EnableNewButton(!mInEditMode);
                            mToolBar.EnableDeleteButton(!mInEditMode);
                            mToolBar.EnableResetButton(mInEditMode);
                            mToolBar.EnableCopyButton(!mInEditMode);
                            mToolBar.EnableExportButton(!mInEditMode);
                            mToolBar.EnableImportButton(!mInEditMode);
                            mToolBar.EnableProtectButton(!mInEditMode);
                            mToolBar.EnablePrintButton(!mInEditMode);
                        }

                        if (mInEditMode)
                        {
                            if (mToolBar != null)
                                mToolBar.SetButtonCancelEditLayout();

                            SetEditLayout(true);
                        }
                        else
                        {
                            if (mToolBar != null)
                                mToolBar.SetButtonEditLayout();

                            SetEditLayout(false);
                        }

                        // With zero or several rows selected, only the flag and the toolbar
                        // change; nothing is backed up or restored.
                        if (profileOLV != null && profileOLV.SelectedIndices != null && profileOLV.SelectedIndices.Count == 1)
                        {
                            // Restores the displayed name before mEditedObject is cleared further
                            // down.
                            if (!mInEditMode && textBoxNewSettingName != null && mEditedObject != null)
                                textBoxNewSettingName.Text = mEditedObject.ItemName;

                            // When names are fixed, the list is locked during edit so the
                            // selection cannot move away from the object being edited.
                            if (!mCanEditName)
                            {
                                if (profileOLV != null)
                                    SetControlEditable(profileOLV, !mInEditMode);

                                if (textBoxNewSettingName != null)
                                    textBoxNewSettingName.Enabled = false;
                            }

                            if (mDataContainer != null)
                                SetControlEditable(mDataContainer, mInEditMode);
                            if (mFilterContainer != null)
                                SetControlEditable(mFilterContainer, !mInEditMode);

                            if (mInEditMode)
                            {
                                StartEdit();
                                // Backup original object
                                if (profileOLV != null && profileOLV.SelectedObject != null && profileOLV.SelectedObject is ProfileItem)
                                {
                                    // mEditedObject is set before GetBackupObject, so the override
                                    // can read which item to back up.
                                    mEditedObject = profileOLV.SelectedObject as ProfileItem;
                                    mEditedObjectBackup = GetBackupObject();
                                }
                            }
                            else
                            {
                                // Receives the live wrapped object; the override is expected to
                                // copy the stored backup back into it.
                                if (mEditedObject != null && mEditedObject.ItemObject != null)
                                    ResetDataFromBackupObject(mEditedObject.ItemObject);

                                EndEdit();
                                mEditedObject = null;
                                mEditedObjectBackup = null;
                            }
                        }
                    }
                }
                finally
                {
                    Globals.LockWindowUpdate(System.IntPtr.Zero);
                }
            }
        }

        /// <summary>
        /// Whatever this returns is kept in mEditedObjectBackup until the edit ends; the base
        /// returns null.
        /// </summary>
        protected virtual object GetBackupObject()
        {
            return null;
        }

        protected virtual void ResetDataFromBackupObject(object obj)
        {
        }

        /// <summary>
        /// Handler for CustomNumericUpDownControl.GetValidValueEvent. It writes value into the
        /// edited object's Properties under propName, reads the stored value back and converts it
        /// to decimal in validValue. It returns true with nothing done when no edit is open or no
        /// name is given, and false when the object isn't a Properties or the read-back value is
        /// null.
        /// </summary>
        protected bool GetValidValue(string propName, object value, ref decimal validValue)
        {
            if (mEditedObject == null || value == null)
                return true;

            if (propName == null || propName == string.Empty)
                return true;

            ProfileItem pItem = mEditedObject;

            if (pItem.ItemObject == null)
                return false;

            Sylenix.Dental.Properties properties = pItem.ItemObject as Sylenix.Dental.Properties;

            if (properties == null)
                return false;

            // The value is written before validity is known; validValue comes from the read-back
            // value, not the input.
            bool valueValid = properties.SetValue(propName, value);
            object propValue = properties.GetValue(propName);

            if (propValue == null) return false;

            // Example: a stored int 5 gives 5m, and a bool gives 1m for true and 0m for false.
            // Other types leave validValue unchanged. A float or double outside decimal's range
            // makes Convert.ToDecimal throw an OverflowException.
            if (propValue.GetType() == typeof(decimal))
                validValue = (decimal)propValue;
            else
                if (propValue.GetType() == typeof(int))
                    validValue = Convert.ToDecimal((int)propValue);
                else
                    if (propValue.GetType() == typeof(uint))
                        validValue = Convert.ToDecimal((uint)propValue);
                    else
                        if (propValue.GetType() == typeof(float))
                            validValue = Convert.ToDecimal((float)propValue);
                        else
                            if (propValue.GetType() == typeof(double))
                                validValue = Convert.ToDecimal((double)propValue);
                            else
                                if (propValue.GetType() == typeof(bool))
                                    validValue = Convert.ToDecimal((bool)propValue);

            return valueValid;
        }

        /// <summary>
        /// Builds a numeric box 100 pixels wide and one pixel taller than its default height. It
        /// goes into cell (0,0) of the given table, gets the standard range, keeps identifier in
        /// Tag and validates through GetValidValue.
        /// </summary>
        protected virtual CustomNumericUpDownControl CreateNumericUpDown(CustomTableLayoutPanel tableLayoutPanel, string identifier)
        {
            CustomNumericUpDownControl upDownCtrl = new CustomNumericUpDownControl();
            upDownCtrl.Size = new Size(100, upDownCtrl.Size.Height+1);
            if (tableLayoutPanel != null)
                tableLayoutPanel.Controls.Add(upDownCtrl, 0, 0);
            upDownCtrl.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            InitializeStdNumericUpDown(upDownCtrl);
            upDownCtrl.Tag = identifier;
            upDownCtrl.GetValidValueEvent += GetValidValue;

            return upDownCtrl;
        }

        /// <summary>
        /// Defaults: 0 to 9,999,999,999 in steps of 1 with two decimals, validated as a double by
        /// regular expression; an override can change the range per panel.
        /// </summary>
        protected virtual void InitializeStdNumericUpDown(CustomNumericUpDownControl upDownCtrl)
        {
            if (upDownCtrl != null)
            {
                upDownCtrl.Minimum = 0;
                upDownCtrl.Maximum = 9999999999;
                upDownCtrl.Increment = 1;
                upDownCtrl.DecimalPlaces = 2;
                upDownCtrl.ValMode = CustomNumericUpDownControl.ValidationMode.RegularExpDouble;
            }
        }

        /// <summary>
        /// Does nothing on an empty list; the name box is cleared only if the delete emptied the
        /// list.
        /// </summary>
        protected virtual void buttonDelete_Click(Object sender, EventArgs e)
        {
            if (profileOLV != null && profileOLV.GetItemCount() > 0)
            {
                DeleteSelectedObject();

                if (profileOLV.GetItemCount() == 0 && textBoxNewSettingName != null)
                    textBoxNewSettingName.Text = "";
            }
        }

        /// <summary>
        /// Only raises CloseDialogEvent; it doesn't leave new or edit mode itself. If the panel is
        /// then disposed while editing, Dispose restores the backup.
        /// </summary>
        protected virtual void buttonCancel_Click(Object sender, EventArgs e)
        {
            try
            {
                Globals.LockWindowUpdate(this.Handle);
                if (CloseDialogEvent != null)
                    CloseDialogEvent();
            }
            finally
            {
                Globals.LockWindowUpdate(IntPtr.Zero);
            }
        }

        protected virtual void buttonReset_Click(Object sender, EventArgs e)
        {
            ResetData();
        }


        /// <summary>
        /// Commits the current mode when its hook succeeds. The mode flags are copied first because
        /// they are cleared before the Post_ hooks run, so those hooks see a browsing panel. If the
        /// hook returns false, nothing changes and the user stays in the mode.
        /// </summary>
        protected virtual void buttonApply_Click(Object sender, EventArgs e)
        {
            try
            {
                Globals.LockWindowUpdate(this.Handle);

                bool applyDone = true;
                bool currNewMode = mInNewMode;
                bool currEditMode = mInEditMode;

                if (mInNewMode)
                    applyDone = CreateNewObject();

                // If both flags were ever set, this result replaces the CreateNewObject result.
                if (mInEditMode)
                    applyDone = EditSelectedObject();

                if (applyDone)
                {
                    if (mToolBar != null)
                        mToolBar.EnableApplyButton(false);

                    if (mInNewMode)
                    {
                        mInNewMode = false;

                        if (mToolBar != null)
                            mToolBar.SetButtonNewLayout();
                        SetEditLayout(false);

                        if (mToolBar != null)
                        {
                            mToolBar.EnableEditButton(true);
                            mToolBar.EnableDeleteButton(true);
                            mToolBar.EnableCopyButton(true);
                            mToolBar.EnableExportButton(true);
                            mToolBar.EnableImportButton(true);
                            mToolBar.EnableProtectButton(true);
                            mToolBar.EnablePrintButton(true);
                        }
                    }

                    if (mInEditMode)
                    {
                        mInEditMode = false;

                        if (mToolBar != null)
                            mToolBar.SetButtonEditLayout();
                        SetEditLayout(false);

                        if (mToolBar != null)
                        {
                            mToolBar.EnableNewButton(true);
                            mToolBar.EnableDeleteButton(true);
                            mToolBar.EnableResetButton(false);
                            mToolBar.EnableCopyButton(true);
                            mToolBar.EnableExportButton(true);
                            mToolBar.EnableImportButton(true);
                            mToolBar.EnableProtectButton(true);
                            mToolBar.EnablePrintButton(true);
                        }

                        // With fixed names, mEditedObject outlives the Apply.
                        if (mCanEditName)
                            mEditedObject = null;
                    }

                    if (!mCanEditName)
                    {
                        // Here mInEditMode is already false, so this re-enables the list that
                        // ButtonEdit locked.
                        SetControlEditable(profileOLV, !mInEditMode);
                    }

                    if (mDataContainer != null)
                        SetControlEditable(mDataContainer, false);
                    if (mFilterContainer != null)
                        SetControlEditable(mFilterContainer, true);

                    if (currNewMode)
                        Post_CreateNewObject();

                    if (currEditMode)
                        Post_EditSelectedObject();
                }
            }
            finally
            {
                Globals.LockWindowUpdate(IntPtr.Zero);
            }
        }

        protected virtual void Post_CreateNewObject()
        {
        }

        protected virtual void Post_EditSelectedObject()
        {
        }

        /// <summary>
        /// Builds a copy name by appending " (n)" from 2 upwards until ContainsItemName finds no
        /// clash, then hands it to CopySelectedObject. Example: copying "Base" with "Base (2)"
        /// present gives "Base (3)"; copying "Base (2)" gives "Base (2) (2)". It needs exactly one
        /// selected row.
        /// </summary>
        protected virtual void buttonCopy_Click(Object sender, EventArgs e)
        {
            if (profileOLV != null)
            {
                try
                {
                    Globals.LockWindowUpdate(this.Handle);
                    if (profileOLV.GetItemCount() > 0 && profileOLV.SelectedIndices != null && profileOLV.SelectedIndices.Count == 1 && profileOLV.SelectedObject != null)
                    {
                        string sName = "";

                        if (profileOLV.SelectedObject.GetType() == typeof(ProfileItem))
                            sName = (profileOLV.SelectedObject as ProfileItem).ItemName;
                        else
                            sName = profileOLV.SelectedObject.ToString().Trim();

                        int copyNo = 2;
                        string copyName = sName + " (" + copyNo.ToString() + ")";
                        copyNo++;
                        while (ContainsItemName(copyName))
                        {
                            copyName = sName + " (" + copyNo.ToString() + ")";
                            copyNo++;
                        }
                        CopySelectedObject(copyName);
                    }
                }
                finally
                {
                    Globals.LockWindowUpdate(IntPtr.Zero);
                }
            }
        }

        protected virtual void buttonImport_Click(Object sender, EventArgs e)
        {
        }

        protected virtual void buttonExport_Click(Object sender, EventArgs e)
        {
        }

        protected virtual bool ExportValidation(string exportFile, List<Object> expObjects)
        {
            return true;
        }

        protected virtual void Export(HDDBExport hddbExport, Object obj)
        {
        }



        /// <summary>
        /// Collects the wrapped objects of every selected row and passes them to Protect as one
        /// array; any exception from the loop or from Protect is shown in an error box instead of
        /// propagating.
        /// </summary>
        protected virtual void buttonProtect_Click(Object sender, EventArgs e)
        {
            if (profileOLV == null || profileOLV.SelectedIndices == null || profileOLV.SelectedIndices.Count == 0)
                return;

            try
            {
                List<object> protObjects = new List<object>();
                if (profileOLV.SelectedObjects != null)
                {
                    foreach (ProfileItem pItem in profileOLV.SelectedObjects)
                    {
                        if (pItem != null && pItem.ItemObject != null)
                            protObjects.Add(pItem.ItemObject);
                    }
                }
                Protect(protObjects.ToArray());
            }
            catch (Exception excp)
            {
                LocString locStrCapt1 =
                                new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(excp.Message, locStrCapt1.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);
            }
        }

        protected virtual void Protect(object[] objects)
        {
        }



        protected virtual void buttonPrint_Click(Object sender, EventArgs e)
        {
        }
        protected virtual string GetPrintTitle()
        {
            return "";
        }

        /// <summary>
        /// Unlike IsExactlyOneValidItemSelected, this also treats a missing index collection as no
        /// selection.
        /// </summary>
        protected bool IsExactlyOneSelected()
        {
            if (profileOLV == null || profileOLV.SelectedIndices == null)
                return false;

            return (profileOLV.SelectedIndices.Count == 1);
        }

        protected virtual fmPrintUtil.GraphicalGroups PrintObjects()
        {
            return null;
        }

        #endregion Toolbar Events
        #endregion Event Handlers

        #region Controls Initialization

        /// <summary>
        /// On first display it focuses the list, applies the empty-list rules, marks the panel
        /// loaded and then calls OnPanelLoad.
        /// </summary>
        protected virtual void SettingsBasePanel_Load(Object sender, EventArgs e)
        {
            if (profileOLV != null)
                profileOLV.Select();

            TestForEmptyList();

            isLoaded = true;

            OnPanelLoad();
        }

        protected virtual void OnPanelLoad()
        {
        }

        public bool IsLoaded
        {
            get { return isLoaded; }
        }
        #endregion controls initialization

        #region Profile Object ListView Management
        /// <summary>
        /// Wraps one domain object for the list. ItemName is shown through the name column and used
        /// for all name lookups. Colour and font style are applied per cell by
        /// ProfileOLV_FormatCell, and the icon appears through the icon column. ToString returns
        /// the name, so name comparisons work on the wrapper.
        /// </summary>
        public class ProfileItem
        {
            private object mObject;

            public object ItemObject
            {
                get { return mObject; }
                set { mObject = value; }
            }

            private string mName = string.Empty;

            public string ItemName
            {
                get { return mName; }
                set { mName = value; }
            }

            private Color mColor = Color.Black;

            public Color ItemColor
            {
                get { return mColor; }
                set { mColor = value; }
            }

            private FontStyle mFontStyle;

            public FontStyle ItemFontStyle
            {
                get { return mFontStyle; }
                set { mFontStyle = value; }
            }

            private Image mIcon;

            public Image ItemIcon
            {
                get { return mIcon; }
                set { mIcon = value; }
            }

            /// <summary>
            /// Defaults to black, regular style and no icon.
            /// </summary>
            public ProfileItem(object obj, string name)
                : this(obj, name, Color.Black, FontStyle.Regular, null)
            {
            }

            public ProfileItem(object obj, string name, Color color, FontStyle fontStyle)
                : this(obj, name, color, fontStyle, null)
            {
            }

            /// <summary>
            /// No argument is checked; a null name makes ToString and name lookups see null.
            /// </summary>
            public ProfileItem(object obj, string name, Color color, FontStyle fontStyle, Image icon)
            {
                mObject = obj;
                mName = name;
                mColor = color;
                mFontStyle = fontStyle;
                mIcon = icon;
            }

            public override string ToString()
            {
                return ItemName;
            }
        }


        protected OLVColumn olvProfileIcon;
        protected OLVColumn olvProfileName;
        /// <summary>
        /// Zero-width column that fills leftover space, so the name column can size to its content
        /// without leaving a gap.
        /// </summary>
        protected OLVColumn olvProfileDummy;

        /// <summary>
        /// Creates three columns while the list is frozen. The icon column is fixed at 50 pixels,
        /// not sortable or groupable, shows no text and draws GetProfileIcon's image. The name
        /// column is bound to ItemName. The filler column takes free space. It then turns icons
        /// off, which also builds the column lists, enables per-cell formatting and subscribes the
        /// handlers that Dispose removes.
        /// </summary>
        private void InitializeProfileOLV()
        {
            if (profileOLV == null)
                return;

            profileOLV.Frozen = true;

            olvProfileIcon = new OLVColumn();
            olvProfileName = new OLVColumn();
            olvProfileDummy = new OLVColumn();

            // EmptyProfileListMessage is virtual and is read here during the base constructor,
            // before any derived constructor body runs.
            profileOLV.EmptyListMsg = EmptyProfileListMessage();
            
            profileOLV.ItemsChanged += new EventHandler<ItemsChangedEventArgs>(profileOLV_ItemsChanged);	// auto resize columns with the largest entry
            profileOLV.HotItemChanged += new EventHandler<HotItemChangedEventArgs>(profileOLV_HotItemChanged);
            profileOLV.CellToolTipShowing += new EventHandler<ToolTipShowingEventArgs>(profileOLV_CellToolTipShowing);
            profileOLV.CellRightClick += new EventHandler<CellRightClickEventArgs>(profileOLV_CellRightClick);
            profileOLV.CellEditStarting += new CellEditEventHandler(profileOLV_CellEditStarting);
            profileOLV.CellEditFinishing += new CellEditEventHandler(profileOLV_CellEditFinishing);


            olvProfileName.AspectName = "ItemName";
            olvProfileName.TextAlign = HorizontalAlignment.Left;
            olvProfileName.MinimumWidth = 50;
            olvProfileName.Width = 100;


            olvProfileDummy.AspectName = "";
            olvProfileDummy.MinimumWidth = 0;
            olvProfileDummy.Width = 0;
            olvProfileDummy.FillsFreeSpace = true;
            olvProfileDummy.FillsFreeLastColumnSpace = true;

            olvProfileIcon.AspectName = "ItemIcon";
            olvProfileIcon.HeaderTextAlign = HorizontalAlignment.Center;
            olvProfileIcon.Groupable = false;
            olvProfileIcon.Sortable = false;
            olvProfileIcon.Text = MultiLanguageUtil.TranslateStringID("Form_Settings_PartTypeSettings_Icon", "Icon");
            olvProfileIcon.TextAlign = HorizontalAlignment.Center;

            olvProfileIcon.Width = 50;
            olvProfileIcon.MinimumWidth = 50;
            olvProfileIcon.MaximumWidth = 50;

            // Returns empty text so the icon cell shows only the image, never the Image object's
            // text.
            olvProfileIcon.AspectToStringConverter = delegate(object x)
            {
                return string.Empty;
            };

            // Both getters go through GetProfileIcon, so one override changes the cell value and
            // the drawn image.
            olvProfileIcon.AspectGetter = delegate(object x)
            {
                if (x == null)
                    return null;

                return GetProfileIcon(x as ProfileItem);
            };

            olvProfileIcon.ImageGetter = delegate(object row)
            {
                if (row == null)
                    return null;

                return GetProfileIcon(row as ProfileItem);
            };

            // Must follow the column creation, because the setter rebuilds the list's column
            // collections from these fields.
            ProfileOLV_HasIcons = false;
            profileOLV.CheckBoxes = false;
            profileOLV.FormatCell += new EventHandler<FormatCellEventArgs>(ProfileOLV_FormatCell);
            profileOLV.UseCellFormatEvents = true;

            profileOLV.SelectionChanged += new EventHandler(profileOLV_SelectionChanged);

            profileOLV.Frozen = false;
        }

        /// <summary>
        /// Call this method on splitter Dragged event
        /// </summary>
        public void UpdateOLVSize()
        {
            // Auto-sizes columns to content, then nudges the width by one pixel and back to
            // trigger the control's resize handling, after which the filler column can take the
            // remaining width.
            if (profileOLV != null)
            {
                try
                {
                    Globals.LockWindowUpdate(this.Handle); 
                    //IMPORTANT: 
                    //Here may appears some flickering because of two
                    //consecutive resizing. The first is not required
                    //but shows the visible column width before the 
                    //second resizing happens. Unfortunately Unfreeze/
                    //Freeze doesn't help.
                    profileOLV.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                    profileOLV.Width -= 1;
                    profileOLV.Width += 1;
                }
                finally
                {
                    Globals.LockWindowUpdate(IntPtr.Zero);
                }
            }
        }

        /// <summary>
        /// Returns null for no selection, several selected rows, or a selected row that is not a
        /// ProfileItem.
        /// </summary>
        protected ProfileItem GetSelectedItem()
        {
            if (profileOLV == null || profileOLV.SelectedIndices == null || profileOLV.SelectedIndices.Count != 1 || profileOLV.SelectedObject == null)
                return null;

            ProfileItem pItem = profileOLV.SelectedObject as ProfileItem;

            return pItem;
        }


        /// <summary>
        /// Override to compute icons per item; the base returns the item's stored icon, or null for
        /// a non-ProfileItem row.
        /// </summary>
        protected virtual Image GetProfileIcon(ProfileItem pItem)
        {
            if (pItem == null)
                return null;
            else
                return pItem.ItemIcon;
        }

        /// <summary>
        /// Rebuilds both the master column list and the displayed columns in the order icon, name,
        /// filler; the icon column is included only while visible.
        /// </summary>
        private void InitializeProfileOLV_Columns()
        {
            if (profileOLV == null)
                return;

            #region All Columns

            if (profileOLV.AllColumns != null)
            {
                profileOLV.AllColumns.Clear();

                if (olvProfileIcon != null && olvProfileIcon.IsVisible)
                    profileOLV.AllColumns.Add(olvProfileIcon);

                profileOLV.AllColumns.Add(olvProfileName);
                profileOLV.AllColumns.Add(olvProfileDummy);
            }

            if (profileOLV.Columns != null)
            {
                profileOLV.Columns.Clear();

                if (olvProfileIcon != null && olvProfileIcon.IsVisible)
                    profileOLV.Columns.Add(olvProfileIcon);

                profileOLV.Columns.Add(olvProfileName);
                profileOLV.Columns.Add(olvProfileDummy);
            }
            #endregion
        }

        /// <summary>
        /// Colours each cell of a ProfileItem row and applies its font style on top of the cell's
        /// current font; other rows keep the default look.
        /// </summary>
        void ProfileOLV_FormatCell(object sender, FormatCellEventArgs e)
        {
            if (e == null || e.Model == null)
                return;

            ProfileItem pItem = e.Model as ProfileItem;

            if (pItem == null)
                return;

            if (e != null && e.SubItem != null)
            {
                e.SubItem.ForeColor = pItem.ItemColor;
                e.SubItem.Font = ObjectCache.GetFont(e.SubItem.Font, pItem.ItemFontStyle);
            }
        }

        /// <summary>
        /// Turning icons on sets the icon column to 50 pixels. Turning them off sets it to 0 and
        /// removes the small image list. Either way the column lists are rebuilt. Set
        /// ProfileOLV_IconSize after this, because this setter overwrites its widths.
        /// </summary>
        public bool ProfileOLV_HasIcons
        {
            get
            {
                if (olvProfileIcon == null)
                    return false;

                return olvProfileIcon.IsVisible;
            }
            set
            {
                if (olvProfileIcon != null)
                {
                    olvProfileIcon.IsVisible = value;
                    olvProfileIcon.Width = (value ? 50 : 0);
                    olvProfileIcon.MinimumWidth = (value ? 50 : 0);
                    olvProfileIcon.MaximumWidth = (value ? 50 : 0);

                    if (!value && profileOLV != null)
                        profileOLV.SmallImageList = null;
                }

                InitializeProfileOLV_Columns();
            }
        }

        private Size profileOLV_IconSize = new Size();

        /// <summary>
        /// Example: 32x32 icons give a row height of 31 and an icon column fixed at 38 pixels (32 +
        /// 6).
        /// </summary>
        public Size ProfileOLV_IconSize
        {
            get { return profileOLV_IconSize; }
            set
            {
                profileOLV_IconSize = value;

                if (profileOLV != null)
                    profileOLV.RowHeight = profileOLV_IconSize.Height - 1;

                int sizeExtension = 6;

                if (olvProfileIcon != null)
                {
                    olvProfileIcon.MinimumWidth = profileOLV_IconSize.Width + sizeExtension;
                    olvProfileIcon.Width = profileOLV_IconSize.Width + sizeExtension;
                    olvProfileIcon.MaximumWidth = profileOLV_IconSize.Width + sizeExtension;
                }
            }
        }


        /// <summary>
        /// Reads true whenever the list has a drag source. Setting true installs a simple drag
        /// source, a rearranging drop sink and the Dropped handler; setting false removes all
        /// three.
        /// </summary>
        public bool ProfileOLV_RearrangingDragDrop
        {
            get { return (profileOLV != null && profileOLV.DragSource != null); }

            set
            {
                if (profileOLV != null)
                {
                    if (value)
                    {
                        profileOLV.DragSource = new SimpleDragSource();
                        profileOLV.DropSink = new RearrangingDropSink(false);
                        profileOLV.Dropped += new EventHandler<OlvDropEventArgs>(profileOLV_Dropped);
                    }
                    else
                    {
                        profileOLV.DragSource = null;
                        profileOLV.DropSink = null;
                        profileOLV.Dropped -= new EventHandler<OlvDropEventArgs>(profileOLV_Dropped);
                    }
                }
            }
        }

        /// <summary>
        /// Collects the dragged rows that are ProfileItems and passes them, with the target index,
        /// to ItemDropped. A drop below an item becomes index -1. Drops are ignored on an empty
        /// list or while drag-and-drop is switched off. The event is marked handled, so the
        /// reordering itself is up to ItemDropped.
        /// </summary>
        protected void profileOLV_Dropped(Object sender, OlvDropEventArgs e)
        {
            if (profileOLV != null)
            {
                if (profileOLV.GetItemCount() < 1 || !mAllowDragDrop || e == null || e.DataObject == null)
                    return;

                OLVDataObject olvData = e.DataObject as OLVDataObject;

                if (olvData == null)
                    return;

                List<ProfileItem> dropProfiles = new List<ProfileItem>();

                if (olvData.ModelObjects != null)
                    foreach (object draggedObj in olvData.ModelObjects)
                    {
                        if (draggedObj != null)
                        {
                            ProfileItem draggedProf = draggedObj as ProfileItem;
                            if (draggedProf != null)
                                dropProfiles.Add(draggedProf);
                        }
                    }
                int dropIndex = e.DropTargetIndex;

                if (e.DropTargetLocation == DropTargetLocation.BelowItem)
                    dropIndex = -1;

                ItemDropped(dropIndex, dropProfiles);


                e.Handled = true;
            }   
        }


        /// <summary>
        /// Override for panel-specific empty text; it is read once, in InitializeProfileOLV.
        /// </summary>
        protected virtual string EmptyProfileListMessage()
        {
            return MultiLanguageUtil.TranslateStringID("Form_Settings_General_EmptyListMsg", "This list is empty");
        }

        #region Profile OLV Events


        /// <summary>
        /// Resizes the name column to its widest entry whenever the list's items change.
        /// </summary>
        protected virtual void profileOLV_ItemsChanged(object sender, ItemsChangedEventArgs e)
        {
            if (olvProfileName != null)
                olvProfileName.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
        }


        /// <summary>
        /// These empty handlers are override points; InitializeProfileOLV attaches them and Dispose
        /// detaches them.
        /// </summary>
        protected virtual void profileOLV_HotItemChanged(object sender, HotItemChangedEventArgs e)
        {
        }

        protected virtual void profileOLV_CellToolTipShowing(object sender, ToolTipShowingEventArgs e)
        {
        }

        protected virtual void profileOLV_CellRightClick(object sender, CellRightClickEventArgs e)
        {
        }

        protected virtual void profileOLV_CellEditFinishing(Object sender, InterfaceListView.CellEditEventArgs e)
        {
        }

        protected virtual void profileOLV_CellEditStarting(Object sender, InterfaceListView.CellEditEventArgs e)
        {
        }

        #endregion
        #endregion

        #region Toolbar Management
        #endregion Toolbar Management

        #region Std Controls

        /// <summary>
        /// Created in InitializeComponent and spanning both rows of the list table; nearly every
        /// method checks it for null before use.
        /// </summary>
        protected ProfileObjectListView profileOLV;
        protected Panel panelContent;
        protected Panel panelList;
        /// <summary>
        /// Three rows (name, content, toolbar) by two columns (list, content); the constructor and
        /// HideItemList also find it by its designer name.
        /// </summary>
        protected CustomTableLayoutPanel CustomTableLayoutPanelBase;
        private CustomTableLayoutPanel CustomTableLayoutPanelButtons;
        private CustomTableLayoutPanel CustomTableLayoutPanelNewSetting;
        private Label labelName;
        /// <summary>
        /// Shows the selected item's name while browsing and takes the new name in new or edit
        /// mode.
        /// </summary>
        protected CustomTextBox textBoxNewSettingName;
        protected CustomTableLayoutPanel CustomTableLayoutPanelList;

        #endregion Std Controls

        /// <summary>
        /// With disposing true, it first restores an open edit from its backup so unapplied changes
        /// are undone. It then disposes designer components, removes every CloseDialogEvent
        /// subscriber and detaches the list handlers before the base disposes the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (mHasBeenDisposed)
                return;
            if (disposing)
            {
                if (mInEditMode)
                {
                    if (mEditedObject != null && mEditedObject.ItemObject != null)
                        ResetDataFromBackupObject(mEditedObject.ItemObject);
                }

                if (components != null)
                {
                    components.Dispose();
                }
                if (CloseDialogEvent != null)
                {
                    CloseDialog d;
                    // GetInvocationList returns a separate array, so removing subscribers inside
                    // the loop is allowed.
                    foreach (Delegate del in CloseDialogEvent.GetInvocationList())
                    {
                        d = (CloseDialog)del;
                        CloseDialogEvent -= d;
                    }
                }

                if (profileOLV != null)
                {
                    // Removal with a new delegate works because delegates with the same target and
                    // method compare equal.
                    profileOLV.ItemsChanged -= new EventHandler<ItemsChangedEventArgs>(profileOLV_ItemsChanged);
                    profileOLV.HotItemChanged -= new EventHandler<HotItemChangedEventArgs>(profileOLV_HotItemChanged);
                    profileOLV.CellToolTipShowing -= new EventHandler<ToolTipShowingEventArgs>(profileOLV_CellToolTipShowing);
                    profileOLV.CellRightClick -= new EventHandler<CellRightClickEventArgs>(profileOLV_CellRightClick);
                    profileOLV.CellEditStarting -= new CellEditEventHandler(profileOLV_CellEditStarting);
                    profileOLV.CellEditFinishing -= new CellEditEventHandler(profileOLV_CellEditFinishing);
                    profileOLV.FormatCell -= new EventHandler<FormatCellEventArgs>(ProfileOLV_FormatCell);
                    profileOLV.SelectionChanged -= new EventHandler(profileOLV_SelectionChanged);
                } 
            }

            // Set even when disposing is false, so a later explicit Dispose does nothing.
            mHasBeenDisposed = true;
            base.Dispose(disposing);
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{ 
            this.panelContent = new System.Windows.Forms.Panel();
            this.CustomTableLayoutPanelButtons = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelNewSetting = new valneVex.Components.CustomTableLayoutPanel();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxNewSettingName = new valneVex.Components.CustomTextBox();
            this.panelList = new System.Windows.Forms.Panel();
            this.CustomTableLayoutPanelList = new valneVex.Components.CustomTableLayoutPanel();
            this.profileOLV = new valneVex.Components.ProfileObjectListView();
            this.CustomTableLayoutPanelBase = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelBase.SuspendLayout();
            this.CustomTableLayoutPanelNewSetting.SuspendLayout();
            this.panelList.SuspendLayout();
            this.CustomTableLayoutPanelList.SuspendLayout();
            this.SuspendLayout();
            // 
            // CustomTableLayoutPanelBase
            // 
            this.CustomTableLayoutPanelBase.ColumnCount = 2;
            this.CustomTableLayoutPanelBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.CustomTableLayoutPanelBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.CustomTableLayoutPanelBase.Controls.Add(this.panelContent, 1, 1);
            this.CustomTableLayoutPanelBase.Controls.Add(this.CustomTableLayoutPanelButtons, 1, 2);
            this.CustomTableLayoutPanelBase.Controls.Add(this.CustomTableLayoutPanelNewSetting, 1, 0);
            this.CustomTableLayoutPanelBase.Controls.Add(this.panelList, 0, 0);
            this.CustomTableLayoutPanelBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelBase.Location = new System.Drawing.Point(0, 0);
            this.CustomTableLayoutPanelBase.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelBase.Name = "CustomTableLayoutPanelBase";
            this.CustomTableLayoutPanelBase.RowCount = 3;
            this.CustomTableLayoutPanelBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.CustomTableLayoutPanelBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelBase.TabIndex = 0;
            // 
            // panelContent
            // 
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContent.Location = new System.Drawing.Point(300, 40);
            this.panelContent.Margin = new System.Windows.Forms.Padding(0);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(422, 328);
            this.panelContent.TabIndex = 1;
            // 
            // CustomTableLayoutPanelButtons
            // 
            this.CustomTableLayoutPanelButtons.ColumnCount = 1;
            this.CustomTableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelButtons.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelButtons.Name = "CustomTableLayoutPanelButtons";
            this.CustomTableLayoutPanelButtons.RowCount = 1;
            this.CustomTableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelButtons.TabIndex = 2;
            // 
            // CustomTableLayoutPanelNewSetting
            // 
            this.CustomTableLayoutPanelNewSetting.ColumnCount = 2;
            this.CustomTableLayoutPanelNewSetting.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.CustomTableLayoutPanelNewSetting.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelNewSetting.Controls.Add(this.labelName, 0, 0);
            this.CustomTableLayoutPanelNewSetting.Controls.Add(this.textBoxNewSettingName, 1, 0);
            this.CustomTableLayoutPanelNewSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelNewSetting.Location = new System.Drawing.Point(300, 0);
            this.CustomTableLayoutPanelNewSetting.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelNewSetting.Name = "CustomTableLayoutPanelNewSetting";
            this.CustomTableLayoutPanelNewSetting.RowCount = 1;
            this.CustomTableLayoutPanelNewSetting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelNewSetting.Size = new System.Drawing.Size(422, 40);
            this.CustomTableLayoutPanelNewSetting.TabIndex = 4;
            // 
            // labelName
            // 
            this.labelName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelName.AutoSize = true;
            this.labelName.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelName.Location = new System.Drawing.Point(3, 13);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(94, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Tag = "General_Name";
            this.labelName.Text = "Name";
            // 
            // textBoxNewSettingName
            // 
            this.textBoxNewSettingName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxNewSettingName.Location = new System.Drawing.Point(103, 10);
            this.textBoxNewSettingName.Name = "textBoxNewSettingName";
            this.textBoxNewSettingName.Size = new System.Drawing.Size(316, 20);
            this.textBoxNewSettingName.TabIndex = 1;
            // 
            // panelList
            // 
            this.panelList.Controls.Add(this.CustomTableLayoutPanelList);
            this.panelList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelList.Margin = new System.Windows.Forms.Padding(2);
            this.panelList.Name = "panelList";
            this.CustomTableLayoutPanelBase.SetRowSpan(this.panelList, 3);
            this.panelList.TabIndex = 5;
            // 
            // CustomTableLayoutPanelList
            // 
            this.CustomTableLayoutPanelList.ColumnCount = 1;
            this.CustomTableLayoutPanelList.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelList.Controls.Add(this.profileOLV, 0, 0);
            this.CustomTableLayoutPanelList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelList.Location = new System.Drawing.Point(0, 0);
            this.CustomTableLayoutPanelList.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelList.Name = "CustomTableLayoutPanelList";
            this.CustomTableLayoutPanelList.RowCount = 2;
            this.CustomTableLayoutPanelList.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelList.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.CustomTableLayoutPanelList.Size = new System.Drawing.Size(294, 402);
            this.CustomTableLayoutPanelList.TabIndex = 0;
            // 
            // profileOLV
            // 
            this.profileOLV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.profileOLV.Margin = new System.Windows.Forms.Padding(0);
            this.profileOLV.Name = "profileOLV";
            this.profileOLV.TabIndex = 1;
            this.CustomTableLayoutPanelList.SetRowSpan(this.profileOLV, 2);

            this.InitializePanelControls();

			// 
			// SettingsBasePanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.CustomTableLayoutPanelBase);
			this.Name = "SettingsBasePanel";
			this.Size = new System.Drawing.Size(722, 408);
			this.Load += new System.EventHandler(this.SettingsBasePanel_Load);
            this.CustomTableLayoutPanelBase.ResumeLayout(false);
            this.CustomTableLayoutPanelNewSetting.ResumeLayout(false);
            this.CustomTableLayoutPanelNewSetting.PerformLayout();
            this.panelList.ResumeLayout(false);
            this.CustomTableLayoutPanelList.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
