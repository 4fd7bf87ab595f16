/*
 * Carries the pieces of a Windows Forms message box: a localized caption and message, optional
 * key/value parameters, an optional text suffix, the buttons and the icon. All values are set once
 * by a constructor and then only read through get-only properties. The three larger constructors
 * chain to the four-argument one and then fill in their optional fields, so any optional field
 * that a constructor does not take stays null.
 */
using Sylenix.Utils;
using System.Collections.Generic;
using System.Windows.Forms;

namespace valneVex.AppLogic
{
    public class InitMessage
    {
        private LocString              lsCaption;
        private LocString              lsMessage;
        /// <summary>
        /// The caller's dictionary reference is stored as is, so later changes the caller makes to
        /// it show through MessageParameters.
        /// </summary>
        private Dictionary<string,string> strMessageParameters;
        private string                 strMessageSuffix;
        private MessageBoxButtons      mbButtons;
        private MessageBoxIcon         mbIcon;

        public LocString Caption { get { return lsCaption; } }
        public LocString Message { get { return lsMessage; } }
        public Dictionary<string, string> MessageParameters { get { return strMessageParameters; } }
        public string MessageSuffix { get { return strMessageSuffix; } }
        public MessageBoxButtons Buttons { get { return mbButtons; } }
        public MessageBoxIcon Icon { get { return mbIcon; } }

        /// <summary>
        /// Base constructor; the other three call it first, so caption, message, buttons and icon
        /// are always set the same way.
        /// </summary>
        public InitMessage(LocString caption, LocString message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            lsCaption = caption;
            lsMessage = message;
            mbButtons = buttons;
            mbIcon = icon;
        }

        public InitMessage(LocString caption, LocString message, Dictionary<string, string> messageParameters, MessageBoxButtons buttons, MessageBoxIcon icon) : this(caption, message, buttons, icon)
        {
            strMessageParameters = messageParameters;
        }

        public InitMessage(LocString caption, LocString message, string messageSuffix, MessageBoxButtons buttons, MessageBoxIcon icon) : this(caption, message, buttons, icon)
        {
            strMessageSuffix = messageSuffix;
        }
        /// <summary>
        /// The only constructor that sets both optional fields together.
        /// </summary>
        public InitMessage(LocString caption, LocString message, Dictionary<string,string> messageParameters, string messageSuffix, MessageBoxButtons buttons, MessageBoxIcon icon) : this(caption, message, buttons, icon)
        {
            strMessageParameters = messageParameters;
            strMessageSuffix = messageSuffix;
        }

    }
}
