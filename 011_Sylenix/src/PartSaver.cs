/*
 * Wraps a native saver through WrappedUnmanaged and adds only the disposal chain. Its local
 * cleanup hooks are empty, so all real release work happens in the base class.
 */
using System.Runtime.InteropServices;
using System.Security;
using System.Runtime.ExceptionServices;

using fm;
using fmGeo;
using fmUtils;

namespace Sylenix
{
    namespace Dental
    {
        public partial class PartSaver : Utils.WrappedUnmanaged
        {
            /// <summary>
            /// Finalizer path for instances that were never disposed. Passing false selects the
            /// finalizer hook rather than the managed one.
            /// </summary>
            ~PartSaver()
            {
                Dispose(false);
            }

            private void managedDispose()
            {
            }

            private void managedDisposeFinalizer()
            {
            }

            [HandleProcessCorruptedStateExceptions]
            protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                // The try/finally makes sure base.Dispose runs with the same flag even if a local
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
