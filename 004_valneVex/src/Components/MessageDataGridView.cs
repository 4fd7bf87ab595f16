/*
 * Hosts a ProfileObjectListView that fills the control and shows MessageItem rows in groups, with
 * a group title image for each message type taken from a 24x24 image list. The parameterless
 * constructor builds the list view and two columns: a zero-width type column whose group formatter
 * sets the title images, and a text column that takes the free width. The three-argument
 * constructor runs that one first and then adds an ID column. That column either replaces the type
 * column and groups by a translated "type - ID" key, or is shown next to the text. Derived
 * controls fill the view through ClearRows and InsertMessage.
 */
using System;
using System.Drawing;
using Color = System.Drawing.Color;
using System.Windows.Forms;
using Sylenix.Graphics;

using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using Sylenix.Dental;


namespace valneVex.Components
{
	/// <summary>
	/// DataGridView for messages to user with own look in contents
	/// </summary>
	public partial class MessageDataGridView : UserControl
	{
        /// <summary>
        /// Numeric values matter: GetStatusImage and the image list expect Error, Warning and Info
        /// in the order 0, 1, 2.
        /// </summary>
        public enum MessageType
        {
            Error = 0,
            Warning = 1,
            Info =2,
            /// <summary>
            /// Information is an alias with the same value as Info, so every switch case on Info
            /// also covers Information.
            /// </summary>
            Information = Info
        }

        public ProfileObjectListView ObjectListView { get { return mOLV; } }
        private ProfileObjectListView mOLV = null;

        protected InterfaceListView.OLVColumn olvMessageTypeImage;
        protected InterfaceListView.OLVColumn olvMessageText;
        protected InterfaceListView.OLVColumn olvMessageID;

        private ImageList mImageDisplayList = null;

        /// <summary>
        /// Guards Dispose(bool) so that the cleanup and base.Dispose run once, even when both
        /// Dispose() and the finalizer reach it.
        /// </summary>
        private bool mHasBeenDisposed = false;

        #region Construction and Initialization

        private void InitializeDataGridView()
        {
            mOLV = new ProfileObjectListView();
            this.Controls.Add(mOLV);
            mOLV.Dock = DockStyle.Fill;
            mOLV.ShowHeaderInAllViews = true;
            // Column headers are hidden, so the translated column titles set in the constructors
            // are not shown as headers.
            mOLV.HeaderStyle = ColumnHeaderStyle.None;
            mOLV.CheckBoxes = false;

            mOLV.MultiSelect = true;
            mOLV.ShowItemToolTips = true;
            mOLV.ShowGroups = true;
            mOLV.ShowCommandMenuOnRightClick = false;
            mOLV.HasCollapsibleGroups = false;

            // An empty list shows no placeholder text.
            mOLV.EmptyListMsg = string.Empty;

            mImageDisplayList = new ImageList();
            mImageDisplayList.ImageSize = new Size(24, 24);
            // The keys "Error", "Warning" and "Information" are the TitleImage names that the
            // group formatters assign. Their insertion order (0, 1, 2) is what GetStatusImage
            // indexes by.
            mImageDisplayList.Images.Add("Error", Globals.GetOverlayBitmap("groupError.png", true));
            mImageDisplayList.Images.Add("Warning", Globals.GetOverlayBitmap("groupWarning.png", true));
            mImageDisplayList.Images.Add("Information", Globals.GetOverlayBitmap("infoIcon.png", true));

            mOLV.GroupImageList = mImageDisplayList;
        }

        /// <summary>
        /// Maps a message to its image by list position. Error gives index 0 and Warning gives 1.
        /// Any other value, Info included, falls to index 2. A null item returns null.
        /// </summary>
        private Image GetStatusImage(MessageItem mItem)
        {
            if (mItem == null)
            {
                return null;
            }

            Image imgAdd = null;
            if (mItem.ItemMsgType == MessageType.Error)
            {
                imgAdd = mImageDisplayList.Images[0];
            }
            else if (mItem.ItemMsgType == MessageType.Warning)
            {
                imgAdd = mImageDisplayList.Images[1];
            }
            else
            {
                imgAdd = mImageDisplayList.Images[2];
            }
            return imgAdd;
        }
        #endregion


        #region Private Member
        #endregion

        #region Construction / Destruction

        public MessageDataGridView()
		{
            // The font is set before InitializeComponent so the designer's font-based
            // AutoScaleMode scales from the message-box font.
            this.Font = SystemFonts.MessageBoxFont;

            InitializeComponent();
            InitializeDataGridView();

            olvMessageTypeImage = new InterfaceListView.OLVColumn();
            olvMessageText = new InterfaceListView.OLVColumn();
            // A null ID column marks this as a control without IDs. InsertMessage checks this to
            // decide whether to keep the ID.
            olvMessageID = null;

            olvMessageText.AspectName = "ItemText";
            olvMessageText.Text = valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Msg_Title_Message", "Message");
            olvMessageText.TextAlign = HorizontalAlignment.Left;
            olvMessageText.FillsFreeSpace = true;
            olvMessageText.FillsFreeLastColumnSpace = true;

            olvMessageTypeImage.AspectName = "ItemMsgType";
            olvMessageTypeImage.Text = valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("General_Status", "Status");
            // Width, MinimumWidth and MaximumWidth of 0 keep the type column hidden. Its values
            // still serve as group keys and as input to the group formatter.
            olvMessageTypeImage.Width = 0;
            olvMessageTypeImage.MinimumWidth = 0;
            olvMessageTypeImage.MaximumWidth = 0;

            olvMessageTypeImage.AspectGetter = delegate(object x)
            {
                if (x == null) {
                    return null;
                }
                // Returns the MessageType enum value itself, not a string, so the group formatter
                // can cast group.Key back to MessageType.
                return (x as MessageItem).ItemMsgType;
            };
            olvMessageTypeImage.AspectToStringConverter = delegate(object x)
            {
                if (x == null) {
                    return null;
                }
                // Values outside the enum fall to the default branch and give null. Information
                // prints as "Info" because it shares Info's value.
                MessageType type = (MessageType)(x);
                switch (type)
                {
                    case MessageType.Error:
                        return "Error";
                    case MessageType.Info:
                        return "Info";
                    case MessageType.Warning:
                        return "Warning";
                    default:
                        return null;
                }
            };

            // Translates the group key into an image-list key. Info maps to "Information", the
            // name it was added under. Unknown or null keys leave the title image unset.
            olvMessageTypeImage.GroupFormatter = delegate(InterfaceListView.OLVGroup group, InterfaceListView.GroupingParameters parms)
            {
                if (group.Key == null) {
                    return;
                }
                switch ((MessageType)group.Key)
                {
                    case MessageType.Error:
                        group.TitleImage = "Error";
                        break;
                    case MessageType.Info:
                        group.TitleImage = "Information";
                        break;
                    case MessageType.Warning:
                        group.TitleImage = "Warning";
                        break;
                    default:
                        return;
                }
            };

            // Both the visible Columns list and the AllColumns list are cleared and refilled in
            // the same order, type then text, so they stay in step.
            mOLV.Columns.Clear();
            mOLV.AllColumns.Clear();
            mOLV.AllColumns.Add(olvMessageTypeImage);
            mOLV.AllColumns.Add(olvMessageText);
            mOLV.Columns.Add(olvMessageTypeImage);
            mOLV.Columns.Add(olvMessageText);
        }

        /// <summary>
        /// this() runs first, so mOLV and the text and type columns already exist when the ID
        /// column is added here. The title is translated from columnIDTitleTag, falling back to
        /// columnIDTitle.
        /// </summary>
        public MessageDataGridView(string columnIDTitle, string columnIDTitleTag, bool groupByID) : this()
		{
            olvMessageID = new InterfaceListView.OLVColumn();
            olvMessageID.AspectName = "ItemID";
            olvMessageID.Text = valneVex.AppLogic.MultiLanguageUtil.TranslateStringID(columnIDTitleTag, columnIDTitle);
            olvMessageID.TextAlign = HorizontalAlignment.Left;

            // When groupByID is true, the ID column is hidden and becomes the grouping column in
            // place of the type column.
            if (groupByID)
            {
                olvMessageID.Width = 0;
                olvMessageID.MinimumWidth = 0;
                olvMessageID.MaximumWidth = 0;

                olvMessageID.AspectGetter = delegate(object x)
                {
                    if (x == null) {
                        return null;
                    }
                    // Builds a group key from a translated type label and the ID. For example, a
                    // Warning with ItemID "17" gives "Warning - 17", if the translation returns
                    // "Warning". Info items return null, so they get a null key and no title
                    // image.
                    switch ((x as MessageItem).ItemMsgType)
                    {
                        case MessageType.Error:
                            return valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error") + " - " + (x as MessageItem).ItemID;
                        case MessageType.Warning:
                            return valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Msg_Title_Warning", "Warning") + " - " + (x as MessageItem).ItemID;
                        default:
                            return null;
                    }
                };

                olvMessageID.AspectToStringConverter = delegate(object x)
                {
                    if (x == null) {
                        return null;
                    }
                    return x as string;
                };

                olvMessageID.GroupFormatter = delegate(InterfaceListView.OLVGroup group, InterfaceListView.GroupingParameters parms)
                {
                    if (group.Key == null) {
                        return;
                    }
                    string name = (string)(group.Key);
                    // The image is picked by testing whether the key contains the translated
                    // label. Error is tested before Warning, and keys that match neither keep no
                    // image.
                    if (name.Contains(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error")))
                    {
                        group.TitleImage = "Error";
                    }
                    else if (name.Contains(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Msg_Title_Warning", "Warning")))
                    {
                        group.TitleImage = "Warning";
                    }
                };

                // The type column is dropped from both lists, so only the ID and text columns
                // remain.
                mOLV.Columns.Clear();
                mOLV.AllColumns.Clear();
                mOLV.AllColumns.Add(olvMessageID);
                mOLV.AllColumns.Add(olvMessageText);
                mOLV.Columns.Add(olvMessageID);
                mOLV.Columns.Add(olvMessageText);
            }
            else
            {
                // Without grouping by ID, the type column stays. The ID column is appended to both
                // lists, and display indexes place it before the text column on screen.
                mOLV.AllColumns.Add(olvMessageID);
                mOLV.Columns.Add(olvMessageID);
                olvMessageID.DisplayIndex = 1;
                olvMessageText.DisplayIndex = 2;
            }
        }

        #endregion

        #region Member Functions

        protected void ClearRows()
        {
            mOLV.ClearObjects();
        }

        /// <summary>
        /// Controls built without an ID column drop msgID and store an empty ID through the
        /// two-argument overload. Every item is created black.
        /// </summary>
        protected void InsertMessage(valneVex.Components.MessageDataGridView.MessageType msgType, String msgText, String msgID)
        {
            if (olvMessageID == null)
            {
                InsertMessage(msgType, msgText);
            }
            else
            {
                MessageItem aItem = new MessageItem(msgType, msgText, msgID, Color.Black);

                mOLV.AddObject(aItem);
            }
        }

        protected void InsertMessage(valneVex.Components.MessageDataGridView.MessageType msgType, String msgText)
        {
            MessageItem aItem = new MessageItem(msgType, msgText, string.Empty, Color.Black);

            mOLV.AddObject(aItem);
        }

        private SizeF mCurrentScaleFactor = new SizeF(1, 1);

        /// <summary>
        /// Records the factor only while the stored value is still (1,1), so the first non-unit
        /// scaling sticks. For example, a first call with 1.25 stores 1.25, and later calls with
        /// other factors are ignored.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            if (mCurrentScaleFactor.Width == 1 && mCurrentScaleFactor.Height == 1)
            {
                mCurrentScaleFactor = new SizeF(mCurrentScaleFactor.Width * factor.Width, mCurrentScaleFactor.Height * factor.Height);
            }
        }

        public SizeF CurrentScalingFactor
        {
            get { return mCurrentScaleFactor; }
        }
        #endregion

        /// <summary>
        /// The finalizer passes false, so only the flag is set and the base runs. Managed children
        /// are not touched.
        /// </summary>
        ~MessageDataGridView()
        {
            Dispose(false);
        }
        #region IDisposable Members

        /// <summary>
        /// Hides Control.Dispose with new. A call through a Control or IDisposable reference
        /// therefore reaches the base method instead, which still ends in the override below.
        /// </summary>
        public new void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (mHasBeenDisposed) {
                return;
            }

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // The references are nulled after disposal. Any later use of ObjectListView,
                // ClearRows or InsertMessage then gets null instead of a disposed object.
                if (mOLV != null)
                {
                    mOLV.Dispose();
                    mOLV = null;
                }
                if (mImageDisplayList != null)
                {
                    mImageDisplayList.Dispose();
                    mImageDisplayList = null;
                }
            }

            mHasBeenDisposed = true;

            base.Dispose(disposing);
        }

        #endregion
    }
}
