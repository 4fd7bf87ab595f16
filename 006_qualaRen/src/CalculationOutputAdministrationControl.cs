/*
 * Manages a list of running model calculations: each grid row carries, in its Tag, the output
 * panel that owns one calculator, and its status column shows a start, pause or stop image.
 * AddCalculation builds the panel and row and subscribes to the calculator's status and progress
 * events. Those handlers update the row image and the application's shared status label and
 * progress bar, and broadcast progress and end messages over the form's pipe manager when one
 * exists. Selecting a row moves that row's panel into view. RemoveCalculation and Dispose
 * unsubscribe and dispose the panels, and the three public events tell the owner when it may close
 * or must close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sylenix.Dental;
using Sylenix.Utils;
using qualaRen.Commands;
using valneVex;
using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.Components;
using landaRex;


namespace qualaRen
{
    public partial class CalculationOutputAdministrationControl : UserControl
    {
        /// <summary>
        /// Raised once the grid holds no rows after the calculations are cancelled, or after the
        /// last row is removed through its cancel button.
        /// </summary>
        public delegate void CloseAdministration();
        public event CloseAdministration CloseAdministrationEvent;

        /// <summary>
        /// Raised with true when no calculation is left running or none needs to be run, and with
        /// false while any row has not reached the stop image.
        /// </summary>
        public delegate void SetAdministrationClosable(bool closable);
        public event SetAdministrationClosable SetAdministrationClosableEvent;

        /// <summary>
        /// Raised for each calculator that reports the Ended status. Exceptions thrown by
        /// subscribers are caught and ignored, so the end handling goes on regardless.
        /// </summary>
        public delegate void CalculationsEnded(ModelCalculator calculator);
        public event CalculationsEnded CalculationsEndedEvent;

        /// <summary>
        /// Image drawn centred over each cancel button cell by the CellPainting handler.
        /// </summary>
        private Image mImCancel = null;
        /// <summary>
        /// Parts passed to the most recent AddCalculation whose calculation had to run. They are
        /// used for the automatic print and for the project sketch when a calculation ends.
        /// </summary>
        private List<NestedPart> mCalcParts = null;
        /// <summary>
        /// The label and progress bar belong to the application form and are shared with it. They
        /// are taken once in the constructor, and Dispose resets them to the general status text.
        /// </summary>
        private ToolStripStatusLabel mStatusLabel = null;
        private IllusionToolStripProgressBar mStatusProgressBar = null;

        /// <summary>
        /// Each header's Tag holds its string ID and its text is translated with an English
        /// fallback. The CellPainting handler is attached here rather than in the designer code, so
        /// Dispose detaches it. The progress bar starts at its minimum.
        /// </summary>
        public CalculationOutputAdministrationControl()
        {
            Sylenix.Utils.Logger log = new Sylenix.Utils.Logger("qualaRen.CalculationOutputAdministrationControl.CalculationOutputAdministrationControl");
            log.Log_Trace("Begin - Constructor");
            

            // This call is required by the Windows Form Designer.
            InitializeComponent();

            this.columnCalculationID.HeaderCell.Tag = "General_Name";
            this.columnCalculationID.Tag = "General_Name";
            this.columnCalculationID.HeaderText = MultiLanguageUtil.TranslateStringID("General_Name", "Name");

            this.ColumnStatus.HeaderCell.Tag = "General_Status";
            this.ColumnStatus.Tag = "General_Status";
            this.ColumnStatus.HeaderText = MultiLanguageUtil.TranslateStringID("General_Status", "Status");

            this.columnCancel.HeaderCell.Tag = "General_Cancel";
            this.columnCancel.Tag = "General_Cancel";
            this.columnCancel.HeaderText = MultiLanguageUtil.TranslateStringID("General_Cancel", "Cancel");

            this.dataGridViewCalculationOverview.CellPainting += new DataGridViewCellPaintingEventHandler(dataGridViewCalculationOverview_CellPainting);

            this.mImCancel = PathUtil.GetBitmap("..\\..\\config\\Images\\", valneVex.Globals.imageButtonRemove, true);

            fmHyperDentForm appForm = qualaRen.Globals.GetApplicationForm();
            this.mStatusLabel = appForm.StatusLabel;
            this.mStatusProgressBar = appForm.StatusProgressBar;
            this.mStatusProgressBar.Value = this.mStatusProgressBar.Minimum;
            log.Log_Trace("End - Constructor");
        }

        /// <summary>
        /// Resets the shared progress bar's state when one was found in the constructor.
        /// </summary>
        public void ResetProgress()
        {
            if (mStatusProgressBar != null)
                mStatusProgressBar.ProgressBar.ResetProgressBar();
        }

        /// <summary>
        /// Returns true as soon as any row's panel reports a status other than Ended. Rows without
        /// a panel are skipped, so an empty grid gives false. AddCalculation uses this to refuse a
        /// new calculation while one is running.
        /// </summary>
        public bool IsCalculating()
        {
            Sylenix.Utils.Logger log = new Sylenix.Utils.Logger("qualaRen.CalculationOutputAdministrationControl.IsCalculating");
            log.Log_Trace("Begin - IsCalculating");
            
            for (int index = 0; index < this.dataGridViewCalculationOverview.Rows.Count; index++)
            {
                if (this.dataGridViewCalculationOverview.Rows[index].Tag != null)
                {
                    CalculationOutputPanelControl calculationOutputPanelControl = this.dataGridViewCalculationOverview.Rows[index].Tag as CalculationOutputPanelControl;

                    if (calculationOutputPanelControl != null && calculationOutputPanelControl.CalcStatus != CalculationStatus.Ended)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Cancels every calculation not yet ended, removes and disposes all rows, hides the shared
        /// status label and progress bar, and raises the close event once the grid is empty.
        /// AddCalculation also calls it when setting up a calculation throws.
        /// </summary>
        public void CancelCalculationsAndClose()
        {
            Sylenix.Utils.Logger log = new Sylenix.Utils.Logger("qualaRen.CalculationOutputAdministrationControl.CancelCalculationsAndClose");
            log.Log_Trace("Begin - CancelCalculationsAndClose");

            for (int index = 0; index < this.dataGridViewCalculationOverview.Rows.Count; index++)
            {
                // The first pass only cancels. Rows are removed in a second pass, so removing them
                // does not shift the indexes this loop walks through.
                if (this.dataGridViewCalculationOverview.Rows[index].Tag != null && this.dataGridViewCalculationOverview.Rows[index].Tag is CalculationOutputPanelControl)
                {
                    // Cell 1 is the status image column. A row is taken as ended when its image is
                    // the same object as the stop bitmap, which is set only when an Ended status
                    // arrives.
                    DataGridViewImageCell cell = this.dataGridViewCalculationOverview.Rows[index].Cells[1] as DataGridViewImageCell;

                    if (cell.Value != valneVex.Globals.imBmpButtonCalculationStop)
                    {
                        CalculationOutputPanelControl calculationOutputPanelControl = this.dataGridViewCalculationOverview.Rows[index].Tag as CalculationOutputPanelControl;
                        calculationOutputPanelControl.Calculator.CancelCalculations();
                    }
                }
            }

            int rowCount = this.dataGridViewCalculationOverview.Rows.Count;
            for (int index = 0; index < rowCount; index++)
            {
                // Each call removes row 0, so the row count is taken once before the loop and the
                // index is not used. RemoveCalculation returns early unless exactly one row is
                // selected, so row 0 is selected alone before each call.
                this.dataGridViewCalculationOverview.ClearSelection();
                this.dataGridViewCalculationOverview.Rows[0].Selected = true;
                this.RemoveCalculation(0);
            }

            // The status controls belong to the application form, so they are hidden here instead
            // of being disposed.
            if (mStatusLabel != null) mStatusLabel.Visible = false;
            if (mStatusProgressBar != null) mStatusProgressBar.Visible = false;

            if (( this.dataGridViewCalculationOverview.Rows.Count == 0 ) && (CloseAdministrationEvent != null))
            {
                CloseAdministrationEvent();
            }
            log.Log_Trace("End - CancelCalculationsAndClose");
        }
        /// <summary>
        /// Adds a row and output panel for one calculation of the given context, then selects the
        /// row so that its panel is shown. Only one calculation can be shown at a time. If a panel
        /// already fills the layout, the call returns silently while anything is still calculating;
        /// otherwise the old calculation is removed first.
        /// </summary>
        public void AddCalculation(CommandContext cc, string screenDumpPathName, List<NestedPart> nCalcParts)
        {
            Sylenix.Utils.Logger log = new Sylenix.Utils.Logger("qualaRen.CalculationOutputAdministrationControl.AddCalculation");
            log.Log_Trace("Begin - AddCalculation");

            // The selection handler replaces the layout's content with the selected panel. A panel
            // in slot 0 therefore means a calculation is already on show and the grid is hidden.
            if (this.CustomTableLayoutPanelContent.Controls.Count > 0 &&
                this.CustomTableLayoutPanelContent.Controls[0].GetType() == typeof(CalculationOutputPanelControl))
            {
                if (this.IsCalculating() == true)
                {
                    return;
                }
                else
                {
                    log.Log_Trace("AddCalculation:RemoveCalculation");
                    // Row 0 is the row whose panel is on show, and it is still the selected row.
                    // RemoveCalculation acts only when exactly one row is selected.
                    this.RemoveCalculation(0);

                    // The selection handler detaches itself after moving a panel into the layout.
                    // It is attached again here so that selecting the new row shows its panel.
                    this.dataGridViewCalculationOverview.SelectionChanged += new EventHandler(dataGridViewCalculationOverview_SelectionChanged);
                }
            }

            CalculationOutputPanelControl calculationOutputPanelControl = new CalculationOutputPanelControl();

            try
            {
                log.Log_Trace("Begin - AddCalculation: InitializeCalculations");
                // The returned flag tells whether anything has to be calculated. When it is false
                // the control is made closable at once, and the parts are not kept.
                bool mustCalculate = calculationOutputPanelControl.InitializeCalculations(cc,  screenDumpPathName);
                log.Log_Trace("End - AddCalculation: InitializeCalculations");

                DataGridViewRow newRow = new DataGridViewRow();

                // Ident text box
                DataGridViewTextBoxCell textBoxCell = new DataGridViewTextBoxCell();

                // Rows are named by their position after adding. For example, with two rows
                // already present, the new row shows C3.
                if( this.dataGridViewCalculationOverview != null )
                    textBoxCell.Value = "C" + (this.dataGridViewCalculationOverview.Rows.Count + 1).ToString();

                newRow.Cells.Add(textBoxCell);

                // Stop, cancel image
                DataGridViewImageCell imageCell = new DataGridViewImageCell();
                imageCell.Value = valneVex.Globals.imBmpButtonCalculationStart;
                newRow.Cells.Add(imageCell);


                DataGridViewButtonCell buttonCell = new DataGridViewButtonCell();


                // Every other method finds a row's panel and calculator through this Tag, so the
                // Tag is set before the row is added and selected.
                newRow.Tag = calculationOutputPanelControl;

                if( this.dataGridViewCalculationOverview != null)
                    this.dataGridViewCalculationOverview.Rows.Add(newRow);

                // The handlers are subscribed before the row is selected. RemoveCalculation
                // unsubscribes them with equal delegates before it disposes the panel.
                if (calculationOutputPanelControl != null && calculationOutputPanelControl.Calculator != null)
                {
                    calculationOutputPanelControl.Calculator.CalculationStatusChanged += new CalculationStatusChangedHandler(Calculator_CalculationStatusChanged);
                    calculationOutputPanelControl.Calculator.ProgressOutput += new ProgressOutputHandler(Calculator_ProgressOutput);
                }

                if (this.dataGridViewCalculationOverview != null)
                    this.dataGridViewCalculationOverview.ClearSelection();
                // Selecting the new row raises SelectionChanged, which puts this row's panel on
                // show.
                newRow.Selected = true;

                // The shared status label and bar are reset to the initialization text and the
                // minimum value for the new calculation.
                if (mStatusLabel != null)
                {
                    mStatusLabel.Tag = "Form_Output_CalcToolPaths_Status_Init";
                    mStatusLabel.Text = MultiLanguageUtil.TranslateStringID("Form_Output_CalcToolPaths_Status_Init",
                                                                            "Initialization");
                }
                if (mStatusProgressBar != null && mStatusProgressBar.ProgressBar != null)
                {
                    mStatusProgressBar.ProgressBar.LabelTag = "Form_Output_CalcToolPaths_Status_Init";
                    mStatusProgressBar.ProgressBar.LabelText =
                        MultiLanguageUtil.TranslateStringID("Form_Output_CalcToolPaths_Status_Init", "Initialization");
                    mStatusProgressBar.Value = mStatusProgressBar.Minimum;
                }
                if (!mustCalculate)
                {
                    log.Log_Trace("Begin - AddCalculation: SetAdministrationClosableEvent");
                    if (SetAdministrationClosableEvent != null)
                        SetAdministrationClosableEvent(true);
                }
                else
                {
                    mCalcParts = nCalcParts;
                }
            }
            catch (Exception e)
            {
                log.Log_Trace("Catch -> Dispose");
                // Cancelling clears every row, including the one just added with this panel as its
                // Tag, before the panel is disposed and the error text is shown.
                this.CancelCalculationsAndClose();
                calculationOutputPanelControl.Dispose();
                valneVex.Globals.ShowMessageBox(e.Message, "hyperDENT", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            log.Log_Trace("End - AddCalculation");
        }

        /// <summary>
        /// Removes and disposes the row at rowIndex together with its panel, after unsubscribing
        /// from the panel's calculator. It does nothing unless exactly one row is selected and the
        /// index is in range. The selected row need not be the one at rowIndex, so callers select
        /// the target row first.
        /// </summary>
        private void RemoveCalculation(int rowIndex)
        {
            if (this.dataGridViewCalculationOverview == null ||
                this.dataGridViewCalculationOverview.SelectedRows.Count != 1 ||
                rowIndex < 0 || rowIndex >= this.dataGridViewCalculationOverview.Rows.Count)
            {
                return;
            }

            DataGridViewRow selectedRow = this.dataGridViewCalculationOverview.Rows[rowIndex];

            if (selectedRow != null)
            {
                if (selectedRow.Tag != null )
                {
                    CalculationOutputPanelControl calculationOutputPanelControl = selectedRow.Tag as CalculationOutputPanelControl;

                    if (calculationOutputPanelControl != null)
                    {
                        if (calculationOutputPanelControl.Calculator != null)
                        {
                            // Removing a newly created delegate works because delegates compare
                            // equal by target and method. Without this, the calculator would still
                            // call into this control after the row is gone.
                            calculationOutputPanelControl.Calculator.CalculationStatusChanged -= new CalculationStatusChangedHandler(Calculator_CalculationStatusChanged);
                            calculationOutputPanelControl.Calculator.ProgressOutput -= new ProgressOutputHandler(Calculator_ProgressOutput);
                        }

                        calculationOutputPanelControl.Dispose();
                    }

                    // The Tag is cleared so that later scans of the grid, such as the one in
                    // Dispose, never reach the disposed panel.
                    selectedRow.Tag = null;
                }

                this.dataGridViewCalculationOverview.Rows.Remove(selectedRow);
                if (selectedRow != null)
                {
                    selectedRow.Dispose();
                    selectedRow = null;
                }
            }
        }

        /// <summary>
        /// Handles a status change from one calculator. It finds the matching row by comparing each
        /// panel's calculator with the sender, and updates that row's status image and the shared
        /// progress bar state. After the loop it rescans every row, so the closable state follows
        /// the whole list and not just the row that changed.
        /// </summary>
        private void Calculator_CalculationStatusChanged(object pSender, CalculationStatus cs)
        {
            ModelCalculator calculator = pSender as ModelCalculator;

            for (int index = 0; index < this.dataGridViewCalculationOverview.Rows.Count; index++)
            {
                if (this.dataGridViewCalculationOverview.Rows[index].Tag != null &&
                    (this.dataGridViewCalculationOverview.Rows[index].Tag as CalculationOutputPanelControl).Calculator == calculator )
                {
                    DataGridViewImageCell cell = this.dataGridViewCalculationOverview.Rows[index].Cells[1] as DataGridViewImageCell;

                    // Init and Started share the start image and clear the progress state. Any
                    // other status value leaves the row unchanged.
                    if (cs == CalculationStatus.Started || cs == CalculationStatus.Init)
                    {
                        cell.Value = valneVex.Globals.imBmpButtonCalculationStart;
                        mStatusProgressBar.ProgressBar.Progress = ProgressStatus.NoProgress;
                    }
                    else if (cs == CalculationStatus.Paused)
                    {
                        cell.Value = valneVex.Globals.imBmpButtonCalculationPause;
                        mStatusProgressBar.ProgressBar.Progress = ProgressStatus.Paused;
                    }
                    else if (cs == CalculationStatus.Ended)
                    {
                        cell.Value = valneVex.Globals.imBmpButtonCalculationStop;

                        // The shared status bar shows only the selected calculation, so the Done
                        // text, the full value and the completed or error state are set only when
                        // this row is the single selected one.
                        if (this.dataGridViewCalculationOverview.SelectedRows.Count == 1 &&
                            this.dataGridViewCalculationOverview.SelectedRows[0].Index == index)
                        {
                            mStatusLabel.Tag = "Form_Output_CalcToolPaths_Status_Done";
                            mStatusLabel.Text = MultiLanguageUtil.TranslateStringID("Form_Output_CalcToolPaths_Status_Done",
                                                                                    "Done");
                            mStatusProgressBar.ProgressBar.LabelTag = "Form_Output_CalcToolPaths_Status_Done";
                            mStatusProgressBar.ProgressBar.LabelText =
                                MultiLanguageUtil.TranslateStringID("Form_Output_CalcToolPaths_Status_Done", "Done");
                            mStatusProgressBar.Value = mStatusProgressBar.Maximum;
                            if (calculator.Success == CalculationSuccess.OK)
                                mStatusProgressBar.ProgressBar.Progress = ProgressStatus.Completed;
                            else
                                mStatusProgressBar.ProgressBar.Progress = ProgressStatus.Error;
                        }

                        if (CalculationsEndedEvent != null)
                        {
                            try
                            {
                                CalculationsEndedEvent(calculator);
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // Printing runs only on full success. The project sketch also runs on
                        // partial success, and both use the parts kept by AddCalculation.
                        if (calculator.Success == CalculationSuccess.OK)
                        {
                            PrintCalcParts();
                        }

                        if (calculator.Success == CalculationSuccess.OK || calculator.Success == CalculationSuccess.PartialyOK)
                        {
                            CreateProjectSketchFile sketch = new CreateProjectSketchFile(Globals.GetApplicationForm().PrintDocument, calculator.CalculationPath, mCalcParts);

                            if (sketch != null)
                            {
                                sketch.Execute(valneVex.Globals.GetCommandContext());
                            }
                        }             

                        // update progress dialogs
                        qualaRen.API.ProgressMessage msg = new qualaRen.API.ProgressMessage();
                        msg.MaxValue = 100;
                        msg.ProgressValue = 100;
                        msg.Status = (calculator.Success == CalculationSuccess.OK) ? qualaRen.API.ProgressStatus.Success : qualaRen.API.ProgressStatus.Error;
                        
                        // report to API
                        if (Globals.GetApplicationForm().PipeManager != null)
                        {
                            Globals.GetApplicationForm().PipeManager.SendBroadcastMessage(msg.ToXML());
                        }

                        // A separate end message is broadcast, and its success parameter is "true"
                        // only for CalculationSuccess.OK, so a partial success reports "false".
                        qualaRen.API.StatusMessage statusMessage = new qualaRen.API.StatusMessage("tpcalculationend");
                        statusMessage.AddParam("success", (calculator.Success == CalculationSuccess.OK) ? "true" : "false");

                        // report to API
                        if (Globals.GetApplicationForm().PipeManager != null)
                        {
                            Globals.GetApplicationForm().PipeManager.SendBroadcastMessage(statusMessage.ToXML());
                        }
                    }
                    // Each calculator belongs to one row, so the search stops at the first match.
                    break;
                }
            }

            // Closable only when every row shows the stop image. With no rows the loop never runs
            // and the value stays true.
            bool endedAll = true;
            for (int index = 0; index < this.dataGridViewCalculationOverview.Rows.Count; index++)
            {
                DataGridViewImageCell cell = this.dataGridViewCalculationOverview.Rows[index].Cells[1] as DataGridViewImageCell;
                if (cell.Value != valneVex.Globals.imBmpButtonCalculationStop)
                {
                    endedAll = false;
                }   
            }

            if (endedAll)
            {
                SetAdministrationClosableEvent(true);
            }
            else
            {
                SetAdministrationClosableEvent(false);
            }

            // The wider interface is refreshed only once all calculations are finished.
            if (endedAll && Globals.GetApplicationForm() != null)
            {
                valneVex.Globals.UIBuilderUpdate();
            }
        }

        /// <summary>
        /// Sends the parts of the last calculation to print when the application setting
        /// printAutoAfterCalc holds true. The command is executed through the command handler's
        /// forced path.
        /// </summary>
        private void PrintCalcParts()
        {
            if (AppGlobals.Instance().GetValue("printAutoAfterCalc") != null && (bool)AppGlobals.Instance().GetValue("printAutoAfterCalc") == true)
            {
                PrintPartCollection printCmd = new PrintPartCollection(mCalcParts);
                if ( printCmd != null && CommandHandler.GetInstance() != null )
                {
                    CommandHandler.GetInstance().CommandExeForce(printCmd);
                }
            }
        }

        /// <summary>
        /// Shows progress only for the calculation on show: the handler returns unless exactly one
        /// row is selected and the sender is that row's calculator. nth counts jobs from 1, so nth
        /// - 1 jobs are done. For example, nth 3 of nall 5 sets the bar from 2 of 5 and broadcasts
        /// progress 2 with maximum 5.
        /// </summary>
        private void Calculator_ProgressOutput(object pSender, int nth, int nall)
        {
            if (this.dataGridViewCalculationOverview.SelectedRows.Count != 1)
            {
                return;
            }

            ModelCalculator calculator = pSender as ModelCalculator;
            if (calculator == (this.dataGridViewCalculationOverview.SelectedRows[0].Tag as CalculationOutputPanelControl).Calculator)
            {
                // The label's Tag is cleared because the text now has parameters filled in. A
                // stored string ID alone could not rebuild it.
                mStatusLabel.Tag = "";
                LocString locString = new LocString("Form_Output_CalcToolPaths_Status_SingleStrategy",
                                                    string.Format("Calculating job [0] of [1]", nth.ToString(),
                                                                  nall.ToString()));
                // The parameters p1 and p2 fill the job number and the job count into the
                // translated text.
                locString.InsertParameter("p1", nth.ToString());
                locString.InsertParameter("p2", nall.ToString());
                mStatusLabel.Text = locString.GetString();

                mStatusProgressBar.ProgressBar.LabelTag = "";
                mStatusProgressBar.ProgressBar.LabelText = locString.GetString();
                mStatusProgressBar.Value = valneVex.Globals.GetProgressBarValue(nth-1,nall);

                // update progress dialogs
                qualaRen.API.ProgressMessage msg = new qualaRen.API.ProgressMessage();
                msg.MaxValue = nall;
                msg.ProgressValue = nth-1;

                // report to API
                if (Globals.GetApplicationForm().PipeManager != null)
                {
                    Globals.GetApplicationForm().PipeManager.SendBroadcastMessage(msg.ToXML());
                }
            }
        }

        /// <summary>
        /// Draws the cancel image over the button cells in column 2. The header row, with RowIndex
        /// -1, keeps its default painting. For example, a cell 46 wide at left 100 with a 16-wide
        /// image places the image at 100 + 23 - 8 = 115, and height is centred the same way.
        /// </summary>
        private void dataGridViewCalculationOverview_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex == 2 && e.RowIndex >= 0)
            {
                // The default cell is painted first so the button frame appears under the image.
                // Setting Handled stops the grid from painting over it.
                e.Paint(e.CellBounds, DataGridViewPaintParts.All);

                e.Graphics.DrawImage(this.mImCancel,
                                     e.CellBounds.Left + (int)Math.Round(e.CellBounds.Width * 0.5) - (int)Math.Round(mImCancel.Width * 0.5),
                                     e.CellBounds.Top + (int)Math.Round(e.CellBounds.Height * 0.5) - (int)Math.Round(mImCancel.Height * 0.5));

                e.Handled = true;
            }
        }

        /// <summary>
        /// Shows the selected row's panel. It is put into the split container's right side first,
        /// and then the whole layout content is replaced with it. The handler detaches itself so
        /// that later selection changes do not move panels again, and AddCalculation attaches it
        /// anew.
        /// </summary>
        private void dataGridViewCalculationOverview_SelectionChanged(object sender, EventArgs e)
        {
            // Clearing first means Panel2 ends up with a control only when exactly one row is
            // selected.
            this.splitContainerContent.Panel2.Controls.Clear();

            if ((sender as DataGridView).SelectedRows.Count == 1)
            {
                this.splitContainerContent.Panel2.Controls.Add((sender as DataGridView).SelectedRows[0].Tag as CalculationOutputPanelControl);
                // Adding the panel may raise this handler again (Mono rebinds the grid when the
                // panel is created), which moves the panel on: the panel is docked, not Controls[0].
                ((sender as DataGridView).SelectedRows[0].Tag as CalculationOutputPanelControl).Dock = DockStyle.Fill;
            }

            if (splitContainerContent.Panel2.Controls.Count == 1)
            {
                this.dataGridViewCalculationOverview.SelectionChanged -= new EventHandler(dataGridViewCalculationOverview_SelectionChanged);

                // The split container with the grid leaves the layout here, and the panel takes
                // its place at column 0, row 0. AddCalculation checks for exactly this state.
                this.CustomTableLayoutPanelContent.Controls.Clear();
                this.CustomTableLayoutPanelContent.Controls.Add((sender as DataGridView).SelectedRows[0].Tag as CalculationOutputPanelControl, 0, 0);
            }
        }

        /// <summary>
        /// Cancels the calculation in the clicked row and removes that row. The owner is told to
        /// close when no rows remain. Clicks outside the cancel column, and clicks on the header,
        /// are ignored.
        /// </summary>
        private void dataGridViewCalculationOverview_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != 2 || e.RowIndex < 0)
            {
                return;
            }

            DataGridViewButtonCell cell = this.dataGridViewCalculationOverview.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewButtonCell;

            if (cell == null)
            {
                 return;
            }

            CalculationOutputPanelControl calculationOutputPanelControl = this.dataGridViewCalculationOverview.Rows[e.RowIndex].Tag as CalculationOutputPanelControl;
            calculationOutputPanelControl.Calculator.CancelCalculations();

            // RemoveCalculation acts only when exactly one row is selected. When it does not act,
            // the row stays and the close check below sees rows left.
            this.RemoveCalculation(e.RowIndex);

            if (( this.dataGridViewCalculationOverview.Rows.Count == 0 ) && (CloseAdministrationEvent != null))
            {
                CloseAdministrationEvent();
            }
        }

        #region Dispose

        /// <summary>
        /// The finalizer takes the non-disposing path, so managed objects such as the panels and
        /// the status bar are not touched from the finalizer thread.
        /// </summary>
        ~CalculationOutputAdministrationControl()
        {
            Dispose(false);
        }

        // this is for cleanup
        public new void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Guards against a second cleanup, which would dispose the panels again and reset the
        /// shared status bar twice.
        /// </summary>
        private bool mHasBeenDisposed = false;
        protected override void Dispose(bool disposing)
        {
            if (mHasBeenDisposed)
            {
                return;
            }

            // Only an explicit dispose releases managed objects: the painting handler, each row's
            // panel, the designer components and the split container.
            if (disposing)
            {
                if (dataGridViewCalculationOverview != null)
                {
                    this.dataGridViewCalculationOverview.CellPainting -= new DataGridViewCellPaintingEventHandler(dataGridViewCalculationOverview_CellPainting);
                    for (int index = 0; index < this.dataGridViewCalculationOverview.Rows.Count; index++)
                    {
                        if (this.dataGridViewCalculationOverview.Rows[index].Tag != null)
                        {
                            (this.dataGridViewCalculationOverview.Rows[index].Tag as CalculationOutputPanelControl).Dispose();
                            this.dataGridViewCalculationOverview.Rows[index].Tag = null;
                        }
                    }
                }

                // The label and bar belong to the application form and outlive this control, so
                // they are returned to the general status text and the minimum value instead of
                // being disposed.
                if (mStatusLabel != null)
                {
                    mStatusLabel.Tag = "General_Status";
                    mStatusLabel.Text = valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("General_Status", "Status");
                }

                if (mStatusProgressBar != null)
                {
                    mStatusProgressBar.ProgressBar.LabelTag = "General_Status";
                    mStatusProgressBar.ProgressBar.LabelText = valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("General_Status", "Status");
                    mStatusProgressBar.Value = mStatusProgressBar.Minimum;
                }


                // Verwalterte Ressourcen bereinigen
                if (components != null)
                {
                    components.Dispose();
                }

                // Only the reference is dropped. The bitmap itself is not disposed here.
                if (mImCancel != null)
                {
                    mImCancel = null;
                }

                if (splitContainerContent != null)
                {
                    splitContainerContent.Dispose();
                    splitContainerContent = null;
                }
            }

            // The flag is set before the base call, so every later call returns at once whatever
            // path it takes.
            mHasBeenDisposed = true;

            base.Dispose(disposing);
        }


        #endregion
    }
}
