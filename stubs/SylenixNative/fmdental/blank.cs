// Stands in for the native engine core of the kernel (not in the tree): the native blank
// geometries and blank types and their sets.
using fmUtils;

namespace fmdental
{
    public struct blankGeometry
    {
        /// <summary>Values of get_blank_type (the kernel casts them to BlankGeometryType).</summary>
        public const int kBox = 1, kCylinder = 2, kDisc = 3;

        public int mTouchObjID;
        public bool local_only;
        public bool mUserdefined;
        public bool mIposDataValid;
        public int mBlankType;
        public double mToleranceDiameter;
        public double mToleranceHeight;
        public double mToleranceDepth;
        public double mToleranceWidth;
        public double mWidth;
        public double mDepth;
        public double mHeight;
        public double mDiameter;
        public double mIposHoleOccDiameter;

        public int get_touchObjID() { return mTouchObjID; }
        public bool get_isUserdefinedGeometry() { return mUserdefined; }
        public double get_geom_tolerance_diameter() { return mToleranceDiameter; }
        public void set_geom_tolerance_diameter(double v) { mToleranceDiameter = v; }
        public double get_geom_tolerance_height() { return mToleranceHeight; }
        public void set_geom_tolerance_height(double v) { mToleranceHeight = v; }
        public double get_geom_tolerance_depth() { return mToleranceDepth; }
        public void set_geom_tolerance_depth(double v) { mToleranceDepth = v; }
        public double get_geom_tolerance_width() { return mToleranceWidth; }
        public void set_geom_tolerance_width(double v) { mToleranceWidth = v; }
        public double get_geom_width() { return mWidth; }
        public double get_geom_depth() { return mDepth; }
        public double get_geom_height() { return mHeight; }
        public double get_geom_diameter() { return mDiameter; }
        public int get_blank_type() { return mBlankType; }
        public bool get_is_ipos_data_valid() { return mIposDataValid; }
        public double get_ipos_hole_occ_diam_estimate() { return mIposHoleOccDiameter; }

        public void set_disc_param(double diameter, double height)
        {
            mBlankType = kDisc;
            mDiameter = diameter;
            mHeight = height;
        }

        /// <summary>A cylinder lies along its width: its height and depth are its diameter.</summary>
        public void set_cylinder_param(double diameter, double width)
        {
            mBlankType = kCylinder;
            mDiameter = mHeight = mDepth = diameter;
            mWidth = width;
        }

        public void set_box_param(double width, double depth, double height)
        {
            mBlankType = kBox;
            mWidth = width;
            mDepth = depth;
            mHeight = height;
        }

        public static unsafe blankGeometry* Create() { return NativeAllocator.NewTouchable<blankGeometry>(); }
    }

    public struct blankType
    {
        public int mTouchObjID;
        public bool local_only;
        public bool mUserdefinedGeometry;

        public int get_touchObjID() { return mTouchObjID; }
        public bool get_isUserdefinedGeometry() { return mUserdefinedGeometry; }

        public static unsafe blankType* Create() { return NativeAllocator.NewTouchable<blankType>(); }
    }

    /// <summary>The engine's set of blank geometries, shared by all its users.</summary>
    public struct blankGeometrySet
    {
        public static unsafe blankGeometrySet* Instance() { return SharedInstance<blankGeometrySet>.Acquire(); }
        public static void Releaser() { SharedInstance<blankGeometrySet>.Release(); }
    }

    /// <summary>The engine's set of blank types, shared by all its users.</summary>
    public struct blankTypeSet
    {
        public static unsafe blankTypeSet* Instance() { return SharedInstance<blankTypeSet>.Acquire(); }
        public static void Releaser() { SharedInstance<blankTypeSet>.Release(); }
    }
}
