using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace valneVex.Components {

    /// <summary>
    /// Draws on the screen DC, clipped to a window's visible region. Coordinates are relative to
    /// the window's outer top-left corner, including its borders. Native handles are held until
    /// ClearGraphics or Dispose() runs.
    /// </summary>
    public class CustomWindowDrawGraphics: IDisposable {

        [StructLayout(LayoutKind.Sequential)]
            private class WindowRectangle {
               public int left;
               public int top;
               public int right;
               public int bottom;
        }

        private System.Drawing.Graphics mGraphics;
        private IntPtr mWindowHandle;
        private IntPtr mWindowVisibleRegionHandle;
        private IntPtr mScreenDC;
        private WindowRectangle mWindowRectangle; 
        private bool mHasBeenDisposed;

        [DllImport("user32")]
        static extern int GetWindowRect(IntPtr hwnd, [Out] WindowRectangle lpRect);
        [DllImport("user32")]
        static extern IntPtr GetWindowDC(IntPtr hwnd);
        [DllImport("user32")]
        static extern IntPtr GetDC(IntPtr hwnd);
        [DllImport("user32")]
        static extern IntPtr ReleaseDC(IntPtr hwnd, IntPtr hdc);
        [DllImport("gdi32")]
        static extern int GetRandomRgn(IntPtr hdc, IntPtr hrgn, int iNum);
        [DllImport("gdi32")]
        static extern IntPtr CreateRectRgn(int X1, int Y1, int X2, int Y2);
        [DllImport("gdi32")]
        static extern int DeleteObject(IntPtr hObject);
        [DllImport("gdi32")]
        static extern int SelectClipRgn(IntPtr hdc, IntPtr hRgn);
        [DllImport("gdi32")]
        public static extern int SetWindowOrgEx(IntPtr hdc, int nX, int nY, IntPtr lpPoint);

        /// <summary>
        /// Created lazily on first access and reused afterwards. Coordinates keep reflecting the
        /// window position captured at that point until CreateGraphics is called again.
        /// </summary>
        public System.Drawing.Graphics Graphics { get {
            if (mGraphics == null) {
                CreateGraphics();
            }
            return mGraphics;
        }}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="windowToDrawOn">The window which graphics you want to use.</param>
        public CustomWindowDrawGraphics(IWin32Window windowToDrawOn) {
            mWindowHandle = windowToDrawOn.Handle;
        }

        public void CreateGraphics() {
            if (mGraphics != null) {
                // Releases the previous Graphics, region and DC first, so repeated calls do not
                // keep stale handles.
                ClearGraphics();
            }

            // Get the screen DC, not the window DC which would be limited to the size of the window
            // this way we can also draw outside of the windows borders
            mScreenDC = GetDC(IntPtr.Zero);

            // The visible region of the window, this makes it only possible to draw on the elements we are supposed to draw on
            mWindowVisibleRegionHandle = GetVisibleRegion(mWindowHandle);

            // Set graphics clipping to the window visible region
            SelectClipRgn(mScreenDC, mWindowVisibleRegionHandle);

            // Get the rectangle of the window in screen coordinated, it includes the borders if any.
            mWindowRectangle = new WindowRectangle();
            // The rectangle is captured only here. DrawTextBox uses it for the right and lower
            // alignments, so a moved or resized window needs a fresh CreateGraphics.
            GetWindowRect(mWindowHandle, mWindowRectangle);
            
            // Shift the screen DC coordinate origin to the window origin, this makes it easier to calculate drawing coordinates after this call
            SetWindowOrgEx(mScreenDC, -mWindowRectangle.left, -mWindowRectangle.top, IntPtr.Zero);

            // Create a graphics object from the screen DC
            mGraphics = System.Drawing.Graphics.FromHdc(mScreenDC);
        }

        public void ClearGraphics() {
            if (mGraphics != null) {
                // The Graphics is disposed before the DC it was made from is released.
                mGraphics.Dispose();
                mGraphics = null;
            }
            if (mWindowVisibleRegionHandle != IntPtr.Zero) {
                DeleteObject(mWindowVisibleRegionHandle);
                mWindowVisibleRegionHandle = IntPtr.Zero;
            }
            if (mScreenDC != IntPtr.Zero) {
                // Released with the zero handle to match GetDC(IntPtr.Zero).
                ReleaseDC(IntPtr.Zero, mScreenDC); 
                mScreenDC = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Gets visible area of the window, omitting parts belonging to child windows (that means only the parts of this window which are really visible)
        /// </summary>
        private IntPtr GetVisibleRegion(IntPtr windowHandle) {
            // Starts as an empty region that GetRandomRgn fills. The caller owns it, and
            // ClearGraphics deletes it.
            IntPtr region = CreateRectRgn(0, 0, 0, 0);
            IntPtr dc = GetWindowDC(windowHandle);
            GetRandomRgn(dc, region, 4);
            // Only the region is kept, so the window DC is released straight away.
            ReleaseDC(windowHandle, dc);
            return region;
        }

        /// <summary>
        /// Enumerator defining to which corner the distance is to measure.
        /// </summary>
        public enum AlignMode {UpperLeft, UpperRight, LowerLeft, LowerRight}

        /// <summary>
        /// Gets the size of a text box to be drawn on the window.
        /// Note: Creates the Graphics instance on the window drawing device if not yet done.
        /// </summary>
        /// <param name="textLines">Lines of the text box.</param>
        /// <param name="textLineDistance">Line distance.</param>
        /// <param name="font">TextFont</param>
        /// <returns>Size of the text box.</returns>
        public Size GetTextBoxSize(List<string> textLines, int textLineDistance, Font font) {
            SizeF textBoxSizeF = new SizeF(0,0);

            if (mGraphics == null) {
                CreateGraphics();
            }

            SizeF textLineSizeF;
            foreach (string textLine in textLines){
                textLineSizeF = mGraphics.MeasureString(textLine, font);
                if (textBoxSizeF.Width == 0 && textBoxSizeF.Height == 0) {
                    // First test result of the text line.
                    textBoxSizeF.Width = textLineSizeF.Width;
                    textBoxSizeF.Height = textLineSizeF.Height;
                }
                else {
                    // Second or more test result of the text line. Compare the size with the larger text line.
                    if (textLineSizeF.Width > textBoxSizeF.Width) {
                        textBoxSizeF.Width = textLineSizeF.Width;
                    }
                    textBoxSizeF.Height = textBoxSizeF.Height + textLineSizeF.Height;
                }
            }
            // Spacing is added only between lines: three 15 pixel lines with distance 2 give 45 +
            // 4 = 49. An empty list yields width 0 and a height of minus textLineDistance.
            textBoxSizeF.Height = textBoxSizeF.Height + ((textLines.Count - 1) * textLineDistance);

            // Round and get the text box size.
            return new Size((int)Math.Round(textBoxSizeF.Width), (int)Math.Round(textBoxSizeF.Height));
        }

        /// <summary>
        /// Draws a text box on the window.
        /// </summary>
        /// <param name="textLines">Lines of the text box.</param>
        /// <param name="textBoxSize">Size of the text box.</param>
        /// <param name="textBoxWindowDistance">Distance between the corner of the window and the text box.</param>
        /// <param name="textLineDistance">Distance between the text lines.</param>
        /// <param name="alignMode">Corner where the text box is to draw to.</param>
        /// <param name="font">Text font.</param>
        /// <param name="brush">Text brush.</param>
        public void DrawTextBox(List<string> textLines, Size textBoxSize, Size textBoxWindowDistance, int textLineDistance,
                                AlignMode alignMode, Font font, Brush brush) {
            int textBoxXPos;
            int textBoxYPos;
            if (mGraphics == null) {
                CreateGraphics();
            }
            if (alignMode == AlignMode.UpperLeft) {
                textBoxXPos = textBoxWindowDistance.Width;
                textBoxYPos = textBoxWindowDistance.Height;
            }
            else if (alignMode == AlignMode.UpperRight) {
                // Window width minus box width minus margin, e.g. 800 - 120 - 10 = 670.
                textBoxXPos = mWindowRectangle.right - mWindowRectangle.left - textBoxSize.Width - textBoxWindowDistance.Width;
                textBoxYPos = textBoxWindowDistance.Height;
            }
            else if (alignMode == AlignMode.LowerLeft) {
                textBoxXPos = textBoxWindowDistance.Width;
                textBoxYPos = mWindowRectangle.bottom - mWindowRectangle.top - textBoxSize.Height - textBoxWindowDistance.Height;
            }
            else {
                textBoxXPos = mWindowRectangle.right - mWindowRectangle.left - textBoxSize.Width - textBoxWindowDistance.Width;
                textBoxYPos = mWindowRectangle.bottom - mWindowRectangle.top - textBoxSize.Height - textBoxWindowDistance.Height;
            }
            // Every line is advanced by the rounded height of one sample string, not by its own
            // measured height.
            int fontHeightInt = (int)Math.Round(mGraphics.MeasureString("testTEST", font).Height);
            for (int i = 0; i < textLines.Count; i++) {
                mGraphics.DrawString(textLines[i], font, brush, textBoxXPos,
                                        textBoxYPos + (i*fontHeightInt) + (i*textLineDistance));
            }
        }

        #region IDisposable Members

        ~CustomWindowDrawGraphics(){
            Dispose(false);
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) {
            // Repeated calls do nothing. Only the disposing path releases the handles; the
            // finalizer path touches none.
            if (mHasBeenDisposed) { return; }
            if (disposing) {
                ClearGraphics();
            }
            mHasBeenDisposed = true;
        }
        #endregion
    }
}
