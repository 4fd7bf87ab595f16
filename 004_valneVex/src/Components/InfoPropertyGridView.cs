/*
 * Provides a user control base whose subclasses supply column-width adjustment, row clearing and
 * saving by overriding the empty virtual hooks. Construction sets the message-box font, builds the
 * designer layout and subscribes to Load. When Load fires, the control starts listening to
 * SizeChanged, clears initializeGrid and runs AdjustTextColumnWidth once; every later resize runs
 * it again. ScaleControl keeps the first non-identity scaling factor, which CurrentScalingFactor
 * exposes. Disposal is guarded by mHasBeenDisposed so the components container is released at most
 * once.
 */
using System;
using System.Drawing.Design;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using landaRex;

namespace valneVex.Components
{
    public class InfoPropertyGridView : UserControl
    {
        protected int mMaxTextWidth;
        protected int maxWidthContent;
        protected int addWidthContent;
        protected bool isInBuildMode;
        protected int mSmallFactor;

        protected bool mHasBeenDisposed;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// True until the Load handler clears it, so it marks a control that has not loaded yet.
        /// </summary>
        protected bool initializeGrid = true;
        /// <summary>
        /// Stays at 1,1 until ScaleControl records the first non-identity factor.
        /// </summary>
        protected SizeF mCurrentScaleFactor = new SizeF(1.0F, 1.0F);

        public InfoPropertyGridView()
        {
            this.Font = SystemFonts.MessageBoxFont;

            this.InitializeComponent();

            this.Load += new EventHandler(InfoPropertyGridView_Load);
        }

        private void InfoPropertyGridView_Load(object sender, EventArgs e)
        {
            // Resize handling is attached only here, so size changes raised before the control
            // loads do not run AdjustTextColumnWidth.
            this.SizeChanged += new EventHandler(InfoDataGridView_SizeChanged);

            this.initializeGrid = false;

            this.AdjustTextColumnWidth();
        }

        private void InitializePropertyGridView()
        {
            this.mSmallFactor = Globals.StandardControlMarginSize;
            this.mMaxTextWidth = 0;
            this.maxWidthContent = (int)(200F * this.mCurrentScaleFactor.Width);
            this.addWidthContent = (int)(6F * this.mCurrentScaleFactor.Width);
        }

        public int GetColumnsTotalWidth()
        {
            // The base value is a fixed 200. This method is not virtual, so subclasses cannot
            // override it.
            return 200;
        }//end of InfoPropertyGridView:GetColumnsTotalWidth()

        public virtual int GetRowsTotalHeight()
        {
            // The base returns 0. Subclasses may override it to report their row height.
            return 0;
        }//end of InfoPropertyGridView:GetRowsTotalHeight()


        protected virtual void AdjustTextColumnWidth()
        {
        }//end of InfoPropertyGridView:AdjustTextColumnWidth()


        protected virtual void ClearRows()
        {
        }//end of InfoPropertyGridView:ClearRows()

        protected virtual void SaveInfoProperties()
        {
        }//end of InfoPropertyGridView:SaveInfoProperties()


        //--- Record the scaling factor applied to the control ----------------

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);

            // Only the first scaling is recorded. Once the stored factor differs from 1,1, later
            // calls leave it unchanged; a call with exactly 1,1 keeps it open for the next call.
            if (this.mCurrentScaleFactor.Width == 1.0F &&
                this.mCurrentScaleFactor.Height == 1.0F)
            {
                this.mCurrentScaleFactor = new SizeF(
                    this.mCurrentScaleFactor.Width * factor.Width,
                    this.mCurrentScaleFactor.Height * factor.Height);
            }
        }

        public SizeF CurrentScalingFactor
        {
            get
            {
                return this.mCurrentScaleFactor;
            }
        }

        private void InfoDataGridView_SizeChanged(object sender, EventArgs e)
        {
            this.AdjustTextColumnWidth();
        }




        ~InfoPropertyGridView()
        {
            this.Dispose(false);
        }

        public new void Dispose()
        {
            this.Dispose(true);
            // After explicit disposal the finalizer has nothing left to do, so it is suppressed.
            GC.SuppressFinalize(this);
        }

        protected override void Dispose(bool disposing)
        {
            // Stops a second disposal, whether it comes from Dispose or from the finalizer.
            if (this.mHasBeenDisposed == true)
            {
                return;
            }

            // The components container is released only on explicit disposal, not when called from
            // the finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            this.mHasBeenDisposed = true;

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MessageDataGridView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "MessageDataGridView";
            this.ResumeLayout(false);
        }

    }
}
