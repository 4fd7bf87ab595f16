/*
 * Hosts the merge panel. The top row of the merge layout holds a name field, the second row takes
 * a toolbar once one is assigned, and a message list fills the third row. The caller reports the
 * checked calculation instances to ObjectsChecked, which turns the name field on and pre-fills it
 * only when at least two are checked. Progress text goes into MessageOutput. BlankName reads the
 * entered name back, and EnableUIManipulation switches the toolbar and name field on or off
 * together.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using qualaRen.API;
using fmHDCalcMerge.DataModels;
using System.Drawing;

namespace fmHDCalcMerge.UserControls {
    public partial class CalcMergeInteraction : UserControl {
        /// <summary>
        /// Its parameter list matches MessageOutput exactly, so that method fits this delegate
        /// type.
        /// </summary>
        delegate void MessageOuputEvent(object pSender, string msg, bool overwriteLast, MsgLevel level, MsgSeverity severity);
        public CalcMergeInteraction() {
            // InitializeComponent calls InitializeAdditionalControls partway through, so the
            // message list exists before the layouts resume.
            InitializeComponent();
        }
        private void InitializeAdditionalControls()
        {
            InitializeProgressBar();
        }
        private void InitializeProgressBar()
        {
            this.mListBoxMessages = new valneVex.ListBoxOutput();
            this.mListBoxMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mListBoxMessages.FormattingEnabled = true;
            this.mListBoxMessages.IntegralHeight = false;
            this.mListBoxMessages.Name = "mListBoxMessages";
            this.mListBoxMessages.TabIndex = 0;
            // Row 2 is the percent row, so the list takes whatever height is left after the 32 and
            // 30 pixel rows for name and toolbar.
            this.CustomTableLayoutPanelMerge.Controls.Add(this.mListBoxMessages, 0, 2);
        }
        public void ClearMessageOutput()
        {
            if (this.mListBoxMessages != null)
                this.mListBoxMessages.Items.Clear();
        }
        public void MessageOutput(Object pSender, string msg, bool overwriteLast, MsgLevel level, MsgSeverity severity)
        {
            if (this != null && this.mListBoxMessages != null)
                this.mListBoxMessages.InsertTextLine(msg,severity == MsgSeverity.MsgError? Color.Red : Color.Black, overwriteLast);
        }
        public void ObjectsChecked(List<CalculationInstance> checkedCalcInstances)
        {
            if (this.textBoxMergeName != null) {
                // A merge needs two or more checked instances; with null, none or one, the name
                // field is disabled and cleared.
                if (checkedCalcInstances != null && checkedCalcInstances.Count >= 2) {
                    this.textBoxMergeName.Enabled = true;
                    if (this.textBoxMergeName.Text == null || this.textBoxMergeName.Text.Equals(String.Empty)) {
                        // Only an empty name is replaced, by the text of Crc32FromString applied
                        // to a fresh GUID string, so a name already typed is kept while the field
                        // stays enabled.
                        var nameGuid = Guid.NewGuid().ToString();
                        this.textBoxMergeName.Text = Sylenix.Utils.Crc32.Crc32FromString(nameGuid).ToString();
                    }
                }
                else {
                    this.textBoxMergeName.Enabled = false;
                    this.textBoxMergeName.Text = String.Empty;
                }
            }
        }
        public void EnableUIManipulation(bool enable)
        {
            // Both controls are set directly without looking at the checked count, so enabling
            // here can re-enable a name field that ObjectsChecked had disabled.
            if(this.ToolbarCalcMerge != null)
                this.ToolbarCalcMerge.Enabled = enable;
            if(this.textBoxMergeName != null)
                this.textBoxMergeName.Enabled = enable;
        }
    }
}
