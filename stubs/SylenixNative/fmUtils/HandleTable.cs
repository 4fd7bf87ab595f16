// Stands in for the native engine core of the kernel (not in the tree): its registry of
// touchable objects.
using System;
using System.Collections.Generic;

namespace fmUtils
{
    /// <summary>
    /// The engine gave each touchable object a 32-bit touch-object ID that, plus a fixed offset,
    /// was the object's address; the kernel wrappers still do that arithmetic in Int32. Here the
    /// sum is a handle into this table instead of an address, so the same arithmetic works in a
    /// 64-bit process: an object registered under handle h reports the ID h - kTouchIdOffset.
    /// A handle lives while wrappers hold it (AddRef/Release); the last Release destroys the
    /// object.
    /// </summary>
    public static unsafe class HandleTable
    {
        public const int kTouchIdOffset = 8;

        // Handles step like aligned addresses (16, 24, 32, ...); 0 stays "no object".
        const int kFirstHandle = 16;
        const int kHandleStep = 8;

        class Entry
        {
            public IntPtr Ptr;
            public int Refs;
            public Action<IntPtr> Destroy;
        }

        static readonly Dictionary<long, Entry> sEntries = new Dictionary<long, Entry>();
        static readonly object sLock = new object();
        static int sNext = kFirstHandle;

        public static int Register(void* p, Action<IntPtr> destroy)
        {
            lock (sLock)
            {
                int handle = sNext;
                sNext += kHandleStep;
                sEntries.Add(handle, new Entry { Ptr = (IntPtr)p, Destroy = destroy });
                return handle;
            }
        }

        /// <summary>
        /// The object registered under the handle, or null for an unknown or destroyed one.
        /// </summary>
        public static void* Resolve(long handle)
        {
            lock (sLock)
            {
                Entry e;
                return sEntries.TryGetValue(handle, out e) ? (void*)e.Ptr : null;
            }
        }

        public static void AddRef(long handle)
        {
            lock (sLock)
            {
                Entry e;
                if (sEntries.TryGetValue(handle, out e))
                    e.Refs++;
            }
        }

        public static void Release(long handle)
        {
            Entry gone = null;
            lock (sLock)
            {
                Entry e;
                if (sEntries.TryGetValue(handle, out e) && --e.Refs <= 0)
                {
                    sEntries.Remove(handle);
                    gone = e;
                }
            }
            if (gone != null && gone.Destroy != null)
                gone.Destroy(gone.Ptr);
        }
    }
}
