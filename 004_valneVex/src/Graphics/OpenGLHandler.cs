/*
 * Turns the mouse, key, focus and paint events of a GRControl into actions on a ModelScene3d,
 * which OpenGLStarted creates only once the view is ready. Until then, moves, releases, double
 * clicks and the wheel leave the view unchanged. A press records the position and the buttons.
 * Each move rotates, pans or spans a zoom rectangle from the step since the last position. The
 * release uses the recorded buttons and the drag flag to zoom to the window, pick into the shared
 * ObjectSelection or raise StartContextMenu. Changes to what is seen end in Invalidate, and Paint
 * draws the gradient, the optional background image and the zoom rectangle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Color = System.Drawing.Color;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CPF.GRV10;
using Sylenix.Dental;
using valneVex.AppLogic;

namespace valneVex
{
    /// <summary>
    /// Drives the model scene of a 3D view: creates the scene when the view starts, turns mouse
    /// drags into rotating, panning and zooming (by the configured key bindings), picks objects
    /// into the selection, opens the context menu and tracks the zoom window. The scene draws the
    /// model; the handler paints the view's background.
    /// </summary>
    public class OpenGLHandler : IDisposable
    {
        /// <summary>
        /// Which mouse button (and key) performs a view action. Schemes: 0 right button, 1 middle
        /// button, 2 left button with Ctrl, 3 left button with Shift, 4 left button with Alt.
        /// </summary>
        public class MouseKeyBinding
        {
            private int mScheme;

            public MouseKeyBinding(int scheme)
            {
                mScheme = scheme;
            }

            public int Scheme
            {
                get { return mScheme; }
            }

            /// <summary>
            /// Buttons and modifiers are tested with bit masks, so extra pressed buttons or extra
            /// held keys still match; scheme 2 also matches a left press with both Ctrl and Shift
            /// held. An unknown scheme never matches, which turns its action off.
            /// </summary>
            public bool Matches(MouseButtons buttons, Keys modifiers)
            {
                switch (mScheme)
                {
                    case 0: return (buttons & MouseButtons.Right) != 0;
                    case 1: return (buttons & MouseButtons.Middle) != 0;
                    case 2: return (buttons & MouseButtons.Left) != 0 && (modifiers & Keys.Control) != 0;
                    case 3: return (buttons & MouseButtons.Left) != 0 && (modifiers & Keys.Shift) != 0;
                    case 4: return (buttons & MouseButtons.Left) != 0 && (modifiers & Keys.Alt) != 0;
                    default: return false;
                }
            }
        }

        public delegate void SceneReadyEventHandler();
        public event SceneReadyEventHandler SceneReadyEvent;

        public delegate void StartContextMenuHandler(Control control, MouseEventArgs e);
        public event StartContextMenuHandler StartContextMenu;

        /// <summary>
        /// Mouse movement (pixels) below which a press and release count as a click.
        /// </summary>
        private const int ClickTolerance = 3;

        private GRControl mGrControl;
        private DomainModel mModel;
        private ObjectSelection mSelection;
        private KeyboardMouseHandlerStack mKbMHandlerStack;
        private ModelScene3d mScene;
        private ToolTipHandler mToolTipHandler;

        /// <summary>
        /// MouseMove tests rotation before panning, so if both bindings use the same scheme the
        /// view only rotates.
        /// </summary>
        private MouseKeyBinding mRotateMouseKeyBinding = new MouseKeyBinding(0);
        private MouseKeyBinding mPanMouseKeyBinding = new MouseKeyBinding(1);
        /// <summary>
        /// False: wheel forward (positive Delta) zooms in; true reverses the direction.
        /// </summary>
        private bool mMouseWheelForwardZoomOut;

        /// <summary>
        /// The press point serves the click tolerance and the zoom rectangle, and the last point
        /// gives the step of each move. The buttons held at the press are what MouseUp acts on, and
        /// the flag records whether the mouse left the tolerance since the press.
        /// </summary>
        private Point mMouseDownPosition;
        private Point mLastMousePosition;
        private MouseButtons mMouseDownButtons = MouseButtons.None;
        private bool mDragged;
        private bool mZoomWindowMode;
        private Rectangle mZoomWindow = Rectangle.Empty;
        private Size mOffscreenSize = Size.Empty;

        /// <summary>
        /// Corner colors in the order lower left, lower right, upper left, upper right, as
        /// SetBackgroundColors stores them; Paint reads the upper-left and lower-left entries.
        /// </summary>
        private Color[] mBackgroundColors = { Color.Gray, Color.Gray, Color.White, Color.White };
        private Color mSelectedColor = Color.Orange;
        private Color mEditColor = Color.Red;
        private Image mBackgroundImage;
        private double mBackgroundImageTransparency;
        private bool mHasBeenDisposed;

        public OpenGLHandler(GRControl grControl, DomainModel model, ObjectSelection selection, KeyboardMouseHandlerStack kbMHandlerStack)
        {
            mGrControl = grControl;
            mModel = model;
            mSelection = selection;
            mKbMHandlerStack = kbMHandlerStack;
        }

        #region properties
        public GRControl GrControl { get { return mGrControl; } }
        public ModelScene3d Scene { get { return mScene; } }
        public ObjectSelection Selection { get { return mSelection; } }

        public DomainModel Model
        {
            get { return mModel; }
            set
            {
                // Before OpenGLStarted the value is only kept here, and the scene takes it when it
                // is created.
                mModel = value;
                if (mScene != null)
                    mScene.Model = value;
            }
        }

        public ToolTipHandler ToolTipHandler
        {
            get { return mToolTipHandler; }
            set { mToolTipHandler = value; }
        }

        public MouseKeyBinding RotateMouseKeyBinding
        {
            get { return mRotateMouseKeyBinding; }
            set { mRotateMouseKeyBinding = value ?? new MouseKeyBinding(0); }
        }

        public MouseKeyBinding PanMouseKeyBinding
        {
            get { return mPanMouseKeyBinding; }
            set { mPanMouseKeyBinding = value ?? new MouseKeyBinding(1); }
        }

        public bool MouseWheelForwardZoomOut
        {
            get { return mMouseWheelForwardZoomOut; }
            set { mMouseWheelForwardZoomOut = value; }
        }

        public Color SelectedColor { get { return mSelectedColor; } }
        public Color EditColor { get { return mEditColor; } }
        #endregion

        #region start and appearance
        /// <summary>
        /// The view is ready: the scene is created for the model and the selection.
        /// </summary>
        public void OpenGLStarted(GRControl grControl)
        {
            // The scene is built only once, but SceneReadyEvent is raised on every call. The
            // viewport takes the client size of the handler's own control, not of the parameter.
            if (mScene == null)
            {
                mScene = new ModelScene3d();
                mScene.Model = mModel;
                mScene.Selection = mSelection;
                mScene.SetViewportSize(mGrControl.ClientSize.Width, mGrControl.ClientSize.Height);
            }
            if (SceneReadyEvent != null)
                SceneReadyEvent();
        }

        public void SetBackgroundColors(Color lowerLeft, Color lowerRight, Color upperLeft, Color upperRight)
        {
            mBackgroundColors = new Color[] { lowerLeft, lowerRight, upperLeft, upperRight };
            Invalidate();
        }

        public void SetHighlightColors(Color selectedColor, Color editColor)
        {
            mSelectedColor = selectedColor;
            mEditColor = editColor;
            Invalidate();
        }

        /// <summary>
        /// The background image as 32-bit BGRA pixels; sizing and alignment follow the settings
        /// (0 original size, else stretched; alignment 0..8 row by row from the upper left).
        /// </summary>
        public void SetBackgroundImageData(bool useBackgroundImage, double transparency, int sizing, int alignment,
                                           ref byte[] buffer, Int32 width, Int32 height)
        {
            mBackgroundImage = null;
            mBackgroundImageTransparency = transparency;
            // The buffer must hold at least width*height*4 bytes; for example, 100x50 needs 20000.
            // Otherwise, or when the image is switched off, no image is drawn, and sizing and
            // alignment keep their previous values.
            if (useBackgroundImage && buffer != null && width > 0 && height > 0 && buffer.Length >= width * height * 4)
            {
                Bitmap bitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                System.Drawing.Imaging.BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height),
                    System.Drawing.Imaging.ImageLockMode.WriteOnly, bitmap.PixelFormat);
                // Copied row by row because the bitmap's Stride can be wider than width*4 bytes.
                // Each source row starts at row*width*4, and each target row at Scan0 +
                // row*Stride.
                for (int row = 0; row < height; row++)
                    System.Runtime.InteropServices.Marshal.Copy(buffer, row * width * 4, data.Scan0 + row * data.Stride, width * 4);
                bitmap.UnlockBits(data);
                mBackgroundImage = bitmap;
                mBackgroundImageSizing = sizing;
                mBackgroundImageAlignment = alignment;
            }
            Invalidate();
        }

        private int mBackgroundImageSizing;
        private int mBackgroundImageAlignment;

        public void Paint(object sender, PaintEventArgs e)
        {
            Rectangle area = mGrControl.ClientRectangle;
            // A zero-size control gets no painting, since LinearGradientBrush rejects an empty
            // rectangle.
            if (area.Width <= 0 || area.Height <= 0)
                return;

            // The vertical gradient runs from the upper-left color at the top to the lower-left
            // color at the bottom.
            using (LinearGradientBrush brush = new LinearGradientBrush(area, mBackgroundColors[2], mBackgroundColors[0], LinearGradientMode.Vertical))
                e.Graphics.FillRectangle(brush, area);

            if (mBackgroundImage != null)
            {
                Rectangle target = mBackgroundImageSizing == 0 ? AlignedImageRectangle(area) : area;
                System.Drawing.Imaging.ColorMatrix matrix = new System.Drawing.Imaging.ColorMatrix();
                // Matrix33 scales alpha. The transparency is clamped to 0..1 and inverted, so 0.25
                // draws the image at 75% opacity, and any value of 1 or more makes it invisible.
                matrix.Matrix33 = (float)(1.0 - Math.Max(0.0, Math.Min(1.0, mBackgroundImageTransparency)));
                using (System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes())
                {
                    attributes.SetColorMatrix(matrix);
                    e.Graphics.DrawImage(mBackgroundImage, target, 0, 0, mBackgroundImage.Width, mBackgroundImage.Height, GraphicsUnit.Pixel, attributes);
                }
            }

            if (mZoomWindowMode && !mZoomWindow.IsEmpty)
            {
                using (Pen pen = new Pen(mSelectedColor) { DashStyle = DashStyle.Dash })
                    e.Graphics.DrawRectangle(pen, mZoomWindow);
            }
        }

        private Rectangle AlignedImageRectangle(Rectangle area)
        {
            // Alignment 0..8 splits into a column (a % 3) and a row (a / 3), each 0 for start, 1
            // for center and 2 for end. Example: an area 800 wide, an image 200 wide and alignment
            // 5 give column 2, so x = 2*600/2 = 600 (right aligned), and row 1, which centers
            // vertically. An image larger than the area gets a negative offset.
            int column = mBackgroundImageAlignment % 3;
            int row = mBackgroundImageAlignment / 3;
            int x = area.X + column * (area.Width - mBackgroundImage.Width) / 2;
            int y = area.Y + row * (area.Height - mBackgroundImage.Height) / 2;
            return new Rectangle(x, y, mBackgroundImage.Width, mBackgroundImage.Height);
        }

        private void Invalidate()
        {
            // After the control is disposed, changes only update state and nothing is repainted.
            if (mGrControl != null && !mGrControl.IsDisposed)
                mGrControl.Invalidate();
        }

        /// <summary>
        /// Renders at the given size (a screenshot) until Resize is called again.
        /// </summary>
        public void ResizeOffscreen(GRControl grControl, Size size)
        {
            mOffscreenSize = size;
            if (mScene != null)
                mScene.SetViewportSize(size.Width, size.Height);
        }

        public void Resize(object sender, EventArgs e)
        {
            // Clearing the offscreen size ends the screenshot size set by ResizeOffscreen, and the
            // viewport returns to the client size.
            mOffscreenSize = Size.Empty;
            if (mScene != null && mGrControl != null)
                mScene.SetViewportSize(mGrControl.ClientSize.Width, mGrControl.ClientSize.Height);
            Invalidate();
        }
        #endregion

        #region selection
        /// <summary>
        /// Selects what the program chose (a loaded, exchanged or dropped part; null: nothing).
        /// The lock a running command puts on the selection (DisableChanges) holds against the
        /// user's picks, so it is lifted for this change and restored, as SetSelection does.
        /// </summary>
        public void SelectObject(object obj)
        {
            SelectObjects(obj != null ? new List<object> { obj } : null);
        }

        public void SelectObjects(List<object> objects)
        {
            if (mSelection == null)
                return;
            bool disabled = mSelection.DisableChanges;
            mSelection.DisableChanges = false;
            mSelection.Clear();
            // A null list only clears the selection, and null entries are skipped.
            if (objects != null)
            {
                foreach (object obj in objects)
                {
                    if (obj != null)
                        mSelection.Add(obj);
                }
            }
            mSelection.DisableChanges = disabled;
            Invalidate();
        }
        #endregion

        #region mouse and keys
        /// <summary>
        /// True while the mouse state of e rotates the view.
        /// </summary>
        public bool Rotating(MouseEventArgs e)
        {
            // Control.ModifierKeys is the keyboard state at the time of the call, not at the time
            // the event was raised.
            return e != null && mRotateMouseKeyBinding.Matches(e.Button, Control.ModifierKeys);
        }

        public bool Panning(MouseEventArgs e)
        {
            return e != null && mPanMouseKeyBinding.Matches(e.Button, Control.ModifierKeys);
        }

        public void MouseDown(object sender, MouseEventArgs e)
        {
            // Each press resets the drag detection and the base for the move steps, so movement
            // from an earlier press never carries over.
            mMouseDownPosition = e.Location;
            mLastMousePosition = e.Location;
            mMouseDownButtons = e.Button;
            mDragged = false;
            if (mToolTipHandler != null)
                mToolTipHandler.EndToolTip();
            // In zoom window mode, a left press starts the rectangle with zero size at the press
            // point.
            if (mZoomWindowMode && e.Button == MouseButtons.Left)
                mZoomWindow = new Rectangle(e.Location, Size.Empty);
        }

        public void MouseMove(object sender, MouseEventArgs e)
        {
            // The steps are measured from the previous move, so rotation and panning follow the
            // motion step by step. The drag flag instead compares with the press point: after a
            // press at (100,100), a move to (103,100) is still a click, while (104,100) is a drag.
            // Once set, the flag stays until the next press.
            int dx = e.X - mLastMousePosition.X;
            int dy = e.Y - mLastMousePosition.Y;
            mLastMousePosition = e.Location;
            if (Math.Abs(e.X - mMouseDownPosition.X) > ClickTolerance || Math.Abs(e.Y - mMouseDownPosition.Y) > ClickTolerance)
                mDragged = true;

            // Without buttons, a move only feeds the tool tip. This runs before the scene check,
            // so tool tips work even before the scene exists.
            if (e.Button == MouseButtons.None)
            {
                if (mToolTipHandler != null)
                    mToolTipHandler.TriggerToolTipEvent(this);
                return;
            }
            if (mScene == null)
                return;

            // The rectangle is rebuilt from the press point and the current point with min and
            // max, so dragging up or left still gives a positive width and height. In zoom window
            // mode, a left drag spans the rectangle instead of rotating or panning.
            if (mZoomWindowMode && e.Button == MouseButtons.Left)
            {
                mZoomWindow = Rectangle.FromLTRB(Math.Min(mMouseDownPosition.X, e.X), Math.Min(mMouseDownPosition.Y, e.Y),
                                                 Math.Max(mMouseDownPosition.X, e.X), Math.Max(mMouseDownPosition.Y, e.Y));
                Invalidate();
            }
            else if (Rotating(e))
            {
                mScene.Rotate(dx, dy);
                Invalidate();
            }
            else if (Panning(e))
            {
                mScene.Pan(dx, dy);
                Invalidate();
            }
        }

        public void MouseUp(object sender, MouseEventArgs e)
        {
            // The buttons come from the press, and they are reset first so that the early returns
            // below leave no stale value.
            MouseButtons buttons = mMouseDownButtons;
            mMouseDownButtons = MouseButtons.None;
            if (mScene == null)
                return;

            if (mZoomWindowMode && buttons == MouseButtons.Left)
            {
                // A rectangle 3 pixels or less in either direction counts as a click and is not
                // zoomed to, but it is cleared either way.
                if (mZoomWindow.Width > ClickTolerance && mZoomWindow.Height > ClickTolerance)
                    mScene.ZoomWindow(mZoomWindow);
                mZoomWindow = Rectangle.Empty;
                Invalidate();
                return;
            }
            // After a drag no pick or menu follows, so releasing the right button after rotating
            // does not open the context menu.
            if (mDragged)
                return;

            // && binds tighter than ||, so a left click picks with no modifier or with Ctrl alone;
            // a left click with Shift, Alt or Ctrl+Shift does nothing here.
            if (buttons == MouseButtons.Left && Control.ModifierKeys == Keys.None || buttons == MouseButtons.Left && Control.ModifierKeys == Keys.Control)
                PickAt(e.Location, Control.ModifierKeys == Keys.Control);
            else if (buttons == MouseButtons.Right && StartContextMenu != null)
                StartContextMenu(mGrControl, e);
        }

        /// <summary>
        /// Selects the object at the point; with add, the object's selection is toggled.
        /// </summary>
        private void PickAt(Point point, bool add)
        {
            // While the selection is locked, clicks change nothing.
            if (mSelection == null || mSelection.DisableChanges)
                return;
            object picked = mScene.Pick(point.X, point.Y);
            // Without Ctrl the selection is cleared first, so a click on empty space deselects
            // everything; with Ctrl, a click on empty space keeps the selection.
            if (!add)
                mSelection.Clear();
            if (picked != null)
            {
                if (add && mSelection.IsSelected(picked))
                    mSelection.Remove(picked);
                else
                    mSelection.Add(picked);
            }
            Invalidate();
        }

        public void MouseDblClick(object sender, MouseEventArgs e)
        {
            // Only a middle-button double click acts, through the scene's ZoomAll.
            if (mScene != null && e.Button == MouseButtons.Middle)
            {
                mScene.ZoomAll();
                Invalidate();
            }
        }

        public void MouseWheel(object sender, MouseEventArgs e)
        {
            if (mScene == null || e.Delta == 0)
                return;
            // Example with the flag off: Delta 120 gives (true == false) = false, so the view
            // zooms in by 1.2, and Delta -120 zooms by 1/1.2. Every event uses the same factor
            // whatever the size of Delta, and the cursor position is passed along.
            bool zoomOut = (e.Delta > 0) == mMouseWheelForwardZoomOut;
            mScene.Zoom(zoomOut ? 1.0 / 1.2 : 1.2, e.X, e.Y);
            Invalidate();
        }

        public void KeyDown(object sender, KeyEventArgs e)
        {
            // Escape drops the rectangle being spanned but leaves zoom window mode on; only
            // ZoomWindowMode_End turns it off.
            if (e.KeyCode == Keys.Escape && mZoomWindowMode)
            {
                mZoomWindow = Rectangle.Empty;
                Invalidate();
            }
        }

        public void KeyUp(object sender, KeyEventArgs e)
        {
        }

        public void GotFocus(object sender, EventArgs e)
        {
        }

        public void LostFocus(object sender, EventArgs e)
        {
            if (mToolTipHandler != null)
                mToolTipHandler.EndToolTip();
        }

        public void MouseEnter(object sender, EventArgs e)
        {
            if (mToolTipHandler != null)
                mToolTipHandler.ToolTipEnabled = true;
        }

        public void MouseLeave(object sender, EventArgs e)
        {
            if (mToolTipHandler != null)
                mToolTipHandler.MouseLeave();
        }

        /// <summary>
        /// While on, a left drag spans the window the view zooms to.
        /// </summary>
        public void ZoomWindowMode_Begin(GRControl grControl)
        {
            // The cursor is set on the control that is passed in, which can differ from the
            // handler's own control.
            mZoomWindowMode = true;
            mZoomWindow = Rectangle.Empty;
            if (grControl != null)
                grControl.Cursor = Cursors.Cross;
        }

        public void ZoomWindowMode_End(GRControl grControl)
        {
            mZoomWindowMode = false;
            mZoomWindow = Rectangle.Empty;
            if (grControl != null)
                grControl.Cursor = Cursors.Default;
            Invalidate();
        }
        #endregion

        #region end
        /// <summary>
        /// The application closes: the tool tip is ended and the scene let go.
        /// </summary>
        public void OnAppClosing()
        {
            if (mToolTipHandler != null)
                mToolTipHandler.EndToolTip();
            // The scene's model is cleared here, but the scene itself remains until Dispose.
            if (mScene != null)
                mScene.Model = null;
        }

        public void Dispose()
        {
            // The flag makes repeated calls do nothing. The events are cleared so that this
            // handler no longer holds its subscribers.
            if (mHasBeenDisposed)
                return;
            mHasBeenDisposed = true;
            SceneReadyEvent = null;
            StartContextMenu = null;
            if (mScene != null)
            {
                mScene.Dispose();
                mScene = null;
            }
            if (mBackgroundImage != null)
            {
                mBackgroundImage.Dispose();
                mBackgroundImage = null;
            }
        }
        #endregion
    }
}
