/*
 * Draws a top-down sketch of the current model's nested parts into a transparent bitmap of a
 * requested pixel size. CreateProjectSketch takes the blank's milling outline and each part's
 * outlines, runs them through the active scene's view matrix, and sorts them into separate lists
 * by part kind. Every point is merged into one bounding box, which is padded, fitted to the
 * bitmap's size in millimetres at screen DPI, and centred. The lists are then drawn in a fixed
 * order, so later layers paint over earlier ones, and the caller receives the bitmap.
 */
using System.Collections.Generic;
using System.Drawing;
using Sylenix.Graphics;
using Sylenix.Geo;
using valneVex;
using Sylenix.Dental;
using valneVex.AppLogic;
using Color = System.Drawing.Color;

namespace qualaRen.AppLogic
{
    class ProjectImageCalculator
    {
        /// <summary>
        /// Source of the parts and the blank; when it is null, every sketch request returns null.
        /// </summary>
        DomainModel mModel;
        public ProjectImageCalculator(DomainModel model)
        {
            mModel = model;
        }

        /// <summary>
        /// Returns null for a null model, a non-positive size or a model with no parts; otherwise
        /// returns a new bitmap that the caller must dispose. lineWidth is a pen width in the
        /// millimetre page unit set below.
        /// </summary>
        public Bitmap CreateProjectSketch(int imWidth, int imHeight, float lineWidth)
        {
            if (mModel == null || imWidth <= 0 || imHeight <= 0)
                return null;


            // Falls back to a default-constructed matrix when there is no command context, no
            // scene, or no view pre-matrix, so outlines are then used as they come from the model.
            Matrix3d curView = new Matrix3d();
            if (Globals.GetCommandContext() != null && Globals.GetCommandContext().Scene != null)
            {
                Matrix3d mat = ((Scene)Globals.GetCommandContext().Scene).GetViewPreMatrix();
                if (mat != null)
                {
                    curView = mat;
                }
            }

            NestedPart[] parts = mModel.GetParts();
            if (parts == null || parts.Length == 0)
                return null;

            List<NestedPart> full = new List<NestedPart>();
            List<NestedPart> milled = new List<NestedPart>();

            // Parts that already have tool paths are drawn as milling outlines; all others are
            // drawn as filled part shapes.
            foreach (NestedPart np in parts)
            {
                if (np.GetToolPathsExist())
                    milled.Add(np);
                else
                    full.Add(np);
            }


            List<Polyline2d> listFull = new List<Polyline2d>();
            List<Polyline2d> listMilled = new List<Polyline2d>();
            List<Polyline3d> listMillOne = new List<Polyline3d>();
            List<Polyline3d> listMillTwo = new List<Polyline3d>();
            
            // The box starts as a zero-size box at the origin rather than empty, and points are
            // merged into it from there.
            BoundingBox3d box = new BoundingBox3d(new Point3d(0, 0, 0), new Point3d(0, 0, 0));

            Point3d pt = null;

            Blank blank = mModel.GetBlank();
            Polyline2d pl2 = null;
            if (blank != null)
            {
                pl2 = blank.MillingOutline;
                // Outlines with two points or fewer cannot enclose an area, so they are skipped
                // here and in every loop below.
                if (pl2 != null && pl2.Count > 2)
                {
                    // pl2 is kept after this loop and drawn as the white blank background, so the
                    // transformed object is the one that is drawn.
                    pl2.TransformBy(curView);

                    for (int i = 0; i < pl2.Count; i++)
                    {
                        pt = pl2.Point((uint)i);
                        GraphicViewUtilities.AddToBoundingBox(box, pt);
                    }
                }
            }

            foreach (NestedPart npf in full)
            {
                if (npf != null)
                {
                    // Each plain part can add up to three shapes to listFull: its equator,
                    // projected from 3D to 2D, and its sinter frame and sinter frame base
                    // outlines, which are already 2D. All three are later filled dark gray.
                    Polyline3d pl = npf.GetEquatorInZView();
                    if (pl != null && pl.Count > 2)
                    {
                        pl.TransformBy(curView);

                        listFull.Add(pl.GetProjected());

                        for (int i = 0; i < pl.Count; i++)
                        {
                            pt = pl.Point((uint)i);
                            GraphicViewUtilities.AddToBoundingBox(box, pt);
                        }
                    }

                    Polyline2d pl2SinterFrameComplete = npf.GetSinterFrameCompleteEquatorInZView();
                    if (pl2SinterFrameComplete != null && pl2SinterFrameComplete.Count > 2)
                    {
                        pl2SinterFrameComplete.TransformBy(curView);
                        listFull.Add(pl2SinterFrameComplete);

                        for (int i = 0; i < pl2SinterFrameComplete.Count; i++)
                        {
                            pt = pl2SinterFrameComplete.Point((uint)i);
                            GraphicViewUtilities.AddToBoundingBox(box, pt);
                        }
                    }

                    Polyline2d pl2SinterFrameBaseComplete = npf.GetSinterFrameBaseCompleteEquatorInZView();
                    if (pl2SinterFrameBaseComplete != null && pl2SinterFrameBaseComplete.Count > 2)
                    {
                        pl2SinterFrameBaseComplete.TransformBy(curView);
                        listFull.Add(pl2SinterFrameBaseComplete);

                        for (int i = 0; i < pl2SinterFrameBaseComplete.Count; i++)
                        {
                            pt = pl2SinterFrameBaseComplete.Point((uint)i);
                            GraphicViewUtilities.AddToBoundingBox(box, pt);
                        }
                    }
                }
            }

            Polyline2d plM2 = null;
            Polyline3d plM3 = null;
            foreach (NestedPart npf in milled)
            {
                if (npf !=null)
                {
                    // A part counts as tilted if it reports so itself or if its mill strategy has
                    // a non-zero "milloffset_angle". The cast requires that parameter to hold a
                    // boxed double, or it throws InvalidCastException.
                    bool bTilted = false;
                    if (npf.IsTilted())
                        bTilted = true;
                    else
                    {
                        if (npf.MillStrategy != null)
                        {
                            IProperties gp = npf.MillStrategy.GlobalParameters;
                            double dTilt = (double)gp.GetValue("milloffset_angle");
                            if (dTilt != 0.0)
                                bTilted = true;
                        }
                    }

                    // Tilted parts keep separate top and bottom outlines, each flattened along Z,
                    // so both can be drawn in their own configured colours. Untilted parts
                    // contribute only their top outline.
                    if (bTilted)
                    {

                        plM3 = npf.GetMillingOutlineTop();
                        if (plM3 != null)
                        {
                            plM3.TransformBy(curView);
                            plM3 = plM3.GetZProjection();
                            if (plM3 != null && plM3.Count > 2)
                            {
                                listMillOne.Add(plM3);

                                for (int i = 0; i < plM3.Count; i++)
                                {
                                    pt = plM3.Point((uint)i);
                                    GraphicViewUtilities.AddToBoundingBox(box, pt);
                                }
                            }
                        }

                        plM3 = npf.GetMillingOutlineBottom();
                        if (plM3 != null)
                        {
                            plM3.TransformBy(curView);
                            plM3 = plM3.GetZProjection();
                            if (plM3 != null && plM3.Count > 2)
                            {
                                listMillTwo.Add(plM3);

                                for (int i = 0; i < plM3.Count; i++)
                                {
                                    pt = plM3.Point((uint)i);
                                    GraphicViewUtilities.AddToBoundingBox(box, pt);
                                }
                            }
                        }
                        
                    }
                    else
                    {
                        plM3 = npf.GetMillingOutlineTop();
                        if (plM3 != null)
                        {
                            plM3.TransformBy(curView);
                            plM2 = plM3.GetProjected();
                            // The projection is tested for more than two points, and a new
                            // projection of plM3 is what gets added; the box still takes its
                            // points from the 3D outline.
                            if (plM2!=null && plM2.Count>2)
                            {
                                listMilled.Add(plM3.GetProjected());

                                for (int i = 0; i < plM3.Count; i++)
                                {
                                    pt = plM3.Point((uint)i);
                                    GraphicViewUtilities.AddToBoundingBox(box, pt);
                                }
                            }
                        }
                    }
                }
            }

            // Pads the box by 1.5 units on every side so that outlines on the edge keep a margin
            // from the bitmap border.
            box.Minimum.X -= 1.5;
            box.Minimum.Y -= 1.5;
            box.Minimum.Z -= 1.5;
            box.Maximum.X += 1.5;
            box.Maximum.Y += 1.5;
            box.Maximum.Z += 1.5;

            

            Bitmap bmp = new Bitmap(imWidth, imHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            for (int i = 0; i < bmp.Width; i++)
                for (int j = 0; j < bmp.Height; j++)
                {
                    bmp.SetPixel(i, j, Color.Transparent);
                }

            bmp.RotateFlip(RotateFlipType.Rotate180FlipX);

            
            double dXFactor = 1.0;

            float targetWidth = 0;
            float targetHeigth = 0;

            using (Graphics gr = Graphics.FromHwnd(valneVex.Globals.GetApplicationForm().Handle))
            {
                // Converts the pixel size to millimetres using the application form's DPI,
                // matching the millimetre page unit used for drawing. Example: 960 px at 96 dpi
                // gives 254 mm.
                targetWidth = ((float)imWidth) * 25.4f / gr.DpiX;
                targetHeigth = ((float)imHeight) * 25.4f / gr.DpiY;


                // dXFactor is one scale for both axes, so aspect ratio is kept. It is the smaller
                // of the width and height ratios when the box overflows, and the width ratio
                // capped by the height ratio when it fits. Example: a 300 x 50 box into 254 x 127
                // mm gives 254/300 ≈ 0.847, and 127/50 = 2.54 is not smaller, so 0.847 stays.
                if (box.Width > targetWidth || box.Depth > targetHeigth)
                {

                    if (box.Width > targetWidth)
                        dXFactor = targetWidth / box.Width;
                    if (box.Depth > targetHeigth)
                    {
                        if (dXFactor > ((double)targetHeigth / box.Depth))
                        {
                            dXFactor = (double)targetHeigth / box.Depth;
                        }
                    }
                }
                else
                {
                    // When the box matches the target width exactly, dXFactor keeps its initial
                    // 1.0 before the height check.
                    if (box.Width < targetWidth)
                        dXFactor = targetWidth / box.Width;
                    if (box.Depth < targetHeigth)
                    {
                        if (dXFactor > ((double)targetHeigth / box.Depth))
                        {
                            dXFactor = (double)targetHeigth / box.Depth;
                        }
                    }
                }
            }
            double deltaX = 0;
            double deltaY = 0;
            // Centring margins are divided by the scale so they are in model units, like the box
            // coordinates. Continuing the example, the height gives (127 − 50 × 0.847) × 0.5 /
            // 0.847 ≈ 50.
            if (box.Width * dXFactor < targetWidth)
                deltaX = (targetWidth - box.Width * dXFactor) * 0.5 / dXFactor;
            if (box.Depth * dXFactor < targetHeigth)
                deltaY = (targetHeigth - box.Depth * dXFactor) * 0.5 / dXFactor;





            using (Graphics gr = Graphics.FromImage(bmp))
            {
                gr.PageUnit = GraphicsUnit.Millimeter;
                gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                gr.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                gr.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                gr.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                // Shifts the box's left edge to zero. Y is anchored at the box's far edge
                // (Minimum.Y + Depth) rather than Minimum.Y, in line with screen Y growing
                // downward while model Y grows upward. Each offset includes its centring margin.
                deltaX = (-box.Minimum.X) + deltaX;
                deltaY = box.Minimum.Y + box.Depth + deltaY;


                using (Pen pen = new Pen(Color.Black, lineWidth))
                {
                    // Order sets what stays visible: the white blank first, then bottom outlines
                    // as plain lines, then the dark-gray plain parts over them, then untilted
                    // milling outlines, then the bottom outlines again with a transparent fill,
                    // and the top outlines last.
                    if (pl2 != null)
                        GraphicViewUtilities.DrawPolyLineFill(pl2, gr, pen, deltaX, deltaY, Brushes.White, dXFactor);

                    // The outline colours come from application settings as boxed Color values; a
                    // value of any other type makes the cast throw.
                    pen.Color = (Color)AppGlobals.Instance().GetValue("outlinebottomcolor");
                     

                    foreach (Polyline3d pl3 in listMillTwo)
                    {
                        GraphicViewUtilities.DrawPolyLine(pl3, gr, pen, deltaX, deltaY, dXFactor);
                    }

                    // The pen is reset to black so that plain parts and untilted milling outlines
                    // keep black borders after the coloured bottom outlines.
                    pen.Color = Color.Black;

                    foreach (Polyline2d pl in listFull)
                    {
                        GraphicViewUtilities.DrawPolyLineFill(pl, gr, pen, deltaX, deltaY, Brushes.DarkGray, dXFactor);
                    }

                    foreach (Polyline2d pl in listMilled)
                    {
                        GraphicViewUtilities.DrawPolyLineFill(pl, gr, pen, deltaX, deltaY, Brushes.Transparent, dXFactor);
                    }

                    pen.Color = (Color)AppGlobals.Instance().GetValue("outlinebottomcolor");
                    foreach (Polyline3d pl in listMillTwo)
                    {
                        GraphicViewUtilities.DrawPolyLineFill(pl, gr, pen, deltaX, deltaY, Brushes.Transparent, dXFactor);
                    }

                    pen.Color = (Color)AppGlobals.Instance().GetValue("outlinetopcolor");
                    foreach (Polyline3d pl in listMillOne)
                    {
                        GraphicViewUtilities.DrawPolyLineFill(pl, gr, pen, deltaX, deltaY, Brushes.Transparent, dXFactor);
                    }
                }
            }

            // Only the bitmap leaves this method; the box is disposed and the working lists
            // emptied before returning.
            box.Dispose();
            box = null;
            listFull.Clear();
            listMilled.Clear();
            listMillTwo.Clear();
            listMillOne.Clear();
            return bmp;
        }

    }
}
