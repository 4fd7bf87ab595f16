using System;

namespace Sylenix.Dental
{
    /// <summary>
    /// Plain settings holder: the constructor sets nothing, so every double starts at 0.0 and
    /// AlgoType at 0 until a caller assigns them.
    /// </summary>
    public class SLMSupportStructureParams
    {
        public SLMSupportStructureParams()
        {
        }

        public double PinDiameter { get; set; }
        public double ConDiameter { get; set; }
        public double ConHighness { get; set; }
        public double ConGoInside { get; set; }
        public double BarDiameter { get; set; }
        public double BarDistance { get; set; }
        public double BarZOffset { get; set; }
        public double ResampleRes { get; set; }
        public double InnerDistance { get; set; }
        public double BorderLength { get; set; }
        public double MaximumAngle { get; set; }
        public double SurfaceAreas { get; set; }
        public double SafetyOffset { get; set; }
        public uint AlgoType { get; set; }
        
    };






    public class SLMSupportStructures
    {
        public SLMSupportStructures()
        {
        }
        


    }










    /// <summary>
    /// Each value is a distinct power of two, so values can be OR-ed together as bits, e.g. Onlay |
    /// Coping gives 3.
    /// </summary>
    public enum FeatureCurveType
    {
        UserDefArea = 16,
        Emergence =  8,
        Abutmentbase = 4,
        Onlay = 2,
        Coping = 1
    };



    public class FeatureCurve :  DomainObject,  IDeleteable
    {
        /// <summary>
        /// Links this object to a native handle taken from the structure at pPrep; a zero value
        /// leaves the object unlinked because SetUnmanaged is skipped.
        /// </summary>
        private unsafe void setFeatureCurve(fm.du* pPrep)
        {
            // The pointer is read as an Int32 array and element 1 (byte offset 4) is taken, then
            // reinterpreted as unsigned.
            uint hMesh = (UInt32)(*((Int32*)pPrep + 1));
            if (hMesh != 0)
            {
                // The handle is offset before storing, e.g. a read value of 100 becomes 100 +
                // kPtrOffsetTouchableObj.
                int handle = (int)hMesh + kPtrOffsetTouchableObj;
                SetUnmanaged(handle);
            }
        }
    }



    public partial class SLMSupportStructure : DomainObject, IDeleteable
    {

        /// <summary>
        /// Same steps as setFeatureCurve: read the second Int32 of the native structure, and only
        /// when it is nonzero add the offset and pass it to SetUnmanaged.
        /// </summary>
        private unsafe void setSLMSupportStructure(fm.xv* pSLMSS)
        {
            uint hMesh = (UInt32)(*((Int32*)pSLMSS + 1));
            if (hMesh != 0)
            {
                int handle = (int)hMesh + kPtrOffsetTouchableObj;
                SetUnmanaged(handle);
            }
        }
    }



    public partial class SLMSupportPinEditControl : IDisposable
    {
        /// <summary>
        /// Native pointer that every member below passes straight to Module1 calls; no member
        /// checks it for null first.
        /// </summary>
        unsafe veltezo.slmSupportPinEditControl* mpControl;

        /// <summary>
        /// Neither accessor stores the value in managed code: both go through mpControl on each
        /// access.
        /// </summary>
        public unsafe double Size 
        { 
            get 
            {
                return Module1.gpv(mpControl);
            }
            set 
            {
                Module1.gpw(mpControl, value);
            }
        }

        /// <summary>
        /// Hands out the raw pointer to code in the same assembly without copying or transferring
        /// it.
        /// </summary>
        internal unsafe veltezo.slmSupportPinEditControl* unmanaged()
        {
            return mpControl;
        }



        unsafe public void DeletePin()
        {
            Module1.gpx(mpControl);
        }

        unsafe public void Hover(uint x, uint y, uint selSize)
        {
            Module1.gpy(mpControl, x, y, selSize);
        }


        /// <summary>
        /// The bool result is marshalled as a single byte, which keeps it the same size as the
        /// native return value.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        unsafe public bool StartModify(uint x, uint y, uint selSize)
        {
            return Module1.gpz(mpControl, x, y, selSize);
        }


        unsafe public void Modify(uint x, uint y)
        {
            Module1.gqa(mpControl, x, y);
        }


        unsafe public void EndModify(uint x, uint y)
        {
            Module1.gqb(mpControl, x, y);
        }


        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        unsafe public bool ErasePoint(uint x, uint y, uint selSize)
        {
            return Module1.gqc(mpControl, x, y, selSize);
        }


        /// <summary>
        /// Attach and detach only forward the pointer; no managed state records whether the control
        /// is attached.
        /// </summary>
        unsafe public void AttachToScene()
        {
            Module1.gps(mpControl);
        }


        unsafe public void DetachFromScene()
        {
            Module1.gpt(mpControl);
        }



        /// <summary>
        /// Calls Dispose(true), then GC.SuppressFinalize so the garbage collector does not run this
        /// object's finalizer.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }



}
