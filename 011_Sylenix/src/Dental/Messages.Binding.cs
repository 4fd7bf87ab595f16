/*
 * Binds object messages to a native message list. An ObjectMessages creates its native list when
 * it is built and binds to it; Add and Clear act on that list only while it is bound.
 * GetEnumerator hands the list pointer to an ObjectMessagesEnumerator, which turns each native
 * item into an ObjectMessageItem holding a LocString and a severity. setupObserver makes a native
 * observer that raises MessagesChanged, and checkObserverRequired drops that observer once
 * mpMessagesChanged is null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using fmUtils;
using Sylenix.Utils;

namespace Sylenix.Dental
{
    public partial class ObjectMessageItem
    {
        internal ObjectMessageItem(LocString message, MessageSeverity severity)
        {
            mLoc = message;
            mSev = severity;
        }
    }

    /// <summary>
    /// Walks the native messages with a native iterator, created on the first MoveNext.
    /// </summary>
    public partial class ObjectMessagesEnumerator
    {
        internal unsafe ObjectMessagesEnumerator(fmdental.objectMessages* pMessages)
        {
            mpMessages = pMessages;
        }

        /// <summary>
        /// The first call begins the native iterator, and later calls advance it only while it is
        /// not at the end. A call after the end therefore keeps answering false, and a null list
        /// gives an empty walk.
        /// </summary>
        public unsafe bool MoveNext()
        {
            if (mpMessages == null)
                return false;
            if (mpIt == null)
                mpIt = mpMessages->begin();
            else if (!mpIt->atEnd())
                mpIt->increment();

            if (mpIt->atEnd())
            {
                mCurrent = null;
                return false;
            }
            fmdental.objectMessageItem item = mpIt->current();
            // The native Int32 severity maps to MessageSeverity by value, so 1 becomes Warning.
            mCurrent = new ObjectMessageItem(new LocString(item.StringId(), item.DefaultText()), (MessageSeverity)item.mSeverity);
            return true;
        }

        protected virtual void Dispose(bool disposing)
        {
            // Disposing only resets the walk; the native list stays with its ObjectMessages.
            Reset();
        }
    }

    /// <summary>
    /// The native side of ObjectMessages: new messages create their native list and bind to it;
    /// a native observer feeds MessagesChanged while handlers are attached.
    /// </summary>
    public partial class ObjectMessages
    {
        internal unsafe ObjectMessages()
        {
            fmdental.objectMessages* p = fmdental.objectMessages.Create();
            // The bound handle is the list's mTouchObjID plus kPtrOffsetTouchableObj, and
            // messages() casts Unmanaged() back to the list pointer.
            SetUnmanaged(p->mTouchObjID + kPtrOffsetTouchableObj);
        }

        internal unsafe fmdental.objectMessages* messages()
        {
            return (fmdental.objectMessages*)Unmanaged();
        }

        internal unsafe void Add(MessageSeverity severity, LocString message)
        {
            fmdental.objectMessages* p = messages();
            // A null message, or an unbound list, adds nothing.
            if (p != null && message != null)
                p->add(new fmdental.objectMessageItem((int)severity, message.GetStringId(), message.GetString()));
        }

        internal unsafe void Clear()
        {
            fmdental.objectMessages* p = messages();
            if (p != null)
                p->clear();
        }

        public unsafe IEnumerator<ObjectMessageItem> GetEnumerator()
        {
            return new ObjectMessagesEnumerator(messages());
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private unsafe void setupObserver()
        {
            fmdental.objectMessages* p = messages();
            if (p != null)
                mpObserver = objectMessagesObserver.Create(p, (evt, arg) => raise_MessagesChanged(this));
        }

        private unsafe void checkObserverRequired()
        {
            if (mpMessagesChanged == null)
                destroyInstance();
        }

        /// <summary>
        /// Detaches from the native messages; the list itself goes with the last holder of its
        /// handle (base.Dispose).
        /// </summary>
        private unsafe void destroyInstance()
        {
            // Clearing mpObserver lets a later setupObserver create a fresh observer.
            ObserverRegistry.DeleteObserver(mpObserver);
            mpObserver = null;
        }

        private void finalizeInstance()
        {
            destroyInstance();
        }
    }
}
