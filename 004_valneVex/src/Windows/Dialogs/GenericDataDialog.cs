#region Using Directives

using System;
using System.Windows.Forms;
using valneVex.AppLogic;
using System.Drawing;

#endregion

namespace valneVex.Windows.Dialogs
{
   /// <summary>
   /// Provides a data editing dialog with an extra Data Panel to which controls can be added.
   /// </summary>
   public partial class GenericDataDialog : Form
   {
      float mBaseHeight;
      float mBaseWidth;
      bool mLockWidth;
      bool mLockHeight;
      private valneVex.Settings.Panels.GenericDataPanel mDataPanel;
      bool mHasBeenDisposed = false;
      System.Drawing.Icon mDefaultIcon;
      bool mAutoDialogHeight = true;

      #region Constructors

      /// <summary>
      /// Creates an initialized class instance.
      /// </summary>
      /// <param name="title">Dialog title.</param>
      /// <param name="dataPanelWidth">Total GenericDataPanelWidth.</param>
      /// <param name="labelColWidth">GenericDataPanel label column width.</param>
      /// <param name="unitColWidth">GenericDataPanel unit column width.</param>
      /// <param name="lockWidth">If true, the width of the dialog will be fixed.</param>
      /// <param name="lockHeight">If true, the height of the dialog will be fixed.</param>
      public GenericDataDialog(string title, int dataPanelWidth, int labelColWidth, int unitColWidth, bool lockWidth, bool lockHeight)
      {
        // Set before InitializeComponent so that font-based autoscaling uses the message box font.
        Font = System.Drawing.SystemFonts.MessageBoxFont;

         this.InitializeComponent();

         valneVex.Globals.SetLabelFont(this);

         this.Text = title;

         mDataPanel = new valneVex.Settings.Panels.GenericDataPanel(dataPanelWidth, labelColWidth, unitColWidth);

         this.StartPosition = FormStartPosition.CenterParent;
         SetScaledBaseFormSize(mDataPanel.CurrentScalingFactor);

         mLockWidth = lockWidth;
         mLockHeight = lockHeight;

         // Width is the panel width plus the base width (margins), so the panel fits inside the dialog.
         this.Width = (int)(dataPanelWidth + mBaseWidth);
      }

      /// <summary>
      /// Creates an initialized class instance. LabelColWidth and unitColWidth are set to Globals.StandardLabelColWidth and Globals.StandardValueColWidth
      /// </summary>
      /// <param name="title">Dialog title.</param>
      /// <param name="lockWidth">If true, the width of the dialog will be fixed.</param>
      /// <param name="lockHeight">If true, the height of the dialog will be fixed.</param>
      public GenericDataDialog(string title, bool lockWidth, bool lockHeight)
      {
        Font = System.Drawing.SystemFonts.MessageBoxFont;

         InitializeComponent();

         valneVex.Globals.SetLabelFont(this);

         this.Text = title;

         mDataPanel = new valneVex.Settings.Panels.GenericDataPanel();

         this.StartPosition = FormStartPosition.CenterParent;
         SetScaledBaseFormSize(mDataPanel.CurrentScalingFactor);

         mLockWidth = lockWidth;
         mLockHeight = lockHeight;
      }

      /// <summary>
      /// Creates an initialized class instance. The provided title will be displayed as a long text in the dialog's title bar.
      /// </summary>
      /// <param name="title">Dialog title (longterm)</param>
      /// <param name="dataPanelWidth">Total GenericDataPanelWidth.</param>
      /// <param name="labelColWidth">GenericDataPanel label column width.</param>
      /// <param name="unitColWidth">GenericDataPanel unit column width.</param>
      /// <param name="lockWidth">If true, the width of the dialog will be fixed.</param>
      /// <param name="lockHeight">If true, the height of the dialog will be fixed.</param>
      /// <param name="shortTitle">Dialog title (shown) before replaced by long one</param>
      public GenericDataDialog(string title, int dataPanelWidth, int labelColWidth, int unitColWidth, bool lockWidth, bool lockHeight, string shortTitle) : this(shortTitle, dataPanelWidth, labelColWidth, unitColWidth, lockWidth, lockHeight)
      {
        // Runs after the chained constructor, because it needs the data panel that constructor
        // creates for its scaling factor.
        ShowTitleInLabel(title);
      }

      /// <summary>
      /// Creates an initialized class instance. LabelColWidth and unitColWidth are set to Globals.StandardLabelColWidth and Globals.StandardValueColWidth.
      /// The provided title will be displayed as a long text in the dialog's title bar.
      /// </summary>
      /// <param name="title">Dialog title (longterm)</param>
      /// <param name="lockWidth">If true, the width of the dialog will be fixed.</param>
      /// <param name="lockHeight">If true, the height of the dialog will be fixed.</param>
      /// <param name="shortTitle">Dialog title (shown) before replaced by long one</param>
      public GenericDataDialog(string title, bool lockWidth, bool lockHeight, string shortTitle) : this(shortTitle, lockWidth, lockHeight)
      {
        ShowTitleInLabel(title);
      }

      /// <summary>
      /// Provies the panel to add child controls (aka the "Data Panel").
      /// </summary>
      public valneVex.Settings.Panels.GenericDataPanel DataPanel
      {
         get { return mDataPanel; }
      }

      #endregion

      #region Private Methods

      private void InsertPanel()
      {
         // Row 1 is the percent-sized row, so the panel takes up the space between the title row
         // and the button row.
         this.CustomTableLayoutPanelContent.Controls.Add(mDataPanel, 0, 1);
         mDataPanel.Dock = DockStyle.Fill;

         // Must run after the panel is added and docked, because it reads the panel height. It
         // also runs before the min/max sizes below, which then override its bounds.
         SetDialogHeight();

         // The minimum width comes from the absolute button columns plus the window border (Width
         // - ClientSize.Width), so both buttons stay visible; the minimum height from the absolute
         // rows plus the data panel's rows, so these stay visible too. A locked axis uses the
         // current size instead.
         this.MinimumSize = new Size(mLockWidth ? this.Size.Width : (int)(landaRex.ControlUtil.GetTableAbsoluteWidth(this.CustomTableLayoutPanelButtons) + (this.Width - this.ClientSize.Width)),
                                     mLockHeight ? this.Size.Height : (int)(landaRex.ControlUtil.GetTableAbsoluteHeight(this.CustomTableLayoutPanelContent) + mDataPanel.GetPanelHeight() + landaRex.ControlUtil.GetTitleBarHeight(this)));

         // A locked axis gets min == max == current size, which fixes it. An unlocked axis is
         // capped at 1000.
         this.MaximumSize = new Size(mLockWidth ? this.Size.Width : 1000,
                                     mLockHeight ? this.Size.Height : 1000);

         // Translation runs last so every control, including the inserted panel, is in the tree
         // when it is walked.
         valneVex.AppLogic.MultiLanguageUtil.TranslateCtrl(this);
      }

      protected void HideDefaultButtons()
      {
         // Collapses the only row of the button table and the last row of the content table, which
         // holds the buttons, to zero height.
         landaRex.ControlUtil.SetTableRowVisibility(this.CustomTableLayoutPanelButtons, 0, 0.0f, false);
         landaRex.ControlUtil.SetTableRowVisibility(this.CustomTableLayoutPanelContent, this.CustomTableLayoutPanelContent.RowCount - 1, 0.0f, false);
      }

      #endregion

      #region Protected Members

      /// <summary>
      /// OK carries DialogResult.OK; Close ends the dialog with that result. Overrides can validate
      /// before closing.
      /// </summary>
      protected virtual void buttonOK_Click(object sender, EventArgs e)
      {
         this.Close();
      }

      /// <summary>
      /// Enables or disables the OK button.
      /// </summary>
      /// <param name="enabled">Enable OK button</param>
      protected void EnableOKButton(bool enabled)
      {
         // Skips the assignment when the state already matches, so no redundant Enabled change is
         // raised.
         if (buttonOK != null && buttonOK.Enabled != enabled)
         {
            buttonOK.Enabled = enabled;
         }
      }

      protected void TriggerOKButton()
      {
         if (buttonOK != null)
         {
            buttonOK.PerformClick();
         }
      }

      /// <summary>
      /// Updates the width of the label column of the GenericDataPanel.
      /// </summary>
      protected void UpdateLabelColumnWidth()
      {
         if (mDataPanel != null)
         {
            mDataPanel.UpdateLabelColumnWidth();
         }
      }

      #endregion

      #region Private Methods


      private void SetScaledBaseFormSize(SizeF currentScaleFactor)
      {
         Size temp = valneVex.Globals.StandardDialogBigButtonSize;
         SizeF buttonSize = new SizeF(temp.Width, valneVex.Globals.StandardDialogBigButtonSize.Height);
         SizeF margin = new SizeF(valneVex.Globals.StandardControlMarginSize * 2, 
                                  valneVex.Globals.StandardControlMarginSize * 2);

         // Base width is two doubled margins: with a margin size of 3, that is (3*2)*2 = 12.
         mBaseWidth = margin.Width * 2;
         mBaseHeight = this.Height;

         // The OK/Cancel columns are widened only when the designer width differs from button
         // width plus margin, so the column layout is left alone when it already matches.
         if (this.CustomTableLayoutPanelButtons.ColumnStyles[1].Width - margin.Width != buttonSize.Width)
         {
            landaRex.ControlUtil.AdjustAbsTableColumns(this.CustomTableLayoutPanelButtons, buttonSize.Width + margin.Width);
         }

      }

      #endregion

      #region Finalize / Dispose

      /// <summary>
      /// Finalizer path: passes false, so only the base form's unmanaged cleanup runs; managed
      /// fields are not touched here.
      /// </summary>
      ~GenericDataDialog()
       {
           // Do not re-create Dispose clean-up code here. 
           // Calling Dispose(false) is optimal in terms of 
           // readability and maintainability. 
           Dispose(false);
       }

       public void Dispose()
       {
           Dispose(true);

           GC.SuppressFinalize(this);
       }

       #endregion

       #region Windows Form Designer generated code

      private void GenericDataDialog_Load(object sender, EventArgs e)
      {
         InsertPanel();
      }

      #endregion

      private void GenericDataDialog_Shown(object sender, EventArgs e)
      {
         // The icon is loaded only when none is set and an application form exists. It is kept so
         // Dispose can release it.
         if (this.Icon == null && valneVex.Globals.GetApplicationForm() != null)
         {
             mDefaultIcon = valneVex.Globals.SetFormIcon(this, "app_icon.bmp");
         }

         if (mDataPanel != null)
         {
            // Focus is set on Shown rather than Load, so the controls are visible when it is
            // applied.
            mDataPanel.SetControlFocus();
         }
      }

      /// <summary>
      /// Calculate and set the minimum size of the window based on the heights of its child controls
      /// </summary>
      public bool SetAutoDialogHeight
      {
         get
         {
            return mAutoDialogHeight;
         }
         set
         {
            mAutoDialogHeight = value;
         }
      }

      /// <summary>
      /// Sets the dialog height is mAutoDialogHeight is true.
      /// </summary>
      private void SetDialogHeight()
      {
         if (SetAutoDialogHeight)
         {
            // Height is title bar, plus top and bottom frame borders, plus the panel's own height,
            // plus the absolute rows (title and buttons). For example, 30 + 2*4 + 200 + 40 = 278.
            mBaseHeight = landaRex.ControlUtil.GetTitleBarHeight(this) +
                          (SystemInformation.FrameBorderSize.Height * 2) + 
                          mDataPanel.GetPanelHeight() +
                          landaRex.ControlUtil.GetTableAbsoluteHeight(this.CustomTableLayoutPanelContent);

            // Min, size and max are all set to the same value, which pins the height. Width keeps
            // its current value.
            this.MinimumSize = new System.Drawing.Size(this.Width, (int)mBaseHeight);
            this.Size = new System.Drawing.Size(this.Width, (int)mBaseHeight);
            this.MaximumSize = new System.Drawing.Size(this.Width, (int)mBaseHeight);
         }
      }

      private void ShowTitleInLabel(string title)
      {
         this.labelLongText.Text = title;
         // Row 0 is 0 high by default. Here it is opened to 32 units scaled by the panel's
         // vertical factor, so the label has room.
         this.CustomTableLayoutPanelContent.RowStyles[0] = new RowStyle(SizeType.Absolute, 32.0f * DataPanel.CurrentScalingFactor.Height);
         this.CustomTableLayoutPanelContent.Controls.Add(this.labelLongText, 0, 0);
         this.labelLongText.Font = this.Font;
      }

      protected override void Dispose(bool disposing)
      {
          // Guards against a second pass, since both Dispose() and the finalizer route through
          // this method.
          if (mHasBeenDisposed)
          {
              return;
          }

          if (disposing)
          {
              if (components != null)
              {
                  components.Dispose();
              }

              if (mDefaultIcon != null)
              {
                  mDefaultIcon.Dispose();
              }

              if (mDataPanel != null)
              {
                  // The data panel is created in code rather than by the designer, so it is not in
                  // components and has to be disposed here.
                  mDataPanel.Dispose();
                  mDataPanel = null;
              }

          }

          mHasBeenDisposed = true;

          base.Dispose(disposing);
      }

   }
}
