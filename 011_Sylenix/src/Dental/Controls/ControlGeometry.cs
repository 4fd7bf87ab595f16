using Sylenix.Geo;
using Sylenix.Graphics;

namespace Sylenix.Dental
{
    /// <summary>What the draw controls find under the mouse.</summary>
    internal static class ControlGeometry
    {
        /// <summary>
        /// Where the view ray at the pixel first meets the part's mesh, in part coordinates;
        /// null when it misses or there is no part or scene.
        /// </summary>
        public static Point3d PartPointAt(Scene scene, NestedPart part, uint x, uint y)
        {
            if (scene == null || part == null || part.Part == null)
                return null;
            Point3d origin;
            Vector3d dir;
            scene.GetViewRayAt(x, y, out origin, out dir);
            Point3d hit = part.CalculateMinimumIntersectionPoint(origin, dir);
            return hit != null ? part.PartToWorldTransformation.Inverse() * hit : null;
        }

        /// <summary>Distance from the point to the view ray at the pixel.</summary>
        public static double DistanceToRay(Scene scene, uint x, uint y, Point3d p)
        {
            Point3d origin;
            Vector3d dir;
            scene.GetViewRayAt(x, y, out origin, out dir);
            Vector3d d = dir.Unit(), w = p - origin;
            return (w - d * w.Dot(d)).Length;
        }

        /// <summary>
        /// Where the view ray at the pixel meets the plane through the point at right angles to
        /// the view.
        /// </summary>
        public static Point3d PointInViewPlane(Scene scene, uint x, uint y, Point3d through)
        {
            Point3d origin;
            Vector3d dir;
            scene.GetViewRayAt(x, y, out origin, out dir);
            Vector3d d = dir.Unit();
            return origin + d * (through - origin).Dot(d);
        }
    }
}
