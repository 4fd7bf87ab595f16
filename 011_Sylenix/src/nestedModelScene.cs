/*
 * Builds a two-level scene hierarchy on top of Graphics.Scene. Only subclasses can create a
 * ModelScene, and ModelScene3d is the concrete type. Disposal runs as a chain in which each level
 * calls its own cleanup hook and then its base Dispose inside finally. For an explicit Dispose of
 * a ModelScene3d, the order is ModelScene3d's hook, then ModelScene's hook, then Graphics.Scene,
 * and a hook that throws does not stop the later levels.
 */
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;
using std;
using fm;
using fmUtils;
using fmGraphics;

namespace Sylenix
{
    namespace Dental
    {
        /// <summary>
        /// Class encapsulating a modelScene
        /// </summary>
        public partial class ModelScene : Graphics.Scene
        {
            /// <summary>
            /// Protected, so a ModelScene can only be obtained through a derived type such as
            /// ModelScene3d.
            /// </summary>
            protected ModelScene()
                : base()
            {
            }

            [HandleProcessCorruptedStateExceptions]
            protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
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

        public class ModelScene3d : ModelScene
        {
            public ModelScene3d()
                : base()
            {
            }

            /// <summary>
            /// Enters the disposal chain with false, so each level runs its finalizer hook instead
            /// of its managed one.
            /// </summary>
            ~ModelScene3d()
            {
                Dispose(false);
            }

            /// <summary>
            /// These hooks are private, so ModelScene's Dispose cannot call them; each level calls
            /// only its own hooks.
            /// </summary>
            private void managedDispose()
            {
            }

            private void managedDisposeFinalizer()
            {
            }

            [HandleProcessCorruptedStateExceptions]
            protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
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
