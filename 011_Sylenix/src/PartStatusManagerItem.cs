using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using std;
using fm;
using fmDental;
using fmdental;
using fmGeo;
using fmGraphics;
using fmUtils;

namespace Sylenix
{
    namespace Dental
    {
        /// <summary>
        /// Class encapsulating a partStatusManagerItem
        /// </summary>
        public partial class PartStatusManagerItem : System.IDisposable
        {
            /// <summary>
            /// Owned native status record. It is null until a record is attached, and the readers
            /// treat null as empty.
            /// </summary>
            unsafe private partStatusManagerItem* mpInfo;

            public unsafe PartStatusManagerItem()
            {
                mpInfo = null;
            }

            /// <summary>
            /// Destructor. NEVER call this explicitly, ALWAYS by default call
            /// Dispose(). Calls Dispose with argument of false, which causes
            /// all managed objects to be left alone. Cleans up whatever unmanaged
            /// resources it can (ultimately by calling the unmanaged object's
            /// destructor)
            /// </summary>
            ~PartStatusManagerItem()
            {
                Dispose(false);
            }

            unsafe private void destruct()
            {
                // A local copy keeps the release and delete on the same pointer.
                partStatusManagerItem* info = mpInfo;

                if (info != null)
                {
                    // Release must run before the memory is freed.
                    info->Release();
                    NativeAllocator.Delete(info);
                }
                // Nulling the field makes repeated cleanup harmless.
                mpInfo = null;
            }

            unsafe private void destructFinalizer()
            {
                partStatusManagerItem* info = mpInfo;

                if (info != null)
                {
                    info->Release();
                    NativeAllocator.Delete(info);
                }
                mpInfo = null;
            }

            unsafe internal partStatusManagerItem* info()
            {
                return mpInfo;
            }

            [return: MarshalAs(UnmanagedType.U1)]
            unsafe public bool IsValid()
            {
                return mpInfo != null;
            }

            unsafe public double PartHeight
            {
                get
                {
                    // With no record, PartHeight reads as 0.
                    return (mpInfo != null ? mpInfo->mPartHeight : 0);
                }
            }

            /// <summary>
            /// Dispose function called on object's Destructor or user call by
            /// handle function.
            /// This is wrapped then called by the public Dispose() function
            /// </summary>
            /// <param name="disposing"></param>
            [HandleProcessCorruptedStateExceptions]
            unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                // Both branches free the native record. Nulling the pointer keeps a second Dispose
                // from freeing it again.
                if (disposing)
                {
                    // Dispose managed resources
                    partStatusManagerItem* info = mpInfo;

                    if (info != null)
                    {
                        info->Release();
                        NativeAllocator.Delete(info);
                    }
                    mpInfo = null;
                }
                else
                {
                    destructFinalizer();
                }
            }

            /// <summary>
            /// Method to explicitly clean up class. Don't rely on finalize/destructor
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                
                // This object will be cleaned up by the Dispose method.
                // Therefore, you should call GC.SupressFinalize in case a finalizer has been
                // defined to prevent it from being called
                GC.SuppressFinalize(this);
            }
        }
    }
}
