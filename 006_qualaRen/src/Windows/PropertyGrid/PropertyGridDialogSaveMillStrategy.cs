/*
 * Shows a dialog that saves the current mill strategy into an existing profile or into a newly
 * named one. The constructor picks the name control: a combo box of the passed profiles, or, when
 * none are passed, an editable name box in save-as-new mode. InsertPanels then embeds a
 * MillStrategyDataPanel bound to the chosen profile. Changing the combo selection must pass
 * ShowMillStrategy.PasswordControl and raises ComboBoxProfileNameSelectedEvent, while the
 * save-as-new button toggles between the two modes. OK checks a new name for being empty or a
 * duplicate, then has the panel write the strategy under mProfile.Name; mProfile is the state
 * every path reads and replaces.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sylenix.Dental;
using Sylenix.Utils;
using InfoBox;
using qualaRen;
using qualaRen.Commands;
using qualaRen.Settings.Panels;
using valneVex;
using valneVex.AppLogic;
using valneVex.Components;
using valneVex.Graphics;
using valneVex.Windows.Dialogs;
using landaRex;

namespace qualaRen.Windows.PropertyGrid
{
	public class PropertyGridDialogSaveMillStrategy : Form
	{
		/// <summary>
		/// Receives the combo box index, which equals the position in the constructor's profiles
		/// array because InitializeProfilesComboBox adds items in array order and none are removed.
		/// </summary>
		public delegate void ComboBoxProfileNameSelected(int selectedIndex);

		/// <summary>
		/// Chooses image plus tooltip or a text label for buttonSaveNew; it is not reassigned in
		/// this class.
		/// </summary>
		private bool mUseProfileButtonImages = true;
		private Sylenix.Dental.MillStrategyProfileSet mMillStrategyProfileSet;
		private Sylenix.Dental.MillStrategy mMillStrategy;
		private ComboBox mComboBoxProfileNames;
		private MillStrategyDataPanel mMillStrategyDataPanel;
		/// <summary>
		/// Mirrors mInSaveAsNewMode so callers can read through NewName whether the dialog ended in
		/// save-as-new mode.
		/// </summary>
		private bool mNewName;
		private DomainModel mModel;
		private ModelView3D mModelView;
		private MillStrategyProfile[] mProfiles;
		private ToolTip mToolTip;
		/// <summary>
		/// Profile shown in the data panel and saved by OK; it is replaced on selection change, on
		/// entering save-as-new (fresh profile) and on leaving it (combo selection).
		/// </summary>
		private MillStrategyProfile mProfile;
		/// <summary>
		/// Toggled only by SetSaveParameterNew; while true the name box is editable and OK
		/// validates the typed name.
		/// </summary>
		private bool mInSaveAsNewMode;
		/// <summary>
		/// Lets Dispose(bool) run its release steps once, whether reached from Dispose, the base
		/// class or the finalizer.
		/// </summary>
		private bool mHasBeenDisposed;
		private System.ComponentModel.IContainer components;
		private CustomTableLayoutPanel CustomTableLayoutPanelContent;
		private CustomTableLayoutPanel CustomTableLayoutPanelButtons;
		private Button buttonOK;
		private Button buttonCancel;
		private CustomTableLayoutPanel CustomTableLayoutPanelProfileName;
		private Button buttonSaveNew;
		private CustomTextBox textBoxProfileName;

		public event ComboBoxProfileNameSelected ComboBoxProfileNameSelectedEvent;

		/// <summary>
		/// Reads mProfile.Name, so after OK in save-as-new mode it returns the name typed by the
		/// user.
		/// </summary>
		public string ProfileName
		{
			get
			{
                return mProfile.Name;
			}
		}

		public bool NewName
		{
			get
			{
				return mNewName;
			}
		}

		public PropertyGridDialogSaveMillStrategy(DomainModel model, ModelView3D modelView, MillStrategyProfile[] profiles, MillStrategyProfile selectedProfile, MillStrategy millStrategy, MillStrategyProfileSet millStrategyProfileSet)
		{
            Font = SystemFonts.MessageBoxFont;
			InitializeComponent();
			valneVex.Globals.SetLabelFont(this);
			Load += ParameterProfileDialog_Load;
			mModel = model;
			mModelView = modelView;
            mMillStrategyProfileSet = millStrategyProfileSet;
            mProfile = selectedProfile;
			mProfiles = profiles;
			mMillStrategy = millStrategy;
			// InsertPanels copies this size into MinimumSize, so the dialog opens at 400 x 490 and
			// cannot shrink below it until Load recalculates the minimum height.
			Size = new Size(400, 490);
			mComboBoxProfileNames = new ComboBox();
			mComboBoxProfileNames.DropDownStyle = ComboBoxStyle.DropDownList;
            if (mProfiles != null && mProfiles.Length > 0)
			{
				if (mUseProfileButtonImages)
				{
					ControlUtil.InsertButtonImage(buttonSaveNew, valneVex.Globals.imBmpButtonOpProfileSaveAsNew);
					if (mToolTip == null)
					{
						mToolTip = ControlUtil.CreateCommonToolTip();
					}
					mToolTip.SetToolTip(buttonSaveNew, MultiLanguageUtil.TranslateStringID("General_SaveAsNew", "Save as new"));
				}
				InitializeProfilesComboBox();
                SetProfileNameLayout(true);
			}
			else
			{
				// Runs before InsertPanels, so the data panel is still null here and only mProfile
				// receives the fresh profile; InsertPanels hands it to the panel afterwards.
				SetSaveParameterNew();
				if (mUseProfileButtonImages)
				{
					ControlUtil.InsertButtonImage(buttonSaveNew, valneVex.Globals.imBmpButtonOpProfileSaveAsNew);
					if (mToolTip == null)
					{
						mToolTip = ControlUtil.CreateCommonToolTip();
					}
					mToolTip.SetToolTip(textBoxProfileName, MultiLanguageUtil.TranslateStringID("General_SaveAsNew", "Save as new"));
				}
				// Without stored profiles there is no combo selection to fall back to, so
				// save-as-new mode cannot be left.
				buttonSaveNew.Enabled = false;
			}
			InsertPanels();
		}

		private void ParameterProfileDialog_Load(object sender, EventArgs e)
		{
            // Attached only now, so selections made while building the combo box raise no handler.
            // The initial selection normally matches mProfile by name, so the call changes
            // nothing; it switches, through the password check, only when the item matched by ID
            // carries a different name.
            mComboBoxProfileNames.SelectedIndexChanged += new EventHandler(mComboBoxProfileNames_SelectedIndexChanged);
            ProfileSelectedIndexChanged();
			ControlUtil.SetDialogPosition(this, Globals.GetApplicationForm());
			int captionAndBordersHeight = SystemInformation.CaptionHeight + SystemInformation.FrameBorderSize.Height * 2;
			// Example: caption 23 plus borders 2 × 4, absolute table rows of 76 and a panel
			// minimum of 200 give 23 + 8 + 76 + 200 = 307; the width is kept.
			int minimumHeight = (int)((float)captionAndBordersHeight + ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelContent) + (float)mMillStrategyDataPanel.GetMinimumHeight());
			MinimumSize = new Size(MinimumSize.Width, minimumHeight);
			if (mMillStrategyDataPanel != null)
			{
				mMillStrategyDataPanel.ListViewDefaultsResize();
				mMillStrategyDataPanel.SetSelectedObjectData();
			}
		}

		/// <summary>
		/// Matches by ID, not name; if several items share the ID the last wins, and if none match,
		/// SelectedIndex stays -1.
		/// </summary>
		private void InitializeProfilesComboBox()
		{
			if (mProfiles != null && mProfiles.Length > 0)
			{
				int profileIndex = 0;
                foreach (MillStrategyProfile paramSetProfile in mProfiles)
				{
					mComboBoxProfileNames.Items.Add(paramSetProfile);
					if (mProfile != null && mProfile.ID == paramSetProfile.ID)
					{
						mComboBoxProfileNames.SelectedIndex = profileIndex;
					}
					profileIndex++;
				}
			}
		}

        private void mComboBoxProfileNames_SelectedIndexChanged(object sender, EventArgs e)
		{
			ProfileSelectedIndexChanged();
		}

		private void ProfileSelectedIndexChanged()
		{
			if (mComboBoxProfileNames.SelectedIndex > -1 && mMillStrategyDataPanel != null && textBoxProfileName != null)
			{
                MillStrategyProfile millStrategyProfile = mComboBoxProfileNames.SelectedItem as MillStrategyProfile;
				// Switching to another profile requires the password check to pass; if it fails,
				// mProfile, the panel and the text box keep the previous profile and the combo
				// box returns to it.
				if (millStrategyProfile != null && (mProfile == null || mProfile.Name != millStrategyProfile.Name) && ShowMillStrategy.PasswordControl(millStrategyProfile,true,this))
				{
                    mProfile = millStrategyProfile;
					mMillStrategyDataPanel.Profile = mProfile;
					mMillStrategyDataPanel.SetSelectedObjectData();
					textBoxProfileName.Text = mComboBoxProfileNames.SelectedItem.ToString();

                    // Copying the delegate first keeps a handler removed between the null check
                    // and the call from causing a null invocation.
                    ComboBoxProfileNameSelected comboBoxProfileNameSelectedHandler = ComboBoxProfileNameSelectedEvent;
					if (comboBoxProfileNameSelectedHandler != null)
					{
						comboBoxProfileNameSelectedHandler(mComboBoxProfileNames.SelectedIndex);
					}
				}
				else if (millStrategyProfile != null && (mProfile == null || mProfile.Name != millStrategyProfile.Name))
				{
					// Picks the last item named like mProfile, or -1 if none. Setting
					// SelectedIndex re-enters this method; there the names match, or the index is
					// -1, so it stops.
					int previousIndex = -1;
					for (int i = 0; i < mComboBoxProfileNames.Items.Count; i++)
					{
						MillStrategyProfile item = mComboBoxProfileNames.Items[i] as MillStrategyProfile;
						if (mProfile != null && item != null && item.Name == mProfile.Name)
						{
							previousIndex = i;
						}
					}
					mComboBoxProfileNames.SelectedIndex = previousIndex;
				}
			}
		}

		/// <summary>
		/// Both controls share cell (0,0), so one is removed before the other is added. The combo
		/// box is not created by InitializeComponent and enters the layout only here.
		/// </summary>
		private void SetProfileNameLayout(bool showAllNames)
		{
			if (showAllNames)
			{
				textBoxProfileName.Visible = false;
				CustomTableLayoutPanelProfileName.Controls.Remove(textBoxProfileName);
				CustomTableLayoutPanelProfileName.Controls.Add(mComboBoxProfileNames, 0, 0);
				mComboBoxProfileNames.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
				mComboBoxProfileNames.Visible = true;
			}
			else
			{
				mComboBoxProfileNames.Visible = false;
				CustomTableLayoutPanelProfileName.Controls.Remove(mComboBoxProfileNames);
				CustomTableLayoutPanelProfileName.Controls.Add(textBoxProfileName, 0, 0);
				textBoxProfileName.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
				textBoxProfileName.Visible = true;
			}
		}

		/// <summary>
		/// The panel goes into row 1 of the content table, between the name row and the button row.
		/// With SaveImmediatley off, the strategy is written by the explicit SaveDataToObject call
		/// in buttonOK_Click.
		/// </summary>
		private void InsertPanels()
		{
			mMillStrategyDataPanel = new MillStrategyDataPanel(mModel, mModelView, mMillStrategyProfileSet);
			mMillStrategyDataPanel.HideDataRow_EditMillStrategy();
			mMillStrategyDataPanel.Enable_MaterialList(false);
			mMillStrategyDataPanel.HideAdditionalDataPanel();
			mMillStrategyDataPanel.SaveImmediatley = false;
			mMillStrategyDataPanel.Dock = DockStyle.Fill;
			CustomTableLayoutPanelContent.Controls.Add(mMillStrategyDataPanel, 0, 1);
			mMillStrategyDataPanel.Profile = mProfile;
			MinimumSize = Size;
			DialogUtil.SetScreenCheckedMinimumSize(this, Width, Height);
			MultiLanguageUtil.TranslateCtrl(this);
            if (ComboBoxProfileNameSelectedEvent != null && mComboBoxProfileNames.SelectedIndex > -1)
			{
				ComboBoxProfileNameSelectedEvent(mComboBoxProfileNames.SelectedIndex);
			}
		}

		/// <summary>
		/// In save-as-new mode an empty or duplicate name shows an error and returns with the
		/// dialog still open. The duplicate check uses ==, so "NewProfile" is blocked when that
		/// name exists, but "newprofile" passes.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			MillStrategyProfileSet millStrategyProfileSet = new MillStrategyProfileSet();
            if (mInSaveAsNewMode)
			{
				if (textBoxProfileName.Text == "")
				{
					using (LocString locString = new LocString("Msg_SelectSpecificPlease", "Please select name"))
					{
						locString.InsertParameter("p1", MultiLanguageUtil.TranslateStringID("General_name", "name"));
						using (LocString locString2 = new LocString("Msg_Title_Error", "Error"))
						{
							valneVex.Globals.ShowMessageBox(locString.GetString(), locString2.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);
						}
						textBoxProfileName.Select();
					}
					return;
				}
				MillStrategyProfile[] all = mMillStrategyProfileSet.GetAll();
				if (all != null)
				{
                    foreach (MillStrategyProfile millStrategyProfile in all)
					{
						if (millStrategyProfile.Name == textBoxProfileName.Text)
						{
							using (LocString locString3 = new LocString("Form_Dialog_SaveProfile_CannotCreate", string.Format("Cannot create profile '{0}', the name is already in use.", millStrategyProfile.Name)))
							{
								locString3.InsertParameter("p1", millStrategyProfile.Name);
								using (LocString locString4 = new LocString("Msg_Title_Error", "Error"))
								{
									valneVex.Globals.ShowMessageBox(locString3.GetString(), locString4.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);
								}
							}
							return;
						}
					}
				}
                if (mProfile != null)
				{
                    mProfile.Name = textBoxProfileName.Text;
                    millStrategyProfileSet.Add(mProfile);
				}
			}
            // Close runs even after a failed save or with no mProfile, so the dialog then ends
            // without DialogResult.OK.
            if (mProfile != null)
			{
				try
				{
					mMillStrategyDataPanel.SetEditedStrategy(mMillStrategy); 
					mMillStrategyDataPanel.SaveDataToObject(mProfile.Name);
					DialogResult = DialogResult.OK;
                }
                catch (Exception ex)
				{
					valneVex.Globals.ShowMessageBox(ex.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Error);
				}
			}
			Close();
		}

		/// <summary>
		/// The designer sets buttonCancel.DialogResult to Cancel, which closes the modal dialog;
		/// this handler adds nothing.
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e)
		{
		}

		private void buttonSaveNew_Click(object sender, EventArgs e)
		{
			SetSaveParameterNew();
		}

		/// <summary>
		/// Each call flips the mode: the first makes the name box editable with the default name
		/// and a fresh profile; the next returns to the combo selection and raises
		/// ComboBoxProfileNameSelectedEvent.
		/// </summary>
		public void SetSaveParameterNew()
		{
			mInSaveAsNewMode = !mInSaveAsNewMode;
			textBoxProfileName.ReadOnly = !mInSaveAsNewMode;
			mNewName = mInSaveAsNewMode;
			if (mInSaveAsNewMode)
			{
				SetButtonCancelSaveAsNewLayout();
				textBoxProfileName.Text = MultiLanguageUtil.TranslateStringID("Form_Dialog_SaveProfile_DefName", "NewProfile");
                // The new profile copies the material, type and machine tool filters from the
                // current mProfile, when one is set.
                MillStrategyProfile millStrategyProfile = new MillStrategyProfile(textBoxProfileName.Text, mMillStrategy);
                if (mProfile != null)
                {
                    millStrategyProfile.MaterialFilter = mProfile.MaterialFilter;
                }
                MillTemplateType[] allTypeFilters = mProfile != null ? mProfile.GetAllTypeFilters() : null;
                Machinetool[] allMachinetoolFilters = mProfile != null ? mProfile.GetAllMachinetoolFilters() : null;

				if (allTypeFilters != null)
				{
                    foreach (MillTemplateType millTemplateType in allTypeFilters)
					{
                        millStrategyProfile.AddTypeFilter(millTemplateType);
					}
				}
				if (allMachinetoolFilters != null)
				{
                    foreach (Machinetool machinetool in allMachinetoolFilters)
					{
                        millStrategyProfile.AddMachinetoolFilter(machinetool);
					}
				}
				else
				{
                    // When mProfile is null or gives no machine tool filters, the new profile gets
                    // one null machine tool filter instead.
                    millStrategyProfile.AddMachinetoolFilter((Machinetool)null);
				}
                mProfile = millStrategyProfile;
				if (mMillStrategyDataPanel != null)
				{
					mMillStrategyDataPanel.Profile = mProfile;
					mMillStrategyDataPanel.SetSelectedObjectData();
				}
                SetProfileNameLayout(false);
				textBoxProfileName.Select();
			}
			else
			{
				SetButtonSaveAsNewLayout();
				// Without stored profiles, mProfile keeps the newly created profile and the name
				// box stays in place.
				if (mProfiles != null && mProfiles.Length > 0)
				{
                    MillStrategyProfile millStrategyProfile = mComboBoxProfileNames.SelectedItem as MillStrategyProfile;
                    if (millStrategyProfile != null)
					{
                        mProfile = millStrategyProfile;
						mMillStrategyDataPanel.Profile = mProfile;
						mMillStrategyDataPanel.SetSelectedObjectData();
					}
                    SetProfileNameLayout(true);
                    if (ComboBoxProfileNameSelectedEvent != null && mComboBoxProfileNames.SelectedIndex > -1)
					{
						ComboBoxProfileNameSelectedEvent(mComboBoxProfileNames.SelectedIndex);
					}
				}
			}
		}

		private void SetButtonSaveAsNewLayout()
		{
			if (mUseProfileButtonImages)
			{
				ControlUtil.InsertButtonImage(buttonSaveNew, valneVex.Globals.imBmpButtonOpProfileSaveAsNew);
				if (mToolTip == null)
				{
					mToolTip = ControlUtil.CreateCommonToolTip();
				}
				mToolTip.SetToolTip(buttonSaveNew, MultiLanguageUtil.TranslateStringID("General_SaveAsNew", "Save as new"));
			}
			else
			{
				buttonSaveNew.Text = MultiLanguageUtil.TranslateStringID("General_SaveAsNew", "Save as new");
			}
		}

		private void SetButtonCancelSaveAsNewLayout()
		{
			if (mUseProfileButtonImages)
			{
				ControlUtil.InsertButtonImage(buttonSaveNew, valneVex.Globals.imBmpButtonOpProfileNewExit);
				if (mToolTip == null)
				{
					mToolTip = ControlUtil.CreateCommonToolTip();
				}
				mToolTip.SetToolTip(buttonSaveNew, MultiLanguageUtil.TranslateStringID("General_CancelNew", "Cancel new"));
			}
			else
			{
				buttonSaveNew.Text = MultiLanguageUtil.TranslateStringID("General_CancelNew", "Cancel new");
			}
		}

		/// <summary>
		/// Passes false so that managed members, which may already be finalized, are not touched.
		/// </summary>
		~PropertyGridDialogSaveMillStrategy()
		{
			Dispose(false);
		}

		/// <summary>
		/// Hides Component.Dispose; calls made through a Form reference still reach the virtual
		/// Dispose(bool) below.
		/// </summary>
		public new void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The combo box is disposed explicitly, after detaching its handler, because in
		/// save-as-new mode it is not in Controls and base disposal would not reach it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (!mHasBeenDisposed)
			{
				if (disposing)
				{
					if (components != null)
					{
						components.Dispose();
					}
					if (mToolTip != null)
					{
						mToolTip.RemoveAll();
						mToolTip.Dispose();
					}
					if (mComboBoxProfileNames != null)
					{
						mComboBoxProfileNames.SelectedIndexChanged -= mComboBoxProfileNames_SelectedIndexChanged;
						mComboBoxProfileNames.Dispose();
						mComboBoxProfileNames = null;
					}
				}
				mHasBeenDisposed = true;
				base.Dispose(disposing);
			}
		}
        /// <summary>
        /// Builds a three-row table: a 36-pixel name row with a 36-pixel button column, a fill row
        /// for the data panel, and a centred OK and Cancel row. AcceptButton and CancelButton map
        /// Enter and Escape to these buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelButtons = new valneVex.Components.CustomTableLayoutPanel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.CustomTableLayoutPanelProfileName = new valneVex.Components.CustomTableLayoutPanel();
            this.buttonSaveNew = new System.Windows.Forms.Button();
            this.textBoxProfileName = new valneVex.Components.CustomTextBox();
            this.CustomTableLayoutPanelContent.SuspendLayout();
            this.CustomTableLayoutPanelButtons.SuspendLayout();
            this.CustomTableLayoutPanelProfileName.SuspendLayout();
            this.SuspendLayout();
            // 
            // CustomTableLayoutPanelContent
            // 
            this.CustomTableLayoutPanelContent.ColumnCount = 1;
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.Controls.Add(this.CustomTableLayoutPanelProfileName, 0, 0);
            this.CustomTableLayoutPanelContent.Controls.Add(this.CustomTableLayoutPanelButtons, 0, 2);
            this.CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
            this.CustomTableLayoutPanelContent.RowCount = 3;
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, (float)valneVex.Globals.StandardDialogButtonAndMarginSize.Height));
            this.CustomTableLayoutPanelContent.TabIndex = 0;
            // 
            // CustomTableLayoutPanelButtons
            // 
            this.CustomTableLayoutPanelButtons.ColumnCount = 4;
            this.CustomTableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, (float)valneVex.Globals.StandardDialogButtonAndMarginSize.Width));
            this.CustomTableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, (float)valneVex.Globals.StandardDialogButtonAndMarginSize.Width));
            this.CustomTableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelButtons.Controls.Add(this.buttonOK, 1, 0);
            this.CustomTableLayoutPanelButtons.Controls.Add(this.buttonCancel, 2, 0);
            this.CustomTableLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelButtons.Location = new System.Drawing.Point(0, 130);
            this.CustomTableLayoutPanelButtons.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelButtons.Name = "CustomTableLayoutPanelButtons";
            this.CustomTableLayoutPanelButtons.RowCount = 1;
            this.CustomTableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelButtons.Size = new System.Drawing.Size(342, 40);
            this.CustomTableLayoutPanelButtons.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonOK.Location = new System.Drawing.Point(87, 3);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(81, 34);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Tag = "General_OK";
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(81, 34);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Tag = "General_Cancel";
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // CustomTableLayoutPanelProfileName
            // 
            this.CustomTableLayoutPanelProfileName.ColumnCount = 2;
            this.CustomTableLayoutPanelProfileName.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelProfileName.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.CustomTableLayoutPanelProfileName.Controls.Add(this.buttonSaveNew, 1, 0);
            this.CustomTableLayoutPanelProfileName.Controls.Add(this.textBoxProfileName, 0, 0);
            this.CustomTableLayoutPanelProfileName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelProfileName.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelProfileName.Name = "CustomTableLayoutPanelProfileName";
            this.CustomTableLayoutPanelProfileName.RowCount = 1;
            this.CustomTableLayoutPanelProfileName.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.CustomTableLayoutPanelProfileName.TabIndex = 1;
            // 
            // buttonSaveNew
            // 
            this.buttonSaveNew.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSaveNew.Name = "buttonSaveNew";
            this.buttonSaveNew.Size = new System.Drawing.Size(44, 34);
            this.buttonSaveNew.TabIndex = 2;
            this.buttonSaveNew.Tag = "General_SaveAsNew";
            this.buttonSaveNew.Text = "Save as new";
            this.buttonSaveNew.UseVisualStyleBackColor = true;
            this.buttonSaveNew.Click += new System.EventHandler(this.buttonSaveNew_Click);
            // 
            // textBoxProfileName
            // 
            this.textBoxProfileName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxProfileName.Name = "textBoxProfileName";
            this.textBoxProfileName.ReadOnly = true;
            this.textBoxProfileName.Size = new System.Drawing.Size(286, 20);
            this.textBoxProfileName.TabIndex = 3;
            // 
            // PropertyGridDialogSaveMillStrategy
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.CustomTableLayoutPanelContent);
            this.Name = "ParameterProfileDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Tag = "Form_Dialog_SaveProfile";
            this.Text = "Save profile";
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            this.CustomTableLayoutPanelButtons.ResumeLayout(false);
            this.CustomTableLayoutPanelProfileName.ResumeLayout(false);
            this.CustomTableLayoutPanelProfileName.PerformLayout();
            this.ResumeLayout(false);

        }
	}
}
