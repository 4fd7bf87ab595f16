// Stands in for the native engine core of the kernel (not in the tree).
namespace Sylenix.Geo.geometricShapes
{
    /// <summary>
    /// A corner added to a screw channel's external geometry, as an 8-byte vector element (the
    /// kernel counts 8-byte elements): the key of the corner.
    /// </summary>
    public struct fm_horn2Shape
    {
        public long mKey;
    }
}
