/*
 * Lets the user choose a preparation-line type and a creation mode for one part, runs the matching
 * command through the shared CommandHandler, and shows details of the single selected prep line.
 * The owner builds the panel, reads PanelHeight, calls OnPanelLoad and UpdateFromCachedContext,
 * and then switches IsActive; while the panel is active, EnableSuitablePrepLineCommand keeps an
 * automatic, manual or surface command running. Selection is shared with the parent panel.
 * SelectPrepLine and ClearSelection write to it behind the mSelectionChangedEvent guard,
 * Selection_Changed reads it back, and both paths end in UpdateFromSelectedPrepLine. That method
 * refreshes the checkbox, category, index label and angles, and starts the insertion-direction
 * command once a line is chosen. Many handlers return at once unless IsActive is true. Closing
 * ends all commands and stores the offset value in AppGlobals for the next construction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using valneVex.Commands;
using valneVex.Components;
using valneVex.Settings;
using valneVex.Settings.Panels;
using valneVex.AppLogic;

using Sylenix.Dental;
using Sylenix.Geo;

using qualaRen.Commands;
using landaRex;
using qualaRen.AppLogic;

namespace qualaRen.Operations
{
    /// <summary>
    /// Panel hosted by an OperationFeatureDetectionPanel; it keeps the part being edited
    /// (mSelectedPart), the currently chosen prep line (mPrep) and the curve saved before an offset
    /// (mSavedPrepCurve), and drives the command handler from its controls.
    /// </summary>
    public class OperationFeatureDetection_PrepLinePanel : Panel
    {
        // ---------------------------------------------------------- properties

        OperationFeatureDetectionPanel mPanelParent;

        /// <summary>
        /// Part whose prep lines are counted, navigated and passed to new commands; it is also what
        /// goes into the shared selection as a fallback whenever no prep line is selected.
        /// </summary>
        NestedPart mSelectedPart;
        /// <summary>
        /// Refreshed by SetPrepLineCount: null when the part has zero lines, otherwise the array
        /// from GetPrepLines; navigation and index lookup call GetPrepLines again instead of
        /// reading this array.
        /// </summary>
        PrepLine[] mPrepLines;

        /// <summary>
        /// Created lazily by whichever of InitializeControls or InitializeButtonImages runs first;
        /// Dispose removes all tips and disposes it.
        /// </summary>
        ToolTip mToolTip;

        /// <summary>
        /// Backing field of IsActive; UpdateFromCachedContext and cmdDrawOnSurface_CommandEnded
        /// write it directly, which skips the hook and unhook work done by the property setter.
        /// </summary>
        bool isActive;

        private System.ComponentModel.IContainer components;


        // ---------------------------------------------------------- methods

        public OperationFeatureDetection_PrepLinePanel(OperationFeatureDetectionPanel panelParent, NestedPart selectedPart)
        {
            // Both references are needed before InitializeComponent, because the selection
            // handlers and command starters dereference mPanelParent and pass mSelectedPart on.
            mPanelParent = panelParent;
            mSelectedPart = selectedPart;

            // set font of Panel to same font as in forms
            // subcontrols will inherit the Font from Panel automatically
            Font = SystemFonts.MessageBoxFont;

            // Runs after Font is set, so the controls it creates inherit the message-box font; it
            // also ends by calling InitializeControls to build the angle table.
            InitializeComponent();

            Globals.SetLabelFont(this);
            // Uses the property so the ValueChanged handler is detached while the start value of
            // 30 degrees is written, keeping construction from restarting any command.
            PrepLineDetectAngle = 30;

            // Restores the offset that Closing saved; the (decimal)(double) unboxing needs the
            // stored object to be a boxed double, and any other stored type throws
            // InvalidCastException.
            if (AppGlobals.Instance().GetValue("featureDetectPreplineModifyInnerOffset") != null) {
                customUpDownOffset.Value = (decimal)(double)AppGlobals.Instance().GetValue("featureDetectPreplineModifyInnerOffset");
            }

            // isActive is still false here, so this call stops at its guard; the enable states are
            // set for real once the panel becomes active and a selection update runs.
            SetOffsetEnable();

            // Fills the type combo for the part; with a null part the combo stays empty. The
            // SelectedItem writes inside raise SelectedIndexChanged, but that handler returns
            // while the panel is inactive.
            InitializePrepTypes(mSelectedPart);
        }

        /// <summary>
        /// Builds the small X/Y/Z angle readout and hands it to the insertion-direction panel;
        /// nothing is built when that panel is null, which leaves the angle fields null.
        /// </summary>
        void InitializeControls() {

            if (operationInsertionDirectionPanel != null) {

                this.CustomTableLayoutPanel_AngleInsertDirAxis = new CustomTableLayoutPanel();
                this.label_AngleInsertDirTitle = new System.Windows.Forms.Label();
                this.label_AngleInsertDirX = new System.Windows.Forms.Label();
                this.label_AngleInsertDirY = new System.Windows.Forms.Label();
                this.label_AngleInsertDirZ = new System.Windows.Forms.Label();
                this.value_AngleInsertDirX = new System.Windows.Forms.Label();
                this.value_AngleInsertDirY = new System.Windows.Forms.Label();
                this.value_AngleInsertDirZ = new System.Windows.Forms.Label();
                this.degree_AngleInsertDir = new System.Windows.Forms.Label();
                // 
                // CustomTableLayoutPanel_AngleInsertDirAxis
                // 
                this.CustomTableLayoutPanel_AngleInsertDirAxis.ColumnCount = 4;
                // Three fixed 45-pixel columns hold the X, Y and Z cells, and the fourth percent
                // column takes the remaining width for the title and the degree unit.
                this.CustomTableLayoutPanel_AngleInsertDirAxis.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Absolute, 45F));
                this.CustomTableLayoutPanel_AngleInsertDirAxis.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Absolute, 45F));
                this.CustomTableLayoutPanel_AngleInsertDirAxis.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Absolute, 45F));
                this.CustomTableLayoutPanel_AngleInsertDirAxis.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Percent, 100F));
                // Row 1 holds the axis captions and row 2 the value cells, directly below them,
                // with the title and "deg" labels in the last column of each row.
                this.CustomTableLayoutPanel_AngleInsertDirAxis.Controls.Add(this.label_AngleInsertDirX, 0, 1);
                this.CustomTableLayoutPanel_AngleInsertDirAxis.Controls.Add(this.label_AngleInsertDirY, 1, 1);
                this.CustomTableLayoutPanel_AngleInsertDirAxis.Controls.Add(this.label_AngleInsertDirZ, 2, 1);
                this.CustomTableLayoutPanel_AngleInsertDirAxis.Controls.Add(this.label_AngleInsertDirTitle, 3, 1);
                this.CustomTableLayoutPanel_AngleInsertDirAxis.Controls.Add(this.value_AngleInsertDirX, 0, 2);
                this.CustomTableLayoutPanel_AngleInsertDirAxis.Controls.Add(this.value_AngleInsertDirY, 1, 2);
                this.CustomTableLayoutPanel_AngleInsertDirAxis.Controls.Add(this.value_AngleInsertDirZ, 2, 2);
                this.CustomTableLayoutPanel_AngleInsertDirAxis.Controls.Add(this.degree_AngleInsertDir, 3, 2);
                this.CustomTableLayoutPanel_AngleInsertDirAxis.Dock = System.Windows.Forms.DockStyle.Fill;
                this.CustomTableLayoutPanel_AngleInsertDirAxis.Margin = new System.Windows.Forms.Padding(0);
                this.CustomTableLayoutPanel_AngleInsertDirAxis.Name = "CustomTableLayoutPanel_AngleInsertDirAxis";
                this.CustomTableLayoutPanel_AngleInsertDirAxis.RowCount = 4;
                // The two 50 percent rows at top and bottom share the leftover height equally,
                // which keeps the two fixed 28-pixel rows vertically centered in the host cell.
                this.CustomTableLayoutPanel_AngleInsertDirAxis.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Percent, 50F));
                this.CustomTableLayoutPanel_AngleInsertDirAxis.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 28F));
                this.CustomTableLayoutPanel_AngleInsertDirAxis.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 28F));
                this.CustomTableLayoutPanel_AngleInsertDirAxis.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Percent, 50F));
                //
                // label_AngleInsertDirTitle
                //
                this.label_AngleInsertDirTitle.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
                this.label_AngleInsertDirTitle.AutoSize = true;
                this.label_AngleInsertDirTitle.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                this.label_AngleInsertDirTitle.Name = "label_AngleInsertDirTitle";
                this.label_AngleInsertDirTitle.TabIndex = 24;
                this.label_AngleInsertDirTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.label_AngleInsertDirTitle.Tag = "Math_Angles";
                this.label_AngleInsertDirTitle.Text = "Angles";
                //
                // label_AngleInsertDirX
                //
                this.label_AngleInsertDirX.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
                this.label_AngleInsertDirX.AutoSize = true;
                this.label_AngleInsertDirX.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                this.label_AngleInsertDirX.Name = "label_AngleInsertDirX";
                this.label_AngleInsertDirX.TabIndex = 24;
                this.label_AngleInsertDirX.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                this.label_AngleInsertDirX.Tag = "Math_X";
                this.label_AngleInsertDirX.Text = "X";
                //
                // label_AngleInsertDirY
                //
                this.label_AngleInsertDirY.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
                this.label_AngleInsertDirY.AutoSize = true;
                this.label_AngleInsertDirY.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                this.label_AngleInsertDirY.Name = "label_AngleInsertDirY";
                this.label_AngleInsertDirY.TabIndex = 24;
                this.label_AngleInsertDirY.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                this.label_AngleInsertDirY.Tag = "Math_Y";
                this.label_AngleInsertDirY.Text = "Y";
                //
                // label_AngleInsertDirZ
                //
                this.label_AngleInsertDirZ.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
                this.label_AngleInsertDirZ.AutoSize = true;
                this.label_AngleInsertDirZ.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                this.label_AngleInsertDirZ.Name = "label_AngleInsertDirZ";
                this.label_AngleInsertDirZ.TabIndex = 24;
                this.label_AngleInsertDirZ.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                this.label_AngleInsertDirZ.Tag = "Math_Z";
                this.label_AngleInsertDirZ.Text = "Z";
                //
                // value_AngleInsertDirX
                //
                this.value_AngleInsertDirX.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
                // Value cells are bordered and not auto-sized, so they keep their width while
                // UpdateInsertDirAngleInfo switches their text between an empty string and a
                // formatted angle.
                this.value_AngleInsertDirX.Margin = new Padding(1);
                this.value_AngleInsertDirX.Name = "value_AngleInsertDirX";
                this.value_AngleInsertDirX.TextAlign = ContentAlignment.MiddleCenter;
                this.value_AngleInsertDirX.BorderStyle = BorderStyle.FixedSingle;
                //
                // value_AngleInsertDirY
                //
                this.value_AngleInsertDirY.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
                this.value_AngleInsertDirY.Margin = new Padding(1);
                this.value_AngleInsertDirY.Name = "value_AngleInsertDirY";
                this.value_AngleInsertDirY.TextAlign = ContentAlignment.MiddleCenter;
                this.value_AngleInsertDirY.BorderStyle = BorderStyle.FixedSingle;
                //
                // value_AngleInsertDirZ
                //
                this.value_AngleInsertDirZ.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
                this.value_AngleInsertDirZ.Margin = new Padding(1);
                this.value_AngleInsertDirZ.Name = "value_AngleInsertDirZ";
                this.value_AngleInsertDirZ.TextAlign = ContentAlignment.MiddleCenter;
                this.value_AngleInsertDirZ.BorderStyle = BorderStyle.FixedSingle;
                // 
                // degree_AngleInsertDir
                // 
                this.degree_AngleInsertDir.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
                this.degree_AngleInsertDir.AutoSize = true;
                this.degree_AngleInsertDir.Name = "degree_AngleInsertDir";
                this.degree_AngleInsertDir.TabIndex = 1;
                this.degree_AngleInsertDir.TextAlign = ContentAlignment.MiddleLeft;
                this.degree_AngleInsertDir.Tag = "Math_Degrees_Short";
                this.degree_AngleInsertDir.Text = "deg";

                // Same lazy creation as in InitializeButtonImages, so one tooltip object serves
                // both sets of controls whichever method runs first.
                if (mToolTip == null) {
                    mToolTip = ControlUtil.CreateCommonToolTip();
                }

                // Each caption and its value cell get the same translated tip; TranslateStringID
                // takes a string ID plus the English fallback text shown when no translation
                // applies.
                this.mToolTip.SetToolTip(this.label_AngleInsertDirX, MultiLanguageUtil.TranslateStringID("Math_AngleX", "Angle around x-axis"));
                this.mToolTip.SetToolTip(this.label_AngleInsertDirY, MultiLanguageUtil.TranslateStringID("Math_AngleY", "Angle around y-axis"));
                this.mToolTip.SetToolTip(this.label_AngleInsertDirZ, MultiLanguageUtil.TranslateStringID("Math_AngleZAbs", "Angle absolute to the z-axis"));
                this.mToolTip.SetToolTip(this.value_AngleInsertDirX, MultiLanguageUtil.TranslateStringID("Math_AngleX", "Angle around x-axis"));
                this.mToolTip.SetToolTip(this.value_AngleInsertDirY, MultiLanguageUtil.TranslateStringID("Math_AngleY", "Angle around y-axis"));
                this.mToolTip.SetToolTip(this.value_AngleInsertDirZ, MultiLanguageUtil.TranslateStringID("Math_AngleZAbs", "Angle absolute to the z-axis"));

                // The table is placed beside the direction buttons, and subscribing to
                // InsertDirUpdatedEvent makes every direction change in that panel refresh the
                // three angle values.
                operationInsertionDirectionPanel.AddLeftAlignFullDirectionButtonControl(CustomTableLayoutPanel_AngleInsertDirAxis);
                operationInsertionDirectionPanel.InsertDirUpdatedEvent += OperPanel_InsertDirUpdated;
            }
        }

        /// <summary>
        /// Created only by InitializeControls; UpdateInsertDirAngleInfo writes the three value
        /// labels and blanks them whenever no angle can be shown.
        /// </summary>
        private CustomTableLayoutPanel CustomTableLayoutPanel_AngleInsertDirAxis;
        private System.Windows.Forms.Label label_AngleInsertDirTitle;
        private System.Windows.Forms.Label label_AngleInsertDirX;
        private System.Windows.Forms.Label label_AngleInsertDirY;
        private System.Windows.Forms.Label label_AngleInsertDirZ;
        private System.Windows.Forms.Label value_AngleInsertDirX;
        private System.Windows.Forms.Label value_AngleInsertDirY;
        private System.Windows.Forms.Label value_AngleInsertDirZ;
        private System.Windows.Forms.Label degree_AngleInsertDir;

        /// <summary>
        /// Hooks the control handlers, records the active state and recounts the part's lines; with
        /// active true it immediately starts the creation command that fits the chosen type and
        /// mode.
        /// </summary>
        public void UpdateFromCachedContext(bool active)
        {
            if (comboBoxPrepLineTypes != null) {
                comboBoxPrepLineTypes.SelectedIndexChanged += new System.EventHandler(mPrepLineType_SelectedIndexChanged);
            }

            if (pictureBoxPrepLineImage != null) {
                pictureBoxPrepLineImage.Click += new System.EventHandler(buttonPrepLineImage_Click);
            }

            if (radioButtonAutomaticMode != null) {
                radioButtonAutomaticMode.CheckedChanged += new System.EventHandler(radioButtonAutomaticMode_CheckedChanged);
            }

            if (buttonDrawOnSurface != null) {
                buttonDrawOnSurface.Click += new System.EventHandler(buttonDrawOnSurface_Click);
            }


            if (customUpDownAngle != null) {
                customUpDownAngle.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(mCustomUpDownAngle_ValueChanged);
            }

            if (buttonPrepLinePrev != null) {
                buttonPrepLinePrev.Click += new System.EventHandler(buttonPrepLinePrev_Click);
            }
            if (buttonPrepLineNext != null) {
                buttonPrepLineNext.Click += new System.EventHandler(buttonPrepLineNext_Click);
            }

            if (buttonOffset != null) {
                buttonOffset.Click += new System.EventHandler(buttonOffset_Click);
            }
            if (buttonResetOffset != null) {
                buttonResetOffset.Click += new System.EventHandler(buttonResetOffset_Click);
            }

            if(checkboxUndercutPrep != null) {
                checkboxUndercutPrep.CheckedChanged += new System.EventHandler(checkboxUndercutPrep_CheckedChanged);
            }
            if (customUpDownPrepCategory != null) {
                customUpDownPrepCategory.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(customUpDownPrepCategory_ValueChangedEvent);
            }

            if (buttonRotateView != null) {
                buttonRotateView.Click += new System.EventHandler(buttonRotateView_Click);
            }

            // Written to the field, not the property, so OnPanelActive does not run here and
            // CommandRunningEvent is not hooked by this call.
            isActive = active;

            SetPrepLineCount();

            // Starts a command only after the count is current, so the command works with the
            // part's present set of lines.
            if (active) {
                // start a prep command
                EnableSuitablePrepLineCommand();
            }
        }

        /// <summary>
        /// Loads the picture-box image and button bitmaps and sets their tooltips; PanelHeight
        /// calls it on every read of that property.
        /// </summary>
        void InitializeButtonImages()
        {
            // set images for picture boxes

            // main picture (requires separate handling for auto-size
            ControlUtil.InitializeOperationImage(CustomTableLayoutPanelPreparationLinesContent, pictureBoxPrepLineImage);

            // select prev/next buttons: square size
            buttonPrepLinePrev.MinimumSize = new Size(labelContentPrepLinesSelected.Height + 2, labelContentPrepLinesSelected.Height + 2);
            // Equal minimum and maximum sizes pin both navigation buttons to a square two pixels
            // larger than the index label, for example 22 by 22 for a 20-pixel label.
            buttonPrepLinePrev.MaximumSize = new Size(labelContentPrepLinesSelected.Height + 2, labelContentPrepLinesSelected.Height + 2);
            buttonPrepLineNext.MinimumSize = new Size(labelContentPrepLinesSelected.Height + 2, labelContentPrepLinesSelected.Height + 2);
            buttonPrepLineNext.MaximumSize = new Size(labelContentPrepLinesSelected.Height + 2, labelContentPrepLinesSelected.Height + 2);
            ControlUtil.InsertButtonImage(buttonPrepLinePrev, Globals.imBmpButtonPrev);
            ControlUtil.InsertButtonImage(buttonPrepLineNext, Globals.imBmpButtonNext);

            // Needed here because this may run before InitializeControls has created the tooltip.
            if (mToolTip == null) {
                mToolTip = ControlUtil.CreateCommonToolTip();
            }
            mToolTip.SetToolTip(buttonPrepLinePrev, MultiLanguageUtil.TranslateStringID("Form_Operation_FeatureDetect_SelPrevPrep", "Select previous preparation line"));
            mToolTip.SetToolTip(buttonPrepLineNext, MultiLanguageUtil.TranslateStringID("Form_Operation_FeatureDetect_SelNextPrep", "Select next preparation line"));

            // draw on surface button
            ControlUtil.InsertButtonImage(buttonDrawOnSurface, Globals.GetOverlayBitmap("..\\..\\config\\Images\\", "cornerCurve.png", true));
            // The draw-contour button gets an overlay bitmap loaded from the relative image
            // folder; it is enabled only while the Surface type is selected.
            mToolTip.SetToolTip(buttonDrawOnSurface, MultiLanguageUtil.TranslateStringID("Form_Operation_FeatureDetect_DrawContour", "Draw contour"));

            // offset buttons
            ControlUtil.InsertButtonImage(buttonOffset, PathUtil.GetBitmap("..\\..\\config\\Images\\", Globals.imageButtonPrepLineOffset, true));
            // The offset and reset buttons load their bitmaps from the same relative folder; the
            // reset tip uses a general string ID rather than one for this panel.
            mToolTip.SetToolTip(buttonOffset, MultiLanguageUtil.TranslateStringID("Form_Operation_FeatureDetect_PrepLineOffset", "Offset"));
            ControlUtil.InsertButtonImage(buttonResetOffset, PathUtil.GetBitmap("..\\..\\config\\Images\\", Globals.imageButtonReset, true));
            mToolTip.SetToolTip(buttonResetOffset, MultiLanguageUtil.TranslateStringID("General_Reset", "Reset"));

        }

        /// <summary>
        /// Subscribes to the parent's shared selection so outside selection changes reach
        /// Selection_Changed; ReleaseEvents and Closing remove this handler again.
        /// </summary>
        public void OnPanelLoad()
        {
            if (mPanelParent != null && mPanelParent.Selection != null) {
                mPanelParent.Selection.Changed += new ChangedHandler(Selection_Changed);
            }
        }

        /// <summary>
        /// Switching the flag runs OnPanelActive or OnPanelDeactivate on every assignment,
        /// including an assignment of the value it already holds.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return this.isActive;
            }
            set
            {
                isActive = value;
                // The field is set before the side effect runs, so the callee's own IsActive
                // guards already see the new state.
                if (isActive) OnPanelActive(); else OnPanelDeactivate();
            }
        }

        /// <summary>
        /// Hooks command starts so a running MovePrepLine can be tracked, then resets the panel for
        /// the current mode through ChangePrepLineMode.
        /// </summary>
        private void OnPanelActive()
        {
            // hook into CommandHandler (to handle run commands)
            if (CommandHandler.GetInstance() != null) {
                CommandHandler.GetInstance().CommandRunningEvent += new CommandHandler.CommandRunning(CommandRunningEvent);
            }

            // arrange image accorting to Manual/Automatic setting
            ChangePrepLineMode();
        }

        /// <summary>
        /// Unhooks command starts, ends every running command and only then deselects; because
        /// isActive is already false, the UpdateFromSelectedPrepLine inside SelectPrepLine returns
        /// early and no new command is started.
        /// </summary>
        private void OnPanelDeactivate()
        {
            // handle cleanup of frm (like remove events etc.)
            if (CommandHandler.GetInstance() != null) {
                // unhook commmande handler so no command can be started through button click
                CommandHandler.GetInstance().CommandRunningEvent -= new CommandHandler.CommandRunning(CommandRunningEvent);

                // explicitly end any running commands
                CommandHandler.GetInstance().EndAllCommands();
            }

            // explicitly remove Selection and clear the selected PrepLine
            // it is important that the command has been stopped at this point, 
            // so that the command cannot accidentally add a prepline.
            SelectPrepLine(null);
        }



        /// <summary>
        /// Maps the combo's display string back to the enum by translating each enum name the same
        /// way InitializePrepTypes did; an item must be selected, since a null SelectedItem makes
        /// ToString throw.
        /// </summary>
        private PrepLineType GetSelectedPrepType()
        {
            foreach (PrepLineType pType in Enum.GetValues(typeof(PrepLineType))) {
                string strPType = MultiLanguageUtil.TranslateStringID("Dental_" + pType.ToString(), pType.ToString());
                if (comboBoxPrepLineTypes.SelectedItem.ToString() == strPType) {
                    return (PrepLineType)pType;
                }
            }

            // Used when the selected text matches no translated enum name, so callers always get a
            // valid type.
            return PrepLineType.Preparation;
        }

        /// <summary>
        /// Rebuilds the type list for a part, keeps the earlier choice when it is still listed, and
        /// otherwise picks a default from the part's base type.
        /// </summary>
        private void InitializePrepTypes(NestedPart part)
        {
            if (part == null) {
                return;
            }

            if (comboBoxPrepLineTypes == null) {
                return;
            }

            // keep old selection, if available
            object previousSelection = comboBoxPrepLineTypes.SelectedItem;

            // The list is cleared and refilled on every mode change, because the Surface entry and
            // the abutment-only entries depend on the part and on a runtime check.
            comboBoxPrepLineTypes.Items.Clear();
            foreach (PrepLineType pType in Enum.GetValues(typeof(PrepLineType))) {
                // CopingMargin and BridgeConnector are listed only for parts whose type derives
                // from one of the four abutment base types; any other part skips both.
                if ((pType == PrepLineType.CopingMargin) || (pType == PrepLineType.BridgeConnector)) {
                    // copings and bridgeconnectors are only available for abutments
                    if ((!part.Part.Type.IsFromBaseType(PartType.Abutment())) &&
                        (!part.Part.Type.IsFromBaseType(PartType.AbutmentCrown())) &&
                        (!part.Part.Type.IsFromBaseType(PartType.AbutmentBridge())) &&
                        (!part.Part.Type.IsFromBaseType(PartType.AbutmentCrownBridge()))) {
                        continue;
                    }
                }

                // Surface is listed only when this call returns true; when it is left out, a
                // previous Surface selection cannot be restored below.
                if (pType == PrepLineType.Surface) {
                    if (!hyperDENT.cl("uareas")) {
                        continue;
                    }
                }

                string strPType = MultiLanguageUtil.TranslateStringID("Dental_" + pType.ToString(), pType.ToString());
                comboBoxPrepLineTypes.Items.Add(strPType);
            }
            // Sorting stays off, so entries keep enum order after the filtering above.
            comboBoxPrepLineTypes.Sorted = false;

            // Items are strings, so Equals compares text: the old choice survives only when the
            // same translated entry was added again, for example Preparation after a mode switch.
            bool previousSelectionFound = false;
            if (previousSelection != null) {
                foreach (Object obj in comboBoxPrepLineTypes.Items) {
                    if (obj == null) {
                        continue;
                    }
                    if (obj.Equals(previousSelection)) {
                        comboBoxPrepLineTypes.SelectedItem = obj;
                        previousSelectionFound = true;
                        break;
                    }
                }
            }

            // Defaults are checked in order: any abutment type gets CopingMargin, then onlay types
            // OnlayMargin, then overpress parts by setting, and every other part Preparation.
            if (!previousSelectionFound) {
                // reintroduction of abutment/s copingmargin by default
                if ((part.Part.Type.IsFromBaseType(PartType.Abutment())) ||
                (part.Part.Type.IsFromBaseType(PartType.AbutmentCrown())) ||
                (part.Part.Type.IsFromBaseType(PartType.AbutmentBridge())) ||
                (part.Part.Type.IsFromBaseType(PartType.AbutmentCrownBridge()))) {
                    comboBoxPrepLineTypes.SelectedItem = MultiLanguageUtil.TranslateStringID("Dental_" + PrepLineType.CopingMargin.ToString(), PrepLineType.CopingMargin.ToString());
                    return;
                }

                // reintroduction of onlay margin by default
                if (part.Part.Type.IsFromBaseType(PartType.Onlay()) ||
                part.Part.Type.IsFromBaseType(PartType.OnlayBridge()) ||
                part.Part.Type.IsFromBaseType(PartType.OnlayCrownBridge())) {
                    comboBoxPrepLineTypes.SelectedItem = MultiLanguageUtil.TranslateStringID("Dental_" + PrepLineType.OnlayMargin.ToString(), PrepLineType.OnlayMargin.ToString());
                    return;
                }

                // reintroduction of overpress margin by default
                if (part.Part.Type.IsFromBaseType(PartType.Overpress())) {
                    // The setting is read with as string, so a missing or non-string value gives
                    // null and the overpress part falls through to OnlayMargin; only the exact
                    // text "coping" selects Preparation.
                    String overpressMargin = AppGlobals.Instance().GetValue("margin_overpress") as string;
                    if (overpressMargin != null && overpressMargin == "coping") {
                        comboBoxPrepLineTypes.SelectedItem = MultiLanguageUtil.TranslateStringID("Dental_" + PrepLineType.Preparation.ToString(), PrepLineType.Preparation.ToString());
                    } else {
                        comboBoxPrepLineTypes.SelectedItem = MultiLanguageUtil.TranslateStringID("Dental_" + PrepLineType.OnlayMargin.ToString(), PrepLineType.OnlayMargin.ToString());
                    }
                    return;
                }

                comboBoxPrepLineTypes.SelectedItem = MultiLanguageUtil.TranslateStringID("Dental_" + PrepLineType.Preparation.ToString(), PrepLineType.Preparation.ToString());
            } // -- if (!previousSelectionFound)
        }

        /// <summary>
        /// Shows how many prep lines the part has, caches them in mPrepLines or sets it to null
        /// when there are none, and clears the ID box; returns at once when there is no part.
        /// </summary>
        public void SetPrepLineCount()
        {
            if (mSelectedPart == null || mSelectedPart.Part == null) {
                return;
            }

            uint prepLines = mSelectedPart.Part.CountPrepLines();
            labelContentPrepLinesCount.Text = prepLines.ToString();
            if (prepLines == 0) {
                // no lines for current frm
                mPrepLines = null;
            } else if (prepLines > 0) {
                // lines found for current frm
                mPrepLines = mSelectedPart.Part.GetPrepLines();
            }
            // After this, SelectedPrepLineID returns -1 until the box is filled again.
            maskedTextBoxPrepLineID.Text = "";     // clear prep line ID box
        }

        /// <summary>
        /// Angle handed to new automatic commands; the control allows 0 to 90 with no decimal
        /// places, so casting the decimal to uint drops nothing.
        /// </summary>
        public uint PrepLineDetectAngle
        {
            get
            {
                return (uint)customUpDownAngle.Value;
            }
            set
            {
                // The handler is detached around the write so a programmatic change does not
                // restart the automatic search; the += afterwards leaves exactly one subscription.
                customUpDownAngle.ValueChangedEvent -= new CustomNumericUpDownControl.ValueChanged(mCustomUpDownAngle_ValueChanged);
                customUpDownAngle.Value = (decimal)value;
                customUpDownAngle.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(mCustomUpDownAngle_ValueChanged);
            }
        }

        /// <summary>
        /// Returns -1 for an empty box; Convert.ToInt16 throws FormatException on non-digit text
        /// and OverflowException on values above 32767.
        /// </summary>
        int SelectedPrepLineID
        {
            get
            {
                if (maskedTextBoxPrepLineID.Text != "") {
                    return Convert.ToInt16(maskedTextBoxPrepLineID.Text);
                } else {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Reacts only while the automatic command is running, because that command takes the angle
        /// only when it is created.
        /// </summary>
        private void mCustomUpDownAngle_ValueChanged()
        {
            // on angle changes we want to re-invoke automatic search
            if (!IsActive) {
                return;
            }
            if (CommandHandler.GetInstance() != null && CommandHandler.GetInstance().CurrentCommand != null &&
                CommandHandler.GetInstance().CurrentCommand is FindPrepLine_Automatic) {
                // All commands are ended first; otherwise FindPrepLine_Automatic_CommandExe would
                // find the automatic command still current and update only its type, keeping the
                // old angle.
                CommandHandler.GetInstance().EndAllCommands();
                FindPrepLine_Automatic_CommandExe();
            }
        }


        /// <summary>
        /// Chooses mode from the new type: Surface always uses the surface command, and other types
        /// follow the radio buttons, with Manual used whenever Automatic is not checked.
        /// </summary>
        private void mPrepLineType_SelectedIndexChanged(Object obj, EventArgs e)
        {
            if (!IsActive) {
                return;
            }

            // when prep line type is changed, either modify existing prep line type or create
            // new one.

            // The latter requires recreating the command (with the new prep line type as parameter)

            PrepLineType prepType = GetSelectedPrepType();
            // If Automatic was checked, SetLayoutPrepLineMode checks Manual, which raises the
            // automatic radio's CheckedChanged and runs ChangePrepLineMode; that call already
            // starts the surface command, so the next line only refreshes the image.
            if (prepType == PrepLineType.Surface) {
                SetLayoutPrepLineMode(PrepCreationMode.Surface);
                FindPrepLine_Surface_CommandExe();
            } else if (radioButtonAutomaticMode.Checked) {
                SetLayoutPrepLineMode(PrepCreationMode.Automatic);
                FindPrepLine_Automatic_CommandExe();
            } else {
                SetLayoutPrepLineMode(PrepCreationMode.Manual);
                FindPrepLine_Manual_CommandExe();
            }
        }


        /// <summary>
        /// Makes pLine (or, for null, the part) the only object in the shared selection with change
        /// events muted, then refreshes the panel from the new mPrep.
        /// </summary>
        private void SelectPrepLine(PrepLine pLine)
        {
            try {
                // Raising the guard makes the selection-changed path ignore any echo of the edits
                // below.
                mSelectionChangedEvent = true;
                mPrep = pLine;

                mPanelParent.Selection.DisableChanges = false;
                // DisableChanges is lifted only long enough to edit the selection, and its changed
                // event is off while doing so; both are set back below.
                mPanelParent.Selection.EnableSelectionChangedEvent = false;
                mPanelParent.Selection.Clear();
                // A null pLine puts the part into the selection instead, so the selection is never
                // left empty by this method.
                if (mPrep != null) {
                    mPanelParent.Selection.Add(mPrep);
                } else {
                    // in case of no prep selected select Part as fallback
                    mPanelParent.Selection.Add(mSelectedPart);
                }

                mPanelParent.Selection.DisableChanges = true;
                mPanelParent.Selection.EnableSelectionChangedEvent = true;
            } finally {
                // Runs in finally so the guard is dropped and the controls are refreshed even if a
                // selection call throws.
                mSelectionChangedEvent = false;
                UpdateFromSelectedPrepLine(mPrep);
            }
        }

        /// <summary>
        /// Like SelectPrepLine but leaves the selection empty with no part fallback; it runs when
        /// the insertion-direction command ends, and the refresh with null then starts a creation
        /// command.
        /// </summary>
        private void ClearSelection()
        {
            try {
                mSelectionChangedEvent = true;
                mPanelParent.Selection.DisableChanges = false;
                mPanelParent.Selection.EnableSelectionChangedEvent = false;
                mPanelParent.Selection.Clear();

                mPanelParent.Selection.DisableChanges = true;
                mPanelParent.Selection.EnableSelectionChangedEvent = true;
            } finally {
                mSelectionChangedEvent = false;
                mPrep = null;
                UpdateFromSelectedPrepLine(null);
            }
        }

        private void buttonPrepLinePrev_Click(object sender, EventArgs e)
        {
            NavigatePrepLineSelection(false);
        }

        private void buttonPrepLineNext_Click(object sender, EventArgs e)
        {
            NavigatePrepLineSelection(true);
        }

        private void buttonDeletePrepLine_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Manual and Automatic share one container, so toggling either one unchecks the other and
        /// raises this handler; both switches lead to ChangePrepLineMode.
        /// </summary>
        private void radioButtonAutomaticMode_CheckedChanged(object sender, EventArgs e)
        {
            if (!IsActive) {
                return;
            }
            ChangePrepLineMode();
        }

        private void radioButtonSurfaceMode_CheckedChanged(object sender, EventArgs e)
        {
            if (!IsActive) {
                return;
            }
            ChangePrepLineMode();
        }



        /// <summary>
        /// Full reset for the current type and mode: rebuilds the type list, recounts lines,
        /// deselects and starts the matching command.
        /// </summary>
        private void ChangePrepLineMode()
        {
            if (!IsActive) {
                return;
            }

            // Re-initialize list as filtering (surface) requires an update
            InitializePrepTypes(mSelectedPart);

            // add update call that happens when panel is opened
            SetPrepLineCount();
            // Deselecting refreshes with null, which already starts a creation command; the call
            // below then finds that command current and only refreshes its image and type.
            SelectPrepLine(null);

            // enable automatic/manual
            EnableSuitablePrepLineCommand();
        }

        /// <summary>
        /// Picks and starts the creation command: Surface takes priority over the radio buttons,
        /// and if neither radio button is checked nothing is started.
        /// </summary>
        private void EnableSuitablePrepLineCommand()
        {
            if (GetSelectedPrepType() == PrepLineType.Surface) {
                SetLayoutPrepLineMode(PrepCreationMode.Surface);
                FindPrepLine_Surface_CommandExe();
            } else if (radioButtonAutomaticMode.Checked) {
                SetLayoutPrepLineMode(PrepCreationMode.Automatic);
                FindPrepLine_Automatic_CommandExe();
            } else if (radioButtonManualMode.Checked) {
                SetLayoutPrepLineMode(PrepCreationMode.Manual);
                FindPrepLine_Manual_CommandExe();
            }
        }

        /// <summary>
        /// Ends running commands so the load command can start, then recounts and deselects again
        /// after the load command has been issued.
        /// </summary>
        private void buttonPrepLineImage_Click(object sender, EventArgs e)
        {
            if (CommandHandler.GetInstance() != null) {
                CommandHandler.GetInstance().EndAllCommands();
            }

            LoadPrepLinesCommandExe();
            SetPrepLineCount();
            SelectPrepLine(null);
        }

        /// <summary>
        /// Layout state used by SetLayoutPrepLineMode: Automatic shows the angle row, and Manual
        /// and Surface hide it.
        /// </summary>
        enum PrepCreationMode { Manual, Automatic, Surface };
        /// <summary>
        /// Holds the designer height of parameter row 2 (the angle row), captured once so the row
        /// can be collapsed to 0 and later restored.
        /// </summary>
        private landaRex.MathUtil.SummableListU<double> mMaskedRowHeights;

        /// <summary>
        /// Fills the list only on the first call; PanelHeight calls it before collapsing the row,
        /// so the stored value is the original 28 pixels rather than 0.
        /// </summary>
        private void CacheMaskedRowHeights()
        {
            if (mMaskedRowHeights == null) {
                mMaskedRowHeights = new landaRex.MathUtil.SummableListU<double>();
                mMaskedRowHeights.Add(CustomTableLayoutPanelFindPrepLineParameters.RowStyles[2].Height);
            }
        }

        /// <summary>
        /// Shows or hides the angle row and sets which mode controls are usable for the selected
        /// type; does nothing while inactive.
        /// </summary>
        private void SetLayoutPrepLineMode(PrepCreationMode prepMode)
        {
            if (!IsActive) {
                return;
            }

            // Hide unnecessary controlls based on Automatic/Manual mode and pretype

            CacheMaskedRowHeights();

            try {
                // Window updates are locked so the row and enable changes appear in one repaint;
                // the lock is released in finally even when a step throws.
                Globals.LockWindowUpdate(this.Handle);
                if (prepMode == PrepCreationMode.Automatic) {
                    // Automatic restores the cached height, for example 28 pixels, and the other
                    // modes collapse the row to 0 and hide it.
                    ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelFindPrepLineParameters, 2, (float)mMaskedRowHeights[0], true); // angle
                } else {
                    ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelFindPrepLineParameters, 2, 0, false); // angle
                }
                // Decided from the combo, not from prepMode: Surface forces Manual, greys out
                // Automatic and enables drawing on the surface.
                if (GetSelectedPrepType() == PrepLineType.Surface) {
                    // forced to be manual mode if surface's type (deactivate automatic selection)
                    radioButtonManualMode.Checked = true;
                    radioButtonAutomaticMode.Enabled = false;
                    buttonDrawOnSurface.Enabled = true;
                } else {
                    radioButtonAutomaticMode.Enabled = true;
                    buttonDrawOnSurface.Enabled = false;
                }
            } finally {
                Globals.LockWindowUpdate(IntPtr.Zero);
            }
        }

        private void buttonDrawOnSurface_Click(object sender, EventArgs e)
        {
            FindPrepLine_DrawOnSurface_CommandExe();
        }

        /// <summary>
        /// Needs exactly one selected object that is a PrepLine; it saves that line's curve for the
        /// reset button, then runs the inward-offset command with the value from the offset box.
        /// </summary>
        private void buttonOffset_Click(object sender, EventArgs e)
        {
            if (CommandHandler.GetInstance() != null && mPanelParent != null && mPanelParent.Selection != null && mPanelParent.Selection.GetObjects() != null && mPanelParent.Selection.GetObjects().Length > 0) {
                PrepLine L = mPanelParent.Selection.GetObjects()[0] as PrepLine;
                if (mPanelParent.Selection.GetObjects().Length == 1 && L != null) {
                    // Saved before the offset so buttonResetOffset_Click can assign this curve
                    // back to the line.
                    mSavedPrepCurve = L.Curve;

                    if (CommandHandler.GetInstance().CurrentCommand != null) {
                        // The second argument names the command type to go back to: running
                        // automatic or insertion-direction commands give Automatic, and a manual
                        // command gives Manual.
                        if (CommandHandler.GetInstance().CurrentCommand is FindPrepLine_Automatic ||
                        CommandHandler.GetInstance().CurrentCommand is FindPrepLine_InsertDir) {
                            CommandHandler.GetInstance().CommandExe(new PreplineModifyToInner((double)customUpDownOffset.Value, typeof(FindPrepLine_Automatic)));
                        } else if (CommandHandler.GetInstance().CurrentCommand is FindPrepLine_Manual) {
                            CommandHandler.GetInstance().CommandExe(new PreplineModifyToInner((double)customUpDownOffset.Value, typeof(FindPrepLine_Manual)));
                        } else if (CommandHandler.GetInstance().CurrentCommand is MovePrepLine) {
                            // While a line is being moved, the offset is started with
                            // CommandExeForce and Manual as the command to go back to.
                            CommandHandler.GetInstance().CommandExeForce(new PreplineModifyToInner((double)customUpDownOffset.Value, typeof(FindPrepLine_Manual)));
                        }
                    } else {
                        // With no current command, the radio button chooses between Automatic and
                        // Manual; when some other command type is current, nothing is executed
                        // although the curve was saved.
                        CommandHandler.GetInstance().CommandExe(new PreplineModifyToInner((double)customUpDownOffset.Value, radioButtonAutomaticMode.Checked ? typeof(FindPrepLine_Automatic) : typeof(FindPrepLine_Manual)));
                    }
                }
                // Re-evaluates the buttons; the reset button becomes enabled now that a saved
                // curve exists, provided one prep line is still selected.
                SetOffsetEnable();
            }
        }

        /// <summary>
        /// Writes the flag back only for Preparation and OnlayMargin lines;
        /// UpdateFromSelectedPrepLine detaches this handler while it sets the box itself, so that
        /// write does not reach the line.
        /// </summary>
        private void checkboxUndercutPrep_CheckedChanged(object sender, EventArgs e) {
            if (mPrep != null) {
                if(mPrep.Type == PrepLineType.Preparation || mPrep.Type == PrepLineType.OnlayMargin) {
                    mPrep.Undercut = checkboxUndercutPrep.Checked;
                }
            }
        }

        /// <summary>
        /// Only Surface lines take a category; the control allows whole numbers from 1 to 1000000,
        /// which fit in an int.
        /// </summary>
        private void customUpDownPrepCategory_ValueChangedEvent() {
            if (mPrep != null && mPrep.Type == PrepLineType.Surface)
            {
                mPrep.Category = (int)customUpDownPrepCategory.Value;
            }
        }

        private bool isEnabledPInsertionDirectionMode = false;
        /// <summary>
        /// Enabling while inactive returns without recording anything; enabling starts the
        /// insertion-direction command, and disabling only records false.
        /// </summary>
        private void EnableInsertionDirectionMode(bool enable)
        {
            if (enable && !IsActive) {
                return;
            }

            if (enable) {
                FindPrepLine_InsertDir_CommandExe();
            }

            isEnabledPInsertionDirectionMode = enable;
        }

        /// <summary>
        /// Forwards shared-selection changes, ignoring them while the panel is inactive.
        /// </summary>
        private void Selection_Changed(object pSender)
        {
            if (!IsActive) {
                return;
            }
            OperationFeatureDetectionPanel_SelectionChangedEvent();
        }

        /// <summary>
        /// Re-entry guard: true while this panel edits the shared selection itself, so the
        /// resulting change events are not handled a second time.
        /// </summary>
        private bool mSelectionChangedEvent = false;

        /// <summary>
        /// Accepts the selection only when it is exactly one object whose runtime type is PrepLine
        /// itself, so a subclass is not accepted; anything else becomes the part as fallback.
        /// </summary>
        private void OperationFeatureDetectionPanel_SelectionChangedEvent()
        {
            if (!IsActive || mSelectionChangedEvent) {
                return;
            }
            try {
                mSelectionChangedEvent = true;
                if (mPanelParent.Selection != null && mPanelParent.Selection.GetObjects() != null && (mPanelParent.Selection.GetObjects()).Length == 1 &&
                    mPanelParent.Selection.GetObjects()[0].GetType() == typeof(PrepLine)) {
                    mPrep = mPanelParent.Selection.GetObjects()[0] as PrepLine;
                } else {
                    mPrep = null;

                    // Rewrites the selection with events muted, so the part is selected without
                    // firing this handler again.
                    mPanelParent.Selection.DisableChanges = false;
                    mPanelParent.Selection.EnableSelectionChangedEvent = false;
                    mPanelParent.Selection.Clear();
                    mPanelParent.Selection.Add(mSelectedPart);
                    mPanelParent.Selection.DisableChanges = true;
                    mPanelParent.Selection.EnableSelectionChangedEvent = true;
                }
            } finally {
                mSelectionChangedEvent = false;
                UpdateFromSelectedPrepLine(mPrep);
            }
        }


        /// <summary>
        /// Currently chosen prep line; null means none is selected, so the creation commands make a
        /// new line rather than edit one.
        /// </summary>
        PrepLine mPrep;

        /// <summary>
        /// Syncs the detail controls with prepLine; callers pass mPrep, so the undercut and
        /// category reads below see the same line. Does nothing while inactive.
        /// </summary>
        private void UpdateFromSelectedPrepLine(PrepLine prepLine)
        {
            if (!IsActive) {
                return;
            }

            try {
                Globals.LockWindowUpdate(this.Handle);

                // Both value handlers are detached while the controls are set from the line, so
                // these writes are not copied back into mPrep.
                checkboxUndercutPrep.CheckedChanged -= new System.EventHandler(checkboxUndercutPrep_CheckedChanged);
                customUpDownPrepCategory.ValueChangedEvent -= new CustomNumericUpDownControl.ValueChanged(customUpDownPrepCategory_ValueChangedEvent);

                // With no line selected the controls go back to defaults (unchecked, category 1,
                // empty index) and a creation command is started for a new line.
                if (prepLine == null) {
                    checkboxUndercutPrep.Checked = false;
                    customUpDownPrepCategory.Value = 1;
                    labelContentPrepLinesSelected.Text = "";

                    // check for operation mode (prep/operating area) and enable suitable command (which does NOT have a prep selected,
                    // so it will create a NEW one)
                    EnableSuitablePrepLineCommand();
                } else {
                    // Finds the 1-based position by ID, so the third line in the part's list shows
                    // "3"; if the ID is missing the label keeps its previous text.
                    PrepLine[] Prepset = mSelectedPart.Part.GetPrepLines();
                    if (Prepset != null) {
                        int position = 1;
                        foreach (PrepLine L in Prepset) {
                            if (L.ID == prepLine.ID) {
                                labelContentPrepLinesSelected.Text = position.ToString();
                                break;
                            }
                            ++position;
                        }
                    }
                    checkboxUndercutPrep.Checked = (mPrep != null && (mPrep.Type == PrepLineType.Preparation || mPrep.Type == PrepLineType.OnlayMargin) && mPrep.Undercut);
                    customUpDownPrepCategory.Value = (mPrep != null && mPrep.Type == PrepLineType.Surface) ? mPrep.Category : 1;

                    //as soon as we have a prep selected, update the command to reflect the new insertion direction
                    FindPrepLine_InsertDir_CommandExe();
                }

                checkboxUndercutPrep.CheckedChanged += new System.EventHandler(checkboxUndercutPrep_CheckedChanged);
                customUpDownPrepCategory.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(customUpDownPrepCategory_ValueChangedEvent);


                //
                // Angle around x/y/-z-axis
                //
                this.UpdateInsertDirAngleInfo();

                SetOffsetEnable();
            } finally {
                Globals.LockWindowUpdate(IntPtr.Zero);
            }
        }

        /// <summary>
        /// Sets three states: no selection object disables everything, one selected PrepLine
        /// enables the line tools, and any other selection enables the search parameters.
        /// </summary>
        private void SetOffsetEnable()
        {
            if (!IsActive) {
                return;
            }

            if (mPanelParent.Selection == null) {
                customUpDownOffset.Enabled = false;
                buttonOffset.Enabled = false;
                buttonResetOffset.Enabled = false;
                checkboxUndercutPrep.Enabled = false;
                customUpDownPrepCategory.Enabled = false;
                mSavedPrepCurve = null;
            } else if (mPanelParent.Selection.GetObjects().Length == 1 && mPanelParent.Selection.GetObjects()[0].GetType() == typeof(PrepLine)) {
                customUpDownOffset.Enabled = true;
                buttonOffset.Enabled = true;
                // Reset is offered only while a curve from an earlier offset is kept.
                buttonResetOffset.Enabled = (mSavedPrepCurve != null);
                checkboxUndercutPrep.Enabled = (mPrep != null && (mPrep.Type == PrepLineType.Preparation || mPrep.Type == PrepLineType.OnlayMargin));
                customUpDownPrepCategory.Enabled = (mPrep != null && mPrep.Type == PrepLineType.Surface);

                GenericSettingsBasePanel.SetControlUserEditEnabled(CustomTableLayoutPanelFindPrepLineParameters, false);
                GenericSettingsBasePanel.SetControlUserEditEnabled(operationInsertionDirectionPanel, true);

                buttonRotateView.Enabled = true;
            } else {
                customUpDownOffset.Enabled = false;
                buttonOffset.Enabled = false;
                buttonResetOffset.Enabled = false;
                checkboxUndercutPrep.Enabled = false;
                customUpDownPrepCategory.Enabled = false;
                // Leaving a single-line selection drops the saved curve, so after selecting the
                // part an earlier offset can no longer be reset.
                mSavedPrepCurve = null;

                GenericSettingsBasePanel.SetControlUserEditEnabled(CustomTableLayoutPanelFindPrepLineParameters, true);
                GenericSettingsBasePanel.SetControlUserEditEnabled(operationInsertionDirectionPanel, false);

                buttonRotateView.Enabled = false;
                // Outside a line selection the drawing button and the automatic radio depend only
                // on whether the Surface type is selected.
                buttonDrawOnSurface.Enabled = (GetSelectedPrepType() == PrepLineType.Surface);
                radioButtonAutomaticMode.Enabled = !(GetSelectedPrepType() == PrepLineType.Surface);
            }
        }

        private void OperPanel_InsertDirUpdated()
        {
            this.UpdateInsertDirAngleInfo();
        }

        /// <summary>
        /// Shows the selected line's insertion direction as angles in world space, or blanks the
        /// three cells when there is no line, the part cannot be found, tool paths exist, or there
        /// is no command handler.
        /// </summary>
        private void UpdateInsertDirAngleInfo()
        {
            if (mPrep == null) {
                this.value_AngleInsertDirX.Text = string.Empty;
                this.value_AngleInsertDirY.Text = string.Empty;
                this.value_AngleInsertDirZ.Text = string.Empty;
                return;
            }

            NestedPart nestedPart = Globals.GetCommandContext().Model.FindPartOf(mPrep);
            if (nestedPart != null && nestedPart.Part != null && !nestedPart.GetToolPathsExist() && Globals.GetCommandContext() != null && Globals.GetCommandContext().Handler != null) {

                Vector3d direction = mPrep.InsertionDirection;
                // A zero-length direction falls back to the part's +Z axis, taken through the
                // inverse of its base transformation before the world transform below is applied.
                if (direction.Length == 0.0d) {
                    direction = nestedPart.Part.BaseTransformation.Inverse() * new Vector3d(0, 0, 1);
                }

                direction = nestedPart.PartToWorldTransformation * direction;
                // The direction goes from part to world coordinates before the angles are
                // computed, so the values match the world view rather than the part frame.
                Vector3d anglesAroundAxes = GeometricUtilities.CalculateInsertDirAnglesAroundAxis(direction);


                // Format "{0,4:0.0}" gives one decimal, right-aligned to width 4: 12.34 shows as
                // "12.3" and 3 as " 3.0".
                this.value_AngleInsertDirX.Text = String.Format("{0,4:0.0}", (Object)anglesAroundAxes.X);
                this.value_AngleInsertDirY.Text = String.Format("{0,4:0.0}", (Object)anglesAroundAxes.Y);
                this.value_AngleInsertDirZ.Text = String.Format("{0,4:0.0}", (Object)anglesAroundAxes.Z);
            } else {
                this.value_AngleInsertDirX.Text = string.Empty;
                this.value_AngleInsertDirY.Text = string.Empty;
                this.value_AngleInsertDirZ.Text = string.Empty;
            }
        }

        /// <summary>
        /// Curve of the selected line taken before the last offset; a non-null value enables the
        /// reset button.
        /// </summary>
        private Polyline3d mSavedPrepCurve;

        /// <summary>
        /// Puts the saved curve back on the single selected line, then forgets it whether or not it
        /// was applied, and refreshes the enabled buttons.
        /// </summary>
        private void buttonResetOffset_Click(object sender, EventArgs e)
        {
            if (mSavedPrepCurve != null) {
                PrepLine L = mPanelParent.Selection.GetObjects()[0] as PrepLine;
                if (mPanelParent.Selection.GetObjects().Length == 1 && L != null) {
                    L.Curve = mSavedPrepCurve;
                }
                mSavedPrepCurve = null;
            }
            SetOffsetEnable();
        }

        private void buttonRotateView_Click(object sender, EventArgs e)
        {
            RotateViewCommandExe();
        }

        /// <summary>
        /// Steps through the part's lines with an unselected step between the two ends: with 3
        /// lines, Next goes none, 1, 2, 3, none, 1. Returns false when inactive or when there are
        /// no lines.
        /// </summary>
        bool NavigatePrepLineSelection(bool navigateForward)
        {
            if (!IsActive) {
                return false;
            }

            if (mSelectedPart != null && mSelectedPart.Part != null) {
                PrepLine[] pLines = mSelectedPart.Part.GetPrepLines();
                if (pLines != null && pLines.Length > 0) {
                    PrepLine nextPLine = null;
                    // When mPrep's ID is not found in the list, nextPLine stays null and the code
                    // below starts over at the first line (forward) or the last line (back).
                    if (mPrep != null) {
                        for (int i = 0; i < pLines.Length; ++i) {
                            if (pLines[i].ID == mPrep.ID) {
                                if (navigateForward) {
                                    if (i == pLines.Length - 1) {
                                        // no next line, clear selection
                                        SelectPrepLine(null);
                                        return true;
                                    } else {
                                        nextPLine = pLines[i + 1];
                                        break;
                                    }
                                } else {
                                    if (i == 0) {
                                        // no previous line, clear selection
                                        SelectPrepLine(null);
                                        return true;
                                    } else {
                                        nextPLine = pLines[i - 1];
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (nextPLine != null) {
                        SelectPrepLine(nextPLine);
                        return true;
                    } else {
                        if (navigateForward) {
                            SelectPrepLine(pLines[0]);
                        } else {
                            SelectPrepLine(pLines[pLines.Length - 1]);
                        }
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Follows the manual command's stage: EndRefine shows the second image and locks the type
        /// combo so the type cannot change mid-line; other stages show the first image and unlock
        /// it.
        /// </summary>
        private void OperationFeatureDetectionPanel_PreplineModusChangedEvent(FindPrepLine_Manual.PrepModus modus)
        {
            switch (modus) {
                case FindPrepLine_Manual.PrepModus.BeginRough: {
                    // activate prep1m picture
                    if (Globals.imBmpOperationPrepManu1 != null) {
                        pictureBoxPrepLineImage.Image = Globals.imBmpOperationPrepManu1;
                    }
                    if (comboBoxPrepLineTypes != null) {
                        comboBoxPrepLineTypes.Enabled = true;
                    }
                }
                break;
                case FindPrepLine_Manual.PrepModus.EndRefine: {
                    // activate prep2m picture
                    if (Globals.imBmpOperationPrepManu2 != null) {
                        pictureBoxPrepLineImage.Image = Globals.imBmpOperationPrepManu2;
                    }
                    if (comboBoxPrepLineTypes != null) {
                        comboBoxPrepLineTypes.Enabled = false;
                    }
                }
                break;
                default: {
                    // activate prep1m picture
                    if (Globals.imBmpOperationPrepManu1 != null) {
                        pictureBoxPrepLineImage.Image = Globals.imBmpOperationPrepManu1;
                    }
                    if (comboBoxPrepLineTypes != null) {
                        comboBoxPrepLineTypes.Enabled = true;
                    }
                }
                break;
            }
        }

        // --------------------------------------------------------------------
        // -------------------------------------------------------- PanelHeight
        // --------------------------------------------------------------------
        public int PanelHeight
        {
            // Reading this has side effects: it loads button images, collapses the angle row and
            // sets absolute row heights before returning the content table's total height.
            get
            {
                // handle image (once at panel load)
                InitializeButtonImages();

                // --- group box 1 ---
                CacheMaskedRowHeights();
                // The angle row starts collapsed; SetLayoutPrepLineMode shows it again in
                // Automatic mode.
                ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelFindPrepLineParameters, 2, 0, false); // angle

                // adapt maximum height of sub group box to content
                CustomTableLayoutPanelPreparationLinesContent.RowStyles[1] = new RowStyle(SizeType.Absolute,
                    ControlUtil.GetControlAbsoluteHeight(groupBoxFindPrepLineParameters, false) + (float)mMaskedRowHeights.Sum());

                // redimension insert dir panel
                CustomTableLayoutPanelSelectedPrepLine.RowStyles[7] = new RowStyle(SizeType.Absolute, this.operationInsertionDirectionPanel.PanelHeight);

                // adapt maximum height of sub group box to content
                CustomTableLayoutPanelPreparationLinesContent.RowStyles[2] = new RowStyle(SizeType.Absolute,
                    (int)(ControlUtil.GetGroupBoxHeight(groupBoxSelectedPrepLine) + ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelSelectedPrepLine)));

                // determine tablepanel height
                return (int)ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelPreparationLinesContent);
            }
        }

        /// <summary>
        /// Recounts the part's lines and clears the selected line; does nothing while inactive.
        /// </summary>
        public void UpdatePanel()
        {
            if (!IsActive) {
                return;
            }

            SetPrepLineCount();
            SelectPrepLine(null);
        }

        /// <summary>
        /// If the insertion-direction command is already current it is only handed the new mPrep;
        /// otherwise all commands end and a new one starts for the part and the chosen type.
        /// </summary>
        void FindPrepLine_InsertDir_CommandExe()
        {
            if (CommandHandler.GetInstance() != null && mPanelParent != null && !mPanelParent.IsCloseDown && IsActive) {
                if (CommandHandler.GetInstance().CurrentCommand != null && CommandHandler.GetInstance().CurrentCommand.GetType().Equals(typeof(FindPrepLine_InsertDir))) {
                    // indicate that command has started by setting image
                    if (Globals.imBmpOperationPrepInsDir != null) {
                        // Whichever branch runs, the picture box shows the insertion-direction
                        // image, which indicates the command that is active.
                        pictureBoxPrepLineImage.Image = Globals.imBmpOperationPrepInsDir;
                    }
                    // update existing prep line
                    (CommandHandler.GetInstance().CurrentCommand as FindPrepLine_InsertDir).Prep = mPrep;
                } else {
                    if (CommandHandler.GetInstance() != null) {
                        CommandHandler.GetInstance().EndAllCommands();
                    }
                    FindPrepLine_InsertDir cmdInsertDir = new FindPrepLine_InsertDir(false, GetSelectedPrepType(), false);
                    if (cmdInsertDir != null) {
                        cmdInsertDir.Part = mSelectedPart;
                        CommandHandler.GetInstance().CommandExe(cmdInsertDir);
                        if (cmdInsertDir != null) {
                            // indicate that command has started by setting image
                            if (Globals.imBmpOperationPrepInsDir != null) {
                                pictureBoxPrepLineImage.Image = Globals.imBmpOperationPrepInsDir;
                            }

                            if (operationInsertionDirectionPanel != null) {
                                operationInsertionDirectionPanel.PartDrawControl = cmdInsertDir.PartDrawCtrl;
                            }
                            // When this command ends, ClearSelection runs, and its refresh with
                            // null starts a creation command again.
                            cmdInsertDir.CommandEnded += new Command.CommandEndedHandler(cmdInsertDir_CommandEnded);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A running automatic command only gets the new type, since its angle was fixed when it
        /// was created; otherwise a fresh command is built with PrepLineDetectAngle and the
        /// selected type.
        /// </summary>
        void FindPrepLine_Automatic_CommandExe()
        {
            if (CommandHandler.GetInstance() != null && mPanelParent != null && !mPanelParent.IsCloseDown && IsActive) {
                if (CommandHandler.GetInstance().CurrentCommand != null && CommandHandler.GetInstance().CurrentCommand.GetType().Equals(typeof(FindPrepLine_Automatic))) {
                    // update existing prep line
                    if (Globals.imBmpOperationPrepAuto != null) {
                        pictureBoxPrepLineImage.Image = Globals.imBmpOperationPrepAuto;
                    }
                    FindPrepLine_Automatic cmdAutomatic = CommandHandler.GetInstance().CurrentCommand as FindPrepLine_Automatic;
                    if (cmdAutomatic != null) {
                        cmdAutomatic.PrepType = GetSelectedPrepType();
                    }
                } else {
                    CommandHandler.GetInstance().EndAllCommands();
                    FindPrepLine_Automatic cmdAutomatic = new FindPrepLine_Automatic(false, PrepLineDetectAngle, GetSelectedPrepType(), false);
                    if (cmdAutomatic != null) {
                        cmdAutomatic.Part = mSelectedPart;
                        CommandHandler.GetInstance().CommandExe(cmdAutomatic);
                        if (Globals.imBmpOperationPrepAuto != null) {
                            pictureBoxPrepLineImage.Image = Globals.imBmpOperationPrepAuto;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A running manual command gets the new type and the image for its current stage;
        /// otherwise a new one is created and its stage event is hooked before it runs, so the
        /// first stage change is seen.
        /// </summary>
        void FindPrepLine_Manual_CommandExe()
        {
            if (CommandHandler.GetInstance() != null && mPanelParent != null && !mPanelParent.IsCloseDown && IsActive) {
                if (CommandHandler.GetInstance().CurrentCommand != null && CommandHandler.GetInstance().CurrentCommand.GetType().Equals(typeof(FindPrepLine_Manual))) {
                    FindPrepLine_Manual cmdManual = CommandHandler.GetInstance().CurrentCommand as FindPrepLine_Manual;
                    if (cmdManual != null) {
                        OperationFeatureDetectionPanel_PreplineModusChangedEvent(cmdManual.PrepMode);
                        cmdManual.PrepType = GetSelectedPrepType();
                    }
                } else {
                    CommandHandler.GetInstance().EndAllCommands();
                    FindPrepLine_Manual cmdManual = new FindPrepLine_Manual(GetSelectedPrepType(), false);
                    cmdManual.PreplineModusChangedEvent += new FindPrepLine_Manual.PreplineModusChangedEventHandler(OperationFeatureDetectionPanel_PreplineModusChangedEvent);
                    if (cmdManual != null) {
                        cmdManual.Part = mSelectedPart;
                        CommandHandler.GetInstance().CommandExe(cmdManual);
                        // When the manual command ends, cmdManu_CommandEnded unlocks the type
                        // combo and may start the next command.
                        cmdManual.CommandEnded += new Command.CommandEndedHandler(cmdManu_CommandEnded);
                        if (Globals.imBmpOperationPrepManu1 != null) {
                            pictureBoxPrepLineImage.Image = Globals.imBmpOperationPrepManu1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts the surface command unless it is already current; unlike the other creation
        /// commands it is not given the part.
        /// </summary>
        void FindPrepLine_Surface_CommandExe()
        {
            if (CommandHandler.GetInstance() != null && mPanelParent != null && !mPanelParent.IsCloseDown && IsActive) {
                if (CommandHandler.GetInstance().CurrentCommand != null && CommandHandler.GetInstance().CurrentCommand.GetType().Equals(typeof(FindPrepLine_Surface))) {
                    if (Globals.imBmpOperationPrepSurfaceDraw != null) {
                        pictureBoxPrepLineImage.Image = Globals.imBmpOperationPrepSurfaceDraw;
                    }
                } else {
                    CommandHandler.GetInstance().EndAllCommands();
                    FindPrepLine_Surface cmdManual = new FindPrepLine_Surface();
                    if (cmdManual != null) {
                        CommandHandler.GetInstance().CommandExe(cmdManual);
                        if (Globals.imBmpOperationPrepSurfaceDraw != null) {
                            pictureBoxPrepLineImage.Image = Globals.imBmpOperationPrepSurfaceDraw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets IsActive to false through the property first, so OnPanelDeactivate unhooks, ends
        /// all commands and deselects before the surface-editing command runs.
        /// </summary>
        void FindPrepLine_DrawOnSurface_CommandExe()
        {        
            EditWorkingSurface cmdDrawOnSurface = new EditWorkingSurface();
            if (cmdDrawOnSurface == null) {
                return;
            }
            cmdDrawOnSurface.Part = mSelectedPart;
            cmdDrawOnSurface.ContextPanelName = mPanelParent.Name;
            IsActive = false;// switches to another peer in operation menu as current operation is finished
            CommandHandler.GetInstance().CommandExe(cmdDrawOnSurface);//command knows its parent and when finished re-enables prep line pane
        }

        /// <summary>
        /// Runs the load command unless one is already current, then refreshes the count and
        /// selection through UpdatePanel.
        /// </summary>
        void LoadPrepLinesCommandExe()
        {
            if (CommandHandler.GetInstance() != null && mPanelParent != null && !mPanelParent.IsCloseDown && IsActive) {
                if (CommandHandler.GetInstance().CurrentCommand != null && CommandHandler.GetInstance().CurrentCommand.GetType().Equals(typeof(LoadPrepLine))) {
                    return;
                } else {
                    LoadPrepLine cmdLoad = new LoadPrepLine();
                    cmdLoad.Part = mSelectedPart;
                    CommandHandler.GetInstance().CommandExe(cmdLoad);

                    UpdatePanel();
                }
            }
        }

        /// <summary>
        /// Starts the view command that faces the insertion direction, unless one is already
        /// running.
        /// </summary>
        void RotateViewCommandExe()
        {
            if (CommandHandler.GetInstance() != null && mPanelParent != null && !mPanelParent.IsCloseDown && IsActive) {
                if (CommandHandler.GetInstance().CurrentCommand != null && CommandHandler.GetInstance().CurrentCommand.GetType().Equals(typeof(SetViewToMarginLineInsertDirection))) {
                    return;
                } else {
                    SetViewToMarginLineInsertDirection cmd = new SetViewToMarginLineInsertDirection();
                    if (cmd != null) {
                        CommandHandler.GetInstance().CommandExe(cmd);
                    }
                }
            }
        }
        

        // --------------------------------
        // command handling
        // --------------------------------
        protected void CommandRunningEvent(Command command)
        {
            // Stops once the panel is disposed; of all started commands only MovePrepLine matters
            // here, and its end is hooked so the controls come back when it finishes.
            if (command == null || IsDisposed) {
                return;
            }

            // test command types
            if (command.GetType().Equals(typeof(MovePrepLine))) {
                command.CommandEnded += new Command.CommandEndedHandler(cmdMovePrep_CommandEnded);
                cmd_MovePrep_started();
                if (Globals.imBmpOperationPrepManu2 != null) {
                    pictureBoxPrepLineImage.Image = Globals.imBmpOperationPrepManu2;
                }
            }
        }

        /// <summary>
        /// Ending the insertion-direction command clears the shared selection and the chosen line.
        /// </summary>
        private void cmdInsertDir_CommandEnded(Command which)
        {
            ClearSelection();
        }

        /// <summary>
        /// When a surface edit ends, the active flag is set through the field, not the property,
        /// then all commands end and ChangePrepLineMode rebuilds the list and starts a creation
        /// command.
        /// </summary>
        private void cmdDrawOnSurface_CommandEnded(Command which)
        {
            if (which == null) {
                return;
            }
            EditWorkingSurface cmd = which as EditWorkingSurface;
            if (cmd == null) {
                return;
            }
            isActive = true;// switches back to operation

            // end and restart command as it knows it's parent panel as selector is added to tableLayoutPanelPrepLineParameterTypes
            if (CommandHandler.GetInstance() != null) {
                CommandHandler.GetInstance().EndAllCommands();
            }

            ChangePrepLineMode();

        }

        /// <summary>
        /// Unlocks the type combo after a manual command and starts the next one only when no other
        /// command has already become current.
        /// </summary>
        private void cmdManu_CommandEnded(Command which)
        {
            // enable prep line types
            if (comboBoxPrepLineTypes != null) {
                comboBoxPrepLineTypes.Enabled = true;
            }

            // when manual prep line generation has ended, restart automatically (if automatic mode)
            if (CommandHandler.GetInstance() != null && CommandHandler.GetInstance().CurrentCommand == null) {
                EnableSuitablePrepLineCommand();
            }
        }
        
        /// <summary>
        /// The refresh ends in SetOffsetEnable, which re-enables the controls that
        /// cmd_MovePrep_started switched off.
        /// </summary>
        void cmdMovePrep_CommandEnded(Command which)
        {
            UpdateFromSelectedPrepLine(mPrep);
        }

        /// <summary>
        /// While a line is being moved, the offset, reset, search-parameter, direction and rotate
        /// controls are locked, in a single repaint.
        /// </summary>
        void cmd_MovePrep_started()
        {
            try {
                Globals.LockWindowUpdate(this.Handle);

                customUpDownOffset.Enabled = false;
                buttonOffset.Enabled = false;
                buttonResetOffset.Enabled = false;
                GenericSettingsBasePanel.SetControlUserEditEnabled(CustomTableLayoutPanelFindPrepLineParameters, false);
                GenericSettingsBasePanel.SetControlUserEditEnabled(operationInsertionDirectionPanel, false);

                buttonRotateView.Enabled = false;
            } finally {
                Globals.LockWindowUpdate(IntPtr.Zero);
            }
        }

        /// <summary>
        /// Removes each handler this panel attached; a -= with a new delegate matches by target and
        /// method and removes one subscription per call. Dispose calls this.
        /// </summary>
        public void ReleaseEvents()
        {
            if (mPanelParent != null && mPanelParent.Selection != null) {
                mPanelParent.Selection.Changed -= new ChangedHandler(Selection_Changed);
            }
            if (comboBoxPrepLineTypes != null) {
                comboBoxPrepLineTypes.SelectedIndexChanged -= new System.EventHandler(mPrepLineType_SelectedIndexChanged);
            }
            if (pictureBoxPrepLineImage != null) {
                pictureBoxPrepLineImage.Click -= new System.EventHandler(buttonPrepLineImage_Click);
            }
            if (radioButtonAutomaticMode != null) {
                radioButtonAutomaticMode.CheckedChanged -= new System.EventHandler(radioButtonAutomaticMode_CheckedChanged);
            }
            if (buttonDrawOnSurface != null) {
                buttonDrawOnSurface.Click -= new System.EventHandler(buttonDrawOnSurface_Click);
            }

            if (customUpDownAngle != null) {
                customUpDownAngle.ValueChangedEvent -= new CustomNumericUpDownControl.ValueChanged(mCustomUpDownAngle_ValueChanged);
            }

            if (buttonPrepLinePrev != null) {
                buttonPrepLinePrev.Click -= new System.EventHandler(buttonPrepLinePrev_Click);
            }
            if (buttonPrepLineNext != null) {
                buttonPrepLineNext.Click -= new System.EventHandler(buttonPrepLineNext_Click);
            }

            if (buttonOffset != null) {
                buttonOffset.Click -= new System.EventHandler(buttonOffset_Click);
            }
            if (buttonResetOffset != null) {
                buttonResetOffset.Click -= new System.EventHandler(buttonResetOffset_Click);
            }

            if (checkboxUndercutPrep != null) {
                checkboxUndercutPrep.CheckedChanged -= new System.EventHandler(checkboxUndercutPrep_CheckedChanged);
            }
            if (customUpDownPrepCategory != null) {
                customUpDownPrepCategory.ValueChangedEvent -= new CustomNumericUpDownControl.ValueChanged(customUpDownPrepCategory_ValueChangedEvent);
            }

            if (buttonRotateView != null) {
                buttonRotateView.Click -= new System.EventHandler(buttonRotateView_Click);
            }
        }

        /// <summary>
        /// Ends commands and unhooks before deselecting; if the refresh from SelectPrepLine tries
        /// to start a command, the parent's IsCloseDown check in the *_CommandExe methods is what
        /// stops it.
        /// </summary>
        public void Closing()
        {
            if (CommandHandler.GetInstance() != null) {
                CommandHandler.GetInstance().EndAllCommands();
                CommandHandler.GetInstance().CommandRunningEvent -= new CommandHandler.CommandRunning(CommandRunningEvent);
            }

            if (mPanelParent != null && mPanelParent.Selection != null) {
                mPanelParent.Selection.Changed -= new ChangedHandler(Selection_Changed);
            }

            SelectPrepLine(null);
            // Saved as a boxed double, which is the type the constructor unboxes when it restores
            // the value.
            AppGlobals.Instance().SetValue("featureDetectPreplineModifyInnerOffset", (double)customUpDownOffset.Value);
        }

        /// <summary>
        /// Releases the handlers and the tooltip and drops the references to the part, lines, curve
        /// and parent before the base Panel cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }

                ReleaseEvents();

                if (mToolTip != null) {
                    mToolTip.RemoveAll();
                    mToolTip.Dispose();
                }

                mPanelParent = null;
                mSelectedPart = null;
                mPrepLines = null;
                mSavedPrepCurve = null;
                mPrep = null;
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Builds a content table with rows for the image (80), the search parameters, the selected
        /// line and a 4-pixel spacer; PanelHeight later overwrites rows 1 and 2. It calls
        /// InitializeControls before layout resumes, once the insertion-direction panel exists.
        /// </summary>
        private void InitializeComponent()
        {
            this.CustomTableLayoutPanelPreparationLinesContent = new CustomTableLayoutPanel();
            this.CustomTableLayoutPanelOperationImage = new CustomTableLayoutPanel();
            this.groupBoxFindPrepLineParameters = new GroupBox();
            this.CustomTableLayoutPanelFindPrepLineParameters = new CustomTableLayoutPanel();
            this.labelAnglePrep = new Label();
            this.radioButtonManualMode = new RadioButton();
            this.radioButtonAutomaticMode = new RadioButton();
            this.label7 = new Label();
            this.label8 = new Label();
            this.buttonOffset = new Button();
            this.buttonResetOffset = new Button();
            this.pictureBoxPrepLineImage = new PictureBox();
            this.maskedTextBoxPrepLineID = new MaskedTextBox();
            this.labelPrepLineTypes = new Label();
            this.comboBoxPrepLineTypes = new ComboBox();
            this.buttonDrawOnSurface = new Button();
            this.CustomTableLayoutPanelType = new CustomTableLayoutPanel();
            this.CustomTableLayoutPanelModePrep = new CustomTableLayoutPanel();
            this.labelModePrep = new Label();
            this.tableLayoutPaneAnglePrep = new CustomTableLayoutPanel();
            this.labelOffsetPrep = new Label();
            this.CustomTableLayoutPanelOffsetPrep = new CustomTableLayoutPanel();
            this.customUpDownAngle = new global::valneVex.Components.CustomNumericUpDownControl();
            this.customUpDownOffset = new global::valneVex.Components.CustomNumericUpDownControl();
            this.labelUndercutPrep = new Label();
            this.checkboxUndercutPrep = new CheckBox();
            this.labelPrepCategory = new Label();
            this.customUpDownPrepCategory = new global::valneVex.Components.CustomNumericUpDownControl();
            this.labelRotateView = new Label();
            this.CustomTableLayoutPanelRotateView = new CustomTableLayoutPanel();
            this.buttonRotateView = new Button();
            this.groupBoxSelectedPrepLine = new GroupBox();
            this.CustomTableLayoutPanelSelectedPrepLine = new CustomTableLayoutPanel();
            this.labelPrepLineCount = new Label();
            this.CustomTableLayoutPanelCount = new CustomTableLayoutPanel();
            this.buttonPrepLinePrev = new Button();
            this.labelContentPrepLinesSelected = new Label();
            this.labelPrepLineOf = new Label();
            this.buttonPrepLineNext = new Button();
            this.labelContentPrepLinesCount = new Label();
            this.labelOffsetMM = new Label();
            this.labelInsertDirLine = new Label();
            this.labelInsertDir = new Label();
            this.operationInsertionDirectionPanel = new OperationInsertionDirectionPanel();
            this.CustomTableLayoutPanelFindPrepLineParameters.SuspendLayout();
            this.CustomTableLayoutPanelCount.SuspendLayout();
            this.CustomTableLayoutPanelSelectedPrepLine.SuspendLayout();
            this.CustomTableLayoutPanelOperationImage.SuspendLayout();
            this.CustomTableLayoutPanelType.SuspendLayout();
            this.CustomTableLayoutPanelModePrep.SuspendLayout();
            this.tableLayoutPaneAnglePrep.SuspendLayout();
            this.CustomTableLayoutPanelOffsetPrep.SuspendLayout();
            this.CustomTableLayoutPanelPreparationLinesContent.SuspendLayout();
            this.CustomTableLayoutPanelRotateView.SuspendLayout();
            this.operationInsertionDirectionPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // CustomTableLayoutPanelPreparationLinesContent
            // 
            this.CustomTableLayoutPanelPreparationLinesContent.ColumnCount = 1;
            this.CustomTableLayoutPanelPreparationLinesContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelPreparationLinesContent.Controls.Add(this.CustomTableLayoutPanelOperationImage, 0, 0);
            this.CustomTableLayoutPanelPreparationLinesContent.Controls.Add(this.groupBoxFindPrepLineParameters, 0, 1);
            this.CustomTableLayoutPanelPreparationLinesContent.Controls.Add(this.groupBoxSelectedPrepLine, 0, 2);
            this.CustomTableLayoutPanelPreparationLinesContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelPreparationLinesContent.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelPreparationLinesContent.Name = "CustomTableLayoutPanelPreparationLinesContent";
            this.CustomTableLayoutPanelPreparationLinesContent.RowCount = 4;
            this.CustomTableLayoutPanelPreparationLinesContent.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 80F));
            this.CustomTableLayoutPanelPreparationLinesContent.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 60F));
            this.CustomTableLayoutPanelPreparationLinesContent.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelPreparationLinesContent.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 4F));
            this.CustomTableLayoutPanelPreparationLinesContent.TabIndex = 0;
            //
            // CustomTableLayoutPanelOperationImage
            //
            this.CustomTableLayoutPanelOperationImage.ColumnCount = 2;
            this.CustomTableLayoutPanelOperationImage.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, Globals.OperationPanelLabelColumnWidth + ControlUtil.GetGroupBoxWidth(null) / 2));
            this.CustomTableLayoutPanelOperationImage.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            this.CustomTableLayoutPanelOperationImage.Controls.Add(this.pictureBoxPrepLineImage, 1, 0); // in horizontal center
            this.CustomTableLayoutPanelOperationImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelOperationImage.Name = "CustomTableLayoutPanelOperationImage";
            this.CustomTableLayoutPanelOperationImage.RowCount = 1;
            this.CustomTableLayoutPanelOperationImage.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelOperationImage.TabIndex = 0;
            this.CustomTableLayoutPanelOperationImage.Margin = new Padding(0);
            this.CustomTableLayoutPanelOperationImage.Padding = new Padding(0);
            //
            // pictureBoxPrepLineImage
            //
            this.pictureBoxPrepLineImage.Anchor = ((AnchorStyles)(AnchorStyles.Left));
            if (Globals.imBmpOperationPrepAuto != null) {
                this.pictureBoxPrepLineImage.Image = Globals.imBmpOperationPrepAuto;
            }
            this.pictureBoxPrepLineImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxPrepLineImage.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBoxPrepLineImage.Name = "buttonPrepLineImage";
            this.pictureBoxPrepLineImage.TabIndex = 9;
            this.pictureBoxPrepLineImage.Click += new System.EventHandler(this.buttonPrepLineImage_Click);
            // 
            // groupBoxFindPrepLineParameters
            // 
            this.groupBoxFindPrepLineParameters.Controls.Add(this.CustomTableLayoutPanelFindPrepLineParameters);
            this.groupBoxFindPrepLineParameters.Dock = DockStyle.Fill;
            this.groupBoxFindPrepLineParameters.Name = "groupBoxFindScrewChannelParameters";
            this.groupBoxFindPrepLineParameters.TabIndex = 29;
            this.groupBoxFindPrepLineParameters.TabStop = false;
            this.groupBoxFindPrepLineParameters.Tag = "General_Parameters";
            this.groupBoxFindPrepLineParameters.Text = "Parameters";
            // 
            // CustomTableLayoutPanelFindPrepLineParameters
            // 
            this.CustomTableLayoutPanelFindPrepLineParameters.ColumnCount = 2;
            this.CustomTableLayoutPanelFindPrepLineParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Absolute, Globals.OperationPanelLabelColumnWidth));
            this.CustomTableLayoutPanelFindPrepLineParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelFindPrepLineParameters.Controls.Add(this.labelPrepLineTypes, 0, 0);
            this.CustomTableLayoutPanelFindPrepLineParameters.Controls.Add(this.CustomTableLayoutPanelType, 1, 0);
            this.CustomTableLayoutPanelFindPrepLineParameters.Controls.Add(this.labelModePrep, 0, 1);
            this.CustomTableLayoutPanelFindPrepLineParameters.Controls.Add(this.CustomTableLayoutPanelModePrep, 1, 1);
            this.CustomTableLayoutPanelFindPrepLineParameters.Controls.Add(this.labelAnglePrep, 0, 2);
            this.CustomTableLayoutPanelFindPrepLineParameters.Controls.Add(this.tableLayoutPaneAnglePrep, 1, 2);
            this.CustomTableLayoutPanelFindPrepLineParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelFindPrepLineParameters.Name = "CustomTableLayoutPanelFindPrepLineParameters";
            this.CustomTableLayoutPanelFindPrepLineParameters.RowCount = 4;
            this.CustomTableLayoutPanelFindPrepLineParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelFindPrepLineParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 64F));
            this.CustomTableLayoutPanelFindPrepLineParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelFindPrepLineParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelFindPrepLineParameters.TabIndex = 0;
            // 
            // labelModePrep
            // 
            this.labelModePrep.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
            this.labelModePrep.AutoSize = true;
            this.labelModePrep.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelModePrep.Name = "label19";
            this.labelModePrep.TabIndex = 20;
            this.labelModePrep.Tag = "General_Mode";
            this.labelModePrep.Text = "Mode:";
            //
            // CustomTableLayoutPanelModePrep
            //
            this.CustomTableLayoutPanelModePrep.ColumnCount = 2;
            this.CustomTableLayoutPanelModePrep.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelModePrep.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Absolute, Globals.StandardSquareButtonSize + 2));
            this.CustomTableLayoutPanelModePrep.Controls.Add(this.radioButtonManualMode, 0, 0);
            this.CustomTableLayoutPanelModePrep.Controls.Add(this.buttonDrawOnSurface, 1, 0);
            this.CustomTableLayoutPanelModePrep.Controls.Add(this.radioButtonAutomaticMode, 0, 1);
            this.CustomTableLayoutPanelModePrep.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelModePrep.Name = "CustomTableLayoutPanelModePrep";
            this.CustomTableLayoutPanelModePrep.RowCount = 2;
            this.CustomTableLayoutPanelModePrep.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Percent, 50F));
            this.CustomTableLayoutPanelModePrep.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Percent, 50F));
            this.CustomTableLayoutPanelModePrep.TabIndex = 21;
            //
            // radioButtonManualMode
            //
            this.radioButtonManualMode.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
            this.radioButtonManualMode.AutoSize = true;
            this.radioButtonManualMode.Name = "radioButtonManualMode";
            this.radioButtonManualMode.TabIndex = 0;
            this.radioButtonManualMode.Tag = "General_Manual";
            this.radioButtonManualMode.Text = "Manual";
            this.radioButtonManualMode.UseVisualStyleBackColor = true;
            //
            // radioButtonAutomaticMode
            //
            this.radioButtonAutomaticMode.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
            this.radioButtonAutomaticMode.AutoSize = true;
            this.radioButtonAutomaticMode.Checked = true;
            this.radioButtonAutomaticMode.Name = "radioButtonAutomaticMode";
            this.radioButtonAutomaticMode.TabIndex = 1;
            this.radioButtonAutomaticMode.TabStop = true;
            this.radioButtonAutomaticMode.Tag = "General_Automatic";
            this.radioButtonAutomaticMode.Text = "Automatic";
            this.radioButtonAutomaticMode.UseVisualStyleBackColor = true;
            this.radioButtonAutomaticMode.CheckedChanged += new System.EventHandler(this.radioButtonAutomaticMode_CheckedChanged);
            //
            // labelAnglePrep
            //
            this.labelAnglePrep.Anchor = ((AnchorStyles)(AnchorStyles.Left));
            this.labelAnglePrep.AutoSize = true;
            this.labelAnglePrep.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelAnglePrep.Name = "labelAnglePrep";
            this.labelAnglePrep.TabIndex = 11;
            this.labelAnglePrep.Tag = "Math_Angle";
            this.labelAnglePrep.Text = "Angle:";
            //
            // tableLayoutPaneAnglePrep
            //
            this.tableLayoutPaneAnglePrep.ColumnCount = 2;
            this.tableLayoutPaneAnglePrep.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Absolute, 60F));
            this.tableLayoutPaneAnglePrep.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPaneAnglePrep.Controls.Add(this.customUpDownAngle, 0, 0);
            this.tableLayoutPaneAnglePrep.Controls.Add(this.label7, 1, 0);
            this.tableLayoutPaneAnglePrep.Dock = DockStyle.Fill;
            this.tableLayoutPaneAnglePrep.Margin = new Padding(0);
            this.tableLayoutPaneAnglePrep.Name = "CustomTableLayoutPanel5";
            this.tableLayoutPaneAnglePrep.RowCount = 1;
            this.tableLayoutPaneAnglePrep.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPaneAnglePrep.TabIndex = 12;
            // 
            // buttonDrawOnSurface
            // 
            this.buttonDrawOnSurface.Dock = DockStyle.Fill;
            this.buttonDrawOnSurface.Margin = new Padding(1);
            this.buttonDrawOnSurface.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonDrawOnSurface.Name = "buttonDrawOnSurface";
            this.buttonDrawOnSurface.TabIndex = 0;
            this.buttonDrawOnSurface.UseVisualStyleBackColor = true;
            this.buttonDrawOnSurface.Click += new System.EventHandler(this.buttonDrawOnSurface_Click);
            // 
            // label7
            // 
            this.label7.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
            this.label7.AutoSize = true;
            this.label7.Name = "label7";
            this.label7.TabIndex = 1;
            this.label7.Tag = "Math_Degrees_Short";
            this.label7.Text = "deg";
            // 
            // customUpDownAngle
            // 
            this.customUpDownAngle.Size = new System.Drawing.Size(100, this.customUpDownAngle.Size.Height+1);
            this.customUpDownAngle.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
            this.customUpDownAngle.Minimum = new decimal(new int[] {
                0,
                0,
                0,
                0});
            this.customUpDownAngle.Maximum = new decimal(new int[] {
                90,
                0,
                0,
                0});
            this.customUpDownAngle.Increment = new decimal(new int[] {
                1,
                0,
                0,
                0});
            this.customUpDownAngle.DecimalPlaces = 0;
            this.customUpDownAngle.ValMode = CustomNumericUpDownControl.ValidationMode.restrictToMinMax; // forbid unconfirmed values
            this.customUpDownAngle.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(this.mCustomUpDownAngle_ValueChanged);
            //
            // labelPrepLineTypes
            //
            this.labelPrepLineTypes.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
            this.labelPrepLineTypes.AutoSize = true;
            this.labelPrepLineTypes.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelPrepLineTypes.Name = "labelPrepLineTypes";
            this.labelPrepLineTypes.TabIndex = 22;
            this.labelPrepLineTypes.Tag = "Form_Operation_FeatureDetect_PrepLineType";
            this.labelPrepLineTypes.Text = "Type";
            //
            // CustomTableLayoutPanelType
            //
            this.CustomTableLayoutPanelType.ColumnCount = 1;
            this.CustomTableLayoutPanelType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelType.Controls.Add(this.comboBoxPrepLineTypes, 0, 0);
            this.CustomTableLayoutPanelType.Dock = DockStyle.Fill;
            this.CustomTableLayoutPanelType.Margin = new Padding(0);
            this.CustomTableLayoutPanelType.Name = "CustomTableLayoutPanelType";
            this.CustomTableLayoutPanelType.RowCount = 1;
            this.CustomTableLayoutPanelType.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelType.TabIndex = 26;
            // 
            // comboBoxPrepLineTypes
            // 
            this.comboBoxPrepLineTypes.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
            this.comboBoxPrepLineTypes.FormattingEnabled = true;
            this.comboBoxPrepLineTypes.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPrepLineTypes.Name = "comboBoxPrepLineTypes";
            this.comboBoxPrepLineTypes.TabIndex = 23;
            this.comboBoxPrepLineTypes.SelectedIndexChanged += new System.EventHandler(this.mPrepLineType_SelectedIndexChanged);
            // 
            // groupBoxSelectedPrepLine
            // 
            this.groupBoxSelectedPrepLine.Controls.Add(CustomTableLayoutPanelSelectedPrepLine);
            this.groupBoxSelectedPrepLine.Dock = DockStyle.Fill;
            this.groupBoxSelectedPrepLine.Name = "groupBoxSelectedPrepLine";
            this.groupBoxSelectedPrepLine.TabIndex = 29;
            this.groupBoxSelectedPrepLine.TabStop = false;
            this.groupBoxSelectedPrepLine.Tag = "Dental_PreparationLine";
            this.groupBoxSelectedPrepLine.Text = "Preparation line";
            // 
            // CustomTableLayoutPanelSelectedPrepLine
            // 
            this.CustomTableLayoutPanelSelectedPrepLine.ColumnCount = 2;
            this.CustomTableLayoutPanelSelectedPrepLine.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Absolute, Globals.OperationPanelLabelColumnWidth));
            this.CustomTableLayoutPanelSelectedPrepLine.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelSelectedPrepLine.Controls.Add(this.labelPrepLineCount, 0, 0);
            this.CustomTableLayoutPanelSelectedPrepLine.Controls.Add(this.CustomTableLayoutPanelCount, 1, 0);
            this.CustomTableLayoutPanelSelectedPrepLine.Controls.Add(this.labelOffsetPrep, 0, 1);
            this.CustomTableLayoutPanelSelectedPrepLine.Controls.Add(this.CustomTableLayoutPanelOffsetPrep, 1, 1);
            this.CustomTableLayoutPanelSelectedPrepLine.Controls.Add(this.labelUndercutPrep, 0, 2);
            this.CustomTableLayoutPanelSelectedPrepLine.Controls.Add(this.checkboxUndercutPrep, 1, 2);
            this.CustomTableLayoutPanelSelectedPrepLine.Controls.Add(this.labelPrepCategory, 0, 3);
            this.CustomTableLayoutPanelSelectedPrepLine.Controls.Add(this.customUpDownPrepCategory, 1, 3);
            this.CustomTableLayoutPanelSelectedPrepLine.Controls.Add(this.labelInsertDirLine, 0, 5);
            this.CustomTableLayoutPanelSelectedPrepLine.Controls.Add(this.labelInsertDir, 0, 6);
            this.CustomTableLayoutPanelSelectedPrepLine.Controls.Add(this.operationInsertionDirectionPanel, 0, 7);
            this.CustomTableLayoutPanelSelectedPrepLine.Controls.Add(this.CustomTableLayoutPanelRotateView, 0, 8);
            this.CustomTableLayoutPanelSelectedPrepLine.Dock = DockStyle.Fill;
            this.CustomTableLayoutPanelSelectedPrepLine.Name = "CustomTableLayoutPanelFindPrepLineParameters";
            this.CustomTableLayoutPanelSelectedPrepLine.RowCount = 10;
            this.CustomTableLayoutPanelSelectedPrepLine.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 36F));
            this.CustomTableLayoutPanelSelectedPrepLine.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelSelectedPrepLine.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelSelectedPrepLine.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelSelectedPrepLine.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 5F));
            this.CustomTableLayoutPanelSelectedPrepLine.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 2F));
            this.CustomTableLayoutPanelSelectedPrepLine.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 22F));
            this.CustomTableLayoutPanelSelectedPrepLine.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 0F));
            this.CustomTableLayoutPanelSelectedPrepLine.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelSelectedPrepLine.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelSelectedPrepLine.TabIndex = 0;
            // 
            // labelPrepLineCount
            // 
            this.labelPrepLineCount.Anchor = ((AnchorStyles)(AnchorStyles.Left));
            this.labelPrepLineCount.AutoSize = true;
            this.labelPrepLineCount.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelPrepLineCount.Name = "labelPrepLineCount";
            this.labelPrepLineCount.TabIndex = 9;
            this.labelPrepLineCount.Tag = "Form_Operation_FeatureDetect_Selection";
            this.labelPrepLineCount.Text = "Selection";
            // 
            // CustomTableLayoutPanelCount
            // 
            this.CustomTableLayoutPanelCount.ColumnCount = 5;
            this.CustomTableLayoutPanelCount.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelCount.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelCount.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelCount.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelCount.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelCount.Controls.Add(this.buttonPrepLinePrev, 0, 0);
            this.CustomTableLayoutPanelCount.Controls.Add(this.labelContentPrepLinesSelected, 1, 0);
            this.CustomTableLayoutPanelCount.Controls.Add(this.buttonPrepLineNext, 2, 0);
            this.CustomTableLayoutPanelCount.Controls.Add(this.labelPrepLineOf, 3, 0);
            this.CustomTableLayoutPanelCount.Controls.Add(this.labelContentPrepLinesCount, 4, 0);
            this.CustomTableLayoutPanelCount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelCount.Margin = new Padding(0);
            this.CustomTableLayoutPanelCount.Name = "CustomTableLayoutPanelCount";
            this.CustomTableLayoutPanelCount.RowCount = 1;
            this.CustomTableLayoutPanelCount.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelCount.TabIndex = 10;
            // 
            // labelContentPrepLinesSelected
            // 
            this.labelContentPrepLinesSelected.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
            this.labelContentPrepLinesSelected.Margin = new Padding(1);
            this.labelContentPrepLinesSelected.Name = "labelContentPrepLinesSelected";
            this.labelContentPrepLinesSelected.TabIndex = 0;
            this.labelContentPrepLinesSelected.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelContentPrepLinesSelected.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // labelContentPrepLinesCount
            // 
            this.labelContentPrepLinesCount.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
            this.labelContentPrepLinesCount.Margin = new Padding(1);
            this.labelContentPrepLinesCount.Name = "labelContentPrepLinesCount";
            this.labelContentPrepLinesCount.TabIndex = 1;
            this.labelContentPrepLinesCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelContentPrepLinesCount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // labelPrepLineOf
            // 
            this.labelPrepLineOf.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
            this.labelPrepLineOf.AutoSize = true;
            this.labelPrepLineOf.Name = "labelPrepLineOf";
            this.labelPrepLineOf.TabIndex = 5;
            this.labelPrepLineOf.Tag = "Form_Operation_FeatureDetect_Of";
            this.labelPrepLineOf.Text = "of";
            this.labelPrepLineOf.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonPrepLinePrev
            // 
            this.buttonPrepLinePrev.Anchor = ((AnchorStyles)(AnchorStyles.Left));
            this.buttonPrepLinePrev.Margin = new Padding(0);
            this.buttonPrepLinePrev.Name = "buttonPrepLinePrev";
            this.buttonPrepLinePrev.TabIndex = 6;
            this.buttonPrepLinePrev.UseVisualStyleBackColor = true;
            this.buttonPrepLinePrev.Click += new System.EventHandler(this.buttonPrepLinePrev_Click);
            // 
            // buttonPrepLineNext
            // 
            this.buttonPrepLineNext.Anchor = ((AnchorStyles)(AnchorStyles.Right));
            this.buttonPrepLineNext.Margin = new Padding(0);
            this.buttonPrepLineNext.Name = "buttonPrepLineNext";
            this.buttonPrepLineNext.TabIndex = 7;
            this.buttonPrepLineNext.UseVisualStyleBackColor = true;
            this.buttonPrepLineNext.Click += new System.EventHandler(this.buttonPrepLineNext_Click);
            // 
            // labelOffsetPrep
            // 
            this.labelOffsetPrep.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
            this.labelOffsetPrep.AutoSize = true;
            this.labelOffsetPrep.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelOffsetPrep.Name = "labelOffset";
            this.labelOffsetPrep.TabIndex = 24;
            this.labelOffsetPrep.Tag = "Form_Operation_FeatureDetect_PrepLineOffset";
            this.labelOffsetPrep.Text = "Offset";
            //
            // CustomTableLayoutPanelOffset
            //
            this.CustomTableLayoutPanelOffsetPrep.ColumnCount = 4;
            this.CustomTableLayoutPanelOffsetPrep.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Absolute, 60F));
            this.CustomTableLayoutPanelOffsetPrep.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelOffsetPrep.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelOffsetPrep.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelOffsetPrep.Controls.Add(this.customUpDownOffset, 0, 0);
            this.CustomTableLayoutPanelOffsetPrep.Controls.Add(this.labelOffsetMM, 1, 0);
            this.CustomTableLayoutPanelOffsetPrep.Controls.Add(this.buttonOffset, 2, 0);
            this.CustomTableLayoutPanelOffsetPrep.Controls.Add(this.buttonResetOffset, 3, 0);
            this.CustomTableLayoutPanelOffsetPrep.Dock = DockStyle.Fill;
            this.CustomTableLayoutPanelOffsetPrep.Margin = new Padding(0);
            this.CustomTableLayoutPanelOffsetPrep.Name = "CustomTableLayoutPanelOffset";
            this.CustomTableLayoutPanelOffsetPrep.RowCount = 1;
            this.CustomTableLayoutPanelOffsetPrep.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelOffsetPrep.TabIndex = 25;
            //
            // label8
            //
            this.label8.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
            this.label8.AutoSize = true;
            this.label8.Name = "label8";
            this.label8.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.label8.TabIndex = 2;
            this.label8.Tag = "General_pieces";
            this.label8.Text = "pieces";
            // 
            // buttonOffset
            // 
            this.buttonOffset.Dock = DockStyle.Fill;
            this.buttonOffset.Margin = new Padding(1);
            this.buttonOffset.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonOffset.Name = "buttonOffset";
            this.buttonOffset.TabIndex = 0;
            this.buttonOffset.UseVisualStyleBackColor = true;
            this.buttonOffset.Click += new System.EventHandler(this.buttonOffset_Click);
            // 
            // buttonResetOffset
            // 
            this.buttonResetOffset.Dock = DockStyle.Fill;
            this.buttonResetOffset.Margin = new Padding(1);
            this.buttonResetOffset.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonResetOffset.Name = "buttonResetOffset";
            this.buttonResetOffset.TabIndex = 1;
            this.buttonResetOffset.UseVisualStyleBackColor = true;
            this.buttonResetOffset.Click += new System.EventHandler(this.buttonResetOffset_Click);
            // 
            // maskedTextBoxPrepLineID
            // 
            this.maskedTextBoxPrepLineID.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
            this.maskedTextBoxPrepLineID.Name = "maskedTextBoxPrepLineID";
            this.maskedTextBoxPrepLineID.ReadOnly = true;
            this.maskedTextBoxPrepLineID.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.maskedTextBoxPrepLineID.TabIndex = 9;
            // 
            // customUpDownOffset
            // 
            this.customUpDownOffset.Size = new System.Drawing.Size(100, this.customUpDownOffset.Size.Height + 1);
            this.customUpDownOffset.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
            this.customUpDownOffset.Margin = new Padding(1);
            this.customUpDownOffset.Minimum = new decimal(new int[] {
                2,
                0,
                0,
                -2147483648});
            this.customUpDownOffset.Maximum = new decimal(new int[] {
                2,
                0,
                0,
                0});
            this.customUpDownOffset.Increment = new decimal(new int[] {
                5,
                0,
                0,
                131072});
            this.customUpDownOffset.Value = new decimal(new int[] {
                0,
                0,
                0,
                0});
            this.customUpDownOffset.DecimalPlaces = Globals.NrDecimalDigits();
            this.customUpDownOffset.ValMode = CustomNumericUpDownControl.ValidationMode.restrictToMinMaxPartial; // accept range as you type
            // 
            // labelOffsetMM
            // 
            this.labelOffsetMM.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
            this.labelOffsetMM.AutoSize = true;
            this.labelOffsetMM.Name = "labelOffsetMM";
            this.labelOffsetMM.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelOffsetMM.TabIndex = 0;
            this.labelOffsetMM.Tag = "Math_Millimeter_Short";
            this.labelOffsetMM.Text = "mm";

            // ------------ undercut properties
            //
            // labelUndercut
            //
            this.labelUndercutPrep.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
            this.labelUndercutPrep.AutoSize = true;
            this.labelUndercutPrep.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelUndercutPrep.Name = "labelUndercutPrep";
            this.labelUndercutPrep.TabIndex = 24;
            this.labelUndercutPrep.Tag = "Form_Operation_FeatureDetect_UseUndercuts";
            this.labelUndercutPrep.Text = "Has undercuts";
            //
            // checkboxUndercut
            //
            this.checkboxUndercutPrep.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
            this.checkboxUndercutPrep.AutoSize = true;
            this.checkboxUndercutPrep.Margin = new Padding(4, 4, 4, 4);
            this.checkboxUndercutPrep.Name = "checkboxUndercutPrep";
            this.checkboxUndercutPrep.TabIndex = 5;
            this.checkboxUndercutPrep.UseVisualStyleBackColor = true;
            this.checkboxUndercutPrep.CheckedChanged += new System.EventHandler(this.checkboxUndercutPrep_CheckedChanged);
            // ------- Category
            //
            // labelPrepCategory
            //
            this.labelPrepCategory.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
            this.labelPrepCategory.AutoSize = true;
            this.labelPrepCategory.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelPrepCategory.Name = "labelPrepCategory";
            this.labelPrepCategory.TabIndex = 24;
            this.labelPrepCategory.Tag = "General_Category";
            this.labelPrepCategory.Text = "Category";
            //
            // customUpDownPrepCategory
            // 
            this.customUpDownPrepCategory.Size = new System.Drawing.Size(100, this.customUpDownPrepCategory.Size.Height + 1);
            this.customUpDownPrepCategory.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
            this.customUpDownPrepCategory.Minimum = new decimal(new int[] {
                1,
                0,
                0,
                0});
            this.customUpDownPrepCategory.Maximum = new decimal(new int[] {
                1000000,
                0,
                0,
                0});
            this.customUpDownPrepCategory.Increment = new decimal(new int[] {
                1,
                0,
                0,
                0});
            this.customUpDownPrepCategory.Value = new decimal(new int[] {
                1,
                0,
                0,
                0});
            this.customUpDownPrepCategory.DecimalPlaces = 0;
            this.customUpDownPrepCategory.ValMode = CustomNumericUpDownControl.ValidationMode.restrictToMinMax; // forbid unconfirmed values
            this.customUpDownPrepCategory.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(this.customUpDownPrepCategory_ValueChangedEvent);
            // 
            // labelInsDirLine
            // 
            this.CustomTableLayoutPanelSelectedPrepLine.SetColumnSpan(this.labelInsertDirLine, 2);
            this.labelInsertDirLine.Name = "labelInsertDirLine";
            ControlUtil.SetLabelToSeparatorLine(ref labelInsertDirLine, Orientation.Horizontal);
            // 
            // labelInsDir
            // 
            this.CustomTableLayoutPanelSelectedPrepLine.SetColumnSpan(this.labelInsertDir, 2);
            this.labelInsertDir.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
            this.labelInsertDir.AutoSize = true;
            this.labelInsertDir.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelInsertDir.Name = "labelInsertDir";
            this.labelInsertDir.TabIndex = 15;
            this.labelInsertDir.Tag = "Form_Operation_FeatureDetect_InsertDir";
            this.labelInsertDir.Text = "Insertion direction";
            this.labelInsertDir.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // operationInsertionDirectionPanel
            // 
            this.operationInsertionDirectionPanel.Dock = DockStyle.Fill;

            // rotate
            this.CustomTableLayoutPanelPreparationLinesContent.SetColumnSpan(this.operationInsertionDirectionPanel, 2);
            this.CustomTableLayoutPanelPreparationLinesContent.SetColumnSpan(this.CustomTableLayoutPanelRotateView, 2);
            //
            // CustomTableLayoutPanelRotateView
            //
            this.CustomTableLayoutPanelRotateView.ColumnCount = 2;
            this.CustomTableLayoutPanelRotateView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelRotateView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Absolute, 103F));
            this.CustomTableLayoutPanelRotateView.Controls.Add(this.labelRotateView, 0, 0);
            this.CustomTableLayoutPanelRotateView.Controls.Add(this.buttonRotateView, 1, 0);
            this.CustomTableLayoutPanelRotateView.Dock = DockStyle.Fill;
            this.CustomTableLayoutPanelRotateView.Margin = new Padding(0);
            this.CustomTableLayoutPanelRotateView.Name = "CustomTableLayoutPanelRotateView";
            this.CustomTableLayoutPanelRotateView.RowCount = 1;
            this.CustomTableLayoutPanelRotateView.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelRotateView.TabIndex = 10;
            // 
            // labelRotateView
            // 
            this.labelRotateView.Anchor = ((AnchorStyles)(AnchorStyles.Left));
            this.labelRotateView.AutoSize = true;
            this.labelRotateView.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelRotateView.Name = "labelRotateView";
            this.labelRotateView.TabIndex = 9;
            this.labelRotateView.Tag = "Menu_Prep_SetViewToInsertDir";
            this.labelRotateView.Text = "Rotate view to insertion direction";
            // 
            // buttonRotateView
            // 
            this.buttonRotateView.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
            this.buttonRotateView.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonRotateView.Name = "buttonRotateView";
            this.buttonRotateView.TabIndex = 1;
            this.buttonRotateView.UseVisualStyleBackColor = true;
            this.buttonRotateView.Tag = "General_Update";
            this.buttonRotateView.Text = "Update";
            this.buttonRotateView.Click += new System.EventHandler(this.buttonRotateView_Click);
            ControlUtil.SetControlToFixedHeight(buttonRotateView, Globals.StandardDialogButtonSize);

            this.InitializeControls();

            // 
            // OperationFeatureDetection_PrepLinePanel
            // 
            this.CustomTableLayoutPanelFindPrepLineParameters.ResumeLayout(false);
            this.CustomTableLayoutPanelCount.ResumeLayout(false);
            this.CustomTableLayoutPanelSelectedPrepLine.ResumeLayout(false);
            this.CustomTableLayoutPanelOperationImage.ResumeLayout(false);
            this.operationInsertionDirectionPanel.ResumeLayout(false);
            this.CustomTableLayoutPanelType.ResumeLayout(false);
            this.CustomTableLayoutPanelModePrep.ResumeLayout(false);
            this.CustomTableLayoutPanelModePrep.PerformLayout();
            this.tableLayoutPaneAnglePrep.ResumeLayout(false);
            this.tableLayoutPaneAnglePrep.PerformLayout();
            this.CustomTableLayoutPanelOffsetPrep.ResumeLayout(false);
            this.CustomTableLayoutPanelPreparationLinesContent.ResumeLayout(false);
            this.CustomTableLayoutPanelRotateView.ResumeLayout(false);
            this.ResumeLayout(false);
            this.Dock = System.Windows.Forms.DockStyle.Fill;

            // initially add complete table layout to tab
            this.Controls.Add(this.CustomTableLayoutPanelPreparationLinesContent);
            this.Margin = new Padding(0);
            this.Padding = new Padding(0);
        }
        #endregion

        private CustomTableLayoutPanel CustomTableLayoutPanelPreparationLinesContent;
        private CustomTableLayoutPanel CustomTableLayoutPanelOperationImage;
        private GroupBox groupBoxFindPrepLineParameters;
        private CustomTableLayoutPanel CustomTableLayoutPanelFindPrepLineParameters;
        private Label labelAnglePrep;
        private Label label7;
        private Label label8;
        private RadioButton radioButtonManualMode;
        private RadioButton radioButtonAutomaticMode;
        private Label labelPrepLineTypes;
        private ComboBox comboBoxPrepLineTypes;
        private Button buttonDrawOnSurface;
        private CustomTableLayoutPanel CustomTableLayoutPanelType;
        private CustomTableLayoutPanel CustomTableLayoutPanelModePrep;
        private Label labelModePrep;
        /// <summary>
        /// Its image shows which command stage is running, and a click loads prep lines through
        /// buttonPrepLineImage_Click.
        /// </summary>
        private PictureBox pictureBoxPrepLineImage;
        private GroupBox groupBoxSelectedPrepLine;
        private CustomTableLayoutPanel tableLayoutPaneAnglePrep;
        /// <summary>
        /// Source of PrepLineDetectAngle: whole degrees from 0 to 90, with input held to that
        /// range.
        /// </summary>
        private CustomNumericUpDownControl customUpDownAngle;
        private Label labelPrepLineCount;
        private CustomTableLayoutPanel CustomTableLayoutPanelSelectedPrepLine;
        /// <summary>
        /// Read-only; SelectedPrepLineID reads it and SetPrepLineCount clears it.
        /// </summary>
        private MaskedTextBox maskedTextBoxPrepLineID;


        private Label labelPrepLineOf;
        private Label labelContentPrepLinesCount;
        /// <summary>
        /// Shows the 1-based index of the selected line, or nothing when none is selected; its
        /// height also sizes the square navigation buttons.
        /// </summary>
        private Label labelContentPrepLinesSelected;
        private Button buttonPrepLinePrev;
        private Button buttonPrepLineNext;
        private CustomTableLayoutPanel CustomTableLayoutPanelCount;
        private Label labelOffsetPrep;
        private CustomTableLayoutPanel CustomTableLayoutPanelOffsetPrep;
        /// <summary>
        /// Value in millimetres passed to PreplineModifyToInner; Closing saves it in AppGlobals and
        /// the constructor reads it back.
        /// </summary>
        private CustomNumericUpDownControl customUpDownOffset;
        private Label labelOffsetMM;
        private Button buttonOffset;
        private Button buttonResetOffset;
        private Label labelUndercutPrep; // text label
        private CheckBox checkboxUndercutPrep;
        private Label labelPrepCategory; // text label
        /// <summary>
        /// Category of a selected Surface line, from 1 to 1000000; it is enabled only for that
        /// type.
        /// </summary>
        private CustomNumericUpDownControl customUpDownPrepCategory;
        private Label labelInsertDirLine;
        private Label labelInsertDir;
        /// <summary>
        /// Hosts the angle readout; PanelHeight sizes row 7 of the selected-line table from this
        /// panel's own PanelHeight.
        /// </summary>
        private OperationInsertionDirectionPanel operationInsertionDirectionPanel;
        private Label labelRotateView;
        private CustomTableLayoutPanel CustomTableLayoutPanelRotateView;
        private Button buttonRotateView;
    }
}
