/*
 * A docked panel that tilts, centers, rotates and locks rotation of the single nested part that is
 * selected. The constructor builds the controls, collapses layout rows that the AppGlobals flags
 * hide, sizes the panel, and then LoadSettings restores the last angle and axis choices and turns
 * controls off according to the cl checks. InitializePartControl binds the panel to the selection
 * and subscribes mSelection_Changed, which keeps the three groups enabled only while exactly one
 * NestedPart is selected. Buttons run commands through CommandHandler. CloseDown unsubscribes and
 * calls SaveSettings, so choices persist only when CloseDown runs.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

using InfoBox;

using WeifenLuo.WinFormsUI.Docking;

using Sylenix.Dental;

using landaRex;
using valneVex.Components;
using valneVex.Settings.Panels;

using valneVex.AppLogic;
using valneVex.Commands;
using valneVex;
using valneVex.Graphics;

using qualaRen.Commands;

namespace qualaRen
{
    public class OperationTiltPartPanel : OperationBasePanel
    {
        /// <summary>
        /// The part that the lock button and the rotation-optimization enable state refer to.
        /// InitializePartControl and mSelection_Changed set it, and it stays null before that, so
        /// the helpers that read it return early.
        /// </summary>
        private NestedPart mSelectedPart;
        
        /// <summary>
        /// Angle spinner created in code rather than in InitializeComponent. Its range is 0 to 90
        /// until LoadSettings replaces the maximum.
        /// </summary>
        private CustomNumericUpDownControl mCustomUpDownAngle;

        /// <summary>
        /// True when at least one of the two cl checks passes. It gates SaveSettings, the
        /// rotation-optimization button and most tilt controls.
        /// </summary>
        private bool tiltingEnabled;
        /// <summary>
        /// When false, LoadSettings forces inclination mode and disables the angle row.
        /// </summary>
        private bool hightEnabled;
        private bool inclinationEnabled;

        private System.ComponentModel.IContainer components = null;
        private CustomTableLayoutPanel CustomTableLayoutPanelParameters;
        private Label labelMaxTiltAngle;
        private Label labelTiltToMinHeight;
        private CustomTableLayoutPanel CustomTableLayoutPanel5;
        private MaskedTextBox maskedTextBox2;
        private Label label10;
        private CustomTableLayoutPanel CustomTableLayoutPanel3;
        private Label label4;
        private Button buttonTiltToMinHeight;
        private Button buttonCenterPart;
        private Button buttonResetTilt;
        private PictureBox pictureBoxTiltPart;
        private Label labelReset;
        private Label labelCenter;
        private GroupBox groupBoxMachine;
        private CustomTableLayoutPanel CustomTableLayoutPanelMachine;
        private Label labelRotationAxis;
        private CheckBox checkBoxRotationAxisY;
        private CheckBox checkBoxRotationAxisX;
        private GroupBox groupBoxPositionPart;
        private CustomTableLayoutPanel CustomTableLayoutPanelPositionPart;
        private Label labelRotationOpt;
        private GroupBox groupBoxTiltPart;
        private Button buttonRotationOpt;
        private Label labelRotate180;
        private Button buttonRotate180;
        private Label labelLockUnlockRotation;
        private Button buttonLockUnlockRotation;
        private CustomTableLayoutPanel CustomTableLayoutPanelTiltPart;
        private Label labelTiltAxisLock;
        private RadioButton radioButtonRotationAxis;
        private RadioButton radioButtonAbitraryAxis;
        private CheckBox checkBoxTiltAxisLock;
        private Label labelMinimizing;
        private RadioButton radioButtonHeight;
        private RadioButton radioButtonInclination;
        private CustomTableLayoutPanel CustomTableLayoutPanelMinimizing;

        /// <summary>
        /// Order matters here. InitializeComponent must run before InitializeNumericUpDown, because
        /// the spinner is added into CustomTableLayoutPanel3, and LoadSettings runs only after
        /// sizing.
        /// </summary>
        public OperationTiltPartPanel()
        {

            // Set Panel default font
            this.Font = SystemFonts.MessageBoxFont;

            //
            // Required for Windows Form Designer support.
            //
            InitializeComponent();
            
            InitializeNumericUpDown();

            //
            // Set label fonts and resize them to prevent cut words.
            //
            Globals.SetLabelFont(this);

            //
            // Picture box with image
            //
            ControlUtil.InitializeOperationImage(CustomTableLayoutPanelParameters, pictureBoxTiltPart);

            // Both axis boxes start unchecked, so this initial call disables the tilt-axis lock
            // and the rotation-axis radio and checks the arbitrary-axis radio.
            RotationAxisCheckChanged();

            // A missing setting (null) counts as visible, so only an explicit false hides the
            // machine group and collapses its row to zero height.
            if (AppGlobals.Instance().GetValue("tiltingMachineAxisVisible") != null && (bool)AppGlobals.Instance().GetValue("tiltingMachineAxisVisible") == false)
            {
                groupBoxMachine.Visible = false;
                CustomTableLayoutPanelParameters.RowStyles[1] = new RowStyle(SizeType.Absolute, 0);
            }

            if (AppGlobals.Instance().GetValue("tiltingMaxAngleVisible") != null && (bool)AppGlobals.Instance().GetValue("tiltingMaxAngleVisible") == false)
            {
                // The row height is read before the row is collapsed, then subtracted from the
                // tilt group's outer row. Example: 260 minus the 35-high max-angle row leaves 225.
                float maxAngleRowHeight = CustomTableLayoutPanelTiltPart.RowStyles[2].Height;
                ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelTiltPart, 2, 0, false);

                CustomTableLayoutPanelParameters.RowStyles[3] = new RowStyle(SizeType.Absolute, CustomTableLayoutPanelParameters.RowStyles[3].Height - maxAngleRowHeight);
            }

            if (AppGlobals.Instance().GetValue("tiltRotationLockVisible") != null && (bool)AppGlobals.Instance().GetValue("tiltRotationLockVisible") == false)
            {
                // Same shrink for the rotation-lock row. If both rows are hidden, 260 - 35 - 35 =
                // 190.
                float lockRotationRowHeight = CustomTableLayoutPanelTiltPart.RowStyles[3].Height;
                ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelTiltPart, 3, 0, false);

                CustomTableLayoutPanelParameters.RowStyles[3] = new RowStyle(SizeType.Absolute, CustomTableLayoutPanelParameters.RowStyles[3].Height - lockRotationRowHeight);
            }

            //
            // Initialize sizes including language change
            //
            Height = this.BasisHeight;
            // Reading BasisHeight also rewrites row visibility and the heights of rows 2 and 3, so
            // it must come after the hiding steps above.
            Width = (int)Math.Round((double)Globals.OperationPanelMinWidth);
            

            SetLockedSize();

            LoadSettings();

            this.radioButtonHeight.CheckedChanged += new System.EventHandler(this.radioButtonHeight_CheckedChanged);
        }

        /// <summary>
        /// Each decimal(int[4]) call builds a whole number from the low word, with the other words
        /// and flags at zero. The spinner ends up accepting integers 0–90 in steps of 1, with a
        /// default of 20.
        /// </summary>
        private void InitializeNumericUpDown()
        {
            this.mCustomUpDownAngle = new CustomNumericUpDownControl();
            // Keeps the designer's default height plus one pixel and fixes the width at 100 before
            // the anchors stretch it.
            this.mCustomUpDownAngle.Size = new System.Drawing.Size(100, mCustomUpDownAngle.Size.Height + 1);
            this.CustomTableLayoutPanel3.Controls.Add(this.mCustomUpDownAngle, 0, 0);
            this.mCustomUpDownAngle.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.mCustomUpDownAngle.Minimum = new decimal(new int[4] { 0, 0, 0, 0 });
            this.mCustomUpDownAngle.Maximum = new decimal(new int[4] { 90, 0, 0, 0 });
            this.mCustomUpDownAngle.Increment = new decimal(new int[4] { 1, 0, 0, 0 });
            this.mCustomUpDownAngle.DecimalPlaces = 0;
            this.mCustomUpDownAngle.ValMode = CustomNumericUpDownControl.ValidationMode.ValQuote;

            this.mCustomUpDownAngle.Value = new decimal(new int[] { 20, 0, 0, 0 });
        }

        /// <summary>
        /// A getter with side effects. Every read re-applies the hidden or visible state of the
        /// machine, max-angle and rotation-lock rows and resizes the position and tilt rows. It
        /// then returns the base height plus the parameters table's total height.
        /// </summary>
        protected override int BasisHeight
        {
            get
            {
                if (AppGlobals.Instance().GetValue("tiltingMachineAxisVisible") != null && (bool)AppGlobals.Instance().GetValue("tiltingMachineAxisVisible") == false)
                {
                    ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelParameters, 1, 0, false);
                }
                else
                {
                    // When the machine row is visible, it is sized to the group box's absolute
                    // height rather than keeping the designer's 60.
                    ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelParameters, 1, ControlUtil.GetControlAbsoluteHeight(groupBoxMachine, false), true);
                }
                if (AppGlobals.Instance().GetValue("tiltingMaxAngleVisible") != null && (bool)AppGlobals.Instance().GetValue("tiltingMaxAngleVisible") == false)
                {
                    ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelTiltPart, 2, 0, false);
                }
                if (AppGlobals.Instance().GetValue("tiltRotationLockVisible") != null && (bool)AppGlobals.Instance().GetValue("tiltRotationLockVisible") == false)
                {
                    ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelTiltPart, 3, 0, false);
                }
                // Rows 2 and 3 track their group boxes. This overwrites the shrunken row 3 height
                // that the constructor computed.
                CustomTableLayoutPanelParameters.RowStyles[2] = new RowStyle(SizeType.Absolute, ControlUtil.GetControlAbsoluteHeight(groupBoxPositionPart, false));
                CustomTableLayoutPanelParameters.RowStyles[3] = new RowStyle(SizeType.Absolute, ControlUtil.GetControlAbsoluteHeight(groupBoxTiltPart, false));

                return (int)(base.BasisHeight
                    + ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelParameters));
            }
        }

        /// <summary>
        /// Restores the spinner and axis state from AppGlobals, then derives the cl-based flags and
        /// disables whatever they forbid.
        /// </summary>
        private void LoadSettings()
        {           
            // Load settings
            if (AppGlobals.Instance() != null)
            {
                int maxAngleLimit = (int)AppGlobals.Instance().GetValue("tiltingMaxAngleUpperBound");

                // A limit of zero or less keeps the current maximum of 90.
                if (maxAngleLimit > 0)
                {
                    this.mCustomUpDownAngle.Maximum = (decimal)maxAngleLimit;
                }

                int val = (int)AppGlobals.Instance().GetValue("tiltingMaxAngleLastEntered");
                // A stored value of zero or less keeps the default of 20. Larger values are
                // clamped. Example: with a limit of 45 and a last value of 60, the spinner shows
                // 45.
                if (val > 0)
                {
                    if ((decimal)val <= this.mCustomUpDownAngle.Maximum)
                    {
                        this.mCustomUpDownAngle.Value = (decimal)val;
                    }
                    else
                    {
                        this.mCustomUpDownAngle.Value = this.mCustomUpDownAngle.Maximum;
                    }

                }

                // Axis choices are restored only when tiltingLockToAxis is true. Checking a box
                // fires its CheckedChanged handler, which enables the tilt-axis lock and the
                // rotation-axis radio.
                bool rotAxisVal = (bool)AppGlobals.Instance().GetValue("tiltingLockToAxis");
                if (rotAxisVal == true)
                {
                    rotAxisVal = (bool)AppGlobals.Instance().GetValue("tiltingUseYAxis");
                    if (rotAxisVal == true)
                    {
                        this.checkBoxRotationAxisY.Checked = true;
                    }
                    else
                    {
                        this.checkBoxRotationAxisX.Checked = true;
                    }

                    // The tilt-axis lock is restored only inside the axis branch. By the time it
                    // is set, the checkbox has already been enabled by the axis check.
                    rotAxisVal = (bool)AppGlobals.Instance().GetValue("tiltingLockAxis");
                    if (rotAxisVal == true)
                    {
                       this.checkBoxTiltAxisLock.Checked = true;
                    }
                }
            }


            hightEnabled = hyperDENT.cl("heightmin");
            inclinationEnabled = hyperDENT.cl("inclinationmin");

            if(!hightEnabled  && !inclinationEnabled)
            {
                tiltingEnabled = false;
            }
            else
            {
                tiltingEnabled = true;
            }
            
            // Disable machine axis if not installed
            if (tiltingEnabled == false)
            {
                // Unchecking the axis boxes below fires their handlers, which leaves the tilt-axis
                // lock disabled and the arbitrary-axis radio checked.
                GenericSettingsBasePanel.SetControlUserEditEnabled(groupBoxMachine, false);
                this.checkBoxRotationAxisX.Checked = false;
                this.checkBoxRotationAxisY.Checked = false;
                this.buttonRotationOpt.Enabled = false;
                this.mCustomUpDownAngle.Enabled = false;
                GenericSettingsBasePanel.SetControlUserEditEnabled(checkBoxTiltAxisLock, false);
                this.radioButtonAbitraryAxis.Enabled = false;
                this.radioButtonRotationAxis.Enabled = false;
                this.buttonTiltToMinHeight.Enabled = false;
                GenericSettingsBasePanel.SetControlUserEditEnabled(groupBoxTiltPart, false);
            }

            if (hightEnabled == false)
            {
                // Checking inclination unchecks height, because both radios share
                // CustomTableLayoutPanelMinimizing as their container.
                this.radioButtonInclination.Checked = true;
                this.radioButtonHeight.Enabled = false;
                GenericSettingsBasePanel.SetControlUserEditEnabled(CustomTableLayoutPanel3, false);
            }
        }

        /// <summary>
        /// Writes nothing when tilting is disabled, so settings from an earlier session stay in
        /// place.
        /// </summary>
        private void SaveSettings()
        {
            if (AppGlobals.Instance() != null && tiltingEnabled==true)
            {
                AppGlobals.Instance().SetValue("tiltingMaxAngleLastEntered", (int)this.mCustomUpDownAngle.Value);

                // X has no key of its own. X alone is stored as tiltingLockToAxis=true with
                // tiltingUseYAxis=false, which LoadSettings reads back as X.
                if (this.checkBoxRotationAxisX.Checked == true || this.checkBoxRotationAxisY.Checked == true)
                {
                    AppGlobals.Instance().SetValue("tiltingLockToAxis", true);

                    if (this.checkBoxRotationAxisY.Checked == true)
                    {
                        AppGlobals.Instance().SetValue("tiltingUseYAxis", true);
                    }
                    else
                    {
                        AppGlobals.Instance().SetValue("tiltingUseYAxis", false);
                    }
                }
                else
                {
                    AppGlobals.Instance().SetValue("tiltingLockToAxis", false);
                    AppGlobals.Instance().SetValue("tiltingUseYAxis", false);
                    AppGlobals.Instance().SetValue("tiltingUseNegAxis", false);
                }

                AppGlobals.Instance().SetValue("tiltingLockAxis", this.checkBoxTiltAxisLock.Checked);

                // A failed save is shown in an error box and not rethrown, so CloseDown still
                // reaches base.CloseDown.
                try
                {
                    AppGlobals.Instance().Save();
                }
                catch (Exception excep)
                {
                    Globals.ShowMessageBox(excep.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK,
                    InformationBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Returns true only when the base succeeds and the view, its scene and the selection are
        /// non-null. The first selected object must also be a NestedPart with a non-null Part. Only
        /// that first object is taken, and only on success is the change handler subscribed.
        /// </summary>
        public override bool InitializePartControl(DockPanel dockPanel, ModelView3D modelView, ObjectSelection selection, bool saveRestoreView)
        {
            if (base.InitializePartControl(dockPanel, modelView, selection, saveRestoreView))
            {
                if (modelView != null)
                {
                    if (modelView.Handler.Scene != null)
                    {
                        if (selection != null)
                        {
                            mSelectedPart = ((object[])selection.GetObjects())[0] as NestedPart;
                            if (mSelectedPart != null)
                            {
                                if (mSelectedPart.Part != null)
                                {
                                    mSelection.Changed += new ChangedHandler(mSelection_Changed);
                                    SetRotationOptEnabled();
                                    UpdateButtonLockUnlockRotation();
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The check uses an exact type comparison, so subclasses of NestedPart also disable the
        /// groups. In that case mSelectedPart keeps the previous part.
        /// </summary>
        private void mSelection_Changed(object obj)
        {
            if (((object[])mSelection.GetObjects()).Length != 1 || ((object[])mSelection.GetObjects())[0].GetType() != typeof(NestedPart))
            {
                GenericSettingsBasePanel.SetControlUserEditEnabled(groupBoxMachine, false);
                GenericSettingsBasePanel.SetControlUserEditEnabled(groupBoxPositionPart, false);
                GenericSettingsBasePanel.SetControlUserEditEnabled(groupBoxTiltPart, false);
               
                return;
            }

            // After a valid selection, the groups are re-enabled and the button states are
            // recomputed for the new part.
            mSelectedPart = ((object[])mSelection.GetObjects())[0] as NestedPart;
            GenericSettingsBasePanel.SetControlUserEditEnabled(groupBoxMachine, true);
            GenericSettingsBasePanel.SetControlUserEditEnabled(groupBoxPositionPart, true);
            GenericSettingsBasePanel.SetControlUserEditEnabled(groupBoxTiltPart, true);

            SetRotationOptEnabled();

            UpdateButtonLockUnlockRotation();
        }

        /// <summary>
        /// Removing a freshly created delegate works because delegates compare equal by target and
        /// method. The settings are saved before the base class tears down.
        /// </summary>
        public override void CloseDown()
        {
            if (mSelection != null)
            {
                mSelection.Changed -= new ChangedHandler(mSelection_Changed);
            }

            SaveSettings();

            base.CloseDown();
        }

        /// <summary>
        /// X wins over Y, and with no axis checked, NoAxisAlignment is passed. The command receives
        /// the angle, a fixed 1, the axis, the rotation-axis radio and the tilt-axis lock. The wait
        /// cursor is disposed when the using block ends.
        /// </summary>
        private void buttonTiltToMinHeight_Click(object sender, EventArgs e)
        {
            if (CommandHandler.GetInstance() != null)
            {
                using (WaitCursor cursor = WaitCursor.Show())
                {
                    ERotAxis axis = ERotAxis.NoAxisAlignment;

                    if (this.checkBoxRotationAxisX.Checked == true)
                    {
                        axis = ERotAxis.AxisX;
                    }
                    else if (this.checkBoxRotationAxisY.Checked == true)
                    {
                        axis = ERotAxis.AxisY;
                    }

                    if (this.radioButtonHeight.Checked == true)
                    {
                        CommandHandler.GetInstance().CommandExe(new MinimizeHeight((double)this.mCustomUpDownAngle.Value, 1, axis, this.radioButtonRotationAxis.Checked, this.checkBoxTiltAxisLock.Checked));
                    }
                    else
                    {
                        CommandHandler.GetInstance().CommandExe(new MinimizeInclination((double)this.mCustomUpDownAngle.Value, 1, axis, this.radioButtonRotationAxis.Checked, this.checkBoxTiltAxisLock.Checked));
                    }
                }
            }
            // Tilting can change IsTilted, which decides whether rotation optimization stays
            // enabled.
            SetRotationOptEnabled();

        }

        private void buttonResetTilt_Click(object sender, EventArgs e)
        {
            if (CommandHandler.GetInstance() != null)
            {
                CommandHandler.GetInstance().CommandExe(new ResetTilting());
            }
            // After a reset, the part may no longer be tilted, so rotation optimization may become
            // available again.
            SetRotationOptEnabled();
        }

        private void buttonCenterPart_Click(object sender, EventArgs e)
        {
            if (CommandHandler.GetInstance() != null)
            {
                CommandHandler.GetInstance().CommandExe(new CenterPart());
            }

        }


        /// <summary>
        /// Checking X unchecks Y, which fires Y's handler. That handler sees Y unchecked and only
        /// reruns RotationAxisCheckChanged, so the shared update runs twice for one click.
        /// </summary>
        private void checkBoxRotationAxisX_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxRotationAxisX.Checked == true && this.checkBoxRotationAxisY.Checked == true)
            {
                this.checkBoxRotationAxisY.Checked = false;
            }

            RotationAxisCheckChanged();

        }

        private void checkBoxRotationAxisY_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxRotationAxisY.Checked == true && this.checkBoxRotationAxisX.Checked == true)
            {
                this.checkBoxRotationAxisX.Checked = false;
            }

            RotationAxisCheckChanged();

        }

        /// <summary>
        /// Without an axis, checking the arbitrary-axis radio also clears the rotation-axis radio,
        /// because both sit in CustomTableLayoutPanelTiltPart.
        /// </summary>
        private void RotationAxisCheckChanged()
        {
            if (this.checkBoxRotationAxisY.Checked == true || this.checkBoxRotationAxisX.Checked == true)
            {
                GenericSettingsBasePanel.SetControlUserEditEnabled(checkBoxTiltAxisLock, true);
                this.radioButtonRotationAxis.Enabled = true;
            }else
            {
                GenericSettingsBasePanel.SetControlUserEditEnabled(checkBoxTiltAxisLock, false);
                this.radioButtonRotationAxis.Enabled = false;
                this.radioButtonAbitraryAxis.Checked = true;
            }
        }

        /// <summary>
        /// Uses X when X is checked and Y in every other case. After running, it switches the tilt
        /// mode to rotation axis.
        /// </summary>
        private void buttonRotationOpt_Click(object sender, EventArgs e)
        {
            if (CommandHandler.GetInstance() != null)
            {
                if (this.checkBoxRotationAxisX.Checked == true)
                {
                    CommandHandler.GetInstance().CommandExe(new AxisRotationOptimization(ERotAxis.AxisX));
                }
                else
                {
                    CommandHandler.GetInstance().CommandExe(new AxisRotationOptimization(ERotAxis.AxisY));
                }

                this.radioButtonRotationAxis.Checked = true;
            }
            
        }

        private void buttonRotate180_Click(object sender, EventArgs e)
        {
            if (CommandHandler.GetInstance() != null)
            {
                CommandHandler.GetInstance().CommandExe(new Rotate180());
            }
        }

        private void buttonLockUnlockRotation_Click(object sender, EventArgs e)
        {
            // The button's Tag holds its current action. "General_Lock" means the part is unlocked
            // and this click locks it.
            if (buttonLockUnlockRotation.Tag.ToString() == "General_Lock")
            {
                mSelectedPart.RotationUserLock = true;
            }
            else
            {
                mSelectedPart.RotationUserLock = false;
            }

            UpdateButtonLockUnlockRotation();
        }

        /// <summary>
        /// Both Tag and Text are swapped together so that the next click and the translated
        /// captions match the part's lock state. Example: a locked part shows Unlock and "Unlock
        /// rotation".
        /// </summary>
        private void UpdateButtonLockUnlockRotation()
        {
            if (mSelectedPart == null)
            {
                return;
            }

            if (mSelectedPart.RotationUserLock == true)
            {
                buttonLockUnlockRotation.Tag = "General_Unlock";
                buttonLockUnlockRotation.Text = MultiLanguageUtil.TranslateStringID("General_Unlock", "Unlock");

                labelLockUnlockRotation.Tag = "Form_Operation_TiltPart_UnLockRotation";
                labelLockUnlockRotation.Text = MultiLanguageUtil.TranslateStringID("Form_Operation_TiltPart_UnLockRotation", "Unlock rotation");
            }
            else
            {
                buttonLockUnlockRotation.Tag = "General_Lock";
                buttonLockUnlockRotation.Text = MultiLanguageUtil.TranslateStringID("General_Lock", "Lock");

                labelLockUnlockRotation.Tag = "Form_Operation_TiltPart_LockRotation";
                labelLockUnlockRotation.Text = MultiLanguageUtil.TranslateStringID("Form_Operation_TiltPart_LockRotation", "Lock rotation");
            }
        }

        private void checkBoxTiltAxisLock_CheckedChanged(object sender, EventArgs e)
        {
            SetRotationOptEnabled();
        }

        /// <summary>
        /// The button is disabled when the tilt axis is locked and the part is already tilted.
        /// Otherwise it is enabled only if tilting is allowed, and with tilting off it is left as
        /// LoadSettings set it.
        /// </summary>
        private void SetRotationOptEnabled()
        {
            if (mSelectedPart == null)
            {
                return;
            }

            if (checkBoxTiltAxisLock.Checked && mSelectedPart.IsTilted())
            {
                // tilted arbitrary
                this.buttonRotationOpt.Enabled = false;

            }
            else
            {
                if (tiltingEnabled == true)
                {
                    this.buttonRotationOpt.Enabled = true;
                }
            }
        }

        /// <summary>
        /// The angle is editable only in height mode, and only when cl("parttilt") returns true.
        /// Switching to inclination always disables it.
        /// </summary>
        private void radioButtonHeight_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonHeight.Checked)
            {
                bool bval = hyperDENT.cl("parttilt");
                if (bval == true)
                {
                    this.mCustomUpDownAngle.Enabled = true;
                }
            }
            else
            {
                this.mCustomUpDownAngle.Enabled = false;
            }
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout whose row indices the rest of the class depends on. Parameters rows
        /// 0–4 hold the picture, the machine, position and tilt groups, and a spacer. In the tilt
        /// table, row 2 is the max angle and row 3 is the tilt-axis lock. Each Tag holds a
        /// translation ID, with Text as its fallback.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OperationTiltPartPanel));
            this.CustomTableLayoutPanelParameters = new CustomTableLayoutPanel();
            this.pictureBoxTiltPart = new PictureBox();
            this.groupBoxMachine = new GroupBox();
            this.CustomTableLayoutPanelMachine = new CustomTableLayoutPanel();
            this.checkBoxRotationAxisY = new CheckBox();
            this.checkBoxRotationAxisX = new CheckBox();
            this.labelRotationAxis = new Label();
            this.groupBoxPositionPart = new GroupBox();
            this.CustomTableLayoutPanelPositionPart = new CustomTableLayoutPanel();
            this.labelCenter = new Label();
            this.buttonCenterPart = new Button();
            this.labelRotationOpt = new Label();
            this.buttonRotationOpt = new Button();
            this.labelRotate180 = new Label();
            this.buttonRotate180 = new Button();
            this.labelLockUnlockRotation = new Label();
            this.buttonLockUnlockRotation = new Button();
            this.groupBoxTiltPart = new GroupBox();
            this.CustomTableLayoutPanelTiltPart = new CustomTableLayoutPanel();
            this.buttonTiltToMinHeight = new Button();
            this.labelTiltToMinHeight = new Label();
            this.CustomTableLayoutPanel3 = new CustomTableLayoutPanel();
            this.label4 = new Label();
            this.buttonResetTilt = new Button();
            this.labelMaxTiltAngle = new Label();
            this.labelReset = new Label();
            this.labelTiltAxisLock = new Label();
            this.checkBoxTiltAxisLock = new CheckBox();
            this.labelMinimizing = new Label();
            this.radioButtonRotationAxis = new RadioButton();
            this.radioButtonAbitraryAxis = new RadioButton();
            this.CustomTableLayoutPanelMinimizing = new CustomTableLayoutPanel();
            this.radioButtonHeight = new RadioButton();
            this.radioButtonInclination = new RadioButton();
            this.CustomTableLayoutPanel5 = new CustomTableLayoutPanel();
            this.maskedTextBox2 = new MaskedTextBox();
            this.label10 = new Label();
            this.panelDerivedEditable.SuspendLayout();
            this.CustomTableLayoutPanelParameters.SuspendLayout();
            this.groupBoxMachine.SuspendLayout();
            this.CustomTableLayoutPanelMachine.SuspendLayout();
            this.groupBoxPositionPart.SuspendLayout();
            this.CustomTableLayoutPanelPositionPart.SuspendLayout();
            this.groupBoxTiltPart.SuspendLayout();
            this.CustomTableLayoutPanelTiltPart.SuspendLayout();
            this.CustomTableLayoutPanel3.SuspendLayout();
            this.CustomTableLayoutPanelMinimizing.SuspendLayout();
            this.CustomTableLayoutPanel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDerivedEditable
            // 
            this.panelDerivedEditable.Controls.Add(this.CustomTableLayoutPanelParameters);
            // 
            // CustomTableLayoutPanelParameters
            // 
            this.CustomTableLayoutPanelParameters.ColumnCount = 2;
            this.CustomTableLayoutPanelParameters.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, Globals.OperationPanelLabelColumnWidth + ControlUtil.GetGroupBoxWidth(null) / 2));
            this.CustomTableLayoutPanelParameters.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelParameters.Controls.Add(this.pictureBoxTiltPart, 1, 0);
            this.CustomTableLayoutPanelParameters.Controls.Add(this.groupBoxMachine, 0, 1);
            this.CustomTableLayoutPanelParameters.Controls.Add(this.groupBoxPositionPart, 0, 2);
            this.CustomTableLayoutPanelParameters.Controls.Add(this.groupBoxTiltPart, 0, 3);
            this.CustomTableLayoutPanelParameters.Dock = DockStyle.Fill;
            this.CustomTableLayoutPanelParameters.Name = "CustomTableLayoutPanelParameters";
            this.CustomTableLayoutPanelParameters.RowCount = 5;
            this.CustomTableLayoutPanelParameters.RowStyles.Add(new RowStyle(SizeType.Absolute, 90F));
            this.CustomTableLayoutPanelParameters.RowStyles.Add(new RowStyle(SizeType.Absolute, 60F));
            this.CustomTableLayoutPanelParameters.RowStyles.Add(new RowStyle(SizeType.Absolute, 165F));
            this.CustomTableLayoutPanelParameters.RowStyles.Add(new RowStyle(SizeType.Absolute, 260F));
            this.CustomTableLayoutPanelParameters.RowStyles.Add(new RowStyle(SizeType.Absolute, 4F));
            this.CustomTableLayoutPanelParameters.TabIndex = 1;
            // 
            // pictureBoxTiltPart
            // 
            this.pictureBoxTiltPart.Anchor = AnchorStyles.Left;
            if (Globals.imBmpOperationTiltPart != null)
            {
                this.pictureBoxTiltPart.Image = Globals.imBmpOperationTiltPart;
            }
            this.pictureBoxTiltPart.Name = "pictureBoxConnectors";
            this.pictureBoxTiltPart.TabIndex = 12;
            // 
            // groupBoxMachine
            // 
            this.CustomTableLayoutPanelParameters.SetColumnSpan(this.groupBoxMachine, 2);
            this.groupBoxMachine.Controls.Add(this.CustomTableLayoutPanelMachine);
            this.groupBoxMachine.Dock = DockStyle.Fill;
            this.groupBoxMachine.Name = "groupBoxMachine";
            this.groupBoxMachine.TabIndex = 17;
            this.groupBoxMachine.TabStop = false;
            this.groupBoxMachine.Tag = "Milling_Machine";
            this.groupBoxMachine.Text = "Machine";
            // 
            // CustomTableLayoutPanelMachine
            // 
            this.CustomTableLayoutPanelMachine.ColumnCount = 3;
            this.CustomTableLayoutPanelMachine.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, Globals.OperationPanelLabelColumnWidth));
            this.CustomTableLayoutPanelMachine.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.CustomTableLayoutPanelMachine.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.CustomTableLayoutPanelMachine.Controls.Add(this.labelRotationAxis, 0, 0);
            this.CustomTableLayoutPanelMachine.Controls.Add(this.checkBoxRotationAxisX, 1, 0);
            this.CustomTableLayoutPanelMachine.Controls.Add(this.checkBoxRotationAxisY, 2, 0);
            this.CustomTableLayoutPanelMachine.Dock = DockStyle.Fill;
            this.CustomTableLayoutPanelMachine.Name = "CustomTableLayoutPanelMachine";
            this.CustomTableLayoutPanelMachine.RowCount = 1;
            this.CustomTableLayoutPanelMachine.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelMachine.TabIndex = 0;
            // 
            // checkBoxRotationAxisY
            // 
            this.checkBoxRotationAxisY.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.checkBoxRotationAxisY.AutoSize = true;
            this.checkBoxRotationAxisY.Name = "checkBoxRotationAxisY";
            this.checkBoxRotationAxisY.TabIndex = 3;
            this.checkBoxRotationAxisY.Text = "Y";
            this.checkBoxRotationAxisY.UseVisualStyleBackColor = true;
            this.checkBoxRotationAxisY.CheckedChanged += new System.EventHandler(this.checkBoxRotationAxisY_CheckedChanged);
            // 
            // checkBoxRotationAxisX
            // 
            this.checkBoxRotationAxisX.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.checkBoxRotationAxisX.AutoSize = true;
            this.checkBoxRotationAxisX.Name = "checkBoxRotationAxisX";
            this.checkBoxRotationAxisX.TabIndex = 2;
            this.checkBoxRotationAxisX.Text = "X";
            this.checkBoxRotationAxisX.UseVisualStyleBackColor = true;
            this.checkBoxRotationAxisX.CheckedChanged += new System.EventHandler(this.checkBoxRotationAxisX_CheckedChanged);
            // 
            // labelRotationAxis
            // 
            this.labelRotationAxis.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.labelRotationAxis.AutoSize = true;
            this.labelRotationAxis.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelRotationAxis.Name = "labelRotationAxis";
            this.labelRotationAxis.TabIndex = 0;
            this.labelRotationAxis.Tag = "Form_Operation_TiltPart_RotationAxis";
            this.labelRotationAxis.Text = "Rotation axis";
            // 
            // groupBoxPositionPart
            // 
            this.CustomTableLayoutPanelParameters.SetColumnSpan(this.groupBoxPositionPart, 2);
            this.groupBoxPositionPart.Controls.Add(this.CustomTableLayoutPanelPositionPart);
            this.groupBoxPositionPart.Dock = DockStyle.Fill;
            this.groupBoxPositionPart.Name = "groupBoxPositionPart";
            this.groupBoxPositionPart.TabIndex = 18;
            this.groupBoxPositionPart.TabStop = false;
            this.groupBoxPositionPart.Tag = "Form_Operation_TiltPart_PositionPart";
            this.groupBoxPositionPart.Text = "Position part";
            // 
            // CustomTableLayoutPanelPositionPart
            // 
            this.CustomTableLayoutPanelPositionPart.ColumnCount = 2;
            this.CustomTableLayoutPanelPositionPart.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, Globals.OperationPanelLabelColumnWidth));
            this.CustomTableLayoutPanelPositionPart.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelPositionPart.Controls.Add(this.labelCenter, 0, 0);
            this.CustomTableLayoutPanelPositionPart.Controls.Add(this.buttonCenterPart, 1, 0);
            this.CustomTableLayoutPanelPositionPart.Controls.Add(this.labelRotationOpt, 0, 1);
            this.CustomTableLayoutPanelPositionPart.Controls.Add(this.buttonRotationOpt, 1, 1);
            this.CustomTableLayoutPanelPositionPart.Controls.Add(this.labelRotate180, 0, 2);
            this.CustomTableLayoutPanelPositionPart.Controls.Add(this.buttonRotate180, 1, 2);
            this.CustomTableLayoutPanelPositionPart.Controls.Add(this.labelLockUnlockRotation, 0, 3);
            this.CustomTableLayoutPanelPositionPart.Controls.Add(this.buttonLockUnlockRotation, 1, 3);
            this.CustomTableLayoutPanelPositionPart.Dock = DockStyle.Fill;
            this.CustomTableLayoutPanelPositionPart.Name = "CustomTableLayoutPanelPositionPart";
            this.CustomTableLayoutPanelPositionPart.RowCount = 4;
            this.CustomTableLayoutPanelPositionPart.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelPositionPart.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelPositionPart.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelPositionPart.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelPositionPart.TabIndex = 0;
            // 
            // labelCenter
            // 
            this.labelCenter.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.labelCenter.AutoSize = true;
            this.labelCenter.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelCenter.Name = "labelCenter";
            this.labelCenter.TabIndex = 16;
            this.labelCenter.Tag = "Form_Operation_TiltPart_CenterPart";
            this.labelCenter.Text = "Center part";
            // 
            // buttonCenterPart
            // 
            this.buttonCenterPart.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.buttonCenterPart.Name = "buttonCenterPart";
            this.buttonCenterPart.TabIndex = 10;
            this.buttonCenterPart.Tag = "Form_Operation_TiltPart_Center";
            this.buttonCenterPart.Text = "Center";
            this.buttonCenterPart.UseVisualStyleBackColor = true;
            this.buttonCenterPart.Click += new System.EventHandler(this.buttonCenterPart_Click);
            ControlUtil.SetControlToFixedHeight(this.buttonCenterPart, Globals.StandardDialogButtonSize);
            // 
            // labelRotationOpt
            // 
            this.labelRotationOpt.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.labelRotationOpt.AutoSize = true;
            this.labelRotationOpt.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelRotationOpt.Name = "labelRotationOpt";
            this.labelRotationOpt.TabIndex = 0;
            this.labelRotationOpt.Tag = "Form_Operation_TiltPart_RotateOptim_3_1";
            this.labelRotationOpt.Text = "3 + 1 rotation optimization";
            // 
            // buttonRotationOpt
            // 
            this.buttonRotationOpt.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.buttonRotationOpt.Name = "buttonRotationOpt";
            this.buttonRotationOpt.TabIndex = 17;
            this.buttonRotationOpt.Tag = "Form_Operation_TiltPart_Rotate";
            this.buttonRotationOpt.Text = "Rotate";
            this.buttonRotationOpt.UseVisualStyleBackColor = true;
            this.buttonRotationOpt.Click += new System.EventHandler(this.buttonRotationOpt_Click);
            ControlUtil.SetControlToFixedHeight(this.buttonRotationOpt, Globals.StandardDialogButtonSize);
            // 
            // labelRotate180
            // 
            this.labelRotate180.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.labelRotate180.AutoSize = true;
            this.labelRotate180.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelRotate180.Name = "labelRotate180";
            this.labelRotate180.TabIndex = 18;
            this.labelRotate180.Tag = "Form_Operation_TiltPart_Rotate_180_Z";
            this.labelRotate180.Text = "Rotate 180 degrees around Z";
            // 
            // buttonRotate180
            // 
            this.buttonRotate180.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.buttonRotate180.Name = "buttonRotate180";
            this.buttonRotate180.TabIndex = 19;
            this.buttonRotate180.Tag = "Form_Operation_TiltPart_Rotate";
            this.buttonRotate180.Text = "Rotate";
            this.buttonRotate180.UseVisualStyleBackColor = true;
            this.buttonRotate180.Click += new System.EventHandler(this.buttonRotate180_Click);
            ControlUtil.SetControlToFixedHeight(this.buttonRotate180, Globals.StandardDialogButtonSize);
            // 
            // labelLockUnlockRotation
            // 
            this.labelLockUnlockRotation.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.labelLockUnlockRotation.AutoSize = true;
            this.labelLockUnlockRotation.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelLockUnlockRotation.Name = "labelLockUnlockRotation";
            this.labelLockUnlockRotation.TabIndex = 20;
            this.labelLockUnlockRotation.Tag = "Form_Operation_TiltPart_LockRotation";
            this.labelLockUnlockRotation.Text = "Lock rotation";
            // 
            // buttonLockUnlockRotation
            // 
            this.buttonLockUnlockRotation.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.buttonLockUnlockRotation.Name = "buttonLockUnlockRotation";
            this.buttonLockUnlockRotation.TabIndex = 21;
            this.buttonLockUnlockRotation.Tag = "General_Lock";
            this.buttonLockUnlockRotation.Text = "Lock";
            this.buttonLockUnlockRotation.UseVisualStyleBackColor = true;
            this.buttonLockUnlockRotation.Click += new System.EventHandler(this.buttonLockUnlockRotation_Click);
            ControlUtil.SetControlToFixedHeight(this.buttonLockUnlockRotation, Globals.StandardDialogButtonSize);
            // 
            // groupBoxTiltPart
            // 
            this.CustomTableLayoutPanelParameters.SetColumnSpan(this.groupBoxTiltPart, 2);
            this.groupBoxTiltPart.Controls.Add(this.CustomTableLayoutPanelTiltPart);
            this.groupBoxTiltPart.Dock = DockStyle.Fill;
            this.groupBoxTiltPart.Name = "groupBoxTiltPart";
            this.groupBoxTiltPart.TabIndex = 19;
            this.groupBoxTiltPart.TabStop = false;
            this.groupBoxTiltPart.Tag = "Form_Operation_TiltPart_TiltPart";
            this.groupBoxTiltPart.Text = "Tilt part";
            // 
            // CustomTableLayoutPanelTiltPart
            // 
            this.CustomTableLayoutPanelTiltPart.ColumnCount = 2;
            this.CustomTableLayoutPanelTiltPart.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, Globals.OperationPanelLabelColumnWidth));
            this.CustomTableLayoutPanelTiltPart.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelTiltPart.Controls.Add(this.buttonTiltToMinHeight, 1, 6);
            this.CustomTableLayoutPanelTiltPart.Controls.Add(this.labelTiltToMinHeight, 0, 4);
            this.CustomTableLayoutPanelTiltPart.Controls.Add(this.CustomTableLayoutPanel3, 1, 2);
            this.CustomTableLayoutPanelTiltPart.Controls.Add(this.buttonResetTilt, 1, 7);
            this.CustomTableLayoutPanelTiltPart.Controls.Add(this.labelMaxTiltAngle, 0, 2);
            this.CustomTableLayoutPanelTiltPart.Controls.Add(this.labelReset, 0, 7);
            this.CustomTableLayoutPanelTiltPart.Controls.Add(this.labelTiltAxisLock, 0, 3);
            this.CustomTableLayoutPanelTiltPart.Controls.Add(this.checkBoxTiltAxisLock, 1, 3);
            this.CustomTableLayoutPanelTiltPart.Controls.Add(this.labelMinimizing, 0, 0);
            this.CustomTableLayoutPanelTiltPart.Controls.Add(this.radioButtonRotationAxis, 1, 5);
            this.CustomTableLayoutPanelTiltPart.Controls.Add(this.radioButtonAbitraryAxis, 1, 4);
            this.CustomTableLayoutPanelTiltPart.Controls.Add(this.CustomTableLayoutPanelMinimizing, 1, 0);
            this.CustomTableLayoutPanelTiltPart.Dock = DockStyle.Fill;
            this.CustomTableLayoutPanelTiltPart.Name = "CustomTableLayoutPanelTiltPart";
            this.CustomTableLayoutPanelTiltPart.RowCount = 8;
            this.CustomTableLayoutPanelTiltPart.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.CustomTableLayoutPanelTiltPart.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.CustomTableLayoutPanelTiltPart.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelTiltPart.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelTiltPart.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.CustomTableLayoutPanelTiltPart.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.CustomTableLayoutPanelTiltPart.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.CustomTableLayoutPanelTiltPart.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelTiltPart.TabIndex = 0;
            // 
            // buttonTiltToMinHeight
            // 
            this.buttonTiltToMinHeight.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.buttonTiltToMinHeight.Name = "buttonTiltToMinHeight";
            this.buttonTiltToMinHeight.TabIndex = 8;
            this.buttonTiltToMinHeight.Tag = "Form_Operation_TiltPart_Tilt";
            this.buttonTiltToMinHeight.Text = "Tilt";
            this.buttonTiltToMinHeight.UseVisualStyleBackColor = true;
            this.buttonTiltToMinHeight.Click += new System.EventHandler(this.buttonTiltToMinHeight_Click);
            ControlUtil.SetControlToFixedHeight(this.buttonTiltToMinHeight, Globals.StandardDialogButtonSize);
            // 
            // labelTiltToMinHeight
            // 
            this.labelTiltToMinHeight.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.labelTiltToMinHeight.AutoSize = true;
            this.labelTiltToMinHeight.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelTiltToMinHeight.Name = "labelTiltToMinHeight";
            this.labelTiltToMinHeight.TabIndex = 5;
            this.labelTiltToMinHeight.Tag = "Form_Operation_TiltPart_Tilt";
            this.labelTiltToMinHeight.Text = "Tilt";
            this.labelTiltToMinHeight.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // CustomTableLayoutPanel3
            // 
            this.CustomTableLayoutPanel3.ColumnCount = 2;
            this.CustomTableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, Globals.OperationPanelUnitColumnWidth));
            this.CustomTableLayoutPanel3.Controls.Add(this.label4, 1, 0);
            this.CustomTableLayoutPanel3.Dock = DockStyle.Fill;
            this.CustomTableLayoutPanel3.Margin = new Padding(0);
            this.CustomTableLayoutPanel3.Name = "CustomTableLayoutPanel3";
            this.CustomTableLayoutPanel3.RowCount = 1;
            this.CustomTableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanel3.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.label4.AutoSize = true;
            this.label4.Name = "label4";
            this.label4.RightToLeft = RightToLeft.Yes;
            this.label4.TabIndex = 0;
            this.label4.Tag = "Math_Degrees_Short";
            this.label4.Text = "deg";
            // 
            // buttonResetTilt
            // 
            this.buttonResetTilt.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.buttonResetTilt.Name = "buttonResetTilt";
            this.buttonResetTilt.TabIndex = 11;
            this.buttonResetTilt.Tag = "General_Reset";
            this.buttonResetTilt.Text = "Reset";
            this.buttonResetTilt.UseVisualStyleBackColor = true;
            this.buttonResetTilt.Click += new System.EventHandler(this.buttonResetTilt_Click);
            ControlUtil.SetControlToFixedHeight(this.buttonResetTilt, Globals.StandardDialogButtonSize);
            // 
            // labelMaxTiltAngle
            // 
            this.labelMaxTiltAngle.Anchor = AnchorStyles.Left;
            this.labelMaxTiltAngle.AutoSize = true;
            this.labelMaxTiltAngle.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelMaxTiltAngle.Name = "labelMaxTiltAngle";
            this.labelMaxTiltAngle.TabIndex = 4;
            this.labelMaxTiltAngle.Tag = "Form_Operation_TiltPart_MaxTiltAngle";
            this.labelMaxTiltAngle.Text = "Max tilting angle:";
            // 
            // labelReset
            // 
            this.labelReset.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.labelReset.AutoSize = true;
            this.labelReset.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelReset.Name = "labelReset";
            this.labelReset.TabIndex = 15;
            this.labelReset.Tag = "Form_Operation_TiltPart_Reset";
            this.labelReset.Text = "Reset tilting";
            // 
            // labelTiltAxisLock
            // 
            this.labelTiltAxisLock.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.labelTiltAxisLock.AutoSize = true;
            this.labelTiltAxisLock.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelTiltAxisLock.Name = "labelTiltAxisLock";
            this.labelTiltAxisLock.TabIndex = 15;
            this.labelTiltAxisLock.Tag = "Form_Operation_TiltPart_LockTilt";
            this.labelTiltAxisLock.Text = "Lock tilt axis";
            // 
            // checkBoxTiltAxisLock
            // 
            this.checkBoxTiltAxisLock.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.checkBoxTiltAxisLock.AutoSize = true;
            this.checkBoxTiltAxisLock.Name = "checkBoxTiltAxisLock";
            this.checkBoxTiltAxisLock.TabIndex = 18;
            this.checkBoxTiltAxisLock.UseVisualStyleBackColor = true;
            this.checkBoxTiltAxisLock.CheckedChanged += new System.EventHandler(this.checkBoxTiltAxisLock_CheckedChanged);
            // 
            // labelMinimizing
            // 
            this.labelMinimizing.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.labelMinimizing.AutoSize = true;
            this.labelMinimizing.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelMinimizing.Name = "labelMinimizing";
            this.labelMinimizing.TabIndex = 19;
            this.labelMinimizing.Tag = "Form_Operation_TiltPart_Minimizing";
            this.labelMinimizing.Text = "Minimizing";
            // 
            // radioButtonRotationAxis
            // 
            this.radioButtonRotationAxis.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.radioButtonRotationAxis.AutoSize = true;
            this.radioButtonRotationAxis.Name = "radioButtonRotationAxis";
            this.radioButtonRotationAxis.TabIndex = 16;
            this.radioButtonRotationAxis.Tag = "Form_Operation_TiltPart_RotationAxis";
            this.radioButtonRotationAxis.Text = "Rotation axis";
            this.radioButtonRotationAxis.UseVisualStyleBackColor = true;
            // 
            // radioButtonAbitraryAxis
            // 
            this.radioButtonAbitraryAxis.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.radioButtonAbitraryAxis.AutoSize = true;
            this.radioButtonAbitraryAxis.Checked = true;
            this.radioButtonAbitraryAxis.Name = "radioButtonAbitraryAxis";
            this.radioButtonAbitraryAxis.TabIndex = 17;
            this.radioButtonAbitraryAxis.TabStop = true;
            this.radioButtonAbitraryAxis.Tag = "Form_Operation_TiltPart_AbitraryAxis";
            this.radioButtonAbitraryAxis.Text = "Arbitrary axis";
            this.radioButtonAbitraryAxis.UseVisualStyleBackColor = true;
            // 
            // CustomTableLayoutPanelMinimizing
            // 
            this.CustomTableLayoutPanelMinimizing.ColumnCount = 1;
            this.CustomTableLayoutPanelMinimizing.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelMinimizing.Controls.Add(this.radioButtonHeight, 0, 0);
            this.CustomTableLayoutPanelMinimizing.Controls.Add(this.radioButtonInclination, 0, 1);
            this.CustomTableLayoutPanelMinimizing.Dock = DockStyle.Fill;
            this.CustomTableLayoutPanelMinimizing.Margin = new Padding(0);
            this.CustomTableLayoutPanelMinimizing.Name = "CustomTableLayoutPanelMinimizing";
            this.CustomTableLayoutPanelMinimizing.RowCount = 2;
            this.CustomTableLayoutPanelTiltPart.SetRowSpan(this.CustomTableLayoutPanelMinimizing, 2);
            this.CustomTableLayoutPanelMinimizing.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.CustomTableLayoutPanelMinimizing.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.CustomTableLayoutPanelMinimizing.TabIndex = 22;
            // 
            // radioButtonHeight
            // 
            this.radioButtonHeight.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.radioButtonHeight.AutoSize = true;
            this.radioButtonHeight.Checked = true;
            this.radioButtonHeight.Name = "radioButtonHeight";
            this.radioButtonHeight.TabIndex = 20;
            this.radioButtonHeight.TabStop = true;
            this.radioButtonHeight.Tag = "Math_Height";
            this.radioButtonHeight.Text = "Height";
            this.radioButtonHeight.UseVisualStyleBackColor = true;
            // 
            // radioButtonInclination
            // 
            this.radioButtonInclination.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.radioButtonInclination.AutoSize = true;
            this.radioButtonInclination.Name = "radioButtonInclination";
            this.radioButtonInclination.TabIndex = 21;
            this.radioButtonInclination.Tag = "Form_Operation_TiltPart_Inclination";
            this.radioButtonInclination.Text = "Inclination";
            this.radioButtonInclination.UseVisualStyleBackColor = true;
            // 
            // CustomTableLayoutPanel5
            // 
            this.CustomTableLayoutPanel5.ColumnCount = 2;
            this.CustomTableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, Globals.OperationPanelUnitColumnWidth));
            this.CustomTableLayoutPanel5.Controls.Add(this.maskedTextBox2, 0, 0);
            this.CustomTableLayoutPanel5.Dock = DockStyle.Fill;
            this.CustomTableLayoutPanel5.Margin = new Padding(0);
            this.CustomTableLayoutPanel5.Name = "CustomTableLayoutPanel5";
            this.CustomTableLayoutPanel5.RowCount = 1;
            this.CustomTableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.CustomTableLayoutPanel5.TabIndex = 0;
            // 
            // maskedTextBox2
            // 
            this.maskedTextBox2.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.maskedTextBox2.Name = "maskedTextBox2";
            this.maskedTextBox2.TabIndex = 2;
            // 
            // label10
            // 
            this.label10.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.label10.AutoSize = true;
            this.label10.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label10.Name = "label10";
            this.label10.TabIndex = 0;
            this.label10.Text = "mm";
            // 
            // OperationTiltPartPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "OperationTiltPartPanel";
            this.Tag = "Form_Operation_TiltPart";
            this.panelDerivedEditable.ResumeLayout(false);
            this.CustomTableLayoutPanelParameters.ResumeLayout(false);
            this.groupBoxMachine.ResumeLayout(false);
            this.CustomTableLayoutPanelMachine.ResumeLayout(false);
            this.CustomTableLayoutPanelMachine.PerformLayout();
            this.groupBoxPositionPart.ResumeLayout(false);
            this.CustomTableLayoutPanelPositionPart.ResumeLayout(false);
            this.CustomTableLayoutPanelPositionPart.PerformLayout();
            this.groupBoxTiltPart.ResumeLayout(false);
            this.CustomTableLayoutPanelTiltPart.ResumeLayout(false);
            this.CustomTableLayoutPanelTiltPart.PerformLayout();
            this.CustomTableLayoutPanel3.ResumeLayout(false);
            this.CustomTableLayoutPanel3.PerformLayout();
            this.CustomTableLayoutPanelMinimizing.ResumeLayout(false);
            this.CustomTableLayoutPanelMinimizing.PerformLayout();
            this.CustomTableLayoutPanel5.ResumeLayout(false);
            this.CustomTableLayoutPanel5.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
