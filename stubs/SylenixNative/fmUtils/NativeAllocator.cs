// Stands in for the native engine core of the kernel (not in the tree): its allocator.
using System;
using System.Runtime.InteropServices;

namespace fmUtils
{
    /// <summary>
    /// Allocates the stand-in native objects in unmanaged memory, zeroed, so that the kernel's
    /// pointer code reads and writes them as it would the engine's own objects.
    /// </summary>
    public static unsafe class NativeAllocator
    {
        public static T* New<T>() where T : unmanaged
        {
            T* p = (T*)Marshal.AllocHGlobal(sizeof(T));
            *p = default(T);
            return p;
        }

        public static void Delete<T>(T* p) where T : unmanaged
        {
            if (p != null)
                Marshal.FreeHGlobal((IntPtr)p);
        }

        /// <summary>
        /// Allocates a touchable object and enters it in the handle table. The object keeps its
        /// touch-object ID (the handle less HandleTable.kTouchIdOffset) in its Int32 slot idSlot
        /// (the first one unless given). destroy (or, when null, a plain Delete) runs when the
        /// last holder releases the handle.
        /// </summary>
        public static T* NewTouchable<T>(Action<IntPtr> destroy = null, int idSlot = 0) where T : unmanaged
        {
            T* p = New<T>();
            ((int*)p)[idSlot] = HandleTable.Register(p, destroy ?? FreeTouchable<T>) - HandleTable.kTouchIdOffset;
            return p;
        }

        static void FreeTouchable<T>(IntPtr p) where T : unmanaged
        {
            Delete((T*)p);
        }
    }
}
