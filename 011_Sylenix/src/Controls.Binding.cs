/*
 * Releases each wrapper's native control when the wrapper is finalized or disposed. The observer
 * handle that ControlObserver.Attach gave the wrapper is detached from ObserverRegistry first,
 * then the native control is freed through its own type or NativeAllocator, and the pointer is set
 * to null. The registry holds wrappers only weakly, so these finalizers can run while an observer
 * is still attached.
 */
using System;
using fmdental;
using fmUtils;

namespace Sylenix
{
    namespace Dental
    {
        // The draw and edit controls free their native control when they are released.

        public partial class PartDrawControl
        {
            ~PartDrawControl()
            {
                Dispose(false);
            }

            protected virtual unsafe void Dispose(bool disposing)
            {
                // Detaching before the native control is freed means no later native event is
                // forwarded to this wrapper's onNative for a control that no longer exists.
                ObserverRegistry.Detach(mObserver);
                partDrawControl.Destroy(mpControl);
                mpControl = null;
            }
        }

        public partial class PrepDrawControl
        {
            private unsafe void managedDisposeFinalizer()
            {
                ObserverRegistry.Detach(mObserver);
                // Because the pointer is nulled below, a second call finds null here and skips
                // Destroy.
                if (mpControl != null)
                    prepDrawControl.Destroy(mpControl);
                mpControl = null;
            }
        }

        public partial class PreplineEditControl
        {
            ~PreplineEditControl()
            {
                Dispose(false);
            }

            protected virtual unsafe void Dispose(bool disposing)
            {
                ObserverRegistry.Detach(mObserver);
                NativeAllocator.Delete(mpControl);
                mpControl = null;
            }
        }

        public partial class SinterPinTopPlaneControl
        {
            private unsafe void managedDisposeFinalizer()
            {
                ObserverRegistry.Detach(mObserver);
                NativeAllocator.Delete(mpControl);
                mpControl = null;
            }
        }

        public partial class ScrewChannelDrawControl
        {
            ~ScrewChannelDrawControl()
            {
                Dispose(false);
            }

            private unsafe void ReleaseUnmanaged()
            {
                ObserverRegistry.Detach(mObserver);
                // Same guard as in PrepDrawControl: after the first release the pointer is null,
                // so a repeated call skips Destroy.
                if (mpControl != null)
                    veltezo.screwChannelDrawControl.Destroy(mpControl);
                mpControl = null;
            }
        }

        public partial class ConnectorSetControl
        {
            ~ConnectorSetControl()
            {
                Dispose(false);
            }

            /// <summary>
            /// The constructor attaches no observer for this control, so the native control is all
            /// there is to free.
            /// </summary>
            private unsafe void ReleaseUnmanaged()
            {
                NativeAllocator.Delete(mpControl);
                mpControl = null;
            }
        }

        public partial class TraverseSetControl
        {
            ~TraverseSetControl()
            {
                Dispose(false);
            }

            private unsafe void ReleaseUnmanaged()
            {
                ObserverRegistry.Detach(mObserver);
                NativeAllocator.Delete(mpControl);
                mpControl = null;
            }
        }

        public partial class SLMSupportPinEditControl
        {
            ~SLMSupportPinEditControl()
            {
                Dispose(false);
            }

            protected virtual unsafe void Dispose(bool disposing)
            {
                ObserverRegistry.Detach(mObserver);
                NativeAllocator.Delete(mpControl);
                mpControl = null;
            }
        }
    }
}
