/*
 * Drives the interface geometry page of the feature detection operation: it lets the user pick a
 * screw channel, shows how many planes and corners it has and whether it has a thread, and
 * switches between explicit geometry (planes, corners, thread tabs) and external geometry
 * positioned through a navigation panel. The constructor wires controls and events, and the
 * PanelHeight getter loads images and measures the layout before the page is shown. Setting
 * IsActive runs OnPanelActivate or OnPanelDeactivate only when the value changes, and UpdatePanel
 * refreshes counts only while FindInterfaceGeo is the current command. mSelectedPart and
 * mSelectedScrewChannel are the state these methods share, and deactivation puts the part back as
 * the only selected object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Sylenix.Dental;
using qualaRen.Commands;
using qualaRen.Components;
using valneVex;
using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.Components;
using valneVex.External.Components;
using landaRex;

namespace qualaRen.Operations
{
    public partial class OperationFeatureDetection_InterfaceGeometryPanel : System.Windows.Forms.Panel
    {

        #region ATTRIBUTES

        /// <summary>
        /// Reference to parent feature detection panel.
        /// </summary>
        private OperationFeatureDetectionPanel mPanelParent;

        /// <summary>
        /// Current selected part.
        /// </summary>
        private Sylenix.Dental.NestedPart mSelectedPart;

        /// <summary>
        /// Flag if find plane functionality can be used or is not allowed by settings.
        /// </summary>
        private bool mAllowPlaneDetectFunctionality;

        /// <summary>
        /// Tooltips.
        /// </summary>
        private System.Windows.Forms.ToolTip mToolTip;

        /// <summary>
        /// Indicates whether this page, e.g. panel, of the screw channel command tab is active.
        /// </summary>
        private bool isActive = false;

        /// <summary>
        /// Current selected screw channel with its 3 modes explicit plane, explicit corner or external geometry.
        /// </summary>
        private Sylenix.Dental.ScrewChannel mSelectedScrewChannel = null;


        /// <summary>
        /// Indicates the direct workflow build mode where first a plane will be added and in the second step corners will be fixed.
        /// Subsequently threads can be defined. When the mode is false the individual workflow will be supported. This enables user to
        /// operate as needed, e.g. jump between planes and corner, or specify only one corner or whatever is possible or sensible. 
        /// </summary>
        private bool isInBuildMode = false;

        /// <summary>
        /// Flag if event handler will be disabled when update function triggers a value change.
        /// </summary>
        private bool mDisableXYOffset_ValueChanged = false;

        /// <summary>
        /// Flag if event handler will be disabled when update function triggers a value change.
        /// </summary>
        private bool mDisablePlaneCategory_ValueChanged = false;

        /// <summary>
        /// Flag if event handler will be disabled when update function triggers a value change.
        /// </summary>
        private bool mDisableBoundaryType_ValueChanged = false;

        private System.Windows.Forms.ToolTip toolTipTextbox;

        #endregion

        #region COMMANDS

        private Command mCmd;

        #endregion

#pragma warning disable 1591

        #region GUI GENERATED CODE
        /// <summary>
        /// Designer-declared controls created in InitializeComponent; warning 1591 (missing XML
        /// comment) is suppressed around them so they need no doc comments.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelScrewChannelContent;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelOperationImage;
        private System.Windows.Forms.PictureBox pictureBoxScrewChannelImage;
        private System.Windows.Forms.GroupBox groupBoxFindScrewChannelParameters;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelFindScrewChannelParameters;
        private System.Windows.Forms.Label labelMinCylinderLength;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelMinCylinderLength;
        private System.Windows.Forms.Label labelMinCylinderLengthMM;
        private System.Windows.Forms.Label labelMeshRoughness;
        private valneVex.Components.CustomTrackBar trackBarMeshRoughness;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelRoughness;
        private System.Windows.Forms.Label labelFine;
        private System.Windows.Forms.Label labelRough;
        private System.Windows.Forms.GroupBox groupBoxSelectedScrewChannel;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelSelectedScrewChannel;
        private System.Windows.Forms.Label labelScrewChannelCount;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelCount;
        private System.Windows.Forms.Button buttonChannelsPrev;
        private System.Windows.Forms.Label labelContentChannelsSelected;
        private System.Windows.Forms.Label labelChannelsOf;
        private System.Windows.Forms.Button buttonChannelsNext;
        private System.Windows.Forms.Label labelContentChannelsCount;
        private System.Windows.Forms.Label labelScrewChannelNameHintField;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelScrewChannelNameHint;
        private System.Windows.Forms.Label labelScrewChannelNameHintValue;
        private System.Windows.Forms.Label labelMinMaxDiameter;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelDiameter;
        private System.Windows.Forms.Label labelContentMinDiameter;
        private System.Windows.Forms.Label labelContentMaxDiameter;
        private System.Windows.Forms.Label labelMinMaxDiameterMM;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelInterfaceType;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelInterfaceTypeMode;
        private System.Windows.Forms.Label labelInterfaceTypeLine;
        private System.Windows.Forms.Label labelInterfaceType;
        /// <summary>
        /// Explicit and external radio buttons choose which of the two geometry tables is used,
        /// CustomTableLayoutPanelInterfaceGeometryExplicit or
        /// CustomTableLayoutPanelInterfaceGeometryExternal.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonExplicit;
        private System.Windows.Forms.RadioButton radioButtonExternal;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelInterfaceGeometryExplicit;
        /// <summary>
        /// Holds the plane, corner and thread pages, whose titles UpdateTabPagePlaneCount,
        /// UpdateTabPageCornerCount and UpdateTabPageThread rewrite with a count or Yes/No in
        /// brackets.
        /// </summary>
        private System.Windows.Forms.CustomTabControl tabControlExplicit;
        private System.Windows.Forms.TabPage tabPageExplicitPlane;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelExplicitPlane;
        private System.Windows.Forms.Label labelPlanes;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelPlanes;
        private System.Windows.Forms.Button buttonPlanesPrev;
        private System.Windows.Forms.Label labelPlanesSelected;
        private System.Windows.Forms.Button buttonPlanesNext;
        private System.Windows.Forms.Label labelPlanesOf;
        private System.Windows.Forms.Label labelPlanesCount;
        private System.Windows.Forms.Label labelPlaneBoundaryType;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelPlaneBoundaryType;
        private System.Windows.Forms.ComboBox comboBoxBoundaryType;
        private System.Windows.Forms.Label labelXYOffset;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelXYOffset;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label labelCategory;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelCategory;
        private System.Windows.Forms.TabPage tabPageExplicitCorner;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelExplicitCorner;
        private System.Windows.Forms.Label labelCorners;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelCorners;
        private System.Windows.Forms.Label labelCornersSelected;
        private System.Windows.Forms.Button buttonCornersPrev;
        private System.Windows.Forms.Button buttonCornersNext;
        private System.Windows.Forms.Label labelCornersCount;
        private System.Windows.Forms.Label labelCornersOf;
        private System.Windows.Forms.TabPage tabPageExplicitThread;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelExplicitThread;
        private System.Windows.Forms.CheckBox checkBoxThread;
        private System.Windows.Forms.ComboBox comboBoxThread;
        private System.Windows.Forms.Label labelThreadOffsetBegin;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelThreadOffsetBegin;
        private valneVex.Components.CustomNumericUpDownControl customNumericUpDownControlThreadOffsetBegin;
        private System.Windows.Forms.Label labelThreadOffsetBeginMM;
        private System.Windows.Forms.Label labelThreadOffsetEnd;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelThreadOffsetEnd;
        private valneVex.Components.CustomNumericUpDownControl customNumericUpDownControlThreadOffsetEnd;
        private System.Windows.Forms.Label labelThreadOffsetEndMM;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelInterfaceGeometryExternal;
        private System.Windows.Forms.Label labelInterfaceGeometryExternalFile;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelInterfaceGeometryExternalFile;
        private valneVex.Components.CustomTextBox textBoxInterfaceGeometryExternalFile;
        private System.Windows.Forms.Button buttonInterfaceGeometryExternalRemove;
        private System.Windows.Forms.Button buttonInterfaceGeometryExternalView;
        private System.Windows.Forms.Button buttonInterfaceGeometryExternalFile;
        private System.Windows.Forms.GroupBox groupBoxInterfaceGeometryExternalPosition;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelInterfaceGeometryExternalGeo;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelInterfaceGeometryExternalXYOffset;
        private System.Windows.Forms.Label labelInterfaceGeometryExternalGeoXYOffset;
        private CustomNumericUpDownControl customUpDownExtGeoXYOffset;
        private System.Windows.Forms.Label labelInterfaceGeometryExternalGeoXYOffsetMM;
        /// <summary>
        /// Navigation panel for positioning external geometry; its direction, increment and reset
        /// events are routed to the ExtGeo handlers in the constructor, and the AOA buttons are
        /// added to its toolbar.
        /// </summary>
        private qualaRen.Components.NavigationPanel navigationPanel;
        private System.Windows.Forms.Button buttonAOATranslation;
        private SplitButton buttonAOARotation;
        private valneVex.Components.CustomNumericUpDownControl customUpDownXYOffset;
        private valneVex.Components.CustomNumericUpDownControl customUpDownPlaneCategory;
        private CustomNumericUpDownControl customUpDownShortestCylinder;

        #endregion

#pragma warning restore 1591

        #region CONSTRUCTOR

        /// <summary>
        /// Builds the page for one part; selectedPart may be null, and every use of it below checks
        /// for null first.
        /// </summary>
        public OperationFeatureDetection_InterfaceGeometryPanel(OperationFeatureDetectionPanel panelParent, Sylenix.Dental.NestedPart selectedPart)
        {
            mPanelParent = panelParent;
            mSelectedPart = selectedPart;
            // Set before InitializeComponent so the designer-created child controls, which inherit
            // the parent font unless they set their own, start from the message box font.
            this.Font = SystemFonts.MessageBoxFont;

            InitializeComponent();
            valneVex.Globals.SetLabelFont(this);
            // Starts with plane boundary mode switched off before any license or setting is
            // applied.
            SetPlaneBoundaryMode(false);

            // check which implant interface functionality can be used or needs to be hidden
            mAllowPlaneDetectFunctionality = Sylenix.Dental.hyperDENT.cl("implantinterface");
            // When the "implantinterface" check fails, the plane detect row is hidden, and
            // PanelHeight later leaves both geometry tables out of the layout.
            if (mAllowPlaneDetectFunctionality == false)
            {
                HideImplantInterfaceFunctionality();
            }

            // screw channel additional parameter data
            if (mSelectedPart != null && mSelectedPart.Part != null)
            {
                // Initial channel count; UpdatePanel refreshes this label again while the find
                // command runs.
                labelContentChannelsCount.Text = mSelectedPart.Part.CountScrewChannels().ToString();
            }

            // scanner settings
            trackBarMeshRoughness.BackColor = System.Drawing.SystemColors.Window;
            // The stored roughness is applied only when present. The cast to int requires the
            // stored object to be a boxed int.
            if (AppGlobals.Instance().GetValue("findScrewChannelMeshRoughness") != null)
            {
                int roughness = (int)AppGlobals.Instance().GetValue("findScrewChannelMeshRoughness");
                // Range check against the track bar limits, because assigning a TrackBar value
                // outside Minimum..Maximum throws; with limits 1..10 a stored 12 is ignored and
                // the designer value stays.
                if (roughness >= trackBarMeshRoughness.Minimum && roughness <= trackBarMeshRoughness.Maximum)
                {
                    trackBarMeshRoughness.Value = roughness;
                }
            }

            // localized interface type boundary options
            comboBoxBoundaryType.Items.Add(MultiLanguageUtil.TranslateStringID("Milling_BoundaryType_Inner", "Inner"));
            // Items are added in a fixed order, Inner at index 0 and Outer at index 1, so code
            // that maps the selected index to a boundary type depends on this order.
            comboBoxBoundaryType.Items.Add(MultiLanguageUtil.TranslateStringID("Milling_BoundaryType_Outer", "Outer"));
            // Handler is attached only after both items exist, so filling the list does not reach
            // it.
            comboBoxBoundaryType.SelectedValueChanged += new EventHandler(comboBoxBoundaryType_SelectedValueChanged);

            // implant interface functionality
            navigationPanel.NavigationDirEvent += new NavigationPanel.NavigationDirEventHandler(ExtGeoNavigationAction);
            // Increment and reset events of the navigation panel go to the external geometry
            // handlers, together with the direction event above.
            navigationPanel.IncrementTypeEvent += new NavigationPanel.IncrementTypeEventHandler(ExtGeoIncrement_ValueChangedEvent);
            navigationPanel.ResetEvent += new NavigationPanel.ResetEventHandler(ExtGeoNavigationReset);

            // Thread data is prepared before CurrentCommandEnd, the same call used when the page
            // is deactivated, so the page starts in the state it returns to when left.
            InitializeThreadData();

            CurrentCommandEnd();

            // prepare the double buffering for some of the panels which would result in visible flickering when user navigates through the content e.g.
            // with the multi selections provided or when we alternate the visibility of sub components.
            ControlUtil.SetDoubleBuffered(CustomTableLayoutPanelInterfaceType);
            // These three tables change content and visibility while the user steps through
            // channels, planes and corners, so double buffering is turned on to avoid visible
            // flicker.
            ControlUtil.SetDoubleBuffered(CustomTableLayoutPanelInterfaceGeometryExplicit);
            ControlUtil.SetDoubleBuffered(CustomTableLayoutPanelInterfaceGeometryExternal);
        }

        #endregion

        /// <summary>
        /// Public entry called by the host once the page is loaded; it puts the page into explicit
        /// mode with its default data.
        /// </summary>
        public void OnPanelLoad()
        {
            // set mode implant interface and provide default data
            SelectExplicitMode();
        }

        #region INIT FUNCTIONS

        /// <summary>
        /// Collapses row 3 of the selected screw channel table to height 0 and hides it, which
        /// removes the plane detect button from the page.
        /// </summary>
        private void HideImplantInterfaceFunctionality()
        {
            // do not show the plane detect button on the screw channel tab
            ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelSelectedScrewChannel, 3, 0f, false);
        }

        /// <summary>
        /// Configures the translation button and the split rotation button and places both on the
        /// navigation panel toolbar, each with its click handler.
        /// </summary>
        private void InitializeAdditionalButtons()
        {
            this.buttonAOATranslation.Anchor = AnchorStyles.Left;
            this.buttonAOATranslation.Margin = new Padding(0);
            this.buttonAOATranslation.Name = "buttonTranslation";
            this.buttonAOATranslation.UseVisualStyleBackColor = true;
            ControlUtil.InsertButtonImage(buttonAOATranslation, Globals.GetOverlayBitmap("..\\..\\config\\Images\\", "arrowTranslationPlane_24px.bmp", true));
            // The tooltip is created lazily and shared with InitializeButtonImages, so whichever
            // method runs first creates it.
            if (mToolTip == null) mToolTip = ControlUtil.CreateCommonToolTip();
            mToolTip.SetToolTip(buttonAOATranslation, TranslateExtGeoToScrewchannel.GetLabel(Globals.GetCommandContext()));
            buttonAOATranslation.Click += new EventHandler(ExtGeoAOATranslation_Click);
            navigationPanel.AddToolBarControl(buttonAOATranslation);

            this.buttonAOARotation.Anchor = AnchorStyles.Left;
            this.buttonAOARotation.Margin = new Padding(0);
            this.buttonAOARotation.Name = "buttonRotation";
            this.buttonAOARotation.UseVisualStyleBackColor = true;
            // Tag identifies the form context of the split button.
            this.buttonAOARotation.Tag = "Form_OperationInterfaceGeometryPanel";
            this.buttonAOARotation.Click += new EventHandler(ExtGeoAOARotation_Click);
            // The split shows two rotation options, about an axis point and about an axis plane,
            // each with its own label and image.
            this.buttonAOARotation.ShowSplit = true;
            this.buttonAOARotation.AddOptionItem("rotateOnAxisPoint", RotatePointExtGeoToScrewchannel.GetLabel(Globals.GetCommandContext()), Globals.GetOverlayBitmap("..\\..\\config\\Images\\", "arrowRotationPoint_24px.bmp", true));
            this.buttonAOARotation.AddOptionItem("rotateOnAxisPlane", RotatePlaneExtGeoToScrewchannel.GetLabel(Globals.GetCommandContext()), Globals.GetOverlayBitmap("..\\..\\config\\Images\\", "arrowRotationPlane_24px.bmp", true));
            // Default option; the identifier must match one of the two keys added just above.
            this.buttonAOARotation.SetModeFromIdentifier("rotateOnAxisPoint");
            navigationPanel.AddToolBarControl(buttonAOARotation);
        }

        /// <summary>
        /// Runs on every read of PanelHeight: it sets the operation image and gives each navigation
        /// button its icon, a square size and a localized tooltip.
        /// </summary>
        private void InitializeButtonImages()
        {
            // show image
            ControlUtil.InitializeOperationImage(CustomTableLayoutPanelScrewChannelContent, pictureBoxScrewChannelImage);

            // use the images of the standard navigation buttons
            ControlUtil.InsertButtonImage(buttonChannelsPrev, Globals.imBmpButtonPrev);
            ControlUtil.InsertButtonImage(buttonChannelsNext, Globals.imBmpButtonNext);
            // Buttons are kept square at the label height plus 2; a 20 px label gives 22x22,
            // because minimum and maximum size are both set. The channel buttons take their size
            // from labelPlanesSelected.
            buttonChannelsPrev.MinimumSize = new System.Drawing.Size(labelPlanesSelected.Height + 2, labelPlanesSelected.Height + 2);
            buttonChannelsPrev.MaximumSize = new System.Drawing.Size(labelPlanesSelected.Height + 2, labelPlanesSelected.Height + 2);
            // Creates the shared tooltip here if InitializeAdditionalButtons has not already done
            // so.
            if (mToolTip == null) mToolTip = ControlUtil.CreateCommonToolTip();
            mToolTip.SetToolTip(buttonChannelsPrev, MultiLanguageUtil.TranslateStringID("Form_Operation_FeatureDetect_SelPrevChannel", "Select previous screw channel (keyboard: left arrow)"));
            buttonChannelsNext.MinimumSize = new System.Drawing.Size(labelPlanesSelected.Height + 2, labelPlanesSelected.Height + 2);
            buttonChannelsNext.MaximumSize = new System.Drawing.Size(labelPlanesSelected.Height + 2, labelPlanesSelected.Height + 2);
            mToolTip.SetToolTip(buttonChannelsNext, MultiLanguageUtil.TranslateStringID("Form_Operation_FeatureDetect_SelNextChannel", "Select next screw channel (keyboard: right arrow)"));

            ControlUtil.InsertButtonImage(buttonPlanesPrev, Globals.imBmpButtonPrev);
            ControlUtil.InsertButtonImage(buttonPlanesNext, Globals.imBmpButtonNext);
            buttonPlanesPrev.MinimumSize = new System.Drawing.Size(labelPlanesSelected.Height + 2, labelPlanesSelected.Height + 2);
            buttonPlanesPrev.MaximumSize = new System.Drawing.Size(labelPlanesSelected.Height + 2, labelPlanesSelected.Height + 2);
            mToolTip.SetToolTip(buttonPlanesPrev, MultiLanguageUtil.TranslateStringID("Form_Operation_FeatureDetect_SelPrevPlane", "Select previous plane (keyboard: left arrow)"));
            buttonPlanesNext.MinimumSize = new System.Drawing.Size(labelPlanesSelected.Height + 2, labelPlanesSelected.Height + 2);
            buttonPlanesNext.MaximumSize = new System.Drawing.Size(labelPlanesSelected.Height + 2, labelPlanesSelected.Height + 2);
            mToolTip.SetToolTip(buttonPlanesNext, MultiLanguageUtil.TranslateStringID("Form_Operation_FeatureDetect_SelNextPlane", "Select next plane (keyboard: right arrow)"));

            ControlUtil.InsertButtonImage(buttonCornersPrev, Globals.imBmpButtonPrev);
            ControlUtil.InsertButtonImage(buttonCornersNext, Globals.imBmpButtonNext);
            // Corner buttons are sized from labelCornersCount instead, using the same plus 2 rule.
            buttonCornersPrev.MinimumSize = new System.Drawing.Size(labelCornersCount.Height + 2, labelCornersCount.Height + 2);
            buttonCornersPrev.MaximumSize = new System.Drawing.Size(labelCornersCount.Height + 2, labelCornersCount.Height + 2);
            mToolTip.SetToolTip(buttonCornersPrev, MultiLanguageUtil.TranslateStringID("Form_Operation_FeatureDetect_SelPrevCorner", "Select previous corner (keyboard: left arrow)"));
            buttonCornersNext.MinimumSize = new System.Drawing.Size(labelCornersCount.Height + 2, labelCornersCount.Height + 2);
            buttonCornersNext.MaximumSize = new System.Drawing.Size(labelCornersCount.Height + 2, labelCornersCount.Height + 2);
            mToolTip.SetToolTip(buttonCornersNext, MultiLanguageUtil.TranslateStringID("Form_Operation_FeatureDetect_SelNextCorner", "Select next corner (keyboard: right arrow)"));

            // Icons for view, remove and load are read through a path relative to the working
            // location; the tooltips use the general translated texts.
            ControlUtil.InsertButtonImage(buttonInterfaceGeometryExternalView, PathUtil.GetBitmap("..\\..\\config\\Images\\", Globals.imageButtonViewZoom, true));
            mToolTip.SetToolTip(buttonInterfaceGeometryExternalView, MultiLanguageUtil.TranslateStringID("General_View", "View"));
            ControlUtil.InsertButtonImage(buttonInterfaceGeometryExternalRemove, PathUtil.GetBitmap("..\\..\\config\\Images\\", Globals.imageButtonRemove, true));
            mToolTip.SetToolTip(buttonInterfaceGeometryExternalRemove, MultiLanguageUtil.TranslateStringID("General_Remove", "Remove"));
            ControlUtil.InsertButtonImage(buttonInterfaceGeometryExternalFile, PathUtil.GetBitmap("..\\..\\config\\Images\\", Globals.imageButtonOpen, true));
            mToolTip.SetToolTip(buttonInterfaceGeometryExternalFile, MultiLanguageUtil.TranslateStringID("Form_Settings_BlankGeo_LoadFile", "Load file"));
        }

        /// <summary>
        /// Assigns the plane, corner and thread icons to the explicit tab pages; it does nothing if
        /// the tab control is null.
        /// </summary>
        private void SetTabPageImages()
        {
            if (tabControlExplicit != null)
            {
                Dictionary<String, System.Drawing.Bitmap> iconsDictionary = new Dictionary<string, Bitmap>();
                iconsDictionary.Add("plane", Globals.GetPreFilteredTabIcon("plane.png"));
                iconsDictionary.Add("corner", Globals.GetPreFilteredTabIcon("corner.png"));
                iconsDictionary.Add("thread", Globals.GetPreFilteredTabIcon("thread.png"));

                // The largest icon size serves as the check that the icons loaded; if any side is
                // 1 or less, no image list is assigned.
                Size maxSize = GraphicsUtil.GetMaxImgSize(new List<Bitmap>(iconsDictionary.Values));
                if (maxSize.Width > 1 && maxSize.Height > 1)
                {
                    ImageList tabIcons = new ImageList();
                    // Every icon is shown at 24x24, whatever its source size.
                    tabIcons.ImageSize = new Size(24, 24);
                    GraphicsUtil.DictionaryToImageList(iconsDictionary, tabIcons);
                    tabControlExplicit.ImageList = tabIcons;

                    // The keys match the dictionary keys above; each page is checked for null
                    // separately.
                    if (tabPageExplicitPlane != null)
                        tabPageExplicitPlane.ImageKey = "plane";
                    if (tabPageExplicitCorner != null)
                        tabPageExplicitCorner.ImageKey = "corner";
                    if (tabPageExplicitThread != null)
                        tabPageExplicitThread.ImageKey = "thread";
                }
                // Refresh runs even when no icons were assigned.
                tabControlExplicit.PageRefresh();
            }
        }
        
        /// <summary>
        /// Indicates need of panels height for correctly placing gui components.
        /// </summary>
        public int PanelHeight
        {
            // Reading this property has side effects: it loads images, takes the geometry tables
            // out of the layout, measures, and then adds them back only when plane detection is
            // allowed.
            get
            {
                InitializeButtonImages();
                SetTabPageImages();

                // Layout is suspended while tables are removed and added, so the moves cause no
                // relayout until ResumeLayoutMode.
                CustomTableLayoutPanelInterfaceType.SuspendLayoutMode();
                // Both geometry tables are removed first so the measured height of this panel
                // leaves them out; only the larger of the two is added afterwards.
                if (CustomTableLayoutPanelInterfaceType.Controls.Contains(CustomTableLayoutPanelInterfaceGeometryExplicit))
                {
                    CustomTableLayoutPanelInterfaceType.Controls.Remove(CustomTableLayoutPanelInterfaceGeometryExplicit);
                }
                if (CustomTableLayoutPanelInterfaceType.Controls.Contains(CustomTableLayoutPanelInterfaceGeometryExternal))
                {
                    CustomTableLayoutPanelInterfaceType.Controls.Remove(CustomTableLayoutPanelInterfaceGeometryExternal);
                }

                // panel main height
                int totalHeight = (int)ControlUtil.GetControlAbsoluteHeight(this, false);

                // adding implant interface gui to panel height
                CustomTableLayoutPanelScrewChannelContent.RowStyles[1].Height += ControlUtil.GetGroupBoxHeight(groupBoxFindScrewChannelParameters);
                // Without the plane detect license the two tables are not added back and add no
                // height.
                if (mAllowPlaneDetectFunctionality == true)
                {
                    // determine height of both options (explicit or external geometry)
                    int heightExplicit = (int)ControlUtil.GetControlAbsoluteHeight(CustomTableLayoutPanelInterfaceGeometryExplicit, false);
                    // The external option also needs its position group box and the navigation
                    // panel. With explicit 320 and external 180 + 60 + 50 = 290, 320 is added.
                    int heightExternal = (int)ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelInterfaceGeometryExternal);
                    heightExternal += ControlUtil.GetGroupBoxHeight(groupBoxInterfaceGeometryExternalPosition) + navigationPanel.PanelHeight;
                    // choose higher container (e.g. only heigher will be shown)
                    totalHeight += Math.Max(heightExplicit, heightExternal);

                    // The tables go back in column 0 at rows 4 and 5 of the interface type table.
                    CustomTableLayoutPanelInterfaceType.Controls.Add(CustomTableLayoutPanelInterfaceGeometryExplicit, 0, 4);
                    CustomTableLayoutPanelInterfaceType.Controls.Add(CustomTableLayoutPanelInterfaceGeometryExternal, 0, 5);
                }
                CustomTableLayoutPanelInterfaceType.ResumeLayoutMode();

                // return total panel height
                return totalHeight;
            }
        }

        #endregion

        #region COMMAND METHODS

        /// <summary>
        /// Refreshes the channel count and the plane, corner and thread state, but only while the
        /// current command is FindInterfaceGeo; otherwise nothing changes.
        /// </summary>
        public void UpdatePanel()
        {
            if (CommandHandler.GetInstance() != null && CommandHandler.GetInstance().CurrentCommand != null && CommandHandler.GetInstance().CurrentCommand is FindInterfaceGeo)
            {
                if (mSelectedPart != null && mSelectedPart.Part != null)
                {
                    labelContentChannelsCount.Text = mSelectedPart.Part.CountScrewChannels().ToString();
                    // Both channel navigation buttons are disabled when the part has no screw
                    // channels.
                    buttonChannelsPrev.Enabled = (mSelectedPart.Part.CountScrewChannels() != 0);
                    buttonChannelsNext.Enabled = (mSelectedPart.Part.CountScrewChannels() != 0);
                }
                if (mSelectedScrewChannel != null)
                {
                    MillBoundary[] boundaries = mSelectedScrewChannel.GetAllPlaneBoundaries();
                    // A null boundary array leaves the plane count label unchanged, but the tab
                    // still shows "-".
                    if (boundaries != null)
                    {
                        labelPlanesCount.Text = boundaries.Length.ToString();
                        UpdateTabPagePlaneCount(boundaries.Length);
                    }
                    else
                    {
                        UpdateTabPagePlaneCount(0);
                    }

                    ImplantInterfaceCorner[] corners = mSelectedScrewChannel.GetAllCorners();
                    if (corners != null)
                    {
                        labelCornersCount.Text = corners.Length.ToString();
                        UpdateTabPageCornerCount(corners.Length);
                    }
                    else
                    {
                        UpdateTabPageCornerCount(0);
                    }

                    if (mSelectedScrewChannel.Thread != null)
                    {
                        UpdateTabPageThread(MultiLanguageUtil.TranslateStringID("General_Yes", "Yes"));
                        // Thread offsets are cast through double to decimal for the numeric
                        // controls, which are enabled only when a thread exists.
                        customNumericUpDownControlThreadOffsetBegin.Value = (decimal)(double)mSelectedScrewChannel.ThreadStartOffset;
                        customNumericUpDownControlThreadOffsetBegin.Enabled = true;
                        customNumericUpDownControlThreadOffsetEnd.Value = (decimal)(double)mSelectedScrewChannel.ThreadEndOffset;
                        customNumericUpDownControlThreadOffsetEnd.Enabled = true;
                    }
                    else
                    {
                        UpdateTabPageThread(MultiLanguageUtil.TranslateStringID("General_No", "No"));
                        // Without a thread both offsets show zero with one decimal place and are
                        // disabled.
                        customNumericUpDownControlThreadOffsetBegin.Value = new decimal(0, 0, 0, false, 1);
                        customNumericUpDownControlThreadOffsetBegin.Enabled = false;
                        customNumericUpDownControlThreadOffsetEnd.Value = new decimal(0, 0, 0, false, 1);
                        customNumericUpDownControlThreadOffsetEnd.Enabled = false;
                    }
                }
                else
                {
                    // With no channel selected, only the tab titles reset to "-" and "No"; the
                    // count labels and offset controls are left as they are.
                    UpdateTabPagePlaneCount(0);
                    UpdateTabPageCornerCount(0);
                    UpdateTabPageThread(MultiLanguageUtil.TranslateStringID("General_No", "No"));
                }
            }
        }

        /// <summary>
        /// Rebuilds the plane tab title from the text before the first '(', translated through the
        /// page Tag with that text as fallback. With "Planes (3)" and a count of 0 the result is
        /// "Planes (-)".
        /// </summary>
        public void UpdateTabPagePlaneCount(int count)
        {

            string tag = tabPageExplicitPlane.Tag as string;
            string[] splitStrings = StringUtil.SeperateString(tabPageExplicitPlane.Text, '(');
            string tabTitle = "";
            if (splitStrings != null && splitStrings.Length > 0)
            {
                tabTitle = splitStrings[0];
            }
            string countString = count.ToString();
            // Zero or negative counts show "-" in place of a number.
            if (count < 1) countString = "-";
            // Trim drops the space left before the old bracket, so the title does not grow with
            // each call.
            tabPageExplicitPlane.Text = MultiLanguageUtil.TranslateStringID(tag, tabTitle).Trim() + " (" + countString + ")";
        }

        /// <summary>
        /// Same title rebuild as for planes, applied to the corner tab.
        /// </summary>
        public void UpdateTabPageCornerCount(int count)
        {

            string tag = tabPageExplicitCorner.Tag as string;
            string[] splitStrings = StringUtil.SeperateString(tabPageExplicitCorner.Text, '(');
            string tabTitle = "";
            if (splitStrings != null && splitStrings.Length > 0)
            {
                tabTitle = splitStrings[0];
            }
            string countString = count.ToString();
            if (count < 1) countString = "-";
            tabPageExplicitCorner.Text = MultiLanguageUtil.TranslateStringID(tag, tabTitle).Trim() + " (" + countString + ")";
        }

        /// <summary>
        /// Same title rebuild, but the bracket holds free text, the translated Yes or No that
        /// UpdatePanel passes in.
        /// </summary>
        public void UpdateTabPageThread(String name)
        {

            string tag = tabPageExplicitThread.Tag as string;
            string[] splitStrings = StringUtil.SeperateString(tabPageExplicitThread.Text, '(');
            string tabTitle = "";
            if (splitStrings != null && splitStrings.Length > 0)
            {
                tabTitle = splitStrings[0];
            }
            tabPageExplicitThread.Text = MultiLanguageUtil.TranslateStringID(tag, tabTitle).Trim() + " (" + name + ")";
        }

        /// <summary>
        /// Activation and deactivation run only on a real change; setting the same value twice
        /// calls neither.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return isActive;
            }
            set
            {
                var wasActive = isActive;

                // set new status
                isActive = value;

                // launch activation if status changed
                if (isActive && !wasActive)
                {
                    OnPanelActivate();
                }

                // deactivation?
                if (!isActive && wasActive)
                {
                    OnPanelDeactivate();
                }
            }
        }

        /// <summary>
        /// With layout suspended, it first clears the channel selection and only then starts the
        /// screw channel find command, so the command begins without a selected channel.
        /// </summary>
        private void OnPanelActivate()
        {
            CustomTableLayoutPanelScrewChannelContent.SuspendLayoutMode();

            // select first screw channel and update tab pages
            UpdateFromSelectedScrewChannel(null);
            FindInterfaceGeo_ScrewChannel_CommandExe();

            CustomTableLayoutPanelScrewChannelContent.ResumeLayoutMode();
        }

        /// <summary>
        /// Order matters: the command ends first, then the channel is deselected, and last the part
        /// becomes the only entry in the command context selection.
        /// </summary>
        private void OnPanelDeactivate()
        {
            CustomTableLayoutPanelScrewChannelContent.SuspendLayoutMode();

            // deselect all planes within selection
            CurrentCommandEnd();

            // deselect channels
            UpdateFromSelectedScrewChannel(null);

            // re-select main part
            if (mSelectedPart != null)
            {
                // The selection is cleared before the part is added, so nothing selected on this
                // page stays selected after it is left.
                var context = Globals.GetCommandContext();
                context.Selection.Clear();
                context.Selection.Add(mSelectedPart);
            }

            CustomTableLayoutPanelScrewChannelContent.ResumeLayoutMode();
        }

        #endregion

    }
}
