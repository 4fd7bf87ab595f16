/*
 * Forwards drawing requests for a native screw channel draw control to veltezo native functions.
 * It holds the control as a raw pointer and passes it on every call, so all methods act on one
 * native object. Dispose runs managed cleanup, then ReleaseUnmanaged.
 */
using System;

namespace Sylenix.Dental
{
    /// <summary>
    /// C# wrapper for screwChannelDrawControl
    /// </summary>
    public partial class ScrewChannelDrawControl : IDisposable
    {
        /// <summary>
        /// Every public method passes this pointer unchanged, so it must stay valid until disposal.
        /// </summary>
        unsafe private veltezo.screwChannelDrawControl* mpControl;

        private void DisposeManaged()
        {
        }

        /// <summary>
        /// Gives code in the same assembly the raw pointer.
        /// </summary>
        unsafe internal veltezo.screwChannelDrawControl* unmanaged() {
        	return mpControl;
        }

        /// <summary>
        /// A point takes unsigned x and y coordinates plus a selection size.
        /// </summary>
        public void AddPoint( UInt32 x, UInt32 y, UInt32 selSize ) {
        	unsafe {
        		veltezo.got_ScrewChannelDrawControl_addPoint( mpControl, x, y, selSize );
        	}
        }

        public void RemoveLastPoint() {
        	unsafe {
        		veltezo.got_ScrewChannelDrawControl_removeLastPoint( mpControl );
        	}
        }

        public int NrOfPoints() {
        	unsafe {
        		return veltezo.got_ScrewChannelDrawControl_getNrOfPoints( mpControl );
        	}
        }

        public void ReInit() {
        	unsafe {
        		veltezo.got_ScrewChannelDrawControl_reInit( mpControl );
        	}
        }

        public void AttachToScene() {
        	unsafe {
        		veltezo.got_ScrewChannelDrawControl_attachToScene( mpControl );
        	}
        }

        public void DetachFromScene() {
        	unsafe {
        		veltezo.got_ScrewChannelDrawControl_detachFromScene( mpControl );
        	}
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
          protected virtual void Dispose( bool d ) {
		// d is true when called from Dispose(); false skips the managed step.
		if (d) {
		      DisposeManaged();
		  }
		ReleaseUnmanaged();
        }
        public void Dispose() {
            Dispose( true );
            // Cleanup has already run, so finalization is suppressed.
            GC.SuppressFinalize( this );
        }
    }
}
