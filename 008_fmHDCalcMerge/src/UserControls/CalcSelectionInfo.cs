/*
 * Shows the details of one selected calculation instance in three columns: its project sketch in a
 * picture box, its parts in one object list view and its tools in another. InitializeComponent
 * creates the table and picture box, then calls InitializeAdditionalControls. That method builds
 * both list views with their columns and restores their saved layout state from the application
 * globals. ObjectsSelected clears all three views on every call and refills them only when exactly
 * one instance is selected. OnClosing writes the list states back under the same keys that are
 * read at construction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml.Serialization;

using fmHDCalcMerge.DataModels;

using Sylenix.Dental;
using valneVex.Components;
using valneVex.AppLogic;
using qualaRen.API;
using InfoBox;
using InterfaceListView;

namespace fmHDCalcMerge.UserControls {
    public partial class CalcSelectionInfo : UserControl {

        public CalcSelectionInfo() {

            // The list views and the picture box are only created inside this call, so no other
            // member can use them before it returns.
            InitializeComponent();
        }
        private void InitializeAdditionalControls()
        {
            // Both lists must exist before their saved state is restored below; they go into
            // columns 1 and 2 of the content table, whose column 0 already holds the picture box.
            InitializePartOLV();
            InitializeToolOLV();

            //Load settings
            AppGlobalsCalcMerge appglobs = AppGlobalsCalcMerge.Instance();
            // Each list is restored from its own key, the same key OnClosing writes, so parts and
            // tools layouts are kept apart.
            if (appglobs != null) {
                if (this.OLVparts != null)
                    this.OLVparts.RestoreStateFromString((String)appglobs.GetValue("user_selectionPartListState"));
                if (this.OLVtools != null)
                    this.OLVtools.RestoreStateFromString((String)appglobs.GetValue("user_selectionToolListState"));
            }
        }
        private void InitializePartOLV()
        {
            this.OLVparts = new ProfileObjectListView();
            this.OLVparts.HeaderStyle = ColumnHeaderStyle.Clickable;
            this.OLVparts.ShowHeaderInAllViews = true;
            this.CustomTableLayoutPanelContent.Controls.Add(this.OLVparts, 1, 0);
            this.OLVparts.Dock = DockStyle.Fill;
            // Frozen stays true while the columns are built and is reset at the end of this
            // method.
            this.OLVparts.Frozen = true;

            this.OLVpartsStatus = new OLVColumn();
            this.OLVpartsType = new OLVColumn();
            this.OLVpartsName = new OLVColumn();

            // Columns (the shown ones) and AllColumns (every column the list knows) both get the
            // same three columns in the same order, so none starts out hidden.
            this.OLVparts.Columns.Clear();
            this.OLVparts.AllColumns.Clear();
            this.OLVparts.AllColumns.Add(this.OLVpartsStatus);
            this.OLVparts.AllColumns.Add(this.OLVpartsType);
            this.OLVparts.AllColumns.Add(this.OLVpartsName);
            this.OLVparts.Columns.Add(this.OLVpartsStatus);
            this.OLVparts.Columns.Add(this.OLVpartsType);
            this.OLVparts.Columns.Add(this.OLVpartsName);
            this.OLVparts.EmptyListMsg = MultiLanguageUtil.TranslateStringID("CalcMerge_EmptyListMessage_SelectionParts","No parts to show");

            this.OLVpartsStatus.AspectName = "";
            this.OLVpartsStatus.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.OLVpartsStatus.Groupable = false;
            this.OLVpartsStatus.Sortable = false;
            this.OLVpartsStatus.Text = string.Empty;
            this.OLVpartsStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.OLVpartsStatus.Width = 20;
            this.OLVpartsStatus.MinimumWidth = 20;
            this.OLVpartsStatus.MaximumWidth = 20;
            // The status column shows only an icon: the text form of its aspect is always empty,
            // and equal minimum, maximum and normal widths of 20 pin it to icon size.
            this.OLVpartsStatus.AspectToStringConverter = delegate(Object x) { return String.Empty; };
            // AspectGetter and ImageGetter both call GetPartStatusIcon, so the same value serves
            // as aspect and image; rows that are not PartCalcInfo reach it as null.
            this.OLVpartsStatus.AspectGetter = delegate(Object x) {
                if (x == null) return null;
                return CalculationUtilities.GetPartStatusIcon(x as PartCalcInfo);
            };
            this.OLVpartsStatus.ImageGetter  = delegate(Object row){
                if (row == null) return null;
                return CalculationUtilities.GetPartStatusIcon(row as PartCalcInfo);
            };

            // Built the same way as the status column, with GetPartTypeIcon as the source of both
            // aspect and image.
            this.OLVpartsType.AspectName = "";
            this.OLVpartsType.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.OLVpartsType.Groupable = false;
            this.OLVpartsType.Sortable = false;
            this.OLVpartsType.Text = string.Empty;
            this.OLVpartsType.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.OLVpartsType.Width = 20;
            this.OLVpartsType.MinimumWidth = 20;
            this.OLVpartsType.MaximumWidth = 20;
            this.OLVpartsType.AspectToStringConverter = delegate(Object x) { return String.Empty; };
            this.OLVpartsType.AspectGetter = delegate(Object x) {
                if (x == null) return null;
                return CalculationUtilities.GetPartTypeIcon(x as PartCalcInfo);
            };
            this.OLVpartsType.ImageGetter = delegate(Object row){
                if (row == null) return null;
                return CalculationUtilities.GetPartTypeIcon(row as PartCalcInfo);
            };

            // Name is read from each row by property name; this column fills the width left by the
            // two 20 pixel icon columns and never shrinks below 50.
            this.OLVpartsName.AspectName = "Name";
            this.OLVpartsName.Text = MultiLanguageUtil.TranslateStringID("Milling_Parts", "Parts");
            this.OLVpartsName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.OLVpartsName.MinimumWidth = 50;
            this.OLVpartsName.Width = 100;
            this.OLVpartsName.FillsFreeSpace = true;
            this.OLVpartsName.FillsFreeLastColumnSpace = true;

            // The list is unfrozen only after all three columns are fully configured.
            this.OLVparts.Frozen = false;
        }
        private void InitializeToolOLV()
        {
            // Mirrors InitializePartOLV for the third table column, with a type icon, an ID number
            // and a name.
            this.OLVtools = new ProfileObjectListView();
            this.OLVtools.HeaderStyle = ColumnHeaderStyle.Clickable;
            this.OLVtools.ShowHeaderInAllViews = true;
            this.CustomTableLayoutPanelContent.Controls.Add(this.OLVtools, 2, 0);
            this.OLVtools.Dock = DockStyle.Fill;
            this.OLVtools.Frozen = true;

            this.OLVtoolsType = new OLVColumn();
            this.OLVtoolsID = new OLVColumn();
            this.OLVtoolsName = new OLVColumn();

            this.OLVtools.Columns.Clear();
            this.OLVtools.AllColumns.Clear();
            this.OLVtools.AllColumns.Add(this.OLVtoolsType);
            this.OLVtools.AllColumns.Add(this.OLVtoolsID);
            this.OLVtools.AllColumns.Add(this.OLVtoolsName);
            this.OLVtools.Columns.Add(this.OLVtoolsType);
            this.OLVtools.Columns.Add(this.OLVtoolsID);
            this.OLVtools.Columns.Add(this.OLVtoolsName);
            this.OLVtools.EmptyListMsg = MultiLanguageUtil.TranslateStringID("CalcMerge_EmptyListMessage_SelectionTools", "No tools to show");

            this.OLVtoolsType.AspectName = "";
            this.OLVtoolsType.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.OLVtoolsType.Groupable = false;
            this.OLVtoolsType.Sortable = false;
            this.OLVtoolsType.Text = string.Empty;
            this.OLVtoolsType.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.OLVtoolsType.Width = 20;
            this.OLVtoolsType.MinimumWidth = 20;
            this.OLVtoolsType.MaximumWidth = 20;
            this.OLVtoolsType.AspectToStringConverter = delegate(Object x) { return String.Empty; };
            // Same icon pattern as the part columns, using GetToolTypeIcon, with rows that are not
            // ToolCalcInfo passed as null.
            this.OLVtoolsType.AspectGetter = delegate(Object x) {
                if (x == null) return null;
                return CalculationUtilities.GetToolTypeIcon(x as ToolCalcInfo);
            };
            this.OLVtoolsType.ImageGetter = delegate(Object row){
                if (row == null) return null;
                return CalculationUtilities.GetToolTypeIcon(row as ToolCalcInfo);
            };

            // ID is right aligned like a number with a minimum width of 20, while Name, as in the
            // parts list, fills the remaining width.
            this.OLVtoolsID.AspectName = "ID";
            this.OLVtoolsID.Text = MultiLanguageUtil.TranslateStringID("General_Number", "Number");
            this.OLVtoolsID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.OLVtoolsID.MinimumWidth = 20;
            this.OLVtoolsID.Width = 50;

            this.OLVtoolsName.AspectName = "Name";
            this.OLVtoolsName.Text = MultiLanguageUtil.TranslateStringID("Milling_Tools", "Tools");
            this.OLVtoolsName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.OLVtoolsName.MinimumWidth = 50;
            this.OLVtoolsName.Width = 100;
            this.OLVtoolsName.FillsFreeSpace = true;
            this.OLVtoolsName.FillsFreeLastColumnSpace = true;

            this.OLVtools.Frozen = false;
        }
        public void ObjectsSelected(List<CalculationInstance> selObj)
        {
            // All three views are cleared on every call, so a selection of zero or several
            // instances leaves them empty instead of showing the previous one.
            if (this.pictureBoxSelection != null)
                this.pictureBoxSelection.Image = null;
            if (this.OLVparts != null)
                this.OLVparts.ClearObjects();
            if (this.OLVtools != null)
                this.OLVtools.ClearObjects();

            // Only a single selection is shown; with two selected the branch is skipped and only
            // the cleared views remain. The controls are used here without null checks.
            if (selObj != null && selObj.Count == 1) {
                this.pictureBoxSelection.Image = selObj[0].ProjectSketch;
                this.OLVparts.AddObjects(selObj[0].Parts);
                this.OLVtools.AddObjects(selObj[0].Tools);
            }
        }
        /// <summary>
        /// Has no body, so calls to it change nothing in this control.
        /// </summary>
        public void EnableUIManipulation(bool enable)
        {

        }
        /// <summary>
        /// Saves both list layouts as strings under the keys InitializeAdditionalControls reads, so
        /// the layout carries over to the next instance of the control.
        /// </summary>
        public void OnClosing()
        {
            //Save settings
            AppGlobalsCalcMerge appglobs = AppGlobalsCalcMerge.Instance();
            if (appglobs != null) {
                if (this.OLVparts != null)
                    appglobs.SetValue("user_selectionPartListState", this.OLVparts.SaveStateAsString());
                if (this.OLVtools != null)
                    appglobs.SetValue("user_selectionToolListState", this.OLVtools.SaveStateAsString());
            }
        }
    }
}
