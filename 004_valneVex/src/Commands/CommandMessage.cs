/*
 * Carries one user-facing message from a command together with its kind. Each typed message
 * property stores its text and also sets MessageType, so the property assigned last decides which
 * text GetMessage returns. Setting MessageType directly switches between the stored texts without
 * changing any of them. UpdateImmediately, HasInformationText and MarkInfoStack are plain stored
 * values that have no effect inside this class.
 */
namespace valneVex.Commands
{
    public class CommandMessage
    {
        #region message properties
        /// <summary>
        /// Only six distinct values exist. Every other name is an alias with the same numeric value
        /// as one of them, so comparisons and the switch in GetMessage treat an alias exactly like
        /// its target. For example, WARNING behaves as Error and commandMessage_Info behaves as
        /// Lock, not Success. ToString on such a value may print any of the names that share it.
        /// </summary>
        public enum MessageTypeEnum
        {
            None,
            Lock,
            Success,
            Error,
            Interaction,
			Support,
            // Other spellings used by the commands, one meaning each.
            Undefined = None, NONE = None, Neutral = None, Ready = None, NORMAL = None,
            eCM_None = None, commandMessage_Dummy = None, UserRemark = None,
            commandMessage_Info = Lock,
            SUCCESS = Success, Info = Success, InfoShort = Success, Information = Success,
            eCM_Info = Success, commandMessage_Success = Success, IMPORTEXPORT = Success,
            ERROR = Error, eCM_Error = Error, commandMessage_Error = Error, WARNING = Error,
            Input = Interaction, UserInteraction = Interaction, UserInteractionRequired = Interaction,
            InteractionInformation = Interaction, VALIDATION = Interaction, PROMPT = Interaction,
            QUESTION_ON_INFOTEXTFIELD = Interaction
        }
		/// <summary>
		/// Starts true, while the other flags start false and zero.
		/// </summary>
		private bool updateImmediately = true;
		public bool UpdateImmediately
		{
			get { return updateImmediately; }
			set { updateImmediately = value; }
		}
        private bool hasInformationText;
        public bool HasInformationText
        {
            get { return hasInformationText; }
            set { hasInformationText = value; }
        }

        private int markInfoStack;
        public int MarkInfoStack
        {
            get { return markInfoStack; }
            set { markInfoStack = value; }
        }
        private MessageTypeEnum messageType;
        public MessageTypeEnum MessageType
        {
            get { return messageType; }
            set { messageType = value; }
        }
        private string lockMessage;
        /// <summary>
        /// Assigning any of the message texts also changes the type. For example, setting
        /// ErrorMessage and then LockMessage keeps both texts, but GetMessage returns the lock
        /// text.
        /// </summary>
        public string LockMessage
        {
            get { return lockMessage; }
            set
            {
                lockMessage = value;
                messageType = MessageTypeEnum.Lock;
            }
        }
        private string successMessage;
        public string SuccessMessage
        {
            get { return successMessage; }
            set
            {
                successMessage = value;
                messageType = MessageTypeEnum.Success;
            }
        }
        private string errorMessage;
        public string ErrorMessage
        {
            get { return errorMessage; }
            set
            {
                errorMessage = value;
                messageType = MessageTypeEnum.Error;
            }
        }
        private string userInteractionMessage;
        public string UserInteractionMessage
        {
            get { return userInteractionMessage; }
            set
            {
                userInteractionMessage = value;
                messageType = MessageTypeEnum.Interaction;
            }
        }
		private string supportMessage;
		public string SupportMessage
		{
			get { return supportMessage; }
			set
			{
				supportMessage = value;
				messageType = MessageTypeEnum.Support;
			}
		}
        #endregion

        public CommandMessage()
        {
            // All texts start empty rather than null, so GetMessage returns null only if a caller
            // has assigned null to one of the properties.
            this.messageType = MessageTypeEnum.None;
            this.lockMessage = string.Empty;
            this.successMessage = string.Empty;
            this.errorMessage = string.Empty;
            this.userInteractionMessage = string.Empty;
			this.supportMessage = string.Empty;
        }

        public string GetMessage()
        {
            switch (this.messageType)
            {
                case MessageTypeEnum.None: return string.Empty;
                case MessageTypeEnum.Lock: return lockMessage;
                case MessageTypeEnum.Success: return successMessage;
                case MessageTypeEnum.Error: return errorMessage;
                case MessageTypeEnum.Interaction: return userInteractionMessage;
                case MessageTypeEnum.Support: return supportMessage;
                // Reached only when an integer outside the six defined values is cast to
                // MessageTypeEnum.
                default: return string.Empty;
            }
        }
    }
}
