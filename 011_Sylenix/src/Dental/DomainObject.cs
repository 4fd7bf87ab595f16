using System;
using Sylenix.Utils;

namespace Sylenix.Dental
{
    /// <summary>
    /// Base of the objects of the domain model: an ID, a FieldChanged event that the native side
    /// (or the holder of the values) raises through raise_FieldChanged, and transactions that
    /// group changes. DomainObject keeps no field values itself: the classes that hold values
    /// override the transactions to keep and restore them. A deleted object stays where it was
    /// (its holders skip it) until the deletion is undone; deleting, like every change the
    /// objects make, is recorded by an open UndoManager transaction.
    /// </summary>
    public class DomainObject : WrappedUnmanaged
    {
        private string mID = Guid.NewGuid().ToString();
        private int mTransactionDepth;
        private bool mDeleted;

        public DomainObject()
        {
        }

        public string ID
        {
            get { return mID; }
            protected internal set { mID = value; }
        }

        public event FieldChangedHandler FieldChanged;

        public virtual void raise_FieldChanged(object pSender, string fn)
        {
            FieldChangedHandler ev = FieldChanged;
            if (ev != null)
                ev(pSender, fn);
        }

        /// <summary>
        /// Called on a MemberwiseClone copy: it starts without handlers and open transactions
        /// and holds its own reference on the native object it shares with the original.
        /// </summary>
        protected void CopyAsNewHolder()
        {
            FieldChanged = null;
            mTransactionDepth = 0;
            ShareUnmanaged();
        }

        /// <summary>
        /// Whether the object may be edited in the given model; an object without locks may.
        /// </summary>
        public virtual bool CanEdit(DomainObject model)
        {
            return true;
        }

        public bool IsDeleted()
        {
            return mDeleted;
        }

        public void SetDeleted()
        {
            UndoManager.Change(mDeleted, true, setDeletedState);
        }

        private void setDeletedState(bool deleted)
        {
            mDeleted = deleted;
            OnDeletedChanged();
            raise_FieldChanged(this, "deleted");
        }

        /// <summary>
        /// Called when the object was deleted or its deletion undone.
        /// </summary>
        protected virtual void OnDeletedChanged()
        {
        }

        protected bool InTransaction
        {
            get { return mTransactionDepth > 0; }
        }

        public virtual void StartTransaction()
        {
            mTransactionDepth++;
        }

        public virtual void CommitTransaction()
        {
            if (mTransactionDepth > 0)
                mTransactionDepth--;
        }

        public virtual void RollbackTransaction()
        {
            if (mTransactionDepth > 0)
                mTransactionDepth--;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
