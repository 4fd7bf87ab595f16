// Plain stand-in for the CPF.GRV10 OpenGL view control (not served by NuGet). The renderer is not
// rebuilt: the control creates no OpenGL context, paints its background and raises its events
// (OpenGLStarted once, on the first paint or when triggered; Paint for the program's own drawing).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CPF.GRV10
{
    public class GRControl : UserControl
    {
        public delegate void DelegateOpenGLStarted(GRControl grControl);

        /// <summary>Raised once, when the view is ready to draw.</summary>
        public event DelegateOpenGLStarted OpenGLStarted;

        readonly GR mGR = new GR();
        bool mStarted;

        public GRControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = SystemColors.ControlDark;
        }

        /// <summary>The samples per pixel asked of the (absent) frame buffer.</summary>
        public int MultisamplingValue { get; set; }

        /// <summary>Rebuilds the frame buffer with MultisamplingValue: here a repaint.</summary>
        public void RefreshFBOWithMultiSampling()
        {
            Invalidate();
        }

        /// <summary>Starts the view now rather than on its first paint.</summary>
        public void TriggerSupportInitializeOpenGL()
        {
            Start();
        }

        /// <summary>Starts the view hosted by another window (used when no view is shown).</summary>
        public void ExternalInitializeGraphics(IntPtr hostWindow)
        {
            Start();
        }

        /// <summary>Paints the view at once.</summary>
        public void TriggerOnPaint()
        {
            Refresh();
        }

        /// <summary>The device context of the view; none without OpenGL.</summary>
        public IntPtr GetHDC()
        {
            return IntPtr.Zero;
        }

        /// <summary>The OpenGL rendering context of the view; none here.</summary>
        public IntPtr GetHGLRC()
        {
            return IntPtr.Zero;
        }

        public GR GetGR()
        {
            return mGR;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Start();
            base.OnPaint(e);
        }

        void Start()
        {
            if (mStarted)
                return;
            mStarted = true;
            DelegateOpenGLStarted handler = OpenGLStarted;
            if (handler != null)
                handler(this);
        }
    }

    /// <summary>The OpenGL calls of the view; without OpenGL no context can be made current.</summary>
    public class GR
    {
        public bool wglMakeCurrent(IntPtr hdc, IntPtr hglrc)
        {
            return false;
        }
    }

    /// <summary>An off-screen frame buffer of the given size for the view; holds nothing without OpenGL.</summary>
    public class GRFrameBufferObject : IDisposable
    {
        public GRFrameBufferObject(GRControl grControl, GR gr, Size size)
        {
        }

        public void Dispose()
        {
        }
    }
}

// Namespaces that the program imports from the library without naming any of their types.
namespace CPF.GRV10.Shapes
{
    internal static class NamespaceMarker { }
}

namespace GRV10
{
    internal static class NamespaceMarker { }
}
