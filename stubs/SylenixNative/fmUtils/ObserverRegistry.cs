// Stands in for the native engine core of the kernel (not in the tree): its observer lists.
using System;
using System.Collections.Generic;

namespace fmUtils
{
    /// <summary>
    /// Observers attached to a native subject (keyed by its address); Notify calls each one's
    /// callback with an event number and an argument, as the engine called back into the
    /// kernel's raise_* methods.
    /// </summary>
    public static unsafe class ObserverRegistry
    {
        class Entry
        {
            public IntPtr Subject;
            public Action<int, object> Callback;
        }

        static readonly Dictionary<int, Entry> sEntries = new Dictionary<int, Entry>();
        static readonly object sLock = new object();
        static int sNextKey = 1;

        public static int Attach(void* subject, Action<int, object> callback)
        {
            lock (sLock)
            {
                int key = sNextKey++;
                sEntries.Add(key, new Entry { Subject = (IntPtr)subject, Callback = callback });
                return key;
            }
        }

        public static void Detach(int key)
        {
            lock (sLock)
                sEntries.Remove(key);
        }

        public static void Notify(void* subject, int eventId, object arg)
        {
            List<Action<int, object>> callbacks = new List<Action<int, object>>();
            lock (sLock)
            {
                foreach (Entry e in sEntries.Values)
                    if (e.Subject == (IntPtr)subject)
                        callbacks.Add(e.Callback);
            }
            foreach (Action<int, object> cb in callbacks)
                cb(eventId, arg);
        }

        /// <summary>
        /// A native observer object: an Int32 key into this registry, as the typed observers
        /// (objectSelectionObserver, objectMessagesObserver, millstrategyObserver) lay it out.
        /// </summary>
        public static void* NewObserver(void* subject, Action<int, object> callback)
        {
            int* p = NativeAllocator.New<int>();
            *p = Attach(subject, callback);
            return p;
        }

        public static void DeleteObserver(void* observer)
        {
            if (observer == null)
                return;
            Detach(*(int*)observer);
            NativeAllocator.Delete((int*)observer);
        }
    }
}
