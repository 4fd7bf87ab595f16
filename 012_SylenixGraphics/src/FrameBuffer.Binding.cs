/*
 * Frees the native frame buffer through fmUtils.NativeAllocator, whether reached from the
 * finalizer or from Dispose.
 */
namespace Sylenix.Graphics
{
    public partial class FrameBuffer
    {
        ~FrameBuffer()
        {
            Dispose(false);
        }

        protected virtual unsafe void Dispose(bool disposing)
        {
            fmUtils.NativeAllocator.Delete(mpFrameBuffer);
            // Cleared so the freed pointer is not kept.
            mpFrameBuffer = null;
        }
    }
}
