/*
 * Wraps a native model database manager in WrappedUnmanaged. It adds only a default constructor, a
 * finalizer and a disposal override whose local hooks are empty, so release work is left to the
 * base class.
 */
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;
using fmGeo;
using fmUtils;

namespace Sylenix
{
    namespace Dental
    {
        public partial class ModelDatabaseManager : Utils.WrappedUnmanaged
        {
            public ModelDatabaseManager()
                : base()
            {
            }

            /// <summary>
            /// Called by the garbage collector for instances that were never disposed, and routes
            /// to the false branch.
            /// </summary>
            ~ModelDatabaseManager()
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
                // Each branch calls its matching hook and then base.Dispose with the same flag
                // inside finally, so base cleanup still runs if the hook throws.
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
