/*
 * Hosts a tools panel and a tool holder panel on two tabs, both built from the same domain model.
 * InitializeComponent ends by calling InitializePanelControls, which creates the panels, sets the
 * tab captions through translation and routes each panel's close request to Close. The constructor
 * then adds tab icons, translates the form, fixes its border and sizes it from the larger panel.
 * Both SelectTool overloads forward to the tools panel, and Dispose unhooks and releases both
 * panels once.
 */
using qualaRen.Settings.Panels;
using valneVex;
using valneVex.Settings.Panels;
using landaRex;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Sylenix.Dental;
using InfoBox;

namespace qualaRen.Settings.Dialogs
{
    public class ToolSettingsDialog : Form
    {
        /// <summary>
        /// Created during InitializeComponent, so it is set by the time the constructor returns;
        /// SelectTool and InitializeDialogSize rely on that.
        /// </summary>
        ToolSettingsPanel toolSettingsPanel;
        ToolHolderSettingsPanel toolHolderSettingsPanel;
        DomainModel mModel;
        /// <summary>
        /// Guards Dispose so that panel cleanup runs at most once, however often Dispose is called.
        /// </summary>
        Boolean mHasBeenDisposed;
        private System.ComponentModel.IContainer components = null;

        public ToolSettingsDialog(DomainModel model)
            :base()
        {
            //get private var
            mModel = model;

            // Set before InitializeComponent, whose AutoScaleMode.Font scaling works from the
            // form's font.
            Font = System.Drawing.SystemFonts.MessageBoxFont;

            //Init
            InitializeComponent();
            
            //Set tabpage images
            SetTabPageImages();

            // Tag and Text repeat the designer values and are set before the whole form goes
            // through translation.
            this.Tag = "Form_Settings_Tool";
	        this.Text = "Tool settings";
    	    valneVex.AppLogic.MultiLanguageUtil.TranslateCtrl(this);
            
            MaximizeBox = false;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;

            // Runs last because it reads the panels' basis sizes and the tab control's margin and
            // height, all of which exist only after InitializeComponent.
            InitializeDialogSize();
        }
        
        /// <summary>
        /// Initializes the controls of the containing panels.
        /// </summary>
        void InitializePanelControls()
        {
            //init tool settings panel
            toolSettingsPanel = new ToolSettingsPanel(mModel);
            tabPageTools.Controls.Add(toolSettingsPanel);
            toolSettingsPanel.Dock = DockStyle.Fill;
            // Replaces the designer's caption and tag for this page, using the Milling_Tools ID
            // with Tools as the given default text.
            tabPageTools.Text = valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Milling_Tools", "Tools");
            tabPageTools.Tag = "Milling_Tools";


            //init tool holder settings panel
            toolHolderSettingsPanel = new ToolHolderSettingsPanel(mModel);
            tabPageToolHolders.Controls.Add(toolHolderSettingsPanel);
            toolHolderSettingsPanel.Dock = DockStyle.Fill;

            // Same for the holder page, using the Milling_ToolHolders ID with Tool holder as the
            // default text.
            tabPageToolHolders.Text = valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Milling_ToolHolders", "Tool holder");
            tabPageToolHolders.Tag = "Milling_ToolHolders";

            // Either panel can close the dialog; Dispose removes these handlers again.
            toolSettingsPanel.CloseDialogEvent += new GenericSettingsBasePanel.CloseDialog(Close);
            toolHolderSettingsPanel.CloseDialogEvent += new GenericSettingsBasePanel.CloseDialog(Close);
        }

        void SetTabPageImages()
        {
            if (tabControl != null)
            {
                Dictionary<string, Bitmap> bmDic = new Dictionary<string, Bitmap>();

                bmDic.Add("tools", Globals.GetPreFilteredTabIcon("tools.png"));
                bmDic.Add("toolholder", Globals.GetPreFilteredTabIcon("toolHolder_24px.png"));


                Size maxImageSize = GraphicsUtil.GetMaxImgSize(new List<Bitmap>(bmDic.Values));

                // Icons go into a 24 by 24 image list only when the largest is more than 1 pixel
                // in both dimensions; otherwise the tabs stay without images.
                if (maxImageSize.Width > 1 && maxImageSize.Height > 1)
                {
                    ImageList imgList = new ImageList();
                    imgList.ImageSize = new Size(24, 24);

                    GraphicsUtil.DictionaryToImageList(bmDic, imgList);

                    tabControl.ImageList = imgList;

                    if (tabPageTools != null)
                        tabPageTools.ImageKey = "tools";
                    if (tabPageToolHolders != null)
                        tabPageToolHolders.ImageKey = "toolholder";
                }
            }
        }

        void InitializeDialogSize() 
        {
            Size toolSettingsSize = toolSettingsPanel.BasisPanelSize;
            Size mountingHoleSettingsSize = toolHolderSettingsPanel.BasisPanelSize;
            int borderWidth, captionHeight, tabControlMarginWidth, tabControlHeight;
            
            // Frame border thickness counted once for each side.
            borderWidth = SystemInformation.FrameBorderSize.Height*2;
            // Caption height already includes the top and bottom frame borders.
            captionHeight = SystemInformation.CaptionHeight + SystemInformation.FrameBorderSize.Height * 2;
            // Horizontal margin of the tab control plus its padding X.
            tabControlMarginWidth = tabControl.Margin.Horizontal + tabControl.Padding.X;
            tabControlHeight = ControlUtil.GetTabControlHeight(tabControl);

            //now set initial size, we only have two panels so this should be ok.
            if (toolSettingsSize.Width > mountingHoleSettingsSize.Width)
                Size = new System.Drawing.Size(toolSettingsSize.Width + borderWidth + tabControlMarginWidth, this.Height);
            else
                Size = new System.Drawing.Size(mountingHoleSettingsSize.Width + borderWidth + tabControlMarginWidth, this.Height);
            if (toolSettingsSize.Height > mountingHoleSettingsSize.Height)
                Size = new System.Drawing.Size(this.Width, toolSettingsSize.Height + captionHeight + tabControlHeight);
            else
                Size = new System.Drawing.Size(this.Width, mountingHoleSettingsSize.Height + captionHeight + tabControlHeight);
        }

        /// <summary>
        /// Both overloads pass the request straight to the tools panel, which decides how the tool
        /// is looked up and shown.
        /// </summary>
        public void SelectTool(Tool tool)
        {
            toolSettingsPanel.SelectTool(tool);
        }

                                 
        public void SelectTool(string toolName)
        {
            toolSettingsPanel.SelectTool(toolName);
        }

        #region overrides

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Escape closes the form, and returning true marks the key as handled so that base
            // processing is skipped.
            if (keyData == Keys.Escape)
            {
                Close();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
        #endregion

        #region IDisposable Members

        ~ToolSettingsDialog()
        {
            // On the finalizer path only the guard flag is set and base cleanup runs; the panels
            // are left untouched.
            Dispose(false);
        }

        public new void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (!mHasBeenDisposed)
            {
                if (disposing)
                {
                    if (components != null)
                        components.Dispose();

                    if (toolSettingsPanel != null)
                    {
                        // A new delegate for the same target and Close method compares equal, so
                        // this removes the handler that InitializePanelControls added.
                        toolSettingsPanel.CloseDialogEvent -= new GenericSettingsBasePanel.CloseDialog(Close);
                        toolSettingsPanel.Dispose();
                        toolSettingsPanel = null;
                    }
                    if (toolHolderSettingsPanel != null)
                    {
                        toolHolderSettingsPanel.CloseDialogEvent -= new GenericSettingsBasePanel.CloseDialog(Close);
                        toolHolderSettingsPanel.Dispose();
                        toolHolderSettingsPanel = null;
                    }
                }
                // Set after cleanup so that a second call goes straight to base.Dispose.
                mHasBeenDisposed = true;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.CustomTableLayoutPanel = new valneVex.Components.CustomTableLayoutPanel();
            this.tabControl = new System.Windows.Forms.CustomTabControl();
            this.tabPageTools = new System.Windows.Forms.TabPage();
            this.tabPageToolHolders = new System.Windows.Forms.TabPage();
            this.CustomTableLayoutPanel.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // CustomTableLayoutPanel
            // 
            this.CustomTableLayoutPanel.ColumnCount = 1;
            this.CustomTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel.Controls.Add(this.tabControl, 0, 0);
            this.CustomTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.CustomTableLayoutPanel.Name = "CustomTableLayoutPanel";
            this.CustomTableLayoutPanel.RowCount = 2;
            this.CustomTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.CustomTableLayoutPanel.Size = new System.Drawing.Size(292, 273);
            this.CustomTableLayoutPanel.TabIndex = 0;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageTools);
            this.tabControl.Controls.Add(this.tabPageToolHolders);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(3, 3);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(286, 267);
            this.tabControl.TabIndex = 0;
            // 
            // tabPageTools
            // 
            this.tabPageTools.Location = new System.Drawing.Point(4, 22);
            this.tabPageTools.Name = "tabPageTemplates";
            this.tabPageTools.Size = new System.Drawing.Size(278, 241);
            this.tabPageTools.TabIndex = 0;
            this.tabPageTools.Tag = "Milling_Templates";
            this.tabPageTools.Text = "Templates";
            this.tabPageTools.UseVisualStyleBackColor = true;
            // 
            // tabPageToolHolders
            // 
            this.tabPageToolHolders.Location = new System.Drawing.Point(4, 22);
            this.tabPageToolHolders.Name = "tabPageTools";
            this.tabPageToolHolders.Size = new System.Drawing.Size(278, 241);
            this.tabPageToolHolders.TabIndex = 1;
            this.tabPageToolHolders.Tag = "Milling_Tools";
            this.tabPageToolHolders.Text = "Tools";
            this.tabPageToolHolders.UseVisualStyleBackColor = true;
            // 
            // TemplateSettingsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Controls.Add(this.CustomTableLayoutPanel);
            this.Name = "TemplateSettingsDialog";
            this.Tag = "Form_Settings_Tool";
            this.Text = "Tool settings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;

            this.InitializePanelControls();

            this.CustomTableLayoutPanel.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanel;
        private System.Windows.Forms.CustomTabControl tabControl;
        /// <summary>
        /// The Text and Tag that the designer assigns to these pages are overwritten in
        /// InitializePanelControls.
        /// </summary>
        private System.Windows.Forms.TabPage tabPageTools;
        private System.Windows.Forms.TabPage tabPageToolHolders;
        #endregion
    }
}
