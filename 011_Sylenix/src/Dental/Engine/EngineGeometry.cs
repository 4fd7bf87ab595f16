using System;
using System.Collections.Generic;
using Sylenix.Geo;

namespace Sylenix.Dental
{
    /// <summary>
    /// The places the engine stand-ins (scene, nesting, calculation) work with, all as boxes in
    /// world coordinates: the blank is centred at the origin (its geometry's width along X, depth
    /// along Y, height along Z; a disc takes its diameter for width and depth, a cylinder lies
    /// along X, its width long, its diameter for depth and height), a part is its nested part's
    /// bounding box, the objects on a part are boxes about them.
    /// </summary>
    internal static class EngineGeometry
    {
        public static BoundingBox3d BlankBox(Blank blank)
        {
            BlankGeometry geom = blank != null && blank.Type != null ? blank.Type.Geom : null;
            if (geom == null)
                return null;
            bool disc = geom.Type == BlankGeometryType.Disc, cylinder = geom.Type == BlankGeometryType.Cylinder;
            double w = disc ? geom.Diameter : geom.Width;
            double d = disc || cylinder ? geom.Diameter : geom.Depth;
            double h = cylinder ? geom.Diameter : geom.Height;
            if (w <= 0 || d <= 0 || h <= 0)
                return null;
            return new BoundingBox3d(new Point3d(-w / 2, -d / 2, -h / 2), new Point3d(w / 2, d / 2, h / 2));
        }

        public static BoundingBox3d PartBox(NestedPart np)
        {
            return np != null && !np.IsDeleted() ? np.BoundingBox : null;
        }

        /// <summary>A prep line's box in the world.</summary>
        public static BoundingBox3d PrepLineBox(NestedPart np, PrepLine line)
        {
            List<Point3d> pts = new List<Point3d>();
            Matrix3d m = np.PartToWorldTransformation;
            for (uint i = 0; line.Curve != null && i < line.Curve.Count; i++)
                pts.Add(m * line.Curve.Point(i));
            return Box(pts, 0);
        }

        /// <summary>A screw channel's box in the world: its axis, four radii long from the centre, and its radius about it.</summary>
        public static BoundingBox3d ScrewChannelBox(NestedPart np, ScrewChannel sc)
        {
            Matrix3d m = np.PartToWorldTransformation;
            double r = Math.Max(sc.MaxRadius, 0.1);
            Point3d c = sc.Center;
            return Box(new List<Point3d> { m * c, m * (c + sc.MainAxis.Unit() * (4 * r)) }, r);
        }

        /// <summary>
        /// The pieces an object other than a part or the blank is drawn as, each as its current
        /// box: a connector as its bar; a sinter pin as its foot, shaft, head and outline (the
        /// pin stands a diameter high on its position); anything else as one piece without a
        /// place.
        /// </summary>
        public static List<Func<BoundingBox3d>> PiecesOf(object obj)
        {
            List<Func<BoundingBox3d>> pieces = new List<Func<BoundingBox3d>>();
            Connector con = obj as Connector;
            SinterPin pin = obj as SinterPin;
            if (con != null)
                pieces.Add(() => ConnectorBox(con));
            else if (pin != null)
            {
                pieces.Add(() => PinBox(pin, 0, 0));
                pieces.Add(() => PinBox(pin, 0, 1));
                pieces.Add(() => PinBox(pin, 1, 1));
                pieces.Add(() => Box(new List<Point3d> { PinPoint(pin, 0), PinPoint(pin, 1) }, pin.Diameter / 2));
            }
            else
                pieces.Add(() => null);
            return pieces;
        }

        public static BoundingBox3d ConnectorBox(Connector con)
        {
            if (con.NestedPart == null || con.AnchorPos == null || con.EndPos == null)
                return null;
            Matrix3d m = con.NestedPart.NestedPartToWorldTransformation;
            return Box(new List<Point3d> { m * con.AnchorPos, m * con.EndPos }, con.Diameter / 2);
        }

        /// <summary>A point of the pin's axis in the world, at the fraction t of its height.</summary>
        private static Point3d PinPoint(SinterPin pin, double t)
        {
            Point3d p = pin.Position ?? new Point3d();
            return pin.PinToWorldTrafo * new Point3d(p.X, p.Y, p.Z + t * pin.Diameter);
        }

        private static BoundingBox3d PinBox(SinterPin pin, double from, double to)
        {
            return Box(new List<Point3d> { PinPoint(pin, from), PinPoint(pin, to) }, pin.Diameter / 4);
        }

        /// <summary>A sinter frame's box in the world: the part's box widened by the wall and extended width, down to the base height below it.</summary>
        public static BoundingBox3d FrameBox(NestedPart np)
        {
            BoundingBox3d b = np.BoundingBox;
            SinterFrame f = np.SFrame;
            double w = f.WallThickness + f.BaseExtendedWidth;
            return new BoundingBox3d(new Point3d(b.Minimum.X - w, b.Minimum.Y - w, b.Minimum.Z - f.BaseHeight), new Point3d(b.Maximum.X + w, b.Maximum.Y + w, b.Maximum.Z));
        }

        /// <summary>The box of the points, widened by the margin; null without points.</summary>
        public static BoundingBox3d Box(List<Point3d> points, double margin)
        {
            if (points == null || points.Count == 0)
                return null;
            Point3d min = new Point3d(double.MaxValue, double.MaxValue, double.MaxValue);
            Point3d max = new Point3d(double.MinValue, double.MinValue, double.MinValue);
            foreach (Point3d p in points)
            {
                min = new Point3d(Math.Min(min.X, p.X), Math.Min(min.Y, p.Y), Math.Min(min.Z, p.Z));
                max = new Point3d(Math.Max(max.X, p.X), Math.Max(max.Y, p.Y), Math.Max(max.Z, p.Z));
            }
            return new BoundingBox3d(new Point3d(min.X - margin, min.Y - margin, min.Z - margin), new Point3d(max.X + margin, max.Y + margin, max.Z + margin));
        }

    }
}
