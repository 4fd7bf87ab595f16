using System.Collections.Generic;
using System.Windows.Forms;

namespace valneVex.Toolbars
{
    /// <summary>
    /// A status strip with an information label that shows the top of a stack of texts: a command
    /// puts its text on the stack while it runs and takes it off when it ends, so the text of the
    /// command below shows again.
    /// </summary>
    public abstract class InformationStrip : ContainerControl
    {
        protected StatusStrip mStatusStrip;
        protected ToolStripStatusLabel mToolStripInformation;
        protected bool mHasBeenDisposed;

        private List<string> mInformationStack = new List<string>();

        protected InformationStrip()
        {
            mStatusStrip = new StatusStrip();
            mStatusStrip.SizingGrip = false;
            mToolStripInformation = new ToolStripStatusLabel();
            mToolStripInformation.Spring = true;
            mToolStripInformation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        }

        public StatusStrip StatusStrip
        {
            get { return mStatusStrip; }
        }

        public ToolStripStatusLabel InformationLabel
        {
            get { return mToolStripInformation; }
        }

        /// <summary>
        /// Puts the text on the stack and shows it; returns the mark to take it off again.
        /// </summary>
        public int InsertInformationText(string text, bool updateImmediately)
        {
            int mark = mInformationStack.Count;
            mInformationStack.Add(text ?? string.Empty);
            ShowText(text, updateImmediately);
            return mark;
        }

        /// <summary>
        /// Shows the text without putting it on the stack.
        /// </summary>
        public void InsertInformationText_NoStack(string text)
        {
            ShowText(text, true);
        }

        /// <summary>
        /// Takes the text of the mark, and all put on the stack after it, off the stack.
        /// </summary>
        public void RemoveLastInformationText(int markInfoStack, bool updateImmediately)
        {
            if (markInfoStack < 0 || markInfoStack >= mInformationStack.Count)
                return;
            mInformationStack.RemoveRange(markInfoStack, mInformationStack.Count - markInfoStack);
            ShowText(TopText, updateImmediately);
        }

        public void RemoveLastInformationText()
        {
            if (mInformationStack.Count > 0)
                RemoveLastInformationText(mInformationStack.Count - 1, true);
        }

        /// <summary>
        /// Shows the top of the stack again.
        /// </summary>
        public void UpdateInformation()
        {
            ShowText(TopText, true);
        }

        private string TopText
        {
            get { return mInformationStack.Count > 0 ? mInformationStack[mInformationStack.Count - 1] : string.Empty; }
        }

        private void ShowText(string text, bool updateImmediately)
        {
            mToolStripInformation.Text = text ?? string.Empty;
            mToolStripInformation.ToolTipText = mToolStripInformation.Text;
            if (updateImmediately && mStatusStrip.IsHandleCreated)
                mStatusStrip.Refresh();
        }

        /// <summary>
        /// The strip takes the given width.
        /// </summary>
        public virtual void OnResize(int width)
        {
            if (width > 0)
                mStatusStrip.Width = width;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !mHasBeenDisposed)
            {
                mStatusStrip.Dispose();
                mHasBeenDisposed = true;
            }
            base.Dispose(disposing);
        }
    }
}
