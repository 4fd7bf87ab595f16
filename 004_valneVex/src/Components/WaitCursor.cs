using System;
using System.Windows.Forms;

namespace valneVex.Components
{
    /// <summary>
    /// Shows the wait cursor until the object returned by Show is disposed; nested uses keep it
    /// until the outermost one ends.
    /// </summary>
    public sealed class WaitCursor : IDisposable
    {
        private static int mCount;
        private bool mDisposed;

        private WaitCursor()
        {
        }

        public static WaitCursor Show()
        {
            mCount++;
            Application.UseWaitCursor = true;
            Cursor.Current = Cursors.WaitCursor;
            return new WaitCursor();
        }

        public void Dispose()
        {
            if (mDisposed)
                return;
            mDisposed = true;
            mCount--;
            if (mCount <= 0)
            {
                mCount = 0;
                Application.UseWaitCursor = false;
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
