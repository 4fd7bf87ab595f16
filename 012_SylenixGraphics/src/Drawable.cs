using System;
using Sylenix.Geo;
using Sylenix.Utils;

namespace Sylenix.Graphics
{
    /// <summary>
    /// Stands in for a drawable entity of the 3D engine (which is not in the tree): it keeps how
    /// it is to be drawn and where it lies (its bounding box, for picking); nothing is rendered.
    /// </summary>
    public class Drawable : WrappedUnmanaged
    {
        private Func<BoundingBox3d> mBounds;

        public Drawable()
        {
        }

        /// <summary>A drawable whose place is the current box of what it draws.</summary>
        internal Drawable(Func<BoundingBox3d> bounds)
        {
            mBounds = bounds;
        }

        public System.Drawing.Color Color { get; set; }

        /// <summary>
        /// The box the drawable covers in world coordinates, for a view of pixelSize millimetres
        /// per pixel; null when it has no place.
        /// </summary>
        internal virtual BoundingBox3d GetBounds(double pixelSize)
        {
            return mBounds != null ? mBounds() : null;
        }

        internal static BoundingBox3d Around(Point3d p, double half)
        {
            return new BoundingBox3d(new Point3d(p.X - half, p.Y - half, p.Z - half), new Point3d(p.X + half, p.Y + half, p.Z + half));
        }
    }
}
