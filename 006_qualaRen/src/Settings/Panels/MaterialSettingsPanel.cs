/*
 * Lists all materials in a sortable profile list, shows the selected one in a property grid and
 * lets the user create, edit, copy, delete and export materials and keep their synonym lists.
 * GetProfiles reloads a fresh MaterialSet, sorts it and selects the first entry, and
 * SetSelectedObjectData then pushes that selection into the grid and the synonym list box. Synonym
 * additions and removals made in edit or new mode are only collected in two pending lists;
 * CreateNewObject and EditSelectedObject apply them to the material together with the grid values
 * and then save the whole set. Every save failure shows the exception message, undoes the
 * in-memory change where the method can, reloads the list and returns false. The constructor
 * builds the grid before InitializeDataControl and the first GetProfiles, so the grid exists
 * before anything is selected.
 */
namespace qualaRen.Settings.Panels
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Windows.Forms;
  using Sylenix.Dental;
  using Sylenix.Utils;
  using valneVex;
  using valneVex.AppLogic;
  using valneVex.Components;
  using valneVex.Settings.Panels;
  using valneVex.Windows.Dialogs;
  using landaRex;
  using InterfaceListView;
  using InfoBox;
  using Color = System.Drawing.Color;

  /// <summary>
  /// Settings panel for the materials
  /// </summary>
  public class MaterialSettingsPanel : SettingsBasePanel
  {
    /// <summary>
    /// Domain model handed to the property grid and to BlankTypeSet.GetAll when checking whether a
    /// material is still used by a blank type.
    /// </summary>
    private DomainModel mModel;

    // ******************************************************************
    //   Private Data
    // ******************************************************************
    /// <summary>
    /// Synonyms that has been added while we are in Edit-/New-mode and has not been deleted
    /// </summary>
    private List<string> mAddedSynonyms = new List<string>();
    /// <summary>
    /// Synonyms that has been deleted while we are in Edit-/New-mode
    /// </summary>
    private List<string> mDeletedSynonyms = new List<string>();

    /// <summary>
    /// The set whose materials are currently listed; GetProfiles replaces it with a new instance on
    /// every reload, and all create, copy, delete and save calls go through it.
    /// </summary>
    private Sylenix.Dental.MaterialSet materialSet;

    /// <summary>
    /// The panel that contains the grid
    /// </summary>
    private PropertyGridPanelFMDentalProp propertyGridPanel;
    /// <summary>
    /// Manager for tooltips that can not be created using the VS designer
    /// </summary>
    private ToolTip mToolTip;
    /// <summary>
    /// Designer container, disposed together with the tooltip in Dispose.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Layout: the content table holds groupBoxData, whose data table keeps the property grid in
    /// row 0 (added in code) and the synonym row in row 1, a fixed 70-pixel row with the label, the
    /// list box and the add/remove buttons.
    /// </summary>
    private CustomTableLayoutPanel CustomTableLayoutPanelContent;
    private GroupBox groupBoxData;
    private CustomTableLayoutPanel CustomTableLayoutPanelData;
    private CustomTableLayoutPanel CustomTableLayoutPanelSynonymRow;
    private Label labelSynonyms;
    private CustomTableLayoutPanel CustomTableLayoutPanelSynonyms;
    private ListBox listBoxSynonyms;
    private Button buttonAdd;
    private Button buttonRemove;

    // ******************************************************************
    //   Construction/Destruction
    // ******************************************************************

    public MaterialSettingsPanel(DomainModel model)
      : base()
    {
      // Stored before anything else because Initialize_PropertyGrid passes it to the grid it
      // creates.
      mModel = model;

      // Must run before the grid is created, since the grid is placed into
      // CustomTableLayoutPanelData, which the designer code creates.
      InitializeComponent();

      Globals.SetLabelFont(this);

      // create the property grid for the data
      Initialize_PropertyGrid();

      // Gives the synonym add/remove buttons their images and tooltips.
      InitializeButtons();

      // Grows the base height by the value ControlUtil reports for the data table, rounded to
      // whole pixels, so the panel has room for the synonym row.
      mBasisSize.Height += (int)Math.Round(ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelData));

      // Applies the edit and create/delete rights before the list is filled.
      LoadSettings();

      // Call after PropertyGrid has been initialized.
      InitializeDataControl(groupBoxData);
      // Reset, import and print are not offered for materials.
      HideResetButton();
      HideImportButton();
      HidePrintButton();

      // put data into list
      GetProfiles();
    }
 

    /// <summary>
    /// Initializes the PropertyGrid
    /// </summary>
    private void Initialize_PropertyGrid()
    {
      // The grid receives the domain model; it has no object to show until SetSelectedObjectData
      // calls SetProperties.
      propertyGridPanel = new PropertyGridPanelFMDentalProp(null, mModel, false, true, null, PropertyGridBasePanel.CategoryFilter.Include, null);

      CustomTableLayoutPanelData.Controls.Add(propertyGridPanel, 0, 0);
      propertyGridPanel.Dock = DockStyle.Fill;

      // Starts disabled, so the shown values cannot be changed until something enables the grid.
      propertyGridPanel.Enabled = false;
    }

    /// <summary>
    /// Applies the user rights for editing and creating/deleting materials
    /// </summary>
    private void LoadSettings()
    {
      // Both rights are unboxed straight to bool; a missing (null) value would throw a
      // NullReferenceException here during construction.
      bool b = (bool)AppGlobals.Instance().GetValue("materialEdit");
      if (!b)
        this.SetNoEdit();
      b = (bool)AppGlobals.Instance().GetValue("materialCreateDel");
      if (!b)
        this.SetNoCreateDelete();
    }

    // ******************************************************************
    //   Events
    // ******************************************************************

    public void PageSelected()
    {
      // Refreshes the grid and the synonym list from the current list selection when the page is
      // shown.
      SetSelectedObjectData();
    }

    // ******************************************************************
    //   Overriden
    // ******************************************************************

    /// <summary>
    /// Gets the profiles that are to be displayed.
    /// </summary>
    protected override void GetProfiles()
    {
      // Cleared first so repeated calls do not add duplicate rows.
      profileOLV.ClearObjects();

      // put data into list
      materialSet = new Sylenix.Dental.MaterialSet();

      // Read from the newly created set, so the list always matches what materialSet holds at this
      // point.
      Sylenix.Dental.Material[] mDataSet = materialSet.GetAll();

      if ((mDataSet != null) && (mDataSet.Length > 0))
      {
        // Ordering comes from Material's own comparison.
        Array.Sort(mDataSet);

        foreach (Sylenix.Dental.Material dataSetItem in mDataSet)
        {
          // Local-only materials are drawn blue and italic, all others black and regular.
          if (dataSetItem != null)
            profileOLV.AddObject(new ProfileItem(dataSetItem, dataSetItem.Name, (dataSetItem.IsLocalOnly ? Color.Blue : Color.Black), dataSetItem.IsLocalOnly ? FontStyle.Italic : FontStyle.Regular, null));
        }

        // The first row is selected and scrolled into view so the grid shows a material right
        // after loading.
        profileOLV.SelectedIndex = 0;
        profileOLV.EnsureVisible(0);
        UpdateOLVSize();
      }
      else
      {
        // With no materials there is no selection, so the grid is filled explicitly with the
        // default material from the else-branch below.
        SetSelectedObjectData();
      }
    }

    /// <summary>
    /// Performs "OnClick" action (this seems to be called from the OnClick() method
    /// in the base class)
    /// </summary>
    /// <returns></returns>
    protected override bool SetSelectedObjectData()
    {
      // If the base class refuses, grid, toolbar and synonyms stay as they are.
      if (!base.SetSelectedObjectData())
      {
        return false;
      }

      // Any other selection state (none, several, invalid) falls to the default-material branch.
      if (IsExactlyOneValidItemSelected()) // A material is selected
      {
        // get Material object from OLV object (tag).
        Sylenix.Dental.Material lMaterial = null;
        // Each step of the cast chain is checked; if one fails, lMaterial stays null and neither
        // grid nor toolbar is touched.
        if ((profileOLV != null) && (profileOLV.SelectedObject != null) &&
          (profileOLV.SelectedObject is ProfileItem) && ((profileOLV.SelectedObject as ProfileItem).ItemObject != null))
        {
          lMaterial = (profileOLV.SelectedObject as ProfileItem).ItemObject as Sylenix.Dental.Material;
        }

        if (lMaterial != null)
        {
          // Edit, delete and export are enabled only when an actual material is shown.
          mToolBar.EnableEditButton(true);
          mToolBar.EnableDeleteButton(true);
          mToolBar.EnableExportButton(true);
          propertyGridPanel.SetProperties(lMaterial);

          GetSynonyms(lMaterial);
        }
      }
      else // no material selected from panel
      {
        // Creates the set if none exists yet, so a default material can be built.
        if (materialSet == null)
          materialSet = new Sylenix.Dental.MaterialSet();

        // Create an empty material
        Sylenix.Dental.Material lDefaultMaterial = materialSet.CreateNewMaterial(textBoxNewSettingName.Text,
          false, 1.0, 1.0, 1.0);
        // The placeholder is built through the set and removed from it straight away, so the grid
        // shows a non-scaling material with factors 1.0 and the typed name without that material
        // staying in the set.
        materialSet.RemoveMaterial(lDefaultMaterial);

        propertyGridPanel.SetProperties(lDefaultMaterial);
        // With no material, only the pending additions are shown, and only in new mode.
        GetSynonyms(null);
      }
      return true;
    }

    /// <summary>
    /// Returns true only when the name is non-empty and unused and saving succeeds; the material is
    /// then reloaded and selected.
    /// </summary>
    protected override bool CreateNewObject()
    {
      // An empty name skips everything and ends in the "select name" prompt at the bottom.
      if (textBoxNewSettingName.Text != "")
      {
        // Check if name is already used by another material
        Sylenix.Dental.Material existingMaterial = null;
        if ((profileOLV != null) && (profileOLV.Objects != null))
        {
          // The comparison is an exact, case-sensitive string match, so "Zirconia" and "zirconia"
          // count as different names.
          foreach (ProfileItem profile in profileOLV.Objects)
          {
            if ((profile != null) && (profile.ItemObject != null))
            {
              existingMaterial = profile.ItemObject as Sylenix.Dental.Material;
              if (existingMaterial.Name == textBoxNewSettingName.Text)
              {
                //Warning error message
                LocString sWarning = new LocString("Form_Settings_Material_CannotCreateMaterial", string.Format("Cannot create material '{0}', the name is already in use.", existingMaterial.Name));
                // The localized text gets the name as parameter p1; the formatted string is only
                // the fallback.
                sWarning.InsertParameter("p1", existingMaterial.Name);

                //Error title message
                LocString sErrorTitle = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(sWarning.GetString(), sErrorTitle.GetString(),
                  InformationBoxButtons.OK, InformationBoxIcon.Error);

                return false;
              }
            }
          }
        }
        // The new material takes all of its values from the grid, which shows the placeholder (or
        // the values typed into it).
        IProperties lProps = propertyGridPanel.GetProperties();
        Sylenix.Dental.Material material = null;

        if (lProps != null)
        {
          // With scaling required and uniform, the X code is used for all three axes, so defscaleY
          // and defscaleZ are ignored; in every other case the X, Y and Z codes are each
          // converted, even when scaling is not required.
          if ((bool)lProps.GetValue("scalereq") && (bool)lProps.GetValue("scaleUniform"))
          {
            material = materialSet.CreateNewMaterial(textBoxNewSettingName.Text,
            (bool)lProps.GetValue("scalereq"),
            ScaleCodeManager.ScaleCodeToScaleFactor((double)lProps.GetValue("defscaleX")),
            ScaleCodeManager.ScaleCodeToScaleFactor((double)lProps.GetValue("defscaleX")),
            ScaleCodeManager.ScaleCodeToScaleFactor((double)lProps.GetValue("defscaleX")));
          }
          else
          {
            material = materialSet.CreateNewMaterial(textBoxNewSettingName.Text,
              (bool)lProps.GetValue("scalereq"),
              ScaleCodeManager.ScaleCodeToScaleFactor((double)lProps.GetValue("defscaleX")),
              ScaleCodeManager.ScaleCodeToScaleFactor((double)lProps.GetValue("defscaleY")),
              ScaleCodeManager.ScaleCodeToScaleFactor((double)lProps.GetValue("defscaleZ")));
          }

          if (material != null)
          {
            // Scaling-fix and toolpath length factor are not part of CreateNewMaterial and are set
            // afterwards.
            material.ScalingFix = (bool)lProps.GetValue("scalefix");
            material.ToolpathLengthFactor = ScaleCodeManager.ScaleCodeToScaleFactor((double)lProps.GetValue("tplengthfactor"));

            // Add synonyms that has been added while we were in new-mode
            foreach (string synonym in mAddedSynonyms)
            {
              // Only the pending additions apply; a new material has no saved synonyms, so
              // mDeletedSynonyms is not used here.
              material.AddSynonym(synonym);
            }
          }

          try
          {
            // SaveAll writes the whole set, not just the new material.
            materialSet.SaveAll();
          }
          catch (Exception elocalException)
          {
            Globals.ShowMessageBox(elocalException.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"),
                InformationBoxButtons.OK, InformationBoxIcon.Error);

            // On failure the new material is taken out of the set again and the pending synonym
            // changes are discarded before the list is reloaded.
            materialSet.RemoveMaterial(material);

            this.mAddedSynonyms.Clear();
            this.mDeletedSynonyms.Clear();

            GetProfiles();

            return false;
          }
        }
        // Reloading replaces materialSet; SelectItem then looks up the material object created
        // above.
        GetProfiles();

        SelectItem(material);

        return true;
      }

      // prompt
      LocString sPrompt = new LocString("Msg_SelectSpecificPlease", "Please select name");
      // The prompt gets the translated word "name" as parameter p1.
      sPrompt.InsertParameter("p1", MultiLanguageUtil.TranslateStringID("General_name", "name"));

      LocString sWarningTitle = new LocString("Msg_Title_Error", "Error");
      Globals.ShowMessageBox(sPrompt.GetString(), sWarningTitle.GetString(),
        InformationBoxButtons.OK, InformationBoxIcon.Error);

      return false;
    }

    /// <summary>
    /// EditSelectedObject gets called both when the "apply" button
    /// is clicked and when the user edits the item through the
    /// popup menu
    /// </summary>
    protected override bool EditSelectedObject()
    {
      // Continues only if the base class accepts the edit and has an edited list item.
      if (base.EditSelectedObject())
      {
        if (mEditedObject != null)
        {
          // All data needed has been entered
          Sylenix.Dental.Material editMaterial = mEditedObject.ItemObject as Sylenix.Dental.Material;
          // Old values are captured first so they can be restored if saving fails; the name is
          // changed right after its old value is read.
          string oldName = editMaterial.Name;
          editMaterial.Name = textBoxNewSettingName.Text;
          bool oldScalingRequired = editMaterial.ScalingRequired;
          bool oldScalingFix = editMaterial.ScalingFix;
          double oldDefaultScaleX = editMaterial.DefaultScaleX;
          double oldDefaultScaleY = editMaterial.DefaultScaleY;
          double oldDefaultScaleZ = editMaterial.DefaultScaleZ;
          double oldTPScaleFactor = editMaterial.ToolpathLengthFactor;

          IProperties lProps = this.propertyGridPanel.GetProperties();
          if (lProps != null)
          {
            // Scaling-required and scaling-fix are always taken from the grid, whatever the other
            // settings are.
            editMaterial.ScalingRequired = (bool)lProps.GetValue("scalereq");

            editMaterial.ScalingFix = (bool)lProps.GetValue("scalefix");

            // Unlike creation, turning scaling off here resets all three default scales to 1.0.
            if ((bool)lProps.GetValue("scalereq"))
            {
              if ((bool)lProps.GetValue("scaleUniform"))
              {
                // Uniform scaling copies the X code to all three axes, as in CreateNewObject.
                editMaterial.DefaultScaleX = ScaleCodeManager.ScaleCodeToScaleFactor((double)lProps.GetValue("defscaleX"));
                editMaterial.DefaultScaleY = ScaleCodeManager.ScaleCodeToScaleFactor((double)lProps.GetValue("defscaleX"));
                editMaterial.DefaultScaleZ = ScaleCodeManager.ScaleCodeToScaleFactor((double)lProps.GetValue("defscaleX"));
              }
              else
              {
                editMaterial.DefaultScaleX = ScaleCodeManager.ScaleCodeToScaleFactor((double)lProps.GetValue("defscaleX"));
                editMaterial.DefaultScaleY = ScaleCodeManager.ScaleCodeToScaleFactor((double)lProps.GetValue("defscaleY"));
                editMaterial.DefaultScaleZ = ScaleCodeManager.ScaleCodeToScaleFactor((double)lProps.GetValue("defscaleZ"));
              }
            }
            else
            {
              editMaterial.DefaultScaleX = 1.0;
              editMaterial.DefaultScaleY = 1.0;
              editMaterial.DefaultScaleZ = 1.0;
            }

            // The toolpath length factor is converted from its grid code in every case.
            editMaterial.ToolpathLengthFactor = ScaleCodeManager.ScaleCodeToScaleFactor((double)lProps.GetValue("tplengthfactor"));

            // Get the old synonyms
            string[] oldSynonyms = editMaterial.GetSynonyms();

            // Add synonyms that has been added while we were in edit-mode
            foreach (string synonym in mAddedSynonyms)
            {
              // Additions are applied before removals; the click handlers keep a synonym out of
              // both lists at once, so the order does not change the result.
              editMaterial.AddSynonym(synonym);
            }

            // Remove the ones that has been deleted while we were in edit-mode
            foreach (string synonym in mDeletedSynonyms)
            {
              editMaterial.RemoveSynonym(synonym);
            }
            // Commit synonym changes
            editMaterial.CommitTransaction();

            try
            {
              // If saving fails, the material is put back field by field and its synonyms are
              // rebuilt below.
              materialSet.SaveAll();
            }
            catch (Exception e)
            {
              // Only the exception message is shown; the exception is not passed on.
              Globals.ShowMessageBox(e.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"),
                  InformationBoxButtons.OK, InformationBoxIcon.Error);

              // Restore material
              editMaterial.Name = oldName;
              // All captured scalar values are written back, including the name changed at the
              // start of the method.
              editMaterial.ScalingRequired = oldScalingRequired;
              editMaterial.ScalingFix = oldScalingFix;
              editMaterial.DefaultScaleX = oldDefaultScaleX;
              editMaterial.DefaultScaleY = oldDefaultScaleY;
              editMaterial.DefaultScaleZ = oldDefaultScaleZ;
              editMaterial.ToolpathLengthFactor = oldTPScaleFactor;

              // Remove added synonyms
              string[] addedSynonyms = editMaterial.GetSynonyms();
              // Every current synonym is removed and then the old ones are re-added; e.g. old {A,
              // B}, added C, removed B gives {A, C}, which is cleared and rebuilt to {A, B}.
              if (addedSynonyms != null)
              {
                foreach (string synonym in addedSynonyms)
                {
                  editMaterial.RemoveSynonym(synonym);
                }
              }
              // Restore old synonyms
              if (oldSynonyms != null)
              {
                foreach (string synonym in oldSynonyms)
                {
                  editMaterial.AddSynonym(synonym);
                }
              }

              // The list is reloaded and the restored material selected again before returning
              // false.
              GetProfiles();

              SelectItem(editMaterial);
              return false;
            }
          }
          // On success the list is reloaded so a renamed material takes its sorted position, and
          // it is selected again.
          GetProfiles();

          SelectItem(editMaterial);
          return true;
        }
      }

      // Reached when the base class refuses or there is no edited item.
      return false;
    }


    /// <summary>
    /// Begins a transaction on the object shown in the grid, so EndEdit can roll back any change
    /// made to it during editing.
    /// </summary>
    protected override void StartEdit()
    {
      if ((this.propertyGridPanel != null) && (this.propertyGridPanel.GetProperties() != null))
        ((this.propertyGridPanel.GetProperties() as Sylenix.Dental.Properties) as DomainObject).StartTransaction();
    }

    /// <summary>
    /// Called when the edit mode is cancelled
    /// </summary>
    protected override void EndEdit()
    {
      // Rolls back the grid object's changes and then redraws grid and synonyms from the list
      // selection.
      if ((this.propertyGridPanel != null) && (this.propertyGridPanel.GetProperties() != null))
        ((this.propertyGridPanel.GetProperties() as Sylenix.Dental.Properties) as DomainObject).RollbackTransaction();

      // Leaving edit mode before this call makes GetSynonyms discard the pending synonym lists.
      SetSelectedObjectData();
    }

    /// <summary>
    /// Copies the currently selected object and gives the copy the specified name.
    /// </summary>
    /// <param name="copyName">Name of the copy.</param>
    protected override bool CopySelectedObject(string copyName)
    {
      // Copying needs exactly one selected row.
      if (this.profileOLV.SelectedIndices.Count == 1)
      {
        // The source is the object in the grid, not the list item; if the grid holds something
        // else, nothing is copied.
        Sylenix.Dental.Material oldMaterial = this.propertyGridPanel.GetProperties() != null ? this.propertyGridPanel.GetProperties() as Sylenix.Dental.Material : null;

        if (oldMaterial != null)
        {
          // Clone and rename happen before the copy is added, so the set never holds a copy with
          // the source's name.
          Sylenix.Dental.Material newMaterial = oldMaterial.Clone();

          if (newMaterial != null)
          {
            newMaterial.Name = copyName;

            // The copy joins the set first; if saving fails it is removed again.
            materialSet.AddMaterial(newMaterial);
            try
            {
              materialSet.SaveAll();
            }
            catch (Exception elocalException)
            {
              Globals.ShowMessageBox(elocalException.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"),
                  InformationBoxButtons.OK, InformationBoxIcon.Error);

              materialSet.RemoveMaterial(newMaterial);

              GetProfiles();

              return false;
            }
          }

          GetProfiles();

          // After the reload the copy is selected, so the grid shows it.
          if (newMaterial != null)
            SelectItem(newMaterial);

          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Sets the warning message for when the user wants to delete one selected item
    /// </summary>
    /// <param name="locStrMsg"></param>
    /// <param name="obj"></param>
    protected override void DeleteGetWarningMessagesSingle(ref LocString locStrMsg, object obj)
    {
      // Objects that are not materials leave the message unchanged.
      Sylenix.Dental.Material material = obj as Sylenix.Dental.Material;

      if (material != null)
      {
        // The material name goes into parameter p1 of the localized text.
        locStrMsg = new LocString("Form_Settings_Material_DeleteMaterial", string.Format("Delete the material {0} ?", material.Name));
        locStrMsg.InsertParameter("p1", material.Name);
      }
    }

    /// <summary>
    /// Sets the warning message for when the user wants to delete multiple selected items
    /// </summary>
    /// <param name="locStrMsg"></param>
    protected override void DeleteGetWarningMessagesMultiple(ref LocString locStrMsg)
    {
      // One generic question is used for any multi-selection.
      locStrMsg = new LocString("Form_Settings_Material_DeleteMaterials", "Delete all selected materials?");
    }

    /// <summary>
    /// Checks so that the object is not used and then deletes it
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    protected override bool DeleteSingleObject(object obj)
    {
      // Refuses the delete if any blank type refers to this material; otherwise removes it from
      // the set only, since saving happens later in DeleteSaveToDatabase.
      Sylenix.Dental.Material material = obj as Sylenix.Dental.Material;

      if ((material != null) && (materialSet != null))
      {
        // Blank types are loaded through the domain model on every delete request.
        Sylenix.Dental.BlankTypeSet blankTypeSet = new Sylenix.Dental.BlankTypeSet();

        if (blankTypeSet != null)
        {
          Sylenix.Dental.BlankType[] blankTypes = blankTypeSet.GetAll(this.mModel);

          if ((blankTypes != null) && (blankTypes.Length > 0))
          {
            foreach (Sylenix.Dental.BlankType bt in blankTypes)
            {
              // Materials are compared with ==, and the first blank type that matches stops the
              // check with an error naming that blank type.
              if (bt.Mat == material)
              {
                LocString lWarning = new LocString("Form_Settings_Material_DeleteMaterial_Cannot", string.Format("The material cannot be deleted! It is connected to the blank type {0}.", bt.Name));
                lWarning.InsertParameter("p1", bt.Name);

                LocString lErrorTitle = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(lWarning.GetString(), lErrorTitle.GetString(),
                  InformationBoxButtons.OK, InformationBoxIcon.Error);

                return false;
              }
            }
          }
        }

        // Removed in memory only; DeleteAddToDatabase can add it back if the delete is cancelled.
        materialSet.RemoveMaterial(material);

        return true;
      }
      return false;
    }

    /// <summary>
    /// Saves the changes to disk
    /// </summary>
    protected override void DeleteSaveToDatabase()
    {
      // Persists all removals in one SaveAll; nothing happens when no set is loaded.
      if (materialSet != null)
        materialSet.SaveAll();
    }

    /// <summary>
    /// Updates the display of the item list
    /// </summary>
    protected override void DeleteDoneUpdateList()
    {
      // Reloading also picks a new selection after the deleted rows disappear.
      GetProfiles();
    }

    /// <summary>
    /// Adds the deleted object to the database again (used for "cancellation")
    /// </summary>
    /// <param name="obj"></param>
    protected override void DeleteAddToDatabase(object obj)
    {
      Sylenix.Dental.Material material = obj as Sylenix.Dental.Material;

      if ((material != null) && (materialSet != null))
      {
        // Restores a material removed by DeleteSingleObject into the current set.
        materialSet.AddMaterial(material);
      }
    }

    /// <summary>
    /// Exports the specified obj.
    /// </summary>
    /// <param name="hddbExport">The HDDB export.</param>
    /// <param name="obj">The obj.</param>
    protected override void Export(Sylenix.Dental.HDDBExport hddbExport, object obj)
    {
      // Objects that are not materials, and a missing exporter, are ignored.
      if ((hddbExport == null) || (obj == null) || !(obj is Sylenix.Dental.Material))
        return;

      hddbExport.ExportObject(obj as Sylenix.Dental.Material);
    }

    private void InitializeButtons()
    {
      // Button images are loaded from a path relative to the working directory.
      ControlUtil.InsertButtonImage(buttonAdd, PathUtil.GetBitmap(@"..\..\config\Images\", Globals.imageButtonAdd, true));
      // One tooltip serves both buttons and is disposed in Dispose.
      mToolTip = ControlUtil.CreateCommonToolTip();
      mToolTip.SetToolTip(buttonAdd, MultiLanguageUtil.TranslateStringID("Form_Settings_Material_AddSyn", "Add synonym"));

      ControlUtil.InsertButtonImage(buttonRemove, PathUtil.GetBitmap(@"..\..\config\Images\", Globals.imageButtonRemove, true));
      mToolTip.SetToolTip(buttonRemove, MultiLanguageUtil.TranslateStringID("Form_Settings_Material_RemoveSyn", "Remove synonym"));
    }

    /// <summary>
    /// Rebuilds the list box as the material's saved synonyms minus the pending removals plus the
    /// pending additions; e.g. saved {A, B}, removed {B}, added {C} shows A, C.
    /// </summary>
    private void GetSynonyms(Sylenix.Dental.Material material)
    {
      // Outside edit and new mode any pending changes are dropped, so they only exist while
      // editing or creating.
      if (!mInEditMode && !mInNewMode)
      {
        mAddedSynonyms.Clear();
        mDeletedSynonyms.Clear();
      }

      listBoxSynonyms.Items.Clear();
      if (material == null)
      {
        // Without a material, only a new material's pending additions are shown; otherwise the
        // list stays empty.
        if (mInNewMode)
        {
          foreach (string synonym in mAddedSynonyms)
            listBoxSynonyms.Items.Add(synonym);
        }
        return;
      }

      string[] synonyms = material.GetSynonyms();
      if (synonyms != null)
      {
        foreach (string synonym in synonyms)
        {
          if (!mDeletedSynonyms.Contains(synonym))
            listBoxSynonyms.Items.Add(synonym);
        }
      }

      foreach (string synonym in mAddedSynonyms)
      {
        listBoxSynonyms.Items.Add(synonym);
      }
    }

    /// <summary>
    /// Allowed with exactly one selected row or while creating a new material.
    /// </summary>
    private void buttonAdd_Click(object sender, EventArgs e)
    {
      if ((profileOLV.SelectedItems.Count == 1) || mInNewMode)
      {
        using (GenericDataDialog localGenericDataDialog = new GenericDataDialog(MultiLanguageUtil.TranslateStringID("Form_Settings_Material_AddSyn", "Add synonym"),
          Globals.StandardGenericDialogWidth, Globals.StandardGenericDialogHight, 0, false, true))
        {
          using (Globals.SetFormIcon(localGenericDataDialog, "add.bmp"))
          {
            // The dialog has one text row for the synonym.
            TextBox controlDataRow = (TextBox)localGenericDataDialog.DataPanel.CreateDataRow(
              MultiLanguageUtil.TranslateStringID("General_Synonym", "Synonym"), "", typeof(TextBox), "", Globals.StandardCustomTableLayoutPanelRowHeight, true);
            // Show dialog
            DialogResult dialogResult = DialogUtil.ShowModalDialog(localGenericDataDialog, this);
            // Check that the OK button was pressed
            if ((dialogResult == DialogResult.OK) && (controlDataRow.Text != "") && IsSynonymUnique(controlDataRow.Text) &&
              !listBoxSynonyms.Items.Contains(controlDataRow.Text) && !(mAddedSynonyms.Contains(controlDataRow.Text)))
            {
              // Accepted only after OK, with a non-empty text that no saved material uses
              // (IsSynonymUnique shows its own error), that is not already listed and not already
              // pending.
              mAddedSynonyms.Add(controlDataRow.Text);
              // Adding a synonym that was marked for removal cancels that removal.
              mDeletedSynonyms.Remove(controlDataRow.Text);
              // refresh the synonym list
              if (!mInNewMode)
              {
                // The list is redrawn from the selected material; in new mode there is none, so
                // only pending additions are shown.
                Sylenix.Dental.Material selMaterial = null;
                if ((profileOLV != null) && (profileOLV.SelectedObject != null) && (profileOLV.SelectedObject is ProfileItem) && ((profileOLV.SelectedObject as ProfileItem).ItemObject != null))
                {
                  selMaterial = (profileOLV.SelectedObject as ProfileItem).ItemObject as Sylenix.Dental.Material;
                }
                GetSynonyms(selMaterial);
              }
              else
              {
                GetSynonyms(null);
              }
            }
          }
        }
      }
    }

    private void buttonRemove_Click(object sender, EventArgs e)
    {
      // Same guard as adding: one selected row or new mode.
      if ((profileOLV.SelectedItems.Count == 1) || mInNewMode)
      {
        // Nothing happens when no synonym is selected in the list box.
        if (listBoxSynonyms.SelectedIndex >= 0)
        {
          LocString lEraseQuestion = new LocString("Form_Settings_Material_RemoveSynQuest", string.Format("Remove synonym '{0}' ?", listBoxSynonyms.SelectedItem.ToString()));
          lEraseQuestion.InsertParameter("p1", listBoxSynonyms.SelectedItem.ToString());

          InformationBoxResult dr;
          // Asks for confirmation with a fixed title before marking the synonym.
          dr = Globals.ShowMessageBox(lEraseQuestion.GetString(), "hyperDENT",
            InformationBoxButtons.YesNo, InformationBoxIcon.Question);

          if (dr == InformationBoxResult.Yes)
          {
            // Marked for removal only once; a synonym that was only pending is also dropped from
            // the additions.
            if (!mDeletedSynonyms.Contains(listBoxSynonyms.SelectedItem.ToString()))
            {
              mDeletedSynonyms.Add(listBoxSynonyms.SelectedItem.ToString());
              mAddedSynonyms.Remove(listBoxSynonyms.SelectedItem.ToString());
            }
            // refresh the synonym list
            if (!mInNewMode)
            {
              Sylenix.Dental.Material selMaterial = null;
              if ((profileOLV != null) && (profileOLV.SelectedObject != null) && (profileOLV.SelectedObject is ProfileItem) && ((profileOLV.SelectedObject as ProfileItem).ItemObject != null))
              {
                selMaterial = (profileOLV.SelectedObject as ProfileItem).ItemObject as Sylenix.Dental.Material;
              }

              GetSynonyms(selMaterial);
            }
            else
            {
              GetSynonyms(null);
            }
          }
        }
      }
    }

    private void listBoxSynonyms_SelectedIndexChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Checks the text against the saved synonyms of every material, loaded into a new local set
    /// that hides the field; pending additions are checked by the caller.
    /// </summary>
    private bool IsSynonymUnique(string synonym)
    {
      Sylenix.Dental.MaterialSet materialSet = new Sylenix.Dental.MaterialSet();

      Sylenix.Dental.Material[] materials = materialSet.GetAll();

      // With no materials, any synonym is accepted.
      if (materials == null)
        return true;

      foreach (Sylenix.Dental.Material material in materials)
      {
        string[] existingSynonyms = material.GetSynonyms();
        if (existingSynonyms != null)
        {
          foreach (string s in existingSynonyms)
          {
            // Exact, case-sensitive match; the first hit shows an error naming the material that
            // owns the synonym and returns false, even when it is the material being edited.
            if (s == synonym)
            {
              //Warning error message
              LocString lCannotAdd = new LocString("Form_Settings_Material_CannotAddSynonym", string.Format("Cannot add synonym {0}, this is already a synonym for material {1}.", synonym, material.Name));
              lCannotAdd.InsertParameter("p1", synonym);
              lCannotAdd.InsertParameter("p2", material.Name);
              //Error title message
              LocString sErrorTitle = new LocString("Msg_Title_Error", "Error");
              Globals.ShowMessageBox(lCannotAdd.GetString(), sErrorTitle.GetString(),
                InformationBoxButtons.OK, InformationBoxIcon.Error);

              return false;
            }
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Disposes the designer container and the tooltip before the base class cleans up.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }

        if (mToolTip != null)
        {
          // Tooltip texts are removed before the tooltip is disposed.
          mToolTip.RemoveAll();
          mToolTip.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    // ******************************************************************
    //   Generated Code
    // ******************************************************************


    private void InitializeComponent()
    {
      this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
      this.groupBoxData = new System.Windows.Forms.GroupBox();
      this.CustomTableLayoutPanelData = new valneVex.Components.CustomTableLayoutPanel();
      this.CustomTableLayoutPanelSynonymRow = new valneVex.Components.CustomTableLayoutPanel();
      this.labelSynonyms = new System.Windows.Forms.Label();
      this.CustomTableLayoutPanelSynonyms = new valneVex.Components.CustomTableLayoutPanel();
      this.buttonAdd = new System.Windows.Forms.Button();
      this.buttonRemove = new System.Windows.Forms.Button();
      this.listBoxSynonyms = new System.Windows.Forms.ListBox();
      this.panelContent.SuspendLayout();
      this.CustomTableLayoutPanelContent.SuspendLayout();
      this.groupBoxData.SuspendLayout();
      this.CustomTableLayoutPanelData.SuspendLayout();
      this.CustomTableLayoutPanelSynonymRow.SuspendLayout();
      this.CustomTableLayoutPanelSynonyms.SuspendLayout();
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
      this.CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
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
      this.groupBoxData.Tag = "General_Data";
      this.groupBoxData.Text = "Data";
      // 
      // CustomTableLayoutPanelData
      // 
      this.CustomTableLayoutPanelData.ColumnCount = 1;
      this.CustomTableLayoutPanelData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelSynonymRow, 0, 1);
      this.CustomTableLayoutPanelData.Dock = System.Windows.Forms.DockStyle.Fill;
      this.CustomTableLayoutPanelData.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.CustomTableLayoutPanelData.Name = "CustomTableLayoutPanelData";
      this.CustomTableLayoutPanelData.RowCount = 2;
      this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
      this.CustomTableLayoutPanelData.TabIndex = 0;
      // 
      // CustomTableLayoutPanelSynonymRow
      // 
      this.CustomTableLayoutPanelSynonymRow.ColumnCount = 2;
      this.CustomTableLayoutPanelSynonymRow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.OperationPanelLabelColumnWidth));
      this.CustomTableLayoutPanelSynonymRow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.CustomTableLayoutPanelSynonymRow.Controls.Add(this.labelSynonyms, 0, 0);
      this.CustomTableLayoutPanelSynonymRow.Controls.Add(this.CustomTableLayoutPanelSynonyms, 1, 0);
      this.CustomTableLayoutPanelSynonymRow.Dock = System.Windows.Forms.DockStyle.Fill;
      this.CustomTableLayoutPanelSynonymRow.Margin = new System.Windows.Forms.Padding(0);
      this.CustomTableLayoutPanelSynonymRow.Name = "CustomTableLayoutPanelSynonymRow";
      this.CustomTableLayoutPanelSynonymRow.RowCount = 1;
      this.CustomTableLayoutPanelSynonymRow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.CustomTableLayoutPanelSynonymRow.TabIndex = 4;
      // 
      // labelSynonyms
      // 
      this.labelSynonyms.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.labelSynonyms.AutoSize = true;
      this.labelSynonyms.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelSynonyms.Location = new System.Drawing.Point(4, 173);
      this.labelSynonyms.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.labelSynonyms.Name = "labelSynonyms";
      this.labelSynonyms.Size = new System.Drawing.Size(156, 13);
      this.labelSynonyms.TabIndex = 8;
      this.labelSynonyms.Tag = "General_Synonyms";
      this.labelSynonyms.Text = "Synonyms";
      // 
      // CustomTableLayoutPanelSynonyms
      // 
      this.CustomTableLayoutPanelSynonyms.AutoSize = true;
      this.CustomTableLayoutPanelSynonyms.ColumnCount = 2;
      this.CustomTableLayoutPanelSynonyms.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.CustomTableLayoutPanelSynonyms.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 46F));
      this.CustomTableLayoutPanelSynonyms.Controls.Add(this.buttonAdd, 1, 0);
      this.CustomTableLayoutPanelSynonyms.Controls.Add(this.buttonRemove, 1, 1);
      this.CustomTableLayoutPanelSynonyms.Controls.Add(this.listBoxSynonyms, 0, 0);
      this.CustomTableLayoutPanelSynonyms.Dock = System.Windows.Forms.DockStyle.Fill;
      this.CustomTableLayoutPanelSynonyms.Margin = new System.Windows.Forms.Padding(0);
      this.CustomTableLayoutPanelSynonyms.Name = "CustomTableLayoutPanelSynonyms";
      this.CustomTableLayoutPanelSynonyms.RowCount = 2;
      this.CustomTableLayoutPanelSynonyms.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.CustomTableLayoutPanelSynonyms.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.CustomTableLayoutPanelSynonyms.TabIndex = 10;
      // 
      // buttonAdd
      // 
      this.buttonAdd.Dock = System.Windows.Forms.DockStyle.Bottom; 
      this.buttonAdd.Name = "buttonAdd";
      this.buttonAdd.MinimumSize = new System.Drawing.Size(28, 28);
      this.buttonAdd.Size = new System.Drawing.Size(28, 28);
      this.buttonAdd.MaximumSize = new System.Drawing.Size(28, 28);
      this.buttonAdd.TabIndex = 9;
      this.buttonAdd.UseVisualStyleBackColor = true;
      this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
      // 
      // buttonRemove
      // 
      this.buttonRemove.Dock = System.Windows.Forms.DockStyle.Top;
      this.buttonRemove.Name = "buttonRemove";
      this.buttonRemove.MinimumSize = new System.Drawing.Size(28, 28);
      this.buttonRemove.Size = new System.Drawing.Size(28, 28);
      this.buttonRemove.MaximumSize = new System.Drawing.Size(28, 28);
      this.buttonRemove.TabIndex = 10;
      this.buttonRemove.UseVisualStyleBackColor = true;
      this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
      // 
      // listBoxSynonyms
      // 
      this.listBoxSynonyms.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.listBoxSynonyms.FormattingEnabled = true;
      this.listBoxSynonyms.ItemHeight = 15;
      this.listBoxSynonyms.Location = new System.Drawing.Point(4, 3);
      this.listBoxSynonyms.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      this.listBoxSynonyms.Name = "listBoxSynonyms";
      this.CustomTableLayoutPanelSynonyms.SetRowSpan(this.listBoxSynonyms, 2);
      this.listBoxSynonyms.Size = new System.Drawing.Size(250, 64);
      this.listBoxSynonyms.TabIndex = 9;
      this.listBoxSynonyms.SelectedIndexChanged += new System.EventHandler(this.listBoxSynonyms_SelectedIndexChanged);
      // 
      // MaterialSettingsPanel
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
      this.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
      this.Name = "MaterialSettingsPanel";
      this.panelContent.ResumeLayout(false);
      this.CustomTableLayoutPanelContent.ResumeLayout(false);
      this.groupBoxData.ResumeLayout(false);
      this.CustomTableLayoutPanelData.ResumeLayout(false);
      this.CustomTableLayoutPanelData.PerformLayout();
      this.CustomTableLayoutPanelSynonymRow.ResumeLayout(false);
      this.CustomTableLayoutPanelSynonyms.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

  }
}
