/*
 * Lists every fixture type in the inherited profile list and shows the selected one on two tabs: a
 * fixture data panel and a property grid holding that fixture's FixtureTypeProperties. A selection
 * is loaded by SetSelectedObjectData, which points the data panel at the FixtureType and fetches
 * its properties, creating and saving a record if none exists. Editing runs inside a transaction
 * on those properties. StartEdit opens it; EditSelectedObject copies the grid's values back, saves
 * and commits; EndEdit and CloseDown roll it back. After a save the list is rebuilt and the edited
 * fixture is selected again by name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using valneVex;
using valneVex.AppLogic;
using valneVex.Components;
using valneVex.Settings.Panels;
using Sylenix.Dental;
using InfoBox;
using InterfaceListView;
using System.Xml.Serialization;
using Color = System.Drawing.Color;

namespace qualaRen.Settings.Panels
{
    public partial class FixtureSettingsPanel : SettingsBasePanel
    {
        /// <summary>
        /// Grid that edits the FixtureTypeProperties of the selected fixture. It stays disabled
        /// outside edit mode because SetEditLayout ties its Enabled state to the edit flag.
        /// </summary>
        private PropertyGridPanelFMDentalProp propertyGridPanel;
        private FixtureDataPanel fixtureDataPanel;
        /// <summary>
        /// When this is non-empty and the list contains an item with this name, GetFixtures selects
        /// that item instead of the first row.
        /// </summary>
        private string mDefaultFixtureName = "";
        /// <summary>
        /// Domain model given to the constructor and passed to both child panels. GetFixtures
        /// leaves the list empty while it is null.
        /// </summary>
        private Sylenix.Dental.DomainModel mModel;

        #region Constructor

        public FixtureSettingsPanel(Sylenix.Dental.DomainModel _model)
            : base()
        {
            mModel = _model;
            this.Font = System.Drawing.SystemFonts.MessageBoxFont;
            // mModel must already be set at this point, because InitializeComponent calls
            // FixtureSettingsPanel_Initialize, which hands mModel to the child panels.
            InitializeComponent();
            Globals.SetLabelFont(this);
            mBasisSize.Height += Globals.StandardCustomTableLayoutPanelRowHeight;     
        }

        /// <summary>
        /// Runs from inside InitializeComponent while layout is suspended, so the tab pages and
        /// child panels are added before ResumeLayout and PerformLayout. The filter tab is added
        /// first and the properties tab second, which sets their order.
        /// </summary>
        void FixtureSettingsPanel_Initialize()
        {
            this.tabControlContent.Controls.Add(this.tabPageFilter);    //fixture properties
            this.tabControlContent.Controls.Add(this.tabPageProperties); //properties content (depending on selected fixture)          
            // Fixture Data Panel with attributes
            this.fixtureDataPanel = new FixtureDataPanel(mModel);
            this.tableLayoutPanelFilter.Controls.Add(this.fixtureDataPanel, 0, 0);
            this.fixtureDataPanel.Dock = DockStyle.Fill;

            // Dynamic Fixture properties control
            this.propertyGridPanel = new PropertyGridPanelFMDentalProp(null, mModel, false, false, null, PropertyGridBasePanel.CategoryFilter.None, null); //special generic settings panel based on PropertyGridBasePanel
            this.tableLayoutPanelProperties.Controls.Add(this.propertyGridPanel, 0, 0);
            this.propertyGridPanel.Dock = DockStyle.Fill;
            this.propertyGridPanel.Enabled = false;

            //local events
            this.Load += new System.EventHandler(this.FixtureSettingsPanel_Load);
        }

        /// <summary>
        /// Puts the panel into a view-only state: create and delete are turned off, the name box
        /// and the import, export, print and reset buttons are disabled or hidden, and Apply is
        /// off. The list is filled last.
        /// </summary>
        private void FixtureSettingsPanel_Load(object sender, EventArgs e)
        {
            SetNoCreateDelete();
            if(textBoxNewSettingName!=null)
                this.textBoxNewSettingName.Enabled = false;
            HideImportButton();
            HideExportButton();
            HidePrintButton();
            HideResetButton();

            if (this.fixtureDataPanel != null)
            
                this.fixtureDataPanel.SetEditMode(false); //view
            if(mToolBar!=null)
                mToolBar.EnableApplyButton(false);
            // CloseDown removes this same subscription. Removal works with a new delegate because
            // delegates compare equal by target and method.
            if(this.tabControlContent!=null)
                this.tabControlContent.SelectedIndexChanged += new EventHandler(tabControlContent_SelectedIndexChanged);
            GetFixtures();
        }
        #endregion

        #region Derived methods from GenericMasterdataPanel

        /// <summary>
        /// On a click while already in edit mode, the data panel's values are reset before the base
        /// class toggles the mode. Window updates are locked during the reset, and the finally
        /// block unlocks them even if ResetValues throws. Without a data panel the click is ignored
        /// and the base handler never runs.
        /// </summary>
        protected override void buttonEdit_Click(object sender, EventArgs e)
        {
            if (this.fixtureDataPanel == null)
                return;
            
            try
            {
                Globals.LockWindowUpdate(this.Handle);
                if (mInEditMode)
                    fixtureDataPanel.ResetValues();
              
            }
            finally
            {
                Globals.LockWindowUpdate(IntPtr.Zero);
            }

            base.buttonEdit_Click (sender, e);
            // The base handler may change the name box, so it is disabled again here, matching the
            // Load handler.
            if(this.textBoxNewSettingName!=null)
                this.textBoxNewSettingName.Enabled = false;
        }

        /// <summary>
        /// Applies the edit state to the data panel and the property grid before the base class
        /// updates its own controls.
        /// </summary>
        protected override void SetEditLayout( bool edit )
        {
            // we resolve all states by ourself and do not detect external changes like the base class does
            if(fixtureDataPanel!=null)
                this.fixtureDataPanel.SetEditMode( edit );
            if (propertyGridPanel != null)
                this.propertyGridPanel.Enabled = edit;
            
            base.SetEditLayout(edit);
        }

     

        protected override void SetControlEditable( Control ctrl, bool editable )
        {
            base.SetControlEditable(ctrl, editable);
        }

        #endregion

        #region Events

        /// <summary>
        /// Recomputes the grid's column widths each time the user switches tabs.
        /// </summary>
        private void tabControlContent_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (propertyGridPanel != null)
                propertyGridPanel.SetColumnWidth();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Clears the list before any check, so a null model leaves it empty. Fixtures are sorted
        /// by FixtureType's own comparison, and null entries are skipped. With no fixtures,
        /// SetSelectedObjectData is called directly so the detail panels are cleared. Any exception
        /// is swallowed, which can leave the list partly filled.
        /// </summary>
        private void GetFixtures()
        {
            if (profileOLV == null)
                return;

            
            profileOLV.ClearObjects();

            if (mModel == null)
                return;
           
            try
            {
                FixtureType[] list = FixtureTypeSet.GetAll();
                if ((list != null) && (list.Length > 0))
                {
                    Array.Sort<FixtureType>(list);
                    foreach (FixtureType today in list)
                    {
                        if (today != null)
                        {
                            profileOLV.AddObject(new ProfileItem(today, today.Name, Color.Black, FontStyle.Regular , null));

                        }
                    }

                    if (profileOLV.SelectedItems != null)
                        profileOLV.SelectedItems.Clear();
                    // Example: with three fixtures and an empty default name, row 0 is selected
                    // and scrolled into view, and the list size is updated.
                    if (mDefaultFixtureName != "" && ContainsItemName(mDefaultFixtureName))
                    {
                        SelectFirstItemWithName(mDefaultFixtureName);
                    }
                    else
                    {
                        profileOLV.SelectedIndex = 0;
                        //make sure that an item is visible
                        profileOLV.EnsureVisible(0);
                        UpdateOLVSize();
                    }
                }
                else
                    SetSelectedObjectData();
            }
            catch(Exception)
            {
            
            }
        }

        /// <summary>
        /// Returns false only when the base call fails, and true otherwise, even when nothing
        /// usable is selected. A fixture is shown only when exactly one valid item is selected and
        /// its ItemObject is a FixtureType.
        /// </summary>
        protected override bool SetSelectedObjectData()
        {            
            if (!base.SetSelectedObjectData ())
                return false;

            bool setProperties = false;
            if(IsExactlyOneValidItemSelected ())
            {
                // get FixtureType/ProfileType reference from this ObjectListView
                FixtureType ft = null;
                if (this.profileOLV != null &&
                        this.profileOLV.SelectedObject != null &&
                        this.profileOLV.SelectedObject is ProfileItem &&
                        (this.profileOLV.SelectedObject as ProfileItem).ItemObject != null)
                        ft = (this.profileOLV.SelectedObject as ProfileItem).ItemObject as FixtureType;
                if (ft != null)
                {
                    // set FixtureType/ProfileType references master -> details
                    if(fixtureDataPanel!=null)
                        fixtureDataPanel.Profile = ft;

                    // Fetch the FixtureTypeProperties
                    FixtureTypePropertiesSet ftps = new FixtureTypePropertiesSet();
                    FixtureTypeProperties ftp = ftps.GetFixtureTypeProperties(ft);

                    // No (dynamic) properties defined for selected fixture (not yet in database)
                    if (ftp == null)
                    {
                        // A fixture with no stored properties gets a new record, which is saved
                        // right away. If the save fails, the error is shown and the record is
                        // removed from the set, but it is still passed to the grid below.
                        ftp = new FixtureTypeProperties(ft);
                        ftps.Add(ftp);
                        try
                        {
                            ftps.SaveChanges();
                        }
                        catch (Exception exc)
                        {
                            Globals.ShowMessageBox(
                                 exc.Message,
                                 new object[]{ MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Error }
                            );
                            ftps.Remove(ftp);
                        }
                    }
                    // set properties
                    propertyGridPanel.SetProperties(ftp);
                    setProperties = true;
                }

            }

            // Without a loaded fixture, the data panel's profile is cleared and both boxes are
            // disabled. With one, only the default box is enabled. The relation boxes stay
            // disabled in both cases.
            if (!setProperties)
            {
                // No data available
                if (fixtureDataPanel != null)
                {
                    fixtureDataPanel.Profile = null;
                    fixtureDataPanel.EnableRelationBoxes(false);
                    fixtureDataPanel.EnableDefaultBox(false);
                }
            }
            else if (fixtureDataPanel != null)
            {
                fixtureDataPanel.EnableRelationBoxes(false);
                fixtureDataPanel.EnableDefaultBox(true);
            }
            return true;            
        }

        /// <summary>
        /// Clones the grid's properties before the data panel saves and reloads its own data. A
        /// freshly fetched FixtureTypeProperties record then takes the clone's values through
        /// Assign and is saved. A failed save rolls back the transaction and returns false; a
        /// successful one commits. If no properties record exists, the method still returns true.
        /// </summary>
        protected override bool EditSelectedObject()
        {         
            if (base.EditSelectedObject() && mEditedObject != null)
            {
                // Property Map
                Sylenix.Dental.Properties ftpClone = null; 
                // The grid must return a Sylenix.Dental.Properties instance, or nothing is cloned
                // and the stored properties keep their values.
                if (propertyGridPanel != null && propertyGridPanel.GetProperties() != null && (propertyGridPanel.GetProperties() is Sylenix.Dental.Properties))
                    ftpClone = (propertyGridPanel.GetProperties() as Sylenix.Dental.Properties).Clone();

           
                // save data to profile
              
                if(fixtureDataPanel!=null)
                {
                    fixtureDataPanel.SaveDataToObject();
                    fixtureDataPanel.SetSelectedObjectData();
                   
                } 

                // save property map


                FixtureType ft = mEditedObject.ItemObject as FixtureType;
                if (ft != null)
                {
                    FixtureTypePropertiesSet ftps = new FixtureTypePropertiesSet();
                    FixtureTypeProperties ftp = ftps.GetFixtureTypeProperties(ft);
                    if (ftp != null)
                    {
                        if(ftpClone!=null)
                          ((Sylenix.Dental.Properties)ftp).Assign(ftpClone);
                        try
                        {
                            ftps.SaveChanges();
                        }
                        catch (Exception exc)
                        {
                            Globals.ShowMessageBox(
                                exc.Message,
                                new object[]{ MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Error }
                            );
                            // Ends the transaction opened in StartEdit, so the in-memory
                            // properties return to their state before the edit.
                            if (ftp != null)
                                ftp.RollbackTransaction();
                            return false;
                        }
                        if (ftp != null)
                            ftp.CommitTransaction();
                    }
                }

                // Rebuilding the list moves the selection to the first row, so the edited fixture
                // is selected again by name. If names repeat, the first match wins.
                GetFixtures();
                if (ft != null)
                    SelectFirstItemWithName(ft.Name);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Opens a transaction on the properties of the data panel's current fixture. This happens
        /// when exactly one row is selected or an edited object is still held. EditSelectedObject
        /// commits it, and EndEdit or CloseDown roll it back.
        /// </summary>
        protected override void StartEdit()
        {
            if (profileOLV.SelectedIndices.Count == 1 ||
               (mEditedObject != null) ) //mEditedObject != null due to fixture could be deleted when EditedObject remains
                {
                    if (fixtureDataPanel != null)
                    {
                        FixtureType ft = fixtureDataPanel.Profile;
                        if (ft != null)
                        {
                            FixtureTypePropertiesSet ftps = new FixtureTypePropertiesSet();
                            FixtureTypeProperties ftp = ftps.GetFixtureTypeProperties(ft);
                            if (ftp != null)
                                ftp.StartTransaction();
                        }
                    }
                }
        }

        /// <summary>
        /// Rolls back the properties transaction of the data panel's current fixture, discarding
        /// any grid changes that were not committed.
        /// </summary>
        protected override void EndEdit()
        {
            if (fixtureDataPanel != null)
            {
                FixtureType ft = fixtureDataPanel.Profile;
                if (ft != null)
                {

                    FixtureTypePropertiesSet ftps = new FixtureTypePropertiesSet();
                    FixtureTypeProperties ftp = ftps.GetFixtureTypeProperties(ft);
                    if (ftp != null)
                        ftp.RollbackTransaction();
                }    
            }
        }

        /// <summary>
        /// Deletion does nothing on this panel. The Load handler also turns create and delete off.
        /// </summary>
        protected override void DeleteSelectedObject()
        {
           
        }  

        /// <summary>
        /// When a row is selected or an edited object remains, rolls back pending changes on both
        /// the fixture and its properties. The data panel is reset if edit mode is still active.
        /// The tab handler added in the Load handler is then detached.
        /// </summary>
        public void CloseDown()
        {
            if (this.fixtureDataPanel != null && this.profileOLV != null)
            {
                if (profileOLV.SelectedIndex > -1 || mEditedObject != null)
                {
                    FixtureType ft = fixtureDataPanel.Profile;
                    if (ft == null)
                        return;

                    ft.RollbackTransaction(); //discard all changes that made this object dirty

                    FixtureTypePropertiesSet ftps = new FixtureTypePropertiesSet();
                    FixtureTypeProperties ftp = ftps.GetFixtureTypeProperties(ft);
                    if (ftp != null)
                        ftp.RollbackTransaction();  //discard all changes that made this object dirty

                    if (mInEditMode)
                        fixtureDataPanel.ResetValues();
                }
            }
            if(this.tabControlContent!=null)
                this.tabControlContent.SelectedIndexChanged -= new EventHandler(tabControlContent_SelectedIndexChanged);
        }
        #endregion
    }
}
