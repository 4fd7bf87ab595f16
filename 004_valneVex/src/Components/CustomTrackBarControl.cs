/*
 * A user control that stacks a track bar spanning both columns above a row holding a left-aligned
 * minimum label and a right-aligned maximum label, laid out by a three-row table panel whose first
 * two rows take absolute heights from Globals. The constructor builds the children first, then
 * sets its own height from landaRex.ControlUtil.GetTableAbsoluteHeight on that panel, which
 * ControlHeight also returns. Scaling stores only the first factor it receives, and the label
 * setters show translated text while keeping the string ID in Tag.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using valneVex.AppLogic;

namespace valneVex.Components {
    public class CustomTrackBarControl: UserControl {
        /// <summary>
        /// The current scaling factor the control was last scaled with.
        /// </summary>
        private SizeF mCurrentScaleFactor = new SizeF(-1, -1);

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private CustomTableLayoutPanel CustomTableLayoutPanelControl;
        private CustomTrackBar trackBar;
        private Label labelMinimum;
        private Label labelMaximum;



        public CustomTrackBarControl() {
            InitializeComponent();
            InitializeSize();
            // This must follow InitializeComponent so the table rows exist; the float result is
            // rounded with Math.Round's round-half-to-even, so 52.5 gives 52.
            Height = (int)Math.Round(landaRex.ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelControl));
        }

        private void InitializeSize() {
        }

        /// <summary>
        /// Height of the control.
        /// </summary>
        public int ControlHeight {
            // This is recomputed on each read, so it reflects row style changes made after
            // construction.
            get { return (int)Math.Round(landaRex.ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelControl)); }
        }

        /// <summary>
        /// Handles the Control scaling
        /// </summary>
        /// <param name="factor">The size factor to scale the control with</param>
        /// <param name="specified">The boundary which is to be scaled</param>
        protected override void ScaleControl(SizeF factor,
                                               BoundsSpecified specified) {
            // The base scaling runs first; the stored factor is then set only while it still holds
            // the -1,-1 sentinel, so scaling by 1.25 and later by 1.5 leaves 1.25.
            base.ScaleControl(factor, specified);
            // Remember current scale factor the first time we scale the Control
            if (mCurrentScaleFactor.Width == -1 &&
                mCurrentScaleFactor.Height == -1) {
                mCurrentScaleFactor = new SizeF(factor.Width, factor.Height);
            }
        }

        public SizeF CurrentScalingFactor {
            get { return mCurrentScaleFactor; }
        }

        public TrackBar TrackBar { 
            get { return trackBar; }
        }

        public void SetLabelMinimumText(string stringID, string text) {
            labelMinimum.Text = MultiLanguageUtil.TranslateStringID(stringID, text);
            labelMinimum.Tag = stringID;
        }
        public void SetLabelMaximumText(string stringID, string text) {
            // Once the text changes, the label is moved so its right edge meets the control's:
            // with Width 243 and a 60-pixel label it lands at x 183, keeping its y.
            labelMaximum.Text = MultiLanguageUtil.TranslateStringID(stringID, text);
            labelMaximum.Tag = stringID;
            // needed when label maximum text is updated after initialisation for right justification work correctly
            labelMaximum.Location = new Point(Width - labelMaximum.Width, labelMaximum.Location.Y);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            // Child components are released only on explicit disposal; base.Dispose runs either
            // way.
            if( disposing && components != null ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.CustomTableLayoutPanelControl = new valneVex.Components.CustomTableLayoutPanel();
            this.trackBar = new valneVex.Components.CustomTrackBar();
            this.labelMinimum = new System.Windows.Forms.Label();
            this.labelMaximum = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // CustomTableLayoutPanelControl
            // 
            this.CustomTableLayoutPanelControl.ColumnCount = 2;
            this.CustomTableLayoutPanelControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelControl.Controls.Add(this.trackBar, 0, 0);
            this.CustomTableLayoutPanelControl.Controls.Add(this.labelMinimum, 0, 1);
            this.CustomTableLayoutPanelControl.Controls.Add(this.labelMaximum, 1, 1);
            this.CustomTableLayoutPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelControl.Name = "CustomTableLayoutPanelControl";
            this.CustomTableLayoutPanelControl.RowCount = 3;
            this.CustomTableLayoutPanelControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, (float)Globals.StandardDialogButtonAndMarginSize.Height));
            this.CustomTableLayoutPanelControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, (float)Globals.StandardDialogButtonSize.Height));
            this.CustomTableLayoutPanelControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelControl.TabIndex = 0;
            // 
            // trackBar
            // 
            this.trackBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelControl.SetColumnSpan(this.trackBar, 2);
            this.trackBar.Name = "trackBar";
            this.trackBar.TabIndex = 0;
            // 
            // labelMinimum
            // 
            this.labelMinimum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelMinimum.AutoSize = true;
            this.labelMinimum.Name = "labelMinimum";
            this.labelMinimum.TabIndex = 1;
            this.labelMinimum.Text = "Minimum";
            this.labelMinimum.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // labelMaximum
            // 
            this.labelMaximum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelMaximum.AutoSize = true;
            this.labelMaximum.Name = "labelMaximum";
            this.labelMaximum.TabIndex = 2;
            this.labelMaximum.Text = "Maximum";
            this.labelMaximum.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // CustomTrackBarControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CustomTableLayoutPanelControl);
            this.Name = "CustomTrackBarControl";
            this.Size = new System.Drawing.Size(243, 108);
            this.CustomTableLayoutPanelControl.ResumeLayout(false);
            this.CustomTableLayoutPanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
