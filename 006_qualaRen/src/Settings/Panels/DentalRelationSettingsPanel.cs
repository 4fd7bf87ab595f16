/*
 * Fills a settings panel with relation rows for milling machines, part types, blank geometries and
 * materials, each row a checked list of items that wrap domain objects. The machine, part type and
 * blank geometry Insert methods load and sort a catalogue, build a RelationControlRow keyed by a
 * resource string ID, hook its check event, add it through the base class and then fill it with
 * the matching Update method. Those Update methods check an item when it appears in a list from a
 * virtual Get method, so derived panels can narrow validity. The Insert methods for machines, part
 * types and blank geometries do nothing while build mode is active and otherwise run inside a
 * BuildModeUtil scope that each new row joins.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Sylenix.Dental;
using landaRex;
using valneVex.AppLogic;
using valneVex.Windows.Panels;

namespace qualaRen.Settings.Panels
{
    /// <summary>
    /// Handles machine, parttype and blankgeo Relations
    /// </summary>
    public class DentalRelationSettingsPanel :  GenericRelationSettingsPanel
    {
        /// <summary>
        /// Domain model given to the constructor; in this class it is only used to load the blank
        /// geometry catalogue.
        /// </summary>
        protected Sylenix.Dental.DomainModel mModel;
        /// <summary>
        /// Catalogues stay null until the matching Insert method runs, and the Update methods leave
        /// their row empty while they are null.
        /// </summary>
        protected Sylenix.Dental.Machinetool[] allMachines = null;
        protected Sylenix.Dental.IPartType[] allPartTypes = null;
        protected Sylenix.Dental.BlankGeometry[] allBlankGeometries = null;
        protected Sylenix.Dental.Material[] allMaterials = null;

        /// <summary>
        /// When false, no "All machines" item is added, and a null entry in the valid list is
        /// skipped instead of collapsing the row to a single independent item.
        /// </summary>
        private bool useMachineIndependentItem = true;
        /// <summary>
        /// Same rule as useMachineIndependentItem, applied to the blank geometry row.
        /// </summary>
        private bool useBlankGeometryIndependentItem = true;

        /// <summary>
        /// Created in InsertPartTypeRelation, shared by the part type row and listViewDefaults, and
        /// disposed in Dispose.
        /// </summary>
        private ImageList mImageList = null;

        private System.ComponentModel.IContainer components;

        public DentalRelationSettingsPanel(
            Sylenix.Dental.DomainModel _model)
        {
            mModel = _model;
            InitializeComponent();
        }

        // Machine

        public void InsertMachineRelation(
            bool _useMachineIndependentItem,
            Int32 visibleRowCount)
        {
            // mBuildModeUtil is a base-class field, so a call made while another build scope is
            // open is ignored rather than nested.
            if (mBuildModeUtil.IsInBuildMode)
                    return;

            // The new scope is stored in the shared field and ends when the using block disposes
            // it, which covers both the row construction and the item fill below.
            using (mBuildModeUtil = BuildModeUtil.Start())
            {
                this.useMachineIndependentItem = _useMachineIndependentItem;

                // get machines
                allMachines = MachinetoolSet.GetMachinetools();
                // A null catalogue is left unsorted, and UpdateMachineItems then leaves the row
                // empty.
                if (allMachines != null)
                    Array.Sort(allMachines);

                // create visual row and add it to the panel
                RelationControlRow row = new RelationControlRow("Milling_Machines", "Machine");
                row.SetBuildModeFromParent(mBuildModeUtil);
                row.CheckedListBoxItemChecked += new RelationControlRow.CheckedListBoxItemCheckedHandler(this.Machine_CheckedListBoxItemChecked);
                // UpdateMachineItems finds the row by its string ID through GetRow, so the row has
                // to be inserted before items can be filled.
                base.InsertRelationRow(row, visibleRowCount);

                // update lists
                UpdateMachineItems(false);
            }
        }

        /// <summary>
        /// Rebuilds the machine list; passing emptyProfile as true only clears it.
        /// </summary>
        protected void UpdateMachineItems(bool emptyProfile)
        {
            string res_stringID = "Milling_Machines";

            RelationControlRow row = GetRow(res_stringID);
            if (row == null)
                return;
            // The list is cleared before the early return, so a missing profile, relation set or
            // catalogue leaves an empty row rather than stale items.
            row.ClearItemList();

            if (emptyProfile || relations == null
                || allMachines == null)
                return;

            // User-check handling is switched off while items are added and restored in the
            // finally block even if adding throws.
            row.SetUserCheck(false);

            #region machine specific items

            Machinetool[] validMachines = GetValidMachines();

            try
            {
                // add machine-independent item if machine-independent machining is allowed
                if (useMachineIndependentItem)
                    row.AddItem(
                    new MachineItem(
                    null,
                    false,
                    res_stringID));

                // Example: catalogue {A, B, C} and valid list {B} gives "All machines" unchecked,
                // then A unchecked, B checked and C unchecked. With valid list {A, null}, each
                // machine reaches the null entry, the row is cleared and refilled with one checked
                // independent item, and this flag stops every machine item from being added.
                bool machineindependentItemCreated = false;
                foreach (Machinetool machine in allMachines)
                {
                    // check if this machine is valid
                    bool isValid = false;
                    if (validMachines != null)
                    {
                        foreach (Machinetool vmachine in validMachines)
                        {
                            if (vmachine == null)
                            {
                                if (!useMachineIndependentItem)
                                    continue;
                                row.ClearItemList();
                                row.AddItem(
                                new MachineItem(
                                null,
                                true,
                                res_stringID));
                                machineindependentItemCreated = true;
                                break;
                            }

                            // Machines are matched by Name, not by reference, so separate objects
                            // with the same name count as the same machine.
                            if (machine.Name == vmachine.Name)
                                isValid = true;
                        }
                    }

                    if (!machineindependentItemCreated)
                        row.AddItem(
                        new MachineItem(
                        machine,
                        isValid,
                        res_stringID));
                }                            
            }
            finally
            {
                row.SetUserCheck(true);
            }
            #endregion
        }

        /// <summary>
        /// The default returns the whole machine set, so every machine is checked unless a derived
        /// panel narrows the list.
        /// </summary>
        protected virtual Machinetool[] GetValidMachines()
        {
            return MachinetoolSet.GetMachinetools();
        }

        protected virtual void Machine_CheckedListBoxItemChecked(
            object sender,
            ItemCheckEventArgs e,
            List<object> checkObjList)
        {
            // Any change to a checked item makes the base class rebuild its defaults.
            InsertDefaults();
        }

        /// <summary>
        /// Replaces the machine list outright: a single checked "All machines" item when
        /// machine-independent, otherwise an unchecked "All machines" item followed by every
        /// non-null machine checked.
        /// </summary>
        protected void ChangeDataMachineCheckedListBox(bool isMachineIndependent)
        {
            // Unlike UpdateMachineItems, the early return here leaves the current items in place.
            if (relations == null || allMachines == null)
                return;

            string res_stringID = "Milling_Machines";

            RelationControlRow row = GetRow(res_stringID);
            if (row == null)
                return;

            // The rebuild runs between BeginBuildMode and EndBuildMode on the row itself.
            row.BeginBuildMode();
            row.ClearItemList();
            if (isMachineIndependent)
            {
                row.AddItem(
                    new MachineItem(
                    null,
                    true,
                    res_stringID));

            }
            else
            {
                row.AddItem(
                    new MachineItem(
                    null,
                    false,
                    res_stringID));

                foreach (Machinetool machine in allMachines)
                    if (machine != null)
                        row.AddItem(
                            new MachineItem(
                            machine,
                            true,
                            res_stringID));
            }
            row.EndBuildMode();
        }

        // Part type

        public void InsertPartTypeRelation(
            MillStrategyProfile profile,
            Int32 visibleRowCount)
        {
            if (mBuildModeUtil.IsInBuildMode)
                return;

            using (mBuildModeUtil = BuildModeUtil.Start())
            {
                // 16x16 icons for all part types; each item selects its icon by the part type's
                // IdentifierString.
                mImageList = qualaRen.AppLogic.ImageOperations.GetAllPartTypeIcons(new Size(16, 16));

                UserPartTypeSet set = new UserPartTypeSet();
                allPartTypes = set.GetAllTypesSorted();

                RelationControlRow row = new RelationControlRow("General_PartType", "Part type");
                // Sorting is off so items keep the order from GetAllTypesSorted instead of being
                // re-sorted by display text, which starts with spaces for indented entries.
                row.Sorting = false;
                row.SetBuildModeFromParent(mBuildModeUtil);
                row.CheckedListBoxItemChecked += new RelationControlRow.CheckedListBoxItemCheckedHandler(PartType_CheckedListBoxItemChecked);
                row.SetImageList(mImageList);

                // The defaults list view uses the same icon set so its entries show the same part
                // type icons.
                if (listViewDefaults != null)
                    listViewDefaults.SmallImageList = mImageList;

                base.InsertRelationRow(row, visibleRowCount);

                UpdatePartTypeItems(profile);
            }
        }

        /// <summary>
        /// Lists only the part types that the profile's milling strategy accepts, and checks those
        /// whose identifier is among the profile's type filters.
        /// </summary>
        protected void UpdatePartTypeItems(MillStrategyProfile profile)
        {
            string res_stringID = "General_PartType";

            RelationControlRow row = GetRow(res_stringID);
            if (row == null)
                return;
            row.ClearItemList();
            // A null profile leaves the row empty, because both the strategy check and the filters
            // come from it.
            if (profile == null || relations == null || allPartTypes == null)
                return;

            row.SetUserCheck(false);

            MillTemplateType[] validPartTypes = GetValidPartTypes(profile);

            try
            {
                // Declared outside the loop but reset for each accepted type, so one match never
                // carries over to the next type.
                bool isValid = false;
                foreach (IPartType pType in allPartTypes)
                {
                    // Example: strategy accepts types A and B but not C, and filters hold only A;
                    // the row shows A checked and B unchecked, and C is not listed.
                    if (profile.MillingStrategy.IsValidFor(MillTemplateType.PartTypeDependent(pType)))
                    {
                        isValid = false;
                        if (validPartTypes != null)
                        {
                            foreach (MillTemplateType vPartType in validPartTypes)
                            {
                                // Here a null filter is just skipped; unlike the machine and blank
                                // geometry rows, it never stands for an independent item.
                                if (vPartType == null)
                                    continue;

                                if (vPartType.GetPartType().IdentifierString == pType.IdentifierString)
                                    isValid = true;
                            }
                        }

                        row.AddItem(
                            new PartTypeItem(
                            pType,
                            isValid,
                            res_stringID,
                            pType.IdentifierString));
                    }
                }
            }
            finally
            {
                row.SetUserCheck(true);
            }
        }

        /// <summary>
        /// Default validity is the profile's type filters; a null profile yields null, which leaves
        /// every listed type unchecked.
        /// </summary>
        protected virtual MillTemplateType[] GetValidPartTypes(MillStrategyProfile profile)
        {
            if (profile == null)
                return null;

            MillTemplateType[] validPartTypes = profile.GetAllTypeFilters();

            return validPartTypes;
        }

        protected virtual void PartType_CheckedListBoxItemChecked(
            object sender,
            ItemCheckEventArgs e,
            List<object> checkObjList)
        {
            InsertDefaults();
        }

        // BlankGeometry

        public void InsertBlankGeometryRelation(
            FixtureType profile,
            bool _useBlankGeometryIndependentItem,
            Int32 visibleRowCount)
        {
            if (mBuildModeUtil.IsInBuildMode)
                return;

            using (mBuildModeUtil = BuildModeUtil.Start())
            {
                this.useBlankGeometryIndependentItem = _useBlankGeometryIndependentItem;

                // get BlankGeometries
                BlankGeometrySet set = new BlankGeometrySet();
                // Blank geometries are loaded from the domain model passed to the constructor.
                allBlankGeometries = set.GetAll(mModel);

                if (allBlankGeometries != null)
                    Array.Sort(allBlankGeometries);

                // create visual row and add it to the panel
                string res_stringID = "Milling_BlankGeo";
                RelationControlRow row = new RelationControlRow(res_stringID, "Blank geometry");
                row.SetBuildModeFromParent(mBuildModeUtil);
                row.CheckedListBoxItemChecked += new RelationControlRow.CheckedListBoxItemCheckedHandler(this.BlankGeometry_CheckedListBoxItemChecked);
                base.InsertRelationRow(row, visibleRowCount);

                // update lists
                UpdateBlankGeometryItems(profile);
            }
        }

        /// <summary>
        /// Mirrors UpdateMachineItems for blank geometries; the fixture type is only checked for
        /// null and is not otherwise used to pick items.
        /// </summary>
        protected void UpdateBlankGeometryItems(FixtureType profile)
        {
            string res_stringID = "Milling_BlankGeo";

            RelationControlRow row = GetRow(res_stringID);
            if (row == null)
                return;
            row.ClearItemList();
            if (profile == null || relations == null || allBlankGeometries == null)
                return;

            row.SetUserCheck(false);

            #region blank geometry specific items

            // The default returns the catalogue array itself, so each geometry matches itself by
            // name and is checked.
            BlankGeometry[] validBlankGeometries = GetValidBlankGeometries();

            try
            {
                // add BlankGeometry-independent item if BlankGeometry-independent machining is allowed
                if (useBlankGeometryIndependentItem)
                    row.AddItem(
                        new BlankGeometryItem(
                        null,
                        false,
                        res_stringID));

                // A null entry in the valid list collapses the row to one checked "All blank
                // geometries" item, in the same way as for machines.
                bool blankGeometryindependentItemCreated = false;
                foreach (BlankGeometry blankGeometry in allBlankGeometries)
                {
                    // check if this blankGeometry is valid
                    bool isValid = false;
                    if (validBlankGeometries != null)
                    {
                        foreach (BlankGeometry vblankGeometry in validBlankGeometries)
                        {
                            if (vblankGeometry == null)
                            {
                                if (!useBlankGeometryIndependentItem)
                                    continue;
                                row.ClearItemList();
                                row.AddItem(
                                    new BlankGeometryItem(
                                    null,
                                    true,
                                    res_stringID));
                                blankGeometryindependentItemCreated = true;
                                break;
                            }

                            // Geometries are matched by Name, not by reference.
                            if (blankGeometry.Name == vblankGeometry.Name)
                                isValid = true;
                        }
                    }

                    if (!blankGeometryindependentItemCreated)
                        row.AddItem(
                        new BlankGeometryItem(
                        blankGeometry,
                        isValid,
                        res_stringID));
                }
                
            }
            finally
            {
                row.SetUserCheck(true);
            }
            #endregion
        }

        protected virtual BlankGeometry[] GetValidBlankGeometries()
        {
            return allBlankGeometries;
        }

        protected virtual void BlankGeometry_CheckedListBoxItemChecked(
            object sender,
            ItemCheckEventArgs e,
            List<object> checkObjList)
        {
            InsertDefaults();
        }

        // Materials

        public void InsertMaterialRelation(Int32 visibleRowCount)
        {
            // Unlike the other Insert methods, this one opens no build scope and has no Update
            // step; items are added once here, all unchecked.
            MaterialSet set = new MaterialSet();
            allMaterials = set.GetAll();

            // When no materials are returned, no material row is inserted at all, whereas the
            // other relations still insert an empty row.
            if (allMaterials != null)
            {
                string res_stringID = "General_Material";

                Array.Sort(allMaterials);
                RelationControlRow row = new RelationControlRow(res_stringID, "Material");
                foreach (Material m in allMaterials)
                {
                    MaterialItem item = new MaterialItem(m, false, res_stringID);
                    row.AddItem(item);
                }

                // The row joins whatever scope mBuildModeUtil holds at this point, since this
                // method starts none of its own.
                row.SetBuildModeFromParent(mBuildModeUtil);
                row.CheckedListBoxItemChecked += new RelationControlRow.CheckedListBoxItemCheckedHandler(this.Material_CheckedListBoxItemChecked);
                base.InsertRelationRow(row, visibleRowCount);
            }
        }

        /// <summary>
        /// Private and non-virtual, unlike the other check handlers, so derived panels cannot
        /// change how material checks are handled.
        /// </summary>
        private void Material_CheckedListBoxItemChecked(
            object sender,
            ItemCheckEventArgs e,
            List<object> checkObjList)
        {
            InsertDefaults();
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The image list is owned by this panel, so it is released together with the designer
            // container, and only on explicit disposal.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                if (mImageList != null)
                    mImageList.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Forms Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }

    //MachineItem
    public class MachineItem : RelationItem
    {
        /// <summary>
        /// A null machine makes this the machine-independent item; machine items carry no icon key.
        /// </summary>
        public MachineItem(Machinetool _machine, bool _isValid, string _stringID)
            : base(_machine, _isValid, _stringID, null)
        {
        }

        public Machinetool GetMachinetool()
        {
            Machinetool machine = RelationObject as Machinetool;
            return machine;
        }

        /// <summary>
        /// Shows the machine name, or the translated "All machines" text with an English fallback
        /// when no machine is wrapped.
        /// </summary>
        public override string ToString()
        {
            Machinetool machine = RelationObject as Machinetool;
            if (machine != null)
                return machine.Name;
            else
                return MultiLanguageUtil.TranslateStringID("Form_Settings_MillStrategyProf_AllMachines", "All machines");
        }
    }

    //PartTypeItem
    public class PartTypeItem : RelationItem
    {
        /// <summary>
        /// _icon is the key into the row's image list, passed as the part type's IdentifierString.
        /// </summary>
        public PartTypeItem(IPartType pType, bool _isValid, string _stringID, string _icon)
            : base(pType, _isValid, _stringID, _icon)
        {
        }

        public IPartType GetPartType()
        {
            IPartType pType = RelationObject as IPartType;
            return pType;
        }

        public override string ToString()
        {
            IPartType pType = RelationObject as IPartType;

            if (pType != null)
            {
                // A type whose base identifier equals its own identifier is a base type; any other
                // type is shown indented by five spaces under it.
                if (pType.BaseIdentifierString == pType.IdentifierString)
                {
                    return pType.DisplayString;
                }
                else
                {
                    // Hardcoded string separation
                    return "     " + pType.DisplayString;
                }
            }
            else
            {
                // Shown when the wrapped object is not an IPartType.
                return "-invalid-";
            }
        }
    }

    //BlankGeometryItem

    public class BlankGeometryItem : RelationItem
    {
        /// <summary>
        /// A null geometry makes this the "All blank geometries" item.
        /// </summary>
        public BlankGeometryItem(BlankGeometry bGeo, bool _isValid, string _stringID)
            : base(bGeo, _isValid, _stringID, null)
        {
        }

        public BlankGeometry GetBlankGeometry()
        {
            BlankGeometry bGeo = RelationObject as BlankGeometry;
            return bGeo;
        }

        public override string ToString()
        {
            BlankGeometry bGeo = RelationObject as BlankGeometry;
            if (bGeo != null)
                return bGeo.Name;
            else
                return MultiLanguageUtil.TranslateStringID("Form_Settings_MillStrategyProf_AllBlankGeometries", "All blank geometries");
        }
    }

    //MaterialItem
    public class MaterialItem : RelationItem
    {
        public MaterialItem(Material _material, bool _isValid, string _stringID)
            : base(_material, _isValid, _stringID, null)
        {
        }

        /// <summary>
        /// Returns null when the wrapped object is not a Material.
        /// </summary>
        public Material GetMaterial()
        {
            Material m = RelationObject as Material;
            return m;
        }
        /// <summary>
        /// Shows the material name, or "-invalid-" when no Material is wrapped.
        /// </summary>
        public override string ToString()
        {
            Material material = RelationObject as Material;
            if (material != null)
                return material.Name;
            else
                return "-invalid-";

        }
    }
}
