/*
 * Identifies mill template types by a number and a string, and wraps native mill template jobs.
 * MillTemplateType uses UInt32.MaxValue as its no-number mark. An instance is valid when it has a
 * number or a non-empty string. Equality needs both parts to match on two valid instances.
 */
using System;
using Sylenix.Utils;

namespace Sylenix.Dental
{
	/// <summary>
	/// A MillTemplateType is a string combined with an integer value to be uniquely and quickly
	/// identifiable.
	/// </summary>	
	public partial class MillTemplateType : IDisposable
	{
        private MillTemplateType(int val, string str)
        {
            mTypeVal = (UInt32)val;
            mTypeStr = str;
        }

		/// <summary>
		/// Passing -1 casts to UInt32.MaxValue, the no-number mark; TypeValue casts it back, so it
		/// reads -1 again.
		/// </summary>
		private MillTemplateType(int val)
		{
			mTypeVal = (UInt32)val;
            mTypeStr = String.Empty;
		}

		private UInt32 mTypeVal = UInt32.MaxValue;
		private String mTypeStr = String.Empty;

        /// <summary>
        /// Leaves both fields at their defaults, with no number and an empty string, so IsValid is
        /// false.
        /// </summary>
        private MillTemplateType()
        {
        }

		private void finalizeInstance()
		{
		}

		public bool IsValid()
		{
            return mTypeVal != UInt32.MaxValue || (mTypeStr != null && mTypeStr != String.Empty);
		}

		public int TypeValue { get { return (int)mTypeVal; } }
        public string TypeString { get { return mTypeStr; } }

        /// <summary>
        /// Null unless the type is valid and part dependent; otherwise it is the part type's
        /// display string.
        /// </summary>
        public string LocString
        {
            get
            {
                if (IsValid() && IsPartDependent())
                    return GetPartType().DisplayString;
                return null;
            }
        }

		#region CS Standard Object equality mirror...
		/// <summary>
		/// Two invalid instances never compare equal through Equals, yet == returns true for the
		/// same reference before Equals is reached.
		/// </summary>
		public override bool Equals(object pOther)
		{
			MillTemplateType mtt = pOther as MillTemplateType;
			if (mtt == null)
				return false;

			if (!IsValid() || !mtt.IsValid())
				return false;

			// Matches only when both the number and the string agree.
			return mTypeVal == mtt.mTypeVal && mTypeStr == mtt.mTypeStr;
		}

        /// <summary>
        /// Null on both sides is equal, and null on one side is not.
        /// </summary>
        public static bool operator ==(MillTemplateType pt1, MillTemplateType pt2)
        {
            if (Object.ReferenceEquals(pt1, pt2))
                return true;
            if (Object.ReferenceEquals(pt1, null))
                return false;
            if (Object.ReferenceEquals(pt2, null))
                return false;
            return pt1.Equals(pt2);
        }

        public static bool operator !=(MillTemplateType pt1, MillTemplateType pt2)
        {
            if (Object.ReferenceEquals(pt1, pt2))
                return false;
            if (Object.ReferenceEquals(pt1, null))
                return true;
            if (Object.ReferenceEquals(pt2, null))
                return true;
            return !pt1.Equals(pt2);
        }
		#endregion

		#region dispose pattern
		protected virtual void Dispose(bool bDisposing)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}

	public partial class MillTemplateJob : DomainObject
    {
        private unsafe void setMillTemplateJob(fmdental.millTemplateJob* p)
        {
            UInt32 tchObjID = (UInt32)p->get_touchObjID();
            if (tchObjID != 0)
            {
                Int32 relPtrVal = (Int32)tchObjID + kPtrOffsetTouchableObj;		// calculate absolute ptr
                SetUnmanaged(relPtrVal);
            }
        }


		/// <summary>
		/// Reads the native hidden flag directly; there is no setter.
		/// </summary>
		public unsafe Boolean Hidden
		{
			get { return millTemplateJob()->hidden; }
		}
    }

	public class MillTemplateJobSet
	{
		public MillTemplateJobSet()
		{
		}
	}
}
