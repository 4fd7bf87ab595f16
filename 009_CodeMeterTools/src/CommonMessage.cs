using System;

namespace CodeMeterTools
{
    /// <summary>
    /// Carries a numeric code, a text and a type, which usually holds the name of the calling
    /// function.
    /// </summary>
    public class CommonMessage
    {
        /// <summary>
        /// Create a new CommonMessage with a given code, text and type
        /// </summary>
        /// <param name="code"></param>
        /// <param name="text"></param>
        /// <param name="type"></param>
        public CommonMessage(int code, string text, string type)
        {
            Code = code;
            Text = text;
            Type = type;
        }

        private int code;
        /// <summary>
        /// Code to describe a message
        /// </summary>
        public int Code
        {
            get { return code; }
            set { code = value; }
        }

        private string text;
        /// <summary>
        /// Some additional text or comment to a message
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        private string type;
        /// <summary>
        /// A type of a message, most time a function name of any module
        /// </summary>
        public string Type
        {
            get { return type; }
            set { type = value; }
        }
    }
}
