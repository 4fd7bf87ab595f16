using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

using Sylenix.Dental;
using valneVex.AppLogic;
using valneVex.Commands;
using landaRex;
using TextLine = landaRex.fmPrintUtil.TextLine;
using InfoLine = System.Collections.Generic.KeyValuePair<string, string>;
using Color = System.Drawing.Color;

namespace qualaRen.AppLogic
{
    /// <summary>
    /// The printout of a project: a page header, the project data (machine, fixture, blank) with a
    /// sketch of the parts in the blank, and one group of lines per part. What is printed follows
    /// the print settings (printDisplay*, printPartSel*, printUsePartGroupMargin,
    /// printDefaultFontSize); the page setup is the one stored by the page setup command.
    /// Update collects the data; each print or preview then lays out the pages anew.
    /// </summary>
    public class HDProjectPrintDocument : PrintDocument
    {
        /// <summary>
        /// Which parts Update prints: those of the project (as the settings select), the selected
        /// ones, or a given collection.
        /// </summary>
        public enum PrintPartMode
        {
            Project,
            Selection,
            Collection
        }

        public delegate void CalculatePrintPreviewHandler(bool calcPreview);
        /// <summary>
        /// Raised with true before the pages are collected and with false afterwards.
        /// </summary>
        public event CalculatePrintPreviewHandler CalculatePrintPreviewEvent;

        private PrintPartMode mPartMode = PrintPartMode.Project;
        private string mTitle = "";
        private List<InfoLine> mProjectGroup = new List<InfoLine>();
        private List<List<InfoLine>> mPartGroups = new List<List<InfoLine>>();
        private Bitmap mSketch;

        // layout state of the running print job
        private int mPageNr;
        private int mGroupIndex;
        private int mLineIndex;
        private int mLinesOnPage;
        private bool mSketchPrinted;

        private float[] mTabs = { 150.0f, 300.0f, 450.0f };

        public PrintPartMode PartMode
        {
            get { return mPartMode; }
            set { mPartMode = value; }
        }

        /// <summary>
        /// Number of part groups the last Update collected.
        /// </summary>
        public int PartCount
        {
            get { return mPartGroups.Count; }
        }

        public void Update(CommandContext cc)
        {
            Update(cc, null);
        }

        /// <summary>
        /// Collects the data to print from the model of the context. In Collection mode the given
        /// parts are printed, in Selection mode the selected parts; in Project mode the parts of
        /// the project, all of them or (printPartSelProjWithToolp / printPartSelBlankWithToolp)
        /// only those with toolpaths.
        /// </summary>
        public void Update(CommandContext cc, List<NestedPart> parts)
        {
            RaiseCalculatePrintPreview(true);
            try
            {
                ApplyStoredPageSettings();

                DomainModel model = (cc != null) ? cc.Model : null;
                mTitle = GetProjectTitle();
                DocumentName = mTitle;
                mProjectGroup = CreateProjectGroup(model);
                mPartGroups.Clear();
                foreach (NestedPart np in GetPartsToPrint(cc, parts))
                    mPartGroups.Add(CreatePartGroup(np));

                if (mSketch != null)
                {
                    mSketch.Dispose();
                    mSketch = null;
                }
                if (model != null && GetFlag("printDisplayProjInfo"))
                    mSketch = new ProjectImageCalculator(model).CreateProjectSketch(600, 400, 1.0f);
            }
            finally
            {
                RaiseCalculatePrintPreview(false);
            }
        }

        private void RaiseCalculatePrintPreview(bool calcPreview)
        {
            if (CalculatePrintPreviewEvent != null)
                CalculatePrintPreviewEvent(calcPreview);
        }

        private static bool GetFlag(string name)
        {
            object value = (AppGlobals.Instance() != null) ? AppGlobals.Instance().GetValue(name) : null;
            return value is bool && (bool)value;
        }

        /// <summary>
        /// Applies the page setup stored by PrintPageSetup (orientation, margins, paper). Without a
        /// printer the defaults of the document stay.
        /// </summary>
        private void ApplyStoredPageSettings()
        {
            try
            {
                Properties globals = AppGlobals.Instance();
                PageSettings page = DefaultPageSettings;
                page.Landscape = GetFlag("printPageLandscape");
                int left = (int)globals.GetValue("printPageMarginLeft");
                int right = (int)globals.GetValue("printPageMarginRight");
                int top = (int)globals.GetValue("printPageMarginTop");
                int bottom = (int)globals.GetValue("printPageMarginBottom");
                // Margins of 0 mean none were stored.
                if (left > 0 || right > 0 || top > 0 || bottom > 0)
                    page.Margins = new Margins(left, right, top, bottom);
                string paper = globals.GetValue("printPagePaperName") as string;
                if (!string.IsNullOrEmpty(paper))
                {
                    foreach (PaperSize size in PrinterSettings.PaperSizes)
                    {
                        if (size.PaperName == paper)
                        {
                            page.PaperSize = size;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // No printer installed: the document keeps its default page.
            }
        }

        private static string GetProjectTitle()
        {
            string title = (AppGlobals.Instance() != null) ? AppGlobals.Instance().AppName() : "";
            fmHyperDentForm form = Globals.GetApplicationForm();
            if (form != null && form.mModelDatabase != null && form.mModelDatabase.Filename != null)
                title += " - " + System.IO.Path.GetFileNameWithoutExtension(form.mModelDatabase.Filename);
            return title;
        }

        private List<NestedPart> GetPartsToPrint(CommandContext cc, List<NestedPart> parts)
        {
            List<NestedPart> result = new List<NestedPart>();
            IEnumerable<NestedPart> candidates;
            if (mPartMode == PrintPartMode.Collection)
                candidates = (parts != null) ? parts : new List<NestedPart>();
            else if (mPartMode == PrintPartMode.Selection)
                candidates = (cc != null) ? StatusUtil.AtLeastOneObjectSelected<NestedPart>(cc) : new List<NestedPart>();
            else
                candidates = (cc != null && cc.Model != null) ? cc.Model.GetParts() : new NestedPart[0];

            bool onlyWithToolpaths = mPartMode == PrintPartMode.Project && !GetFlag("printPartSelAll") &&
                                     (GetFlag("printPartSelProjWithToolp") || GetFlag("printPartSelBlankWithToolp"));
            foreach (NestedPart np in candidates)
            {
                if (np == null || np.Part == null || np.IsDeleted())
                    continue;
                if (onlyWithToolpaths && !np.GetToolPathsExist())
                    continue;
                result.Add(np);
            }
            return result;
        }

        /// <summary>
        /// The collected data as text lines ("title: value"; a part starts with its name), as the
        /// project info file holds them.
        /// </summary>
        public List<string> GetInfoLines()
        {
            List<string> lines = new List<string>();
            lines.Add(mTitle);
            foreach (InfoLine line in mProjectGroup)
                lines.Add(line.Key + ": " + line.Value);
            foreach (List<InfoLine> group in mPartGroups)
            {
                lines.Add("");
                foreach (InfoLine line in group)
                    lines.Add(line.Value == null ? line.Key : line.Key + ": " + line.Value);
            }
            return lines;
        }

        private static List<InfoLine> CreateProjectGroup(DomainModel model)
        {
            List<InfoLine> group = new List<InfoLine>();
            if (model == null || !GetFlag("printDisplayProjInfo"))
                return group;

            group.Add(new InfoLine(MultiLanguageUtil.TranslateStringID("General_Date", "Date"), DateTime.Now.ToString("g")));

            Machinetool machine = model.GetMachinetool();
            if (GetFlag("printDisplayMachine") && machine != null)
                group.Add(new InfoLine(MultiLanguageUtil.TranslateStringID("Milling_Machine", "Machine"), machine.Name));
            Fixture fixture = model.GetFixture();
            if (GetFlag("printDisplayFixture") && fixture != null)
                group.Add(new InfoLine(MultiLanguageUtil.TranslateStringID("Milling_Fixture", "Fixture"), fixture.PrintName));

            Blank blank = model.GetBlank();
            if (GetFlag("printDisplayBlank") && blank != null)
            {
                group.Add(new InfoLine(MultiLanguageUtil.TranslateStringID("Form_Settings_Blank_Name", "Blank name"), blank.Name));
                if (GetFlag("printDisplayBlankType") && blank.Type != null)
                    group.Add(new InfoLine(MultiLanguageUtil.TranslateStringID("Form_Settings_Blank_Type", "Blank type"), blank.Type.Name));
                if (GetFlag("printDisplayBlankMaterial"))
                    group.Add(new InfoLine(MultiLanguageUtil.TranslateStringID("General_Material", "Material"), blank.MaterialName));
                if (GetFlag("printDisplayBlankGeo") && blank.Type != null && blank.Type.Geom != null)
                    group.Add(new InfoLine(MultiLanguageUtil.TranslateStringID("Form_Settings_Blank_Geometry", "Blank geometry"), blank.Type.Geom.Name));
                if (GetFlag("printDisplayBlankColor") && blank.Type != null && blank.Type.TopColor != null)
                    group.Add(new InfoLine(MultiLanguageUtil.TranslateStringID("General_Color", "Color"), blank.Type.TopColor.Name));
            }
            return group;
        }

        private static List<InfoLine> CreatePartGroup(NestedPart np)
        {
            List<InfoLine> group = new List<InfoLine>();
            group.Add(new InfoLine(np.Part.Name, null));
            if (!GetFlag("printDisplayPartInfo"))
                return group;

            if (GetFlag("printDisplayPartType") && np.Part.Type != null)
                group.Add(new InfoLine(MultiLanguageUtil.TranslateStringID("General_PartType", "Part type"), np.Part.Type.DisplayString));
            if (GetFlag("printDisplayPartPath"))
                group.Add(new InfoLine(MultiLanguageUtil.TranslateStringID("General_Path", "Path"), np.Part.ModelPath));
            if (GetFlag("printDisplayPartTemplate") && np.MillStrategy != null && np.MillStrategy.BaseProfile != null)
                group.Add(new InfoLine(MultiLanguageUtil.TranslateStringID("Form_Operation_Template", "Template"), np.MillStrategy.BaseProfile.Name));
            if (GetFlag("printDisplayPartUserInfo") && np.Part.UserProperties != null)
            {
                foreach (string name in np.Part.UserProperties.GetProperties())
                {
                    object value = np.Part.UserProperties.GetValue(name);
                    if (value != null)
                        group.Add(new InfoLine(name, value.ToString()));
                }
            }
            return group;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            mPageNr = 0;
            mGroupIndex = -1;
            mLineIndex = 0;
            mSketchPrinted = false;
        }

        /// <summary>
        /// Lays out one page: the header, then the project group and the sketch on the first
        /// page, then the part groups. A group that does not fit the rest of a page starts on the
        /// next one; a group taller than a page is split.
        /// </summary>
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            mPageNr++;
            mLinesOnPage = 0;

            float fontSize = 10.0f;
            object storedSize = (AppGlobals.Instance() != null) ? AppGlobals.Instance().GetValue("printDefaultFontSize") : null;
            if (storedSize is double && (double)storedSize > 0)
                fontSize = (float)(double)storedSize;

            Rectangle area = e.MarginBounds;
            Font font = ObjectCache.GetFont(FontFamily.GenericSansSerif, fontSize, FontStyle.Regular);
            Font titleFont = ObjectCache.GetFont(FontFamily.GenericSansSerif, fontSize * 1.4f, FontStyle.Bold);
            float lineHeight = font.GetHeight(e.Graphics);
            float groupMargin = GetFlag("printUsePartGroupMargin") ? 2 * lineHeight : lineHeight / 2;
            float vertPos = area.Top;

            using (SolidBrush brush = new SolidBrush(Color.Black))
            {
                e.Graphics.DrawString(mTitle, titleFont, brush, area.Left, vertPos);
                string page = MultiLanguageUtil.TranslateStringID("General_Page", "Page") + " " + mPageNr;
                SizeF pageSize = e.Graphics.MeasureString(page, font);
                e.Graphics.DrawString(page, font, brush, area.Right - pageSize.Width, vertPos);
                vertPos += titleFont.GetHeight(e.Graphics) + lineHeight;

                if (mGroupIndex < 0)
                {
                    vertPos = DrawGroupLines(e.Graphics, font, brush, area, mProjectGroup, vertPos, lineHeight);
                    mGroupIndex = 0;
                    mLineIndex = 0;
                }

                if (!mSketchPrinted && mSketch != null)
                {
                    float scale = Math.Min(1.0f, Math.Min(area.Width / (float)mSketch.Width, (area.Bottom - vertPos) / (float)mSketch.Height));
                    if (scale > 0.25f)
                    {
                        e.Graphics.DrawImage(mSketch, area.Left, vertPos, mSketch.Width * scale, mSketch.Height * scale);
                        vertPos += mSketch.Height * scale + lineHeight;
                        mSketchPrinted = true;
                    }
                    else if (vertPos > area.Top + 3 * lineHeight)
                    {
                        // The sketch waits for a fresh page.
                        e.HasMorePages = true;
                        return;
                    }
                    else
                    {
                        mSketchPrinted = true;
                    }
                }

                while (mGroupIndex < mPartGroups.Count)
                {
                    List<InfoLine> group = mPartGroups[mGroupIndex];
                    float groupHeight = (group.Count - mLineIndex) * lineHeight;
                    bool pageEmpty = vertPos <= area.Top + titleFont.GetHeight(e.Graphics) + lineHeight;
                    if (vertPos + groupHeight > area.Bottom && !pageEmpty && groupHeight <= area.Height)
                        break;

                    vertPos = DrawGroupLines(e.Graphics, font, brush, area, group, vertPos, lineHeight);
                    if (mLineIndex < group.Count)
                        break;
                    mGroupIndex++;
                    mLineIndex = 0;
                    vertPos += groupMargin;
                }
            }

            e.HasMorePages = mGroupIndex < mPartGroups.Count;
        }

        /// <summary>
        /// Draws the lines of the group from mLineIndex on, as far as the page reaches (at least
        /// one line a page, so printing ends even on a page too small for a line); mLineIndex is
        /// left at the first line not drawn.
        /// </summary>
        private float DrawGroupLines(Graphics g, Font font, SolidBrush brush, Rectangle area, List<InfoLine> group, float vertPos, float lineHeight)
        {
            while (mLineIndex < group.Count && (vertPos + lineHeight <= area.Bottom || mLinesOnPage == 0))
            {
                // A line without value is a heading (the part name).
                InfoLine info = group[mLineIndex];
                TextLine line = (info.Value == null) ? new TextLine(info.Key, true) : new TextLine(info.Key, info.Value, true, true);
                line.DrawTextLine(g, font, brush, area, vertPos, mTabs);
                vertPos += lineHeight;
                mLineIndex++;
                mLinesOnPage++;
            }
            if (mLineIndex >= group.Count && group.Count > 0)
                vertPos += lineHeight / 2;
            return vertPos;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && mSketch != null)
            {
                mSketch.Dispose();
                mSketch = null;
            }
            base.Dispose(disposing);
        }
    }
}
