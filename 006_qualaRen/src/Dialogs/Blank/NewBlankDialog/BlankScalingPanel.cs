/*
 * Builds a user control for entering X, Y and Z scale codes, with a uniform scaling check box and
 * a fixed scaling check box, laid out as rows of an outer four-row table. A caller first
 * configures it with SetScalingFromBlankType or SetScalingFromCode, which choose the visible rows,
 * set the check boxes and fill the inputs. It then checks ScalingInputValid and reads RealScaleX,
 * RealScaleY and RealScaleZ, which turn the entered codes back into factors through
 * ScaleCodeManager. Rows are shown or hidden by changing their absolute height, and a change in
 * any row raises PanelHeightChangedEvent so the host can resize. Edits in the inputs or in the
 * uniform box raise ValueChangedEvent, and row heights follow the DPI factor that ScaleControl
 * records.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using landaRex;

using valneVex;

namespace qualaRen.Dialogs.Blank.NewBlankDialog
{
    /// <summary>
    /// In the outer table, row 0 holds the label and the X/Y/Z inputs, row 1 the uniform check box
    /// and row 2 the fixed check box. Row 3 is sized at 100 percent and takes whatever height is
    /// left.
    /// </summary>
    public class BlankScalingPanel : System.Windows.Forms.UserControl
    {
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Outer table whose RowStyles heights Scaling_SetScalingRowVisibility reads and writes to
		/// show or hide rows 0 to 2.
		/// </summary>
		protected valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelContents;
		protected valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelScaling;
		protected System.Windows.Forms.Label labelScaling;
		protected valneVex.Components.CustomNumericUpDownControl mCustomUpDownScaleX;
		protected valneVex.Components.CustomNumericUpDownControl mCustomUpDownScaleY;
		protected valneVex.Components.CustomNumericUpDownControl mCustomUpDownScaleZ;
		protected valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelUniScaling;
		protected valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelFixScaling;
		/// <summary>
		/// When checked, only the X input is visible, and RealScaleY and RealScaleZ read X's value
		/// instead of their own inputs.
		/// </summary>
		protected System.Windows.Forms.CheckBox checkBoxUniScaling;
		/// <summary>
		/// Created disabled and disabled again by Scaling_ShowFixed, so the user cannot toggle it.
		/// Only Scaling_ShowFixed and SetFixScalingMode change its Checked state, and both set it
		/// to true.
		/// </summary>
		protected System.Windows.Forms.CheckBox checkBoxFixScaling;

		/// <summary>
		/// 適用狀態列高度改變時，觸發的事件
		/// </summary>
		public delegate void PanelHeightChangedEventHandler();

		/// <summary>
		/// 當適用狀態列高度改變時，觸發的事件
		/// </summary>
		public event PanelHeightChangedEventHandler PanelHeightChangedEvent;

		/// <summary>
		/// 適用違狀態改變時，觸發的事件
		/// </summary>
		public delegate void ValueChangedEventHandler();

		/// <summary>
		/// 適用狀態改變時，觸發的事件
		/// </summary>
		public event ValueChangedEventHandler ValueChangedEvent;

		// 當前版型的縮放比例。
		private System.Drawing.SizeF mCurrentScaleFactor = new System.Drawing.SizeF(1, 1);				

		/// <summary>
		/// 建構函式。
		/// </summary>
		public BlankScalingPanel()
		{
			// The font is set before the designer code runs, so the Font-based auto scaling
			// configured there compares its 6 by 13 base dimensions against this font.
			this.Font = System.Drawing.SystemFonts.MessageBoxFont;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Called after InitializeComponent, once the label and the other child controls exist.
			valneVex.Globals.SetLabelFont(this);

		}

		/// <summary>
		/// 初始化面板中的控制項。
		/// </summary>
		protected void InitializePanelControls()
		{
			// 縮放程式碼輸入控制項。
			this.mCustomUpDownScaleX = new valneVex.Components.CustomNumericUpDownControl();
			// Each input goes in its own column of the single-row scaling table, X at column 0, Y
			// at 1 and Z at 2, each a third of the width.
			this.CustomTableLayoutPanelScaling.Controls.Add(this.mCustomUpDownScaleX, 0, 0);
			this.mCustomUpDownScaleX.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			// The Minimum, Maximum, Increment and DecimalPlaces set in this block are overwritten
			// further down by the ScaleCodeManager values. Only the anchor, ValMode, the event
			// hookups and FormatInvalidValueWithEmptyString from this block stay in effect.
			this.mCustomUpDownScaleX.Minimum = (decimal)(0);
            this.mCustomUpDownScaleX.Maximum = new decimal(new int[] { 268435455, 1042612833, 542101086, 0 });
			this.mCustomUpDownScaleX.Increment = (decimal)(0.01);
			this.mCustomUpDownScaleX.DecimalPlaces = 4;
			this.mCustomUpDownScaleX.ValMode = valneVex.Components.CustomNumericUpDownControl.ValidationMode.Decimal;
			// Each handler attached here ends by raising ValueChangedEvent. The X value handler
			// also copies X into Y and Z while uniform scaling is checked.
			this.mCustomUpDownScaleX.ValueChangedEvent += new valneVex.Components.CustomNumericUpDownControl.ValueChanged(this.mCustomUpDownScaleX_ValueChanged);
			this.mCustomUpDownScaleX.ValueChangeInvalidEvent += new valneVex.Components.CustomNumericUpDownControl.ValueChangeInvalid(this.mCustomUpDownScaleX_ValueChangeInvalidEvent);
			this.mCustomUpDownScaleX.ValueTextChangedEvent += new valneVex.Components.CustomNumericUpDownControl.ValueTextChanged(this.mCustomUpDownScaleX_ValueTextChangedEvent);
			this.mCustomUpDownScaleX.FormatInvalidValueWithEmptyString = true;

			// 縮放程式碼輸入控制項。
			this.mCustomUpDownScaleY = new valneVex.Components.CustomNumericUpDownControl();
			this.CustomTableLayoutPanelScaling.Controls.Add(this.mCustomUpDownScaleY, 1, 0);
			this.mCustomUpDownScaleY.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.mCustomUpDownScaleY.Minimum = (decimal)(0);
            this.mCustomUpDownScaleY.Maximum = new decimal(new int[] { 268435455, 1042612833, 542101086, 0 });
			this.mCustomUpDownScaleY.Increment = (decimal)(0.01);
			this.mCustomUpDownScaleY.DecimalPlaces = 4;
			this.mCustomUpDownScaleY.ValMode = valneVex.Components.CustomNumericUpDownControl.ValidationMode.Decimal;
			this.mCustomUpDownScaleY.ValueChangedEvent += new valneVex.Components.CustomNumericUpDownControl.ValueChanged(this.mCustomUpDownScaleY_ValueChanged);
			this.mCustomUpDownScaleY.ValueChangeInvalidEvent += new valneVex.Components.CustomNumericUpDownControl.ValueChangeInvalid(this.mCustomUpDownScaleY_ValueChangeInvalidEvent);
			this.mCustomUpDownScaleY.ValueTextChangedEvent += new valneVex.Components.CustomNumericUpDownControl.ValueTextChanged(this.mCustomUpDownScaleY_ValueTextChangedEvent);
			this.mCustomUpDownScaleY.FormatInvalidValueWithEmptyString = true;

			// 縮放程式碼輸入控制項。
			this.mCustomUpDownScaleZ = new valneVex.Components.CustomNumericUpDownControl();
			this.CustomTableLayoutPanelScaling.Controls.Add(this.mCustomUpDownScaleZ, 2, 0);
			this.mCustomUpDownScaleZ.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.mCustomUpDownScaleZ.Minimum = (decimal)(0);
            this.mCustomUpDownScaleZ.Maximum = new decimal(new int[] { 268435455, 1042612833, 542101086, 0 });
			this.mCustomUpDownScaleZ.Increment = (decimal)(0.01);
			this.mCustomUpDownScaleZ.DecimalPlaces = 4;
			this.mCustomUpDownScaleZ.ValMode = valneVex.Components.CustomNumericUpDownControl.ValidationMode.Decimal;
			this.mCustomUpDownScaleZ.ValueChangedEvent += new valneVex.Components.CustomNumericUpDownControl.ValueChanged(this.mCustomUpDownScaleZ_ValueChanged);
			this.mCustomUpDownScaleZ.ValueChangeInvalidEvent += new valneVex.Components.CustomNumericUpDownControl.ValueChangeInvalid(this.mCustomUpDownScaleZ_ValueChangeInvalidEvent);
			this.mCustomUpDownScaleZ.ValueTextChangedEvent += new valneVex.Components.CustomNumericUpDownControl.ValueTextChanged(this.mCustomUpDownScaleZ_ValueTextChangedEvent);
			this.mCustomUpDownScaleZ.FormatInvalidValueWithEmptyString = true;

			// 套用在從設定檔中所讀的縮放範圍來取代原程式碼中的縮放範圍。
			this.mCustomUpDownScaleX.Minimum = (decimal)Sylenix.Dental.ScaleCodeManager.ScaleCodeMin();
            // The inputs hold scale codes, not factors. RealScaleX/Y/Z convert them with
            // ScaleCodeToScaleFactor, and the SetScalingFrom methods convert the other way with
            // ScaleFactorToScaleCode.
            this.mCustomUpDownScaleX.Maximum = (decimal)Sylenix.Dental.ScaleCodeManager.ScaleCodeMax();
            this.mCustomUpDownScaleX.DecimalPlaces = Sylenix.Dental.ScaleCodeManager.ScaleCodeDecimalPlaces();
			this.mCustomUpDownScaleX.Increment = (decimal) Sylenix.Dental.ScaleCodeManager.ScaleCodeStep();
			this.mCustomUpDownScaleY.Minimum = (decimal)Sylenix.Dental.ScaleCodeManager.ScaleCodeMin();
            this.mCustomUpDownScaleY.Maximum = (decimal)Sylenix.Dental.ScaleCodeManager.ScaleCodeMax();
            this.mCustomUpDownScaleY.DecimalPlaces = Sylenix.Dental.ScaleCodeManager.ScaleCodeDecimalPlaces();
            this.mCustomUpDownScaleY.Increment = (decimal)Sylenix.Dental.ScaleCodeManager.ScaleCodeStep();
            this.mCustomUpDownScaleZ.Minimum = (decimal)Sylenix.Dental.ScaleCodeManager.ScaleCodeMin();
            this.mCustomUpDownScaleZ.Maximum = (decimal) Sylenix.Dental.ScaleCodeManager.ScaleCodeMax();
            this.mCustomUpDownScaleZ.DecimalPlaces = Sylenix.Dental.ScaleCodeManager.ScaleCodeDecimalPlaces();
			this.mCustomUpDownScaleZ.Increment = (decimal)Sylenix.Dental.ScaleCodeManager.ScaleCodeStep();

			// 在載入的時候要更新縮放設定是否要顯示「統一高寬縮放」的設定值。
			this.Load += new System.EventHandler(this.BlankScalingPanel_Load);
		}

		/// <summary>
		/// 在載入的時候要更新縮放設定是否要顯示「統一高寬縮放」的設定值。
		/// </summary>
		private void BlankScalingPanel_Load(object sender, System.EventArgs e)
		{
			// Runs at load so that Y and Z start hidden if the uniform box was already checked
			// before the control was shown.
			this.Scaling_SetUniScalingParameterVisibility();
		}

		/// <summary>
		/// 設定控制項的啟用與否。
		/// </summary>
		public void SetEnabled(bool enabled)
		{
			// Disables the three row containers rather than the individual controls, so each child
			// keeps the Enabled value that the Scaling_Show methods gave it. That value takes
			// effect again when the container is re-enabled.
			this.CustomTableLayoutPanelScaling.Enabled = enabled;
			this.CustomTableLayoutPanelUniScaling.Enabled = enabled;
			this.CustomTableLayoutPanelFixScaling.Enabled = enabled;
		}

		/// <summary>
		/// 當「縮放X」有所變更時的處理。
		/// </summary>
		protected void mCustomUpDownScaleX_ValueChanged()
		{
			// While uniform scaling is checked, X drives Y and Z. An emptied X empties both, and
			// otherwise both take X's decimal value.
			if(this.checkBoxUniScaling.Checked)
			{
				if (this.mCustomUpDownScaleX.IsValueEmpty())
				{
					this.mCustomUpDownScaleY.SetValueEmpty();
					this.mCustomUpDownScaleZ.SetValueEmpty();
				}
				else
				{
					this.mCustomUpDownScaleY.Value = this.mCustomUpDownScaleX.Value;
					this.mCustomUpDownScaleZ.Value = this.mCustomUpDownScaleX.Value;
				}
			}

			// 觸發事件
			if(this.ValueChangedEvent != null)
				this.ValueChangedEvent();
		}

		/// <summary>
		/// 當「縮放Y」有所變更時的處理。
		/// </summary>
		protected void mCustomUpDownScaleY_ValueChanged()
		{
			if(this.checkBoxUniScaling.Checked)
			{
				if (this.mCustomUpDownScaleY.IsValueEmpty())
				{
					this.mCustomUpDownScaleY.SetValueEmpty();
					this.mCustomUpDownScaleZ.SetValueEmpty();
				}
				else
				{
					this.mCustomUpDownScaleY.Value = this.mCustomUpDownScaleX.Value;
					this.mCustomUpDownScaleZ.Value = this.mCustomUpDownScaleX.Value;
				}
			}

			// 觸發事件
			if(this.ValueChangedEvent != null)
				this.ValueChangedEvent();
		}

		/// <summary>
		/// 當「縮放Z」有所變更時的處理。
		/// </summary>
		protected void mCustomUpDownScaleZ_ValueChanged()
		{
			// 觸發事件
			if(this.ValueChangedEvent != null)
				this.ValueChangedEvent();
		}

		/// <summary>
		/// 當「縮放X」所輸入的 Value 變更時的處理。
		/// </summary>
		protected void mCustomUpDownScaleX_ValueTextChangedEvent()
		{
			// 觸發事件
			if(this.ValueChangedEvent != null)
				this.ValueChangedEvent();
		}

		/// <summary>
		/// 當「縮放X」所輸入的 Value 有錯誤時的處理。
		/// </summary>
		protected void mCustomUpDownScaleX_ValueChangeInvalidEvent()
		{
			// A cleared field no longer passes ScalingInputValid, which rejects any visible input
			// that is empty.
			this.mCustomUpDownScaleX.SetValueEmpty();

			if(this.checkBoxUniScaling.Checked)
			{
				this.mCustomUpDownScaleZ.SetValueEmpty();
			}

			// 觸發事件
			if(this.ValueChangedEvent != null)
				this.ValueChangedEvent();
		}

		/// <summary>
		/// 當「縮放Y」所輸入的 Value 變更時的處理。
		/// </summary>
		protected void mCustomUpDownScaleY_ValueTextChangedEvent()
		{
			// 觸發事件
			if(this.ValueChangedEvent != null)
				this.ValueChangedEvent();
		}

		/// <summary>
		/// 當「縮放Y」所輸入的 Value 有錯誤時的處理。
		/// </summary>
		protected void mCustomUpDownScaleY_ValueChangeInvalidEvent()
		{
			// Once cleared, a visible Y input makes ScalingInputValid return false until a valid
			// value is entered.
			this.mCustomUpDownScaleY.SetValueEmpty();
			
			if(this.checkBoxUniScaling.Checked)
			{
				this.mCustomUpDownScaleZ.SetValueEmpty();
			}

			// 觸發事件
			if(this.ValueChangedEvent != null)
				this.ValueChangedEvent();
		}

		/// <summary>
		/// 當「縮放Z」所輸入的 Value 有錯誤時的處理。
		/// </summary>
		protected void mCustomUpDownScaleZ_ValueChangeInvalidEvent()
		{
			// 觸發事件
			if(this.ValueChangedEvent != null)
				this.ValueChangedEvent();
		}

		/// <summary>
		/// 當「縮放Z」所輸入的 Value 變更時的處理。
		/// </summary>
		protected void mCustomUpDownScaleZ_ValueTextChangedEvent()
		{
			// 觸發事件
			if(this.ValueChangedEvent != null)
				this.ValueChangedEvent();
		}

		/// <summary>
		/// 取得實際的 x 縮放比例。
		/// </summary>
		public double RealScaleX
		{
			get
			{
				// Control.Visible is false whenever the control or any of its parents is hidden,
				// including before the host form is shown. In that case the factor is 1, whatever
				// code the input holds.
				if (!this.mCustomUpDownScaleX.Visible)
				{
					return 1;
				}
                // The decimal code is cast to double and converted to a factor. Nothing here tests
                // for an empty input; ScalingInputValid is the method that covers that case.
                return Sylenix.Dental.ScaleCodeManager.ScaleCodeToScaleFactor((double)this.mCustomUpDownScaleX.Value);
			}
		}

		/// <summary>
		/// 取得實際的 y 縮放比例。
		/// </summary>
		public double RealScaleY
		{
			get
			{
				// With uniform scaling on, the Y input is hidden, so both the visibility test and
				// the value come from the X input.
				if (this.checkBoxUniScaling.Checked)
				{
					if (!this.mCustomUpDownScaleX.Visible)
					{
						return 1;
					}
                    return Sylenix.Dental.ScaleCodeManager.ScaleCodeToScaleFactor((double)this.mCustomUpDownScaleX.Value);
				}
				else
				{
					// When not uniform, Y uses its own input and returns 1 while that input is
					// hidden.
					if (!this.mCustomUpDownScaleY.Visible)
					{
						return 1;
					}
                    return Sylenix.Dental.ScaleCodeManager.ScaleCodeToScaleFactor((double)this.mCustomUpDownScaleY.Value);
				}
			}
		}

		/// <summary>
		/// 取得實際的 z 縮放比例。
		/// </summary>
		public double RealScaleZ
		{
			get
			{
				// Z follows the same rule as Y: it reads X while uniform is checked and its own
				// input otherwise.
				if (this.checkBoxUniScaling.Checked)
				{
					if (!this.mCustomUpDownScaleX.Visible)
					{
						return 1;
					}
                    return Sylenix.Dental.ScaleCodeManager.ScaleCodeToScaleFactor((double)this.mCustomUpDownScaleX.Value);
				}
				else
				{
					if (!this.mCustomUpDownScaleZ.Visible)
					{
						return 1;
					}
                    return Sylenix.Dental.ScaleCodeManager.ScaleCodeToScaleFactor((double)this.mCustomUpDownScaleZ.Value);
				}
			}
		}

		/// <summary>
		/// 確認輸入的縮放設定是否有效。
		/// </summary>
		public bool ScalingInputValid()
		{
			// Only visible inputs are checked, so in uniform mode, with Y and Z hidden, X alone
			// decides. An input fails when it is empty or when IsValueTextValid reports false.
			if (this.mCustomUpDownScaleX.Visible)
			{
				if (this.mCustomUpDownScaleX.IsValueEmpty() || !this.mCustomUpDownScaleX.IsValueTextValid())
				{
					return false;
				}
			}
			if (this.mCustomUpDownScaleY.Visible)
			{
				if (this.mCustomUpDownScaleY.IsValueEmpty() || !this.mCustomUpDownScaleY.IsValueTextValid())
				{
					return false;
				}
			}
			if (this.mCustomUpDownScaleZ.Visible)
			{
				if (this.mCustomUpDownScaleZ.IsValueEmpty() || !this.mCustomUpDownScaleZ.IsValueTextValid())
				{
					return false;
				}
			}
			// Also true when all three inputs are hidden, for example after Scaling_HideAll.
			return true;
		}

		/// <summary>
		/// 依照目前選取的版型要顯示縮放設定的種類，並且順便依預設配置其數值。
		/// </summary>
		/// <param name="blankType">目前選中的版型資料。</param>
		public void SetScalingFromBlankType(Sylenix.Dental.BlankType blankType)
		{
			try
			{
				// Reading Handle creates the window handle if it does not exist yet. Repainting of
				// this window stays locked while rows, check boxes and values change, and the
				// finally block releases the lock even if a step throws.
				valneVex.Globals.LockWindowUpdate(this.Handle);

				// 依照是否允許固定縮放的情形來設定最初需要顯示的縮放設定種類。
				if (blankType.Mat.ScalingFix)
				{
					// Fixed blanks show the parameter row and the fixed row, with every input
					// disabled.
					this.Scaling_ShowFixed();
				}
				else
				{
					// Other blanks show the parameter row and the uniform row, with the inputs
					// enabled.
					this.Scaling_ShowUniform(true);
				}
				// 依照目前的縮放值來設定「統一高寬縮放」的啟用與否。
				this.checkBoxUniScaling.Checked =
					blankType.Mat.DefaultScaleX == blankType.Mat.DefaultScaleZ
					&& blankType.Mat.DefaultScaleX == blankType.Mat.DefaultScaleY;

				// 設定好「統一高寬縮放」啟用與否後，可以依此來顯示需要的縮放控制項。
				this.Scaling_SetUniScalingParameterVisibility();

				// 在資料內容沒有規定要使用者自己輸入縮放的情形下正常根據廠商的預設來設定縮放設定。
                if ((Sylenix.Dental.AppGlobals.Instance().GetValue("newBlanks_ForceScalingInput") != null)
					&& (bool)Sylenix.Dental.AppGlobals.Instance().GetValue("newBlanks_ForceScalingInput"))
				{
					// When the global newBlanks_ForceScalingInput value is present and true, all
					// three inputs start empty, so ScalingInputValid fails until the user types
					// values. The null test comes first because casting a missing value to bool
					// would throw.
					this.mCustomUpDownScaleX.SetValueEmpty();
					this.mCustomUpDownScaleY.SetValueEmpty();
					this.mCustomUpDownScaleZ.SetValueEmpty();
				}
				else
				{
					// 依據現有的版型的を是否有設定縮放值來反應在顯示的縮放值上。
                    this.mCustomUpDownScaleX.Value = (decimal)Sylenix.Dental.ScaleCodeManager.ScaleFactorToScaleCode(blankType.Mat.DefaultScaleX);
                    // Defaults are stored as factors and shown as codes, which is the reverse of
                    // the conversion that RealScaleX/Y/Z apply.
                    this.mCustomUpDownScaleY.Value = (decimal)Sylenix.Dental.ScaleCodeManager.ScaleFactorToScaleCode(blankType.Mat.DefaultScaleY);
                    this.mCustomUpDownScaleZ.Value = (decimal)Sylenix.Dental.ScaleCodeManager.ScaleFactorToScaleCode(blankType.Mat.DefaultScaleZ);
				}
			}
			finally
			{
				// Passing IntPtr.Zero lifts the lock so the window repaints with its final layout.
				valneVex.Globals.LockWindowUpdate(System.IntPtr.Zero);
			}
		}

		/// <summary>
		/// 用指定的值來顯示縮放設定的種類，並且依序要顯示的値。出現的縮放設定現在只會有「統一」的一種來顯示。
		/// </summary>
		public void SetScalingFromCode(double scaleX, double scaleY, double scaleZ, bool uniform)
		{
			try
			{
				// Unlike SetScalingFromBlankType, the uniform flag comes from the caller instead
				// of from comparing the three values, and the fixed row is hidden because
				// Scaling_ShowUniform turns it off.
				valneVex.Globals.LockWindowUpdate(this.Handle);

				// 最初需要顯示的縮放設定種類。
				this.Scaling_ShowUniform(true);

				// 依照目前的縮放值來設定「統一高寬縮放」的啟用與否。
				this.checkBoxUniScaling.Checked = uniform;

				// 設定好「統一高寬縮放」啟用與否後，可以依此來顯示需要的縮放控制項。
				this.Scaling_SetUniScalingParameterVisibility();

				// 依據指定的縮放値來反應在顯示的縮放值上。
                this.mCustomUpDownScaleX.Value = (decimal)Sylenix.Dental.ScaleCodeManager.ScaleFactorToScaleCode(scaleX);
                // Y and Z are filled even when uniform is checked and they are hidden. In that
                // case RealScaleY and RealScaleZ read X.
                this.mCustomUpDownScaleY.Value = (decimal)Sylenix.Dental.ScaleCodeManager.ScaleFactorToScaleCode(scaleY);
                this.mCustomUpDownScaleZ.Value = (decimal)Sylenix.Dental.ScaleCodeManager.ScaleFactorToScaleCode(scaleZ);
			}
			finally
			{
				// Releases the repaint lock on every path, including when a conversion or a value
				// assignment throws.
				valneVex.Globals.LockWindowUpdate(System.IntPtr.Zero);
			}
		}

		/// <summary>
		/// 設定不顯示任何縮放設定。
		/// </summary>
		public void Scaling_HideAll()
		{
			// 直接從控制項來關閉縮放設定
			this.mCustomUpDownScaleX.Enabled = false;
			// The inputs and the uniform box are disabled before the rows collapse. visChange
			// records whether any of the three rows really changed height.
			this.mCustomUpDownScaleY.Enabled = false;
			this.mCustomUpDownScaleZ.Enabled = false;
			this.checkBoxUniScaling.Enabled = false;

			// 設定Visible來啟用或關閉縮放設定
			bool visChange = false;
			// 關閉縮放參數
			visChange |= this.Scaling_SetVisibility_Parameters(false);
			// 關閉統一縮放
			visChange |= this.Scaling_SetVisibility_Uniform(false);
			// 關閉固定縮放
			visChange |= this.Scaling_SetVisibility_Fixed(false);

			// 如果有縮放設定值發生變動，則觸發「Outline面板的高度改變」的事件
			if (visChange && (this.PanelHeightChangedEvent != null))
			{
				// Raised at most once per call, and only when a row changed, so repeating the call
				// with the same state raises nothing.
				this.PanelHeightChangedEvent();
			}
		}

		/// <summary>
		/// 存取「縮放X/Y/Z」的設定項。
		/// </summary>
		/// <param name="enabled">啟用與否。</param>
		public void Scaling_ShowOnlyParameters(bool enabled)
		{
			// 設定Visible來啟用或關閉縮放設定
			bool visChange = false;
			// 啟用縮放參數
			visChange |= this.Scaling_SetVisibility_Parameters(true);
			// 關閉統一縮放
			visChange |= this.Scaling_SetVisibility_Uniform(false);
			// 關閉固定縮放
			visChange |= this.Scaling_SetVisibility_Fixed(false);

			// 如果有縮放設定值發生變動，則觸發「Outline面板的高度改變」的事件
			if (visChange && (this.PanelHeightChangedEvent != null))
			{
				// Raised once if any of the three rows changed, so the host can resize to the new
				// table height.
				this.PanelHeightChangedEvent();
			}
		}

		/// <summary>
		/// 存取「統一縮放」的設定項。
		/// </summary>
		/// <param name="enabled">啟用與否。</param>
		public void Scaling_ShowUniform(bool enabled)
		{
			// 直接從控制項來啟用或關閉縮放設定
			this.mCustomUpDownScaleX.Enabled = enabled;
			// The inputs and the uniform box follow the enabled argument, but the block below can
			// still force the box to be checked and disabled.
			this.mCustomUpDownScaleY.Enabled = enabled;
			this.mCustomUpDownScaleZ.Enabled = enabled;
			this.checkBoxUniScaling.Enabled = enabled;

			// 檢查看是否只允許統一縮放，不允許高寬縮放不同
			if (!Sylenix.Dental.ScaleCodeManager.NonUniformScalingSupported())
			{
				// When ScaleCodeManager reports no non-uniform support, the uniform check box is
				// checked and locked, hiding Y and Z.
				this.checkBoxUniScaling.Checked = true;
				this.checkBoxUniScaling.Enabled = false;
			}

			// 設定「統一高寬縮放」
			this.Scaling_SetUniScalingParameterVisibility();

			// 設定Visible來啟用或關閉縮放設定
			bool visChange = false;
			// 啟用縮放參數
			visChange |= this.Scaling_SetVisibility_Parameters(true);
			// 啟用統一縮放
			visChange |= this.Scaling_SetVisibility_Uniform(true);
			// 關閉固定縮放
			visChange |= this.Scaling_SetVisibility_Fixed(false);

			// 如果有縮放設定值發生變動，則觸發「Outline面板的高度改變」的事件
			if (visChange && (this.PanelHeightChangedEvent != null))
			{
				this.PanelHeightChangedEvent();
			}
		}

		/// <summary>
		/// 存取「固定縮放」的設定項。
		/// </summary>
		public void Scaling_ShowFixed()
		{
			// 直接從控制項來關閉縮放設定
			this.mCustomUpDownScaleX.Enabled = false;
			// In fixed mode the inputs are visible but cannot be edited, and the fixed box is
			// checked and disabled so it only displays the mode.
			this.mCustomUpDownScaleY.Enabled = false;
			this.mCustomUpDownScaleZ.Enabled = false;
			this.checkBoxFixScaling.Enabled = false;
			this.checkBoxFixScaling.Checked = true;

			// 設定Visible來啟用或關閉縮放設定
			bool visChange = false;
			// 啟用縮放參數
			visChange |= this.Scaling_SetVisibility_Parameters(true);
			// 關閉統一縮放
			visChange |= this.Scaling_SetVisibility_Uniform(false);
			// 啟用固定縮放
			visChange |= this.Scaling_SetVisibility_Fixed(true);

			// 如果有縮放設定值發生變動，則觸發「Outline面板的高度改變」的事件
			if (visChange && (this.PanelHeightChangedEvent != null))
			{
				this.PanelHeightChangedEvent();
			}

		}

		/// <summary>
		/// 設定顯示「縮放X/Y/Z」的設定項與否。
		/// </summary>
		private bool Scaling_SetVisibility_Parameters(bool visible)
		{
			// Row 0 holds the label and the X/Y/Z inputs.
			return Scaling_SetScalingRowVisibility(visible, 0);
		}

		/// <summary>
		/// 設定顯示「統一縮放」的設定項與否。
		/// </summary>
		private bool Scaling_SetVisibility_Uniform(bool visible)
		{
			// Row 1 holds the uniform scaling check box.
			return Scaling_SetScalingRowVisibility(visible, 1);
		}

		/// <summary>
		/// 設定顯示「固定縮放」的設定項與否。
		/// </summary>
		private bool Scaling_SetVisibility_Fixed(bool visible)
		{
			// Row 2 holds the fixed scaling check box.
			return Scaling_SetScalingRowVisibility(visible, 2);
		}

		/// <summary>
		/// 設定指定列的顯示與否，有變動時傳回 true。
		/// </summary>
		private bool Scaling_SetScalingRowVisibility(bool visible, int row)
		{
			// A row index past the RowStyles count changes nothing and counts as no change.
			if(row >= this.CustomTableLayoutPanelContents.RowStyles.Count)
				return false;

			if(visible)
			{
				// A row counts as hidden when its height is below 0.5, so a height of 0 means
				// hidden and a shown height such as 32 means visible. A call that asks for the
				// state the row already has leaves it alone and returns false.
				if(this.CustomTableLayoutPanelContents.RowStyles[row].Height < 0.5f)
				{
					// 開啟特定顯示
					ControlUtil.SetTableRowVisibility(this.CustomTableLayoutPanelContents, row,
						(float)(this.CurrentScalingFactor.Height * 32f),
						true);

					// The shown height is 32 pixels times the vertical factor recorded by
					// ScaleControl. At a factor of 1.25, for example, the row becomes 40 pixels
					// high.
					return  true;
				}
			}
			else
			{
				// Hiding sets the row height to 0, which the test above then reads as hidden.
				if(this.CustomTableLayoutPanelContents.RowStyles[row].Height > 0.5f)
				{
					// 關閉指定的顯示
					ControlUtil.SetTableRowVisibility(this.CustomTableLayoutPanelContents, row,
						0.0f, false);
	
					return  true;
				}
			}
			return false;
		}

		/// <summary>
		/// 依照「統一縮放」的設定啟用與否來設定所需要顯示的數值設定種類。
		/// </summary>
		private void Scaling_SetUniScalingParameterVisibility()
		{
			// 因為除了該checkBox以外該包含這個checkBox的TableLayoutPanel等的物件都會包含該checkBox的事件，
			// 所以要排除該panel中有空物件的情形。
			// 設定方式為只要有Uniform縮放出來，則Y與Z(同X)不在控制項中顯示，否則就全部顯示。
			if (this.checkBoxUniScaling != null)
			{
				// Y and Z visibility is set only here, from the check box state. The Load handler,
				// CheckedChanged, both SetScalingFrom methods and Scaling_ShowUniform all call
				// this method.
				this.mCustomUpDownScaleY.Visible = !this.checkBoxUniScaling.Checked;
				this.mCustomUpDownScaleZ.Visible = !this.checkBoxUniScaling.Checked;
			}
		}

		/// <summary>
		/// 設定固定縮放要顯示與否
		/// </summary>
		private void SetFixScalingMode(bool fixScaling)
		{
			// Swaps rows 1 and 2 at the DPI-scaled height. Fixed shows the fixed row and hides the
			// uniform row, and non-fixed does the reverse.
			float height = (float)(this.CurrentScalingFactor.Height * 32f);
			if(fixScaling) 
			{
				landaRex.ControlUtil.SetTableRowVisibility(this.CustomTableLayoutPanelContents, 1, 0.0f, false);
				landaRex.ControlUtil.SetTableRowVisibility(this.CustomTableLayoutPanelContents, 2, height, true);
				this.checkBoxFixScaling.Checked = true;
			}
			else
			{
				landaRex.ControlUtil.SetTableRowVisibility(this.CustomTableLayoutPanelContents, 1, height, true);
				landaRex.ControlUtil.SetTableRowVisibility(this.CustomTableLayoutPanelContents, 2, 0.0f, false);
			}
		}

		/// <summary>
		/// 當「統一高寬縮放」有所變更時，依此來顯示需要的縮放控制項。
		/// </summary>
		private void checkBoxUniScaling_CheckedChanged(object sender, System.EventArgs e)
		{
			// 設定「統一高寬縮放」
			this.Scaling_SetUniScalingParameterVisibility();

			// 觸發事件
			if(this.ValueChangedEvent != null)
				this.ValueChangedEvent();
		}

		/// <summary>
		/// 取得面板的 Absolute 的高度。
		/// </summary>
		public int GetPanelHeight()
		{
			// The host reads this after PanelHeightChangedEvent to resize itself. The value comes
			// from ControlUtil applied to the outer table, whose hidden rows have a height of 0.
			return (int)ControlUtil.GetTableAbsoluteHeight(this.CustomTableLayoutPanelContents);
		}

		/// <summary>
		/// 呼叫事件 PanelHeightChangedEvent。
		/// </summary>
		public void PanelHeightChanged()
		{
			// 觸發「Outline面板的高度改變」的事件
			if (this.PanelHeightChangedEvent != null)
			{
				// Lets code outside the panel raise the height event for the panel.
				this.PanelHeightChangedEvent();
			}
		}

		/// <summary>
		/// 取得目前面板的縮放比例。
		/// </summary>
		public System.Drawing.SizeF CurrentScaleFactor
		{
			get
			{
				return this.mCurrentScaleFactor;
			}
		}

		/// <summary>
		/// 當由外部呼叫「SetBounds」來改變控制項尺寸的時候，標記縮放比例。
		/// </summary>
		protected override void ScaleControl(System.Drawing.SizeF factor, System.Windows.Forms.BoundsSpecified specified)
		{
			// The base call scales the child bounds. The factor is stored only while the stored
			// value is still 1 by 1, so the first call with a factor other than 1 by 1 is kept.
			// For example, a first factor of 1.5 stores 1.5 by 1.5, and a later factor of 1.2
			// leaves it unchanged.
			base.ScaleControl (factor, specified);

			if(this.mCurrentScaleFactor.Width == 1 && this.mCurrentScaleFactor.Height == 1)
			{
				this.mCurrentScaleFactor = new System.Drawing.SizeF(
					this.mCurrentScaleFactor.Width * factor.Width,
					this.mCurrentScaleFactor.Height * factor.Height);
			}
		}

		/// <summary>
		/// 取得目前面板的縮放比例。
		/// </summary>
		public System.Drawing.SizeF CurrentScalingFactor
		{
			get
			{
				// Returns the same field as CurrentScaleFactor, and the row height calculations
				// read this property.
				return mCurrentScaleFactor;
			}
		}

		/// <summary> 
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();

				if(this.mCustomUpDownScaleX != null)
				{
					// Removing a newly created delegate works because delegates compare equal by
					// target and method, so these lines detach the handlers attached in
					// InitializePanelControls and InitializeComponent.
					this.mCustomUpDownScaleX.ValueChangedEvent -= new valneVex.Components.CustomNumericUpDownControl.ValueChanged(this.mCustomUpDownScaleX_ValueChanged);
					this.mCustomUpDownScaleX.ValueChangeInvalidEvent -= new valneVex.Components.CustomNumericUpDownControl.ValueChangeInvalid(this.mCustomUpDownScaleX_ValueChangeInvalidEvent);
					this.mCustomUpDownScaleX.ValueTextChangedEvent -= new valneVex.Components.CustomNumericUpDownControl.ValueTextChanged(this.mCustomUpDownScaleX_ValueTextChangedEvent);
				}
				if(this.mCustomUpDownScaleY != null)
				{
					this.mCustomUpDownScaleY.ValueChangedEvent -= new valneVex.Components.CustomNumericUpDownControl.ValueChanged(this.mCustomUpDownScaleY_ValueChanged);
					this.mCustomUpDownScaleY.ValueChangeInvalidEvent -= new valneVex.Components.CustomNumericUpDownControl.ValueChangeInvalid(this.mCustomUpDownScaleY_ValueChangeInvalidEvent);
					this.mCustomUpDownScaleY.ValueTextChangedEvent -= new valneVex.Components.CustomNumericUpDownControl.ValueTextChanged(this.mCustomUpDownScaleY_ValueTextChangedEvent);
				}
				if(this.mCustomUpDownScaleZ != null)
				{
					this.mCustomUpDownScaleZ.ValueChangedEvent -= new valneVex.Components.CustomNumericUpDownControl.ValueChanged(this.mCustomUpDownScaleZ_ValueChanged);
					this.mCustomUpDownScaleZ.ValueChangeInvalidEvent -= new valneVex.Components.CustomNumericUpDownControl.ValueChangeInvalid(this.mCustomUpDownScaleZ_ValueChangeInvalidEvent);
					this.mCustomUpDownScaleZ.ValueTextChangedEvent -= new valneVex.Components.CustomNumericUpDownControl.ValueTextChanged(this.mCustomUpDownScaleZ_ValueTextChangedEvent);
				}
				if(this.checkBoxUniScaling != null)
				{
					this.checkBoxUniScaling.CheckedChanged -= new System.EventHandler(this.checkBoxUniScaling_CheckedChanged);
				}
			}
			// Runs on every path, whether or not disposing is set and whether or not components is
			// null.
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary>
		/// 設計工具支援所需的方法。
		/// </summary>
		private void InitializeComponent()
		{
			this.CustomTableLayoutPanelContents = new valneVex.Components.CustomTableLayoutPanel();
			this.CustomTableLayoutPanelScaling = new valneVex.Components.CustomTableLayoutPanel();
			this.CustomTableLayoutPanelUniScaling = new valneVex.Components.CustomTableLayoutPanel();
			this.CustomTableLayoutPanelFixScaling = new valneVex.Components.CustomTableLayoutPanel();
			this.labelScaling = new System.Windows.Forms.Label();
			this.checkBoxUniScaling = new System.Windows.Forms.CheckBox();
			this.checkBoxFixScaling = new System.Windows.Forms.CheckBox();
			this.CustomTableLayoutPanelUniScaling.SuspendLayout();
			this.CustomTableLayoutPanelFixScaling.SuspendLayout();
			this.CustomTableLayoutPanelScaling.SuspendLayout();
			this.CustomTableLayoutPanelContents.SuspendLayout();
			this.SuspendLayout();
			// 
			// CustomTableLayoutPanelContents
			// 
			this.CustomTableLayoutPanelContents.ColumnCount = 2;
			this.CustomTableLayoutPanelContents.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
			this.CustomTableLayoutPanelContents.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanelContents.Controls.Add(this.labelScaling, 0, 0);
			this.CustomTableLayoutPanelContents.Controls.Add(this.CustomTableLayoutPanelScaling, 1, 0);
			this.CustomTableLayoutPanelContents.Controls.Add(this.CustomTableLayoutPanelUniScaling, 1, 1);
			this.CustomTableLayoutPanelContents.Controls.Add(this.CustomTableLayoutPanelFixScaling, 1, 2);
			this.CustomTableLayoutPanelContents.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CustomTableLayoutPanelContents.Location = new System.Drawing.Point(0, 0);
			this.CustomTableLayoutPanelContents.Name = "CustomTableLayoutPanelContents";
			this.CustomTableLayoutPanelContents.RowCount = 4;
			this.CustomTableLayoutPanelContents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.CustomTableLayoutPanelContents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.CustomTableLayoutPanelContents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.CustomTableLayoutPanelContents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanelContents.TabIndex = 1;
			this.CustomTableLayoutPanelContents.AutoSize = true;
			// 
			// CustomTableLayoutPanelScaling
			// 
			this.CustomTableLayoutPanelScaling.ColumnCount = 3;
			this.CustomTableLayoutPanelScaling.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.333F));
			this.CustomTableLayoutPanelScaling.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.333F));
			this.CustomTableLayoutPanelScaling.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.333F));
			this.CustomTableLayoutPanelScaling.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CustomTableLayoutPanelScaling.Location = new System.Drawing.Point(140, 64);
			this.CustomTableLayoutPanelScaling.Margin = new System.Windows.Forms.Padding(0);
			this.CustomTableLayoutPanelScaling.Name = "CustomTableLayoutPanelScaling";
			this.CustomTableLayoutPanelScaling.RowCount = 1;
			this.CustomTableLayoutPanelScaling.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanelScaling.Size = new System.Drawing.Size(200, 32);
			this.CustomTableLayoutPanelScaling.TabIndex = 15;
			// 
			// labelScaling
			// 
			this.labelScaling.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.labelScaling.AutoSize = true;
			this.labelScaling.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelScaling.Location = new System.Drawing.Point(3, 73);
			this.labelScaling.Name = "labelScaling";
			this.labelScaling.Size = new System.Drawing.Size(134, 13);
			this.labelScaling.TabIndex = 14;
			this.labelScaling.Tag = "Math_ScalingXYZ";
			this.labelScaling.Text = "Scaling X/Y/Z";
			// 
			// CustomTableLayoutPanelUniScaling
			// 
			this.CustomTableLayoutPanelUniScaling.ColumnCount = 1;
			this.CustomTableLayoutPanelUniScaling.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanelUniScaling.Controls.Add(this.checkBoxUniScaling, 0, 0);
			this.CustomTableLayoutPanelUniScaling.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CustomTableLayoutPanelUniScaling.Margin = new System.Windows.Forms.Padding(0);
			this.CustomTableLayoutPanelUniScaling.Name = "CustomTableLayoutPanelUniScaling";
			this.CustomTableLayoutPanelUniScaling.RowCount = 1;
			this.CustomTableLayoutPanelUniScaling.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			// 
			// checkBoxUniScaling
			// 
			this.checkBoxUniScaling.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.checkBoxUniScaling.AutoSize = true;
			this.checkBoxUniScaling.Location = new System.Drawing.Point(143, 103);
			this.checkBoxUniScaling.Name = "checkBoxUniScaling";
			this.checkBoxUniScaling.Size = new System.Drawing.Size(194, 17);
			this.checkBoxUniScaling.TabIndex = 16;
			this.checkBoxUniScaling.Tag = "Form_Settings_Material_UniScaling";
			this.checkBoxUniScaling.Text = "Uniform scaling";
			this.checkBoxUniScaling.UseVisualStyleBackColor = true;
			this.checkBoxUniScaling.CheckedChanged += new System.EventHandler(this.checkBoxUniScaling_CheckedChanged);
			// 
			// CustomTableLayoutPanelFixScaling
			// 
			this.CustomTableLayoutPanelFixScaling.ColumnCount = 1;
			this.CustomTableLayoutPanelFixScaling.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanelFixScaling.Controls.Add(this.checkBoxFixScaling, 0, 0);
			this.CustomTableLayoutPanelFixScaling.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CustomTableLayoutPanelFixScaling.Margin = new System.Windows.Forms.Padding(0);
			this.CustomTableLayoutPanelFixScaling.Name = "CustomTableLayoutPanelFixScaling";
			this.CustomTableLayoutPanelFixScaling.RowCount = 1;
			this.CustomTableLayoutPanelFixScaling.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			// 
			// checkBoxFixScaling
			// 
			this.checkBoxFixScaling.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.checkBoxFixScaling.AutoSize = true;
			this.checkBoxFixScaling.Location = new System.Drawing.Point(143, 135);
			this.checkBoxFixScaling.Name = "checkBoxFixScaling";
			this.checkBoxFixScaling.Size = new System.Drawing.Size(194, 17);
			this.checkBoxFixScaling.TabIndex = 16;
			this.checkBoxFixScaling.Tag = "Form_Settings_Material_FixScaling";
			this.checkBoxFixScaling.Text = "Fix scaling";
			this.checkBoxFixScaling.UseVisualStyleBackColor = true;
			this.checkBoxFixScaling.Enabled = false;

			// 初始面板中可用的控制項。
			this.InitializePanelControls();

			// 
			// BlankScalingPanel
			// 
			this.Margin = new System.Windows.Forms.Padding(0);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.CustomTableLayoutPanelContents);
			this.Name = "BlankScalingPanel";
			this.CustomTableLayoutPanelUniScaling.ResumeLayout(false);
			this.CustomTableLayoutPanelFixScaling.ResumeLayout(false);
			this.CustomTableLayoutPanelScaling.ResumeLayout(false);
			this.CustomTableLayoutPanelContents.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

    }
}
