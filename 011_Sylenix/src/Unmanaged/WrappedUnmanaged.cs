using System;
using fmUtils;

namespace Sylenix.Utils
{
    /// <summary>
    /// Base of the wrappers of native objects. A wrapper holds the handle of its native object:
    /// the touchable objects give their touch-object ID, to which the wrappers add
    /// kPtrOffsetTouchableObj (in Int32, as the engine's 32-bit addresses were computed), and
    /// the sum is resolved through the engine's handle table (fmUtils.HandleTable), so the
    /// arithmetic holds in a 64-bit process. The wrapper keeps its native object alive until it
    /// is disposed.
    /// </summary>
    public class WrappedUnmanaged : IDisposable
    {
        public const Int32 kPtrOffsetTouchableObj = HandleTable.kTouchIdOffset;

        private long mHandle;

        protected WrappedUnmanaged()
        {
        }

        ~WrappedUnmanaged()
        {
            Dispose(false);
        }

        /// <summary>
        /// Binds the wrapper to the native object with the given handle, releasing the one it
        /// held before.
        /// </summary>
        protected void SetUnmanaged(long handle)
        {
            if (handle == mHandle)
                return;
            ReleaseUnmanaged();
            HandleTable.AddRef(handle);
            mHandle = handle;
        }

        /// <summary>
        /// The bound native object, or null when the wrapper is unbound or its object is gone.
        /// </summary>
        protected unsafe void* Unmanaged()
        {
            return mHandle != 0 ? HandleTable.Resolve(mHandle) : null;
        }

        /// <summary>
        /// For a copy of a wrapper (MemberwiseClone): takes its own reference on the native
        /// object, so either may be disposed first.
        /// </summary>
        protected void ShareUnmanaged()
        {
            if (mHandle != 0)
                HandleTable.AddRef(mHandle);
        }

        protected void ReleaseUnmanaged()
        {
            long handle = mHandle;
            mHandle = 0;
            if (handle != 0)
                HandleTable.Release(handle);
        }

        protected virtual void Dispose(bool disposing)
        {
            ReleaseUnmanaged();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
