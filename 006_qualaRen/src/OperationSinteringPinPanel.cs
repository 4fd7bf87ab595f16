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
    /// Operation panel to set sintering pins on the selected part. The pin values come from a
    /// sinter pin profile or are typed in; SetSinterPin runs with them while the panel is open and
    /// is restarted when a value changes.
    /// </summary>
    public class OperationSinteringPinPanel : valneVex.OperationBasePanel
    {
        #region Members

        private NestedPart mPart;
        private SinterPinProfile[] mProfiles;
        private SetSinterPin mCommand;
        private bool mUpdatingValues;
        private bool mHasBeenDisposed;

        private CustomTableLayoutPanel CustomTableLayoutPanelContents;
        private CustomTableLayoutPanel CustomTableLayoutPanelValues;
        private PictureBox pictureBoxSinterPin;
        private ComboBox comboBoxProfile;
        private CustomNumericUpDownControl mCustomUpDownDiameter;
        private CustomNumericUpDownControl mCustomUpDownAngle;
        private CustomNumericUpDownControl mCustomUpDownOffset;
        private CheckBox checkBoxMaxLength;

        #endregion Members

        public OperationSinteringPinPanel()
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

        public double SinterPinDiameter { get { return (double)mCustomUpDownDiameter.Value; } }
        public double SinterPinAngle { get { return (double)mCustomUpDownAngle.Value; } }
        public double SinterPinOffset { get { return (double)mCustomUpDownOffset.Value; } }
        public bool SinterPinMaxLength { get { return checkBoxMaxLength.Checked; } }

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
            StartCommand();
            return true;
        }

        public override List<object> GetFocusedObjectsInOperation()
        {
            return new List<object>() { mPart };
        }

        /// <summary>
        /// Lists the sinter pin profiles; the default profile is selected.
        /// </summary>
        private void FillProfiles()
        {
            comboBoxProfile.Items.Clear();
            List<SinterPinProfile> profiles = new List<SinterPinProfile>();
            try
            {
                SinterPinProfileSet set = new SinterPinProfileSet();
                SinterPinProfile[] all = set.GetAll();
                SinterPinProfile def = set.GetDefaultSinterPinProfile();
                int defIndex = -1;
                if (all != null)
                {
                    foreach (SinterPinProfile profile in all)
                    {
                        if (profile == null)
                            continue;
                        if (def != null && profile.Name == def.Name)
                            defIndex = profiles.Count;
                        profiles.Add(profile);
                        comboBoxProfile.Items.Add(profile.Name);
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

            mUpdatingValues = true;
            try
            {
                mCustomUpDownDiameter.Value = Math.Min(mCustomUpDownDiameter.Maximum, Math.Max(mCustomUpDownDiameter.Minimum, (decimal)mProfiles[index].Size));
                mCustomUpDownAngle.Value = Math.Min(mCustomUpDownAngle.Maximum, Math.Max(mCustomUpDownAngle.Minimum, (decimal)mProfiles[index].Angle));
            }
            finally
            {
                mUpdatingValues = false;
            }
            StartCommand();
        }

        private void value_Changed()
        {
            if (!mUpdatingValues)
                StartCommand();
        }

        private void checkBoxMaxLength_CheckedChanged(object sender, EventArgs e)
        {
            StartCommand();
        }

        /// <summary>
        /// Ends the running commands and starts SetSinterPin with the values of the panel.
        /// </summary>
        private void StartCommand()
        {
            if (mPart == null || IsCloseDown || CommandHandler.GetInstance() == null)
                return;

            mCommand = new SetSinterPin(false, SinterPinDiameter, SinterPinAngle, SinterPinOffset, SinterPinMaxLength);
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
                comboBoxProfile.SelectedIndexChanged -= new EventHandler(comboBoxProfile_SelectedIndexChanged);
                checkBoxMaxLength.CheckedChanged -= new EventHandler(checkBoxMaxLength_CheckedChanged);
                foreach (CustomNumericUpDownControl upDown in new CustomNumericUpDownControl[] { mCustomUpDownDiameter, mCustomUpDownAngle, mCustomUpDownOffset })
                    upDown.ValueChangedEvent -= new CustomNumericUpDownControl.ValueChanged(value_Changed);
            }
            mHasBeenDisposed = true;
            base.Dispose(disposing);
        }

        #region Layout

        private void InitializeComponent()
        {
            this.panelDerivedEditable.SuspendLayout();
            this.SuspendLayout();

            CustomTableLayoutPanelContents = new CustomTableLayoutPanel();
            CustomTableLayoutPanelContents.ColumnCount = 1;
            CustomTableLayoutPanelContents.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            CustomTableLayoutPanelContents.RowCount = 2;
            CustomTableLayoutPanelContents.Dock = DockStyle.Fill;
            CustomTableLayoutPanelContents.Name = "CustomTableLayoutPanelContents";

            pictureBoxSinterPin = new PictureBox();
            pictureBoxSinterPin.Dock = DockStyle.Fill;
            pictureBoxSinterPin.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBoxSinterPin.Image = Globals.imBmpOperationSinterpins;
            int imageHeight = (pictureBoxSinterPin.Image != null) ? pictureBoxSinterPin.Image.Height + 6 : 6;
            CustomTableLayoutPanelContents.RowStyles.Add(new RowStyle(SizeType.Absolute, imageHeight));
            CustomTableLayoutPanelContents.Controls.Add(pictureBoxSinterPin, 0, 0);

            CustomTableLayoutPanelValues = OperationParameterRows.CreateTable(5);
            CustomTableLayoutPanelValues.Name = "CustomTableLayoutPanelValues";
            comboBoxProfile = OperationParameterRows.AddComboRow(CustomTableLayoutPanelValues, 0, "General_Profile", "Profile");
            comboBoxProfile.SelectedIndexChanged += new EventHandler(comboBoxProfile_SelectedIndexChanged);
            mCustomUpDownDiameter = OperationParameterRows.AddNumericRow(CustomTableLayoutPanelValues, 1, "Math_Diameter", "Diameter", "Math_Millimeter_Short", "mm", 1m, 5m, 0.1m, Globals.NrDecimalDigits(), 2m);
            mCustomUpDownAngle = OperationParameterRows.AddNumericRow(CustomTableLayoutPanelValues, 2, "Math_Angle", "Angle", "Math_Degrees_Short", "deg", 0m, 30m, 1m, 0, 1m);
            mCustomUpDownOffset = OperationParameterRows.AddNumericRow(CustomTableLayoutPanelValues, 3, "Form_Operation_SinterPin_Offset", "Offset", "Math_Millimeter_Short", "mm", 0m, 10m, 0.1m, Globals.NrDecimalDigits(), 0m);
            foreach (CustomNumericUpDownControl upDown in new CustomNumericUpDownControl[] { mCustomUpDownDiameter, mCustomUpDownAngle, mCustomUpDownOffset })
                upDown.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(value_Changed);

            OperationParameterRows.AddLabel(CustomTableLayoutPanelValues, 4, "Form_Operation_SinterPin_MaxLength", "Maximum length");
            checkBoxMaxLength = new CheckBox();
            checkBoxMaxLength.Anchor = AnchorStyles.Left;
            checkBoxMaxLength.AutoSize = true;
            checkBoxMaxLength.Checked = true;
            checkBoxMaxLength.CheckedChanged += new EventHandler(checkBoxMaxLength_CheckedChanged);
            CustomTableLayoutPanelValues.Controls.Add(checkBoxMaxLength, 1, 4);

            CustomTableLayoutPanelContents.RowStyles.Add(new RowStyle(SizeType.Absolute, 5 * OperationParameterRows.RowHeight + 6));
            CustomTableLayoutPanelContents.Controls.Add(CustomTableLayoutPanelValues, 0, 1);

            this.panelDerivedEditable.Controls.Add(CustomTableLayoutPanelContents);
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "OperationSinteringPinPanel";
            this.Tag = "Form_Operation_SetSinterPins";
            this.Text = MultiLanguageUtil.TranslateStringID("Form_Operation_SetSinterPins", "Set sintering pins");
            this.panelDerivedEditable.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Layout
    }
}
