using Sylenix.Geo;

namespace Sylenix.Graphics
{
    /// <summary>
    /// Stands in for a point marker of the 3D engine (which is not in the tree): the point and
    /// the edge length (in pixels) of its marker.
    /// </summary>
    public class PointEntity : Drawable
    {
        public PointEntity(Point3d point)
        {
            Point = point;
        }

        public Point3d Point { get; private set; }

        public double EdgeLength { get; set; }

        internal override BoundingBox3d GetBounds(double pixelSize)
        {
            return Point != null ? Around(Point, EdgeLength * pixelSize / 2.0) : null;
        }
    }
}
