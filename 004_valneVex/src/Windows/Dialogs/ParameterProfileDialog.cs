/*
 * Shows a dialog for naming a parameter profile. The user either picks an existing name from a
 * combo box or types a new one. It hosts two GenericDataPanel instances, one for parameters and
 * one for filtering, and exposes them through properties. The constructor builds and roughly sizes
 * the layout and fills the name list. If no names are given, it starts straight in save-as-new
 * mode. The Load handler inserts the panels, fixes the final size and replays the current combo
 * selection through ComboBoxProfileNameSelectedEvent. The save-new button toggles between the two
 * naming modes. OK checks the name before closing with DialogResult.OK, after which callers read
 * ProfileName, NewName and SetProfileAsDefault.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Sylenix.Utils;
using valneVex.Settings.Panels;
using valneVex.AppLogic;
using valneVex.Components;
using landaRex;

namespace valneVex.Windows.Dialogs
{
    public class ParameterProfileDialog : System.Windows.Forms.Form
    {
        #region Member variables

        CustomTableLayoutPanel CustomTableLayoutPanelContent;
        CustomTableLayoutPanel CustomTableLayoutPanelButtons;
        System.Windows.Forms.Button buttonOK;
        System.Windows.Forms.Button buttonCancel;
        CustomTableLayoutPanel CustomTableLayoutPanelProfileName;
        System.Windows.Forms.Button buttonSaveNew;
        CustomTextBox textBoxProfileName;

        private System.ComponentModel.IContainer components = null;

        // Params

        string mOrigProfileName;
        /// <summary>
        /// Names of existing profiles. When null or empty, the combo box is never shown and the
        /// dialog opens in new-name mode. In new-name mode, OK also rejects any name already in
        /// this array.
        /// </summary>
        string[] mAllProfileNames;

        GenericDataPanel mDataPanel;
        GenericDataPanel mFilteringPanel;

        System.Windows.Forms.GroupBox groupBoxParameters;

        ComboBox mComboBoxProfileNames;

        /// <summary>
        /// Mirrors mInSaveAsNewMode and is exposed through NewName.
        /// </summary>
        bool mNewName = false;

        ToolTip mToolTip;

        public delegate void ComboBoxProfileNameSelected(int selectedIndex);
        /// <summary>
        /// Multicast backing delegate for ComboBoxProfileNameSelectedEvent. It is invoked with the
        /// combo index when the selection changes, when the dialog loads, and when new-name mode is
        /// left.
        /// </summary>
        private ComboBoxProfileNameSelected mProfileNameSelectedHandler;

        /// <summary>
        /// Flipped on every SetSaveParameterNew call. It starts false, so the first call enters
        /// new-name mode.
        /// </summary>
        bool mInSaveAsNewMode = false;
        /// <summary>
        /// Makes the cleanup in Dispose(bool) run at most once, even when Dispose is called again
        /// or the finalizer runs.
        /// </summary>
        bool mHasBeenDisposed = false;

        private System.Windows.Forms.CheckBox checkBoxDefault;

        /// <summary>
        /// Set to true here, so the save-new button gets an image plus tool tip instead of text.
        /// </summary>
        bool mUseProfileButtonImages = true;

        System.Windows.Forms.GroupBox groupBoxFiltering;
        CustomTableLayoutPanel CustomTableLayoutPanelFiltering;

        #endregion

        #region Constructors/destructors

        /// <summary>
        /// The width arguments are passed to GenericDataPanel. The filtering panel is narrower by
        /// the fixed first column of CustomTableLayoutPanelFiltering, which holds the default check
        /// box: with dataPanelWidth 400 and that column at 133, it gets 267.
        /// </summary>
        public ParameterProfileDialog(String profileName, string[] allProfileNames, int dataPanelWidth, int labelColWidth, int unitColWidth)
        {
            // The font is assigned before InitializeComponent, so the Font auto-scale mode
            // measures against the message box font.
            Font = SystemFonts.MessageBoxFont;

            InitializeComponent();

            Globals.SetLabelFont(this);

            Load += new EventHandler(ParameterProfileDialog_Load);

            mOrigProfileName = profileName;
            textBoxProfileName.Text = mOrigProfileName;

            mAllProfileNames = allProfileNames;

            mDataPanel = new GenericDataPanel(dataPanelWidth, labelColWidth, unitColWidth);
            mFilteringPanel = new GenericDataPanel(dataPanelWidth - (int)Math.Round(CustomTableLayoutPanelFiltering.ColumnStyles[0].Width), 0, 0);

            // The width adds a frame border on both sides. The height adds the content table, the
            // parameter group box, one border and the caption. This is only a first size;
            // InsertPanels recomputes it on Load.
            int borderSize = SystemInformation.FrameBorderSize.Width;
            Size = new Size(dataPanelWidth + borderSize * 2,
                            (int)Math.Round(ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelContent) +
                                            ControlUtil.GetControlAbsoluteHeight(groupBoxParameters, false)) + borderSize + SystemInformation.CaptionHeight);

            // The combo box is built here rather than in InitializeComponent. DropDownList allows
            // only listed names. Its handler is attached before the list is filled, so the initial
            // selection already copies its name into the text box. No external subscriber can
            // exist yet at this point, which is why InsertPanels replays the selection.
            mComboBoxProfileNames = new ComboBox();
            mComboBoxProfileNames.DropDownStyle = ComboBoxStyle.DropDownList;
            mComboBoxProfileNames.SelectedIndexChanged += new EventHandler(mComboBoxProfileNames_SelectedIndexChanged);

            InitializeProfileNamesComboBox();

            // With existing names, the combo box takes the text box's cell. Without them,
            // SetSaveParameterNew flips the mode from false to true and fills in a default name.
            // The save-new button is then disabled, since there is no list to return to.
            if (mAllProfileNames != null && mAllProfileNames.Length > 0)
            {            
                if (mUseProfileButtonImages)
                {
                    ControlUtil.InsertButtonImage(buttonSaveNew, Globals.imBmpButtonOpProfileSaveAsNew);

                    if (mToolTip == null)
                        mToolTip = ControlUtil.CreateCommonToolTip();

                    mToolTip.SetToolTip(buttonSaveNew, MultiLanguageUtil.TranslateStringID("General_SaveAsNew", "Save as new"));
                }

                SetProfileNameLayout(true);
            }
            else 
            {
                SetSaveParameterNew();

                if (mUseProfileButtonImages)
                {
                    ControlUtil.InsertButtonImage(buttonSaveNew, Globals.imBmpButtonOpProfileSaveAsNew);

                    if (mToolTip == null)
                        mToolTip = ControlUtil.CreateCommonToolTip();

                    mToolTip.SetToolTip(textBoxProfileName, MultiLanguageUtil.TranslateStringID("General_SaveAsNew", "Save as new"));
                }

                buttonSaveNew.Enabled = false;
            }
        }

        /// <summary>
        /// Inserting panels here, rather than in the constructor, lets the caller configure
        /// DataPanel and FilteringPanel and subscribe to the event between construction and
        /// showing.
        /// </summary>
        void ParameterProfileDialog_Load(object sender, EventArgs e)
        {
            InsertPanels();
            
            // Set position to same as the application form
            ControlUtil.SetDialogPosition(this, Globals.GetApplicationForm());
        }

        /// <summary>
        /// The original name is selected when it is in the list; otherwise the first item is
        /// selected. With names {"A","B"} and original "C", SelectedItem stays null, so index 0 is
        /// chosen and the text box changes from "C" to "A". An empty list leaves the index at -1.
        /// </summary>
        void InitializeProfileNamesComboBox()
        {
            if (mAllProfileNames != null && mAllProfileNames.Length > 0)
            {
                foreach (string str in mAllProfileNames)
                    mComboBoxProfileNames.Items.Add(str);
            }

            if (mOrigProfileName != "")
                mComboBoxProfileNames.SelectedItem = mOrigProfileName;
            
            if (mComboBoxProfileNames.SelectedItem == null)
            {
                if (mAllProfileNames != null && mAllProfileNames.Length > 0)
                    mComboBoxProfileNames.SelectedIndex = 0;
                else
                    mComboBoxProfileNames.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// An index of -1 is ignored, so clearing the selection never blanks the text box or calls
        /// subscribers with -1.
        /// </summary>
        void mComboBoxProfileNames_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mComboBoxProfileNames.SelectedIndex > -1)
            {
                textBoxProfileName.Text = mComboBoxProfileNames.SelectedItem.ToString();

                if (mProfileNameSelectedHandler != null)
                    mProfileNameSelectedHandler(mComboBoxProfileNames.SelectedIndex);
            }
        }

        /// <summary>
        /// Swaps whichever control sits in cell (0,0) of the name row. Column 1 keeps the save-new
        /// button.
        /// </summary>
        void SetProfileNameLayout(bool showAllNames)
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

        #endregion

        #region Public properties

        /// <summary>
        /// Reads the text box in both modes, because the combo handler keeps it in sync with the
        /// selected name.
        /// </summary>
        public String ProfileName
        {
            get { return textBoxProfileName.Text; }
        }

        public bool NewName
        {
            get { return mNewName; }
        }

        public GenericDataPanel DataPanel
        {
            get { return mDataPanel; }
        }

        public GenericDataPanel FilteringPanel
        {
            get { return mFilteringPanel; }
        }

        public bool SetProfileAsDefault
        {
            get { return checkBoxDefault.Checked; }
        }

        public CheckBox CheckBoxDefault
        {
            get { return checkBoxDefault; }
        }

        /// <summary>
        /// Custom accessors route subscriptions into mProfileNameSelectedHandler, which the dialog
        /// invokes directly.
        /// </summary>
        public event ComboBoxProfileNameSelected ComboBoxProfileNameSelectedEvent
        {
            add { mProfileNameSelectedHandler += value; }
            remove { mProfileNameSelectedHandler -= value; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Rows 0 and 1 are fixed to the measured heights of the name row and the parameter group.
        /// Row 2 gets the filtering group's height only when the filtering panel reports a positive
        /// height; otherwise it collapses to 0 and the group is hidden. Translation runs after
        /// layout, and the selection callback runs last so subscribers see the finished dialog.
        /// </summary>
        void InsertPanels()
        {
            groupBoxParameters.Controls.Add(mDataPanel);
            mDataPanel.Dock = System.Windows.Forms.DockStyle.Fill;

            CustomTableLayoutPanelContent.RowStyles[0] = new RowStyle(SizeType.Absolute, ControlUtil.GetControlAbsoluteHeight(CustomTableLayoutPanelProfileName, false));
            CustomTableLayoutPanelContent.RowStyles[1] = new RowStyle(SizeType.Absolute, ControlUtil.GetControlAbsoluteHeight(groupBoxParameters, false));

            float pHt = mFilteringPanel.GetPanelHeight();
            
            if (pHt > 0)
            {
                CustomTableLayoutPanelFiltering.Controls.Add(mFilteringPanel, 1, 0);
                mFilteringPanel.Margin = new System.Windows.Forms.Padding(0);
                mFilteringPanel.Dock = System.Windows.Forms.DockStyle.Fill;
                
                CustomTableLayoutPanelContent.RowStyles[2] = new RowStyle(SizeType.Absolute, ControlUtil.GetControlAbsoluteHeight(groupBoxFiltering, false));
            }
            else
            {
                CustomTableLayoutPanelContent.RowStyles[2] = new RowStyle(SizeType.Absolute, 0);
                groupBoxFiltering.Visible = false;
            }

            // The form height becomes the table's absolute height plus the title bar. Setting
            // minimum, current and maximum size to the same value makes the dialog non-resizable.
            int tblHt = (int)(ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelContent) + ControlUtil.GetTitleBarHeight(this));
            Size ctlSize = new Size(Width, tblHt);
            this.MinimumSize = ctlSize;
            Size = ctlSize;
            this.MaximumSize = ctlSize;

            DialogUtil.SetScreenCheckedMinimumSize(this, ctlSize.Width, ctlSize.Height);

            MultiLanguageUtil.TranslateCtrl(this);

            // Set init-values
            if (mProfileNameSelectedHandler != null && mComboBoxProfileNames.SelectedIndex > -1)
                mProfileNameSelectedHandler(mComboBoxProfileNames.SelectedIndex);
        }

        /// <summary>
        /// An empty name shows an error and puts focus back in the text box, keeping the dialog
        /// open. In new-name mode the text is compared case-sensitively against every existing
        /// name, and a match also keeps the dialog open. Outside that mode no check is done, since
        /// the name came from the list.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            if (textBoxProfileName.Text == "")
            {
                string msgText;

                using (LocString msg = new LocString("Msg_SelectSpecificPlease", "Please select name"))
                {
                    msg.InsertParameter("p1", MultiLanguageUtil.TranslateStringID("General_name", "name"));
                    msgText = msg.GetString();
                }

                string sCaption;

                using (LocString caption = new LocString("Msg_Title_Error", "Error"))
                {
                    sCaption = caption.GetString();
                }

                Globals.ShowMessageBox(msgText, sCaption, InfoBox.InformationBoxButtons.Ok, InfoBox.InformationBoxIcon.Error);
                textBoxProfileName.Select();
            }
            else
            {
                if (mInSaveAsNewMode && mAllProfileNames != null)
                {
                    // Check that new name is not already used
                    foreach (string str in mAllProfileNames)
                    {
                        if (str == textBoxProfileName.Text)
                        {
                            string msgText;

                            // The fallback text already contains the name, and the same name is
                            // also passed as parameter p1 for the translated form.
                            using (LocString msg = new LocString("Form_Dialog_SaveProfile_CannotCreate",
                                                    String.Format("Cannot create profile '{0}', the name is already in use.", str)))
                            {
                                msg.InsertParameter("p1", str);
                                msgText = msg.GetString();
                            }

                            string sCaption;

                            using (LocString caption = new LocString("Msg_Title_Error", "Error"))
                            {
                                sCaption = caption.GetString();
                            }

                            Globals.ShowMessageBox(msgText, sCaption, InfoBox.InformationBoxButtons.Ok, InfoBox.InformationBoxIcon.Error);

                            return;
                        }
                    }
                }

                // DialogResult is set before Close, so ShowDialog returns OK.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void buttonSaveNew_Click(object sender, System.EventArgs e)
        {
            SetSaveParameterNew();
        }

        /// <summary>
        /// Each call flips the mode. Entering it makes the text box editable, fills in a translated
        /// default name, shows the text box and focuses it. Leaving it makes the text read-only and
        /// falls back to the original name. When a list exists, the combo box is restored, its
        /// selected name is copied back, and the selection is sent to subscribers again.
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
                SetProfileNameLayout(false);

                textBoxProfileName.Select();
            }
            else
            {
                SetButtonSaveAsNewLayout();

                // Restores the name of the combo box's last selection, or the original name when
                // there is none. That selection is passed to the callback again so that listeners
                // reload its values.
                textBoxProfileName.Text = mOrigProfileName;
                // The name hasnt been saved yet, ie no name-comboBox is available
                if (mAllProfileNames != null && mAllProfileNames.Length > 0)
                {
                    SetProfileNameLayout(true);
                    if (mComboBoxProfileNames.SelectedIndex > -1)
                        textBoxProfileName.Text = mComboBoxProfileNames.SelectedItem.ToString();
                    if (mProfileNameSelectedHandler != null && mComboBoxProfileNames.SelectedIndex > -1)
                        mProfileNameSelectedHandler(mComboBoxProfileNames.SelectedIndex);
                }
            }
        }

        /// <summary>
        /// Used when leaving new-name mode: the button goes back to offering "save as new".
        /// </summary>
        private void SetButtonSaveAsNewLayout()
        {
            if (mUseProfileButtonImages)
            {
                ControlUtil.InsertButtonImage(buttonSaveNew, Globals.imBmpButtonOpProfileSaveAsNew);

                if (mToolTip == null)
                    mToolTip = ControlUtil.CreateCommonToolTip();

                mToolTip.SetToolTip(buttonSaveNew, MultiLanguageUtil.TranslateStringID("General_SaveAsNew", "Save as new"));
            }
            else
            {
                buttonSaveNew.Text = MultiLanguageUtil.TranslateStringID("General_SaveAsNew", "Save as new");
            }
        }

        /// <summary>
        /// Used when entering new-name mode: the same button now cancels the new name.
        /// </summary>
        private void SetButtonCancelSaveAsNewLayout()
        {
            if (mUseProfileButtonImages)
            {
                ControlUtil.InsertButtonImage(buttonSaveNew, Globals.imBmpButtonOpProfileNewExit);

                if (mToolTip == null)
                    mToolTip = ControlUtil.CreateCommonToolTip();

                mToolTip.SetToolTip(buttonSaveNew, MultiLanguageUtil.TranslateStringID("General_CancelNew", "Cancel new"));
            }
            else
            {
                buttonSaveNew.Text = MultiLanguageUtil.TranslateStringID("General_CancelNew", "Cancel new");
            }
        }

        /// <summary>
        /// Runs the full managed cleanup and suppresses the finalizer, since the cleanup has
        /// already run.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        
        /// <summary>
        /// When disposing, this releases the components container, the tool tip, the data panel and
        /// the combo box. It detaches the combo handler first, then clears the fields so a later
        /// call finds them null. The flag is set even on the finalizer path, and base.Dispose runs
        /// on every call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!mHasBeenDisposed)
            {
                if (disposing)
                {
                    if (components != null)
                        components.Dispose();

                    if (mToolTip != null)
                    {
                        mToolTip.RemoveAll();
                        mToolTip.Dispose();
                    } // mToolTip != null

                    if (mDataPanel != null)
                    {
                        mDataPanel.Dispose();
                        mDataPanel = null;
                    } // mDataPanel != null

                    if (mComboBoxProfileNames != null)
                    {
                        mComboBoxProfileNames.SelectedIndexChanged -= new EventHandler(mComboBoxProfileNames_SelectedIndexChanged);
                        mComboBoxProfileNames.Dispose();
                        mComboBoxProfileNames = null;
                    }
                }
                
                mHasBeenDisposed = true;
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Private methods
        /// <summary>
        /// The finalizer passes false, so only the flag is set and base.Dispose(false) runs.
        /// Managed objects are left alone.
        /// </summary>
        ~ParameterProfileDialog()
        {
            Dispose(false);
        }
        /// <summary>
        /// The content table has four rows: name (36), parameters (fills), filtering (60) and
        /// buttons (standard height). InsertPanels later overwrites rows 0 to 2 with measured
        /// absolute heights. The two 50% button columns center OK and Cancel. Tag values are
        /// translation IDs used by MultiLanguageUtil.TranslateCtrl.
        /// </summary>
        private void InitializeComponent()
        {
            CustomTableLayoutPanelContent = new CustomTableLayoutPanel();
            CustomTableLayoutPanelButtons = new CustomTableLayoutPanel();
            buttonOK = new System.Windows.Forms.Button();
            buttonCancel = new System.Windows.Forms.Button();
            CustomTableLayoutPanelProfileName = new CustomTableLayoutPanel();
            buttonSaveNew = new System.Windows.Forms.Button();
            textBoxProfileName = new CustomTextBox();
            groupBoxParameters = new System.Windows.Forms.GroupBox();
            groupBoxFiltering = new System.Windows.Forms.GroupBox();
            CustomTableLayoutPanelFiltering = new CustomTableLayoutPanel();
            checkBoxDefault = new System.Windows.Forms.CheckBox();
            CustomTableLayoutPanelContent.SuspendLayout();
            CustomTableLayoutPanelButtons.SuspendLayout();
            CustomTableLayoutPanelProfileName.SuspendLayout();
            groupBoxFiltering.SuspendLayout();
            CustomTableLayoutPanelFiltering.SuspendLayout();
            SuspendLayout();
            // 
            // CustomTableLayoutPanelContent
            // 
            CustomTableLayoutPanelContent.ColumnCount = 1;
            CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            CustomTableLayoutPanelContent.Controls.Add(CustomTableLayoutPanelProfileName, 0, 0);
            CustomTableLayoutPanelContent.Controls.Add(groupBoxParameters, 0, 1);
            CustomTableLayoutPanelContent.Controls.Add(groupBoxFiltering, 0, 2);
            CustomTableLayoutPanelContent.Controls.Add(CustomTableLayoutPanelButtons, 0, 3);
            CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
            CustomTableLayoutPanelContent.RowCount = 4;
            CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, Globals.StandardDialogButtonAndMarginSize.Height));
            CustomTableLayoutPanelContent.TabIndex = 0;
            // 
            // CustomTableLayoutPanelButtons
            // 
            CustomTableLayoutPanelButtons.ColumnCount = 4;
            CustomTableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            CustomTableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, Globals.StandardDialogButtonAndMarginSize.Width));
            CustomTableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, Globals.StandardDialogButtonAndMarginSize.Width));
            CustomTableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            CustomTableLayoutPanelButtons.Controls.Add(buttonOK, 1, 0);
            CustomTableLayoutPanelButtons.Controls.Add(buttonCancel, 2, 0);
            CustomTableLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            CustomTableLayoutPanelButtons.Margin = new System.Windows.Forms.Padding(0);
            CustomTableLayoutPanelButtons.Name = "CustomTableLayoutPanelButtons";
            CustomTableLayoutPanelButtons.RowCount = 1;
            CustomTableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            CustomTableLayoutPanelButtons.TabIndex = 0;
            // 
            // buttonOK
            // 
            buttonOK.Dock = System.Windows.Forms.DockStyle.Fill;
            buttonOK.Name = "buttonOK";
            buttonOK.TabIndex = 0;
            buttonOK.Tag = ("General_OK");
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += new System.EventHandler(buttonOK_Click);
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buttonCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            buttonCancel.Name = "buttonCancel";
            buttonCancel.TabIndex = 1;
            buttonCancel.Tag = ("General_Cancel");
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            // 
            // CustomTableLayoutPanelProfileName
            // 
            CustomTableLayoutPanelProfileName.ColumnCount = 2;
            CustomTableLayoutPanelProfileName.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            CustomTableLayoutPanelProfileName.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            CustomTableLayoutPanelProfileName.Controls.Add(buttonSaveNew, 1, 0);
            CustomTableLayoutPanelProfileName.Controls.Add(textBoxProfileName, 0, 0);
            CustomTableLayoutPanelProfileName.Dock = System.Windows.Forms.DockStyle.Fill;
            CustomTableLayoutPanelProfileName.Margin = new System.Windows.Forms.Padding(0);
            CustomTableLayoutPanelProfileName.Name = "CustomTableLayoutPanelProfileName";
            CustomTableLayoutPanelProfileName.RowCount = 1;
            CustomTableLayoutPanelProfileName.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            CustomTableLayoutPanelProfileName.TabIndex = 1;
            // 
            // buttonSaveNew
            // 
            buttonSaveNew.Dock = System.Windows.Forms.DockStyle.Fill;
            buttonSaveNew.Name = "buttonSaveNew";
            buttonSaveNew.TabIndex = 2;
            buttonSaveNew.Tag = ("General_SaveAsNew");
            buttonSaveNew.Text = "Save as new";
            buttonSaveNew.UseVisualStyleBackColor = true;
            buttonSaveNew.Click += new System.EventHandler(buttonSaveNew_Click);
            // 
            // textBoxProfileName
            // 
            textBoxProfileName.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            textBoxProfileName.Name = "textBoxProfileName";
            textBoxProfileName.ReadOnly = true;
            textBoxProfileName.TabIndex = 3;
            // 
            // groupBoxParameters
            // 
            groupBoxParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            groupBoxParameters.Name = "groupBoxParameters";
            groupBoxParameters.TabIndex = 2;
            groupBoxParameters.TabStop = false;
            groupBoxParameters.Tag = ("Form_Dialog_SaveProfile_Params");
            groupBoxParameters.Text = "Profile parameters";
            // 
            // groupBoxFiltering
            // 
            groupBoxFiltering.Controls.Add(CustomTableLayoutPanelFiltering);
            groupBoxFiltering.Dock = System.Windows.Forms.DockStyle.Fill;
            groupBoxFiltering.Name = "groupBoxFiltering";
            groupBoxFiltering.TabIndex = 4;
            groupBoxFiltering.TabStop = false;
            groupBoxFiltering.Tag = ("General_Filtering");
            groupBoxFiltering.Text = "Filtering";
            // 
            // CustomTableLayoutPanelFiltering
            // 
            CustomTableLayoutPanelFiltering.ColumnCount = 2;
            CustomTableLayoutPanelFiltering.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 133F));
            CustomTableLayoutPanelFiltering.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            CustomTableLayoutPanelFiltering.Controls.Add(checkBoxDefault, 0, 0);
            CustomTableLayoutPanelFiltering.Dock = System.Windows.Forms.DockStyle.Fill;
            CustomTableLayoutPanelFiltering.Name = "CustomTableLayoutPanelFiltering";
            CustomTableLayoutPanelFiltering.RowCount = 1;
            CustomTableLayoutPanelFiltering.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            CustomTableLayoutPanelFiltering.TabIndex = 0;
            // 
            // checkBoxDefault
            // 
            checkBoxDefault.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            checkBoxDefault.AutoSize = true;
            checkBoxDefault.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F,
            System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            checkBoxDefault.Name = "checkBoxDefault";
            checkBoxDefault.TabIndex = 3;
            checkBoxDefault.Tag = ("Form_Settings_SinterPin_DefProfileFor");
            checkBoxDefault.Text = "Default for";
            checkBoxDefault.UseVisualStyleBackColor = true;
            // 
            // ParameterProfileDialog
            // 
            AcceptButton = buttonOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = buttonCancel;
            Controls.Add(CustomTableLayoutPanelContent);
            Name = "ParameterProfileDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            Tag = ("Form_Dialog_SaveProfile");
            Text = "Save profile";
            CustomTableLayoutPanelContent.ResumeLayout(false);
            CustomTableLayoutPanelButtons.ResumeLayout(false);
            CustomTableLayoutPanelProfileName.ResumeLayout(false);
            groupBoxFiltering.ResumeLayout(false);
            CustomTableLayoutPanelFiltering.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
