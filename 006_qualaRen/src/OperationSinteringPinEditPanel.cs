/*
 * Docked WinForms panel for editing the angle and diameter of the SinterPin objects in the current
 * selection. InitializePartControl loads the selection into two numeric controls, starts an
 * EditSinterPins command through the CommandHandler singleton and subscribes to selection changes.
 * Editing a value enables Apply. Apply copies only the ticked parameters into the command, calls
 * ApplyChanges and reloads the selection. CloseDown ends the command and unsubscribes.
 * SetSelectionValues records the loaded values so that key-up handlers can tell whether the user
 * has changed anything.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using WeifenLuo.WinFormsUI.Docking;
using qualaRen.Commands;
using valneVex.Commands;
using valneVex.Graphics;
using valneVex.AppLogic;
using valneVex.Components;
using landaRex;
using Sylenix.Dental;

#endregion

namespace qualaRen
{
	/// <summary>
	/// Summary description for OperationSinteringPinEditPanel.
	/// </summary>
	public class OperationSinteringPinEditPanel : valneVex.OperationBasePanel
	{
        /// <summary>
        /// Set at the end of each SetSelectionValues call. The key-up handlers compare the controls
        /// against these values.
        /// </summary>
        private double mSizeInitVal;
		private double mAngleInitVal;

		private valneVex.Components.CustomNumericUpDownControl mCustomUpDownAngle;
        private valneVex.Components.CustomNumericUpDownControl mCustomUpDownSize;

        /// <summary>
        /// Stays null until InitializePartControl succeeds. CloseDown ends it only when it was
        /// created.
        /// </summary>
        private qualaRen.Commands.EditSinterPins mCommand = null;

        private System.ComponentModel.IContainer components;

        #region Controls

        private CustomTableLayoutPanel CustomTableLayoutPanel7;
        private Label label12;
        private CustomTableLayoutPanel CustomTableLayoutPanelContents;
        private CustomTableLayoutPanel CustomTableLayoutPanel5;
        private Label label10;
        private CustomTableLayoutPanel CustomTableLayoutPanel4;
        private Label label9;
        private Label labelAngle;
        private Label labelSize;
        private CheckBox checkBoxEditParamSize;
        private CheckBox checkBoxEditParamAngle;
        private Label label1;
        private Label label2;
        private Label label8;

        #endregion Controls

        /// <summary>
		/// Constructor.
		/// </summary>
		public OperationSinteringPinEditPanel()
		{
			this.Font = SystemFonts.MessageBoxFont;

            InitializeComponent();
            // Must follow InitializeComponent, because it adds the numeric controls into
            // CustomTableLayoutPanel4 and CustomTableLayoutPanel5, which InitializeComponent
            // creates.
            InitializeNumericUpDown();

            valneVex.Globals.SetLabelFont(this);

            // Replaces the two decimal places set in InitializeNumericUpDown with the
            // application-wide digit count.
            mCustomUpDownSize.DecimalPlaces = Globals.NrDecimalDigits();

            // Replaces the designer's fixed label and unit column widths with the global widths at
            // runtime.
            CustomTableLayoutPanelContents.ColumnStyles[1] = new ColumnStyle(SizeType.Absolute, valneVex.Globals.OperationPanelLabelColumnWidth);
            CustomTableLayoutPanel4.ColumnStyles[1] = new ColumnStyle(SizeType.Absolute, valneVex.Globals.OperationPanelUnitColumnWidth);
            CustomTableLayoutPanel5.ColumnStyles[1] = new ColumnStyle(SizeType.Absolute, valneVex.Globals.OperationPanelUnitColumnWidth);

            // BasisHeight reads the absolute heights of the contents table, so it is taken after
            // the layout has been built.
            Height = this.BasisHeight;
            Width = (int)Math.Round((double)valneVex.Globals.OperationEditPanelMinWidth);

            SetLockedSize();

			// Apply and Reset start disabled. Ticking a checkbox enables Reset, and a value change
			// enables Apply.
			showAcceptButton = true;
			buttonAccept.Enabled = false;
			buttonReset.Enabled = false;

            buttonAccept.Text = "Apply";
            buttonAccept.Tag = "General_Apply";

            labelSize.Tag = "Math_Diameter";
            labelSize.Text = MultiLanguageUtil.TranslateStringID("Math_Diameter", "Diameter");
		}

		/// <summary>
		/// Angle takes whole numbers from 0 to 30 with range-limited validation. Diameter takes 1
		/// to 5 in steps of 0.1 with positive-only validation. Both controls stay disabled until
		/// their checkbox is ticked.
		/// </summary>
		private void InitializeNumericUpDown()
		{
            mCustomUpDownAngle = new CustomNumericUpDownControl();
			mCustomUpDownAngle.Size = new Size(100, mCustomUpDownAngle.Size.Height + 1);
			CustomTableLayoutPanel4.Controls.Add(mCustomUpDownAngle, 0, 0);
			mCustomUpDownAngle.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			mCustomUpDownAngle.Minimum = 0;
			mCustomUpDownAngle.Maximum = 30;
			mCustomUpDownAngle.Increment = 1;
			mCustomUpDownAngle.DecimalPlaces = 0;
			mCustomUpDownAngle.ValMode = CustomNumericUpDownControl.ValidationMode.RangeLimited;
			mCustomUpDownAngle.ValueChangedEvent +=new CustomNumericUpDownControl.ValueChanged(mCustomUpDownAngle_ValueChanged);
			mCustomUpDownAngle.KeyUpEvent +=new CustomNumericUpDownControl.KeyUp(mCustomUpDownAngle_KeyUp);
            mCustomUpDownAngle.Enabled = false;
			
            mCustomUpDownSize = new CustomNumericUpDownControl();
			mCustomUpDownSize.Size = new Size(100, mCustomUpDownSize.Size.Height + 1);
			CustomTableLayoutPanel5.Controls.Add(mCustomUpDownSize, 0, 0);
            mCustomUpDownSize.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			mCustomUpDownSize.Minimum = 1;
			mCustomUpDownSize.Maximum = 5;
			mCustomUpDownSize.Increment = (decimal)0.1;
			mCustomUpDownSize.DecimalPlaces = 2;
			mCustomUpDownSize.ValMode = CustomNumericUpDownControl.ValidationMode.Positive;
			mCustomUpDownSize.ValueChangedEvent +=new CustomNumericUpDownControl.ValueChanged(mCustomUpDownSize_ValueChanged);
			mCustomUpDownSize.KeyUpEvent +=new CustomNumericUpDownControl.KeyUp(mCustomUpDownSize_KeyUp);
			mCustomUpDownSize.Enabled = false;
		}

		/// <summary>
		/// Returns true only when the base call succeeds and both the selection and the scene are
		/// non-null. Values are loaded before the command starts, and any running commands are
		/// ended before the new one executes.
		/// </summary>
		public override bool InitializePartControl(DockPanel dockPanel,
									 ModelView3D modelView,
									 ObjectSelection selection,
									 bool saveRestoreView)
		{
			 if (base.InitializePartControl(dockPanel, modelView, selection, saveRestoreView))
			{
				mModelView = modelView;
				mModelScene = mModelView.Handler.Scene;
				mSelection = selection;

				if (mSelection != null && mModelScene != null)
				{
					this.SetSelectionValues();
					
					mCommand = new EditSinterPins();

                    if (CommandHandler.GetInstance() != null)
                    {
                        CommandHandler.GetInstance().EndAllCommands();
                        CommandHandler.GetInstance().CommandExe(mCommand);
                    }
					
                    mSelection.Changed += new ChangedHandler(mSelection_Changed);
					return true;
				}
			}
			return false;
		}

		protected override int BasisHeight
		{
			get
			{
				// The panel height is the base height plus the summed absolute row heights of the
				// contents table, rounded to whole pixels.
				return base.BasisHeight + (int)Math.Round((double)ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelContents));
			}
		}

		/// <summary>
		/// Loads the selected pins into the controls. The first pin sets both values in bold. Each
		/// later pin whose value differs resets that control to its minimum and switches it to
		/// italic. Example: angles 10 and 15 show 0 in italic. Objects that are not SinterPin are
		/// skipped. With no pins, the controls keep their previous values.
		/// </summary>
		private void SetSelectionValues()
		{
			object[] objects = mSelection.GetObjects();

			bool first = true;
			Font BoldFont;
			Font ItalicFont;
			foreach (object o in objects)
			{
                // Exact type comparison, so types derived from SinterPin are also skipped.
                if (o.GetType() == typeof(SinterPin))
				{
					SinterPin sinterPin = o as SinterPin;
					if(first)
					{
						BoldFont = ObjectCache.GetFont(this.Font.FontFamily.Name, Font.Size, System.Drawing.FontStyle.Bold, Font.Unit, Font.GdiCharSet);
                        this.SinterPinAngle = sinterPin.Angle;
						mCustomUpDownAngle.Font = BoldFont;
                        this.SinterPinDiameter = sinterPin.Diameter;
						mCustomUpDownSize.Font = BoldFont;
						first = false;
					}
					else
					{
						ItalicFont = ObjectCache.GetFont(this.Font.FontFamily.Name, Font.Size, System.Drawing.FontStyle.Italic, Font.Unit, Font.GdiCharSet);
                        if (sinterPin.Angle != this.SinterPinAngle)
						{
							this.SinterPinAngle = (double)mCustomUpDownAngle.Minimum;
							mCustomUpDownAngle.Font = ItalicFont;
						}
                        if (sinterPin.Diameter != this.SinterPinDiameter)
						{
							this.SinterPinDiameter = (double)mCustomUpDownSize.Minimum;
							mCustomUpDownSize.Font = ItalicFont;
						}
					}
				}
			}

			mAngleInitVal = this.SinterPinAngle;
			mSizeInitVal = this.SinterPinDiameter;
		}

		/// <summary>
		/// Ends the command and detaches the selection handler. Removing a newly built delegate
		/// works because delegates compare equal by target and method.
		/// </summary>
		public override void CloseDown()
		{
			if (mCommand != null && CommandHandler.GetInstance() != null)
            {
                CommandHandler.GetInstance().CommandEnded(mCommand);
            }

            if (mSelection != null)
            {
                mSelection.Changed -= new ChangedHandler(mSelection_Changed);
            }

			base.CloseDown();
		}

		protected override void buttonClose_Click(object sender, System.EventArgs e)
		{
			base.buttonClose_Click (sender, e);
		}

		#region Properties

		public double SinterPinDiameter
		{
			get
			{
				return (double)mCustomUpDownSize.Value;
			}
			set
			{
				// The handler is detached while the value is set, so loading values from code does
				// not enable Apply.
				mCustomUpDownSize.ValueChangedEvent -= new CustomNumericUpDownControl.ValueChanged(mCustomUpDownSize_ValueChanged);
				mCustomUpDownSize.Value = (decimal)value;
                mCustomUpDownSize.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(mCustomUpDownSize_ValueChanged);
			}
		}

        public double SinterPinAngle
		{
			get
			{
				return (double)mCustomUpDownAngle.Value;
			}
			set
			{
				// Same detach-set-reattach pattern as SinterPinDiameter, so programmatic angle
				// updates leave Apply alone.
				mCustomUpDownAngle.ValueChangedEvent -= new CustomNumericUpDownControl.ValueChanged(mCustomUpDownAngle_ValueChanged);
				mCustomUpDownAngle.Value = (decimal)value;
                mCustomUpDownAngle.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(mCustomUpDownAngle_ValueChanged);
			}
		}

		#endregion

		/// <summary>
		/// Any value change enables Apply, even one that ends up equal to the loaded value.
		/// </summary>
		private void mCustomUpDownAngle_ValueChanged()
		{
			if (!buttonAccept.Enabled)
			{
				buttonAccept.Enabled = true;
			}
		}

        private void mCustomUpDownSize_ValueChanged()
		{
			if (!buttonAccept.Enabled)
			{
				buttonAccept.Enabled = true;
			}
		}

		/// <summary>
		/// Unticked parameters are not written to the command. Afterwards the selection is
		/// reloaded, which refreshes the initial values and fonts, and Apply waits for the next
		/// edit.
		/// </summary>
		protected override void buttonAccept_Click(object sender, System.EventArgs e)
		{
			if (checkBoxEditParamAngle.Checked)
			{
				mCommand.Angle = this.SinterPinAngle;
			}

			if (checkBoxEditParamSize.Checked)
			{
				mCommand.Diameter = this.SinterPinDiameter;
			}

			mCommand.ApplyChanges();
			SetSelectionValues();
			buttonAccept.Enabled = false;
		}

		/// <summary>
		/// Ticking enables the angle control and Reset. Unticking disables the control but leaves
		/// Reset and Apply unchanged.
		/// </summary>
		private void checkBoxEditParamAngle_CheckedChanged(object sender, System.EventArgs e)
		{
			if (checkBoxEditParamAngle.Checked)
			{
                mCustomUpDownAngle.Enabled = true;
				if (!buttonReset.Enabled)
				{
					buttonReset.Enabled = true;
				}
			}
			else
			{
                mCustomUpDownAngle.Enabled = false;
			}
		}
		
        /// <summary>
        /// Same as the angle checkbox, for the diameter control.
        /// </summary>
        private void checkBoxEditParamSize_CheckedChanged(object sender, System.EventArgs e)
		{
			if (checkBoxEditParamSize.Checked)
			{
                mCustomUpDownSize.Enabled = true;
				if (!buttonReset.Enabled)
				{
					buttonReset.Enabled = true;
				}
			}
			else
			{
                mCustomUpDownSize.Enabled = false;
			}
		}

		/// <summary>
		/// Typing enables Apply only when the angle now differs from the value loaded by
		/// SetSelectionValues.
		/// </summary>
		private void mCustomUpDownAngle_KeyUp()
		{
			if (!buttonAccept.Enabled && mAngleInitVal != this.SinterPinAngle)
				buttonAccept.Enabled = true;
		}
		
        /// <summary>
        /// Same check as the angle key-up handler, against the loaded diameter.
        /// </summary>
        private void mCustomUpDownSize_KeyUp()
		{
			if (!buttonAccept.Enabled && mSizeInitVal != this.SinterPinDiameter)
				buttonAccept.Enabled = true;
		}

		/// <summary>
		/// Reloads the controls whenever the selection changes. The Apply button state is not
		/// touched.
		/// </summary>
		private void mSelection_Changed(Object obj)
		{
			this.SetSelectionValues();
		}

		/// <summary>
		/// Disposes the designer container when disposing is true, then defers to the base class.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
 
			base.Dispose(disposing);
		}

        #region Code From The WindowForms Designer
        
        /// <summary>
        /// Designer layout. The contents table has a header row, an angle row, a size row and a
        /// six-pixel spacer row. Its columns hold the checkbox, the label and a nested table with
        /// the numeric control and its unit label.
        /// </summary>
        private void InitializeComponent()
        {
            this.CustomTableLayoutPanel7 = new valneVex.Components.CustomTableLayoutPanel();
            this.label12 = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelContents = new valneVex.Components.CustomTableLayoutPanel();
            this.checkBoxEditParamSize = new System.Windows.Forms.CheckBox();
            this.checkBoxEditParamAngle = new System.Windows.Forms.CheckBox();
            this.CustomTableLayoutPanel5 = new valneVex.Components.CustomTableLayoutPanel();
            this.label10 = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanel4 = new valneVex.Components.CustomTableLayoutPanel();
            this.label9 = new System.Windows.Forms.Label();
            this.labelAngle = new System.Windows.Forms.Label();
            this.labelSize = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.panelDerivedEditable.SuspendLayout();
            this.CustomTableLayoutPanel7.SuspendLayout();
            this.CustomTableLayoutPanelContents.SuspendLayout();
            this.CustomTableLayoutPanel5.SuspendLayout();
            this.CustomTableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDerivedEditable
            // 
            this.panelDerivedEditable.Controls.Add(this.CustomTableLayoutPanelContents);
            this.panelDerivedEditable.Size = new System.Drawing.Size(407, 136);
            // 
            // CustomTableLayoutPanel7
            // 
            this.CustomTableLayoutPanel7.ColumnCount = 3;
            this.CustomTableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.CustomTableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.CustomTableLayoutPanel7.Controls.Add(this.label12, 2, 0);
            this.CustomTableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanel7.Location = new System.Drawing.Point(0, 0);
            this.CustomTableLayoutPanel7.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanel7.Name = "CustomTableLayoutPanel7";
            this.CustomTableLayoutPanel7.RowCount = 1;
            this.CustomTableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.CustomTableLayoutPanel7.Size = new System.Drawing.Size(200, 100);
            this.CustomTableLayoutPanel7.TabIndex = 0;
            // 
            // label12
            // 
            this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label12.AutoSize = true;
            this.label12.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(170, 43);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(27, 13);
            this.label12.TabIndex = 0;
            this.label12.Text = "%";
            // 
            // CustomTableLayoutPanelContents
            // 
            this.CustomTableLayoutPanelContents.ColumnCount = 3;
            this.CustomTableLayoutPanelContents.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, (float)((int)(valneVex.Globals.OperationPanelUnitColumnWidth * 1.5f))));
            this.CustomTableLayoutPanelContents.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.OperationPanelLabelColumnWidth));
            this.CustomTableLayoutPanelContents.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContents.Controls.Add(this.checkBoxEditParamSize, 0, 2);
            this.CustomTableLayoutPanelContents.Controls.Add(this.checkBoxEditParamAngle, 0, 1);
            this.CustomTableLayoutPanelContents.Controls.Add(this.CustomTableLayoutPanel5, 2, 2);
            this.CustomTableLayoutPanelContents.Controls.Add(this.CustomTableLayoutPanel4, 2, 1);
            this.CustomTableLayoutPanelContents.Controls.Add(this.labelAngle, 1, 1);
            this.CustomTableLayoutPanelContents.Controls.Add(this.labelSize, 1, 2);
            this.CustomTableLayoutPanelContents.Controls.Add(this.label1, 0, 0);
            this.CustomTableLayoutPanelContents.Controls.Add(this.label2, 1, 0);
            this.CustomTableLayoutPanelContents.Controls.Add(this.label8, 2, 0);
            this.CustomTableLayoutPanelContents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContents.Location = new System.Drawing.Point(0, 0);
            this.CustomTableLayoutPanelContents.Name = "CustomTableLayoutPanelContents";
            this.CustomTableLayoutPanelContents.RowCount = 4;
            this.CustomTableLayoutPanelContents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelContents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelContents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelContents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.CustomTableLayoutPanelContents.Size = new System.Drawing.Size(407, 136);
            this.CustomTableLayoutPanelContents.TabIndex = 1;
            // 
            // checkBoxEditParamSize
            // 
            this.checkBoxEditParamSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxEditParamSize.AutoSize = true;
            this.checkBoxEditParamSize.Location = new System.Drawing.Point(5, 80);
            this.checkBoxEditParamSize.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
            this.checkBoxEditParamSize.Name = "checkBoxEditParamSize";
            this.checkBoxEditParamSize.Size = new System.Drawing.Size(72, 14);
            this.checkBoxEditParamSize.TabIndex = 24;
            this.checkBoxEditParamSize.UseVisualStyleBackColor = true;
            this.checkBoxEditParamSize.CheckedChanged += new System.EventHandler(this.checkBoxEditParamSize_CheckedChanged);
            // 
            // checkBoxEditParamAngle
            // 
            this.checkBoxEditParamAngle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxEditParamAngle.AutoSize = true;
            this.checkBoxEditParamAngle.Location = new System.Drawing.Point(5, 45);
            this.checkBoxEditParamAngle.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
            this.checkBoxEditParamAngle.Name = "checkBoxEditParamAngle";
            this.checkBoxEditParamAngle.Size = new System.Drawing.Size(72, 14);
            this.checkBoxEditParamAngle.TabIndex = 23;
            this.checkBoxEditParamAngle.UseVisualStyleBackColor = true;
            this.checkBoxEditParamAngle.CheckedChanged += new System.EventHandler(this.checkBoxEditParamAngle_CheckedChanged);
            // 
            // CustomTableLayoutPanel5
            // 
            this.CustomTableLayoutPanel5.ColumnCount = 2;
            this.CustomTableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.OperationPanelUnitColumnWidth));
            this.CustomTableLayoutPanel5.Controls.Add(this.label10, 1, 0);
            this.CustomTableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanel5.Location = new System.Drawing.Point(210, 70);
            this.CustomTableLayoutPanel5.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanel5.Name = "CustomTableLayoutPanel5";
            this.CustomTableLayoutPanel5.RowCount = 1;
            this.CustomTableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel5.Size = new System.Drawing.Size(197, 35);
            this.CustomTableLayoutPanel5.TabIndex = 10;
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label10.AutoSize = true;
            this.label10.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(167, 11);
            this.label10.Margin = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(25, 13);
            this.label10.TabIndex = 0;
            this.label10.Tag = "Math_Millimeter_Short";
            this.label10.Text = "mm";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanel4
            // 
            this.CustomTableLayoutPanel4.ColumnCount = 2;
            this.CustomTableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.OperationPanelUnitColumnWidth));
            this.CustomTableLayoutPanel4.Controls.Add(this.label9, 1, 0);
            this.CustomTableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanel4.Location = new System.Drawing.Point(210, 35);
            this.CustomTableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanel4.Name = "CustomTableLayoutPanel4";
            this.CustomTableLayoutPanel4.RowCount = 1;
            this.CustomTableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel4.Size = new System.Drawing.Size(197, 35);
            this.CustomTableLayoutPanel4.TabIndex = 9;
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label9.AutoSize = true;
            this.label9.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(167, 11);
            this.label9.Margin = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(25, 13);
            this.label9.TabIndex = 0;
            this.label9.Tag = "Math_Degrees_Short";
            this.label9.Text = "deg";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelAngle
            // 
            this.labelAngle.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelAngle.AutoSize = true;
            this.labelAngle.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAngle.Location = new System.Drawing.Point(83, 46);
            this.labelAngle.Name = "labelAngle";
            this.labelAngle.Size = new System.Drawing.Size(43, 13);
            this.labelAngle.TabIndex = 4;
            this.labelAngle.Tag = "Math_Angle";
            this.labelAngle.Text = "Angle:";
            // 
            // labelSize
            // 
            this.labelSize.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelSize.AutoSize = true;
            this.labelSize.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSize.Location = new System.Drawing.Point(83, 81);
            this.labelSize.Name = "labelSize";
            this.labelSize.Size = new System.Drawing.Size(35, 13);
            this.labelSize.TabIndex = 5;
            this.labelSize.Tag = "Math_Size";
            this.labelSize.Text = "Size:";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 13);
            this.label1.TabIndex = 26;
            this.label1.Tag = "General_Edit";
            this.label1.Text = "Edit";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(83, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(124, 13);
            this.label2.TabIndex = 27;
            this.label2.Tag = "General_Setting";
            this.label2.Text = "Setting";
            // 
            // label8
            // 
            this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label8.AutoSize = true;
            this.label8.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(213, 11);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(191, 13);
            this.label8.TabIndex = 28;
            this.label8.Tag = "Form_Operation_EditConnectors_ValForSelect";
            this.label8.Text = "Value for selection";
            // 
            // OperationSinteringPinEditPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "OperationSinteringPinEditPanel";
            this.Size = new System.Drawing.Size(413, 182);
            this.Tag = "Form_Operation_EditSinteringPins";
            this.panelDerivedEditable.ResumeLayout(false);
            this.CustomTableLayoutPanel7.ResumeLayout(false);
            this.CustomTableLayoutPanel7.PerformLayout();
            this.CustomTableLayoutPanelContents.ResumeLayout(false);
            this.CustomTableLayoutPanelContents.PerformLayout();
            this.CustomTableLayoutPanel5.ResumeLayout(false);
            this.CustomTableLayoutPanel5.PerformLayout();
            this.CustomTableLayoutPanel4.ResumeLayout(false);
            this.CustomTableLayoutPanel4.PerformLayout();
            this.ResumeLayout(false);

        }
        
        #endregion Code From The WindowForms Designer
    }
}
