/*
 * Builds a docked control with a cross of arrow buttons for stepping a position along and around
 * the Z axis. It also has two numeric inputs for the step sizes and an optional column of extra
 * toolbar controls. The constructor lays out the buttons, loads their images and tooltips, and
 * reads the last step sizes from the AppGlobals store; Dispose writes them back under the same
 * keys. Arrow clicks raise NavigationDirEvent with a factor of 1, or 10 for the boost arrows, a
 * changed step size raises IncrementTypeEvent, and the reset button raises ResetEvent. The panel
 * only raises these events and leaves the motion itself to its subscribers.
 */
namespace qualaRen.Components
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using landaRex;
    using valneVex;
    using valneVex.External.Components;
    using valneVex.AppLogic;
    using Sylenix.Dental;
    using Globals = qualaRen.Globals;

    public class NavigationPanel : UserControl
    {
        /// <summary>
        /// Raised with the kind of step that changed and its new size as a double, in the units
        /// shown beside the inputs (mm for offset, deg for angle).
        /// </summary>
        public delegate void IncrementTypeEventHandler(IncrementType inc, double val);
        public event IncrementTypeEventHandler IncrementTypeEvent;

        /// <summary>
        /// Raised once per arrow click with the direction taken from the button's Tag and a factor:
        /// 1 for the normal arrows, 10 for the boost arrows.
        /// </summary>
        public delegate void NavigationDirEventHandler(NavigationDir nav, double factor);
        public event NavigationDirEventHandler NavigationDirEvent;

        /// <summary>
        /// Raised with no arguments when the reset button is clicked; what a reset does is left to
        /// the subscriber.
        /// </summary>
        public delegate void ResetEventHandler();
        public event ResetEventHandler ResetEvent;
        /// <summary>
        /// Directions a click can request; this panel's own buttons tag only the four Z members, so
        /// its arrows never send the X or Y members.
        /// </summary>
        public enum NavigationDir
        {
            eMoveXpos,
            eMoveXneg,
            eMoveYpos,
            eMoveYneg,
            eMoveZpos,
            eMoveZneg,
            eRotaXcw,
            eRotaXccw,
            eRotaYcw,
            eRotaYccw,
            eRotaZcw,
            eRotaZccw
        }
        /// <summary>
        /// Tells IncrementTypeEvent subscribers which of the two step inputs changed.
        /// </summary>
        public enum IncrementType
        {
            eOffset,
            eAngle
        }

        /// <summary>
        /// Both flags are read only while the constructor builds the layout, images and tags, so
        /// setting them later through the properties does not add or remove any buttons.
        /// </summary>
        private bool useBoostButtons;
        private bool useResetButton;
        private ToolTip mToolTip;
        /// <summary>
        /// Backing field for ShowNavigationToolBar; it stays false until the property is set or
        /// AddToolBarControl turns the toolbar on.
        /// </summary>
        private bool showNavigationToolBar;
        private IContainer components;
        /// <summary>
        /// Outer one-column table: row 0 holds the navigation area, row 1 a 10-pixel separator line
        /// and row 2 the increment inputs; PanelHeight rewrites the heights of rows 0 and 2.
        /// </summary>
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelPosition;
        /// <summary>
        /// Three columns: the button grid, a separator column and the toolbar column, with the last
        /// two starting at zero width.
        /// </summary>
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelNavigation;
        /// <summary>
        /// Grid of 7 columns by 5 rows in which columns 1 to 5 and rows 0 to 4 are 24-pixel cells,
        /// and the two 50-percent outer columns split the spare width so the cross stays centered.
        /// The inner ring (columns 2 to 4, rows 1 to 3) holds the normal arrows around the center
        /// image, and the outer ring takes the boost buttons.
        /// </summary>
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelPositionButtons;
        private valneVex.Components.CustomButton buttonOffsetPos;
        private valneVex.Components.CustomButton buttonOffsetNeg;
        private valneVex.Components.CustomButton buttonRotatePos;
        private valneVex.Components.CustomButton buttonRotateNeg;
        private valneVex.Components.CustomButton buttonBoostOffsetPos;
        private valneVex.Components.CustomButton buttonBoostOffsetNeg;
        private valneVex.Components.CustomButton buttonBoostRotatePos;
        private valneVex.Components.CustomButton buttonBoostRotateNeg;
        private valneVex.Components.CustomButton buttonResetPosition;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelToolBar;
        private PictureBox pictureBoxCenter;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelPositionIncrements;
        private Label labelOffsetIncrement;
        private valneVex.Components.CustomNumericUpDownControl mCustomUpDownOffsetIncrement;
        private Label labelOffsetIncrementMM;
        private Label labelAngleIncrement;
        private valneVex.Components.CustomNumericUpDownControl mCustomUpDownAngleIncrement;
        private Label labelAngleIncrementDeg;
        private Label labelSeparatorLine;
        private Label labelSeparatorLineToolBar;

        public bool UseBoostButtons
        {
            get
            {
                return this.useBoostButtons;
            }
            set
            {
                this.useBoostButtons = value;
            }
        }

        public bool UseResetButtons
        {
            get
            {
                return this.useResetButton;
            }
            set
            {
                this.useResetButton = value;
            }
        }

        /// <summary>
        /// Order matters here: the flags must be stored before the Initialize steps read them, and
        /// InitializeComponent must run first because the later steps move, decorate and tag the
        /// controls it creates.
        /// </summary>
        public NavigationPanel(bool boostButtons, bool resetButton)
            : base()
        {
            useBoostButtons = boostButtons;
            useResetButton = resetButton;

            // Children without an explicit font inherit this ambient font; the increment labels
            // set their own fonts in InitializeComponent.
            this.Font = System.Drawing.SystemFonts.MessageBoxFont;
            this.InitializeComponent();
            Globals.SetLabelFont(this);

            this.InitializeButtonLayout();
            this.InitializeButtonImages();
            this.InitializeValues();
        }

        /// <summary>
        /// Without boost buttons, rows 0 and 4 and columns 1 and 5 are collapsed so only the inner
        /// 3 by 3 cross remains, and reset goes to column 4, row 3, just right of the down arrow.
        /// With boost buttons, each fast arrow sits one cell further out than its normal arrow, for
        /// example fast up at (3,0) above up at (3,1) and fast clockwise at (5,2) beside clockwise
        /// at (4,2). In that case reset goes to the bottom-right corner at (5,4).
        /// </summary>
        private void InitializeButtonLayout()
        {
            if (!useBoostButtons)
            {
                ControlUtil.SetTableRowVisibility(this.CustomTableLayoutPanelPositionButtons, 0, 0, false);
                ControlUtil.SetTableRowVisibility(this.CustomTableLayoutPanelPositionButtons, 4, 0, false);
                ControlUtil.SetTableColumnVisibility(this.CustomTableLayoutPanelPositionButtons, 1, 0, false);
                ControlUtil.SetTableColumnVisibility(this.CustomTableLayoutPanelPositionButtons, 5, 0, false);
                if (useResetButton)
                {
                    this.CustomTableLayoutPanelPositionButtons.Controls.Add(this.buttonResetPosition, 4, 3);
                }
            }
            else
            {
                this.CustomTableLayoutPanelPositionButtons.Controls.Add(this.buttonBoostOffsetPos, 3, 0);
                this.CustomTableLayoutPanelPositionButtons.Controls.Add(this.buttonBoostOffsetNeg, 3, 4);
                this.CustomTableLayoutPanelPositionButtons.Controls.Add(this.buttonBoostRotateNeg, 1, 2);
                this.CustomTableLayoutPanelPositionButtons.Controls.Add(this.buttonBoostRotatePos, 5, 2);
                if (useResetButton)
                {
                    this.CustomTableLayoutPanelPositionButtons.Controls.Add(this.buttonResetPosition, 5, 4);
                }
            }
        }

        /// <summary>
        /// Every image is loaded from the same relative config folder, and each tooltip text goes
        /// through MultiLanguageUtil with a string ID and an English fallback. Boost and reset
        /// images are loaded only under the same flags that decided whether InitializeButtonLayout
        /// placed those buttons.
        /// </summary>
        private void InitializeButtonImages()
        {
            mToolTip = ControlUtil.CreateCommonToolTip();
            ControlUtil.InsertButtonImage(this.buttonOffsetPos, Globals.GetOverlayBitmap(@"..\..\config\Images\", "arrowUp_16px.bmp", true));
            mToolTip.SetToolTip(this.buttonOffsetPos, MultiLanguageUtil.TranslateStringID("General_TranslateUp", "Translate up"));
            ControlUtil.InsertButtonImage(this.buttonOffsetNeg, Globals.GetOverlayBitmap(@"..\..\config\Images\", "arrowDown_16px.bmp", true));
            mToolTip.SetToolTip(this.buttonOffsetNeg, MultiLanguageUtil.TranslateStringID("General_TranslateDown", "Translate down"));
            ControlUtil.InsertButtonImage(this.buttonRotatePos, Globals.GetOverlayBitmap(@"..\..\config\Images\", "arrowCw_16px.bmp", true));
            mToolTip.SetToolTip(this.buttonRotatePos, MultiLanguageUtil.TranslateStringID("General_RotateCW", "Rotate clockwise"));
            ControlUtil.InsertButtonImage(this.buttonRotateNeg, Globals.GetOverlayBitmap(@"..\..\config\Images\", "arrowCcw_16px.bmp", true));
            mToolTip.SetToolTip(this.buttonRotateNeg, MultiLanguageUtil.TranslateStringID("General_RotateCCW", "Rotate counterclockwise"));

            this.pictureBoxCenter.Image = Globals.GetOverlayBitmap(@"..\..\config\Images\", "interfaceGeometry_24px.bmp", true);

            if (useBoostButtons)
            {
                ControlUtil.InsertButtonImage(this.buttonBoostOffsetPos, Globals.GetOverlayBitmap(@"..\..\config\Images\", "arrowFastUp_16px.bmp", true));
                mToolTip.SetToolTip(this.buttonBoostOffsetPos, MultiLanguageUtil.TranslateStringID("General_TranslateUpFast", "Fast translate up"));
                ControlUtil.InsertButtonImage(this.buttonBoostOffsetNeg, Globals.GetOverlayBitmap(@"..\..\config\Images\", "arrowFastDown_16px.bmp", true));
                mToolTip.SetToolTip(this.buttonBoostOffsetNeg, MultiLanguageUtil.TranslateStringID("General_TranslateDownFast", "Fast translate down"));
                ControlUtil.InsertButtonImage(this.buttonBoostRotatePos, Globals.GetOverlayBitmap(@"..\..\config\Images\", "arrowFastCw_16px.bmp", true));
                mToolTip.SetToolTip(this.buttonBoostRotatePos, MultiLanguageUtil.TranslateStringID("General_RotateCWFast", "Fast rotate clockwise"));
                ControlUtil.InsertButtonImage(this.buttonBoostRotateNeg, Globals.GetOverlayBitmap(@"..\..\config\Images\", "arrowFastCcw_16px.bmp", true));
                mToolTip.SetToolTip(this.buttonBoostRotateNeg, MultiLanguageUtil.TranslateStringID("General_RotateCCWFast", "Fast rotate counterclockwise"));
            }
            if (this.useResetButton)
            {
                ControlUtil.InsertButtonImage(this.buttonResetPosition, Globals.GetOverlayBitmap(@"..\..\config\Images\", "reset.bmp", true));
                mToolTip.SetToolTip(this.buttonResetPosition, MultiLanguageUtil.TranslateStringID("General_Reset", "Reset"));
            }
        }

        /// <summary>
        /// Each arrow's Tag holds the NavigationDir that the click handlers cast back. The boost
        /// buttons reuse the same four Z directions and differ from the normal arrows only in the
        /// factor their handler sends.
        /// </summary>
        private void InitializeValues()
        {
            this.buttonOffsetPos.Tag = NavigationDir.eMoveZpos;
            this.buttonOffsetNeg.Tag = NavigationDir.eMoveZneg;
            this.buttonRotatePos.Tag = NavigationDir.eRotaZcw;
            this.buttonRotateNeg.Tag = NavigationDir.eRotaZccw;
            if (useBoostButtons)
            {
                this.buttonBoostOffsetPos.Tag = NavigationDir.eMoveZpos;
                this.buttonBoostOffsetNeg.Tag = NavigationDir.eMoveZneg;
                this.buttonBoostRotatePos.Tag = NavigationDir.eRotaZcw;
                this.buttonBoostRotateNeg.Tag = NavigationDir.eRotaZccw;
            }
            // Replaces the designer's fixed 2 and 1 decimal places with the application-wide digit
            // count, for both inputs.
            this.mCustomUpDownOffsetIncrement.DecimalPlaces = Globals.NrDecimalDigits();
            this.mCustomUpDownAngleIncrement.DecimalPlaces = Globals.NrDecimalDigits();
            // Restores the step sizes that OnCloseDown saved from an earlier panel. The stored
            // object must be a boxed double, because the cast unboxes it before converting to
            // decimal. A missing key falls back to 0.1 for the offset and 1.0 for the angle.
            if (AppGlobals.Instance().GetValue("navIncrementTranslate") != null)
            {
                this.mCustomUpDownOffsetIncrement.Value = (decimal)(double)AppGlobals.Instance().GetValue("navIncrementTranslate");
            }
            else
            {
                this.mCustomUpDownOffsetIncrement.Value = 0.1M;
            }
            if (AppGlobals.Instance().GetValue("navIncrementRotate") != null)
            {
                this.mCustomUpDownAngleIncrement.Value = (decimal)(double)AppGlobals.Instance().GetValue("navIncrementRotate");
            }
            else
            {
                this.mCustomUpDownAngleIncrement.Value = 1.0M;
            }
        }

        /// <summary>
        /// Dispose calls this whether or not disposing is true, and before any child is torn down,
        /// so the current values are still readable. It saves them as doubles under the keys
        /// InitializeValues reads, which carries them over to the next panel.
        /// </summary>
        private void OnCloseDown()
        {
            if (mCustomUpDownOffsetIncrement != null)
            {
                AppGlobals.Instance().SetValue("navIncrementTranslate", (double)mCustomUpDownOffsetIncrement.Value);
            }
            if (mCustomUpDownAngleIncrement != null)
            {
                AppGlobals.Instance().SetValue("navIncrementRotate", (double)mCustomUpDownAngleIncrement.Value);
            }
        }

        /// <summary>
        /// Lets the host place an extra control in the button grid, for example in a cell the
        /// layout left empty. A null control, a negative position, or a position greater than
        /// ColumnCount or RowCount is ignored silently.
        /// </summary>
        public void AddNavigationControl(Control ctrl, int col, int row)
        {
            if ((ctrl == null) || (col < 0) || (row < 0) || (col > CustomTableLayoutPanelPositionButtons.ColumnCount) || (row > CustomTableLayoutPanelPositionButtons.RowCount))
            {
                return;
            }
            CustomTableLayoutPanelPositionButtons.Controls.Add(ctrl, col, row);
        }

        /// <summary>
        /// Appends one control to the toolbar column and shows the toolbar on first use. A
        /// SplitButton reports its own size from a 24 by 24 request, a plain Button takes its image
        /// size, and any other control keeps 24 by 24. Size, MinimumSize and MaximumSize are all
        /// set to that value so the layout cannot stretch it.
        /// </summary>
        public void AddToolBarControl(Control ctrl)
        {
            if (ctrl == null)
            {
                return;
            }
            if (!this.ShowNavigationToolBar)
                this.ShowNavigationToolBar = true;

            Size ctrlSize = new Size(24, 24);
            if (ctrl is SplitButton)
            {
                SplitButton sb = ctrl as SplitButton;
                ctrlSize = sb.GetControlSize(ctrlSize);
                ctrl.Size = ctrlSize;
                ctrl.MinimumSize = ctrlSize;
                ctrl.MaximumSize = ctrlSize;
                // Compares against column 1, the separator column that ShowNavigationToolBar sets
                // to 10; a wider control passes its own width for column 2, the toolbar column.
                int panelWidth = (int)this.CustomTableLayoutPanelNavigation.ColumnStyles[1].Width;
                if (panelWidth < ctrlSize.Width)
                {
                    ControlUtil.SetTableColumnVisibility(this.CustomTableLayoutPanelNavigation, 2, ctrlSize.Width, true);
                }
            }
            else if (ctrl is Button)
            {
                Button btn = ctrl as Button;
                if (btn.Image != null)
                    ctrlSize = btn.Image.Size;
                ctrl.Size = ctrlSize;
                ctrl.MinimumSize = ctrlSize;
                ctrl.MaximumSize = ctrlSize;
                int panelWidth = (int)this.CustomTableLayoutPanelNavigation.ColumnStyles[1].Width;
                if (panelWidth < ctrlSize.Width)
                {
                    ControlUtil.SetTableColumnVisibility(this.CustomTableLayoutPanelNavigation, 2, ctrlSize.Width, true);
                }
            }

            // A new percent row is appended and the row before it becomes the control's
            // fixed-height row, so the last row always stays a filler. For example, the table
            // starts with RowCount 2, so the first call raises it to 3 and uses row 1, the second
            // uses row 2, and row 0 keeps its percent style.
            this.CustomTableLayoutPanelToolBar.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelToolBar.RowCount += 1;
            int row = this.CustomTableLayoutPanelToolBar.RowCount - 2;
            this.CustomTableLayoutPanelToolBar.RowStyles[row] = new RowStyle(SizeType.Absolute, ctrlSize.Height);

            this.CustomTableLayoutPanelToolBar.Controls.Add(ctrl, 0, row);
        }

        /// <summary>
        /// Showing opens column 1 to 10 pixels, places a vertical separator label there and makes
        /// column 2 visible at width 0, leaving AddToolBarControl to widen it. Hiding collapses
        /// both columns.
        /// </summary>
        public bool ShowNavigationToolBar
        {
            get
            {
                return this.showNavigationToolBar;
            }
            set
            {
                this.showNavigationToolBar = value;
                if (this.showNavigationToolBar)
                {
                    ControlUtil.SetTableColumnVisibility(this.CustomTableLayoutPanelNavigation, 1, 10, true);
                    ControlUtil.SetTableColumnVisibility(this.CustomTableLayoutPanelNavigation, 2, 0, true);
                    ControlUtil.SetLabelToSeparatorLine(ref this.labelSeparatorLineToolBar, Orientation.Vertical);
                    this.CustomTableLayoutPanelNavigation.Controls.Add(this.labelSeparatorLineToolBar, 1, 0);
                }
                else
                {
                    ControlUtil.SetTableColumnVisibility(this.CustomTableLayoutPanelNavigation, 1, 0, false);
                    ControlUtil.SetTableColumnVisibility(this.CustomTableLayoutPanelNavigation, 2, 0, false);
                }
            }
        }

        /// <summary>
        /// Not a pure read: it first fixes the outer table's row 0 to the button grid's height, and
        /// row 2 to the taller of the increment table and the toolbar table. It then returns the
        /// outer table's total height, which counts only the controls added so far.
        /// </summary>
        public int PanelHeight
        {
            get
            {
                this.CustomTableLayoutPanelPosition.RowStyles[0] = new RowStyle(SizeType.Absolute, (int)ControlUtil.GetTableAbsoluteHeight(this.CustomTableLayoutPanelPositionButtons));
                this.CustomTableLayoutPanelPosition.RowStyles[2] = new RowStyle(SizeType.Absolute,
                    Math.Max((int)ControlUtil.GetTableAbsoluteHeight(this.CustomTableLayoutPanelPositionIncrements),
                    (int)ControlUtil.GetTableAbsoluteHeight(this.CustomTableLayoutPanelToolBar)));
                return (int)ControlUtil.GetTableAbsoluteHeight(this.CustomTableLayoutPanelPosition);
            }
        }

        /// <summary>
        /// Reads and writes the up-down value directly; the designer sets its range to 0 to 10, and
        /// the angle input below to 0 to 360.
        /// </summary>
        public decimal IncrementOffset
        {
            get
            {
                return this.mCustomUpDownOffsetIncrement.Value;
            }
            set
            {
                this.mCustomUpDownOffsetIncrement.Value = value;
            }
        }

        public decimal IncrementAngle
        {
            get
            {
                return this.mCustomUpDownAngleIncrement.Value;
            }
            set
            {
                this.mCustomUpDownAngleIncrement.Value = value;
            }
        }

        /// <summary>
        /// Handles the four normal arrows. Each sender's Tag must hold a NavigationDir because it
        /// is cast directly, and the click is dropped when nobody subscribes.
        /// </summary>
        private void buttonNavigate_Click(object sender, EventArgs e)
        {
            if (sender == null)
            {
                return;
            }
            Control ctrl = sender as Control;
            if ((this.NavigationDirEvent != null) && (ctrl != null) && (ctrl.Tag != null))
            {
                this.NavigationDirEvent((NavigationDir)ctrl.Tag, 1);
            }
        }

        /// <summary>
        /// Same as buttonNavigate_Click but sends a factor of 10. The factor is only passed along,
        /// not applied here; the step sizes reach subscribers separately through IncrementTypeEvent
        /// or the Increment properties.
        /// </summary>
        private void buttonBoostNavigate_Click(object sender, EventArgs e)
        {
            if (sender == null)
            {
                return;
            }
            Control ctrl = sender as Control;
            if ((this.NavigationDirEvent != null) && (ctrl != null) && (ctrl.Tag != null))
            {
                this.NavigationDirEvent((NavigationDir)ctrl.Tag, 10);
            }
        }

        /// <summary>
        /// Raises ResetEvent only and leaves the step sizes unchanged.
        /// </summary>
        private void buttonResetPosition_Click(object sender, EventArgs e)
        {
            if (sender == null)
            {
                return;
            }

            if (this.ResetEvent != null)
            {
                this.ResetEvent();
            }
        }

        /// <summary>
        /// Wired to the offset input's ValueChangedEvent in InitializeComponent; the decimal value
        /// is converted to double for subscribers.
        /// </summary>
        private void buttonOffsetIncrement_ValueChanged()
        {
            if (this.IncrementTypeEvent != null)
            {
                this.IncrementTypeEvent(IncrementType.eOffset, (double)this.mCustomUpDownOffsetIncrement.Value);
            }
        }

        private void buttonAngleIncrement_ValueChanged()
        {
            if (this.IncrementTypeEvent != null)
            {
                this.IncrementTypeEvent(IncrementType.eAngle, (double)this.mCustomUpDownAngleIncrement.Value);
            }
        }

        /// <summary>
        /// Inside the disposing branch, unhooks the handlers wired in InitializeComponent and
        /// disposes the tooltip created in InitializeButtonImages. OnCloseDown runs before that
        /// branch in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            OnCloseDown();
            if (disposing && (this.components != null))
            {
                this.components.Dispose();

                if (this.mCustomUpDownOffsetIncrement != null)
                {
                    this.mCustomUpDownOffsetIncrement.ValueChangedEvent -= new valneVex.Components.CustomNumericUpDownControl.ValueChanged(this.buttonOffsetIncrement_ValueChanged);
                }
                if (this.mCustomUpDownAngleIncrement != null)
                {
                    this.mCustomUpDownAngleIncrement.ValueChangedEvent -= new valneVex.Components.CustomNumericUpDownControl.ValueChanged(this.buttonAngleIncrement_ValueChanged);
                }

                if (this.buttonOffsetPos != null)
                {
                    this.buttonOffsetPos.Click -= new System.EventHandler(this.buttonNavigate_Click);
                }

                if (this.buttonOffsetPos != null)
                {
                    this.buttonOffsetNeg.Click -= new System.EventHandler(this.buttonNavigate_Click);
                }

                if (this.buttonOffsetPos != null)
                {
                    this.buttonRotatePos.Click -= new System.EventHandler(this.buttonNavigate_Click);
                }

                if (this.buttonOffsetPos != null)
                {
                    this.buttonRotateNeg.Click -= new System.EventHandler(this.buttonNavigate_Click);
                }

                if (this.buttonOffsetPos != null)
                {
                    this.buttonBoostOffsetPos.Click -= new System.EventHandler(this.buttonBoostNavigate_Click);
                }

                if (this.buttonOffsetPos != null)
                {
                    this.buttonBoostOffsetNeg.Click -= new System.EventHandler(this.buttonBoostNavigate_Click);
                }

                if (this.buttonOffsetPos != null)
                {
                    this.buttonBoostRotatePos.Click -= new System.EventHandler(this.buttonBoostNavigate_Click);
                }

                if (this.buttonOffsetPos != null)
                {
                    this.buttonBoostRotateNeg.Click -= new System.EventHandler(this.buttonBoostNavigate_Click);
                }

                if (this.buttonOffsetPos != null)
                {
                    this.buttonResetPosition.Click -= new System.EventHandler(this.buttonResetPosition_Click);
                }

                // RemoveAll clears the tooltip texts set for the buttons before the tooltip itself
                // is disposed.
                if (mToolTip != null)
                {
                    mToolTip.RemoveAll();
                    mToolTip.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.CustomTableLayoutPanelPosition = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelPositionButtons = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelNavigation = new valneVex.Components.CustomTableLayoutPanel();
            this.buttonOffsetPos = new valneVex.Components.CustomButton();
            this.buttonOffsetNeg = new valneVex.Components.CustomButton();
            this.buttonRotatePos = new valneVex.Components.CustomButton();
            this.buttonRotateNeg = new valneVex.Components.CustomButton();
            this.buttonBoostOffsetPos = new valneVex.Components.CustomButton();
            this.buttonBoostOffsetNeg = new valneVex.Components.CustomButton();
            this.buttonBoostRotatePos = new valneVex.Components.CustomButton();
            this.buttonBoostRotateNeg = new valneVex.Components.CustomButton();
            this.buttonResetPosition = new valneVex.Components.CustomButton();
            this.pictureBoxCenter = new PictureBox();
            this.CustomTableLayoutPanelToolBar = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelPositionIncrements = new valneVex.Components.CustomTableLayoutPanel();
            this.labelOffsetIncrement = new Label();
            this.mCustomUpDownOffsetIncrement = new valneVex.Components.CustomNumericUpDownControl();
            this.labelOffsetIncrementMM = new Label();
            this.labelAngleIncrement = new Label();
            this.mCustomUpDownAngleIncrement = new valneVex.Components.CustomNumericUpDownControl();
            this.labelAngleIncrementDeg = new Label();
            this.labelSeparatorLine = new Label();
            this.labelSeparatorLineToolBar = new Label();
            this.CustomTableLayoutPanelPosition.SuspendLayout();
            this.CustomTableLayoutPanelNavigation.SuspendLayout();
            this.CustomTableLayoutPanelPositionButtons.SuspendLayout();
            this.CustomTableLayoutPanelToolBar.SuspendLayout();
            this.CustomTableLayoutPanelPositionIncrements.SuspendLayout();
            this.CustomTableLayoutPanelPosition.ColumnCount = 1;
            this.CustomTableLayoutPanelPosition.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelPosition.Controls.Add(this.CustomTableLayoutPanelNavigation, 0, 0);
            this.CustomTableLayoutPanelPosition.Controls.Add(this.labelSeparatorLine, 0, 1);
            this.CustomTableLayoutPanelPosition.Controls.Add(this.CustomTableLayoutPanelPositionIncrements, 0, 2);
            this.CustomTableLayoutPanelPosition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelPosition.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelPosition.Name = "CustomTableLayoutPanelPosition";
            this.CustomTableLayoutPanelPosition.RowCount = 4;
            this.CustomTableLayoutPanelPosition.RowStyles.Add(new RowStyle(SizeType.Absolute, 0F));
            this.CustomTableLayoutPanelPosition.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.CustomTableLayoutPanelPosition.RowStyles.Add(new RowStyle(SizeType.Absolute, 0F));
            this.CustomTableLayoutPanelPosition.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelPosition.TabIndex = 22;
            //
            // CustomTableLayoutPanelNavigation
            //
            this.CustomTableLayoutPanelNavigation.ColumnCount = 3;
            this.CustomTableLayoutPanelNavigation.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelNavigation.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 0F));
            this.CustomTableLayoutPanelNavigation.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 0F));
            this.CustomTableLayoutPanelNavigation.Controls.Add(this.CustomTableLayoutPanelPositionButtons, 0, 0);
            this.CustomTableLayoutPanelNavigation.Controls.Add(this.CustomTableLayoutPanelToolBar, 2, 0);
            this.CustomTableLayoutPanelNavigation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelNavigation.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelNavigation.Name = "CustomTableLayoutPanelNavigation";
            this.CustomTableLayoutPanelNavigation.RowCount = 1;
            this.CustomTableLayoutPanelNavigation.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            //
            // labelSeparatorLine
            //
            ControlUtil.SetLabelToSeparatorLine(ref this.labelSeparatorLine, Orientation.Horizontal);
            //
            // CustomTableLayoutPanelPositionIncrements
            //
            this.CustomTableLayoutPanelPositionIncrements.ColumnCount = 3;
            this.CustomTableLayoutPanelPositionIncrements.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, Globals.OperationPanelLabelColumnWidth));
            this.CustomTableLayoutPanelPositionIncrements.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelPositionIncrements.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, Globals.OperationPanelUnitColumnWidth - ControlUtil.GetGroupBoxWidth(null)/2));
            this.CustomTableLayoutPanelPositionIncrements.Controls.Add(this.labelOffsetIncrement, 0, 0);
            this.CustomTableLayoutPanelPositionIncrements.Controls.Add(this.mCustomUpDownOffsetIncrement, 1, 0);
            this.CustomTableLayoutPanelPositionIncrements.Controls.Add(this.labelOffsetIncrementMM, 2, 0);
            this.CustomTableLayoutPanelPositionIncrements.Controls.Add(this.labelAngleIncrement, 0, 1);
            this.CustomTableLayoutPanelPositionIncrements.Controls.Add(this.mCustomUpDownAngleIncrement, 1, 1);
            this.CustomTableLayoutPanelPositionIncrements.Controls.Add(this.labelAngleIncrementDeg, 2, 1);
            this.CustomTableLayoutPanelPositionIncrements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelPositionIncrements.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelPositionIncrements.Name = "CustomTableLayoutPanelPositionIncrements";
            this.CustomTableLayoutPanelPositionIncrements.RowCount = 3;
            this.CustomTableLayoutPanelPositionIncrements.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelPositionIncrements.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelPositionIncrements.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelPositionIncrements.TabIndex = 22;
            //
            // labelOffsetIncrement
            //
            this.labelOffsetIncrement.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.labelOffsetIncrement.AutoSize = true;
            this.labelOffsetIncrement.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOffsetIncrement.Name = "labelOffsetIncrement";
            this.labelOffsetIncrement.TabIndex = 20;
            this.labelOffsetIncrement.Tag = "Form_Operation_FeatureDetect_InterfaceTypeExternalOffsetIncrement";
            this.labelOffsetIncrement.Text = "Offset increment";
            //
            // mCustomUpDownOffsetIncrement
            //
            this.mCustomUpDownOffsetIncrement.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.mCustomUpDownOffsetIncrement.Minimum = 0M;
            this.mCustomUpDownOffsetIncrement.Maximum = 10M;
            this.mCustomUpDownOffsetIncrement.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.mCustomUpDownOffsetIncrement.Value = new decimal(new int[] {
            0,
            0,
            0,
            65536});
            this.mCustomUpDownOffsetIncrement.DecimalPlaces = 2;
            this.mCustomUpDownOffsetIncrement.ValMode = valneVex.Components.CustomNumericUpDownControl.ValidationMode.eRangeDouble;
            this.mCustomUpDownOffsetIncrement.ValueChangedEvent += new valneVex.Components.CustomNumericUpDownControl.ValueChanged(this.buttonOffsetIncrement_ValueChanged);
            //
            // labelOffsetIncrementMM
            //
            this.labelOffsetIncrementMM.Anchor = ((AnchorStyles)((AnchorStyles.Right)));
            this.labelOffsetIncrementMM.AutoSize = true;
            this.labelOffsetIncrementMM.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOffsetIncrementMM.Name = "labelOffsetIncrementMM";
            this.labelOffsetIncrementMM.TabIndex = 20;
            this.labelOffsetIncrementMM.Tag = "Math_Millimeter_short";
            this.labelOffsetIncrementMM.Text = "mm";
            //
            // labelAngleIncrement
            //
            this.labelAngleIncrement.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.labelAngleIncrement.AutoSize = true;
            this.labelAngleIncrement.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAngleIncrement.Name = "labelAngleIncrement";
            this.labelAngleIncrement.TabIndex = 20;
            this.labelAngleIncrement.Tag = "Form_Operation_FeatureDetect_InterfaceTypeExternalAngleIncrement";
            this.labelAngleIncrement.Text = "Angle increment";
            //
            // mCustomUpDownAngleIncrement
            //
            this.mCustomUpDownAngleIncrement.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.mCustomUpDownAngleIncrement.Minimum = 0M;
            this.mCustomUpDownAngleIncrement.Maximum = 360M;
            this.mCustomUpDownAngleIncrement.Increment = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.mCustomUpDownAngleIncrement.Value = new decimal(new int[] {
            0,
            0,
            0,
            65536});
            this.mCustomUpDownAngleIncrement.DecimalPlaces = 1;
            this.mCustomUpDownAngleIncrement.ValMode = valneVex.Components.CustomNumericUpDownControl.ValidationMode.eRangeDouble;
            this.mCustomUpDownAngleIncrement.ValueChangedEvent += new valneVex.Components.CustomNumericUpDownControl.ValueChanged(this.buttonAngleIncrement_ValueChanged);
            //
            // labelAngleIncrementDeg
            //
            this.labelAngleIncrementDeg.Anchor = ((AnchorStyles)((AnchorStyles.Right)));
            this.labelAngleIncrementDeg.AutoSize = true;
            this.labelAngleIncrementDeg.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAngleIncrementDeg.Name = "labelAngleIncrementDeg";
            this.labelAngleIncrementDeg.TabIndex = 20;
            this.labelAngleIncrementDeg.Tag = "Math_Degrees_Short";
            this.labelAngleIncrementDeg.Text = "deg";
            //
            // CustomTableLayoutPanelPositionButtons
            //
            this.CustomTableLayoutPanelPositionButtons.ColumnCount = 7;
            this.CustomTableLayoutPanelPositionButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.CustomTableLayoutPanelPositionButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 24F));
            this.CustomTableLayoutPanelPositionButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 24F));
            this.CustomTableLayoutPanelPositionButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 24F));
            this.CustomTableLayoutPanelPositionButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 24F));
            this.CustomTableLayoutPanelPositionButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 24F));
            this.CustomTableLayoutPanelPositionButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.CustomTableLayoutPanelPositionButtons.Controls.Add(this.buttonOffsetPos, 3, 1);
            this.CustomTableLayoutPanelPositionButtons.Controls.Add(this.buttonOffsetNeg, 3, 3);
            this.CustomTableLayoutPanelPositionButtons.Controls.Add(this.buttonRotateNeg, 2, 2);
            this.CustomTableLayoutPanelPositionButtons.Controls.Add(this.buttonRotatePos, 4, 2);
            this.CustomTableLayoutPanelPositionButtons.Controls.Add(this.pictureBoxCenter, 3, 2);
            this.CustomTableLayoutPanelPositionButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelPositionButtons.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelPositionButtons.Padding = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelPositionButtons.Name = "CustomTableLayoutPanelPositionButtons";
            this.CustomTableLayoutPanelPositionButtons.RowCount = 5;
            this.CustomTableLayoutPanelPositionButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.CustomTableLayoutPanelPositionButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.CustomTableLayoutPanelPositionButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.CustomTableLayoutPanelPositionButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.CustomTableLayoutPanelPositionButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.CustomTableLayoutPanelPositionButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelPositionButtons.TabIndex = 22;
            //
            // pictureBoxCenter
            //
            this.pictureBoxCenter.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pictureBoxCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxCenter.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxCenter.Name = "pictureBoxCenter";
            this.pictureBoxCenter.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBoxCenter.TabIndex = 3;
            //
            // buttonOffsetPos
            //
            this.buttonOffsetPos.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.buttonOffsetPos.Margin = new System.Windows.Forms.Padding(0);
            this.buttonOffsetPos.Name = "buttonOffsetPos";
            this.buttonOffsetPos.TabIndex = 0;
            this.buttonOffsetPos.UseVisualStyleBackColor = true;
            this.buttonOffsetPos.Click += new System.EventHandler(this.buttonNavigate_Click);
            //
            // buttonOffsetNeg
            //
            this.buttonOffsetNeg.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.buttonOffsetNeg.Margin = new System.Windows.Forms.Padding(0);
            this.buttonOffsetNeg.Name = "buttonOffsetNeg";
            this.buttonOffsetNeg.TabIndex = 0;
            this.buttonOffsetNeg.UseVisualStyleBackColor = true;
            this.buttonOffsetNeg.Click += new System.EventHandler(this.buttonNavigate_Click);
            //
            // buttonRotatePos
            //
            this.buttonRotatePos.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.buttonRotatePos.Margin = new System.Windows.Forms.Padding(0);
            this.buttonRotatePos.Name = "buttonRotatePos";
            this.buttonRotatePos.TabIndex = 0;
            this.buttonRotatePos.UseVisualStyleBackColor = true;
            this.buttonRotatePos.Click += new System.EventHandler(this.buttonNavigate_Click);
            //
            // buttonRotateNeg
            //
            this.buttonRotateNeg.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.buttonRotateNeg.Margin = new System.Windows.Forms.Padding(0);
            this.buttonRotateNeg.Name = "buttonRotateNeg";
            this.buttonRotateNeg.TabIndex = 0;
            this.buttonRotateNeg.UseVisualStyleBackColor = true;
            this.buttonRotateNeg.Click += new System.EventHandler(this.buttonNavigate_Click);
            //
            // buttonBoostOffsetPos
            //
            this.buttonBoostOffsetPos.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.buttonBoostOffsetPos.Margin = new System.Windows.Forms.Padding(0);
            this.buttonBoostOffsetPos.Name = "buttonBoostOffsetPos";
            this.buttonBoostOffsetPos.TabIndex = 0;
            this.buttonBoostOffsetPos.UseVisualStyleBackColor = true;
            this.buttonBoostOffsetPos.Click += new System.EventHandler(this.buttonBoostNavigate_Click);
            //
            // buttonBoostOffsetNeg
            //
            this.buttonBoostOffsetNeg.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.buttonBoostOffsetNeg.Margin = new System.Windows.Forms.Padding(0);
            this.buttonBoostOffsetNeg.Name = "buttonBoostOffsetNeg";
            this.buttonBoostOffsetNeg.TabIndex = 0;
            this.buttonBoostOffsetNeg.UseVisualStyleBackColor = true;
            this.buttonBoostOffsetNeg.Click += new System.EventHandler(this.buttonBoostNavigate_Click);
            //
            // buttonBoostRotatePos
            //
            this.buttonBoostRotatePos.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.buttonBoostRotatePos.Margin = new System.Windows.Forms.Padding(0);
            this.buttonBoostRotatePos.Name = "buttonBoostRotatePos";
            this.buttonBoostRotatePos.TabIndex = 0;
            this.buttonBoostRotatePos.UseVisualStyleBackColor = true;
            this.buttonBoostRotatePos.Click += new System.EventHandler(this.buttonBoostNavigate_Click);
            //
            // buttonBoostRotateNeg
            //
            this.buttonBoostRotateNeg.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.buttonBoostRotateNeg.Margin = new System.Windows.Forms.Padding(0);
            this.buttonBoostRotateNeg.Name = "buttonBoostRotateNeg";
            this.buttonBoostRotateNeg.TabIndex = 0;
            this.buttonBoostRotateNeg.UseVisualStyleBackColor = true;
            this.buttonBoostRotateNeg.Click += new System.EventHandler(this.buttonBoostNavigate_Click);
            //
            // buttonResetPosition
            //
            this.buttonResetPosition.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.buttonResetPosition.Margin = new System.Windows.Forms.Padding(0);
            this.buttonResetPosition.Name = "buttonResetPosition";
            this.buttonResetPosition.TabIndex = 0;
            this.buttonResetPosition.UseVisualStyleBackColor = true;
            this.buttonResetPosition.Click += new System.EventHandler(this.buttonResetPosition_Click);
            //
            // CustomTableLayoutPanelToolBar
            //
            this.CustomTableLayoutPanelToolBar.ColumnCount = 1;
            this.CustomTableLayoutPanelToolBar.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelToolBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelToolBar.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelToolBar.Name = "CustomTableLayoutPanelToolBar";
            this.CustomTableLayoutPanelToolBar.RowCount = 2;
            this.CustomTableLayoutPanelToolBar.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelToolBar.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelPositionIncrements.ResumeLayout(false);
            this.CustomTableLayoutPanelToolBar.ResumeLayout(false);
            this.CustomTableLayoutPanelPositionButtons.ResumeLayout(false);
            this.CustomTableLayoutPanelNavigation.ResumeLayout(false);
            this.CustomTableLayoutPanelPosition.ResumeLayout(false);
            //
            // NavigationPanel
            //
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Controls.Add(this.CustomTableLayoutPanelPosition);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Padding = new System.Windows.Forms.Padding(0);
        }
    }
}
