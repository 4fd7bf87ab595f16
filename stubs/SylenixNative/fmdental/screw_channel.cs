// Stands in for the native engine core of the kernel (not in the tree): the native screw
// channel.
using System;
using System.Runtime.InteropServices;
using fmUtils;

namespace fmdental
{
    /// <summary>
    /// Explicit layout: the kernel reads the vectors of the planes and corners added to the
    /// external geometry at byte offsets 148 and 164.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 180)]
    public unsafe struct screw_channel
    {
        [FieldOffset(0)] public int mTouchObjID;
        [FieldOffset(8)] public double mMaxRadius;
        [FieldOffset(16)] public double mMinRadius;
        [FieldOffset(24)] public double mThreadStartOffset;
        [FieldOffset(32)] public double mThreadEndOffset;
        [FieldOffset(40)] public double mXYShiftExternGeom;
        /// <summary>The radius the external geometry was last placed for.</summary>
        [FieldOffset(48)] public double mExternGeomRadius;
        [FieldOffset(148)] public std.vector<fmGraphics.eclipsedChannelPlane> m_extraPlanes;
        [FieldOffset(164)] public std.vector<Sylenix.Geo.geometricShapes.fm_horn2Shape> m_extraErosionParts;

        public int get_touchObjID() { return mTouchObjID; }
        public double get_max_radius() { return mMaxRadius; }
        /// <summary>
        /// The smallest radius of the channel form (the same for either answer of the flag here,
        /// the stand-in keeping no thread geometry).
        /// </summary>
        public double get_min_radius(bool includeThread) { return mMinRadius; }
        public double get_thread_start_offset() { return mThreadStartOffset; }
        public void set_thread_start_offset(double v) { mThreadStartOffset = v; }
        public double get_thread_end_offset() { return mThreadEndOffset; }
        public void set_thread_end_offset(double v) { mThreadEndOffset = v; }
        public double get_xy_shift_extern_geom() { return mXYShiftExternGeom; }
        public void set_xy_shift_extern_geom(double v) { mXYShiftExternGeom = v; }

        public void update_extern_geom_to_changed_radius()
        {
            mExternGeomRadius = mMaxRadius;
        }

        public static screw_channel* Create()
        {
            return NativeAllocator.NewTouchable<screw_channel>(destroy);
        }

        static void destroy(IntPtr p)
        {
            screw_channel* self = (screw_channel*)p;
            self->m_extraPlanes.clear();
            self->m_extraErosionParts.clear();
            NativeAllocator.Delete(self);
        }
    }
}
