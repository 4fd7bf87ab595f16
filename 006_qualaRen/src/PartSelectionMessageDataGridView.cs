/*
 * Fills a message grid from the parts in an object selection and rebuilds it whenever the
 * selection changes, a tracked part's message list changes, or the control becomes visible. Each
 * rebuild clears the rows, unsubscribes from the parts tracked last time, then re-reads the
 * selection. It inserts each message whose severity passes the threshold and subscribes to that
 * part's message changes. Disposal removes every subscription so the selection and the parts stop
 * calling into the control.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using Sylenix;
using Sylenix.Dental;

using valneVex.Components;

namespace qualaRen
{
    /// <summary>
    /// Extends <see cref="valneVex.Components.MessageDataGridView" /> to simplify
    /// the updating of messages for selected parts.  Updated whenever the object selectione changes.
    /// </summary>
    public class PartSelectionMessageDataGridView : MessageDataGridView
    {
        /// <summary>
        /// Left null when the constructor receives a null selection; the grid then stays empty and
        /// no events are hooked.
        /// </summary>
        private ObjectSelection mSelection;
        /// <summary>
        /// Parts whose MessagesChanged event currently calls this control, kept so the next rebuild
        /// or Dispose can unsubscribe from exactly those.
        /// </summary>
        private List<NestedPart> mPartSelection = new List<NestedPart>();
        private bool mContainsErrors = false;
        /// <summary>
        /// Threshold compared with &lt;= against each level, so the order of the enum values
        /// decides which severities are shown.
        /// </summary>
        private MessageSeverity mMessageType = MessageSeverity.Warning;

        public PartSelectionMessageDataGridView(ObjectSelection selection, MessageSeverity messageType)
            : base("Part", "Milling_Part", true)
        {
            InitializeComponent();

            if (selection != null)
            {
                mSelection = selection;
                mMessageType = messageType;
                // Fills the grid once before the selection events are hooked, so existing selected
                // parts appear immediately.
                UpdateGrid();

                mSelection.ObjectAdded += new ObjectAddedHandler(mSelection_ObjectAdded);
                mSelection.ObjectRemoved += new ObjectRemovedHandler(mSelection_ObjectRemoved);
                mSelection.Cleared += new ClearedHandler(mSelection_Cleared);

                // Hooked only when a selection exists; each time the control is shown the grid is
                // rebuilt from the current selection.
                this.VisibleChanged += new EventHandler(PartSelectionMessageDataGridView_VisibleChanged);
            }
        }

        private void PartSelectionMessageDataGridView_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                UpdateGrid();
            }
        }

        /// <summary>
        /// True when the last rebuild left at least one row in the grid.
        /// </summary>
        public bool MessagesToShow
        {
            get
            {
                return this.ObjectListView.GetItemCount() > 0;
            }
        }

        /// <summary>
        /// Reflects only the last rebuild; it is reset to false at the start of each one.
        /// </summary>
        public bool ContainsErrorMessages
        {
            get
            {
                return mContainsErrors;
            }
        }

        #region NOTIFICATION HANDLERS
        private void mSelection_ObjectAdded(object sender, object obj)
        {
            UpdateGrid();
        }

        private void mSelection_ObjectRemoved(object sender, object obj)
        {
            UpdateGrid();
        }

        private void mSelection_Cleared(object sender)
        {
            UpdateGrid();
        }

        /// <summary>
        /// Raised by any tracked part, and the whole grid is rebuilt rather than just that part's
        /// rows.
        /// </summary>
        private void Messages_MessagesChanged(object sender)
        {
            UpdateGrid();
        }
        #endregion

        #region UTILILTY METHODS
        private void UpdateGrid()
        {
            this.ClearRows();
            mContainsErrors = false;

            if (mPartSelection != null &&
                mPartSelection.Count > 0)
            {
                // Unsubscribing first stops parts no longer selected from triggering rebuilds, and
                // stops parts still selected from being subscribed twice when they are re-added
                // below.
                foreach (NestedPart np in mPartSelection)
                {
                    np.Messages.MessagesChanged -= new MessagesChangedHandler(Messages_MessagesChanged);
                }
                mPartSelection.Clear();
            }

            // The old rows and subscriptions are already cleared, so an absent or empty selection
            // leaves an empty grid.
            if (mSelection == null) { return; }

            object[] selectedParts = mSelection.GetObjects();
            if (selectedParts == null || selectedParts.Length <= 0) { return; }

            foreach (object o in selectedParts)
            {
                NestedPart np = o as NestedPart;
                // Objects that are not parts, or have no message list, are neither shown nor
                // tracked.
                if (np == null || np.Messages == null) { continue; }

                mPartSelection.Add(np);
                foreach (ObjectMessageItem item in np.Messages)
                {
                    string message = item.Message.GetString();

                    // Each row is labelled with the part's name; a severity matching none of the
                    // three branches inserts nothing.
                    if ((item.Severtiy == MessageSeverity.Error) && (mMessageType <= MessageSeverity.Error))
                    {
                        InsertMessage(MessageType.Error, message, np.Part.Name);
                        mContainsErrors = true;
                    }
                    else if ((item.Severtiy == MessageSeverity.Warning) && (mMessageType <= MessageSeverity.Warning))
                    {
                        InsertMessage(MessageType.Warning, message, np.Part.Name);
                    }
                    else if ((item.Severtiy == MessageSeverity.Information) && (mMessageType <= MessageSeverity.Information))
                    {
                        InsertMessage(MessageType.Information, message, np.Part.Name);
                    }
                }

                // Subscribing after the part's rows are inserted lets later changes to its
                // messages trigger another full rebuild.
                np.Messages.MessagesChanged += new MessagesChangedHandler(Messages_MessagesChanged);
            }
        }
        #endregion

        #region IDisposable
        ~PartSelectionMessageDataGridView()
        {
            // Passes false, so the unsubscription steps that run only when disposing is true are
            // skipped.
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        bool mHasBeenDisposed = false;
        protected override void Dispose(bool disposing)
        {
            // Makes repeat calls do nothing, so the cleanup and the base Dispose run only once.
            if (mHasBeenDisposed) { return; }
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (mSelection != null)
                {
                    mSelection.ObjectAdded -= new ObjectAddedHandler(mSelection_ObjectAdded);
                    mSelection.ObjectRemoved -= new ObjectRemovedHandler(mSelection_ObjectRemoved);
                    mSelection.Cleared -= new ClearedHandler(mSelection_Cleared);
                }
                if (mPartSelection != null && mPartSelection.Count > 0)
                {
                    foreach (NestedPart np in mPartSelection)
                    {
                        if (np != null && np.Messages != null)
                        {
                            np.Messages.MessagesChanged -= new MessagesChangedHandler(Messages_MessagesChanged);
                        }
                    }
                    mPartSelection.Clear();
                }
            }
            mHasBeenDisposed = true;

            base.Dispose(disposing);
        }
        #endregion

        #region Windows Forms Designer Code
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
