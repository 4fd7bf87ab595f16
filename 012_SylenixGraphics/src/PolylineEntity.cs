using Sylenix.Geo;

namespace Sylenix.Graphics
{
    /// <summary>
    /// Stands in for a polyline of the 3D engine (which is not in the tree): the polyline and the
    /// width (in pixels) it is drawn with.
    /// </summary>
    public class PolylineEntity : Drawable
    {
        public PolylineEntity(Polyline3d polyline)
        {
            Polyline = polyline;
        }

        public Polyline3d Polyline { get; private set; }

        public double Linewidth { get; set; }
    }
}
