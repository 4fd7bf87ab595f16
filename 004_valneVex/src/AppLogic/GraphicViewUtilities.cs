/*
 * Finds a 3D pivot point and draws 2D outlines on a GDI+ surface. GetGraphicViewPivotPoint gathers
 * bounding boxes through GetBoundingBoxFromObject from one of three sources: the objects focused
 * in an open operation window, the current selection, or the object picked at the centre of the
 * graphics control. It returns the centre of the union of those boxes, or the scene's view centre
 * if none are found. The drawing helpers map each polyline point through OffsetScalePoint, which
 * offsets it, flips its Y, scales it and writes the result back into the point, before drawing
 * lines or filled polygons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Sylenix.Geo;
using Sylenix.Graphics;
using Sylenix.Dental;
using valneVex.Commands;

namespace valneVex.AppLogic
{
    /// <summary>
    /// Stateless helpers; every member is static and reads the shared application state only
    /// through Globals.
    /// </summary>
    public class GraphicViewUtilities
    {
        /// <summary>
        /// A missing command context, handler, scene, selection or non-valneVex main form yields a
        /// default-constructed Point3d instead of an exception, so callers always get a point back.
        /// </summary>
        public static Point3d GetGraphicViewPivotPoint()
        {
            CommandContext context = Globals.GetCommandContext();
            if (context == null)
            {
                return new Point3d();
            }

            OpenGLHandler handler = context.Handler;
            ModelScene modelScene = context.Scene;
            ObjectSelection objSelection = context.Selection;

            if (handler == null || modelScene == null || objSelection == null)
            {
                return new Point3d();
            }

            Form frm = Globals.GetApplicationForm();
            if (frm == null)
            {
                return new Point3d();
            }

            valneVexForm appForm = frm as valneVexForm;
            if (appForm == null)
            {
                return new Point3d();
            }
            
            List<BoundingBox3d> lstBB = new List<BoundingBox3d>();
            // Objects focused in the operation window take priority; the current selection is used
            // only when that window is not showing.
            if (appForm.OperationWindowShowing() && appForm.OperationWindow != null && appForm.OperationWindow.Panel != null)
            {
                List<object> lstFocused = appForm.OperationWindow.Panel.GetFocusedObjectsInOperation();
                if (lstFocused != null && lstFocused.Count > 0)
                {
                    foreach (object obj in lstFocused)
                    {
                        BoundingBox3d bb = GetBoundingBoxFromObject(obj);
                        if (bb != null)
                        {
                            lstBB.Add(bb);
                        }
                    }
                }
            }
            else
            {
                object[] objs = objSelection.GetObjects();
                if (objs != null && objs.Length > 0)
                {
                    foreach (object obj in objs)
                    {
                        BoundingBox3d bb = GetBoundingBoxFromObject(obj);
                        if (bb != null)
                        {
                            lstBB.Add(bb);
                        }
                    }
                }
                else if (handler.GrControl != null)
                {
                    int x = handler.GrControl.Width / 2;
                    int y = handler.GrControl.Height / 2;

                    object obj = modelScene.PickSelect((uint)x, (uint)y, 4);
                    BoundingBox3d bb = GetBoundingBoxFromObject(obj);
                    if (bb != null)
                    {
                        lstBB.Add(bb);
                    }
                }
            }
            
            if (lstBB != null && lstBB.Count > 0)
            {
                // Starting the running minimum at MaxValue and the maximum at MinValue lets the
                // first box overwrite both. Boxes (0,0,0)-(2,2,2) and (4,1,0)-(6,3,2) give min
                // (0,0,0), max (6,3,2) and pivot (3, 1.5, 1).
                Point3d min = new Point3d(double.MaxValue, double.MaxValue, double.MaxValue);
                Point3d max = new Point3d(double.MinValue, double.MinValue, double.MinValue);

                foreach (BoundingBox3d bb in lstBB)
                {
                    if (bb != null)
                    {
                        Point3d pmin = bb.Minimum;
                        Point3d pmax = bb.Maximum;

                        min.X = Math.Min(min.X, pmin.X);
                        min.Y = Math.Min(min.Y, pmin.Y);
                        min.Z = Math.Min(min.Z, pmin.Z);

                        max.X = Math.Max(max.X, pmax.X);
                        max.Y = Math.Max(max.Y, pmax.Y);
                        max.Z = Math.Max(max.Z, pmax.Z);
                    }
                }

                Point3d ptPivot = new Point3d((min.X + max.X) / 2.0, (min.Y + max.Y) / 2.0, (min.Z + max.Z) / 2.0);
                return ptPivot;
            }
            else
            {
                // Reached when no source gave a usable box, for example when the picked object is
                // of an unsupported type.
                return modelScene.CurrentViewCentre();
            }

        }

        /// <summary>
        /// Types are tested in a fixed order. Connectors, sinter pins and sinter frames return the
        /// box of the nested part that owns them, not a box of their own. Null and any other type
        /// return null, which callers skip.
        /// </summary>
        public static BoundingBox3d GetBoundingBoxFromObject(object obj)
        {
            if (obj == null)
                return null;

            NestedPart nested = obj as NestedPart;
            if (nested != null)
            {
                return nested.BoundingBox;
            }

            PrepLine pLine = obj as PrepLine;
            if (pLine != null)
            {
                BoundingBox3d bb = pLine.BoundingBox;
                // A PrepLine's box is moved into world space through the transformation of the
                // part that owns it. Only the two corners are transformed, into a new box, so the
                // PrepLine's own box stays in part space.
                NestedPart pNestedPart = Globals.GetCommandContext().Model.FindPartOf(pLine);
                if (pNestedPart != null && pNestedPart.Part != null)
                {
                    bb = new BoundingBox3d(pNestedPart.PartToWorldTransformation * bb.Minimum,
                        pNestedPart.PartToWorldTransformation * bb.Maximum);
                }
                return bb;
            }

            Connector connector = obj as Connector;
            if (connector != null && connector.NestedPart != null)
            {
                return connector.NestedPart.BoundingBox;
            }

            SinterPin sPin = obj as SinterPin;
            if (sPin != null && sPin.NestedPart != null)
            {
                return sPin.NestedPart.BoundingBox;
            }

            SinterFrame sFrame = obj as SinterFrame;
            if (sFrame != null && sFrame.NestedPart != null)
            {
                return sFrame.NestedPart.BoundingBox;
            }

            return null;
        }

        /// <summary>
        /// Grows the box in place so that it contains pt, checking each axis on its own. A point
        /// already inside leaves the box unchanged, and a null box or point is ignored.
        /// </summary>
        public static void AddToBoundingBox(BoundingBox3d bb, Point3d pt)
        {
            if (bb == null || pt == null)
                return;

            if (pt.X < bb.Minimum.X)
            {
                bb.Minimum.X = pt.X;
            }
            if (pt.X > bb.Maximum.X)
            {
                bb.Maximum.X = pt.X;
            }
            if (pt.Y < bb.Minimum.Y)
            {
                bb.Minimum.Y = pt.Y;
            }
            if (pt.Y > bb.Maximum.Y)
            {
                bb.Maximum.Y = pt.Y;
            }
            if (pt.Z < bb.Minimum.Z)
            {
                bb.Minimum.Z = pt.Z;
            }
            if (pt.Z > bb.Maximum.Z)
            {
                bb.Maximum.Z = pt.Z;
            }
        }

        /// <summary>
        /// Turns a model point into drawing coordinates and writes them back into pt. The offset is
        /// applied before scaling, so offsets are in model units, and Y is negated for a surface
        /// whose Y grows downward. For (10, 5) with offsets 100 and 50 and factor 2, the result is
        /// X = 220 and Y = 90. A factor of zero or less, or exactly 1, leaves the point unscaled.
        /// </summary>
        private static void OffsetScalePoint(Point3d pt, double xOffset, double yOffset, double scaleFac)
        {
            if (pt == null)
            {
                return;
            }

            pt.X = pt.X + xOffset;
            pt.Y = -pt.Y + yOffset;
            if (scaleFac > 0 && scaleFac != 1)
            {
                pt.X *= scaleFac;
                pt.Y *= scaleFac;
            }
        }

        /// <summary>
        /// Draws one segment between each pair of consecutive points. A one-point polyline draws
        /// nothing, and no closing segment back to the first point is drawn.
        /// </summary>
        public static void DrawPolyLine(Polyline2d poly, System.Drawing.Graphics g, Pen p, double xOffset, double yOffset, double scaleFac)
        {
            if (poly == null || g == null || p == null)
            {
                return;
            }

            Point3d prevPoint = poly.Point(0);
            OffsetScalePoint(prevPoint, xOffset, yOffset, scaleFac);

            for (int i = 1; i < poly.Count; ++i)
            {
                Point3d curPoint = poly.Point((uint)i);
                OffsetScalePoint(curPoint, xOffset, yOffset, scaleFac);

                g.DrawLine(p, (float)prevPoint.X, (float)prevPoint.Y, (float)curPoint.X, (float)curPoint.Y);
                prevPoint = curPoint;
            }
        }

        /// <summary>
        /// Same as the 2D overload. Z is carried through OffsetScalePoint but never drawn, so the
        /// polyline is projected onto the XY plane.
        /// </summary>
        public static void DrawPolyLine(Polyline3d poly, System.Drawing.Graphics g, Pen p, double xOffset, double yOffset, double scaleFac)
        {
            if (poly == null || g == null || p == null)
            {
                return;
            }

            Point3d prevPoint = poly.Point(0);
            OffsetScalePoint(prevPoint, xOffset, yOffset, scaleFac);

            for (int i = 1; i < poly.Count; ++i)
            {
                Point3d curPoint = poly.Point((uint)i);
                OffsetScalePoint(curPoint, xOffset, yOffset, scaleFac);

                g.DrawLine(p, (float)prevPoint.X, (float)prevPoint.Y, (float)curPoint.X, (float)curPoint.Y);
                prevPoint = curPoint;
            }
        }

        /// <summary>
        /// Every point is mapped once into a PointF array. That array feeds the fill and is then
        /// reused for the outline, so both use the same coordinates.
        /// </summary>
        public static void DrawPolyLineFill(Polyline2d poly, System.Drawing.Graphics g, Pen p, double xOffset, double yOffset, Brush fillBrush, double scaleFac)
        {
            if (poly == null || g == null || p == null || fillBrush == null)
            {
                return;
            }
            Point3d curPoint;
            PointF[] pts = new PointF[poly.Count];
            for (int i = 0; i < poly.Count; ++i)
            {
                curPoint = poly.Point((uint)i);
                OffsetScalePoint(curPoint, xOffset, yOffset, scaleFac);
                pts[i] = new PointF((float)curPoint.X, (float)curPoint.Y);
            }
            // The polygon is filled before the outline is drawn, so the outline stays visible on
            // top. Winding mode also fills the areas where the outline crosses itself.
            g.FillPolygon(fillBrush, pts, System.Drawing.Drawing2D.FillMode.Winding);

            // FillPolygon closes the shape itself, but this loop draws only the open chain from
            // the first point to the last.
            PointF prevPoint = pts[0];
            for (int i = 1; i < poly.Count; ++i)
            {
                PointF pt = pts[i];

                g.DrawLine(p, prevPoint.X, prevPoint.Y, pt.X, pt.Y);
                prevPoint = pt;
            }
        }

        /// <summary>
        /// The 3D twin of the 2D fill overload; Z is ignored in the same way.
        /// </summary>
        public static void DrawPolyLineFill(Polyline3d poly, System.Drawing.Graphics g, Pen p, double xOffset, double yOffset, Brush fillBrush, double scaleFac)
        {
            if (poly == null || g == null || p == null || fillBrush == null)
            {
                return;
            }

            Point3d curPoint;
            PointF[] pts = new PointF[poly.Count];
            for (int i = 0; i < poly.Count; ++i)
            {
                curPoint = poly.Point((uint)i);
                OffsetScalePoint(curPoint, xOffset, yOffset, scaleFac);
                pts[i] = new PointF((float)curPoint.X, (float)curPoint.Y);
            }
            g.FillPolygon(fillBrush, pts, System.Drawing.Drawing2D.FillMode.Winding);

            PointF prevPoint = pts[0];
            for (int i = 1; i < poly.Count; ++i)
            {
                PointF pt = pts[i];

                g.DrawLine(p, prevPoint.X, prevPoint.Y, pt.X, pt.Y);
                prevPoint = pt;
            }
        }
    }
}
