/*
 * Shows a delayed information tooltip over one GRControl and hides it again. Callers report mouse
 * activity through TriggerToolTipEvent, which hides any visible tooltip and restarts a 650 ms
 * timer. When the timer ticks with no further trigger, the "toolTip_ShowInformation" setting and
 * the current command decide whether CreateToolTip runs, with the cursor in client coordinates.
 * CreateToolTip does nothing in this class, and ShowToolTip displays a ToolTipInfo just below its
 * position. All state is static, so every handler instance shares one control, timer, tooltip and
 * shown flag.
 */
using System.Drawing;
using System.Windows.Forms;
using System;

using valneVex.Commands;

using Sylenix.Dental;

using CPF.GRV10;
using CPF.GRV10.Shapes;

namespace valneVex.AppLogic
{
    #region public class ToolTipHandler

    public class ToolTipHandler
    {
        #region Public properties

		protected static object mObjAtCursorPos = null;
		/// <summary>
		/// Each constructor recreates this, so a new handler replaces the timer and control used by
		/// every instance.
		/// </summary>
		protected static Timer mTimerDelay = null;
        protected static ToolTip mToolTipInfo = null;
        protected static GRControl mGrControl;
        private static bool mIsToolTipCurrentlyShown = false;
        /// <summary>
        /// Once false, triggers are ignored until the property is set to true again.
        /// </summary>
        private static bool mToolTipEnabled = true;

        /// <summary>
        /// Last tooltip location in control client coordinates, stored as a Size that holds the x
        /// and y values.
        /// </summary>
        protected static Size mLastPopupPosition;
        public Size LastPopupPosition { get { return mLastPopupPosition; } }

        public ToolTip ToolTipInfo { get { return mToolTipInfo; } }

        public bool IsToolTipCurrentlyShown { get { return mIsToolTipCurrentlyShown; } }

        public bool ToolTipEnabled
        {
            get { return mToolTipEnabled; }
            set
            {
                mToolTipEnabled = value;
                if (value == false)
                    EndToolTip();
            }
        }
        #endregion


        #region Constructors
        public ToolTipHandler(GRControl grControl)
        {
            mGrControl = grControl;
            mTimerDelay = new Timer();
            // Delay in milliseconds. A Windows Forms timer ticks on the UI thread, which
            // ShowToolTip requires.
            mTimerDelay.Interval = 650;
            mTimerDelay.Tick += new EventHandler(TimerDelay_Tick);
        }

        #endregion

        #region Public methods

        public void TriggerToolTipEvent(object sender)
        {
            // Stopping and then restarting the timer makes it a debounce: triggers that come
            // within 650 ms of each other keep postponing the tooltip.
            mTimerDelay.Stop();

            if (ToolTipEnabled)
            {
                if (IsToolTipCurrentlyShown)
                    EndToolTip();

                mTimerDelay.Start();						// shows the info with a delay
            }

        }

        private void TimerDelay_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first, so each trigger produces at most one tick.
            mTimerDelay.Stop();
            // The setting must exist and be true; a missing value suppresses the tooltip.
            if (((Sylenix.Dental.Properties)AppGlobals.Instance()).GetValue("toolTip_ShowInformation") != null && (bool)((Sylenix.Dental.Properties)AppGlobals.Instance()).GetValue("toolTip_ShowInformation"))
            {
                bool showInfo = true;
                // A running command can suppress the tooltip through ShowObjectToolTipInformation;
                // with no current command it is allowed.
                if (CommandHandler.GetInstance() != null && CommandHandler.GetInstance().CurrentCommand != null)
                {
                    showInfo = CommandHandler.GetInstance().CurrentCommand.ShowObjectToolTipInformation;
                }
                if (showInfo == true)
                {
                    CreateToolTip(mGrControl.PointToClient(Cursor.Position));
                }
            }
        }

        /// <summary>
        /// The base does nothing, so no tooltip appears unless a subclass overrides this.
        /// </summary>
        public virtual void CreateToolTip(Point pt) { }

        public void MouseLeave()
        {
            if (mGrControl != null)
            {
                Rectangle clientRectangle = mGrControl.RectangleToScreen(mGrControl.ClientRectangle);
                // Tooltips are disabled only when the cursor is really outside the control's
                // screen rectangle.
                if (!clientRectangle.Contains(Cursor.Position))
                {
                    ToolTipEnabled = false;
                }
            }
        }

        public void EndToolTip()
        {
            try
            {
                if (mToolTipInfo != null && mGrControl != null)
                {
                    mToolTipInfo.RemoveAll();
                    mToolTipInfo.Hide(mGrControl);
                }
                StopToolTipTimer();
            }
            finally
            {
                // The finally block clears the flag even if Hide throws.
                mIsToolTipCurrentlyShown = false;
            }
        }

        private void StopToolTipTimer()
        {
            if (mTimerDelay != null)
                mTimerDelay.Stop();
        }

        // to be called only on the UI thread !
        protected void ShowToolTip(ToolTipInfo tTipInfo)
        {
            try
            {
            StopToolTipTimer();
            if (tTipInfo == null || mGrControl == null)
                return;
            // The single ToolTip is reused, with its earlier text cleared and hidden, and it is
            // created only on the first call.
            if (mToolTipInfo != null)
            {
                mToolTipInfo.RemoveAll();
                mToolTipInfo.Hide(mGrControl);
            }

            if (mToolTipInfo == null)
            {
                mToolTipInfo = new ToolTip();
                mToolTipInfo.UseAnimation = false;
                mToolTipInfo.UseFading = true;
                mToolTipInfo.ShowAlways = true;
                mToolTipInfo.Active = true;
                mToolTipInfo.AutomaticDelay = 0;
            }
            
            mToolTipInfo.ToolTipTitle = tTipInfo.Title;
            mToolTipInfo.ToolTipIcon = tTipInfo.Icon;

            int xMouseCursor, yMouseCursor;
            Point ptCursor = tTipInfo.Position;

            xMouseCursor = ptCursor.X;

            // e.g. Position.Y 100 with a 32-pixel cursor gives 100 + 16 + 2 = 118.
            yMouseCursor = ptCursor.Y + Cursor.Current.Size.Height / 2 + 2;   // Show tooltip 2px below centre of cursor!

            mLastPopupPosition = new Size(xMouseCursor, yMouseCursor);          // we store this for use with the context menus!

            // The tooltip hides itself automatically after 5000 ms.
            mToolTipInfo.Show(tTipInfo.Text, mGrControl, xMouseCursor, yMouseCursor, 5000);	// automatic hide delay
            }
            finally
            {
                mIsToolTipCurrentlyShown = true;
            }
        }

        #endregion //Public methods
    }

    #endregion //public class ToolTipHandler

    #region public class ToolTipInfo

    /// <summary>
    /// Data handed to ShowToolTip. Position is in mGrControl client coordinates, because it is
    /// passed straight to ToolTip.Show with that control. The parameterless constructor gives an
    /// empty title and text, no icon and position (0,0).
    /// </summary>
    public class ToolTipInfo
    {
        #region Variables

        private string mTitle;
        private string mText;
        private ToolTipIcon mIcon;
        private Point mPosition;

        #endregion CLASS VARIABLES

        #region Constructors

        public ToolTipInfo()
        {
            Title = string.Empty;
            Text = string.Empty;
            Icon = ToolTipIcon.None;
            Position = new Point(0, 0);
        }

        public ToolTipInfo(string title, string text, ToolTipIcon icon, Point pos)
        {
            Title = title;
            Text = text;
            Icon = icon;
            Position = pos;
        }

        #endregion Constructors

        #region Public properties

        public string Title
        {
            get { return mTitle; }
            set { mTitle = value; }
        }

        public string Text
        {
            get { return mText; }
            set { mText = value; }
        }

        public ToolTipIcon Icon
        {
            get { return mIcon; }
            set { mIcon = value; }
        }

        public Point Position
        {
            get { return mPosition; }
            set { mPosition = value; }
        }

        #endregion
    }

    #endregion //public class ToolTipInfo
}
