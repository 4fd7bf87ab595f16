using System;
using System.Linq;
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
        /// <summary>
        /// PrepDrawControl class
        /// </summary>
        public partial class PrepDrawControl : System.IDisposable
        {
            /// <summary>
            /// Native control. Members call it without a null check.
            /// </summary>
            private unsafe prepDrawControl* mpControl;

            ~PrepDrawControl()
            {
                Dispose(false);
            }

            unsafe private void destructor()
            {
            }

            unsafe internal prepDrawControl* unmanaged()
            {
                return mpControl;
            }

            unsafe public void Hover(UInt32 x, UInt32 y, UInt32 selSize)
            {
                mpControl->Hover(x, y, selSize);
            }

            /// <summary>
            /// Adds a margin line point at the screen position, using selSize as the pick
            /// tolerance.
            /// </summary>
            unsafe public void AddPoint(UInt32 x, UInt32 y, UInt32 selSize)
            {
                mpControl->AddPoint(x, y, selSize);
            }

            unsafe public void ReInit()
            {
                mpControl->ReInit();
            }

            /// <summary>
            /// Undoes the most recently added point.
            /// </summary>
            unsafe public void RemoveLastPoint()
            {
                mpControl->RemoveLastPoint();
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
            /// Dispose function called on object's Destructor or user call by
            /// handle function.
            /// This is wrapped then called by the public Dispose() function
            /// </summary>
            /// <param name="disposing"></param>
            [HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                // Both the finalizer path and an explicit Dispose release the native control.
                if (disposing)
                {
                    destructor();
                }
                managedDisposeFinalizer();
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
