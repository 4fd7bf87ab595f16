#region Using Directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.Components;
using valneVex.Graphics;
using landaRex;

using qualaRen.Commands;
using Sylenix.Dental;
#endregion

namespace qualaRen
{
    /// <summary>
    /// Operation panel to set connectors on the selected part: connectors by click, traverses,
    /// suggested connectors and the sinter frame. The chosen mode runs its command with the values
    /// of the panel (taken from a connector profile or typed in); changing a value restarts it.
    /// </summary>
    public class OperationConnectorPanel : valneVex.OperationBasePanel
    {
        private enum ConnectorMode
        {
            Manual,
            Traverse,
            Suggest,
            Frame
        }

        #region Members

        private NestedPart mPart;
        private ConnectorProfile[] mProfiles;
        private ConnectorMode mMode = ConnectorMode.Manual;
        private Command mCommand;
        private bool mUpdatingValues;
        private bool mHasBeenDisposed;

        private CustomTableLayoutPanel CustomTableLayoutPanelContents;
        private CustomTableLayoutPanel CustomTableLayoutPanelValues;
        private PictureBox pictureBoxConnector;
        private RadioButtonToolbar radioButtonToolbarMode;
        private RadioButton buttonManual;
        private RadioButton buttonTraverse;
        private RadioButton buttonSuggest;
        private RadioButton buttonFrame;
        private ComboBox comboBoxProfile;
        private CustomNumericUpDownControl mCustomUpDownDiameter;
        private CustomNumericUpDownControl mCustomUpDownAngle;
        private CustomNumericUpDownControl mCustomUpDownDistToPrep;
        private CustomNumericUpDownControl mCustomUpDownMillCut;
        private CustomNumericUpDownControl mCustomUpDownCutDist;
        private ToolTip mToolTip;

        #endregion Members

        public OperationConnectorPanel()
        {
            this.Font = SystemFonts.MessageBoxFont;

            InitializeComponent();
            valneVex.Globals.SetLabelFont(this);

            Height = this.BasisHeight;
            Width = (int)Math.Round((double)valneVex.Globals.OperationPanelMinWidth);
            SetLockedSize();

            disableSelect = true;
        }

        #region Properties

        public double ConnectorDiameter { get { return (double)mCustomUpDownDiameter.Value; } }
        public double ConnectorAngle { get { return (double)mCustomUpDownAngle.Value; } }
        public double ConnectorDistToPrep { get { return (double)mCustomUpDownDistToPrep.Value; } }
        public double ConnectorMillingCut { get { return (double)mCustomUpDownMillCut.Value; } }
        public double ConnectorCutDist { get { return (double)mCustomUpDownCutDist.Value; } }

        protected override int BasisHeight
        {
            get
            {
                return base.BasisHeight + (int)Math.Round((double)ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelContents));
            }
        }

        #endregion Properties

        public override bool InitializePartControl(DockPanel dockPanel, ModelView3D modelView, ObjectSelection selection, bool saveRestoreView)
        {
            if (!base.InitializePartControl(dockPanel, modelView, selection, saveRestoreView))
                return false;
            if (modelView.Handler.Scene == null || selection == null)
                return false;

            mModelView = modelView;
            mModelScene = mModelView.Handler.Scene;
            mSelection = selection;

            object[] objects = selection.GetObjects();
            mPart = (objects != null && objects.Length > 0) ? objects[0] as NestedPart : null;
            if (mPart == null)
                return false;

            FillProfiles();
            StartModeCommand();
            return true;
        }

        public override List<object> GetFocusedObjectsInOperation()
        {
            return new List<object>() { mPart };
        }

        /// <summary>
        /// Lists the connector profiles of the blank's material (all profiles without a blank),
        /// except those for screw channels; the default profile is selected.
        /// </summary>
        private void FillProfiles()
        {
            comboBoxProfile.Items.Clear();
            List<ConnectorProfile> profiles = new List<ConnectorProfile>();
            try
            {
                ConnectorProfileSet set = new ConnectorProfileSet();
                Material mat = null;
                if (valneVex.Globals.GetCommandContext() != null && valneVex.Globals.GetCommandContext().Model != null &&
                    valneVex.Globals.GetCommandContext().Model.GetBlank() != null)
                {
                    mat = valneVex.Globals.GetCommandContext().Model.GetBlank().Mat;
                }
                ConnectorProfile[] all = (mat != null) ? set.GetAll(mat) : set.GetAll();
                ConnectorProfile def = set.GetDefaultConnectorProfile();
                int defIndex = -1;
                if (all != null)
                {
                    foreach (ConnectorProfile cp in all)
                    {
                        if (cp == null || cp.UseForScrewchannel)
                            continue;
                        if (def != null && cp.Name == def.Name)
                            defIndex = profiles.Count;
                        profiles.Add(cp);
                        comboBoxProfile.Items.Add(cp.Name);
                    }
                }
                mProfiles = profiles.ToArray();
                if (comboBoxProfile.Items.Count > 0)
                    comboBoxProfile.SelectedIndex = (defIndex >= 0) ? defIndex : 0;
            }
            catch (Exception)
            {
                // Without profiles the panel keeps its default values.
                mProfiles = profiles.ToArray();
            }
        }

        private void comboBoxProfile_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = comboBoxProfile.SelectedIndex;
            if (mProfiles == null || index < 0 || index >= mProfiles.Length)
                return;

            ConnectorProfile cp = mProfiles[index];
            mUpdatingValues = true;
            try
            {
                SetValue(mCustomUpDownDiameter, cp.Size);
                SetValue(mCustomUpDownAngle, cp.Angle);
                SetValue(mCustomUpDownDistToPrep, cp.DistToPrep);
                SetValue(mCustomUpDownMillCut, cp.CutDepthPercentage);
                SetValue(mCustomUpDownCutDist, cp.CutSafetyDistToPart);
            }
            finally
            {
                mUpdatingValues = false;
            }
            StartModeCommand();
        }

        private static void SetValue(CustomNumericUpDownControl upDown, double value)
        {
            upDown.Value = Math.Min(upDown.Maximum, Math.Max(upDown.Minimum, (decimal)value));
        }

        private void value_Changed()
        {
            if (!mUpdatingValues)
                StartModeCommand();
        }

        private void buttonMode_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton button = sender as RadioButton;
            if (button == null || !button.Checked)
                return;

            if (button == buttonTraverse)
                mMode = ConnectorMode.Traverse;
            else if (button == buttonSuggest)
                mMode = ConnectorMode.Suggest;
            else if (button == buttonFrame)
                mMode = ConnectorMode.Frame;
            else
                mMode = ConnectorMode.Manual;

            StartModeCommand();
        }

        /// <summary>
        /// Ends the running commands and starts the command of the current mode with the values of
        /// the panel. Does nothing before the part is known or while the panel closes.
        /// </summary>
        private void StartModeCommand()
        {
            if (mPart == null || IsCloseDown || CommandHandler.GetInstance() == null)
                return;

            uint groupSize = 3;
            bool honourPontics = true;
            int index = comboBoxProfile.SelectedIndex;
            if (mProfiles != null && index >= 0 && index < mProfiles.Length)
            {
                groupSize = mProfiles[index].GroupSize;
                honourPontics = mProfiles[index].HonourPontics;
            }

            Bitmap image;
            switch (mMode)
            {
                case ConnectorMode.Traverse:
                    mCommand = new SetTraverse(false, ConnectorDiameter, ConnectorAngle, ConnectorDistToPrep, ConnectorMillingCut, ConnectorCutDist);
                    image = Globals.imBmpOperationConnectors_trav;
                    break;
                case ConnectorMode.Suggest:
                    mCommand = new SuggestConnectors(false, ConnectorDiameter, ConnectorAngle, ConnectorDistToPrep, groupSize, honourPontics, (int)Math.Round(ConnectorMillingCut), ConnectorCutDist);
                    image = Globals.imBmpOperationConnectors_auto;
                    break;
                case ConnectorMode.Frame:
                    mCommand = new SetSinterFrame();
                    image = Globals.imBmpOperationSinterFrame;
                    break;
                default:
                    mCommand = new SetConnector(false, ConnectorDiameter, ConnectorAngle, ConnectorDistToPrep, ConnectorMillingCut, ConnectorCutDist);
                    image = Globals.imBmpOperationConnectors_manu;
                    break;
            }
            if (image != null)
                pictureBoxConnector.Image = image;

            CommandHandler.GetInstance().EndAllCommands();
            CommandHandler.GetInstance().CommandExe(mCommand);
        }

        public override void CloseDown()
        {
            if (mCommand != null && CommandHandler.GetInstance() != null)
            {
                CommandHandler.GetInstance().CommandEnded(mCommand);
                mCommand = null;
            }
            base.CloseDown();
        }

        protected override void Dispose(bool disposing)
        {
            if (mHasBeenDisposed)
                return;

            if (disposing)
            {
                if (mToolTip != null)
                {
                    mToolTip.RemoveAll();
                    mToolTip.Dispose();
                    mToolTip = null;
                }
                comboBoxProfile.SelectedIndexChanged -= new EventHandler(comboBoxProfile_SelectedIndexChanged);
                foreach (RadioButton button in new RadioButton[] { buttonManual, buttonTraverse, buttonSuggest, buttonFrame })
                    button.CheckedChanged -= new EventHandler(buttonMode_CheckedChanged);
                foreach (CustomNumericUpDownControl upDown in new CustomNumericUpDownControl[] { mCustomUpDownDiameter, mCustomUpDownAngle, mCustomUpDownDistToPrep, mCustomUpDownMillCut, mCustomUpDownCutDist })
                    upDown.ValueChangedEvent -= new CustomNumericUpDownControl.ValueChanged(value_Changed);
            }
            mHasBeenDisposed = true;
            base.Dispose(disposing);
        }

        #region Layout

        private RadioButton CreateModeButton(string name, Bitmap image, string toolTipId, string toolTip)
        {
            RadioButton button = new RadioButton();
            button.Name = name;
            button.Appearance = Appearance.Button;
            button.UseVisualStyleBackColor = true;
            button.Margin = new Padding(0);
            if (image != null)
                ControlUtil.InsertButtonImage(button, image);
            else
                button.Text = MultiLanguageUtil.TranslateStringID(toolTipId, toolTip);
            mToolTip.SetToolTip(button, MultiLanguageUtil.TranslateStringID(toolTipId, toolTip));
            button.CheckedChanged += new EventHandler(buttonMode_CheckedChanged);
            radioButtonToolbarMode.AddRadioButton(button);
            return button;
        }

        private void InitializeComponent()
        {
            mToolTip = ControlUtil.CreateCommonToolTip();

            this.panelDerivedEditable.SuspendLayout();
            this.SuspendLayout();

            CustomTableLayoutPanelContents = new CustomTableLayoutPanel();
            CustomTableLayoutPanelContents.ColumnCount = 1;
            CustomTableLayoutPanelContents.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            CustomTableLayoutPanelContents.RowCount = 3;
            CustomTableLayoutPanelContents.Dock = DockStyle.Fill;
            CustomTableLayoutPanelContents.Name = "CustomTableLayoutPanelContents";

            pictureBoxConnector = new PictureBox();
            pictureBoxConnector.Dock = DockStyle.Fill;
            pictureBoxConnector.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBoxConnector.Image = Globals.imBmpOperationConnectors_manu;
            int imageHeight = (pictureBoxConnector.Image != null) ? pictureBoxConnector.Image.Height + 6 : 6;
            CustomTableLayoutPanelContents.RowStyles.Add(new RowStyle(SizeType.Absolute, imageHeight));
            CustomTableLayoutPanelContents.Controls.Add(pictureBoxConnector, 0, 0);

            radioButtonToolbarMode = new RadioButtonToolbar(Orientation.Horizontal);
            radioButtonToolbarMode.Name = "radioButtonToolbarMode";
            radioButtonToolbarMode.Margin = new Padding(3);
            buttonManual = CreateModeButton("buttonManual", Globals.imBmpOperationConnectors_manu, "Form_Operation_SetConnectors_Connector_Set", "Set connectors");
            buttonTraverse = CreateModeButton("buttonTraverse", Globals.imBmpOperationConnectors_trav, "Form_Operation_SetConnectors_Traverse_Set", "Set traverses");
            buttonSuggest = CreateModeButton("buttonSuggest", Globals.imBmpOperationConnectors_auto, "Form_Operation_SuggestConnectors", "Suggest connectors");
            buttonFrame = CreateModeButton("buttonFrame", Globals.imBmpOperationSinterFrame, "Form_Operation_SetSinterFrame", "Set sinter frame");
            radioButtonToolbarMode.CloseControl();
            CustomTableLayoutPanelContents.RowStyles.Add(new RowStyle(SizeType.Absolute, radioButtonToolbarMode.PanelSize.Height + 6));
            CustomTableLayoutPanelContents.Controls.Add(radioButtonToolbarMode, 0, 1);

            CustomTableLayoutPanelValues = OperationParameterRows.CreateTable(6);
            CustomTableLayoutPanelValues.Name = "CustomTableLayoutPanelValues";
            comboBoxProfile = OperationParameterRows.AddComboRow(CustomTableLayoutPanelValues, 0, "General_Profile", "Profile");
            comboBoxProfile.SelectedIndexChanged += new EventHandler(comboBoxProfile_SelectedIndexChanged);
            mCustomUpDownDiameter = OperationParameterRows.AddNumericRow(CustomTableLayoutPanelValues, 1, "Math_Diameter", "Diameter", "Math_Millimeter_Short", "mm", 0.1m, 10m, 0.1m, Globals.NrDecimalDigits(), 1.5m);
            mCustomUpDownAngle = OperationParameterRows.AddNumericRow(CustomTableLayoutPanelValues, 2, "Math_Angle", "Angle", "Math_Degrees_Short", "deg", 0m, 30m, 1m, 1, 2m);
            mCustomUpDownDistToPrep = OperationParameterRows.AddNumericRow(CustomTableLayoutPanelValues, 3, "Form_Operation_Connector_DistToPrep", "Distance to margin", "Math_Millimeter_Short", "mm", 0m, 10m, 0.1m, Globals.NrDecimalDigits(), 1m);
            mCustomUpDownMillCut = OperationParameterRows.AddNumericRow(CustomTableLayoutPanelValues, 4, "Form_Operation_Connector_MillingCut", "Milling cut", "Math_Percent_Short", "%", 0m, 100m, 1m, 0, 0m);
            mCustomUpDownCutDist = OperationParameterRows.AddNumericRow(CustomTableLayoutPanelValues, 5, "Form_Operation_Connector_CutSafetyDist", "Cut safety distance", "Math_Millimeter_Short", "mm", 0m, 10m, 0.1m, Globals.NrDecimalDigits(), 0m);
            foreach (CustomNumericUpDownControl upDown in new CustomNumericUpDownControl[] { mCustomUpDownDiameter, mCustomUpDownAngle, mCustomUpDownDistToPrep, mCustomUpDownMillCut, mCustomUpDownCutDist })
                upDown.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(value_Changed);
            CustomTableLayoutPanelContents.RowStyles.Add(new RowStyle(SizeType.Absolute, 6 * OperationParameterRows.RowHeight + 6));
            CustomTableLayoutPanelContents.Controls.Add(CustomTableLayoutPanelValues, 0, 2);

            // The mode buttons are checked last, so no command starts before InitializePartControl.
            buttonManual.Checked = true;

            this.panelDerivedEditable.Controls.Add(CustomTableLayoutPanelContents);
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "OperationConnectorPanel";
            this.Tag = "Form_Operation_SetConnectors";
            this.Text = MultiLanguageUtil.TranslateStringID("Form_Operation_SetConnectors", "Set connectors");
            this.panelDerivedEditable.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Layout
    }
}
