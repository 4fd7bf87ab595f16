// Stands in for the native engine core of the kernel (not in the tree): the touchable objects
// of the fm namespace. Each keeps its touch-object ID in its first Int32 (see
// fmUtils.HandleTable) and only the values the kernel reads and writes.
using fmUtils;

namespace fm
{
    /// <summary>
    /// The leading part of fmdental.part (one native object under two names): the kernel binds
    /// through this one and reads through fmdental.part.
    /// </summary>
    public struct part
    {
        public int mTouchObjID;

        public int get_touchObjID() { return mTouchObjID; }
    }

    public struct blank
    {
        public int mTouchObjID;

        public int get_touchObjID() { return mTouchObjID; }

        public static unsafe blank* Create() { return NativeAllocator.NewTouchable<blank>(); }
    }

    public struct sinterPin
    {
        public int mTouchObjID;
        public double mPinDiameter;

        public int get_touchObjID() { return mTouchObjID; }
        public double get_pinDiameter() { return mPinDiameter; }
        public void set_pinDiameter(double v) { mPinDiameter = v; }

        public static unsafe sinterPin* Create() { return NativeAllocator.NewTouchable<sinterPin>(); }
    }

    public struct connector
    {
        public int mTouchObjID;
        public double mDiameter;
        public double mMillingCutPerc;
        public double mMillingCutObjDist;
        public bool mBlankDependent;

        public int get_touchObjID() { return mTouchObjID; }
        public double get_diameter() { return mDiameter; }
        public void set_diameter(double v) { mDiameter = v; }
        public double get_millingCutPerc() { return mMillingCutPerc; }
        public void set_millingCutPerc(double v) { mMillingCutPerc = v; }
        public double get_millingCutObjDist() { return mMillingCutObjDist; }
        public void set_millingCutObjDist(double v) { mMillingCutObjDist = v; }
        public bool get_blankDependent() { return mBlankDependent; }
        public void set_blankDependent(bool v) { mBlankDependent = v; }

        public static unsafe connector* Create() { return NativeAllocator.NewTouchable<connector>(); }
    }

    public struct sinterFrame
    {
        public int mTouchObjID;
        /// <summary>How the frame came out of its construction (0: constructed).</summary>
        public uint mConstructedFrom;
        public double mWallThickness;
        public double mBaseHeight;
        public double mBaseExtendedWidth;
        public double mSupportPlateThickness;
        public double mSupportPlateCenterOffset;

        public int get_touchObjID() { return mTouchObjID; }
        public double get_wallThickness() { return mWallThickness; }
        public void set_wallThickness(double v) { mWallThickness = v; }
        public double get_baseHeight() { return mBaseHeight; }
        public void set_baseHeight(double v) { mBaseHeight = v; }
        public double get_baseExtendedWidth() { return mBaseExtendedWidth; }
        public void set_baseExtendedWidth(double v) { mBaseExtendedWidth = v; }
        public double get_supportPlateThickness() { return mSupportPlateThickness; }
        public void set_supportPlateThickness(double v) { mSupportPlateThickness = v; }
        public double get_supportPlateCenterOffset() { return mSupportPlateCenterOffset; }
        public void set_supportPlateCenterOffset(double v) { mSupportPlateCenterOffset = v; }
        /// <summary>A frame has a support plate when the plate has a thickness.</summary>
        public bool get_usesSupportPlate() { return mSupportPlateThickness > 0; }
        public uint get_uiConstructedFrom() { return mConstructedFrom; }

        public static unsafe sinterFrame* Create() { return NativeAllocator.NewTouchable<sinterFrame>(); }
    }

    /// <summary>
    /// Touchable whose touch-object ID sits in its second Int32 slot (the kernel reads it there).
    /// </summary>
    public struct du
    {
        public int mHead;
        public int mTouchObjID;

        public static unsafe du* Create() { return NativeAllocator.NewTouchable<du>(null, 1); }
    }

    /// <summary>
    /// Laid out as du: the touch-object ID in the second Int32 slot.
    /// </summary>
    public struct xv
    {
        public int mHead;
        public int mTouchObjID;

        public static unsafe xv* Create() { return NativeAllocator.NewTouchable<xv>(null, 1); }
    }
}
