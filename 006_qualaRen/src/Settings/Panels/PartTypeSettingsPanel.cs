/*
 * A settings panel that lists every built-in dental part type and shows a grid of the user-defined
 * part types of the selected one. In the grid, user types can be added, renamed, given an icon or
 * removed. Construction builds the controls, loads the part-type icons and fills the base list.
 * ParentDialogLoad must then run to add the grid columns and restore the saved grid layout, which
 * Dispose writes back under the same key. Selecting a base type reloads the grid from the shared
 * UserPartTypeSet, which each method creates lazily on first use. Grid changes reach storage only
 * through EditSelectedObject and the leave-edit branch of buttonEdit_Click, which push entries
 * into the set and call SaveAll.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sylenix.Dental;
using valneVex;
using valneVex.AppLogic;
using valneVex.Components;
using valneVex.Settings.Panels;
using valneVex.Windows.Dialogs;
using landaRex;
using InfoBox;
using InterfaceListView;
using LocString = Sylenix.Utils.LocString;
using Color = System.Drawing.Color;

namespace qualaRen.Settings.Panels
{
    public partial class PartTypeSettingsPanel : SettingsBasePanel
    {
        #region private control data

        // The set of stored user part types. It's used to read, add, remove and save the user part types
        // of the part types.
        private UserPartTypeSet             userPTSet;

        // The following variable contains a backup of the user part types that were shown when the user entered
        // edit mode. When edit mode is left, these entries are stored again.
        List<UserPartType>                  editUserPartTypes;

        /// <summary>
        /// Part-type icons at 32 by 32 pixels, keyed by identifier strings. They are built in
        /// GetImages and disposed in Dispose, and the list must exist before any icon lookup,
        /// because OLV_GetIcon and InsertUserDefinedPTs read from it.
        /// </summary>
        private ImageList                   mImageList;
        /// <summary>
        /// Shared tool tip for the add and remove buttons. It is created in InitializeButtons and
        /// released in Dispose.
        /// </summary>
        private ToolTip                     mToolTip;
        /// <summary>
        /// Re-entry guard for listViewUDTypes_CellEditStarting. It stays set while the icon picker
        /// dialog is open, so a second start event during that time returns at once.
        /// </summary>
        private bool                        isCellEditStarting;

        List<string>                        mDeletedUDTypes = new List<string>();
        #endregion private control data        

        #region constructor / dispose / initialization
        public PartTypeSettingsPanel()
        {
            // InitializeComponent calls InitializePanelControls at its end, so the image list, the
            // base part-type list and the button images are loaded before the rest of this
            // constructor runs.
            InitializeComponent();

            Globals.SetLabelFont(this);

            // because of the dynamic column filling of the user part types taskdata in the dialog, the 
            // panel height must be corrected
            mBasisSize.Height += (ControlUtil.GetGroupBoxHeight(groupBoxData) + 200);

            // Let the base class initialize the data control
            InitializeDataControl(CustomTableLayoutPanelUDTypes);

            // The base panel's new, delete, copy, reset, import, export and print buttons are
            // hidden. User-defined types are managed with the add and remove buttons beside the
            // grid instead.
            HideNewButton();
            HideDeleteButton();
            HideCopyButton();
            HideResetButton();
            HideImportButton();
            HideExportButton();
            HidePrintButton();

            mCanEditName = false;
        }

        /// <summary>
        /// Order matters here. GetImages must fill mImageList before InsertPartTypeData runs,
        /// because OLV_GetIcon reads from the image list for any part type that has no icon of its
        /// own.
        /// </summary>
        private void InitializePanelControls()
        {
            // Initialize the images
            GetImages();
            InsertPartTypeData();

            InitializeButtons();
        }

        /// <summary>
        /// The hosting dialog must call this after construction, because the grid columns and most
        /// grid handlers are only added here. The stored layout is restored after the columns are
        /// added and the rows are filled.
        /// </summary>
        public void ParentDialogLoad()
        {
            InitializeUseDefinedPTListColumns();
            InsertUserDefinedPTs();

            // When AppGlobals is unavailable, the grid keeps its default layout.
            if (AppGlobals.Instance() != null)
            {
                // Restores the layout string that Dispose saved under the same key.
                listViewUDTypes.RestoreStateFromString((string)AppGlobals.Instance().GetValue("parttypesettings_userPartTypeOLV_state"));
            }
        }

        private void InsertPartTypeData()
        {
            ProfileOLV_HasIcons = true;
            ProfileOLV_IconSize = new Size(Globals.StandardListIconSize, Globals.StandardListIconSize);
            profileOLV.ClearObjects();

            // Each non-null built-in part type becomes one entry, with its icon scaled to the
            // standard list icon size so all entries line up.
            Sylenix.Dental.PartType[] partTypes = Sylenix.Dental.PartTypeSet.AllPartTypes();
            if (partTypes != null)
            {
                Image resizedImage;

                // Insert all part types
                foreach (Sylenix.Dental.PartType pT in partTypes)
                {
                    if (pT != null)
                    {
                        resizedImage = GraphicsUtil.ResizeImage(OLV_GetIcon(pT), Globals.StandardListIconSize, Globals.StandardListIconSize);
                        profileOLV.AddObject(new ProfileItem(pT, pT.LocString, Color.Black, FontStyle.Regular, resizedImage));
                    }
                }

                // Selects the first entry so that GetSelectedItemObject returns a base type from
                // the start and InsertUserDefinedPTs has something to load.
                profileOLV.SelectedIndex = 0;
                profileOLV.EnsureVisible(0);

                UpdateOLVSize();
            }
        }

        private void GetImages()
        {
            // The returned image list is keyed by identifier strings. OLV_GetIcon looks it up by
            // BaseIdentifierString, and InsertUserDefinedPTs looks it up by the type value's
            // string.
            mImageList = qualaRen.AppLogic.ImageOperations.GetPartTypeIcons(new Size(32, 32));

            // The picture box is two pixels wider and higher than the coping icon, and the first
            // layout column is set four pixels wider than the box. Example: a 32 by 32 icon gives
            // a 34 by 34 box and a column width of 38.
            pictureBoxUDTypes.Size = new Size(Globals.imBmpPartIconCoping.Size.Width + 2, Globals.imBmpPartIconCoping.Size.Height + 2);
            CustomTableLayoutPanelUDTypes.ColumnStyles[0].Width = pictureBoxUDTypes.Width + 4;
        }

        private void InitializeButtons()
        {
            // Button images come from the shared image folder given as a relative path. The tool
            // tip texts are translated, with English fallbacks.
            ControlUtil.InsertButtonImage(buttonAddUDType, PathUtil.GetBitmap("..\\..\\config\\Images\\", Globals.imageButtonAdd, true));
            mToolTip = ControlUtil.CreateCommonToolTip();
            mToolTip.SetToolTip(buttonAddUDType, MultiLanguageUtil.TranslateStringID("Form_Settings_PartTypeSettings_AddUserDefinedPartType", "Add user-defined part type"));

            ControlUtil.InsertButtonImage(buttonRemoveUDType, PathUtil.GetBitmap("..\\..\\config\\Images\\", Globals.imageButtonRemove, true));
            mToolTip.SetToolTip(buttonRemoveUDType, MultiLanguageUtil.TranslateStringID("Form_Settings_PartTypeSettings_RemoveUserDefinedPartType", "Remove user-defined part type"));
        }
        #endregion constructor / dispose / initialization

        #region public functions
        /// <summary>
        /// Returns the part type behind the selected base-list entry. It returns null when nothing
        /// is selected or when the entry holds no PartType.
        /// </summary>
        public Sylenix.Dental.PartType GetSelectedItemObject()
        {
            ProfileItem             profileItem             = GetSelectedItem();

            if (profileItem == null || profileItem.ItemObject == null)
                return null;

            Sylenix.Dental.PartType                    pT          = profileItem.ItemObject as Sylenix.Dental.PartType;

            return pT;
        }

        /// <summary>
        /// Returns the string form of the first selected grid row. It returns an empty string when
        /// the grid is absent or nothing is selected.
        /// </summary>
        public string GetSelectedUDName()
        {
            if (listViewUDTypes == null || listViewUDTypes.SelectedItems == null || listViewUDTypes.SelectedItems.Count < 1)
                return string.Empty;

            return listViewUDTypes.SelectedItems[0].ToString();
        }
        #endregion public functions

        #region private functions
        /// <summary>
        /// Runs after the base class has handled the selection, and changes nothing when the base
        /// returns false. With a selection, the name box and picture show the selected base type;
        /// without one, both are cleared. The grid is always reloaded at the end.
        /// </summary>
        protected override bool SetSelectedObjectData()
        {
            if (!base.SetSelectedObjectData())
                return false;

            ProfileItem profileItem = GetSelectedItem();
            if (profileItem != null)
            {
                textBoxNewSettingName.Text = profileItem.ItemName;
                Sylenix.Dental.PartType pT = GetSelectedItemObject();
                if (pT != null)
                {
                    // Shows the base type's own icon or, failing that, its image-list icon through
                    // OLV_GetIcon.
                    pictureBoxUDTypes.Image = OLV_GetIcon(pT);
                }
            }
            else
            {
                textBoxNewSettingName.Text = "";
                pictureBoxUDTypes.Image = null;
            }

            // The grid is reloaded last, so the icon column's fallback, which reads the current
            // selection, already sees the newly selected base type.
            InsertUserDefinedPTs();
            return true;
        }

        /// <summary>
        /// Initializes the icon list columns.
        /// </summary>
        private void InitializeUseDefinedPTListColumns()
        {
            // Returns early if the grid was never created. Every call appends the three columns
            // again, so this is meant to run once.
            if (listViewUDTypes == null)
                return;

            // Frozen stays set during the column setup and is cleared at the end of this method.
            listViewUDTypes.Frozen = true;

            // - Create the columns for the user-defined part types list
            listViewUDTypes.AllColumns.Add(olvColumnTypeName);
            listViewUDTypes.AllColumns.Add(olvColumnLocString);
            listViewUDTypes.AllColumns.Add(olvColumnIcon);

            // - Add the information to the object list views
            listViewUDTypes.Columns.AddRange(new ColumnHeader[] { this.olvColumnTypeName, this.olvColumnLocString, this.olvColumnIcon });
            // A row height of 32 matches the 32 by 32 size that user icons are scaled to when they
            // are added or picked.
            listViewUDTypes.EmptyListMsg = MultiLanguageUtil.TranslateStringID("Form_Settings_PartTypeSettings_EmptyListMessage", "No user-defined part types were created for this part type");
            listViewUDTypes.RowHeight = 32;
            // These three handlers and the two edit handlers below are removed again in Dispose.
            listViewUDTypes.CellToolTipShowing += new EventHandler<ToolTipShowingEventArgs>(listViewUDTypes_CellToolTipShowing);
            listViewUDTypes.SelectionChanged += new EventHandler(listViewUDTypes_SelectionChanged);
            listViewUDTypes.CellRightClick += new EventHandler<CellRightClickEventArgs>(listViewUDTypes_CellRightClick);

			// 
			// olvColumnTypeName
			// 
            olvColumnTypeName.AspectName = "InternName";
            olvColumnTypeName.HeaderTextAlign = HorizontalAlignment.Center;
			olvColumnTypeName.Text = MultiLanguageUtil.TranslateStringID("Form_Settings_PartTypeSettings_InternName", "Intern name");
			olvColumnTypeName.TextAlign = HorizontalAlignment.Left;
			olvColumnTypeName.MinimumWidth = 50;
			olvColumnTypeName.Width = 100;
            olvColumnTypeName.FillsFreeLastColumnSpace = true;
			// 
			// olvColumnLocString
			// 
            olvColumnLocString.AspectName = "LocalName";
            olvColumnLocString.HeaderTextAlign = HorizontalAlignment.Center;
            olvColumnLocString.IsTileViewColumn = true;
			olvColumnLocString.Text = MultiLanguageUtil.TranslateStringID("Form_Settings_PartTypeSettings_LocalName", "Local name");
			olvColumnLocString.TextAlign = HorizontalAlignment.Left;
			olvColumnLocString.MinimumWidth = 50;
			olvColumnLocString.Width = 100;
            olvColumnLocString.FillsFreeLastColumnSpace = true;

            // The icon column shows only an image. Its aspect is a Bitmap, the string converter
            // returns an empty string so no text is drawn, and sorting and grouping are turned
            // off.
            olvColumnIcon.AspectName = "UserIcon";
            olvColumnIcon.HeaderTextAlign = HorizontalAlignment.Center;
            olvColumnIcon.Groupable = false;
            olvColumnIcon.Sortable = false;
            olvColumnIcon.Text = MultiLanguageUtil.TranslateStringID("Form_Settings_PartTypeSettings_Icon", "Icon");
            olvColumnIcon.TextAlign = HorizontalAlignment.Center;
            olvColumnIcon.Width = 50;
            olvColumnIcon.MinimumWidth = 50;
            olvColumnIcon.MaximumWidth = 50;
            // A row with its own user icon shows that icon. Otherwise the row falls back to the
            // icon of the currently selected base type, so rows without custom icons show the base
            // type's picture. Null is returned only when neither icon exists.
            olvColumnIcon.AspectGetter = delegate (object x)
            {
                Bitmap userIcon = ((Sylenix.Dental.UserPartType)x).UserIcon;
                if (userIcon != null)
                {
                    return userIcon;
                }
                else
                {
                    Sylenix.Dental.PartType iPT = GetSelectedItemObject();
                    if (iPT != null)
                        return OLV_GetIcon(iPT);
                }
                return null;
            };
            olvColumnIcon.AspectToStringConverter = delegate (object x)
            {
                return String.Empty;
            };
            // Uses the same fallback rule as the aspect getter. This delegate supplies the image
            // that is actually drawn in the cell.
            olvColumnIcon.ImageGetter = delegate (object row)
            {
                Bitmap userIcon = ((Sylenix.Dental.UserPartType)row).UserIcon;
                if (userIcon != null)
                {
                    return userIcon;
                }
                else
                {
                    Sylenix.Dental.PartType iPT = GetSelectedItemObject();
                    if (iPT != null)
                        return OLV_GetIcon(iPT);
                }
                return null;
            };

            // Starting an edit on the icon column opens a picker instead of an editor, and
            // finishing an edit on a name column validates the new value.
            listViewUDTypes.CellEditStarting += new CellEditEventHandler(listViewUDTypes_CellEditStarting);
            listViewUDTypes.CellEditFinishing += new CellEditEventHandler(listViewUDTypes_CellEditFinishing);

            listViewUDTypes.Frozen = false;
        }

        /// <summary>
        /// Prefers the part type's own Icon. Only when that is null does it look up
        /// BaseIdentifierString in mImageList, and it returns null when the key is absent.
        /// </summary>
        private Image OLV_GetIcon(Sylenix.Dental.IPartType iPT)
        {
            if (iPT == null)
                return null;

            Bitmap icon = iPT.Icon;
            if (icon != null)
                return icon;

            Image resultImage = null;

            if (iPT != null && mImageList.Images.ContainsKey(iPT.BaseIdentifierString))
            {
                resultImage = mImageList.Images[mImageList.Images.IndexOfKey(iPT.BaseIdentifierString)];
            }

            return resultImage;
        }

        /// <summary>
        /// Text cells edit normally. An edit on the icon cell opens an image picker and is then
        /// cancelled.
        /// </summary>
        private void listViewUDTypes_CellEditStarting(object sender, CellEditEventArgs e)
        {
            // If we don't have rowobject, so we are not on a row
            if (e.RowObject == null)
                return;

            // catch the second call of this function
            if (isCellEditStarting)
                return;

            // Set before the modal picker opens and cleared at the end, so a repeated start event
            // while the dialog is up is ignored.
            isCellEditStarting = true;

            // A picked image is scaled to 32 by 32 and the row is redrawn; a cancelled picker
            // leaves the old icon. e.Cancel is set in both cases, so no text editor appears for
            // the icon cell.
            if (e.Column.AspectName.Equals("UserIcon"))
            {
                Sylenix.Dental.UserPartType ownedUserIcon = e.RowObject as Sylenix.Dental.UserPartType;
                if (ownedUserIcon != null)
                {
                    // Get the icon the user has selected from the dialog
                    Bitmap userIcon = Globals.GetIconFromUser(String.Empty, String.Empty, this);
                    if (userIcon != null)
                    {
                        ownedUserIcon.UserIcon = GraphicsUtil.ResizeImage(userIcon, 32, 32);
                        // Refreshing the row makes the changed object's new icon visible at once.
                        listViewUDTypes.RefreshItem(listViewUDTypes.GetItem(e.ListViewItem.Index));
                    }
                }

                // Cancel the cell editing, so that the drop down list is hidden again and the text of the 
                // cell doesn't act as if we were in edit mode
                e.Cancel = true;
            }

            isCellEditStarting = false;
        }

        /// <summary>
        /// Validates inline edits of the two name columns. Setting e.Cancel rejects the value and
        /// keeps the old one, and the check methods have already shown the reason in a message box.
        /// The edited row is passed as editUPT so that it is skipped in the uniqueness checks.
        /// </summary>
        private void listViewUDTypes_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            if (e.RowObject == null || e.NewValue == null)
            {
                return;
            }

            Sylenix.Dental.UserPartType ownedUPT = e.RowObject as Sylenix.Dental.UserPartType;
            if (ownedUPT == null)
                return;

            if (e.Column.AspectName.Equals("InternName"))
            {
                string ownedInternName = e.NewValue as System.String;
                // Example: renaming row A to an intern name held by another user type makes
                // IsInternNameUnique return false, so Cancel becomes true. An empty name fails the
                // first check, and the second check is then not run.
                e.Cancel = !IsInternNameNotEmpty(ownedInternName) || !IsInternNameUnique(ownedInternName, ownedUPT);
            }
            if (e.Column.AspectName.Equals("LocalName"))
            {
                string ownedLocalName = e.NewValue as System.String;
                e.Cancel = !IsLocalNameNotEmpty(ownedLocalName) || !IsLocalNameUnique(ownedLocalName, ownedUPT); 
            }
        }

        /// <summary>
        /// The remove button is enabled only while at least one row is selected.
        /// </summary>
        private void listViewUDTypes_SelectionChanged(object sender, EventArgs e)
        {
            if (listViewUDTypes != null && buttonRemoveUDType != null)
                buttonRemoveUDType.Enabled = listViewUDTypes.SelectedItems.Count > 0;
        }

        private void listViewUDTypes_CellToolTipShowing(object sender, ToolTipShowingEventArgs e)
        {
            // The icon cell of a row with a user-defined icon offers its removal by right click.
            if (mInEditMode && e.Column != null && e.Column.AspectName == "UserIcon")
                e.Text = MultiLanguageUtil.TranslateStringID("Form_Settings_PartTypeSettings_RemoveUserIconToolTip", "Right click to remove the user-defined icon");
        }

        /// <summary>
        /// Offers a context menu only in edit mode, only on the icon column, and only for a row
        /// whose Icon is not null. Any other right click leaves the menu unset.
        /// </summary>
        private void listViewUDTypes_CellRightClick(object sender, CellRightClickEventArgs e)
        {
            if (!mInEditMode)
                return;

            Sylenix.Dental.IPartType owner = e.Model as Sylenix.Dental.IPartType;
            if (owner == null)
                return;

            if (e.Column.AspectName != "UserIcon")
                return;

            if (owner.Icon == null)
                return;

            // There is already a user-defined icon in this row, so maybe the user wants to remove his icon
            ContextMenuStrip ownedMenu = new ContextMenuStrip();
            // Show 'remove user-defined icon'
            ToolStripMenuItem removeUserDefinedIconToolStripMenu = new ToolStripMenuItem(MultiLanguageUtil.TranslateStringID("Form_Settings_PartTypeSettings_RemoveUserIcon", "Remove user-defined icon"), PathUtil.GetBitmap("..\\..\\config\\Images\\", Globals.imageButtonRemove, true), OLV_ContextMenu_RemoveUserIcon_Click);
            ownedMenu.Items.Add(removeUserDefinedIconToolStripMenu);

            // The menu is handed to the grid through the event args rather than shown here.
            e.MenuStrip = ownedMenu;
        }

        /// <summary>
        /// Acts on the grid's selected row. It clears that row's user icon and redraws it, so the
        /// base-type fallback icon appears. Only the in-memory object changes until a later save.
        /// </summary>
        private void OLV_ContextMenu_RemoveUserIcon_Click(object sender, EventArgs e)
        {
            if (listViewUDTypes.SelectedObject == null)
                return;

            Sylenix.Dental.UserPartType owner = listViewUDTypes.SelectedObject as Sylenix.Dental.UserPartType;
            if (owner == null)
                return;

            if (owner.UserIcon != null)
            {
                owner.UserIcon = null;
                listViewUDTypes.RefreshItem(listViewUDTypes.SelectedItem);   // refresh changes in grid to update icon
            }
        }

        /// <summary>
        /// Fills the list with the user-defined part types of the selected part type.
        /// </summary>
        public void InsertUserDefinedPTs()
        {
            // Reloads the grid with the set's entries for the selected base type. When there is no
            // base-type selection, the grid is emptied instead.
            if (listViewUDTypes == null)
                return;

            ProfileItem profileItem = GetSelectedItem();

            Sylenix.Dental.PartType pT = GetSelectedItemObject();
            if (profileItem == null || pT == null)
            {
                listViewUDTypes.ClearObjects();
                return;
            }

            Image partTypeImage = null;
            if (pT != null)
            {
                if (mImageList.Images.ContainsKey(pT.TypeValue.ToString()))
                {
                    partTypeImage = mImageList.Images[mImageList.Images.IndexOfKey(pT.TypeValue.ToString())];
                }
            }

            // The set is created lazily here and in each other method that uses it, so whichever
            // method runs first creates it.
            if (userPTSet == null)
                userPTSet = new UserPartTypeSet();

            // Get the user part types for the selected part type from the data set
            Sylenix.Dental.UserPartType[] userPTTypes = userPTSet.GetAll(pT);
            listViewUDTypes.SetObjects(userPTTypes);
        }

        private void GetUDTypes(Sylenix.Dental.PartType pT)
        {
            // First clear the list values
            listViewUDTypes.Items.Clear();
            if (pT == null)
                return;

            Sylenix.Dental.PartType[] userTypes = null;

            // Now insert the retrieved UD types
            if (userTypes != null)
            {
                foreach (Sylenix.Dental.PartType u in userTypes)
                {
                    if (u != null)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Click event of the 'New' button. To add a new user defined partType, the corresponding dialog is shown and
        /// the entered names are checked for being not empty and unique. If the input is correct the
        /// new partType is added to the list of user defined part types shown in the dialog.
        /// </summary>
        private void buttonAddUDType_Click(object sender, EventArgs e)
        {
            // The selected base type becomes the base of the new user-defined entry.
            base.GetSelectedItem();
            Sylenix.Dental.PartType pT = GetSelectedItemObject();

            using (GenericDataDialog curDialog = new GenericDataDialog(MultiLanguageUtil.TranslateStringID("Form_Settings_PartTypeSettings_AddUserDefinedPartType", "Add user-defined part type"), Globals.StandardGenericDialogWidth, Globals.StandardGenericDialogHight, 0, false, true))
            {
                using (Globals.SetFormIcon(curDialog, "add.bmp"))
                {
                    // Add additional controls for data entry
                    TextBox internName = (TextBox)curDialog.DataPanel.CreateDataRow(MultiLanguageUtil.TranslateStringID("Form_Settings_PartTypeSettings_InternName", "Intern name"), "", typeof(TextBox), "", Globals.StandardCustomTableLayoutPanelRowHeight, true);
                    TextBox localName = (TextBox)curDialog.DataPanel.CreateDataRow(MultiLanguageUtil.TranslateStringID("Form_Settings_PartTypeSettings_LocalName", "Local name"), "", typeof(TextBox), "", Globals.StandardCustomTableLayoutPanelRowHeight, true);

                    // The picker's path box is hidden, so only the icon image is chosen.
                    IconPathPicker iPathPicker = (IconPathPicker)curDialog.DataPanel.CreateDataRow(MultiLanguageUtil.TranslateStringID("Form_Settings_PartTypeSettings_UserIcon", "User icon"), "", typeof(IconPathPicker), "", 34f, true);
                    iPathPicker.ShowPathTextBox(false);

                    // Show the dialog
                    DialogResult dialogResult;
                    bool everythingIsCorrect = false;
                    // The dialog is shown again after each failed check, keeping the entered text,
                    // until the input passes or the user cancels. Each failing check has already
                    // shown its own message box.
                    do
                    {
                        dialogResult = DialogUtil.ShowModalDialog(curDialog, this);
                        // The checks run in order: empty intern name, empty local name, unique
                        // intern name, unique local name. The && operator stops at the first
                        // failure, so one message appears per attempt. No row is excluded from the
                        // uniqueness checks, since the entry is new.
                        if (dialogResult == DialogResult.OK)
                            everythingIsCorrect = IsInternNameNotEmpty(internName.Text) && IsLocalNameNotEmpty(localName.Text) && IsInternNameUnique(internName.Text, null) && IsLocalNameUnique(localName.Text, null);
                    }
                    while (dialogResult == DialogResult.OK && !everythingIsCorrect);

                    // Only proceed, if the user didn't press the 'cancel' button
                    if (dialogResult == DialogResult.OK)
                    {
                        if (everythingIsCorrect)
                        {
                            // Part type was successfully created, add it to the list of user defined partTypes
                            UserPartType newPt = new UserPartType(pT, internName.Text, localName.Text);
                            // The new entry only joins the grid here. It reaches the set and
                            // storage when EditSelectedObject adds the grid rows and saves.
                            Image userIcon = iPathPicker.IconImage;
                            if (userIcon != null)
                            {
                                // A chosen icon is scaled to 32 by 32 to match the grid row
                                // height.
                                userIcon = GraphicsUtil.ResizeImage(userIcon, 32, 32);
                                newPt.UserIcon = (Bitmap)userIcon;
                            }

                            listViewUDTypes.AddObject(newPt);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A single selected row is confirmed with a question that names it, and several selected
        /// rows get one general question. On Yes, the rows leave both the grid and the in-memory
        /// set, but nothing is saved here.
        /// </summary>
        private void buttonRemoveUDType_Click(object sender, EventArgs e)
        {
            if (userPTSet == null)
                userPTSet = new UserPartTypeSet();

            if (listViewUDTypes.SelectedObjects != null && listViewUDTypes.SelectedObjects.Count > 0)
            {
                if (listViewUDTypes.SelectedObjects.Count == 1)
                {
                    Sylenix.Dental.UserPartType ownedUPT = listViewUDTypes.SelectedObjects[0] as Sylenix.Dental.UserPartType;
                    if (ownedUPT != null)
                    {
                        // string.Format leaves the default text unchanged because it has no
                        // numbered placeholders. The [p1] marker is filled by InsertParameter on
                        // the next line.
                        LocString ls2 = new LocString("Form_Settings_PartTypeSettings_RemoveUserDefinedPartTypeQuestionSingle", string.Format("Remove user-defined part type '[p1]'?", ownedUPT.InternName));
                        ls2.InsertParameter("p1", ownedUPT.InternName);
                        LocString ls = new LocString("Msg_Title_Warning", "Warning");
                        InformationBoxResult informationBoxResult = Globals.ShowMessageBox(ls2.GetString(), new object[] { ls.GetString(), InformationBoxButtons.YesNo, InformationBoxIcon.Question });
                        if (informationBoxResult == InformationBoxResult.Yes)
                        {
                            listViewUDTypes.RemoveObject(listViewUDTypes.SelectedObject);

                            userPTSet.RemoveUserPartType(ownedUPT);
                        }
                    }
                }
                else
                {
                    LocString ls2 = new LocString("Form_Settings_PartTypeSettings_RemoveUserDefinedPartTypeQuestionMultiple", "Remove all selected user-defined part types?");
                    LocString ls = new LocString("Msg_Title_Warning", "Warning");
                    InformationBoxResult informationBoxResult = Globals.ShowMessageBox(ls2.GetString(), new object[] { ls.GetString(), InformationBoxButtons.YesNo, InformationBoxIcon.Question });
                    if (informationBoxResult == InformationBoxResult.Yes)
                    {
                        // Each selected entry is removed from the set before the rows leave the
                        // grid, so the loop reads the selection while it still exists.
                        foreach (Sylenix.Dental.UserPartType ownedUPT in listViewUDTypes.SelectedObjects)
                        {
                            if (ownedUPT != null)
                            {
                                userPTSet.RemoveUserPartType(ownedUPT);
                            }
                        }
                        
                        listViewUDTypes.RemoveObjects(listViewUDTypes.SelectedObjects);
                    }
                }
            }
        }

        /// <summary>
        /// Shows an error box and returns false only for an exactly empty string. A name made of
        /// spaces passes.
        /// </summary>
        private bool IsInternNameNotEmpty(string internName)
        {
            // Check if the string is empty
            if (internName.Equals(string.Empty))
            {
                LocString translatedErrorMessageTextPost = new LocString("Form_Settings_PartTypeSettings_AddUserDefinedPartTypeEmptyInternName", string.Format("Intern name can not be empty."));
                LocString translatedErrorMessageTitlePost = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(translatedErrorMessageTextPost.GetString(), new object[] { translatedErrorMessageTitlePost.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error });

                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false, after an error box, when the name equals the StringID of any built-in
        /// part type or the InternName of any user type other than editUPT. The user types checked
        /// are the grid rows followed by all stored entries, so an unsaved row still blocks its
        /// name. Nothing is checked, and true is returned, when the built-in list is null.
        /// </summary>
        private bool IsInternNameUnique(string internName, Sylenix.Dental.UserPartType editUPT)
        {
            Sylenix.Dental.PartType[]  allPartTypes    = Sylenix.Dental.PartTypeSet.AllPartTypes();

            // Only read data when the basis partType data exists, this is, not the profileItem
            if (allPartTypes != null)
            {
                // Check if the name exists as a basic part type
                foreach (Sylenix.Dental.PartType pT in allPartTypes)
                {
                    if (pT != null && pT.StringID == internName)
                    {
                        LocString translatedErrorMessage = new LocString("Form_Settings_PartTypeSettings_AddUserDefinedPartTypeNotUniqueInternNameBase", string.Format("Cannot add user-defined part type with intern name '[p1]', this is already an intern name for part type '[p2]'.", internName, pT.LocString));
                        translatedErrorMessage.InsertParameter("p1", internName);
                        translatedErrorMessage.InsertParameter("p2", pT.LocString);
                        LocString translatedErrorMessageTitle = new LocString("Msg_Title_Error", "Error");
                        Globals.ShowMessageBox(translatedErrorMessage.GetString(), new object[] { translatedErrorMessageTitle.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error });

                        return false;
                    }
                }

                if (userPTSet == null)
                    userPTSet = new UserPartTypeSet();
                Sylenix.Dental.UserPartType[] storedUserPartTypes = userPTSet.GetAll();
                List<Sylenix.Dental.UserPartType> allUserPartTypes = GetCurrentUserPartTypes();
                if (storedUserPartTypes != null)
                    allUserPartTypes.AddRange(storedUserPartTypes);

                if (allUserPartTypes != null)
                {
                    // Show error message, when the user part type name is not unique (when the user part type isn't the same)
                    foreach (Sylenix.Dental.UserPartType ownedPT in allUserPartTypes)
                    {
                        if (ownedPT != null)
                        {
                            // A null editUPT means a new entry, so nothing is skipped. Otherwise,
                            // each entry that EqualsPartType reports equal to the edited one is
                            // skipped, so the edited entry's own name is not a conflict.
                            if (editUPT == null || !editUPT.EqualsPartType(ownedPT))
                            {
                                if (ownedPT.InternName == internName)
                                {
                                    LocString translatedErrorMessage = new LocString("Form_Settings_PartTypeSettings_AddUserDefinedPartTypeNotUniqueInternName", string.Format("Cannot add user-defined part type with intern name '[p1]', this is already a user-defined part type for '[p2]'.", internName, ownedPT.BaseType.LocString));
                                    translatedErrorMessage.InsertParameter("p1", internName);
                                    translatedErrorMessage.InsertParameter("p2", ownedPT.BaseType.LocString);
                                    LocString translatedErrorMessageTitle = new LocString("Msg_Title_Error", "Error");
                                    Globals.ShowMessageBox(translatedErrorMessage.GetString(), new object[] { translatedErrorMessageTitle.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error });

                                    return false;
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Applies the same rule as IsInternNameNotEmpty to the local name, with its own message.
        /// </summary>
        private bool IsLocalNameNotEmpty(string localName)
        {
            // Check if the string is empty
            if (localName.Equals(string.Empty))
            {
                LocString translatedErrorMessageTextPost = new LocString("Form_Settings_PartTypeSettings_AddUserDefinedPartTypeEmptyLocalName", string.Format("Local name can not be empty."));
                LocString translatedErrorMessageTitlePost = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(translatedErrorMessageTextPost.GetString(), new object[] { translatedErrorMessageTitlePost.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error });

                return false;
            }

            return true;
        }

        /// <summary>
        /// Works like IsInternNameUnique, but compares against built-in LocString values and user
        /// LocalName values. The built-in conflict message names only the local name.
        /// </summary>
        private bool IsLocalNameUnique(string localName, Sylenix.Dental.UserPartType editUPT)
        {
            Sylenix.Dental.PartType[] allPartTypes = Sylenix.Dental.PartTypeSet.AllPartTypes();

            // Only read data when the basis part type data exists, this is, not the profileItem
            if (allPartTypes != null)
            {
                // Check if the name exists as a basis part type
                foreach (Sylenix.Dental.PartType pT in allPartTypes)
                {
                    if (pT != null && pT.LocString == localName)
                    {
                        LocString translatedErrorMessage = new LocString("Form_Settings_PartTypeSettings_AddUserDefinedPartTypeNotUniqueLocalNameBase", string.Format("Cannot add user-defined part type with local name '[p1]', this part type exists already.", localName));
                        translatedErrorMessage.InsertParameter("p1", localName);
                        LocString translatedErrorMessageTitle = new LocString("Msg_Title_Error", "Error");
                        Globals.ShowMessageBox(translatedErrorMessage.GetString(), new object[] { translatedErrorMessageTitle.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error });

                        return false;
                    }
                }

                if (userPTSet == null)
                    userPTSet = new UserPartTypeSet();
                Sylenix.Dental.UserPartType[] storedUserPartTypes = userPTSet.GetAll();
                List<Sylenix.Dental.UserPartType> allUserPartTypes = GetCurrentUserPartTypes();
                if (storedUserPartTypes != null)
                    allUserPartTypes.AddRange(storedUserPartTypes);

                if (allUserPartTypes != null)
                {
                    // Show error message, when the user part type name is not unique (when the user part type isn't the same)
                    foreach (Sylenix.Dental.UserPartType ownedPT in allUserPartTypes)
                    {
                        if (ownedPT != null)
                        {
                            if (editUPT == null || !editUPT.EqualsPartType(ownedPT))
                            {
                                if (ownedPT.LocalName == localName)
                                {
                                    LocString translatedErrorMessage = new LocString("Form_Settings_PartTypeSettings_AddUserDefinedPartTypeNotUniqueLocalName", string.Format("Cannot add user-defined part type with local name '[p1]', this is already a user-defined part type for '[p2]'.", localName, ownedPT.BaseType.LocString));
                                    translatedErrorMessage.InsertParameter("p1", localName);
                                    translatedErrorMessage.InsertParameter("p2", ownedPT.BaseType.LocString);
                                    LocString translatedErrorMessageTitle = new LocString("Msg_Title_Error", "Error");
                                    Globals.ShowMessageBox(translatedErrorMessage.GetString(), new object[] { translatedErrorMessageTitle.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error });

                                    return false;
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Collects the non-null user types currently in the grid into a new list, which callers
        /// may extend without touching the grid. Objects is read either as a UserPartType array or
        /// as an ArrayList. Any other collection type, or an absent grid, gives an empty list.
        /// </summary>
        private List<Sylenix.Dental.UserPartType> GetCurrentUserPartTypes()
        {
            List<Sylenix.Dental.UserPartType> userPT = new List<Sylenix.Dental.UserPartType>();
            if (listViewUDTypes == null || listViewUDTypes.Objects == null)
                return userPT;

            if (listViewUDTypes.Objects as Sylenix.Dental.UserPartType[] != null)
            {
                Sylenix.Dental.UserPartType[] objects = (listViewUDTypes.Objects as Sylenix.Dental.UserPartType[]);
                foreach (Sylenix.Dental.UserPartType current in objects)
                {
                    if (current != null)
                    {
                        userPT.Add(current);
                    }
                }
            }
            else
            {
                ArrayList objects = listViewUDTypes.Objects as ArrayList;
                if (objects != null)
                {
                    foreach (object current in objects)
                    {
                        if (current != null && current is Sylenix.Dental.UserPartType)
                        {
                            userPT.Add(current as Sylenix.Dental.UserPartType);
                        }
                    }
                }
            }
            return userPT;
        }
        #endregion private functions

        #region implementation of abstract base methods

        /// <summary>
        /// Toggles edit mode. Entering it backs up copies of the grid rows. Leaving it removes each
        /// grid row from the set, adds the backed-up copies, clears the backup and saves. If that
        /// throws, a message box appears and the method returns before the base toggle, so edit
        /// mode stays on.
        /// </summary>
        protected override void buttonEdit_Click(object sender, EventArgs e)
        {
            if (!mInEditMode)
            {
                // We are entering edit mode so we must remeber the current user defined part type data for
                // resetting if editing is cancelled
                if (editUserPartTypes == null)
                    editUserPartTypes = new List<Sylenix.Dental.UserPartType>();

                // Backup the current user defined part type data, if the user quits the dialog with the cancel button, we must restore this entries
                editUserPartTypes.Clear();

                List<Sylenix.Dental.UserPartType> userPT = GetCurrentUserPartTypes();
                foreach (Sylenix.Dental.UserPartType current in userPT)
                {
                    if (current != null)
                    {
                        // The copies are new objects built from the base type and the names, so
                        // later inline renames of the grid rows do not change the backup.
                        Sylenix.Dental.UserPartType newCurrent = new Sylenix.Dental.UserPartType(current.BaseType, current.InternName, current.LocalName);
                        if (current.UserIcon != null)
                        {
                            newCurrent.UserIcon = current.UserIcon;
                        }
                        editUserPartTypes.Add(newCurrent);
                    }
                }
            }
            else
            {
                // We are leaving edit mode because the user has pressed the save button

                // Now store the user defined part type data of the part type
                try
                {
                    List<Sylenix.Dental.UserPartType> userPT = GetCurrentUserPartTypes();
                    foreach (Sylenix.Dental.UserPartType current in userPT)
                    {
                        if (current != null)
                        {
                            if (userPTSet == null)
                                userPTSet = new UserPartTypeSet();
                            userPTSet.RemoveUserPartType(current);
                        }
                    }

                    if (editUserPartTypes == null)
                        editUserPartTypes = new List<Sylenix.Dental.UserPartType>();
                    if (editUserPartTypes != null)
                    {
                        foreach (Sylenix.Dental.UserPartType current in editUserPartTypes)
                        {
                            if (current != null)
                            {
                                if (userPTSet == null)
                                    userPTSet = new UserPartTypeSet();
                                userPTSet.AddUserPartType(current);
                            }
                        }

                        editUserPartTypes.Clear();
                    }

                    if (userPTSet == null)
                        userPTSet = new UserPartTypeSet();
                    userPTSet.SaveAll();
                }
                catch (Exception oError)
                {
                    Globals.ShowMessageBox(oError.Message, new object[] { "hyperDENT", MessageBoxButtons.OK, MessageBoxIcon.Hand });
                    return;
                }
            }

            // After the base toggle, the remove button is disabled, and SetSelectedObjectData
            // reloads the name, icon and grid rows from the set.
            base.buttonEdit_Click(sender, e);

            if (buttonRemoveUDType != null)
                buttonRemoveUDType.Enabled = false;

            SetSelectedObjectData();
        }

        protected override void SetEditLayout(bool edit)
        {
            base.SetEditLayout(edit);
        }

        /// <summary>
        /// Returns true only when the base edit succeeded and an edited object exists. Each grid
        /// row is then added to the set and the set is saved. An exception shows its message and
        /// returns false.
        /// </summary>
        protected override bool EditSelectedObject()
        {
            if (base.EditSelectedObject() && mEditedObject != null)
            {
                List<Sylenix.Dental.UserPartType> userPT = GetCurrentUserPartTypes();
                if (userPT != null)
                {
                    try
                    {
                        if (userPTSet == null)
                            userPTSet = new UserPartTypeSet();

                        // The first data must be stored, because the stored values are deleted before the new values are stored
                        foreach (Sylenix.Dental.UserPartType current in userPT)
                        {
                            if (current != null)
                            {
                                userPTSet.AddUserPartType(current);
                            }
                        }

                        userPTSet.SaveAll();
                    }
                    catch (Exception oError)
                    {
                        Globals.ShowMessageBox(oError.Message, new object[] { "hyperDENT", MessageBoxButtons.OK, MessageBoxIcon.Hand });
                        return false;
                    }
                }
                return true;
            }

            return false;
        }
        #endregion implementation of abstract base methods

        #region dispose objects
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The grid layout is saved under the key that ParentDialogLoad restores, before the
            // handlers are detached.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (AppGlobals.Instance() != null && listViewUDTypes != null)
                {
                    AppGlobals.Instance().SetValue("parttypesettings_userPartTypeOLV_state", listViewUDTypes.SaveStateAsString());
                }

                if (listViewUDTypes != null)
                {
                    // Removing handlers with freshly created delegates works, because C# delegates
                    // compare equal when they wrap the same method on the same instance.
                    listViewUDTypes.CellToolTipShowing -= new EventHandler<ToolTipShowingEventArgs>(listViewUDTypes_CellToolTipShowing);
                    listViewUDTypes.SelectionChanged -= new EventHandler(listViewUDTypes_SelectionChanged);
                    listViewUDTypes.CellRightClick -= new EventHandler<CellRightClickEventArgs>(listViewUDTypes_CellRightClick);
                    listViewUDTypes.CellEditStarting -= new CellEditEventHandler(listViewUDTypes_CellEditStarting);
                    listViewUDTypes.CellEditFinishing -= new CellEditEventHandler(listViewUDTypes_CellEditFinishing);
                }

                if (mToolTip != null)
                {
                    mToolTip.RemoveAll();
                    mToolTip.Dispose();
                }

                if (mImageList != null)
                {
                    mImageList.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion dispose objects

        #region UI control

        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelContent;
        private GroupBox             groupBoxData;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelData;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelUDTypes;
        private PictureBox pictureBoxUDTypes;
        /// <summary>
        /// Editable grid of the user-defined part types of the selected base type. Its rows are
        /// UserPartType objects.
        /// </summary>
        private SettingEditableObjectListView listViewUDTypes;
        private OLVColumn olvColumnTypeName;
        private OLVColumn olvColumnLocString;
        private OLVColumn olvColumnIcon;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelUDTypeButtons;
        private Button buttonAddUDType;
        private Button buttonRemoveUDType;

        /// <summary>
        /// Container for designer components, disposed in Dispose.
        /// </summary>
        private IContainer components = null;

        private static AspectToStringConverterDelegate at;

        /// <summary>
        /// Builds the control tree with layout suspended: a table inside the group box holds the
        /// grid and a column for the picture box and the two buttons. InitializePanelControls runs
        /// near the end, before layout resumes, so icons, the base list and button images are
        /// loaded during construction. The remove button starts disabled until a row is selected.
        /// </summary>
        private void InitializeComponent()
        {
            this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
            this.groupBoxData = new System.Windows.Forms.GroupBox();
            this.CustomTableLayoutPanelData = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelUDTypes = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelUDTypeButtons = new valneVex.Components.CustomTableLayoutPanel();
            this.pictureBoxUDTypes = new System.Windows.Forms.PictureBox();
            this.listViewUDTypes = new valneVex.Components.SettingEditableObjectListView();
            this.olvColumnTypeName = new InterfaceListView.OLVColumn();
            this.olvColumnLocString = new InterfaceListView.OLVColumn();
            this.olvColumnIcon = new InterfaceListView.OLVColumn();
            this.buttonAddUDType = new System.Windows.Forms.Button();
            this.buttonRemoveUDType = new System.Windows.Forms.Button();
            this.panelContent.SuspendLayout();
            this.CustomTableLayoutPanelContent.SuspendLayout();
            this.groupBoxData.SuspendLayout();
            this.CustomTableLayoutPanelData.SuspendLayout();
            this.CustomTableLayoutPanelUDTypes.SuspendLayout();
            this.CustomTableLayoutPanelUDTypeButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.CustomTableLayoutPanelContent);
            this.panelContent.Size = new System.Drawing.Size(484, 340);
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
            this.CustomTableLayoutPanelContent.TabIndex = 4;
            // 
            // groupBoxData
            // 
            this.groupBoxData.Controls.Add(this.CustomTableLayoutPanelData);
            this.groupBoxData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxData.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxData.Name = "groupBoxData";
            this.groupBoxData.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxData.TabIndex = 2;
            this.groupBoxData.TabStop = false;
            this.groupBoxData.Tag = "Form_Settings_PartTypeSettings_UserDefinedPartTypes";
            this.groupBoxData.Text = "User-defined part types";
            // 
            // CustomTableLayoutPanelData
            // 
            this.CustomTableLayoutPanelData.ColumnCount = 2;
            this.CustomTableLayoutPanelData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 164F));
            this.CustomTableLayoutPanelData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelUDTypes, 0, 0);
            this.CustomTableLayoutPanelData.SetColumnSpan(this.CustomTableLayoutPanelUDTypes, 2);
            this.CustomTableLayoutPanelData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelData.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.CustomTableLayoutPanelData.Name = "CustomTableLayoutPanelData";
            this.CustomTableLayoutPanelData.RowCount = 1;
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelData.TabIndex = 0;
            // 
            // CustomTableLayoutPanelUDTypes
            // 
            this.CustomTableLayoutPanelUDTypes.ColumnCount = 2;
            this.CustomTableLayoutPanelUDTypes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelUDTypes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this.CustomTableLayoutPanelUDTypes.Controls.Add(this.listViewUDTypes, 0, 0);
            this.CustomTableLayoutPanelUDTypes.Controls.Add(this.CustomTableLayoutPanelUDTypeButtons, 1, 0);
            this.CustomTableLayoutPanelUDTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelUDTypes.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelUDTypes.Name = "CustomTableLayoutPanelUDTypes";
            this.CustomTableLayoutPanelUDTypes.RowCount = 1;
            this.CustomTableLayoutPanelUDTypes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelUDTypes.TabIndex = 10;
            // 
            // CustomTableLayoutPanelUDTypeButtons
            // 
            this.CustomTableLayoutPanelUDTypeButtons.ColumnCount = 1;
            this.CustomTableLayoutPanelUDTypeButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelUDTypeButtons.Controls.Add(this.pictureBoxUDTypes, 0, 1);
            this.CustomTableLayoutPanelUDTypeButtons.Controls.Add(this.buttonAddUDType, 0, 2);
            this.CustomTableLayoutPanelUDTypeButtons.Controls.Add(this.buttonRemoveUDType, 0, 3);
            this.CustomTableLayoutPanelUDTypeButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelUDTypeButtons.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelUDTypeButtons.Name = "CustomTableLayoutPanelUDTypeButtons";
            this.CustomTableLayoutPanelUDTypeButtons.RowCount = 5;
            this.CustomTableLayoutPanelUDTypeButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelUDTypeButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelUDTypeButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelUDTypeButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelUDTypeButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelUDTypeButtons.TabIndex = 10;
            // 
            // pictureBoxConnectors
            // 
            this.pictureBoxUDTypes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pictureBoxUDTypes.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.pictureBoxUDTypes.Margin = new System.Windows.Forms.Padding(2);
            this.pictureBoxUDTypes.Name = "pictureBoxConnectors";
            this.pictureBoxUDTypes.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxUDTypes.TabIndex = 24;
            this.pictureBoxUDTypes.TabStop = false;
            // 
            // listViewUDTypes
            // 
            this.listViewUDTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewUDTypes.Name = "listViewUDTypes";
            this.listViewUDTypes.TabIndex = 15;
            // 
            // buttonAddUDType
            // 
            this.buttonAddUDType.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonAddUDType.Name = "buttonAddUDTypes";
            this.buttonAddUDType.MinimumSize = new System.Drawing.Size(28, 28);
            this.buttonAddUDType.Size = new System.Drawing.Size(28, 28);
            this.buttonAddUDType.MaximumSize = new System.Drawing.Size(28, 28);
            this.buttonAddUDType.TabIndex = 9;
            this.buttonAddUDType.UseVisualStyleBackColor = true;
            this.buttonAddUDType.Click += new System.EventHandler(this.buttonAddUDType_Click);
            // 
            // buttonRemoveUDType
            // 
            this.buttonRemoveUDType.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonRemoveUDType.Name = "buttonRemoveUDTypes";
            this.buttonRemoveUDType.MinimumSize = new System.Drawing.Size(28, 28);
            this.buttonRemoveUDType.Size = new System.Drawing.Size(28, 28);
            this.buttonRemoveUDType.MaximumSize = new System.Drawing.Size(28, 28);
            this.buttonRemoveUDType.TabIndex = 10;
            this.buttonRemoveUDType.UseVisualStyleBackColor = true;
            this.buttonRemoveUDType.Enabled = false;
            this.buttonRemoveUDType.Click += new System.EventHandler(this.buttonRemoveUDType_Click);
            // 
            // MaterialSettingsPanel
            // 
            InitializePanelControls();
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.Name = "MaterialSettingsPanel";
            this.panelContent.ResumeLayout(false);
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            this.groupBoxData.ResumeLayout(false);
            this.CustomTableLayoutPanelData.ResumeLayout(false);
            this.CustomTableLayoutPanelData.PerformLayout();
            this.CustomTableLayoutPanelUDTypes.ResumeLayout(false);
            this.CustomTableLayoutPanelUDTypes.PerformLayout();
            this.CustomTableLayoutPanelUDTypeButtons.ResumeLayout(false);
            this.CustomTableLayoutPanelUDTypeButtons.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion UI control
    }
}
