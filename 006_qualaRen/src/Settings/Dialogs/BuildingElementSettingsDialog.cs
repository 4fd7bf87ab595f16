/*
 * Shows a non-resizable window for connector profiles and, depending on two application flags,
 * screw-channel connector and sintering-pin profiles. When both flags are explicitly false, only
 * the connector panel is shown: it replaces the tab control inside the layout panel, and the
 * window is sized to that panel. Otherwise the connector tab is always added, plus a tab for each
 * enabled option, and the window is sized to the largest panel plus the tab strip. Panels ask to
 * close through CloseDialogEvent, and Escape also closes the window. Dispose, guarded by a flag,
 * detaches and disposes the connector and sinter-pin panels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using qualaRen.Settings.Panels;
using valneVex;
using valneVex.AppLogic;
using valneVex.Settings.Panels;

using Sylenix.Dental;
using landaRex;

namespace qualaRen.Settings.Dialogs
{
    public class BuildingElementSettingsDialog : Form
    {
        #region Fields
        /// <summary>
        /// Set at the end of Dispose(bool), so repeated calls return without touching the panels
        /// again.
        /// </summary>
        private bool mHasBeenDisposed;

        private ConnectorSettingsPanel connectorSettingsPanel;
        private ScrewchannelConnectorSettingsPanel screwchannelConnectorSettingsPanel;
        private SinterPinSettingsPanel sinterPinSettingsPanel;
        #endregion

        #region C'tor/D'tor
        public BuildingElementSettingsDialog()
        {
            Font = SystemFonts.MessageBoxFont;

            InitializeComponent();

            // Resizing not allowed
            MaximizeBox = false;

            // Disable Resizing
            FormBorderStyle = FormBorderStyle.Fixed3D;

            // A missing setting (null) counts as visible, and only an explicit false hides the
            // option. The stored value is unboxed to bool, so a non-bool value throws
            // InvalidCastException.
            bool bConnectorProfileVisible = true;
            if (AppGlobals.Instance().GetValue("screwchannelconnectoroperationsvisible") != null && !((bool)AppGlobals.Instance().GetValue("screwchannelconnectoroperationsvisible")))
            {
                bConnectorProfileVisible = false;
            }
            bool bSinterPinProfileVisible = true;
            if (AppGlobals.Instance().GetValue("sinteringpinoperationsvisible") != null && !((bool)AppGlobals.Instance().GetValue("sinteringpinoperationsvisible")))
            {
                bSinterPinProfileVisible = false;
            }


            // Controls.Clear removes the tab control from the layout panel, so none of the tab
            // pages are shown. SetTabPageImages still runs afterwards on the detached tab control.
            if (!bConnectorProfileVisible && !bSinterPinProfileVisible)
            {
                // Connectors
                connectorSettingsPanel = new ConnectorSettingsPanel();
                connectorSettingsPanel.CloseDialogEvent += Close;                
                CustomTableLayoutPanel.Controls.Clear();
                CustomTableLayoutPanel.Controls.Add(connectorSettingsPanel);
                connectorSettingsPanel.Dock = DockStyle.Fill;

                // Adapt geometry settings
                Size size = connectorSettingsPanel.BasisPanelSize;
                // The panel is never narrower than Globals.SettingsPanelWidth.
                int width = Math.Max(size.Width,Globals.SettingsPanelWidth);

                // The frame border is added on both sides, and the caption once. Example: a
                // 500x400 panel, 4x4 borders and a caption height of 23 give a window of 508 by
                // 400+23+8 = 431, assuming 500 is at least SettingsPanelWidth.
                Size = new Size(width + SystemInformation.FrameBorderSize.Width * 2,
                                                      connectorSettingsPanel.BasisPanelSize.Height +
                                                         SystemInformation.CaptionHeight +
                                                             SystemInformation.FrameBorderSize.Height * 2);
                Tag = "Form_Settings_Connector_Profiles";
                Text = "Connector profiles";
            }
            else
            {
                // The pages start with no parent in InitializeComponent and are added here. The
                // order of the Controls.Add calls gives the tab order connectors, screw channel,
                // sintering pins, regardless of the pages' TabIndex values.
                connectorSettingsPanel = new ConnectorSettingsPanel();
                connectorSettingsPanel.CloseDialogEvent += Close;
                connectorSettingsPanel.Dock = DockStyle.Fill;
                tabPageConnectors.Controls.Add(connectorSettingsPanel);               
                tabControl.Controls.Add(tabPageConnectors);

                if(bConnectorProfileVisible)
                {
                    screwchannelConnectorSettingsPanel = new ScrewchannelConnectorSettingsPanel();
                    screwchannelConnectorSettingsPanel.CloseDialogEvent += Close;
                    screwchannelConnectorSettingsPanel.Dock = DockStyle.Fill;
                    tabPageScrewchannelConnectors.Controls.Add(screwchannelConnectorSettingsPanel);
                    tabControl.Controls.Add(tabPageScrewchannelConnectors);
                }

                if(bSinterPinProfileVisible)
                {
                    sinterPinSettingsPanel = new SinterPinSettingsPanel();
                    sinterPinSettingsPanel.Dock = DockStyle.Fill;
                    sinterPinSettingsPanel.CloseDialogEvent += Close;
                    tabPageSinterPins.Controls.Add(sinterPinSettingsPanel);
                    tabControl.Controls.Add(tabPageSinterPins);
                }

                // Compute overall size
                Size size = connectorSettingsPanel.BasisPanelSize;
                // Width and height are each maximised separately, so the result can combine the
                // width of one panel with the height of another.
                if(bConnectorProfileVisible && screwchannelConnectorSettingsPanel != null)
                {
                    size.Width = Math.Max(size.Width,screwchannelConnectorSettingsPanel.BasisPanelSize.Width);
                    size.Height = Math.Max(size.Height,screwchannelConnectorSettingsPanel.BasisPanelSize.Height);
                }
                if(bSinterPinProfileVisible && sinterPinSettingsPanel != null)
                {
                    size.Width = Math.Max(size.Width,sinterPinSettingsPanel.BasisPanelSize.Width);
                    size.Height = Math.Max(size.Height,sinterPinSettingsPanel.BasisPanelSize.Height);
                }
                size.Width = Math.Max(size.Width, Globals.SettingsPanelWidth);
                // The tab strip height comes from ControlUtil.GetTabControlHeight and is added to
                // the panel height, on top of the caption and both frame borders.
                Size = new Size(size.Width + SystemInformation.FrameBorderSize.Width * 2,
                          size.Height + landaRex.ControlUtil.GetTabControlHeight(tabControl) + SystemInformation.CaptionHeight + SystemInformation.FrameBorderSize.Height * 2);
            }

            // This runs after the pages exist. Image keys are also set on pages that were never
            // added to the tab control.
            SetTabPageImages();

            // Internationalize this dialog
            MultiLanguageUtil.TranslateCtrl(this);
        }
        #endregion
        #region SetTabPageImages

        private void SetTabPageImages()
        {
            if (tabControl != null)
            {
                Dictionary<string, Bitmap> iconDictionary = new Dictionary<string, Bitmap>();

                iconDictionary.Add("connectors", Globals.GetPreFilteredTabIcon("connector_setting.png"));
                iconDictionary.Add("screwchannelconnectors", Globals.GetPreFilteredTabIcon("connectorscrewchannel_setting.png"));
                iconDictionary.Add("sinterpins", Globals.GetPreFilteredTabIcon("sinteringPin_setting.png"));

                Size iconSize = landaRex.GraphicsUtil.GetMaxImgSize(new List<Bitmap>(iconDictionary.Values));
                // When the largest icon is not bigger than 1x1, the tabs keep text only. Otherwise
                // the icons are put into a fixed 24x24 image list.
                if (iconSize.Width > 1 && iconSize.Height > 1)
                {
                    ImageList imgList = new ImageList();
                    imgList.ImageSize = new Size(24, 24);
                    landaRex.GraphicsUtil.DictionaryToImageList(iconDictionary, imgList);

                    tabControl.ImageList = imgList;

                    if (tabPageConnectors != null)
                    {
                        tabPageConnectors.ImageKey = "connectors";
                    }
                    if (tabPageScrewchannelConnectors != null)
                    {
                        tabPageScrewchannelConnectors.ImageKey = "screwchannelconnectors";
                    }
                    if (tabPageSinterPins != null)
                    {
                        tabPageSinterPins.ImageKey = "sinterpins";
                    }
                }
            }
        }
        #endregion
        #region ProcessDialogKey
        protected override bool ProcessDialogKey(Keys keyData)
        {

            #region Escape
            // Escape closes the window and returns true, which marks the key as handled. Every
            // other key goes to the base handling.
            if (keyData == (Keys.Escape))
            {
                Close();
                return true;
            }
            #endregion

            return base.ProcessDialogKey(keyData);
        }
        #endregion

        #region Destructor
        ~BuildingElementSettingsDialog()
        {
            Dispose(false);
        }
        #endregion

        #region Dispose
        public new void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the resources of the dialog.
        /// </summary>
        /// <param name="disposing">Specifies if is called from destructor or direct by the user.</param>
        protected override void Dispose( bool disposing )
        {
            if(mHasBeenDisposed)
            {
                return;
            }

            // Release components
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
                if(sinterPinSettingsPanel != null)
                {
                    // The handler is detached before disposing, and the field is nulled so any
                    // later check sees no panel.
                    sinterPinSettingsPanel.CloseDialogEvent -= Close;
                    sinterPinSettingsPanel.Dispose();
                    sinterPinSettingsPanel = null;
                }
                if(connectorSettingsPanel != null)
                {
                    connectorSettingsPanel.CloseDialogEvent -= Close;
                    connectorSettingsPanel.Dispose();
                    connectorSettingsPanel = null;
                }
            }
            
            // The flag is set whether or not disposing is true, so even a finalizer call blocks
            // later disposal of the panels.
            mHasBeenDisposed = true;

            // We're already disposing-NOT called from the finalizer
            // so we can call the base-classes as well
            base.Dispose(disposing);
        }
        #endregion
        
        #region InitializeComponent
        /// <summary>
        /// The tab control is created here without any pages, and the constructor adds them. The
        /// ClientSize set here is later overwritten by the size the constructor computes.
        /// </summary>
        private void InitializeComponent()
        {
            this.CustomTableLayoutPanel = new valneVex.Components.CustomTableLayoutPanel();
            this.tabControl = new System.Windows.Forms.CustomTabControl();
            this.tabPageConnectors = new System.Windows.Forms.TabPage();
            this.tabPageScrewchannelConnectors = new System.Windows.Forms.TabPage();
            this.tabPageSinterPins = new System.Windows.Forms.TabPage();            
            
            this.CustomTableLayoutPanel.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // CustomTableLayoutPanel
            // 
            this.CustomTableLayoutPanel.ColumnCount = 1;
            this.CustomTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent,100F));
            this.CustomTableLayoutPanel.Controls.Add(this.tabControl,0,0);
            this.CustomTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanel.Location = new System.Drawing.Point(0,0);
            this.CustomTableLayoutPanel.Name = "CustomTableLayoutPanel";
            this.CustomTableLayoutPanel.RowCount = 2;
            this.CustomTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent,100F));
            this.CustomTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute));
            this.CustomTableLayoutPanel.Size = new System.Drawing.Size(292,273);
            this.CustomTableLayoutPanel.TabIndex = 0;

            // 
            // tabControl
            // 
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;            
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.TabIndex = 0;
            
            // 
            // tabPageConnectors
            // 
            this.tabPageConnectors.Name = "tabPageConnectors";            
            this.tabPageConnectors.TabIndex = 1;
            this.tabPageConnectors.Tag = "Milling_Connectors";
            this.tabPageConnectors.Text = "Connectors";
            this.tabPageConnectors.UseVisualStyleBackColor = true;
            // 
            // tabPageScrewchannelConnectors
            // 
            this.tabPageScrewchannelConnectors.Name = "tabPageScrewchannelConnectors";            
            this.tabPageScrewchannelConnectors.TabIndex = 1;
            this.tabPageScrewchannelConnectors.Tag = "Milling_ScrewchannelConnectors";
            this.tabPageScrewchannelConnectors.Text = "Screw channel connectors";
            this.tabPageScrewchannelConnectors.UseVisualStyleBackColor = true;
            // 
            // tabPageSinterPins
            // 
            this.tabPageSinterPins.Name = "tabPageSinterPins";
            this.tabPageSinterPins.TabIndex = 0;
            this.tabPageSinterPins.Tag = "Milling_SinteringPins";
            this.tabPageSinterPins.Text = "Sintering pins";
            this.tabPageSinterPins.UseVisualStyleBackColor = true;

            // 
            // BuildingElementSettingsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F,13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292,273);
            this.Controls.Add(this.CustomTableLayoutPanel);            
            this.Name = "BuildingElementSettingsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Tag = "Form_Settings_BuildElementProf";
            this.Text = "Building element profiles";
            
            this.CustomTableLayoutPanel.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Components and accessors
        private System.ComponentModel.IContainer components;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanel;
        private System.Windows.Forms.CustomTabControl tabControl;
        private System.Windows.Forms.TabPage tabPageSinterPins;
        private System.Windows.Forms.TabPage tabPageConnectors;
        private System.Windows.Forms.TabPage tabPageScrewchannelConnectors;
        #endregion
    }
}
