/*
 * Lists the tool holders stored for a domain model, lets the user view, create, edit, copy,
 * delete, export and print them, and previews each holder's 3D mesh. Selecting an item pushes its
 * eight dimensions into spin controls and its mesh into the model view. In new or edit mode, each
 * spin change rebuilds a temporary holder from the controls and redraws its mesh. Create, edit and
 * copy write the control values into ToolHolder objects, save them through the toolHolderSet field
 * and reload the list; a failed save undoes the in-memory change first. GetProfiles replaces
 * toolHolderSet on each call, so later adds, removes and saves go through the set from the latest
 * load.
 */
namespace qualaRen.Settings.Panels
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Sylenix.Dental;
    using Sylenix.Geo;
    using valneVex;
    using valneVex.AppLogic;
    using valneVex.Components;
    using valneVex.Settings.Panels;
    using landaRex;
    using Sylenix.Utils;
    using InterfaceListView;
    using Color = System.Drawing.Color;
    using Globals = qualaRen.Globals;

    public partial class ToolHolderSettingsPanel : SettingsBasePanel
    {
        /// <summary>
        /// Domain model whose tool holders are listed; when it is null, GetProfiles leaves the list
        /// empty and creates no set.
        /// </summary>
        private DomainModel mModel = null;
        /// <summary>
        /// Set from the latest GetProfiles call; create, copy, edit and delete all add to, remove
        /// from or save this instance, so it stays null until a model has been loaded.
        /// </summary>
        private ToolHolderSet toolHolderSet = null;

        /// <summary>
        /// 3D preview, created from inside InitializeComponent via InitializeModelView, so it
        /// exists before any selection loads a mesh into it.
        /// </summary>
        private valneVex.Windows.Panels.ModelViewPanel mModelViewPanel = null;
        /// <summary>
        /// Spin controls for the eight holder dimensions; they are built by InitializeNumericUpDown
        /// only after InitializeComponent, which is why the designer's Dispose checks each one for
        /// null before unhooking it.
        /// </summary>
        private CustomNumericUpDownControl mCustomUpDownHolderDia1 = null;
        private CustomNumericUpDownControl mCustomUpDownHolderDia2 = null;
        private CustomNumericUpDownControl mCustomUpDownHolderHeadDia1 = null;
        private CustomNumericUpDownControl mCustomUpDownHolderHeadDia2 = null;
        private CustomNumericUpDownControl mCustomUpDownHolderHeadLength1 = null;
        private CustomNumericUpDownControl mCustomUpDownHolderHeadLength2 = null;
        private CustomNumericUpDownControl mCustomUpDownHolderLength1 = null;
        private CustomNumericUpDownControl mCustomUpDownHolderLength2 = null;

        /// <summary>
        /// The spin controls must exist before LoadSettings sets their decimal places and before
        /// GetProfiles fills them from the first selection.
        /// </summary>
        public ToolHolderSettingsPanel(DomainModel model)
            : base()
        {
            mModel = model;

            // font of form
            Font = SystemFonts.MessageBoxFont;

            // Also runs InitializeModelView, so the preview panel is in place from here on.
            InitializeComponent();

            this.InitializeNumericUpDown();

            // set font based on language strings
            valneVex.Globals.SetLabelFont(this);

            // set base size (used to calculate how many rows should be visible)
            mBasisSize.Height = (int)Math.Round((ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelData)
                                        + ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelBase)));

            // set width
            mBasisSize.Width = Width + Margin.Horizontal;

            // load settings for this form
            LoadSettings();

            // initalize data control
            InitializeDataControl(groupBoxData);

            HideResetButton();

            HideImportButton();

            // initialize picture box holder
            InitializeImageControl();

            // initial order
            GetProfiles();

            // Hooked after GetProfiles, so loading the values of the initial selection does not
            // run GeometricValueChangedEvent.
            BindValueChangedEvents();
        }

        /// <summary>
        /// Sizes the picture box to the image plus 2 pixels, one for each side of the FixedSingle
        /// border set in the designer, then fits the data table's third column and the image
        /// table's middle row to the box plus its margins. For a 150 by 200 image and a 3 pixel
        /// margin on every side, the box becomes 152 by 202, the column 158 wide and the row 208
        /// high. Requires the image loaded in InitializeComponent to be non-null.
        /// </summary>
        protected void InitializeImageControl()
        {
            int width = pictureBoxHolder.Image.Width + 2;
            int height = pictureBoxHolder.Image.Height + 2;
            pictureBoxHolder.Size = new Size(width, height);

            float columnWidth = (float)width + (float)pictureBoxHolder.Margin.Horizontal;
            float rowHeight = (float)height + (float)pictureBoxHolder.Margin.Vertical;
            // Overwrites the fixed 180 column from the designer; in the image table, row 1 is the
            // fixed row between two equal percent rows, so the picture stays vertically centred.
            CustomTableLayoutPanelData.ColumnStyles[2] = new ColumnStyle(SizeType.Absolute, columnWidth);
            CustomTableLayoutPanelImage.RowStyles[1] = new RowStyle(SizeType.Absolute, rowHeight);
        }

        /// <summary>
        /// Creates one spin control per dimension panel; each second argument is the same property
        /// key that SetValuesFromToolHolder and SetToolHolderValues use for that dimension.
        /// </summary>
        private void InitializeNumericUpDown()
        {
            mCustomUpDownHolderDia1 = this.CreateNumericUpDown(this.CustomTableLayoutPanelHolderDia1, "diameter1");
            mCustomUpDownHolderDia2 = this.CreateNumericUpDown(this.CustomTableLayoutPanelHolderDia2, "diameter2");
            mCustomUpDownHolderHeadDia1 = this.CreateNumericUpDown(this.CustomTableLayoutPanelHolderHeadDia1, "headdiameter1");
            mCustomUpDownHolderHeadDia2 = this.CreateNumericUpDown(this.CustomTableLayoutPanelHolderHeadDia2, "headdiameter2");
            mCustomUpDownHolderHeadLength1 = this.CreateNumericUpDown(this.CustomTableLayoutPanelHolderHeadLength1, "headlength1");
            mCustomUpDownHolderHeadLength2 = this.CreateNumericUpDown(this.CustomTableLayoutPanelHolderHeadLength2, "headlength2");
            mCustomUpDownHolderLength1 = this.CreateNumericUpDown(this.CustomTableLayoutPanelHolderLength1, "length1");
            mCustomUpDownHolderLength2 = this.CreateNumericUpDown(this.CustomTableLayoutPanelHolderLength2, "length2");
        }

        /// <summary>
        /// Puts a fill-docked preview panel into the single cell of the model-view table, which
        /// spans all three columns of the data table's last, percent-sized row.
        /// </summary>
        private void InitializeModelView()
        {
            mModelViewPanel = new valneVex.Windows.Panels.ModelViewPanel();
            mModelViewPanel.Dock = DockStyle.Fill;
            this.CustomTableLayoutPanelModelView.Controls.Add(mModelViewPanel, 0, 0);
        }

        /// <summary>
        /// Applies the user's rights: a false "toolEdit" value makes the panel read-only through
        /// SetNoEdit, and a false "toolCreateDel" value blocks creating and deleting. Both values
        /// are cast straight to bool. Without an AppGlobals instance no restriction is applied.
        /// Every spin control then gets the same number of decimal places.
        /// </summary>
        private void LoadSettings()
        {
            if (AppGlobals.Instance() != null)
            {
                // check edit rights
                bool toolEdit = (bool)AppGlobals.Instance().GetValue("toolEdit");
                if (!toolEdit)
                    SetNoEdit();

                // check create & delete rights
                bool toolCreateDel = (bool)AppGlobals.Instance().GetValue("toolCreateDel");
                if (!toolCreateDel)
                    SetNoCreateDelete();
            }

            mCustomUpDownHolderDia1.DecimalPlaces = Globals.NrDecimalDigits();
            mCustomUpDownHolderDia2.DecimalPlaces = Globals.NrDecimalDigits();
            mCustomUpDownHolderHeadDia1.DecimalPlaces = Globals.NrDecimalDigits();
            mCustomUpDownHolderHeadDia2.DecimalPlaces = Globals.NrDecimalDigits();
            mCustomUpDownHolderHeadLength1.DecimalPlaces = Globals.NrDecimalDigits();
            mCustomUpDownHolderHeadLength2.DecimalPlaces = Globals.NrDecimalDigits();
            mCustomUpDownHolderLength1.DecimalPlaces = Globals.NrDecimalDigits();
            mCustomUpDownHolderLength2.DecimalPlaces = Globals.NrDecimalDigits();
        }

        /// <summary>
        /// Rebuilds the profile list from the model. It clears the list, loads all holders through
        /// a fresh ToolHolderSet, sorts them and adds one entry per non-null holder, with
        /// local-only holders shown blue and italic. The first entry is then selected and scrolled
        /// into view. With no holders, SetSelectedObjectData is called directly, so the controls
        /// show a default holder's values.
        /// </summary>
        protected override void GetProfiles()
        {
            profileOLV.ClearObjects();

            // check if dental model has been set
            if (mModel == null)
                return;

            // create needed sets
            toolHolderSet = new ToolHolderSet();

            // Replaces the set from any earlier load; objects added to or removed from the
            // previous set are no longer reached through this field.
            ToolHolder[] toolHolders = toolHolderSet.GetAll(mModel);

            if (toolHolders != null && toolHolders.Length > 0)
            {
                // sort profiles alphabetically
                Array.Sort(toolHolders);
                foreach (var toolHolder in toolHolders)
                {
                    if (toolHolder != null)
                    {
                        // The holder is kept as the ProfileItem's ItemObject, which the selection,
                        // edit and print code cast back to ToolHolder.
                        profileOLV.AddObject(new ProfileItem(toolHolder,
                                                             toolHolder.Name,
                                                             toolHolder.IsLocalOnly ? Color.Blue : Color.Black,
                                                             toolHolder.IsLocalOnly ? FontStyle.Italic : FontStyle.Regular,
                                                             null));
                    }
                }

                // select 1st element as initial selection
                profileOLV.SelectedIndex = 0;
                profileOLV.EnsureVisible(0);

                // update OLV size
                UpdateOLVSize();
            }
            else
                SetSelectedObjectData();
        }

        /// <summary>
        /// Every spin control shares one handler, so a change to any single dimension redraws the
        /// whole mesh.
        /// </summary>
        private void BindValueChangedEvents()
        {
            mCustomUpDownHolderDia1.ValueChangedEvent += this.GeometricValueChangedEvent;
            mCustomUpDownHolderDia2.ValueChangedEvent += this.GeometricValueChangedEvent;
            mCustomUpDownHolderHeadDia1.ValueChangedEvent += this.GeometricValueChangedEvent;
            mCustomUpDownHolderHeadDia2.ValueChangedEvent += this.GeometricValueChangedEvent;
            mCustomUpDownHolderHeadLength1.ValueChangedEvent += this.GeometricValueChangedEvent;
            mCustomUpDownHolderHeadLength2.ValueChangedEvent += this.GeometricValueChangedEvent;
            mCustomUpDownHolderLength1.ValueChangedEvent += this.GeometricValueChangedEvent;
            mCustomUpDownHolderLength2.ValueChangedEvent += this.GeometricValueChangedEvent;
        }

        /// <summary>
        /// Live preview while creating or editing: builds a throw-away ToolHolder from the current
        /// name and control values, reads its mesh and shows it. Outside new or edit mode the mesh
        /// already on screen is left as it is.
        /// </summary>
        private void GeometricValueChangedEvent()
        {
            // only if one is in edit or new mode
            if (!mInNewMode && !mInEditMode)
                return;

            if (mModelViewPanel != null)
            {
                ToolHolder toolHolder = new ToolHolder();

                // get data from panel
                SetToolHolderValues(toolHolder);

                try
                {
                    Mesh3d mesh = toolHolder.Mesh;
                    // An empty mesh is passed as null, so the view shows nothing instead of an
                    // empty model.
                    mModelViewPanel.SetMesh(mesh.Empty ? null : mesh, true);
                }
                catch (Exception)
                {
                    // this is a first stop to catch any problem
                    // but it should not happen!
                    mModelViewPanel.SetMesh(null, true);
                }
            }
        }

        /// <summary>
        /// Fills the controls for the current selection. With exactly one valid item, that holder
        /// is shown and delete, protect and print are enabled, while edit, copy and export follow
        /// IsExactlyOneSelected. Otherwise a new ToolHolder supplies default values. Returns false
        /// without touching the controls when the base method refuses.
        /// </summary>
        protected override bool SetSelectedObjectData()
        {
            if (!base.SetSelectedObjectData())
                return false;

            ToolHolder toolHolder;

            if (profileOLV.SelectedObject != null && IsExactlyOneValidItemSelected())
            {
                toolHolder = (profileOLV.SelectedObject as ProfileItem).ItemObject as ToolHolder;

                mToolBar.EnableDeleteButton(true);
                mToolBar.EnableProtectButton(true);
                mToolBar.EnablePrintButton(true);
                mToolBar.EnableEditButton(IsExactlyOneSelected());
                mToolBar.EnableCopyButton(IsExactlyOneSelected());
                mToolBar.EnableExportButton(IsExactlyOneSelected());
            }
            else
                toolHolder = new ToolHolder();

            // set the values of the controls
            SetValuesFromToolHolder(toolHolder);
            return true;
        }

        /// <summary>
        /// Copies each of the eight dimensions into its spin control only when GetValue returns a
        /// double; a value of any other type leaves that control at its previous value. It then
        /// shows the holder's own mesh and falls back to an empty Mesh3d if reading it throws.
        /// Unlike GeometricValueChangedEvent, an empty mesh is passed on as it is.
        /// </summary>
        private void SetValuesFromToolHolder(ToolHolder toolHolder)
        {
            if (toolHolder != null)
            {
                var prop = toolHolder.GetValue("headdiameter1");
                if (prop.GetType() == typeof(double))
                    mCustomUpDownHolderHeadDia1.Value = (decimal)(double)prop;

                prop = toolHolder.GetValue("headdiameter2");
                if (prop.GetType() == typeof(double))
                    mCustomUpDownHolderHeadDia2.Value = (decimal)(double)prop;

                prop = toolHolder.GetValue("headlength1");
                if (prop.GetType() == typeof(double))
                    mCustomUpDownHolderHeadLength1.Value = (decimal)(double)prop;

                prop = toolHolder.GetValue("headlength2");
                if (prop.GetType() == typeof(double))
                    mCustomUpDownHolderHeadLength2.Value = (decimal)(double)prop;

                prop = toolHolder.GetValue("diameter1");
                if (prop.GetType() == typeof(double))
                    mCustomUpDownHolderDia1.Value = (decimal)(double)prop;

                prop = toolHolder.GetValue("diameter2");
                if (prop.GetType() == typeof(double))
                    mCustomUpDownHolderDia2.Value = (decimal)(double)prop;

                prop = toolHolder.GetValue("length1");
                if (prop.GetType() == typeof(double))
                    mCustomUpDownHolderLength1.Value = (decimal)(double)prop;

                prop = toolHolder.GetValue("length2");
                if (prop.GetType() == typeof(double))
                    mCustomUpDownHolderLength2.Value = (decimal)(double)prop;

                if (mModelViewPanel != null)
                {
                    try
                    {
                        Mesh3d mesh = toolHolder.Mesh;
                        mModelViewPanel.SetMesh(mesh, true);
                    }
                    catch (Exception)
                    {
                        // this is a first stop to catch any problem
                        // but it should not happen!
                        mModelViewPanel.SetMesh(new Mesh3d(), true);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the panel's state into a holder: the name from the new-name text box and each
        /// spin value converted from decimal to double, under the same keys SetValuesFromToolHolder
        /// reads. Used for new, copied, edited and backup holders and for the live preview.
        /// </summary>
        private void SetToolHolderValues(ToolHolder toolHolder)
        {
            if (toolHolder == null)
                return;

            toolHolder.SetValue("name", textBoxNewSettingName.Text);

            toolHolder.SetValue("headdiameter1", (double)mCustomUpDownHolderHeadDia1.Value);
            toolHolder.SetValue("headdiameter2", (double)mCustomUpDownHolderHeadDia2.Value);
            toolHolder.SetValue("headlength1", (double)mCustomUpDownHolderHeadLength1.Value);
            toolHolder.SetValue("headlength2", (double)mCustomUpDownHolderHeadLength2.Value);

            toolHolder.SetValue("diameter1", (double)mCustomUpDownHolderDia1.Value);
            toolHolder.SetValue("diameter2", (double)mCustomUpDownHolderDia2.Value);
            toolHolder.SetValue("length1", (double)mCustomUpDownHolderLength1.Value);
            toolHolder.SetValue("length2", (double)mCustomUpDownHolderLength2.Value);
        }

        /// <summary>
        /// Copies the name and the eight dimensions from one holder to another; the casts assume
        /// the stored name is a string and every dimension a double.
        /// </summary>
        private void SetToolHolderValues(ToolHolder from, ToolHolder to)
        {
            if (from == null || to == null)
                return;

            to.SetValue("name", (string)from.GetValue("name"));

            to.SetValue("headdiameter1", (double)from.GetValue("headdiameter1"));
            to.SetValue("headdiameter2", (double)from.GetValue("headdiameter2"));
            to.SetValue("headlength1", (double)from.GetValue("headlength1"));
            to.SetValue("headlength2", (double)from.GetValue("headlength2"));

            to.SetValue("diameter1", (double)from.GetValue("diameter1"));
            to.SetValue("diameter2", (double)from.GetValue("diameter2"));
            to.SetValue("length1", (double)from.GetValue("length1"));
            to.SetValue("length2", (double)from.GetValue("length2"));
        }

        /// <summary>
        /// Creates a holder from the panel values after checking its name. An empty name, or one
        /// equal to an existing entry's name, shows an error and returns false. The comparison uses
        /// string ==, so it is exact and case-sensitive: "Holder A" is accepted next to "holder a".
        /// The new holder is added to the set and saved; if saving throws, the error is shown, the
        /// holder is taken back out of the set and the list is reloaded.
        /// </summary>
        protected override bool CreateNewObject()
        {
            if (textBoxNewSettingName.Text != "")
            {
                ToolHolder toolHolder;

                // make sure the new name is available
                if (profileOLV != null && profileOLV.Objects != null)
                {
                    foreach (ProfileItem profileItem in profileOLV.Objects)
                    {
                        if (profileItem != null && profileItem.ItemObject != null)
                        {
                            toolHolder = profileItem.ItemObject as ToolHolder;

                            if (toolHolder.Name == textBoxNewSettingName.Text)
                            {
                                // The default text already has the name filled in by
                                // string.Format; InsertParameter supplies the same name for the p1
                                // slot of the translated text.
                                LocString msg = new LocString("Form_Settings_ToolHolder_CannotCreateToolHolder", string.Format("Cannot create tool holder '{0}', the name is already in use.", toolHolder.Name));
                                msg.InsertParameter("p1", toolHolder.Name);

                                LocString titleStrg = new LocString("Msg_Title_Error", "Error");

                                valneVex.Globals.ShowMessageBox(msg.GetString(), titleStrg.GetString(), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                                return false;
                            }
                        }
                    }
                }

                // create new tool
                toolHolder = new ToolHolder();
                // The name and dimensions come from the controls, so the new holder matches what
                // the user sees.
                SetToolHolderValues(toolHolder);
                toolHolderSet.Add(toolHolder);

                try
                {
                    toolHolderSet.SaveChanges();
                }
                catch (Exception e)
                {
                    valneVex.Globals.ShowMessageBox(e.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                    toolHolderSet.Remove(toolHolder);
                    GetProfiles();
                    return false;
                }

                // refresh the format list
                GetProfiles();

                // select created format
                SelectItem(toolHolder);

                return true;
            }
            else
            {
                // Shown when the new-name box is empty; p1 is filled with the translated word for
                // name.
                LocString msg = new LocString("Msg_SelectSpecificPlease", "Please select name");
                msg.InsertParameter("p1", MultiLanguageUtil.TranslateStringID("General_name", "name"));
                LocString titleStrg = new LocString("Msg_Title_Error", "Error");
                valneVex.Globals.ShowMessageBox(msg.GetString(), titleStrg.GetString(), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// The backup is a snapshot of the controls at the moment it is taken, not of the stored
        /// holder, and its name comes from the new-name text box.
        /// </summary>
        protected override object GetBackupObject()
        {
            ToolHolder toolHolder = new ToolHolder();
            SetToolHolderValues(toolHolder);
            return toolHolder;
        }

        /// <summary>
        /// Restores obj from the backup held in mEditedObjectBackup; nothing happens if either
        /// object is missing or is not a ToolHolder.
        /// </summary>
        protected override void ResetDataFromBackupObject(object obj)
        {
            if (obj == null || mEditedObjectBackup == null)
                return;

            ToolHolder from = mEditedObjectBackup as ToolHolder;
            if (from == null)
                return;

            ToolHolder to = obj as ToolHolder;
            if (to == null)
                return;

            SetToolHolderValues(from, to);
        }

        /// <summary>
        /// Saves the edited selection. After the base method approves, the holder's nine current
        /// values are remembered, the control values are written over them and the set is saved. If
        /// saving throws, the remembered values are written back, so the in-memory holder again
        /// matches the last saved state. In both cases the list is reloaded and the holder
        /// reselected; the result is true only when the save succeeded.
        /// </summary>
        protected override bool EditSelectedObject()
        {
            if (base.EditSelectedObject())
            {
                if (mEditedObject != null)
                {
                    ToolHolder toolHolder = mEditedObject.ItemObject as ToolHolder;

                    if (toolHolder != null)
                    {
                        // store old values
                        string name = (string)toolHolder.GetValue("name");
                        // Each cast requires the stored dimension to be a double; a value of
                        // another type throws here, before anything has been changed.
                        double headdiameter1 = (double)toolHolder.GetValue("headdiameter1");
                        double headdiameter2 = (double)toolHolder.GetValue("headdiameter2");
                        double headlength1 = (double)toolHolder.GetValue("headlength1");
                        double headlength2 = (double)toolHolder.GetValue("headlength2");
                        double diameter1 = (double)toolHolder.GetValue("diameter1");
                        double diameter2 = (double)toolHolder.GetValue("diameter2");
                        double length1 = (double)toolHolder.GetValue("length1");
                        double length2 = (double)toolHolder.GetValue("length2");

                        // set new values
                        SetToolHolderValues(toolHolder);

                        try
                        {
                            toolHolderSet.SaveChanges();
                        }
                        catch (Exception e)
                        {
                            valneVex.Globals.ShowMessageBox(e.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);

                            // reset modification
                            toolHolder.SetValue("name", name);
                            toolHolder.SetValue("headdiameter1", headdiameter1);
                            toolHolder.SetValue("headdiameter2", headdiameter2);
                            toolHolder.SetValue("headlength1", headlength1);
                            toolHolder.SetValue("headlength2", headlength2);
                            toolHolder.SetValue("diameter1", diameter1);
                            toolHolder.SetValue("diameter2", diameter2);
                            toolHolder.SetValue("length1", length1);
                            toolHolder.SetValue("length2", length2);

                            GetProfiles();
                            SelectItem(toolHolder);
                            return false;
                        }

                        GetProfiles();
                        SelectItem(toolHolder);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Copies the panel's current values, not the stored holder's, into a new holder named
        /// copyName, so values changed on screen but not saved go into the copy. Works only when
        /// exactly one row is selected and returns false otherwise. A failed save removes the copy
        /// from the set and reloads the list.
        /// </summary>
        protected override bool CopySelectedObject(string copyName)
        {
            if (profileOLV.SelectedIndices.Count == 1)
            {
                ToolHolder toolHolder = new ToolHolder();
                SetToolHolderValues(toolHolder);
                toolHolder.SetValue("name", copyName);
                toolHolderSet.Add(toolHolder);

                try
                {
                    toolHolderSet.SaveChanges();
                }
                catch (Exception e)
                {
                    valneVex.Globals.ShowMessageBox(e.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                    toolHolderSet.Remove(toolHolder);
                    GetProfiles();
                    return false;
                }

                GetProfiles();
                SelectItem(toolHolder);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the confirmation text for one holder; the default text has no {0} slot, so the
        /// name gets in only through the [p1] parameter.
        /// </summary>
        protected override void DeleteGetWarningMessagesSingle(ref LocString locStrMsg, object obj)
        {
            ToolHolder toolHolder = obj as ToolHolder;
            if (toolHolder != null)
            {
                // construct text
                locStrMsg = new LocString("Form_Settings_ToolHolder_DeleteToolHolder", string.Format("Delete the tool holder '[p1]' ?", toolHolder.Name));
                locStrMsg.InsertParameter("p1", toolHolder.Name);
            }
        }

        protected override void DeleteGetWarningMessagesMultiple(ref LocString locStrMsg)
        {
            // construct text
            locStrMsg = new LocString("Form_Settings_ToolHolder_DeleteToolHolders", "Delete all selected tool holders?");
        }

        /// <summary>
        /// Refuses to delete a holder that any tool of the model refers to, and names that tool in
        /// the message; the check compares each tool's ToolHldr with == against the holder.
        /// Otherwise the holder is only removed from the set, and DeleteSaveToDatabase stores the
        /// change later.
        /// </summary>
        protected override bool DeleteSingleObject(object obj)
        {
            ToolHolder toolHolder = obj as ToolHolder;
            if (toolHolder != null && toolHolderSet != null)
            {
                // check if this toolholder is in use in any tool
                var toolSet = new ToolSet();
                if (toolSet != null)
                {
                    var tools = toolSet.GetAll(mModel);
                    if (tools != null && tools.Length > 0)
                    {
                        foreach (var tool in tools)
                        {
                            // The first matching tool stops the delete of this holder, and the
                            // tools after it are not checked.
                            if (tool.ToolHldr == toolHolder)
                            {
                                LocString msg = new LocString("Form_Settings_ToolHolder_DeleteToolHolder_Cannot", string.Format("The tool holder cannot be deleted! It is connected to the tool {0}.", tool.Name));
                                msg.InsertParameter("p1", tool.Name);
                                LocString titleStrg = new LocString("Msg_Title_Error", "Error");
                                valneVex.Globals.ShowMessageBox(msg.GetString(), titleStrg.GetString(), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                                return false;
                            }
                        }
                    }
                }

                toolHolderSet.Remove(toolHolder);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Commits the removals made by DeleteSingleObject; it does nothing before GetProfiles has
        /// created a set.
        /// </summary>
        protected override void DeleteSaveToDatabase()
        {
            if (toolHolderSet != null)
                toolHolderSet.SaveChanges();
        }

        protected override void DeleteDoneUpdateList()
        {
            GetProfiles();
        }

        /// <summary>
        /// Puts a holder back into the set, the reverse of the Remove in DeleteSingleObject.
        /// </summary>
        protected override void DeleteAddToDatabase(object obj)
        {
            ToolHolder toolHolder = obj as ToolHolder;
            if (toolHolder != null && toolHolderSet != null)
            {
                toolHolderSet.Add(toolHolder);
            }
        }

        /// <summary>
        /// Exports only ToolHolder objects; null or other objects are skipped without a message.
        /// </summary>
        protected override void Export(HDDBExport hddbExport, object obj)
        {
            if (hddbExport == null || obj == null || !(obj is ToolHolder))
                return;

            hddbExport.ExportObject(obj as ToolHolder);
        }

        protected override string GetPrintTitle()
        {
            return MultiLanguageUtil.TranslateStringID("Milling_ToolHolders", "Tool holders");
        }

        /// <summary>
        /// Builds the print output for the selected rows. Each holder gets a text group (its name,
        /// a "=" line, a blank line, one tab-separated line per enabled property other than name,
        /// and a closing blank line), followed by an outline drawing. Returns an empty collection
        /// when the list is empty or nothing is selected.
        /// </summary>
        protected override landaRex.fmPrintUtil.GraphicalGroups PrintObjects()
        {
            landaRex.fmPrintUtil.GraphicalGroups graphicalGroups = new landaRex.fmPrintUtil.GraphicalGroups();
            if (profileOLV == null || profileOLV.GetItemCount() == 0 ||
                profileOLV.Objects == null || profileOLV.SelectedObjects == null ||
                profileOLV.SelectedIndices == null || profileOLV.SelectedIndices.Count == 0)
                return graphicalGroups;

            List<ToolHolder> toolHolders = new List<ToolHolder>();
            foreach (ProfileItem profileItem in profileOLV.SelectedObjects)
            {
                if (profileItem != null && profileItem.ItemObject != null)
                {
                    toolHolders.Add(profileItem.ItemObject as ToolHolder);
                }
            }

            foreach (ToolHolder toolHolder in toolHolders)
            {
                if (toolHolder != null)
                {
                    landaRex.fmPrintUtil.TextLineGroup textLineGroup = new landaRex.fmPrintUtil.TextLineGroup();
                    textLineGroup.Add(new landaRex.fmPrintUtil.TextLine(toolHolder.Name, true));
                    textLineGroup.Add(new landaRex.fmPrintUtil.TextLine("=", false));
                    textLineGroup.Add(new landaRex.fmPrintUtil.TextLine("", false));

                    Sylenix.Dental.PropertyInfo propInfo = null;
                    var props = toolHolder.GetProperties();
                    if (props != null)
                    {
                        foreach (string prop in props)
                        {
                            propInfo = toolHolder.GetInfo(prop);
                            object value = toolHolder.GetValue(prop);

                            // Disabled properties are left out, and so is the name, which is
                            // already printed as the group heading.
                            if (propInfo.IsDisabled ||
                                prop == "name")
                                continue;

                            // A null value prints as an empty string after the label.
                            string valueStr = null;
                            if (value != null)
                                valueStr = value.ToString();
                            else
                                valueStr = "";

                            textLineGroup.Add(new landaRex.fmPrintUtil.TextLine(Settings.Print.SettingsPrintDocument.mTabSpace
                                + propInfo.Label.GetString() + Settings.Print.SettingsPrintDocument.mTabSpace + valueStr, false));
                        }
                    }

                    textLineGroup.Add(new landaRex.fmPrintUtil.TextLine("", false));

                    graphicalGroups.Add(textLineGroup);

                    // just draw an outline of the toolholder
                    float diameter1Head = (float)(double)toolHolder.GetValue("headdiameter1");
                    float diameter2Head = (float)(double)toolHolder.GetValue("headdiameter2");
                    float height1Head = (float)(double)toolHolder.GetValue("headlength1");
                    float height2Head = (float)(double)toolHolder.GetValue("headlength2");

                    float diameter1Holder = (float)(double)toolHolder.GetValue("diameter1");
                    float diameter2Holder = (float)(double)toolHolder.GetValue("diameter2");
                    float height1Holder = (float)(double)toolHolder.GetValue("length1");
                    float height2Holder = (float)(double)toolHolder.GetValue("length2");

                    // The outline is drawn only when at least one of the eight dimensions is
                    // nonzero; a holder with all zeros gets text only.
                    if (diameter1Head != 0 || diameter2Head != 0 || height1Head != 0 || height2Head != 0 ||
                        diameter1Holder != 0 || diameter2Holder != 0 || height1Holder != 0 || height2Holder != 0)
                    {
                        // The outline is symmetric about the vertical line x = headdiameter1 / 2,
                        // with y growing downward from the head's top-left corner. Take a head of
                        // 40 by 10, a second head section of 30 by 5, diameter1 20 with length1
                        // 30, and diameter2 10 with length2 20. The points then run (0,0), (40,0),
                        // (40,10), (35,15), (30,15), (30,45), (25,65), (15,65), (10,45), (10,15),
                        // (5,15), (0,10) and back to (0,0).
                        landaRex.fmPrintUtil.Drawing drawing = new landaRex.fmPrintUtil.Drawing();

                        PointF currentPoint = new PointF(0, 0);
                        drawing.AddLineSegmentPoint(currentPoint, true);

                        // line to the right
                        currentPoint = new PointF(currentPoint.X + diameter1Head, currentPoint.Y);
                        drawing.AddLineSegmentPoint(currentPoint, true);

                        // line to the bottom
                        currentPoint = new PointF(currentPoint.X, currentPoint.Y + height1Head);
                        drawing.AddLineSegmentPoint(currentPoint, true);

                        // line to the left
                        drawing.AddLine(currentPoint, new PointF(0, height1Head));

                        // X still equals the head width, so halving it lands on the axis; the
                        // point is the right edge of the second head section, 40 / 2 + 30 / 2 = 35
                        // in the traced example. The separate AddLine calls draw horizontal lines
                        // across each section boundary, such as from (40,10) to (0,10).
                        currentPoint = new PointF(currentPoint.X / 2f + diameter2Head / 2f, currentPoint.Y + height2Head);
                        drawing.AddLineSegmentPoint(currentPoint, true);

                        // line to the left
                        drawing.AddLine(currentPoint, new PointF(0 + diameter1Head / 2f - diameter2Head / 2f, height1Head + height2Head));

                        // Steps from the right edge of the second head section to that of the
                        // first holder section: 35 - 15 + 10 = 30.
                        currentPoint = new PointF(currentPoint.X - diameter2Head / 2f + diameter1Holder / 2f, currentPoint.Y);
                        drawing.AddLineSegmentPoint(currentPoint, true);

                        // line to the bottom
                        currentPoint = new PointF(currentPoint.X, currentPoint.Y + height1Holder);
                        drawing.AddLineSegmentPoint(currentPoint, true);

                        // line to the left
                        drawing.AddLine(currentPoint, new PointF(0 + diameter1Head / 2f - diameter1Holder / 2f, height1Head + height2Head + height1Holder));

                        // Slopes from the bottom of the first holder section to the last section's
                        // edge: 30 - 10 + 5 = 25, at y = 45 + 20 = 65.
                        currentPoint = new PointF(currentPoint.X - diameter1Holder / 2f + diameter2Holder / 2f, currentPoint.Y + height2Holder);
                        drawing.AddLineSegmentPoint(currentPoint, true);

                        // Bottom edge, the full diameter2 wide: 25 - 10 = 15.
                        currentPoint = new PointF(currentPoint.X - diameter2Holder, currentPoint.Y);
                        drawing.AddLineSegmentPoint(currentPoint, true);

                        // The remaining points mirror the right side, going back up to the origin.
                        currentPoint = new PointF(currentPoint.X + diameter2Holder / 2f - diameter1Holder / 2f, currentPoint.Y - height2Holder);
                        drawing.AddLineSegmentPoint(currentPoint, true);

                        // line to the top
                        currentPoint = new PointF(currentPoint.X, currentPoint.Y - height1Holder);
                        drawing.AddLineSegmentPoint(currentPoint, true);

                        // line to the right
                        currentPoint = new PointF(currentPoint.X + diameter1Holder / 2f - diameter2Head / 2f, currentPoint.Y);
                        drawing.AddLineSegmentPoint(currentPoint, true);

                        // line to the top
                        currentPoint = new PointF(currentPoint.X + diameter2Head / 2f - diameter1Head / 2f, currentPoint.Y - height2Head);
                        drawing.AddLineSegmentPoint(currentPoint, true);

                        // line to the origin
                        currentPoint = new PointF(0, 0);
                        drawing.AddLineSegmentPoint(currentPoint, true);

                        drawing.DrawScaling = true;
                        graphicalGroups.Add(drawing);
                    }
                }
            }
            return graphicalGroups;
        }
    }
}
