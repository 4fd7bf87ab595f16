/*
 * Builds and drives a panel that collects the settings for a new blank: it shows data of the
 * selected blank type, scaling input through mSelectionPanel, and naming fields (name, external
 * ID, charge). The constructor creates the controls, hides table rows according to AppGlobals
 * settings, then applies an empty selection. Derived panels supply the selection through Selected
 * and hook into the virtual methods. PanelHeight recomputes the content rows so that the owning
 * NewBlankBasePanel, set through SetParent, can size itself. A blank name is either typed in or
 * assembled by GenerateName from flags in AppGlobals.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sylenix.Dental;
using Sylenix.Utils;
using landaRex;

namespace qualaRen.Dialogs.Blank.NewBlankDialog
{
    public partial class NewBlankPanel : UserControl
    {
        /// <summary>
        /// Null until SetParent is called. Every use of it in this class checks for null first, so
        /// height and focus updates are dropped until a parent is attached.
        /// </summary>
        protected NewBlankBasePanel mParent = null;
        /// <summary>
        /// Must be set before PanelHeight, SetInformationFromData or the RealScale properties are
        /// used, because they dereference it without a check. Only SetSelectedBlankTypeData
        /// tolerates null.
        /// </summary>
        protected BlankSelectionPanel mSelectionPanel;
        protected DomainModel mModel;
        /// <summary>
        /// This flag and the three below are only stored and returned through their properties;
        /// nothing in this class reads them.
        /// </summary>
        private bool wasShown = false;
        private bool isClosing = false;
        private bool isEvaluation = false;
        private bool isOkButtonEnabled = false;
        /// <summary>
        /// Makes Dispose(bool) return at once on a second call, whether that call comes from
        /// Dispose() or from the finalizer.
        /// </summary>
        protected bool mHasBeenDisposed = false;

        public NewBlankPanel(DomainModel model)
        {
            mModel = model;

            Font = System.Drawing.SystemFonts.MessageBoxFont; // will be changed in SetLabelFont below. HACK: needed for size estimations on the first use.
            
            InitializeComponent();

            // Runs after InitializeComponent so that the labels it adjusts already exist.
            valneVex.Globals.SetLabelFont(this);

            // Must follow InitializeComponent, because it hides rows of tables that are created
            // there.
            LoadSettings();

            // In the base class mSelectionPanel is still null at this point, so this call returns
            // immediately.
            SetSelectedBlankTypeData(null);

            // Subscribed here rather than in InitializeComponent; Dispose(bool) unsubscribes it.
            textBoxName.Leave += new EventHandler(textBoxName_Leave);

            // The fixtures row is hidden whatever the settings are, here and again in
            // LoadSettings.
            ShowDataFixtures(false);
        }

        /// <summary>
        /// Called by InitializeComponent after all child controls are configured and before the
        /// content table is added to this control. Here it does nothing.
        /// </summary>
        protected void InitializePanelControls()
        {
        }
        
        public virtual void Shown()
        {
        }

        /// <summary>
        /// The getter has side effects: it rewrites row styles 0 to 3 of the content table. Row 0
        /// (filtering) is set to 0. Row 1 is the group-box chrome plus the selection panel height.
        /// Row 2 is the data height, or 0 when dataVisible is false. Row 3 is the naming table
        /// height. The initial styles 0/160/200/170 are replaced on every read.
        /// </summary>
        public virtual int PanelHeight
        {
            get
            {
                CustomTableLayoutPanelContent.SuspendLayout();

                CustomTableLayoutPanelContent.RowStyles[0] = new RowStyle(SizeType.Absolute, 0);
                CustomTableLayoutPanelContent.RowStyles[1] = new RowStyle(SizeType.Absolute, ControlUtil.GetGroupBoxHeight(groupBoxSelectBlankType) + mSelectionPanel.GetPanelHeight());
                if (dataVisible)
                    CustomTableLayoutPanelContent.RowStyles[2] = new RowStyle(SizeType.Absolute, ControlUtil.GetGroupBoxHeight(groupBoxData) + ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelData));
                else
                    CustomTableLayoutPanelContent.RowStyles[2] = new RowStyle(SizeType.Absolute, 0);
                CustomTableLayoutPanelContent.RowStyles[3] = new RowStyle(SizeType.Absolute, ControlUtil.GetGroupBoxHeight(groupBoxBlankID) + ControlUtil.GetTableAbsoluteHeight(this.CustomTableLayoutPanelNaming));
                
                // false skips an immediate layout; the returned height is computed from the
                // absolute row styles just set.
                CustomTableLayoutPanelContent.ResumeLayout(false);

                return (int)ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelContent);
            }
        }

        /// <summary>
        /// Forwards a height change to the parent; it is ignored before SetParent.
        /// </summary>
        protected void mSelectionPanel_PanelHeightChangedEvent()
        {
            if(mParent != null)
                mParent.UpdateSize();
        }

        protected virtual void textBoxName_Leave(object sender, EventArgs e)
        {
            SetParentOKFocusIfEnabled();
        }

        /// <summary>
        /// With null, the three labels are cleared and scaling is hidden; the early return also
        /// skips SetEnabled. Otherwise Mat and Geom must be non-null. Colors with equal names show
        /// once, and different ones show as "A / B". If either color is null, textBoxColor keeps
        /// its previous text. Scaling is untouched when DisplayScalingInput is false.
        /// </summary>
        protected virtual void SetInformationFromData(BlankType blank)
        {
            if(blank == null)
            {
                textBoxMaterial.Text = "";
                textBoxGeometry.Text = "";
                textBoxColor.Text = "";
                mSelectionPanel.BlankScalingPanel.Scaling_HideAll();
                return;
            }
            else
            {
                textBoxMaterial.Text = blank.Mat.Name;
                textBoxGeometry.Text = blank.Geom.Name;
                if(blank.TopColor != null && blank.BottomColor != null)
                    if(blank.TopColor.Name == blank.BottomColor.Name)
                        textBoxColor.Text = blank.TopColor.Name;
                    else
                        textBoxColor.Text = blank.TopColor.Name + " / " + blank.BottomColor.Name;

                if(DisplayScalingInput)
                {
                    if(blank.Mat.ScalingRequired)
                        mSelectionPanel.BlankScalingPanel.SetScalingFromBlankType(blank);
                    else
                        mSelectionPanel.BlankScalingPanel.Scaling_HideAll();
                }
            }
            mSelectionPanel.BlankScalingPanel.SetEnabled(EnableScalingInput);
        }

        /// <summary>
        /// These scale properties read straight from the scaling panel and need mSelectionPanel
        /// set.
        /// </summary>
        public virtual double RealScaleX
        {
            get { return mSelectionPanel.BlankScalingPanel.RealScaleX; }
        }
        public virtual double RealScaleY
        {
            get { return mSelectionPanel.BlankScalingPanel.RealScaleY; }
        }
        public virtual double RealScaleZ
        {
            get { return mSelectionPanel.BlankScalingPanel.RealScaleZ; }
        }

        /// <summary>
        /// Hook for derived panels; empty in this class.
        /// </summary>
        public virtual void AttachAdditionalDataToBlank(Sylenix.Dental.Blank blank)
        {
        }

        /// <summary>
        /// The base returns null, so GenerateName yields "" unless this is overridden.
        /// </summary>
        public virtual BlankType Selected
        {
            get { return null; }
        }

        /// <summary>
        /// The name is generated when the property is read. When the date or random index parts are
        /// enabled, two reads of an empty box can give different names.
        /// </summary>
        public String BlankName
        {
            get
            {
                if (textBoxName == null || textBoxName.Text == "")
                    return GenerateName();
                else
                return textBoxName.Text;
            }
        }

        public String ExternalID
        {
            get { return textBoxExternalID == null ? String.Empty : textBoxExternalID.Text; }
        }

        public String Charge
        {
            get { return textBoxCharge == null ? String.Empty : textBoxCharge.Text; }
        }

        /// <summary>
        /// Stores the parent, then updates OK state. In the base class this ends by selecting all
        /// text in textBoxName.
        /// </summary>
        public void SetParent(NewBlankBasePanel p)
        {
            mParent = p;
            SetParentOKEnable();
        }

        public bool WasShown
        {
            get { return wasShown; }
            set { wasShown = value; }
        }

        public bool IsClosing
        {
            get { return isClosing; }
            set { isClosing = value; }
        }

        public bool IsEvaluation
        {
            get { return isEvaluation; }
            set { isEvaluation = value; }
        }

        public bool IsOkButtonEnabled
        {
            get { return isOkButtonEnabled; }
            set { isOkButtonEnabled = value; }
        }

        /// <summary>
        /// dataVisible is recorded so that PanelHeight keeps row 2 at 0 while the group is hidden.
        /// </summary>
        protected void ShowGroupBoxData(bool show)
        {
            ControlUtil.SetTableRowVisibility(this.CustomTableLayoutPanelContent, 2, show ? ControlUtil.GetControlAbsoluteHeight(groupBoxData, false) : 0, show);
            dataVisible = show;
        }

        /// <summary>
        /// The heights 32, 32, 64 and 32 used by these methods match the absolute row styles of
        /// CustomTableLayoutPanelData.
        /// </summary>
        protected void ShowDataMaterial(bool show)
        {
            ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelData, 0, show ? 32 : 0, show);
        }

        protected void ShowDataGeometry(bool show)
        {
            ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelData, 1, show ? 32 : 0, show);
        }

        protected void ShowDataFixtures(bool show)
        {
            ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelData, 2, show ? 64 : 0, show);
        }

        protected void ShowDataColor(bool show)
        {
            ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelData, 3, show ? 32 : 0, show);
        }

        protected void ShowGroupBoxBlankID(bool show)
        {
            ControlUtil.SetTableRowVisibility(this.CustomTableLayoutPanelContent, 3, show ? ControlUtil.GetControlAbsoluteHeight(this.groupBoxBlankID, false) : 0, show);
        }

        /// <summary>
        /// The naming rows are 32 high, matching CustomTableLayoutPanelNaming.
        /// </summary>
        protected void ShowName(bool show)
        {
            ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelNaming, 0, show ? 32 : 0, show);
        }

        protected void ShowIDGenerator(bool show)
        {
            ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelNaming, 1, show ? 32 : 0, show);
        }

        protected void ShowExternalID(bool show)
        {
            ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelNaming, 2, show ? 32 : 0, show);
        }

        protected void ShowCharge(bool show)
        {
            ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelNaming, 3, show ? 32 : 0, show);
        }

        /// <summary>
        /// Each cast assumes GetValue returns a boxed bool; a null or other type would throw. Rows
        /// are only ever hidden here, never shown, so the designer layout is the starting state.
        /// The name and generator rows are not governed by settings.
        /// </summary>
        protected virtual void LoadSettings()
        {
            bool showData = (bool)AppGlobals.Instance().GetValue("newBlanks_Display");
            if(!showData)
                ShowGroupBoxData(false);
            else
            {
                bool showItem = (bool)AppGlobals.Instance().GetValue("newBlanks_DisplayedData_Material");
                if(!showItem)
                    ShowDataMaterial(false);

                showItem = (bool)AppGlobals.Instance().GetValue("newBlanks_DisplayedData_Geometry");
                if(!showItem)
                    ShowDataGeometry(false);

                ShowDataFixtures(false);

                showItem = (bool)AppGlobals.Instance().GetValue("newBlanks_DisplayedData_Color");
                if(!showItem)
                    ShowDataColor(false);
            }

            bool showID = (bool)AppGlobals.Instance().GetValue("savedBlanks_BlankIDParams_ExtID");
            if(!showID)
                ShowExternalID(false);

            bool showCharge = (bool)AppGlobals.Instance().GetValue("savedBlanks_BlankIDParams_Charge");
            if(!showCharge)
                ShowCharge(false);
        }

        /// <summary>
        /// When the no-selection variant reports false, as it does in the base class, all name text
        /// is selected so that typing replaces it.
        /// </summary>
        protected virtual void SetParentOKEnable()
        {
            if(!SetParentOKEnableNoSelection())
                textBoxName.SelectAll();
        }

        protected virtual bool SetParentOKEnableNoSelection()
        {
            return false;
        }

        /// <summary>
        /// Focus moves only when OK is enabled, focusable and selectable and not already focused;
        /// Focus and then Select are both applied.
        /// </summary>
        protected virtual void SetParentOKFocusIfEnabled()
        {
            if(mParent == null)
                return;

            if(mParent.OkButton.Enabled && mParent.OkButton.CanFocus && mParent.OkButton.CanSelect && !mParent.OkButton.Focused)
            {
                mParent.OkButton.Focus();
                mParent.OkButton.Select();
            }
        }

        /// <summary>
        /// The base class treats no blank type as used.
        /// </summary>
        public virtual bool BlankTypeWasUsed(Sylenix.Dental.BlankType blankType, string intendedName)
        {
            return false;
        }

        /// <summary>
        /// Picks one of three scaling views from the material: hidden when scaling is not required,
        /// fixed when ScalingFix is set, otherwise uniform. Values are loaded after the view is
        /// chosen. A null Mat or false DisplayScalingInput leaves the visibility unchanged, but
        /// SetEnabled still runs.
        /// </summary>
        protected virtual void SetSelectedBlankTypeData(BlankType selBlankType)
        {
            if(mSelectionPanel == null) // can happen early, in the constructor!
                return;

            if(selBlankType == null)
            {
                mSelectionPanel.BlankScalingPanel.Scaling_HideAll();
            }
            else
            {
                if(DisplayScalingInput && selBlankType.Mat != null)
                {
                    if(!selBlankType.Mat.ScalingRequired)
                    {
                        mSelectionPanel.BlankScalingPanel.Scaling_HideAll();
                    }
                    else if(selBlankType.Mat.ScalingFix)
                    {
                        mSelectionPanel.BlankScalingPanel.Scaling_ShowFixed();
                        mSelectionPanel.BlankScalingPanel.SetScalingFromBlankType(selBlankType);
                    }
                    else
                    {
                        mSelectionPanel.BlankScalingPanel.Scaling_ShowUniform(true);
                        mSelectionPanel.BlankScalingPanel.SetScalingFromBlankType(selBlankType);
                    }
                }
            }
            mSelectionPanel.BlankScalingPanel.SetEnabled(EnableScalingInput);
        }

        /// <summary>
        /// Enabled parts are joined with "_" in the order type name, material, geometry, date,
        /// index; empty or null names are skipped, so the result never starts with "_". Example:
        /// type "T1", material "Zr", geometry and date off, sequential index 7 gives "T1_Zr_7".
        /// </summary>
        protected String GenerateName()
        {
            BlankType selBlank = Selected;
            if (selBlank == null)
                return "";

            String res = "";

            if ((bool)AppGlobals.Instance().GetValue("savedBlanks_AutoNamingParams_BlankType"))
            {
                if ((selBlank.Name != null) && (selBlank.Name != ""))
                {
                    if (res == "")
                        res = selBlank.Name;
                    else
                        res = res + "_" + selBlank.Name;
                }
            }

            Material mat = selBlank.Mat;
            if ((bool)AppGlobals.Instance().GetValue("savedBlanks_AutoNamingParams_Material"))
            {
                if ((mat != null) && (mat.Name != null) && (mat.Name != ""))
                {
                    if (res == "")
                        res = mat.Name;
                    else
                        res = res + "_" + mat.Name;
                }
            }

            BlankGeometry geom = selBlank.Geom;
            if ((bool)AppGlobals.Instance().GetValue("savedBlanks_AutoNamingParams_Geometry"))
            {
                if ((geom != null) && (geom.Name != null) && (geom.Name != ""))
                {
                    if (res == "")
                        res = geom.Name;
                    else
                        res = res + "_" + geom.Name;
                }
            }

            if ((bool)AppGlobals.Instance().GetValue("savedBlanks_AutoNamingParams_Date"))
            {
                // DateTime.ToString uses the current culture's format.
                if (res == "")
                    res = DateTime.Now.ToString();
                else
                    res = res + "_" + DateTime.Now.ToString();
            }

            if ((bool)AppGlobals.Instance().GetValue("savedBlanks_AutoNamingParams_Indexing"))
            {
                if ((bool)AppGlobals.Instance().GetValue("savedBlanks_AutoNamingParams_Indexing_Sequential"))
                {
                    // The stored index is only read here, not incremented.
                    int lastBlankIndex = (int)AppGlobals.Instance().GetValue("savedBlank_LastIndex");
                    if (res == "")
                        res = lastBlankIndex.ToString();
                    else
                        res = res + "_" + lastBlankIndex.ToString();
                }
                else
                {
                    // The random variant uses the CRC-32 of a new GUID string, written as a
                    // number.
                    String guid = Guid.NewGuid().ToString();
                    if (res == "")
                        res = Crc32.Crc32FromString(guid).ToString();
                    else
                        res = res + "_" + Crc32.Crc32FromString(guid).ToString();
                }
            }
            
            return res;
        }

        protected virtual void buttonGenerate_Click(object sender, EventArgs e)
        {
            if(this.textBoxName != null)
            {
                this.textBoxName.Text = GenerateName();
                this.SetParentOKEnableNoSelection(); // allows focus, but not selection
            }
        }

        /// <summary>
        /// Only the first scale factor is kept: the field starts at (-1, -1), and later scalings
        /// leave CurrentScalingFactor unchanged.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            if (mCurrentScaleFactor.Width == -1 && mCurrentScaleFactor.Height == -1)
                mCurrentScaleFactor = new SizeF(factor.Width, factor.Height);
        }

        public SizeF CurrentScalingFactor
        {
            get { return mCurrentScaleFactor; }
        }

        #region IDisposable Members

        ~NewBlankPanel()
        {
            // With false, Dispose(bool) releases no managed resources; it only sets the flag and
            // calls the base.
            Dispose(false);
        }

        /// <summary>
        /// Because of "new", calls made through an IDisposable or Component reference reach
        /// Component.Dispose instead, which also calls Dispose(true) and suppresses finalization.
        /// </summary>
        public new void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
        
    }
}
