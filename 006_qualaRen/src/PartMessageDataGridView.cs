using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using valneVex;
using valneVex.AppLogic;
using valneVex.Components;

using Sylenix.Dental;
using Color = System.Drawing.Color;

namespace qualaRen
{
	/// <summary>
	/// Message data grid view.
	/// </summary>
    public class PartMessageDataGridView : MessageDataGridView
	{
		#region Properties and Fields

        // Part implied root element
        ObjectSelection mSelection;

        // Active parts listening to
        List<NestedPart> mSelectedParts;

        // Dispose status
        bool mHasBeenDisposed;

        private IContainer components;

		#endregion

		#region Construction and Initialization

		/// <summary>
		/// Create the data grid view handler with relevant information and allow context
		/// switch of the grid with the message handler.
		/// </summary>
		public PartMessageDataGridView(ObjectSelection selection) : base ("Part", "Milling_Part", true)
		{
            InitializeComponent();

            this.mSelection = selection;
            this.mSelectedParts = new List<NestedPart>();

            // The first fill happens before subscribing. The fill returns at once if the base has
            // no list view yet.
            UpdateGrid();

            // Register for changes
			this.mSelection.Changed +=new ChangedHandler(mSelection_Changed);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Event handler for the selection item changed.
		/// </summary>
		/// <param name="pSender"></param>
		private void mSelection_Changed(object pSender)
		{
			UpdateGrid();
		}

		/// <summary>
		/// Update the grid with every item messages 
		/// </summary>
		private void UpdateGrid()
		{
            if (base.ObjectListView == null) return ;

            try
            {
                // Redraw is frozen while rows are rebuilt. The finally block always unfreezes it,
                // even when an exception is thrown.
                valneVex.Globals.LockWindowUpdate(base.Handle);

                // Remove event handler
                if (mSelectedParts != null && mSelectedParts.Count > 0)
                {
                    // All parts are detached before the rebuild, so each part ends up with exactly
                    // one handler.
                    foreach (NestedPart part in mSelectedParts)
                    {
                        if (part != null && part.Messages != null)
                        {
                            part.Messages.MessagesChanged -= new MessagesChangedHandler(Messages_MessagesChanged);
                        }
                    }
                    mSelectedParts.Clear();
                }
                
                base.ClearRows();
                // The empty-list text is set again only when a selected part has a message list.
                // With no such part, the view stays blank.
                base.ObjectListView.EmptyListMsg = string.Empty;

				if (this.mSelection != null && this.mSelection.GetObjects() != null &&
					this.mSelection.GetObjects().Length > 0)
				{
                    NestedPart part = null;

                    // Retrieve all the messages from the parts
                    List<MessageItem> items = new List<MessageItem>();
                    bool waitingForParts = false;
					
                    // All items of type object will be found
                    object[] objs = mSelection.GetObjects();

	                foreach (object o in objs)
	                {
		                if (o != null && o is NestedPart)
		                {
			                part = o as NestedPart;

			                // Deleted parts are neither listed nor subscribed to.
			                if (part != null && part.Messages != null && !part.IsDeleted())
			                {
                                waitingForParts = true;

				                // Get all messages
                                foreach (ObjectMessageItem msg in part.Messages)
                                {
                                    if (msg != null)
                                    {
						                // Just create the items in the data grid view
						                MessageType type = MessageType.Information;

						                // Any severity other than error or warning is shown as
						                // information.
						                if (msg.Severtiy == MessageSeverity.Error)
							                type = MessageType.Error;
						                else if (msg.Severtiy == MessageSeverity.Warning)
							                type = MessageType.Warning;
						                else if (msg.Severtiy == MessageSeverity.Information)
							                type = MessageType.Information;

						                // The row text shows the part's name, read from part.Part.
						                items.Add(new MessageItem(type, msg.Message.GetString(), part.Part.Name, Color.Black));
                                    }
				                }
                                
                                // Register for changes
			                    part.Messages.MessagesChanged += new MessagesChangedHandler(Messages_MessagesChanged);
			                    if (mSelectedParts == null)
				                    mSelectedParts = new List<NestedPart>();
			                    // A message change on any tracked part rebuilds the whole grid
			                    // through Messages_MessagesChanged.
			                    mSelectedParts.Add(part); // store them
			                }
		                }
	                }

                    if (items != null && items.Count > 0)
                    {
				        // Add to view
                        this.ObjectListView.AddObjects(items);
                    }
                    if (waitingForParts)
                    {
                        base.ObjectListView.EmptyListMsg = MultiLanguageUtil.TranslateStringID("Form_Dialog_PartMessages_NoMsg", "No messages to display for selected part.");
                    }
                    
				}
			}
		    catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
            finally
            {
                valneVex.Globals.LockWindowUpdate(System.IntPtr.Zero);
            }
		}

        /// <summary>
        /// Called from messages list handler.
        /// </summary>
        /// <param name="sender"></param>
        void Messages_MessagesChanged(object sender)
        {
            // The view is always rebuilt in full; it is never updated row by row.
            UpdateGrid();
        }


        #endregion

        #region Dispose Code (IDisposable pattern)

        /// <summary>
        /// Destructor.
        /// </summary>
        ~PartMessageDataGridView()
        {
            Dispose(false);
        }

        /// <summary>
        /// Public dispose.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose process.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (this.mHasBeenDisposed)
                return;

            if (disposing)
            {
                // Dispose unmanaged resources
                if (this.components != null)
                {
                    this.components.Dispose();
                }

                // Dispose managed resources
               	if (mSelection != null)
                {
				    // The selection and the tracked parts are detached so they stop calling
				    // UpdateGrid on a disposed view.
				    mSelection.Changed -=new ChangedHandler(mSelection_Changed);
                }
                // Dispose managed resources
                if (mSelectedParts != null && mSelectedParts.Count > 0)
                {
                    foreach (NestedPart part in mSelectedParts)
                    {
                        if (part != null && part.Messages != null)
                        {
                            part.Messages.MessagesChanged -= new MessagesChangedHandler(Messages_MessagesChanged);
                        }
                    }
                    mSelectedParts.Clear();
                }
            }

            this.mHasBeenDisposed = true;

            // Call our parent
            base.Dispose(disposing);
        }


        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            base.AutoScaleMode = AutoScaleMode.Font;
        }

        #endregion
    }


}
