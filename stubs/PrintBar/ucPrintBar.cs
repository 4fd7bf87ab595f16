// Stand-in for the PrintBar controls (not served by NuGet): the tool bar of a print preview (print,
// page setup, zoom, page back and forth) and the form management control it is linked to.
using System;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;

namespace PrintBar
{
    public delegate void printPropertiesChanged();

    /// <summary>Holds the print forms of the bar; the program keeps it out of sight.</summary>
    public class ucFormManagement : UserControl
    {
        public object Extras { get; set; }
        public string NamePrepend { get; set; }
    }

    public class ucPrintBar : UserControl
    {
        public delegate void PrintPropertiesSetupHandler(PrintDocument pDoc);

        /// <summary>The page settings changed (after the page setup).</summary>
        public event printPropertiesChanged PrintPropertiesChanged;

        /// <summary>Asked for the page setup; when nobody handles it, the standard page setup dialog opens.</summary>
        public event PrintPropertiesSetupHandler PrintPropertiesSetup;

        static readonly int[] ZoomPercents = { 25, 50, 75, 100, 150, 200 };

        readonly ToolStrip mStrip = new ToolStrip();
        readonly ToolStripComboBox mZoom = new ToolStripComboBox();
        readonly ToolStripLabel mPageCounter = new ToolStripLabel();
        PrintPreviewControl mPreviewControl;
        string mZoomFitText;
        bool mLockPageCounter;

        public ucPrintBar()
        {
            Zoom = 1d;
            mStrip.GripStyle = ToolStripGripStyle.Hidden;
            mStrip.Dock = DockStyle.Fill;
            mStrip.Items.Add(new ToolStripButton("Print", null, delegate { Print(); }));
            mStrip.Items.Add(new ToolStripButton("Page setup", null, delegate { PageSetup(); }));
            mStrip.Items.Add(new ToolStripSeparator());
            mZoom.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (int percent in ZoomPercents)
                mZoom.Items.Add(percent + " %");
            mZoom.SelectedIndexChanged += delegate { ApplyZoomChoice(); };
            mStrip.Items.Add(mZoom);
            mStrip.Items.Add(new ToolStripSeparator());
            mStrip.Items.Add(new ToolStripButton("<", null, delegate { MovePage(-1); }));
            mStrip.Items.Add(mPageCounter);
            mStrip.Items.Add(new ToolStripButton(">", null, delegate { MovePage(1); }));
            Controls.Add(mStrip);
            Height = mStrip.PreferredSize.Height;
        }

        public PrintDocument Document { get; set; }
        public ucFormManagement FormManagement { get; set; }
        public double Zoom { get; set; }

        /// <summary>The preview the bar drives.</summary>
        public PrintPreviewControl PreviewControl
        {
            get { return mPreviewControl; }
            set
            {
                if (mPreviewControl != null)
                    mPreviewControl.StartPageChanged -= PreviewControl_StartPageChanged;
                mPreviewControl = value;
                if (mPreviewControl != null)
                    mPreviewControl.StartPageChanged += PreviewControl_StartPageChanged;
                UpdatePageCounter();
            }
        }

        /// <summary>While set, the page counter keeps its text (the document is still being laid out).</summary>
        public bool LockPageCounter
        {
            get { return mLockPageCounter; }
            set
            {
                mLockPageCounter = value;
                UpdatePageCounter();
            }
        }

        /// <summary>Adds a zoom entry that fits the whole page into the preview.</summary>
        public void InsertZoomFitEntry(string text)
        {
            if (mZoomFitText != null)
                mZoom.Items.Remove(mZoomFitText);
            mZoomFitText = text;
            mZoom.Items.Insert(0, text);
        }

        /// <summary>Puts the preview to the bar's zoom and to its first page.</summary>
        public void loadDefaults()
        {
            int index = Array.IndexOf(ZoomPercents, (int)Math.Round(Zoom * 100));
            mZoom.SelectedIndex = index < 0 ? -1 : index + (mZoomFitText != null ? 1 : 0);
            if (mPreviewControl != null)
            {
                mPreviewControl.Zoom = Zoom;
                mPreviewControl.StartPage = 0;
            }
            UpdatePageCounter();
        }

        void ApplyZoomChoice()
        {
            if (mPreviewControl == null || mZoom.SelectedItem == null)
                return;
            string choice = (string)mZoom.SelectedItem;
            if (choice == mZoomFitText)
            {
                mPreviewControl.AutoZoom = true;
                return;
            }
            Zoom = int.Parse(choice.Split(' ')[0], CultureInfo.InvariantCulture) / 100d;
            mPreviewControl.Zoom = Zoom;
        }

        void MovePage(int step)
        {
            if (mPreviewControl == null)
                return;
            mPreviewControl.StartPage = Math.Max(0, mPreviewControl.StartPage + step);
        }

        void PreviewControl_StartPageChanged(object sender, EventArgs e)
        {
            UpdatePageCounter();
        }

        void UpdatePageCounter()
        {
            if (mLockPageCounter)
                return;
            mPageCounter.Text = mPreviewControl != null ? (mPreviewControl.StartPage + 1).ToString(CultureInfo.CurrentCulture) : string.Empty;
        }

        void Print()
        {
            if (Document == null)
                return;
            using (PrintDialog dialog = new PrintDialog())
            {
                dialog.Document = Document;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Document.Print();
            }
        }

        void PageSetup()
        {
            if (Document == null)
                return;
            PrintPropertiesSetupHandler setup = PrintPropertiesSetup;
            if (setup != null)
                setup(Document);
            else
            {
                using (PageSetupDialog dialog = new PageSetupDialog())
                {
                    dialog.Document = Document;
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                        return;
                }
            }
            printPropertiesChanged changed = PrintPropertiesChanged;
            if (changed != null)
                changed();
        }
    }
}
