using System;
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

        internal override BoundingBox3d GetBounds(double pixelSize)
        {
            if (Polyline == null || Polyline.Count == 0)
                return null;
            double half = Linewidth * pixelSize / 2.0;
            BoundingBox3d box = Around(Polyline.Point(0), half);
            for (uint i = 1; i < Polyline.Count; i++)
            {
                Point3d p = Polyline.Point(i);
                box.Minimum = new Point3d(Math.Min(box.Minimum.X, p.X - half), Math.Min(box.Minimum.Y, p.Y - half), Math.Min(box.Minimum.Z, p.Z - half));
                box.Maximum = new Point3d(Math.Max(box.Maximum.X, p.X + half), Math.Max(box.Maximum.Y, p.Y + half), Math.Max(box.Maximum.Z, p.Z + half));
            }
            return box;
        }
    }
}
