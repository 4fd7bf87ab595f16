/*
 * Runs a tool path calculation for the selected nested parts and shows its progress in a panel,
 * with a toolbar row above an output list box. InitializeCalculations filters the current
 * selection and builds a ModelCalculator. It may ask for pre-calculation parameters in a modal
 * dialog and checks that the calculation is possible. It then wires the calculator's status,
 * message and question events to the panel, hands the same calculator to a CalculationToolBar and
 * starts at once. Both the panel and the toolbar listen to status changes: the panel logs text and
 * unlocks parts, while the toolbar switches button states, saves the project and may close the
 * application. Start notices and messages are also broadcast as XML through the application's pipe
 * manager when one exists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using valneVex;
using Sylenix.Dental;
using Sylenix.Utils;
using valneVex.Components;
using valneVex.Commands;
using valneVex.AppLogic;

using landaRex;

using qualaRen.API;

using InfoBox;

namespace qualaRen
{
    /// <summary>
    /// Holds at most one calculation run; the calculator field stays null until
    /// InitializeCalculations succeeds, and it is cleared again whenever that method backs out or
    /// the panel is disposed.
    /// </summary>
    public class CalculationOutputPanelControl : UserControl
    {
        #region Members

        /// <summary>
        /// While this is non-null, InitializeCalculations returns true at once without building or
        /// starting another run.
        /// </summary>
        private Sylenix.Dental.ModelCalculator mCalculator;
        /// <summary>
        /// Updated by the status handler with every status the calculator reports; the public
        /// setter lets callers overwrite it as well.
        /// </summary>
        private CalculationStatus mCalcStatus;
        /// <summary>
        /// Parts that passed the selection filter; they are locked when a run starts and unlocked
        /// on the Ended status or on disposal.
        /// </summary>
        private NestedPart[] mSelectedParts;

        private System.ComponentModel.IContainer components;
        private CustomTableLayoutPanel CustomTableLayoutPanelContent;

        private CalculationToolBar mCalcToolBar;
        /// <summary>
        /// Created at field initialisation so that InitializeListbox, called from the constructor,
        /// can place it in the layout.
        /// </summary>
        private ListBoxOutput mListBoxOutput = new ListBoxOutput();

        /// <summary>
        /// Keeps the body of Dispose(bool) from running a second time when both the explicit
        /// Dispose and base disposal reach it.
        /// </summary>
        private bool mHasBeenDisposed = false;

        #endregion

        #region Properties

        public Sylenix.Dental.ModelCalculator Calculator
        {
            get
            {
                return mCalculator;
            }
        }

        public CalculationStatus CalcStatus
        {
            get
            {
                return mCalcStatus;
            }
            set
            {
                mCalcStatus = value;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent must run first because it creates the table layout that
        /// InitializeListbox and the toolbar placement both use; row 0 (35 pixels high) takes the
        /// tool strip and row 1 takes the list box.
        /// </summary>
        public CalculationOutputPanelControl()
        {
            InitializeComponent();
            InitializeListbox();

            mCalcToolBar = new CalculationToolBar();
            //! must remove border, otherwise ToolStrip would cover everything
            mCalcToolBar.ToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            CustomTableLayoutPanelContent.Controls.Add(mCalcToolBar.ToolStrip, 0, 0);
            // Anchoring to left and right stretches the strip across the single full-width column.
            mCalcToolBar.ToolStrip.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        }

        private void InitializeListbox()
        {
            CustomTableLayoutPanelContent.Controls.Add(mListBoxOutput, 0, 1);
            mListBoxOutput.Dock = DockStyle.Fill;
            mListBoxOutput.FormattingEnabled = true;
            // With IntegralHeight off, the list box fills its cell exactly instead of shrinking to
            // a whole number of rows.
            mListBoxOutput.IntegralHeight = false;
            // Dock Fill overrides this location and size during layout, so they only act as
            // starting values.
            mListBoxOutput.Location = new System.Drawing.Point(3, 38);
            mListBoxOutput.Name = "listBoxOutput";
            mListBoxOutput.Size = new System.Drawing.Size(503, 189);
            mListBoxOutput.TabIndex = 0;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns true when a run already exists or has just been set up and started. Every
        /// rejection returns false and leaves mCalculator null, so the method can be called again
        /// later.
        /// </summary>
        public bool InitializeCalculations(CommandContext cc, String screenDumpPathName)
        {
            if (mCalculator != null)
            {
                return true;
            }

            // A missing context, model or selection, or an empty selection, is rejected before any
            // field is touched.
            if (cc == null || cc.Model == null || cc.Selection == null || cc.Selection.Size == 0)
            {
                return false;
            }

            object[] list = cc.Selection.GetObjects();
            List<NestedPart> selParts = new List<NestedPart>();
            if (list != null)
            {
                foreach (object obj in list)
                {
                    if (obj == null)
                        continue;
                    NestedPart np = (obj) as NestedPart;
                    // Keeps only nested parts that have a part and no tool paths yet; for example,
                    // a selection of three such parts where one already has tool paths yields two
                    // entries.
                    if (np != null && np.Part != null && !np.GetToolPathsExist())
                        selParts.Add(np);
                }
            }
            // If nothing is left to calculate, the method returns false and mSelectedParts keeps
            // its earlier value.
            if (selParts.Count == 0)
                return false;

            // memory pointers
            mSelectedParts = new NestedPart[selParts.Count];
            // Copies the list into an array, the form that the feasibility check and
            // StartCalculations both take.
            for (int i = 0; i < selParts.Count; i++)
                mSelectedParts[i] = selParts[i];

            // The database file name stays null when the application form or its model database is
            // missing.
            String modelDatabase = null;
            fmHyperDentForm appForm = Globals.GetApplicationForm();
            if(appForm != null && appForm.mModelDatabase != null)
                modelDatabase = appForm.mModelDatabase.Filename;
            mCalculator = new Sylenix.Dental.ModelCalculator(cc.Model, modelDatabase, screenDumpPathName);
            if (mCalculator == null)
                return false;

            // open pre calc params dialog
            if (mCalculator.PreCalculationParams != null)
            {
                // The parameter dialog is shown only when the pre-calculation parameters are a
                // Sylenix.Dental.Properties instance; other kinds skip straight to the blank
                // check.
                Sylenix.Dental.Properties param = mCalculator.PreCalculationParams as Sylenix.Dental.Properties;
                if (param != null)
                {
                    // The dialog and its icon are disposed when these blocks end, after the result
                    // has been read.
                    using (PropertyGridDialog dlg = 
                        new PropertyGridDialog(param, "", 
                        mCalculator.PreCalculationParamsLabel, cc.Model, true, false, false, false, false,
                        null, PropertyGridBasePanel.CategoryFilter.All, null))
                    {
                        using (System.Drawing.Icon icon = valneVex.Globals.SetFormIcon(dlg, "calculation.png"))
                        {
                            // Restores the placement stored under the same key that
                            // SaveDialogPositionAndSize writes below, so the dialog reopens where
                            // the user last left it.
                            valneVex.Windows.Dialogs.DialogUtil.InitDialogPositionAndSize
                                (
                                    "preCalcParamsDialog",
                                    dlg,
                                    -1, -1,
                                    Globals.StandardBigDialogWidth, 
                                    Globals.StandardBigDialogHeight
                                );
                            
                            DialogResult result = valneVex.Windows.Dialogs.DialogUtil.ShowModalDialog(dlg, Globals.GetApplicationForm());
                            // The placement is saved before the result is checked, so it is kept
                            // even when the dialog is cancelled.
                            valneVex.Windows.Dialogs.DialogUtil.SaveDialogPositionAndSize("preCalcParamsDialog", dlg);
                            // Any result other than OK throws the new calculator away, so a later
                            // call builds a fresh one.
                            if (result != DialogResult.OK)
                            {
                                if (mCalculator != null)
                                {
                                    mCalculator.Dispose();
                                    mCalculator = null;
                                }
                                return false;
                            }
                        }
                    }
                }
            }

            // The feasibility check below needs the model's blank; without one, the calculator is
            // disposed and cleared.
            if (cc == null || cc.Model == null || cc.Model.GetBlank() == null)
            {
                mCalculator.Dispose();
                mCalculator = null;
                return false;
            }

            //! vvv check that calculation will be possible for model-part
            String msg;
            // If the calculator reports that the parts cannot be calculated, it is discarded just
            // like on a cancelled dialog.
            if (!mCalculator.ExternalCanCalculateCheck(cc.Model.GetBlank(), mSelectedParts, out msg))
            {
                mCalculator.Dispose();
                mCalculator = null;
                return false;
            }
            //! ^^^

            mCalculator.CalculationStatusChanged
                += new CalculationStatusChangedHandler(mCalculator_CalculationStatusChanged);

            // The handlers are attached only after every check has passed, so the early returns
            // above never have to detach them; Dispose removes all three.
            mCalculator.MessageOutput
                += new MessageOutputHandler(mCalculator_MessageOutput);

            // Questions from the calculator are answered synchronously through a message box in
            // mCalculator_QuestionOutput.
            mCalculator.QuestionOutput
                += new QuestionOutputHandler(mCalculator_QuestionOutput);

            // initialize toolbar
            mCalcToolBar.StartCalculationsEvent += new CalculationToolBar.StartCalculations(StartCalculations);
            // The toolbar's setter disposes any calculator it held before, then subscribes its own
            // status handler, so the toolbar and this panel react to the same status events.
            mCalcToolBar.Calculator = mCalculator;
            // The toolbar uses this context when the run ends, to decide whether to save the
            // project.
            mCalcToolBar.Cc = cc;

            // The run starts straight away; the toolbar's Start button also routes back here
            // through StartCalculationsEvent.
            StartCalculations(mCalculator);
            
            return true;
        }

        /// <summary>
        /// Locks each valid part, collects the part names into a "tpcalculationstart" status
        /// message, starts the calculator, and then broadcasts the message when a pipe manager is
        /// present.
        /// </summary>
        private void StartCalculations(ModelCalculator calculator)
        {
            if (calculator != null && mSelectedParts != null)
            {
                StatusMessage sm = new StatusMessage("tpcalculationstart");
                foreach (NestedPart np in mSelectedParts)
                {
                    if (np != null && np.Part != null)
                    {
                        // Parts stay locked until the Ended status arrives or the panel is
                        // disposed.
                        np.SetSystemLocked(true);
                        sm.AddParam("part", np.Part.Name);
                    }
                }

                calculator.StartCalculations(mSelectedParts);

                // pipe broadcast that calc is being started
                if (Globals.GetApplicationForm().PipeManager != null)
                    Globals.GetApplicationForm().PipeManager.SendBroadcastMessage(sm.ToXML());
            }
        }

        /// <summary>
        /// Records the new status and writes a translated line for it. Started clears the list
        /// first, so each run begins with empty output. Ended unlocks the parts and calls
        /// ExternalEndCalculationEvent.
        /// </summary>
        private void mCalculator_CalculationStatusChanged(object pSender, CalculationStatus cs)
        {
            CalcStatus = cs;
            if (cs == CalculationStatus.Ended)
            {
                // mSelectedParts is filled before this handler is attached, so it is non-null
                // here.
                foreach (NestedPart np in mSelectedParts)
                {
                    np.SetSystemLocked(false);
                }
                Calculator.ExternalEndCalculationEvent();
                mListBoxOutput.InsertTextLine(MultiLanguageUtil.TranslateStringID("Form_Output_CalcToolPaths_CalcDone", "Calculation done."), false);
            }
            else if (cs == CalculationStatus.Resumed)
            {
                mListBoxOutput.InsertTextLine(MultiLanguageUtil.TranslateStringID("Form_Output_CalcToolPaths_CalcResumed", "Calculation resumed..."), false);
            }
            else if (cs == CalculationStatus.Started)
            {
                mListBoxOutput.Items.Clear();
                mListBoxOutput.InsertTextLine(MultiLanguageUtil.TranslateStringID("Form_Output_CalcToolPaths_CalcStarted", "Calculation started..."), false);
            }
            else if (cs == CalculationStatus.Suspended)
            {
                mListBoxOutput.InsertTextLine(MultiLanguageUtil.TranslateStringID("Form_Output_CalcToolPaths_CalcPaused", "Calculation paused..."), false);
            }
            // Runs for every status, including statuses not matched by the branches above.
            Globals.UIBuilderUpdate();
        }

        /// <summary>
        /// Serious messages are written in red; overwriteLast is passed to the list box unchanged,
        /// and the same three values are broadcast as a TextMessage.
        /// </summary>
        void mCalculator_MessageOutput(object pSender, string msg, bool overwriteLast, bool serious)
        {
            if (serious)
                mListBoxOutput.InsertTextLine(msg, System.Drawing.Color.Red, overwriteLast);
            else
                mListBoxOutput.InsertTextLine(msg, overwriteLast);

            // pipe broadcast
            qualaRen.API.TextMessage tm = new qualaRen.API.TextMessage();
            tm.Text = msg;
            // Maps the serious flag onto the API severity: Serious when true, Notification when
            // false.
            tm.Severity = (serious) ? qualaRen.API.MsgSeverity.Serious : qualaRen.API.MsgSeverity.Notification;
            tm.OverwriteLast = overwriteLast;
            if (Globals.GetApplicationForm().PipeManager != null)
                Globals.GetApplicationForm().PipeManager.SendBroadcastMessage(tm.ToXML());
        }

        /// <summary>
        /// Turns a question from the calculator into a message box and maps the clicked button back
        /// to an Answer.
        /// </summary>
        Sylenix.Dental.Answer mCalculator_QuestionOutput(object pSender, string msg, Buttons buttons)
        {
            if (buttons == Buttons.YesNo)
            {
                // YesNo questions use the first button as the default.
                if (Globals.ShowMessageBox(msg, AppGlobals.Instance().AppName(), InformationBoxButtons.YesNo, InformationBoxIcon.Question, InformationBoxDefaultButton.Button1) 
                    == InformationBoxResult.Yes)
                    return Answer.Yes;
                else
                    return Answer.No;
            }
            else if (buttons == Buttons.YesNoCancel)
            {
                // YesNoCancel questions are shown as a Yes/No box with the second button as the
                // default, so the answer is Yes or No.
                if (Globals.ShowMessageBox(msg, AppGlobals.Instance().AppName(), InformationBoxButtons.YesNo, InformationBoxIcon.Question, InformationBoxDefaultButton.Button2)
                    == InformationBoxResult.Yes)
                    return Answer.Yes;
                else
                    return Answer.No;
            }
            // Any other button set returns Cancel without showing a box.
            return Answer.Cancel;
        }

        #endregion

        #region Dispose
        /// <summary>
        /// The finalizer passes false, so only the flag and the base disposal run, not the managed
        /// cleanup.
        /// </summary>
        ~CalculationOutputPanelControl()
        {
            // Finalizer calls Dispose(false)
            Dispose(false);
        }
        public void Dispose()
        {
            Dispose(true);
            // Take yourself off the Finalization Queue to avoid finalizing yourself twice.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// In order, the managed cleanup disposes the components, unlocks parts that are still
        /// locked, cancels the run, detaches the three handlers and disposes the calculator. The
        /// flag is then set and the base class is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (mHasBeenDisposed)
                return;

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // lock unsuspended for already finished parts
                if (mSelectedParts != null)
                {
                    foreach (NestedPart np in mSelectedParts)
                    {
                        // Only parts that are still locked are changed; parts already unlocked by
                        // the Ended handler are left alone.
                        if (np.GetSystemLocked())
                        {
                            np.SetSystemLocked(false);
                        }
                    }
                }

                // only remove delegates - concrete instances are in hands of tab panel
                if (mCalculator != null)
                {
                    // The run is cancelled before the handlers are removed and the instance is
                    // disposed.
                    mCalculator.CancelCalculations();
                    mCalculator.CalculationStatusChanged
                        -= new CalculationStatusChangedHandler(mCalculator_CalculationStatusChanged);

                    mCalculator.MessageOutput
                        -= new MessageOutputHandler(mCalculator_MessageOutput);

                    mCalculator.QuestionOutput
                        -= new QuestionOutputHandler(mCalculator_QuestionOutput);
                    // but this instance must be deleted
                    mCalculator.Dispose(); mCalculator = null;
                }
            }
            mHasBeenDisposed = true;
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.CustomTableLayoutPanelContent = new CustomTableLayoutPanel();
            
            //* INIT SIGNALING
            this.CustomTableLayoutPanelContent.SuspendLayout();
            this.SuspendLayout();

            //* CustomTableLayoutPanelContent
            this.CustomTableLayoutPanelContent.ColumnCount = 1;
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContent.Location = new System.Drawing.Point(0, 0);
            this.CustomTableLayoutPanelContent.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
            this.CustomTableLayoutPanelContent.RowCount = 2;
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.Size = new System.Drawing.Size(509, 230);
            this.CustomTableLayoutPanelContent.TabIndex = 0;

            //* CalculationOutputPanel
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CustomTableLayoutPanelContent);
            this.Name = "CalculationOutputPanelControl";
            this.Size = new System.Drawing.Size(509, 230);

            //* INIT SIGNALING
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }

    /// <summary>
    /// Builds a ToolStrip with Start, Stop, Pause and Resume buttons and a right-aligned exit
    /// checkbox. The panel hosts only the ToolStrip property, not this control itself. The buttons
    /// drive the calculator, status changes switch which buttons are enabled, and the end of a run
    /// may save the project and close the application.
    /// </summary>
    public class CalculationToolBar : UserControl
    {
        #region Members

        /// <summary>
        /// The strip is added to components, so disposing the toolbar also disposes the strip.
        /// </summary>
        private ToolStrip mToolStrip;
        private ToolStripButton mToolStripButtonStart;
        private ToolStripButton mToolStripButtonStop;
        private ToolStripButton mToolStripButtonPause;
        private ToolStripButton mToolStripButtonResume;

        /// <summary>
        /// Wraps the exit checkbox so it can sit inside the ToolStrip.
        /// </summary>
        private ToolStripControlHost mToolStripCtrl;
        CheckBox mToolStripChkBoxExitOnFinish;

        /// <summary>
        /// Set through the Calculator property; it is disposed when it is replaced or when the
        /// toolbar is disposed.
        /// </summary>
        private Sylenix.Dental.ModelCalculator mCalculator;
        private CommandContext mCC;

        private System.ComponentModel.IContainer components;

        #endregion

        #region Properties

        /// <summary>
        /// Detaches and disposes the previous calculator before taking the new one; passing null
        /// just clears it.
        /// </summary>
        public Sylenix.Dental.ModelCalculator Calculator
        {
            set
            {
                if (mCalculator != null)
                {
                    mCalculator.CalculationStatusChanged
                        -= new CalculationStatusChangedHandler(mCalculator_CalculationStatusChanged);

                    mCalculator.Dispose();
                    mCalculator = null;
                }
                mCalculator = value;
                if (mCalculator != null)
                {
                    mCalculator.CalculationStatusChanged
                        += new CalculationStatusChangedHandler(mCalculator_CalculationStatusChanged);
                }
            }
        }

        /// <summary>
        /// Read in CalculationStatusEnded to find the model and view for saving.
        /// </summary>
        public CommandContext Cc
        {
            set
            {
                mCC = value;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised by the Start button with the current calculator, which may be null.
        /// </summary>
        public event StartCalculations StartCalculationsEvent;
        public delegate void StartCalculations(ModelCalculator calculator);

        #endregion

        #region Constructor
        /// <summary>
        /// InitializeComponent creates the components container that the strip is added to. The
        /// button images must be set before SetImageScalingSize reads them, and that method must
        /// run after BuildToolStrip has filled the items.
        /// </summary>
        public CalculationToolBar()
        {
            // init tool strip
            InitializeComponent();

            mToolStrip = new ToolStrip();
            components.Add(mToolStrip);

            mToolStripButtonStart = new ToolStripButton();
            mToolStripButtonStop = new ToolStripButton();
            mToolStripButtonPause = new ToolStripButton();
            mToolStripButtonResume = new ToolStripButton();
            
            // exit on finish
            mToolStripChkBoxExitOnFinish = new CheckBox();
            // The Tag keeps the string ID that the Text was translated from; the same pattern is
            // used for the buttons.
            mToolStripChkBoxExitOnFinish.Tag = "Form_Output_CalcToolPaths_ExitOnFinish";
            mToolStripChkBoxExitOnFinish.Text = MultiLanguageUtil.TranslateStringID("Form_Output_CalcToolPaths_ExitOnFinish", "Exit hyperDENT on succesful finish");
            mToolStripChkBoxExitOnFinish.CheckAlign = ContentAlignment.MiddleRight;
            // Hosting the checkbox makes it a ToolStripControlHost, which SetImageScalingSize
            // skips.
            mToolStripCtrl = new ToolStripControlHost(mToolStripChkBoxExitOnFinish);

            InitializeButtonImagesAndText();
            InitializeButtonEvents();
            BuildToolStrip();
            SetImageScalingSize();

            InitializeChkBoxExitOnFinish();

            // Start stays hidden; its Enabled flag is still switched by status changes.
            mToolStripButtonStart.Visible = false;
        }

        public ToolStrip ToolStrip
        {
            get { return mToolStrip; }
        }

        /// <summary>
        /// The buttons show only their images; Text holds the translated label and Tag the string
        /// ID.
        /// </summary>
        private void InitializeButtonImagesAndText()
        {
            mToolStripButtonStart.DisplayStyle = ToolStripItemDisplayStyle.Image;
            mToolStripButtonStart.Image = Globals.imBmpButtonCalculationStart;
            // Magenta pixels in the button bitmaps are drawn as transparent.
            mToolStripButtonStart.ImageTransparentColor = System.Drawing.Color.Magenta;
            mToolStripButtonStart.Tag = "General_Start";
            mToolStripButtonStart.Text = MultiLanguageUtil.TranslateStringID("General_Start", "Start");

            mToolStripButtonStop.DisplayStyle = ToolStripItemDisplayStyle.Image;
            mToolStripButtonStop.Image = Globals.imBmpButtonCalculationStop;
            mToolStripButtonStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            mToolStripButtonStop.Tag = "General_Stop";
            mToolStripButtonStop.Text = MultiLanguageUtil.TranslateStringID("General_Stop", "Stop");

            mToolStripButtonPause.DisplayStyle = ToolStripItemDisplayStyle.Image;
            mToolStripButtonPause.Image = Globals.imBmpButtonCalculationPause;
            mToolStripButtonPause.ImageTransparentColor = System.Drawing.Color.Magenta;
            mToolStripButtonPause.Tag = "General_Pause";
            mToolStripButtonPause.Text = MultiLanguageUtil.TranslateStringID("General_Pause", "Pause");

            mToolStripButtonResume.DisplayStyle = ToolStripItemDisplayStyle.Image;
            mToolStripButtonResume.Image = Globals.imBmpButtonCalculationResume;
            mToolStripButtonResume.ImageTransparentColor = System.Drawing.Color.Magenta;
            mToolStripButtonResume.Tag = "General_Resume";
            mToolStripButtonResume.Text = MultiLanguageUtil.TranslateStringID("General_Resume", "Resume");
        }

        private void InitializeButtonEvents()
        {
            mToolStripButtonStart.Click += new EventHandler(mToolStripButtonStart_Click);
            mToolStripButtonStop.Click += new EventHandler(mToolStripButtonStop_Click);
            mToolStripButtonPause.Click += new EventHandler(mToolStripButtonPause_Click);
            mToolStripButtonResume.Click += new EventHandler(mToolStripButtonResume_Click);
        }

        private void BuildToolStrip()
        {
            mToolStrip.Items.AddRange(new ToolStripItem[] {
                mToolStripButtonStart,
                mToolStripButtonStop,
                mToolStripButtonPause,
                mToolStripButtonResume});
            mToolStrip.Location = new System.Drawing.Point(0, 0);

            // add right aligned check box
            mToolStripCtrl.Alignment = ToolStripItemAlignment.Right;
            mToolStrip.Items.Add(mToolStripCtrl);            
        }

        /// <summary>
        /// Sets the strip's image scaling size to the largest width and the largest height found
        /// among plain ToolStripButtons. For example, images of 16x16 and 24x20 give 24x20.
        /// </summary>
        private void SetImageScalingSize()
        {
            // determine biggest image
            int wImg = 0, hImg = 0;
            ToolStripButton button = null;
            foreach (object obj in mToolStrip.Items)
            {
                // An exact type match excludes the hosted checkbox and any derived item types.
                if (obj.GetType() == typeof(ToolStripButton))
                {
                    button = (ToolStripButton)obj;
                    if (button.Image.Size.Width > wImg)
                        wImg = button.Image.Size.Width;
                    if (button.Image.Size.Height > hImg)
                        hImg = button.Image.Size.Height;
                }
            }
            mToolStrip.ImageScalingSize = new System.Drawing.Size(wImg, hImg);
        }

        /// <summary>
        /// The checkbox is shown only when the "savemodelauto" setting exists and is greater than
        /// 0; a missing AppGlobals instance or a missing setting hides it.
        /// </summary>
        private void InitializeChkBoxExitOnFinish()
        {
            AppGlobals ag = AppGlobals.Instance();
            if (ag == null || ag.GetValue("savemodelauto") == null)
            {
                mToolStripCtrl.Visible = false;
                return;
            }

            // init
            mToolStripCtrl.Visible = ((int)ag.GetValue("savemodelauto") > 0);
            if ((int)ag.GetValue("savemodelauto") > 0)
            {
                // The stored "exitappaftercalc" flag is loaded before the handler is attached, so
                // this initial assignment is not written back.
                if (ag.GetValue("exitappaftercalc") != null)
                    mToolStripChkBoxExitOnFinish.Checked = (bool)ag.GetValue("exitappaftercalc");

                // only add handler after initialization
                mToolStripChkBoxExitOnFinish.CheckedChanged += new EventHandler(mToolStripChkBoxExitOnFinish_CheckedChanged);
            }
        }

        /// <summary>
        /// Writes the checkbox state back only if the "exitappaftercalc" key already exists.
        /// </summary>
        void mToolStripChkBoxExitOnFinish_CheckedChanged(object sender, EventArgs e)
        {
            AppGlobals ag = AppGlobals.Instance();
            if (ag != null && ag.GetValue("exitappaftercalc") != null)
                ag.SetValue("exitappaftercalc", mToolStripChkBoxExitOnFinish.Checked);
        }

        /// <summary>
        /// Runs when a run ends and needs a context with a model and a model view. It reports any
        /// result other than Success to the connector, saves the project unless the result is
        /// Error, and closes the application only on Success with the exit checkbox visible and
        /// checked.
        /// </summary>
        private void CalculationStatusEnded()
        {
            fmHyperDentForm appForm = Globals.GetApplicationForm();
            if (mCC != null && mCC.Model != null && mCC.ModelView != null)
            {
                // save model automatically
                bool saveAuto = true;
                // Auto-save defaults to on; for example, a "savemodelauto" value of 0 turns it
                // off, while a missing setting leaves it on.
                if(AppGlobals.Instance() != null && AppGlobals.Instance().GetValue("savemodelauto") != null)
                    saveAuto = ((int)AppGlobals.Instance().GetValue("savemodelauto") > 0);

                // send to server if error occured
                if (appForm != null && mCalculator.Success != CalculationSuccess.Success && appForm.hfconnector != null)
                    appForm.hfconnector.ErrorCalculatingModel(mCC.Model);

                // call save project command
                if (saveAuto && mCalculator.Success != CalculationSuccess.Error && 
                    CommandHandler.GetInstance() != null && Commands.SaveProject.CanBeExecuted(mCC))
                {
                    // give priority to file dialog
                    CommandHandler.GetInstance().CommandExeForce(new Commands.SaveProject());
                }
            }

            // exit application if flag is set
            if (mCalculator.Success == CalculationSuccess.Success && mToolStripCtrl.Visible &&
                mToolStripChkBoxExitOnFinish.Checked &&
                appForm != null)
            {
                // Closing happens after any save command has been handed to the command handler
                // above.
                appForm.CloseFormImmediately();
            }
        }

        #endregion

        #region Listeners

        /// <summary>
        /// Ended enables only Start, and Started enables Stop and Pause. Suspended and Resumed swap
        /// the Pause and Resume states and leave Start and Stop unchanged.
        /// </summary>
        private void mCalculator_CalculationStatusChanged(object pSender, Sylenix.Dental.CalculationStatus cs)
        {
            if (cs == CalculationStatus.Ended)
            {
                mToolStripButtonStart.Enabled = true;
                mToolStripButtonStop.Enabled = false;
                mToolStripButtonPause.Enabled = false;
                mToolStripButtonResume.Enabled = false;

                // The save and exit handling runs after the buttons have been reset.
                CalculationStatusEnded();
            }
            else if (cs == CalculationStatus.Resumed)
            {
                mToolStripButtonPause.Enabled = true;
                mToolStripButtonResume.Enabled = false;
            }
            else if (cs == CalculationStatus.Started)
            {
                mToolStripButtonStart.Enabled = false;
                mToolStripButtonStop.Enabled = true;
                mToolStripButtonPause.Enabled = true;
                mToolStripButtonResume.Enabled = false;
            }
            else if (cs == CalculationStatus.Suspended)
            {
                mToolStripButtonResume.Enabled = true;
                mToolStripButtonPause.Enabled = false;
            }
        }

        /// <summary>
        /// Does nothing when no listener is attached.
        /// </summary>
        private void mToolStripButtonStart_Click(object sender, EventArgs e)
        {
            if (StartCalculationsEvent != null)
                StartCalculationsEvent(mCalculator);
        }

        /// <summary>
        /// Stop cancels the run; the calculator then reports its status, and the Ended status
        /// resets the buttons.
        /// </summary>
        private void mToolStripButtonStop_Click(object sender, EventArgs e)
        {
            if (mCalculator != null)
            {
                mCalculator.CancelCalculations();
            }
        }

        /// <summary>
        /// Pause suspends the run; the Suspended status then enables Resume.
        /// </summary>
        private void mToolStripButtonPause_Click(object sender, EventArgs e)
        {
            if (mCalculator != null)
            {
                mCalculator.SuspendCalculations();
            }
        }

        /// <summary>
        /// Resume continues a suspended run; the Resumed status then enables Pause again.
        /// </summary>
        private void mToolStripButtonResume_Click(object sender, EventArgs e)
        {
            if (mCalculator != null)
            {
                mCalculator.ResumeCalculations();
            }
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Makes the body of Dispose(bool) run only once.
        /// </summary>
        private bool mHasBeenDisposed = false;
        ~CalculationToolBar()
        {
            // Finalizer calls Dispose(false)
            Dispose(false);
        }
        public void Dispose()
        {
            Dispose(true);
            // Take yourself off the Finalization Queue to avoid finalizing yourself twice.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The managed cleanup detaches and disposes the calculator, unhooks every click handler
        /// and the checkbox handler, and disposes the components, which include the strip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (mHasBeenDisposed)
                return;

            if (disposing)
            {
                // only remove delegates - concrete instances are in hands of tab panel
                if (mCalculator != null)
                {
                    mCalculator.CalculationStatusChanged
                        -= new CalculationStatusChangedHandler(mCalculator_CalculationStatusChanged);
                    // but this instance must be deleted
                    mCalculator.Dispose(); mCalculator = null;
                }

                // Each unhook is guarded against a null control.
                if (mToolStripButtonStart != null)
                    mToolStripButtonStart.Click -= new EventHandler(mToolStripButtonStart_Click);
                if (mToolStripButtonStop != null)
                    mToolStripButtonStop.Click -= new EventHandler(mToolStripButtonStop_Click);
                if (mToolStripButtonPause != null)
                    mToolStripButtonPause.Click -= new EventHandler(mToolStripButtonPause_Click);
                if (mToolStripButtonResume != null)
                    mToolStripButtonResume.Click -= new EventHandler(mToolStripButtonResume_Click);
                if (mToolStripChkBoxExitOnFinish != null)
                    mToolStripChkBoxExitOnFinish.CheckedChanged -= new EventHandler(mToolStripChkBoxExitOnFinish_CheckedChanged);

                if (components != null)
                {
                    components.Dispose();
                }
            }
            mHasBeenDisposed = true;
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
