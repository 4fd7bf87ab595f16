// Stands in for the native engine core of the kernel (not in the tree): the messages an object
// gives about what it cannot do itself, and their iterator.
using System;
using System.Collections.Generic;
using fm;
using fmUtils;

namespace fmdental
{
    /// <summary>
    /// One message: its severity and the key of its text (string id and default text, kept in a
    /// table here since native memory holds no managed strings).
    /// </summary>
    public struct objectMessageItem
    {
        public int mSeverity;
        public int mTextKey;

        static readonly List<string[]> sTexts = new List<string[]>();
        static readonly Dictionary<string, int> sKeys = new Dictionary<string, int>();

        public objectMessageItem(int severity, string stringId, string defaultText)
        {
            mSeverity = severity;
            lock (sTexts)
            {
                string k = stringId + "\0" + defaultText;
                if (!sKeys.TryGetValue(k, out mTextKey))
                {
                    mTextKey = sTexts.Count;
                    sTexts.Add(new string[] { stringId, defaultText });
                    sKeys.Add(k, mTextKey);
                }
            }
        }

        public string StringId() { lock (sTexts) return sTexts[mTextKey][0]; }

        public string DefaultText() { lock (sTexts) return sTexts[mTextKey][1]; }
    }

    public unsafe struct objectMessages
    {
        /// <summary>Observer event: the messages changed.</summary>
        public const int kChanged = 0;

        public int mTouchObjID;
        public std.vector<objectMessageItem> mItems;

        public void add(objectMessageItem item)
        {
            mItems.push_back(item);
            notifyChanged();
        }

        public void clear()
        {
            mItems.clear();
            notifyChanged();
        }

        void notifyChanged()
        {
            fixed (objectMessages* self = &this)
                ObserverRegistry.Notify(self, kChanged, null);
        }

        /// <summary>
        /// A new native iterator on the first message; it holds a reference on the messages
        /// until const_objectMessagesIterator.Releaser is given (a copy of) it.
        /// </summary>
        public const_objectMessagesIterator* begin()
        {
            const_objectMessagesIterator* it = NativeAllocator.New<const_objectMessagesIterator>();
            it->mPos = mItems._Myfirst;
            it->mEnd = mItems._Mylast;
            it->mOwner = mTouchObjID + HandleTable.kTouchIdOffset;
            it->mSelf = it;
            HandleTable.AddRef(it->mOwner);
            return it;
        }

        public static objectMessages* Create()
        {
            return NativeAllocator.NewTouchable<objectMessages>(destroy);
        }

        static void destroy(IntPtr p)
        {
            objectMessages* self = (objectMessages*)p;
            self->mItems.clear();
            NativeAllocator.Delete(self);
        }
    }

    public unsafe struct const_objectMessagesIterator
    {
        public objectMessageItem* mPos;
        public objectMessageItem* mEnd;
        public int mOwner;
        public void* mSelf;

        public bool atEnd() { return mPos >= mEnd; }

        public objectMessageItem current() { return *mPos; }

        public void increment() { mPos++; }

        public static implicit operator constIterator<objectMessageItem>(const_objectMessagesIterator it)
        {
            constIterator<objectMessageItem> c;
            c.mPos = it.mPos;
            c.mEnd = it.mEnd;
            c.mOwner = it.mOwner;
            c.mSelf = it.mSelf;
            return c;
        }

        /// <summary>
        /// Releases the native iterator the given copy was made of, and its reference on the
        /// messages.
        /// </summary>
        public static void Releaser(constIterator<objectMessageItem>* it)
        {
            HandleTable.Release(it->mOwner);
            NativeAllocator.Delete((const_objectMessagesIterator*)it->mSelf);
        }
    }
}
