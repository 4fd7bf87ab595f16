/*
 * Holds a native frame buffer pointer, treats a non-null pointer as valid, and follows the dispose
 * pattern.
 */
namespace Sylenix.Graphics
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;

    public partial class FrameBuffer : IDisposable
    {
        unsafe fmGraphics.iFrameBuffer* mpFrameBuffer = null;

        /// <summary>
        /// Marshals the result as a one-byte boolean.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsValid()
        {
            return null != mpFrameBuffer;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
