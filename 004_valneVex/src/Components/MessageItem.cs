/*
 * One message row for MessageDataGridView: its type, text, ID and colour. The list view columns
 * read them through the property names "ItemMsgType", "ItemText" and "ItemID". ToString returns
 * the text only.
 */
using System.Drawing;


namespace valneVex.Components
{
    public class MessageItem
    {
        private MessageDataGridView.MessageType mMsgType;
        private string mText = string.Empty;
        private string mID = string.Empty;
        private Color mColor = Color.Black;

        public string ItemText { get { return this.mText; } set { this.mText = value; } }
        public string ItemID { get { return this.mID; } set { this.mID = value; } }
        public Color ItemColor { get { return this.mColor; } set { this.mColor = value; } }
        public MessageDataGridView.MessageType ItemMsgType { get { return this.mMsgType; } set { this.mMsgType = value; } }

        public MessageItem(MessageDataGridView.MessageType msgType, string text, string id, Color color)
        {
            ItemMsgType = msgType;
            ItemText = text;
            ItemID = id;
            ItemColor = color;
        }

        public override string ToString()
        {
            return this.ItemText;
        }
    }
}
