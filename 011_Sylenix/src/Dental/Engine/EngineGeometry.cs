using System;
using System.Collections.Generic;
using Sylenix.Geo;

namespace Sylenix.Dental
{
    /// <summary>
    /// The places the engine stand-ins (scene, nesting, calculation) work with, all in world
    /// coordinates: the blank is centred at the origin (its geometry's width along X, depth
    /// along Y, height along Z; a disc or cylinder takes its diameter for width and depth), a
    /// part is its nested part's bounding box.
    /// </summary>
    internal static class EngineGeometry
    {
        public static BoundingBox3d BlankBox(Blank blank)
        {
            BlankGeometry geom = blank != null && blank.Type != null ? blank.Type.Geom : null;
            if (geom == null)
                return null;
            bool round = geom.Type == BlankGeometryType.Disc || geom.Type == BlankGeometryType.Cylinder;
            double w = round ? geom.Diameter : geom.Width;
            double d = round ? geom.Diameter : geom.Depth;
            double h = geom.Height;
            if (w <= 0 || d <= 0 || h <= 0)
                return null;
            return new BoundingBox3d(new Point3d(-w / 2, -d / 2, -h / 2), new Point3d(w / 2, d / 2, h / 2));
        }

        public static BoundingBox3d PartBox(NestedPart np)
        {
            return np != null && !np.IsDeleted() ? np.BoundingBox : null;
        }

        /// <summary>
        /// The pieces an object other than a part or the blank is drawn as, each as its current
        /// box.
        /// </summary>
        public static List<Func<BoundingBox3d>> PiecesOf(object obj)
        {
            List<Func<BoundingBox3d>> pieces = new List<Func<BoundingBox3d>>();
            pieces.Add(() => null);
            return pieces;
        }

        public static BoundingBox3d Copy(BoundingBox3d b)
        {
            return b == null ? null : new BoundingBox3d(new Point3d(b.Minimum.X, b.Minimum.Y, b.Minimum.Z), new Point3d(b.Maximum.X, b.Maximum.Y, b.Maximum.Z));
        }
    }
}
