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
using fmGraphics;

namespace Sylenix
{
    namespace Dental
    {
        public partial class SinterPinTopPlaneControl : System.IDisposable
        {
            /// <summary>
            /// Native control. Every member calls through it without a null check, so it must be
            /// set before use.
            /// </summary>
            private unsafe sinterPinTopPlaneControl* mpControl;

            ~SinterPinTopPlaneControl()
            {
                Dispose(false);
            }

            unsafe private void destructor()
            {
            }

            unsafe internal sinterPinTopPlaneControl* unmanaged()
            {
                return mpControl;
            }

            /// <summary>
            /// x and y are screen coordinates. selSize is the pick tolerance passed to the native
            /// hit test.
            /// </summary>
            unsafe public void Hover(UInt32 x, UInt32 y, UInt32 selSize)
            {
                mpControl->Hover(x, y, selSize);
            }

            unsafe public Graphics.MoveRotationControl.HotOperationType HotOperation
            {
                get
                {
                    eMoveRotOperation lHotOperation = mpControl->HotOperation();

                    // Maps the native operation to the managed enum. Any operation not listed
                    // comes back as kHotOperationNone.
                    switch (lHotOperation)
                    {
                        case eMoveRotOperation.kMoveXY:
                            return Graphics.MoveRotationControl.HotOperationType.kHotOperationMoveXY;
                        case eMoveRotOperation.kMoveX:
                            return Graphics.MoveRotationControl.HotOperationType.kHotOperationMoveX;
                        case eMoveRotOperation.kMoveY:
                            return Graphics.MoveRotationControl.HotOperationType.kHotOperationMoveY;
                        case eMoveRotOperation.kMoveZ:
                            return Graphics.MoveRotationControl.HotOperationType.kHotOperationMoveZ;
                        case eMoveRotOperation.kRotateCenter:
                            return Graphics.MoveRotationControl.HotOperationType.kHotOperationRotateCenter;
                        default:
                            break;
                    }

                    return Graphics.MoveRotationControl.HotOperationType.kHotOperationNone;
                }
            }

            /// <summary>
            /// Returns false when nothing is grabbed. In that case Modify and EndModify are not
            /// expected to follow.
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
