using System;

namespace Sylenix.Geo
{
    /// <summary>
    /// An axis-parallel box. Minimum and Maximum are the stored corner points, so changing their
    /// coordinates changes the box.
    /// </summary>
    public class BoundingBox3d : IDisposable
    {
        public BoundingBox3d() : this(new Point3d(), new Point3d())
        {
        }

        public BoundingBox3d(Point3d minimum, Point3d maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public Point3d Minimum { get; set; }
        public Point3d Maximum { get; set; }

        /// <summary>
        /// The extent along X.
        /// </summary>
        public double Width
        {
            get { return Maximum.X - Minimum.X; }
        }

        /// <summary>
        /// The extent along Y.
        /// </summary>
        public double Depth
        {
            get { return Maximum.Y - Minimum.Y; }
        }

        /// <summary>
        /// The extent along Z.
        /// </summary>
        public double Height
        {
            get { return Maximum.Z - Minimum.Z; }
        }

        public void Dispose()
        {
        }
    }
}
