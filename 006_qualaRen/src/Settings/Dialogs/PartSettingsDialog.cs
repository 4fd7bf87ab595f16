/*
 * Hosts part settings panels on the tabs of one form: a part information panel always, and a part
 * type panel only when the application's templateEdit value is true. The constructor registers the
 * model with a PartInformationSet and builds the controls through InitializeComponent, which ends
 * by creating the panels. It then sizes the form from the panels' basis sizes and routes each
 * panel's close request to Close. Closing the form undoes the registration and refreshes the main
 * form's selected object info, and Dispose unhooks and releases the panels once.
 */
using qualaRen.Settings.Panels;
using valneVex;
using valneVex.Settings.Panels;
using landaRex;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace qualaRen.Settings.Dialogs
{
    public class PartSettingsDialog: System.Windows.Forms.Form
    {
        /// <summary>
        /// Stays null unless templateEdit is true, which is why every use of this field checks for
        /// null first.
        /// </summary>
        PartTypeSettingsPanel partTypePanel;
        PartInformationSettingsPanel partInfoPanel;
        Sylenix.Dental.DomainModel mModel;
        /// <summary>
        /// Guards Dispose so that unhooking and releasing the panels runs at most once, even when
        /// Dispose is called again.
        /// </summary>
        Boolean mHasBeenDisposed;
        private System.ComponentModel.IContainer components = null;
        
        public PartSettingsDialog(Sylenix.Dental.DomainModel model):base()
        {
            //get private vars
            mModel = model;
            // A null model skips registration here, and FormClosing skips the matching removal, so
            // the two steps stay paired.
            if (mModel != null)
            {
                var p = new Sylenix.Dental.PartInformationSet();
                p.AddObserverParts(mModel);
            }

            // Set before InitializeComponent, whose AutoScaleMode.Font scaling works from the
            // form's font.
            Font = System.Drawing.SystemFonts.MessageBoxFont;

			//Init
            InitializeComponent();
           		
            Globals.SetLabelFont(this);
            MaximizeBox = false;

            //Set tabpage images and sizes        
            SetTabPageImages();
            // Must follow InitializeComponent because it reads the panels' sizes. Width follows
            // only the info panel, which always exists, while height takes the taller panel.
            // Example: margin 8 and info width 400 give a form 416 pixels wide.
            Size = new System.Drawing.Size(partInfoPanel.BasisPanelSize.Width + Globals.StandardControlMarginSize*2,
                                           GetMaxPanelHeight() + SystemInformation.CaptionHeight + ControlUtil.GetTabControlHeight(tabControl));
            
            if (partTypePanel != null)
            {
                // Lets a panel close the dialog on its own; Dispose removes this handler again.
                partTypePanel.CloseDialogEvent += new GenericSettingsBasePanel.CloseDialog(Close);
            }
            if (partInfoPanel != null)
            {
                partInfoPanel.CloseDialogEvent += new GenericSettingsBasePanel.CloseDialog(Close);
            }
            valneVex.AppLogic.MultiLanguageUtil.TranslateCtrl(this);            
         }

        /// <summary>
        /// Initializes the controls of the containing panels.
        /// </summary>
        void InitializePanelControls()
        {
            bool editTemplate = false;
            // The null check keeps the unboxing cast from failing when the value was never set; a
            // value that is not a bool would still throw.
            if (Sylenix.Dental.AppGlobals.Instance().GetValue("templateEdit") != null)
            {
                editTemplate = (bool)Sylenix.Dental.AppGlobals.Instance().GetValue("templateEdit");
            }
            //init info panel
            if (editTemplate) 
            {
                partTypePanel = new PartTypeSettingsPanel();
                partTypePanel.Dock = DockStyle.Fill;
                this.tabPagePartType.Controls.Add(partTypePanel);
                // Tab pages are added to the tab control only here, so without templateEdit the
                // part type tab never appears.
                this.tabControl.Controls.Add(tabPagePartType);
             }
            //info panel
            partInfoPanel = new PartInformationSettingsPanel();
            partInfoPanel.Dock = DockStyle.Fill;
            this.tabPagePartInfo.Controls.Add(partInfoPanel);
            this.tabControl.Controls.Add(tabPagePartInfo);
        }

        void SetTabPageImages()
        {
            if (tabControl != null)
            {
                Dictionary<string, Bitmap> bmDic = new Dictionary<string, Bitmap>();

                bmDic.Add("parttype", Globals.GetPreFilteredTabIcon("parttype.png"));
                bmDic.Add("partinfo", Globals.GetPreFilteredTabIcon("partinfo.png"));


                Size maxImageSize = GraphicsUtil.GetMaxImgSize(new List<Bitmap>(bmDic.Values));

                // Icons go into a 24 by 24 image list only when the largest is more than 1 pixel
                // in both dimensions; otherwise the tabs stay without images.
                if (maxImageSize.Width > 1 && maxImageSize.Height > 1)
                {
                    ImageList imgList = new ImageList();
                    imgList.ImageSize = new Size(24, 24);

                    GraphicsUtil.DictionaryToImageList(bmDic, imgList);

                    tabControl.ImageList = imgList;

                    if (tabPagePartType != null)
                        tabPagePartType.ImageKey = "parttype";
                    if (tabPagePartInfo != null)
                        tabPagePartInfo.ImageKey = "partinfo";
                }
            }
        }

        private void PartInformationSettingsDialog_Load(object sender, EventArgs e)
        {
            // Only the part type panel is told that the form has loaded, and it exists only in
            // template editing.
            if(partTypePanel != null)
                partTypePanel.ParentDialogLoad();            
        }

        /// <summary>
        /// returns the max height of all panels in this dialog
        /// since we only have two this is a fast method to do it like that.
        /// in case of more that two this has to be improved.
        /// </summary>
        /// <returns></returns>
        int GetMaxPanelHeight()
        {
            // InitializePanelControls always creates partInfoPanel, so only partTypePanel can be
            // null here. Example: heights 300 and 420 give 420.
            if (partTypePanel == null)
            {
                return partInfoPanel.BasisPanelSize.Height;
            }
            return (Math.Max(partTypePanel.BasisPanelSize.Height,
                            partInfoPanel.BasisPanelSize.Height));
        }

        void PartInformationSettingsDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (mModel != null)
            {
                // A fresh PartInformationSet undoes, for the same model, the registration that the
                // constructor made.
                var p = new Sylenix.Dental.PartInformationSet();
                p.RemoveObserverParts(mModel);
            }

            // Refreshes the selected object info on the application form's object panel, but only
            // when both exist.
            fmHyperDentForm form = Globals.GetApplicationForm();
            if (form != null && form.ObjectPanel != null)
            {
                form.ObjectPanel.UpdateSelectedObjectInfo();
            }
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

        ~PartSettingsDialog()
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

                    if (partTypePanel != null)
                    {
                        // A new delegate for the same target and Close method compares equal, so
                        // this removes the handler that the constructor added.
                        partTypePanel.CloseDialogEvent -= new GenericSettingsBasePanel.CloseDialog(Close);
                        partTypePanel.Dispose();
                        partTypePanel = null;
                    }

                    if (partInfoPanel != null)
                    {
                        partInfoPanel.CloseDialogEvent -= new GenericSettingsBasePanel.CloseDialog(Close);
                        partInfoPanel.Dispose();
                        partInfoPanel = null;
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
            this.tabPagePartInfo = new System.Windows.Forms.TabPage();
            this.tabPagePartType = new System.Windows.Forms.TabPage();
            this.CustomTableLayoutPanel.SuspendLayout();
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
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(3, 3);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(286, 267);
            this.tabControl.TabIndex = 0;
            // 
            // tabPagePartType
            // 
            this.tabPagePartType.Location = new System.Drawing.Point(4, 22);
            this.tabPagePartType.Name = "tabPagePartType";
            this.tabPagePartType.Size = new System.Drawing.Size(278, 241);
            this.tabPagePartType.TabIndex = 0;
            this.tabPagePartType.Tag = "Form_Settings_PartTypeSettings";
            this.tabPagePartType.Text = "Part type settings";
            this.tabPagePartType.UseVisualStyleBackColor = true;
            // 
            // tabPagePartInfo
            // 
            this.tabPagePartInfo.Location = new System.Drawing.Point(4, 22);
            this.tabPagePartInfo.Name = "tabPagePartInfo";
            this.tabPagePartInfo.Size = new System.Drawing.Size(278, 241);
            this.tabPagePartInfo.TabIndex = 1;
            this.tabPagePartInfo.Tag = "Form_Settings_PartInfo";
            this.tabPagePartInfo.Text = "Part information settings";
            this.tabPagePartInfo.UseVisualStyleBackColor = true;
            // 
            // PartSettingsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CustomTableLayoutPanel);
            this.Name = "PartSettingsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Tag = "Form_Settings_PartSettings";
            this.Text = "Part related settings";
		    this.Load += new System.EventHandler(this.PartInformationSettingsDialog_Load);
            this.FormClosing += new FormClosingEventHandler(this.PartInformationSettingsDialog_FormClosing);

            // Initialize this last
            this.InitializePanelControls();

            this.CustomTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanel;
        private System.Windows.Forms.CustomTabControl tabControl;
        private System.Windows.Forms.TabPage tabPagePartInfo;
        /// <summary>
        /// Always created by the designer code, but added to the tab control only in template
        /// editing.
        /// </summary>
        private System.Windows.Forms.TabPage tabPagePartType;

        #endregion
    }
}
