using System;
using fmUtils;

namespace Sylenix.Utils
{
    /// <summary>
    /// A copy of a native value in native memory for the length of a using block, for native
    /// functions that take a pointer.
    /// </summary>
    public unsafe class TemporaryAllocation<T> : IDisposable where T : unmanaged
    {
        private T* mpInstance;

        public TemporaryAllocation(T value)
        {
            mpInstance = NativeAllocator.New<T>();
            *mpInstance = value;
        }

        public T* Instance
        {
            get { return mpInstance; }
        }

        public void Dispose()
        {
            NativeAllocator.Delete(mpInstance);
            mpInstance = null;
        }
    }
}
