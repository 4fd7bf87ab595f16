using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Resources;
using Sylenix.Dental;
using valneVex.AppLogic;
using landaRex;
using GraphicalGroups = landaRex.fmPrintUtil.GraphicalGroups;
using Drawing = landaRex.fmPrintUtil.Drawing;
using TextLineGroup = landaRex.fmPrintUtil.TextLineGroup;
using Color = System.Drawing.Color;

namespace qualaRen.Settings.Print
{
    /// <summary>
    /// A document meant to be printed.
    /// This printdocument has the entire used width of the page to print on.
    /// </summary>
    public class SettingsPrintDocument : PrintDocument
    {
        public static string mTabSpace = "\t";

        // A font to use in the printed text, causes easy translation
        private Font mFontDocText;

        // A font to use for the text in images, cannot cause easy translations
        private Font mFontImText;
        // indicates the total number of pages after we have calculated print preview
        private int mTotalPageNr;

        // title of the printed document
        private string mTitle = "";
        // A visual representation of all data that is to be printed
        private GraphicalGroups mGraphicalGroups = new GraphicalGroups();
        // A copy of the groups as they were before the first run, used to print again
        private GraphicalGroups mPrintedGroups = null;
        // the tabs positions. 0 is off the margin
        private float[] mTabs = { 10.0f, 20.0f, 300f, 200.0f };

        // Indicates if the SIZE of the drawings should be used, or if they only should be adapted to fit
        private bool mUseDrawingMaxSize = true;

        // keep track of current page nr
        private int mCurrentPageNr = 1;

        // keep track if we are printing first page
        private bool mInitiatePrint = true;

        // indicates if we have been disposed
        private bool mHasBeenDisposed = false;


        /// <summary>
        /// The constructor. 
        /// </summary>
        public SettingsPrintDocument(GraphicalGroups groups, string title)
        {
            // The groups are held by reference, so the pages remove entries from the caller's
            // collection as they print it.
            mTitle = title;
            mGraphicalGroups = groups;
            this.mInitiatePrint = true;
            
            using (RichTextBox rtb = new RichTextBox())
            {
                // The default RichTextBox font supplies the family, style and fallback size; the
                // optional global setting only overrides the size.
                float fontSize = rtb.Font.Size;
                if (AppGlobals.Instance().GetValue("printDefaultFontSize") != null)
                    fontSize = (float)(double)AppGlobals.Instance().GetValue("printDefaultFontSize");
                mFontDocText = ObjectCache.GetFont(rtb.Font.FontFamily, fontSize, rtb.Font.Style);
                mFontImText = ObjectCache.GetFont(mFontDocText.FontFamily, 14, FontStyle.Bold);
            }
        }


        /// <summary>
        /// Iterate through all groups and scale them
        /// </summary>
        /// <param name="fontHeight"></param>
        /// <param name="maxWidth"></param>
        /// <param name="maxHeight"></param>
        private void ScaleAllDrawings(float fontHeight, float maxWidth, float maxHeight)
        {
            // Only groups whose exact type is Drawing are scaled; subclasses of Drawing are
            // skipped by the type equality check.
            for (int i = 0; i < mGraphicalGroups.Count; i++)
            {
                if (mGraphicalGroups[i].GetType() == typeof(Drawing))
                {
                    if (mGraphicalGroups.GetGroupHeight(i, fontHeight) > maxHeight)
                    {
                        (mGraphicalGroups[i] as Drawing).ScaleToFit(maxWidth, maxHeight, true, true);
                    }
                }
            }
        }


        /// <summary>
        /// Prepares every run to print all groups from the first page.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            if (this.mPrintedGroups == null)
                this.mPrintedGroups = new GraphicalGroups(this.mGraphicalGroups);
            else
                this.mGraphicalGroups = new GraphicalGroups(this.mPrintedGroups);
            this.mInitiatePrint = true;
        }


        /// <summary>
        /// Overrides the OnPrintPage method.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);


            // calculate print preview for all pages in the beginning
            if (this.mInitiatePrint)
            {
                // Cleared before CalculatePrintPreview, because that method calls OnPrintPage
                // again and would otherwise recurse without end.
                this.mInitiatePrint = false;

                // make sure we don't change print params
                GraphicalGroups tmp = new GraphicalGroups(this.mGraphicalGroups);

                // The dry run consumes the groups page by page and its final page sets
                // mTotalPageNr, so the real first page can show "Page 1/N".
                this.CalculatePrintPreview(e);

                // make sure we don't change print params
                this.mGraphicalGroups = tmp;
            }

            // try to just use the parameters of the printing, by default we say that we don't need to bother with points
            float conversionFactor = 1;
            bool useGraphBounds = true;

            // check if we are graphical
            if (this.mGraphicalGroups.ContainsDrawing())
            {
                // With drawings present, the page is laid out in millimetres. Margin bounds are in
                // hundredths of an inch, so 0.254 converts them, for example 100 becomes 25.4 mm.
                e.Graphics.PageUnit = GraphicsUnit.Millimeter;
                conversionFactor = 0.254f;
                useGraphBounds = false;
            }

            // iterate through graphical groups until we've reached the bottom of the page
            Rectangle area;
            if (useGraphBounds)
            {
                area = e.MarginBounds;
            }
            else
            {
                area = new Rectangle((int)Math.Round(e.MarginBounds.X * conversionFactor), (int)Math.Round(e.MarginBounds.Y * conversionFactor), (int)Math.Round(e.MarginBounds.Width * conversionFactor), (int)Math.Round(e.MarginBounds.Height * conversionFactor));
            }
            // The tab stops are copied and scaled each page, so mTabs itself always stays in
            // hundredths of an inch.
            float[] tabs = new float[this.mTabs.Length];
            for (int i = 0; i < this.mTabs.Length; i++)
            {
                tabs[i] = this.mTabs[i] * conversionFactor;
            }

            float vertPos = area.Top;

            float lineHeight = this.mFontDocText.GetHeight(e.Graphics);

            // adjust drawing sizes to maximize printed size
            if (mCurrentPageNr == 1 && mUseDrawingMaxSize && this.mGraphicalGroups.ContainsDrawing())
            {
                // Scaling happens only on page 1, and only for drawings taller than 30% of the
                // usable height. For example, a 250 mm tall area caps drawings at 75 mm.
                this.ScaleAllDrawings(lineHeight, area.Width, (float)(area.Height * .3));
            }


            // allocate brush
            using (SolidBrush brush = new SolidBrush(Color.Black))
            {

                // draw first page header
                DrawHeader(e, brush, area, ref vertPos);

                // check if first group is empty
                if (this.mGraphicalGroups.Count > 0)
                {
                    // An empty leading group is dropped so it does not take up a page on its own.
                    if (mGraphicalGroups.IsGroupEmpty(0))
                    {
                        this.mGraphicalGroups.RemoveAt(0);
                    }                    
                }

                // if we have any groups left, draw it
                if (this.mGraphicalGroups.Count > 0)
                {

                    // check if our group is too large, in that case
                    // draw textlines as far as we reach, skip pictures
                    bool groupTooLarge = false;

                    // A text group that is taller than the remaining space is still drawn line by
                    // line. A drawing that does not fit waits for the next page unless it is
                    // scaled here.
                    if (mGraphicalGroups.GetGroupHeight(0, lineHeight) > (area.Bottom - vertPos))
                    {

                        // If first group contains only text and is too big,
                        // let it be. It can not be cropped in between though...
                        // note: I've tried to implement this but it has proven diffcult
                        // because when cropped, the DrawGroup method will always return
                        // the size of the first crop and the group never disappears...
                        if (this.mGraphicalGroups[0] is TextLineGroup)
                        {
                            groupTooLarge = true;
                        }
                        else if (!this.mUseDrawingMaxSize &&
                            this.mGraphicalGroups[0] is Drawing &&
                            this.mGraphicalGroups.GetGroupHeight(0, lineHeight) > (area.Height - 6 * lineHeight))
                        {

                            (this.mGraphicalGroups[0] as Drawing).ScaleToFit(area.Width, (float)(area.Height - 6 * lineHeight), true, true);
                        }
                    }

                    // The loop always draws group 0 and removes it once it is empty, so the loop
                    // ends when the page is full or the groups run out.
                    while (mGraphicalGroups.Count > 0 && vertPos < area.Bottom && ((mGraphicalGroups.GetGroupHeight(0, lineHeight) < (area.Bottom - vertPos)) || groupTooLarge))
                    {
                        float oldVertPos = vertPos;
                        // DrawGroup returns the new vertical position. An unchanged position means
                        // nothing fit, which breaks the loop rather than spinning forever.
                        vertPos = mGraphicalGroups.DrawGroup(0, true, e.Graphics, mFontDocText, brush, area, tabs, vertPos);
                        // check if didn't print anything
                        if (oldVertPos == vertPos)
                            break;
                        // add last empty room to next group if we have more groups
                        if (mGraphicalGroups.IsGroupEmpty(0))
                        {
                            mGraphicalGroups.RemoveAt(0);

                            // add extra blank line, this seems to be ok now...
                            if (mGraphicalGroups.Count > 0 && !this.mGraphicalGroups.IsGroupEmpty(0) && vertPos < area.Bottom)
                                vertPos += lineHeight;
                        }
                    }
                }
            }

            // indicate if we have more to print
            if (this.mGraphicalGroups.Count > 0)
            {
                // The page counter advances only when more pages follow. EndPrintPage resets it to
                // 1 for the next run, whether that is a preview or a real print.
                e.HasMorePages = true;
                mCurrentPageNr++;

            }
            else
            {
                // if no more pages, indicate that we're done
                this.EndPrintPage(e);
            }
        }


        /// <summary>
        /// End page.
        /// </summary>
        /// <param name="e"></param>
        private void EndPrintPage(PrintPageEventArgs e)
        {
            e.HasMorePages = false;
            // Recorded at the end of every run, so the real print overwrites the dry run's total
            // with the same count.
            this.mTotalPageNr = this.mCurrentPageNr;
            this.mCurrentPageNr = 1;
        }


        /// <summary>
        /// Calculate totalpages by running OnPrintPage until we don't have any more data to print
        /// </summary>
        /// <param name="e"></param>
        private void CalculatePrintPreview(PrintPageEventArgs e)
        {
            if (e == null)
                return;
            // make sure we clean everything
            using (Bitmap tmpbmp = new Bitmap(1, 1, e.Graphics))
            {
                using (Graphics tmpg = Graphics.FromImage(tmpbmp))
                {
                    PrintPageEventArgs pea = new PrintPageEventArgs(tmpg, e.MarginBounds, e.PageBounds, e.PageSettings);
                    // The loop continues until the document reports no more pages or the event is
                    // cancelled.
                    do
                    { this.OnPrintPage(pea); } while (pea.HasMorePages && pea.Cancel == false);
                } 
            }
        }


        /// <summary>
        /// Draws the header of page
        /// </summary>
        /// <param name="e"></param>
        /// <param name="brush"></param>
        /// <param name="marginBounds"></param>
        /// <param name="verticalPos"></param>
        private void DrawHeader(PrintPageEventArgs e, SolidBrush brush, Rectangle marginBounds, ref float verticalPos)
        {
            // draw title and page number
            float lineHeight = this.mFontDocText.GetHeight(e.Graphics);
            // draw title
            string title = mTitle + " (" + DateTime.Now.ToShortDateString() + ", " + DateTime.Now.ToShortTimeString() + ")";
            e.Graphics.DrawString(title, mFontDocText, brush, marginBounds.Left, (float)verticalPos, new StringFormat());
            // draw page numbers
            StringFormat posRight = new StringFormat(StringFormat.GenericTypographic);
            posRight.Alignment = StringAlignment.Far;
            // StringAlignment.Far anchors the page text to the right margin, so the x position is
            // its right edge, not its left.
            e.Graphics.DrawString(MultiLanguageUtil.TranslateStringID("Form_Dialog_Print_Page", "Page") + " " + this.mCurrentPageNr.ToString() + "/" + this.mTotalPageNr.ToString(), mFontDocText, brush, (float)marginBounds.Right, (float)verticalPos, posRight);

            // increase pointer
            verticalPos += lineHeight;

            // draw line under title
            fmPrintUtil.DrawTextUnderLine(e.Graphics, mFontDocText, marginBounds, verticalPos, true);

            // increase pointer to be below line and empty row
            verticalPos += lineHeight * 2;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~SettingsPrintDocument()
        {
            Dispose(false);
        }

        /// <summary>
        /// Dispose callable from public left side, eg client code.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        protected override void Dispose(bool disposing)
        {
            // The guard makes a second Dispose, or the finalizer after Dispose, a no-op.
            if (this.mHasBeenDisposed)
                return;

            this.mHasBeenDisposed = true;

            base.Dispose(disposing);
        }
    }
}
