/*
 * Yes/No dialog that shows a title, a message and a grid of messages built from an object
 * selection and a severity, placed in the middle row of its layout.
 */
using System;
using System.Windows.Forms;

using Sylenix.Dental;

namespace qualaRen
{
    public partial class PartSelectionMessageDialog : Form
    {
        private PartSelectionMessageDataGridView mPartSelMessages = null;

        public PartSelectionMessageDialog(String title, String textMessage, ObjectSelection selection, MessageSeverity messageType)
        {
            InitializeComponent();
            this.Text = title;
            labelTextMessage.Text = textMessage;
            mPartSelMessages = new PartSelectionMessageDataGridView(selection, messageType);
            CustomTableLayoutPanelContent.Controls.Add(mPartSelMessages, 0, 1);
            mPartSelMessages.Dock = DockStyle.Fill;
            valneVex.AppLogic.MultiLanguageUtil.TranslateCtrl(this);
        }

        /// <summary>
        /// Both properties report false while there is no grid, and otherwise return the grid's
        /// flags.
        /// </summary>
        public bool MessagesToShow { get { if (mPartSelMessages == null) return false; else return mPartSelMessages.MessagesToShow; } }
        public bool ContainsErrorMessages { get { if (mPartSelMessages == null) return false; else return mPartSelMessages.ContainsErrorMessages; } }
    }	// public partial class PartSelectionMessageDialog : Form
}	// namespace qualaRen
