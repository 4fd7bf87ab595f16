/*
 * Hosts a fine direction adjustment panel: eight arrow buttons forward the clicked button's Name
 * through DirectionButtonEvent, and a numeric field supplies the step angle that callers read with
 * GetAdjustDirectionStepSize. A separate Update button runs facet visibility on the held
 * PartDrawControl and switches on its visibility draw mode. The designer half builds the layout
 * and calls InitializePanelControls part way through, so the step field exists once the
 * constructor returns. Both content rows start at height 0, so the host must call GetPanelHeight
 * before the panel shows anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using valneVex;
using valneVex.Components;
using Sylenix.Dental;
using landaRex;

namespace qualaRen.Operations
{
    public partial class OperationDirectionPanel: UserControl
    {
        /// <summary>
        /// Target of the undercut calculation; the panel disposes it when SetPartDrawControl
        /// replaces it, so it treats the instance as its own.
        /// </summary>
        private PartDrawControl mPartDrawControl = null;

        /// <summary>
        /// Created in InitializePanelControls and null until then, which is why
        /// GetAdjustDirectionStepSize checks it.
        /// </summary>
        private CustomNumericUpDownControl mCustomUpDownAdjustDirStepAngle; 

        /// <summary>
        /// Receives the designer Name of the clicked button, e.g. "buttonUpLeft", so subscribers
        /// match on these strings.
        /// </summary>
        public delegate void DirectionButtonEventHandler(string buttonName);
        public event DirectionButtonEventHandler DirectionButtonEvent; 

        public OperationDirectionPanel(PartDrawControl partDrawControl)
        {
            mPartDrawControl = partDrawControl;
            // The button fields only exist after InitializeComponent, so the images must be
            // inserted after it.
            InitializeComponent();
            InitializeButtonImages();
        }

        private void InitializePanelControls()
        {
            // add CustomUpDownAdjustDirStepAngle control to panel
            mCustomUpDownAdjustDirStepAngle = new CustomNumericUpDownControl();
            // One pixel taller than the control's default height.
            mCustomUpDownAdjustDirStepAngle.Size = new Size(100, mCustomUpDownAdjustDirStepAngle.Size.Height + 1);
            // Column 1 of row 0 sits between label6 (column 0) and labelDeg (column 2).
            customTableLayoutPanelAdjustDir.Controls.Add(mCustomUpDownAdjustDirStepAngle, 1, 0);
            mCustomUpDownAdjustDirStepAngle.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            // The decimal bit arrays give a minimum of 0.01 (scale 2) and an increment of 0.1
            // (scale 1), with a maximum of 10.
            mCustomUpDownAdjustDirStepAngle.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
            mCustomUpDownAdjustDirStepAngle.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            mCustomUpDownAdjustDirStepAngle.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            mCustomUpDownAdjustDirStepAngle.DecimalPlaces = 2;
            mCustomUpDownAdjustDirStepAngle.ValMode = CustomNumericUpDownControl.ValidationMode.MinimumZero;
            mCustomUpDownAdjustDirStepAngle.Value = new decimal(new int[] { 1, 0, 0, 0 });  //Default Value: 1
            if (AppGlobals.Instance().GetValue("millingDirFineAdjustStepAngle") != null)
            {  // load adjustment from database if available
                // The stored setting must be a boxed double, otherwise the unboxing cast throws.
                mCustomUpDownAdjustDirStepAngle.Value = (decimal)((double)(AppGlobals.Instance().GetValue("millingDirFineAdjustStepAngle")));
            }
        }

        private void InitializeButtonImages()
        {
            ControlUtil.InsertButtonImage(buttonUp, Globals.GetOverlayBitmap("..\\..\\config\\Images\\", "arrowUp_16px.bmp", true));
            ControlUtil.InsertButtonImage(buttonLeft, Globals.GetOverlayBitmap("..\\..\\config\\Images\\", "arrowLeft_16px.bmp", true));
            ControlUtil.InsertButtonImage(buttonUpLeft, Globals.GetOverlayBitmap("..\\..\\config\\Images\\", "arrowUpLeft_16px.bmp", true));
            ControlUtil.InsertButtonImage(buttonUpRight, Globals.GetOverlayBitmap("..\\..\\config\\Images\\", "arrowUpRight_16px.bmp", true));
            ControlUtil.InsertButtonImage(buttonRight, Globals.GetOverlayBitmap("..\\..\\config\\Images\\", "arrowRight_16px.bmp", true));
            ControlUtil.InsertButtonImage(buttonDown, Globals.GetOverlayBitmap("..\\..\\config\\Images\\", "arrowDown_16px.bmp", true));
            ControlUtil.InsertButtonImage(buttonDownRight, Globals.GetOverlayBitmap("..\\..\\config\\Images\\", "arrowDownRight_16px.bmp", true));
            ControlUtil.InsertButtonImage(buttonDownLeft, Globals.GetOverlayBitmap("..\\..\\config\\Images\\", "arrowDownLeft_16px.bmp", true));
        }

        public int GetPanelHeight()
        {
            // CustomTableLayoutPanel3 sits in a percent row of the adjust table, so its height is
            // added separately to get the full first row.
            customTableLayoutPanelContent.RowStyles[0] = new RowStyle(SizeType.Absolute, 
                                                                      ControlUtil.GetTableAbsoluteHeight(customTableLayoutPanelAdjustDir)
                                                                      + ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanel3));
            customTableLayoutPanelContent.RowStyles[1] = new RowStyle(SizeType.Absolute, ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelUndercut));

            return (int)ControlUtil.GetTableAbsoluteHeight(customTableLayoutPanelContent);
        }

        public void SetPartDrawControl(PartDrawControl partDrawControl)
        {
            // The previous control is disposed, so callers must not keep using it after handing in
            // a new one.
            if (mPartDrawControl != null)
            {
                mPartDrawControl.Dispose();
            }
            mPartDrawControl = partDrawControl;
        }

        public void AddLeftAlignDirectionButtonControl(Control c, int rowIdx)
        {
            if (c != null && CustomTableLayoutPanel3 != null && CustomTableLayoutPanel3.ColumnCount >= 5 && rowIdx < CustomTableLayoutPanel3.RowCount)
            {
                // The designer's column 0 is a 50 percent column, so this runs only the first
                // time; the width becomes a percent weight of 100, and once column 5 turns
                // absolute it takes all the spare width.
                if (CustomTableLayoutPanel3.ColumnStyles[0].Width < 100)
                {
                    CustomTableLayoutPanel3.ColumnStyles[0].Width = 100;    // change size of left column to display direction button control correctly
                    float w = 19;
                    // 19 / 2 gives 9.5 px gutters on either side of the 28 px button columns 2 to
                    // 4.
                    CustomTableLayoutPanel3.ColumnStyles[1] = new ColumnStyle(SizeType.Absolute, w / 2);
                    CustomTableLayoutPanel3.ColumnStyles[5] = new ColumnStyle(SizeType.Absolute, w / 2);
                }
                // Does nothing when the checks fail, e.g. when rowIdx is 3 or more with the
                // designer's three rows.
                CustomTableLayoutPanel3.Controls.Add(c, 0, rowIdx);
            }
        }

        public void AddLeftAlignFullDirectionButtonControl(Control c)
        { // Set control c as full size in left column of direction buttons at left side 
            if (c != null && CustomTableLayoutPanel3 != null && CustomTableLayoutPanel3.ColumnCount >= 5)
            {
                if (CustomTableLayoutPanel3.ColumnStyles[0].Width < 100)
                {
                    CustomTableLayoutPanel3.ColumnStyles[0].Width = 100;    // change size of left column to display direction button control correctly
                    float w = 19;
                    CustomTableLayoutPanel3.ColumnStyles[1] = new ColumnStyle(SizeType.Absolute, w / 2);
                    CustomTableLayoutPanel3.ColumnStyles[5] = new ColumnStyle(SizeType.Absolute, w / 2);
                }
                CustomTableLayoutPanel3.Controls.Add(c, 0, 0);
                // Spanning all three rows lets c fill the whole left column beside the button
                // grid.
                CustomTableLayoutPanel3.SetRowSpan(c, 3);
            }
        }

        private void buttonCalculateUndercuts_Click(Object sender, EventArgs e)
        {
            if (mPartDrawControl != null)
            {
                // The wait cursor covers both steps; the visibility is calculated before the draw
                // mode that shows it is added.
                using (WaitCursor.Show())
                {
                    mPartDrawControl.CalculateFacetVisibility();
                    mPartDrawControl.AddDrawModeFacetVisibility();
                }
            }
        }

        protected void buttonDirection_Click(Object sender, System.EventArgs e)
        {
            if (DirectionButtonEvent != null && sender != null)
            {
                // Passes the Name rather than the button, so renaming a button in the designer
                // changes what subscribers receive.
                DirectionButtonEvent((sender as Button).Name); 
            }
        }

        public double GetAdjustDirectionStepSize()
        { 
            if (mCustomUpDownAdjustDirStepAngle == null)
            {
                // Returns 0 before InitializePanelControls has run; otherwise returns the field's
                // value in the unit shown by labelDeg.
                return 0;
            }
            return (double)(mCustomUpDownAdjustDirStepAngle.Value);
        }
    }
}
