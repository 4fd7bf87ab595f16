/*
 * Exposes a native part status manager through WrappedUnmanaged. Three transaction methods and two
 * flag properties each make one call through the partStatusManager() accessor and return its
 * result unchanged. None of them checks the accessor's result for null, so the native object must
 * exist before use. Disposal follows the pattern of the other wrappers: empty local hooks, then a
 * base call in a finally block.
 */
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;

using std;
using fm;
using fmGeo;
using fmUtils;

namespace Sylenix
{
    namespace Dental
    {
        public partial class PartStatusManager : Utils.WrappedUnmanaged
        {
            /// <summary>
            /// Adds nothing beyond the base constructor.
            /// </summary>
            public PartStatusManager()
                : base()
            {
            }

            ~PartStatusManager()
            {
                Dispose(false);
            }

            private void managedDispose()
            {
            }

            private void managedDisposeFinalizer()
            {
            }

            /// <summary>
            /// The wrapper keeps no transaction state of its own. Start, commit and rollback go
            /// straight to the native manager, so this class does not check the order in which they
            /// are called.
            /// </summary>
            public unsafe void StartTransaction()
            {
                partStatusManager()->StartTransaction();
            }

            public unsafe void CommitTransaction()
            {
                partStatusManager()->CommitTransaction();
            }

            public unsafe void RollbackTransaction()
            {
                partStatusManager()->RollbackTransaction();
            }

            unsafe public bool PartInQueueEnabled
            {
                // The marshaling attribute describes the returned bool as a single byte.
                [return: MarshalAs(UnmanagedType.U1)]
                get
                {
                    return partStatusManager()->PartInQueueEnabled();
                }
            }

            unsafe public bool PartTrackingEnabled
            {
                [return: MarshalAs(UnmanagedType.U1)]
                get
                {
                    return partStatusManager()->PartTrackingEnabled();
                }
            }

            [HandleProcessCorruptedStateExceptions]
            protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                // base.Dispose runs in finally on both paths, so base cleanup is not skipped if a
                // hook throws.
                if (disposing)
                {
                    // Dispose managed resources
                    try
                    {
                        // Call the derived class disposal first then finally call base
                        // dispose
                        managedDispose();
                    }
                    finally
                    {
                        // don't forget to call the base disposal
                        base.Dispose(true);
                    }
                }
                else
                {
                    try
                    {
                        managedDisposeFinalizer();
                    }
                    finally
                    {
                        base.Dispose(false);
                    }
                }
            }
        }
    }
}
