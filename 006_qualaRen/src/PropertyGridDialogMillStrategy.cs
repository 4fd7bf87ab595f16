/*
 * Shows a mill strategy's parameters in a PropertyGridPanelMillStrategy panel, either for editing
 * or read-only. The panel can be built from a strategy plus a part type and 3D view, from a
 * strategy plus a material, or from a nested part. Each constructor builds the designer layout
 * first. It creates the panel only when a strategy with parameters exists, then hooks the panel's
 * cancel event, translates the controls, docks the panel and sets the title. OK, Cancel, the
 * panel's own cancel request and FormClosing each switch off the panel's AutoUpdate and call its
 * OnClose. Dispose unhooks the handlers and releases the panel and tooltip, and a flag turns later
 * calls into no-ops.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Sylenix.Dental;
using System.Drawing.Printing;

namespace qualaRen
{
    /// <summary>
    /// Summary description for PropertyGridDialog.
    /// </summary>     
    public class PropertyGridDialogMillStrategy : Form
    {
        #region Events Section
        /// <summary>
        /// This handler runs for every way the form closes, including the title-bar close box. It
        /// is the only path that stops the panel when no button handler ran.
        /// </summary>
        private void PropertyGridDialogMillStrategy_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (mPropertyGridPanel != null)
            {
                mPropertyGridPanel.AutoUpdate = false;
                mPropertyGridPanel.OnClose();
            }
        }

        /// <summary>
        /// Focus returns to the category list each time the dialog becomes active. The null check
        /// covers dialogs built without a panel.
        /// </summary>
        private void PropertyGridDialogMillStrategy_Activated(object sender, EventArgs e)
        {
            if (mPropertyGridPanel != null)
            {
                mPropertyGridPanel.SetFocusOnCategoryList();
            }
        }
        #endregion Events Section

        #region Public Constructors Section
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyGridDialogMillStrategy"/> class.
        /// </summary>
        /// <param name="millStrategy">The millstrategy.</param>
        /// <param name="partType">Type of the part.</param>
        /// <param name="title">The title.</param>
        /// <param name="model">The model.</param>
        /// <param name="view3d">The view3d.</param>
        /// <param name="readOnly">The read only.</param>
        public PropertyGridDialogMillStrategy(MillStrategy millStrategy, IPartType partType, string title,
            DomainModel model, valneVex.Graphics.ModelView3D view3d, bool readOnly)
        {
            // This is set before InitializeComponent so the controls it creates inherit this font.
            // Font-mode auto-scaling is then measured against it rather than the default font.
            this.Font = SystemFonts.MessageBoxFont;

            InitializeComponent();

            // When the strategy is null or has no parameters, mPropertyGridPanel stays null. The
            // dialog then shows only its buttons and keeps the designer caption
            // "PropertyGridDialog".
            if (millStrategy != null && millStrategy.HasParameters())
            {
                // In read-only mode OK is hidden, so Cancel becomes the single Close button. Both
                // its Tag and Text change before TranslateCtrl runs.
                if (readOnly)
                {
                    // there is only one button (Cancel) available
                    buttonOK.Visible = false;
                    // change Cancel button into Close
                    this.buttonCancel.Tag = "General_Close";
                    this.buttonCancel.Text = "Close";
                }

                // The readOnly flag is passed on, so the panel applies its own read-only handling
                // as well.
                mPropertyGridPanel = new PropertyGridPanelMillStrategy(millStrategy, partType, model, view3d, readOnly);

                // hook up Cancel
                mPropertyGridPanel.DialogCancelEvent += new valneVex.PropertyGridBasePanel.DialogCancelEventHandler(
                    mPropertyGridPanel_DialogCancelEvent);

                // TranslateCtrl runs before the panel is added as a child. Text is assigned after
                // it, so the caller's title replaces whatever the translation pass wrote.
                valneVex.AppLogic.MultiLanguageUtil.TranslateCtrl(this);
                InsertPropertyGridPanel();
                Text = title;
            }
            // This runs whether or not a panel was created.
            valneVex.Globals.SetLabelFont(this);
        }

        // overload version for MillStrategy/Material
        public PropertyGridDialogMillStrategy(MillStrategy millStrategy, Material mat, string title,
            DomainModel model, bool readOnly)
        {
            // Same sequence as the constructor above, except the panel gets a material and no 3D
            // view.
            this.Font = SystemFonts.MessageBoxFont;

            InitializeComponent();

            if (millStrategy != null && millStrategy.HasParameters())
            {
                if (readOnly)
                {
                    // there is only one button (Cancel) available
                    buttonOK.Visible = false;
                    // change Cancel button into Close
                    this.buttonCancel.Tag = "General_Close";
                    this.buttonCancel.Text = "Close";
                }

                mPropertyGridPanel = new PropertyGridPanelMillStrategy(millStrategy, mat, model, readOnly);

                // hook up Cancel
                mPropertyGridPanel.DialogCancelEvent += new valneVex.PropertyGridBasePanel.DialogCancelEventHandler(
                    mPropertyGridPanel_DialogCancelEvent);

                valneVex.AppLogic.MultiLanguageUtil.TranslateCtrl(this);
                InsertPropertyGridPanel();
                Text = title;
            }
            valneVex.Globals.SetLabelFont(this);
        }

        /// <summary>
        /// Only this constructor checks a nested part and its MillStrategy, and only it shows the
        /// Print button.
        /// </summary>
        public PropertyGridDialogMillStrategy(NestedPart nestedPart, string title, DomainModel model,
            valneVex.Graphics.ModelView3D view3d, bool readOnly, PageSettings printPageSettings, System.Drawing.Printing.PrinterSettings printerSettings)
        {
            this.Font = SystemFonts.MessageBoxFont;

            InitializeComponent();

            if (nestedPart != null && nestedPart.MillStrategy != null && nestedPart.MillStrategy.HasParameters())
            {
                if (readOnly)
                {
                    // there is only one button (Cancel) available
                    buttonOK.Visible = false;
                    // change Cancel button into Close
                    this.buttonCancel.Tag = "General_Close";
                    this.buttonCancel.Text = "Close";
                }

                mPropertyGridPanel = new PropertyGridPanelMillStrategy(nestedPart, model, view3d, readOnly, 
                    printPageSettings, printerSettings);

                // hook up Cancel
                mPropertyGridPanel.DialogCancelEvent += 
                    new valneVex.PropertyGridBasePanel.DialogCancelEventHandler(mPropertyGridPanel_DialogCancelEvent);

                // This must follow the panel's creation, because the Print click handler is a
                // method on the panel instance. With a null panel, building that delegate would
                // fail.
                InitializePrintButton();

                valneVex.AppLogic.MultiLanguageUtil.TranslateCtrl(this);
                InsertPropertyGridPanel();
                Text = title;
            }
            valneVex.Globals.SetLabelFont(this);
        }

        /// <summary>
        /// Enables the print button and assigns the print method
        /// </summary>
		private void InitializePrintButton()
        {
            // The designer keeps this button hidden, and only this method shows it. Clicks go
            // straight to the panel, which does the printing; the tooltip made here is released in
            // Dispose.
            this.buttonPrint.Visible = true;
            this.buttonPrint.Click += new System.EventHandler(mPropertyGridPanel.buttonPrint_Click);
            landaRex.ControlUtil.InsertButtonImage(buttonPrint, valneVex.Globals.imBmpButtonPrint);
            mToolTip = landaRex.ControlUtil.CreateCommonToolTip();
            mToolTip.SetToolTip(this.buttonPrint, valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("General_Print", "Print"));
        }
        #endregion Public Constructors Section

        #region Public Properties Section

        /// <summary>
        /// Return the scaling factor that has been used to fit the dialog contents
        /// on the current monitor.
        /// </summary>
        public System.Drawing.SizeF CurrentScalingFactor
        {
            get
            {
                return mPropertyGridPanel.CurrentScalingFactor;
            }
        }

        #endregion Public Properties Section

        #region Private Methods Section

        /// <summary>
        /// Insert the PropertyGridPanel at tablelayout@(0,0)
        /// </summary>
		private void InsertPropertyGridPanel()
        {
            // panelContent spans the layout's top row, and Fill makes the panel take that whole
            // area.
            this.panelContent.Controls.Add(mPropertyGridPanel);
            mPropertyGridPanel.Dock = DockStyle.Fill;
        }

        #endregion Private Methods Section

        #region Public Properties Section
        /// <summary>
        /// True when all parameters are conform syntax and are consistent displays IsValidProfile.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is valid profile]; otherwise, <c>false</c>.
        /// </value>
        public bool IsValidProfile
        {
            get
            {
                // Returns false when no panel exists, e.g. for a strategy without parameters.
                return mPropertyGridPanel != null && mPropertyGridPanel.IsValidProfile;
            }
        }
        #endregion Public Properties Section

        #region Event Handlers Section
        /// <summary>
        /// Handler for dialog cancel event.
        /// This is called by controls in the dialog when they want the dialog to be canceled.
        /// </summary>
        private void mPropertyGridPanel_DialogCancelEvent()
        {
            // The result is set to Cancel before Close, so a ShowDialog caller sees Cancel even
            // though no button was pressed.
            this.DialogResult = DialogResult.Cancel;

            if (mPropertyGridPanel != null)
            {
                mPropertyGridPanel.AutoUpdate = false;
                mPropertyGridPanel.OnClose();
            }
            
            this.Close();
        }


        /// <summary>
        /// Handles the Click event of the buttonOkay control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The OK result comes from the button's designer DialogResult; this handler only shuts
            // the panel down. Close then raises FormClosing, which makes the same two panel calls
            // again.
            if (mPropertyGridPanel != null)
            {
                mPropertyGridPanel.AutoUpdate = false;
                mPropertyGridPanel.OnClose();
            }
            this.Close();
        }

        /// <summary>
        /// Handles the Click event of the buttonCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Escape also lands here, because buttonCancel is the form's CancelButton.
            if (mPropertyGridPanel != null)
            {
                mPropertyGridPanel.AutoUpdate = false;
                mPropertyGridPanel.OnClose();
            }
            this.Close();
        }
        #endregion Event Handlers Section

        #region Event Overriders Section
        /// <summary>
        /// Responds when the form is shown.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnShown(EventArgs e)
        {
            // The base runs first, so Shown subscribers run before the panel's OnShown.
            base.OnShown(e);
            if (mPropertyGridPanel != null)
            {
                mPropertyGridPanel.OnShown();
            }
        }
        #endregion Event Overriders Section

        #region Public Destructors Section
        /// <summary>
        /// Finalizes an instance of the <see cref="PropertyGridDialogMillStrategy"/> class.
        /// </summary>
        ~PropertyGridDialogMillStrategy()
        {
            // With false, only the disposed flag and the base class run; managed members are left
            // to their own finalization.
            Dispose(false);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public new void Dispose()
        {
            // This hides the inherited parameterless Dispose. Both this method and the inherited
            // one end in Dispose(true).
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion Public Destructors Section

        #region Protected Destructors Section

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The guard turns repeated calls into no-ops, since explicit Dispose and other callers
            // can reach this more than once.
            if (mHasBeenDisposed) return;
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // This detaches the Activated handler wired in InitializeComponent.
                Activated -= new EventHandler(this.PropertyGridDialogMillStrategy_Activated);

                if (mToolTip != null)
                {
                    mToolTip.RemoveAll();
                    mToolTip.Dispose();
                }

                if (mPropertyGridPanel != null)
                {
                    // The Print handler must be removed while mPropertyGridPanel is still set,
                    // because the delegate names the panel's method. Removing a handler that was
                    // never added, as with the non-nested constructors, does nothing.
                    if (buttonPrint != null)
                    {
                        buttonPrint.Click -= new System.EventHandler(mPropertyGridPanel.buttonPrint_Click);
                    }

                    mPropertyGridPanel.DialogCancelEvent -= new valneVex.PropertyGridBasePanel.DialogCancelEventHandler(mPropertyGridPanel_DialogCancelEvent);
                    mPropertyGridPanel.Dispose();
                    mPropertyGridPanel = null;
                }

                if (buttonOK != null)
                {
                    buttonOK.Click -= new System.EventHandler(buttonOK_Click);
                }

                if (buttonCancel != null)
                {
                    buttonCancel.Click -= new System.EventHandler(buttonCancel_Click);
                }
            }
            // The flag is set before base.Dispose, so any re-entry during the base cleanup returns
            // at once.
            mHasBeenDisposed = true;
            base.Dispose(disposing);
        }
        #endregion Protected Destructors Section


        #region Windows Forms Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.CustomTableLayoutPanel1 = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelButtons = new valneVex.Components.CustomTableLayoutPanel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.panelContent = new System.Windows.Forms.Panel();
            this.buttonPrint = new System.Windows.Forms.Button();
            this.CustomTableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // CustomTableLayoutPanel1
            // 
            this.CustomTableLayoutPanel1.ColumnCount = 2;
            this.CustomTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.CustomTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel1.Controls.Add(this.panelContent, 0, 0);
            this.CustomTableLayoutPanel1.Controls.Add(this.buttonPrint, 0, 1);
            this.CustomTableLayoutPanel1.Controls.Add(this.CustomTableLayoutPanelButtons, 1, 1);
            this.CustomTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanel1.Name = "CustomTableLayoutPanel1";
            this.CustomTableLayoutPanel1.RowCount = 2;
            this.CustomTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.CustomTableLayoutPanel1.TabIndex = 1;
            // 
            // CustomTableLayoutPanelButtons
            // 
            this.CustomTableLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.CustomTableLayoutPanelButtons.ColumnCount = 3;
            this.CustomTableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.StandardDialogButtonAndMarginSize.Width));
            this.CustomTableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.StandardDialogButtonAndMarginSize.Width));
            this.CustomTableLayoutPanelButtons.Controls.Add(this.buttonOK, 1, 0);
            this.CustomTableLayoutPanelButtons.Controls.Add(this.buttonCancel, 2, 0);
            this.CustomTableLayoutPanelButtons.Name = "CustomTableLayoutPanelButtons";
            this.CustomTableLayoutPanelButtons.RowCount = 1;
            this.CustomTableLayoutPanelButtons.Margin = new Padding(0);
            this.CustomTableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelButtons.TabIndex = 1;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Dock = DockStyle.Bottom;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Tag = "General_Cancel";
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            landaRex.ControlUtil.SetControlToFixedSize(this.buttonCancel, valneVex.Globals.StandardDialogButtonSize);
            // 
            // buttonOK
            // 
            this.buttonOK.Dock = DockStyle.Bottom;
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Tag = "General_OK";
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            landaRex.ControlUtil.SetControlToFixedSize(this.buttonOK, valneVex.Globals.StandardDialogButtonSize);
            // 
            // panelContent
            //
            this.CustomTableLayoutPanel1.SetColumnSpan(this.panelContent, 3);
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContent.Margin = new System.Windows.Forms.Padding(0);
            this.panelContent.Name = "panelContent";
            this.panelContent.TabIndex = 4;
            //
            // buttonPrint
            //
            this.buttonPrint.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.TabIndex = 5;
            this.buttonPrint.Tag = "General_Print";
            this.buttonPrint.Text = "Print";
            this.buttonPrint.UseVisualStyleBackColor = true;
            this.buttonPrint.Visible = false;
            //
            // PropertyGridDialogMillStrategy
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(300, 366);
            this.Controls.Add(this.CustomTableLayoutPanel1);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Name = "PropertyGridDialogMillStrategy";
            this.Tag = "Form_Dialog_Machining";
            this.Text = "PropertyGridDialog";
            this.Activated += new System.EventHandler(this.PropertyGridDialogMillStrategy_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PropertyGridDialogMillStrategy_FormClosing);
            this.CustomTableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion Windows Forms Designer generated code

        #region Private Fields Section
        /// <summary>
        /// The mPropertyGridPanel
        /// </summary>
        PropertyGridPanelMillStrategy mPropertyGridPanel;

        /// <summary>
        /// The mToolTip
        /// </summary>
        System.Windows.Forms.ToolTip mToolTip;

        // https://docs.microsoft.com/en-us/dotnet/fundamentals/code-analysis/quality-rules/ca1816
        bool mHasBeenDisposed = false;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanel1;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelButtons;
        /// <summary>
        /// Host for the property grid panel; it spans the whole top row of CustomTableLayoutPanel1.
        /// </summary>
        private System.Windows.Forms.Panel panelContent;
        /// <summary>
        /// Stays hidden unless InitializePrintButton runs from the nested-part constructor.
        /// </summary>
        private System.Windows.Forms.Button buttonPrint;
        #endregion Private Fields Section
    }
}
