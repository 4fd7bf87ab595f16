/*
 * Wraps a native exporter that is reached through an accessor on the WrappedUnmanaged base.
 * DoExport forwards to the exporter when one is present. Disposal runs this class's empty cleanup
 * hooks and then hands off to the base class.
 */
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;
using std;
using fm;
using fmdental;
using fmGeo;
using fmUtils;

namespace Sylenix
{
    namespace Dental
    {
        public partial class PartExporter : Utils.WrappedUnmanaged
        {
            /// <summary>
            /// Runs only when the garbage collector finalizes an instance that was never disposed,
            /// so it takes the false path and leaves other managed objects alone.
            /// </summary>
            ~PartExporter()
            {
                Dispose(false);
            }

            private void managedDispose()
            {
            }

            private void managedDisposeFinalizer()
            {
            }

            public unsafe void DoExport()
            {
                partExporter* pExporter = partExporter();

                // When the accessor yields null, the export is skipped without any error.
                if (pExporter != null)
                {
                    pExporter->DoExport();
                }
            }

            [HandleProcessCorruptedStateExceptions]
            protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                // In both branches the base Dispose sits in a finally block, so base cleanup runs
                // even if the local hook throws. The flag is passed through unchanged.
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
