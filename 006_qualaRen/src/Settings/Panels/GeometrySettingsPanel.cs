/*
 * Edits the blank geometries stored in a DomainModel: the inherited list (profileOLV) shows each
 * geometry, and the detail area shows its type, dimensions with tolerances, attached files and
 * common properties. Selecting a list item runs SetSelectedObjectData, which copies the geometry's
 * values into the spinners and the type combo, and SetSelectedGeometryTypeLayout, which shows only
 * the table rows that type uses. Create, edit and copy read those spinners plus any pending file
 * picks held in the mTemp* fields and mRemove* flags, then persist through
 * BlankGeometrySet.SaveAll. If saving fails, they undo their changes. Every path then rebuilds the
 * list with GetProfiles and reselects the item. Common properties are edited in a property grid
 * inside a transaction: StartEdit opens it, EditSelectedObject commits it, and EndEdit or
 * CloseDown roll it back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using InfoBox;
using Sylenix.Geo;
using Sylenix.Dental;
using Sylenix.Utils;
using landaRex;
using valneVex;
using valneVex.AppLogic;
using valneVex.Components;
using valneVex.Settings.Panels;
using valneVex.Windows.Dialogs;
using Color = System.Drawing.Color;

namespace qualaRen.Settings.Panels
{
	public class GeometrySettingsPanel : SettingsBasePanel
	{
		/// <summary>
		/// Model from which every geometry and blank type is read; when it is null, GetProfiles
		/// leaves the list empty.
		/// </summary>
		Sylenix.Dental.DomainModel mModel = null;
		/// <summary>
		/// Rebuilt on each GetProfiles call. Every create, copy, delete and save goes through this
		/// instance, so it must come from the latest GetProfiles.
		/// </summary>
		BlankGeometrySet blankGeometrySet = null;
		/// <summary>
		/// Scratch cylinder that exists only in new mode so the property grid has CommonProperties
		/// to edit. It is removed from the set as soon as it is made, and CreateNewObject copies
		/// its properties into the real geometry.
		/// </summary>
		BlankGeometry mNewGeo = null;

		/// <summary>
		/// Main value spinners; their decimal places come from Globals in LoadSettings, which must
		/// therefore run after InitializeNumericUpDown.
		/// </summary>
		CustomNumericUpDownControl mCustomUpDownDepth;
		CustomNumericUpDownControl mCustomUpDownDiameter;
		CustomNumericUpDownControl mCustomUpDownHeight;
		CustomNumericUpDownControl mCustomUpDownWidth;
        /// <summary>
        /// Tolerance spinners, limited to 0..10 in steps of 0.01. CreateNewObject and
        /// EditSelectedObject write all four to the geometry, whatever its type.
        /// </summary>
        CustomNumericUpDownControl mCustomUpDownDepthTolerance;
        CustomNumericUpDownControl mCustomUpDownDiameterTolerance;
        CustomNumericUpDownControl mCustomUpDownHeightTolerance;
        CustomNumericUpDownControl mCustomUpDownWidthTolerance;
        /// <summary>
        /// Common-properties grid, placed by InitalizeControls in the last row of the data table.
        /// CloseDown disposes it and sets it to null, after which every grid call is skipped.
        /// </summary>
        PropertyGridPanelFMDentalProp mPropGridPanel = null;

		ToolTip mToolTip;

		/// <summary>
		/// Scaled height used for visible data rows; it stays -1 until InitializeSize sets it, so
		/// ShowGeometryDataRow must not show rows before then.
		/// </summary>
		float CustomTableLayoutPanelDataRowHeight = -1;

		/// <summary>
		/// Pending attachment and freeform meshes loaded from file but not yet given to a geometry.
		/// Create or edit hands them over and nulls the field; a selection or type change clears
		/// and drops them.
		/// </summary>
		Mesh3d mTempAttMesh = null;
		Mesh3d mTempFreeformMesh = null;
		/// <summary>
		/// Set by the attachment remove button and acted on only in EditSelectedObject, where it
		/// takes priority over a pending attachment mesh.
		/// </summary>
		bool mRemoveAttMesh = false;
		bool mRemoveFreeformMesh = false;
		/// <summary>
		/// Pending 2D extrusion outline from buttonExtFile_Click. It is required by create for
		/// Extrusion; in edit it is optional, and the stored outline is kept if none was picked.
		/// </summary>
		Polyline2d mTempExtrusionPoly = null;

		/// <summary>
		/// Tooltip that shows a file text box's full path. It is disposed and recreated on every
		/// mouse enter, so at most one instance is alive.
		/// </summary>
		ToolTip toolTipTextbox;

		#region Initialize

		/// <summary>
		/// Builds the panel in a fixed order: designer controls first, then the tolerance spinners
		/// inside the dimension tables, then row sizes. LoadSettings comes after the spinners
		/// because it sets their decimal places.
		/// </summary>
		public GeometrySettingsPanel(DomainModel model)
		{
			mModel = model;

			InitializeComponent();

			InitializeNumericUpDown();
			InitializeSize();

			Globals.SetLabelFont(this);

			// The width grows by the fixed middle column of the dimension tables, which holds the
			// "+/-" label.
			if (CustomTableLayoutPanelDiameter != null && CustomTableLayoutPanelDiameter.ColumnStyles.Count >= 2)
				mBasisSize.Width += (int)CustomTableLayoutPanelDiameter.ColumnStyles[1].Width;
			// The basis height is one scaled row height, then doubled and increased by the
			// absolute height of the data table. For example, a row height of 32 and a table
			// height of 256 give 32 + (32 + 256) = 320, and the next line adds 125 more at scale
			// 1, for 445.
			mBasisSize.Height = (int)(Globals.CustomTableLayoutPanelRowHeight * CurrentScalingFactor.Height);
			mBasisSize.Height += (mBasisSize.Height + (int)System.Math.Round(ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelData)));
			mBasisSize.Height += (int)(125 * CurrentScalingFactor.Height);

			LoadSettings();
			InitializeButtons();

			InitializeDataControl(groupBoxData);
			HideResetButton();
			HideImportButton();
            HidePrintButton();

			// Type names are filled before the list, because SetSelectedObjectData selects the
			// combo entry by its translated name, which only works once the items exist.
			GetGeometryTypes();
			GetProfiles();

			// Resizes the property grid columns whenever the panel is shown; CloseDown removes
			// this handler.
			VisibleChanged += GeometrySettingsPanel_VisibleChanged;
		}

		/// <summary>
		/// Called from InitializeComponent. It puts the property grid in row RowCount - 1 (the
		/// ninth row, the percent-sized one) and spans it over all three columns.
		/// </summary>
		void InitalizeControls()
		{
			mPropGridPanel = new PropertyGridPanelFMDentalProp(null, mModel);
			mPropGridPanel.Dock = DockStyle.Fill;

			CustomTableLayoutPanelData.Controls.Add(mPropGridPanel, 0, CustomTableLayoutPanelData.RowCount - 1);
			CustomTableLayoutPanelData.SetColumnSpan(mPropGridPanel, 3);
		}

		/// <summary>
		/// Gives the view and remove buttons images and tooltips; the file buttons only get a
		/// translated tooltip and keep their "..." text.
		/// </summary>
		void InitializeButtons()
		{
			mToolTip = ControlUtil.CreateCommonToolTip();
            ControlUtil.InsertButtonImage(this.buttonFreeformView, PathUtil.GetBitmap("..\\..\\config\\Images\\", Globals.imageButtonViewZoom, true));
			mToolTip.SetToolTip(this.buttonFreeformView, MultiLanguageUtil.TranslateStringID("General_View", "View"));
            ControlUtil.InsertButtonImage(this.buttonAttView, PathUtil.GetBitmap("..\\..\\config\\Images\\", Globals.imageButtonViewZoom, true));
			mToolTip.SetToolTip(this.buttonAttView, MultiLanguageUtil.TranslateStringID("General_View", "View"));
            ControlUtil.InsertButtonImage(this.buttonAttRemove, PathUtil.GetBitmap("..\\..\\config\\Images\\", Globals.imageButtonRemove, true));
			mToolTip.SetToolTip(this.buttonAttRemove, MultiLanguageUtil.TranslateStringID("General_Remove", "Remove"));
			mToolTip.SetToolTip(this.buttonAttFile, MultiLanguageUtil.TranslateStringID("Form_Settings_BlankGeo_LoadFile", "Load file"));
			mToolTip.SetToolTip(this.buttonExtFile, MultiLanguageUtil.TranslateStringID("Form_Settings_BlankGeo_LoadFile", "Load file"));
		}

		/// <summary>
		/// Scales the row height, then shows the type, height, width and depth rows as the start
		/// layout until a type is known.
		/// </summary>
		void InitializeSize()
		{
            CustomTableLayoutPanelDataRowHeight = Globals.CustomTableLayoutPanelRowHeight * CurrentScalingFactor.Height;

			ShowGeometryDataRow(0, true);
			ShowGeometryDataRow(1, false);
			ShowGeometryDataRow(2, false);
			ShowGeometryDataRow(3, true);
			ShowGeometryDataRow(4, true);
			ShowGeometryDataRow(5, true);
			ShowGeometryDataRow(6, false);
			ShowGeometryDataRow(6, false);
		}

		/// <summary>
		/// Each tolerance spinner is created without a parent and placed in column 2 of its small
		/// dimension table, to the right of the "+/-" label in column 1. The same four settings are
		/// applied to each of them.
		/// </summary>
		void InitializeNumericUpDown()
		{
			mCustomUpDownDiameter = CreateNumericUpDown(CustomTableLayoutPanelDiameter, string.Empty);
            mCustomUpDownDiameterTolerance = CreateNumericUpDown(null, string.Empty);
            CustomTableLayoutPanelDiameter.Controls.Add(mCustomUpDownDiameterTolerance, 2, 0);
            mCustomUpDownDiameterTolerance.Minimum = 0;
            mCustomUpDownDiameterTolerance.Maximum = 10;
            mCustomUpDownDiameterTolerance.Increment = 0.01M;
            mCustomUpDownDiameterTolerance.DecimalPlaces = 4;

			mCustomUpDownHeight = CreateNumericUpDown(CustomTableLayoutPanelHeight, string.Empty);
            mCustomUpDownHeightTolerance = CreateNumericUpDown(null, string.Empty);
            CustomTableLayoutPanelHeight.Controls.Add(mCustomUpDownHeightTolerance, 2, 0);
            mCustomUpDownHeightTolerance.Minimum = 0;
            mCustomUpDownHeightTolerance.Maximum = 10;
            mCustomUpDownHeightTolerance.Increment = 0.01M;
            mCustomUpDownHeightTolerance.DecimalPlaces = 4;

			mCustomUpDownWidth = CreateNumericUpDown(CustomTableLayoutPanelWidth, string.Empty);
            mCustomUpDownWidthTolerance = CreateNumericUpDown(null, string.Empty);
            CustomTableLayoutPanelWidth.Controls.Add(mCustomUpDownWidthTolerance, 2, 0);
            mCustomUpDownWidthTolerance.Minimum = 0;
            mCustomUpDownWidthTolerance.Maximum = 10;
            mCustomUpDownWidthTolerance.Increment = 0.01M;
            mCustomUpDownWidthTolerance.DecimalPlaces = 4;

			mCustomUpDownDepth = CreateNumericUpDown(CustomTableLayoutPanelDepth, string.Empty);
            mCustomUpDownDepthTolerance = CreateNumericUpDown(null, string.Empty);
            CustomTableLayoutPanelDepth.Controls.Add(mCustomUpDownDepthTolerance, 2, 0);
            mCustomUpDownDepthTolerance.Minimum = 0;
            mCustomUpDownDepthTolerance.Maximum = 10;
            mCustomUpDownDepthTolerance.Increment = 0.01M;
            mCustomUpDownDepthTolerance.DecimalPlaces = 4;
		}

		/// <summary>
		/// Column widths are set once the panel loads, because the grid has no final size before
		/// that.
		/// </summary>
		protected override void OnPanelLoad()
		{
			if (mPropGridPanel != null)
			{
				mPropGridPanel.SetColumnWidth();
			}
		}

		protected void GeometrySettingsPanel_VisibleChanged(object sender, EventArgs e)
		{
			if (mPropGridPanel != null)
			{
				mPropGridPanel.SetColumnWidth();
			}
		}

		/// <summary>
		/// Suspends the direct children of each container and then the containers themselves.
		/// ResumeLayoutControl resumes them in the same order, and the two calls must stay paired
		/// so layout is not left suspended.
		/// </summary>
		void SuspendLayoutControl()
		{
			SetSuspendLayout(CustomTableLayoutPanelData);
			SetSuspendLayout(panelContent);
			SetSuspendLayout(CustomTableLayoutPanelContent);
			SetSuspendLayout(groupBoxData);
			SetSuspendLayout(CustomTableLayoutPanelAtt);
			SetSuspendLayout(CustomTableLayoutPanelDiameter);
			SetSuspendLayout(CustomTableLayoutPanelHeight);
			SetSuspendLayout(CustomTableLayoutPanelWidth);
			SetSuspendLayout(CustomTableLayoutPanelDepth);
			SetSuspendLayout(this);

			CustomTableLayoutPanelData.SuspendLayout();
			panelContent.SuspendLayout();
			CustomTableLayoutPanelContent.SuspendLayout();
			groupBoxData.SuspendLayout();
			CustomTableLayoutPanelAtt.SuspendLayout();
			CustomTableLayoutPanelDiameter.SuspendLayout();
			CustomTableLayoutPanelHeight.SuspendLayout();
			CustomTableLayoutPanelWidth.SuspendLayout();
			CustomTableLayoutPanelDepth.SuspendLayout();

			SuspendLayout();
		}

		/// <summary>
		/// ResumeLayout(true) forces a layout pass of the panel, and Refresh repaints the data
		/// table so rows hidden or shown during the suspension appear at once.
		/// </summary>
		void ResumeLayoutControl()
		{
			SetResumeLayout(CustomTableLayoutPanelData);
			SetResumeLayout(panelContent);
			SetResumeLayout(CustomTableLayoutPanelContent);
			SetResumeLayout(groupBoxData);
			SetResumeLayout(CustomTableLayoutPanelAtt);
			SetResumeLayout(CustomTableLayoutPanelDiameter);
			SetResumeLayout(CustomTableLayoutPanelHeight);
			SetResumeLayout(CustomTableLayoutPanelWidth);
			SetResumeLayout(CustomTableLayoutPanelDepth);
			SetResumeLayout(this);

			CustomTableLayoutPanelData.ResumeLayout();
			panelContent.ResumeLayout();
			CustomTableLayoutPanelContent.ResumeLayout();
			groupBoxData.ResumeLayout();
			CustomTableLayoutPanelAtt.ResumeLayout();
			CustomTableLayoutPanelDiameter.ResumeLayout();
			CustomTableLayoutPanelHeight.ResumeLayout();
			CustomTableLayoutPanelWidth.ResumeLayout();
			CustomTableLayoutPanelDepth.ResumeLayout();

			ResumeLayout(true);

			CustomTableLayoutPanelData.Refresh();
		}

		/// <summary>
		/// Reaches only one level of children; controls nested deeper are suspended only when their
		/// own container is passed in.
		/// </summary>
		void SetSuspendLayout(Control ctrl)
		{
			if (ctrl != null)
			{
				foreach (Control c in ctrl.Controls)
				{
					if (c != null)
						c.SuspendLayout();
				}
			}
		}

		/// <summary>
		/// Counterpart of SetSuspendLayout, again for direct children only.
		/// </summary>
		void SetResumeLayout(Control ctrl)
		{
			if (ctrl != null)
			{
				foreach (Control c in ctrl.Controls)
				{
					if (c != null)
						c.ResumeLayout();
				}
			}
		}

		/// <summary>
		/// Reads the two permission keys and unboxes each as bool, so both keys must hold a bool
		/// whenever AppGlobals has an instance.
		/// </summary>
		void LoadSettings()
		{
			if (AppGlobals.Instance() != null)
			{
				bool val = (bool)AppGlobals.Instance().GetValue("geometryEdit");
				if (!val)
					SetNoEdit();

				val = (bool)AppGlobals.Instance().GetValue("geometryCreateDel");
				if (!val)
					SetNoCreateDelete();
			}

			mCustomUpDownDepth.DecimalPlaces = Globals.NrDecimalDigits();
			mCustomUpDownDiameter.DecimalPlaces = Globals.NrDecimalDigits();
			mCustomUpDownHeight.DecimalPlaces = Globals.NrDecimalDigits();
			mCustomUpDownWidth.DecimalPlaces = Globals.NrDecimalDigits();
		}

		/// <summary>
		/// Rebuilds the list from the model and keeps the previous selection position. The old
		/// index is used only if exactly one item was selected; otherwise 0 is used.
		/// </summary>
		protected override void GetProfiles()
		{
			int index = 0;
			if (profileOLV != null && profileOLV.GetItemCount() > 0 && profileOLV.SelectedIndices.Count == 1)
				index = profileOLV.SelectedIndex;

			profileOLV.ClearObjects();

			if (mModel == null)
				return;

			// A fresh set is created on each call, which replaces the instance the create, edit
			// and delete paths work on.
			blankGeometrySet = new BlankGeometrySet();
			BlankGeometry[] bgArray = blankGeometrySet.GetAll(mModel);

			if (bgArray != null && bgArray.Length > 0)
			{
				// Sorting uses the geometries' own comparison, so the list order comes from
				// BlankGeometry rather than from storage.
				System.Array.Sort(bgArray);

				foreach (BlankGeometry bg in bgArray)
				{
					if (bg == null)
						continue;

					// Local-only geometries are shown in blue italics; all others are black and
					// regular.
					profileOLV.AddObject(new GenericSettingsBasePanel.ProfileItem(bg, bg.Name, (bg.IsLocalOnly ? Color.Blue : Color.Black), (bg.IsLocalOnly ? FontStyle.Italic : FontStyle.Regular)));
				}

				// The old position is reused only if it still exists. For example, index 5 with 3
				// items left selects item 0.
				if (index < profileOLV.GetItemCount())
					profileOLV.SelectedIndex = index;
				else
					profileOLV.SelectedIndex = 0;
				profileOLV.EnsureVisible(profileOLV.SelectedIndex);

				UpdateOLVSize();
			}
			else
				SetSelectedObjectData();
		}

		/// <summary>
		/// Combo entries follow the order of Enum.GetNames. The code elsewhere turns SelectedIndex
		/// + 1 back into the enum value, so that mapping works only while the listed names run in
		/// value order from 1 without gaps.
		/// </summary>
		void GetGeometryTypes()
		{
			comboBoxGeometryTypes.Items.Clear();

			string[] bgStrList = Enum.GetNames(typeof(BlankGeometryType));
			foreach (string str in bgStrList)
			{
				comboBoxGeometryTypes.Items.Add(MultiLanguageUtil.TranslateStringID("Math_Geometry_" + str, str));
			}
		}

		#endregion

		#region Set Data

		/// <summary>
		/// With exactly one valid item, it copies that geometry into the controls. Otherwise it
		/// resets the spinners to 10 and the tolerances to 0, and in new mode it prepares the
		/// scratch geometry for the grid.
		/// </summary>
		protected override bool SetSelectedObjectData()
		{
			if (!base.SetSelectedObjectData())
				return false;

			if (IsExactlyOneValidItemSelected())
			{
				// Layout stays suspended while many rows and values change, so the table lays out
				// once in ResumeLayoutControl.
				SuspendLayoutControl();

				BlankGeometry bg = null;
				if (profileOLV != null && profileOLV.SelectedObject != null && profileOLV.SelectedObject is GenericSettingsBasePanel.ProfileItem &&
									(profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject != null)
					bg = (profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject as BlankGeometry;
				if (bg == null)
					return false;

                // Edit, delete and export are enabled only for user-defined geometries.
                mToolBar.EnableEditButton(bg.IsUserdefined);
                mToolBar.EnableDeleteButton(bg.IsUserdefined);
                mToolBar.EnableExportButton(bg.IsUserdefined);
				BlankGeometryType bgType = bg.Type;
				string bgTypeStr = Enum.GetName(typeof(BlankGeometryType), bgType);
				comboBoxGeometryTypes.SelectedItem = MultiLanguageUtil.TranslateStringID("Math_Geometry_" + bgTypeStr, bgTypeStr);

				// Each type writes only the spinners it uses; the others keep whatever they showed
				// before. A Cylinder keeps its second size in Width, next to its Diameter.
				if (bgType == BlankGeometryType.Box)
				{
					mCustomUpDownWidth.Value = (decimal)bg.Width;
                    mCustomUpDownWidthTolerance.Value = (decimal)bg.WidthTolerance;
					mCustomUpDownDepth.Value = (decimal)bg.Depth;
                    mCustomUpDownDepthTolerance.Value = (decimal)bg.DepthTolerance;
					mCustomUpDownHeight.Value = (decimal)bg.Height;
                    mCustomUpDownHeightTolerance.Value = (decimal)bg.HeightTolerance;
				}
				else if (bgType == BlankGeometryType.Cylinder)
				{
					mCustomUpDownDiameter.Value = (decimal)bg.Diameter;
                    mCustomUpDownDiameterTolerance.Value = (decimal)bg.DiameterTolerance;
                    mCustomUpDownWidth.Value = (decimal)bg.Width;
                    mCustomUpDownWidthTolerance.Value = (decimal)bg.WidthTolerance;
				}
				else if (bgType == BlankGeometryType.Extrusion)
				{
					mCustomUpDownHeight.Value = (decimal)bg.Height;
                    mCustomUpDownHeightTolerance.Value = (decimal)bg.HeightTolerance;
				}
				else if (bgType == BlankGeometryType.Disc)
				{
					mCustomUpDownDiameter.Value = (decimal)bg.Diameter;
                    mCustomUpDownDiameterTolerance.Value = (decimal)bg.DiameterTolerance;
					mCustomUpDownHeight.Value = (decimal)bg.Height;
                    mCustomUpDownHeightTolerance.Value = (decimal)bg.HeightTolerance;
				}
				else if (bgType == BlankGeometryType.Freeform)
				{
					mCustomUpDownDiameter.Value = (decimal)bg.Diameter;
                    mCustomUpDownDiameterTolerance.Value = (decimal)bg.DiameterTolerance;
					mCustomUpDownWidth.Value = (decimal)bg.Width;
                    mCustomUpDownWidthTolerance.Value = (decimal)bg.WidthTolerance;
					mCustomUpDownDepth.Value = (decimal)bg.Depth;
                    mCustomUpDownDepthTolerance.Value = (decimal)bg.DepthTolerance;
					mCustomUpDownHeight.Value = (decimal)bg.Height;
                    mCustomUpDownHeightTolerance.Value = (decimal)bg.HeightTolerance;
				}

				// Viewing the freeform model needs a Freeform type with a non-empty mesh; viewing
				// the attachment needs only a non-empty attachment.
				buttonFreeformView.Enabled = (bg.Type == BlankGeometryType.Freeform && bg.Mesh != null && !bg.Mesh.Empty);
				buttonAttView.Enabled = (bg.Attachment != null && !bg.Attachment.Empty);

				if (bg.Type == BlankGeometryType.Freeform)
					SetSelectedFreeformLayout();

				SetSelectedGeometryAttachmentLayout();

				// A pending extrusion outline belongs to the previous selection, so it is dropped
				// here.
				textBoxExtrFile.Clear();
				if (mTempExtrusionPoly != null)
					mTempExtrusionPoly = null;

				ResumeLayoutControl();

				// The grid receives the live CommonProperties object, so edits in it act on the
				// stored geometry until the transaction is committed or rolled back.
				if(mPropGridPanel != null && bg != null)
				{
					mPropGridPanel.SetProperties(bg.CommonProperties);
				}
			}
			else
			{
				// Index -1 fires the combo handler, which leaves only the type row visible.
				comboBoxGeometryTypes.SelectedIndex = -1;
                mCustomUpDownDiameter.Value = 10;
				mCustomUpDownWidth.Value = 10;
				mCustomUpDownDepth.Value = 10;
				mCustomUpDownHeight.Value = 10;
                mCustomUpDownDiameterTolerance.Value = 0;
                mCustomUpDownWidthTolerance.Value = 0;
                mCustomUpDownDepthTolerance.Value = 0;
                mCustomUpDownHeightTolerance.Value = 0;

				if (mInNewMode)
				{
					// The scratch cylinder takes the default 10 and 10 from the spinners. It is
					// removed from the set at once, so SaveAll never writes it; it only carries
					// properties for the grid.
					if (blankGeometrySet == null)
						blankGeometrySet = new BlankGeometrySet();
					if (mNewGeo != null)
						mNewGeo.Dispose();
					mNewGeo = blankGeometrySet.CreateNewCylinder(textBoxNewSettingName.Text, (double)mCustomUpDownDiameter.Value, (double)mCustomUpDownWidth.Value);
			        blankGeometrySet.RemoveBlankGeometry(mNewGeo);

					if(mPropGridPanel != null )
					{
						mPropGridPanel.SetProperties(mNewGeo.CommonProperties);
					}
				}
				else
				{
					if(mPropGridPanel != null )
					{
						mPropGridPanel.SetProperties(null);
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Drops any pending attachment and removal request, then enables the view button only when
		/// the selected geometry has a non-empty stored attachment. Remove stays disabled here;
		/// buttonEdit_Click enables it.
		/// </summary>
		void SetSelectedGeometryAttachmentLayout()
		{
			textBoxAttFile.Clear();
			if (mTempAttMesh != null)
			{
				mTempAttMesh.Clear();
				mTempAttMesh = null;
			}
			mRemoveAttMesh = false;

			bool noFile = true;
			BlankGeometry bg = null;
			if (comboBoxGeometryTypes.SelectedIndex >= 0)
			{
				if (profileOLV != null && profileOLV.SelectedObject != null && profileOLV.SelectedObject is GenericSettingsBasePanel.ProfileItem &&
								(profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject != null)
					bg = (profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject as BlankGeometry;

				if (bg != null && bg.Attachment != null && !bg.Attachment.Empty)
					noFile = false;
			}

			if (noFile)
			{
				buttonAttView.Enabled = false;
				buttonAttRemove.Enabled = false;
			}
			else
			{
				buttonAttView.Enabled = true;
				buttonAttRemove.Enabled = false;
			}
		}

		/// <summary>
		/// Same reset for the freeform mesh. The view button is enabled only for a Freeform
		/// geometry with a non-empty mesh.
		/// </summary>
		void SetSelectedFreeformLayout()
		{
			textBoxFreeformFile.Clear();
			if (mTempFreeformMesh != null)
			{
				mTempFreeformMesh.Clear();
				mTempFreeformMesh = null;
			}
			mRemoveFreeformMesh = false;
			bool noFile = true;
			BlankGeometry bg = null;
			if (comboBoxGeometryTypes.SelectedIndex >= 0)
			{
				if (profileOLV != null && profileOLV.SelectedObject != null && profileOLV.SelectedObject is GenericSettingsBasePanel.ProfileItem &&
								(profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject != null)
					bg = (profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject as BlankGeometry;

				if (bg != null && bg.Type == BlankGeometryType.Freeform && bg.Mesh != null && !bg.Mesh.Empty)
					noFile = false;
			}

			if (noFile)
			{
				buttonFreeformView.Enabled = false;
			}
			else
			{
				buttonFreeformView.Enabled = true;
			}
		}

		/// <summary>
		/// Chooses the layout type: the selected item's stored type when exactly one is selected,
		/// otherwise the combo entry mapped through SelectedIndex + 1. Disc is used if the selected
		/// object is not a BlankGeometry.
		/// </summary>
		void SetSelectedGeometryTypeLayout()
		{
			if (comboBoxGeometryTypes.SelectedIndex >= 0)
			{
				BlankGeometryType bgType = BlankGeometryType.Disc;
				if (profileOLV.SelectedIndices.Count == 1 && comboBoxGeometryTypes.SelectedIndex >= 0)
				{
					BlankGeometry blankGeometry = null;

					if (profileOLV != null && profileOLV.SelectedObject != null && profileOLV.SelectedObject is GenericSettingsBasePanel.ProfileItem &&
									(profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject != null)
						blankGeometry = (profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject as BlankGeometry;

					if (blankGeometry != null)
						bgType = blankGeometry.Type;
				}
				else
				{
					bgType = (BlankGeometryType)Enum.ToObject(typeof(BlankGeometryType), comboBoxGeometryTypes.SelectedIndex + 1);
				}

				// File text boxes start hidden and are shown only in new mode, and only for the
				// file kinds the chosen type needs.
				textBoxFreeformFile.Visible = false;
				textBoxExtrFile.Visible = false;
				textBoxAttFile.Visible = false;

				// Box uses height, width and depth (rows 3, 4, 5); Cylinder uses diameter and
				// width (2, 4); Extrusion uses height and the curve file (3, 6); Disc uses
				// diameter and height (2, 3); Freeform uses only its model file (1). Every type
				// shows the attachment row 7.
				if (bgType == BlankGeometryType.Box)
				{
					ShowGeometryDataRow(0, true);
					ShowGeometryDataRow(1, false);
					ShowGeometryDataRow(2, false);
					ShowGeometryDataRow(3, true);
					ShowGeometryDataRow(4, true);
					ShowGeometryDataRow(5, true);
					ShowGeometryDataRow(6, false);
					ShowGeometryDataRow(7, true);

					if (mInNewMode)
						textBoxAttFile.Visible = true;
				}
				else if (bgType == BlankGeometryType.Cylinder)
				{
					ShowGeometryDataRow(0, true);
					ShowGeometryDataRow(1, false);
					ShowGeometryDataRow(2, true);
					ShowGeometryDataRow(3, false);
					ShowGeometryDataRow(4, true);
					ShowGeometryDataRow(5, false);
					ShowGeometryDataRow(6, false);
					ShowGeometryDataRow(7, true);

					if (mInNewMode)
						textBoxAttFile.Visible = true;
				}
				else if (bgType == BlankGeometryType.Extrusion)
				{
					ShowGeometryDataRow(0, true);
					ShowGeometryDataRow(1, false);
					ShowGeometryDataRow(2, false);
					ShowGeometryDataRow(3, true);
					ShowGeometryDataRow(4, false);
					ShowGeometryDataRow(5, false);
					ShowGeometryDataRow(6, true);
					ShowGeometryDataRow(7, true);

					if (mInNewMode)
					{
						textBoxAttFile.Visible = true;
						textBoxExtrFile.Visible = true;
					}
				}
				else if (bgType == BlankGeometryType.Disc)
				{
					ShowGeometryDataRow(0, true);
					ShowGeometryDataRow(1, false);
					ShowGeometryDataRow(2, true);
					ShowGeometryDataRow(3, true);
					ShowGeometryDataRow(4, false);
					ShowGeometryDataRow(5, false);
					ShowGeometryDataRow(6, false);
					ShowGeometryDataRow(7, true);

					if (mInNewMode)
						textBoxAttFile.Visible = true;
				}
				else if (bgType == BlankGeometryType.Freeform)
				{
					ShowGeometryDataRow(0, true);
					ShowGeometryDataRow(1, true);
					ShowGeometryDataRow(2, false);
					ShowGeometryDataRow(3, false);
					ShowGeometryDataRow(4, false);
					ShowGeometryDataRow(5, false);
					ShowGeometryDataRow(6, false);
					ShowGeometryDataRow(7, true);

					if (mInNewMode)
					{
						textBoxAttFile.Visible = true;
						textBoxFreeformFile.Visible = true;
					}
				}
				else
				{
					ShowGeometryDataRow(0, true);
					ShowGeometryDataRow(1, false);
					ShowGeometryDataRow(2, false);
					ShowGeometryDataRow(3, false);
					ShowGeometryDataRow(4, false);
					ShowGeometryDataRow(5, false);
					ShowGeometryDataRow(6, false);
					ShowGeometryDataRow(7, false);
				}
			}
		}

		/// <summary>
		/// Row map of the data table: 0 type, 1 freeform model, 2 diameter, 3 height, 4 width, 5
		/// depth, 6 extrusion curve, 7 attachment, 8 property grid. A hidden row gets height 0
		/// rather than being removed, so the indices never shift.
		/// </summary>
		private void ShowGeometryDataRow(int rowIndex, bool show)
		{
			if (show)
				ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelData, rowIndex, CustomTableLayoutPanelDataRowHeight, true);
			else
				ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelData, rowIndex, 0, false);
		}

		/// <summary>
		/// With no type, it shows only the type row and disables every view and remove button.
		/// Otherwise it lays out the rows for the chosen type.
		/// </summary>
		private void comboBoxGeometryTypes_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (comboBoxGeometryTypes.SelectedIndex == -1)
			{
				ShowGeometryDataRow(0, true);
				ShowGeometryDataRow(1, false);
				ShowGeometryDataRow(2, false);
				ShowGeometryDataRow(3, false);
				ShowGeometryDataRow(4, false);
				ShowGeometryDataRow(5, false);
				ShowGeometryDataRow(6, false);
				ShowGeometryDataRow(7, false);

				buttonAttRemove.Enabled = false;
				buttonAttView.Enabled = false;
				buttonFreeformView.Enabled = false;
			}
			else
			{
				SetSelectedGeometryTypeLayout();
			}

			// In new mode, meshes picked for the previous type are discarded so they cannot go
			// into a geometry of a different type; the pending extrusion outline is left as it is.
			if (mInNewMode)
			{
				if (mTempAttMesh != null)
				{
					mTempAttMesh.Clear();
					mTempAttMesh = null;
					textBoxAttFile.Clear();
				}

				if (mTempFreeformMesh != null)
				{
					mTempFreeformMesh.Clear();
					mTempFreeformMesh = null;
					textBoxFreeformFile.Clear();
				}
			}
		}

		#endregion

		#region New Edit Delete

		/// <summary>
		/// Validates first: the name must be non-empty and unique among the listed geometries
		/// (exact, case-sensitive match), a type must be chosen, and Extrusion and Freeform need a
		/// picked file. It then builds the geometry, saves it, and removes it again if saving
		/// fails.
		/// </summary>
		protected override bool CreateNewObject()
		{
			if (textBoxNewSettingName.Text != "")
			{
				BlankGeometry bgExist = null;
				if (profileOLV != null && profileOLV.Objects != null)
				{
					foreach (GenericSettingsBasePanel.ProfileItem pi in profileOLV.Objects)
					{
						if (pi == null || pi.ItemObject == null)
							continue;

						bgExist = (pi.ItemObject as BlankGeometry);
						if (bgExist.Name == textBoxNewSettingName.Text)
						{
							LocString strName1 = new LocString("Form_Settings_BlankGeo_CannotCreateGeo", string.Format("Cannot create blank geometry '{0}', the name is already in use.", bgExist.Name));
							strName1.InsertParameter("p1", bgExist.Name);
							LocString strName2 = new LocString("Msg_Title_Error", "Error");
							Globals.ShowMessageBox(strName1.GetString(), strName2.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);

							return false;
						}
					}
				}

				if (comboBoxGeometryTypes.SelectedIndex == -1)
				{
					LocString strName1 = new LocString("Msg_SelectSpecificPlease", "Please select blank geometry type");
					strName1.InsertParameter("p1", MultiLanguageUtil.TranslateStringID("Form_Settings_BlankGeo_type", "blank geometry type"));
					LocString strName2 = new LocString("Msg_Title_Error", "Error");
					Globals.ShowMessageBox(strName1.GetString(), strName2.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);
					return false;
				}

				// Same index-to-enum mapping as in SetSelectedGeometryTypeLayout: combo index 0
				// becomes enum value 1.
				BlankGeometryType bgType = (BlankGeometryType)Enum.ToObject(typeof(BlankGeometryType), comboBoxGeometryTypes.SelectedIndex + 1);

				if (bgType == BlankGeometryType.Extrusion && mTempExtrusionPoly == null)
				{
					LocString strName1 = new LocString("Msg_SelectSpecificPlease", "Please select extrusion curve");
					strName1.InsertParameter("p1", MultiLanguageUtil.TranslateStringID("Form_Settings_BlankGeo_extrCrv", "extrusion curve"));
					LocString strName2 = new LocString("Msg_Title_Error", "Error");
					Globals.ShowMessageBox(strName1.GetString(), strName2.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);
					return false;
				}

				if (bgType == BlankGeometryType.Freeform && mTempFreeformMesh == null)
				{
					LocString strName1 = new LocString("Msg_SelectSpecificPlease", "Please select freeform model");
					strName1.InsertParameter("p1", MultiLanguageUtil.TranslateStringID("Form_Settings_BlankGeo_freeMdl", "freeform model"));
					LocString strName2 = new LocString("Msg_Title_Error", "Error");
					Globals.ShowMessageBox(strName1.GetString(), strName2.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);
					return false;
				}

				BlankGeometry bg = null;
				// Dimensions come straight from the spinners. For example, Box with width 10,
				// depth 20, height 5 calls CreateNewBox(name, 10, 20, 5), and Cylinder passes
				// diameter and width.
				if (bgType == BlankGeometryType.Box)
				{
					bg = blankGeometrySet.CreateNewBox(textBoxNewSettingName.Text, (double)mCustomUpDownWidth.Value, (double)mCustomUpDownDepth.Value, (double)mCustomUpDownHeight.Value);
				}
				else if (bgType == BlankGeometryType.Cylinder)
				{
					bg = blankGeometrySet.CreateNewCylinder(textBoxNewSettingName.Text, (double)mCustomUpDownDiameter.Value, (double)mCustomUpDownWidth.Value);
				}
				else if (bgType == BlankGeometryType.Extrusion)
				{
					// The outline is consumed here: the field is nulled and the text box cleared,
					// so the next create has to load a new curve.
					bg = blankGeometrySet.CreateNewExtrusion(textBoxNewSettingName.Text, mTempExtrusionPoly, (double)mCustomUpDownHeight.Value);
					textBoxExtrFile.Clear();
					mTempExtrusionPoly = null;
				}
				else if (bgType == BlankGeometryType.Disc)
				{
					bg = blankGeometrySet.CreateNewDisc(textBoxNewSettingName.Text, (double)mCustomUpDownDiameter.Value, (double)mCustomUpDownHeight.Value);
				}
				else if (bgType == BlankGeometryType.Freeform)
				{
					bg = blankGeometrySet.CreateNewFreeform(textBoxNewSettingName.Text, mTempFreeformMesh);
					textBoxFreeformFile.Clear();
					mTempFreeformMesh = null;
				}

				if (bg == null)
				{
					Globals.ShowMessageBox(MultiLanguageUtil.TranslateStringID("Form_Settings_BlankGeo_NewObjectError", "No valid geometry type was found during creation process."),
										MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Error);
					return false;
				}
                // All four tolerances are written whatever the type, taken from the spinners as
                // they stand.
                bg.DiameterTolerance = (double)mCustomUpDownDiameterTolerance.Value;
                bg.HeightTolerance = (double)mCustomUpDownHeightTolerance.Value;
                bg.WidthTolerance = (double)mCustomUpDownWidthTolerance.Value;
                bg.DepthTolerance = (double)mCustomUpDownDepthTolerance.Value;
				// Properties edited in the grid lived on the scratch geometry and are copied over
				// here.
				if (mNewGeo != null)
				{
					bg.CommonProperties.Assign(mNewGeo.CommonProperties);
				}

				// The pending attachment passes to the new geometry, and the field is nulled so a
				// later selection change does not clear that mesh.
				if (mTempAttMesh != null)
				{
					bg.Attachment = mTempAttMesh;
					mTempAttMesh = null;
				}

				try
				{
					blankGeometrySet.SaveAll();
				}
				catch (Exception ex)
				{
					Globals.ShowMessageBox(ex.Message,
						MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Error);
					// A failed save leaves the new geometry in the set, so it is removed before
					// the list is rebuilt to keep it from being saved later.
					blankGeometrySet.RemoveBlankGeometry(bg);
					GetProfiles();

					return false;
				}

				// The list is rebuilt first so that the new geometry has a row that SelectItem can
				// select.
				GetProfiles();
				SelectItem(bg);
				return true;
			}

			LocString strN1 = new LocString("Msg_SelectSpecificPlease", "Please select name");
			strN1.InsertParameter("p1", MultiLanguageUtil.TranslateStringID("General_name", "name"));
			LocString strN2 = new LocString("Msg_Title_Error", "Error");
			Globals.ShowMessageBox(strN1.GetString(), strN2.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);
			return false;
		}

		/// <summary>
		/// After the base toggles edit mode, the type combo is disabled, so editing never changes a
		/// geometry's type. Leaving edit mode hides the file boxes; entering it shows the
		/// attachment box, plus the curve or freeform box for those types.
		/// </summary>
		protected override void buttonEdit_Click(object sender, EventArgs e)
		{
			base.buttonEdit_Click(sender, e);

			comboBoxGeometryTypes.Enabled = false;
			if (!mInEditMode)
			{
				textBoxAttFile.Visible = false;
				textBoxExtrFile.Visible = false;
				textBoxFreeformFile.Visible = false;
			}

			if (mEditedObject != null)
			{
				BlankGeometry bg = mEditedObject.ItemObject as BlankGeometry;
				if (bg != null)
				{
					// Remove becomes available only now, and only when a stored attachment exists.
					buttonAttView.Enabled = (bg.Attachment != null && !bg.Attachment.Empty);
					buttonAttRemove.Enabled = (bg.Attachment != null && !bg.Attachment.Empty);

					textBoxAttFile.Visible = true;
					if(bg.Type == BlankGeometryType.Extrusion)
						textBoxExtrFile.Visible = true;
					if (bg.Type == BlankGeometryType.Freeform)
					{
						buttonFreeformView.Enabled = (bg.Mesh != null && !bg.Mesh.Empty);
						textBoxFreeformFile.Visible = true;
					}
				}
			}
		}

		/// <summary>
		/// Applies the name, the shape values for the stored type, the tolerances, attachment and
		/// mesh changes, and commits the property transaction. It then saves. On a failed save it
		/// restores the snapshots taken here and rolls the transaction back.
		/// </summary>
		protected override bool EditSelectedObject()
		{
			if (base.EditSelectedObject() && mEditedObject != null)
			{
				BlankGeometry bg = mEditedObject.ItemObject as BlankGeometry;
				string oldName = bg.Name;
				bg.Name = textBoxNewSettingName.Text;

				// save values in case saving fails
				BlankGeometryType bgType = bg.Type;
				double oldWidth = bg.Width;
				double oldDepth = bg.Depth;
				double oldHeight = bg.Height;
				double oldDiameter = bg.Diameter;
				Polyline2d oldPoly = bg.Poly;

				// Freeform has no branch here; its size fields are not written, and only its mesh
				// can change, further down.
				if (bgType == BlankGeometryType.Box)
				{
					bg.SetBoxParams((double)mCustomUpDownWidth.Value, (double)mCustomUpDownDepth.Value, (double)mCustomUpDownHeight.Value);
				}
				else if (bgType == BlankGeometryType.Cylinder)
				{
					bg.SetCylinderParams((double)mCustomUpDownDiameter.Value, (double)mCustomUpDownWidth.Value);
				}
				else if (bgType == BlankGeometryType.Extrusion)
				{
					// Without a newly picked outline, the stored one is passed again so that only
					// the height changes.
					if (mTempExtrusionPoly != null)
					{
						bg.SetExtrusionParams(mTempExtrusionPoly, (double)mCustomUpDownHeight.Value);
						textBoxExtrFile.Clear();
						mTempExtrusionPoly = null;
					}
					else
					{
						bg.SetExtrusionParams(bg.Poly, (double)mCustomUpDownHeight.Value);
					}
				}
				else if (bgType == BlankGeometryType.Disc)
				{
					bg.SetDiscParams((double)mCustomUpDownDiameter.Value, (double)mCustomUpDownHeight.Value);
				}
                // add tolerance
                double oldDiameterTolerance = bg.DiameterTolerance;
                double oldHeightTolerance = bg.HeightTolerance;
                double oldWidthTolerance = bg.WidthTolerance;
                double oldDepthTolerance = bg.DepthTolerance;
                bg.DiameterTolerance = (double)mCustomUpDownDiameterTolerance.Value;
                bg.HeightTolerance = (double)mCustomUpDownHeightTolerance.Value;
                bg.WidthTolerance = (double)mCustomUpDownWidthTolerance.Value;
                bg.DepthTolerance = (double)mCustomUpDownDepthTolerance.Value;
				Mesh3d oldFreeformMesh = null;
				if (bgType == BlankGeometryType.Freeform)
				{
					oldFreeformMesh = bg.Mesh;
				}

				// This snapshot lets a failed save restore the old attachment, whether it was
				// removed or replaced.
				Mesh3d oldAttachmentMesh = bg.Attachment;
				// A removal request wins: if both flags are set, the pending mesh stays unused.
				if (mRemoveAttMesh)
				{
					if (bg.Attachment != null)
					{
						// Removal detaches the stored mesh rather than clearing it in place.
						bg.Attachment = null;
						mRemoveAttMesh = false;
					}
				}
				else if (mTempAttMesh != null)
				{
					bg.Attachment = mTempAttMesh;
					mTempAttMesh = null;
				}

				if (bg.Type == BlankGeometryType.Freeform)
				{
					// Freeform removal empties the stored mesh in place rather than detaching it.
					if (mRemoveFreeformMesh)
					{
						if (bg.Mesh != null)
						{
							bg.Mesh.Clear();
							mRemoveFreeformMesh = false;
						}
					}
					else if (mTempFreeformMesh != null)
					{
						bg.SetFreeformParams(mTempFreeformMesh);
						mTempFreeformMesh = null;
					}
				}

				// Grid edits are committed before saving so SaveAll writes them; the catch block
				// rolls back that same transaction.
				if(bg.CommonProperties != null)
				{
					bg.CommonProperties.CommitTransaction();
				}

				try
				{
					blankGeometrySet.SaveAll();
				}
				catch (Exception ex)
				{
					Globals.ShowMessageBox(ex.Message,
						MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Error);
					// The restore order mirrors the writes above: name, shape values, attachment,
					// tolerances, then properties.
					bg.Name = oldName;
					if (bgType == BlankGeometryType.Box)
					{
						bg.SetBoxParams(oldWidth, oldDepth, oldHeight);
					}
					else if (bgType == BlankGeometryType.Cylinder)
					{
						bg.SetCylinderParams(oldDiameter, oldWidth);
					}
					else if (bgType == BlankGeometryType.Disc)
					{
						bg.SetDiscParams(oldDiameter, oldHeight);
					}
					else if (bgType == BlankGeometryType.Extrusion)
					{
						bg.SetExtrusionParams(oldPoly, oldHeight);
					}
					else if (bgType == BlankGeometryType.Freeform)
					{
						bg.SetFreeformParams(oldFreeformMesh);
					}
					bg.Attachment = oldAttachmentMesh;
                    bg.DiameterTolerance = oldDiameterTolerance;
                    bg.HeightTolerance = oldHeightTolerance;
                    bg.WidthTolerance = oldWidthTolerance;
                    bg.DepthTolerance = oldDepthTolerance;
					if(bg.CommonProperties != null)
					{
						bg.CommonProperties.RollbackTransaction();
					}

					GetProfiles();
					SelectItem(bg);

					return false;
				}

				GetProfiles();
				SelectItem(bg);

				return true;
			}

			return false;
		}

		/// <summary>
		/// Rolls back uncommitted grid edits on the selected or edited geometry, detaches the
		/// visibility handler and disposes the grid. Grid calls after this are skipped because the
		/// field is null.
		/// </summary>
		public void CloseDown()
		{
			if ((profileOLV != null && profileOLV.SelectedIndices.Count == 1) || mEditedObject != null)
			{
				BlankGeometry bg = null;
				if (profileOLV.SelectedObject != null && profileOLV.SelectedObject is GenericSettingsBasePanel.ProfileItem &&
								(profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject != null)
					bg = (profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject as BlankGeometry;
				else if (mEditedObject != null && mEditedObject.ItemObject != null)
					bg = mEditedObject.ItemObject as BlankGeometry;

				if (bg != null && bg.CommonProperties != null)
				{
					bg.CommonProperties.RollbackTransaction();
				}
			}

			VisibleChanged -= GeometrySettingsPanel_VisibleChanged;

			if (mPropGridPanel != null)
			{
				mPropGridPanel.Dispose();
				mPropGridPanel = null;
			}
		}

		/// <summary>
		/// Opens a property transaction on the geometry being edited so grid changes can be rolled
		/// back. Redraw is locked meanwhile and unlocked in finally, even if an exception occurs.
		/// </summary>
		protected override void StartEdit()
		{
			try
			{
				Globals.LockWindowUpdate(Handle);

				if ((profileOLV != null && profileOLV.SelectedIndices.Count == 1) || mEditedObject != null)
				{
					BlankGeometry bg = null;
					if (profileOLV.SelectedObject != null && profileOLV.SelectedObject is GenericSettingsBasePanel.ProfileItem &&
									(profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject != null)
						bg = (profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject as BlankGeometry;
					else if(mEditedObject != null && mEditedObject.ItemObject != null)
					{
						bg = mEditedObject.ItemObject as BlankGeometry;
					}

					if(bg != null)
					{
						if(bg.CommonProperties != null)
						{
							bg.CommonProperties.StartTransaction();
						}
					}
				}
			}
			finally
			{
				Globals.LockWindowUpdate(IntPtr.Zero);
			}
		}

		/// <summary>
		/// Rolls back the property transaction on the edited geometry, resumes content layout and
		/// rereads the details.
		/// </summary>
		protected override void EndEdit()
		{
			try
			{
				Globals.LockWindowUpdate(Handle);

				if ((profileOLV != null && profileOLV.SelectedIndices.Count == 1) || mEditedObject != null)
				{
					BlankGeometry bg = null;
					if (profileOLV.SelectedObject != null && profileOLV.SelectedObject is GenericSettingsBasePanel.ProfileItem &&
									(profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject != null)
						bg = (profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject as BlankGeometry;
					else if(mEditedObject != null && mEditedObject.ItemObject != null)
					{
						bg = mEditedObject.ItemObject as BlankGeometry;
					}

					if(bg != null)
					{
						if(bg.CommonProperties != null)
						{
							bg.CommonProperties.RollbackTransaction();
						}
					}
				}

				CustomTableLayoutPanelContent.ResumeLayoutMode();

				PerformLayout();

				// Shrinking and restoring the width by one pixel raises two resizes, making every
				// docked child lay out again at the same size.
				Width -= 1;
				Width += 1;

				SetSelectedObjectData();
			}
			finally
			{
				Globals.LockWindowUpdate(IntPtr.Zero);
			}
		}


		/// <summary>
		/// After a create the details are reread so the controls match the stored geometry.
		/// </summary>
		protected override void Post_CreateNewObject()
		{
			SetSelectedObjectData();
		}

		protected override void Post_EditSelectedObject()
		{
			SetSelectedObjectData();
		}

		/// <summary>
		/// Builds a copy from the current spinner values (which show the source's values unless
		/// changed), the type in the combo, and the source's outline or mesh. Tolerances and common
		/// properties are taken from the source geometry, not from the spinners.
		/// </summary>
		protected override bool CopySelectedObject(string copyName)
		{
			if (profileOLV != null && profileOLV.SelectedIndices.Count == 1)
			{
				BlankGeometryType bgType = (BlankGeometryType)Enum.ToObject(typeof(BlankGeometryType), comboBoxGeometryTypes.SelectedIndex + 1);

				BlankGeometry bgSel = null;
				if (profileOLV.SelectedObject != null && profileOLV.SelectedObject is GenericSettingsBasePanel.ProfileItem &&
								(profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject != null)
					bgSel = (profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject as BlankGeometry;

				if (bgSel == null)
					return false;

				BlankGeometry bg = null;

				if (bgType == BlankGeometryType.Box)
				{
					bg = blankGeometrySet.CreateNewBox(copyName, (double)mCustomUpDownWidth.Value, (double)mCustomUpDownDepth.Value, (double)mCustomUpDownHeight.Value);
				}
				else if (bgType == BlankGeometryType.Cylinder)
				{
					bg = blankGeometrySet.CreateNewCylinder(copyName, (double)mCustomUpDownDiameter.Value, (double)mCustomUpDownWidth.Value);
				}
				else if (bgType == BlankGeometryType.Disc)
				{
					bg = blankGeometrySet.CreateNewDisc(copyName, (double)mCustomUpDownDiameter.Value, (double)mCustomUpDownHeight.Value);
				}
				else if (bgType == BlankGeometryType.Extrusion)
				{
					bg = blankGeometrySet.CreateNewExtrusion(copyName, bgSel.Poly, (double)mCustomUpDownHeight.Value);
				}
				else if (bgType == BlankGeometryType.Freeform)
				{
					bg = blankGeometrySet.CreateNewFreeform(copyName, bgSel.Mesh);
				}

				if (bg == null)
				{
					Globals.ShowMessageBox(MultiLanguageUtil.TranslateStringID("Form_Settings_BlankGeo_NewObjectError", "No valid geometry type was found during creation process."),
										MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Error);
					GetProfiles();
					return false;
				}

				// The source attachment is assigned only when it holds data; otherwise the copy
				// has none.
				if (bgSel != null && bgSel.Attachment != null && !bgSel.Attachment.Empty)
				{
					bg.Attachment = bgSel.Attachment;
				}

				bg.DiameterTolerance = bgSel.DiameterTolerance;
				bg.HeightTolerance = bgSel.HeightTolerance;
				bg.WidthTolerance = bgSel.WidthTolerance;
				bg.DepthTolerance = bgSel.DepthTolerance;

				if (bgSel.CommonProperties != null)
				{
					bg.CommonProperties.Assign(bgSel.CommonProperties);
				}

				try
				{
					blankGeometrySet.SaveAll();
				}
				catch (Exception ex)
				{
					Globals.ShowMessageBox(ex.Message,
						MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Error);
					// As in CreateNewObject, a copy that fails to save is taken out of the set
					// before the list is rebuilt.
					blankGeometrySet.RemoveBlankGeometry(bg);
					GetProfiles();

					return false;
				}

				GetProfiles();
				SelectItem(bg);
				return true;
			}

			return false;
		}

		/// <summary>
		/// The single-delete prompt names the geometry through parameter p1.
		/// </summary>
		protected override void DeleteGetWarningMessagesSingle(ref LocString locStrMsg, object obj)
		{
			BlankGeometry bg = obj as BlankGeometry;
			if (bg != null)
			{
				locStrMsg = new LocString("Form_Settings_BlankGeo_DeleteGeometry", string.Format("Delete the blank geometry {0} ?", bg.Name));
				locStrMsg.InsertParameter("p1", bg.Name);
			}
		}

		protected override void DeleteGetWarningMessagesMultiple(ref LocString locStrMsg)
		{
			locStrMsg = new LocString("Form_Settings_BlankGeo_DeleteGeometries", "Delete all selected blank geometries?");
		}

		/// <summary>
		/// Refuses deletion while any blank type refers to this geometry (compared with ==) and
		/// names that type in the error. Otherwise the geometry is only removed from the set;
		/// DeleteSaveToDatabase writes the change.
		/// </summary>
		protected override bool DeleteSingleObject(object obj)
		{
			BlankGeometry bg = obj as BlankGeometry;
			if (bg != null && blankGeometrySet != null)
			{
				BlankTypeSet bts = new BlankTypeSet();
				if (bts != null && mModel != null)
				{
					BlankType[] btArray = bts.GetAll(mModel);
					if (btArray != null && btArray.Length > 0)
					{
						foreach (BlankType bt in btArray)
						{
							if (bt.Geom == bg)
							{
								LocString locStrMsg = new LocString("Form_Settings_Material_DeleteGeometry_Cannot", string.Format("The geometry cannot be deleted! It is connected to the blank type {0}.", bt.Name));
								locStrMsg.InsertParameter("p1", bt.Name);
								LocString locStrTitle = new LocString("Msg_Title_Error", "Error");
								Globals.ShowMessageBox(locStrMsg.GetString(), locStrTitle.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);
								return false;
							}
						}
					}
				}

				blankGeometrySet.RemoveBlankGeometry(bg);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Persists every removal made by DeleteSingleObject in one SaveAll call.
		/// </summary>
		protected override void DeleteSaveToDatabase()
		{
			if (blankGeometrySet != null)
				blankGeometrySet.SaveAll();
		}

		protected override void DeleteDoneUpdateList()
		{
			GetProfiles();
		}
		/// <summary>
		/// Puts a geometry back into the set; it only reaches storage with the next SaveAll.
		/// </summary>
		protected override void DeleteAddToDatabase(object obj)
		{
			BlankGeometry bg = obj as BlankGeometry;
			if (bg != null && blankGeometrySet != null)
				blankGeometrySet.AddBlankGeometry(bg);
		}

		#endregion

		#region Button Click

		/// <summary>
		/// Loads the first polyline in a curve file and projects it to 2D as the pending extrusion
		/// outline. The old outline and file text are cleared first, so a failed load leaves
		/// nothing pending and an empty text box.
		/// </summary>
		private void buttonExtFile_Click(object sender, EventArgs e)
		{
			if (profileOLV.SelectedIndices.Count == 1 || mInNewMode)
			{
				using (OpenFileDialog openFileDialog = new OpenFileDialog())
				{
					openFileDialog.Filter = "Curve files (*.omx)|*.omx";
					openFileDialog.FilterIndex = 1;
					openFileDialog.RestoreDirectory = true;
					openFileDialog.Multiselect = false;
					if (DialogUtil.ShowModalDialog(openFileDialog, this) == DialogResult.OK)
					{
						if (mTempExtrusionPoly != null)
						{
							mTempExtrusionPoly = null;
						}

						textBoxExtrFile.Text = "";
						Polyline3d poly = PolylineLoader.LoadFirst(openFileDialog.FileName, 0.01);

						if (poly == null)
							return;

						mTempExtrusionPoly = poly.GetProjected();

						if (mTempExtrusionPoly == null)
							return;

						textBoxExtrFile.Text = openFileDialog.FileName;
					}
				}
			}
		}

		/// <summary>
		/// Checks that the file is a valid freeform model before loading it. An exception during
		/// the check is shown and counts as invalid, so the invalid-model message follows it.
		/// </summary>
		private void buttonFreeformFile_Click(object sender, EventArgs e)
		{
			if (profileOLV.SelectedIndices.Count == 1 || mInNewMode)
			{
				BlankGeometryType bgType = (BlankGeometryType)Enum.ToObject(typeof(BlankGeometryType), comboBoxGeometryTypes.SelectedIndex + 1);
				using (OpenFileDialog openFileDialog = new OpenFileDialog())
				{
					openFileDialog.Filter = Globals.ModelFilter();
					openFileDialog.FilterIndex = 1;
					openFileDialog.RestoreDirectory = true;
					openFileDialog.Multiselect = false;
					if (DialogUtil.ShowModalDialog(openFileDialog, this) == DialogResult.OK)
					{
						// check freeform model
						bool isValid = false;
						try
						{
							isValid = BlankGeometry.IsAValidFreeformFile(openFileDialog.FileName);
						}
						catch (Exception exc)
						{
							MessageBox.Show(this, exc.Message, "hyperDENT", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}

						if (!isValid)
						{
							buttonFreeformView.Enabled = false;
							Globals.ShowMessageBox(MultiLanguageUtil.TranslateStringID("Form_Settings_BlankGeo_FreeMdl_NotValid", "Not a valid freeform model"),
												MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Error);
							return;
						}

						// The previous pending mesh is emptied and dropped before the new one is
						// loaded.
						if (mTempFreeformMesh != null)
						{
							mTempFreeformMesh.Clear();
							mTempFreeformMesh = null;
							if (mInNewMode)
								textBoxFreeformFile.Clear();
						}

						mTempFreeformMesh = MeshLoader.Load(openFileDialog.FileName, 0.01);
						textBoxFreeformFile.Text = openFileDialog.FileName;
						buttonFreeformView.Enabled = true;
					}
				}
			}
		}

		/// <summary>
		/// Both branches load the pending attachment the same way. The first runs with exactly one
		/// item selected, the second in new mode without a single selection. Loading enables view
		/// and remove for the pending mesh.
		/// </summary>
		private void buttonAttFile_Click(object sender, EventArgs e)
		{
			if (profileOLV.SelectedIndices.Count == 1)
			{
				BlankGeometryType bgType = (BlankGeometryType)Enum.ToObject(typeof(BlankGeometryType), comboBoxGeometryTypes.SelectedIndex + 1);
				using (OpenFileDialog openFileDialog = new OpenFileDialog())
				{
					openFileDialog.Filter = Globals.ModelFilter();
					openFileDialog.FilterIndex = 1;
					openFileDialog.RestoreDirectory = true;
					openFileDialog.Multiselect = false;
					if (DialogUtil.ShowModalDialog(openFileDialog, this) == DialogResult.OK)
					{
						if (mTempAttMesh != null)
						{
							mTempAttMesh.Clear();
							mTempAttMesh = null;
							if (mInNewMode)
								textBoxAttFile.Clear();
						}

						mTempAttMesh = MeshLoader.Load(openFileDialog.FileName, 0.01);
						textBoxAttFile.Text = openFileDialog.FileName;
						buttonAttView.Enabled = true;
						buttonAttRemove.Enabled = true;
					}
				}
			}
			else if (mInNewMode)
			{
				BlankGeometryType bgType = (BlankGeometryType)Enum.ToObject(typeof(BlankGeometryType), comboBoxGeometryTypes.SelectedIndex + 1);
				using (OpenFileDialog openFileDialog = new OpenFileDialog())
				{
					openFileDialog.Filter = Globals.ModelFilter();
					openFileDialog.FilterIndex = 1;
					openFileDialog.RestoreDirectory = true;
					openFileDialog.Multiselect = false;
					if (DialogUtil.ShowModalDialog(openFileDialog, this) == DialogResult.OK)
					{
						if (mTempAttMesh != null)
						{
							mTempAttMesh.Clear();
							mTempAttMesh = null;
							if (mInNewMode)
								textBoxAttFile.Clear();
						}

						mTempAttMesh = MeshLoader.Load(openFileDialog.FileName, 0.01);
						textBoxAttFile.Text = openFileDialog.FileName;
						buttonAttView.Enabled = true;
						buttonAttRemove.Enabled = true;
					}
				}
			}
		}

		/// <summary>
		/// In new or edit mode, a pending freeform mesh is shown first. Otherwise the selected
		/// geometry's stored mesh is shown, and nothing happens if there is none.
		/// </summary>
		private void buttonFreeformView_Click(object sender, EventArgs e)
		{
			if (mInNewMode || mInEditMode)
			{
				if (mTempFreeformMesh != null)
				{
					using (ModelViewDialog modelViewForm = new ModelViewDialog(mTempFreeformMesh, true, true))
					{
						using (Globals.SetFormIcon(modelViewForm, "ZoomAll.bmp"))
						{
							DialogUtil.ShowModalDialog(modelViewForm, this);
						}
					}
					return;
				}
			}

			// Returns unless exactly one item is selected and an object is present.
			if ((profileOLV != null && profileOLV.SelectedIndices.Count != 1) || profileOLV.SelectedObject == null)
				return;

			BlankGeometry bg = null;
			if (profileOLV.SelectedObject != null && profileOLV.SelectedObject is GenericSettingsBasePanel.ProfileItem &&
									(profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject != null)
				bg = (profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject as BlankGeometry;

			if (bg == null || bg.Mesh == null || bg.Mesh.Empty)
				return;

			using (ModelViewDialog modelViewForm = new ModelViewDialog(bg.Mesh, true, true))
			{
				using (Globals.SetFormIcon(modelViewForm, "ZoomAll.bmp"))
				{
					DialogUtil.ShowModalDialog(modelViewForm, this);
				}
			}
		}

		/// <summary>
		/// Same order as the freeform view: the pending attachment first, then the stored one.
		/// </summary>
		private void buttonAttView_Click(object sender, EventArgs e)
		{
			if (mInNewMode || mInEditMode)
			{
				if (mTempAttMesh != null)
				{
					using (ModelViewDialog modelViewForm = new ModelViewDialog(mTempAttMesh, true, true))
					{
						using (Globals.SetFormIcon(modelViewForm, "ZoomAll.bmp"))
						{
							DialogUtil.ShowModalDialog(modelViewForm, this);
						}
					}
					return;
				}
			}

			if ((profileOLV != null && profileOLV.SelectedIndices.Count != 1) || profileOLV.SelectedObject == null)
				return;

			BlankGeometry bg = null;
			if (profileOLV.SelectedObject != null && profileOLV.SelectedObject is GenericSettingsBasePanel.ProfileItem &&
									(profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject != null)
				bg = (profileOLV.SelectedObject as GenericSettingsBasePanel.ProfileItem).ItemObject as BlankGeometry;

			if (bg == null || bg.Attachment == null || bg.Attachment.Empty)
				return;

			using (ModelViewDialog modelViewForm = new ModelViewDialog(bg.Attachment, true, true))
			{
				using (Globals.SetFormIcon(modelViewForm, "ZoomAll.bmp"))
				{
					DialogUtil.ShowModalDialog(modelViewForm, this);
				}
			}
		}

		/// <summary>
		/// Only records the request and drops any pending mesh; the stored attachment is detached
		/// later in EditSelectedObject. In new mode, the created geometry then gets no attachment.
		/// </summary>
		private void buttonAttRemove_Click(object sender, EventArgs e)
		{
			if (mInNewMode || mInEditMode)
			{
				mTempAttMesh = null;
				mRemoveAttMesh = true;

				buttonAttView.Enabled = false;
				buttonAttRemove.Enabled = false;

				textBoxAttFile.Clear();
			}
		}

		#endregion

		#region Export

		/// <summary>
		/// Exports only BlankGeometry objects; anything else, or a missing exporter, is ignored.
		/// </summary>
		protected override void Export(HDDBExport hddbExport, object obj)
		{
			if (hddbExport == null || obj == null || !(obj is BlankGeometry))
				return;

			hddbExport.ExportObject(obj as BlankGeometry);
		}

		#endregion

		#region textboxes

		/// <summary>
		/// Moves the caret to the end so a long read-only path shows its file name. For text of
		/// length 40, the selection becomes character 39 and then collapses to length 0, which
		/// scrolls the box to the end.
		/// </summary>
		private void textBox_TextChanged(object sender, EventArgs e)
		{
			TextBox txtbox = sender as TextBox;
			if (txtbox != null && txtbox.Text.Length > 0)
			{
				txtbox.SelectionStart = txtbox.Text.Length - 1;
				txtbox.SelectionLength = 1;
				txtbox.SelectionLength = 0;
			}
		}


		/// <summary>
		/// The tooltip shows the full text, which may be cut off in the box. The previous tooltip
		/// is disposed first so instances do not pile up.
		/// </summary>
		private void textBox_MouseEnter(object sender, EventArgs e)
		{
			TextBox txtbox = sender as TextBox;
			if (txtbox != null && txtbox.Text.Length > 0)
			{
				if (toolTipTextbox != null)
				{
					toolTipTextbox.RemoveAll();
					toolTipTextbox.Dispose();
					toolTipTextbox = null;
				}
				toolTipTextbox = ControlUtil.CreateCommonToolTip();
				toolTipTextbox.SetToolTip(txtbox, txtbox.Text);
			}
		}

		#endregion

		#region Dispose, Inizialize Controls

		/// <summary>
		/// Both tooltips are cleared and disposed along with the components before the base
		/// disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
				if (mToolTip != null)
				{
					mToolTip.RemoveAll();
					mToolTip.Dispose();
				}
				if (toolTipTextbox != null)
				{
					toolTipTextbox.RemoveAll();
					toolTipTextbox.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Designer layout. The data table has 9 rows: 8 absolute rows that ShowGeometryDataRow
		/// resizes, and a final percent row for the property grid. InitalizeControls is called
		/// before ResumeLayout, so the grid is in place when layout resumes.
		/// </summary>
		private void InitializeComponent()
		{
            this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
            this.groupBoxData = new System.Windows.Forms.GroupBox();
            this.CustomTableLayoutPanelData = new valneVex.Components.CustomTableLayoutPanel();
            this.labelType = new System.Windows.Forms.Label();
            this.comboBoxGeometryTypes = new System.Windows.Forms.ComboBox();
            this.labelDiameter = new System.Windows.Forms.Label();
            this.labelmm = new System.Windows.Forms.Label();
            this.labelFreeform = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelFreeform = new valneVex.Components.CustomTableLayoutPanel();
            this.textBoxFreeformFile = new valneVex.Components.CustomTextBox();
            this.buttonFreeformView = new System.Windows.Forms.Button();
            this.buttonFreeformFile = new System.Windows.Forms.Button();
            this.buttonAttFile = new System.Windows.Forms.Button();
            this.buttonExtFile = new System.Windows.Forms.Button();
            this.labelExtrFile = new System.Windows.Forms.Label();
            this.labelAttFile = new System.Windows.Forms.Label();
            this.textBoxExtrFile = new valneVex.Components.CustomTextBox();
            this.CustomTableLayoutPanelAtt = new valneVex.Components.CustomTableLayoutPanel();
            this.buttonAttView = new System.Windows.Forms.Button();
            this.textBoxAttFile = new valneVex.Components.CustomTextBox();
            this.buttonAttRemove = new System.Windows.Forms.Button();
            this.CustomTableLayoutPanelDiameter = new valneVex.Components.CustomTableLayoutPanel();
            this.labelDiameterTolerance = new System.Windows.Forms.Label();
            this.labelHeight = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelHeight = new valneVex.Components.CustomTableLayoutPanel();
            this.labelHeightTolerance = new System.Windows.Forms.Label();
            this.labelmm2 = new System.Windows.Forms.Label();
            this.labelWidth = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelWidth = new valneVex.Components.CustomTableLayoutPanel();
            this.labelWidthTolerance = new System.Windows.Forms.Label();
            this.labelDepth = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelDepth = new valneVex.Components.CustomTableLayoutPanel();
            this.labelDepthTolerance = new System.Windows.Forms.Label();
            this.labelmm3 = new System.Windows.Forms.Label();
            this.labelmm4 = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.panelContent.SuspendLayout();
            this.CustomTableLayoutPanelContent.SuspendLayout();
            this.groupBoxData.SuspendLayout();
            this.CustomTableLayoutPanelData.SuspendLayout();
            this.CustomTableLayoutPanelAtt.SuspendLayout();
            this.CustomTableLayoutPanelDiameter.SuspendLayout();
            this.CustomTableLayoutPanelHeight.SuspendLayout();
            this.CustomTableLayoutPanelWidth.SuspendLayout();
            this.CustomTableLayoutPanelDepth.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.CustomTableLayoutPanelContent);
            this.panelContent.Size = new System.Drawing.Size(500, 334);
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
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 312F));
            this.CustomTableLayoutPanelContent.Size = new System.Drawing.Size(500, 334);
            this.CustomTableLayoutPanelContent.TabIndex = 3;
            // 
            // groupBoxData
            // 
            this.groupBoxData.Controls.Add(this.CustomTableLayoutPanelData);
            this.groupBoxData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxData.Location = new System.Drawing.Point(4, 4);
            this.groupBoxData.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxData.Name = "groupBoxData";
            this.groupBoxData.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxData.Size = new System.Drawing.Size(492, 326);
            this.groupBoxData.TabIndex = 2;
            this.groupBoxData.TabStop = false;
            this.groupBoxData.Tag = "General_Data";
            this.groupBoxData.Text = "Data";
            // 
            // CustomTableLayoutPanelData
            // 
            this.CustomTableLayoutPanelData.ColumnCount = 3;
            this.CustomTableLayoutPanelData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, Globals.OperationPanelLabelColumnWidth));
            this.CustomTableLayoutPanelData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, Globals.OperationPanelUnitColumnWidth));
            this.CustomTableLayoutPanelData.Controls.Add(this.labelType, 0, 0);
            this.CustomTableLayoutPanelData.Controls.Add(this.comboBoxGeometryTypes, 1, 0);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelFreeform, 0, 1);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelFreeform, 1, 1);
            this.CustomTableLayoutPanelData.Controls.Add(this.buttonFreeformFile, 2, 1);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelDiameter, 0, 2);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelDiameter, 1, 2);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelmm, 2, 2);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelHeight, 0, 3);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelHeight, 1, 3);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelmm2, 2, 3);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelWidth, 0, 4);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelWidth, 1, 4);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelmm3, 2, 4);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelDepth, 0, 5);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelDepth, 1, 5);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelmm4, 2, 5);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelExtrFile, 0, 6);
            this.CustomTableLayoutPanelData.Controls.Add(this.textBoxExtrFile, 1, 6);
            this.CustomTableLayoutPanelData.Controls.Add(this.buttonExtFile, 2, 6);
            this.CustomTableLayoutPanelData.Controls.Add(this.labelAttFile, 0, 7);
            this.CustomTableLayoutPanelData.Controls.Add(this.CustomTableLayoutPanelAtt, 1, 7);
            this.CustomTableLayoutPanelData.Controls.Add(this.buttonAttFile, 2, 7);
            this.CustomTableLayoutPanelData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelData.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.CustomTableLayoutPanelData.Name = "CustomTableLayoutPanelData";
            this.CustomTableLayoutPanelData.RowCount = 9;
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelData.TabIndex = 0;
            // 
            // labelType
            // 
            this.labelType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelType.AutoSize = true;
            this.labelType.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
        ((byte)(0)));
            this.labelType.Location = new System.Drawing.Point(4, 8);
            this.labelType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(156, 13);
            this.labelType.TabIndex = 0;
            this.labelType.Tag = "General_Type";
            this.labelType.Text = "Type";
            // 
            // comboBoxGeometryTypes
            // 
            this.comboBoxGeometryTypes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.CustomTableLayoutPanelData.SetColumnSpan(this.comboBoxGeometryTypes, 2);
            this.comboBoxGeometryTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGeometryTypes.FormattingEnabled = true;
            this.comboBoxGeometryTypes.Location = new System.Drawing.Point(168, 4);
            this.comboBoxGeometryTypes.Margin = new System.Windows.Forms.Padding(4);
            this.comboBoxGeometryTypes.Name = "comboBoxGeometryTypes";
            this.comboBoxGeometryTypes.Size = new System.Drawing.Size(312, 23);
            this.comboBoxGeometryTypes.TabIndex = 1;
            this.comboBoxGeometryTypes.SelectedIndexChanged += new System.EventHandler(this.comboBoxGeometryTypes_SelectedIndexChanged);
            // 
            // labelDiameter
            // 
            this.labelDiameter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDiameter.AutoSize = true;
            this.labelDiameter.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
        ((byte)(0)));
            this.labelDiameter.Location = new System.Drawing.Point(4, 37);
            this.labelDiameter.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelDiameter.Name = "labelDiameter";
            this.labelDiameter.Size = new System.Drawing.Size(156, 13);
            this.labelDiameter.TabIndex = 2;
            this.labelDiameter.Tag = "Math_Diameter";
            this.labelDiameter.Text = "Diameter";
            // 
            // labelmm
            // 
            this.labelmm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelmm.AutoSize = true;
            this.labelmm.Location = new System.Drawing.Point(442, 36);
            this.labelmm.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelmm.Name = "labelmm";
            this.labelmm.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelmm.Size = new System.Drawing.Size(38, 15);
            this.labelmm.TabIndex = 4;
            this.labelmm.Tag = "Math_Millimeter_Short";
            this.labelmm.Text = "mm";
            this.labelmm.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonFreeformFile
            // 
            this.buttonFreeformFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonFreeformFile.Margin = new System.Windows.Forms.Padding(2);
            this.buttonFreeformFile.Name = "buttonFreeformFile";
            this.buttonFreeformFile.TabIndex = 16;
            this.buttonFreeformFile.Text = "...";
            this.buttonFreeformFile.UseVisualStyleBackColor = true;
            this.buttonFreeformFile.Click += new System.EventHandler(this.buttonFreeformFile_Click);
            // 
            // buttonAttFile
            // 
            this.buttonAttFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonAttFile.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAttFile.Name = "buttonAttFile";
            this.buttonAttFile.TabIndex = 16;
            this.buttonAttFile.Text = "...";
            this.buttonAttFile.UseVisualStyleBackColor = true;
            this.buttonAttFile.Click += new System.EventHandler(this.buttonAttFile_Click);
            // 
            // buttonExtFile
            // 
            this.buttonExtFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonExtFile.Margin = new System.Windows.Forms.Padding(2);
            this.buttonExtFile.Name = "buttonExtFile";
            this.buttonExtFile.TabIndex = 21;
            this.buttonExtFile.Text = "...";
            this.buttonExtFile.UseVisualStyleBackColor = true;
            this.buttonExtFile.Click += new System.EventHandler(this.buttonExtFile_Click);
            // 
            // labelExtrFile
            // 
            this.labelExtrFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelExtrFile.AutoSize = true;
            this.labelExtrFile.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
        ((byte)(0)));
            this.labelExtrFile.Location = new System.Drawing.Point(4, 153);
            this.labelExtrFile.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelExtrFile.Name = "labelExtrFile";
            this.labelExtrFile.Size = new System.Drawing.Size(156, 13);
            this.labelExtrFile.TabIndex = 17;
            this.labelExtrFile.Tag = "Form_Settings_BlankGeo_ExtrCrv";
            this.labelExtrFile.Text = "Extrusion curve";
            // 
            // labelFreeform
            // 
            this.labelFreeform.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelFreeform.AutoSize = true;
            this.labelFreeform.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
        ((byte)(0)));
            this.labelFreeform.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelFreeform.Name = "labelFreeform";
            this.labelFreeform.TabIndex = 19;
            this.labelFreeform.Tag = "Form_Settings_BlankGeo_FreeMdl";
            this.labelFreeform.Text = "Freeform model";
            // 
            // labelAttFile
            // 
            this.labelAttFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelAttFile.AutoSize = true;
            this.labelAttFile.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
        ((byte)(0)));
            this.labelAttFile.Location = new System.Drawing.Point(4, 182);
            this.labelAttFile.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelAttFile.Name = "labelAttFile";
            this.labelAttFile.Size = new System.Drawing.Size(156, 13);
            this.labelAttFile.TabIndex = 19;
            this.labelAttFile.Tag = "Form_Settings_BlankGeo_AttMdl";
            this.labelAttFile.Text = "Attachment model";
            // 
            // textBoxExtrFile
            // 
            this.textBoxExtrFile.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxExtrFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxExtrFile.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxExtrFile.Name = "textBoxExtrFile";
            this.textBoxExtrFile.ReadOnly = true;
            this.textBoxExtrFile.TabIndex = 20;
            this.textBoxExtrFile.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxExtrFile.MouseEnter += new System.EventHandler(this.textBox_MouseEnter);
            // 
            // CustomTableLayoutPanelFreeform
            // 
            this.CustomTableLayoutPanelFreeform.ColumnCount = 2;
            this.CustomTableLayoutPanelFreeform.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelFreeform.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, Globals.OperationPanelUnitColumnWidth));
            this.CustomTableLayoutPanelFreeform.Controls.Add(this.textBoxFreeformFile, 0, 0);
            this.CustomTableLayoutPanelFreeform.Controls.Add(this.buttonFreeformView, 1, 0);
            this.CustomTableLayoutPanelFreeform.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelFreeform.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.CustomTableLayoutPanelFreeform.Name = "CustomTableLayoutPanelFreeform";
            this.CustomTableLayoutPanelFreeform.RowCount = 1;
            this.CustomTableLayoutPanelFreeform.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // textBoxFreeformFile
            // 
            this.textBoxFreeformFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFreeformFile.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxFreeformFile.Name = "textBoxFreeformFile";
            this.textBoxFreeformFile.ReadOnly = true;
            this.textBoxFreeformFile.TabIndex = 1;
            this.textBoxFreeformFile.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxFreeformFile.MouseEnter += new System.EventHandler(this.textBox_MouseEnter);
            // 
            // buttonFreeformView
            // 
            this.buttonFreeformView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonFreeformView.Margin = new System.Windows.Forms.Padding(2);
            this.buttonFreeformView.Name = "buttonAttView";
            this.buttonFreeformView.TabIndex = 0;
            this.buttonFreeformView.UseVisualStyleBackColor = true;
            this.buttonFreeformView.Click += new System.EventHandler(this.buttonFreeformView_Click);
            // 
            // CustomTableLayoutPanelAtt
            // 
            this.CustomTableLayoutPanelAtt.ColumnCount = 3;
            this.CustomTableLayoutPanelAtt.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelAtt.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, Globals.OperationPanelUnitColumnWidth));
            this.CustomTableLayoutPanelAtt.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, Globals.OperationPanelUnitColumnWidth));
            this.CustomTableLayoutPanelAtt.Controls.Add(this.textBoxAttFile, 0, 0);
            this.CustomTableLayoutPanelAtt.Controls.Add(this.buttonAttRemove, 1, 0);
            this.CustomTableLayoutPanelAtt.Controls.Add(this.buttonAttView, 2, 0);
            this.CustomTableLayoutPanelAtt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelAtt.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.CustomTableLayoutPanelAtt.Name = "CustomTableLayoutPanelAtt";
            this.CustomTableLayoutPanelAtt.RowCount = 1;
            this.CustomTableLayoutPanelAtt.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelAtt.TabIndex = 22;
            // 
            // buttonAttView
            // 
            this.buttonAttView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonAttView.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAttView.Name = "buttonAttView";
            this.buttonAttView.TabIndex = 0;
            this.buttonAttView.UseVisualStyleBackColor = true;
            this.buttonAttView.Click += new System.EventHandler(this.buttonAttView_Click);
            // 
            // textBoxAttFile
            // 
            this.textBoxAttFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAttFile.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxAttFile.Name = "textBoxAttFile";
            this.textBoxAttFile.ReadOnly = true;
            this.textBoxAttFile.TabIndex = 1;
            this.textBoxAttFile.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxAttFile.MouseEnter += new System.EventHandler(this.textBox_MouseEnter);
            // 
            // buttonAttRemove
            // 
            this.buttonAttRemove.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonAttRemove.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAttRemove.Name = "buttonAttRemove";
            this.buttonAttRemove.TabIndex = 2;
            this.buttonAttRemove.UseVisualStyleBackColor = true;
            this.buttonAttRemove.Click += new System.EventHandler(this.buttonAttRemove_Click);
            // 
            // CustomTableLayoutPanelDiameter
            // 
            this.CustomTableLayoutPanelDiameter.AutoSize = true;
            this.CustomTableLayoutPanelDiameter.ColumnCount = 3;
            this.CustomTableLayoutPanelDiameter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelDiameter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, Globals.OperationPanelUnitColumnWidth));
            this.CustomTableLayoutPanelDiameter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelDiameter.Controls.Add(this.labelDiameterTolerance, 1, 0);
            this.CustomTableLayoutPanelDiameter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelDiameter.Location = new System.Drawing.Point(164, 29);
            this.CustomTableLayoutPanelDiameter.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.CustomTableLayoutPanelDiameter.Name = "CustomTableLayoutPanelDiameter";
            this.CustomTableLayoutPanelDiameter.RowCount = 1;
            this.CustomTableLayoutPanelDiameter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelDiameter.Size = new System.Drawing.Size(274, 29);
            this.CustomTableLayoutPanelDiameter.TabIndex = 27;
            // 
            // labelDiameterTolerance
            // 
            this.labelDiameterTolerance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDiameterTolerance.AutoSize = true;
            this.labelDiameterTolerance.Location = new System.Drawing.Point(148, 7);
            this.labelDiameterTolerance.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.labelDiameterTolerance.Name = "labelDiameterTolerance";
            this.labelDiameterTolerance.Size = new System.Drawing.Size(32, 15);
            this.labelDiameterTolerance.TabIndex = 0;
            this.labelDiameterTolerance.Tag = "Math_Tolerance";
            this.labelDiameterTolerance.Text = "+/-";
            this.labelDiameterTolerance.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelHeight
            // 
            this.labelHeight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHeight.AutoSize = true;
            this.labelHeight.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
        ((byte)(0)));
            this.labelHeight.Location = new System.Drawing.Point(4, 66);
            this.labelHeight.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelHeight.Name = "labelHeight";
            this.labelHeight.Size = new System.Drawing.Size(156, 13);
            this.labelHeight.TabIndex = 5;
            this.labelHeight.Tag = "Math_Height";
            this.labelHeight.Text = "Height";
            // 
            // CustomTableLayoutPanelHeight
            // 
            this.CustomTableLayoutPanelHeight.AutoSize = true;
            this.CustomTableLayoutPanelHeight.ColumnCount = 3;
            this.CustomTableLayoutPanelHeight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelHeight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, Globals.OperationPanelUnitColumnWidth));
            this.CustomTableLayoutPanelHeight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelHeight.Controls.Add(this.labelHeightTolerance, 1, 0);
            this.CustomTableLayoutPanelHeight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelHeight.Location = new System.Drawing.Point(164, 58);
            this.CustomTableLayoutPanelHeight.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.CustomTableLayoutPanelHeight.Name = "CustomTableLayoutPanelHeight";
            this.CustomTableLayoutPanelHeight.RowCount = 1;
            this.CustomTableLayoutPanelHeight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelHeight.Size = new System.Drawing.Size(274, 29);
            this.CustomTableLayoutPanelHeight.TabIndex = 28;
            // 
            // labelHeightTolerance
            // 
            this.labelHeightTolerance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHeightTolerance.AutoSize = true;
            this.labelHeightTolerance.Location = new System.Drawing.Point(148, 7);
            this.labelHeightTolerance.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.labelHeightTolerance.Name = "labelHeightTolerance";
            this.labelHeightTolerance.Size = new System.Drawing.Size(32, 15);
            this.labelHeightTolerance.TabIndex = 0;
            this.labelHeightTolerance.Tag = "Math_Tolerance";
            this.labelHeightTolerance.Text = "+/-";
            this.labelHeightTolerance.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelmm2
            // 
            this.labelmm2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelmm2.AutoSize = true;
            this.labelmm2.Location = new System.Drawing.Point(442, 65);
            this.labelmm2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelmm2.Name = "labelmm2";
            this.labelmm2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelmm2.Size = new System.Drawing.Size(38, 15);
            this.labelmm2.TabIndex = 7;
            this.labelmm2.Tag = "Math_Millimeter_Short";
            this.labelmm2.Text = "mm";
            this.labelmm2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelWidth
            // 
            this.labelWidth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelWidth.AutoSize = true;
            this.labelWidth.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
        ((byte)(0)));
            this.labelWidth.Location = new System.Drawing.Point(4, 95);
            this.labelWidth.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelWidth.Name = "labelWidth";
            this.labelWidth.Size = new System.Drawing.Size(156, 13);
            this.labelWidth.TabIndex = 8;
            this.labelWidth.Tag = "Math_Width";
            this.labelWidth.Text = "Width";
            // 
            // CustomTableLayoutPanelWidth
            // 
            this.CustomTableLayoutPanelWidth.AutoSize = true;
            this.CustomTableLayoutPanelWidth.ColumnCount = 3;
            this.CustomTableLayoutPanelWidth.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelWidth.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, Globals.OperationPanelUnitColumnWidth));
            this.CustomTableLayoutPanelWidth.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelWidth.Controls.Add(this.labelWidthTolerance, 1, 0);
            this.CustomTableLayoutPanelWidth.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelWidth.Location = new System.Drawing.Point(164, 87);
            this.CustomTableLayoutPanelWidth.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.CustomTableLayoutPanelWidth.Name = "CustomTableLayoutPanelWidth";
            this.CustomTableLayoutPanelWidth.RowCount = 1;
            this.CustomTableLayoutPanelWidth.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelWidth.Size = new System.Drawing.Size(274, 29);
            this.CustomTableLayoutPanelWidth.TabIndex = 29;
            // 
            // labelWidthTolerance
            // 
            this.labelWidthTolerance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelWidthTolerance.AutoSize = true;
            this.labelWidthTolerance.Location = new System.Drawing.Point(148, 7);
            this.labelWidthTolerance.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.labelWidthTolerance.Name = "labelWidthTolerance";
            this.labelWidthTolerance.Size = new System.Drawing.Size(32, 15);
            this.labelWidthTolerance.TabIndex = 0;
            this.labelWidthTolerance.Tag = "Math_Tolerance";
            this.labelWidthTolerance.Text = "+/-";
            this.labelWidthTolerance.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelDepth
            // 
            this.labelDepth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDepth.AutoSize = true;
            this.labelDepth.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
        ((byte)(0)));
            this.labelDepth.Location = new System.Drawing.Point(4, 124);
            this.labelDepth.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelDepth.Name = "labelDepth";
            this.labelDepth.Size = new System.Drawing.Size(156, 13);
            this.labelDepth.TabIndex = 12;
            this.labelDepth.Tag = "Math_Depth";
            this.labelDepth.Text = "Depth";
            // 
            // CustomTableLayoutPanelDepth
            // 
            this.CustomTableLayoutPanelDepth.AutoSize = true;
            this.CustomTableLayoutPanelDepth.ColumnCount = 3;
            this.CustomTableLayoutPanelDepth.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelDepth.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, Globals.OperationPanelUnitColumnWidth));
            this.CustomTableLayoutPanelDepth.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelDepth.Controls.Add(this.labelDepthTolerance, 1, 0);
            this.CustomTableLayoutPanelDepth.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelDepth.Location = new System.Drawing.Point(164, 116);
            this.CustomTableLayoutPanelDepth.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.CustomTableLayoutPanelDepth.Name = "CustomTableLayoutPanelDepth";
            this.CustomTableLayoutPanelDepth.RowCount = 1;
            this.CustomTableLayoutPanelDepth.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelDepth.Size = new System.Drawing.Size(274, 29);
            this.CustomTableLayoutPanelDepth.TabIndex = 30;
            // 
            // labelDepthTolerance
            // 
            this.labelDepthTolerance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDepthTolerance.AutoSize = true;
            this.labelDepthTolerance.Font = ObjectCache.GetFont("Segoe UI", 9F);
            this.labelDepthTolerance.Location = new System.Drawing.Point(148, 7);
            this.labelDepthTolerance.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.labelDepthTolerance.Name = "labelDepthTolerance";
            this.labelDepthTolerance.Size = new System.Drawing.Size(32, 15);
            this.labelDepthTolerance.TabIndex = 26;
            this.labelDepthTolerance.Tag = "Math_Tolerance";
            this.labelDepthTolerance.Text = "+/-";
            this.labelDepthTolerance.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelmm3
            // 
            this.labelmm3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelmm3.AutoSize = true;
            this.labelmm3.Location = new System.Drawing.Point(442, 94);
            this.labelmm3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelmm3.Name = "labelmm3";
            this.labelmm3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelmm3.Size = new System.Drawing.Size(38, 15);
            this.labelmm3.TabIndex = 9;
            this.labelmm3.Tag = "Math_Millimeter_Short";
            this.labelmm3.Text = "mm";
            this.labelmm3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelmm4
            // 
            this.labelmm4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelmm4.AutoSize = true;
            this.labelmm4.Location = new System.Drawing.Point(442, 123);
            this.labelmm4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelmm4.Name = "labelmm4";
            this.labelmm4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelmm4.Size = new System.Drawing.Size(38, 15);
            this.labelmm4.TabIndex = 10;
            this.labelmm4.Tag = "Math_Millimeter_Short";
            this.labelmm4.Text = "mm";
            this.labelmm4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelName
            // 
            this.labelName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelName.AutoSize = true;
            this.labelName.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
        ((byte)(0)));
            this.labelName.Location = new System.Drawing.Point(3, 11);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(344, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Tag = "General_Name";
            this.labelName.Text = "Name";
            // 
            // GeometrySettingsPanel
            // 
            // Initialize some Controls
            InitalizeControls();

            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.Name = "GeometrySettingsPanel";
            this.Size = new System.Drawing.Size(850, 426);
            this.panelContent.ResumeLayout(false);
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            this.groupBoxData.ResumeLayout(false);
            this.CustomTableLayoutPanelData.ResumeLayout(false);
            this.CustomTableLayoutPanelData.PerformLayout();
            this.CustomTableLayoutPanelAtt.ResumeLayout(false);
            this.CustomTableLayoutPanelAtt.PerformLayout();
            this.CustomTableLayoutPanelDiameter.ResumeLayout(false);
            this.CustomTableLayoutPanelDiameter.PerformLayout();
            this.CustomTableLayoutPanelHeight.ResumeLayout(false);
            this.CustomTableLayoutPanelHeight.PerformLayout();
            this.CustomTableLayoutPanelWidth.ResumeLayout(false);
            this.CustomTableLayoutPanelWidth.PerformLayout();
            this.CustomTableLayoutPanelDepth.ResumeLayout(false);
            this.CustomTableLayoutPanelDepth.PerformLayout();
            this.ResumeLayout(false);
        }

		private System.ComponentModel.IContainer components;
		private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelContent;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.GroupBox groupBoxData;
		/// <summary>
		/// Three columns: label, value and unit, with the unit column also holding the file
		/// buttons; row meanings are listed at ShowGeometryDataRow.
		/// </summary>
		private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelData;
		private System.Windows.Forms.Label labelType;
		private System.Windows.Forms.ComboBox comboBoxGeometryTypes;
		private System.Windows.Forms.Label labelDiameter;
		private System.Windows.Forms.Label labelmm;
		private System.Windows.Forms.Label labelHeight;
		private System.Windows.Forms.Label labelmm2;
		private System.Windows.Forms.Label labelWidth;
		private System.Windows.Forms.Label labelmm3;
		private System.Windows.Forms.Label labelmm4;
		private System.Windows.Forms.Label labelDepth;
		private System.Windows.Forms.Label labelExtrFile;
		private System.Windows.Forms.Button buttonExtFile;
		private System.Windows.Forms.Label labelFreeform;
		private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelFreeform;
		private valneVex.Components.CustomTextBox textBoxFreeformFile;
		private System.Windows.Forms.Button buttonFreeformView;
		private System.Windows.Forms.Button buttonFreeformFile;
		private System.Windows.Forms.Label labelAttFile;
		private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelAtt;
		private valneVex.Components.CustomTextBox textBoxAttFile;
		private System.Windows.Forms.Button buttonAttRemove;
		private System.Windows.Forms.Button buttonAttView;
		private System.Windows.Forms.Button buttonAttFile;
		private valneVex.Components.CustomTextBox textBoxExtrFile;
		private System.Windows.Forms.Label labelDepthTolerance;
		/// <summary>
		/// Each dimension table holds the main spinner, the "+/-" label in column 1 and the
		/// tolerance spinner in column 2.
		/// </summary>
		private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelDiameter;
		private System.Windows.Forms.Label labelDiameterTolerance;
		private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelHeight;
		private System.Windows.Forms.Label labelHeightTolerance;
		private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelWidth;
		private System.Windows.Forms.Label labelWidthTolerance;
		private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelDepth;

		#endregion

		#endregion
	}
}
