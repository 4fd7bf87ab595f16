/*
 * Holds a status word plus an ordered list of key/value parameters and converts them to and from a
 * statusmsg element. The word goes in the type attribute, and each pair becomes a param element
 * with key and val children under params. HyperDentInstance parses incoming status requests with
 * it and drops its connection on the word goodbye.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace qualaRen.API
{
    public class StatusMessage
    {
        private String mMessage = "";
        /// <summary>
        /// Created on first access through MessageParams, so the getter returns null only if null
        /// was assigned through the setter.
        /// </summary>
        private List<KeyValuePair<string, string>> mMessageParams;

        public String Message
        {
            get { return mMessage; }
            set { mMessage = value; }
        }

        public List<KeyValuePair<string, string>> MessageParams
        {
            get
            {
                if (mMessageParams == null)
                {
                    mMessageParams = new List<KeyValuePair<string, string>>();
                }
                return mMessageParams;
            }
            set { mMessageParams = value; }
        }

        /// <summary>
        /// Used before FromXML fills the object; Message stays empty.
        /// </summary>
        internal StatusMessage() { }

        public void AddParam(string key, string value)
        {
            MessageParams.Add(new KeyValuePair<string,string>(key, value));
        }

        public StatusMessage(string message)
        {
            this.Message = message;
        }

        /// <summary>
        /// Example: message ready with pair (job, 7) gives &lt;statusmsg
        /// type="ready"&gt;&lt;params&gt;&lt;param&gt;&lt;key&gt;job&lt;/key&gt;&lt;val&gt;7&lt;/val&gt;&lt;/param&gt;&lt;/params&gt;&lt;/statusmsg&gt;.
        /// A params element is written even for an empty list. Returns null if building fails.
        /// </summary>
        public XmlNode ToXML()
        {
            XmlElement resultNode = null;

            try
            {
                var doc = new XmlDocument();
                resultNode = doc.CreateNode(XmlNodeType.Element, "statusmsg", "") as XmlElement;
                resultNode.SetAttribute("type", this.Message);
                var paramsNode = resultNode.AppendChild(doc.CreateNode(XmlNodeType.Element, "params", ""));
                foreach (var pair in this.MessageParams)
                {
                    var paramNode = paramsNode.AppendChild(doc.CreateNode(XmlNodeType.Element, "param", ""));
                    var keyNode = paramNode.AppendChild(doc.CreateNode(XmlNodeType.Element, "key", ""));
                    keyNode.InnerText = pair.Key;
                    var valNode = paramNode.AppendChild(doc.CreateNode(XmlNodeType.Element, "val", ""));
                    valNode.InnerText = pair.Value;
                }
            }
            catch (Exception exp)
            {
                var msg = exp.Message;
                return null;
            }

            return resultNode;
        }

        /// <summary>
        /// Returns false for another element name. Parsed pairs are appended to the existing list,
        /// so parsing twice into one object accumulates them. Duplicate keys are kept.
        /// </summary>
        public bool FromXML(XmlNode node)
        {
            var nodeName = node.Name;
            if (nodeName.ToLowerInvariant() != "statusmsg")
            {
                return false;
            }

            var docAttributes = node.Attributes;
            foreach (XmlAttribute attribute in docAttributes)
            {
                var attributeName = attribute.Name.ToLowerInvariant();
                if (attributeName == "type")
                {
                    this.Message = attribute.Value;
                }
            }

            // Names match in any letter case. The break stops after the first params child, so
            // later ones are ignored.
            for (var child = node.FirstChild; child != null; child = child.NextSibling)
            {
                var childName = child.Name.ToLowerInvariant();
                if (childName == "params")
                {
                    var item = child.FirstChild;
                    while (item != null)
                    {
                        if (item.Name.ToLowerInvariant() == "param")
                        {
                            string key = null;
                            string val = null;

                            for (var body = item.FirstChild; body != null; body = body.NextSibling)
                            {
                                var bodyName = body.Name.ToLowerInvariant();
                                if (bodyName == "key")
                                {
                                    key = body.InnerText;
                                }
                                else if (bodyName == "val")
                                {
                                    val = body.InnerText;
                                }
                            }

                            // A param missing either key or val is dropped. If a child repeats,
                            // its last occurrence wins.
                            if (key != null && val != null)
                            {
                                this.MessageParams.Add(new KeyValuePair<string,string>(key, val));
                            }
                        }
                        item = item.NextSibling;
                    }

                    break;
                } // end if params
            }

            return true;
        }

    }
}
