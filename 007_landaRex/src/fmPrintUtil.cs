/*
 * Draws print and preview output with GDI+: static helpers draw underlines, boxes, U-shaped boxes,
 * table row outlines and polylines, and nested types describe the content to print. TextLine draws
 * one line, which is a title with data, an underline or box chosen by a special title, or a table
 * row; it calls the static box and rule helpers. Drawing collects lines, polylines and positioned
 * text, tracks their bounding box and can scale itself to a target size. TextLineGroup and
 * TextLineGroups hold lists of lines. GraphicalGroups mixes text groups and drawings, reports
 * their heights, and draws one group at a time while advancing a vertical position.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace landaRex
{
    /// <summary>
    //This class contains some static methods to facilitate the customization of text displayed in a PrintPreviewControl or output to a printer. 
    //[The class also contains other classes which hold information for the piece of text forming a line, information for a group of lines and 
    //the information for several groups of lines]
    /// </summary>
    public class fmPrintUtil
    {
        //draws a line beneath the current line position, the thickness is defined by the 'bold' parameter
        //and by the Graphics instance 'g' (g.PageUnit)
        public static void DrawTextUnderLine(Graphics g, Font f, Rectangle marginBounds, float verticalPos, bool bold)
        {
            // A null Graphics or Font makes the call do nothing, so callers need not check first;
            // each drawing helper below opens with the same guard.
            if (g == null || f == null)
                return;

            float fontHeight = f.GetHeight(g);

            // The rule is drawn a quarter of the font height below verticalPos, so with a 12-unit
            // line height it sits 3 units down and spans the full margin width from Left to Right.
            float yOffset = f.GetHeight(g) / 4;
            float penWidth = bold ? 2 : 1;
            // Multiplying by 25.4/100 turns hundredths of an inch into millimetres, so the bold
            // width 2 becomes 0.508 mm and the normal width 1 becomes 0.254 mm. Other page units
            // keep the raw width.
            if (g.PageUnit == GraphicsUnit.Millimeter)
                penWidth = (float)((double)penWidth * 25.4 / 100.0);
            // The pen is disposed as soon as the line is drawn, so no GDI pen outlives the call.
            using (Pen p = new Pen(Color.Black, penWidth))
            {
                g.DrawLine(p, marginBounds.Left, (float) (verticalPos + yOffset), marginBounds.Right, (float) (verticalPos + yOffset));
            }
        }

        //draws a rectangle with the margins being defined by marginBounds, the top is shifted by one sixteenth of the font height
        public static void DrawTextBox(Graphics g, Font f, Rectangle marginBounds, float verticalPos, bool bold)
        {
            if (g == null || f == null)
                return;

            float fontHeight = f.GetHeight(g);
            // The box starts one sixteenth of the font height below verticalPos and is exactly one
            // font height tall, so lines drawn at font-height steps give boxes that touch.
            float yOffset = f.GetHeight(g) / 16;
            // Box outlines are thinner than the underline: 1 for bold and 0.4 otherwise, which is
            // 0.254 mm and about 0.102 mm on millimetre pages.
            float penWidth = bold ? 1 : 0.4f;
            if (g.PageUnit == GraphicsUnit.Millimeter)
                penWidth = (float)((double)penWidth * 25.4 / 100.0);
            using (Pen p = new Pen(Color.Black, penWidth))
            {
                g.DrawRectangle(p, marginBounds.Left, verticalPos + yOffset, marginBounds.Right - marginBounds.Left, fontHeight);
            }
        }

        //draws a U-shape with the margins being defined by marginBounds, the top is shifted by one sixteenth of the font height
        public static void DrawUTextBox(Graphics g, Font f, Rectangle marginBounds, float verticalPos, bool bold)
        {
            if (g == null || f == null)
                return;

            float fontHeight = f.GetHeight(g);
            // Because no top edge is drawn, a U box placed one font height below a full box uses
            // that box's bottom edge as its top.
            float yOffset = f.GetHeight(g) / 16;
            float penWidth = bold ? 1 : 0.4f;
            if (g.PageUnit == GraphicsUnit.Millimeter)
                penWidth = (float)((double)penWidth * 25.4 / 100.0);
            using (Pen p = new Pen(Color.Black, penWidth))
            {
                //draw the left side of the rectangle
                g.DrawLine(p, marginBounds.Left, verticalPos + yOffset, marginBounds.Left, verticalPos + yOffset + fontHeight);
                //draw the bottom of the rectangle
                g.DrawLine(p, marginBounds.Left, verticalPos + yOffset + fontHeight, marginBounds.Right, verticalPos + yOffset + fontHeight);
                //draw the right side of the rectangle
                g.DrawLine(p, marginBounds.Right, verticalPos + yOffset, marginBounds.Right, verticalPos + yOffset + fontHeight);
            }
        }

        //draws a table row (a rectangle with column separators) with the margins being defined by marginBounds
        public static void DrawTableRow(Graphics g, Font f, Rectangle marginBounds, float verticalPos, bool bold, List<int> widthColumns)
        {
            if (g == null || f == null)
                return;

            float fontHeight = f.GetHeight(g);
            float yOffset = f.GetHeight(g) / 16;
            float penWidth = bold ? 1 : 0.4f;
            if (g.PageUnit == GraphicsUnit.Millimeter)
                penWidth = (float)((double)penWidth * 25.4 / 100.0);
            using (Pen p = new Pen(Color.Black, penWidth))
            {
                //draw the row rectangle
                g.DrawRectangle(p, marginBounds.Left, verticalPos + yOffset, marginBounds.Right - marginBounds.Left, fontHeight);

                //draw column separator lines
                if (widthColumns != null && widthColumns.Count > 0)
                {
                    // Separators are placed at a running sum of widths from the left margin. With
                    // Left 20 and widths 100, 150, 50 the lines fall at x 120 and 270. The widths
                    // are not checked against the margin width, so separators can land outside the
                    // rectangle.
                    int columnPos = marginBounds.Left;
                    for (int i = 0; i < widthColumns.Count - 1; i++) //skips the last entry of the array because that would be the right side of the margins
                    {
                        columnPos += widthColumns[i];
                        g.DrawLine(p, columnPos, verticalPos + yOffset, columnPos, verticalPos + yOffset + fontHeight);
                    }
                }
            }
        }

        //draws a table row as a U-shape with column separators, the margins being defined by marginBounds
        public static void DrawUTableRow(Graphics g, Font f, Rectangle marginBounds, float verticalPos, bool bold, List<int> widthColumns)
        {
            if (g == null || f == null)
                return;

            float fontHeight = f.GetHeight(g);
            float yOffset = f.GetHeight(g) / 16;
            float penWidth = bold ? 1 : 0.4f;
            if (g.PageUnit == GraphicsUnit.Millimeter)
                penWidth = (float)((double)penWidth * 25.4 / 100.0);
            using (Pen p = new Pen(Color.Black, penWidth))
            {
                // Top and bottom are computed once and shared by the three sides and every
                // separator, so all of them have the same height.
                float top = verticalPos + yOffset;
                float bottom = top + fontHeight;

                //draw the left side of the rectangle
                g.DrawLine(p, marginBounds.Left, top, marginBounds.Left, bottom);
                //draw the bottom of the rectangle
                g.DrawLine(p, marginBounds.Left, bottom, marginBounds.Right, bottom);
                //draw the right side of the rectangle
                g.DrawLine(p, marginBounds.Right, top, marginBounds.Right, bottom);

                //draw column separator lines
                if (widthColumns != null && widthColumns.Count > 0)
                {
                    // Same running sum as DrawTableRow: each separator lies at the left margin
                    // plus the widths of all earlier columns.
                    int columnPos = marginBounds.Left;
                    for (int i = 0; i < widthColumns.Count - 1; i++) //skips the last entry of the array because that would be the right side of the margins
                    {
                        columnPos += widthColumns[i];
                        g.DrawLine(p, columnPos, top, columnPos, bottom);
                    }
                }
            }
        }

        //this function allows to draw a series of lines (i.e. inline-drawing)
        //e.g. to draw a printable version of the preview screen's locking strip
        //Note: The resolution of the printer may be different than the resolution of the screen, i.e. the screen's line segments
        //are usually too small so as to be able to provide a good looking printed result (there will be artifacts)
        public static void DrawLineSegments(List<PointF> lineSegments, Graphics g, Brush b, float xOffset, float yOffset)
        {
            //if nothing to draw, then get out of here...
            if (lineSegments == null || lineSegments.Count == 0 || g == null || b == null)
                return;

            // The pen takes the caller's brush at width 1 and is shrunk to 0.254 on millimetre
            // pages, which matches the normal underline width.
            using (Pen p = new Pen(b, 1))
            {
                if (g.PageUnit == GraphicsUnit.Millimeter)
                    p.Width = (float)((double)p.Width * 25.4 / 100.0);

                // The points form one connected polyline: each point after the first is joined to
                // the one before it, so n points give n - 1 lines and a single point draws
                // nothing. PointF is a struct, so the offsets change local copies and not the list
                // entries.
                PointF startPt = lineSegments[0];
                startPt.X += xOffset;
                startPt.Y += yOffset;

                for (int i = 1; i < lineSegments.Count; i++)
                {
                    PointF endPt = lineSegments[i];
                    endPt.X += xOffset;
                    endPt.Y += yOffset;

                    g.DrawLine(p, startPt.X, startPt.Y, endPt.X, endPt.Y);

                    startPt = endPt;
                }
            }
        }

        //essentially the same as DrawLineSegments(), but with different data structure
        public static void DrawLines(List<KeyValuePair<PointF, PointF>> lines, Graphics g, Brush b, float xOffset, float yOffset)
        {
            if (lines == null || lines.Count == 0 || g == null || b == null)
                return;

            using (Pen p = new Pen(b, 1))
            {
                if (g.PageUnit == GraphicsUnit.Millimeter)
                    p.Width = (float)((double)p.Width * 25.4 / 100.0);

                // Unlike DrawLineSegments, each pair is a separate line, so consecutive pairs need
                // not share endpoints. The offsets are again applied to copies only.
                for (int i = 0; i < lines.Count; i++)
                {
                    KeyValuePair<PointF, PointF> twoPts = lines[i];
                    PointF pt1 = twoPts.Key;
                    PointF pt2 = lines[i].Value;

                    pt1.X += xOffset;
                    pt1.Y += yOffset;

                    pt2.X += xOffset;
                    pt2.Y += yOffset;

                    g.DrawLine(p, pt1.X, pt1.Y, pt2.X, pt2.Y);
                }
            }
        }

        /// <summary>
        /// This class combines a number of lines and a number of text entries.
        /// The purpose is to print a 2D drawing in combination with text.
        /// </summary>
        public class Drawing
        {
            /// <summary>
            /// Each text entry pairs a string with its drawing position; Draw uses these positions
            /// as stored and never scales them.
            /// </summary>
            List<KeyValuePair<string, PointF>> mTextLines = new List<KeyValuePair<string, PointF>>();
            List<PointF> mLineSegments = new List<PointF>();
            List<KeyValuePair<PointF, PointF>> mLines = new List<KeyValuePair<PointF, PointF>>();
            /// <summary>
            /// Min and max start at the origin and AdjustMinMaxPos only widens them, so the
            /// bounding box always contains (0,0). Adding only (5,5) and (10,10) gives MinPos (0,0)
            /// and MaxPos (10,10).
            /// </summary>
            PointF mMinPos = new PointF(0, 0);
            PointF mMaxPos = new PointF(0, 0);
            /// <summary>
            /// A factor of 1 means 1:1. ScaleToFit sets it, and Draw, Width and Height read it; the
            /// stored point lists are never rewritten.
            /// </summary>
            float mScaleFactor = 1;
            bool mDrawScaling = false;

            /// <summary>
            /// These properties return the live lists, so items added through them skip
            /// AdjustMinMaxPos and leave MinPos and MaxPos unchanged.
            /// </summary>
            public List<KeyValuePair<string, PointF>> TextLines
            {
                get { return mTextLines; }
            }
            public List<PointF> LineSegments
            {
                get { return mLineSegments; }
            }
            public List<KeyValuePair<PointF, PointF>> Lines
            {
                get { return mLines; }
            }
            public PointF MinPos
            {
                get { return mMinPos; }
            }
            public PointF MaxPos
            {
                get { return mMaxPos; }
            }
            public float ScaleFactor
            {
                get { return mScaleFactor; }
            }
            public bool DrawScaling
            {
                get { return mDrawScaling; }
                set { mDrawScaling = value; }
            }

            public Drawing()
            {
            }

            /// <summary>
            /// The copy gets new lists. The entries are key-value structs holding strings and
            /// points, so changing the copy's lists never alters the source. A null source yields
            /// an empty drawing at scale 1.
            /// </summary>
            public Drawing(Drawing copyFrom)
            {
                if (copyFrom != null)
                {
                    mTextLines = new List<KeyValuePair<string, PointF>>(copyFrom.TextLines);
                    mLineSegments = new List<PointF>(copyFrom.LineSegments);
                    mLines = new List<KeyValuePair<PointF, PointF>>(copyFrom.Lines);

                    mMinPos = copyFrom.MinPos;
                    mMaxPos = copyFrom.MaxPos;
                    mScaleFactor = copyFrom.ScaleFactor;
                    mDrawScaling = copyFrom.DrawScaling;
                }
                else
                {
                    mTextLines = new List<KeyValuePair<string, PointF>>();
                    mLineSegments = new List<PointF>();
                    mLines = new List<KeyValuePair<PointF, PointF>>();

                    mMinPos = new PointF(0, 0);
                    mMaxPos = new PointF(0, 0);
                    mScaleFactor = 1;
                    mDrawScaling = false;
                }
            }

            /// <summary>
            /// Widens the bounding box on each axis separately so it includes pt; every Add method
            /// calls it for each point it stores.
            /// </summary>
            void AdjustMinMaxPos(PointF pt)
            {
                if (pt.X < mMinPos.X)
                    mMinPos.X = pt.X;
                if (pt.Y < mMinPos.Y)
                    mMinPos.Y = pt.Y;
                if (pt.X > mMaxPos.X)
                    mMaxPos.X = pt.X;
                if (pt.Y > mMaxPos.Y)
                    mMaxPos.Y = pt.Y;
            }

            public void AddTextLine(string s, PointF pt)
            {
                if (mTextLines == null)
                    return;

                mTextLines.Add(new KeyValuePair<string, PointF>(s, pt));
                AdjustMinMaxPos(pt);
            }

            /// <summary>
            /// With ignoreDuplettes, a point equal in X and Y to the last stored point is dropped,
            /// so an immediate repeat adds no zero-length segment. Repeats that are not adjacent
            /// are still added.
            /// </summary>
            public void AddLineSegmentPoint(PointF pt, bool ignoreDuplettes)
            {
                if (mLineSegments == null)
                    return;

                if (ignoreDuplettes && mLineSegments.Count > 0)
                {
                    PointF prevPt = mLineSegments[mLineSegments.Count - 1];
                    if (prevPt.X == pt.X && mLineSegments[mLineSegments.Count - 1].Y == pt.Y)
                        return;
                }

                mLineSegments.Add(pt);
                AdjustMinMaxPos(pt);
            }

            /// <summary>
            /// Both endpoints enter the bounding box, even though the line is kept apart from the
            /// polyline points.
            /// </summary>
            public void AddLine(PointF pt1, PointF pt2)
            {
                if (mLines == null)
                    return;

                mLines.Add(new KeyValuePair<PointF, PointF>(pt1, pt2));
                AdjustMinMaxPos(pt1);
                AdjustMinMaxPos(pt2);
            }

            /// <summary>
            /// Height and Width are the bounding-box extents times the current scale. MaxPos.Y 200
            /// and MinPos.Y 0 at factor 0.5 give 100. ScaleToFit reads these already-scaled values.
            /// </summary>
            public float Height
            {
                get { return (mMaxPos.Y - mMinPos.Y) * mScaleFactor; }
            }

            public float Width
            {
                get { return (mMaxPos.X - mMinPos.X) * mScaleFactor; }
            }

            /// <summary>
            /// MinX and MinY are unscaled, unlike Width and Height.
            /// </summary>
            public float MinX
            {
                get { return mMinPos.X; }
            }

            public float MinY
            {
                get { return mMinPos.Y; }
            }

            /// <summary>
            /// The drawing counts as empty when any list is null or when all three lists have no
            /// entries; the bounding box and scale are not consulted.
            /// </summary>
            public bool Empty
            {
                get
                {
                    return mTextLines == null || mLineSegments == null || mLines == null || (mTextLines.Count == 0 && mLineSegments.Count == 0 && mLines.Count == 0);
                }
            }

            /// <summary>
            /// Resets the bounds to the origin, sets the scale to 1 and turns the scale label off.
            /// The object ends in the same state as a new Drawing.
            /// </summary>
            public void Clear()
            {
                if (mTextLines != null)
                    mTextLines.Clear();
                if (mLineSegments != null)
                    mLineSegments.Clear();
                if (mLines != null)
                    mLines.Clear();

                mMinPos.X = 0;
                mMinPos.Y = 0;
                mMaxPos.X = 0;
                mMaxPos.Y = 0;

                mScaleFactor = 1;
                mDrawScaling = false;
            }

            public void Draw(Graphics g, Font f, SolidBrush b, float[] tabs, float xOffset, float yOffset)
            {
                // All four reference arguments must be non-null, or nothing is drawn.
                if (g == null || f == null || b == null || tabs == null)
                    return;

                // Only the geometry is scaled; text positions and the font are used as stored in
                // both branches. Scaled copies are built on every call, so the stored points stay
                // in their original units.
                if (mScaleFactor != 1)
                {
                    List<PointF> scaledXYs = ScaledLineSegments();
                    DrawLineSegments(scaledXYs, g, b, xOffset, yOffset);
                    DrawLines(ScaledLines(), g, b, xOffset, yOffset);
                    // The ratio label is drawn at yOffset, one "S" width to the right of the
                    // scaled right edge. A factor of 0.25 prints "1:4" and a factor of 0.4 prints
                    // "1:2.5".
                    if (mDrawScaling)
                        g.DrawString("1:" + (1.0f / mScaleFactor).ToString(), f, b, xOffset + mMaxPos.X * mScaleFactor + g.MeasureString("S", f).Width, yOffset);
                }
                else
                {
                    DrawLineSegments(mLineSegments, g, b, xOffset, yOffset);
                    DrawLines(mLines, g, b, xOffset, yOffset);
                    if (mDrawScaling)
                        g.DrawString("1:1", f, b, xOffset + mMaxPos.X * mScaleFactor + g.MeasureString("S", f).Width, yOffset);
                }

                if (mTextLines.Count > 0)
                {
                    // Text entries are shifted by the same offsets as the geometry, but they are
                    // neither scaled nor clipped.
                    foreach (KeyValuePair<string, PointF> line in mTextLines)
                    {
                        g.DrawString(line.Key, f, b, line.Value.X + xOffset, line.Value.Y + yOffset);
                    }
                }
            }

            /// <summary>
            /// Each point maps to (p + Min) * scale - Min on each axis. With MinPos at the origin,
            /// which holds whenever no coordinate is negative, this is plain multiplication, so
            /// (40, 20) at 0.5 becomes (20, 10). The method returns an empty list, not null.
            /// </summary>
            List<PointF> ScaledLineSegments()
            {
                List<PointF> scaledXYs = new List<PointF>();

                if (mLineSegments == null)
                    return scaledXYs;

                foreach (PointF pt in mLineSegments)
                {
                    scaledXYs.Add(new PointF((pt.X + mMinPos.X) * mScaleFactor - mMinPos.X,
                        (pt.Y + mMinPos.Y) * mScaleFactor - mMinPos.Y));
                }

                return scaledXYs;
            }

            /// <summary>
            /// Applies the same per-axis mapping as ScaledLineSegments to both endpoints of every
            /// line.
            /// </summary>
            List<KeyValuePair<PointF, PointF>> ScaledLines()
            {
                List<KeyValuePair<PointF, PointF>> scaledXYs = new List<KeyValuePair<PointF, PointF>>();

                if (mLines == null)
                    return scaledXYs;

                foreach (KeyValuePair<PointF, PointF> twoPts in mLines)
                {
                    scaledXYs.Add(new KeyValuePair<PointF, PointF>(new PointF((twoPts.Key.X + mMinPos.X) * mScaleFactor - mMinPos.X,
                        (twoPts.Key.Y + mMinPos.Y) * mScaleFactor - mMinPos.Y),
                        new PointF((twoPts.Value.X + mMinPos.X) * mScaleFactor - mMinPos.X,
                        (twoPts.Value.Y + mMinPos.Y) * mScaleFactor - mMinPos.Y)));
                }

                return scaledXYs;
            }

            //computes the scale factor so that the drawing fits into the given dimensions
            //scale factor = 1 means 1:1
            public void ScaleToFit(float width, float height, bool scaleToIntDim, bool scaleDownOnly)
            {
                //lets give the smaller dimension priority...
                if (width < Width || height < Height)
                    if (width < Width)
                        if (height < Height && Height - height > Width - width)
                            mScaleFactor = height / Height;
                        else
                            mScaleFactor = width / Width;
                    else
                        mScaleFactor = height / Height;
                else if (width > Width && height > Height)
                    if (width - Width<height - Height)
                        mScaleFactor = width / Width;
                    else
                        mScaleFactor = height / Height;
                else
                    mScaleFactor = 1;

                // This rounds to a ratio of 1:n. A factor of 0.4 gives 1 / 2.5, which becomes 1:2
                // when rounded, or 1:3 when rounded up for scaleDownOnly. A factor above 1 with
                // rounding up keeps its reciprocal below 1 and raises it to 1, giving 1:1.
                if (mScaleFactor != 1 && scaleToIntDim)
                {
                    // Width and Height already include the current factor, so calling again
                    // compares the target with the scaled size. Example at factor 1: Width 100,
                    // Height 50, fitting into 80 by 60. Only the width is too large, so the factor
                    // becomes 0.8 and its reciprocal is 1.25. Math.Round then gives 1, so the
                    // factor snaps back to 1. Math.Ceiling gives 2, so the factor becomes 0.5.
                    float reciScale = 1.0f / mScaleFactor;
                    // Math.Round rounds exact halves to the even number, so a reciprocal of 2.5
                    // gives 1:2 and 3.5 gives 1:4.
                    if (scaleDownOnly)
                        mScaleFactor = 1.0f / (float)Math.Ceiling(reciScale);
                    else
                        mScaleFactor = 1.0f / (float)Math.Round(reciScale);
                }
            }
        }

        /// <summary>
        /// This class just formats a line of text. Either title: data or only data
        /// </summary>
        public class TextLine
        {
            /// <summary>
            /// TableType selects the drawing path. NoTable draws title and data. Header and Row
            /// draw the cell entries, and Header uses a gray brush.
            /// </summary>
            public enum TableType { NoTable, Header, Row };
            /// <summary>
            /// mTitle is drawn first and mData after it; both plain-line constructors end mData
            /// with a newline.
            /// </summary>
            string mTitle = "";
            string mData = "";
            bool mBoldTitle;
            bool mBoldBox;
            TableType mTableType;
            /// <summary>
            /// The table lists are the caller's own objects, so later changes to them show up in
            /// the next draw.
            /// </summary>
            List<string> mTableRowEntries;
            List<ColumnStyle> mTableColumnStyles;
            bool mDataTabSpace;

            List<HorizontalAlignment> mTableColumnAlignments;

            /// <summary>
            /// Builds the title followed by a colon and then a tab when dataTabSpace is set, or a
            /// space otherwise. With the tab, the data starts at the first tab stop passed to
            /// DrawTextLine. For example, "Job" and "42" become "Job:\t" and "42\n".
            /// </summary>
            public TextLine(string title, string data, bool boldTitle, bool dataTabSpace)
            {
                mDataTabSpace = dataTabSpace;
                if (dataTabSpace)
                    mTitle = title + ":\t";
                else
                    mTitle = title + ": ";
                mData = data + "\n";
                mBoldTitle = boldTitle;
                mTableType = TableType.NoTable;
            }

            /// <summary>
            /// Text-only line. A text of "-" or "=" makes DrawTextLine draw an underline or a box
            /// instead of text. The title-data constructor cannot produce these because it appends
            /// a colon.
            /// </summary>
            public TextLine(string text, bool boldText)
            {
                mTitle = text;
                mData = "\n";
                mBoldTitle = boldText;
                mTableType = TableType.NoTable;
            }

            /// <summary>
            /// The lists are stored as given, not copied. boldText chooses the cell font,
            /// dataTabSpace indents the table by the first tab stop, and the alignments, when
            /// given, are read by cell index.
            /// </summary>
            public TextLine(List<string> tableRowEntries, bool boldText, bool boldBox, bool dataTabSpace, TableType tableType, List<ColumnStyle> tableColumnStyles, List<HorizontalAlignment> aligments)
            {
                if (mTableRowEntries != null)
                {
                    mTableRowEntries.Clear();
                }

                mTableRowEntries = tableRowEntries;

                if (mTableColumnStyles != null)
                {
                    mTableColumnStyles.Clear();
                }

                mTableColumnStyles = tableColumnStyles;

                mBoldTitle = boldText;
                mBoldBox = boldBox;
                mDataTabSpace = dataTabSpace;
                mTableType = tableType;
                mTableColumnAlignments = aligments;
            }

            //draws a line of a title and data
            public void DrawTextLine(Graphics g, Font f, SolidBrush b, Rectangle marginBounds, float verticalPos, float[] tabs)
            {
                if (g == null || f == null || b == null || tabs == null)
                    return;

                // One StringFormat serves every DrawString call below and is disposed at the end.
                using (StringFormat stringFormat = new StringFormat())
                {
                    if (mTableType == TableType.NoTable)
                    {
                        // Tab stops apply only to plain lines; table cells are placed by the
                        // computed column widths instead.
                        stringFormat.SetTabStops(0, tabs);

                        // For the special titles, mBoldTitle picks the pen width instead of the
                        // font weight, and the line's data is not drawn.
                        if (mTitle == "-")
                            DrawTextUnderLine(g, f, marginBounds, verticalPos, mBoldTitle);
                        else if (mTitle == "=")
                            DrawTextBox(g, f, marginBounds, verticalPos, mBoldTitle);
                        else
                        {
                            if (!mBoldTitle)
                            {
                                // Measuring with a layout width of twice the margin keeps
                                // MeasureString from wrapping at the margin, so the reported width
                                // is the full single-line width to compare with the margin.
                                float width = g.MeasureString(mTitle, f, marginBounds.Width * 2, stringFormat).Width;

                                //in case of a single line being wider than the margins shorten the line by one character by subsequently deleting the last
                                //character in the title (e.g. such that we will always have some space to the right of the print)
                                if (width > marginBounds.Width)
                                {
                                    //cut off the last character from the title
                                    string title = mTitle.Substring(0, mTitle.Length - 1);

                                    // Characters are removed from the end of the title until it
                                    // measures no wider than the margin. mData is appended
                                    // afterwards, so its width is not part of this check.
                                    int tmpWidth = marginBounds.Width * 2;

                                    while (g.MeasureString(title, f, tmpWidth, stringFormat).Width > marginBounds.Width)
                                        title = mTitle.Substring(0, title.Length - 1);

                                    //draw the title line piece instance
                                    g.DrawString(title + mData, f, b, marginBounds.Left, verticalPos, stringFormat);
                                }
                                else
                                {
                                    g.DrawString(mTitle + mData, f, b, marginBounds.Left, verticalPos, stringFormat);
                                }
                            }
                            else
                            {
                                // The bold path draws the title in the bold font that
                                // ObjectCache.GetFont returns. It then draws the data at the left
                                // margin plus the bold title's measured width. This path does not
                                // shorten long titles.
                                Font boldFont = landaRex.ObjectCache.GetFont(f, FontStyle.Bold);
                                g.DrawString(mTitle, boldFont, b, marginBounds.Left, verticalPos, stringFormat);
                                g.DrawString(mData, f, b, marginBounds.Left + g.MeasureString(mTitle, boldFont).Width, verticalPos, stringFormat);
                            }
                        }
                    }
                    else if (mTableRowEntries != null)
                    {
                        // With dataTabSpace the table area moves right by the first tab stop and
                        // narrows by the same amount, so margins 50..550 with a tab of 100 become
                        // 150..550.
                        if (mDataTabSpace && tabs != null && tabs.Length > 0)
                        {
                            float tab = tabs[0];
                            marginBounds.X += (int) tab;
                            marginBounds.Width -= (int) tab;
                        }

                        float totalWidth = (float) marginBounds.Width;

                        List<int> widthColumns = new List<int>();

                        if (mTableColumnStyles == null || mTableColumnStyles.Count == 0)
                        {
                            // Without column styles every cell gets an equal integer share: 500
                            // units across 3 entries give 166 each, and the 2 units left over stay
                            // unused on the right.
                            int equalParts = mTableRowEntries.Count > 0 ? (int)(totalWidth / mTableRowEntries.Count) : 0;

                            for (int i = 0; i < mTableRowEntries.Count; i++)
                                widthColumns.Add(equalParts);
                        }
                        else
                        {
                            // Absolute widths are taken as given, and Percent widths share what
                            // remains. Width 500 with one Absolute 100 and Percent 30 and 70
                            // leaves 400, giving 120 and 280. Percent values are divided by their
                            // sum, so they need not add up to 100. Styles of any other size type
                            // add no width entry.
                            int absParts = 0;
                            int percentParts = 0;
                            for (int i = 0; i < mTableColumnStyles.Count; i++)
                            {
                                if (mTableColumnStyles[i].SizeType == SizeType.Absolute)
                                    absParts += (int)mTableColumnStyles[i].Width;
                                else if (mTableColumnStyles[i].SizeType == SizeType.Percent)
                                    percentParts += (int)mTableColumnStyles[i].Width;
                            }

                            // When the absolute columns exceed the available width, the remainder
                            // is clamped to 0, so the percent columns get zero width.
                            int remainder = (int)(totalWidth - absParts);
                            if (remainder < 0)
                                remainder = 0;

                            for (int i = 0; i < mTableColumnStyles.Count; i++)
                            {
                                if (mTableColumnStyles[i].SizeType == SizeType.Absolute)
                                    widthColumns.Add((int)mTableColumnStyles[i].Width);
                                else if (mTableColumnStyles[i].SizeType == SizeType.Percent && percentParts > 0)
                                    widthColumns.Add((int)(mTableColumnStyles[i].Width / percentParts * remainder));
                            }
                        }

                        // One font, bold or regular according to mBoldTitle, serves every cell of
                        // the row.
                        Font f1 = landaRex.ObjectCache.GetFont(f, mBoldTitle ? FontStyle.Bold : FontStyle.Regular);

                        // Header rows are drawn in gray, and other rows use the caller's brush
                        // colour; the temporary brush is disposed after the row.
                        using (SolidBrush b1 = new SolidBrush(mTableType == TableType.Header ? Color.Gray : b.Color))
                        {
                            for (int i = 0; i < mTableRowEntries.Count; i++)
                            {
                                // A cell's left edge is the table's left plus the widths of all
                                // earlier columns, recomputed for each cell, so widths 100 and 150
                                // put the third cell at left + 250.
                                int left = marginBounds.Left;
                                for (int j = 0; j < i; j++)
                                    left += widthColumns[j];

                                // Center puts the text's midpoint at the column's middle, and
                                // Right puts its end at the column's right edge. Any other value
                                // keeps the text left-aligned. A column beyond the width list uses
                                // the table's right margin as its right edge. For example, a
                                // column from 100 to 200 with text 40 wide, centered, starts at
                                // 130.
                                if (mTableColumnAlignments != null && mTableColumnAlignments.Count > 0)
                                {
                                    if (mTableColumnAlignments[i] == HorizontalAlignment.Center)
                                    {
                                        int right = widthColumns.Count > i ? left + widthColumns[i] : marginBounds.Right;
                                        left = (int)((right + left) / 2 - g.MeasureString(mTableRowEntries[i], f1).Width / 2);
                                    }
                                    else if (mTableColumnAlignments[i] == HorizontalAlignment.Right)
                                    {
                                        int right = widthColumns.Count > i ? left + widthColumns[i] : marginBounds.Right;
                                        left = (int)(right - g.MeasureString(mTableRowEntries[i], f1).Width);
                                    }
                                }

                                // Cells are not clipped to their column, so a long entry can run
                                // into the next column.
                                g.DrawString(mTableRowEntries[i], f1, b1, left, verticalPos, stringFormat);
                            }
                        }
                    }
                }
            }
        };

        /// <summary>
        /// This class contains a number of TextLines that should be drawn as a group, e.g. the job card on one printing page.
        /// </summary>
        public class TextLineGroup
        {
            /// <summary>
            /// GraphicalGroups.DrawGroup draws these lines in list order, each one font height
            /// below the one before.
            /// </summary>
            List<landaRex.fmPrintUtil.TextLine> mTextLines = new List<landaRex.fmPrintUtil.TextLine>();

            public TextLineGroup()
            {
            }

            /// <summary>
            /// The copy has its own list but holds the same TextLine objects, so removing a line
            /// from one group leaves the other group unchanged.
            /// </summary>
            public TextLineGroup(TextLineGroup copyFrom)
            {
                if (copyFrom != null)
                {
                    mTextLines = new List<fmPrintUtil.TextLine>(copyFrom.mTextLines);
                }
                else
                {
                    mTextLines = new List<fmPrintUtil.TextLine>();
                }
            }

            public landaRex.fmPrintUtil.TextLine this[int index]
            {
                // The getter passes the index straight to the list, which throws for an index out
                // of range. The setter and RemoveAt ignore indexes at or past Count.
                get { return mTextLines != null ? mTextLines[index] : null; }
                set
                {
                    if (mTextLines != null && index < mTextLines.Count)
                        mTextLines[index] = value;
                }
            }
            public int Count { get { return mTextLines != null ? mTextLines.Count : 0; } }
            public void RemoveAt(int index)
            {
                if (mTextLines != null && index < mTextLines.Count)
                    mTextLines.RemoveAt(index);
            }
            /// <summary>
            /// Null lines are not added.
            /// </summary>
            public void Add(landaRex.fmPrintUtil.TextLine tl)
            {
                if (mTextLines != null && tl != null)
                    mTextLines.Add(tl);
            }
        };

        /// <summary>
        /// A list of TextLineGroups
        /// </summary>
        public class TextLineGroups
        {
            List<landaRex.fmPrintUtil.TextLineGroup> mTextLineGroups = new List<landaRex.fmPrintUtil.TextLineGroup>();

            public TextLineGroups()
            {
            }

            /// <summary>
            /// Each non-null group is copied with the TextLineGroup copy constructor, so the copies
            /// get new line lists but share the TextLine objects; null groups are dropped.
            /// </summary>
            public TextLineGroups(TextLineGroups copyFrom)
            {
                if (copyFrom != null && copyFrom.mTextLineGroups.Count > 0)
                {
                    foreach (landaRex.fmPrintUtil.TextLineGroup group in copyFrom.mTextLineGroups)
                    {
                        if (group != null)
                            mTextLineGroups.Add(new landaRex.fmPrintUtil.TextLineGroup(group));
                    }
                }
            }

            public landaRex.fmPrintUtil.TextLineGroup this[int index]
            {
                // Like TextLineGroup, the getter throws for an index out of range, while the
                // setter and RemoveAt ignore indexes at or past Count.
                get { return mTextLineGroups != null ? mTextLineGroups[index] : null; }
                set
                {
                    if (mTextLineGroups != null && index < mTextLineGroups.Count)
                        mTextLineGroups[index] = value;
                }
            }
            public int Count { get { return mTextLineGroups != null ? mTextLineGroups.Count : 0; } }
            public void RemoveAt(int index)
            {
                if (mTextLineGroups != null && index < mTextLineGroups.Count)
                    mTextLineGroups.RemoveAt(index);
            }
            public void Add(landaRex.fmPrintUtil.TextLineGroup tlGroup)
            {
                if (mTextLineGroups != null && tlGroup != null)
                    mTextLineGroups.Add(tlGroup);
            }

            public void Clear()
            {
                if (mTextLineGroups != null)
                    mTextLineGroups.Clear();
            }
        };

        /// <summary>
        /// This class provides a list, which supports various (fmPrintUtil-) classes to be drawn on one page, e.g. a list mixing text lines and drawings.
        /// </summary>
        public class GraphicalGroups
        {
            /// <summary>
            /// Entries are TextLineGroup or Drawing instances held as objects. The Add overloads
            /// accept only those two types, but Groups and the indexer setter accept any object,
            /// and every query treats other types as empty with zero height.
            /// </summary>
            List<object> mGroups = new List<object>();
            public List<object> Groups { get { return mGroups; } }

            public GraphicalGroups()
            {
            }

            /// <summary>
            /// TextLineGroup and Drawing entries are copied through their copy constructors. Null
            /// entries and any other type are dropped, so the copy can have fewer entries and
            /// shifted indexes.
            /// </summary>
            public GraphicalGroups(GraphicalGroups copyFrom)
            {
                mGroups = new List<object>();
                if (copyFrom != null && copyFrom.Groups != null)
                {
                    foreach (object obj in copyFrom.Groups)
                    {
                        if (obj != null)
                        {
                            if (obj is TextLineGroup)
                                mGroups.Add(new TextLineGroup(obj as TextLineGroup));
                            else if (obj is Drawing)
                                mGroups.Add(new Drawing(obj as Drawing));
                        }
                    }
                }
            }

            //returns "true" if the group contains no valid data
            public bool IsGroupEmpty(int index)
            {
                // An index past the end, a null entry or an unknown type counts as empty; a
                // drawing is empty according to its Empty property.
                if (mGroups != null && index < mGroups.Count && mGroups[index] != null)
                {
                    if (mGroups[index] is TextLineGroup)
                    {
                        return (mGroups[index] as TextLineGroup).Count == 0;
                    }
                    else if (mGroups[index] is Drawing)
                    {
                        return (mGroups[index] as Drawing).Empty;
                    }
                }

                return true;
            }

            //returns the height of a particular group given some font height
            public float GetGroupHeight(int index, float fontHeight)
            {
                // A text group is as tall as its line count times the font height, so 5 lines at
                // 4.2 give 21. A drawing reports its scaled height and ignores fontHeight;
                // anything else counts as 0.
                if (mGroups != null && index < mGroups.Count && mGroups[index] != null)
                {
                    if (mGroups[index] is TextLineGroup)
                        return (mGroups[index] as TextLineGroup).Count * fontHeight;
                    else if (mGroups[index] is Drawing)
                        return (mGroups[index] as Drawing).Height;
                }

                return 0;
            }

            //returns the total height of all groups given some font height
            public float GetTotalHeight(float fontHeight)
            {
                // Sums the heights of all groups, so 5 text lines at 4.2 plus a drawing 60 tall
                // give 81.
                if (mGroups != null && mGroups.Count > 0)
                {
                    float totalHeight = 0;
                    for (int i = 0; i < mGroups.Count; i++)
                    {
                        totalHeight += GetGroupHeight(i, fontHeight);
                    }

                    return totalHeight;
                }

                return 0;
            }

            //draws one particular group if index indicates a valid group, deleteAfterDraw deletes the drawn content afterwards
            //returns the new vertical drawing position
            public float DrawGroup(int index, bool deleteAfterDraw, Graphics g, Font f, SolidBrush b, Rectangle marginBounds, float[] tabs, float verticalPos)
            {
                float newVerticalPos = verticalPos;

                if (mGroups != null && index < mGroups.Count && mGroups[index] != null)
                {
                    if (mGroups[index] is TextLineGroup)
                    {
                        TextLineGroup tlGroup = mGroups[index] as TextLineGroup;
                        if (tlGroup != null)
                        {
                            float fontHeight = f.GetHeight(g);

                            // The count is read once before the loop because deleteAfterDraw
                            // shrinks the group while it is being drawn.
                            int tmpLinesDrawn = tlGroup.Count;

                            for (int i = 0; i < tmpLinesDrawn; i++)
                            {
                                //just to be sure that everything fits onto the printing page or preview screen
                                if (newVerticalPos < marginBounds.Bottom - fontHeight)
                                {
                                    // With deleteAfterDraw the first line is always drawn and then
                                    // removed, so lines that did not fit stay at the front for the
                                    // next call. Without it, lines are drawn by index and the
                                    // group is left unchanged.
                                    if (deleteAfterDraw)
                                    {
                                        tlGroup[0].DrawTextLine(g, f, b, marginBounds, newVerticalPos, tabs);
                                        tlGroup.RemoveAt(0);
                                    }
                                    else
                                        tlGroup[i].DrawTextLine(g, f, b, marginBounds, newVerticalPos, tabs);

                                    newVerticalPos += fontHeight;
                                }
                                else
                                    break;
                            }
                        }
                    }
                    else if (mGroups[index] is Drawing)
                    {
                        Drawing drawing = mGroups[index] as Drawing;
                        if (drawing != null)
                        {
                            // The drawing is centred horizontally within the margins, and its top
                            // is aligned with the current position; subtracting MinX and MinY
                            // moves the bounding box's minimum corner onto that target. With Left
                            // 50, Width 500, a drawing 200 wide and MinX 0, the x offset is 50 +
                            // 250 - 100 = 200.
                            drawing.Draw(g, f, b, tabs, marginBounds.X + marginBounds.Width / 2f - drawing.Width / 2 - drawing.MinX, newVerticalPos - drawing.MinY);

                            // Unlike text, a drawing is drawn whole with no check against the
                            // bottom margin, and the position advances by its scaled height.
                            newVerticalPos += drawing.Height;

                            // Clear empties the drawing in place, so IsGroupEmpty then reports it
                            // as empty while the entry stays in the list.
                            if (deleteAfterDraw)
                                drawing.Clear();
                        }
                    }
                }

                return newVerticalPos;
            }

            /// <summary>
            /// Returns true as soon as any entry is a Drawing, and false for an empty list.
            /// </summary>
            public bool ContainsDrawing()
            {
                if (mGroups == null)
                    return false;

                foreach (object group in mGroups)
                {
                    if (group != null && group is Drawing)
                        return true;
                }

                return false;
            }

            public object this[int index]
            {
                // Unlike the text group classes, this getter returns null for an index at or past
                // Count instead of throwing; a negative index still reaches the list.
                get { return mGroups != null && index < mGroups.Count ? mGroups[index] : null; }
                set
                {
                    if (mGroups != null && index < mGroups.Count)
                        mGroups[index] = value;
                }
            }
            public int Count { get { return mGroups != null ? mGroups.Count : 0; } }
            public void RemoveAt(int index)
            {
                if (mGroups != null && index < mGroups.Count)
                    mGroups.RemoveAt(index);
            }
            /// <summary>
            /// The two typed overloads keep Add limited to text groups and drawings; nulls are not
            /// added.
            /// </summary>
            public void Add(landaRex.fmPrintUtil.TextLineGroup group)
            {
                if (mGroups != null && group != null)
                    mGroups.Add(group);
            }

            public void Add(landaRex.fmPrintUtil.Drawing group)
            {
                if (mGroups != null && group != null)
                    mGroups.Add(group);
            }

            public void Clear()
            {
                if (mGroups != null)
                    mGroups.Clear();
            }
        };

    }
}
