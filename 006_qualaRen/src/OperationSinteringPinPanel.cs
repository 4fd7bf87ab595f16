/*
 * Operation panel for setting sintering pins on the selected part, built on the set-element base
 * panel. Its rows are diameter, angle, offset and a maximum-length check box. Profiles fill only
 * diameter and angle. Changes to any row, the check box included, restart SetSinterPin through the
 * base class.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using valneVex.Commands;
using valneVex.Components;

using qualaRen.Commands;
using Sylenix.Dental;
#endregion

namespace qualaRen
{
    /// <summary>
    /// Operation panel to set sintering pins on the selected part. The pin values come from a
    /// sinter pin profile or are typed in; SetSinterPin runs with them while the panel is open.
    /// </summary>
    public class OperationSinteringPinPanel : OperationSetElementPanel
    {
        /// <summary>
        /// Parallel to comboBoxProfile's items; index i in the combo box is mProfiles[i].
        /// </summary>
        private SinterPinProfile[] mProfiles = new SinterPinProfile[0];

        private CustomNumericUpDownControl mCustomUpDownDiameter;
        private CustomNumericUpDownControl mCustomUpDownAngle;
        private CustomNumericUpDownControl mCustomUpDownOffset;
        private CheckBox checkBoxMaxLength;
        private bool mHasBeenDisposed;

        public OperationSinteringPinPanel()
        {
            // Four value rows (three numbers and the check box) and no header control, so the
            // contents table has only the image and value rows.
            InitializePanel(Globals.imBmpOperationSinterpins, 4, null,
                "OperationSinteringPinPanel", "Form_Operation_SetSinterPins", "Set sintering pins");
        }

        public double SinterPinDiameter { get { return (double)mCustomUpDownDiameter.Value; } }
        public double SinterPinAngle { get { return (double)mCustomUpDownAngle.Value; } }
        public double SinterPinOffset { get { return (double)mCustomUpDownOffset.Value; } }
        public bool SinterPinMaxLength { get { return checkBoxMaxLength.Checked; } }

        protected override void CreateValueRows(CustomTableLayoutPanel table)
        {
            mCustomUpDownDiameter = AddValueRow(table, 1, "Math_Diameter", "Diameter", "Math_Millimeter_Short", "mm", 1m, 5m, 0.1m, Globals.NrDecimalDigits(), 2m);
            // No decimal places, so the angle is in whole degrees.
            mCustomUpDownAngle = AddValueRow(table, 2, "Math_Angle", "Angle", "Math_Degrees_Short", "deg", 0m, 30m, 1m, 0, 1m);
            mCustomUpDownOffset = AddValueRow(table, 3, "Form_Operation_SinterPin_Offset", "Offset", "Math_Millimeter_Short", "mm", 0m, 10m, 0.1m, Globals.NrDecimalDigits(), 0m);

            // The check box is not a numeric row, so its handler is hooked here and unhooked in
            // this class's Dispose instead of the base class.
            OperationParameterRows.AddLabel(table, 4, "Form_Operation_SinterPin_MaxLength", "Maximum length");
            checkBoxMaxLength = new CheckBox();
            checkBoxMaxLength.Anchor = AnchorStyles.Left;
            checkBoxMaxLength.AutoSize = true;
            // Checked before the handler is added, so the start state triggers no restart.
            checkBoxMaxLength.Checked = true;
            checkBoxMaxLength.CheckedChanged += new EventHandler(checkBoxMaxLength_CheckedChanged);
            table.Controls.Add(checkBoxMaxLength, 1, 4);
        }

        /// <summary>
        /// Lists the sinter pin profiles; the default profile is selected.
        /// </summary>
        protected override void FillProfiles()
        {
            comboBoxProfile.Items.Clear();
            List<SinterPinProfile> profiles = new List<SinterPinProfile>();
            SinterPinProfileSet set = new SinterPinProfileSet();
            SinterPinProfile[] all = set.GetAll();
            SinterPinProfile def = set.GetDefaultSinterPinProfile();
            // Starts at 0, so the first profile is selected when there is no default. Profiles are
            // matched by name and not guarded, so the last profile with the default's name wins.
            int defIndex = 0;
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
                comboBoxProfile.SelectedIndex = defIndex;
        }

        protected override void ApplyProfile(int index)
        {
            if (index >= mProfiles.Length)
                return;
            // Only diameter and angle come from the profile; offset and maximum length keep what
            // the user set.
            SetValue(mCustomUpDownDiameter, mProfiles[index].Size);
            SetValue(mCustomUpDownAngle, mProfiles[index].Angle);
        }

        private void checkBoxMaxLength_CheckedChanged(object sender, EventArgs e)
        {
            // Goes through value_Changed, so changes made while values are being updated do not
            // restart the command.
            value_Changed();
        }

        protected override Command CreateCommand()
        {
            return new SetSinterPin(false, SinterPinDiameter, SinterPinAngle, SinterPinOffset, SinterPinMaxLength);
        }

        protected override void Dispose(bool disposing)
        {
            if (mHasBeenDisposed)
                return;
            // Unhooked only on an explicit dispose; the flag makes later calls return at once.
            if (disposing && checkBoxMaxLength != null)
                checkBoxMaxLength.CheckedChanged -= new EventHandler(checkBoxMaxLength_CheckedChanged);
            mHasBeenDisposed = true;
            base.Dispose(disposing);
        }
    }
}
