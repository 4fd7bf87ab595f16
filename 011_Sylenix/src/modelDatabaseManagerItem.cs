using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;
using std;
using fm;
using fmdental;
using fmGeo;
using fmGraphics;
using fmUtils;

namespace Sylenix
{
    namespace Dental
    {
        /// <summary>
        /// Class encapsulating a modelDatabaseManagerItem
        /// </summary>
        public partial class ModelDatabaseManagerItem : System.IDisposable
        {
            /// <summary>
            /// Owned native record. It is null until a native record is attached, and every reader
            /// below treats null as "no record".
            /// </summary>
            unsafe private modelDatabaseManagerItem* mpInfo;

            public unsafe ModelDatabaseManagerItem()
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
            ~ModelDatabaseManagerItem()
            {
                Dispose(false);
            }

            unsafe private void destruct()
            {
                // Copied to a local so the release and delete act on one pointer, even if the
                // field is cleared during the call.
                modelDatabaseManagerItem* info = mpInfo;

                if (info != null)
                {
                    // Release runs before the native memory is freed. Reversing the order would
                    // call into freed memory.
                    info->Release();
                    NativeAllocator.Delete(info);
                }
                // Clearing the field makes a second call do nothing, so it cannot free the same
                // record twice.
                mpInfo = null;
            }

            unsafe private void destructFinalizer()
            {
                // Finalizer path. It does the same steps as destruct and is kept apart so the two
                // paths can diverge.
                modelDatabaseManagerItem* info = mpInfo;

                if (info != null)
                {
                    info->Release();
                    NativeAllocator.Delete(info);
                }
                mpInfo = null;
            }

            unsafe internal modelDatabaseManagerItem* info()
            {
                return mpInfo;
            }

            [return: MarshalAs(UnmanagedType.U1)]
            unsafe public bool IsValid()
            {
                return mpInfo != null;
            }

            unsafe public bool Archived
            {
                [return: MarshalAs(UnmanagedType.U1)]
                get
                {
                    // With no record, Archived reads as false rather than throwing.
                    return (mpInfo != null ? mpInfo->mArchived : false);
                }
            }

            unsafe public double BlankHeight
            {
                get
                {
                    // With no record, BlankHeight reads as 0, which cannot be told apart from a
                    // real zero height.
                    return (mpInfo != null ? mpInfo->mBlankHeight : 0);
                }
            }

            unsafe public uint NNestedParts
            {
                get
                {
                    modelDatabaseManagerItem* pM = mpInfo;
                    // Counts the entries in mLinkedModelPos and gives 0 when there is no record.
                    return pM != null ? pM->mLinkedModelPos.size() : 0;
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
                // Both branches free the native record. Only the path taken differs between an
                // explicit Dispose and the finalizer.
                if (disposing)
                {
                    // Dispose managed resources
                    modelDatabaseManagerItem* info = mpInfo;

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
                // Dispose can run more than once, because the pointer is nulled after the first
                // release.
                Dispose(true);
                
                // This object will be cleaned up by the Dispose method.
                // Therefore, you should call GC.SupressFinalize in case a finalizer has been
                // defined to prevent it from being called
                GC.SuppressFinalize(this);
            }
        }
    }
}
