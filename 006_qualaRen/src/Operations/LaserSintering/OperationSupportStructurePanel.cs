/*
 * A docked operation panel that lets the user edit eleven support-structure parameters with
 * numeric spin controls and feeds them to a SetSupportStructure command. The constructor builds
 * the layout, and InitializeNumericUpDown seeds each spinner from
 * SupportStructures.GetDefaultConfig and hooks all of them to one shared handler.
 * InitializePartControl then starts the command with the config held in mSupportParameters. After
 * that, every spinner change copies all eleven values back into that config and passes it to the
 * running command through UpdateParameters. Dispose detaches the handlers that
 * InitializeNumericUpDown attached.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using landaRex;
using valneVex;
using valneVex.Graphics;
using valneVex.Commands;
using valneVex.Components;
using WeifenLuo.WinFormsUI.Docking;
using Sylenix.Dental;
using qualaRen.Commands;

namespace qualaRen.Operations.LaserSintering
{
    /// <summary>
    /// Operation panel for the support-structure step. It keeps the parameter config in
    /// mSupportParameters and synchronises it with the current SetSupportStructure command.
    /// </summary>
    public class OperationSupportStructurePanel : OperationBasePanel
    {
        private NestedPart mSelectedPart = null;
        /// <summary>
        /// Config shared between the spinners and the command. It is set in
        /// InitializeNumericUpDown, written by UpdateSetSupportStructureParameters and passed to
        /// the command's constructor and to UpdateParameters.
        /// </summary>
        private SupportStructureConfig mSupportParameters = null;

        /// <summary>
        /// The construction order matters. The designer controls must exist before the spinners are
        /// inserted into their cells, and the layout must be complete before the height is
        /// measured.
        /// </summary>
        public OperationSupportStructurePanel()
        {
            Font = SystemFonts.MessageBoxFont;

            // InitializeComponent creates the CustomTableLayoutPanel* cells, which
            // InitializeNumericUpDown then fills, so it has to run first.
            InitializeComponent();
            InitializeNumericUpDown();
            valneVex.Globals.SetLabelFont(this);

            ControlUtil.InitializeOperationImage(this.CustomTableLayoutPanelParameters,
                this.pictureBoxSupportStructure);
            // Reading BasisHeight has a side effect: it rewrites rows 1 to 4 of the parameter
            // table to the measured group-box heights. Without this call those rows stay at the
            // designer value of 0.
            Height = BasisHeight;
            Width = (int)Math.Round((double)valneVex.Globals.OperationPanelMinWidth);
            // Called after Height and Width are assigned, so the panel is locked at the computed
            // size.
            SetLockedSize();
       
            LoadSettings();
        }

        /// <summary>
        /// Creates the eleven spinners in code and places each one at cell (0,0) of its value
        /// table; the unit label sits in column 1 of the same table. Each spinner is 100 px wide
        /// and one pixel taller than its default height. Its Value is set from the default config
        /// before ValueChangedEvent is subscribed, so seeding the initial values does not trigger
        /// UpdateSetSupportStructureParameters.
        /// </summary>
        private void InitializeNumericUpDown()
        {
            // Fetching the default config here makes mSupportParameters non-null before any
            // spinner reads from it and before InitializePartControl hands it to the command.
            mSupportParameters = SupportStructures.GetDefaultConfig();

            mCustomUpDownPinDiameter = new CustomNumericUpDownControl();
            mCustomUpDownPinDiameter.Size = new Size(100, mCustomUpDownPinDiameter.Size.Height + 1);
            CustomTableLayoutPanelPinDiameter.Controls.Add(mCustomUpDownPinDiameter, 0, 0);
            mCustomUpDownPinDiameter.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            // The length spinners share a range of 0.01 to 50 with a 0.1 step and two decimals.
            mCustomUpDownPinDiameter.Minimum = 0.01m;
            mCustomUpDownPinDiameter.Maximum = 50m;
            mCustomUpDownPinDiameter.Increment = 0.1m;
            mCustomUpDownPinDiameter.DecimalPlaces = 2;
            mCustomUpDownPinDiameter.ValMode = CustomNumericUpDownControl.ValidationMode.Valid;
            mCustomUpDownPinDiameter.Value = (decimal)mSupportParameters.PinDiameter;
            mCustomUpDownPinDiameter.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(ValueChangedEvent);

            mCustomUpDownPinDistance = new CustomNumericUpDownControl();
            mCustomUpDownPinDistance.Size = new Size(100, mCustomUpDownPinDistance.Size.Height + 1);
            CustomTableLayoutPanelPinDistance.Controls.Add(mCustomUpDownPinDistance, 0, 0);
            mCustomUpDownPinDistance.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            mCustomUpDownPinDistance.Minimum = 0.01m;
            mCustomUpDownPinDistance.Maximum = 50m;
            mCustomUpDownPinDistance.Increment = 0.1m;
            mCustomUpDownPinDistance.DecimalPlaces = 2;
            mCustomUpDownPinDistance.ValMode = CustomNumericUpDownControl.ValidationMode.Valid;
            mCustomUpDownPinDistance.Value = (decimal)mSupportParameters.PinDistance;
            mCustomUpDownPinDistance.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(ValueChangedEvent);

            mCustomUpDownConDiameter = new CustomNumericUpDownControl();
            mCustomUpDownConDiameter.Size = new Size(100, mCustomUpDownConDiameter.Size.Height + 1);
            CustomTableLayoutPanelConDiameter.Controls.Add(mCustomUpDownConDiameter, 0, 0);
            mCustomUpDownConDiameter.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            mCustomUpDownConDiameter.Minimum = 0.01m;
            mCustomUpDownConDiameter.Maximum = 50m;
            mCustomUpDownConDiameter.Increment = 0.1m;
            mCustomUpDownConDiameter.DecimalPlaces = 2;
            mCustomUpDownConDiameter.ValMode = CustomNumericUpDownControl.ValidationMode.Valid;
            mCustomUpDownConDiameter.Value = (decimal)mSupportParameters.ConDiameter;
            mCustomUpDownConDiameter.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(ValueChangedEvent);

            mCustomUpDownConHighness = new CustomNumericUpDownControl();
            mCustomUpDownConHighness.Size = new Size(100, mCustomUpDownConHighness.Size.Height + 1);
            CustomTableLayoutPanelConHighness.Controls.Add(mCustomUpDownConHighness, 0, 0);
            mCustomUpDownConHighness.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            mCustomUpDownConHighness.Minimum = 0.01m;
            mCustomUpDownConHighness.Maximum = 50m;
            mCustomUpDownConHighness.Increment = 0.1m;
            mCustomUpDownConHighness.DecimalPlaces = 2;
            mCustomUpDownConHighness.ValMode = CustomNumericUpDownControl.ValidationMode.Valid;
            mCustomUpDownConHighness.Value = (decimal)mSupportParameters.ConHighness;
            mCustomUpDownConHighness.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(ValueChangedEvent);

            mCustomUpDownConGoInside = new CustomNumericUpDownControl();
            mCustomUpDownConGoInside.Size = new Size(100, mCustomUpDownConGoInside.Size.Height + 1);
            CustomTableLayoutPanelConGoInside.Controls.Add(mCustomUpDownConGoInside, 0, 0);
            mCustomUpDownConGoInside.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            mCustomUpDownConGoInside.Minimum = 0.01m;
            mCustomUpDownConGoInside.Maximum = 50m;
            mCustomUpDownConGoInside.Increment = 0.1m;
            mCustomUpDownConGoInside.DecimalPlaces = 2;
            mCustomUpDownConGoInside.ValMode = CustomNumericUpDownControl.ValidationMode.Valid;
            mCustomUpDownConGoInside.Value = (decimal)mSupportParameters.ConGoInside;
            mCustomUpDownConGoInside.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(ValueChangedEvent);

            mCustomUpDownBarDiameter = new CustomNumericUpDownControl(); 
            mCustomUpDownBarDiameter.Size = new Size(100, mCustomUpDownBarDiameter.Size.Height + 1);
            CustomTableLayoutPanelBarDiameter.Controls.Add(mCustomUpDownBarDiameter, 0, 0);
            mCustomUpDownBarDiameter.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            mCustomUpDownBarDiameter.Minimum = 0.01m;
            mCustomUpDownBarDiameter.Maximum = 50m;
            mCustomUpDownBarDiameter.Increment = 0.1m;
            mCustomUpDownBarDiameter.DecimalPlaces = 2;
            mCustomUpDownBarDiameter.ValMode = CustomNumericUpDownControl.ValidationMode.Valid;
            mCustomUpDownBarDiameter.Value = (decimal)mSupportParameters.BarDiameter;
            mCustomUpDownBarDiameter.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(ValueChangedEvent);

            mCustomUpDownBarDistance = new CustomNumericUpDownControl();
            mCustomUpDownBarDistance.Size = new Size(100, mCustomUpDownBarDistance.Size.Height + 1);
            CustomTableLayoutPanelBarDistance.Controls.Add(mCustomUpDownBarDistance, 0, 0);
            mCustomUpDownBarDistance.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            mCustomUpDownBarDistance.Minimum = 0.01m;
            mCustomUpDownBarDistance.Maximum = 50m;
            mCustomUpDownBarDistance.Increment = 0.1m;
            mCustomUpDownBarDistance.DecimalPlaces = 2;
            mCustomUpDownBarDistance.ValMode = CustomNumericUpDownControl.ValidationMode.Valid;
            mCustomUpDownBarDistance.Value = (decimal)mSupportParameters.BarDistance;
            mCustomUpDownBarDistance.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(ValueChangedEvent);

            mCustomUpDownBarZOffset = new CustomNumericUpDownControl();
            mCustomUpDownBarZOffset.Size = new Size(100, mCustomUpDownBarZOffset.Size.Height + 1);
            CustomTableLayoutPanelBarZOffset.Controls.Add(mCustomUpDownBarZOffset, 0, 0);
            mCustomUpDownBarZOffset.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            mCustomUpDownBarZOffset.Minimum = 0.01m;
            mCustomUpDownBarZOffset.Maximum = 50m;
            mCustomUpDownBarZOffset.Increment = 0.1m;
            mCustomUpDownBarZOffset.DecimalPlaces = 2;
            mCustomUpDownBarZOffset.ValMode = CustomNumericUpDownControl.ValidationMode.Valid;
            mCustomUpDownBarZOffset.Value = (decimal)mSupportParameters.BarZOffset;
            mCustomUpDownBarZOffset.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(ValueChangedEvent);

            mCustomUpDownFltMaxAngle = new CustomNumericUpDownControl();
            mCustomUpDownFltMaxAngle.Size = new Size(100, mCustomUpDownFltMaxAngle.Size.Height + 1);
            CustomTableLayoutPanelFltMaxAngle.Controls.Add(mCustomUpDownFltMaxAngle, 0, 0);
            mCustomUpDownFltMaxAngle.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            // The angle spinner differs from the length spinners: it runs from 0 to 360 in steps
            // of 1, and its unit label shows degrees.
            mCustomUpDownFltMaxAngle.Minimum = 0m;
            mCustomUpDownFltMaxAngle.Maximum = 360m;
            mCustomUpDownFltMaxAngle.Increment = 1m;
            mCustomUpDownFltMaxAngle.DecimalPlaces = 2;
            mCustomUpDownFltMaxAngle.ValMode = CustomNumericUpDownControl.ValidationMode.Valid;
            mCustomUpDownFltMaxAngle.Value = (decimal)mSupportParameters.FltMaxAngle;
            mCustomUpDownFltMaxAngle.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(ValueChangedEvent);

            mCustomUpDownDxyGridRes = new CustomNumericUpDownControl();
            mCustomUpDownDxyGridRes.Size = new Size(100, mCustomUpDownDxyGridRes.Size.Height + 1);
            CustomTableLayoutPanelDxyGridRes.Controls.Add(mCustomUpDownDxyGridRes, 0, 0);
            mCustomUpDownDxyGridRes.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            // Grid resolution and gradient step allow three decimals, with a minimum of 0.001 and
            // a step of 0.01, which is finer than the other lengths.
            mCustomUpDownDxyGridRes.Minimum = 0.001m;
            mCustomUpDownDxyGridRes.Maximum = 50m;
            mCustomUpDownDxyGridRes.Increment = 0.01m;
            mCustomUpDownDxyGridRes.DecimalPlaces = 3;
            mCustomUpDownDxyGridRes.ValMode = CustomNumericUpDownControl.ValidationMode.Valid;
            mCustomUpDownDxyGridRes.Value = (decimal)mSupportParameters.DxyGridRes;
            mCustomUpDownDxyGridRes.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(ValueChangedEvent);

            mCustomUpDownDhhGradient = new CustomNumericUpDownControl();
            mCustomUpDownDhhGradient.Size = new Size(100, mCustomUpDownDhhGradient.Size.Height + 1);
            CustomTableLayoutPanelDhhGradient.Controls.Add(mCustomUpDownDhhGradient, 0, 0);
            mCustomUpDownDhhGradient.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            mCustomUpDownDhhGradient.Minimum = 0.001m;
            mCustomUpDownDhhGradient.Maximum = 50m;
            mCustomUpDownDhhGradient.Increment = 0.01m;
            mCustomUpDownDhhGradient.DecimalPlaces = 3;
            mCustomUpDownDhhGradient.ValMode = CustomNumericUpDownControl.ValidationMode.Valid;
            mCustomUpDownDhhGradient.Value = (decimal)mSupportParameters.DhhGradient;
            mCustomUpDownDhhGradient.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(ValueChangedEvent);
        }

        /// <summary>
        /// Sizes rows 1 to 4 of the parameter table to the absolute heights of the Pin, Tip, Bar
        /// and Algorithm group boxes. It then returns the base height plus the height that
        /// ControlUtil reports for the whole table. Because the getter changes the row styles,
        /// every read of this property relayouts the table.
        /// </summary>
        protected override int BasisHeight
        {
            get
            {
                ((TableLayoutPanel)CustomTableLayoutPanelParameters).RowStyles[1] =
                    new RowStyle(SizeType.Absolute, ControlUtil.
                    GetControlAbsoluteHeight(this.groupBoxPin, false));

                ((TableLayoutPanel)CustomTableLayoutPanelParameters).RowStyles[2] =
                    new RowStyle(SizeType.Absolute, ControlUtil.
                    GetControlAbsoluteHeight(this.groupBoxTip, false));

                ((TableLayoutPanel)CustomTableLayoutPanelParameters).RowStyles[3] =
                    new RowStyle(SizeType.Absolute, ControlUtil.
                    GetControlAbsoluteHeight(this.groupBoxBar, false));

                ((TableLayoutPanel)CustomTableLayoutPanelParameters).RowStyles[4] =
                    new RowStyle(SizeType.Absolute, ControlUtil.
                    GetControlAbsoluteHeight(this.groupBoxAlg, false));

                // The cast to int drops any fractional part of the sum rather than rounding it.
                return (int)(base.BasisHeight +
                    ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelParameters));
            }
        }

        #region public interface

        #region private methods

        private void LoadSettings()
        {
        }

        private void SaveSettings()
        {
            
        }

        #endregion

        #region overridden methods

        /// <summary>
        /// Returns false if the base setup fails or if there is no model view or scene; the command
        /// is started only when both checks pass. The modelView null test has to come before
        /// modelView.Handler is read, and the || short-circuit ensures that order.
        /// </summary>
        public override bool InitializePartControl(DockPanel dockPanel, ModelView3D modelView,
            ObjectSelection selection, bool saveRestoreView)
        {
            if (!base.InitializePartControl(dockPanel, modelView, selection, saveRestoreView))
            {
                return false;
            }

            if (modelView == null || modelView.Handler.Scene == null)
            {
                return false;
            }

            SetSupportStructureCommandExe();

            return true;
        }

        /// <summary>
        /// Makes sure a SetSupportStructure command is the one running. If the current command
        /// already has exactly that type, the method returns, so the running command is not
        /// restarted. Otherwise it ends all commands and executes a new one built from
        /// mSupportParameters. Nothing happens when no CommandHandler instance exists.
        /// </summary>
        private void SetSupportStructureCommandExe()
        {
            if (CommandHandler.GetInstance() != null)
            {
                // This check compares the exact type, whereas UpdateSetSupportStructureParameters
                // uses "is", which also accepts derived types.
                if (CommandHandler.GetInstance().CurrentCommand != null &&
                    CommandHandler.GetInstance().CurrentCommand.GetType().Equals(typeof(SetSupportStructure)))
                {
                    return;
                }

                if (CommandHandler.GetInstance().CurrentCommand != null)
                {
                    (CommandHandler.GetInstance().CurrentCommand).GetType().ToString();
                }

                if (CommandHandler.GetInstance() != null)
                {
                    CommandHandler.GetInstance().EndAllCommands();
                }

                // The new command receives the current config, so it reflects any spinner edits
                // made before the panel was initialised.
                CommandHandler.GetInstance().CommandExe(new SetSupportStructure(mSupportParameters));
            }
        }

        /// <summary>
        /// Single handler shared by all eleven spinners. It carries no information about which
        /// spinner changed, so the update that follows copies every value.
        /// </summary>
        private void ValueChangedEvent()
        {
            UpdateSetSupportStructureParameters();
        }

        /// <summary>
        /// Copies all spinner values, converted from decimal to double, into mSupportParameters.
        /// For example, a pin diameter shown as 0.35 becomes PinDiameter = 0.35. The config is then
        /// pushed to the current command, but only when that command is a SetSupportStructure.
        /// Otherwise the values are only stored, and they reach a command the next time
        /// SetSupportStructureCommandExe creates one.
        /// </summary>
        private void UpdateSetSupportStructureParameters()
        {
            // This guard recreates the default config if the field has been cleared, so the
            // assignments below never dereference null.
            if (mSupportParameters == null)
            {
                mSupportParameters = SupportStructures.GetDefaultConfig();
            }

            mSupportParameters.PinDiameter = (double)mCustomUpDownPinDiameter.Value;
            mSupportParameters.PinDistance = (double)mCustomUpDownPinDistance.Value;
            mSupportParameters.ConDiameter = (double)mCustomUpDownConDiameter.Value;
            mSupportParameters.ConHighness = (double)mCustomUpDownConHighness.Value;
            mSupportParameters.ConGoInside = (double)mCustomUpDownConGoInside.Value;
            mSupportParameters.BarDiameter = (double)mCustomUpDownBarDiameter.Value;
            mSupportParameters.BarDistance = (double)mCustomUpDownBarDistance.Value;
            mSupportParameters.BarZOffset = (double)mCustomUpDownBarZOffset.Value;
            mSupportParameters.FltMaxAngle = (double)mCustomUpDownFltMaxAngle.Value;
            mSupportParameters.DxyGridRes = (double)mCustomUpDownDxyGridRes.Value;
            mSupportParameters.DhhGradient = (double)mCustomUpDownDhhGradient.Value;

            if (CommandHandler.GetInstance() != null &&
                 CommandHandler.GetInstance().CurrentCommand != null &&
                 (CommandHandler.GetInstance().CurrentCommand) is SetSupportStructure)
            {
                (CommandHandler.GetInstance().CurrentCommand as SetSupportStructure).UpdateParameters(mSupportParameters);
            }
        }

        #endregion

        #region eventhandler

        private void mSelection_Changed(object obj)
        {

        }

        #endregion

        /// <summary>
        /// Detaches the selection handler when a selection exists, then runs SaveSettings, and only
        /// then gives control to the base class.
        /// </summary>
        public override void CloseDown()
        {
            if (mSelection != null)
            {
                mSelection.Changed -= new ChangedHandler(this.mSelection_Changed);
            }

            SaveSettings();

            
            base.CloseDown();
        }

        #endregion

        /// <summary>
        /// When disposing, this disposes the component container and unsubscribes ValueChangedEvent
        /// from each spinner. Removing a newly created delegate works because delegates that share
        /// a target and method compare equal. The null checks cover spinners that were never
        /// created, which happens if construction stopped before InitializeNumericUpDown finished.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();

                if (mCustomUpDownPinDiameter != null)
                {
                    mCustomUpDownPinDiameter.ValueChangedEvent -= new CustomNumericUpDownControl.ValueChanged(ValueChangedEvent);
                }

                if (mCustomUpDownPinDistance != null)
                {
                    mCustomUpDownPinDistance.ValueChangedEvent -= new CustomNumericUpDownControl.ValueChanged(ValueChangedEvent);
                }

                if (mCustomUpDownConDiameter != null)
                {
                    mCustomUpDownConDiameter.ValueChangedEvent -= new CustomNumericUpDownControl.ValueChanged(ValueChangedEvent);
                }

                if (mCustomUpDownConHighness != null)
                {
                    mCustomUpDownConHighness.ValueChangedEvent -= new CustomNumericUpDownControl.ValueChanged(ValueChangedEvent);
                }

                if (mCustomUpDownConGoInside != null)
                {
                    mCustomUpDownConGoInside.ValueChangedEvent -= new CustomNumericUpDownControl.ValueChanged(ValueChangedEvent);
                }

                if (mCustomUpDownBarDiameter != null)
                {
                    mCustomUpDownBarDiameter.ValueChangedEvent -= new CustomNumericUpDownControl.ValueChanged(ValueChangedEvent);
                }

                if (mCustomUpDownBarDistance != null)
                {
                    mCustomUpDownBarDistance.ValueChangedEvent -= new CustomNumericUpDownControl.ValueChanged(ValueChangedEvent);
                }

                if (mCustomUpDownBarZOffset != null)
                {
                    mCustomUpDownBarZOffset.ValueChangedEvent -= new CustomNumericUpDownControl.ValueChanged(ValueChangedEvent);
                }

                if (mCustomUpDownFltMaxAngle != null)
                {
                    mCustomUpDownFltMaxAngle.ValueChangedEvent -= new CustomNumericUpDownControl.ValueChanged(ValueChangedEvent);
                }

                if (mCustomUpDownDxyGridRes != null)
                {
                    mCustomUpDownDxyGridRes.ValueChangedEvent -= new CustomNumericUpDownControl.ValueChanged(ValueChangedEvent);
                }

                if (mCustomUpDownDhhGradient != null)
                {
                    mCustomUpDownDhhGradient.ValueChangedEvent -= new CustomNumericUpDownControl.ValueChanged(ValueChangedEvent);
                }
            }

            base.Dispose(disposing);
        }

        #region component designer generated code

        /// <summary>
        /// Builds the nested layout. The outer two-column table has six rows: row 0 (90 px) holds
        /// the picture in column 1, and rows 1 to 4 each hold a group box spanning both columns.
        /// Those four rows start at 0 px until BasisHeight resizes them, and row 5 is 12 px. Each
        /// group box contains a two-column table of 32 px rows with a label on the left and a value
        /// table on the right. Each value table has a stretching column, which is left empty here
        /// for its spinner, and a fixed unit column with the unit label.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OperationTiltPartPanel));
            this.CustomTableLayoutPanelParameters = new valneVex.Components.CustomTableLayoutPanel();
            this.pictureBoxSupportStructure = new System.Windows.Forms.PictureBox();
            this.groupBoxPin = new System.Windows.Forms.GroupBox();
            this.groupBoxTip = new System.Windows.Forms.GroupBox();
            this.groupBoxBar = new System.Windows.Forms.GroupBox();
            this.groupBoxAlg = new System.Windows.Forms.GroupBox();
            this.CustomTableLayoutPanelPin = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelTip = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelBar = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelAlg = new valneVex.Components.CustomTableLayoutPanel();
            this.labelPinDiameter = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelPinDiameter = new valneVex.Components.CustomTableLayoutPanel();
            this.labelPinDiameterMM = new System.Windows.Forms.Label();
            this.labelPinDistance = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelPinDistance = new valneVex.Components.CustomTableLayoutPanel();
            this.labelPinDistanceMM = new System.Windows.Forms.Label();
            this.labelConDiameter = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelConDiameter = new valneVex.Components.CustomTableLayoutPanel();
            this.labelConDiameterMM = new System.Windows.Forms.Label();
            this.labelConHighness = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelConHighness = new valneVex.Components.CustomTableLayoutPanel();
            this.labelConHighnessMM = new System.Windows.Forms.Label();
            this.labelConGoInside = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelConGoInside = new valneVex.Components.CustomTableLayoutPanel();
            this.labelConGoInsideMM = new System.Windows.Forms.Label();
            this.labelBarDiameter = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelBarDiameter = new valneVex.Components.CustomTableLayoutPanel();
            this.labelBarDiameterMM = new System.Windows.Forms.Label();
            this.labelBarDistance = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelBarDistance = new valneVex.Components.CustomTableLayoutPanel();
            this.labelBarDistanceMM = new System.Windows.Forms.Label();
            this.labelBarZOffset = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelBarZOffset = new valneVex.Components.CustomTableLayoutPanel();
            this.labelBarZOffsetMM = new System.Windows.Forms.Label();
            this.labelFltMaxAngle = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelFltMaxAngle = new valneVex.Components.CustomTableLayoutPanel();
            this.labelFltMaxAngleMM = new System.Windows.Forms.Label();
            this.labelDxyGridRes = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelDxyGridRes = new valneVex.Components.CustomTableLayoutPanel();
            this.labelDxyGridResMM = new System.Windows.Forms.Label();
            this.labelDhhGradient = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelDhhGradient = new valneVex.Components.CustomTableLayoutPanel();
            this.labelDhhGradientMM = new System.Windows.Forms.Label();
            this.panelDerivedEditable.SuspendLayout();
            this.groupBoxPin.SuspendLayout();
            this.groupBoxTip.SuspendLayout();
            this.groupBoxBar.SuspendLayout();
            this.groupBoxAlg.SuspendLayout();
            this.CustomTableLayoutPanelPin.SuspendLayout();
            this.CustomTableLayoutPanelTip.SuspendLayout();
            this.CustomTableLayoutPanelBar.SuspendLayout();
            this.CustomTableLayoutPanelAlg.SuspendLayout();
            this.CustomTableLayoutPanelPinDiameter.SuspendLayout();
            this.CustomTableLayoutPanelPinDistance.SuspendLayout();
            this.CustomTableLayoutPanelConDiameter.SuspendLayout();
            this.CustomTableLayoutPanelConHighness.SuspendLayout();
            this.CustomTableLayoutPanelConGoInside.SuspendLayout();
            this.CustomTableLayoutPanelBarDiameter.SuspendLayout();
            this.CustomTableLayoutPanelBarDistance.SuspendLayout();
            this.CustomTableLayoutPanelBarZOffset.SuspendLayout();
            this.CustomTableLayoutPanelFltMaxAngle.SuspendLayout();
            this.CustomTableLayoutPanelDxyGridRes.SuspendLayout();
            this.CustomTableLayoutPanelDhhGradient.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDerivedEditable
            // 
            this.panelDerivedEditable.Controls.Add(this.CustomTableLayoutPanelParameters);
            // 
            // CustomTableLayoutPanelParameters
            // 
            this.CustomTableLayoutPanelParameters.ColumnCount = 2;
            this.CustomTableLayoutPanelParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, global::valneVex.Globals.OperationPanelLabelColumnWidth));
            this.CustomTableLayoutPanelParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelParameters.Controls.Add(this.pictureBoxSupportStructure, 1, 0);
            this.CustomTableLayoutPanelParameters.Controls.Add(this.groupBoxPin, 0, 1);
            this.CustomTableLayoutPanelParameters.Controls.Add(this.groupBoxTip, 0, 2);
            this.CustomTableLayoutPanelParameters.Controls.Add(this.groupBoxBar, 0, 3);
            this.CustomTableLayoutPanelParameters.Controls.Add(this.groupBoxAlg, 0, 4);
            this.CustomTableLayoutPanelParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelParameters.Name = "CustomTableLayoutPanelParameters";
            this.CustomTableLayoutPanelParameters.RowCount = 6;
            this.CustomTableLayoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.CustomTableLayoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.CustomTableLayoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.CustomTableLayoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.CustomTableLayoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.CustomTableLayoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.CustomTableLayoutPanelParameters.TabIndex = 1;
            // 
            // pictureBoxSupportStructure
            // 
            this.pictureBoxSupportStructure.Anchor = System.Windows.Forms.AnchorStyles.Left;
            if(qualaRen.Globals.imBmpOperationSupportStructure!=null)
                this.pictureBoxSupportStructure.Image = ((System.Drawing.Image)(qualaRen.Globals.imBmpOperationSupportStructure));
            this.pictureBoxSupportStructure.Name = "pictureBoxSupportStructure";
            this.pictureBoxSupportStructure.TabIndex = 12;
            // 
            // groupBoxPin
            // 
            this.groupBoxPin.Controls.Add(this.CustomTableLayoutPanelPin);
            this.groupBoxPin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxPin.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.groupBoxPin.Name = "groupBoxPin";
            this.groupBoxPin.TabIndex = 0;
            this.groupBoxPin.TabStop = false;
            this.groupBoxPin.Tag = "...";
            this.groupBoxPin.Text = "Pin";
            this.CustomTableLayoutPanelParameters.SetColumnSpan(this.groupBoxPin, 2);
            // 
            // groupBoxTip
            // 
            this.groupBoxTip.Controls.Add(this.CustomTableLayoutPanelTip);
            this.groupBoxTip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxTip.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.groupBoxTip.Name = "groupBoxTip";
            this.groupBoxTip.TabIndex = 0;
            this.groupBoxTip.TabStop = false;
            this.groupBoxTip.Tag = "...";
            this.groupBoxTip.Text = "Tip";
            this.CustomTableLayoutPanelParameters.SetColumnSpan(this.groupBoxTip, 2);
            // 
            // groupBoxBar
            // 
            this.groupBoxBar.Controls.Add(this.CustomTableLayoutPanelBar);
            this.groupBoxBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxBar.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.groupBoxBar.Name = "groupBoxBar";
            this.groupBoxBar.TabIndex = 0;
            this.groupBoxBar.TabStop = false;
            this.groupBoxBar.Tag = "...";
            this.groupBoxBar.Text = "Bar";
            this.CustomTableLayoutPanelParameters.SetColumnSpan(this.groupBoxBar, 2);
            // 
            // groupBoxAlg
            // 
            this.groupBoxAlg.Controls.Add(this.CustomTableLayoutPanelAlg);
            this.groupBoxAlg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxAlg.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.groupBoxAlg.Name = "groupBoxAlg";
            this.groupBoxAlg.TabIndex = 0;
            this.groupBoxAlg.TabStop = false;
            this.groupBoxAlg.Tag = "...";
            this.groupBoxAlg.Text = "Algorithm";
            this.CustomTableLayoutPanelParameters.SetColumnSpan(this.groupBoxAlg, 2);
            // 
            // CustomTableLayoutPanelPin
            // 
            this.CustomTableLayoutPanelPin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelPin.ColumnCount = 2;
            this.CustomTableLayoutPanelPin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, global::valneVex.Globals.OperationPanelLabelColumnWidth));
            this.CustomTableLayoutPanelPin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelPin.Controls.Add(this.labelPinDiameter, 0, 0);
            this.CustomTableLayoutPanelPin.Controls.Add(this.CustomTableLayoutPanelPinDiameter, 1, 0);
            this.CustomTableLayoutPanelPin.Controls.Add(this.labelPinDistance, 0, 1);
            this.CustomTableLayoutPanelPin.Controls.Add(this.CustomTableLayoutPanelPinDistance, 1, 1);
            this.CustomTableLayoutPanelPin.Name = "CustomTableLayoutPanelPin";
            this.CustomTableLayoutPanelPin.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelPin.RowCount = 2;
            this.CustomTableLayoutPanelPin.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelPin.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            // 
            // CustomTableLayoutPanelTip
            // 
            this.CustomTableLayoutPanelTip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelTip.ColumnCount = 2;
            this.CustomTableLayoutPanelTip.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, global::valneVex.Globals.OperationPanelLabelColumnWidth));
            this.CustomTableLayoutPanelTip.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelTip.Controls.Add(this.labelConDiameter, 0, 0);
            this.CustomTableLayoutPanelTip.Controls.Add(this.CustomTableLayoutPanelConDiameter, 1, 0);
            this.CustomTableLayoutPanelTip.Controls.Add(this.labelConHighness, 0, 1);
            this.CustomTableLayoutPanelTip.Controls.Add(this.CustomTableLayoutPanelConHighness, 1, 1);
            this.CustomTableLayoutPanelTip.Controls.Add(this.labelConGoInside, 0, 2);
            this.CustomTableLayoutPanelTip.Controls.Add(this.CustomTableLayoutPanelConGoInside, 1, 2);
            this.CustomTableLayoutPanelTip.Name = "CustomTableLayoutPanelTip";
            this.CustomTableLayoutPanelTip.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelTip.RowCount = 3;
            this.CustomTableLayoutPanelTip.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelTip.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelTip.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            // 
            // CustomTableLayoutPanelBar
            // 
            this.CustomTableLayoutPanelBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelBar.ColumnCount = 2;
            this.CustomTableLayoutPanelBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, global::valneVex.Globals.OperationPanelLabelColumnWidth));
            this.CustomTableLayoutPanelBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelBar.Controls.Add(this.labelBarDiameter, 0, 0);
            this.CustomTableLayoutPanelBar.Controls.Add(this.CustomTableLayoutPanelBarDiameter, 1, 0);
            this.CustomTableLayoutPanelBar.Controls.Add(this.labelBarDistance, 0, 1);
            this.CustomTableLayoutPanelBar.Controls.Add(this.CustomTableLayoutPanelBarDistance, 1, 1);
            this.CustomTableLayoutPanelBar.Controls.Add(this.labelBarZOffset, 0, 2);
            this.CustomTableLayoutPanelBar.Controls.Add(this.CustomTableLayoutPanelBarZOffset, 1, 2);
            this.CustomTableLayoutPanelBar.Name = "CustomTableLayoutPanelBar";
            this.CustomTableLayoutPanelBar.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelBar.RowCount = 3;
            this.CustomTableLayoutPanelBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            // 
            // CustomTableLayoutPanelAlg
            // 
            this.CustomTableLayoutPanelAlg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelAlg.ColumnCount = 2;
            this.CustomTableLayoutPanelAlg.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, global::valneVex.Globals.OperationPanelLabelColumnWidth));
            this.CustomTableLayoutPanelAlg.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelAlg.Controls.Add(this.labelFltMaxAngle, 0, 0);
            this.CustomTableLayoutPanelAlg.Controls.Add(this.CustomTableLayoutPanelFltMaxAngle, 1, 0);
            this.CustomTableLayoutPanelAlg.Controls.Add(this.labelDxyGridRes, 0, 1);
            this.CustomTableLayoutPanelAlg.Controls.Add(this.CustomTableLayoutPanelDxyGridRes, 1, 1);
            this.CustomTableLayoutPanelAlg.Controls.Add(this.labelDhhGradient, 0, 2);
            this.CustomTableLayoutPanelAlg.Controls.Add(this.CustomTableLayoutPanelDhhGradient, 1, 2);
            this.CustomTableLayoutPanelAlg.Name = "CustomTableLayoutPanelAlg";
            this.CustomTableLayoutPanelAlg.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelAlg.RowCount = 3;
            this.CustomTableLayoutPanelAlg.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelAlg.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelAlg.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));




            // 
            // CustomTableLayoutPanelPinDiameter
            // 
            this.CustomTableLayoutPanelPinDiameter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelPinDiameter.ColumnCount = 2;
            this.CustomTableLayoutPanelPinDiameter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelPinDiameter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, global::valneVex.Globals.OperationPanelUnitColumnWidth));
            this.CustomTableLayoutPanelPinDiameter.Controls.Add(this.labelPinDiameterMM, 1, 0);
            this.CustomTableLayoutPanelPinDiameter.Name = "CustomTableLayoutPanelPinDiameter";
            this.CustomTableLayoutPanelPinDiameter.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelPinDiameter.RowCount = 1;
            this.CustomTableLayoutPanelPinDiameter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));


            // 
            // labelPinDiameter
            // 
            this.labelPinDiameter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPinDiameter.AutoSize = true;
            this.labelPinDiameter.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.labelPinDiameter.Name = "labelPinDiameter";
            this.labelPinDiameter.TabIndex = 0;
            this.labelPinDiameter.Tag = "...";
            this.labelPinDiameter.Text = "Pin diameter";
            // 
            // labelPinDiameterMM
            // 
            this.labelPinDiameterMM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPinDiameterMM.AutoSize = true;
            this.labelPinDiameterMM.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.labelPinDiameterMM.Name = "labelPinDiameterMM";
            this.labelPinDiameterMM.TabIndex = 1;
            this.labelPinDiameterMM.Tag = "Math_Millimeter_Short";
            this.labelPinDiameterMM.Text = "mm";
            this.labelPinDiameterMM.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanelPinDistance
            // 
            this.CustomTableLayoutPanelPinDistance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelPinDistance.ColumnCount = 2;
            this.CustomTableLayoutPanelPinDistance.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelPinDistance.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, global::valneVex.Globals.OperationPanelUnitColumnWidth));
            this.CustomTableLayoutPanelPinDistance.Controls.Add(this.labelPinDistanceMM, 1, 0);
            this.CustomTableLayoutPanelPinDistance.Name = "CustomTableLayoutPanelPinDistance";
            this.CustomTableLayoutPanelPinDistance.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelPinDistance.RowCount = 1;
            this.CustomTableLayoutPanelPinDistance.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // labelPinDistance
            // 
            this.labelPinDistance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPinDistance.AutoSize = true;
            this.labelPinDistance.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.labelPinDistance.Name = "labelPinDistance";
            this.labelPinDistance.TabIndex = 0;
            this.labelPinDistance.Tag = "...";
            this.labelPinDistance.Text = "Pin distance";
            // 
            // labelPinDistanceMM
            // 
            this.labelPinDistanceMM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPinDistanceMM.AutoSize = true;
            this.labelPinDistanceMM.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.labelPinDistanceMM.Name = "labelPinDistanceMM";
            this.labelPinDistanceMM.TabIndex = 1;
            this.labelPinDistanceMM.Tag = "Math_Millimeter_Short";
            this.labelPinDistanceMM.Text = "mm";
            this.labelPinDistanceMM.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanelConDiameter
            // 
            this.CustomTableLayoutPanelConDiameter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelConDiameter.ColumnCount = 2;
            this.CustomTableLayoutPanelConDiameter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelConDiameter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, global::valneVex.Globals.OperationPanelUnitColumnWidth));
            this.CustomTableLayoutPanelConDiameter.Controls.Add(this.labelConDiameterMM, 1, 0);
            this.CustomTableLayoutPanelConDiameter.Name = "CustomTableLayoutPanelConDiameter";
            this.CustomTableLayoutPanelConDiameter.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelConDiameter.RowCount = 1;
            this.CustomTableLayoutPanelConDiameter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // labelConDiameter
            // 
            this.labelConDiameter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelConDiameter.AutoSize = true;
            this.labelConDiameter.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.labelConDiameter.Name = "labelConDiameter";
            this.labelConDiameter.TabIndex = 0;
            this.labelConDiameter.Tag = "...";
            this.labelConDiameter.Text = "Tip diameter";
            // 
            // labelConDiameterMM
            // 
            this.labelConDiameterMM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelConDiameterMM.AutoSize = true;
            this.labelConDiameterMM.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.labelConDiameterMM.Name = "labelConDiameterMM";
            this.labelConDiameterMM.TabIndex = 1;
            this.labelConDiameterMM.Tag = "Math_Millimeter_Short";
            this.labelConDiameterMM.Text = "mm";
            this.labelConDiameterMM.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanelConHighness
            // 
            this.CustomTableLayoutPanelConHighness.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelConHighness.ColumnCount = 2;
            this.CustomTableLayoutPanelConHighness.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelConHighness.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, global::valneVex.Globals.OperationPanelUnitColumnWidth));
            this.CustomTableLayoutPanelConHighness.Controls.Add(this.labelConHighnessMM, 1, 0);
            this.CustomTableLayoutPanelConHighness.Name = "CustomTableLayoutPanelConHighness";
            this.CustomTableLayoutPanelConHighness.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelConHighness.RowCount = 1;
            this.CustomTableLayoutPanelConHighness.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // labelConHighness
            // 
            this.labelConHighness.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelConHighness.AutoSize = true;
            this.labelConHighness.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.labelConHighness.Name = "labelConHighness";
            this.labelConHighness.TabIndex = 0;
            this.labelConHighness.Tag = "...";
            this.labelConHighness.Text = "Tip highness";
            // 
            // labelConHighnessMM
            // 
            this.labelConHighnessMM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelConHighnessMM.AutoSize = true;
            this.labelConHighnessMM.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.labelConHighnessMM.Name = "labelConHighnessMM";
            this.labelConHighnessMM.TabIndex = 1;
            this.labelConHighnessMM.Tag = "Math_Millimeter_Short";
            this.labelConHighnessMM.Text = "mm";
            this.labelConHighnessMM.TextAlign = System.Drawing.ContentAlignment.MiddleRight;


            // 
            // CustomTableLayoutPanelConGoInside
            // 
            this.CustomTableLayoutPanelConGoInside.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelConGoInside.ColumnCount = 2;
            this.CustomTableLayoutPanelConGoInside.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelConGoInside.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, global::valneVex.Globals.OperationPanelUnitColumnWidth));
            this.CustomTableLayoutPanelConGoInside.Controls.Add(this.labelConGoInsideMM, 1, 0);
            this.CustomTableLayoutPanelConGoInside.Name = "CustomTableLayoutPanelConGoInside";
            this.CustomTableLayoutPanelConGoInside.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelConGoInside.RowCount = 1;
            this.CustomTableLayoutPanelConGoInside.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // labelConGoInside
            // 
            this.labelConGoInside.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelConGoInside.AutoSize = true;
            this.labelConGoInside.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.labelConGoInside.Name = "labelConGoInside";
            this.labelConGoInside.TabIndex = 0;
            this.labelConGoInside.Tag = "...";
            this.labelConGoInside.Text = "Tip go inside";
            // 
            // labelConGoInsideMM
            // 
            this.labelConGoInsideMM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelConGoInsideMM.AutoSize = true;
            this.labelConGoInsideMM.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.labelConGoInsideMM.Name = "labelConGoInsideMM";
            this.labelConGoInsideMM.TabIndex = 1;
            this.labelConGoInsideMM.Tag = "Math_Millimeter_Short";
            this.labelConGoInsideMM.Text = "mm";
            this.labelConGoInsideMM.TextAlign = System.Drawing.ContentAlignment.MiddleRight;


            // 
            // CustomTableLayoutPanelBarDiameter
            // 
            this.CustomTableLayoutPanelBarDiameter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelBarDiameter.ColumnCount = 2;
            this.CustomTableLayoutPanelBarDiameter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelBarDiameter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, global::valneVex.Globals.OperationPanelUnitColumnWidth));
            this.CustomTableLayoutPanelBarDiameter.Controls.Add(this.labelBarDiameterMM, 1, 0);
            this.CustomTableLayoutPanelBarDiameter.Name = "CustomTableLayoutPanelBarDiameter";
            this.CustomTableLayoutPanelBarDiameter.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelBarDiameter.RowCount = 1;
            this.CustomTableLayoutPanelBarDiameter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // labelBarDiameter
            // 
            this.labelBarDiameter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBarDiameter.AutoSize = true;
            this.labelBarDiameter.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.labelBarDiameter.Name = "labelBarDiameter";
            this.labelBarDiameter.TabIndex = 0;
            this.labelBarDiameter.Tag = "...";
            this.labelBarDiameter.Text = "Bar diameter";
            // 
            // labelBarDiameterMM
            // 
            this.labelBarDiameterMM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBarDiameterMM.AutoSize = true;
            this.labelBarDiameterMM.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.labelBarDiameterMM.Name = "labelBarDiameterMM";
            this.labelBarDiameterMM.TabIndex = 1;
            this.labelBarDiameterMM.Tag = "Math_Millimeter_Short";
            this.labelBarDiameterMM.Text = "mm";
            this.labelBarDiameterMM.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanelBarDistance
            // 
            this.CustomTableLayoutPanelBarDistance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelBarDistance.ColumnCount = 2;
            this.CustomTableLayoutPanelBarDistance.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelBarDistance.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, global::valneVex.Globals.OperationPanelUnitColumnWidth));
            this.CustomTableLayoutPanelBarDistance.Controls.Add(this.labelBarDistanceMM, 1, 0);
            this.CustomTableLayoutPanelBarDistance.Name = "CustomTableLayoutPanelBarDistance";
            this.CustomTableLayoutPanelBarDistance.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelBarDistance.RowCount = 1;
            this.CustomTableLayoutPanelBarDistance.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // labelBarDistance
            // 
            this.labelBarDistance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBarDistance.AutoSize = true;
            this.labelBarDistance.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.labelBarDistance.Name = "labelBarDistance";
            this.labelBarDistance.TabIndex = 0;
            this.labelBarDistance.Tag = "...";
            this.labelBarDistance.Text = "Bar distance";
            // 
            // labelBarDistanceMM
            // 
            this.labelBarDistanceMM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBarDistanceMM.AutoSize = true;
            this.labelBarDistanceMM.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.labelBarDistanceMM.Name = "labelBarDistanceMM";
            this.labelBarDistanceMM.TabIndex = 1;
            this.labelBarDistanceMM.Tag = "Math_Millimeter_Short";
            this.labelBarDistanceMM.Text = "mm";
            this.labelBarDistanceMM.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomTableLayoutPanelBarZOffset
            // 
            this.CustomTableLayoutPanelBarZOffset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelBarZOffset.ColumnCount = 2;
            this.CustomTableLayoutPanelBarZOffset.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelBarZOffset.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, global::valneVex.Globals.OperationPanelUnitColumnWidth));
            this.CustomTableLayoutPanelBarZOffset.Controls.Add(this.labelBarZOffsetMM, 1, 0);
            this.CustomTableLayoutPanelBarZOffset.Name = "CustomTableLayoutPanelBarZOffset";
            this.CustomTableLayoutPanelBarZOffset.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelBarZOffset.RowCount = 1;
            this.CustomTableLayoutPanelBarZOffset.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // labelBarZOffset
            // 
            this.labelBarZOffset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBarZOffset.AutoSize = true;
            this.labelBarZOffset.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.labelBarZOffset.Name = "labelBarZOffset";
            this.labelBarZOffset.TabIndex = 0;
            this.labelBarZOffset.Tag = "...";
            this.labelBarZOffset.Text = "Bar z-offset";
            // 
            // labelBarZOffsetMM
            // 
            this.labelBarZOffsetMM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBarZOffsetMM.AutoSize = true;
            this.labelBarZOffsetMM.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.labelBarZOffsetMM.Name = "labelBarZOffsetMM";
            this.labelBarZOffsetMM.TabIndex = 1;
            this.labelBarZOffsetMM.Tag = "Math_Millimeter_Short";
            this.labelBarZOffsetMM.Text = "mm";
            this.labelBarZOffsetMM.TextAlign = System.Drawing.ContentAlignment.MiddleRight;


            // 
            // CustomTableLayoutPanelFltMaxAngle
            // 
            this.CustomTableLayoutPanelFltMaxAngle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelFltMaxAngle.ColumnCount = 2;
            this.CustomTableLayoutPanelFltMaxAngle.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelFltMaxAngle.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, global::valneVex.Globals.OperationPanelUnitColumnWidth));
            this.CustomTableLayoutPanelFltMaxAngle.Controls.Add(this.labelFltMaxAngleMM, 1, 0);
            this.CustomTableLayoutPanelFltMaxAngle.Name = "CustomTableLayoutPanelFltMaxAngle";
            this.CustomTableLayoutPanelFltMaxAngle.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelFltMaxAngle.RowCount = 1;
            this.CustomTableLayoutPanelFltMaxAngle.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // labelFltMaxAngle
            // 
            this.labelFltMaxAngle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelFltMaxAngle.AutoSize = true;
            this.labelFltMaxAngle.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.labelFltMaxAngle.Name = "labelFltMaxAngle";
            this.labelFltMaxAngle.TabIndex = 0;
            this.labelFltMaxAngle.Tag = "...";
            this.labelFltMaxAngle.Text = "Maximum angle on tangent plane";
            // 
            // labelFltMaxAngleMM
            // 
            this.labelFltMaxAngleMM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelFltMaxAngleMM.AutoSize = true;
            this.labelFltMaxAngleMM.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.labelFltMaxAngleMM.Name = "labelFltMaxAngleMM";
            this.labelFltMaxAngleMM.TabIndex = 1;
            this.labelFltMaxAngleMM.Tag = "Math_Degrees_Short";
            this.labelFltMaxAngleMM.Text = "deg";
            this.labelFltMaxAngleMM.TextAlign = System.Drawing.ContentAlignment.MiddleRight;


            // 
            // CustomTableLayoutPanelDxyGridRes
            // 
            this.CustomTableLayoutPanelDxyGridRes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelDxyGridRes.ColumnCount = 2;
            this.CustomTableLayoutPanelDxyGridRes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelDxyGridRes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, global::valneVex.Globals.OperationPanelUnitColumnWidth));
            this.CustomTableLayoutPanelDxyGridRes.Controls.Add(this.labelDxyGridResMM, 1, 0);
            this.CustomTableLayoutPanelDxyGridRes.Name = "CustomTableLayoutPanelDxyGridRes";
            this.CustomTableLayoutPanelDxyGridRes.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelDxyGridRes.RowCount = 1;
            this.CustomTableLayoutPanelDxyGridRes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // labelDxyGridRes
            // 
            this.labelDxyGridRes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDxyGridRes.AutoSize = true;
            this.labelDxyGridRes.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.labelDxyGridRes.Name = "labelDxyGridRes";
            this.labelDxyGridRes.TabIndex = 0;
            this.labelDxyGridRes.Tag = "...";
            this.labelDxyGridRes.Text = "Grid resolution";
            // 
            // labelDxyGridResMM
            // 
            this.labelDxyGridResMM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDxyGridResMM.AutoSize = true;
            this.labelDxyGridResMM.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.labelDxyGridResMM.Name = "labelDxyGridResMM";
            this.labelDxyGridResMM.TabIndex = 1;
            this.labelDxyGridResMM.Tag = "Math_Millimeter_Short";
            this.labelDxyGridResMM.Text = "mm";
            this.labelDxyGridResMM.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // 
            // CustomTableLayoutPanelDhhGradient
            // 
            this.CustomTableLayoutPanelDhhGradient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelDhhGradient.ColumnCount = 2;
            this.CustomTableLayoutPanelDhhGradient.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelDhhGradient.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, global::valneVex.Globals.OperationPanelUnitColumnWidth));
            this.CustomTableLayoutPanelDhhGradient.Controls.Add(this.labelDhhGradientMM, 1, 0);
            this.CustomTableLayoutPanelDhhGradient.Name = "CustomTableLayoutPanelDhhGradient";
            this.CustomTableLayoutPanelDhhGradient.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelDhhGradient.RowCount = 1;
            this.CustomTableLayoutPanelDhhGradient.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // labelDhhGradient
            // 
            this.labelDhhGradient.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDhhGradient.AutoSize = true;
            this.labelDhhGradient.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.labelDhhGradient.Name = "labelDhhGradient";
            this.labelDhhGradient.TabIndex = 0;
            this.labelDhhGradient.Tag = "...";
            this.labelDhhGradient.Text = "Gradient step width";
            // 
            // labelDhhGradientMM
            // 
            this.labelDhhGradientMM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDhhGradientMM.AutoSize = true;
            this.labelDhhGradientMM.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.labelDhhGradientMM.Name = "labelDhhGradientMM";
            this.labelDhhGradientMM.TabIndex = 1;
            this.labelDhhGradientMM.Tag = "Math_Millimeter_Short";
            this.labelDhhGradientMM.Text = "mm";
            this.labelDhhGradientMM.TextAlign = System.Drawing.ContentAlignment.MiddleRight;



            // 
            // OperationSupportStructurePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "OperationSupportStructurePanel";
            this.windowText = "Set support structures";

            
            this.panelDerivedEditable.ResumeLayout(false);
            this.groupBoxPin.ResumeLayout(false);
            this.groupBoxTip.ResumeLayout(false);
            this.groupBoxBar.ResumeLayout(false);
            this.groupBoxAlg.ResumeLayout(false);
            this.CustomTableLayoutPanelPin.ResumeLayout(false);
            this.CustomTableLayoutPanelTip.ResumeLayout(false);
            this.CustomTableLayoutPanelBar.ResumeLayout(false);
            this.CustomTableLayoutPanelAlg.ResumeLayout(false);
            this.CustomTableLayoutPanelPinDiameter.ResumeLayout(false);
            this.CustomTableLayoutPanelPinDistance.ResumeLayout(false);
            this.CustomTableLayoutPanelConDiameter.ResumeLayout(false);
            this.CustomTableLayoutPanelConHighness.ResumeLayout(false);
            this.CustomTableLayoutPanelConGoInside.ResumeLayout(false);
            this.CustomTableLayoutPanelBarDiameter.ResumeLayout(false);
            this.CustomTableLayoutPanelBarDistance.ResumeLayout(false);
            this.CustomTableLayoutPanelBarZOffset.ResumeLayout(false);
            this.CustomTableLayoutPanelFltMaxAngle.ResumeLayout(false);
            this.CustomTableLayoutPanelDxyGridRes.ResumeLayout(false);
            this.CustomTableLayoutPanelDhhGradient.ResumeLayout(false);
            this.CustomTableLayoutPanelParameters.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region member data

        #region member data

        /// <summary>
        /// Outer table inside panelDerivedEditable. Its rows 1 to 4 are resized by BasisHeight, and
        /// it is also passed to ControlUtil.InitializeOperationImage together with the picture box.
        /// </summary>
        private CustomTableLayoutPanel CustomTableLayoutPanelParameters;

        #endregion

        #region member data

        private PictureBox pictureBoxSupportStructure;

        #endregion

        #region mem

        /// <summary>
        /// The four group boxes whose measured heights BasisHeight writes into the outer table's
        /// rows.
        /// </summary>
        private GroupBox groupBoxPin;
        private GroupBox groupBoxTip;
        private GroupBox groupBoxBar;
        private GroupBox groupBoxAlg;
        private CustomTableLayoutPanel CustomTableLayoutPanelPin;
        private CustomTableLayoutPanel CustomTableLayoutPanelTip;
        private CustomTableLayoutPanel CustomTableLayoutPanelBar;
        private CustomTableLayoutPanel CustomTableLayoutPanelAlg;

        #endregion

        #region pin

        private Label labelPinDiameter;
        /// <summary>
        /// Value cell for pin diameter; the spinner goes in column 0 and the unit label in column
        /// 1.
        /// </summary>
        private CustomTableLayoutPanel CustomTableLayoutPanelPinDiameter;
        private Label labelPinDiameterMM;
        /// <summary>
        /// Unlike the labels and tables, each mCustomUpDown* spinner is created in
        /// InitializeNumericUpDown rather than in InitializeComponent. It is read back in
        /// UpdateSetSupportStructureParameters and unsubscribed in Dispose.
        /// </summary>
        private CustomNumericUpDownControl mCustomUpDownPinDiameter;

        private Label labelPinDistance;
        private CustomTableLayoutPanel CustomTableLayoutPanelPinDistance;
        private Label labelPinDistanceMM;
        private CustomNumericUpDownControl mCustomUpDownPinDistance;

        #endregion

        #region tip

        /// <summary>
        /// The Con* fields back the controls labelled "Tip", which are grouped under groupBoxTip.
        /// </summary>
        private Label labelConDiameter;
        private CustomTableLayoutPanel CustomTableLayoutPanelConDiameter;
        private Label labelConDiameterMM;
        private CustomNumericUpDownControl mCustomUpDownConDiameter;

        private Label labelConHighness;
        private CustomTableLayoutPanel CustomTableLayoutPanelConHighness;
        private Label labelConHighnessMM;
        private CustomNumericUpDownControl mCustomUpDownConHighness;

        private Label labelConGoInside;
        private CustomTableLayoutPanel CustomTableLayoutPanelConGoInside;
        private Label labelConGoInsideMM;
        private CustomNumericUpDownControl mCustomUpDownConGoInside;

        #endregion

        #region bar

        private Label labelBarDiameter;
        private CustomTableLayoutPanel CustomTableLayoutPanelBarDiameter;
        private Label labelBarDiameterMM;
        private CustomNumericUpDownControl mCustomUpDownBarDiameter;

        private Label labelBarDistance;
        private CustomTableLayoutPanel CustomTableLayoutPanelBarDistance;
        private Label labelBarDistanceMM;
        private CustomNumericUpDownControl mCustomUpDownBarDistance;

        private Label labelBarZOffset;
        private CustomTableLayoutPanel CustomTableLayoutPanelBarZOffset;
        private Label labelBarZOffsetMM;
        private CustomNumericUpDownControl mCustomUpDownBarZOffset;

        #endregion

        #region alg

        private Label labelFltMaxAngle;
        private CustomTableLayoutPanel CustomTableLayoutPanelFltMaxAngle;
        /// <summary>
        /// Despite the MM suffix in its name, this label shows the degree unit of the angle
        /// spinner.
        /// </summary>
        private Label labelFltMaxAngleMM;
        /// <summary>
        /// Angle spinner with a range of 0 to 360; it is the only spinner whose unit is not
        /// millimetres.
        /// </summary>
        private CustomNumericUpDownControl mCustomUpDownFltMaxAngle;

        private Label labelDxyGridRes;
        private CustomTableLayoutPanel CustomTableLayoutPanelDxyGridRes;
        private Label labelDxyGridResMM;
        /// <summary>
        /// Grid-resolution spinner, accepting three decimals with a 0.001 minimum.
        /// </summary>
        private CustomNumericUpDownControl mCustomUpDownDxyGridRes;

        private Label labelDhhGradient;
        private CustomTableLayoutPanel CustomTableLayoutPanelDhhGradient;
        private Label labelDhhGradientMM;
        /// <summary>
        /// Gradient step spinner, configured with the same range and precision as the
        /// grid-resolution spinner.
        /// </summary>
        private CustomNumericUpDownControl mCustomUpDownDhhGradient;

        #endregion

        private System.ComponentModel.IContainer components = null;

        #endregion
    }
}
