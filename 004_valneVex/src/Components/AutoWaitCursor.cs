using System;
using System.Windows.Forms;

namespace valneVex.Components
{
    /// <summary>
    /// Shows a wait cursor on the main window while its thread works through messages without
    /// becoming idle for longer than Delay; the first idle moment shows the window's own cursor
    /// again. Long work that keeps the window updated (progress, DoEvents) thus gets the wait
    /// cursor without asking for it.
    /// </summary>
    public static class AutoWaitCursor
    {
        private class MessageWatch : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                MessageArrived(DateTime.Now);
                return false;
            }
        }

        private static Cursor mCursor = Cursors.WaitCursor;
        private static TimeSpan mDelay = TimeSpan.FromMilliseconds(500);
        private static IntPtr mMainWindowHandle = IntPtr.Zero;
        private static MessageWatch mMessageWatch;
        private static DateTime mBusySince = DateTime.MinValue;
        private static Control mShownOn;
        private static Cursor mSavedCursor;

        /// <summary>
        /// The cursor shown while the window is busy.
        /// </summary>
        public static Cursor Cursor
        {
            get { return mCursor; }
            set { mCursor = value; }
        }

        /// <summary>
        /// How long the window must be busy before the cursor shows.
        /// </summary>
        public static TimeSpan Delay
        {
            get { return mDelay; }
            set { mDelay = value; }
        }

        /// <summary>
        /// The window that gets the cursor.
        /// </summary>
        public static IntPtr MainWindowHandle
        {
            get { return mMainWindowHandle; }
            set { mMainWindowHandle = value; }
        }

        public static bool IsStarted
        {
            get { return mMessageWatch != null; }
        }

        /// <summary>
        /// Starts watching the messages of the calling (window) thread.
        /// </summary>
        public static void Start()
        {
            if (mMessageWatch != null)
                return;
            mMessageWatch = new MessageWatch();
            Application.AddMessageFilter(mMessageWatch);
            Application.Idle += new EventHandler(Application_Idle);
        }

        public static void Stop()
        {
            if (mMessageWatch == null)
                return;
            Application.RemoveMessageFilter(mMessageWatch);
            Application.Idle -= new EventHandler(Application_Idle);
            mMessageWatch = null;
            Application_Idle(null, EventArgs.Empty);
        }

        private static void MessageArrived(DateTime now)
        {
            if (mBusySince == DateTime.MinValue)
            {
                mBusySince = now;
                return;
            }
            if (mShownOn != null || now - mBusySince < mDelay || mCursor == null)
                return;

            Control window = Control.FromHandle(mMainWindowHandle);
            if (window == null || window.IsDisposed)
                return;
            mShownOn = window;
            mSavedCursor = window.Cursor;
            window.Cursor = mCursor;
            Cursor.Current = mCursor;
        }

        private static void Application_Idle(object sender, EventArgs e)
        {
            mBusySince = DateTime.MinValue;
            if (mShownOn == null)
                return;
            if (!mShownOn.IsDisposed)
                mShownOn.Cursor = mSavedCursor;
            mShownOn = null;
            mSavedCursor = null;
            Cursor.Current = Cursors.Default;
        }
    }
}
