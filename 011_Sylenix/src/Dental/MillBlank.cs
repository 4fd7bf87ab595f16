/*
 * Wraps native blank geometries and blank types as property objects and holds their named sets.
 * BlankGeometry and BlankType attach to native objects through their set methods, which add
 * kPtrOffsetTouchableObj to a nonzero touch object ID. After that, every property reads or writes
 * through the native accessor. Geometry dimensions are read-only and change only through the
 * per-shape Set...Params calls, while the tolerances can be set one by one. The two set classes
 * release their native set on Dispose.
 */
using System;
using System.Linq;
using Sylenix.Utils;

namespace Sylenix.Dental
{
  /// <summary>
  /// This object derives from Properties and can be used as a convenient
  /// member of a PropertiesControlBase derived dialog.
  /// </summary>
  public partial class BlankGeometry : Properties, IComparable
  {
    #region unmanaged private functions
    private unsafe void setBlankGeometry(fmdental.blankGeometry* p)
    {
      UInt32 tchObjID = (UInt32)p->get_touchObjID();
      // An ID of zero leaves the object unbound, because SetUnmanaged is not called.
      if (tchObjID != 0)
      {
        Int32 relPtrVal = (Int32)tchObjID + kPtrOffsetTouchableObj;		// calculate absolute ptr
        SetUnmanaged(relPtrVal);
      }
    }
    #endregion

    #region public methods that make sense
    /// <summary>
    /// local_only is read as a field, not through a getter as the other properties are.
    /// </summary>
    public unsafe Boolean IsLocalOnly { get { return blankGeometry()->local_only; } }
    
    public unsafe Boolean IsUserdefined { get { return blankGeometry()->get_isUserdefinedGeometry(); } }

		/// <summary>
		/// Tolerances, unlike the dimensions below, have setters and are written straight through
		/// to the native geometry.
		/// </summary>
		public unsafe double DiameterTolerance
		{
			get { return blankGeometry()->get_geom_tolerance_diameter(); }
			set { blankGeometry()->set_geom_tolerance_diameter(value); }
		}
    
		public unsafe double HeightTolerance
		{
			get { return blankGeometry()->get_geom_tolerance_height(); }
			set { blankGeometry()->set_geom_tolerance_height(value);}
		}
		
    public unsafe double DepthTolerance
		{
			get { return blankGeometry()->get_geom_tolerance_depth(); }
			set { blankGeometry()->set_geom_tolerance_depth(value);}
		}
		
    public unsafe double WidthTolerance
		{
			get { return blankGeometry()->get_geom_tolerance_width(); }
			set { blankGeometry()->set_geom_tolerance_width(value);}
		}
    
    public unsafe Double Width { get { return blankGeometry()->get_geom_width(); }}
    public unsafe Double Depth { get { return blankGeometry()->get_geom_depth(); }}
    public unsafe Double Height { get { return blankGeometry()->get_geom_height(); }}
    public unsafe Double Diameter { get { return blankGeometry()->get_geom_diameter(); }}
    /// <summary>
    /// Casts the native blank type code straight to BlankGeometryType, so the two numberings must
    /// stay aligned.
    /// </summary>
    public unsafe BlankGeometryType Type { get { return (BlankGeometryType) blankGeometry()->get_blank_type(); } }
    
    /// <summary>
    /// Dimensions go in as a set per shape: a disc takes diameter and height, a cylinder takes
    /// diameter and width, and a box takes width, depth and height.
    /// </summary>
    public unsafe void SetDiscParams(double diameter, double height)
    {
      blankGeometry()->set_disc_param(diameter, height);
    }
    public unsafe void SetCylinderParams(double diameter, double width)
    {
      blankGeometry()->set_cylinder_param(diameter, width);
    }
    public unsafe void SetBoxParams(double width, double depth, double height)
    {
      blankGeometry()->set_box_param(width, depth, height);
    }

		public unsafe Boolean ImplantPositionDataValid
		{
			get { return blankGeometry()->get_is_ipos_data_valid(); }
		}
		public unsafe double ScrewHoleOccDiameter
		{
			get { return blankGeometry()->get_ipos_hole_occ_diam_estimate(); }
		}
    #endregion
  }

  /// <summary>
  /// This class holds named blank geometries.
  /// </summary>
  public partial class BlankGeometrySet : IDisposable
  {
    private unsafe fmdental.blankGeometrySet* mpInstance = null;
    private unsafe void release()
    {
        if (mpInstance != null)
        {
            // The field is cleared before Releaser runs, so a second release or Dispose call finds
            // null and does not release again.
            mpInstance = null;
            fmdental.blankGeometrySet.Releaser();
        }

    }

    #region IDisposable Members

    /// <summary>
    /// Releases only on an explicit Dispose; a call with false does nothing.
    /// </summary>
    protected virtual void Dispose(bool bDisposing)
    {
        if (bDisposing)
        {
            release();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion
  }


  /// <summary>
  /// This object derives from Properties and can be used as a convenient
  /// member of a PropertiesControlBase derived dialog.
  /// </summary>
  public partial class BlankType : Properties, IComparable
  {
    #region unmanaged private functions
    private unsafe void setBlankType(fmdental.blankType* p)
    {
      UInt32 tchObjID = (UInt32)p->get_touchObjID();
      if (tchObjID != 0)
      {
        Int32 relPtrVal = (Int32)tchObjID + kPtrOffsetTouchableObj;		// calculate absolute ptr
        SetUnmanaged(relPtrVal);
      }
    }
    #endregion

    #region public methods that make sense
    public unsafe Boolean IsLocalOnly { get { return blankType()->local_only; } }

    public unsafe Boolean IsUserdefined { get { return blankType()->get_isUserdefinedGeometry(); } }

    #endregion
  }

  /// <summary>
  /// This class holds named blank types.
  /// </summary>
  public partial class BlankTypeSet : IDisposable
  {
    private unsafe fmdental.blankTypeSet* mpInstance = null;
    private unsafe void release()
    {
        if (mpInstance != null)
        {
            mpInstance = null;
            // This uses the same order as in BlankGeometrySet: the field is cleared first and then
            // the set is released, so the release happens at most once per instance.
            fmdental.blankTypeSet.Releaser();
        }

    }

    #region IDisposable Members

    protected virtual void Dispose(bool bDisposing)
    {
        if (bDisposing)
        {
            release();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion
  }

}
