/*
 * Wraps a native model loader in WrappedUnmanaged and adds only lifetime handling. It has an
 * empty-bodied constructor, a finalizer and a Dispose override whose own hooks do nothing, which
 * leaves release of the native side to the base class.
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
        /// <summary>
        /// Modelloading class.
        /// </summary>
        public partial class ModelLoader : Utils.WrappedUnmanaged
        {

            public ModelLoader()
                : base()
            {
            }

            /// <summary>
            /// Reached only through garbage collection of an instance that was never disposed.
            /// Passing false keeps the managed hook out of the run.
            /// </summary>
            ~ModelLoader()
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
                // Whichever hook runs, the finally block still hands the same flag on to the base
                // Dispose.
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
