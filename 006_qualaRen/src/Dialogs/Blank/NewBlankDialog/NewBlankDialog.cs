/*
 * Shows a modal dialog for creating a new blank. The user picks a blank type or enters
 * identification codes on a child panel, and OK loads that blank into the application through a
 * command. NewBlankDialog uses the newBlanks_ShowSelectionAndID_Layout setting to build either a
 * single-page or a two-tab base panel. That base panel owns the OK and Cancel buttons, asks its
 * subclass for the current NewBlankPanel and reads the selection from it. Sizing flows upward:
 * panels report PanelHeight, and UpdateSize on the dialog turns it into a fixed form height, while
 * AppGlobals settings carry the last used tab, blank type and name index between uses.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using Sylenix.Dental;
using landaRex;
using valneVex;
using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.Components;


namespace qualaRen.Dialogs.Blank.NewBlankDialog
{
    /// <summary>
    /// Holds the OK/Cancel button row and the blank-loading logic shared by both layouts;
    /// subclasses decide which NewBlankPanel is current by overriding CurrentPanel and fill
    /// panelContent in InitializePanelControls.
    /// </summary>
    public class NewBlankBasePanel : UserControl
    {
        /// <summary>
        /// The fields are assigned before InitializeComponent because that method calls the virtual
        /// InitializePanelControls. Subclass overrides already use mModel, mFilteringPropGridPanel
        /// and the parent while the base constructor is still running, before any derived
        /// constructor body.
        /// </summary>
        public NewBlankBasePanel(DomainModel model, PropertyGridPanelFiltering filteringPropGridPanel, NewBlankDialog parent)
        {
            mModel = model;
            mFilteringPropGridPanel = filteringPropGridPanel;
            mParent = parent;

            InitializeComponent();
        }
        /// <summary>
        /// Overrides call this base first; it makes Enter and Escape on the parent form trigger OK
        /// and Cancel, and a null parent leaves the form's keys unset.
        /// </summary>
        protected virtual void InitializePanelControls()
        {
            if (mParent != null)
            {
                mParent.AcceptButton = buttonOK;
                mParent.CancelButton = buttonCancel;
            }
        }

        /// <summary>
        /// Forwards the dialog's Shown notification to the current panel; with the base
        /// CurrentPanel being null it does nothing.
        /// </summary>
        public virtual void Shown()
        {
            if (CurrentPanel != null)
            {
                CurrentPanel.Shown();
            }
        }
        /// <summary>
        /// Lets child panels ask the dialog to recompute its height after their content changes;
        /// without a parent nothing happens.
        /// </summary>
        public virtual void UpdateSize()
        {
            if (mParent != null)
            {
                mParent.UpdateSize();
            }
        }

        /// <summary>
        /// Height this panel needs: the current child panel's height plus the absolute height of
        /// row 1, the button row. Example: a child reporting 300 and a button row of 40 give 340.
        /// The base CurrentPanel is null, so a subclass must supply a panel or override this.
        /// </summary>
        public virtual int PanelHeight
        {
            get
            {
                return (int)(CurrentPanel.PanelHeight +
                             CustomTableLayoutPanelContent.RowStyles[1].Height +
                            0);
            }
        }
        /// <summary>
        /// Setting it records the flag and passes it on to the current child panel, so that panel
        /// learns the dialog is closing.
        /// </summary>
        public virtual bool IsClosing
        {
            get
            {
                return isClosing;
            }
            set
            {
                isClosing = value;

                if (CurrentPanel != null)
                {
                    CurrentPanel.IsClosing = value;
                }
            }
        }
        /// <summary>
        /// Panel whose selection OK will use; null here, subclasses return the visible panel.
        /// </summary>
        protected virtual NewBlankPanel CurrentPanel
        {
            get
            {
                return null;
            }
        }
        public Button OkButton
        {
            get
            {
                return buttonOK;
            }
        }

        /// <summary>
        /// Keeps the current panel's remembered OK state in step with the button, so switching tabs
        /// can restore each panel's own state; it expects a current panel whenever Enabled changes
        /// after setup.
        /// </summary>
        private void buttonOK_EnabledChanged(object sender, EventArgs e)
        {
            CurrentPanel.IsOkButtonEnabled = OkButton.Enabled;
        }

        /// <summary>
        /// If a blank is already loaded, a fresh empty model is loaded first and mModel is pointed
        /// at it, so LoadBlankFromInformation later reads the blank from this replaced model. The
        /// LoadBlank command does the load only when a CommandHandler exists, while
        /// lastUsedBlankTypeID is stored in either case.
        /// </summary>
        private void LoadBlankCommandExe(BlankType type,
                                         double scalingX, double scalingY, double scalingZ,
                                         string name, string extID, string charge)
        {
            // if some blank was already loaded ...
            if (Globals.GetApplicationForm().mModelDatabase != null &&
               mModel.GetBlank() != null)
            {
                DomainModel tmpModel = new DomainModel(false); // ... create an empty model and replace it ...
                Globals.GetApplicationForm().LoadBlank(tmpModel,
                                                       null); // ... without database (we don't need it and it is slow)
                mModel = tmpModel;
            }

            Command cmd = new Commands.LoadBlank(scalingX, scalingY, scalingZ, type, name, extID, charge);
            if (CommandHandler.GetInstance() != null)
            {
                CommandHandler.GetInstance().CommandExe(cmd);
            }

            ((Properties)AppGlobals.Instance()).SetValue(
                "lastUsedBlankTypeID",
                ((DomainObject)type).ID);
        }

        /// <summary>
        /// WinForms assigns the button's own DialogResult to the form before raising Click, so the
        /// values set here decide the outcome. DialogResult.None keeps the modal dialog open when
        /// nothing is selected or loading is refused; OK closes it only after a successful load.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // if none was selected, stop closing
            if (CurrentPanel == null)
            {
                mParent.DialogResult = DialogResult.None;
                return;
            }

            if (CurrentPanel.Selected == null)
            {
                mParent.DialogResult = DialogResult.None;
                return;
            }

            // The wait cursor is disposed in finally, so it goes away on the early return inside
            // try and when loading throws.
            WaitCursor wc = WaitCursor.Show();
            try
            {
                // Builds the load request from the panel's selected type, real scales, name,
                // external ID and charge.
                BlankInformation blankInfo =
                    new BlankInformation(CurrentPanel.Selected, CurrentPanel.RealScaleX, CurrentPanel.RealScaleY, CurrentPanel.RealScaleZ, 
                        string.Empty, CurrentPanel.BlankName, CurrentPanel.ExternalID, CurrentPanel.Charge);
                if (!LoadBlankFromInformation(blankInfo))
                {
                    mParent.DialogResult = DialogResult.None;
                    return;
                }
            }
            finally
            {
                if (wc != null)
                {
                    wc.Dispose();
                }
            } 

            mParent.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Returns false, keeping the dialog open, for null information or when the current panel
        /// reports the blank type as already used under that name; otherwise loads the blank and
        /// records extra data.
        /// </summary>
        private bool LoadBlankFromInformation(BlankInformation blankInfo)
        {
            if (blankInfo == null)
            {
                return false;
            }
            
            if (CurrentPanel != null && CurrentPanel.BlankTypeWasUsed(blankInfo.BlankType, blankInfo.Name))
            {
                return false;
            }

            LoadBlankCommandExe(
                blankInfo.BlankType,
                blankInfo.ScX, blankInfo.ScY, blankInfo.ScZ,
                blankInfo.Name, blankInfo.ExtID, blankInfo.Charge );
            

            // Increase last used index if auto name is indexing sequential
            if ((bool)((Properties)AppGlobals.Instance()).GetValue("savedBlanks_AutoNamingParams_Indexing"))
            {
                // Only when indexing and its sequential mode are both on is savedBlank_LastIndex
                // bumped, for example 7 becomes 8, so the next automatic name gets the next index.
                if ((bool)((Properties)AppGlobals.Instance()).GetValue("savedBlanks_AutoNamingParams_Indexing_Sequential"))
                {
                    int idx = (int)((Properties)AppGlobals.Instance()).GetValue("savedBlank_LastIndex");
                    idx++;
                    ((Properties)AppGlobals.Instance()).SetValue("savedBlank_LastIndex", idx);
                }
            }

            // Read after the load, so this is the blank of the model LoadBlankCommandExe may have
            // swapped in. Its external ID and charge are stored again under code1 and code2, and
            // the panel may attach its own data; the panel is called even when no blank was found.
            Sylenix.Dental.Blank currentBlank = mModel.GetBlank();
            if ( currentBlank != null )
            {
                currentBlank.AddAdditionalData("code1", currentBlank.ExternalID);
                currentBlank.AddAdditionalData("code2", currentBlank.Charge);
            }

            if (CurrentPanel != null)
            {
                CurrentPanel.AttachAdditionalDataToBlank(currentBlank);
            }
                
            return true;            
        }

        // Finalizer

        ~NewBlankBasePanel()
        {
            // Finalizer path: only marks the panel disposed and passes false on, leaving managed
            // members untouched.
            Dispose(false);
        }
        /// <summary>
        /// Hides Component.Dispose; calls the virtual Dispose(true) so subclass overrides release
        /// their child panels first, then suppresses the finalizer.
        /// </summary>
        new public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        // Dispose

        protected override void Dispose(bool disposing)
        {
            // Makes repeated calls harmless; subclass overrides check the same flag before
            // releasing their own members, and it is set only here, after they have run.
            if (mHasBeenDisposed) return;

            if (disposing == true)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Unhooks the button handlers so a disposed panel receives no more clicks or
                // Enabled changes.
                if (buttonOK != null)
                {
                    buttonOK.Click -= new System.EventHandler(this.buttonOK_Click);
                    buttonOK.EnabledChanged -= new System.EventHandler(this.buttonOK_EnabledChanged);
                }
            }

            mHasBeenDisposed = true;

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Lays out a two-row table: row 0 fills with panelContent, where subclasses put their
        /// panels, and row 1 has the absolute button height that PanelHeight adds. OK and Cancel
        /// sit centered between two 50 percent columns. OK's Enabled is set false before
        /// EnabledChanged is hooked, so no handler runs then, and InitializePanelControls runs
        /// before the table is added to Controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.CustomTableLayoutPanelContent = new CustomTableLayoutPanel();
            this.panelContent = new System.Windows.Forms.Panel();
            this.CustomTableLayoutPanelButtons = new CustomTableLayoutPanel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.CustomTableLayoutPanelContent.SuspendLayout();
            this.CustomTableLayoutPanelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // this
            //
            this.Padding = new System.Windows.Forms.Padding(0);
            this.Margin = new System.Windows.Forms.Padding(0);
            // 
            // CustomTableLayoutPanelContent
            // 
            this.CustomTableLayoutPanelContent.ColumnCount = 1;
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.Controls.Add(this.panelContent, 0, 0);
            this.CustomTableLayoutPanelContent.Controls.Add(this.CustomTableLayoutPanelButtons, 0, 1);
            this.CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContent.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
            this.CustomTableLayoutPanelContent.RowCount = 2;
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.StandardDialogButtonAndMarginSize.Height));
            this.CustomTableLayoutPanelContent.TabIndex = 2;
            // 
            // panelContent
            // 
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContent.Margin = new System.Windows.Forms.Padding(0);
            this.panelContent.Name = "panelContent";
            this.panelContent.TabIndex = 4;
            // 
            // CustomTableLayoutPanelButtons
            // 
            this.CustomTableLayoutPanelButtons.ColumnCount = 4;
            this.CustomTableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.StandardDialogButtonAndMarginSize.Width));
            this.CustomTableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.StandardDialogButtonAndMarginSize.Width));
            this.CustomTableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelButtons.Controls.Add(this.buttonOK, 1, 0);
            this.CustomTableLayoutPanelButtons.Controls.Add(this.buttonCancel, 2, 0);
            this.CustomTableLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelButtons.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelButtons.Name = "CustomTableLayoutPanelButtons";
            this.CustomTableLayoutPanelButtons.RowCount = 1;
            this.CustomTableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelButtons.TabIndex = 5;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonOK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonOK.Enabled = false;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Tag = "General_OK";
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            this.buttonOK.EnabledChanged += new System.EventHandler(this.buttonOK_EnabledChanged);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Tag = "General_Cancel";
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;

            if (mParent != null)
            {
                mParent.AcceptButton = buttonOK;
                mParent.CancelButton = buttonCancel;
            }

            InitializePanelControls();
            
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CustomTableLayoutPanelContent);
            this.Name = "NewBlankBasePanel";
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            this.CustomTableLayoutPanelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Designered Variables

        /// <summary>
        /// Owning dialog, used for accept/cancel keys, DialogResult and resizing; checked for null
        /// in the setup and sizing paths.
        /// </summary>
        protected NewBlankDialog mParent;

        /// <summary>
        /// Model the blank is loaded into; LoadBlankCommandExe can replace it with a fresh empty
        /// model.
        /// </summary>
        protected Sylenix.Dental.DomainModel mModel;
        protected PropertyGridPanelFiltering mFilteringPropGridPanel;
        bool isClosing = false;
        /// <summary>
        /// Shared with subclasses so their Dispose overrides skip work once the base has run.
        /// </summary>
        protected bool mHasBeenDisposed;

        private System.ComponentModel.IContainer components;
        protected CustomTableLayoutPanel CustomTableLayoutPanelContent;
        protected Panel panelContent;
        protected System.Windows.Forms.Button buttonCancel;
        protected System.Windows.Forms.Button buttonOK;
        protected CustomTableLayoutPanel CustomTableLayoutPanelButtons;
        #endregion
    }
    /// <summary>
    /// Two-tab layout: one tab chooses a blank type and one takes identification codes, each with
    /// its own NewBlankPanel, and the selected tab decides which panel OK reads.
    /// </summary>
    public class NewBlankBasePanel_DoublePage : NewBlankBasePanel
    {
        public NewBlankBasePanel_DoublePage(DomainModel model, PropertyGridPanelFiltering filteringPropGridPanel, NewBlankDialog parent)
            : base(model, filteringPropGridPanel, parent)
        {
        }
        /// <summary>
        /// Runs from the base constructor. The tab event is hooked after SelectedIndex 0 is set,
        /// and the stored tab is restored only when it is exactly 1; any other value keeps the
        /// first tab. The final handler call then syncs the OK button and first-time Shown with
        /// whichever tab ended up selected.
        /// </summary>
        protected override void InitializePanelControls()
        {
            base.InitializePanelControls();
            this.tabControlNewBlank = new System.Windows.Forms.CustomTabControl();
            this.tabPageBlankSelection = new System.Windows.Forms.TabPage();
            this.tabPageBlankID = new System.Windows.Forms.TabPage();
            this.tabControlNewBlank.SuspendLayout();
            this.tabControlNewBlank.Controls.Add(this.tabPageBlankSelection);
            this.tabControlNewBlank.Controls.Add(this.tabPageBlankID);
            this.tabControlNewBlank.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlNewBlank.Margin = new System.Windows.Forms.Padding(2);
            this.tabControlNewBlank.Name = "tabControlNewBlank";
            this.tabControlNewBlank.SelectedIndex = 0;
            this.tabControlNewBlank.TabIndex = 1;

            // 
            // tabPageBlankSelection
            // 
            mNewBlankPanelBlankSelection = new NewBlankPanel_BlankSelection(mModel, true, mFilteringPropGridPanel);
            mNewBlankPanelBlankSelection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageBlankSelection.Controls.Add(mNewBlankPanelBlankSelection);
            this.tabPageBlankSelection.Margin = new System.Windows.Forms.Padding(2);
            this.tabPageBlankSelection.Name = "tabPageBlankSelection";
            this.tabPageBlankSelection.TabIndex = 0;
            this.tabPageBlankSelection.Tag = "Milling_BlankType";
            this.tabPageBlankSelection.Text = "Blank type";
            this.tabPageBlankSelection.UseVisualStyleBackColor = true;

            // 
            // tabPageBlankID
            // 
            mNewBlankPanelBlankID = new NewBlankPanel_CodeInput(mModel);
            mNewBlankPanelBlankID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageBlankID.Controls.Add(mNewBlankPanelBlankID);
            this.tabPageBlankID.Margin = new System.Windows.Forms.Padding(2);
            this.tabPageBlankID.Name = "tabPageBlankID";
            this.tabPageBlankID.TabIndex = 1;
            this.tabPageBlankID.Tag = "Form_Dialog_NewBlank_BlankID";
            this.tabPageBlankID.Text = "Blank identification";
            this.tabPageBlankID.UseVisualStyleBackColor = true;

            this.tabControlNewBlank.ResumeLayout();
            panelContent.Controls.Add(this.tabControlNewBlank);

            mNewBlankPanelBlankID.SetParent(this);
            mNewBlankPanelBlankSelection.SetParent(this);
            this.tabControlNewBlank.SelectedIndexChanged += new System.EventHandler(this.tabControlNewBlank_SelectedIndexChanged);

            SetTabPageImages();

            if (((Properties)AppGlobals.Instance()).GetValue("newBlanks_SelectionAndID_LastUsed") != null)
            {
                int LastUsedTabPage = (int)(((Properties)AppGlobals.Instance()).GetValue("newBlanks_SelectionAndID_LastUsed"));
                if (LastUsedTabPage == 1)
                {
                    this.tabControlNewBlank.SelectedIndex = 1;
                }
            }

            tabControlNewBlank_SelectedIndexChanged(this.tabControlNewBlank, new System.EventArgs());
        }


        private System.Windows.Forms.CustomTabControl tabControlNewBlank;
        private System.Windows.Forms.TabPage tabPageBlankSelection;
        private NewBlankPanel mNewBlankPanelBlankSelection;
        private System.Windows.Forms.TabPage tabPageBlankID;
        private NewBlankPanel mNewBlankPanelBlankID;

        /// <summary>
        /// Attaches both tab icons as a 24 by 24 image list keyed blanktype and blankid; if the
        /// largest icon is 1 pixel or less in either direction, no list is set and the tabs show
        /// text only.
        /// </summary>
        private void SetTabPageImages()
        {
            if (tabControlNewBlank != null)
            {
                Dictionary<string, Bitmap> imgs = new Dictionary<string, Bitmap>();

                imgs.Add("blanktype", valneVex.Globals.GetPreFilteredTabIcon("blank_new_blanktype.png"));
                imgs.Add("blankid", valneVex.Globals.GetPreFilteredTabIcon("blank_new_blankid.png"));

                Size maxSize = GraphicsUtil.GetMaxImgSize(new List<Bitmap>(imgs.Values));

                if ((maxSize.Height > 1) && (maxSize.Width > 1))
                {
                    ImageList imgList = new ImageList();
                    imgList.ImageSize = new Size(24, 24);
                    GraphicsUtil.DictionaryToImageList(imgs, imgList);
                    tabControlNewBlank.ImageList = imgList;
                    if (tabPageBlankSelection != null)
                        tabPageBlankSelection.ImageKey = "blanktype";
                    if (tabPageBlankID != null)
                        tabPageBlankID.ImageKey = "blankid";
                }
            }
        }
        /// <summary>
        /// Restores the OK button from the newly current panel's remembered IsOkButtonEnabled and
        /// calls that panel's Shown only the first time, tracked by WasShown. It matches on the
        /// panel's Name, so a panel whose Name is neither string leaves the button as it was.
        /// </summary>
        private void tabControlNewBlank_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (OkButton != null && CurrentPanel != null)
            {
                string name = CurrentPanel.Name;
                if (name != null && !name.Equals(string.Empty))
                {
                    if (name == "NewBlankPanel_BlankSelection")
                    {
                        OkButton.Enabled = mNewBlankPanelBlankSelection.IsOkButtonEnabled;
                        if (!mNewBlankPanelBlankSelection.WasShown)
                        {
                            mNewBlankPanelBlankSelection.WasShown = true;
                            mNewBlankPanelBlankSelection.Shown();
                        }
                    }
                    else if (name == "NewBlankPanel_CodeInput")
                    {
                        OkButton.Enabled = mNewBlankPanelBlankID.IsOkButtonEnabled;
                        if (!mNewBlankPanelBlankID.WasShown)
                        {
                            mNewBlankPanelBlankID.WasShown = true;
                            mNewBlankPanelBlankID.Shown();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Maps the selected tab, by its Name, to its panel; returns null when no tab is selected
        /// or the name is unknown.
        /// </summary>
        protected override NewBlankPanel CurrentPanel
        {
            get
            {
                if (tabControlNewBlank.SelectedTab != null &&
                    tabControlNewBlank.SelectedTab.Name != null &&
                    !tabControlNewBlank.SelectedTab.Name.Equals(string.Empty))
                {
                    if (tabControlNewBlank.SelectedTab.Name == "tabPageBlankSelection")
                    {
                        return mNewBlankPanelBlankSelection;
                    }
                    else if (tabControlNewBlank.SelectedTab.Name == "tabPageBlankID")
                    {
                        return mNewBlankPanelBlankID;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Calls Shown on both panels, not just the visible one, without consulting WasShown.
        /// </summary>
        public override void Shown()
        {
            if (mNewBlankPanelBlankSelection != null)
            {
                mNewBlankPanelBlankSelection.Shown();
            }

            if (mNewBlankPanelBlankID != null)
            {
                mNewBlankPanelBlankID.Shown();
            }
        }
        /// <summary>
        /// Sized for the taller panel so switching tabs needs no resize. Example: panels of 300 and
        /// 250 give 300 plus the tab header height plus the button row.
        /// </summary>
        public override int PanelHeight
        {
            get
            {
                int maxHeight = Math.Max(mNewBlankPanelBlankSelection.PanelHeight, mNewBlankPanelBlankID.PanelHeight);

                return (int)(maxHeight +
                             ControlUtil.GetTabControlHeight(tabControlNewBlank) +     // Tabcontrol
                             this.CustomTableLayoutPanelContent.RowStyles[1].Height +
                             0);
            }
        }
        /// <summary>
        /// Besides the base forwarding, the setter stores the selected tab index in
        /// newBlanks_SelectionAndID_LastUsed for the next dialog and passes the flag to both
        /// panels, so the current one receives it twice.
        /// </summary>
        public override bool IsClosing
        {
            get
            {
                return base.IsClosing;
            }
            set
            {
                base.IsClosing = value;

                // don't throw an exception (set() isn't nullable)
                if (tabControlNewBlank != null)
                {
                    ((Properties)AppGlobals.Instance()).SetValue("newBlanks_SelectionAndID_LastUsed", tabControlNewBlank.SelectedIndex);
                }

                if (mNewBlankPanelBlankSelection != null)
                {
                    mNewBlankPanelBlankSelection.IsClosing = value;
                }

                if (mNewBlankPanelBlankID != null)
                {
                    mNewBlankPanelBlankID.IsClosing = value;
                }
            }           
        }   

        /// <summary>
        /// Disposes and clears both child panels and unhooks the tab event before the base sets
        /// mHasBeenDisposed; cleared fields make the null checks in Shown and IsClosing skip them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (mHasBeenDisposed) return;

            if (disposing == true)
            {
                if (mNewBlankPanelBlankSelection != null)
                {
                    mNewBlankPanelBlankSelection.Dispose();
                    mNewBlankPanelBlankSelection = null;
                }
                if (mNewBlankPanelBlankID != null)
                {
                    mNewBlankPanelBlankID.Dispose();
                    mNewBlankPanelBlankID = null;
                }

                if (tabControlNewBlank != null)
                {
                    tabControlNewBlank.SelectedIndexChanged -= new System.EventHandler(this.tabControlNewBlank_SelectedIndexChanged);
                }
            }

            base.Dispose (disposing);
        }
    }
    /// <summary>
    /// Single-panel layout; newBlanks_BlankIDCodeInput_Layout picks the code-input panel when true
    /// and the blank-type selection panel when false or missing.
    /// </summary>
    public class NewBlankBasePanel_SinglePage : NewBlankBasePanel
    {
        public NewBlankBasePanel_SinglePage(DomainModel model, PropertyGridPanelFiltering filteringPropGridPanel, NewBlankDialog parent)
            : base(model, filteringPropGridPanel, parent)
        {
        }
        protected override void InitializePanelControls()
        {
            base.InitializePanelControls();

            // The null check comes first because the stored value is then cast to bool.
            if (((Properties)AppGlobals.Instance()).GetValue("newBlanks_BlankIDCodeInput_Layout") != null &&
                (bool)(((Properties)AppGlobals.Instance()).GetValue("newBlanks_BlankIDCodeInput_Layout")))
            {
                mNewBlankPanel = new NewBlankPanel_CodeInput(mModel);
            }
            else
            {
                mNewBlankPanel = new NewBlankPanel_BlankSelection(mModel, true, mFilteringPropGridPanel);
            }

            if (mNewBlankPanel != null)
            {
                mNewBlankPanel.SetParent(this);
                panelContent.Controls.Add(mNewBlankPanel);
                mNewBlankPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            }
        }

        /// <summary>
        /// Returns the single panel, so the base PanelHeight and OK logic use it directly.
        /// </summary>
        protected override NewBlankPanel CurrentPanel
        {
            get
            {
                return mNewBlankPanel;
            }
        }
        /// <summary>
        /// Releases the panel before the base marks the object disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (mHasBeenDisposed) return;

            if (disposing == true)
            {
                if (mNewBlankPanel != null)
                {
                    mNewBlankPanel.Dispose();
                    mNewBlankPanel = null;
                }
            }

            base.Dispose(disposing);
        }

        #region Designered Variables
        private NewBlankPanel mNewBlankPanel;

        #endregion
    }
    /// <summary>
    /// Modal form hosting one base panel; its height is fixed to the panel's PanelHeight and its
    /// width may grow to twice the starting width.
    /// </summary>
    public class NewBlankDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Order matters: the message box font is set before InitializeComponent so layout and
        /// auto-scaling use it. InitializeComponent creates the base panel and sets Width, which
        /// minWidth then captures as the lower bound for UpdateSize.
        /// </summary>
        public NewBlankDialog(DomainModel model, PropertyGridPanelFiltering filteringPropGridPanel)
        {
            mModel = model;
            mFilteringPropGridPanel = filteringPropGridPanel;

            this.Font = System.Drawing.SystemFonts.MessageBoxFont;

            InitializeComponent();
            valneVex.Globals.SetLabelFont(this);

            this.MinimizeBox = false;
            this.MaximizeBox = false;

            minWidth = Width;

            valneVex.Windows.Dialogs.DialogUtil.SetScreenCheckedMinimumSize(this, Width, Height);

            MultiLanguageUtil.TranslateCtrl(this);

            this.Load += new System.EventHandler(this.NewBlankDialog_Load);
            this.Shown += new System.EventHandler(this.NewBlankDialog_Shown);
        }

        /// <summary>
        /// Uses the two-tab layout only when newBlanks_ShowSelectionAndID_Layout is set and true;
        /// the panel is built with this form as parent, so it sets this form's AcceptButton and
        /// CancelButton during construction.
        /// </summary>
        private void InitializePanelControls()
        {
            if (((Properties)AppGlobals.Instance()).GetValue("newBlanks_ShowSelectionAndID_Layout") != null &&
                (bool)(((Properties)AppGlobals.Instance()).GetValue("newBlanks_ShowSelectionAndID_Layout")))
            {
                mNewBlankBasePanel = new NewBlankBasePanel_DoublePage(mModel, mFilteringPropGridPanel, this);
                mNewBlankBasePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            }
            else
            {
                mNewBlankBasePanel = new NewBlankBasePanel_SinglePage(mModel, mFilteringPropGridPanel, this);
                mNewBlankBasePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            }            

            // Make it slightly wider to have enough space ...
            this.Width = (int)(valneVex.Globals.StandardDataPanelWidth);
        }  
        /// <summary>
        /// Sizes the form once its panel and fonts are in place.
        /// </summary>
        private void NewBlankDialog_Load(object sender, EventArgs e)
        {
            UpdateSize();
        }
        private void NewBlankDialog_Shown(object sender, EventArgs e)
        {    
            if (mNewBlankBasePanel != null)
            {
                mNewBlankBasePanel.Shown();
            }
        }
        /// <summary>
        /// Form height is PanelHeight plus vertical padding, caption height and two frame borders;
        /// for example 400, 0, 23 and border 4 give 431. Minimum and maximum share that height, so
        /// only width changes, between minWidth and twice it. Window updates are locked meanwhile,
        /// and the finally block's IntPtr.Zero call runs even if sizing throws.
        /// </summary>
        public void UpdateSize()
        {
            try
            {
                valneVex.Globals.LockWindowUpdate(this.Handle);

                // Size of form
                Size formSize = new Size(minWidth, (int)mNewBlankBasePanel.PanelHeight +
                        Padding.Vertical +
                        SystemInformation.CaptionHeight +
                        SystemInformation.FrameBorderSize.Height * 2 + 
                        0);
                
                MinimumSize = formSize;
                MaximumSize = new Size(formSize.Width*2, formSize.Height);
                // Otherwise the MaxSize bug will affect us, if we have 
                // moved the form a little bit ...                
                this.Size = new Size(Width, formSize.Height);

                // Size of panels in panlel
                mNewBlankBasePanel.Size = new Size(
                    mNewBlankBasePanel.Width + 1,
                    mNewBlankBasePanel.Height + 1);
                // Growing then shrinking by one pixel changes the panel's size twice, so its
                // layout is recomputed for the new form size although the final size is unchanged.
                mNewBlankBasePanel.Size = new Size(
                    mNewBlankBasePanel.Width - 1,
                    mNewBlankBasePanel.Height - 1);
            }
           finally
            {
                valneVex.Globals.LockWindowUpdate(IntPtr.Zero);
            }            
        }
  
        /// <summary>
        /// Tells the panel tree the dialog is closing; the two-tab layout saves its selected tab at
        /// this point.
        /// </summary>
        private void NewBlankDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (mNewBlankBasePanel != null)
            {
                mNewBlankBasePanel.IsClosing = true;
            }
        }

        // Finalizer

        ~NewBlankDialog()
        {
            Dispose(false);
        }
        /// <summary>
        /// Calls the virtual Dispose(true) so the hosted panel is released, then suppresses the
        /// finalizer.
        /// </summary>
        new public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        // Dispose

        protected override void Dispose(bool disposing)
        {
            // Unhooks the form's own events and disposes the base panel once; the flag makes any
            // later call return early.
            if (mHasBeenDisposed) return;

            if (disposing == true)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                this.Load -= new System.EventHandler(this.NewBlankDialog_Load);
                this.Shown -= new System.EventHandler(this.NewBlankDialog_Shown);
                this.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(this.NewBlankDialog_FormClosing);

                if (mNewBlankBasePanel != null)
                {
                    mNewBlankBasePanel.Dispose();
                    mNewBlankBasePanel = null;
                }
            }

            mHasBeenDisposed = true;

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the base panel via InitializePanelControls before adding it to Controls, and
        /// hooks FormClosing so IsClosing reaches the panels.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            
            InitializePanelControls();

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(mNewBlankBasePanel);
            this.Name = "NewBlankDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Tag = "Form_Dialog_NewBlank";
            this.Text = "New blank";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NewBlankDialog_FormClosing);
            this.ResumeLayout(false);
        }

        #endregion

        #region Designered Variables

        NewBlankBasePanel mNewBlankBasePanel;

        Sylenix.Dental.DomainModel mModel;
        PropertyGridPanelFiltering mFilteringPropGridPanel;

        /// <summary>
        /// Width after construction, used as the form's minimum width and half its maximum.
        /// </summary>
        int minWidth;
        bool mHasBeenDisposed;

        private System.ComponentModel.IContainer components;
        #endregion
    }
}
