/*
 * Operation panel for setting connectors in five modes, built on the set-element base panel. The
 * constructor builds the mode toolbar and calls InitializePanel, which calls CreateValueRows to
 * add five connector rows and five sinter frame rows. A mode button that becomes checked sets
 * mMode, swaps the visible rows, refills the profile list for the mode and restarts the command.
 * CreateCommand chooses the command class from mMode. mProfiles holds the listed profiles in the
 * same order as the combo box entries, so a combo index selects the matching profile.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.Components;
using landaRex;

using qualaRen.Commands;
using Sylenix.Dental;
#endregion

namespace qualaRen
{
    /// <summary>
    /// Operation panel to set connectors on the selected part: connectors by click, traverses,
    /// suggested connectors, the sinter frame and, on a blank with an implant interface, screw
    /// channel connectors (the mode buttons). The values come from a connector profile of the
    /// blank's material (the screw channel profiles in the screw channel mode) or are typed in;
    /// the sinter frame mode shows the frame's own rows instead.
    /// </summary>
    public class OperationConnectorPanel : OperationSetElementPanel
    {
        private enum ConnectorMode
        {
            Manual,
            Traverse,
            Suggest,
            Frame,
            Screwchannel
        }

        /// <summary>
        /// Kept in step with comboBoxProfile's items by FillProfiles. It starts empty so the index
        /// checks in ApplyProfile and CreateCommand hold before the first fill.
        /// </summary>
        private ConnectorProfile[] mProfiles = new ConnectorProfile[0];
        /// <summary>
        /// Starts as Manual to match buttonManual, which the constructor checks.
        /// </summary>
        private ConnectorMode mMode = ConnectorMode.Manual;

        private RadioButtonToolbar radioButtonToolbarMode;
        private RadioButton buttonManual;
        private RadioButton buttonTraverse;
        private RadioButton buttonSuggest;
        private RadioButton buttonFrame;
        private RadioButton buttonScrewchannel;
        private CustomNumericUpDownControl mCustomUpDownDiameter;
        private CustomNumericUpDownControl mCustomUpDownAngle;
        private CustomNumericUpDownControl mCustomUpDownDistToPrep;
        private CustomNumericUpDownControl mCustomUpDownMillCut;
        private CustomNumericUpDownControl mCustomUpDownCutDist;
        private CustomNumericUpDownControl mCustomUpDownWallThickness;
        private CustomNumericUpDownControl mCustomUpDownBaseHeight;
        private CustomNumericUpDownControl mCustomUpDownBaseExtendedWidth;
        private CustomNumericUpDownControl mCustomUpDownSupportPlateThickness;
        private CustomNumericUpDownControl mCustomUpDownSupportPlateCenterOffset;
        private ToolTip mToolTip;
        private bool mHasBeenDisposed;

        public OperationConnectorPanel()
        {
            // Created before the mode buttons because CreateModeButton sets a tooltip on each one.
            mToolTip = ControlUtil.CreateCommonToolTip();
            // Must exist before CreateModeButton, which adds each button to it.
            radioButtonToolbarMode = new RadioButtonToolbar(Orientation.Horizontal);
            radioButtonToolbarMode.Name = "radioButtonToolbarMode";
            radioButtonToolbarMode.Margin = new Padding(3);
            buttonManual = CreateModeButton("buttonManual", Globals.imBmpOperationConnectors_manu, "Form_Operation_SetConnectors_Connector_Set", "Set connectors");
            buttonTraverse = CreateModeButton("buttonTraverse", Globals.imBmpOperationConnectors_trav, "Form_Operation_SetConnectors_Traverse_Set", "Set traverses");
            buttonSuggest = CreateModeButton("buttonSuggest", Globals.imBmpOperationConnectors_auto, "Form_Operation_SuggestConnectors", "Suggest connectors");
            buttonFrame = CreateModeButton("buttonFrame", Globals.imBmpOperationSinterFrame, "Form_Operation_SetSinterFrame", "Set sinter frame");
            buttonScrewchannel = CreateModeButton("buttonScrewchannel", Globals.imBmpOperationConnectors_screw, "Setup_conScrewChan_create", "Create screw channel connector");
            // Checked once, when the panel is built, against the current command context.
            buttonScrewchannel.Enabled = SetScrewchannelConnector.CanBeExecuted(valneVex.Globals.GetCommandContext());
            // Called after all five buttons have been added.
            radioButtonToolbarMode.CloseControl();
            // Checked before the handlers are added: no command starts before the part is known.
            buttonManual.Checked = true;
            // One handler serves all five buttons and tells them apart by sender.
            foreach (RadioButton button in new RadioButton[] { buttonManual, buttonTraverse, buttonSuggest, buttonFrame, buttonScrewchannel })
                button.CheckedChanged += new EventHandler(buttonMode_CheckedChanged);

            // Five value rows give a values table of six rows (0 to 5) and a height of 6 × 32 + 6
            // = 198. That still fits every mode, because each mode shows five value rows plus the
            // profile row.
            InitializePanel(Globals.imBmpOperationConnectors_manu, 5, radioButtonToolbarMode,
                "OperationConnectorPanel", "Form_Operation_SetConnectors", "Set connectors");
        }

        /// <summary>
        /// These getters read the rows built in CreateValueRows, so they are valid only after
        /// InitializePanel.
        /// </summary>
        public double ConnectorDiameter { get { return (double)mCustomUpDownDiameter.Value; } }
        public double ConnectorAngle { get { return (double)mCustomUpDownAngle.Value; } }
        public double ConnectorDistToPrep { get { return (double)mCustomUpDownDistToPrep.Value; } }
        public double ConnectorMillingCut { get { return (double)mCustomUpDownMillCut.Value; } }
        public double ConnectorCutDist { get { return (double)mCustomUpDownCutDist.Value; } }

        /// <summary>
        /// Shows the image, or the translated text when there is no image; the tooltip is set in
        /// both cases.
        /// </summary>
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
            radioButtonToolbarMode.AddRadioButton(button);
            return button;
        }

        protected override void CreateValueRows(CustomTableLayoutPanel table)
        {
            // Arguments after the units are minimum, maximum, increment, decimal places and start
            // value, e.g. diameter 0.1 to 10 mm starting at 1.5.
            mCustomUpDownDiameter = AddValueRow(table, 1, "Math_Diameter", "Diameter", "Math_Millimeter_Short", "mm", 0.1m, 10m, 0.1m, Globals.NrDecimalDigits(), 1.5m);
            mCustomUpDownAngle = AddValueRow(table, 2, "Math_Angle", "Angle", "Math_Degrees_Short", "deg", 0m, 30m, 1m, 1, 2m);
            mCustomUpDownDistToPrep = AddValueRow(table, 3, "Form_Operation_Connector_DistToPrep", "Distance to margin", "Math_Millimeter_Short", "mm", 0m, 10m, 0.1m, Globals.NrDecimalDigits(), 1m);
            // A whole percentage from 0 to 100, because it has no decimal places.
            mCustomUpDownMillCut = AddValueRow(table, 4, "Form_Operation_Connector_MillingCut", "Milling cut", "Math_Percent_Short", "%", 0m, 100m, 1m, 0, 0m);
            mCustomUpDownCutDist = AddValueRow(table, 5, "Form_Operation_Connector_CutSafetyDist", "Cut safety distance", "Math_Millimeter_Short", "mm", 0m, 10m, 0.1m, Globals.NrDecimalDigits(), 0m);
            // The sinter frame's rows (rows 6 to 10), shown in place of the connector rows in the frame mode.
            table.RowCount = 11;
            // CreateTable added styles only for rows 0 to 5, so rows 6 to 10 get their own
            // fixed-height styles here.
            for (int row = 6; row < table.RowCount; row++)
                table.RowStyles.Add(new RowStyle(SizeType.Absolute, OperationParameterRows.RowHeight));
            mCustomUpDownWallThickness = AddValueRow(table, 6, "Form_Operation_SetScrewChannelConnectors_WallThickness", "Wall thickness", "Math_Millimeter_Short", "mm", 0.1m, 10m, 0.1m, Globals.NrDecimalDigits(), 1m);
            mCustomUpDownBaseHeight = AddValueRow(table, 7, "Form_Operation_SetSinterFrame_BaseHeight", "Base height", "Math_Millimeter_Short", "mm", 0.1m, 10m, 0.1m, Globals.NrDecimalDigits(), 1m);
            mCustomUpDownBaseExtendedWidth = AddValueRow(table, 8, "Form_Operation_SetSinterFrame_BaseExtendedWidth", "Extended width", "Math_Millimeter_Short", "mm", 0m, 10m, 0.1m, Globals.NrDecimalDigits(), 0m);
            mCustomUpDownSupportPlateThickness = AddValueRow(table, 9, "Form_Operation_SetSinterFrame_SupportPlateThickness", "Support plate thickness", "Math_Millimeter_Short", "mm", 0m, 10m, 0.1m, Globals.NrDecimalDigits(), 0m);
            // The only row that allows negative values, from -10 to 10 mm.
            mCustomUpDownSupportPlateCenterOffset = AddValueRow(table, 10, "Form_Operation_SetSinterFrame_SupportPlateCenterOffset", "Support plate center offset", "Math_Millimeter_Short", "mm", -10m, 10m, 0.1m, Globals.NrDecimalDigits(), 0m);
            // The mode is Manual here, so the frame rows start hidden.
            ShowModeRows();
        }

        /// <summary>
        /// Shows the sinter frame's rows in the frame mode and the connector rows in the others.
        /// </summary>
        private void ShowModeRows()
        {
            // Row 0 (the profile) is not touched. Example: row 3 in Manual gives false == false
            // and is visible, and row 7 gives true == false and is hidden; in Frame the two are
            // swapped.
            for (int row = 1; row < CustomTableLayoutPanelValues.RowCount; row++)
                ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelValues, row, OperationParameterRows.RowHeight, (row > 5) == (mMode == ConnectorMode.Frame));
        }

        /// <summary>
        /// Lists the connector profiles of the blank's material (all profiles without a blank) of
        /// the mode's kind: those for screw channels in the screw channel mode, the others else;
        /// the default profile is selected.
        /// </summary>
        protected override void FillProfiles()
        {
            comboBoxProfile.Items.Clear();
            List<ConnectorProfile> profiles = new List<ConnectorProfile>();
            ConnectorProfileSet set = new ConnectorProfileSet();
            // The blank is only looked up once a part is set; before that, every profile is
            // listed.
            Blank blank = (mPart != null && valneVex.Globals.GetCommandContext() != null && valneVex.Globals.GetCommandContext().Model != null) ?
                valneVex.Globals.GetCommandContext().Model.GetBlank() : null;
            Material mat = (blank != null) ? blank.Mat : null;
            ConnectorProfile[] all = (mat != null) ? set.GetAll(mat) : set.GetAll();
            bool screwchannel = mMode == ConnectorMode.Screwchannel;
            int defIndex = -1;
            if (all != null)
            {
                foreach (ConnectorProfile cp in all)
                {
                    // Keeps only profiles whose screw channel flag matches the mode, e.g. in the
                    // screw channel mode only those with UseForScrewchannel set.
                    if (cp == null || cp.UseForScrewchannel != screwchannel)
                        continue;
                    // defIndex counts positions in the filtered list, not in the full set; the
                    // first default found is kept.
                    if (defIndex < 0 && set.IsADefault(cp))
                        defIndex = profiles.Count;
                    profiles.Add(cp);
                    comboBoxProfile.Items.Add(cp.Name);
                }
            }
            // Replaced together with the combo items so the indexes still line up.
            mProfiles = profiles.ToArray();
            if (comboBoxProfile.Items.Count > 0)
                comboBoxProfile.SelectedIndex = Math.Max(0, defIndex);
        }

        protected override void ApplyProfile(int index)
        {
            // Negative indexes are filtered out by the base handler; an index past the list leaves
            // the rows as they are.
            if (index >= mProfiles.Length)
                return;
            ConnectorProfile cp = mProfiles[index];
            // SetValue clamps to the row's range, e.g. a profile size of 12 becomes 10.
            SetValue(mCustomUpDownDiameter, cp.Size);
            SetValue(mCustomUpDownAngle, cp.Angle);
            SetValue(mCustomUpDownDistToPrep, cp.DistToPrep);
            SetValue(mCustomUpDownMillCut, cp.CutDepthPercentage);
            SetValue(mCustomUpDownCutDist, cp.CutSafetyDistToPart);
        }

        private void buttonMode_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton button = sender as RadioButton;
            // CheckedChanged fires for the button that is cleared too; only the newly checked one
            // gets past this check, so each switch is handled once.
            if (button == null || !button.Checked)
                return;

            if (button == buttonTraverse)
                mMode = ConnectorMode.Traverse;
            else if (button == buttonSuggest)
                mMode = ConnectorMode.Suggest;
            else if (button == buttonFrame)
                mMode = ConnectorMode.Frame;
            else if (button == buttonScrewchannel)
                mMode = ConnectorMode.Screwchannel;
            else
                mMode = ConnectorMode.Manual;

            // Rows first, then the profiles, whose values reach the rows without a restart, then
            // one StartCommand with the new values.
            ShowModeRows();
            ReloadProfiles();
            StartCommand();
        }

        /// <summary>
        /// The command of the mode; the image shows the mode.
        /// </summary>
        protected override Command CreateCommand()
        {
            // Used when no profile is selected, e.g. when the filtered list is empty.
            uint groupSize = 3;
            bool honourPontics = true;
            int index = comboBoxProfile.SelectedIndex;
            if (index >= 0 && index < mProfiles.Length)
            {
                groupSize = mProfiles[index].GroupSize;
                honourPontics = mProfiles[index].HonourPontics;
            }

            switch (mMode)
            {
                case ConnectorMode.Traverse:
                    // Each case also sets the panel image to the mode's icon.
                    pictureBoxOperation.Image = Globals.imBmpOperationConnectors_trav;
                    return new SetTraverse(false, ConnectorDiameter, ConnectorAngle, ConnectorDistToPrep, ConnectorMillingCut, ConnectorCutDist);
                case ConnectorMode.Suggest:
                    pictureBoxOperation.Image = Globals.imBmpOperationConnectors_auto;
                    // The milling cut row has no decimal places, so rounding only converts the
                    // value to the int these commands take.
                    return new SuggestConnectors(false, ConnectorDiameter, ConnectorAngle, ConnectorDistToPrep, groupSize, honourPontics, (int)Math.Round(ConnectorMillingCut), ConnectorCutDist);
                case ConnectorMode.Frame:
                    pictureBoxOperation.Image = Globals.imBmpOperationSinterFrame;
                    // Uses only the frame rows; the connector rows and the profile values are
                    // ignored in this mode.
                    return new SetSinterFrame(false, (double)mCustomUpDownWallThickness.Value, (double)mCustomUpDownBaseHeight.Value, (double)mCustomUpDownBaseExtendedWidth.Value,
                        (double)mCustomUpDownSupportPlateThickness.Value, (double)mCustomUpDownSupportPlateCenterOffset.Value);
                case ConnectorMode.Screwchannel:
                    pictureBoxOperation.Image = Globals.imBmpOperationConnectors_screw;
                    // Takes no distance to margin, unlike the other connector commands.
                    return new SetScrewchannelConnector(false, ConnectorDiameter, ConnectorAngle, (int)Math.Round(ConnectorMillingCut), ConnectorCutDist);
                default:
                    pictureBoxOperation.Image = Globals.imBmpOperationConnectors_manu;
                    return new SetConnector(false, ConnectorDiameter, ConnectorAngle, ConnectorDistToPrep, ConnectorMillingCut, ConnectorCutDist);
            }
        }

        /// <summary>
        /// Removes the tooltip and the mode handlers on an explicit dispose; the flag makes later
        /// calls return at once.
        /// </summary>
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
                foreach (RadioButton button in new RadioButton[] { buttonManual, buttonTraverse, buttonSuggest, buttonFrame, buttonScrewchannel })
                    button.CheckedChanged -= new EventHandler(buttonMode_CheckedChanged);
            }
            mHasBeenDisposed = true;
            base.Dispose(disposing);
        }
    }
}
