/*
 * Shows a combined preview image above two lists, one of parts and one of tools, built from a set
 * of checked calculation instances. InitializeComponent builds a horizontal split container: its
 * upper panel holds a zoomed picture box and its lower panel a two-row table. It then calls
 * InitializeAdditionalControls, which creates both lists in code, places them in that table and
 * restores their saved column state from the app settings. ObjectsChecked refreshes the control:
 * it clears the image and both lists, then refills them from CalculationMerger when the selection
 * is not empty. OnClosing writes each list's state back under the same keys that were read at
 * startup.
 */
#region System.NameSpaces
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
#endregion

#region Other NameSpaces
using valneVex;
using valneVex.AppLogic;
using valneVex.Components;
using InterfaceListView;
using fmHDCalcMerge.DataModels;
#endregion

namespace fmHDCalcMerge.UserControls
{
	/// <summary>
	/// Control to show information about merged calculations.
	/// </summary>
	public class CalcMergeInfo : UserControl
	{
		/// <summary>
		/// Icon list sized to the standard list icon size; this control owns it and releases it in
		/// Dispose.
		/// </summary>
		private System.Windows.Forms.ImageList mImageList;

		/// <summary>
		/// Created in code by InitializePartOLV and InitializeToolOLV rather than by the designer
		/// section; the null checks on these lists in later methods guard the case where they were
		/// never created.
		/// </summary>
		private ProfileObjectListView OLVparts;
		private OLVColumn OLVpartsName;
		private OLVColumn OLVpartsType;
		private ProfileObjectListView OLVtools;
		private OLVColumn OLVtoolsName;
		private OLVColumn OLVtoolsType;
		private OLVColumn OLVtoolsID;
	
		private System.ComponentModel.IContainer components;
		#region MyControls
		private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelContent;
		private valneVex.Components.CustomSplitContainer splitContainerMerge;
		private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelPictureBox;
		private System.Windows.Forms.PictureBox pictureBoxMerge;
		private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelData;
		#endregion

		public CalcMergeInfo()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Runs from inside InitializeComponent after CustomTableLayoutPanelData exists, because
		/// both list initializers add their list to that panel. State is restored only after the
		/// columns have been added, so the stored layout has columns to apply to.
		/// </summary>
		private void InitializeAdditionalControls()
		{
			mImageList = qualaRen.AppLogic.ImageOperations.GetPartTypeIcons(new Size(Globals.StandardListIconSize,Globals.StandardListIconSize));
	
			InitializePartOLV();
			InitializeToolOLV();
	
			Sylenix.Dental.AppGlobalsCalcMerge appSettings = Sylenix.Dental.AppGlobalsCalcMerge.Instance();
			if (appSettings != null)
			{
				// These keys must match the ones written in OnClosing, or the saved list layout is
				// never found again.
				if (OLVparts != null) OLVparts.RestoreStateFromString((string)appSettings.GetValue("user_mergePartListState"));
				if (OLVtools != null) OLVtools.RestoreStateFromString((string)appSettings.GetValue("user_mergeToolListState"));
			}
		}
	
		private void InitializePartOLV()
		{
			// 
			// OLVparts
			// 
			this.OLVparts = new ProfileObjectListView();
			this.OLVparts.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			this.OLVparts.ShowHeaderInAllViews = true;

			// Cell row 0 of the data table; the tools list takes row 1 below it.
			this.CustomTableLayoutPanelData.Controls.Add(this.OLVparts,0,0);
			this.OLVparts.Dock = System.Windows.Forms.DockStyle.Fill;		
			// The list stays frozen while its columns are rebuilt and is unfrozen as the last step
			// of this method.
			this.OLVparts.Frozen = true;

			// 
			// OLVpartsType
			// 
			this.OLVpartsType = new OLVColumn();
			this.OLVpartsName = new OLVColumn();
	
			// The visible Columns and AllColumns are cleared and filled in the same order, with
			// the icon column first and the name column second.
			this.OLVparts.Columns.Clear();
			this.OLVparts.AllColumns.Clear();
			this.OLVparts.AllColumns.Add(this.OLVpartsType);
			this.OLVparts.AllColumns.Add(this.OLVpartsName);
			this.OLVparts.Columns.Add(this.OLVpartsType);
			this.OLVparts.Columns.Add(this.OLVpartsName);

			this.OLVparts.EmptyListMsg = MultiLanguageUtil.TranslateStringID( "CalcMerge_EmptyListMessage_MergeParts", "No combined parts to show");

			// With an empty aspect name, the cell value comes from AspectGetter, and the converter
			// blanks its text so only the icon shows. Equal width, minimum and maximum hold the
			// column at 20 pixels.
			this.OLVpartsType.AspectName = "";
			this.OLVpartsType.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.OLVpartsType.Groupable = false;
			this.OLVpartsType.Sortable = false;
			this.OLVpartsType.Text = string.Empty;
			this.OLVpartsType.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.OLVpartsType.Width = 20;
			this.OLVpartsType.MinimumWidth = 20;
			this.OLVpartsType.MaximumWidth = 20;
			this.OLVpartsType.AspectToStringConverter = delegate(object x) { return string.Empty; };
			// A null row gives null; any other row is cast with as, so an object that is not a
			// PartCalcInfo reaches GetPartTypeIcon as null.
			this.OLVpartsType.AspectGetter = delegate(object x) { if (x == null) return null; return CalculationUtilities.GetPartTypeIcon(x as PartCalcInfo);};
			this.OLVpartsType.ImageGetter = delegate(object row)
			{
				if (row == null) return null;
				
				return CalculationUtilities.GetPartTypeIcon(row as PartCalcInfo);
			};
	
			this.OLVpartsName.AspectName = "Name";
			this.OLVpartsName.Text = MultiLanguageUtil.TranslateStringID("CalcMerge_MainListMessage_MergeParts", "Combined parts");
			this.OLVpartsName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.OLVpartsName.MinimumWidth = 50;
			this.OLVpartsName.Width = 100;
			// The name column takes whatever width is left in the list after the icon column.
			this.OLVpartsName.FillsFreeSpace = true;
			this.OLVpartsName.FillsFreeLastColumnSpace = true;
	
			this.OLVparts.Frozen = false;
		}
	
		private void InitializeToolOLV()
		{
			// 
			// OLVtools
			// 
			this.OLVtools = new ProfileObjectListView();
			this.OLVtools.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			this.OLVtools.ShowHeaderInAllViews = true;
	
			// Both rows of the data table use 100 percent styles, so the parts and tools lists
			// split the lower panel's height equally.
			this.CustomTableLayoutPanelData.Controls.Add(this.OLVtools,0,1);
			this.OLVtools.Dock = System.Windows.Forms.DockStyle.Fill;		
			this.OLVtools.Frozen = true;
	
			// 
			// OLVtoolsType
			// 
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
	
			this.OLVtools.EmptyListMsg = MultiLanguageUtil.TranslateStringID( "CalcMerge_EmptyListMessage_MergeTools", "No combined tools to show");
	
			this.OLVtoolsType.AspectName = "";
			this.OLVtoolsType.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.OLVtoolsType.Groupable = false;
			this.OLVtoolsType.Sortable = false;
			this.OLVtoolsType.Text = string.Empty;
			this.OLVtoolsType.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.OLVtoolsType.Width = 20;
			this.OLVtoolsType.MinimumWidth = 20;
			this.OLVtoolsType.MaximumWidth = 20;
			this.OLVtoolsType.AspectToStringConverter = delegate(object x) { return string.Empty; };
			// Same pattern as the part icon column, using ToolCalcInfo and GetToolTypeIcon.
			this.OLVtoolsType.AspectGetter = delegate(object x) { if (x == null) return null; return CalculationUtilities.GetToolTypeIcon(x as ToolCalcInfo);};
			this.OLVtoolsType.ImageGetter = delegate(object row)
			{
				if (row == null) return null;
				
				return CalculationUtilities.GetToolTypeIcon(row as ToolCalcInfo);
			};
	
	
			// The number column is right-aligned and starts at 50 pixels, between the icon column
			// and the name column.
			this.OLVtoolsID.AspectName = "ID";
			this.OLVtoolsID.Text = MultiLanguageUtil.TranslateStringID( "General_Number", "Number");
			this.OLVtoolsID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.OLVtoolsID.MinimumWidth = 20;
			this.OLVtoolsID.Width = 50;
	
			this.OLVtoolsName.AspectName = "Name";
			this.OLVtoolsName.Text = MultiLanguageUtil.TranslateStringID("CalcMerge_MainListMessage_MergeTools", "Combined tools");
			this.OLVtoolsName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.OLVtoolsName.MinimumWidth = 50;
			this.OLVtoolsName.Width = 100;
			this.OLVtoolsName.FillsFreeSpace = true;
			this.OLVtoolsName.FillsFreeLastColumnSpace = true;
	
			this.OLVtools.Frozen = false;
		}

		/// <summary>
		/// Accessor for the merge info splitter.
		/// </summary>
		public SplitContainer MergeInfoSplitter
		{
			// Returns the inner split container itself, so callers can read or change its splitter
			// directly.
			get { return this.splitContainerMerge;}
		}

		/// <summary>
		/// Call if the objects are checked. Update the list of merged parts and tools
		/// </summary>
		/// <param name="checkedCalcInstances"></param>
		public void ObjectsChecked (List<CalculationInstance> checkedCalcInstances)
		{
			// Both lists are frozen before clearing and stay frozen while being refilled; the
			// finally block unfreezes them even if a merge call throws.
			try
			{
                // The previous image is dropped first, so a null or empty selection, or a merge
                // that yields no image, leaves the picture blank.
                if (this.pictureBoxMerge.Image != null)
                {
                    this.pictureBoxMerge.Image = null;
                }

				if (this.OLVparts != null)
				{
					this.OLVparts.Freeze();
					this.OLVparts.ClearObjects();
				}
				
				if (this.OLVtools != null)
				{
					this.OLVtools.Freeze();
					this.OLVtools.ClearObjects();
				}

				// A null or empty list leaves everything cleared; for example, unchecking every
				// instance passes an empty list, and both lists then show their empty-list
				// messages.
				if (checkedCalcInstances != null && checkedCalcInstances.Count > 0)
				{
					Image mergeImage = CalculationMerger.GetMergedImage(checkedCalcInstances);
					if (mergeImage != null)
					{
						this.pictureBoxMerge.Image = mergeImage;
					}
					
                    // Each result is checked separately, so a null parts result still lets the
                    // tools list be filled.
                    List<PartCalcInfo> mergedParts = CalculationMerger.GetMergedParts(checkedCalcInstances);
                    List<ToolCalcInfo> mergedTools = CalculationMerger.GetMergedTools(checkedCalcInstances);

					if (this.OLVparts != null && mergedParts != null)
					{
						this.OLVparts.SetObjects(mergedParts);
					}

					if (this.OLVtools != null && mergedTools != null)
					{
						this.OLVtools.SetObjects(mergedTools);
					}
				}
			}
			finally
			{
				if (this.OLVparts != null) this.OLVparts.Unfreeze();
				if (this.OLVtools != null) this.OLVtools.Unfreeze();
			}
		}

		/// <summary>
		/// Enables or disables the manipulation of the UI. Currently does nothing.
		/// </summary>
		/// <param name="enable"></param>
		public void EnableUIManipulation(bool enable)
		{
		}

		/// <summary>
		/// handles the saving of the state of the list view. Call this from the main form on closing it.
		/// </summary>
		public void OnClosing()
		{
			// Mirrors the restore in InitializeAdditionalControls under the same two keys; a list
			// that was never created is skipped.
			Sylenix.Dental.AppGlobalsCalcMerge appSettings = Sylenix.Dental.AppGlobalsCalcMerge.Instance();
			if (appSettings != null)
			{
				if (this.OLVparts != null) appSettings.SetValue("user_mergePartListState",this.OLVparts.SaveStateAsString());
				if (this.OLVtools != null) appSettings.SetValue("user_mergeToolListState",this.OLVtools.SaveStateAsString());
			}
		}

		/// <summary>
		/// Releases the designer container and the icon list before the base class disposes the
		/// control and its children.
		/// </summary>
		protected override void Dispose(bool disposing )
		{
			if (disposing)
			{
				if (components != null) components.Dispose();
				if (mImageList != null) mImageList.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Designer
		/// <summary>
		/// The content table's single cell holds the split container. InitializeAdditionalControls
		/// is called while layout is still suspended, so the two lists are added before the final
		/// ResumeLayout and PerformLayout.
		/// </summary>
		private void InitializeComponent()
		{
            this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
            this.splitContainerMerge = new valneVex.Components.CustomSplitContainer();
            this.CustomTableLayoutPanelPictureBox = new valneVex.Components.CustomTableLayoutPanel();
            this.pictureBoxMerge = new System.Windows.Forms.PictureBox();
            this.CustomTableLayoutPanelData = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelPictureBox.SuspendLayout();
            this.CustomTableLayoutPanelData.SuspendLayout();
            this.CustomTableLayoutPanelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // CustomTableLayoutPanelContent
            // 
            this.CustomTableLayoutPanelContent.ColumnCount = 1;
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContent.Controls.Add(this.splitContainerMerge, 0, 0);
            this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
            this.CustomTableLayoutPanelContent.RowCount = 1;
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.TabIndex = 0;
            // 
            // splitContainerMerge
            // 
            this.splitContainerMerge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMerge.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainerMerge.SplitterWidth = 8;
            this.splitContainerMerge.Panel1.Controls.Add(this.CustomTableLayoutPanelPictureBox);
            this.splitContainerMerge.Panel1MinSize = 40;
            this.splitContainerMerge.Panel2.Controls.Add(this.CustomTableLayoutPanelData);
            this.splitContainerMerge.Panel2MinSize = 40;
            this.splitContainerMerge.FixedPanel = System.Windows.Forms.FixedPanel.None;

            this.CustomTableLayoutPanelPictureBox.ColumnCount = 1;
            this.CustomTableLayoutPanelPictureBox.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelPictureBox.Controls.Add(this.pictureBoxMerge, 0, 0);
            this.CustomTableLayoutPanelPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelPictureBox.Padding = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelPictureBox.Name = "CustomTableLayoutPanelPictureBox";
            this.CustomTableLayoutPanelPictureBox.RowCount = 1;
            this.CustomTableLayoutPanelPictureBox.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelPictureBox.TabIndex = 0;
            // 
            // pictureBoxMerge
            // 
            this.pictureBoxMerge.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pictureBoxMerge.Name = "pictureBoxMerge";
            this.pictureBoxMerge.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxMerge.TabIndex = 3;
            this.pictureBoxMerge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxMerge.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxMerge.BackColor = Color.WhiteSmoke;

            this.CustomTableLayoutPanelData.ColumnCount = 1;
            this.CustomTableLayoutPanelData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelData.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelData.Padding = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelData.Name = "CustomTableLayoutPanelData";
            this.CustomTableLayoutPanelData.RowCount = 2;
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelData.TabIndex = 0;
            // 
            // CalcSelectionInfo
            // 
            InitializeAdditionalControls();

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CustomTableLayoutPanelContent);
            this.Name = "CalcSelectionInfo";
            this.CustomTableLayoutPanelPictureBox.ResumeLayout(false);
            this.CustomTableLayoutPanelData.ResumeLayout(false);
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
