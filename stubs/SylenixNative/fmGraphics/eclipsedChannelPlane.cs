// Stands in for the native engine core of the kernel (not in the tree).
namespace fmGraphics
{
    /// <summary>
    /// A plane added to a screw channel's external geometry, as an 8-byte vector element (the
    /// kernel counts 8-byte elements): the key of the plane.
    /// </summary>
    public struct eclipsedChannelPlane
    {
        public long mKey;
    }
}
