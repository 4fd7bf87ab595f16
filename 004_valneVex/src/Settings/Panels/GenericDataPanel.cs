/*
 * Builds a two-column settings form at run time. Each call to CreateDataRow or AddDataRow appends
 * one fixed-height row to the designer's table. It puts an optional name label in the left column
 * and the data control in the right column, with an optional unit label beside the control in a
 * nested table. The panel is then resized to the sum of the row heights. Row heights are
 * multiplied by the vertical factor recorded in ScaleControl. The first placed control becomes the
 * focus target for SetControlFocus, and UpdateLabelColumnWidth can later widen the label column to
 * fit the names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using valneVex.Components;
using landaRex;


namespace valneVex.Settings.Panels
{
    public partial class GenericDataPanel : UserControl
    {
        /// <summary>
        /// Width in pixels of the unit column in each nested table that holds a control and its
        /// unit label; it is set once by the constructor.
        /// </summary>
        private int mUnitColWidth;
        /// <summary>
        /// The row-adding methods store their control here only while it is still null, so by
        /// default it is the first row's control.
        /// </summary>
        private Control mControlWithInitFocus = null;
        /// <summary>
        /// Stays at 1,1 until ScaleControl records the first non-identity factor; the row-adding
        /// methods multiply row heights by its Height.
        /// </summary>
        private SizeF mCurrentScaleFactor = new SizeF(1.0F, 1.0F);

        //--- Standard constructor --------------------------------------------

        public GenericDataPanel(
            int totalWidth, int labelColWidth, int unitColWidth)
        {
            // Set before the designer layout is built; the bold font in the row methods is derived
            // from this font.
            this.Font = SystemFonts.MessageBoxFont;

            InitializeComponent();

            this.Width = totalWidth;
            // The designer creates two 50 percent columns; the count checks skip any column that
            // is not present.
            if (this.CustomTableLayoutPanelData != null &&
                this.CustomTableLayoutPanelData.ColumnStyles != null)
            {
                // Column 0 becomes a fixed label column of labelColWidth pixels. Column 1 stays a
                // percent column and, at 100 percent, takes the remaining width; for example,
                // totalWidth 400 and labelColWidth 150 leave about 250 pixels for the data column.
                if (this.CustomTableLayoutPanelData.ColumnStyles.Count > 0)
                {
                    this.CustomTableLayoutPanelData.ColumnStyles[0] =
                        new ColumnStyle(SizeType.Absolute, labelColWidth);
                }
                if (this.CustomTableLayoutPanelData.ColumnStyles.Count > 1)
                {
                    this.CustomTableLayoutPanelData.ColumnStyles[1].Width =
                        100F;
                }
            }

            this.mUnitColWidth = unitColWidth;

            this.Load += new EventHandler(GenericDataPanel_Load);
        }

        //--- Recommended standard constructor --------------------------------

        public GenericDataPanel()
            : this((int)Math.Round(Globals.StandardDataPanelWidth),
                   (int)Globals.StandardDataPanelLabelColumnWidth,
                   (int)Math.Round(Globals.StandardDataPanelUnitColumnWidth))
        {
        }

        void GenericDataPanel_Load(object sender, EventArgs e)
        {
        }


        //--- Get/set control with init focus ---------------------------------

        public Control ControlWithInitFocus
        {
            get
            {
                return this.mControlWithInitFocus;
            }
            set
            {
                this.mControlWithInitFocus = value;
            }
        }


        //--- Set focus, must be issued after control is displayed ------------

        public void SetControlFocus()
        {
            // Does nothing when no row has been added and no control was assigned. TabIndex 0 puts
            // the control first in tab order; Focus and Select then make it the active control.
            if (this.ControlWithInitFocus != null)
            {
                this.ControlWithInitFocus.TabIndex = 0;
                this.ControlWithInitFocus.Focus();
                this.ControlWithInitFocus.Select();
            }
        }


        //--- Adjust Panel height ---------------------------------------------

        private void SetPanelHeight()
        {
            if (this.CustomTableLayoutPanelData != null)
            {
                int iHeight = 0;
                // Sums only Absolute row heights, which is the only kind the row-adding methods
                // create; for example, rows of 24, 24 and 30 pixels give a panel height of 78.
                // Indexing RowStyles up to RowCount relies on each RowCount increment being paired
                // with one added style.
                for (int ii = 0; ii < this.CustomTableLayoutPanelData.RowCount; ii++)
                {
                    if (this.CustomTableLayoutPanelData.RowStyles[ii].SizeType ==
                        SizeType.Absolute)
                    {
                        iHeight += (int)this.CustomTableLayoutPanelData.RowStyles[ii].Height;
                    }
                }
                this.Height = iHeight;
            }
        }

        //--- Get Panel height ------------------------------------------------

        public int GetPanelHeight()
        {
            int height = 0;
            if (this.CustomTableLayoutPanelData != null)
            {
                // Same sum as SetPanelHeight, returned without resizing the panel; the result is 0
                // when the table is missing or has no rows.
                for (int i = 0; i < this.CustomTableLayoutPanelData.RowCount; i++)
                {
                    if (this.CustomTableLayoutPanelData.RowStyles[i].SizeType ==
                        SizeType.Absolute)
                    {
                        height += (int)this.CustomTableLayoutPanelData.RowStyles[i].Height;
                    }
                }
            }
            return height;
        }

        //--- Create new control ----------------------------------------------

        public Control CreateDataRow(string name, string unit,
            Type dataContainerType, object dataComponent,
            float rowHeight, bool boldStyle)
        {
            // Heights are given at unscaled size and multiplied by the recorded vertical factor;
            // for example, 24 at a factor of 1.25 becomes 30 pixels.
            rowHeight *= this.CurrentScalingFactor.Height;


            // Layout of both the panel and the table is held until the row's controls are placed,
            // so the row is laid out once when layout resumes.
            this.SuspendLayout();

            this.CustomTableLayoutPanelData.SuspendLayoutMode();

            Control control = null;
            CustomTableLayoutPanel helpTableLayoutPanel = null;


            // Adding one style per count increment keeps RowStyles and RowCount in step, so
            // RowCount - 1 below is the index of this new row.
            this.CustomTableLayoutPanelData.RowStyles.Add(
                new RowStyle(SizeType.Absolute, rowHeight));
            this.CustomTableLayoutPanelData.RowCount++;

            // Bold variant of the panel font, fetched from ObjectCache; it is applied to the name
            // label only when boldStyle is set.
            Font boldFont =
                ObjectCache.GetFont(this.Font.FontFamily.Name, this.Font.Size, FontStyle.Bold,
                                       this.Font.Unit, this.Font.GdiCharSet);


            Label labelName = null;
            // An empty name creates no label and leaves column 0 of the row empty.
            if (name != "")
            {
                labelName = new Label();

                labelName.Text = name;
                this.CustomTableLayoutPanelData.Controls.Add(labelName,
                    0, this.CustomTableLayoutPanelData.RowCount - 1);
                labelName.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
                labelName.TextAlign = ContentAlignment.MiddleLeft;
                labelName.AutoSize = true;

                if (boldStyle)
                {
                    labelName.Font = boldFont;
                }
            }

            if (unit != "")
            {
                // The unit goes into a nested table placed in column 1 of the row. Its first
                // column, at 100 percent, takes the data control, and its second column of
                // mUnitColWidth pixels holds the right-aligned unit label.
                helpTableLayoutPanel = new CustomTableLayoutPanel();
                helpTableLayoutPanel.ColumnStyles.Add(
                    new ColumnStyle(SizeType.Percent, 100F));
                helpTableLayoutPanel.ColumnStyles.Add(
                    new ColumnStyle(SizeType.Absolute, this.mUnitColWidth));
                helpTableLayoutPanel.ColumnStyles[1] =
                    new ColumnStyle(SizeType.Absolute, this.mUnitColWidth);

                this.CustomTableLayoutPanelData.Controls.Add(helpTableLayoutPanel,
                    1, this.CustomTableLayoutPanelData.RowCount - 1);

                helpTableLayoutPanel.Dock = DockStyle.Fill;
                helpTableLayoutPanel.Margin = new Padding(0);


                Label labelUnit = new Label();

                labelUnit.Text = unit;
                helpTableLayoutPanel.Controls.Add(labelUnit, 1, 0);
                labelUnit.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
                labelUnit.TextAlign = ContentAlignment.MiddleRight;
            }

            // The control type is chosen by exact Type match, so subclasses of the listed types
            // are not recognised. Every branch that reads dataComponent calls GetType on it, so it
            // must not be null there; a value of another runtime type is simply not applied.
            if (dataContainerType == typeof(CheckedListBox))
            {
                CheckedListBox dataContainer = new CheckedListBox();

                if (dataComponent.GetType() == typeof(string[]))
                {
                    foreach (string data in (string[])dataComponent)
                    {
                        dataContainer.Items.Add(data);
                    }

                    // -1 leaves the list with no selected item.
                    dataContainer.SelectedIndex = -1;
                }

                control = dataContainer;
            }
            else if (dataContainerType == typeof(ListBox))
            {
                ListBox dataContainer = new ListBox();

                if (dataComponent.GetType() == typeof(string[]))
                {
                    foreach (string data in (string[])dataComponent)
                    {
                        dataContainer.Items.Add(data);
                    }

                    dataContainer.SelectedIndex = -1;
                }

                control = dataContainer;
            }
            else if (dataContainerType == typeof(ComboBox))
            {
                ComboBox dataContainer = new ComboBox();
                // DropDownList only allows picking from the items. The first item is preselected
                // when any exist; otherwise nothing is selected.
                dataContainer.DropDownStyle = ComboBoxStyle.DropDownList;

                if (dataComponent.GetType() == typeof(string[]))
                {
                    foreach (string data in (string[])dataComponent)
                    {
                        dataContainer.Items.Add(data);
                    }
                    if (dataContainer.Items.Count > 0)
                    {
                        dataContainer.SelectedIndex = 0;
                    }
                }

                control = dataContainer;
            }
            else if (dataContainerType == typeof(TextBox))
            {
                TextBox dataContainer = new TextBox();

                if (dataComponent.GetType() == typeof(string))
                {
                    dataContainer.Text = Convert.ToString(dataComponent);
                }

                control = dataContainer;
            }
            else if (dataContainerType == typeof(CheckBox))
            {
                CheckBox dataContainer = new CheckBox();

                if (dataComponent.GetType() == typeof(bool))
                {
                    dataContainer.Checked = Convert.ToBoolean(dataComponent);
                }

                control = dataContainer;
            }
            else if (dataContainerType == typeof(RadioButton))
            {
                RadioButton dataContainer = new RadioButton();

                if (dataComponent.GetType() == typeof(bool))
                {
                    dataContainer.Checked = Convert.ToBoolean(dataComponent);
                }

                control = dataContainer;
            }
            else if (dataContainerType == typeof(NumericUpDown))
            {
                NumericUpDown dataContainer = new NumericUpDown();

                // Only decimal, double and int are applied; float or long values are ignored. A
                // new NumericUpDown accepts 0 to 100, so the range is widened to hold the value.
                if (dataComponent.GetType() == typeof(decimal) ||
                    dataComponent.GetType() == typeof(double) ||
                    dataComponent.GetType() == typeof(int))
                {
                    decimal value = Convert.ToDecimal(dataComponent);
                    dataContainer.Minimum = Math.Min(dataContainer.Minimum, value);
                    dataContainer.Maximum = Math.Max(dataContainer.Maximum, value);
                    dataContainer.Value = value;
                }

                control = dataContainer;
            }
            else if (dataContainerType == typeof(CustomNumericUpDownControl))
            {
                CustomNumericUpDownControl dataContainer = new CustomNumericUpDownControl();

                if (dataComponent.GetType() == typeof(decimal) ||
                    dataComponent.GetType() == typeof(double) ||
                    dataComponent.GetType() == typeof(int))
                {
                    // The value is assigned as given, with no range widening as in the
                    // NumericUpDown branch.
                    dataContainer.Value = Convert.ToDecimal(dataComponent);
                }

                control = dataContainer;
            }
            else if (dataContainerType == typeof(VectorLine_NumericUpDown))
            {
                // dataComponent is not read for this type or for CustomObjectListView.
                VectorLine_NumericUpDown dataContainer =
                    new VectorLine_NumericUpDown();

                control = dataContainer;
            }
            else if (dataContainerType == typeof(Label))
            {
                Label dataContainer = new Label();

                if (dataComponent.GetType() == typeof(string))
                {
                    dataContainer.Text = Convert.ToString(dataComponent);
                }

                control = dataContainer;
            }
            else if (dataContainerType == typeof(IconPathPicker))
            {
                IconPathPicker dataContainer = new IconPathPicker();

                if (dataComponent.GetType() == typeof(string))
                {
                    dataContainer.Path = Convert.ToString(dataComponent);
                }

                control = dataContainer;
            }
            else if (dataContainerType == typeof(CustomObjectListView))
            {
                CustomObjectListView dataContainer =
                    new CustomObjectListView();

                control = dataContainer;
            }
            else
            {
                // Any other control type makes the method return null.
                return null;
            }

            // A Label data control takes the place of the name label and spans both columns, so it
            // shows as full-width text.
            if (dataContainerType == typeof(Label))
            {
                if (labelName != null)
                {
                    this.CustomTableLayoutPanelData.Controls.Remove(labelName);
                }
                this.CustomTableLayoutPanelData.Controls.Add(control,
                    0, this.CustomTableLayoutPanelData.RowCount - 1);
                this.CustomTableLayoutPanelData.SetColumnSpan(control, 2);
            }


            // A Label keeps its full-width cell. With a unit, any other control goes into the left
            // cell of the nested table. Otherwise it goes into column 1 of this row.
            else if (unit != "" && helpTableLayoutPanel != null)
            {
                helpTableLayoutPanel.Controls.Add(control, 0, 0);
            }
            else
            {
                this.CustomTableLayoutPanelData.Controls.Add(control,
                    1, this.CustomTableLayoutPanelData.RowCount - 1);
            }

            // Anchoring left and right stretches the control across its cell.
            control.Anchor = (AnchorStyles.Left | AnchorStyles.Right);

            // The height is updated while layout is still suspended, and it already counts the row
            // just added.
            this.SetPanelHeight();

            // Margin adjustment applies only to the plain NumericUpDown, not to the custom numeric
            // types.
            if (dataContainerType == typeof(NumericUpDown)) 
            { 
                ControlUtil.AdjustNumericUpDownMargins((NumericUpDown)control, 
                    Globals.StandardControlMarginSize); 
            }


            // Layout resumes in reverse order of suspension: the table first, then the panel.
            this.CustomTableLayoutPanelData.ResumeLayoutMode();

            this.ResumeLayout();


            // Only the first created control becomes the focus target, unless the caller assigned
            // one earlier.
            if (this.ControlWithInitFocus == null)
            {
                this.ControlWithInitFocus = control;
            }

            return control;
        }


        //--- Create new control with not label -------------------------------

        public Control CreateDataRow(
            string name, string unit,
            Type dataContainerType, object dataComponent,
            float rowHeight, bool boldStyle, bool noLabel)
        {
            // The name is always replaced by an empty string, so this overload never creates a
            // name label.
            Control ctrl = this.CreateDataRow(
                string.Empty, unit, dataContainerType, dataComponent,
                rowHeight, boldStyle);

            // With noLabel, the control moves to column 0 and spans both columns. When a unit was
            // given, the control sits in the nested table, so Remove finds nothing and Add takes
            // the control out of the nested table into the row.
            if (noLabel == true)
            {
                this.CustomTableLayoutPanelData.Controls.Remove(ctrl);
                this.CustomTableLayoutPanelData.Controls.Add(ctrl,
                    0, this.CustomTableLayoutPanelData.RowCount - 1);
                this.CustomTableLayoutPanelData.SetColumnSpan(ctrl, 2);
            }
            return ctrl;
        }

        //--- Add a manually created control ----------------------------------

        public void AddDataRow(
            String name, String unit, Control ctrl, object dataComponent,
            float rowHeight, bool boldStyle, bool noLabel)
        {
            // A null control returns before any row is added, so the table and the panel height
            // stay unchanged.
            if (ctrl == null)
            {
                return;
            }

            // Same scaling and row bookkeeping as CreateDataRow; the caller's control is placed as
            // given, without being set from dataComponent.
            rowHeight *= this.CurrentScalingFactor.Height;

            this.SuspendLayout();

            this.CustomTableLayoutPanelData.SuspendLayoutMode();
            CustomTableLayoutPanel helpTableLayoutPanel = null;

            this.CustomTableLayoutPanelData.RowStyles.Add(
                new RowStyle(SizeType.Absolute, rowHeight));
            this.CustomTableLayoutPanelData.RowCount++;

            Font boldFont =
                ObjectCache.GetFont(this.Font.FontFamily.Name, this.Font.Size, FontStyle.Bold,
                                       this.Font.Unit, this.Font.GdiCharSet);


            Label labelName = null;
            // No name label is created when the name is empty or noLabel is set. Unlike in
            // CreateDataRow, this label is not auto-sized.
            if (name != "" && noLabel == false)
            {
                labelName = new Label();

                labelName.Text = name;
                this.CustomTableLayoutPanelData.Controls.Add(labelName,
                    0, this.CustomTableLayoutPanelData.RowCount - 1);
                labelName.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
                labelName.TextAlign = ContentAlignment.MiddleLeft;

                if (boldStyle)
                {
                    labelName.Font = boldFont;
                }
            }

            if (unit != "")
            {
                helpTableLayoutPanel = new CustomTableLayoutPanel();
                helpTableLayoutPanel.ColumnStyles.Add(
                    new ColumnStyle(SizeType.Percent, 100F));
                helpTableLayoutPanel.ColumnStyles.Add(
                    new ColumnStyle(SizeType.Absolute, this.mUnitColWidth));
                helpTableLayoutPanel.ColumnStyles[1] =
                    new ColumnStyle(SizeType.Absolute, this.mUnitColWidth);

                this.CustomTableLayoutPanelData.Controls.Add(helpTableLayoutPanel,
                    1, this.CustomTableLayoutPanelData.RowCount - 1);

                helpTableLayoutPanel.Dock = DockStyle.Fill;
                helpTableLayoutPanel.Margin = new Padding(0);


                Label labelUnit = new Label();

                labelUnit.Text = unit;
                helpTableLayoutPanel.Controls.Add(labelUnit, 1, 0);
                labelUnit.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
                labelUnit.TextAlign = ContentAlignment.MiddleRight;

                // Here the unit label also takes the bold font when boldStyle is set.
                if (boldStyle)
                {
                    labelUnit.Font = boldFont;
                }
            }


            // With a unit, the control fills the left cell of the nested table; otherwise it goes
            // directly into column 1 of the new row.
            if (unit != "" && helpTableLayoutPanel != null)
            {
                helpTableLayoutPanel.Controls.Add(ctrl, 0, 0);
            }
            else
            {
                this.CustomTableLayoutPanelData.Controls.Add(ctrl,
                    1, this.CustomTableLayoutPanelData.RowCount - 1);
            }


            // noLabel moves the control to column 0 and spans both columns, taking it out of the
            // nested table when a unit was given.
            if (noLabel == true)
            {
                this.CustomTableLayoutPanelData.Controls.Remove(ctrl);
                this.CustomTableLayoutPanelData.Controls.Add(ctrl,
                    0, this.CustomTableLayoutPanelData.RowCount - 1);
                this.CustomTableLayoutPanelData.SetColumnSpan(ctrl, 2);
            }

            this.SetPanelHeight();

            this.CustomTableLayoutPanelData.ResumeLayoutMode();

            this.ResumeLayout();

            if (this.ControlWithInitFocus == null)
            {
                // The supplied control becomes the focus target only when none is set yet.
                this.ControlWithInitFocus = ctrl;
            }
        }

        public void UpdateLabelColumnWidth()
        {
            // With no rows there is no row 0 height to size the measuring bitmap from.
            if (this.CustomTableLayoutPanelData.RowCount == 0)
            {
                return;
            }
            // The bitmap only supplies a Graphics for MeasureString. The label column width and
            // the first row height must each be at least one pixel, because a Bitmap cannot have a
            // zero dimension.
            using (Bitmap bitmap = new Bitmap((int)this.CustomTableLayoutPanelData.ColumnStyles[0].Width,
                                                (int)this.CustomTableLayoutPanelData.RowStyles[0].Height))
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
                {
                    // Starts from the current column width, so the column can only widen, never
                    // shrink.
                    float maxTextWidth = this.CustomTableLayoutPanelData.ColumnStyles[0].Width;
                    float currentTextWidth;

                    foreach (Control control in this.CustomTableLayoutPanelData.Controls)
                    {
                        // Measures only direct children in column 0 whose type is exactly Label.
                        // That includes full-width Label data rows, but not unit labels inside
                        // nested tables.
                        if (this.CustomTableLayoutPanelData.GetCellPosition(control).Column == 0 &&
                            control.GetType() == typeof(Label))
                        {
                            currentTextWidth = g.MeasureString(((Label)control).Text,
                                ((Label)control).Font).Width;
                            if (((Label)control).Font.Bold)
                            {
                                // Bold text gets a 20 percent allowance; for example, a measured
                                // 110 pixels counts as 132.
                                currentTextWidth *= 1.2F;
                            }

                            if (currentTextWidth > maxTextWidth)
                            {
                                maxTextWidth = currentTextWidth;
                            }
                        }
                    }

                    // Example: with a column width of 120 and labels measuring 90 and bold 110
                    // (counted as 132), the column becomes 132.
                    if (maxTextWidth > this.CustomTableLayoutPanelData.ColumnStyles[0].Width)
                    {
                        this.CustomTableLayoutPanelData.ColumnStyles[0].Width = maxTextWidth;
                    }
                }
            }
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);

            // Only the first non-identity factor is kept. While the stored factor is still 1,1, it
            // is multiplied by the incoming one; after that, later calls leave it unchanged.
            if (this.mCurrentScaleFactor.Width == 1.0F &&
                this.mCurrentScaleFactor.Height == 1.0F)
            {
                this.mCurrentScaleFactor = new SizeF(
                    this.mCurrentScaleFactor.Width * factor.Width,
                    this.mCurrentScaleFactor.Height * factor.Height);
            }
        }

        public SizeF CurrentScalingFactor
        {
            get
            {
                return this.mCurrentScaleFactor;
            }
        }
    }
}
