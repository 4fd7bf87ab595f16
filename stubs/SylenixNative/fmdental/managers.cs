// Stands in for the native engine core of the kernel (not in the tree): the part status
// manager, the part exporter and the records of the part status and model database managers.
using System;
using fm;
using fmUtils;

namespace fmdental
{
    /// <summary>
    /// The engine's part status manager (one for the process): transactions nest; the two
    /// switches say whether parts are queued and tracked.
    /// </summary>
    public unsafe struct partStatusManager
    {
        public int mTouchObjID;
        public int mTransactionDepth;
        public bool mPartInQueueEnabled;
        public bool mPartTrackingEnabled;

        static int sHandle;

        public void StartTransaction() { mTransactionDepth++; }

        public void CommitTransaction()
        {
            if (mTransactionDepth > 0)
                mTransactionDepth--;
        }

        public void RollbackTransaction() { CommitTransaction(); }

        public bool PartInQueueEnabled() { return mPartInQueueEnabled; }
        public bool PartTrackingEnabled() { return mPartTrackingEnabled; }

        /// <summary>The manager, created when no holder keeps the last one.</summary>
        public static partStatusManager* Instance()
        {
            partStatusManager* p = (partStatusManager*)HandleTable.Resolve(sHandle);
            if (p == null)
            {
                p = NativeAllocator.NewTouchable<partStatusManager>();
                sHandle = p->mTouchObjID + HandleTable.kTouchIdOffset;
            }
            return p;
        }
    }

    /// <summary>
    /// A part export job: DoExport tells the job's observers (the side that writes the files)
    /// to export, with event kExport.
    /// </summary>
    public unsafe struct partExporter
    {
        public const int kExport = 0;

        public int mTouchObjID;

        public void DoExport()
        {
            fixed (partExporter* self = &this)
                ObserverRegistry.Notify(self, kExport, null);
        }

        public static partExporter* Create() { return NativeAllocator.NewTouchable<partExporter>(); }
    }

    public struct partStatusManagerItem
    {
        public double mPartHeight;

        /// <summary>Drops what the record holds; the caller frees the record after this.</summary>
        public void Release() { mPartHeight = 0; }
    }

    public struct modelDatabaseManagerItem
    {
        public bool mArchived;
        public double mBlankHeight;
        /// <summary>One element per nested part of the project.</summary>
        public std.vector<elementRef> mLinkedModelPos;

        /// <summary>Drops what the record holds; the caller frees the record after this.</summary>
        public void Release() { mLinkedModelPos.clear(); }
    }
}
