/*
 * Holds a progress report (maximum, current value and state) and converts it to and from a
 * progressmsg element. The numbers are stored in the max, prg and stat attributes.
 */
using System;
using System.Xml;
using System.Globalization;

namespace qualaRen.API
{
    /// <summary>
    /// Error and Success are aliases for DoneWithError (1) and DoneWithSuccess (2), so they
    /// serialise to the same numbers.
    /// </summary>
    public enum ProgressStatus { Progressing, DoneWithError, DoneWithSuccess, Error = DoneWithError, Success = DoneWithSuccess };

    public class ProgressMessage
    {
        private double mMaxValue;
        private double mProgressValue;
        private ProgressStatus mStatus;

        public double MaxValue
        {
            get { return mMaxValue; }
            set { mMaxValue = value; }
        }

        public double ProgressValue
        {
            get { return mProgressValue; }
            set { mProgressValue = value; }
        }

        public ProgressStatus Status
        {
            get { return mStatus; }
            set { mStatus = value; }
        }

        /// <summary>
        /// Builds an element from a new document without appending it there. Invariant culture
        /// makes the decimal separator a dot. Example: max 100, value 42.5 and DoneWithSuccess give
        /// &lt;progressmsg max="100" prg="42.5" stat="2" /&gt;. Returns null if building fails.
        /// </summary>
        public XmlNode ToXML()
        {
            XmlElement resultNode = null;

            try
            {
                var doc = new XmlDocument();
                resultNode = doc.CreateNode(XmlNodeType.Element, "progressmsg", "") as XmlElement;
                resultNode.SetAttribute("max", mMaxValue.ToString(CultureInfo.InvariantCulture));
                resultNode.SetAttribute("prg", mProgressValue.ToString(CultureInfo.InvariantCulture));
                resultNode.SetAttribute("stat", ((int)Status).ToString());
            }
            catch (Exception exp)
            {
                var msg = exp.Message;
                return null;
            }

            return resultNode;
        }

        /// <summary>
        /// Returns false with no changes for another element name. Attribute names match in any
        /// case, and missing ones keep their current values. A non-numeric max or prg makes
        /// Double.Parse throw.
        /// </summary>
        public bool FromXML(XmlNode node)
        {
            var nodeName = node.Name;
            if (nodeName.ToLowerInvariant() != "progressmsg")
            {
                return false;
            }

            var docAttributes = node.Attributes;
            foreach (XmlAttribute attribute in docAttributes)
            {
                var attributeName = attribute.Name.ToLowerInvariant();
                if (attributeName == "max")
                {
                    mMaxValue = Double.Parse(attribute.Value, CultureInfo.InvariantCulture);
                }
                else if (attributeName == "prg")
                {
                    mProgressValue = Double.Parse(attribute.Value, CultureInfo.InvariantCulture);
                }
                else if (attributeName == "stat")
                {
                    Int32 status = 0;
                    // An unparseable stat leaves the status unchanged; any integer other than 1 or
                    // 2 maps to Progressing.
                    if (Int32.TryParse(attribute.Value, out status))
                    {
                        switch (status)
                        {
                            case 0:
                            default:
                                this.Status = ProgressStatus.Progressing;
                                break;
                            case 1:
                                this.Status = ProgressStatus.DoneWithError;
                                break;
                            case 2:
                                this.Status = ProgressStatus.DoneWithSuccess;
                                break;
                        }
                    }
                }
            }

            return true;
        }
    }
}
