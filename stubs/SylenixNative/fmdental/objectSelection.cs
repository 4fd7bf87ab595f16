// Stands in for the native engine core of the kernel (not in the tree): the selection of
// objects and its observer.
using System;
using System.Collections.Generic;
using fmUtils;

namespace fmdental
{
    /// <summary>
    /// The selected objects, as keys the managed side gives them, in the order they were added.
    /// mBitField bit 0: changes disabled (Add, Remove and Clear do nothing); bit 1: the Changed
    /// event is off; bit 2: the selection changed while it was off (Changed is raised once when
    /// it is turned on again). Observers hear kAdded/kRemoved (argument: the key), kCleared
    /// (argument: the keys that were selected) and kChanged.
    /// </summary>
    public unsafe struct objectSelection
    {
        public const int kAdded = 0, kRemoved = 1, kCleared = 2, kChanged = 3;

        public uint mBitField;
        public std.vector<long> mObjVec;

        bool changesDisabled() { return (mBitField & 1) != 0; }

        public void EnableSelectionChangedEvent(bool off)
        {
            if (off)
            {
                mBitField |= 2;
                return;
            }
            bool pending = (mBitField & 4) != 0;
            mBitField &= ~(uint)6;
            if (pending)
                fixed (objectSelection* self = &this)
                    ObserverRegistry.Notify(self, kChanged, null);
        }

        public int IndexOf(long key)
        {
            for (int i = 0; i < mObjVec.size(); i++)
                if (mObjVec._Myfirst[i] == key)
                    return i;
            return -1;
        }

        public bool Add(long key)
        {
            if (changesDisabled() || IndexOf(key) >= 0)
                return false;
            mObjVec.push_back(key);
            notify(kAdded, key);
            return true;
        }

        public bool Remove(long key)
        {
            int i = IndexOf(key);
            if (changesDisabled() || i < 0)
                return false;
            mObjVec.erase(i);
            notify(kRemoved, key);
            return true;
        }

        public void Clear()
        {
            if (changesDisabled())
                return;
            long[] keys = new long[mObjVec.size()];
            for (int i = 0; i < keys.Length; i++)
                keys[i] = mObjVec._Myfirst[i];
            mObjVec.clear();
            notify(kCleared, keys);
        }

        void notify(int evt, object arg)
        {
            fixed (objectSelection* self = &this)
            {
                ObserverRegistry.Notify(self, evt, arg);
                if ((mBitField & 2) == 0)
                    ObserverRegistry.Notify(self, kChanged, null);
                else
                    mBitField |= 4;
            }
        }

        public static objectSelection* Create() { return NativeAllocator.New<objectSelection>(); }

        public static void Destroy(objectSelection* p)
        {
            p->mObjVec.clear();
            NativeAllocator.Delete(p);
        }
    }

    public struct objectSelectionObserver
    {
        public int mKey;

        public static unsafe objectSelectionObserver* Create(objectSelection* subject, Action<int, object> callback)
        {
            return (objectSelectionObserver*)ObserverRegistry.NewObserver(subject, callback);
        }
    }
}
