/*
 * Provides an operation panel for editing a working surface on a nested part. A row of three
 * toggle buttons picks how corners are edited, and a numeric field holds a category value. The
 * constructor stores the edit control and the part, then builds the layout through
 * InitializeComponent, which adds the corner toolbar. After that it sizes the panel from
 * BasisHeight, which needs the toolbar to exist. Choosing a button pushes the matching CornerType
 * into the edit control, and the accept click raises AcceptButtonClicked for subscribers.
 */
namespace qualaRen
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using valneVex;
    using valneVex.AppLogic;
    using valneVex.Components;
    using valneVex.Graphics;
    using valneVex.Settings.Panels;
    using valneVex.Toolbars;
    using landaRex;
    using Sylenix.Dental;

    public class OperationEditWorkingSurfacePanel : OperationBasePanel
    {
        #region Private fields

        /// <summary>
        /// The target of the corner mode. It may be null, in which case UpdateCornerEditType does
        /// nothing. Replacing it through the property does not reapply the selected mode until
        /// UpdateCornerEditType runs again.
        /// </summary>
        private WorkingSurfaceEditControl mWorkingSurfaceEditControl;
        
        // reference to data
        private NestedPart mPart = null;

        private ToolbarPanel toolbarPanel;
        private RadioButtonToolbar radioButtonToolbarCorner;
        private System.Windows.Forms.RadioButton buttonCurve;
        private System.Windows.Forms.RadioButton buttonLine;
        private System.Windows.Forms.RadioButton buttonFreehand;

        /// <summary>
        /// One tooltip shared by all three corner buttons. It is created while the toolbar is built
        /// and released in Dispose(bool).
        /// </summary>
        private ToolTip mToolTip = null;

        /// <summary>
        /// Makes the cleanup in Dispose(bool) run once, whether it is reached from Dispose() or
        /// from the finalizer.
        /// </summary>
        private bool mHasBeenDisposed = false;

        #endregion

        public WorkingSurfaceEditControl WorkingSurfaceEditControl
        {
            get { return mWorkingSurfaceEditControl; }
            set { mWorkingSurfaceEditControl = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OperationEditWorkingSurfacePanel" /> class.
        /// </summary>
        /// <param name="workingSurface">The working surface edit control.</param>
        /// <param name="nPart">The nested part.</param>
        public OperationEditWorkingSurfacePanel(WorkingSurfaceEditControl workingSurface, NestedPart nPart)
        {
            // Assigned before InitializeComponent so that the edit control is already set when the
            // default corner button is checked during layout.
            mWorkingSurfaceEditControl = workingSurface;
            mPart = nPart;

            // Set before the child controls are created, so controls that do not set their own
            // font inherit this one through WinForms ambient font rules.
            Font = SystemFonts.MessageBoxFont;

            InitializeComponent();

            Globals.SetLabelFont(this);

            UsePanelDefinedWidth = true;

            // set operation-specific size
            Height = BasisHeight;
            // The width is the global minimum for small operation panels, rounded to the nearest
            // whole pixel; the height above comes from BasisHeight.
            Width = (int)Math.Round( Globals.OperationSmallPanelMinWidth );

            SetLockedSize();

            disableSelect = true;

            // The accept button is shown, and its click is handled by the buttonAccept_Click
            // override below.
            showAcceptButton = true;
            closeOnAccept = false;
        }

        #region Buttons for different edit modes for corners

        /// <summary>
        /// Intializes the additional buttons.
        /// </summary>
        private void IntializeAdditionalButtons()
        {
            //
            // toolbarPanel
            //

            toolbarPanel = new ToolbarPanel();
            toolbarPanel.Dock = DockStyle.Fill;
            toolbarPanel.Name = "toolbarPanel";

            //
            // radioButtonToolbarCorner
            //
            this.radioButtonToolbarCorner = new RadioButtonToolbar(Orientation.Horizontal);
            this.radioButtonToolbarCorner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radioButtonToolbarCorner.Margin = new System.Windows.Forms.Padding(0);
            this.radioButtonToolbarCorner.Name = "radioButtonToolbarCorner";

            //
            // buttonCurve
            //

            buttonCurve = new RadioButton();
            buttonCurve.Dock = System.Windows.Forms.DockStyle.Fill;
            buttonCurve.Margin = new System.Windows.Forms.Padding(0);
            buttonCurve.Name = "buttonCurve";
            buttonCurve.UseVisualStyleBackColor = true;
            buttonCurve.Appearance = System.Windows.Forms.Appearance.Button;

            // Each button image is loaded by file name from a path relative to the working
            // directory.
            ControlUtil.InsertButtonImage(
                buttonCurve,
                Globals.GetOverlayBitmap( "..\\..\\config\\Images\\", "cornerCurve.png", true )
            );

            // Created once here and reused for the line and freehand buttons below.
            mToolTip = ControlUtil.CreateCommonToolTip();
            mToolTip.SetToolTip(buttonCurve, MultiLanguageUtil.TranslateStringID("CAD_CornerCurve", "Smooth curve"));

            // All three buttons share one handler. It reads the toolbar's current selection rather
            // than the sender.
            buttonCurve.CheckedChanged += new EventHandler(buttonCornerMode_CheckedChanged);
            radioButtonToolbarCorner.AddRadioButton(buttonCurve);

            //
            // buttonLine
            //

            buttonLine = new RadioButton();
            buttonLine.Dock = System.Windows.Forms.DockStyle.Fill;
            buttonLine.Margin = new System.Windows.Forms.Padding(0);
            buttonLine.Name = "buttonLine";
            buttonLine.UseVisualStyleBackColor = true;
            buttonLine.Appearance = System.Windows.Forms.Appearance.Button;

            ControlUtil.InsertButtonImage(
                buttonLine,
                Globals.GetOverlayBitmap( "..\\..\\config\\Images\\", "cornerLine.png", true )
            );

            mToolTip.SetToolTip(buttonLine, MultiLanguageUtil.TranslateStringID("CAD_CornerLine", "Straight line"));

            buttonLine.CheckedChanged += new EventHandler(buttonCornerMode_CheckedChanged);
            radioButtonToolbarCorner.AddRadioButton(buttonLine);

            //
            // buttonFreehand
            //

            buttonFreehand = new RadioButton();
            buttonFreehand.Dock = System.Windows.Forms.DockStyle.Fill;
            buttonFreehand.Margin = new System.Windows.Forms.Padding(0);
            buttonFreehand.Name = "buttonFreehand";
            buttonFreehand.UseVisualStyleBackColor = true;
            buttonFreehand.Appearance = System.Windows.Forms.Appearance.Button;

            ControlUtil.InsertButtonImage(
                buttonFreehand,
                Globals.GetOverlayBitmap( "..\\..\\config\\Images\\", "cornerFree.png", true )
            );

            mToolTip.SetToolTip(buttonFreehand, MultiLanguageUtil.TranslateStringID("CAD_CornerFreehand", "Freehand"));

            buttonFreehand.CheckedChanged += new EventHandler(buttonCornerMode_CheckedChanged);
            radioButtonToolbarCorner.AddRadioButton(buttonFreehand);

            // Called after the last radio button is added and before PanelSize is read for placing
            // the toolbar.
            radioButtonToolbarCorner.CloseControl();

            //
            // panel
            //
			
            toolbarPanel.AddCustomControl( radioButtonToolbarCorner, 0, 0, radioButtonToolbarCorner.PanelSize.Width );
			
			toolbarPanel.CloseControl();

            // add to tablelayout
            CustomTableLayoutPanelContents.Controls.Add(toolbarPanel, 1, 0);

            // Curve is the default mode. Buttons are matched by the Name strings set above, so
            // this value must stay in step with buttonCurve.Name.
            radioButtonToolbarCorner.CheckedButton = buttonCurve.Name;
        }

        /// <summary>
        /// Handles the CheckedChanged event of the buttonCornerMode control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void buttonCornerMode_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for the button being unchecked as well as the one being
            // checked. Both calls read the same selection and assign the same CornerType.
            UpdateCornerEditType();
        }

        /// <summary>
        /// Maps the checked button's name to a CornerType: curve gives CTCircle, line gives CTLine
        /// and freehand gives CTFree. If no name matches, the edit control keeps its current type.
        /// It is public so that callers can reapply the mode after swapping the edit control.
        /// </summary>
        public void UpdateCornerEditType()
        {
            if ( mWorkingSurfaceEditControl == null )
            {
                return;
            }

            // The comparison is by Name string, so renaming a button without updating these checks
            // would stop its mode from being applied.
            if ( radioButtonToolbarCorner.CheckedButton == buttonCurve.Name )
            {
                mWorkingSurfaceEditControl.CornerEditType = CornerType.CTCircle;
            }
            else if ( radioButtonToolbarCorner.CheckedButton == buttonLine.Name )
            {
                mWorkingSurfaceEditControl.CornerEditType = CornerType.CTLine;
            }
            else if ( radioButtonToolbarCorner.CheckedButton == buttonFreehand.Name )
            {
                mWorkingSurfaceEditControl.CornerEditType = CornerType.CTFree;
            }
        }
        #endregion

        /// <summary>
        /// The height of the panel
        /// </summary>
        protected override int BasisHeight
        {
            get
            {
                // Adds the table's vertical margin, the toolbar's own height and the table's
                // absolute rows to the base height. toolbarPanel must already exist, which is why
                // the constructor reads BasisHeight only after InitializeComponent.
                int toolbarHeight = CustomTableLayoutPanelContents.Margin.Vertical + 
                    toolbarPanel.PanelSize.Height + (int)ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelContents);

                return base.BasisHeight + toolbarHeight;
            }
        }

        /// <summary>
        /// Initializes the part control.
        /// </summary>
        /// <param name="dockPanel">The dock panel.</param>
        /// <param name="modelView">The model view.</param>
        /// <param name="selection">The selection.</param>
        /// <returns>True if control was initialized properly.</returns>
        public override bool InitializePartControl(WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel, ModelView3D modelView, ObjectSelection selection, bool saveRestoreView)
        {
            bool initSuccessful = base.InitializePartControl(dockPanel, modelView, selection, saveRestoreView);

            // Initialization counts as failed when the base setup fails or the model view has no
            // scene to edit in.
            if (!initSuccessful || modelView.Handler.Scene == null)
            {
                return false;
            }

            return true;
        }

        #region Accept button

        /// <summary>
        /// Occurs when the accept button has been clicked.
        /// </summary>
        public event AcceptButtonClickedHandler AcceptButtonClicked;
        /// <summary>
        /// Takes no arguments, so subscribers must read the panel's state themselves, for example
        /// PrepCategory.
        /// </summary>
        public delegate void AcceptButtonClickedHandler();

        /// <summary>
        /// Handles the Click event of the buttonAccept control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void buttonAccept_Click(object sender, EventArgs e)
        {
            // Raises the event only when there are subscribers. The base handler is not called, so
            // nothing else happens on accept.
            if (AcceptButtonClicked != null)
            {
                AcceptButtonClicked();
            }
        }

        #endregion

        #region Close down

        /// <summary>
        /// Closes down the control.
        /// </summary>
        public override void CloseDown()
        {
            base.CloseDown();
        }

        #endregion

        /// <summary>
        /// Enables / disables the panel.
        /// </summary>
        /// <param name="enable">enable flag</param>
        private void EnablePanel(bool enable)
        {
            // Turns user editing of the panel's controls on or off, then gives the panel focus.
            GenericSettingsBasePanel.SetControlUserEditEnabled(this, enable);

            Focus();
            Select();
        }

        /// <summary>
        /// Provides a list of objects that are considered focused in this operation
        /// </summary>
        /// <returns></returns>
        public override System.Collections.Generic.List<object> GetFocusedObjectsInOperation()
        {
            // Always a one-element list holding the part passed to the constructor.
            return new System.Collections.Generic.List<object>{ mPart };
        }

        #region Custom Parameters

        /// <summary>
        /// Get the Preperation Category
        /// </summary>
        public int PrepCategory
        {
            get
            {
                // Falls back to 1 when the up-down control does not exist, which matches its
                // minimum and initial value.
                if ( customUpDownPrepCategory != null )
                {
                    // The control allows 0 decimal places and a range of 1 to 1000000, so the cast
                    // to int keeps the value unchanged.
                    return (int)customUpDownPrepCategory.Value;
                }
                else
                {
                    return 1;
                }
            }
        }

        #endregion

        #region Cleanup handling

        ~OperationEditWorkingSurfacePanel()
        {
            // Passing false skips the managed components and the tooltip. Only the disposed flag
            // is set before the base cleanup runs.
            Dispose( false );
        }

        /// <summary>
        /// Release all resources used by this control
        /// </summary>
        public new void Dispose()
        {
            // Because of new, a call through a Control or IDisposable reference reaches
            // Component.Dispose instead, which still runs the Dispose(bool) override.
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        /// <summary>
        /// Dispose of internal resources if requested
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose( bool disposing )
        {
            // A second call returns at once, so the components and the tooltip are never disposed
            // twice.
            if ( mHasBeenDisposed ) return;

            if ( disposing )
            {
                if ( components != null )
                {
                    components.Dispose();
                }

                if ( mToolTip != null )
                {
                    // Detaches the tooltip text from all three buttons before the tooltip is
                    // disposed.
                    mToolTip.RemoveAll();
                    mToolTip.Dispose();
                }
            }

            // Set before the base call, so any re-entrant Dispose(bool) during base cleanup
            // returns early.
            mHasBeenDisposed = true;
            base.Dispose( disposing );
        }

        #endregion

        #region Component Designer

        private System.ComponentModel.IContainer components;
        private CustomTableLayoutPanel CustomTableLayoutPanelContents;
        /// <summary>
        /// Sits in row 0, column 0, next to the corner toolbar that is added at column 1 of the
        /// same row.
        /// </summary>
        private System.Windows.Forms.Label labelDrawMode;
        private System.Windows.Forms.Label labelPrepCategory;
        /// <summary>
        /// Row 1 of the table. Its value is read through PrepCategory.
        /// </summary>
        private CustomNumericUpDownControl customUpDownPrepCategory;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.CustomTableLayoutPanelContents = new valneVex.Components.CustomTableLayoutPanel();
            this.labelDrawMode = new System.Windows.Forms.Label();
            this.labelPrepCategory = new System.Windows.Forms.Label();
            this.customUpDownPrepCategory = new valneVex.Components.CustomNumericUpDownControl();
            this.panelDerivedEditable.SuspendLayout();
            this.CustomTableLayoutPanelContents.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDerivedEditable
            // 
            this.panelDerivedEditable.Controls.Add(this.CustomTableLayoutPanelContents);
            // 
            // CustomTableLayoutPanelContents
            // 
            this.CustomTableLayoutPanelContents.ColumnCount = 2;
            this.CustomTableLayoutPanelContents.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.OperationPanelLabelColumnWidth));
            this.CustomTableLayoutPanelContents.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContents.Controls.Add(this.labelDrawMode, 0, 0);
            this.CustomTableLayoutPanelContents.Controls.Add(this.labelPrepCategory, 0, 1);
            this.CustomTableLayoutPanelContents.Controls.Add(this.customUpDownPrepCategory, 1, 1);
            this.CustomTableLayoutPanelContents.Name = "CustomTableLayoutPanelContents";
            this.CustomTableLayoutPanelContents.RowCount = 3;
            this.CustomTableLayoutPanelContents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelContents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.CustomTableLayoutPanelContents.TabIndex = 1;
            // 
            // labelDrawMode
            // 
            this.labelDrawMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDrawMode.AutoSize = true;
            this.labelDrawMode.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0))); ;
            this.labelDrawMode.Name = "labelDrawMode";
            this.labelDrawMode.TabIndex = 0;
            this.labelDrawMode.Tag = "Form_Operation_FeatureDetect_DrawMode";
            this.labelDrawMode.Text = "Draw mode";
            // 
            // labelPrepCategory
            // 
            this.labelPrepCategory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPrepCategory.AutoSize = true;
            this.labelPrepCategory.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0))); ;
            this.labelPrepCategory.Name = "labelPrepCategory";
            this.labelPrepCategory.TabIndex = 24;
            this.labelPrepCategory.Tag = "General_Category";
            this.labelPrepCategory.Text = "Category";
            // 
            // customUpDownPrepCategory
            // 
            this.customUpDownPrepCategory.Size = new System.Drawing.Size(100, this.customUpDownPrepCategory.Size.Height + 1);
            this.customUpDownPrepCategory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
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
            this.customUpDownPrepCategory.ValMode = valneVex.Components.CustomNumericUpDownControl.ValidationMode.All;
            // 
            // Extra buttons
            //
            IntializeAdditionalButtons();
            // 
            // OperationAdjustAxisPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "OperationAdjustAxisPanel";
            this.Tag = "Form_Operation_FeatureDetect_DrawContour";
            this.Text = "Draw contour";
            this.panelDerivedEditable.ResumeLayout(false);
            this.CustomTableLayoutPanelContents.ResumeLayout(false);
            this.CustomTableLayoutPanelContents.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #endregion
    }
}
