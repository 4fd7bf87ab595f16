/*
 * Thin wrapper over a native preplineEditControl. The Size property and each method make a single
 * call through mpControl and return the native result as it is. The wrapper keeps no state of its
 * own between StartModify, Modify and EndModify, so it does not enforce the order in which they
 * are called.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

using std;
using fm;
using fmdental;
using fmGeo;
using fmUtils;

namespace Sylenix
{
    namespace Dental
    {
        public partial class PreplineEditControl : System.IDisposable
        {
            /// <summary>
            /// Every member dereferences this without a null check, so it must point to a live
            /// native control.
            /// </summary>
            private unsafe preplineEditControl* mpControl;

            public unsafe double Size
            {
                get
                {
                    return mpControl->Size();
                }
                set
                {
                    mpControl->SetSize(value);
                }
            }

            unsafe internal preplineEditControl* unmanaged()
            {
                return mpControl;
            }

            unsafe public void Hover(UInt32 x, UInt32 y, UInt32 selSize)
            {
                mpControl->Hover(x, y, selSize);
            }

            /// <summary>
            /// The native result is returned as a one-byte bool.
            /// </summary>
            [return: MarshalAs(UnmanagedType.U1)]
            unsafe public bool StartModify(UInt32 x, UInt32 y, UInt32 selSize)
            {
                return mpControl->StartModify(x, y, selSize);
            }

            unsafe public void Modify(UInt32 x, UInt32 y)
            {
                mpControl->Modify(x, y);
            }

            unsafe public void EndModify(UInt32 x, UInt32 y)
            {
                mpControl->EndModify(x, y);
            }

            /// <summary>
            /// Same single-byte bool return as StartModify, taken straight from the native
            /// ErasePoint.
            /// </summary>
            [return: MarshalAs(UnmanagedType.U1)]
            unsafe public bool ErasePoint(UInt32 x, UInt32 y, UInt32 selSize)
            {
                return mpControl->ErasePoint(x, y, selSize);
            }

            unsafe public void AttachToScene()
            {
                mpControl->AttachToScene();
            }

            unsafe public void DetachFromScene()
            {
                mpControl->DetachFromScene();
            }

            /// <summary>
            /// Runs the disposing path, then suppresses finalization so the runtime does not clean
            /// up a second time.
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
