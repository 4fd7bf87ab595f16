/*
 * Lists every machine and fixture type in two combo rows and preselects the ones the model
 * currently uses. Each combo's items are built in the same order as its backing array, so a
 * selected index maps straight back to an array entry. Null entries are shown as "-". On OK the
 * choice is written to the model only when a machine is chosen. The dialog position is restored on
 * open and saved on close under the same key.
 */
using System;
using System.Windows.Forms;

using Sylenix.Dental;
using valneVex.AppLogic;
using valneVex.Windows.Dialogs;

namespace qualaRen
{
    /// <summary>
    /// Chooses the machine and the fixture of the project. The lists hold every machine and every
    /// fixture type of the configuration database; the current ones are preselected. On OK the
    /// machine is set first and then the fixture, in the order the macro commands loadmachinetool
    /// and loadfixture need.
    /// </summary>
    public class SelectMachiningDialog : GenericDataDialog
    {
        private DomainModel mModel;
        private Machinetool[] mMachinetools;
        private FixtureType[] mFixtureTypes;
        private ComboBox mComboBoxMachine;
        private ComboBox mComboBoxFixture;

        public SelectMachiningDialog(DomainModel model)
            : base(MultiLanguageUtil.TranslateStringID("Form_Dialog_SelectMachining", "Select machining"),
                   (int)Math.Round(Globals.StandardDataPanelWidth), (int)(Globals.StandardDataPanelLabelColumnWidth / 2.0f), 0, false, true)
        {
            mModel = model;
            MaximizeBox = false;

            // A null result from either lookup becomes an empty array, so the name lists, the
            // index search and the selection getters never need a null check; the combo is then
            // simply empty.
            mMachinetools = MachinetoolSet.GetMachinetools() ?? new Machinetool[0];
            mFixtureTypes = FixtureTypeSet.GetAll() ?? new FixtureType[0];

            mComboBoxMachine = DataPanel.CreateDataRow(MultiLanguageUtil.TranslateStringID("Milling_Machine", "Machine"), "",
                typeof(ComboBox), Names(mMachinetools), Globals.CustomTableLayoutPanelRowHeight, true) as ComboBox;
            mComboBoxFixture = DataPanel.CreateDataRow(MultiLanguageUtil.TranslateStringID("Milling_Fixture", "Fixture"), "",
                typeof(ComboBox), Names(mFixtureTypes), Globals.CustomTableLayoutPanelRowHeight, true) as ComboBox;

            Machinetool currentMachine = (mModel != null) ? mModel.GetMachinetool() : null;
            Fixture currentFixture = (mModel != null) ? mModel.GetFixture() : null;
            // Preselection matches by name, and the first entry with that name wins. If the model
            // has no machine or fixture, or the name is not listed, the index is -1 and nothing is
            // selected. For example, a current machine whose name equals entry 2 selects index 2.
            mComboBoxMachine.SelectedIndex = IndexOfName(mMachinetools, currentMachine != null ? currentMachine.Name : null);
            mComboBoxFixture.SelectedIndex = IndexOfName(mFixtureTypes, (currentFixture != null && currentFixture.Type != null) ? currentFixture.Type.Name : null);

            UpdateLabelColumnWidth();
            DialogUtil.InitDialogPosition("machiningDialog", this, (int)Math.Round(Globals.StandardDataPanelWidth), (int)(Globals.StandardDataPanelLabelColumnWidth / 2.0f));
            FormClosing += new FormClosingEventHandler(SelectMachiningDialog_FormClosing);
        }

        /// <summary>
        /// The machine chosen in the dialog (null when none is chosen).
        /// </summary>
        public Machinetool SelectedMachinetool
        {
            get
            {
                int index = mComboBoxMachine.SelectedIndex;
                // The range check turns the -1 of an empty selection into null instead of an index
                // error.
                return (index >= 0 && index < mMachinetools.Length) ? mMachinetools[index] : null;
            }
        }

        /// <summary>
        /// The fixture type chosen in the dialog (null when none is chosen).
        /// </summary>
        public FixtureType SelectedFixtureType
        {
            get
            {
                int index = mComboBoxFixture.SelectedIndex;
                return (index >= 0 && index < mFixtureTypes.Length) ? mFixtureTypes[index] : null;
            }
        }

        private static string[] Names(Machinetool[] machines)
        {
            string[] names = new string[machines.Length];
            for (int i = 0; i < machines.Length; i++)
                names[i] = (machines[i] != null) ? machines[i].Name : "-";
            return names;
        }

        private static string[] Names(FixtureType[] types)
        {
            string[] names = new string[types.Length];
            for (int i = 0; i < types.Length; i++)
                names[i] = (types[i] != null) ? types[i].Name : "-";
            return names;
        }

        private static int IndexOfName(Machinetool[] machines, string name)
        {
            // A null name stops the loop before the first comparison, so -1 is returned without
            // scanning the array.
            for (int i = 0; name != null && i < machines.Length; i++)
                if (machines[i] != null && machines[i].Name == name)
                    return i;
            return -1;
        }

        private static int IndexOfName(FixtureType[] types, string name)
        {
            for (int i = 0; name != null && i < types.Length; i++)
                if (types[i] != null && types[i].Name == name)
                    return i;
            return -1;
        }

        /// <summary>
        /// Sets the chosen machine and fixture on the model. A machine must be chosen; without a
        /// fixture the project keeps none.
        /// </summary>
        override protected void buttonOK_Click(object sender, EventArgs e)
        {
            Machinetool machine = SelectedMachinetool;
            if (machine == null || mModel == null)
            {
                // Setting DialogResult to None and returning before the base handler keeps the
                // modal dialog open and leaves the model untouched.
                DialogResult = DialogResult.None;
                return;
            }

            FixtureType fixtureType = SelectedFixtureType;
            mModel.SetMachinetool(machine);
            // The model gets a new Fixture built from the chosen type rather than an object held
            // by the dialog.
            mModel.SetFixture(fixtureType != null ? new Fixture(fixtureType) : null);

            base.buttonOK_Click(sender, e);
        }

        private void SelectMachiningDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Uses the same key that InitDialogPosition reads in the constructor, so the next
            // dialog opens where this one closed.
            DialogUtil.SaveDialogPosition("machiningDialog", this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                FormClosing -= new FormClosingEventHandler(SelectMachiningDialog_FormClosing);
            base.Dispose(disposing);
        }
    }
}
