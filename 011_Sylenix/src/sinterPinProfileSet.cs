/*
 * Wraps native sinter pin profiles and their shared set. SinterPinProfile links to its native
 * object by an id shifted by kPtrOffsetTouchableObj, and forwards Size and IsUserdefined straight
 * to that object without null checks. SinterPinProfileSet holds a pointer to a shared native set.
 * On explicit disposal it clears that pointer and asks the native side to destroy the set.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;

using std;
using fm;
using fmdental;
using fmUtils;

namespace Sylenix
{
    namespace Dental
    {
        public partial class SinterPinProfile : Properties, System.IComparable
        {
            unsafe private void setSinterPinProfile(xn* p)
            {
                // The int is cast to uint for the zero test and back to int before the offset is
                // added. For a nonzero id, the value passed on is mSelf plus
                // kPtrOffsetTouchableObj.
                int lOffset = p->mSelf;
                uint mgr_id = (uint)lOffset;

                if (mgr_id != 0)
                {
                    SetUnmanaged((int)mgr_id + kPtrOffsetTouchableObj);
                }
            }

            public unsafe double Size
            {
                get
                {
                    // Forwards without a null check, so the profile must already be linked to its
                    // native object.
                    return sinterPinProfile()->Size();
                }
                set
                {
                    sinterPinProfile()->SetSize(value);
                }
            }

            public unsafe bool IsUserdefined
            {
                [return: MarshalAs(UnmanagedType.U1)]
                get
                {
                    return sinterPinProfile()->IsUserdefined();
                }
            }
        }

        /// <summary>
        /// Singleton.
        /// </summary>
        public partial class SinterPinProfileSet : System.IDisposable
        {
            unsafe private sinterPinProfileSet* mpInstance;

            unsafe private void doDispose()
            {
                // The pointer is cleared before the destroy call, so a repeated call finds null
                // and the static destroy runs at most once per instance.
                if (mpInstance != null)
                {
                    mpInstance = null;
                    sinterPinProfileSet.destroySinterPinProfileSet();
                }

            }

            protected unsafe virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {

                // With disposing false nothing happens, so only an explicit Dispose releases the
                // native set.
                if (disposing)
                {
                    // Dispose managed resources
                    if (mpInstance != null)
                    {
                        mpInstance = null;
                        sinterPinProfileSet.destroySinterPinProfileSet();
                    }
                }
            }

            /// <summary>
            /// Method to explicitly clean up class. Don't rely on finalize/destructor
            /// </summary>
            public void Dispose()
            {
                // Runs the disposing path, then suppresses finalization for this object.
                Dispose(true);

                // This object will be cleaned up by the Dispose method.
                // Therefore, you should call GC.SupressFinalize in case a finalizer has been
                // defined to prevent it from being called
                GC.SuppressFinalize(this);
            }
        }
    }
}
