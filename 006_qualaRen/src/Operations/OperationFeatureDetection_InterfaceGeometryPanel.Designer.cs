using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Sylenix.Dental;
using valneVex;
using valneVex.Components;
using valneVex.External.Components;
using landaRex;

namespace qualaRen.Operations
{
    public partial class OperationFeatureDetection_InterfaceGeometryPanel : Panel
    {
         
        /// <summary>
        /// Both geometry rows start at zero height, so neither the explicit nor the external panel
        /// shows initially.
        /// </summary>
        private void InitializeComponent()
        {
            


            this.CustomTableLayoutPanelOperationImage = new valneVex.Components.CustomTableLayoutPanel();
            this.pictureBoxScrewChannelImage = new System.Windows.Forms.PictureBox();
            this.CustomTableLayoutPanelScrewChannelContent = new valneVex.Components.CustomTableLayoutPanel();
            this.labelXYOffset = new System.Windows.Forms.Label();
            this.labelPlaneBoundaryType = new System.Windows.Forms.Label();
            this.labelScrewChannelCount = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelCount = new valneVex.Components.CustomTableLayoutPanel();
            this.labelContentChannelsSelected = new System.Windows.Forms.Label();
            this.labelContentChannelsCount = new System.Windows.Forms.Label();
            this.labelChannelsOf = new System.Windows.Forms.Label();
            this.buttonChannelsPrev = new System.Windows.Forms.Button();
            this.buttonChannelsNext = new System.Windows.Forms.Button();
            this.labelMinMaxDiameter = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelDiameter = new valneVex.Components.CustomTableLayoutPanel();
            this.comboBoxThread = new System.Windows.Forms.ComboBox();
            this.checkBoxThread = new System.Windows.Forms.CheckBox();
            this.labelContentMinDiameter = new System.Windows.Forms.Label();
            this.labelContentMaxDiameter = new System.Windows.Forms.Label();
            this.labelMinMaxDiameterMM = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelPlanes = new valneVex.Components.CustomTableLayoutPanel();
            this.labelPlanesSelected = new System.Windows.Forms.Label();
            this.buttonPlanesPrev = new System.Windows.Forms.Button();
            this.buttonPlanesNext = new System.Windows.Forms.Button();
            this.labelPlanesCount = new System.Windows.Forms.Label();
            this.labelPlanesOf = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelPlaneBoundaryType = new valneVex.Components.CustomTableLayoutPanel();
            this.comboBoxBoundaryType = new System.Windows.Forms.ComboBox();
            this.labelPlanes = new System.Windows.Forms.Label();
            this.labelCorners = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelCorners = new valneVex.Components.CustomTableLayoutPanel();
            this.labelCornersSelected = new System.Windows.Forms.Label();
            this.buttonCornersPrev = new System.Windows.Forms.Button();
            this.buttonCornersNext = new System.Windows.Forms.Button();
            this.labelCornersCount = new System.Windows.Forms.Label();
            this.labelCornersOf = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelXYOffset = new valneVex.Components.CustomTableLayoutPanel();
            this.label12 = new System.Windows.Forms.Label();
            this.labelCategory = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelCategory = new valneVex.Components.CustomTableLayoutPanel();
            this.groupBoxFindScrewChannelParameters = new System.Windows.Forms.GroupBox();
            this.CustomTableLayoutPanelFindScrewChannelParameters = new valneVex.Components.CustomTableLayoutPanel();
            this.trackBarMeshRoughness = new valneVex.Components.CustomTrackBar();
            this.labelMeshRoughness = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelRoughness = new valneVex.Components.CustomTableLayoutPanel();
            this.labelRough = new System.Windows.Forms.Label();
            this.labelFine = new System.Windows.Forms.Label();
            this.labelMinCylinderLength = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelMinCylinderLength = new valneVex.Components.CustomTableLayoutPanel();
            this.labelMinCylinderLengthMM = new System.Windows.Forms.Label();
            this.groupBoxSelectedScrewChannel = new System.Windows.Forms.GroupBox();
            this.CustomTableLayoutPanelSelectedScrewChannel = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelInterfaceType = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelInterfaceTypeMode = new valneVex.Components.CustomTableLayoutPanel();
            this.labelInterfaceTypeLine = new System.Windows.Forms.Label();
            this.labelInterfaceType = new System.Windows.Forms.Label();
            this.radioButtonExplicit = new System.Windows.Forms.RadioButton();
            this.radioButtonExternal = new System.Windows.Forms.RadioButton();
            this.labelScrewChannelNameHintField = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelScrewChannelNameHint = new valneVex.Components.CustomTableLayoutPanel();
            this.labelScrewChannelNameHintValue = new System.Windows.Forms.Label();
            this.tabControlExplicit = new System.Windows.Forms.CustomTabControl();
            this.tabPageExplicitPlane = new System.Windows.Forms.TabPage();
            this.CustomTableLayoutPanelExplicitPlane = new valneVex.Components.CustomTableLayoutPanel();
            this.tabPageExplicitCorner = new System.Windows.Forms.TabPage();
            this.CustomTableLayoutPanelExplicitCorner = new valneVex.Components.CustomTableLayoutPanel();
            this.tabPageExplicitThread = new System.Windows.Forms.TabPage();
            this.CustomTableLayoutPanelExplicitThread = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelInterfaceGeometryExplicit = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelInterfaceGeometryExternal = new valneVex.Components.CustomTableLayoutPanel();
            this.labelInterfaceGeometryExternalFile = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelInterfaceGeometryExternalFile = new valneVex.Components.CustomTableLayoutPanel();
            this.textBoxInterfaceGeometryExternalFile = new valneVex.Components.CustomTextBox();
            this.buttonInterfaceGeometryExternalRemove = new System.Windows.Forms.Button();
            this.buttonInterfaceGeometryExternalView = new System.Windows.Forms.Button();
            this.buttonInterfaceGeometryExternalFile = new System.Windows.Forms.Button();
            this.groupBoxInterfaceGeometryExternalPosition = new System.Windows.Forms.GroupBox();
            this.navigationPanel = new qualaRen.Components.NavigationPanel(true, true);
            this.buttonAOATranslation = new System.Windows.Forms.Button();
            this.buttonAOARotation = new valneVex.External.Components.SplitButton();
            this.customUpDownPlaneCategory = new valneVex.Components.CustomNumericUpDownControl();
            this.customUpDownXYOffset = new valneVex.Components.CustomNumericUpDownControl();
            this.customUpDownShortestCylinder = new valneVex.Components.CustomNumericUpDownControl();
            this.labelThreadOffsetBegin = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelThreadOffsetBegin = new valneVex.Components.CustomTableLayoutPanel();
            this.customNumericUpDownControlThreadOffsetBegin = new valneVex.Components.CustomNumericUpDownControl();
            this.labelThreadOffsetBeginMM = new System.Windows.Forms.Label();
            this.labelThreadOffsetEnd = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelThreadOffsetEnd = new valneVex.Components.CustomTableLayoutPanel();
            this.customNumericUpDownControlThreadOffsetEnd = new valneVex.Components.CustomNumericUpDownControl();
            this.labelThreadOffsetEndMM = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelInterfaceGeometryExternalGeo = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelInterfaceGeometryExternalXYOffset = new valneVex.Components.CustomTableLayoutPanel();
            this.labelInterfaceGeometryExternalGeoXYOffset = new System.Windows.Forms.Label();
            this.customUpDownExtGeoXYOffset = new valneVex.Components.CustomNumericUpDownControl();
            this.labelInterfaceGeometryExternalGeoXYOffsetMM = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelOperationImage.SuspendLayout();
            this.tabControlExplicit.SuspendLayout();
            this.CustomTableLayoutPanelExplicitPlane.SuspendLayout();
            this.CustomTableLayoutPanelInterfaceType.SuspendLayout();
            this.CustomTableLayoutPanelInterfaceTypeMode.SuspendLayout();
            this.CustomTableLayoutPanelSelectedScrewChannel.SuspendLayout();
            this.CustomTableLayoutPanelExplicitCorner.SuspendLayout();
            this.CustomTableLayoutPanelExplicitThread.SuspendLayout();
            this.tabPageExplicitPlane.SuspendLayout();
            this.groupBoxInterfaceGeometryExternalPosition.SuspendLayout();
            this.navigationPanel.SuspendLayout();
            this.CustomTableLayoutPanelScrewChannelContent.SuspendLayout();
            this.CustomTableLayoutPanelCount.SuspendLayout();
            this.CustomTableLayoutPanelDiameter.SuspendLayout();
            this.CustomTableLayoutPanelPlanes.SuspendLayout();
            this.CustomTableLayoutPanelPlaneBoundaryType.SuspendLayout();
            this.CustomTableLayoutPanelCorners.SuspendLayout();
            this.CustomTableLayoutPanelXYOffset.SuspendLayout();
            this.CustomTableLayoutPanelScrewChannelNameHint.SuspendLayout();
            this.CustomTableLayoutPanelInterfaceGeometryExplicit.SuspendLayout();
            this.CustomTableLayoutPanelInterfaceGeometryExternal.SuspendLayout();
            this.CustomTableLayoutPanelInterfaceGeometryExternalFile.SuspendLayout();
            this.groupBoxFindScrewChannelParameters.SuspendLayout();
            this.CustomTableLayoutPanelFindScrewChannelParameters.SuspendLayout();
            this.CustomTableLayoutPanelThreadOffsetBegin.SuspendLayout();
            this.CustomTableLayoutPanelThreadOffsetEnd.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarMeshRoughness)).BeginInit();
            this.CustomTableLayoutPanelRoughness.SuspendLayout();
            this.CustomTableLayoutPanelMinCylinderLength.SuspendLayout();
            this.CustomTableLayoutPanelInterfaceGeometryExternalGeo.SuspendLayout();
            this.CustomTableLayoutPanelInterfaceGeometryExternalXYOffset.SuspendLayout();
            // 
            // CustomTableLayoutPanelScrewChannelContent
            //
            this.CustomTableLayoutPanelScrewChannelContent.ColumnCount = 1;
            this.CustomTableLayoutPanelScrewChannelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelScrewChannelContent.Controls.Add(this.CustomTableLayoutPanelOperationImage, 0, 0);
            this.CustomTableLayoutPanelScrewChannelContent.Controls.Add(this.groupBoxFindScrewChannelParameters, 0, 1);
            this.CustomTableLayoutPanelScrewChannelContent.Controls.Add(this.groupBoxSelectedScrewChannel, 0, 2);
            this.CustomTableLayoutPanelScrewChannelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelScrewChannelContent.Name = "CustomTableLayoutPanelScrewChannelContent";
            this.CustomTableLayoutPanelScrewChannelContent.RowCount = 3;
            this.CustomTableLayoutPanelScrewChannelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.CustomTableLayoutPanelScrewChannelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.CustomTableLayoutPanelScrewChannelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelScrewChannelContent.TabIndex = 0;
            //
            // CustomTableLayoutPanelOperationImage
            // 
            this.CustomTableLayoutPanelOperationImage.ColumnCount = 2;
            this.CustomTableLayoutPanelOperationImage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.OperationPanelLabelColumnWidth + landaRex.ControlUtil.GetGroupBoxWidth() / 2));
            this.CustomTableLayoutPanelOperationImage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelOperationImage.Controls.Add(this.pictureBoxScrewChannelImage, 1, 0);
            this.CustomTableLayoutPanelOperationImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelOperationImage.Name = "CustomTableLayoutPanelOperationImage";
            this.CustomTableLayoutPanelOperationImage.RowCount = 1;
            this.CustomTableLayoutPanelOperationImage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelOperationImage.TabIndex = 0;
            this.CustomTableLayoutPanelOperationImage.Margin = new Padding(0);
            this.CustomTableLayoutPanelOperationImage.Padding = new Padding(0);
            // 
            // pictureBoxScrewChannelImage
            //
            this.pictureBoxScrewChannelImage.Anchor = System.Windows.Forms.AnchorStyles.Left;
            if (Globals.imBmpOperationScrewchannel_Initialize != null)
            {
                this.pictureBoxScrewChannelImage.Image = Globals.imBmpOperationScrewchannel_Initialize;
            }
            this.pictureBoxScrewChannelImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxScrewChannelImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxScrewChannelImage.Name = "pictureBoxScrewChannelImage";
            this.pictureBoxScrewChannelImage.TabIndex = 0;
            // 
            // CustomTableLayoutPanelSelectedScrewChannel
            // 
            this.CustomTableLayoutPanelSelectedScrewChannel.ColumnCount = 2;
            this.CustomTableLayoutPanelSelectedScrewChannel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.OperationPanelLabelColumnWidth));
            this.CustomTableLayoutPanelSelectedScrewChannel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelSelectedScrewChannel.Controls.Add(this.labelScrewChannelCount, 0, 0);
            this.CustomTableLayoutPanelSelectedScrewChannel.Controls.Add(this.CustomTableLayoutPanelCount, 1, 0);
            this.CustomTableLayoutPanelSelectedScrewChannel.Controls.Add(this.labelScrewChannelNameHintField, 0, 1);
            this.CustomTableLayoutPanelSelectedScrewChannel.Controls.Add(this.CustomTableLayoutPanelScrewChannelNameHint, 1, 1);
            this.CustomTableLayoutPanelSelectedScrewChannel.Controls.Add(this.labelMinMaxDiameter, 0, 2);
            this.CustomTableLayoutPanelSelectedScrewChannel.Controls.Add(this.CustomTableLayoutPanelDiameter, 1, 2);
            this.CustomTableLayoutPanelSelectedScrewChannel.Controls.Add(this.CustomTableLayoutPanelInterfaceType, 0, 3);
            this.CustomTableLayoutPanelSelectedScrewChannel.SetColumnSpan(this.CustomTableLayoutPanelInterfaceType, 2);
            this.CustomTableLayoutPanelSelectedScrewChannel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelSelectedScrewChannel.Name = "CustomTableLayoutPanelSelectedScrewChannel";
            this.CustomTableLayoutPanelSelectedScrewChannel.RowCount = 4;
            this.CustomTableLayoutPanelSelectedScrewChannel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.CustomTableLayoutPanelSelectedScrewChannel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.CustomTableLayoutPanelSelectedScrewChannel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.CustomTableLayoutPanelSelectedScrewChannel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelSelectedScrewChannel.TabIndex = 0;

            // 
            // CustomTableLayoutPanelInterfaceType
            // 
            this.CustomTableLayoutPanelInterfaceType.ColumnCount = 1;
            this.CustomTableLayoutPanelInterfaceType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelInterfaceType.Controls.Add(this.labelInterfaceTypeLine, 0, 1);
            this.CustomTableLayoutPanelInterfaceType.Controls.Add(this.labelInterfaceType, 0, 2);
            this.CustomTableLayoutPanelInterfaceType.Controls.Add(this.CustomTableLayoutPanelInterfaceTypeMode, 0, 3);
            this.CustomTableLayoutPanelInterfaceType.Controls.Add(this.CustomTableLayoutPanelInterfaceGeometryExplicit, 0, 4);
            this.CustomTableLayoutPanelInterfaceType.Controls.Add(this.CustomTableLayoutPanelInterfaceGeometryExternal, 0, 5);
            this.CustomTableLayoutPanelInterfaceType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelInterfaceType.Name = "CustomTableLayoutPanelInterfaceType";
            this.CustomTableLayoutPanelInterfaceType.RowCount = 6;
            this.CustomTableLayoutPanelInterfaceType.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.CustomTableLayoutPanelInterfaceType.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.CustomTableLayoutPanelInterfaceType.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.CustomTableLayoutPanelInterfaceType.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.CustomTableLayoutPanelInterfaceType.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0f));
            this.CustomTableLayoutPanelInterfaceType.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0f));
            this.CustomTableLayoutPanelInterfaceType.TabIndex = 0;
            this.CustomTableLayoutPanelInterfaceType.Margin = new Padding(0);
            this.CustomTableLayoutPanelInterfaceType.Padding = new Padding(0);
            // 
            // labelInterfaceTypeLine
            // 
            this.labelInterfaceTypeLine.Name = "labelInterfaceTypeLine";
            landaRex.ControlUtil.SetLabelToSeparatorLine(ref this.labelInterfaceTypeLine, System.Windows.Forms.Orientation.Horizontal);
            // 
            // labelInterfaceType
            // 
            this.labelInterfaceType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelInterfaceType.AutoSize = true;
            this.labelInterfaceType.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInterfaceType.Name = "labelInterfaceType";
            this.labelInterfaceType.TabIndex = 15;
            this.labelInterfaceType.Tag = "Form_Operation_FeatureDetect_InterfaceType";
            this.labelInterfaceType.Text = "Type of geometry determination";
            this.labelInterfaceType.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // CustomTableLayoutPanelInterfaceTypeMode
            //
            this.CustomTableLayoutPanelInterfaceTypeMode.ColumnCount = 2;
            this.CustomTableLayoutPanelInterfaceTypeMode.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelInterfaceTypeMode.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelInterfaceTypeMode.Controls.Add(this.radioButtonExplicit, 0, 0);
            this.CustomTableLayoutPanelInterfaceTypeMode.Controls.Add(this.radioButtonExternal, 1, 0);
            this.CustomTableLayoutPanelInterfaceTypeMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelInterfaceTypeMode.Name = "CustomTableLayoutPanelInterfaceTypeMode";
            this.CustomTableLayoutPanelInterfaceTypeMode.RowCount = 1;
            this.CustomTableLayoutPanelInterfaceTypeMode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelInterfaceTypeMode.TabIndex = 0;
            this.CustomTableLayoutPanelInterfaceTypeMode.Margin = new Padding(0);
            this.CustomTableLayoutPanelInterfaceTypeMode.Padding = new Padding(0);

            // 
            // CustomTableLayoutPanelInterfaceGeometryExplicit
            // 
            this.CustomTableLayoutPanelInterfaceGeometryExplicit.ColumnCount = 1;
            this.CustomTableLayoutPanelInterfaceGeometryExplicit.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelInterfaceGeometryExplicit.Controls.Add(this.tabControlExplicit, 0, 0);
            this.CustomTableLayoutPanelInterfaceGeometryExplicit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelInterfaceGeometryExplicit.Name = "CustomTableLayoutPanelInterfaceGeometryExplicit";
            this.CustomTableLayoutPanelInterfaceGeometryExplicit.RowCount = 1;
            this.CustomTableLayoutPanelInterfaceGeometryExplicit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelInterfaceGeometryExplicit.TabIndex = 0;
            // 
            // tabControlExplicit
            // 
            this.tabControlExplicit.Controls.Add(this.tabPageExplicitPlane);
            this.tabControlExplicit.Controls.Add(this.tabPageExplicitCorner);
            this.tabControlExplicit.Controls.Add(this.tabPageExplicitThread);
            this.tabControlExplicit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlExplicit.Margin = new Padding(0);
            this.tabControlExplicit.Name = "tabControlInterfaceGeometry";
            this.tabControlExplicit.SelectedIndex = 0;
            this.tabControlExplicit.MinimumSize = new System.Drawing.Size(0, 0);
            this.tabControlExplicit.TabIndex = 0;
            this.tabControlExplicit.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
            this.tabControlExplicit.Selected += new TabControlEventHandler(this.tabControlExplicit_Selected);
            // 
            // tabPageExplicitPlane
            //
            this.tabPageExplicitPlane.Controls.Add(this.CustomTableLayoutPanelExplicitPlane);
            this.tabPageExplicitPlane.Name = "tabPageExplicitPlane";
            this.tabPageExplicitPlane.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageExplicitPlane.TabIndex = 0;
            this.tabPageExplicitPlane.Tag = "Form_Operation_FeatureDetect_Planes";
            this.tabPageExplicitPlane.Text = "Planes";
            this.tabPageExplicitPlane.UseVisualStyleBackColor = true;
            // 
            // CustomTableLayoutPanelExplicitPlane
            // 
            this.CustomTableLayoutPanelExplicitPlane.ColumnCount = 2;
            this.CustomTableLayoutPanelExplicitPlane.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.OperationPanelLabelColumnWidth - landaRex.ControlUtil.GetGroupBoxWidth() / 2));
            this.CustomTableLayoutPanelExplicitPlane.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelExplicitPlane.Controls.Add(this.labelPlanes, 0, 0);
            this.CustomTableLayoutPanelExplicitPlane.Controls.Add(this.CustomTableLayoutPanelPlanes, 1, 0);
            this.CustomTableLayoutPanelExplicitPlane.Controls.Add(this.labelPlaneBoundaryType, 0, 1);
            this.CustomTableLayoutPanelExplicitPlane.Controls.Add(this.CustomTableLayoutPanelPlaneBoundaryType, 1, 1);
            this.CustomTableLayoutPanelExplicitPlane.Controls.Add(this.labelXYOffset, 0, 2);
            this.CustomTableLayoutPanelExplicitPlane.Controls.Add(this.CustomTableLayoutPanelXYOffset, 1, 2);
            this.CustomTableLayoutPanelExplicitPlane.Controls.Add(this.labelCategory, 0, 3);
            this.CustomTableLayoutPanelExplicitPlane.Controls.Add(this.CustomTableLayoutPanelCategory, 1, 3);
            this.CustomTableLayoutPanelExplicitPlane.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelExplicitPlane.Name = "CustomTableLayoutPanelExplicitPlane";
            this.CustomTableLayoutPanelExplicitPlane.RowCount = 5;
            this.CustomTableLayoutPanelExplicitPlane.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.CustomTableLayoutPanelExplicitPlane.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.CustomTableLayoutPanelExplicitPlane.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.CustomTableLayoutPanelExplicitPlane.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.CustomTableLayoutPanelExplicitPlane.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelExplicitPlane.TabIndex = 0;            
            // 
            // tabPageExplicitCorner
            //
            this.tabPageExplicitCorner.Controls.Add(this.CustomTableLayoutPanelExplicitCorner);
            this.tabPageExplicitCorner.Name = "tabPageExplicitCorner";
            this.tabPageExplicitCorner.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageExplicitCorner.TabIndex = 0;
            this.tabPageExplicitCorner.Tag = "Form_Operation_FeatureDetect_Corners";
            this.tabPageExplicitCorner.Text = "Corners";
            this.tabPageExplicitCorner.UseVisualStyleBackColor = true;
            // 
            // CustomTableLayoutPanelExplicitCorner
            // 
            this.CustomTableLayoutPanelExplicitCorner.ColumnCount = 2;
            this.CustomTableLayoutPanelExplicitCorner.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.OperationPanelLabelColumnWidth - landaRex.ControlUtil.GetGroupBoxWidth() / 2));
            this.CustomTableLayoutPanelExplicitCorner.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelExplicitCorner.Controls.Add(this.labelCorners, 0, 0);
            this.CustomTableLayoutPanelExplicitCorner.Controls.Add(this.CustomTableLayoutPanelCorners, 1, 0);
            this.CustomTableLayoutPanelExplicitCorner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelExplicitCorner.Name = "CustomTableLayoutPanelExplicitCorner";
            this.CustomTableLayoutPanelExplicitCorner.RowCount = 2;
            this.CustomTableLayoutPanelExplicitCorner.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.CustomTableLayoutPanelExplicitCorner.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelExplicitCorner.TabIndex = 0;
            // 
            // tabPageExplicitThread
            // 
            this.tabPageExplicitThread.Controls.Add(this.CustomTableLayoutPanelExplicitThread);
            this.tabPageExplicitThread.Name = "tabPageExplicitThread";
            this.tabPageExplicitThread.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageExplicitThread.TabIndex = 0;
            this.tabPageExplicitThread.Tag = "Form_Operation_FeatureDetect_Thread";
            this.tabPageExplicitThread.Text = "Thread";
            this.tabPageExplicitThread.UseVisualStyleBackColor = true;
            // 
            // CustomTableLayoutPanelExplicitThread
            // 
            this.CustomTableLayoutPanelExplicitThread.ColumnCount = 2;
            this.CustomTableLayoutPanelExplicitThread.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.OperationPanelLabelColumnWidth - landaRex.ControlUtil.GetGroupBoxWidth() / 2));
            this.CustomTableLayoutPanelExplicitThread.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelExplicitThread.Controls.Add(this.checkBoxThread, 0, 0);
            this.CustomTableLayoutPanelExplicitThread.Controls.Add(this.comboBoxThread, 1, 0);
            this.CustomTableLayoutPanelExplicitThread.Controls.Add(this.labelThreadOffsetBegin, 0, 1);
            this.CustomTableLayoutPanelExplicitThread.Controls.Add(this.CustomTableLayoutPanelThreadOffsetBegin, 1, 1);
            this.CustomTableLayoutPanelExplicitThread.Controls.Add(this.labelThreadOffsetEnd, 0, 2);
            this.CustomTableLayoutPanelExplicitThread.Controls.Add(this.CustomTableLayoutPanelThreadOffsetEnd, 1, 2);
            this.CustomTableLayoutPanelExplicitThread.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelExplicitThread.Name = "CustomTableLayoutPanelExplicitThread";
            this.CustomTableLayoutPanelExplicitThread.RowCount = 4;
            this.CustomTableLayoutPanelExplicitThread.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.CustomTableLayoutPanelExplicitThread.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.CustomTableLayoutPanelExplicitThread.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.CustomTableLayoutPanelExplicitThread.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelExplicitThread.TabIndex = 0;
            // 
            // labelThreadOffsetBegin
            // 
            this.labelThreadOffsetBegin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelThreadOffsetBegin.AutoSize = true;
            this.labelThreadOffsetBegin.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelThreadOffsetBegin.Margin = new System.Windows.Forms.Padding(0);
            this.labelThreadOffsetBegin.Name = "labelThreadOffsetBegin";
            this.labelThreadOffsetBegin.TabIndex = 15;
            this.labelThreadOffsetBegin.Tag = "Form_Operation_FeatureDetect_OffsetThreadBegin";
            this.labelThreadOffsetBegin.Text = "Offset thread begin";
            //
            // CustomTableLayoutPanelThreadOffsetBegin
            //
            this.CustomTableLayoutPanelThreadOffsetBegin.ColumnCount = 2;
            this.CustomTableLayoutPanelThreadOffsetBegin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelThreadOffsetBegin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80 - landaRex.ControlUtil.GetGroupBoxWidth() / 2));
            this.CustomTableLayoutPanelThreadOffsetBegin.Controls.Add(this.customNumericUpDownControlThreadOffsetBegin, 0, 0);
            this.CustomTableLayoutPanelThreadOffsetBegin.Controls.Add(this.labelThreadOffsetBeginMM, 1, 0);
            this.CustomTableLayoutPanelThreadOffsetBegin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelThreadOffsetBegin.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelThreadOffsetBegin.Name = "CustomTableLayoutPanelThreadOffsetBegin";
            this.CustomTableLayoutPanelThreadOffsetBegin.RowCount = 1;
            this.CustomTableLayoutPanelThreadOffsetBegin.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelThreadOffsetBegin.TabIndex = 14;
            //
            // customNumericUpDownControlThreadOffsetBegin
            //
            this.customNumericUpDownControlThreadOffsetBegin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.customNumericUpDownControlThreadOffsetBegin.Minimum = new decimal(new int[] { 0, 0, 0, 0});
            this.customNumericUpDownControlThreadOffsetBegin.Maximum = new decimal(new int[] { 10, 0, 0, 0});
            this.customNumericUpDownControlThreadOffsetBegin.Increment = new decimal(new int[] { 1, 0, 0, 65536});
            this.customNumericUpDownControlThreadOffsetBegin.Value = new decimal(new int[] { 0, 0, 0, 65536});
            this.customNumericUpDownControlThreadOffsetBegin.DecimalPlaces = 2;
            this.customNumericUpDownControlThreadOffsetBegin.ValMode = valneVex.Components.CustomNumericUpDownControl.ValidationMode.ALL;
            this.customNumericUpDownControlThreadOffsetBegin.ValueChangedEvent += new valneVex.Components.CustomNumericUpDownControl.ValueChanged(this.ThreadOffsetBegin_ValueChangedEvent);
            //
            // labelThreadOffsetBeginMM
            // 
            this.labelThreadOffsetBeginMM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelThreadOffsetBeginMM.AutoSize = true;
            this.labelThreadOffsetBeginMM.Name = "labelThreadOffsetBeginMM";
            this.labelThreadOffsetBeginMM.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelThreadOffsetBeginMM.TabIndex = 0;
            this.labelThreadOffsetBeginMM.Tag = "Math_Millimeter_Short";
            this.labelThreadOffsetBeginMM.Text = "mm";

            // 
            // labelThreadOffsetEnd
            // 
            this.labelThreadOffsetEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelThreadOffsetEnd.AutoSize = true;
            this.labelThreadOffsetEnd.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelThreadOffsetEnd.Margin = new System.Windows.Forms.Padding(0);
            this.labelThreadOffsetEnd.Name = "labelThreadOffsetEnd";
            this.labelThreadOffsetEnd.TabIndex = 15;
            this.labelThreadOffsetEnd.Tag = "Form_Operation_FeatureDetect_OffsetThreadEnd";
            this.labelThreadOffsetEnd.Text = "Offset thread end";
            //
            // CustomTableLayoutPanelThreadOffsetEnd
            //
            this.CustomTableLayoutPanelThreadOffsetEnd.ColumnCount = 2;
            this.CustomTableLayoutPanelThreadOffsetEnd.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelThreadOffsetEnd.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80 - landaRex.ControlUtil.GetGroupBoxWidth() / 2));
            this.CustomTableLayoutPanelThreadOffsetEnd.Controls.Add(this.customNumericUpDownControlThreadOffsetEnd, 0, 0);
            this.CustomTableLayoutPanelThreadOffsetEnd.Controls.Add(this.labelThreadOffsetEndMM, 1, 0);
            this.CustomTableLayoutPanelThreadOffsetEnd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelThreadOffsetEnd.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelThreadOffsetEnd.Name = "CustomTableLayoutPanelThreadOffsetEnd";
            this.CustomTableLayoutPanelThreadOffsetEnd.RowCount = 1;
            this.CustomTableLayoutPanelThreadOffsetEnd.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelThreadOffsetEnd.TabIndex = 14;
            //
            // customNumericUpDownControlThreadOffsetEnd
            //
            this.customNumericUpDownControlThreadOffsetEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.customNumericUpDownControlThreadOffsetEnd.Minimum = new decimal(new int[] { 0, 0, 0, 0});
            this.customNumericUpDownControlThreadOffsetEnd.Maximum = new decimal(new int[] { 10, 0, 0, 0});
            this.customNumericUpDownControlThreadOffsetEnd.Increment = new decimal(new int[] { 1, 0, 0, 65536});
            this.customNumericUpDownControlThreadOffsetEnd.Value = new decimal(new int[] { 0, 0, 0, 65536});
            this.customNumericUpDownControlThreadOffsetEnd.DecimalPlaces = 2;
            this.customNumericUpDownControlThreadOffsetEnd.ValMode = valneVex.Components.CustomNumericUpDownControl.ValidationMode.ALL;
            this.customNumericUpDownControlThreadOffsetEnd.ValueChangedEvent += new valneVex.Components.CustomNumericUpDownControl.ValueChanged(this.ThreadOffsetEnd_ValueChangedEvent);
            //
            // labelThreadOffsetEndMM
            // 
            this.labelThreadOffsetEndMM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelThreadOffsetEndMM.AutoSize = true;
            this.labelThreadOffsetEndMM.Name = "labelThreadOffsetEndMM";
            this.labelThreadOffsetEndMM.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelThreadOffsetEndMM.TabIndex = 0;
            this.labelThreadOffsetEndMM.Tag = "Math_Millimeter_Short";
            this.labelThreadOffsetEndMM.Text = "mm";

            // 
            // labelXYOffset
            // 
            this.labelXYOffset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelXYOffset.AutoSize = true;
            this.labelXYOffset.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelXYOffset.Margin = new System.Windows.Forms.Padding(0);
            this.labelXYOffset.Name = "labelXYOffset";
            this.labelXYOffset.TabIndex = 15;
            this.labelXYOffset.Tag = "Form_Operation_FeatureDetect_XYOffset";
            this.labelXYOffset.Text = "XY Offset";
            //
            // labelPlaneBoundaryType
            //
            this.labelPlaneBoundaryType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPlaneBoundaryType.AutoSize = true;
            this.labelPlaneBoundaryType.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPlaneBoundaryType.Margin = new System.Windows.Forms.Padding(0);
            this.labelPlaneBoundaryType.Name = "labelPlaneBoundaryType";
            this.labelPlaneBoundaryType.TabIndex = 0;
            this.labelPlaneBoundaryType.Tag = "Form_Operation_FeatureDetect_PlaneBoundType";
            this.labelPlaneBoundaryType.Text = "Boundary type";
            //
            // labelScrewChannelCount
            //
            this.labelScrewChannelCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.labelScrewChannelCount.AutoSize = true;
            this.labelScrewChannelCount.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelScrewChannelCount.Name = "labelScrewChannelCount";
            this.labelScrewChannelCount.TabIndex = 9;
            this.labelScrewChannelCount.Tag = "Form_Operation_FeatureDetect_Selection";
            this.labelScrewChannelCount.Text = "Selection";
            //
            // CustomTableLayoutPanelCount
            //
            this.CustomTableLayoutPanelCount.ColumnCount = 5;
            this.CustomTableLayoutPanelCount.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelCount.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelCount.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelCount.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelCount.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelCount.Controls.Add(this.buttonChannelsPrev, 0, 0);
            this.CustomTableLayoutPanelCount.Controls.Add(this.labelContentChannelsSelected, 1, 0);
            this.CustomTableLayoutPanelCount.Controls.Add(this.buttonChannelsNext, 2, 0);
            this.CustomTableLayoutPanelCount.Controls.Add(this.labelChannelsOf, 3, 0);
            this.CustomTableLayoutPanelCount.Controls.Add(this.labelContentChannelsCount, 4, 0);
            this.CustomTableLayoutPanelCount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelCount.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelCount.Name = "CustomTableLayoutPanelCount";
            this.CustomTableLayoutPanelCount.RowCount = 1;
            this.CustomTableLayoutPanelCount.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelCount.TabIndex = 10;
            //
            // labelContentChannelsSelected
            //
            this.labelContentChannelsSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelContentChannelsSelected.Margin = new System.Windows.Forms.Padding(1);
            this.labelContentChannelsSelected.Name = "labelContentChannelsSelected";
            this.labelContentChannelsSelected.TabIndex = 0;
            this.labelContentChannelsSelected.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelContentChannelsSelected.BorderStyle = BorderStyle.FixedSingle;
            this.labelContentChannelsSelected.Click += new EventHandler(this.labelContentChannelsSelected_Click);
            //
            // labelContentChannelsCount
            //
            this.labelContentChannelsCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelContentChannelsCount.Margin = new System.Windows.Forms.Padding(1);
            this.labelContentChannelsCount.Name = "labelContentChannelsCount";
            this.labelContentChannelsCount.TabIndex = 1;
            this.labelContentChannelsCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelContentChannelsCount.BorderStyle = BorderStyle.FixedSingle;            
            //
            // labelChannelsOf
            //
            this.labelChannelsOf.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelChannelsOf.AutoSize = true;
            this.labelChannelsOf.Name = "labelChannelsOf";
            this.labelChannelsOf.TabIndex = 5;
            this.labelChannelsOf.Tag = "Form_Operation_FeatureDetect_Of";
            this.labelChannelsOf.Text = "of";
            this.labelChannelsOf.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // buttonChannelsPrev
            //
            this.buttonChannelsPrev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.buttonChannelsPrev.Margin = new System.Windows.Forms.Padding(0);
            this.buttonChannelsPrev.Name = "buttonChannelsPrev";
            this.buttonChannelsPrev.TabIndex = 6;
            this.buttonChannelsPrev.UseVisualStyleBackColor = true;
            this.buttonChannelsPrev.Click += new System.EventHandler(this.buttonChannelsPrev_Click);
            //
            // buttonChannelsNext
            //
            this.buttonChannelsNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.buttonChannelsNext.Margin = new System.Windows.Forms.Padding(0);
            this.buttonChannelsNext.Name = "buttonChannelsNext";
            this.buttonChannelsNext.TabIndex = 7;
            this.buttonChannelsNext.UseVisualStyleBackColor = true;
            this.buttonChannelsNext.Click += new System.EventHandler(this.buttonChannelsNext_Click);
            //
            // labelScrewChannelNameHintField
            //
            this.labelScrewChannelNameHintField.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelScrewChannelNameHintField.AutoSize = true;
            this.labelScrewChannelNameHintField.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelScrewChannelNameHintField.Name = "labelScrewChannelNameHintField";
            this.labelScrewChannelNameHintField.TabIndex = 13;
            this.labelScrewChannelNameHintField.Tag = "Form_Operation_FeatureDetect_CADinfo";
            this.labelScrewChannelNameHintField.Text = "CAD information";
            //
            // CustomTableLayoutPanelScrewChannelNameHint
            //
            this.CustomTableLayoutPanelScrewChannelNameHint.ColumnCount = 1;
            this.CustomTableLayoutPanelScrewChannelNameHint.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelScrewChannelNameHint.Controls.Add(this.labelScrewChannelNameHintValue, 0, 0);
            this.CustomTableLayoutPanelScrewChannelNameHint.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelScrewChannelNameHint.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelScrewChannelNameHint.Name = "CustomTableLayoutPanelScrewChannelNameHint";
            this.CustomTableLayoutPanelScrewChannelNameHint.RowCount = 1;
            this.CustomTableLayoutPanelScrewChannelNameHint.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelScrewChannelNameHint.TabIndex = 14;
            // 
            // labelScrewChannelNameHintValue
            // 
            this.labelScrewChannelNameHintValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelScrewChannelNameHintValue.Margin = new System.Windows.Forms.Padding(1);
            this.labelScrewChannelNameHintValue.Name = "labelScrewChannelNameHintValue";
            this.labelScrewChannelNameHintValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelScrewChannelNameHintValue.TabIndex = 1;
            this.labelScrewChannelNameHintValue.BorderStyle = BorderStyle.FixedSingle;     
            //
            // labelMinMaxDiameter
            //
            this.labelMinMaxDiameter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelMinMaxDiameter.AutoSize = true;
            this.labelMinMaxDiameter.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMinMaxDiameter.Name = "labelMinMaxDiameter";
            this.labelMinMaxDiameter.TabIndex = 13;
            this.labelMinMaxDiameter.Tag = "Form_Operation_FeatureDetect_MinMaxDiameter";
            this.labelMinMaxDiameter.Text = "Min/Max diameter";
            //
            // CustomTableLayoutPanelDiameter
            //
            this.CustomTableLayoutPanelDiameter.ColumnCount = 3;
            this.CustomTableLayoutPanelDiameter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 46F)); 
            this.CustomTableLayoutPanelDiameter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.CustomTableLayoutPanelDiameter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelDiameter.Controls.Add(this.labelContentMinDiameter, 0, 0);
            this.CustomTableLayoutPanelDiameter.Controls.Add(this.labelContentMaxDiameter, 1, 0);
            this.CustomTableLayoutPanelDiameter.Controls.Add(this.labelMinMaxDiameterMM, 2, 0);
            this.CustomTableLayoutPanelDiameter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelDiameter.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelDiameter.Name = "CustomTableLayoutPanelDiameter";
            this.CustomTableLayoutPanelDiameter.RowCount = 1;
            this.CustomTableLayoutPanelDiameter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelDiameter.TabIndex = 14;
            //
            // radioButtonExplicit
            //
            this.radioButtonExplicit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.radioButtonExplicit.AutoSize = true;
            this.radioButtonExplicit.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonExplicit.Name = "radioButtonExplicit";
            this.radioButtonExplicit.TabIndex = 20;
            this.radioButtonExplicit.TabStop = true;
            this.radioButtonExplicit.Tag = "Form_Operation_FeatureDetect_InterfaceTypeExplicit";
            this.radioButtonExplicit.Text = "Explicit";
            this.radioButtonExplicit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonExplicit.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonExplicit.Click += new System.EventHandler(this.radioButtonExplicit_Click);
            //
            // radioButtonExternal
            //
            this.radioButtonExternal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.radioButtonExternal.AutoSize = true;
            this.radioButtonExternal.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonExternal.Name = "radioButtonExternal";
            this.radioButtonExternal.TabIndex = 20;
            this.radioButtonExternal.TabStop = true;
            this.radioButtonExternal.Tag = "Form_Operation_FeatureDetect_InterfaceTypeExternal";
            this.radioButtonExternal.Text = "External";
            this.radioButtonExternal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonExternal.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonExternal.Click += new System.EventHandler(this.radioButtonExternal_Click);
            // 
            // labelContentMinDiameter
            // 
            this.labelContentMinDiameter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelContentMinDiameter.Margin = new System.Windows.Forms.Padding(1);
            this.labelContentMinDiameter.Name = "labelContentMinDiameter";
            this.labelContentMinDiameter.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelContentMinDiameter.TabIndex = 1;
            this.labelContentMinDiameter.BorderStyle = BorderStyle.FixedSingle;

            // 
            // labelContentMaxDiameter
            // 
            this.labelContentMaxDiameter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelContentMaxDiameter.Margin = new System.Windows.Forms.Padding(1);
            this.labelContentMaxDiameter.Name = "labelContentMaxDiameter";
            this.labelContentMaxDiameter.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelContentMaxDiameter.TabIndex = 1;
            this.labelContentMaxDiameter.BorderStyle = BorderStyle.FixedSingle;
            // 
            // labelMinMaxDiameterMM
            // 
            this.labelMinMaxDiameterMM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelMinMaxDiameterMM.AutoSize = true;
            this.labelMinMaxDiameterMM.Name = "labelmm";
            this.labelMinMaxDiameterMM.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelMinMaxDiameterMM.TabIndex = 0;
            this.labelMinMaxDiameterMM.Tag = "Math_Millimeter_Short";
            this.labelMinMaxDiameterMM.Text = "mm";
            //
            // comboBoxThread
            //
            this.comboBoxThread.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxThread.FormattingEnabled = true;
            this.comboBoxThread.Name = "comboBoxThread";
            this.comboBoxThread.TabIndex = 23;
            this.comboBoxThread.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxThread.SelectedValueChanged += new EventHandler(this.comboBoxThread_SelectedValueChanged);
            // 
            // checkBoxThread
            // 
            this.checkBoxThread.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxThread.AutoSize = true;
            this.checkBoxThread.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxThread.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxThread.Name = "checkBoxThread";
            this.checkBoxThread.TabIndex = 3;
            this.checkBoxThread.Tag = "Form_Operation_FeatureDetect_UseThread";
            this.checkBoxThread.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxThread.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxThread.Text = "Use thread";
            this.checkBoxThread.UseVisualStyleBackColor = true;
            this.checkBoxThread.CheckedChanged += new System.EventHandler(this.checkBoxThread_CheckedChanged);
            //
            // CustomTableLayoutPanelPlanes
            //
            this.CustomTableLayoutPanelPlanes.ColumnCount = 5;
            this.CustomTableLayoutPanelPlanes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelPlanes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelPlanes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelPlanes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelPlanes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelPlanes.Controls.Add(this.buttonPlanesPrev, 0, 0);
            this.CustomTableLayoutPanelPlanes.Controls.Add(this.labelPlanesSelected, 1, 0);
            this.CustomTableLayoutPanelPlanes.Controls.Add(this.buttonPlanesNext, 2, 0);
            this.CustomTableLayoutPanelPlanes.Controls.Add(this.labelPlanesOf, 3, 0);
            this.CustomTableLayoutPanelPlanes.Controls.Add(this.labelPlanesCount, 4, 0);
            this.CustomTableLayoutPanelPlanes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelPlanes.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelPlanes.Name = "CustomTableLayoutPanelPlanes";
            this.CustomTableLayoutPanelPlanes.RowCount = 1;
            this.CustomTableLayoutPanelPlanes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelPlanes.TabIndex = 18;
            //
            // labelPlanesSelected
            //
            this.labelPlanesSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPlanesSelected.Margin = new System.Windows.Forms.Padding(1);
            this.labelPlanesSelected.Name = "labelPlanesSelected";
            this.labelPlanesSelected.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelPlanesSelected.TabIndex = 1;
            this.labelPlanesSelected.BorderStyle = BorderStyle.FixedSingle;
            //
            // buttonPlanesPrev
            //
            this.buttonPlanesPrev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.buttonPlanesPrev.Margin = new System.Windows.Forms.Padding(0);
            this.buttonPlanesPrev.Name = "buttonPlanesPrev";
            this.buttonPlanesPrev.TabIndex = 2;
            this.buttonPlanesPrev.UseVisualStyleBackColor = true;
            this.buttonPlanesPrev.Click += new System.EventHandler(this.buttonPlanesPrev_Click);
            //
            // buttonPlanesNext
            //
            this.buttonPlanesNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPlanesNext.Margin = new System.Windows.Forms.Padding(0);
            this.buttonPlanesNext.Name = "buttonPlanesNext";
            this.buttonPlanesNext.TabIndex = 3;
            this.buttonPlanesNext.UseVisualStyleBackColor = true;
            this.buttonPlanesNext.Click += new System.EventHandler(this.buttonPlanesNext_Click);
            //
            // labelPlanesCount
            //
            this.labelPlanesCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPlanesCount.Margin = new System.Windows.Forms.Padding(0);
            this.labelPlanesCount.Name = "labelPlanesCount";
            this.labelPlanesCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelPlanesCount.TabIndex = 1;
            this.labelPlanesCount.BorderStyle = BorderStyle.FixedSingle;
            //
            // labelPlanesOf
            //
            this.labelPlanesOf.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPlanesOf.AutoSize = true;
            this.labelPlanesOf.Name = "labelPlanesOf";
            this.labelPlanesOf.TabIndex = 4;
            this.labelPlanesOf.Tag = "Form_Operation_FeatureDetect_Of";
            this.labelPlanesOf.Text = "of";
            this.labelPlanesOf.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // CustomTableLayoutPanelPlaneBoundaryType
            //
            this.CustomTableLayoutPanelPlaneBoundaryType.ColumnCount = 1;
            this.CustomTableLayoutPanelPlaneBoundaryType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelPlaneBoundaryType.Controls.Add(this.comboBoxBoundaryType, 0, 0);
            this.CustomTableLayoutPanelPlaneBoundaryType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelPlaneBoundaryType.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelPlaneBoundaryType.Name = "CustomTableLayoutPanelPlaneBoundaryType";
            this.CustomTableLayoutPanelPlaneBoundaryType.RowCount = 1;
            this.CustomTableLayoutPanelPlaneBoundaryType.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelPlaneBoundaryType.TabIndex = 19;
            //
            // comboBoxBoundaryType
            //
            this.comboBoxBoundaryType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxBoundaryType.FormattingEnabled = true;
            this.comboBoxBoundaryType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxBoundaryType.Name = "comboBoxBoundaryType";
            this.comboBoxBoundaryType.TabIndex = 1;
            //
            // labelPlanes
            //
            this.labelPlanes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPlanes.AutoSize = true;
            this.labelPlanes.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPlanes.Margin = new System.Windows.Forms.Padding(0);
            this.labelPlanes.Name = "labelPlanes";
            this.labelPlanes.TabIndex = 20;
            this.labelPlanes.TabStop = true;
            this.labelPlanes.Tag = "Form_Operation_FeatureDetect_Selection";
            this.labelPlanes.Text = "Selection";
            this.labelPlanes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // labelCorners
            //
            this.labelCorners.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCorners.AutoSize = true;
            this.labelCorners.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCorners.Margin = new System.Windows.Forms.Padding(0);
            this.labelCorners.Name = "labelCorners";
            this.labelCorners.TabIndex = 21;
            this.labelCorners.TabStop = true;
            this.labelCorners.Tag = "Form_Operation_FeatureDetect_Selection";
            this.labelCorners.Text = "Selection";
            this.labelCorners.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // CustomTableLayoutPanelCorners
            //
            this.CustomTableLayoutPanelCorners.ColumnCount = 5;
            this.CustomTableLayoutPanelCorners.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelCorners.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelCorners.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelCorners.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelCorners.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelCorners.Controls.Add(this.labelCornersSelected, 1, 0);
            this.CustomTableLayoutPanelCorners.Controls.Add(this.buttonCornersPrev, 0, 0);
            this.CustomTableLayoutPanelCorners.Controls.Add(this.buttonCornersNext, 2, 0);
            this.CustomTableLayoutPanelCorners.Controls.Add(this.labelCornersCount, 4, 0);
            this.CustomTableLayoutPanelCorners.Controls.Add(this.labelCornersOf, 3, 0);
            this.CustomTableLayoutPanelCorners.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelCorners.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelCorners.Name = "CustomTableLayoutPanelCorners";
            this.CustomTableLayoutPanelCorners.RowCount = 1;
            this.CustomTableLayoutPanelCorners.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelCorners.TabIndex = 22;
            //
            // labelCornersSelected
            //
            this.labelCornersSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCornersSelected.Margin = new System.Windows.Forms.Padding(1);
            this.labelCornersSelected.Name = "labelCornersSelected";
            this.labelCornersSelected.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelCornersSelected.TabIndex = 1;
            this.labelCornersSelected.BorderStyle = BorderStyle.FixedSingle;
            //
            // buttonCornersPrev
            //
            this.buttonCornersPrev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCornersPrev.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCornersPrev.Name = "buttonCornersPrev";
            this.buttonCornersPrev.TabIndex = 2;
            this.buttonCornersPrev.UseVisualStyleBackColor = true;
            this.buttonCornersPrev.Click += new System.EventHandler(this.buttonCornersPrev_Click);
            //
            // buttonCornersNext
            //
            this.buttonCornersNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCornersNext.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCornersNext.Name = "buttonCornersNext";
            this.buttonCornersNext.TabIndex = 3;
            this.buttonCornersNext.UseVisualStyleBackColor = true;
            this.buttonCornersNext.Click += new System.EventHandler(this.buttonCornersNext_Click);
            //
            // labelCornersCount
            //
            this.labelCornersCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCornersCount.Margin = new System.Windows.Forms.Padding(1);
            this.labelCornersCount.Name = "labelCornersCount";
            this.labelCornersCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelCornersCount.TabIndex = 1;
            this.labelCornersCount.BorderStyle = BorderStyle.FixedSingle;
            //
            // labelCornersOf
            //
            this.labelCornersOf.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCornersOf.AutoSize = true;
            this.labelCornersOf.Name = "labelCornersOf";
            this.labelCornersOf.TabIndex = 4;
            this.labelCornersOf.Tag = "Form_Operation_FeatureDetect_Of";
            this.labelCornersOf.Text = "of";
            this.labelCornersOf.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanelXYOffset
            // 
            this.CustomTableLayoutPanelXYOffset.ColumnCount = 2;
            this.CustomTableLayoutPanelXYOffset.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelXYOffset.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80 - landaRex.ControlUtil.GetGroupBoxWidth() / 2));
            this.CustomTableLayoutPanelXYOffset.Controls.Add(this.label12, 1, 0);
            this.CustomTableLayoutPanelXYOffset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelXYOffset.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelXYOffset.Name = "CustomTableLayoutPanelXYOffset";
            this.CustomTableLayoutPanelXYOffset.RowCount = 1;
            this.CustomTableLayoutPanelXYOffset.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelXYOffset.TabIndex = 16;
            //
            // label12
            //
            this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label12.AutoSize = true;
            this.label12.Name = "label12";
            this.label12.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.label12.TabIndex = 1;
            this.label12.Tag = "Math_Millimeter_Short";
            this.label12.Text = "mm";
            //
            // labelCategory
            //
            this.labelCategory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCategory.AutoSize = true;
            this.labelCategory.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCategory.Margin = new System.Windows.Forms.Padding(0);
            this.labelCategory.Name = "labelCategory";
            this.labelCategory.TabIndex = 23;
            this.labelCategory.Tag = "General_Category";
            this.labelCategory.Text = "Category";
            // 
            // CustomTableLayoutPanelCategory
            // 
            this.CustomTableLayoutPanelCategory.ColumnCount = 2;
            this.CustomTableLayoutPanelCategory.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelCategory.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80 - landaRex.ControlUtil.GetGroupBoxWidth() / 2));
            this.CustomTableLayoutPanelCategory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelCategory.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelCategory.Name = "CustomTableLayoutPanelCategory";
            this.CustomTableLayoutPanelCategory.RowCount = 1;
            this.CustomTableLayoutPanelCategory.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelCategory.TabIndex = 24;
            // 
            // groupBoxFindScrewChannelParameters
            // 
            this.groupBoxFindScrewChannelParameters.Controls.Add(this.CustomTableLayoutPanelFindScrewChannelParameters);
            this.groupBoxFindScrewChannelParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxFindScrewChannelParameters.Name = "groupBoxFindScrewChannelParameters";
            this.groupBoxFindScrewChannelParameters.TabIndex = 29;
            this.groupBoxFindScrewChannelParameters.TabStop = false;
            this.groupBoxFindScrewChannelParameters.Tag = "General_Parameters"; 
            this.groupBoxFindScrewChannelParameters.Text = "Parameters";
            // 
            // CustomTableLayoutPanelFindScrewChannelParameters
            // 
            this.CustomTableLayoutPanelFindScrewChannelParameters.ColumnCount = 2;
            this.CustomTableLayoutPanelFindScrewChannelParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.OperationPanelLabelColumnWidth));
            this.CustomTableLayoutPanelFindScrewChannelParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelFindScrewChannelParameters.Controls.Add(this.labelMeshRoughness, 0, 0);
            this.CustomTableLayoutPanelFindScrewChannelParameters.Controls.Add(this.trackBarMeshRoughness, 1, 0);
            this.CustomTableLayoutPanelFindScrewChannelParameters.Controls.Add(this.CustomTableLayoutPanelRoughness, 1, 1);
            this.CustomTableLayoutPanelFindScrewChannelParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelFindScrewChannelParameters.Name = "CustomTableLayoutPanelFindScrewChannelParameters";
            this.CustomTableLayoutPanelFindScrewChannelParameters.RowCount = 2;
            this.CustomTableLayoutPanelFindScrewChannelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 66F));
            this.CustomTableLayoutPanelFindScrewChannelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.CustomTableLayoutPanelFindScrewChannelParameters.TabIndex = 0;
            // 
            // trackBarMeshRoughness
            //  
            this.trackBarMeshRoughness.Dock = DockStyle.Fill;
            this.trackBarMeshRoughness.Minimum = 1;
            this.trackBarMeshRoughness.Name = "trackBarMeshRoughness";
            this.trackBarMeshRoughness.TabIndex = 0;
            this.trackBarMeshRoughness.Value = 1;
            this.trackBarMeshRoughness.ValueChanged += new System.EventHandler(this.trackBarMeshRoughness_ValueChanged);
            // 
            // labelMeshRoughness
            //
            this.labelMeshRoughness.Anchor = ((AnchorStyles)(((AnchorStyles.Left | AnchorStyles.Right))));
            this.labelMeshRoughness.AutoSize = true;
            this.labelMeshRoughness.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMeshRoughness.Name = "labelMeshRoughness";
            this.labelMeshRoughness.TabIndex = 26;
            this.labelMeshRoughness.Tag = "Form_Operation_FeatureDetect_ChannelMeshRough";
            this.labelMeshRoughness.Text = "Mesh roughness";
            // 
            // CustomTableLayoutPanelRoughness
            // 
            this.CustomTableLayoutPanelRoughness.ColumnCount = 2;
            this.CustomTableLayoutPanelRoughness.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelRoughness.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelRoughness.Controls.Add(this.labelRough, 1, 0);
            this.CustomTableLayoutPanelRoughness.Controls.Add(this.labelFine, 0, 0);
            this.CustomTableLayoutPanelRoughness.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelRoughness.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelRoughness.Name = "CustomTableLayoutPanel1";
            this.CustomTableLayoutPanelRoughness.RowCount = 1;
            this.CustomTableLayoutPanelRoughness.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelRoughness.TabIndex = 27;
            // 
            // labelRough
            //
            this.labelRough.Anchor = ((AnchorStyles)(((AnchorStyles.Left | AnchorStyles.Right))));
            this.labelRough.AutoSize = true;
            this.labelRough.Name = "labelRough";
            this.labelRough.TabIndex = 1;
            this.labelRough.Tag = "Form_Operation_FeatureDetect_MeshRoughMax";
            this.labelRough.Text = "Rough";
            this.labelRough.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelFine
            //
            this.labelFine.Anchor = ((AnchorStyles)(((AnchorStyles.Left | AnchorStyles.Right))));
            this.labelFine.AutoSize = true;
            this.labelFine.Name = "labelFine";
            this.labelFine.TabIndex = 0;
            this.labelFine.Tag = "Form_Operation_FeatureDetect_MeshRoughMin";
            this.labelFine.Text = "Fine";
            //
            // labelMinCylinderLength
            //
            this.labelMinCylinderLength.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelMinCylinderLength.AutoSize = true;
            this.labelMinCylinderLength.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMinCylinderLength.Name = "labelMinCylinderLength";
            this.labelMinCylinderLength.TabIndex = 28;
            this.labelMinCylinderLength.Text = "Shortest cylinder";
            // 
            // CustomTableLayoutPanelMinCylinderLength
            // 
            this.CustomTableLayoutPanelMinCylinderLength.ColumnCount = 2;
            this.CustomTableLayoutPanelMinCylinderLength.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelMinCylinderLength.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 76F));
            this.CustomTableLayoutPanelMinCylinderLength.Controls.Add(this.labelMinCylinderLengthMM, 1, 0);
            this.CustomTableLayoutPanelMinCylinderLength.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelMinCylinderLength.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelMinCylinderLength.Name = "CustomTableLayoutPanelMinCylinderLength";
            this.CustomTableLayoutPanelMinCylinderLength.RowCount = 1;
            this.CustomTableLayoutPanelMinCylinderLength.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelMinCylinderLength.TabIndex = 29;
            // 
            // labelMinCylinderLengthMM
            // 
            this.labelMinCylinderLengthMM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelMinCylinderLengthMM.AutoSize = true;
            this.labelMinCylinderLengthMM.Name = "label15";
            this.labelMinCylinderLengthMM.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelMinCylinderLengthMM.TabIndex = 1;
            this.labelMinCylinderLengthMM.Tag = "Math_Millimeter_Short";
            this.labelMinCylinderLengthMM.Text = "mm";
            // 
            // groupBoxSelectedScrewChannel
            // 
            this.groupBoxSelectedScrewChannel.Controls.Add(this.CustomTableLayoutPanelSelectedScrewChannel);
            this.groupBoxSelectedScrewChannel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxSelectedScrewChannel.Name = "groupBoxSelectedScrewChannel";
            this.groupBoxSelectedScrewChannel.TabIndex = 29;
            this.groupBoxSelectedScrewChannel.TabStop = false;
            this.groupBoxSelectedScrewChannel.Tag = "Form_Operation_FeatureDetect_InterfaceChannel";
            this.groupBoxSelectedScrewChannel.Text = "Interface channel";
            // 
            // CustomTableLayoutPanelInterfaceGeometryExternal
            // 
            this.CustomTableLayoutPanelInterfaceGeometryExternal.ColumnCount = 1;
            this.CustomTableLayoutPanelInterfaceGeometryExternal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelInterfaceGeometryExternal.Controls.Add(this.CustomTableLayoutPanelInterfaceGeometryExternalFile, 0, 0);
            this.CustomTableLayoutPanelInterfaceGeometryExternal.Controls.Add(this.CustomTableLayoutPanelInterfaceGeometryExternalXYOffset, 0, 1);
            this.CustomTableLayoutPanelInterfaceGeometryExternal.Controls.Add(this.groupBoxInterfaceGeometryExternalPosition, 0, 2);
            this.CustomTableLayoutPanelInterfaceGeometryExternal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelInterfaceGeometryExternal.Name = "CustomTableLayoutPanelInterfaceGeometryExternal";
            this.CustomTableLayoutPanelInterfaceGeometryExternal.RowCount = 3;
            this.CustomTableLayoutPanelInterfaceGeometryExternal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.CustomTableLayoutPanelInterfaceGeometryExternal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelInterfaceGeometryExternal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelInterfaceGeometryExternal.TabIndex = 0;
            // 
            // CustomTableLayoutPanelInterfaceGeometryExternalFile
            // 
            this.CustomTableLayoutPanelInterfaceGeometryExternalFile.ColumnCount = 4;
            this.CustomTableLayoutPanelInterfaceGeometryExternalFile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelInterfaceGeometryExternalFile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.CustomTableLayoutPanelInterfaceGeometryExternalFile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.CustomTableLayoutPanelInterfaceGeometryExternalFile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.CustomTableLayoutPanelInterfaceGeometryExternalFile.Controls.Add(this.textBoxInterfaceGeometryExternalFile, 0, 0);
            this.CustomTableLayoutPanelInterfaceGeometryExternalFile.Controls.Add(this.buttonInterfaceGeometryExternalRemove, 1, 0);
            this.CustomTableLayoutPanelInterfaceGeometryExternalFile.Controls.Add(this.buttonInterfaceGeometryExternalView, 2, 0);
            this.CustomTableLayoutPanelInterfaceGeometryExternalFile.Controls.Add(this.buttonInterfaceGeometryExternalFile, 3, 0);
            this.CustomTableLayoutPanelInterfaceGeometryExternalFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelInterfaceGeometryExternalFile.Margin = new Padding(0);
            this.CustomTableLayoutPanelInterfaceGeometryExternalFile.Padding = new Padding(0);
            this.CustomTableLayoutPanelInterfaceGeometryExternalFile.Name = "CustomTableLayoutPanelInterfaceGeometryExternalFile";
            this.CustomTableLayoutPanelInterfaceGeometryExternalFile.RowCount = 1;
            this.CustomTableLayoutPanelInterfaceGeometryExternalFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelInterfaceGeometryExternalFile.TabIndex = 22;
            // 
            // textBoxInterfaceGeometryExternalFile
            // 
            this.textBoxInterfaceGeometryExternalFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxInterfaceGeometryExternalFile.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxInterfaceGeometryExternalFile.Name = "textBoxInterfaceGeometryExternalFile";
            this.textBoxInterfaceGeometryExternalFile.ReadOnly = true;
            this.textBoxInterfaceGeometryExternalFile.TabIndex = 1;
            this.textBoxInterfaceGeometryExternalFile.TextChanged += new System.EventHandler(this.textBoxInterfaceGeometryExternalFile_TextChanged);
            this.textBoxInterfaceGeometryExternalFile.MouseEnter += new System.EventHandler(this.textBoxInterfaceGeometryExternalFile_MouseEnter);
            // 
            // buttonInterfaceGeometryExternalRemove
            // 
            this.buttonInterfaceGeometryExternalRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonInterfaceGeometryExternalRemove.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.buttonInterfaceGeometryExternalRemove.Name = "buttonAttRemove";
            this.buttonInterfaceGeometryExternalRemove.TabIndex = 2;
            this.buttonInterfaceGeometryExternalRemove.UseVisualStyleBackColor = true;
            this.buttonInterfaceGeometryExternalRemove.Click += new System.EventHandler(this.buttonInterfaceGeometryExternalRemove_Click);
            // 
            // buttonInterfaceGeometryExternalView
            // 
            this.buttonInterfaceGeometryExternalView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonInterfaceGeometryExternalView.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.buttonInterfaceGeometryExternalView.Name = "buttonInterfaceGeometryExternalView";
            this.buttonInterfaceGeometryExternalView.TabIndex = 0;
            this.buttonInterfaceGeometryExternalView.UseVisualStyleBackColor = true;
            this.buttonInterfaceGeometryExternalView.Click += new System.EventHandler(this.buttonInterfaceGeometryExternalView_Click);
            // 
            // buttonInterfaceGeometryExternalFile
            // 
            this.buttonInterfaceGeometryExternalFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonInterfaceGeometryExternalFile.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.buttonInterfaceGeometryExternalFile.Name = "buttonInterfaceGeometryExternalFile";
            this.buttonInterfaceGeometryExternalFile.TabIndex = 16;
            this.buttonInterfaceGeometryExternalFile.UseVisualStyleBackColor = true;
            this.buttonInterfaceGeometryExternalFile.Click += new System.EventHandler(this.buttonInterfaceGeometryExternalFile_Click);
            //
            // groupBoxInterfaceGeometryExternalPosition
            //
            this.groupBoxInterfaceGeometryExternalPosition.Controls.Add(this.navigationPanel);
            this.groupBoxInterfaceGeometryExternalPosition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxInterfaceGeometryExternalPosition.Name = "groupBoxInterfaceGeometryExternalPosition";
            this.groupBoxInterfaceGeometryExternalPosition.TabIndex = 10;
            this.groupBoxInterfaceGeometryExternalPosition.TabStop = false;
            this.groupBoxInterfaceGeometryExternalPosition.Tag = "Form_Operation_FeatureDetect_InterfaceTypeExternalPosition";
            this.groupBoxInterfaceGeometryExternalPosition.Text = "Position";
            //
            // navigationPanel
            //
            this.navigationPanel.Dock = DockStyle.Fill;            
            // Initialize the two buttons after adding the navigation panel.
            InitializeAdditionalButtons();
            //
            // customUpDownShortestCylinder
            //
            // Because of this bug in the Numeric Control:
            // http://connect.microsoft.com/VisualStudio/feedback/details/93208/
            this.customUpDownShortestCylinder.Size = new System.Drawing.Size(100, this.customUpDownShortestCylinder.Size.Height + 1);
            this.CustomTableLayoutPanelMinCylinderLength.Controls.Add(this.customUpDownShortestCylinder, 0, 0);
            this.customUpDownShortestCylinder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.customUpDownShortestCylinder.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            this.customUpDownShortestCylinder.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.customUpDownShortestCylinder.Increment = new decimal(new int[] { 1, 0, 0, 65536 }); this.customUpDownShortestCylinder.DecimalPlaces = Globals.NrDecimalDigits();
            this.customUpDownShortestCylinder.Value = new decimal(new int[] { 4, 0, 0, 65536 });
            // Configured settings.
            if (AppGlobals.Instance().GetValue("findScrewChannelMinCylinderLength") != null)
            {
                this.customUpDownShortestCylinder.Value = (decimal)(double)AppGlobals.Instance().GetValue("findScrewChannelMinCylinderLength");
            }
            this.customUpDownShortestCylinder.ValMode = CustomNumericUpDownControl.ValidationMode.ALL;
            this.customUpDownShortestCylinder.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(this.mCustomUpDownShortestCylinder_ValueChangedEvent);
            // 
            // customUpDownXYOffset
            // 
            // Because of this bug in the Numeric Control:
            // http://connect.microsoft.com/VisualStudio/feedback/details/93208/
            this.customUpDownXYOffset.Size = new System.Drawing.Size(100, this.customUpDownXYOffset.Size.Height + 1);

            this.CustomTableLayoutPanelXYOffset.Controls.Add(this.customUpDownXYOffset, 0, 0);
            this.customUpDownXYOffset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.customUpDownXYOffset.Minimum = new decimal(new int[] { 10, 0, 0, -2147483648 }); // -10
            this.customUpDownXYOffset.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.customUpDownXYOffset.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.customUpDownXYOffset.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.customUpDownXYOffset.DecimalPlaces = Globals.NrDecimalDigits();
            this.customUpDownXYOffset.ValMode = valneVex.Components.CustomNumericUpDownControl.ValidationMode.ALL;
            this.customUpDownXYOffset.ValueChangedEvent += new valneVex.Components.CustomNumericUpDownControl.ValueChanged(this.mCustomUpDownXYOffset_ValueChangedEvent);
            // 
            // customUpDownPlaneCategory
            // 
            this.customUpDownPlaneCategory.Size = new System.Drawing.Size(100, this.customUpDownPlaneCategory.Size.Height + 1);
            this.CustomTableLayoutPanelCategory.Controls.Add(this.customUpDownPlaneCategory, 0, 0);
            this.customUpDownPlaneCategory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.customUpDownPlaneCategory.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.customUpDownPlaneCategory.Maximum = new decimal(new int[] { 25, 0, 0, 0 });
            this.customUpDownPlaneCategory.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.customUpDownPlaneCategory.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.customUpDownPlaneCategory.DecimalPlaces = 0;
            this.customUpDownPlaneCategory.ValMode = valneVex.Components.CustomNumericUpDownControl.ValidationMode.INTEGER;
            this.customUpDownPlaneCategory.ValueChangedEvent += new valneVex.Components.CustomNumericUpDownControl.ValueChanged(this.mCustomUpDownPlaneCategory_ValueChangedEvent);
            // 
            // CustomTableLayoutPanelInterfaceGeometryExternalXYOffset
            // 
            this.CustomTableLayoutPanelInterfaceGeometryExternalXYOffset.ColumnCount = 3;
            this.CustomTableLayoutPanelInterfaceGeometryExternalXYOffset.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.OperationPanelLabelColumnWidth));
            this.CustomTableLayoutPanelInterfaceGeometryExternalXYOffset.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelInterfaceGeometryExternalXYOffset.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.OperationPanelUnitColumnWidth - landaRex.ControlUtil.GetGroupBoxWidth() / 2));
            this.CustomTableLayoutPanelInterfaceGeometryExternalXYOffset.Controls.Add(this.labelInterfaceGeometryExternalGeoXYOffset, 0, 0);
            this.CustomTableLayoutPanelInterfaceGeometryExternalXYOffset.Controls.Add(this.customUpDownExtGeoXYOffset, 1, 0);
            this.CustomTableLayoutPanelInterfaceGeometryExternalXYOffset.Controls.Add(this.labelInterfaceGeometryExternalGeoXYOffsetMM, 2, 0);
            this.CustomTableLayoutPanelInterfaceGeometryExternalXYOffset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelInterfaceGeometryExternalXYOffset.Margin = new Padding(0);
            this.CustomTableLayoutPanelInterfaceGeometryExternalXYOffset.Padding = new Padding(0);
            this.CustomTableLayoutPanelInterfaceGeometryExternalXYOffset.Name = "CustomTableLayoutPanelInterfaceGeometryExternalXYOffset";
            this.CustomTableLayoutPanelInterfaceGeometryExternalXYOffset.RowCount = 1;
            this.CustomTableLayoutPanelInterfaceGeometryExternalXYOffset.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // labelInterfaceGeometryExternalGeoXYOffset
            // 
            this.labelInterfaceGeometryExternalGeoXYOffset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelInterfaceGeometryExternalGeoXYOffset.AutoSize = true;
            this.labelInterfaceGeometryExternalGeoXYOffset.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInterfaceGeometryExternalGeoXYOffset.Name = "labelInterfaceGeometryExternalGeoXYOffset";
            this.labelInterfaceGeometryExternalGeoXYOffset.Tag = "Form_Operation_FeatureDetect_InterfaceTypeExternalGlobalXYOffset";
            this.labelInterfaceGeometryExternalGeoXYOffset.Text = "Global XY Offset";
            // 
            // customUpDownExtGeoXYOffset
            // 
            this.customUpDownExtGeoXYOffset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.customUpDownExtGeoXYOffset.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 }); // -100
            this.customUpDownExtGeoXYOffset.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.customUpDownExtGeoXYOffset.Increment = new decimal(new int[] { 1, 0, 0, 196608 });
            this.customUpDownExtGeoXYOffset.Value = new decimal(new int[] { 0, 0, 0, 65536 });
            this.customUpDownExtGeoXYOffset.DecimalPlaces = 4;
            this.customUpDownExtGeoXYOffset.ValMode = valneVex.Components.CustomNumericUpDownControl.ValidationMode.ALL;
            this.customUpDownExtGeoXYOffset.ValueChangedEvent += new valneVex.Components.CustomNumericUpDownControl.ValueChanged(this.ExtGeoXYOffset_ValueChanged);
            // 
            // labelInterfaceGeometryExternalGeoXYOffsetMM
            // 
            this.labelInterfaceGeometryExternalGeoXYOffsetMM.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right));
            this.labelInterfaceGeometryExternalGeoXYOffsetMM.AutoSize = true;
            this.labelInterfaceGeometryExternalGeoXYOffsetMM.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInterfaceGeometryExternalGeoXYOffsetMM.Name = "labelInterfaceGeometryExternalGeoXYOffsetMM";
            this.labelInterfaceGeometryExternalGeoXYOffsetMM.Tag = "Math_Millimeter_short";
            this.labelInterfaceGeometryExternalGeoXYOffsetMM.Text = "mm";
            this.CustomTableLayoutPanelInterfaceGeometryExternalGeo.ResumeLayout(false);
            this.CustomTableLayoutPanelInterfaceGeometryExternalXYOffset.ResumeLayout(false);
            this.CustomTableLayoutPanelScrewChannelContent.ResumeLayout(false);
            this.CustomTableLayoutPanelOperationImage.ResumeLayout(false);
            this.CustomTableLayoutPanelSelectedScrewChannel.ResumeLayout(false);
            this.CustomTableLayoutPanelInterfaceType.ResumeLayout(false);
            this.CustomTableLayoutPanelInterfaceTypeMode.ResumeLayout(false);
            this.CustomTableLayoutPanelExplicitPlane.ResumeLayout(false);
            this.CustomTableLayoutPanelExplicitCorner.ResumeLayout(false);
            this.CustomTableLayoutPanelExplicitThread.ResumeLayout(false);
            this.CustomTableLayoutPanelThreadOffsetBegin.ResumeLayout(false);
            this.CustomTableLayoutPanelThreadOffsetEnd.ResumeLayout(false);
            this.tabControlExplicit.ResumeLayout(false);
            this.CustomTableLayoutPanelCount.ResumeLayout(false);
            this.CustomTableLayoutPanelDiameter.ResumeLayout(false);
            this.CustomTableLayoutPanelPlanes.ResumeLayout(false);
            this.CustomTableLayoutPanelPlaneBoundaryType.ResumeLayout(false);
            this.CustomTableLayoutPanelCorners.ResumeLayout(false);
            this.CustomTableLayoutPanelXYOffset.ResumeLayout(false);
            this.CustomTableLayoutPanelScrewChannelNameHint.ResumeLayout(false);
            this.navigationPanel.ResumeLayout(false);
            this.groupBoxInterfaceGeometryExternalPosition.ResumeLayout(false);
            this.tabPageExplicitPlane.ResumeLayout(false);
            this.CustomTableLayoutPanelInterfaceGeometryExplicit.ResumeLayout(false);
            this.CustomTableLayoutPanelInterfaceGeometryExternal.ResumeLayout(false);
            this.CustomTableLayoutPanelInterfaceGeometryExternalFile.ResumeLayout(false);
            this.groupBoxFindScrewChannelParameters.ResumeLayout(false);
            this.CustomTableLayoutPanelFindScrewChannelParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarMeshRoughness)).EndInit();
            this.CustomTableLayoutPanelRoughness.ResumeLayout(false);
            this.CustomTableLayoutPanelMinCylinderLength.ResumeLayout(false);

            this.Dock = DockStyle.Fill;
            this.Controls.Add(this.CustomTableLayoutPanelScrewChannelContent);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Padding = new System.Windows.Forms.Padding(0);
        }

    }
}
