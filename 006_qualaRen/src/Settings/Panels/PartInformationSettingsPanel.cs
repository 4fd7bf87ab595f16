/*
 * Shows a settings panel that lists part information entries and lets the user create, edit, copy,
 * reorder by drag and drop, export and delete them. The list in profileOLV is always rebuilt by
 * GetPartInformation from a fresh PartInformationSet, and that set is kept in partInfoSet for
 * later changes. Each change is applied to a set, written with SaveAll and followed by a reload.
 * When SaveAll throws, the panel shows an error box and undoes the change in memory before
 * reloading. The constructor must build the controls first, then apply settings and hide buttons,
 * and only then fill the type combo box and the list.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using valneVex;
using valneVex.AppLogic;
using valneVex.Components;
using valneVex.Settings;
using valneVex.Settings.Panels;
using landaRex;

using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Graphics;
using Sylenix.Utils;

using InterfaceListView;

using InfoBox;
using Color = System.Drawing.Color;

namespace qualaRen.Settings.Panels
{
	/// <summary>
	/// This class creates part information settings view.
	/// </summary>
	public class PartInformationSettingsPanel : SettingsBasePanel
	{
		/// <summary>
		/// Replaced with a new instance on every reload. Create, drag and delete go through it, so
		/// it always holds the objects behind the current list rows.
		/// </summary>
		private PartInformationSet partInfoSet;
		
		private System.ComponentModel.IContainer components;
		private CustomTableLayoutPanel CustomTableLayoutPanelContent;
		private GroupBox groupBoxData;
		private CustomTableLayoutPanel CustomTableLayoutPanelData;
		private Label labelName;
		private Label labelLabel;
		private CustomTextBox textBoxLabel;
		private Label labelType;
		private ComboBox comboBoxType;
		private Label labelHide;
		private CheckBox checkBoxHide;
		private Label labelReadOnly;
		private CheckBox checkBoxReadOnly;
		
        public PartInformationSettingsPanel()
		{
			this.InitializeComponent();
			
			Globals.SetLabelFont(this);

			// Accomodate the height of group box.
			this.mBasisSize.Height += (int)ControlUtil.GetControlAbsoluteHeight(this.groupBoxData, false);
			
			// Runs after InitializeComponent so that the controls exist when editing may be turned
			// off.
			this.LoadSettings();
			this.InitializeDataControl(this.groupBoxData);
			this.HideResetButton();
			this.HideImportButton();
			this.HidePrintButton();
			this.AllowDragDrop = true;
			
			// The type choices are filled before the list is loaded and its first row is selected.
			GetPropertyTypes();
			GetPartInformation();
		}

		private void LoadSettings()
		{
			// When there is no AppGlobals instance, editing stays enabled.
			if (null != AppGlobals.Instance())
			{
		    	// This is an unboxing cast, so a missing or non-boolean value throws instead of
		    	// falling back to a default.
		    	bool partInfoSetupEdit = (bool)AppGlobals.Instance().GetValue(
		    		"partInfoSetupEdit");
				
				if (!partInfoSetupEdit)
				{
					this.SetNoEdit();
				}
			}
		}
		
		/// <summary>
		/// Adds seven choices, each with a translated display text and a fixed type id. The combo
		/// index follows the order of the adds, so "string" is 0 and "directory" is 6.
		/// </summary>
		private void GetPropertyTypes()
		{
			if (this.comboBoxType == null) return;
			
			this.comboBoxType.Items.Add(
				new PartInformationSettingsPanel.PropertyType(
					MultiLanguageUtil.TranslateStringID("PropertyType_String", "Text"),
					"string"));
			
			this.comboBoxType.Items.Add(
				new PartInformationSettingsPanel.PropertyType(
					MultiLanguageUtil.TranslateStringID("PropertyType_Enum", "List"),
					"enum"));
			
			this.comboBoxType.Items.Add(
				new PartInformationSettingsPanel.PropertyType(
					MultiLanguageUtil.TranslateStringID("PropertyType_Bool", "Switch"),
					"boolean"));
			
			this.comboBoxType.Items.Add(
				new PartInformationSettingsPanel.PropertyType(
					MultiLanguageUtil.TranslateStringID("PropertyType_Int", "Integer number"),
					"Int32"));

			this.comboBoxType.Items.Add(
				new PartInformationSettingsPanel.PropertyType(
					MultiLanguageUtil.TranslateStringID("PropertyType_Double", "Floating-point number"),
					"double"));

			this.comboBoxType.Items.Add(
				new PartInformationSettingsPanel.PropertyType(
					MultiLanguageUtil.TranslateStringID("PropertyType_FilePath", "File path"),
					"file"));
			
			this.comboBoxType.Items.Add(
				new PartInformationSettingsPanel.PropertyType(
					MultiLanguageUtil.TranslateStringID("PropertyType_DirectoryPath", "Directory path"),
					"directory"));
		}

		/// <summary>
		/// Wraps each stored entry in a ProfileItem that shows its Name in black, regular style.
		/// </summary>
		private void GetPartInformation()
		{
			this.profileOLV.ClearObjects();

			this.partInfoSet = new PartInformationSet();
			PartInformation[] partInformations = this.partInfoSet.GetAll();
			
			if (null != partInformations && partInformations.Length > 0)
			{
				foreach(PartInformation partInformation in partInformations)
				{
					this.profileOLV.AddObject(new ProfileItem(partInformation, partInformation.Name, Color.Black, FontStyle.Regular, null));
				}
				
				// Selecting row 0 and scrolling to it gives a non-empty list a defined selection
				// after every reload.
				this.profileOLV.SelectedIndex = 0;
				this.profileOLV.EnsureVisible(0);
				
				this.UpdateOLVSize();
			}
			else
			{
				// With no rows there is no selection change, so the data fields are cleared
				// directly.
				this.SetSelectedObjectData();
			}
		}
		
		/// <summary>
		/// Moves each dragged entry to the drop index in turn and saves. It then reloads and
		/// selects the moved rows again.
		/// </summary>
		protected override void ItemDropped(
			int droppedToIndex, 
			List<ProfileItem> draggedProfiles)
		{
		    if (null == draggedProfiles) return;
		    
		    this.partInfoSet.GetAll();
		    foreach (ProfileItem draggedItem in draggedProfiles)
		    {
		        if (null != draggedItem && null != draggedItem.ItemObject)
		        {
                    this.partInfoSet.MovePartInformation(
		                draggedItem.ItemObject as PartInformation, 
		                droppedToIndex);
		        }
		    }
		    
		    try 
		    {
		        this.partInfoSet.SaveAll();
		    }
		    catch (Exception ex)
		    {
		        Globals.ShowMessageBox(
		        	ex.Message,
		            new object[] {
		            	MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"),
		                InformationBoxButtons.OK,
		                InformationBoxIcon.Error});
		                
		        // On a failed save the method returns before the reload and reselection.
		        return;
		    }

		    // The reload builds new ProfileItem and PartInformation objects, so the dragged items
		    // can't be compared by reference. The loop below matches them by Name.
		    this.GetPartInformation();

		    if (null != this.profileOLV && null != this.profileOLV.Objects)
		    {
		        this.profileOLV.SelectedIndices.Clear();
		        
		        int index = 0;
		        foreach (ProfileItem profile in this.profileOLV.Objects)
		        {
		            if (null != profile && null != profile.ItemObject)
		            {
		                foreach (ProfileItem draggedItem in draggedProfiles)
		                {
		                    if (null != draggedItem && null != draggedItem.ItemObject)
		                    {
                                if ((profile.ItemObject as PartInformation).Name == 
		                        	(draggedItem.ItemObject as PartInformation).Name)
		                        {
		                            // Break stops after the first matching dragged item, so each
		                            // row index is added at most once.
		                            this.profileOLV.SelectedIndices.Add(index);
		                            break;
		                        }
		                    }
		                }
		                index++;
		            }
		        }
		        
		        if (this.profileOLV.SelectedIndices.Count > 0) 
		        {
		            // Scrolls to the first reselected row, for example index 2 if the moved rows
		            // landed at 2 and 3.
		            this.profileOLV.EnsureVisible(this.profileOLV.SelectedIndices[0]);
		        }
		    }
		}
		
		/// <summary>
		/// Returns false without touching the controls when the base class declines. Otherwise it
		/// fills the fields from a single valid selection, or clears every field, including the
		/// type choice.
		/// </summary>
		protected override bool SetSelectedObjectData()
		{
		    if (!base.SetSelectedObjectData()) return false;
		    
			if (IsExactlyOneValidItemSelected())
			{
				// Both check boxes are reset first, so an entry that is not a PartInformation
				// leaves them unchecked.
				this.checkBoxReadOnly.Checked = false;
				this.checkBoxHide.Checked = false;

				PartInformation partInformation = 
					(this.profileOLV.SelectedObject as ProfileItem).ItemObject as PartInformation;
				
				if (null != partInformation)
				{
					this.textBoxLabel.Text = partInformation.Label;

					this.checkBoxHide.Checked = partInformation.Hidden;
				}
			}
			else
			{
				this.textBoxLabel.Text = "";
				this.comboBoxType.SelectedIndex = -1;
				this.checkBoxReadOnly.Checked = false;
				this.checkBoxHide.Checked = false;
			}
			
			return true;
		}
		
		/// <summary>
		/// Rejects an empty name and any name that matches an existing one while ignoring case. For
		/// example, "shade" is refused when "Shade" exists. It then adds the entry, saves, reloads
		/// and selects it.
		/// </summary>
		protected override bool CreateNewObject()
		{
			LocString locStr;
		    
			if (null != this.textBoxNewSettingName && this.textBoxNewSettingName.Text == "")
			{
				locStr = new LocString("Msg_SelectSpecificPlease", "Please select name");
				locStr.InsertParameter("p1", 
					MultiLanguageUtil.TranslateStringID("General_name", "name"));
				LocString locStrError = new LocString("Msg_Title_Error", "Error");

				Globals.ShowMessageBox(locStr.GetString(), 
					new object[]
					{
						locStrError.GetString(),
						InformationBoxButtons.OK,
						InformationBoxIcon.Error
					});
				return false;
			}
			
			PartInformation newPartInformation = null;

			if (null != this.profileOLV && null != this.profileOLV.Objects)
			{
				foreach (ProfileItem item in this.profileOLV.Objects)
				{
					if (null == item && null != item.ItemObject) continue;

                    newPartInformation = item.ItemObject as PartInformation;
                    if (null != newPartInformation && 
                    	StringUtil.EqualsNonCaseSensitive(
							newPartInformation.Name, 
							this.textBoxNewSettingName.Text))
					{
						// The fallback text already contains the name, and p1 is also set for the
						// translated version.
						locStr = new LocString(
							"Form_Settings_PartInfo_CannotCreatePartInfo",
							string.Format("Cannot create part information '{0}', the name is already in use.", 
								newPartInformation.Name));
						
						locStr.InsertParameter("p1", newPartInformation.Name);
						
						LocString locStrError = new LocString(
							"Msg_Title_Error", "Error");

						Globals.ShowMessageBox(locStr.GetString(), new object[] 
						{
							locStrError.GetString(),
							InformationBoxButtons.OK,
							InformationBoxIcon.Error
						});
						
						return false;
					}
				}
			}

			// An empty label takes the name, so name "Shade" with no label is stored with label
			// "Shade".
			if (null != this.textBoxLabel && this.textBoxLabel.Text == "")
			{
				this.textBoxLabel.Text = this.textBoxNewSettingName.Text;
			}
			
			if (null == this.partInfoSet)
				this.partInfoSet = new PartInformationSet();
			
			if (null != this.textBoxNewSettingName && 
			    null != this.textBoxLabel && 
			    null != this.checkBoxHide)
			{
				newPartInformation = 
				    this.partInfoSet.AddPartInformation(
				        this.textBoxNewSettingName.Text,
				        this.textBoxLabel.Text,
				        this.checkBoxHide.Checked);
			}
			
			try 
			{
			    this.partInfoSet.SaveAll();
			}
			catch (Exception ex)
			{
		        Globals.ShowMessageBox(
					ex.Message,
		            new object[] {
		            	MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"),
		                InformationBoxButtons.OK,
		                InformationBoxIcon.Error});
			    
			    // Takes the unsaved entry back out so the set matches what was stored, then
			    // reloads the list.
			    this.partInfoSet.RemovePartInformation(newPartInformation);
		        this.GetPartInformation();
			    return false;
			}

		    this.GetPartInformation();
			this.SelectItem(newPartInformation);
			
			return true;
		}
		
		/// <summary>
		/// Needs the base edit to succeed and an edited object, and a label that is not empty. The
		/// old name, label and hidden flag are kept, the new values are written onto the object,
		/// and the old ones are restored if saving fails.
		/// </summary>
		protected override bool EditSelectedObject()
		{
			if (base.EditSelectedObject() && this.mEditedObject != null)
			{
				LocString locStr;
				if (this.textBoxLabel.Text == "")
				{
					locStr = new LocString("Msg_SelectSpecificPlease", "Please select label");
					locStr.InsertParameter("p1", 
						MultiLanguageUtil.TranslateStringID("General_label", "label"));
					LocString locStrError = new LocString("Msg_Title_Error", "Error");
	
					Globals.ShowMessageBox(locStr.GetString(), 
						new object[]
						{
							locStrError.GetString(),
							InformationBoxButtons.OK,
							InformationBoxIcon.Error
						});
					return false;
				}

				PartInformation partInformation = 
				    this.mEditedObject.ItemObject as PartInformation;
				    
				// These copies let a failed save put the object back exactly as it was.
				string oldName = partInformation.Name;
				string oldLabel = partInformation.Label;
				bool oldHidden = partInformation.Hidden;
				
				partInformation.Name = this.textBoxNewSettingName.Text;
				partInformation.Label = this.textBoxLabel.Text;
				
				PartInformationSettingsPanel.PropertyType propertyType;
				if (this.comboBoxType.SelectedItem != null)
				{
					propertyType = this.comboBoxType.SelectedItem as PartInformationSettingsPanel.PropertyType;
				}
				
				partInformation.Hidden = this.checkBoxHide.Checked;
				
				PartInformationSet partInfoSet = new PartInformationSet();
				
                try 
                {
                    partInfoSet.SaveAll();
                }
                catch (Exception ex)
                {
			        Globals.ShowMessageBox(
						ex.Message,
			            new object[] {
			            	MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"),
			                InformationBoxButtons.OK,
			                InformationBoxIcon.Error});
	                
					partInformation.Name = oldName;
					partInformation.Label = oldLabel;
					partInformation.Hidden = oldHidden;
	    		    this.GetPartInformation();
			        this.SelectItem(partInformation);
                    return false;
                }
				
			    this.GetPartInformation();
				this.SelectItem(partInformation);

				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Works only when exactly one row is selected. The copy takes the label and hidden flag
		/// shown in the edit controls, which may differ from the stored values if the user changed
		/// them without saving.
		/// </summary>
		protected override bool CopySelectedObject(string copyName)
		{
			if (this.profileOLV.SelectedIndices.Count == 1)
			{
			    PartInformationSet infoset = new PartInformationSet();
			    
				PartInformation partInformation =
					infoset.AddPartInformation(
						copyName,
						this.textBoxLabel.Text,
						this.checkBoxHide.Checked);
			    
			    try
			    {
			        infoset.SaveAll();
			    }
                catch (Exception ex)
                {
			        Globals.ShowMessageBox(
						ex.Message,
			            new object[] {
			            	MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"),
			                InformationBoxButtons.OK,
			                InformationBoxIcon.Error});
			        
			        // On a failed save the copy is removed from that set and the list is reloaded,
			        // so no half-made row is shown.
			        infoset.RemovePartInformation(partInformation);
			        this.GetPartInformation();
                    return false;
                }
			    
			    this.GetPartInformation();
				this.SelectItem(partInformation);
			    
				return true;
			}
			return false;
		}

		protected override void Export(HDDBExport hddbExport, object obj)
		{
			if (null == hddbExport || null == obj) return;
			
			// Objects of any other type are skipped silently.
			if (!(obj is PartInformation)) return;
		    
		    hddbExport.ExportObject(obj as PartInformation);
		}
		
		/// <summary>
		/// Leaves locStrMsg unchanged when obj is not a PartInformation. The fallback text has no
		/// {0}, so string.Format returns it as is, and [p1] is filled by InsertParameter.
		/// </summary>
		protected override void DeleteGetWarningMessagesSingle(ref LocString locStrMsg, object obj)
		{
		    PartInformation partInformation = obj as PartInformation;
		    if (null != partInformation)
		    {
				locStrMsg = new LocString("Form_Settings_PartInfo_DeleteProfile", 
					string.Format("Delete the part information '[p1]' ?", partInformation.Name));

				locStrMsg.InsertParameter("p1", partInformation.Name);
		    }
		}
		
		protected override void DeleteGetWarningMessagesMultiple(ref LocString locStrMsg)
		{
			locStrMsg = new LocString("Form_Settings_PartInfo_DeleteProfiles", 
				"Delete all selected part informations?");
		}
		
		/// <summary>
		/// Removes the entry from the in-memory set only. Storing the result is done later by
		/// DeleteSaveToDatabase. Returns false when obj is not a PartInformation or no set is
		/// loaded.
		/// </summary>
		protected override bool DeleteSingleObject(object obj)
		{
		    PartInformation partInformation = obj as PartInformation;
		    if (null != partInformation && null != this.partInfoSet)
		    {
                this.partInfoSet.RemovePartInformation(partInformation);
    			return true;
		    }
		    return false;
		}
		
		/// <summary>
		/// Writes every removal made by DeleteSingleObject in one SaveAll. Exceptions are not
		/// caught here.
		/// </summary>
		protected override void DeleteSaveToDatabase()
		{
		    if (null != this.partInfoSet)
		    {
		        this.partInfoSet.SaveAll();
		    }
		}
		
		/// <summary>
		/// The reload replaces partInfoSet, so the deleted entries disappear from both the list and
		/// the set.
		/// </summary>
		protected override void DeleteDoneUpdateList()
		{
		    this.GetPartInformation();
		}

		/// <summary>
		/// Puts an entry back into the in-memory set. Nothing is saved here.
		/// </summary>
		protected override void DeleteAddToDatabase(object obj)
		{
		    PartInformation partInformation = obj as PartInformation;
		    if (null != partInformation && null != this.partInfoSet)
		    {
		        this.partInfoSet.AddPartInformation(partInformation);
		    }
		}


		private void checkBoxHide_CheckedChanged(object sender, EventArgs e)
		{
			
		}
		
		private void checkBoxReadOnly_CheckedChanged(object sender, EventArgs e)
		{
		    
		}
		
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer's component container only on an explicit dispose, not from a
			// finalizer.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Builds a one-cell content table that holds the "Data" group box. Inside it, a two-column
		/// table has a 150-pixel label column and two rows of 35 pixels: the label text box and the
		/// hide check box. Tag values hold the string ids used for translated captions.
		/// </summary>
		private void InitializeComponent()
		{
			this.CustomTableLayoutPanelContent = new CustomTableLayoutPanel();
			this.groupBoxData = new GroupBox();
			this.CustomTableLayoutPanelData = new CustomTableLayoutPanel();
			this.labelLabel = new Label();
			this.textBoxLabel = new CustomTextBox();
			this.labelName = new Label();
			this.labelHide = new Label();
			this.checkBoxHide = new CheckBox();
			this.labelType = new Label();
			this.comboBoxType = new ComboBox();
			this.labelReadOnly = new Label();
			this.checkBoxReadOnly = new CheckBox();
			this.panelContent.SuspendLayout();
			this.CustomTableLayoutPanelContent.SuspendLayout();
			this.groupBoxData.SuspendLayout();
			this.CustomTableLayoutPanelData.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelContent
			// 
			this.panelContent.Controls.Add(this.CustomTableLayoutPanelContent);
			// 
			// CustomTableLayoutPanelContent
			// 
			this.CustomTableLayoutPanelContent.ColumnCount = 1;
			this.CustomTableLayoutPanelContent.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.CustomTableLayoutPanelContent.Controls.Add(this.groupBoxData, 0, 0);
			this.CustomTableLayoutPanelContent.Dock = DockStyle.Fill;
			this.CustomTableLayoutPanelContent.Location = new Point(0, 0);
			this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
			this.CustomTableLayoutPanelContent.RowCount = 1;
			this.CustomTableLayoutPanelContent.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.CustomTableLayoutPanelContent.TabIndex = 2;
			// 
			// groupBoxData
			// 
			this.groupBoxData.Controls.Add(this.CustomTableLayoutPanelData);
			this.groupBoxData.Dock = DockStyle.Fill;
			this.groupBoxData.Location = new Point(3, 3);
			this.groupBoxData.Name = "groupBoxData";
			this.groupBoxData.TabIndex = 0;
			this.groupBoxData.TabStop = false;
			this.groupBoxData.Tag = "General_Data";
			this.groupBoxData.Text = "Data";
			// 
			// CustomTableLayoutPanelData
			// 
			this.CustomTableLayoutPanelData.ColumnCount = 2;
			this.CustomTableLayoutPanelData.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
			this.CustomTableLayoutPanelData.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.CustomTableLayoutPanelData.Controls.Add(this.labelLabel, 0, 0);
			this.CustomTableLayoutPanelData.Controls.Add(this.textBoxLabel, 1, 0);
			this.CustomTableLayoutPanelData.Controls.Add(this.labelHide, 0, 1);
			this.CustomTableLayoutPanelData.Controls.Add(this.checkBoxHide, 1, 1);
			this.CustomTableLayoutPanelData.Dock = DockStyle.Fill;
			this.CustomTableLayoutPanelData.Location = new Point(3, 16);
			this.CustomTableLayoutPanelData.Name = "CustomTableLayoutPanelData";
			this.CustomTableLayoutPanelData.RowCount = 3;
			this.CustomTableLayoutPanelData.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
			this.CustomTableLayoutPanelData.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
			this.CustomTableLayoutPanelData.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.CustomTableLayoutPanelData.Size = new Size(406, 70);
			this.CustomTableLayoutPanelData.TabIndex = 0;
			// 
			// labelLabel
			// 
			this.labelLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			this.labelLabel.AutoSize = true;
			this.labelLabel.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.labelLabel.Location = new Point(3, 11);
			this.labelLabel.Name = "labelLabel";
			this.labelLabel.Size = new Size(144, 13);
			this.labelLabel.TabIndex = 0;
			this.labelLabel.Tag = "General_Label";
			this.labelLabel.Text = "Label";
			// 
			// textBoxLabel
			// 
			this.textBoxLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			this.textBoxLabel.Location = new Point(153, 7);
			this.textBoxLabel.Name = "textBoxLabel";
			this.textBoxLabel.Size = new Size(250, 20);
			this.textBoxLabel.TabIndex = 1;
			// 
			// labelName
			// 
			this.labelName.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			this.labelName.AutoSize = true;
			this.labelName.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.labelName.Location = new Point(3, 11);
			this.labelName.Name = "labelName";
			this.labelName.Size = new Size(344, 13);
			this.labelName.TabIndex = 0;
			this.labelName.Tag = "General_Name";
			this.labelName.Text = "Name";
			// 
			// labelHide
			// 
			this.labelHide.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			this.labelHide.AutoSize = true;
			this.labelHide.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.labelHide.Location = new Point(3, 46);
			this.labelHide.Name = "labelHide";
			this.labelHide.Size = new Size(144, 13);
			this.labelHide.TabIndex = 2;
			this.labelHide.Tag = "General_Hide";
			this.labelHide.Text = "Hide";
			// 
			// checkBoxHide
			// 
			this.checkBoxHide.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			this.checkBoxHide.AutoSize = true;
			this.checkBoxHide.Location = new Point(153, 45);
			this.checkBoxHide.Name = "checkBoxHide";
			this.checkBoxHide.Size = new Size(250, 14);
			this.checkBoxHide.TabIndex = 3;
			this.checkBoxHide.UseVisualStyleBackColor = true;
			this.checkBoxHide.CheckedChanged += new EventHandler(this.checkBoxHide_CheckedChanged);
			// 
			// labelType
			// 
			this.labelType.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			this.labelType.AutoSize = true;
			this.labelType.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.labelType.Location = new Point(3, 11);
			this.labelType.Name = "labelType";
			this.labelType.Size = new Size(144, 13);
			this.labelType.TabIndex = 0;
			this.labelType.Tag = "General_Type";
			this.labelType.Text = "Type";
			// 
			// comboBoxType
			// 
			this.comboBoxType.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			this.comboBoxType.Location = new Point(3, 11);
			this.comboBoxType.Name = "comboBoxType";
			this.comboBoxType.Size = new Size(144, 13);
			this.comboBoxType.TabIndex = 0;
			this.comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
			// 
			// labelReadOnly
			// 
			this.labelReadOnly.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			this.labelReadOnly.AutoSize = true;
			this.labelReadOnly.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.labelReadOnly.Location = new Point(3, 11);
			this.labelReadOnly.Name = "labelType";
			this.labelReadOnly.Size = new Size(144, 13);
			this.labelReadOnly.TabIndex = 0;
			this.labelReadOnly.Tag = "General_ReadOnly";
			this.labelReadOnly.Text = "Read only";
			// 
			// checkBoxReadOnly
			// 
			this.checkBoxReadOnly.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			this.checkBoxReadOnly.AutoSize = true;
			this.checkBoxReadOnly.Location = new Point(153, 45);
			this.checkBoxReadOnly.Name = "checkBoxReadOnly";
			this.checkBoxReadOnly.Size = new Size(250, 14);
			this.checkBoxReadOnly.TabIndex = 3;
			this.checkBoxReadOnly.UseVisualStyleBackColor = true;
			this.checkBoxReadOnly.CheckedChanged += new EventHandler(this.checkBoxReadOnly_CheckedChanged);
			// 
			// PartInformationSettingsPanel
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Name = "PartInformationSettingsPanel";
			this.panelContent.ResumeLayout(false);
			this.CustomTableLayoutPanelContent.ResumeLayout(false);
			this.groupBoxData.ResumeLayout(false);
			this.CustomTableLayoutPanelData.ResumeLayout(false);
			this.CustomTableLayoutPanelData.PerformLayout();
			this.ResumeLayout(false);
		}
		
        /// <summary>
        /// Pairs a display text with a type id, so the combo box shows translated text while the
        /// code reads the id through GetTypeID.
        /// </summary>
        public class PropertyType
        {
            private string name;
            private string typeID;

            public string GetName()
            {
                return this.name;
            }
            public string GetTypeID()
            {
                return this.typeID;
            }

            public PropertyType(string _name, string _typeID)
            {
                this.name = _name;
                this.typeID = _typeID;
            }
            
            /// <summary>
            /// ComboBox uses ToString for each item's displayed text, so the translated name is
            /// what the user sees.
            /// </summary>
            public override string ToString()
            {
                return this.name;
            }
        }
	}
}
