using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Printing;
using valneVex.Components;
using valneVex.AppLogic;
using valneVex.Commands;
using valneVex;
using qualaRen.Commands;
using qualaRen.AppLogic;
using PrintBar;
using System.ComponentModel;

using WeifenLuo.WinFormsUI.Docking;
using valneVex.Graphics;
using Sylenix.Dental;

namespace qualaRen
{
    /// <summary>
    /// PropertyGridDialog that contains a printpreview.
    /// Insert printpreview in PanelPrintPreview  
    ///  --PrintPreviewMain: PanelSreenCap | PanelPrintPreview ,TableLayout
    ///  --PanelPrintPreview
    ///  
    ///  
    ///     mSplitContainer                 --MAIN Container               
    ///         |                           
    ///         +-- CustomTableLayoutPanel      --CONTENT Container
    ///         |
    ///         +-- panelPrintPreview           --PRINT PREVIEW Container
    /// </summary>
    public class PropertyGridDialogPrintProject : PropertyGridDialog
    {
        #region Public Constructors Section
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyGridDialogPrintProject"/> class.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="titleID">The title ID.</param>
        /// <param name="titleDefault">The title default.</param>
        /// <param name="model">The model.</param>
        public PropertyGridDialogPrintProject(Properties properties,
                        string titleID, string titleDefault, DomainModel model,
                        bool show,
                        bool allowDragDrop, bool allowEdit, bool allowMultiSelect, bool readOnly,
                        List<string> catNameList, valneVex.PropertyGridBasePanel.CategoryFilter catFilter,
                        Dictionary<string, string> extProps) :
            base(properties, titleID, titleDefault, model, show,
            allowDragDrop, allowEdit, allowMultiSelect, readOnly,
            catNameList, catFilter, extProps)
        {
            // Load is hooked here because the preview layout depends on the form's final width,
            // which is only known at load time.
            Load += new EventHandler(this.PropertyGridDialogPrintProject_Load);
        }
        #endregion Public Constructors Section

        #region Private Methods Section
        /// <summary>
        /// Initializes the controls in the panel section of the dialog.
        /// </summary>
		protected override void InitializePanelControls()
        {
            // The base builds CustomTableLayoutPanelContents and CustomTableLayoutPanelMain, which
            // are moved into the split container below, so it must run first.
            base.InitializePanelControls();

            fmHyperDentForm hyperDentForm = Globals.GetApplicationForm();
            if (hyperDentForm != null)
            {
                // The print document belongs to the main application form and is shared, not
                // created here; Dispose only unsubscribes from it and never disposes it.
                mPrintDocument = hyperDentForm.PrintDocument;

                if (mPrintDocument != null)
                {
                    mPrintDocument.CalculatePrintPreviewEvent += new HDProjectPrintDocument.CalculatePrintPreviewHandler(printDocument_CalculatePrintPreviewEvent);
                }
            }
            // prepare components:
            // panelPrintPreview is a container for   CustomTableLayoutPanelPrintPreview and  ucFormManagement prints 
            //      SparePage Text
            panelPrintPreview = new System.Windows.Forms.Panel();
            panelPrintPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            panelPrintPreview.Margin = new System.Windows.Forms.Padding(0);
            panelPrintPreview.Name = "panelPrintPreview";
            panelPrintPreview.TabIndex = 4;

            // CustomTableLayoutPanelPrintPreview is a container for   printPreviewControl and   printBar prints 
            //      (TableLayout print preview 2.1 -> PrintBar)
            CustomTableLayoutPanelPrintPreview = new CustomTableLayoutPanel();
            panelPrintPreview.Controls.Add(this.CustomTableLayoutPanelPrintPreview);

            this.CustomTableLayoutPanelPrintPreview.ColumnCount = 1;
            this.CustomTableLayoutPanelPrintPreview.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelPrintPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelPrintPreview.Name = "CustomTableLayoutPanelPrintPreview";
            this.CustomTableLayoutPanelPrintPreview.RowCount = 2;
            // Row 0 has zero height, and the print bar is added to the outer panel, not this
            // table; the preview control goes into row 1.
            this.CustomTableLayoutPanelPrintPreview.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.CustomTableLayoutPanelPrintPreview.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelPrintPreview.Margin = new Padding(0);
            this.CustomTableLayoutPanelPrintPreview.Padding = new Padding(0);
            this.CustomTableLayoutPanelPrintPreview.TabIndex = 1;

            this.ucFormManagement = new PrintBar.ucFormManagement();
            this.ucFormManagement.Extras = null;
            // Size is pinned to 1x1 so the form-management control is in the tree for the print
            // bar to use, yet takes no visible space.
            this.ucFormManagement.MaximumSize = new System.Drawing.Size(1, 1);
            this.ucFormManagement.MinimumSize = new System.Drawing.Size(1, 1);
            this.ucFormManagement.Name = "ucFormManagement";
            this.ucFormManagement.NamePrepend = "";
            this.ucFormManagement.Size = new System.Drawing.Size(1, 1);
            this.ucFormManagement.TabIndex = 1;


            this.printBar = new PrintBar.ucPrintBar();
            // May be null if the application form or its document is missing; SetupReport also
            // leaves the preview without a document in that case.
            this.printBar.Document = mPrintDocument;
            this.printBar.FormManagement = this.ucFormManagement;
            this.printBar.Location = new System.Drawing.Point(0, 0);
            this.printBar.Name = "printBar";
            // Left null here; SetupReport assigns each new preview control, because that control
            // is recreated on every refresh.
            this.printBar.PreviewControl = null;
            this.printBar.Size = new System.Drawing.Size(504, 25);
            this.printBar.TabIndex = 0;
            this.printBar.Zoom = 1D;
            this.printBar.PrintPropertiesChanged += new printPropertiesChanged(printBar_PrintPropertiesChanged);
            this.printBar.PrintPropertiesSetup += new PrintBar.ucPrintBar.PrintPropertiesSetupHandler(printBar_PrintPropertiesSetup);

            panelPrintPreview.Controls.Add(this.ucFormManagement);
            panelPrintPreview.Controls.Add(this.printBar);

            // prepare components         
            //  mSplitContainer |   CustomTableLayoutPanelPrintPreview | panelPrintPreview ,SplitContainer
            mSplitContainer = new CustomSplitContainer();
            mSplitContainer.Dock = DockStyle.Fill;
            mSplitContainer.Orientation = Orientation.Vertical;
            mSplitContainer.SplitterMoving += new SplitterCancelEventHandler(splitContainer_SplitterMoving);
            mSplitContainer.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(splitContainer_MouseDoubleClick);


            // p1.  place CONTENT_Container in mSplitContainer.Panel1  
            // forget initial tablelayout - PanelContent is parent of  CustomTableLayoutPanelContents
            CustomTableLayoutPanelMain.Controls.Remove(CustomTableLayoutPanelContents);
            mSplitContainer.Panel1.Controls.Add(CustomTableLayoutPanelContents);
            mSplitContainer.Panel1MinSize = 10;

            // p2.  place PRINT_PREVIEW_Container in mSplitContainer.Panel2
            mSplitContainer.Panel2.Controls.Add(panelPrintPreview);
            mSplitContainer.Panel2MinSize = 10;

            // With Panel1 fixed, resizing the dialog grows or shrinks only the preview side.
            mSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;

            CustomTableLayoutPanelMain.Controls.Add(mSplitContainer, 0, 0);
        }
        #endregion Private Methods Section

        #region Events Section
        /// <summary>
        /// Handles the Load event of the PropertyGridDialog control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void PropertyGridDialogPrintProject_Load(object sender, EventArgs e)
        {
            // The report is built before the splitter is placed, so the first preview exists when
            // the layout settles.
            SetupReport();
            if (!isPrintPreviewSplitterMoved && mSplitContainer != null)
            {
                // Split evenly on first load unless the user already dragged the splitter; for
                // example a width of 1000 gives a distance of 500.
                mSplitContainer.SplitterDistance = mSplitContainer.Width / 2;
            }

            // translate framework controls, e.g. PrintPreviewControl          
            valneVex.AppLogic.MultiLanguageUtil.TranslateCtrl(this);

            //work-around for printBar, there is no simple option
            if (this.printBar != null)
            {
                // Must run after SetupReport, whose call to loadDefaults resets the print bar.
                this.printBar.InsertZoomFitEntry(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Form_Dialog_Print_ZoomFit", "Fit"));
            }
        }

        /// <summary>
        /// Override the fieldchanged handler to update the print preview page immediately.
        /// </summary>
        /// <param name="sender">The sender.</param>
		protected override void FieldChanged(object sender, string propName)
        {
            base.FieldChanged(sender, propName);
            // Every field edit rebuilds the whole preview control, so the page reflects the change
            // immediately at the cost of a full redraw.
            SetupReport();
        }

        /// <summary>
        /// Updates part of print page in printPreview on  pagesetup event
        /// </summary>
        private void printBar_PrintPropertiesChanged()
        {
            this.SetupReport();
        }


        /// <summary>
        /// Handles the print preview page setup for multilanguage print
        /// </summary>
        /// <param name="pDoc">The pDoc.</param>
        private void printBar_PrintPropertiesSetup(PrintDocument pDoc)
        {
            // call the normal page setup for handling of HookProc
            if (CommandHandler.GetInstance() != null)
                CommandHandler.GetInstance().CommandExe(new PrintPageSetup());

        }

        /// <summary>
        /// Sets the report.
        /// </summary>
        private void SetupReport()
        {
            try
            {
                // Window redraw is frozen while the old preview is swapped for a new one, to avoid
                // flicker; the finally block always releases the lock, even if rebuilding throws.
                valneVex.Globals.LockWindowUpdate(this.Handle);

                if (printPreviewControl != null)
                {
                    this.CustomTableLayoutPanelPrintPreview.Controls.Remove(printPreviewControl);
                    // The old control is disposed rather than reused, so each call leaves exactly
                    // one preview in the table.
                    printPreviewControl.Dispose();
                    printPreviewControl = null;
                }

                printPreviewControl = new PrintPreviewControl();
                printPreviewControl.Name = "printPreviewControl";
                printPreviewControl.Dock = DockStyle.Fill;

                if (mPrintDocument != null)
                {
                    // The shared document is refreshed from the current command context before
                    // previewing, so it picks up settings just edited.
                    mPrintDocument.Update(valneVex.Globals.GetCommandContext(), null);
                    printPreviewControl.Document = mPrintDocument;
                }
                printPreviewControl.UseAntiAlias = true;
                printBar.PreviewControl = printPreviewControl;
                this.CustomTableLayoutPanelPrintPreview.Controls.Add(printPreviewControl, 0, 1);
                printBar.loadDefaults();
            }
            finally
            {
                valneVex.Globals.LockWindowUpdate(IntPtr.Zero);
            }
        }

        private void printDocument_CalculatePrintPreviewEvent(bool calcPreview)
        {
            if (this.printBar != null)
            {
                // While the document calculates the preview the bar's page counter is locked, and
                // it is unlocked when the flag goes false.
                this.printBar.LockPageCounter = calcPreview;
            }
        }
        #endregion Events Section

        #region Splitter Event Methods
        protected void splitContainer_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            // Any drag, even one that ends at the same spot, marks the splitter as user-placed,
            // and a load after that keeps its position.
            isPrintPreviewSplitterMoved = true;
        }
        protected void splitContainer_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (mSplitContainer == null)
                return;

            // Double-clicking resets to an even split but does not clear the moved flag.
            mSplitContainer.SplitterDistance = mSplitContainer.Width / 2;
        }
        #endregion Splitter Event Methods

        #region Protected Destructors Section
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (mHasBeenDisposed) return;

            if (disposing)
            {
                Load -= new EventHandler(PropertyGridDialogPrintProject_Load);
                if (mPrintDocument != null)
                {
                    mPrintDocument.CalculatePrintPreviewEvent -= new HDProjectPrintDocument.CalculatePrintPreviewHandler(printDocument_CalculatePrintPreviewEvent);
                }
                if (printBar != null)
                {
                    printBar.PrintPropertiesChanged -= new printPropertiesChanged(printBar_PrintPropertiesChanged);
                    printBar.PrintPropertiesSetup -= new PrintBar.ucPrintBar.PrintPropertiesSetupHandler(printBar_PrintPropertiesSetup);
                }
                if (mSplitContainer != null)
                {
                    mSplitContainer.SplitterMoving -= new SplitterCancelEventHandler(splitContainer_SplitterMoving);
                    mSplitContainer.MouseDoubleClick -= new System.Windows.Forms.MouseEventHandler(splitContainer_MouseDoubleClick);
                }
            }
            base.Dispose(disposing);
            // Unlike the mill-strategy dialog, the flag is set after base.Dispose, so a re-entrant
            // call during base disposal would run this cleanup again.
            mHasBeenDisposed = true;
        }
        #endregion Protected Destructors Section

        #region Private Fields Section
        /// <summary>
        /// The split container
        /// </summary>
        private CustomSplitContainer mSplitContainer;

        /// <summary>
        /// The panel print preview
        /// </summary>
        private System.Windows.Forms.Panel panelPrintPreview;

        /// <summary>
        /// The print preview table layout
        /// </summary>
        private CustomTableLayoutPanel CustomTableLayoutPanelPrintPreview;

        /// <summary>
        /// The print preview control
        /// </summary>
        private PrintPreviewControl printPreviewControl;

        /// <summary>
        /// Reference to the print bar (Zoom controls etc.) under the screenshot of the dialog.
        /// </summary>
        private ucPrintBar printBar;

        /// <summary>
        /// The reference to the form management field and grid that is used for quick paper formate setup
        /// </summary>
        private ucFormManagement ucFormManagement;

        /// <summary>
        /// The print document
        /// </summary>
        protected HDProjectPrintDocument mPrintDocument;

        /// <summary>
        /// True when splitter has been moved by user
        /// </summary>
        protected bool isPrintPreviewSplitterMoved = false;
        #endregion Private Fields Section
    }
}
