/*
 * Dialog that edits a code ID and a product code and writes them to each part in a list of nested
 * parts. The constructor builds the two input rows only when the list has a first entry with a
 * part, and fills them from that first part alone when hyperDENT.cl("hdPartCodeProtect") is true.
 * On OK the same check runs again, and the text and number are applied to every non-null part
 * before the base OK handling runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using valneVex.Windows.Dialogs;
using valneVex.AppLogic;
using valneVex;
using Sylenix.Dental;
using valneVex.Components;

namespace qualaRen.Dialogs.Object
{
    /// <summary>
    /// dialogs to set the code protection for a Part
    /// </summary>
    public partial class SetCodeProtectionDialog : GenericDataDialog
    {
        /// <summary>
        /// Parts that receive the protection on OK; only the first entry supplies the starting
        /// values.
        /// </summary>
        private List<NestedPart> mNestedParts = null;

        /// <summary>
        /// Both inputs stay null if the list is null or empty or its first entry has no part, and
        /// then buttonOK_Click writes nothing.
        /// </summary>
        private TextBox mTextBoxCodeID = null;
        private CustomNumericUpDownControl mPCode = null;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="nestedParts">parts to set up code protection</param>
        public SetCodeProtectionDialog(List<NestedPart> nestedParts) : base("", false, true)
        {
            InitializeComponent();
            MaximizeBox = false;
            Text = MultiLanguageUtil.TranslateStringID("Form_Dialog_PartCodeProtection", "Set code protection");;

            mNestedParts = nestedParts;
            if (mNestedParts != null && mNestedParts.Count > 0)
            {
                NestedPart np = mNestedParts[0];
                if (np != null && np.Part != null)
                {
                    // When the check fails, the code ID starts empty.
                    string codeId = hyperDENT.cl("hdPartCodeProtect") ? np.Part.CodeId() : string.Empty;
                    mTextBoxCodeID = DataPanel.CreateDataRow(
                        MultiLanguageUtil.TranslateStringID("Form_Dialog_PartCodeProtection_CodeID", "Code ID"),
                        string.Empty,
                        typeof(TextBox),
                        codeId,
                        Globals.CustomTableLayoutPanelRowHeight,
                        true) as TextBox;

                    // The product code starts at -1 unless the check passes and the code ID is
                    // non-empty; in that case the part's Code() is cast to int.
                    int pc = (hyperDENT.cl("hdPartCodeProtect") && !codeId.Equals(string.Empty)) ? (int)np.Part.Code() : -1;
                    mPCode = DataPanel.CreateDataRow(
                        MultiLanguageUtil.TranslateStringID("Form_Dialog_PartCodeProtection_PCode", "Product code"),
                        string.Empty,
                        typeof(CustomNumericUpDownControl),
                        pc,
                        Globals.CustomTableLayoutPanelRowHeight,
                        true) as CustomNumericUpDownControl;
                    // Range 0 to 10000 with a step of 1 and no decimal places, so the entry is a
                    // whole number.
                    mPCode.Minimum = new decimal(0);
                    mPCode.Maximum = new decimal(10000);
                    mPCode.Increment = new decimal(1);
                    mPCode.DecimalPlaces = 0;
                    mPCode.ValMode = CustomNumericUpDownControl.ValidationMode.Integer;

                    mPCode.Value = (decimal)pc;
                }
            }
        }

        /// <summary>
        /// eventhandler for the ok-button
        /// sets code protection to part and mNestedParts
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void buttonOK_Click(object sender, EventArgs e)
        {
            if (hyperDENT.cl("hdPartCodeProtect"))
            {
                if (mTextBoxCodeID != null && mPCode != null && mNestedParts != null && mNestedParts.Count > 0)
                {
                    string codeStr = mTextBoxCodeID.Text;
                    // The control's decimal value is turned into text and parsed as the unsigned
                    // code that is passed to every part.
                    uint codeNum = uint.Parse(mPCode.Value.ToString());
                    foreach (NestedPart np in mNestedParts)
                    {
                        if (np != null && np.Part != null)
                        {
                            np.Part.SetCodeProtection(codeStr, codeNum);
                        }
                    }
                }
            }
            // Base OK handling runs in every case, including when the check fails and nothing is
            // written.
            base.buttonOK_Click(sender, e);
        }
    }
}
