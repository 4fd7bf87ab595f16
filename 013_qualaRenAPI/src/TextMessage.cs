/*
 * Holds a text line with a level, a severity and an overwrite-last flag. It converts them to and
 * from a txtmsg element, with the flags as numeric attributes and the text as content.
 */
using System;
using System.Xml;

namespace qualaRen.API
{
    /// <summary>
    /// CalculatorTrace equals UserMessage (1). Information and Notification equal Std (0), and
    /// msError, MsgError, Serious and SeriousError equal Error (2), so aliases serialise to the
    /// same numbers.
    /// </summary>
    public enum MsgLevel { InstanceName, UserMessage, CalculatorTrace = UserMessage };
    public enum MsgSeverity { Std, Warning, Error, Information = Std, Notification = Std, msError = Error, MsgError = Error, Serious = Error, SeriousError = Error };

    public class TextMessage
    {
        private string mText = "";
        /// <summary>
        /// Defaults to UserMessage; severity defaults to Std and overwrite to false.
        /// </summary>
        private MsgLevel mLevel = MsgLevel.UserMessage;
        private MsgSeverity mSeverity;
        private bool mOverwriteLast;

        public string Text
        {
            get { return mText; }
            set { mText = value; }
        }

        public MsgLevel Level
        {
            get { return mLevel; }
            set { mLevel = value; }
        }

        public MsgSeverity Severity
        {
            get { return mSeverity; }
            set { mSeverity = value; }
        }

        public bool OverwriteLast
        {
            get { return mOverwriteLast; }
            set { mOverwriteLast = value; }
        }

        /// <summary>
        /// Example: UserMessage, Warning, overwrite on and text Done give &lt;txtmsg level="1"
        /// severity="1" overwrite="1"&gt;Done&lt;/txtmsg&gt;.
        /// </summary>
        public String ToMessageString()
        {
            var xmlNode = ToXML();
            return xmlNode.OuterXml;
        }

        public XmlNode ToXML()
        {
            XmlElement resultNode = null;

            try
            {
                var doc = new XmlDocument();
                resultNode = doc.CreateNode(XmlNodeType.Element, "txtmsg", "") as XmlElement;
                resultNode.SetAttribute("level", ((int)Level).ToString());
                resultNode.SetAttribute("severity", ((int)Severity).ToString());
                resultNode.SetAttribute("overwrite", OverwriteLast ? "1" : "0");
                resultNode.InnerText = this.Text;
            }
            catch (Exception exp)
            {
                var msg = exp.Message;
                return null;
            }

            return resultNode;
        }

        /// <summary>
        /// Returns false for another element name. Missing or unparseable attributes keep their
        /// current values.
        /// </summary>
        public bool FromXML(XmlNode node)
        {
            var nodeName = node.Name;
            if (nodeName.ToLowerInvariant() != "txtmsg")
            {
                return false;
            }

            var docAttributes = node.Attributes;
            foreach (XmlAttribute attribute in docAttributes)
            {
                var attributeName = attribute.Name.ToLowerInvariant();
                if (attributeName == "level")
                {
                    Int32 level = 0;
                    if (Int32.TryParse(attribute.Value, out level))
                    {
                        // Only 1 means UserMessage; any other integer, such as 0 or 5, gives
                        // InstanceName.
                        this.Level = level == 1 ? MsgLevel.UserMessage : MsgLevel.InstanceName;
                    }
                }
                else if (attributeName == "severity")
                {
                    Int32 severity = 0;
                    if (Int32.TryParse(attribute.Value, out severity))
                    {
                        // Numbers other than 1 and 2 fall back to Std.
                        switch (severity)
                        {
                            case 0:
                            default:
                                this.Severity = MsgSeverity.Std;
                                break;
                            case 1:
                                this.Severity = MsgSeverity.Warning;
                                break;
                            case 2:
                                this.Severity = MsgSeverity.Error;
                                break;
                        }
                    }
                }
                else if (attributeName == "overwrite")
                {
                    // Only 1 or true, in any case, sets the flag; any other value clears it.
                    var val = attribute.Value.ToLowerInvariant();
                    if (val == "1" || val == "true")
                    {
                        this.OverwriteLast = true;
                    }
                    else
                    {
                        this.OverwriteLast = false;
                    }
                }
            }

            // InnerText joins all descendant text, so any child markup is flattened into the text.
            this.Text = node.InnerText;

            return true;
        }
    }
}
