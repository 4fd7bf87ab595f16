/*
 * A WinForms panel, hosted by an OperationFeatureDetectionPanel parent, shows how many pontic
 * positions the selected nested part has and switches the shared CommandHandler to the ClickPontic
 * command when it becomes active. The count label is filled in the constructor and refreshed by
 * UpdatePanel, but only while ClickPontic is the running command. Setting IsActive to true leads
 * through OnPanelActive to SetPonticCommandExe, which checks the parent's shutdown state first.
 * Reading PanelHeight re-applies the operation image layout before measuring.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using qualaRen.Commands;
using valneVex;
using valneVex.Commands;
using valneVex.Components;
using landaRex;

namespace qualaRen.Operations
{
    public class OperationFeatureDetection_PonticPanel : System.Windows.Forms.Panel
    {
        private OperationFeatureDetectionPanel mPanelParent;
        private Sylenix.Dental.NestedPart mSelectedPart;
        /// <summary>
        /// Starts false, so building the panel never launches a command; only the IsActive setter
        /// changes it.
        /// </summary>
        private bool isActive = false;
        private System.ComponentModel.IContainer components;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelPonticsContent;
        private System.Windows.Forms.PictureBox pictureBoxPonticImage;
        private System.Windows.Forms.Label labelNumPontics;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelNumPontics;
        private System.Windows.Forms.Label labelContentPonticCount;
        private System.Windows.Forms.Label labelPonticCountPieces;

        public OperationFeatureDetection_PonticPanel(OperationFeatureDetectionPanel panelParent, Sylenix.Dental.NestedPart selectedPart)
        {
            this.Font = SystemFonts.MessageBoxFont;
            InitializeComponent();
            valneVex.Globals.SetLabelFont(this);                        

            mPanelParent = panelParent;
            mSelectedPart = selectedPart;
            
            // With no part or no Part model the count label keeps its empty text.
            if (this.mSelectedPart != null && this.mSelectedPart.Part != null)
            {
                this.labelContentPonticCount.Text = this.mSelectedPart.Part.CountPonticPositions().ToString();
            }
        }

        private void InitializeButtonImages()
        {
            ControlUtil.InitializeOperationImage(CustomTableLayoutPanelPonticsContent, pictureBoxPonticImage);
        }

        public void UpdateFromCachedContext(bool active)
        {
            
        }

        public void OnPanelLoad()
        {
            
        }

        public int PanelHeight 
        {
            get 
            {
                // Refresh Panel
                InitializeButtonImages();
 
                // The getter has a side effect: every read re-runs the image setup on the content
                // table before the absolute height is measured.
                return (int)ControlUtil.GetControlAbsoluteHeight(this, false);
            }
        }

        public void UpdatePanel()
        {
            // Update Pontic Counter
            if (CommandHandler.GetInstance() != null && CommandHandler.GetInstance().CurrentCommand != null && 
                CommandHandler.GetInstance().CurrentCommand is ClickPontic &&
                this.mSelectedPart != null && this.mSelectedPart.Part != null)
            {
                this.labelContentPonticCount.Text = this.mSelectedPart.Part.CountPonticPositions().ToString();
            }
        }

        public bool IsActive
        {
            get { return isActive; }
            set
            {
                // Assigning true again re-runs activation, while assigning false leaves the
                // running command as it is.
                isActive = value;

                if (isActive)
                    OnPanelActive();
            }
        }

        private void OnPanelActive()
        {
            SetPonticCommandExe();
        }
        
        private void SetPonticCommandExe()
        {
            // Does nothing without a parent, during the parent's close-down, or once IsActive has
            // been reset to false.
            if (CommandHandler.GetInstance() != null && mPanelParent != null && !mPanelParent.IsCloseDown && IsActive)
            {
                // The exact type is compared, so a command derived from ClickPontic does not count
                // as already running and is replaced.
                if (CommandHandler.GetInstance().CurrentCommand != null &&
                    CommandHandler.GetInstance().CurrentCommand.GetType().Equals(typeof(ClickPontic)))
                    return;

                // Every running command is ended first, so ClickPontic is the only command left
                // running.
                CommandHandler.GetInstance().EndAllCommands();
                CommandHandler.GetInstance().CommandExe(new ClickPontic());
            }
        }

        public void ReleaseEvents()
        {
        }

        public void Closing()
        {

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {            
            if (disposing)
            {                
                if (components != null) components.Dispose();
                // ReleaseEvents runs only on explicit disposal (disposing true), after the
                // designer components are disposed.
                ReleaseEvents();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.CustomTableLayoutPanelPonticsContent = new valneVex.Components.CustomTableLayoutPanel();
            this.labelNumPontics = new System.Windows.Forms.Label();
            this.pictureBoxPonticImage = new System.Windows.Forms.PictureBox();
            this.CustomTableLayoutPanelNumPontics = new valneVex.Components.CustomTableLayoutPanel();
            this.labelContentPonticCount = new System.Windows.Forms.Label();            
            this.labelPonticCountPieces = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelPonticsContent.SuspendLayout();
            this.CustomTableLayoutPanelNumPontics.SuspendLayout();

            // 
            // CustomTableLayoutPanelPonticsContent
            // 
            this.CustomTableLayoutPanelPonticsContent.ColumnCount = 2;
            this.CustomTableLayoutPanelPonticsContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.OperationPanelLabelColumnWidth + ControlUtil.GetGroupBoxWidth(null) / 2));
            this.CustomTableLayoutPanelPonticsContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelPonticsContent.Controls.Add(this.pictureBoxPonticImage, 1, 0);
            this.CustomTableLayoutPanelPonticsContent.Controls.Add(this.labelNumPontics, 0, 1);
            this.CustomTableLayoutPanelPonticsContent.Controls.Add(this.CustomTableLayoutPanelNumPontics, 1, 1);
            this.CustomTableLayoutPanelPonticsContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelPonticsContent.Name = "CustomTableLayoutPanelPonticsContent";
            this.CustomTableLayoutPanelPonticsContent.RowCount = 3;
            this.CustomTableLayoutPanelPonticsContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.CustomTableLayoutPanelPonticsContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.CustomTableLayoutPanelPonticsContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelPonticsContent.TabIndex = 0;
            // 
            // label6
            // 
            this.labelNumPontics.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelNumPontics.AutoSize = true;
            this.labelNumPontics.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelNumPontics.Name = "label6";
            this.labelNumPontics.TabIndex = 8;
            this.labelNumPontics.Tag = "Math_Count";
            this.labelNumPontics.Text = "Count:";
            // 
            // pictureBoxPonticImage
            // 
            this.pictureBoxPonticImage.Anchor = System.Windows.Forms.AnchorStyles.Left;
            if (Globals.imBmpOperationCrownPontics != null)
            {
                this.pictureBoxPonticImage.Image = Globals.imBmpOperationCrownPontics;
            }
            this.pictureBoxPonticImage.BorderStyle = BorderStyle.FixedSingle;
            this.pictureBoxPonticImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxPonticImage.Name = "pictureBoxPonticImage";
            this.pictureBoxPonticImage.TabIndex = 0;
            // 
            // CustomTableLayoutPanelNumPontics
            // 
            this.CustomTableLayoutPanelNumPontics.ColumnCount = 2;
            this.CustomTableLayoutPanelNumPontics.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelNumPontics.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));            
            this.CustomTableLayoutPanelNumPontics.Controls.Add(this.labelContentPonticCount, 0, 0);         
            this.CustomTableLayoutPanelNumPontics.Controls.Add(this.labelPonticCountPieces, 1, 0); 
            this.CustomTableLayoutPanelNumPontics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelNumPontics.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelNumPontics.Name = "CustomTableLayoutPanel8";
            this.CustomTableLayoutPanelNumPontics.RowCount = 1;
            this.CustomTableLayoutPanelNumPontics.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelNumPontics.TabIndex = 9;
            // 
            // labelContentPonticCount
            // 
            this.labelContentPonticCount.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.labelContentPonticCount.Margin = new Padding(1);            
            this.labelContentPonticCount.Name = "labelContentPonticCount";
            this.labelContentPonticCount.TabIndex = 0;
            this.labelContentPonticCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelContentPonticCount.BorderStyle = BorderStyle.FixedSingle;
            
            // 
            // labelPonticCountPieces
            // 
            this.labelPonticCountPieces.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelPonticCountPieces.AutoSize = true;
            this.labelPonticCountPieces.Name = "label10";
            this.labelPonticCountPieces.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelPonticCountPieces.TabIndex = 3;
            this.labelPonticCountPieces.Tag = "General_pieces";
            this.labelPonticCountPieces.Text = "pieces";                        

            this.CustomTableLayoutPanelPonticsContent.ResumeLayout(false);
            this.CustomTableLayoutPanelPonticsContent.PerformLayout();
            this.CustomTableLayoutPanelNumPontics.ResumeLayout(false);
            this.CustomTableLayoutPanelNumPontics.PerformLayout();
            
            // 
            // OperationFeatureDetection_PonticPanel
            // 
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Controls.Add(this.CustomTableLayoutPanelPonticsContent);
            this.Margin = new Padding(0);
            this.Padding = new Padding(0);

        }
    }
}
