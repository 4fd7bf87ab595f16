/*
 * Shows and edits the angle, diameter, cut depth percentage and cut safety distance of the
 * Connector objects in a selection, and sends the edits to an EditConnectors command.
 * InitializePartControl reads the selection into the value controls through SetSelectionValues,
 * starts the command through CommandHandler and listens for selection changes, which read the
 * values again. Each checkbox enables its input, and a value change enables Apply. Apply copies
 * only the ticked fields into the command, calls ApplyChanges and reads the selection back. The
 * property setters detach the change handlers while they write, so loading values does not enable
 * Apply, and trackBarValueChanging keeps the cut depth trackbar and its NUD in step without
 * feedback. CloseDown ends the command and detaches the selection handler.
 */
#region Using Directives
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

using valneVex;
using valneVex.Commands;
using valneVex.Components;
using valneVex.Graphics;
using valneVex.Settings;

using Sylenix;
using Sylenix.Graphics;
using landaRex;

using qualaRen.Commands;
using qualaRen.Settings;

using Sylenix.Dental;
using infoBox;
#endregion

namespace qualaRen {
    /// <summary>
    /// Interface to edit parameters of a selected constructed connector.
    /// </summary>
    public class OperationConnectorEditPanel : OperationBasePanel {

        #region Members

        /// <summary>
        /// Angle initial value.
        /// </summary>
        private double mAngleInitVal = 0;

        /// <summary>
        /// Size initial value.
        /// </summary>
        private double mSizeInitVal = 0;

        /// <summary>
        /// Exact initial value.
        /// </summary>
        private double mExactInitVal = 0;

        /// <summary>
        /// Cut safety dist initial value.
        /// </summary>
        private double mCutSafetyDistInitVal = 0;

        /// <summary>
        /// NUD for angle.
        /// </summary>
        private CustomNumericUpDownControl mCustomUpDownAngle;

        /// <summary>
        /// NUD for pin size.
        /// </summary>
        private CustomNumericUpDownControl mCustomUpDownSupportPinSize;

        /// <summary>
        /// NUD for dist to prep.
        /// </summary>
        private CustomNumericUpDownControl mCustomUpDownDistToPrep;

        /// <summary>
        /// NUD for cut dist.
        /// </summary>
        private CustomNumericUpDownControl mCustomUpDownCutDist;

        /// <summary>
        /// NUD for millcut.
        /// </summary>
        private CustomNumericUpDownControl mCustomUpDownMillCut;

        /// <summary>
        /// Trackbar for millcut.
        /// </summary>
        private CustomTrackBarControl mTrackBarCutDepth;

        /// <summary>
        /// Reference to command to edit connectors.
        /// </summary>
        private EditConnectors mCommand;

        /// <summary>
        /// Blocks slider change events when trackbar value is being changed elsewhere.
        /// </summary>
        private bool trackBarValueChanging = false;

        #endregion Members

        #region Form Controls

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private CustomTableLayoutPanel CustomTableLayoutPanel7;
        private System.Windows.Forms.Label label12;
        /// <summary>
        /// Main grid: row 0 holds the three column headers, rows 1 to 3 the angle, diameter and
        /// distance to prep lines (checkbox, label, value cell), row 4 the milling cut group box
        /// spanning all three columns and row 5 a 6 pixel spacer.
        /// </summary>
        private CustomTableLayoutPanel CustomTableLayoutPanelContents;
        /// <summary>
        /// Value cell of the diameter row: the diameter NUD goes in column 0 and the mm label in
        /// column 1.
        /// </summary>
        private CustomTableLayoutPanel CustomTableLayoutPanel5;
        private System.Windows.Forms.Label label10;
        /// <summary>
        /// Value cell of the angle row: the angle NUD goes in column 0 and the degree label in
        /// column 1.
        /// </summary>
        private CustomTableLayoutPanel CustomTableLayoutPanel4;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label labelAngle;
        private System.Windows.Forms.Label labelSize;
        private System.Windows.Forms.GroupBox groupBoxMillingCut;
        /// <summary>
        /// Grid inside the milling cut group box: row 0 holds the cut depth checkbox, label and
        /// trackbar, row 1 the hidden exact checkbox and the cut depth NUD cell, row 2 a separator
        /// line, row 3 the safety distance line and row 4 fills the rest.
        /// </summary>
        private CustomTableLayoutPanel CustomTableLayoutPanel8;
        /// <summary>
        /// Value cell for the cut safety distance NUD and its mm label.
        /// </summary>
        private CustomTableLayoutPanel CustomTableLayoutPanel10;
        private System.Windows.Forms.Label label18;
        /// <summary>
        /// Value cell for the cut depth percentage NUD and its % label.
        /// </summary>
        private CustomTableLayoutPanel CustomTableLayoutPanel14;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label labelMillingCutApply;
        private System.Windows.Forms.Label labelMillingCutSafetyDist;
        private System.Windows.Forms.CheckBox checkBoxEditParamSize;
        private System.Windows.Forms.CheckBox checkBoxEditParamAngle;
        private System.Windows.Forms.CheckBox checkBoxEditParamMillingCutApply;
        private System.Windows.Forms.CheckBox checkBoxEditParamMillingCutExact;
        private System.Windows.Forms.CheckBox checkBoxEditParamMillingCutSafetyDist;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox checkBoxEditParamDistToPrep;
        /// <summary>
        /// Value cell for the distance to prep NUD; the constructor hides its whole row.
        /// </summary>
        private CustomTableLayoutPanel CustomTableLayoutPanel6;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label labelDistToPrep;
        private System.Windows.Forms.Label labelSeparatorLine;

        #endregion Form Controls

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public OperationConnectorEditPanel() {
            //Make sure we use the correct font.
            this.Font = SystemFonts.MessageBoxFont;

            //Designer code
            InitializeComponent();


            //Replace original NumericalUpDowns
            InitializeNumericUpDown();

            //Call to apply the font. This will overwrite some of the settings we set before.
            Globals.SetLabelFont(this);

            //Set decimal places from settings
            mCustomUpDownCutDist.DecimalPlaces = Globals.NrDecimalDigits();
            // Only the three millimetre NUDs take their decimal places from the settings,
            // replacing the 2 set in InitializeNumericUpDown; angle and cut depth keep 0.
            mCustomUpDownDistToPrep.DecimalPlaces = Globals.NrDecimalDigits();
            mCustomUpDownSupportPinSize.DecimalPlaces = Globals.NrDecimalDigits();

            //Set widths
            CustomTableLayoutPanelContents.ColumnStyles[1] = new ColumnStyle(SizeType.Absolute, Globals.OperationPanelLabelColumnWidth);

            CustomTableLayoutPanel8.ColumnStyles[1] = new ColumnStyle(SizeType.Absolute, Globals.OperationPanelLabelColumnWidth);

            CustomTableLayoutPanel4.ColumnStyles[1] = new ColumnStyle(SizeType.Absolute, Globals.OperationPanelUnitColumnWidth);
            CustomTableLayoutPanel5.ColumnStyles[1] = new ColumnStyle(SizeType.Absolute, Globals.OperationPanelUnitColumnWidth);
            CustomTableLayoutPanel6.ColumnStyles[1] = new ColumnStyle(SizeType.Absolute, Globals.OperationPanelUnitColumnWidth);

            // The designer set the unit column of this grid and of CustomTableLayoutPanel10 to the
            // unit width minus a quarter of the group box width; this line and the one below
            // replace that with the plain unit width.
            CustomTableLayoutPanel14.ColumnStyles[1] = new ColumnStyle(SizeType.Absolute, Globals.OperationPanelUnitColumnWidth);

            CustomTableLayoutPanel10.ColumnStyles[1] = new ColumnStyle(SizeType.Absolute, Globals.OperationPanelUnitColumnWidth);

            //Hide dist to prep as it is currently not used for pins.
            ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelContents, 3, 0, false); 

            #region MillCut

            //Trackbar
            mTrackBarCutDepth = new CustomTrackBarControl();
            mTrackBarCutDepth.SetLabelMinimumText("General_None", "None");
            mTrackBarCutDepth.SetLabelMaximumText("General_Full", "Full");

            // Column 2 of row 0 in the milling cut grid, beside the cut depth checkbox and its
            // label.
            this.CustomTableLayoutPanel8.Controls.Add(this.mTrackBarCutDepth, 2, 0);
            this.mTrackBarCutDepth.Anchor = AnchorStyles.Left | AnchorStyles.Right;

            // The 0 to 100 range equals the cut depth NUD range, so the int casts that copy values
            // between the two stay inside both ranges.
            this.mTrackBarCutDepth.TrackBar.Minimum = 0;
            this.mTrackBarCutDepth.TrackBar.Maximum = 100;
            this.mTrackBarCutDepth.TrackBar.TickFrequency = 10;
            // Trackbar moves are forwarded to the cut depth NUD by mTrackBarCutDepth_ValueChanged.
            this.mTrackBarCutDepth.TrackBar.ValueChanged += mTrackBarCutDepth_ValueChanged;
            // Disabled until the cut depth checkbox is ticked, like the other value controls.
            this.mTrackBarCutDepth.Enabled = false;

            // Row 0 is sized from the trackbar's ControlHeight instead of the designer's 70; this
            // must happen before BasisHeight is read below, because BasisHeight measures this
            // grid.
            this.CustomTableLayoutPanel8.RowStyles[0] = new RowStyle(SizeType.Absolute, mTrackBarCutDepth.ControlHeight);

            // The exact checkbox stays in row 1 but is hidden, so the cut depth NUD in that row is
            // switched by the cut depth checkbox in row 0.
            this.checkBoxEditParamMillingCutExact.Visible = false;
            // Overrides the designer's Enabled = false so the safety distance can be ticked.
            this.checkBoxEditParamMillingCutSafetyDist.Enabled = true;
            #endregion

            // Reading BasisHeight also resizes row 4 of the main grid as a side effect.
            Height = BasisHeight;
            Width = (int)Math.Round(Globals.OperationEditPanelMinWidth);
            // Called only after Height and Width have their final values.
            SetLockedSize();

            //Accept-Button
            this.showAcceptButton = true;
            // Apply waits for a value change and Reset for a ticked checkbox; the handlers below
            // switch them on.
            buttonAccept.Enabled = false;
            buttonReset.Enabled = false;

            this.buttonAccept.Text = "Apply";
            this.buttonAccept.Tag = "General_Apply";

        }

        /// <summary>
        /// Initializes the custom numeric up down controls.
        /// </summary>
        private void InitializeNumericUpDown() {
            #region Angle

            mCustomUpDownAngle = new CustomNumericUpDownControl();
            // Width 100 and one pixel taller than the control's default height; the left and right
            // anchor then stretches it across its cell.
            mCustomUpDownAngle.Size = new Size(100, mCustomUpDownAngle.Size.Height + 1);
            this.CustomTableLayoutPanel4.Controls.Add(this.mCustomUpDownAngle, 0, 0);
            this.mCustomUpDownAngle.Anchor = AnchorStyles.Left | AnchorStyles.Right;

            // Angle accepts whole degrees from 0 to 30 in steps of 1.
            this.mCustomUpDownAngle.Minimum = 0;
            this.mCustomUpDownAngle.Maximum = 30;
            this.mCustomUpDownAngle.Increment = 1;
            this.mCustomUpDownAngle.DecimalPlaces = 0;
            this.mCustomUpDownAngle.ValMode = CustomNumericUpDownControl.ValidationMode.SPECIAL_RANGE;
            // ValueChangedEvent enables Apply on any raised change, while KeyUpEvent enables it
            // only when the value differs from mAngleInitVal.
            this.mCustomUpDownAngle.ValueChangedEvent += mCustomUpDownAngle_ValueChanged;
            this.mCustomUpDownAngle.KeyUpEvent += mCustomUpDownAngle_KeyUp;
            // Stays disabled until checkBoxEditParamAngle is ticked.
            this.mCustomUpDownAngle.Enabled = false;
            #endregion

            #region SizePinDiameter

            mCustomUpDownSupportPinSize = new CustomNumericUpDownControl();
            mCustomUpDownSupportPinSize.Size = new Size(100, mCustomUpDownSupportPinSize.Size.Height + 1);
            this.CustomTableLayoutPanel5.Controls.Add(this.mCustomUpDownSupportPinSize, 0, 0);
            this.mCustomUpDownSupportPinSize.Anchor = AnchorStyles.Left | AnchorStyles.Right;

            // new decimal(1, 0, 0, false, 1) is 1 with a scale of one decimal place, i.e. 0.1, so
            // the diameter runs from 0.1 to 5 in steps of 0.1.
            this.mCustomUpDownSupportPinSize.Minimum = new decimal(1, 0, 0, false, 1);
            this.mCustomUpDownSupportPinSize.Maximum = 5;
            this.mCustomUpDownSupportPinSize.Increment = new decimal(1, 0, 0, false, 1);
            this.mCustomUpDownSupportPinSize.DecimalPlaces = 2;
            this.mCustomUpDownSupportPinSize.ValMode = CustomNumericUpDownControl.ValidationMode.MORE_ZERO;
            this.mCustomUpDownSupportPinSize.ValueChangedEvent += mCustomUpDownSupportPinSize_ValueChanged;
            this.mCustomUpDownSupportPinSize.KeyUpEvent += mCustomUpDownSupportPinSize_KeyUp;
            this.mCustomUpDownSupportPinSize.Enabled = false;
            #endregion

            #region Dist to prep

            mCustomUpDownDistToPrep = new CustomNumericUpDownControl();
            mCustomUpDownDistToPrep.Size = new Size(100, mCustomUpDownDistToPrep.Size.Height + 1);
            this.CustomTableLayoutPanel6.Controls.Add(this.mCustomUpDownDistToPrep, 0, 0);
            this.mCustomUpDownDistToPrep.Anchor = AnchorStyles.Left | AnchorStyles.Right;

            // Distance to prep runs from 0 to 10 in steps of 0.1.
            this.mCustomUpDownDistToPrep.Minimum = new decimal(0);
            this.mCustomUpDownDistToPrep.Maximum = 10;
            this.mCustomUpDownDistToPrep.Increment = new decimal(1, 0, 0, false, 1);
            this.mCustomUpDownDistToPrep.DecimalPlaces = 2;
            this.mCustomUpDownDistToPrep.ValMode = CustomNumericUpDownControl.ValidationMode.MORE_ZERO;
            this.mCustomUpDownDistToPrep.ValueChangedEvent += mCustomUpDownDistToPrep_ValueChanged;
            this.mCustomUpDownDistToPrep.KeyUpEvent += mCustomUpDownDistToPrep_KeyUp;
            this.mCustomUpDownDistToPrep.Enabled = false;
            #endregion

            #region Cut dist

            mCustomUpDownCutDist = new CustomNumericUpDownControl();
            mCustomUpDownCutDist.Size = new Size(100, mCustomUpDownCutDist.Size.Height + 1);
            this.CustomTableLayoutPanel10.Controls.Add(this.mCustomUpDownCutDist, 0, 0);
            this.mCustomUpDownCutDist.Anchor = AnchorStyles.Left | AnchorStyles.Right;

            // Cut safety distance runs from 0 to 5 in steps of 0.1.
            this.mCustomUpDownCutDist.Minimum = new decimal(0);
            this.mCustomUpDownCutDist.Maximum = 5;
            this.mCustomUpDownCutDist.Increment = new decimal(1, 0, 0, false, 1);
            this.mCustomUpDownCutDist.DecimalPlaces = 2;
            this.mCustomUpDownCutDist.ValMode = CustomNumericUpDownControl.ValidationMode.MORE_ZERO;
            this.mCustomUpDownCutDist.ValueChangedEvent += mCustomUpDownCutDist_ValueChanged;
            this.mCustomUpDownCutDist.KeyUpEvent += mCustomUpDownCutDist_KeyUp;
            this.mCustomUpDownCutDist.Enabled = false;
            #endregion

            #region MillCut

            mCustomUpDownMillCut = new CustomNumericUpDownControl();
            mCustomUpDownMillCut.Size = new Size(100, mCustomUpDownMillCut.Size.Height + 1);
            this.CustomTableLayoutPanel14.Controls.Add(this.mCustomUpDownMillCut, 0, 0);
            this.mCustomUpDownMillCut.Anchor = AnchorStyles.Left | AnchorStyles.Right;

            // Cut depth is a whole percentage from 0 to 100 in steps of 10, the same range as the
            // trackbar.
            this.mCustomUpDownMillCut.Minimum = 0;
            this.mCustomUpDownMillCut.Maximum = 100;
            this.mCustomUpDownMillCut.Increment = 10;
            this.mCustomUpDownMillCut.DecimalPlaces = 0;
            this.mCustomUpDownMillCut.ValMode = CustomNumericUpDownControl.ValidationMode.SPECIAL_RANGE;
            this.mCustomUpDownMillCut.ValueChangedEvent += mCustomUpDownMillCut_ValueChanged;
            this.mCustomUpDownMillCut.KeyUpEvent += mCustomUpDownMillCut_KeyUp;
            this.mCustomUpDownMillCut.Enabled = false;
            #endregion
        }

        #endregion Constructor

        #region Public

        /// <summary>
        /// Gets/Sets the size of support pin.
        /// </summary>
        public double SupportPinDiameter {
            get {
                return (double)mCustomUpDownSupportPinSize.Value;
            }
            set {
                //Reference to event so we don't trigger it
                this.mCustomUpDownSupportPinSize.ValueChangedEvent -= mCustomUpDownSupportPinSize_ValueChanged;
                this.mCustomUpDownSupportPinSize.Value = (decimal)value;
                // The handler is reattached right after, so only this write is silent and user
                // edits still enable Apply.
                this.mCustomUpDownSupportPinSize.ValueChangedEvent += this.mCustomUpDownSupportPinSize_ValueChanged;
            }
        }

        /// <summary>
        /// Gets/Sets the angle of support pin.
        /// </summary>
        public double SupportPinAngle {
            get {
                return (double)mCustomUpDownAngle.Value;
            }
            set {
                //Reference to event so we don't trigger it
                this.mCustomUpDownAngle.ValueChangedEvent -= mCustomUpDownAngle_ValueChanged;
                this.mCustomUpDownAngle.Value = (decimal)value;
                this.mCustomUpDownAngle.ValueChangedEvent += this.mCustomUpDownAngle_ValueChanged;
            }
        }

        /// <summary>
        /// Gets/Sets the millcut depth of support pin.
        /// </summary>
        public double SupportPinMillingCut {
            get {
                return (double)mCustomUpDownMillCut.Value;
            }
            set {
                //Reference to event so we don't trigger it
                this.mCustomUpDownMillCut.ValueChangedEvent -= mCustomUpDownMillCut_ValueChanged;
                // The NUD is written first and the trackbar then copies it as an int, so both show
                // the same percentage.
                this.mCustomUpDownMillCut.Value = (decimal)value;
                // The flag makes mTrackBarCutDepth_ValueChanged return at once, so the trackbar
                // move does not write back into the NUD.
                this.trackBarValueChanging = true;
                this.mTrackBarCutDepth.TrackBar.Value = (int)this.mCustomUpDownMillCut.Value;
                this.trackBarValueChanging = false;
                this.mCustomUpDownMillCut.ValueChangedEvent += this.mCustomUpDownMillCut_ValueChanged;
            }
        }

        /// <summary>
        /// Gets/Sets the safety distance of support pin.
        /// </summary>
        public double SupportPinCutDist {
            get {
                return (double)mCustomUpDownCutDist.Value;
            }
            set {
                //Reference to event so we don't trigger it
                this.mCustomUpDownCutDist.ValueChangedEvent -= mCustomUpDownCutDist_ValueChanged;
                this.mCustomUpDownCutDist.Value = (decimal)value;
                this.mCustomUpDownCutDist.ValueChangedEvent += mCustomUpDownCutDist_ValueChanged;
            }
        }
        #endregion Public

        #region Base Functions

        /// <summary>
        /// Called when deriving instance has been added.
        /// </summary>
        /// <param name="dockPanel">dockPanel to add this panel to</param>
        /// <param name="modelView">modelView associated with this panel</param>
        /// <param name="selection">reference to selection associated with instance</param>
        /// <param name="saveRestoreView">Determines if the camera of the view will be restored after closing an operation.</param>
        public override bool InitializePartControl(DockPanel dockPanel, ModelView3D modelView, Sylenix.Dental.ObjectSelection selection, bool saveRestoreView) {
            // Base setup must succeed first; if it returns false, so does this method, without
            // reading the selection or starting a command.
            if (base.InitializePartControl(dockPanel, modelView, selection, saveRestoreView)) {
                mModelView = modelView;
                mModelScene = mModelView.Handler.Scene;
                mSelection = selection;

                // Both a selection and a scene are required; with either missing the method
                // returns false and no command is created.
                if (this.mSelection != null && this.mModelScene != null) {
                    //Get initial selection values
                    SetSelectionValues();

                    // Create/Start the command to edit / configure the connectors
                    this.mCommand = new EditConnectors();

                    // Running commands are ended before EditConnectors is executed through the
                    // same handler.
                    if (CommandHandler.GetInstance() != null) {
                        CommandHandler.GetInstance().EndAllCommands();
                        CommandHandler.GetInstance().CommandExe(this.mCommand);
                    }
                    //So we update the values when clicking on other operation buttons
                    mSelection.Changed += new ChangedHandler(mSelection_Changed);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the basis height of the panel containing default button.
        /// </summary>
        protected override int BasisHeight {
            get {
                // Row 4 of the main grid holds the milling cut group box; its height becomes the
                // group box frame height plus the absolute rows of the inner grid, so the box fits
                // its contents.
                CustomTableLayoutPanelContents.RowStyles[4] = new RowStyle(SizeType.Absolute, ControlUtil.GetGroupBoxHeight(this.groupBoxMillingCut) + ControlUtil.GetTableAbsoluteHeight(this.CustomTableLayoutPanel8));
                // The result is the base height plus the summed absolute rows of the main grid,
                // rounded to whole pixels.
                return base.BasisHeight + (int)Math.Round(ControlUtil.GetTableAbsoluteHeight(this.CustomTableLayoutPanelContents));
            }
        }

        /// <summary>
        /// Sets current selection values in NUDs.
        /// </summary>
        private void SetSelectionValues() {

            // Only objects whose exact type is Connector are read; other selected objects,
            // subclasses included, are skipped.
            object[] objs = mSelection.GetObjects();
            bool firstVal = true;

            foreach (object obj in objs) {
                if (obj.GetType() == typeof(Sylenix.Dental.Connector)) {
                    Sylenix.Dental.Connector pin = obj as Sylenix.Dental.Connector;

                    // The first connector's values are shown in bold as the shared values.
                    if (firstVal) {
                        Font fontBold = ObjectCache.GetFont(this.Font.FontFamily.Name, this.Font.Size, FontStyle.Bold, this.Font.Unit, this.Font.GdiCharSet);

                        this.SupportPinAngle = pin.Angle;
                        this.mCustomUpDownAngle.Font = fontBold;

                        this.SupportPinDiameter = pin.Diameter;
                        this.mCustomUpDownSupportPinSize.Font = fontBold;

                        this.SupportPinMillingCut = pin.MillingCutPercentage;
                        this.mCustomUpDownMillCut.Font = fontBold;

                        this.SupportPinCutDist = pin.MillingCutObjectDist;
                        this.mCustomUpDownCutDist.Font = fontBold;

                        firstVal = false;

                    } else {
                        // Each later connector is compared field by field with what is shown, and
                        // a mismatch replaces the shown value with the control's minimum in
                        // italics. Example: angles 10, 10, 15 show 10 in bold after the first two,
                        // then 0 in italics after the third.
                        Font fontItalic = ObjectCache.GetFont(this.Font.FontFamily.Name, this.Font.Size, FontStyle.Italic, this.Font.Unit, this.Font.GdiCharSet);

                        // Once a field shows its minimum, later connectors are compared with that
                        // minimum, so one whose value equals the minimum leaves the italic minimum
                        // in place.
                        if (pin.Angle != this.SupportPinAngle) {
                            this.SupportPinAngle = (double)this.mCustomUpDownAngle.Minimum;
                            this.mCustomUpDownAngle.Font = fontItalic;
                        }
                        if (pin.Diameter != this.SupportPinDiameter) {
                            this.SupportPinDiameter = (double)this.mCustomUpDownSupportPinSize.Minimum;
                            this.mCustomUpDownSupportPinSize.Font = fontItalic;
                        }

                        if (pin.MillingCutPercentage != this.SupportPinMillingCut) {
                            // Going through the property also moves the trackbar to the minimum.
                            this.SupportPinMillingCut = (double)this.mCustomUpDownMillCut.Minimum;
                            this.mCustomUpDownMillCut.Font = fontItalic;
                        }

                        if (pin.MillingCutObjectDist != this.SupportPinCutDist) {
                            this.SupportPinCutDist = (double)this.mCustomUpDownCutDist.Minimum;
                            this.mCustomUpDownCutDist.Font = fontItalic;
                        }
                    }
                }
            }
            // The shown values, shared or minimum, become the reference for the KeyUp handlers;
            // with no connector in the selection the previous values stay shown and are recorded
            // again.
            mAngleInitVal = SupportPinAngle;
            mSizeInitVal = SupportPinDiameter;
            mExactInitVal = SupportPinMillingCut;
            mCutSafetyDistInitVal = SupportPinCutDist;
        }

        /// <summary>
        /// Calls inherited CloseDown and stops any commands & events.
        /// </summary>
        public override void CloseDown() {
            // The command is handed back only if one was created, which happens only after a
            // successful InitializePartControl.
            if (this.mCommand != null && CommandHandler.GetInstance() != null) {
                CommandHandler.GetInstance().CommandEnded(this.mCommand);
            }
         
            if (this.mSelection != null) {
                // A new delegate for the same method and target compares equal to the one added in
                // InitializePartControl, so this removes that subscription.
                this.mSelection.Changed -= new ChangedHandler(this.mSelection_Changed);
            }

            // The base CloseDown runs last, after the command and the selection event are
            // released.
            base.CloseDown();
        }

        /// <summary>
        /// Called when button cancel is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void buttonClose_Click(object sender, EventArgs e) {
            base.buttonClose_Click(sender, e);
        }
        #endregion Base Functions

        #region Handler

        /// <summary>
        /// Called when support pin angle is changed.
        /// </summary>
        private void mCustomUpDownAngle_ValueChanged() {
            //Set enabled to "True" only if value has changed
            if (!buttonAccept.Enabled) {
                // Writes made through the properties never reach this handler because the setters
                // detach it, so only user changes enable Apply.
                this.buttonAccept.Enabled = true;
            }
        }

        /// <summary>
        /// Called when support pin size is changed.
        /// </summary>
        private void mCustomUpDownSupportPinSize_ValueChanged() {
            //Set enabled to "True" only if value has changed
            if (!buttonAccept.Enabled) {
                this.buttonAccept.Enabled = true;
            }
        }

        /// <summary>
        /// Called when distance to prep is changed.
        /// </summary>
        private void mCustomUpDownDistToPrep_ValueChanged() {
            //Set enabled to "True" only if value has changed
            if (!buttonAccept.Enabled) {
                this.buttonAccept.Enabled = true;
            }
        }

        /// <summary>
        /// Called when milling cut percentage is changed.
        /// </summary>
        private void mCustomUpDownMillCut_ValueChanged() {
            // When the change came from the trackbar the flag is set and the trackbar already
            // holds the value, so only Apply is updated.
            if (!trackBarValueChanging) {
                //Reference to event so we don't trigger it
                this.mCustomUpDownMillCut.ValueChangedEvent -= mCustomUpDownMillCut_ValueChanged;
                // Writing the trackbar raises mTrackBarCutDepth_ValueChanged, which writes the
                // same value back into this NUD; because this handler is detached meanwhile, that
                // write does not come back here.
                this.mTrackBarCutDepth.TrackBar.Value = (int)this.mCustomUpDownMillCut.Value;
                this.mCustomUpDownMillCut.ValueChangedEvent += this.mCustomUpDownMillCut_ValueChanged;
            }
            //Set enabled to "True" only if value has changed
            if (!buttonAccept.Enabled) {
                this.buttonAccept.Enabled = true;
            }
        }

        /// <summary>
        /// Called when milling cut safety distance is changed.
        /// </summary>
        private void mCustomUpDownCutDist_ValueChanged() {
            //Set enabled to "True" only if value has changed
            if (!buttonAccept.Enabled) {
                this.buttonAccept.Enabled = true;
            }
        }

        /// <summary>
        /// Called when milling cut trackbar is changed.
        /// </summary>
        private void mTrackBarCutDepth_ValueChanged(object sender, System.EventArgs e) {
            // A set flag means the move came from SupportPinMillingCut or from this handler
            // itself, so it is ignored.
            if (trackBarValueChanging)
                return;
            trackBarValueChanging = true;
            // The clamps keep the NUD within 0 to 100; since the trackbar is already limited to
            // that range they only act at the ends, and a middle value such as 35 is copied as 35.
            if (mTrackBarCutDepth.TrackBar.Value <= 0) {
                mCustomUpDownMillCut.Value = 0;
            } else if (mTrackBarCutDepth.TrackBar.Value >= 100) {
                mCustomUpDownMillCut.Value = 100;
            } else {
                mCustomUpDownMillCut.Value = mTrackBarCutDepth.TrackBar.Value;
            }
            //Set enabled to "True" only if value has changed
            if (!buttonAccept.Enabled) {
                this.buttonAccept.Enabled = true;
            }
            // The flag is cleared only after the NUD write, so a ValueChangedEvent raised by that
            // write finds it set and does not push the value back to the trackbar.
            trackBarValueChanging = false;

        }

        #endregion Handler

        /// <summary>
        /// Called when applying changes to selected connector.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void buttonAccept_Click(object sender, EventArgs e) {
            // Only fields whose checkbox is ticked are written to the command; values in unticked
            // rows are not passed on.
            if (checkBoxEditParamAngle.Checked)
                mCommand.Angle = this.SupportPinAngle;

            if (checkBoxEditParamSize.Checked)
                mCommand.Diameter = (double)this.SupportPinDiameter;

            if (checkBoxEditParamMillingCutApply.Checked)
                mCommand.MillingCutPercentage = this.SupportPinMillingCut;

            if (checkBoxEditParamMillingCutSafetyDist.Checked)
                mCommand.MillingCutObjectDist = (double)this.SupportPinCutDist;

            // ApplyChanges runs once, after all chosen fields are set.
            mCommand.ApplyChanges();

            //Update values after apply has been clicked
            SetSelectionValues();

            // Apply stays off until the next value change; the refresh above wrote through the
            // properties, so it raised no change event that would turn it back on.
            buttonAccept.Enabled = false;
        }

        #region Value Checkbox's Handler


        /// <summary>
        /// Called when angle-checkbox is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxEditParamAngle_CheckedChanged(object sender, System.EventArgs e) {
            // Ticking enables the matching input and turns Reset on; unticking disables the input
            // and leaves Reset and Apply as they are.
            if (checkBoxEditParamAngle.Checked) {
                this.mCustomUpDownAngle.Enabled = true;
                if (!buttonReset.Enabled) {
                    buttonReset.Enabled = true;
                }
            }
            else
                this.mCustomUpDownAngle.Enabled = false;

        }
        /// <summary>
        /// Called when size-checkbox is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxEditParamSize_CheckedChanged(object sender, System.EventArgs e) {
            if (checkBoxEditParamSize.Checked) {
                this.mCustomUpDownSupportPinSize.Enabled = true;
                if (!buttonReset.Enabled) {
                    buttonReset.Enabled = true;
                }
            }
            else
                this.mCustomUpDownSupportPinSize.Enabled = false;
        }

        /// <summary>
        /// Row 3 holding this checkbox is hidden by the constructor, and the designer creates it
        /// disabled.
        /// </summary>
        private void checkBoxEditParamDistToPrep_CheckedChanged(object sender, EventArgs e) {
            if (checkBoxEditParamDistToPrep.Checked) {
                this.mCustomUpDownDistToPrep.Enabled = true;
                if (!buttonReset.Enabled) {
                    buttonReset.Enabled = true;
                }
            } else
                this.mCustomUpDownDistToPrep.Enabled = false;
        }

        /// <summary>
        /// Called when milling cut-checkbox is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxEditParamMillingCutApply_CheckedChanged(object sender, System.EventArgs e) {
            // The cut depth checkbox switches both the trackbar and the percentage NUD, which edit
            // the same value.
            if (checkBoxEditParamMillingCutApply.Checked) {
                this.mTrackBarCutDepth.Enabled = true;
                this.mCustomUpDownMillCut.Enabled = true;
                if (!buttonReset.Enabled) {
                    buttonReset.Enabled = true;
                }
            }
            else {
                this.mTrackBarCutDepth.Enabled = false;
                this.mCustomUpDownMillCut.Enabled = false;
            }
        }

        /// <summary>
        /// Called when exact correct fit-checkbox is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxEditParamMillingCutExact_CheckedChanged(object sender, System.EventArgs e) {
        }

        /// <summary>
        /// Called when milling cut safety distance-checkbox is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxEditParamMillingCutSafetyDist_CheckedChanged(object sender, System.EventArgs e) {
            if (checkBoxEditParamMillingCutSafetyDist.Checked) {
                this.mCustomUpDownCutDist.Enabled = true;
                if (!buttonReset.Enabled) {
                    buttonReset.Enabled = true;
                }
            }
            else
                this.mCustomUpDownCutDist.Enabled = false;
        }
        #endregion Value Checkbox's Handler

        #region Value NUD Control's Handler

        /// <summary>
        /// Called when holding a key and modifying angle value.
        /// </summary>
        private void mCustomUpDownAngle_KeyUp() {
            // Apply is enabled only if the value differs from the one recorded by
            // SetSelectionValues; with mAngleInitVal at 10, typing 12 enables it and typing 10
            // does not.
            if (!buttonAccept.Enabled) {
                if (this.mAngleInitVal != this.SupportPinAngle) { 
                    buttonAccept.Enabled = true;
                }
            } 
        }
        /// <summary>
        /// Called when holding a key and modifying support pin size.
        /// </summary>
        private void mCustomUpDownSupportPinSize_KeyUp() {
            if (!buttonAccept.Enabled) {
                if (this.mSizeInitVal != this.SupportPinDiameter) {
                    buttonAccept.Enabled = true;
                }
            } 
        }
        /// <summary>
        /// Called when holding a key and modifying distance.
        /// </summary>
        private void mCustomUpDownDistToPrep_KeyUp() {
            
        }
        /// <summary>
        /// Called when holding a key and modifying millcut percentage.
        /// </summary>
        private void mCustomUpDownMillCut_KeyUp() {
            if (!buttonAccept.Enabled) {
                // mExactInitVal holds the cut depth percentage recorded by SetSelectionValues.
                if (this.mExactInitVal != this.SupportPinMillingCut) {
                    buttonAccept.Enabled = true;
                }
            } 
        }

        /// <summary>
        /// Called when holding a key and modifying millcut distance.
        /// </summary>
        private void mCustomUpDownCutDist_KeyUp() {
            if (!buttonAccept.Enabled) {
                if (this.mCutSafetyDistInitVal != this.SupportPinCutDist) {
                    buttonAccept.Enabled = true;
                }
            } 
        }
        #endregion Value NUD's Handler

        /// <summary>
        /// Called when selection changes.
        /// </summary>
        /// <param name="obj"></param>
        private void mSelection_Changed(object obj) {
            //Get new selection values
            SetSelectionValues();
        }
        #region Disposal code and Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Designer components are disposed only when disposing is true; the base class gets
            // the call in both cases.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.CustomTableLayoutPanel7 = new valneVex.Components.CustomTableLayoutPanel();
            this.label12 = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelContents = new valneVex.Components.CustomTableLayoutPanel();
            this.checkBoxEditParamDistToPrep = new System.Windows.Forms.CheckBox();
            this.checkBoxEditParamSize = new System.Windows.Forms.CheckBox();
            this.checkBoxEditParamAngle = new System.Windows.Forms.CheckBox();
            this.CustomTableLayoutPanel6 = new valneVex.Components.CustomTableLayoutPanel();
            this.label11 = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanel5 = new valneVex.Components.CustomTableLayoutPanel();
            this.label10 = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanel4 = new valneVex.Components.CustomTableLayoutPanel();
            this.label9 = new System.Windows.Forms.Label();
            this.labelAngle = new System.Windows.Forms.Label();
            this.labelSize = new System.Windows.Forms.Label();
            this.labelDistToPrep = new System.Windows.Forms.Label();
            this.groupBoxMillingCut = new System.Windows.Forms.GroupBox();
            this.CustomTableLayoutPanel8 = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanel10 = new valneVex.Components.CustomTableLayoutPanel();
            this.label18 = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanel14 = new valneVex.Components.CustomTableLayoutPanel();
            this.label21 = new System.Windows.Forms.Label();
            this.labelMillingCutApply = new System.Windows.Forms.Label();
            this.labelMillingCutSafetyDist = new System.Windows.Forms.Label();
            this.checkBoxEditParamMillingCutApply = new System.Windows.Forms.CheckBox();
            this.checkBoxEditParamMillingCutExact = new System.Windows.Forms.CheckBox();
            this.checkBoxEditParamMillingCutSafetyDist = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.labelSeparatorLine = new System.Windows.Forms.Label();
            this.panelDerivedEditable.SuspendLayout();
            this.CustomTableLayoutPanel7.SuspendLayout();
            this.CustomTableLayoutPanelContents.SuspendLayout();
            this.CustomTableLayoutPanel6.SuspendLayout();
            this.CustomTableLayoutPanel5.SuspendLayout();
            this.CustomTableLayoutPanel4.SuspendLayout();
            this.groupBoxMillingCut.SuspendLayout();
            this.CustomTableLayoutPanel8.SuspendLayout();
            this.CustomTableLayoutPanel10.SuspendLayout();
            this.CustomTableLayoutPanel14.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDerivedEditable
            // 
            this.panelDerivedEditable.Controls.Add(this.CustomTableLayoutPanelContents);
            this.panelDerivedEditable.Size = new System.Drawing.Size(370, 361);
            // 
            // CustomTableLayoutPanel7
            // 
            this.CustomTableLayoutPanel7.ColumnCount = 3;
            this.CustomTableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.CustomTableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.CustomTableLayoutPanel7.Controls.Add(this.label12, 2, 0);
            this.CustomTableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanel7.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanel7.Name = "CustomTableLayoutPanel7";
            this.CustomTableLayoutPanel7.RowCount = 1;
            this.CustomTableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.CustomTableLayoutPanel7.TabIndex = 0;
            // 
            // label12
            // 
            this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label12.AutoSize = true;
            this.label12.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label12.Name = "label12";
            this.label12.TabIndex = 0;
            this.label12.Text = "%";
            // 
            // CustomTableLayoutPanelContents
            // 
            this.CustomTableLayoutPanelContents.ColumnCount = 3;
            this.CustomTableLayoutPanelContents.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, (int)(Globals.OperationPanelUnitColumnWidth*1.8f)));
            this.CustomTableLayoutPanelContents.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, Globals.OperationPanelLabelColumnWidth));
            this.CustomTableLayoutPanelContents.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContents.Controls.Add(this.checkBoxEditParamDistToPrep, 0, 3);
            this.CustomTableLayoutPanelContents.Controls.Add(this.checkBoxEditParamSize, 0, 2);
            this.CustomTableLayoutPanelContents.Controls.Add(this.checkBoxEditParamAngle, 0, 1);
            this.CustomTableLayoutPanelContents.Controls.Add(this.CustomTableLayoutPanel6, 2, 3);
            this.CustomTableLayoutPanelContents.Controls.Add(this.CustomTableLayoutPanel5, 2, 2);
            this.CustomTableLayoutPanelContents.Controls.Add(this.CustomTableLayoutPanel4, 2, 1);
            this.CustomTableLayoutPanelContents.Controls.Add(this.labelAngle, 1, 1);
            this.CustomTableLayoutPanelContents.Controls.Add(this.labelSize, 1, 2);
            this.CustomTableLayoutPanelContents.Controls.Add(this.labelDistToPrep, 1, 3);
            this.CustomTableLayoutPanelContents.Controls.Add(this.groupBoxMillingCut, 0, 4);
            this.CustomTableLayoutPanelContents.Controls.Add(this.label1, 0, 0);
            this.CustomTableLayoutPanelContents.Controls.Add(this.label2, 1, 0);
            this.CustomTableLayoutPanelContents.Controls.Add(this.label8, 2, 0);
            this.CustomTableLayoutPanelContents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContents.Name = "CustomTableLayoutPanelContents";
            this.CustomTableLayoutPanelContents.RowCount = 6;
            this.CustomTableLayoutPanelContents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelContents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelContents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelContents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.CustomTableLayoutPanelContents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 165F));
            this.CustomTableLayoutPanelContents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.CustomTableLayoutPanelContents.TabIndex = 1;
            // 
            // checkBoxEditParamDistToPrep
            // 
            this.checkBoxEditParamDistToPrep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxEditParamDistToPrep.AutoSize = true;
            this.checkBoxEditParamDistToPrep.CheckAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.checkBoxEditParamDistToPrep.Enabled = false;
            this.checkBoxEditParamDistToPrep.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
            this.checkBoxEditParamDistToPrep.Name = "checkBoxEditParamDistToPrep";
            this.checkBoxEditParamDistToPrep.TabIndex = 25;
            this.checkBoxEditParamDistToPrep.UseVisualStyleBackColor = true;
            this.checkBoxEditParamDistToPrep.CheckedChanged += new System.EventHandler(this.checkBoxEditParamDistToPrep_CheckedChanged);
            // 
            // checkBoxEditParamSize
            // 
            this.checkBoxEditParamSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxEditParamSize.AutoSize = true;
            this.checkBoxEditParamSize.CheckAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.checkBoxEditParamSize.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
            this.checkBoxEditParamSize.Name = "checkBoxEditParamSize";
            this.checkBoxEditParamSize.TabIndex = 24;
            this.checkBoxEditParamSize.UseVisualStyleBackColor = true;
            this.checkBoxEditParamSize.CheckedChanged += new System.EventHandler(this.checkBoxEditParamSize_CheckedChanged);
            // 
            // checkBoxEditParamAngle
            // 
            this.checkBoxEditParamAngle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxEditParamAngle.AutoSize = true;
            this.checkBoxEditParamAngle.CheckAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.checkBoxEditParamAngle.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
            this.checkBoxEditParamAngle.Name = "checkBoxEditParamAngle";
            this.checkBoxEditParamAngle.TabIndex = 23;
            this.checkBoxEditParamAngle.UseVisualStyleBackColor = true;
            this.checkBoxEditParamAngle.CheckedChanged += new System.EventHandler(this.checkBoxEditParamAngle_CheckedChanged);
            // 
            // CustomTableLayoutPanel6
            // 
            this.CustomTableLayoutPanel6.ColumnCount = 2;
            this.CustomTableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, Globals.OperationPanelUnitColumnWidth));
            this.CustomTableLayoutPanel6.Controls.Add(this.label11, 1, 0);
            this.CustomTableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanel6.Location = new System.Drawing.Point(196, 105);
            this.CustomTableLayoutPanel6.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanel6.Name = "CustomTableLayoutPanel6";
            this.CustomTableLayoutPanel6.RowCount = 1;
            this.CustomTableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel6.Size = new System.Drawing.Size(174, 45);
            this.CustomTableLayoutPanel6.TabIndex = 11;
            // 
            // label11
            // 
            this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label11.AutoSize = true;
            this.label11.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label11.Margin = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this.label11.Name = "label11";
            this.label11.TabIndex = 0;
            this.label11.Tag = "Math_Millimeter_Short";
            this.label11.Text = "mm";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanel5
            // 
            this.CustomTableLayoutPanel5.ColumnCount = 2;
            this.CustomTableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, Globals.OperationPanelUnitColumnWidth));
            this.CustomTableLayoutPanel5.Controls.Add(this.label10, 1, 0);
            this.CustomTableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanel5.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanel5.Name = "CustomTableLayoutPanel5";
            this.CustomTableLayoutPanel5.RowCount = 1;
            this.CustomTableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel5.TabIndex = 10;
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label10.AutoSize = true;
            this.label10.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label10.Margin = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this.label10.Name = "label10";
            this.label10.TabIndex = 0;
            this.label10.Tag = "Math_Millimeter_Short";
            this.label10.Text = "mm";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanel4
            // 
            this.CustomTableLayoutPanel4.ColumnCount = 2;
            this.CustomTableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, Globals.OperationPanelUnitColumnWidth));
            this.CustomTableLayoutPanel4.Controls.Add(this.label9, 1, 0);
            this.CustomTableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanel4.Name = "CustomTableLayoutPanel4";
            this.CustomTableLayoutPanel4.RowCount = 1;
            this.CustomTableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel4.TabIndex = 9;
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label9.AutoSize = true;
            this.label9.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label9.Margin = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this.label9.Name = "label9";
            this.label9.TabIndex = 0;
            this.label9.Tag = "Math_Degrees_Short";
            this.label9.Text = "deg";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelAngle
            // 
            this.labelAngle.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelAngle.AutoSize = true;
            this.labelAngle.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelAngle.Name = "labelAngle";
            this.labelAngle.TabIndex = 4;
            this.labelAngle.Tag = "Math_Angle";
            this.labelAngle.Text = "Angle:";
            // 
            // labelSize
            // 
            this.labelSize.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelSize.AutoSize = true;
            this.labelSize.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelSize.Name = "labelSize";
            this.labelSize.TabIndex = 5;
            this.labelSize.Tag = "Math_Diameter";
            this.labelSize.Text = "Diameter";
            // 
            // labelDistToPrep
            // 
            this.labelDistToPrep.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelDistToPrep.AutoSize = true;
            this.labelDistToPrep.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelDistToPrep.Name = "labelDistToPrep";
            this.labelDistToPrep.TabIndex = 6;
            this.labelDistToPrep.Tag = "Form_Operation_SetConnectors_SupportPin_DistToPrep";
            this.labelDistToPrep.Text = "Dist to prep:";
            // 
            // groupBoxMillingCut
            // 
            this.CustomTableLayoutPanelContents.SetColumnSpan(this.groupBoxMillingCut, 3);
            this.groupBoxMillingCut.Controls.Add(this.CustomTableLayoutPanel8);
            this.groupBoxMillingCut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxMillingCut.Margin = new System.Windows.Forms.Padding(0);
            this.groupBoxMillingCut.Name = "groupBoxMillingCut";
            this.groupBoxMillingCut.TabIndex = 21;
            this.groupBoxMillingCut.TabStop = false;
            this.groupBoxMillingCut.Tag = "Form_Operation_SetConnectors_SupportPin_MillingCut";
            this.groupBoxMillingCut.Text = "Milling cut";
            // 
            // CustomTableLayoutPanel8
            // 
            this.CustomTableLayoutPanel8.ColumnCount = 3;
            this.CustomTableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, (int)(Globals.OperationPanelUnitColumnWidth*1.5f) - ControlUtil.GetGroupBoxWidth(this.groupBoxMillingCut) / 4));
            this.CustomTableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, Globals.OperationPanelLabelColumnWidth));
            this.CustomTableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel8.Controls.Add(this.checkBoxEditParamMillingCutApply, 0, 0);
            this.CustomTableLayoutPanel8.Controls.Add(this.labelMillingCutApply, 1, 0);
            this.CustomTableLayoutPanel8.Controls.Add(this.checkBoxEditParamMillingCutExact, 0, 1);
            this.CustomTableLayoutPanel8.Controls.Add(this.CustomTableLayoutPanel14, 2, 1);
            this.CustomTableLayoutPanel8.Controls.Add(this.labelSeparatorLine, 1, 2);
            this.CustomTableLayoutPanel8.Controls.Add(this.checkBoxEditParamMillingCutSafetyDist, 0, 3);
            this.CustomTableLayoutPanel8.Controls.Add(this.labelMillingCutSafetyDist, 1, 3);
            this.CustomTableLayoutPanel8.Controls.Add(this.CustomTableLayoutPanel10, 2, 3);
            this.CustomTableLayoutPanel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanel8.Name = "CustomTableLayoutPanel8";
            this.CustomTableLayoutPanel8.RowCount = 5;
            this.CustomTableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.CustomTableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.CustomTableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel8.TabIndex = 0;
            // 
            // labelSeparatorLine
            // 
            this.CustomTableLayoutPanel8.SetColumnSpan(this.labelSeparatorLine, 2);
            ControlUtil.SetLabelToSeparatorLine(ref this.labelSeparatorLine, Orientation.Horizontal);
            // 
            // CustomTableLayoutPanel10
            // 
            this.CustomTableLayoutPanel10.ColumnCount = 2;
            this.CustomTableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, Globals.OperationPanelUnitColumnWidth - ControlUtil.GetGroupBoxWidth(this.groupBoxMillingCut) / 4));
            this.CustomTableLayoutPanel10.Controls.Add(this.label18, 1, 0);
            this.CustomTableLayoutPanel10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanel10.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanel10.Name = "CustomTableLayoutPanel10";
            this.CustomTableLayoutPanel10.RowCount = 1;
            this.CustomTableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel10.TabIndex = 19;
            // 
            // label18
            // 
            this.label18.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label18.AutoSize = true;
            this.label18.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label18.Name = "label18";
            this.label18.TabIndex = 0;
            this.label18.Tag = "Math_Millimeter_Short";
            this.label18.Text = "mm";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanel14
            // 
            this.CustomTableLayoutPanel14.ColumnCount = 2;
            this.CustomTableLayoutPanel14.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel14.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, Globals.OperationPanelUnitColumnWidth - ControlUtil.GetGroupBoxWidth(this.groupBoxMillingCut) / 4));
            this.CustomTableLayoutPanel14.Controls.Add(this.label21, 1, 0);
            this.CustomTableLayoutPanel14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanel14.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanel14.Name = "CustomTableLayoutPanel14";
            this.CustomTableLayoutPanel14.RowCount = 1;
            this.CustomTableLayoutPanel14.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel14.TabIndex = 14;
            // 
            // label21
            // 
            this.label21.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label21.AutoSize = true;
            this.label21.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label21.Name = "label21";
            this.label21.TabIndex = 0;
            this.label21.Tag = "Math_Percentage_Sign";
            this.label21.Text = "%";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelMillingCutApply
            // 
            this.labelMillingCutApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelMillingCutApply.AutoSize = true;
            this.labelMillingCutApply.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelMillingCutApply.Name = "labelMillingCutApply";
            this.labelMillingCutApply.TabIndex = 8;
            this.labelMillingCutApply.Tag = "Form_Operation_SetConnectors_SupportPin_MillingCutDepth";
            this.labelMillingCutApply.Text = "Cut Depth";
            this.labelMillingCutApply.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelMillingCutSafetyDist
            // 
            this.labelMillingCutSafetyDist.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelMillingCutSafetyDist.AutoSize = true;
            this.labelMillingCutSafetyDist.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelMillingCutSafetyDist.Name = "labelMillingCutSafetyDist";
            this.labelMillingCutSafetyDist.TabIndex = 17;
            this.labelMillingCutSafetyDist.Tag = "Form_Operation_SetConnectors_SupportPin_MillingCutSafe";
            this.labelMillingCutSafetyDist.Text = "Cut safety distance:";
            // 
            // checkBoxEditParamMillingCutApply
            // 
            this.checkBoxEditParamMillingCutApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxEditParamMillingCutApply.AutoSize = true;
            this.checkBoxEditParamMillingCutApply.CheckAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.checkBoxEditParamMillingCutApply.Name = "checkBoxEditParamMillingCutApply";
            this.checkBoxEditParamMillingCutApply.TabIndex = 20;
            this.checkBoxEditParamMillingCutApply.UseVisualStyleBackColor = true;
            this.checkBoxEditParamMillingCutApply.CheckedChanged += new System.EventHandler(this.checkBoxEditParamMillingCutApply_CheckedChanged);
            // 
            // checkBoxEditParamMillingCutExact
            // 
            this.checkBoxEditParamMillingCutExact.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxEditParamMillingCutExact.AutoSize = true;
            this.checkBoxEditParamMillingCutExact.CheckAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.checkBoxEditParamMillingCutExact.Enabled = false;
            this.checkBoxEditParamMillingCutExact.Name = "checkBoxEditParamMillingCutExact";
            this.checkBoxEditParamMillingCutExact.TabIndex = 21;
            this.checkBoxEditParamMillingCutExact.UseVisualStyleBackColor = true;
            this.checkBoxEditParamMillingCutExact.CheckedChanged += new System.EventHandler(this.checkBoxEditParamMillingCutExact_CheckedChanged);
            // 
            // checkBoxEditParamMillingCutSafetyDist
            // 
            this.checkBoxEditParamMillingCutSafetyDist.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxEditParamMillingCutSafetyDist.AutoSize = true;
            this.checkBoxEditParamMillingCutSafetyDist.CheckAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.checkBoxEditParamMillingCutSafetyDist.Enabled = false;
            this.checkBoxEditParamMillingCutSafetyDist.Name = "checkBoxEditParamMillingCutSafetyDist";
            this.checkBoxEditParamMillingCutSafetyDist.TabIndex = 22;
            this.checkBoxEditParamMillingCutSafetyDist.UseVisualStyleBackColor = true;
            this.checkBoxEditParamMillingCutSafetyDist.CheckedChanged += new System.EventHandler(this.checkBoxEditParamMillingCutSafetyDist_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, 0);
            this.label1.Name = "label1";
            this.label1.TabIndex = 26;
            this.label1.Tag = "General_Edit";
            this.label1.Text = "Edit";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, 0);
            this.label2.Name = "label2";
            this.label2.TabIndex = 27;
            this.label2.Tag = "General_Setting";
            this.label2.Text = "Setting";
            // 
            // label8
            // 
            this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label8.AutoSize = true;
            this.label8.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, 0);
            this.label8.Name = "label8";
            this.label8.TabIndex = 28;
            this.label8.Tag = "Form_Operation_EditConnectors_ValForSelect";
            this.label8.Text = "Value for selection";
            // 
            // OperationConnectorEditPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "OperationConnectorEditPanel";
            this.Tag = "Form_Operation_EditConnectors";
            this.panelDerivedEditable.ResumeLayout(false);
            this.CustomTableLayoutPanel7.ResumeLayout(false);
            this.CustomTableLayoutPanel7.PerformLayout();
            this.CustomTableLayoutPanelContents.ResumeLayout(false);
            this.CustomTableLayoutPanelContents.PerformLayout();
            this.CustomTableLayoutPanel6.ResumeLayout(false);
            this.CustomTableLayoutPanel6.PerformLayout();
            this.CustomTableLayoutPanel5.ResumeLayout(false);
            this.CustomTableLayoutPanel5.PerformLayout();
            this.CustomTableLayoutPanel4.ResumeLayout(false);
            this.CustomTableLayoutPanel4.PerformLayout();
            this.groupBoxMillingCut.ResumeLayout(false);
            this.CustomTableLayoutPanel8.ResumeLayout(false);
            this.CustomTableLayoutPanel8.PerformLayout();
            this.CustomTableLayoutPanel10.ResumeLayout(false);
            this.CustomTableLayoutPanel10.PerformLayout();
            this.CustomTableLayoutPanel14.ResumeLayout(false);
            this.CustomTableLayoutPanel14.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
