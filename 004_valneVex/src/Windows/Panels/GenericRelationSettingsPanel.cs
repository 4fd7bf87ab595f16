/*
 * A settings panel that stacks relation rows in a Data group above a Defaults list view.
 * Subclasses add rows through InsertRelationRow, which appends a table row and resizes the Data
 * group through SetDataControlsSize. On Load the panel hooks ItemChecked, builds one defaults
 * column per row, calls InsertDefaults and sizes the columns. Checks in the defaults list run the
 * virtual Before, During and After hooks in that order. Private helpers treat an index array, with
 * one slot per row, as an odometer over the rows' item lists, and GetDefaultRelation turns one
 * index combination into a DefaultItem.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using valneVex.Components;
using valneVex.Windows.Panels;
using landaRex;

namespace valneVex.Windows.Panels  {
	public partial class GenericRelationSettingsPanel : UserControl {

		/// <summary>
		/// Rows in insertion order; slot k of every index array used below refers to relations[k].
		/// </summary>
		protected List<RelationControlRow> relations;
		/// <summary>
		/// Guards Defaults_ItemChecked against running while a build scope is active.
		/// </summary>
		protected BuildModeUtil mBuildModeUtil;


		#region Property Here
		public Boolean SaveImmediatley {
			get {
				return saveImmediatley;
			}
			set {
				saveImmediatley = value;
			}
		}

		#endregion Property Here

		protected bool saveImmediatley = true;


		#region Windows Forms Designer Here


		public GenericRelationSettingsPanel() {

			// Must run first: InsertDefaultList and everything after it use the controls created
			// here.
			InitializeComponent();

			InsertDefaultList();


			// Column building is left to Load, so rows that subclass constructors add before then
			// get a column each.
			Load += GenericRelationSettingsPanel_Load;

			relations = new List<RelationControlRow>();

			mBuildModeUtil = new BuildModeUtil();
		}

		private void InsertDefaultList() {

			// default list view
			if (CustomTableLayoutPanelDefaults != null) {
				CustomTableLayoutPanelDefaults.Dock = DockStyle.Fill;
				CustomTableLayoutPanelDefaults.ColumnCount = 1;
				CustomTableLayoutPanelDefaults.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100.0f));
				CustomTableLayoutPanelDefaults.Controls.Add(listViewDefaults, 0, 0);
				CustomTableLayoutPanelDefaults.Name = "CustomTableLayoutPanelFiltering";
				CustomTableLayoutPanelDefaults.RowCount = 1;
				CustomTableLayoutPanelDefaults.RowStyles.Add(new RowStyle(SizeType.Percent, 100.0f));
				CustomTableLayoutPanelDefaults.TabIndex = 1;
			}

			if (listViewDefaults != null) {
				listViewDefaults.Dock = DockStyle.Fill;
				listViewDefaults.Margin = new Padding(2);
				listViewDefaults.Name = "listViewDefaults";
				listViewDefaults.TabIndex = 15;
			}
		}


		#endregion Windows Forms Designer Here


		#region Initialization Here


		void GenericRelationSettingsPanel_Load(object sender, EventArgs e) {

			if (listViewDefaults != null) {
				listViewDefaults.ItemChecked += listViewDefaults_ItemChecked;
			}

			InitializeDefaultListColumns();
			InsertDefaults();

			InitializeRowColumnWidth();
		}


		protected void InitializeRowColumnWidth() {

			if (relations == null) {
				return;
			}

			foreach (RelationControlRow row in relations) {
				if (row == null) {
					continue;
				}
				row.InitializeColumnWidth();
			}
			if (listViewDefaults != null) {
				listViewDefaults.InitializeColumnWidth();
			}
		}


		#endregion Initialization Here


		#region Easy Api Here


		public void InsertAdditionalDataPanel(TableLayoutPanel panel) {

			if (panel == null || panelAdditionalData == null || CustomTableLayoutPanelData == null) {
				return;
			}

			panelAdditionalData.Controls.Add(panel);
		}


		public void InitializeAdditionalDataPanelSize(TableLayoutPanel panel) {

			if (panel == null) {
				return;
			}

			float height = ControlUtil.GetTableAbsoluteHeight(panel);
			if (CustomTableLayoutPanelData.RowStyles != null && CustomTableLayoutPanelData.RowStyles.Count > 0) {
				// Row 0 of the data table holds panelAdditionalData, so that row takes the panel's
				// full absolute height.
				CustomTableLayoutPanelData.RowStyles[0] = new RowStyle(SizeType.Absolute, height);
			}

			SetDataControlsSize();
		}


		private void SetDataControlsSize() {

			// Row 0 of the content table holds groupBoxData; it gets the group box's own height
			// plus the absolute heights of the data table, while row 1 keeps its percent style and
			// the defaults group takes whatever space is left.
			float height = ControlUtil.GetGroupBoxHeight(groupBoxData) + ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelData);
			if (CustomTableLayoutPanelContent.RowStyles != null && CustomTableLayoutPanelContent.RowStyles.Count > 0) {
				CustomTableLayoutPanelContent.RowStyles[0] = new RowStyle(SizeType.Absolute, height);
			}
		}


		public void HideAdditionalDataPanel() {

			if (CustomTableLayoutPanelData.RowStyles != null && CustomTableLayoutPanelData.RowStyles.Count > 0) {
				// Collapses the additional-data row to zero height, then resizes the Data group to
				// match.
				CustomTableLayoutPanelData.RowStyles[0] = new RowStyle(SizeType.Absolute, 0);
			}

			SetDataControlsSize();
		}


		public int GetMinimumHeight() {
			int listHeight = 0;
			if (listViewDefaults != null) {
				Size s = listViewDefaults.Size;
				// Border and margin only: outer height minus client height, plus the vertical
				// margin.
				listHeight = s.Height - listViewDefaults.ClientSize.Height + listViewDefaults.Margin.Vertical;
			}
			// The sum also leaves room for three text lines; for example a font height of 13 and a
			// vertical margin of 4 add (13 + 4) * 3 = 51.
			return (int)(
				  ControlUtil.GetGroupBoxHeight(groupBoxData)
				+ ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelData)
				+ ControlUtil.GetGroupBoxHeight(groupBoxDefaults)
				+ listHeight
				+ (listViewDefaults.Font.Height + listViewDefaults.Margin.Vertical) * 3
				);
		}


		public virtual Boolean IsValidFor() {
			return false;
		}


		protected void InsertRelationRow(RelationControlRow row, Int32 visibleRowCount) {

			if (row == null) {
				return;
			}

			row.Dock = DockStyle.Fill;

			if (relations == null) {
				relations = new List<RelationControlRow>();
			} else {
				relations.Add(row);
			}

			float height = row.GetRowHeight(visibleRowCount);

			// panel
			if (CustomTableLayoutPanelData != null) {
				// The new row is appended after all existing rows, and the row control goes into
				// that last index with an absolute height from GetRowHeight(visibleRowCount).
				CustomTableLayoutPanelData.RowCount = CustomTableLayoutPanelData.RowCount + 1;
				if (CustomTableLayoutPanelData.RowStyles != null) {
					CustomTableLayoutPanelData.RowStyles.Add(new RowStyle(SizeType.Absolute, height));
				}
				if (CustomTableLayoutPanelData.Controls != null) {
					CustomTableLayoutPanelData.Controls.Add(row, 0, CustomTableLayoutPanelData.RowCount - 1);
				}
			}

			SetDataControlsSize();
		}


		protected RelationControlRow GetRow(String columnStringID) {

			if (relations == null || columnStringID == null) {
				return null;
			}

			foreach (RelationControlRow row in relations) {
				if (row == null) {
					continue;
				}

				// Returns the first row whose ID matches by ordinal string equality; if none
				// matches, the result is null.
				if (row.GetColumnStringID() == columnStringID) {
					return row;
				}
			}

			return null;
		}


		protected virtual Boolean IsDefault(DefaultItem item) {
			return false;
		}


		/// <summary>
		/// Advances the indices like an odometer, with slot 0 as the fastest digit. Take rows with
		/// 2 and 3 items: [1,0] becomes [0,1], because slot 0 is at its last index, so it resets
		/// and slot 1 steps. [1,2] becomes [0,0], because every slot is at its last index, all
		/// reset and the loop exits once i reaches the length.
		/// </summary>
		private Int32[] IncrementDefaultIndices(Int32[] indices) {

			if (indices == null || relations == null) {
				return indices;
			}

			Boolean incremented = false;

			Int32 i = 0;
			while (!incremented) {

				if (i >= indices.Length) {
					return indices;
				}

				if (indices[i] >= relations[i].GetItems().Count - 1) {
					i++;
					for (Int32 j = 0; j < i; j++) {
						indices[j] = 0;
					}
				} else {
					indices[i]++;
					incremented = true;
				}
			}
			return indices;
		}


		private Boolean ListEnded(Int32[] indices) {

			if (indices == null || relations == null) {
				return true;
			}

			// True when every slot is at or past the last index of its row; rows that are null or
			// have no item list are ignored.
			Boolean ended = true;
			for (Int32 i = 0; i < indices.Length; i++) {
				if (relations[i] == null || relations[i].GetItems() == null) {
					continue;
				}
				if (indices[i] < relations[i].GetItems().Count - 1) {
					ended = false;
				}
			}
			return ended;
		}


		/// <summary>
		/// Collects the item chosen by each slot into a new DefaultItem. If indices or relations is
		/// null, the DefaultItem comes back empty. If any chosen item is not IsValid, the result is
		/// null, so the caller can skip that combination.
		/// </summary>
		private DefaultItem GetDefaultRelation(Int32[] indices) {

			DefaultItem item = new DefaultItem();

			if (indices == null || relations == null) {
				return item;
			}

			Int32 curIndex = -1;
			foreach (RelationControlRow row in relations) {
				curIndex++;
				if (row == null) {
					continue;
				}

				List<RelationItem> list = row.GetItems();

				// Null rows and empty lists still use up their index, so indices[k] goes to the
				// k-th row, as in IncrementDefaultIndices and ListEnded.
				if (list == null || list.Count == 0 || curIndex >= indices.Length) {
					continue;
				}

				if (!list[indices[curIndex]].IsValid) {
					return null;
				}

				item.AddRelationItem(list[indices[curIndex]]);
			}
			return item;
		}

		#endregion Easy Api Here


		#region Intern Functions Here


		private void InitializeDefaultListColumns() {

			if (relations == null || listViewDefaults == null || listViewDefaults.Columns == null) {
				return;
			}

			listViewDefaults.Columns.Clear();
			foreach (RelationControlRow row in relations) {
				if (row == null) {
					continue;
				}
				// Splits the list width evenly over every entry in relations, null ones included;
				// for example 400 pixels and 4 rows give 400 / 4 - 2 = 98 per column.
				listViewDefaults.Columns.Add(row.GetColumnStringName(), listViewDefaults.Width / relations.Count - 2);
				// The column's Tag carries the row's Sorting value.
				listViewDefaults.Columns[listViewDefaults.Columns.Count - 1].Tag = row.Sorting;
			}
		}


		#endregion Intern Functions Here


		#region Miscellaneous Here


		#region Public Functions


		public void ListViewDefaultsResize() {
		}


		/// <summary>
		/// Lays out only the three rows with these IDs; any ID that is absent is skipped.
		/// </summary>
		protected void ListViewLayout() {

			// type
			RelationControlRow relBox = GetRow("General_PartType");
			if (relBox != null) {
				relBox.PerformListViewLayout();
			}

			// blank
			relBox = GetRow("Milling_BlankGeo");
			if (relBox != null) {
				relBox.PerformListViewLayout();
			}

			// machines
			relBox = GetRow("Milling_Machines");
			if (relBox != null) {
				relBox.PerformListViewLayout();
			}
		}


		#endregion Public Functions


		#region Events


		private void listViewDefaults_ItemChecked(object sender, ItemCheckedEventArgs e) {
			Defaults_ItemChecked(sender, e);
		}

		#endregion Events


		#region Templates for Subclasses


		protected void Defaults_ItemChecked(object sender, ItemCheckedEventArgs e) {

			// A check raised while mBuildModeUtil reports build mode is ignored.
			if (mBuildModeUtil.IsInBuildMode) {
				return;
			}
			// The steps run inside a using block over the result of BuildModeUtil.Start, which
			// also replaces mBuildModeUtil; it is disposed when the block ends, including on an
			// early return.
			using (mBuildModeUtil = BuildModeUtil.Start()) {

				// A false result from either hook stops the chain, and After is not called.
				if (!Defaults_ItemChecked_Before(sender, e)) {
					return;
				}

				if (!Defaults_ItemChecked_During(sender, e)) {
					return;
				}

				// Becomes true when any selected item's checked state differs from that of the
				// item just changed; it is passed to After as isItemsLeftForEvent.
				bool pop = false;
				if (listViewDefaults != null && listViewDefaults.SelectedItems != null && listViewDefaults.SelectedItems.Count > 0) {
					foreach (ListViewItem item in listViewDefaults.SelectedItems) {
						if (item != null) {
							if (item.Checked != e.Item.Checked) {
								// contradiction
								pop = true;
								break;
							}
						}
					}
				}

				Defaults_ItemChecked_After(sender, e, pop);
			}
		}


		protected virtual Boolean Defaults_ItemChecked_Before(object sender, ItemCheckedEventArgs e) {
			return true;
		}


		protected virtual Boolean Defaults_ItemChecked_During(object sender, ItemCheckedEventArgs e) {
			return true;
		}


		protected virtual void Defaults_ItemChecked_After(object sender, ItemCheckedEventArgs e, Boolean isItemsLeftForEvent) {
		}

		public void EnableRelationBoxes(Boolean enable) {
			if (relations == null) {
				return;
			}

			foreach (RelationControlRow rcBox in relations) {
				if (rcBox == null) {
					continue;
				}
				rcBox.Enable(enable);
			}
		}

		public void EnableDefaultBox(Boolean enable) {
			if (listViewDefaults != null) {
				listViewDefaults.SetEnabled(enable);
			}
		}


		#endregion Templates for Subclasses


		#region Other


		/// <summary>
		/// Pair with ListUpdate_End on the same list; arguments that are not ListViews are ignored.
		/// </summary>
		protected void ListUpdate_Begin(object list) {

			if (list == null) {
				return;
			}

			ListView listView = list as ListView;
			if (listView == null) {
				return;
			}

			// begin updates
			listView.BeginUpdate();
			listView.SuspendLayout();
		}


		protected void ListUpdate_End(object list) {

			if (list == null) {
				return;
			}

			ListView listView = list as ListView;
			if (listView == null) {
				return;
			}

			listView.EndUpdate();
			// Layout resumes without an immediate pass, and PerformLayout then runs a single pass
			// after the batched changes.
			listView.ResumeLayout(false);
			listView.PerformLayout();
		}

		#endregion Other


		#endregion Miscellaneous Here



		#region Designer Stuff


		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				// Only the designer container is disposed here; the base call handles the rest.
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.panelContent = new System.Windows.Forms.Panel();
			this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
			this.groupBoxData = new System.Windows.Forms.GroupBox();
			this.panelAdditionalData = new System.Windows.Forms.Panel();
			this.CustomTableLayoutPanelData = new valneVex.Components.CustomTableLayoutPanel();
			this.groupBoxDefaults = new System.Windows.Forms.GroupBox();
			this.CustomTableLayoutPanelDefaults = new valneVex.Components.CustomTableLayoutPanel();
			this.listViewDefaults = new valneVex.Components.CustomListView();
			this.panelContent.SuspendLayout();
			this.CustomTableLayoutPanelContent.SuspendLayout();
			this.CustomTableLayoutPanelData.SuspendLayout();
			this.groupBoxData.SuspendLayout();
			this.CustomTableLayoutPanelDefaults.SuspendLayout();
			this.groupBoxDefaults.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelContent
			// 
			this.panelContent.Controls.Add(this.CustomTableLayoutPanelContent);
			this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// CustomTableLayoutPanelContent
			// 
			this.CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CustomTableLayoutPanelContent.Margin = new System.Windows.Forms.Padding(0);
			this.CustomTableLayoutPanelContent.ColumnCount = 1;
			this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanelContent.Controls.Add(this.groupBoxData, 0, 0);
			this.CustomTableLayoutPanelContent.Controls.Add(this.groupBoxDefaults, 0, 1);
			this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
			this.CustomTableLayoutPanelContent.RowCount = 2;
			this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanelContent.TabIndex = 4;
			// 
			// groupBoxDefaults
			// 
			this.groupBoxDefaults.Controls.Add(this.CustomTableLayoutPanelDefaults);
			this.groupBoxDefaults.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxDefaults.Margin = new System.Windows.Forms.Padding(0);
			this.groupBoxDefaults.Name = "groupBoxDefaults";
			this.groupBoxDefaults.TabIndex = 4;
			this.groupBoxDefaults.TabStop = false;
			this.groupBoxDefaults.Tag = "Form_Settings_Connector_DefProfileFor";
			this.groupBoxDefaults.Text = "Default for";
			// 
			// groupBoxData
			// 
			this.groupBoxData.Controls.Add(this.CustomTableLayoutPanelData);
			this.groupBoxData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxData.Margin = new System.Windows.Forms.Padding(0);
			this.groupBoxData.Name = "groupBoxData";
			this.groupBoxData.TabIndex = 2;
			this.groupBoxData.TabStop = false;
			this.groupBoxData.Tag = "General_Data";
			this.groupBoxData.Text = "Data";
			// 
			// CustomTableLayoutPanelData
			// 
			this.CustomTableLayoutPanelData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CustomTableLayoutPanelData.ColumnCount = 1;
			this.CustomTableLayoutPanelData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanelData.Controls.Add(this.panelAdditionalData, 0, 0);
			this.CustomTableLayoutPanelData.Name = "CustomTableLayoutPanelData";
			this.CustomTableLayoutPanelData.RowCount = 1;
			this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
			this.CustomTableLayoutPanelData.TabIndex = 0;
			// 
			// panelAdditionalData
			// 
			this.panelAdditionalData.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// GenericRelationSettingsPanel
			// 
			this.Dock = System.Windows.Forms.DockStyle.Fill;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "GenericRelationSettingsPanel";
			this.Controls.Add(this.panelContent);
			this.CustomTableLayoutPanelData.ResumeLayout(false);
			this.CustomTableLayoutPanelData.PerformLayout();
			this.groupBoxData.ResumeLayout(false);
			this.groupBoxData.PerformLayout();
			this.CustomTableLayoutPanelDefaults.ResumeLayout(false);
			this.CustomTableLayoutPanelDefaults.PerformLayout();
			this.groupBoxDefaults.ResumeLayout(false);
			this.groupBoxDefaults.PerformLayout();
			this.CustomTableLayoutPanelContent.ResumeLayout(false);
			this.CustomTableLayoutPanelContent.PerformLayout();
			this.panelContent.ResumeLayout(false);
			this.panelContent.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		protected System.Windows.Forms.Panel panelContent;
		private System.ComponentModel.IContainer components;
		protected valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelContent;
		protected System.Windows.Forms.GroupBox groupBoxData;
		protected System.Windows.Forms.Panel panelAdditionalData;
		protected valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelData;
		protected System.Windows.Forms.GroupBox groupBoxDefaults;
		protected valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelDefaults;
		protected valneVex.Components.CustomListView listViewDefaults;

		#endregion
	}
}
