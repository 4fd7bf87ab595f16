/*
 * Builds the bottom status strip on top of InformationStrip. The constructor fills the inherited
 * StatusStrip with the status label, its progress bar, a spacer, the inherited information label
 * and the view-vector label, in that order. UseInformationProgressBar puts a 0–100 progress bar
 * and a cancel button right after the information label while background work runs, and takes them
 * out again. A click on that cancel button is passed on to the static
 * InformationCancelButtonHandler event.
 */
using System;
using System.Windows.Forms;
using valneVex.AppLogic;
using valneVex.Components;

namespace valneVex.Toolbars
{
    /// <summary>
    /// The status strip at the bottom of the main form: status label and progress bar, the
    /// information text (with its own progress bar and cancel button while background work runs)
    /// and the view vector.
    /// </summary>
    public class InterfaceBaseStatusStrip : InformationStrip
    {
        public delegate void InformationCancelButton();
        /// <summary>
        /// Raised by the cancel button beside the information progress bar.
        /// </summary>
        public static event InformationCancelButton InformationCancelButtonHandler;

        protected ToolStripStatusLabel mToolStripStatusLabel;
        protected IllusionToolStripProgressBar mToolStripProgressBar;
        protected ToolStripStatusLabel mLabelEmptySpace;
        protected ToolStripStatusLabel mToolStripViewVector;
        protected ToolStripProgressBar mInformationProgressBar;
        protected ToolStripButton mInformationCancelButton;

        /// <summary>
        /// Holds the last value given to UseInformationProgressBar.
        /// </summary>
        private bool mUseInformationProgressBar;

        public InterfaceBaseStatusStrip() : base()
        {
            mToolStripStatusLabel = new ToolStripStatusLabel(MultiLanguageUtil.TranslateStringID("General_Status", "Status"));
            mToolStripProgressBar = new IllusionToolStripProgressBar();
            mLabelEmptySpace = new ToolStripStatusLabel();
            mLabelEmptySpace.Width = 10;
            mToolStripViewVector = new ToolStripStatusLabel();
            mInformationProgressBar = new ToolStripProgressBar();
            mInformationProgressBar.Minimum = 0;
            mInformationProgressBar.Maximum = 100;
            mInformationCancelButton = new ToolStripButton(MultiLanguageUtil.TranslateStringID("General_Cancel", "Cancel"));
            mInformationCancelButton.Click += new EventHandler(InformationCancelButton_Click);

            mStatusStrip.Items.Add(mToolStripStatusLabel);
            mStatusStrip.Items.Add(mToolStripProgressBar);
            mStatusStrip.Items.Add(mLabelEmptySpace);
            // The information label's place here is where UseInformationProgressBar later inserts
            // the progress bar and cancel button.
            mStatusStrip.Items.Add(mToolStripInformation);
            mStatusStrip.Items.Add(mToolStripViewVector);
        }

        public ToolStripStatusLabel StatusLabel
        {
            get { return mToolStripStatusLabel; }
        }

        public IllusionToolStripProgressBar ProgressBar
        {
            get { return mToolStripProgressBar; }
        }

        public ToolStripStatusLabel InformationViewVector
        {
            get { return mToolStripViewVector; }
        }

        /// <summary>
        /// Shows a progress bar and a cancel button behind the information text.
        /// </summary>
        public bool UseInformationProgressBar
        {
            get { return mUseInformationProgressBar; }
            set
            {
                mUseInformationProgressBar = value;
                if (value)
                {
                    // Each time the bar is switched on, it starts empty again.
                    mInformationProgressBar.Value = 0;
                    // The cancel button goes in first and the bar second at the same index, which
                    // pushes the button one place right. For example, with the information label
                    // at 3, the button goes to 4, then the bar goes to 4 and the button moves to
                    // 5.
                    int index = mStatusStrip.Items.IndexOf(mToolStripInformation) + 1;
                    mStatusStrip.Items.Insert(index, mInformationCancelButton);
                    mStatusStrip.Items.Insert(index, mInformationProgressBar);
                }
                else
                {
                    mStatusStrip.Items.Remove(mInformationProgressBar);
                    mStatusStrip.Items.Remove(mInformationCancelButton);
                }
            }
        }

        public int InformationProgressBarValue
        {
            get { return mInformationProgressBar.Value; }
            // Clamps into Minimum..Maximum (0..100), so 150 becomes 100 and -5 becomes 0.
            // ToolStripProgressBar would otherwise throw ArgumentOutOfRangeException.
            set { mInformationProgressBar.Value = Math.Max(mInformationProgressBar.Minimum, Math.Min(mInformationProgressBar.Maximum, value)); }
        }

        private void InformationCancelButton_Click(object sender, EventArgs e)
        {
            // With no subscriber, the click does nothing.
            if (InformationCancelButtonHandler != null)
                InformationCancelButtonHandler();
        }
    }
}
