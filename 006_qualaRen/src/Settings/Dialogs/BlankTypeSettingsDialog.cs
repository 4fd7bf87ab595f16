/*
 * Shows a fixed-size settings window with three tabbed panels: blank types, geometries and
 * materials. The constructor first runs InitializeComponent, which builds the tab pages and calls
 * InitializeAdditionalControls. That method creates the panels from the current command context's
 * model and sets a base window size. The constructor then grows the window by the largest panel
 * basis size. Each panel closes the window through its CloseDialogEvent, and closing shuts down
 * the geometry panel. Keys go to the first visible panel, and Dispose detaches and releases the
 * panels once.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using qualaRen.Settings.Panels;
using valneVex;
using valneVex.AppLogic;

namespace qualaRen.Settings.Dialogs
{
    public class BlankTypeSettingsDialog :Form
    {
        #region Fields
        /// <summary>
        /// Set at the end of Dispose(bool), so a second call returns at once instead of disposing
        /// the panels again.
        /// </summary>
        private bool mHasBeenDisposed;

        private BlankTypeSettingsPanel blankTypeSettingsPanel;
        private GeometrySettingsPanel geometrySettingsPanel;
        private MaterialSettingsPanel materialSettingsPanel;
        #endregion

        #region C'tor/D'tor
        public BlankTypeSettingsDialog()
        {
            Font = SystemFonts.MessageBoxFont;

            InitializeComponent();

            // Resizing not allowed
            MaximizeBox = false;

            // This must run after InitializeComponent because it needs tabControl and the tab
            // pages. The materials page still gets its image key when it has been removed from the
            // tab control.
            SetTabPageImages();

            // Adapt size of the tile
            Size sizeGeo = geometrySettingsPanel.BasisPanelSize;
            // At this point Width and Height hold the base size set in
            // InitializeAdditionalControls, and the largest panel basis size is added to it.
            // Example: panel heights 300, 350 and 320 add 350 to the base height.
            Size sizeBlank = blankTypeSettingsPanel.BasisPanelSize;
            Size sizeMaterial = materialSettingsPanel.BasisPanelSize;

            int height = System.Math.Max(sizeGeo.Height,sizeBlank.Height);
            height = System.Math.Max(height,sizeMaterial.Height);

            int width = System.Math.Max(sizeGeo.Width,sizeBlank.Width);            
            Size = new Size(Width + width, Height + height);

            // Disable Resizing
            FormBorderStyle = FormBorderStyle.Fixed3D;

            // Register handler for panels to delegate a closedialog command from panel to form
            blankTypeSettingsPanel.CloseDialogEvent += Close;
            // Close raises FormClosing, so a close requested by any panel also reaches
            // BlankTypeSettingsDialog_FormClosing and the geometry panel's CloseDown.
            geometrySettingsPanel.CloseDialogEvent += Close;
            materialSettingsPanel.CloseDialogEvent += Close;

            // Shut down the geometry panel when the dialog closes
            FormClosing += BlankTypeSettingsDialog_FormClosing;

            // Internationalize this dialog
            MultiLanguageUtil.TranslateCtrl(this);
        }
        #endregion

        #region InitializeAdditionalControls
        private void InitializeAdditionalControls()
        {
            // This runs from inside InitializeComponent while layout is suspended and before the
            // form's scaling properties are set. The blank-type panel is the only one that also
            // receives the model view.
            blankTypeSettingsPanel = new BlankTypeSettingsPanel(Globals.GetCommandContext().Model,Globals.GetCommandContext().ModelView);
            tabPageBlankTypes.Controls.Add(blankTypeSettingsPanel);
            blankTypeSettingsPanel.Dock = DockStyle.Fill;
                  
            geometrySettingsPanel = new GeometrySettingsPanel(Globals.GetCommandContext().Model);
            tabPageGeometries.Controls.Add(geometrySettingsPanel);
            geometrySettingsPanel.Dock = DockStyle.Fill;

            materialSettingsPanel = new MaterialSettingsPanel(Globals.GetCommandContext().Model);
            // When hyperDENT.cl("templateedit") is false, the materials page is taken out of the
            // tab control. The materials panel is still created, so it still takes part in key
            // routing and in Dispose.
            if (Sylenix.Dental.hyperDENT.cl("templateedit"))
            {
                tabPageMaterials.Controls.Add(materialSettingsPanel);
                materialSettingsPanel.Dock = DockStyle.Fill;
            }
            else
            {
                tabControl.TabPages.Remove(tabPageMaterials);
            }

            // This base size is the allowance the constructor later adds the panel size to.
            // Example: with a caption height of 23 and a row height of 30, the height is 23*4 + 60
            // = 152.
            int height = SystemInformation.CaptionHeight * 4 + (int)(2.0f * Globals.CustomTableLayoutPanelRowHeight);
            int width = Globals.StandardControlMarginSize * 2;

            Size = new Size(width, height);

            tabControl.SelectedIndexChanged += tabControl_SelectedIndexChanged;
        }
        #endregion

        #region SetTabPageImages

        private void SetTabPageImages()
        {
            if(tabControl != null)
            {
                Dictionary<string, Bitmap> iconDictionary = new Dictionary<string, Bitmap>();
                
                iconDictionary.Add("blanktypes",Globals.GetPreFilteredTabIcon("blanktype.png"));
                iconDictionary.Add("geometries",Globals.GetPreFilteredTabIcon("geometries.png"));
                iconDictionary.Add("materials", Globals.GetPreFilteredTabIcon("materials.png"));
                
                // If the largest icon is 1 pixel or smaller in either dimension, no image list is
                // assigned and the tabs show text only. Otherwise every icon goes into a 24x24
                // list.
                Size iconSize = landaRex.GraphicsUtil.GetMaxImgSize(new List<Bitmap>(iconDictionary.Values));
                if(iconSize.Width > 1 && iconSize.Height > 1)
                {
                    ImageList imgList = new ImageList();
                    imgList.ImageSize = new Size(24,24);
                    landaRex.GraphicsUtil.DictionaryToImageList(iconDictionary,imgList);

                    tabControl.ImageList = imgList;
                    
                    // The image keys must match the dictionary keys above, or the tabs show no
                    // icon.
                    if(tabPageBlankTypes != null)
                    {
                        tabPageBlankTypes.ImageKey = "blanktypes";
                    }
                    if (tabPageGeometries != null)
                    {
                        tabPageGeometries.ImageKey = "geometries";
                    }
                    if (tabPageMaterials != null)
                    {
                        tabPageMaterials.ImageKey = "materials";
                    }
                }
            }
        }
        #endregion

        #region tabControl_SelectedIndexChanged
       
        /// <summary>
        /// Reacts on selection changes in the settings dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The selected tab is matched by its Name string, which must stay equal to the Name
            // set in InitializeComponent. PageSelected runs each time the materials tab becomes
            // the selected tab.
            if(tabControl != null &&
                      tabControl.SelectedTab != null &&
                       tabControl.SelectedTab.Name == "tabPageMaterials" &&
                         materialSettingsPanel != null)
            {
                materialSettingsPanel.PageSelected();
            }
        }         
        #endregion

        #region BlankTypeSettingsDialog_FormClosing
        private void BlankTypeSettingsDialog_FormClosing(object sender,FormClosingEventArgs e)
        {
            if(geometrySettingsPanel != null)
            {
                // e.Cancel is not checked, so CloseDown runs on every closing attempt, including
                // one that another handler cancels.
                geometrySettingsPanel.CloseDown();
            }
        }
        #endregion

        #region ProcessDialogKey
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // ProcessDialogKey receives no window message, so an empty one is passed and the
            // panels work from keyData alone. The first visible panel in the order blank types,
            // geometries, materials gets the key. Its result is returned without calling the base,
            // so the form's default dialog-key handling does not happen for that key.
            Message msg = new Message();

            if(blankTypeSettingsPanel != null && blankTypeSettingsPanel.Visible)
            {
                return blankTypeSettingsPanel.ProcessCmdKeyExtern(ref msg,keyData);
            }
            else if(geometrySettingsPanel != null && geometrySettingsPanel.Visible)
            {
                return geometrySettingsPanel.ProcessCmdKeyExtern(ref msg,keyData);
            }
            else if (materialSettingsPanel != null && materialSettingsPanel.Visible)
            {
                return materialSettingsPanel.ProcessCmdKeyExtern(ref msg, keyData);
            }

            return base.ProcessDialogKey(keyData);	
        }
        #endregion

        #region Destructor
        ~BlankTypeSettingsDialog()
        {
            // The finalizer passes false, so only the flag is set and the base is called; the
            // panels are left alone.
            Dispose(false);
        }
        #endregion

        #region Dispose
        public new void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after a full dispose keeps the finalizer from calling
            // Dispose(false) later.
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

                if(blankTypeSettingsPanel != null)
                {
                    // Each handler is detached before the panel is disposed. The field is then
                    // nulled, so the null checks in FormClosing, ProcessDialogKey and tab
                    // selection skip the panel afterwards.
                    blankTypeSettingsPanel.CloseDialogEvent -= Close;
                    blankTypeSettingsPanel.Dispose();
                    blankTypeSettingsPanel = null;
                }
                if (geometrySettingsPanel != null)
                {
                    geometrySettingsPanel.CloseDialogEvent -= Close;
                    geometrySettingsPanel.Dispose();
                    geometrySettingsPanel = null;
                }
                if (materialSettingsPanel != null)
                {
                    materialSettingsPanel.CloseDialogEvent -= Close;
                    materialSettingsPanel.Dispose();
                    materialSettingsPanel = null;
                }
            }

            mHasBeenDisposed = true;

            // We're already disposing-NOT called from the finalizer
            // so we can call the base-classes as well
            base.Dispose(disposing);
        }
        #endregion
        
        #region InitializeComponent
        /// <summary>
        /// The tab pages are added in the order blank types, geometries, materials, which sets the
        /// order of the tabs on screen. InitializeAdditionalControls is called before the form's
        /// own properties are set and before layout resumes.
        /// </summary>
        private void InitializeComponent()
        {
            this.CustomTableLayoutPanel = new valneVex.Components.CustomTableLayoutPanel();
            this.tabControl = new System.Windows.Forms.CustomTabControl();
            this.tabPageBlankTypes = new System.Windows.Forms.TabPage();
            this.tabPageMaterials = new System.Windows.Forms.TabPage();
            this.tabPageGeometries = new System.Windows.Forms.TabPage();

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
            this.tabControl.Controls.Add(this.tabPageBlankTypes);
            this.tabControl.Controls.Add(this.tabPageGeometries);
            this.tabControl.Controls.Add(this.tabPageMaterials);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(3,3);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;            
            this.tabControl.Size = new System.Drawing.Size(286,267);
            this.tabControl.TabIndex = 0;

            // 
            // tabPageBlankTypes
            // 
            this.tabPageBlankTypes.Location = new System.Drawing.Point(4,22);
            this.tabPageBlankTypes.Name = "tabPageBlankTypes";
            this.tabPageBlankTypes.Size = new System.Drawing.Size(278,241);
            this.tabPageBlankTypes.TabIndex = 0;
            this.tabPageBlankTypes.Tag = "Form_Settings_BlankTypes";
            this.tabPageBlankTypes.Text = "Blank types";
            this.tabPageBlankTypes.UseVisualStyleBackColor = true;

            // 
            // tabPageMaterials
            // 
            this.tabPageMaterials.Location = new System.Drawing.Point(4,22);
            this.tabPageMaterials.Name = "tabPageMaterials";
            this.tabPageMaterials.Size = new System.Drawing.Size(278,241);
            this.tabPageMaterials.TabIndex = 1;
            this.tabPageMaterials.Tag = "Form_Settings_BlankTypes_Materials";
            this.tabPageMaterials.Text = "Materials";
            this.tabPageMaterials.UseVisualStyleBackColor = true;

            // 
            // tabPageGeometries
            // 
            this.tabPageGeometries.Location = new System.Drawing.Point(4,22);
            this.tabPageGeometries.Name = "tabPageGeometries";
            this.tabPageGeometries.Size = new System.Drawing.Size(278,241);
            this.tabPageGeometries.TabIndex = 2;
            this.tabPageGeometries.Tag = "Form_Settings_BlankTypes_Geometries";
            this.tabPageGeometries.Text = "Geometries";
            this.tabPageGeometries.UseVisualStyleBackColor = true;

            InitializeAdditionalControls();

            // 
            // BlankTypeSettingsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F,13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;            
            this.Controls.Add(this.CustomTableLayoutPanel);
            this.Name = "BlankTypeSettingsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Tag = "Form_Settings_BlankTypeSettings";
            this.Text = "Blank type settings";

            this.CustomTableLayoutPanel.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Components and accessors
        private System.ComponentModel.IContainer components;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanel;
        private System.Windows.Forms.CustomTabControl tabControl;
        private System.Windows.Forms.TabPage tabPageBlankTypes;
        private System.Windows.Forms.TabPage tabPageMaterials;
        private System.Windows.Forms.TabPage tabPageGeometries;
        #endregion

    }
}
