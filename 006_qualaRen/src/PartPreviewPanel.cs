/*
 * A Windows Forms user control that previews one part, given either as a part-status item or as a
 * file path. It shows a 3D view, the part's name, its tracking status, its height and material,
 * and a size readout along one chosen axis. The two InsertPreviewData overloads store the current
 * part and drop the previous model. UpdateDataPreview then fills in the text fields, and
 * UpdateModelPreview asks the embedded PartViewPanel for a NestedPart before syncing the type,
 * material and measure fields from it. When the view reports its scene is ready, the stored part
 * is inserted again. The preview toggle and the measure axis are read from application settings on
 * construction and written back on dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Sylenix.Dental;
using Sylenix.Graphics;
using InterfaceListView;
using qualaRen.Dialogs.Object;
using valneVex;
using valneVex.AppLogic;
using valneVex.Components;
using valneVex.Windows.Panels;
using landaRex;
using Color = System.Drawing.Color;

namespace qualaRen
{
	public class PartPreviewPanel : UserControl
	{
	
		/// <summary>
		/// Returns the host dialog's screen bounds; ShowBlanks uses it to decide which side of the
		/// button the blanks popup opens on.
		/// </summary>
		public delegate Rectangle ParentDialogBoundsEventHandler();
		public event ParentDialogBoundsEventHandler ParentDialogBoundsEvent;
		
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Empty string means no file is selected; it is set only to a path that exists, and each
		/// InsertPreviewData overload clears it or the item, so at most one of the two is in use.
		/// </summary>
		private string mCurrentPartFileName = "";
		
		/// <summary>
		/// Taken from the main form's model at construction; null when there is no main form or
		/// model, in which case SetMeasureMode leaves the scaled size untouched.
		/// </summary>
		private Blank mBlank = null;
		/// <summary>
		/// Produced by PartViewPanel.UpdateModelPreview; when a new part is inserted with the
		/// preview on, it is marked deleted and disposed here.
		/// </summary>
		private NestedPart mNestedPart = null;
		
		private PartStatusManagerItem mCurrentPartItem = null;
		/// <summary>
		/// Sorted in GetMaterials; comboBoxMaterial item i+1 is mMaterials[i] because item 0 is the
		/// "none" entry.
		/// </summary>
		private Material[] mMaterials = null;

		private PartStatusManager mPartStatusManager = null;
		
		/// <summary>
		/// Same order as the comboBoxType items and the drop-down list view rows, so one index
		/// addresses all three.
		/// </summary>
		private IPartType[] mPartTypes;

		private PartViewPanel mPartViewPanel;
		private ObjectTypeListView mObjectTypeListView;
		
		/// <summary>
		/// Set while one axis handler unchecks the other two boxes, so their CheckedChanged
		/// handlers return at once instead of each calling SetMeasureMode.
		/// </summary>
		private bool disableCheckedEvent = false;
		private ToolTip toolTipLabelSelectedPartMode;
		private ToolTip toolTipLabelSelectedStatus;

		/// <summary>
		/// Makes a second Dispose call return early.
		/// </summary>
		private bool mHasBeenDisposed = false;

		/// <summary>
		/// GetPartTypes and GetMaterials must run after InitializeComponent because they fill combo
		/// boxes created there. LoadSettings runs after the view panel exists, because changing
		/// groupBoxPreview.Checked raises checkBoxPreview_CheckedChanged, which needs
		/// mPartViewPanel.
		/// </summary>
		public PartPreviewPanel()
		{
			this.Font = SystemFonts.MessageBoxFont;
		
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();

			// This call is needed so labels and textboxes have the bold standard font.
			valneVex.Globals.SetLabelFont(this);
			
			toolTipLabelSelectedPartMode = new ToolTip();
			toolTipLabelSelectedStatus = new ToolTip();
			
			GetPartTypes();
			GetMaterials();
			
			// The view occupies row 0 of the preview table across both columns; its scene-ready
			// event triggers the re-insertion in SceneReadyEvent.
			mPartViewPanel = new PartViewPanel();
			mPartViewPanel.SceneReadyEvent += SceneReadyEvent;
			mPartViewPanel.Dock = DockStyle.Fill;
			CustomTableLayoutPanelPreview.Controls.Add(mPartViewPanel, 0, 0);
			CustomTableLayoutPanelPreview.SetColumnSpan(mPartViewPanel, 2);
			
			fmHyperDentForm mainForm = Globals.GetApplicationForm();
			if (mainForm != null){
				mPartStatusManager = mainForm.PartManager;
				if (mainForm.Model != null){
					mBlank = mainForm.Model.GetBlank();
				}
			}
			// Preview-table rows 4 (height) and 5 (material name) start hidden; rows 2 (status)
			// and 3 (nested in blanks) are hidden too when there is no manager or part tracking is
			// off.
			ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelPreview, 4, 0, false);
			ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelPreview, 5, 0, false);
			if (mPartStatusManager == null || !mPartStatusManager.PartTrackingEnabled){
				ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelPreview, 2, 0, false);
				ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelPreview, 3, 0, false);
			}
			
			LoadSettings();
			
			// Localize the panel
			MultiLanguageUtil.TranslateCtrl(this);
		}
		
		/// <summary>
		/// Applies the preselected type and material after the normal setup; a null argument leaves
		/// that selection as it is.
		/// </summary>
		public PartPreviewPanel(IPartType intendedPartType, Material intendedMaterial):this(){
			SetPartType(intendedPartType);
			SetMaterial(intendedMaterial);
		}

		/// <summary>
		/// Acts only while row 4 still has a non-zero height, so repeated calls shrink outer row 0
		/// by one scaled info line just once.
		/// </summary>
		public void HideHeightData(){
			if(Math.Abs(CustomTableLayoutPanelPreview.RowStyles[4].Height) > 0.0005f)
			{
				ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelPreview, 4, 0, false);
				CustomTableLayoutPanel.RowStyles[0].Height = CustomTableLayoutPanel.RowStyles[0].Height - CurrentScalingFactor.Height * valneVex.Globals.CustomTableLayoutPanelRowHeightInfoLine;
			}
		}
		
		/// <summary>
		/// Works like HideHeightData for row 5, and also hides row 3 of the outer table.
		/// </summary>
		public void HideMaterialData(){
			if(Math.Abs(CustomTableLayoutPanelPreview.RowStyles[5].Height) > 0.0005f)
			{
				ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelPreview, 5, 0, false);
				CustomTableLayoutPanel.RowStyles[0].Height = CustomTableLayoutPanel.RowStyles[0].Height - CurrentScalingFactor.Height * valneVex.Globals.CustomTableLayoutPanelRowHeightInfoLine;
				ControlUtil.SetTableRowVisibility(CustomTableLayoutPanel, 3, 0, false);
			}
		}

		/// <summary>
		/// Every type is compared, so the last match wins. Setting the list view's selection lets
		/// olv_SelectedIndexChanged copy the index into comboBoxType.
		/// </summary>
		private void SetPartType(IPartType intendedPartType){
			if (intendedPartType == null){
				return;
			}
			foreach (IPartType pType in mObjectTypeListView.AllPartTypes){
				if (pType != null && pType.EqualsPartType(intendedPartType)){
					mObjectTypeListView.ObjectListView.SelectedObject = pType;
				}
			}
		}

		/// <summary>
		/// Compares case-insensitively with each string item, including the "none" entry at index
		/// 0; with no match the selection is unchanged.
		/// </summary>
		private void SetMaterial(Material intendedMaterial){
			if (intendedMaterial == null){
				return;
			}
			string itemString;
			foreach (object item in comboBoxMaterial.Items)
			{
				if (item != null)
				{
					itemString = item as string;
					if (itemString != null && StringUtil.EqualsNonCaseSensitive(itemString, intendedMaterial.Name))
					{
						comboBoxMaterial.SelectedItem = item;
					}
				}
			}
		}

		/// <summary>
		/// Stored values are unboxed by cast, so they must be a bool and an int; a missing key
		/// keeps the designer default. Checked is assigned only when it differs, which avoids a
		/// needless CheckedChanged. A saved coordinate of -1 matches no branch, so no axis box gets
		/// checked.
		/// </summary>
		private void LoadSettings(){
			if(AppGlobals.Instance().GetValue("defaultShowPreview") != null) {
				if((bool)AppGlobals.Instance().GetValue("defaultShowPreview") && !groupBoxPreview.Checked) {
					groupBoxPreview.Checked = true;
				}
				else if(!((bool)AppGlobals.Instance().GetValue("defaultShowPreview")) && groupBoxPreview.Checked) {
					groupBoxPreview.Checked = false;
				}
			}

			if(AppGlobals.Instance().GetValue("defaultSizeMeasureCoord") != null) {
				int defaultMeasureCoord = (int)AppGlobals.Instance().GetValue("defaultSizeMeasureCoord");
				if (defaultMeasureCoord == 0){
					checkBoxX.Checked = true;
				}else if (defaultMeasureCoord == 1){
					checkBoxY.Checked = true;
				}else if (defaultMeasureCoord == 2){
					checkBoxZ.Checked = true;
				}
			}
		}
		
		/// <summary>
		/// Mirror of LoadSettings: X, Y, Z map to 0, 1, 2, and -1 means no axis is checked.
		/// </summary>
		private void SaveSettings(){
			AppGlobals.Instance().SetValue("defaultShowPreview", groupBoxPreview.Checked);
			if (checkBoxX.Checked){
				AppGlobals.Instance().SetValue("defaultSizeMeasureCoord", 0);
			}else if (checkBoxY.Checked){
				AppGlobals.Instance().SetValue("defaultSizeMeasureCoord", 1);
			}else if (checkBoxZ.Checked){
				AppGlobals.Instance().SetValue("defaultSizeMeasureCoord", 2);
			}else{
				AppGlobals.Instance().SetValue("defaultSizeMeasureCoord", -1);
			}
		}
		
		/// <summary>
		/// The getter has side effects: it sizes preview-table row 6 to the info group box and
		/// outer row 0 to the group box plus the preview table, then returns the outer table's
		/// height plus the vertical margin.
		/// </summary>
		public float AbsoluteHeight {
			get {
				CustomTableLayoutPanelPreview.RowStyles[6].Height = ControlUtil.GetControlAbsoluteHeight(groupBoxPreviewInfo, false);
				CustomTableLayoutPanel.RowStyles[0].Height = ControlUtil.GetGroupBoxHeight(groupBoxPreview) + ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelPreview);
				return ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanel) + Margin.Vertical;
			}
		}
		
		/// <summary>
		/// Maps the combo index straight into mPartTypes; -1 (nothing selected) or an out-of-range
		/// index yields null.
		/// </summary>
		public IPartType PartType {
			get {
				if (mPartTypes != null && comboBoxType != null && comboBoxType.SelectedIndex > -1 && comboBoxType.SelectedIndex < mPartTypes.Length){
					return mPartTypes[comboBoxType.SelectedIndex];
				} else {
					return null;
				}
			}
		}
		
		/// <summary>
		/// Index 0 is "none", so a selected index k &gt; 0 gives mMaterials[k-1]; for example,
		/// index 3 gives mMaterials[2]. Otherwise it falls back to the current item's resolved
		/// material.
		/// </summary>
		public Material Material {
			get {
				if (comboBoxMaterial.Items.Count > 1 && comboBoxMaterial.SelectedIndex > 0){
					return mMaterials[comboBoxMaterial.SelectedIndex - 1];
				} else if (mCurrentPartItem != null && mCurrentPartItem.Material != null){
					return mCurrentPartItem.Material;
				} else {
					return null;
				}
				
			}
		}
		
		public string MaterialString {
			get {
				return textBoxMaterialString.Text;
			}
		}
		
		/// <summary>
		/// UpdateDataPreview paints the text red when the raw material name matches no synonym;
		/// this property reads that colour back as the flag.
		/// </summary>
		public bool MaterialStringUnknownSynonym {
			get {
				return textBoxMaterialString.ForeColor == Color.Red;
			}
		}
	
		/// <summary>
		/// Re-inserts the stored part once the view's scene is ready so its model gets loaded; an
		/// item takes priority over a file path.
		/// </summary>
		private void SceneReadyEvent(){
			if (mCurrentPartItem != null){
				InsertPreviewData(mCurrentPartItem);			
			} else if (mCurrentPartFileName != "") {
				InsertPreviewData(mCurrentPartFileName);			
			}
		}
	
		/// <summary>
		/// Does nothing while hidden or with no part. The status block runs only with tracking on
		/// and the status label visible. For the material, a resolved Material is shown directly.
		/// Otherwise the raw name is compared exactly (case-sensitive) with each material's
		/// synonyms and the first hit is selected. An unmatched name selects "none" and turns the
		/// text red, and an empty name disables the label.
		/// </summary>
		private void UpdateDataPreview(){
			if (!Visible){return;}
			
			if (mCurrentPartItem == null && mCurrentPartFileName == ""){
				return;
			}
			if (mCurrentPartItem != null){
				labelSelectedPartName.Text = Path.GetFileNameWithoutExtension(mCurrentPartItem.PartName);			
			}else {
				labelSelectedPartName.Text = Path.GetFileNameWithoutExtension(mCurrentPartFileName);			
			}
			
			ControlUtil.SetToolTipForLongTextInLabels(ref labelSelectedPartName, ref toolTipLabelSelectedPartMode, Color.Black);
			
			if (mPartStatusManager != null && mPartStatusManager.PartTrackingEnabled && labelStatus.Visible){
				string scanFile;
				if (mCurrentPartItem != null){
					scanFile = mCurrentPartItem.PartFile;
				} else {
					scanFile = mCurrentPartFileName;
				}
				
				// The translation key is built from the enum name, which is also the fallback
				// text; for example, Empty becomes "Part_Status_Empty".
				PartFileStatus fileStatus = mPartStatusManager.GetPartFileStatus(scanFile);
				
				//Translate the "fileStatus" enum
				labelSelectedStatus.Text = MultiLanguageUtil.TranslateStringID("Part_Status_"+fileStatus.ToString(), fileStatus.ToString());

				Color textColor = Color.Black;
				if (fileStatus == PartFileStatus.Empty || fileStatus == PartFileStatus.PartiallyEmpty){
					textColor = Color.Red;
				} else {
					textColor = Color.Black;
				}
				labelSelectedStatus.ForeColor = textColor;
				
				ControlUtil.SetToolTipForLongTextInLabels(ref labelSelectedStatus, ref toolTipLabelSelectedStatus, textColor);
				
				// The blanks popup can be reached only for Empty or PartiallyEmpty parts, the same
				// statuses that turn the text red.
				if (fileStatus == PartFileStatus.Empty || fileStatus == PartFileStatus.PartiallyEmpty){
					labelInBlanks.Enabled = true;
					buttonShowBlanksWithPart.Enabled = true;
				} else {
					labelInBlanks.Enabled = false;
					buttonShowBlanksWithPart.Enabled = false;
				}
			}
			
			if (mCurrentPartItem != null){
				if (mCurrentPartItem.Material != null){
					textBoxMaterialString.Text = mCurrentPartItem.Material.Name;
					textBoxMaterialString.ForeColor = Color.Black;
					labelMaterialString.Enabled = true;
					// Selecting by the name string works because the material combo items are the
					// material names themselves.
					comboBoxMaterial.SelectedItem = mCurrentPartItem.Material.Name;
				} else {
					textBoxMaterialString.Text = mCurrentPartItem.MaterialName;
					if (mCurrentPartItem.MaterialName != ""){
						labelMaterialString.Enabled = true;
						bool foundMaterial = false;
						string[] synonyms;
						foreach (Material mat in mMaterials){
							synonyms = mat.GetSynonyms();
							if (synonyms != null){
								foreach (string syn in synonyms){
									if (syn == mCurrentPartItem.MaterialName){
										comboBoxMaterial.SelectedItem = mat.Name;
										textBoxMaterialString.ForeColor = Color.Black;
										foundMaterial = true;
										break;
									}
								}
								if (foundMaterial){break;}
							}
						}
						if (!foundMaterial){
							comboBoxMaterial.SelectedIndex = 0;
							textBoxMaterialString.ForeColor = Color.Red;
						}
					} else {
						labelMaterialString.Enabled = false;
						textBoxMaterialString.ForeColor = Color.Black;
						comboBoxMaterial.SelectedIndex = 0;
					}
				}
			}
		}
		
		/// <summary>
		/// The load flag is passed to the view: true reads the model again, false reuses what is
		/// loaded. With a resulting part, it selects the first matching type index, sets the
		/// material from IntendedMaterial or "none", writes the height in millimetres and refreshes
		/// the measure readout.
		/// </summary>
		private void UpdateModelPreview(bool load){
			if (!Visible){return;}
		
			if (mCurrentPartItem == null && mCurrentPartFileName == ""){
				return;
			}
			if (mPartViewPanel != null){
				mNestedPart = mPartViewPanel.UpdateModelPreview(load, mCurrentPartItem, mCurrentPartFileName);
			}
			if (mNestedPart != null && mNestedPart.Part != null){
				for (int i = 0; i < mPartTypes.Length; i++){
					if (mPartTypes[i].EqualsPartType(mNestedPart.Part.Type)){
						mObjectTypeListView.SetSelectedIndex(i);
						break;
					}
				}
				
				if (mNestedPart.Part.IntendedMaterial != null){
					comboBoxMaterial.SelectedItem = mNestedPart.Part.IntendedMaterial.Name;
				} else {
					comboBoxMaterial.SelectedIndex = 0;
				}
				
				labelSelectedHeight.Text  = MultiLanguageUtil.FormatDecimalNumber(mNestedPart.BoundingBox.Height, Globals.NrDecimalDigits()) + " " + MultiLanguageUtil.TranslateStringID("Math_Millimeter_Short", "mm");

				SetMeasureMode();	
			}
		}

		/// <summary>
		/// With the preview on, it clears the drawing and marks the old nested part deleted before
		/// disposing it. It always closes the blanks popup and resets its pinned state. A null item
		/// blanks every field and clears the type selection.
		/// </summary>
		public void InsertPreviewData(PartStatusManagerItem partItem){
			if (!Visible){return;}
			if (groupBoxPreview.Checked){
				if (mPartViewPanel != null){
					mPartViewPanel.ClearPartDrawControl();
				}
				if (mNestedPart != null){
					mNestedPart.SetDeleted();
					mNestedPart.Dispose();
					mNestedPart = null;
				}
			}
			
			mButtonShowBlanksWithPartClicked = false;
			mBlanksWithPartPopUp.Hide();
			
			mCurrentPartItem = partItem;
			mCurrentPartFileName = "";
			
			if (mCurrentPartItem != null){
				UpdateDataPreview();
				if (groupBoxPreview.Checked){
					UpdateModelPreview(true);
				}
			}
			else{
				textBoxSize.Text = "";
				textBoxScaledSize.Text = "";
				labelSelectedPartName.Text = "";
				labelSelectedHeight.Text = "";
				labelSelectedStatus.Text = "";
				textBoxMaterialString.Text = "";
				textBoxMaterialString.ForeColor = Color.Black;
				labelMaterialString.Enabled = false;
				comboBoxMaterial.SelectedIndex = 0;
				labelInBlanks.Enabled = false;
				buttonShowBlanksWithPart.Enabled = false;
				mObjectTypeListView.SetSelectedIndex(-1);
			}
		}

		/// <summary>
		/// A path that does not exist is handled like a null item. This branch does not reset the
		/// material combo or the type selection.
		/// </summary>
		public void InsertPreviewData(string partFileName){
			if (!Visible){return;}
			if (groupBoxPreview.Checked){
				if (mPartViewPanel != null){
					mPartViewPanel.ClearPartDrawControl();
				}
				if (mNestedPart != null){
					mNestedPart.SetDeleted();
					mNestedPart.Dispose();
					mNestedPart = null;
				}
			}
			
			mButtonShowBlanksWithPartClicked = false;
			mBlanksWithPartPopUp.Hide();

			mCurrentPartItem = null;
			mCurrentPartFileName = "";
			if (File.Exists(partFileName)){
				mCurrentPartFileName = partFileName;
				
				UpdateDataPreview();
				if (groupBoxPreview.Checked){
					UpdateModelPreview(true);
				}
			} else {
				textBoxSize.Text = "";
				textBoxScaledSize.Text = "";
				labelSelectedPartName.Text = "";
				labelSelectedHeight.Text = "";
				labelSelectedStatus.Text = "";
				textBoxMaterialString.Text = "";
				textBoxMaterialString.ForeColor = Color.Black;
				labelMaterialString.Enabled = false;
				labelInBlanks.Enabled = false;
				buttonShowBlanksWithPart.Enabled = false;
			}
		}

		/// <summary>
		/// The "none" entry is added before the sorted materials so that combo index minus one
		/// equals the array index; the combo is left on "none".
		/// </summary>
		private void GetMaterials() {
			MaterialSet materials = new MaterialSet();
			mMaterials = materials.GetAll();
			comboBoxMaterial.Items.Add(MultiLanguageUtil.TranslateStringID("General_Filter_None", "-"));
			if (mMaterials != null && mMaterials.Length > 0) {
				Array.Sort(mMaterials);
				foreach (Material material in mMaterials) {
					comboBoxMaterial.Items.Add(material.Name);
				}
			}
			comboBoxMaterial.SelectedIndex = 0;
		}

		/// <summary>
		/// Sets up the custom combo, whose drop-down is the type list view, with a drop size of
		/// half the combo's width by 200. Items are added in AllPartTypes order, which keeps the
		/// indices aligned with mPartTypes.
		/// </summary>
		private void GetPartTypes() {
			comboBoxType.AllowResizeDropDown = true;
			comboBoxType.DropDownSizeMode = CustomComboBox.CustomComboBox.SizeMode.UseDropDownSize;
			comboBoxType.DropSize = new Size(comboBoxType.Width / 2, 200);            

			// 
			// comboBoxType
			// 
			this.comboBoxType.TabIndex = 0;
			this.comboBoxType.FormattingEnabled = true;			
			this.comboBoxType.Name = "comboBoxType";
			comboBoxType.DropDown += comboBoxType_DropDown;
			
			mObjectTypeListView = new ObjectTypeListView();
			mObjectTypeListView.Dock = DockStyle.Fill;
			mObjectTypeListView.SetSelectedIndex(-1);
			mObjectTypeListView.ObjectListView.CellToolTipShowing += OLV_CellToolTipShowing;
			mObjectTypeListView.ObjectListView.SelectedIndexChanged += olv_SelectedIndexChanged;
			comboBoxType.DropDownControl = mObjectTypeListView;
			
			mPartTypes = mObjectTypeListView.AllPartTypes;
			if (mPartTypes != null && mPartTypes.Length > 0){
				foreach (IPartType partType in mPartTypes){
					comboBoxType.Items.Add(partType.DisplayString);
				}
			}
		}

		/// <summary>
		/// Highlights the combo's current type in the list before the list opens.
		/// </summary>
		void comboBoxType_DropDown(object sender, EventArgs e)
		{
			mObjectTypeListView.SetSelectedIndex(comboBoxType.SelectedIndex);
		}

		void OLV_CellToolTipShowing(object sender, ToolTipShowingEventArgs e)
		{
			e.Text = MultiLanguageUtil.TranslateStringID("Form_Dialog_PartMessages_ClickToolTip", "Click to assign preselection part type");
		}
		
		/// <summary>
		/// Picking a row copies its index into the combo and closes the drop-down; clearing the
		/// list selection clears the combo.
		/// </summary>
		void olv_SelectedIndexChanged(object sender, EventArgs e){
			if (mObjectTypeListView != null && mObjectTypeListView.ObjectListView != null){
				if (mObjectTypeListView.ObjectListView.SelectedIndex > -1){
					comboBoxType.SelectedIndex = mObjectTypeListView.ObjectListView.SelectedIndex;
					comboBoxType.HideDropDown();
				} else {
					comboBoxType.SelectedIndex = -1;
				}
			}
		}
		
		/// <summary>
		/// The three axis boxes act like a radio group that may also be left fully unchecked;
		/// unchecking the last one lets SetMeasureMode clear the readout.
		/// </summary>
		void checkBoxX_CheckedChanged(object sender, EventArgs e){
			if (!disableCheckedEvent){
				if (checkBoxX.Checked){
					disableCheckedEvent = true;
					checkBoxY.Checked = false;
					checkBoxZ.Checked = false;
					disableCheckedEvent = false;
				}
				SetMeasureMode();
			}
		}
		void checkBoxY_CheckedChanged(object sender, EventArgs e){
			if (!disableCheckedEvent){
				if (checkBoxY.Checked){
					disableCheckedEvent = true;
					checkBoxX.Checked = false;
					checkBoxZ.Checked = false;
					disableCheckedEvent = false;
				}
				SetMeasureMode();
			}
		}
		void checkBoxZ_CheckedChanged(object sender, EventArgs e){
			if (!disableCheckedEvent){
				if (checkBoxZ.Checked){
					disableCheckedEvent = true;
					checkBoxY.Checked = false;
					checkBoxX.Checked = false;
					disableCheckedEvent = false;
				}
				SetMeasureMode();
			}
		}
	
		/// <summary>
		/// Returns when no view panel exists. Enabling the preview reloads the model only when
		/// nothing is loaded or the current part's path differs from the loaded one; otherwise it
		/// redraws without loading. Disabling it clears every field and hides the graphics. Both
		/// paths end with UpdateDataPreview refilling the name, status and material.
		/// </summary>
		void checkBoxPreview_CheckedChanged(object sender, EventArgs e)
		{
			if (mPartViewPanel == null){return;}
			
			mButtonShowBlanksWithPartClicked = false;
			mBlanksWithPartPopUp.Hide();
			
			// Requires HiddenGraphics, so checking the box while the graphics are already shown
			// skips this block.
			if (groupBoxPreview.Checked && mPartViewPanel.HiddenGraphics){
				labelHeight.Enabled = true;
				groupBoxPreviewInfo.Enabled = true;
				labelMaterial.Enabled = true;
				comboBoxMaterial.Enabled = true;
				
				mPartViewPanel.HiddenGraphics = false;
				// The comparison is an exact string match. ModelPath "parts/" plus ModelFilename
				// "a.stl" gives "parts/a.stl", and only that exact PartFile counts as already
				// loaded.
				if ((mCurrentPartItem != null && (mNestedPart == null || mCurrentPartItem.PartFile != mNestedPart.Part.ModelPath+mNestedPart.Part.ModelFilename)) ||
				    (File.Exists(mCurrentPartFileName) && (mNestedPart == null || mCurrentPartFileName != mNestedPart.Part.ModelPath + mNestedPart.Part.ModelFilename))){
					if (mNestedPart != null){
						if (mPartViewPanel != null){
							mPartViewPanel.ClearPartDrawControl();
						}
						mNestedPart.SetDeleted();
					}
					UpdateModelPreview(true);
				} else {
					UpdateModelPreview(false);
				}
			} else if (!groupBoxPreview.Checked){
				textBoxSize.Text = "";
				textBoxScaledSize.Text = "";
				labelSelectedPartName.Text = "";
				labelSelectedHeight.Text = "";
				labelSelectedStatus.Text = "";
				
				textBoxMaterialString.Text = "";
				textBoxMaterialString.ForeColor = Color.Black;
				labelMaterialString.Enabled = false;
				
				comboBoxMaterial.SelectedIndex = 0;
				labelInBlanks.Enabled = false;
				buttonShowBlanksWithPart.Enabled = false;
				
				labelHeight.Enabled = false;
				groupBoxPreviewInfo.Enabled = false;
				labelMaterial.Enabled = false;
				comboBoxMaterial.Enabled = false;
				
				mPartViewPanel.HiddenGraphics = true;	
				mObjectTypeListView.SetSelectedIndex(-1);
			}
			UpdateDataPreview();
		}

		/// <summary>
		/// X, Y and Z map to the bounding box's Width, Depth and Height. The scaled value is that
		/// dimension times the blank's ScalingZ, checked against the blank's height. For example, a
		/// width of 10 with ScalingZ 1.2 gives 12, which shows green against a blank height of 14.
		/// The view is also told which dimension to draw.
		/// </summary>
		private void SetMeasureMode(){
			if (mNestedPart == null){return;}
			if (checkBoxX.Checked){
				textBoxSize.Text = MultiLanguageUtil.FormatDecimalNumber(mNestedPart.BoundingBox.Width, Globals.NrDecimalDigits());
				if (mBlank != null){
					double scaledHeight = mNestedPart.BoundingBox.Width * mBlank.ScalingZ;
					textBoxScaledSize.Text = MultiLanguageUtil.FormatDecimalNumber(scaledHeight, Globals.NrDecimalDigits());
					if (scaledHeight <= mBlank.BoundingBox.Height){
						textBoxScaledSize.ForeColor = Color.Green;
					} else {
						textBoxScaledSize.ForeColor = Color.Red;
					}
					textBoxScaledSize.BackColor = Color.FromKnownColor(KnownColor.Control);
				}
				
				if (mPartViewPanel != null){
					mPartViewPanel.SetDrawModeBoundingBox(PartViewPanel.MeasureDim.DimX);
				}
			} else if (checkBoxY.Checked){
				textBoxSize.Text = MultiLanguageUtil.FormatDecimalNumber(mNestedPart.BoundingBox.Depth, Globals.NrDecimalDigits()) + " " + MultiLanguageUtil.TranslateStringID("Math_Millimeter_Short", "mm");
				if (mBlank != null){
					double scaledHeight = mNestedPart.BoundingBox.Depth * mBlank.ScalingZ;
					textBoxScaledSize.Text = MultiLanguageUtil.FormatDecimalNumber(scaledHeight, Globals.NrDecimalDigits());
					if (scaledHeight <= mBlank.BoundingBox.Height){
						textBoxScaledSize.ForeColor = Color.Green;
					} else {
						textBoxScaledSize.ForeColor = Color.Red;
					}
					textBoxScaledSize.BackColor = Color.FromKnownColor(KnownColor.Control);
				}

				if (mPartViewPanel != null){
					mPartViewPanel.SetDrawModeBoundingBox(PartViewPanel.MeasureDim.DimY);
				}
			} else if (checkBoxZ.Checked){
				textBoxSize.Text = MultiLanguageUtil.FormatDecimalNumber(mNestedPart.BoundingBox.Height, Globals.NrDecimalDigits()) + " " + MultiLanguageUtil.TranslateStringID("Math_Millimeter_Short", "mm");
				if (mBlank != null){
					double scaledHeight = mNestedPart.BoundingBox.Height * mBlank.ScalingZ;
					textBoxScaledSize.Text = MultiLanguageUtil.FormatDecimalNumber(scaledHeight, Globals.NrDecimalDigits());
					if (scaledHeight <= mBlank.BoundingBox.Height){
						textBoxScaledSize.ForeColor = Color.Green;
					} else {
						textBoxScaledSize.ForeColor = Color.Red;
					}
					textBoxScaledSize.BackColor = Color.FromKnownColor(KnownColor.Control);
				}
				
				if (mPartViewPanel != null){
					mPartViewPanel.SetDrawModeBoundingBox(PartViewPanel.MeasureDim.DimZ);
				}
			} else {
				textBoxSize.Text = "";
				textBoxScaledSize.Text = "";
				if (mPartViewPanel != null){
					mPartViewPanel.SetDrawModeBoundingBox(PartViewPanel.MeasureDim.Default);
				}
			}
		}
		
		#region Show Part Location
		
		/// <summary>
		/// Toggled by clicks on the blanks button; while true, the popup stays open after the mouse
		/// leaves the button.
		/// </summary>
		private bool mButtonShowBlanksWithPartClicked = false;	
		
		/// <summary>
		/// Asks the status manager which blanks nest the current part; an empty result shows
		/// nothing. The popup is placed left of the button when the dialog's right edge plus the
		/// list width would pass the primary screen's width. For example, left 1500 + width 400 +
		/// list 120 = 2020 &gt; 1920 opens it to the left.
		/// </summary>
		private void ShowBlanks(){
			if (mCurrentPartItem == null && mCurrentPartFileName == "")
				return;
						
			string[] blanksWithPart = null;
			if (mCurrentPartItem != null){
				blanksWithPart = mPartStatusManager.GetPartNestingBlankNames(mCurrentPartItem.PartFile);
			} else {
				blanksWithPart = mPartStatusManager.GetPartNestingBlankNames(mCurrentPartFileName);
			}

			mBlanksWithPartList.Items.Clear();
			if (blanksWithPart.Length > 0){
				
				// The list width is measured only here, from the names passed on the first call
				// that builds the host.
				if (mBlanksWithPartCtrlHost == null){
					int width = 0;
					int blankWidth;
					foreach (string blankName in blanksWithPart){
						blankWidth = TextRenderer.MeasureText(blankName, mBlanksWithPartPopUp.Font).Width;
						if (blankWidth > width){width = blankWidth;}
					}
					
					mBlanksWithPartPopUp.Margin = Padding.Empty;
					mBlanksWithPartPopUp.Padding = Padding.Empty;
				
					mBlanksWithPartCtrlHost = new ToolStripControlHost(mBlanksWithPartList);
					mBlanksWithPartList.Width = width;
					mBlanksWithPartCtrlHost.Margin = Padding.Empty;
					mBlanksWithPartCtrlHost.Padding = Padding.Empty;
				} else {
					// Clearing the popup before adding the host again at the end keeps it to a
					// single entry.
					mBlanksWithPartPopUp.Items.Clear();
				}
				foreach (string blankName in blanksWithPart){
					mBlanksWithPartList.Items.Add(blankName);
				}
				
				Point location = new Point(0, 0);
				if (ParentDialogBoundsEvent != null){
					Rectangle parentSceneFormBounds = ParentDialogBoundsEvent();
					if (parentSceneFormBounds.Left + parentSceneFormBounds.Width + mBlanksWithPartList.Width > Screen.PrimaryScreen.Bounds.Width){
						location.X = -mBlanksWithPartList.Width;
					} else {
						location.X = buttonShowBlanksWithPart.Width;
					}
				} else {
					location.X = buttonShowBlanksWithPart.Width;
				}
				
				mBlanksWithPartPopUp.Items.Add(mBlanksWithPartCtrlHost);
				mBlanksWithPartPopUp.Show(buttonShowBlanksWithPart, location);
			}
		}
				
		/// <summary>
		/// Hovering opens the list if it is not already showing.
		/// </summary>
		void buttonShowBlanksWithPart_MouseEnter(object sender, EventArgs e)
		{
			if (!mBlanksWithPartPopUp.Visible) {
				ShowBlanks();
			}
		}

		/// <summary>
		/// Leaving closes the list unless a click has pinned it.
		/// </summary>
		void buttonShowBlanksWithPart_MouseLeave(object sender, EventArgs e)
		{
			if (!mButtonShowBlanksWithPartClicked) {
				mBlanksWithPartPopUp.Hide();
			}
		}

		/// <summary>
		/// The first click pins the list open; the second hides it and returns focus to the
		/// graphics.
		/// </summary>
		void buttonShowBlanksWithPart_Click(object sender, EventArgs e)
		{
			if (mButtonShowBlanksWithPartClicked) {
				mBlanksWithPartPopUp.Hide();
				if (mPartViewPanel != null){
					mPartViewPanel.FocusGraphics = true;
				}
			} else {
				if (!mBlanksWithPartPopUp.Visible) {
					ShowBlanks();
				}
			}
			
			mButtonShowBlanksWithPartClicked = !mButtonShowBlanksWithPartClicked;
		}
		
		private ListBox mBlanksWithPartList = new ListBox();
		private ToolStripDropDown mBlanksWithPartPopUp = new ToolStripDropDown();
		private ToolStripControlHost mBlanksWithPartCtrlHost;
		
		#endregion
		
		#region Tilting
		
		#region Button click events
		
		void buttonTiltToMinHeight_Click(object sender, EventArgs e)
		{
		}
		
		void buttonResetTilt_Click(object sender, EventArgs e)
		{
		}
		
		#endregion
		
		#endregion

		#region IDisposable

		/// <summary>
		/// Calls Dispose(false), which only sets the disposed flag and calls the base Dispose.
		/// </summary>
		~PartPreviewPanel(){
			Dispose(false);
		}

		/// <summary>
		/// Runs the full cleanup and suppresses the finalizer.
		/// </summary>
		public void Dispose(){
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		
		/// <summary>
		/// The value (-1, -1) means no scaling has happened yet; only the first ScaleControl factor
		/// is kept.
		/// </summary>
		private SizeF mCurrentScaleFactor = new SizeF(-1,-1);
				
		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleControl(factor, specified);
			if (mCurrentScaleFactor.Width == -1 && mCurrentScaleFactor.Height == -1)
			{
				mCurrentScaleFactor = new SizeF(factor.Width, factor.Height);
			}
		}

		/// <summary>
		/// HideHeightData and HideMaterialData use its Height to scale the row height they
		/// subtract.
		/// </summary>
		public SizeF CurrentScalingFactor
		{
			get { return mCurrentScaleFactor; }
		}
		
		public void ClearPreviewGraphic() {
			if (mPartViewPanel != null)
			{
				mPartViewPanel.ClearPreviewGraphic();
			}
		}
		
		/// <summary>
		/// Counts lines as the number of newlines plus one: "a\nb" gives 2 and an empty string
		/// gives 1.
		/// </summary>
		protected int GetWrapLineFactor(string text)
		{
			int returnValue = 1;
			for (int i=0; i < text.Length; i++){
				if (text[i] == '\n'){
					returnValue++;
				}
			}
			return returnValue;
		}
		
		/// <summary>
		/// Shows or hides outer row 2, 32 pixels high when visible.
		/// </summary>
		public void ShowPartTypeBox(bool show){
			ControlUtil.SetTableRowVisibility(CustomTableLayoutPanel, 2, 32f, show);
		}
		public void ShowMaterialBox(bool show){
			ControlUtil.SetTableRowVisibility(CustomTableLayoutPanel, 3, 32f, show);
		}

		/// <summary>
		/// Settings are saved first, while the checkboxes still exist. The list view handlers are
		/// removed and the view panel is disposed. The flag is set on both the managed and the
		/// finalizer path.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (mHasBeenDisposed)
			{
				return;
			}
			if (disposing)
			{
			SaveSettings();
			
			if (components != null)
			{
				components.Dispose();
			}
				
			if (toolTipLabelSelectedPartMode != null)
			{
				toolTipLabelSelectedPartMode.RemoveAll();
				toolTipLabelSelectedPartMode.Dispose();
				toolTipLabelSelectedPartMode = null;
			}
			
			if (toolTipLabelSelectedStatus != null)
			{
				toolTipLabelSelectedStatus.RemoveAll();
				toolTipLabelSelectedStatus.Dispose();
				toolTipLabelSelectedStatus = null;
			}
			
			if (mObjectTypeListView != null && mObjectTypeListView.ObjectListView != null)
			{
				mObjectTypeListView.ObjectListView.CellToolTipShowing -= OLV_CellToolTipShowing;
				mObjectTypeListView.ObjectListView.SelectedIndexChanged -= olv_SelectedIndexChanged;
			}
			
			if (mPartViewPanel != null){
				mPartViewPanel.Dispose();
				mPartViewPanel = null;
			}
			}
			
			mHasBeenDisposed = true;
			base.Dispose(disposing);
		}
		
		#endregion
		
		#region Windows Forms Designer generated code
		
		/// <summary>
		/// Preview-table rows used by index elsewhere: 0 view, 1 name, 2 status, 3 nested in
		/// blanks, 4 height, 5 material name, 6 info box, 7 tilting. Outer-table rows: 0 preview
		/// group, 1 type, 2 material.
		/// </summary>
		private void InitializeComponent()
		{
			this.CustomTableLayoutPanel = new valneVex.Components.CustomTableLayoutPanel();
			this.groupBoxPreview = new UIToolbox.CheckGroupBox();
			this.CustomTableLayoutPanelPreview = new valneVex.Components.CustomTableLayoutPanel();
			this.buttonShowBlanksWithPart = new System.Windows.Forms.Button();
			this.labelPartName = new System.Windows.Forms.Label();
			this.labelSelectedPartName = new System.Windows.Forms.Label();
			this.labelStatus = new System.Windows.Forms.Label();
			this.labelSelectedStatus = new System.Windows.Forms.Label();
			this.labelMaterialString = new System.Windows.Forms.Label();
			this.groupBoxPreviewInfo = new System.Windows.Forms.GroupBox();
			this.CustomTableLayoutPanel4 = new valneVex.Components.CustomTableLayoutPanel();
			this.CustomTableLayoutPanel2 = new valneVex.Components.CustomTableLayoutPanel();
			this.textBoxSize = new valneVex.Components.CustomTextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.CustomTableLayoutPanel3 = new valneVex.Components.CustomTableLayoutPanel();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.textBoxScaledSize = new valneVex.Components.CustomTextBox();
			this.CustomTableLayoutPanel1 = new valneVex.Components.CustomTableLayoutPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.checkBoxX = new System.Windows.Forms.CheckBox();
			this.checkBoxY = new System.Windows.Forms.CheckBox();
			this.checkBoxZ = new System.Windows.Forms.CheckBox();
			this.labelHeight = new System.Windows.Forms.Label();
			this.labelSelectedHeight = new System.Windows.Forms.Label();
			this.labelInBlanks = new System.Windows.Forms.Label();
			this.textBoxMaterialString = new valneVex.Components.CustomTextBox();
			this.labelType = new System.Windows.Forms.Label();
			this.comboBoxType = new CustomComboBox.CustomComboBox();
			this.labelMaterial = new System.Windows.Forms.Label();
			this.comboBoxMaterial = new System.Windows.Forms.ComboBox();
			this.CustomTableLayoutPanelTilting = new valneVex.Components.CustomTableLayoutPanel();
			this.labelReset = new System.Windows.Forms.Label();
			this.buttonTiltToMinHeight = new System.Windows.Forms.Button();
			this.buttonResetTilt = new System.Windows.Forms.Button();
			this.CustomTableLayoutPanelTilting.SuspendLayout();
			this.CustomTableLayoutPanel.SuspendLayout();
			this.groupBoxPreview.SuspendLayout();
			this.CustomTableLayoutPanelPreview.SuspendLayout();
			this.groupBoxPreviewInfo.SuspendLayout();
			this.CustomTableLayoutPanel4.SuspendLayout();
			this.CustomTableLayoutPanel2.SuspendLayout();
			this.CustomTableLayoutPanel3.SuspendLayout();
			this.CustomTableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// CustomTableLayoutPanel
			// 
			this.CustomTableLayoutPanel.AutoSize = true;
			this.CustomTableLayoutPanel.ColumnCount = 2;
			this.CustomTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 145F));
			this.CustomTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanel.Controls.Add(this.groupBoxPreview, 0, 0);
			this.CustomTableLayoutPanel.Controls.Add(this.labelType, 0, 1);
			this.CustomTableLayoutPanel.Controls.Add(this.comboBoxType, 1, 1);
			this.CustomTableLayoutPanel.Controls.Add(this.labelMaterial, 0, 2);
			this.CustomTableLayoutPanel.Controls.Add(this.comboBoxMaterial, 1, 2);
			this.CustomTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CustomTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.CustomTableLayoutPanel.Name = "CustomTableLayoutPanel";
			this.CustomTableLayoutPanel.RowCount = 4;
			this.CustomTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 540F));
			this.CustomTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.CustomTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.CustomTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanel.Size = new System.Drawing.Size(356, 724);
			this.CustomTableLayoutPanel.TabIndex = 1;
			// 
			// groupBoxPreview
			// 
			this.groupBoxPreview.AutoSize = true;
			this.CustomTableLayoutPanel.SetColumnSpan(this.groupBoxPreview, 2);
			this.groupBoxPreview.Controls.Add(this.CustomTableLayoutPanelPreview);
			this.groupBoxPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxPreview.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBoxPreview.Location = new System.Drawing.Point(3, 3);
			this.groupBoxPreview.Name = "groupBoxPreview";
			this.groupBoxPreview.Size = new System.Drawing.Size(350, 534);
			this.groupBoxPreview.TabIndex = 0;
			this.groupBoxPreview.TabStop = false;
			this.groupBoxPreview.Tag = "General_Preview";
			this.groupBoxPreview.Text = "Preview";
			this.groupBoxPreview.CheckedChanged += new System.EventHandler(this.checkBoxPreview_CheckedChanged);
			// 
			// CustomTableLayoutPanelPreview
			// 
			this.CustomTableLayoutPanelPreview.AutoSize = true;
			this.CustomTableLayoutPanelPreview.BackColor = System.Drawing.SystemColors.Control;
			this.CustomTableLayoutPanelPreview.ColumnCount = 2;
			this.CustomTableLayoutPanelPreview.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
			this.CustomTableLayoutPanelPreview.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanelPreview.Controls.Add(this.labelPartName, 0, 1);
			this.CustomTableLayoutPanelPreview.Controls.Add(this.labelSelectedPartName, 1, 1);
			this.CustomTableLayoutPanelPreview.Controls.Add(this.labelStatus, 0, 2);
			this.CustomTableLayoutPanelPreview.Controls.Add(this.labelSelectedStatus, 1, 2);
			this.CustomTableLayoutPanelPreview.Controls.Add(this.labelInBlanks, 0, 3);
			this.CustomTableLayoutPanelPreview.Controls.Add(this.buttonShowBlanksWithPart, 1, 3);
			this.CustomTableLayoutPanelPreview.Controls.Add(this.labelHeight, 0, 4);
			this.CustomTableLayoutPanelPreview.Controls.Add(this.labelSelectedHeight, 1, 4);
			this.CustomTableLayoutPanelPreview.Controls.Add(this.labelMaterialString, 0, 5);
			this.CustomTableLayoutPanelPreview.Controls.Add(this.textBoxMaterialString, 1, 5);
			this.CustomTableLayoutPanelPreview.Controls.Add(this.groupBoxPreviewInfo, 0, 6);
			this.CustomTableLayoutPanelPreview.Controls.Add(this.CustomTableLayoutPanelTilting, 0, 7);
			this.CustomTableLayoutPanelPreview.SetColumnSpan(this.CustomTableLayoutPanelTilting, 2);
			this.CustomTableLayoutPanelPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CustomTableLayoutPanelPreview.Location = new System.Drawing.Point(3, 16);
			this.CustomTableLayoutPanelPreview.Name = "CustomTableLayoutPanelPreview";
			this.CustomTableLayoutPanelPreview.RowCount = 9;
			this.CustomTableLayoutPanelPreview.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 250F));
			this.CustomTableLayoutPanelPreview.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.CustomTableLayoutPanelRowHeightInfoLine));
			this.CustomTableLayoutPanelPreview.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.CustomTableLayoutPanelRowHeightInfoLine));
			this.CustomTableLayoutPanelPreview.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.CustomTableLayoutPanelRowHeightInfoLine));
			this.CustomTableLayoutPanelPreview.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.CustomTableLayoutPanelRowHeightInfoLine));
			this.CustomTableLayoutPanelPreview.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.CustomTableLayoutPanelRowHeightInfoLine));
			this.CustomTableLayoutPanelPreview.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 102F));
			this.CustomTableLayoutPanelPreview.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
			this.CustomTableLayoutPanelPreview.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanelPreview.Size = new System.Drawing.Size(344, 515);
			this.CustomTableLayoutPanelPreview.TabIndex = 2;
			// 
			// buttonShowBlanksWithPart
			// 
			this.buttonShowBlanksWithPart.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonShowBlanksWithPart.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonShowBlanksWithPart.Location = new System.Drawing.Point(145, 300);
			this.buttonShowBlanksWithPart.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.buttonShowBlanksWithPart.Name = "buttonShowBlanksWithPart";
			this.buttonShowBlanksWithPart.Padding = new System.Windows.Forms.Padding(1);
			this.buttonShowBlanksWithPart.Size = new System.Drawing.Size(194, 32);
			this.buttonShowBlanksWithPart.TabIndex = 29;
			this.buttonShowBlanksWithPart.Tag = "General_Show";
			this.buttonShowBlanksWithPart.Text = "Show";
			this.buttonShowBlanksWithPart.UseVisualStyleBackColor = true;
			this.buttonShowBlanksWithPart.MouseLeave += new System.EventHandler(this.buttonShowBlanksWithPart_MouseLeave);
			this.buttonShowBlanksWithPart.Click += new System.EventHandler(this.buttonShowBlanksWithPart_Click);
			this.buttonShowBlanksWithPart.MouseEnter += new System.EventHandler(this.buttonShowBlanksWithPart_MouseEnter);
			// 
			// labelPartName
			// 
			this.labelPartName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.labelPartName.AutoSize = true;
			this.labelPartName.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelPartName.Location = new System.Drawing.Point(3, 256);
			this.labelPartName.Name = "labelPartName";
			this.labelPartName.Size = new System.Drawing.Size(134, 13);
			this.labelPartName.TabIndex = 14;
			this.labelPartName.Tag = "General_Name";
			this.labelPartName.Text = "Name";
			// 
			// labelSelectedPartName
			// 
			this.labelSelectedPartName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.labelSelectedPartName.Location = new System.Drawing.Point(143, 256);
			this.labelSelectedPartName.Name = "labelSelectedPartName";
			this.labelSelectedPartName.Size = new System.Drawing.Size(198, 13);
			this.labelSelectedPartName.TabIndex = 30;
			// 
			// labelStatus
			// 
			this.labelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.labelStatus.AutoSize = true;
			this.labelStatus.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelStatus.Location = new System.Drawing.Point(3, 281);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(134, 13);
			this.labelStatus.TabIndex = 26;
			this.labelStatus.Tag = "General_Status";
			this.labelStatus.Text = "Status";
			// 
			// labelSelectedStatus
			// 
			this.labelSelectedStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.labelSelectedStatus.Location = new System.Drawing.Point(143, 281);
			this.labelSelectedStatus.MaximumSize = new System.Drawing.Size(0, 500);
			this.labelSelectedStatus.Name = "labelSelectedStatus";
			this.labelSelectedStatus.Size = new System.Drawing.Size(198, 13);
			this.labelSelectedStatus.TabIndex = 30;
			// 
			// labelMaterialString
			// 
			this.labelMaterialString.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.labelMaterialString.AutoSize = true;
			this.labelMaterialString.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelMaterialString.Location = new System.Drawing.Point(3, 366);
			this.labelMaterialString.Name = "labelMaterialString";
			this.labelMaterialString.Size = new System.Drawing.Size(134, 13);
			this.labelMaterialString.TabIndex = 17;
			this.labelMaterialString.Tag = "General_MaterialName";
			this.labelMaterialString.Text = "Material name";
			// 
			// groupBoxPreviewInfo
			// 
			this.CustomTableLayoutPanelPreview.SetColumnSpan(this.groupBoxPreviewInfo, 2);
			this.groupBoxPreviewInfo.Controls.Add(this.CustomTableLayoutPanel4);
			this.groupBoxPreviewInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxPreviewInfo.Location = new System.Drawing.Point(3, 389);
			this.groupBoxPreviewInfo.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.groupBoxPreviewInfo.Name = "groupBoxPreviewInfo";
			this.groupBoxPreviewInfo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.groupBoxPreviewInfo.Size = new System.Drawing.Size(338, 99);
			this.groupBoxPreviewInfo.TabIndex = 14;
			this.groupBoxPreviewInfo.TabStop = false;
			// 
			// CustomTableLayoutPanel4
			// 
			this.CustomTableLayoutPanel4.ColumnCount = 1;
			this.CustomTableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanel4.Controls.Add(this.CustomTableLayoutPanel2, 0, 1);
			this.CustomTableLayoutPanel4.Controls.Add(this.CustomTableLayoutPanel3, 0, 2);
			this.CustomTableLayoutPanel4.Controls.Add(this.CustomTableLayoutPanel1, 0, 0);
			this.CustomTableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CustomTableLayoutPanel4.Location = new System.Drawing.Point(3, 13);
			this.CustomTableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
			this.CustomTableLayoutPanel4.Name = "CustomTableLayoutPanel4";
			this.CustomTableLayoutPanel4.RowCount = 3;
			this.CustomTableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.CustomTableLayoutPanelRowHeightInfoLine));
			this.CustomTableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.CustomTableLayoutPanelRowHeightInfoLine));
			this.CustomTableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.CustomTableLayoutPanelRowHeightInfoLine));
			this.CustomTableLayoutPanel4.Size = new System.Drawing.Size(332, 83);
			this.CustomTableLayoutPanel4.TabIndex = 0;
			// 
			// CustomTableLayoutPanel2
			// 
			this.CustomTableLayoutPanel2.ColumnCount = 3;
			this.CustomTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 115F));
			this.CustomTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 34F));
			this.CustomTableLayoutPanel2.Controls.Add(this.textBoxSize, 1, 0);
			this.CustomTableLayoutPanel2.Controls.Add(this.label3, 2, 0);
			this.CustomTableLayoutPanel2.Controls.Add(this.label2, 0, 0);
			this.CustomTableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CustomTableLayoutPanel2.Location = new System.Drawing.Point(0, 27);
			this.CustomTableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
			this.CustomTableLayoutPanel2.Name = "CustomTableLayoutPanel2";
			this.CustomTableLayoutPanel2.RowCount = 1;
			this.CustomTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanel2.Size = new System.Drawing.Size(332, 27);
			this.CustomTableLayoutPanel2.TabIndex = 14;
			// 
			// textBoxSize
			// 
			this.textBoxSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxSize.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxSize.Location = new System.Drawing.Point(185, 7);
			this.textBoxSize.Margin = new System.Windows.Forms.Padding(2);
			this.textBoxSize.Name = "textBoxSize";
			this.textBoxSize.ReadOnly = true;
			this.textBoxSize.Size = new System.Drawing.Size(111, 13);
			this.textBoxSize.TabIndex = 1;
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(301, 7);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(28, 13);
			this.label3.TabIndex = 2;
			this.label3.Tag = "Math_Millimeter_Short";
			this.label3.Text = "mm";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label3.Visible = false;
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(3, 7);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(177, 13);
			this.label2.TabIndex = 0;
			this.label2.Tag = "Math_Size";
			this.label2.Text = "Size:";
			// 
			// CustomTableLayoutPanel3
			// 
			this.CustomTableLayoutPanel3.ColumnCount = 3;
			this.CustomTableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 115F));
			this.CustomTableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 34F));
			this.CustomTableLayoutPanel3.Controls.Add(this.label5, 0, 0);
			this.CustomTableLayoutPanel3.Controls.Add(this.label4, 2, 0);
			this.CustomTableLayoutPanel3.Controls.Add(this.textBoxScaledSize, 1, 0);
			this.CustomTableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CustomTableLayoutPanel3.Location = new System.Drawing.Point(0, 54);
			this.CustomTableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
			this.CustomTableLayoutPanel3.Name = "CustomTableLayoutPanel3";
			this.CustomTableLayoutPanel3.RowCount = 1;
			this.CustomTableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanel3.Size = new System.Drawing.Size(332, 29);
			this.CustomTableLayoutPanel3.TabIndex = 13;
			// 
			// label5
			// 
			this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(3, 8);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(177, 13);
			this.label5.TabIndex = 5;
			this.label5.Tag = "Form_Dialog_LoadPart_InBlank";
			this.label5.Text = "In blank:";
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(301, 8);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(28, 13);
			this.label4.TabIndex = 3;
			this.label4.Tag = "Math_Millimeter_Short";
			this.label4.Text = "mm";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label4.Visible = false;
			// 
			// textBoxScaledSize
			// 
			this.textBoxScaledSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxScaledSize.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxScaledSize.ForeColor = System.Drawing.SystemColors.WindowText;
			this.textBoxScaledSize.Location = new System.Drawing.Point(185, 8);
			this.textBoxScaledSize.Margin = new System.Windows.Forms.Padding(2);
			this.textBoxScaledSize.Name = "textBoxScaledSize";
			this.textBoxScaledSize.ReadOnly = true;
			this.textBoxScaledSize.Size = new System.Drawing.Size(111, 13);
			this.textBoxScaledSize.TabIndex = 4;
			// 
			// CustomTableLayoutPanel1
			// 
			this.CustomTableLayoutPanel1.ColumnCount = 4;
			this.CustomTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.CustomTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.CustomTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.CustomTableLayoutPanel1.Controls.Add(this.label1, 0, 0);
			this.CustomTableLayoutPanel1.Controls.Add(this.checkBoxX, 1, 0);
			this.CustomTableLayoutPanel1.Controls.Add(this.checkBoxY, 2, 0);
			this.CustomTableLayoutPanel1.Controls.Add(this.checkBoxZ, 3, 0);
			this.CustomTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CustomTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.CustomTableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.CustomTableLayoutPanel1.Name = "CustomTableLayoutPanel1";
			this.CustomTableLayoutPanel1.RowCount = 1;
			this.CustomTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanel1.Size = new System.Drawing.Size(332, 27);
			this.CustomTableLayoutPanel1.TabIndex = 11;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.label1.AutoSize = true;
			this.label1.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(3, 7);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(176, 13);
			this.label1.TabIndex = 3;
			this.label1.Tag = "Math_Measure";
			this.label1.Text = "Measure:";
			// 
			// checkBoxX
			// 
			this.checkBoxX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBoxX.AutoSize = true;
			this.checkBoxX.Location = new System.Drawing.Point(185, 5);
			this.checkBoxX.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.checkBoxX.Name = "checkBoxX";
			this.checkBoxX.Size = new System.Drawing.Size(44, 17);
			this.checkBoxX.TabIndex = 4;
			this.checkBoxX.Tag = "Math_X";
			this.checkBoxX.Text = "X";
			this.checkBoxX.UseVisualStyleBackColor = true;
			this.checkBoxX.CheckedChanged += new System.EventHandler(this.checkBoxX_CheckedChanged);
			// 
			// checkBoxY
			// 
			this.checkBoxY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBoxY.AutoSize = true;
			this.checkBoxY.Location = new System.Drawing.Point(235, 5);
			this.checkBoxY.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.checkBoxY.Name = "checkBoxY";
			this.checkBoxY.Size = new System.Drawing.Size(44, 17);
			this.checkBoxY.TabIndex = 5;
			this.checkBoxY.Tag = "Math_Y";
			this.checkBoxY.Text = "Y";
			this.checkBoxY.UseVisualStyleBackColor = true;
			this.checkBoxY.CheckedChanged += new System.EventHandler(this.checkBoxY_CheckedChanged);
			// 
			// checkBoxZ
			// 
			this.checkBoxZ.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBoxZ.AutoSize = true;
			this.checkBoxZ.Location = new System.Drawing.Point(285, 5);
			this.checkBoxZ.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.checkBoxZ.Name = "checkBoxZ";
			this.checkBoxZ.Size = new System.Drawing.Size(44, 17);
			this.checkBoxZ.TabIndex = 6;
			this.checkBoxZ.Tag = "Math_Z";
			this.checkBoxZ.Text = "Z";
			this.checkBoxZ.UseVisualStyleBackColor = true;
			this.checkBoxZ.CheckedChanged += new System.EventHandler(this.checkBoxZ_CheckedChanged);
			// 
			// labelHeight
			// 
			this.labelHeight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.labelHeight.AutoSize = true;
			this.labelHeight.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelHeight.Location = new System.Drawing.Point(3, 338);
			this.labelHeight.Name = "labelHeight";
			this.labelHeight.Size = new System.Drawing.Size(134, 13);
			this.labelHeight.TabIndex = 22;
			this.labelHeight.Tag = "Math_Height";
			this.labelHeight.Text = "Height";
			// 
			// labelSelectedHeight
			// 
			this.labelSelectedHeight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.labelSelectedHeight.AutoSize = true;
			this.labelSelectedHeight.Location = new System.Drawing.Point(142, 338);
			this.labelSelectedHeight.Margin = new System.Windows.Forms.Padding(2);
			this.labelSelectedHeight.Name = "labelSelectedHeight";
			this.labelSelectedHeight.Size = new System.Drawing.Size(200, 13);
			this.labelSelectedHeight.TabIndex = 25;
			// 
			// labelInBlanks
			// 
			this.labelInBlanks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.labelInBlanks.AutoSize = true;
			this.labelInBlanks.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelInBlanks.Location = new System.Drawing.Point(3, 309);
			this.labelInBlanks.Name = "labelInBlanks";
			this.labelInBlanks.Size = new System.Drawing.Size(134, 13);
			this.labelInBlanks.TabIndex = 28;
			this.labelInBlanks.Tag = "Form_Dialog_LoadPart_InBlanks";
			this.labelInBlanks.Text = "Nested in blanks";
			// 
			// textBoxMaterialString
			// 
			this.textBoxMaterialString.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxMaterialString.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxMaterialString.Location = new System.Drawing.Point(144, 366);
			this.textBoxMaterialString.Margin = new System.Windows.Forms.Padding(4, 2, 2, 2);
			this.textBoxMaterialString.Name = "textBoxMaterialString";
			this.textBoxMaterialString.ReadOnly = true;
			this.textBoxMaterialString.Size = new System.Drawing.Size(198, 13);
			this.textBoxMaterialString.TabIndex = 30;
			// 
			// labelType
			// 
			this.labelType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.labelType.AutoSize = true;
			this.labelType.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelType.Location = new System.Drawing.Point(5, 572);
			this.labelType.Margin = new System.Windows.Forms.Padding(5, 0, 3, 0);
			this.labelType.Name = "labelType";
			this.labelType.Size = new System.Drawing.Size(137, 13);
			this.labelType.TabIndex = 1;
			this.labelType.Tag = "General_Type";
			this.labelType.Text = "Type";
			// 
			// comboBoxType
			// 
			this.comboBoxType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxType.FormattingEnabled = true;
			this.comboBoxType.Name = "comboBoxType";
			this.comboBoxType.TabIndex = 3;
			// 
			// labelMaterial
			// 
			this.labelMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.labelMaterial.AutoSize = true;
			this.labelMaterial.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelMaterial.Location = new System.Drawing.Point(5, 604);
			this.labelMaterial.Margin = new System.Windows.Forms.Padding(5, 0, 3, 0);
			this.labelMaterial.Name = "labelMaterial";
			this.labelMaterial.Size = new System.Drawing.Size(137, 13);
			this.labelMaterial.TabIndex = 15;
			this.labelMaterial.Tag = "General_Material";
			this.labelMaterial.Text = "Material";
			// 
			// comboBoxMaterial
			// 
			this.comboBoxMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMaterial.FormattingEnabled = true;
			this.comboBoxMaterial.Location = new System.Drawing.Point(148, 600);
			this.comboBoxMaterial.Name = "comboBoxMaterial";
			this.comboBoxMaterial.Size = new System.Drawing.Size(205, 21);
			this.comboBoxMaterial.TabIndex = 16;
			// 
			// CustomTableLayoutPanelTilting
			// 
			this.CustomTableLayoutPanelTilting.ColumnCount = 2;
			this.CustomTableLayoutPanelTilting.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
			this.CustomTableLayoutPanelTilting.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanelTilting.Controls.Add(this.buttonTiltToMinHeight, 1, 0);
			this.CustomTableLayoutPanelTilting.Controls.Add(this.labelReset, 0, 1);
			this.CustomTableLayoutPanelTilting.Controls.Add(this.buttonResetTilt, 1, 1);
			this.CustomTableLayoutPanelTilting.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CustomTableLayoutPanelTilting.Name = "CustomTableLayoutPanelParameters";
			this.CustomTableLayoutPanelTilting.RowCount = 2;
			this.CustomTableLayoutPanelTilting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this.CustomTableLayoutPanelTilting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this.CustomTableLayoutPanelTilting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanelTilting.TabIndex = 1;
			// 
			// labelReset
			// 
			this.labelReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.labelReset.AutoSize = true;
			this.labelReset.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelReset.Name = "labelReset";
			this.labelReset.TabIndex = 15;
			this.labelReset.Tag = "Form_Operation_TiltPart_Reset";
			this.labelReset.Text = "Reset tilting";
			// 
			// buttonTiltToMinHeight
			// 
			this.buttonTiltToMinHeight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonTiltToMinHeight.Name = "buttonTiltToMinHeight";
			this.buttonTiltToMinHeight.TabIndex = 8;
			this.buttonTiltToMinHeight.Tag = "Form_Operation_TiltPart_Tilt";
			this.buttonTiltToMinHeight.Text = "Tilt";
			this.buttonTiltToMinHeight.UseVisualStyleBackColor = true;
			this.buttonTiltToMinHeight.Click += new System.EventHandler(this.buttonTiltToMinHeight_Click);
			ControlUtil.SetControlToFixedSize(this.buttonTiltToMinHeight, valneVex.Globals.StandardDialogButtonSize);
			// 
			// buttonResetTilt
			// 
			this.buttonResetTilt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonResetTilt.Name = "buttonResetTilt";
			this.buttonResetTilt.TabIndex = 11;
			this.buttonResetTilt.Tag = "General_Reset";
			this.buttonResetTilt.Text = "Reset";
			this.buttonResetTilt.UseVisualStyleBackColor = true;
			this.buttonResetTilt.Click += new System.EventHandler(this.buttonResetTilt_Click);
			ControlUtil.SetControlToFixedSize(this.buttonResetTilt, valneVex.Globals.StandardDialogButtonSize);
			// 
			// PartPreviewPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.Controls.Add(this.CustomTableLayoutPanel);
			this.Name = "PartPreviewPanel";
			this.Size = new System.Drawing.Size(356, 724);
			this.CustomTableLayoutPanelTilting.ResumeLayout(false);
			this.CustomTableLayoutPanel.ResumeLayout(false);
			this.CustomTableLayoutPanel.PerformLayout();
			this.groupBoxPreview.ResumeLayout(false);
			this.groupBoxPreview.PerformLayout();
			this.CustomTableLayoutPanelPreview.ResumeLayout(false);
			this.CustomTableLayoutPanelPreview.PerformLayout();
			this.groupBoxPreviewInfo.ResumeLayout(false);
			this.CustomTableLayoutPanel4.ResumeLayout(false);
			this.CustomTableLayoutPanel2.ResumeLayout(false);
			this.CustomTableLayoutPanel2.PerformLayout();
			this.CustomTableLayoutPanel3.ResumeLayout(false);
			this.CustomTableLayoutPanel3.PerformLayout();
			this.CustomTableLayoutPanel1.ResumeLayout(false);
			this.CustomTableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		/// <summary>
		/// Outer layout table; AbsoluteHeight and the Hide methods rewrite the height of its row 0.
		/// </summary>
		private CustomTableLayoutPanel CustomTableLayoutPanel;
		private UIToolbox.CheckGroupBox groupBoxPreview;
		private Label labelType;
		private CustomComboBox.CustomComboBox comboBoxType;
		private GroupBox groupBoxPreviewInfo;
		private CustomTableLayoutPanel CustomTableLayoutPanel4;
		private CustomTableLayoutPanel CustomTableLayoutPanel2;
		private valneVex.Components.CustomTextBox textBoxSize;
		private Label label3;
		private Label label2;
		private CustomTableLayoutPanel CustomTableLayoutPanel3;
		private Label label5;
		private Label label4;
		private valneVex.Components.CustomTextBox textBoxScaledSize;
		private CustomTableLayoutPanel CustomTableLayoutPanel1;
		private Label label1;
		private CheckBox checkBoxX;
		private CheckBox checkBoxY;
		private CheckBox checkBoxZ;
		private CustomTableLayoutPanel CustomTableLayoutPanelPreview;
		private Label labelPartName;
		private Label labelMaterial;
		private Label labelHeight;
		private Label labelSelectedPartName;
		private Label labelSelectedHeight;
		private Label labelStatus;
		private Label labelSelectedStatus;
		private ComboBox comboBoxMaterial;
		private Label labelInBlanks;
		private Button buttonShowBlanksWithPart;
		private Label labelMaterialString;
		private valneVex.Components.CustomTextBox textBoxMaterialString;
		private CustomTableLayoutPanel CustomTableLayoutPanelTilting;
		private Label labelReset;
		private Button buttonTiltToMinHeight;
		private Button buttonResetTilt;
		#endregion
	}
}
