/*
 * Wraps a native part type value as a managed object with identity, display and equality. The
 * value is an integer where -1 marks invalid. It comes from a native part type's first 16 bits,
 * from the named factory functions, or from FromPartTypeValue, which checks the value with the
 * native validator. Equality compares only the integer. IsFromBaseType compares base identifier
 * strings, which by default are the plain identifier strings.
 */
using System;

using Sylenix.Utils;

using System.Drawing;

namespace Sylenix.Dental
{
  public partial class PartType : IPartType, IDisposable
  {
		/// <summary>
		/// Reads the first two bytes of the native part type as an unsigned 16-bit value, so the
		/// result lies in 0 to 65535 and IsValid is true.
		/// </summary>
		unsafe public PartType(fmdental.partType* ptype)
		{
			mPartTypeVal = *(ushort*)ptype;
		}

		// don't use this one because of chance for confusion
		private PartType(int val)
		{
			mPartTypeVal = val;
		}

    /// <summary>
    /// -1 is the invalid mark and the value left by the parameterless constructor.
    /// </summary>
    private Int32 mPartTypeVal = -1;

		private PartType()
		{
		}

		private void finalizeInstance()
		{
		}

		// factory functions for known values
		unsafe public static PartType Coping()
		{
			return new PartType(fmdental.partType.coping());
		}
		unsafe public static PartType CopingFine()
		{
			return new PartType(fmdental.partType.copingFine());
		}
		unsafe public static PartType CopingBridge()
		{
			return new PartType(fmdental.partType.copingBridge());
		}
		unsafe public static PartType Crown()
		{
			return new PartType(fmdental.partType.crown());
		}
		unsafe public static PartType CrownBridge()
		{
			return new PartType(fmdental.partType.crownBridge());
		}
		unsafe public static PartType Telescope()
		{
			return new PartType(fmdental.partType.telescope());
		}
		unsafe public static PartType Abutment()
		{
			return new PartType(fmdental.partType.abutment());
		}
		unsafe public static PartType AbutmentCrown()
		{
			return new PartType(fmdental.partType.abutmentCrown());
		}
		unsafe public static PartType AbutmentBridge()
		{
			return new PartType(fmdental.partType.abutmentBridge());
		}
		unsafe public static PartType AbutmentCrownBridge()
		{
			return new PartType(fmdental.partType.abutmentCrownBridge());
		}
		unsafe public static PartType Overpress()
		{
			return new PartType(fmdental.partType.overpress());
		}
		unsafe public static PartType Onlay()
		{
			return new PartType(fmdental.partType.onlay());
		}
		unsafe public static PartType OnlayCrown()
		{
			return new PartType(fmdental.partType.onlayCrown());
		}
		unsafe public static PartType OnlayBridge()
		{
			return new PartType(fmdental.partType.onlayBridge());
		}
		unsafe public static PartType OnlayCrownBridge()
		{
			return new PartType(fmdental.partType.onlayCrownBridge());
		}
		unsafe public static PartType Test()
		{
			return new PartType(fmdental.partType.test());
		}
		unsafe public static PartType Bitesplint()
		{
			return new PartType(fmdental.partType.bitesplint());
		}
		unsafe public static PartType Model()
		{
			return new PartType(fmdental.partType.model());
		}
		unsafe public static PartType ModelStump()
		{
			return new PartType(fmdental.partType.modelStump());
		}
		// from a partType value held within an int key value (check against validity, may return invalid part  type)
		unsafe public static PartType FromPartTypeValue(int val)
		{
			// For example, a value the native check rejects yields a PartType holding -1, not
			// null, so callers test IsValid.
			if (fmdental.partType.isValidValue(val) != false)
				return new PartType(val);
			return new PartType(-1);
		}

		public int TypeValue
		{
			get { return mPartTypeVal; }
		}

		#region IPartType Members

		public virtual string IdentifierString
		{
			get { return StringID; }
		}

		/// <summary>
		/// Defaults to IdentifierString, so without an override a base match is the same as an
		/// identifier match.
		/// </summary>
		public virtual string BaseIdentifierString
		{
			get { return IdentifierString; }
		}

		/// <summary>
		/// ToString and DisplayString both return LocString.
		/// </summary>
		public override string ToString()
		{
			return LocString;
		}


		public virtual string DisplayString
		{
			get { return LocString; }
		}

		/// <summary>
		/// No icon unless a subclass overrides it.
		/// </summary>
		public virtual Bitmap Icon
		{
			get { return null; }
		}

		/// <summary>
		/// Any non-negative value counts as valid; only the -1 mark and other negatives fail.
		/// </summary>
		public virtual bool IsValid
		{
			get { return mPartTypeVal >= 0; }
		}

		public virtual bool EqualsPartType(object pOther)
		{
			return Equals(pOther);
		}

		/// <summary>
		/// Matches any IPartType with the same base identifier, not only a PartType; null or a
		/// non-IPartType gives false.
		/// </summary>
		public virtual bool IsFromBaseType (object pOther)
		{
			if (pOther == null)
				return false;
			IPartType other = pOther as IPartType;
			if (other == null) 
				return false;
			return BaseIdentifierString == other.BaseIdentifierString;
		}

		#endregion

		#region CS Standard Object equality mirror...
		/// <summary>
		/// Unlike MillTemplateType, two invalid PartTypes are equal here, since both hold -1.
		/// </summary>
		public override bool Equals(object pOther)
		{
			PartType partType = pOther as PartType;
			if (partType == null)
				return false;
			return mPartTypeVal == partType.mPartTypeVal;
		}

		/// <summary>
		/// The reference check comes first, so null == null is true, and a single null side is
		/// false before Equals is called.
		/// </summary>
		public static bool operator ==(PartType pt1, PartType pt2)
		{
			if (Object.ReferenceEquals(pt1, pt2))
				return true;
			if (Object.ReferenceEquals(pt1, null))
				return false;
			if (Object.ReferenceEquals(pt2, null))
				return false;
			return pt1.Equals(pt2);
		}

		public static bool operator !=(PartType pt1, PartType pt2)
		{
			if (Object.ReferenceEquals(pt1, pt2))
				return false;
			if (Object.ReferenceEquals(pt1, null))
				return true;
			if (Object.ReferenceEquals(pt2, null))
				return true;
			return ! pt1.Equals(pt2);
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

	public partial class PartTypeSet
	{
		public PartTypeSet()
		{
		}
	}
}
