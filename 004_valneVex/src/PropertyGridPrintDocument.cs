/*
 * Prints groups of text lines as paged output under a header carrying a title, the print time and
 * a page n/m counter. On the first page request it runs a dry pass over all pages on a 1x1 bitmap
 * to learn the page count, then restores the line groups from a copy and prints for real.
 * OnPrintPage consumes mTextLineGroups as it prints, so a stored copy is restored in OnBeginPrint
 * before each later print. A group is kept whole on a page when it fits, with a blank line between
 * groups.
 */
using System;
using System.Drawing;
using Color = System.Drawing.Color;
using System.Drawing.Printing;
using System.Windows.Forms;
using Sylenix.Dental;
using valneVex.AppLogic;
using landaRex;
using Sylenix.Utils;

namespace valneVex
{
    public class PropertyGridPrintDocument : PrintDocument
    {
        // Fields

        public static string mTabSpace = "\t";
        /// <summary>
        /// Tab stops handed to each DrawTextLine call.
        /// </summary>
        static float[] mTabs = new float[]{10.0f, 20.0f, 300.0f, 200.0f};
        private string mTitle = "";          
        Font mFontDocText;
        Font mFontImText;
        int mCurrentPageNr = 1;
        /// <summary>
        /// Stays 0 until the dry pass finishes, so headers drawn during that pass read "/0"; real
        /// pages then show the counted total.
        /// </summary>
        int mTotalPageNr = 0;

        fmPrintUtil.TextLineGroups mTextLineGroups = new fmPrintUtil.TextLineGroups();
        /// <summary>
        /// Untouched copy of the line groups made after the dry pass; OnBeginPrint rebuilds the
        /// working list from it for repeated prints or previews.
        /// </summary>
        fmPrintUtil.TextLineGroups mOriginalTextLineGroups;
        
        /// <summary>
        /// True means the next OnPrintPage must first run the dry pass; it is cleared before that
        /// pass starts so the nested OnPrintPage calls do not start another one.
        /// </summary>
        bool mInitiatePrint = true;
        bool mHasBeenDisposed;

        /// <summary>
        /// The body font takes the RichTextBox default family and style, with its size replaced by
        /// the "printDefaultFontSize" global when set; that global must hold a boxed double for the
        /// cast to succeed. The header emphasis font is the same family at 14 points bold.
        /// </summary>
        public PropertyGridPrintDocument(fmPrintUtil.TextLineGroups textLineGroups, string title)
        {            
            mTitle = title;
            mTextLineGroups = textLineGroups;
            mInitiatePrint = true;
            using (var rtb = new RichTextBox())
            {                
                var fontSize = rtb.Font.Size;
                var dummySize = ((Properties)AppGlobals.Instance()).GetValue("printDefaultFontSize");
                if (dummySize != null)
                    fontSize = (float)(double)dummySize;
                mFontDocText = ObjectCache.GetFont(rtb.Font.FontFamily, fontSize, rtb.Font.Style);
                mFontImText = ObjectCache.GetFont(mFontDocText.FontFamily, 14, FontStyle.Bold);
            }
        }

        /// <summary>
        /// Same font setup as the other constructor, but no line groups are taken over, so
        /// mTextLineGroups keeps the empty list from its initializer.
        /// </summary>
        public PropertyGridPrintDocument(IProperties properties, string title)
        {            
            mTitle = title;
            mInitiatePrint = true;
            using (var rtb = new RichTextBox())
            {                
                var fontSize = rtb.Font.Size;
                var dummySize = ((Properties)AppGlobals.Instance()).GetValue("printDefaultFontSize");
                if (dummySize != null)
                    fontSize = (float)(double)dummySize;
                mFontDocText = ObjectCache.GetFont(rtb.Font.FontFamily, fontSize, rtb.Font.Style);
                mFontImText = ObjectCache.GetFont(mFontDocText.FontFamily, 14, FontStyle.Bold);
            }
        }

        // Methods

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            // Null on the very first print, when the dry pass has not yet made a copy.
            if (mOriginalTextLineGroups != null)
            {
                mTextLineGroups = new fmPrintUtil.TextLineGroups(mOriginalTextLineGroups);
                mInitiatePrint = true;
            }
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {            
            base.OnPrintPage(e);
            // Ensure we are running this proc just the first time for this particular printDocument. 
            // Otherwise: this copy stuff will screw it up.
            fmPrintUtil.TextLineGroups saveOriginal;
            if (mInitiatePrint)
            {
                mInitiatePrint = false;
                // The dry pass empties the working list, so a copy is taken first and put back
                // afterwards; without it the real print would find nothing left.
                saveOriginal = new fmPrintUtil.TextLineGroups(mTextLineGroups);
                CalculatePrintPreview(e);
                mTextLineGroups = saveOriginal;
                mOriginalTextLineGroups = new fmPrintUtil.TextLineGroups(saveOriginal);
            }

            //Print something
            int lineCount = 0;
            // Lines per page is the margin height over the line height, rounded. Example: 900
            // units of margin height at 18 per line gives 50, of which the header takes 3.
            int maxLine = (Convert.ToInt32(Math.Round((((float)e.MarginBounds.Height / mFontDocText.GetHeight(e.Graphics))))));

            //Print header
            float verticalPos = e.MarginBounds.Top;          
            using (var myBrush = new SolidBrush(Color.Black))
            {              
                DrawHeader(e, myBrush, ref  verticalPos, ref lineCount);   
            
                // Empty groups are dropped first so the fit test below looks at a group with
                // content.
                while (mTextLineGroups.Count > 0  && mTextLineGroups[0].Count == 0)
                    mTextLineGroups.RemoveAt(0);
                //Start printing, Textline by Text line
                if (mTextLineGroups.Count > 0)
                {
                    // Computed once per page: if the first remaining group cannot fit in the free
                    // lines it is split across pages, otherwise only groups that fit whole are
                    // printed. Example with 50 lines: after the header lineCount is 3, a 10-line
                    // group fits (10 <= 47) and ends at 13, the gap makes 14, and a following
                    // 40-line group (40 > 36) waits for the next page.
                    bool isLongerThanMaxLine = (mTextLineGroups[0].Count > maxLine - lineCount); // Counted from current beginning of textline!
                    while ((mTextLineGroups.Count > 0) && (lineCount < maxLine) && (mTextLineGroups[0].Count <= maxLine - lineCount || isLongerThanMaxLine))
                    {                               
                        // Position comes from lineCount rather than from the header's verticalPos,
                        // so each counted line, gaps included, moves the text down one line
                        // height.
                        verticalPos = e.MarginBounds.Top + lineCount * mFontDocText.GetHeight(e.Graphics);
                        //Print Parameter
                        mTextLineGroups[0][0].DrawTextLine(e.Graphics, mFontDocText, myBrush, e.MarginBounds, verticalPos, mTabs);
                        //Prepare for next loop

                        lineCount++;
                        // Each printed line is removed, so the next page resumes where this one
                        // stopped.
                        mTextLineGroups[0].RemoveAt(0);
                        if (mTextLineGroups[0].Count == 0)
                        {                     
                            mTextLineGroups.RemoveAt(0);
                            while (mTextLineGroups.Count > 0 && mTextLineGroups[0].Count == 0)
                                mTextLineGroups.RemoveAt(0);
                            // The blank gap between groups is added only when another group
                            // follows and room is left on the page.
                            if (mTextLineGroups.Count > 0 && mTextLineGroups[0].Count > 0 && lineCount < maxLine) //Check if there is more data next time
                            {// Make small jump befor next part                      
                                verticalPos = e.MarginBounds.Top + lineCount * mFontDocText.GetHeight(e.Graphics);
                                using (var strFmt = new StringFormat())
                                {
                                    e.Graphics.DrawString("\n", mFontDocText, myBrush, e.MarginBounds.Left, verticalPos, strFmt);
                                }
                                lineCount++;
                            }
                        }    
                    }
                }
            }

            //Check if we are done
            if (mTextLineGroups.Count > 0)
            {
                // The page number advances only here; EndPrintPage resets it to 1 for the next
                // run.
                e.HasMorePages = true;
                mCurrentPageNr++;
            }
            else
                EndPrintPage(e);
        }

        private void EndPrintPage(PrintPageEventArgs e)
        {
            e.HasMorePages = false;
            // After the dry pass this holds the number of pages, which the real pass shows in its
            // headers.
            mTotalPageNr = mCurrentPageNr; //To get correct page number!
            mCurrentPageNr = 1;            
        }

        void CalculatePrintPreview(PrintPageEventArgs e)
        {
            if (e == null)
                return;
            // A 1x1 bitmap created from the printer graphics gives a surface that measures text
            // like the printer's while the drawn output is discarded.
            using (var carboncopy = new Bitmap(1, 1, e.Graphics))
            {
                using (var tempGraphics = System.Drawing.Graphics.FromImage(carboncopy))
                {
                    PrintPageEventArgs ev2 = new PrintPageEventArgs(tempGraphics, e.MarginBounds, e.PageBounds, e.PageSettings);
                    // Calls OnPrintPage directly, page after page, until no pages remain or the
                    // pass is cancelled; each call consumes lines from mTextLineGroups just as a
                    // real print does.
                    do 
                    {
                        OnPrintPage(ev2);
                    }
                    while (ev2.HasMorePages && ev2.Cancel == false);                
                }
            }
        }

        void DrawHeader(PrintPageEventArgs e, SolidBrush brush, ref float verticalPos, ref int lineCount)
        {                     
            float textHeight = mFontDocText.GetHeight(e.Graphics);
            // Title followed by the current short date and time, formatted by the current culture.
            var printTime = mTitle + " (" + DateTime.Now.ToShortDateString() + ", " + DateTime.Now.ToShortTimeString() + ")";
            using (var fmtRestAdjust = new StringFormat())
                e.Graphics.DrawString(printTime, mFontDocText, brush, e.MarginBounds.Left, verticalPos, fmtRestAdjust);

            using (var rightFmt = new StringFormat(StringFormat.GenericTypographic))
            {
                rightFmt.Alignment = StringAlignment.Far;
                var pageText = MultiLanguageUtil.TranslateStringID("Form_Dialog_Print_Page", "Page") + " " + mCurrentPageNr.ToString() + "/" + mTotalPageNr.ToString();
                e.Graphics.DrawString(pageText, mFontDocText, brush, e.MarginBounds.Right, verticalPos, rightFmt);
            }

            // One line height below the title comes an underline, then two more line heights;
            // adding 3 to lineCount keeps the page's line count in step with that space.
            verticalPos += textHeight;
            fmPrintUtil.DrawTextUnderLine(e.Graphics, mFontDocText, e.MarginBounds, verticalPos, true);

            verticalPos += textHeight * 2;
            lineCount += 3;
        }

        #region Public dtor etc

        ~PropertyGridPrintDocument()
        {
            Dispose(false);
        }

        public new void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected override void Dispose(bool disposing)
        {
            // The flag lets repeated Dispose calls, and the finalizer after an explicit Dispose,
            // reach base.Dispose only once.
            if (!mHasBeenDisposed)
            {
                mHasBeenDisposed = true;
                base.Dispose(disposing);
            }
        }
        #endregion
   }
}
