/*
 * Two classes each wrap a native control pointer and forward property reads, property writes and
 * actions to Module1 functions, passing that pointer as the first argument. ConnectorSetControl
 * and TraverseSetControl share the same shape: four double properties, scene attach and detach,
 * hover handling, and the dispose pattern. TraverseSetControl adds traverse creation, a start
 * point, StartSet and Reset, and its Hover returns a result. The pointer is the only state in
 * either class, and only StartSet and Reset test it for null before using it.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace Sylenix.Dental
{
    public partial class ConnectorSetControl : IDisposable
    {
        /// <summary>
        /// Native object that each Module1 call in this class receives; unmanaged() exposes it to
        /// other code in the assembly.
        /// </summary>
        unsafe private veltezo.connectorSetControl* mpControl;

        /// <summary>
        /// Each property pairs two separate Module1 functions, so a get reads the value back from
        /// the native object rather than from a managed field.
        /// </summary>
        unsafe public double Diameter
        {
            get
            {
                return Module1.fny(mpControl);
            }
            set
            {
                Module1.fnz(mpControl, value);

            }
        }
        unsafe public double MillingCutPercentage
        {
            get
            {
                return Module1.foc(mpControl);
            }
            set
            {
                Module1.fod(mpControl, value);

            }
        }
        unsafe public double MillingCutObjectDist
        {
            get
            {
                return Module1.foe(mpControl);
            }
            set
            {
                Module1.fof(mpControl, value);

            }
        }

        unsafe public double DistToPrep
        {
            get
            {
                return Module1.fog(mpControl);
            }
            set
            {
                Module1.foh(mpControl, value);
            }
        }
        private void Destruct()
        {
        }
        unsafe internal veltezo.connectorSetControl* unmanaged()
        {
            return mpControl;
        }
        /// <summary>
        /// Forwards the coordinates and selection size; unlike TraverseSetControl.Hover, it returns
        /// nothing to the caller.
        /// </summary>
        public unsafe void Hover(uint x, uint y, uint selSize)
        {
            Module1.foj(mpControl, x, y, selSize);
        }
        public unsafe void AttachToScene()
        {
            Module1.fnw(mpControl);
        }
        public unsafe void DetachFromScene()
        {
            Module1.fnx(mpControl);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool d)
        {
            // Both explicit disposal (true) and finalization (false) reach ReleaseUnmanaged.
            if (d)
            {
                this.Destruct();
            }
            this.ReleaseUnmanaged();
        }
        public void Dispose()
        {
            // Dispose(true) runs before SuppressFinalize, so if it throws, the finalization
            // request stays in place.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    public partial class TraverseSetControl : IDisposable
    {
        /// <summary>
        /// Same pointer pattern as ConnectorSetControl, but over the traverse native type, with its
        /// own set of Module1 functions.
        /// </summary>
        unsafe private veltezo.traverseSetControl* mpControl;

        unsafe public double Diameter
        {
            get
            {
                return Module1.fng(mpControl);
            }
            set
            {
                Module1.fnh(mpControl, value);

            }
        }
        unsafe public double MillingCutPercentage
        {
            get
            {
                return Module1.fnk(mpControl);
            }
            set
            {
                Module1.fnl(mpControl, value);

            }
        }
        unsafe public double MillingCutObjectDist
        {
            get
            {
                return Module1.fnm(mpControl);
            }
            set
            {
                Module1.fnn(mpControl, value);

            }
        }

        unsafe public double DistToPrep
        {
            get
            {
                return Module1.fno(mpControl);
            }
            set
            {
                Module1.fnp(mpControl, value);
            }
        }
        private void Destruct()
        {
        }
        unsafe internal veltezo.traverseSetControl* unmanaged()
        {
            return mpControl;
        }
        /// <summary>
        /// The native result is marshalled as a one-byte boolean and returned unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Hover(uint x, uint y, uint selSize)
        {
            return Module1.fnr(mpControl, x, y, selSize);
        }
        /// <summary>
        /// Takes the same x, y and selSize triple as Hover and SetStart.
        /// </summary>
        public unsafe void CreateTraverse(uint x, uint y, uint selSize)
        {
            Module1.fnv(mpControl, x, y, selSize);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool StartSet()
        {
            // Copying the field into a local means the null check and the call see the same
            // pointer; when it is null, false is returned and no native code runs.
            var p = mpControl;

            if (p != null)
                return Module1.fnt(p);
            return false;
        }

        public unsafe void Reset()
        {
            var p = mpControl;

            // Like StartSet, this skips the call on a null pointer, while the other members pass
            // mpControl unchecked.
            if (p != null)
                Module1.fnu(p);
        }
        public unsafe void SetStart(uint x, uint y, uint selSize)
        {
            Module1.fns(mpControl, x, y, selSize);
        }
        public unsafe void AttachToScene()
        {
            Module1.fne(mpControl);
        }
        public unsafe void DetachFromScene()
        {
            Module1.fnf(mpControl);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool d)
        {
            // Mirrors ConnectorSetControl.Dispose(bool): Destruct runs only on explicit disposal,
            // and ReleaseUnmanaged runs in both cases.
            if (d)
            {
                this.Destruct();
            }
            this.ReleaseUnmanaged();
        }
        public void Dispose()
        {
            // Disposes before suppressing finalization, for the same reason as in
            // ConnectorSetControl.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
