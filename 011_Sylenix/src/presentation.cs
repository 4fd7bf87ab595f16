/*
 * Connects managed presentation wrappers to native presentation objects. setPresentation links a
 * wrapper to its native object using the id the native side stores. NestedPartPresentation and
 * BlankPresentation expose native display values through typed accessors. While no native object
 * is available, these accessors read fixed defaults and ignore writes.
 */
using System.Runtime.InteropServices;
using System.Security;
using System.Runtime.ExceptionServices;

using fm;
using fmdental;
using fmGeo;
using fmGraphics;
using fmUtils;

namespace Sylenix
{
    namespace Dental
    {
        public partial class Presentation : Utils.WrappedUnmanaged
        {
            unsafe private void setPresentation(my* pPres)
            {
                // mSelf is signed but is used as an unsigned id: 5 stays 5, while -1 becomes
                // 4294967295, which still counts as set.
                int lOffset = pPres->mSelf;
                uint mgr_id = (uint)lOffset;

                // An id of 0 leaves the current unmanaged link untouched.
                if (mgr_id != 0)
                {
                    SetUnmanaged(mgr_id);
                }
            }
        }

        public partial class NestedPartPresentation : Presentation
        {
            public unsafe bool DrawResultMesh
            {
                [return: MarshalAs(UnmanagedType.U1)]
                get
                {
                    partPresentation3d* pInfo = partPresentation3d();

                    // With no native object the getter reads false and the setter below does
                    // nothing.
                    return (pInfo != null ? pInfo->mDrawResultMesh : false);
                }
                [param: MarshalAs(UnmanagedType.U1)]
                set
                {
                    partPresentation3d* pInfo = partPresentation3d();

                    if (pInfo != null)
                    {
                        pInfo->mDrawResultMesh = value;
                    }
                }
            }

            public unsafe double Transparency
            {
                get
                {
                    partPresentation3d* pInfo = partPresentation3d();

                    // Defaults to 0 when there is no native object. Values are stored without any
                    // range check.
                    return (pInfo != null ? pInfo->mTransparency : 0);
                }
                set
                {
                    partPresentation3d* pInfo = partPresentation3d();

                    if (pInfo != null)
                    {
                        pInfo->mTransparency = value;
                    }
                }
            }
        }

        public partial class BlankPresentation : Presentation
        {
            public unsafe double TempTransparency
            {
                get 
                {
                    blankPresentation3d* pInfo = blankPresentation3d();
                    // Same pattern as Transparency: it reads 0 when there is no native object, and
                    // writes are dropped.
                    return (pInfo != null ? pInfo->mTempTransparency : 0);
                }
                set
                {
                    blankPresentation3d* pInfo = blankPresentation3d();

                    if (pInfo != null)
                    {
                        pInfo->mTempTransparency = value;
                    }
                }
            }
        }
    }
}
