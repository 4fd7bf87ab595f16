/*
 * Centers one selected nested part as an undoable-style command step. PreExecute accepts only an
 * unlocked NestedPart as the sole selection and keeps it, along with the context model, in fields.
 * Execute calls the part's own centering and sets the message type. PostExecute clears both
 * fields, so Execute depends on a successful PreExecute on the same instance.
 */
using Sylenix.Dental;
using valneVex.Commands;
using Sylenix.Utils;
using System.Windows.Forms;
using valneVex;
using valneVex.AppLogic;

namespace qualaRen.Commands
{
    public class CenterPart : Command
    {
        private NestedPart mPart;
        private DomainModel mModel;

        public CenterPart()
        {
            commandMessage.UpdateImmediately = false;

            commandMessage.LockMessage = MultiLanguageUtil.TranslateStringID("Command_General_Locked", "Part is locked - please unlock.");
            commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID("Command_CenterPart_ErrorMessage", "Part could not be centered.");
            commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_CenterPart_MainMessage", "Part centered.");
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Form_Operation_TiltPart_CenterPart", "Center part");
        }

        public override bool PreExecute(CommandContext cc)
        {
            // Both an empty selection and a multiple selection reject the command before any cast
            // or lock check.
            if (cc.Selection.Size != 1)
                return false;

            object[] objects = (object[])cc.Selection.GetObjects();

            mPart = objects[0] as NestedPart;
            if (mPart != null)
            {
                // A locked part stops the command with an info-type message rather than an error.
                if (mPart.ProcessStatus == ProcessStatus.pimfDental_PsLocked)
                {
                    commandMessage.MessageType = CommandMessage.MessageTypeEnum.commandMessage_Info;
                    return false;
                }
            }
            else
                return false;

            mModel = cc.Model;

            return true;
        }

        public override void PostExecute(CommandContext cc)
        {
            mPart = null;
            mModel = null;
        }

        public override bool Execute(CommandContext cc)
        {
            // The success path and the exception path each make exactly one FireCommandEnded call
            // and return true, so only the message type tells success from failure.
            try
            {
                mPart.CenterPart();

                commandMessage.MessageType = CommandMessage.MessageTypeEnum.commandMessage_Success;

                FireCommandEnded();
                return true;
            }
            catch (System.Exception e)
            {
                // Exceptions from centering are shown to the user in a localized error box instead
                // of propagating.
                LocString locTitle = new LocString("Msg_Title_Error", "Error");
                valneVex.Globals.ShowMessageBox(e.Message, new object[] { locTitle.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error });
                commandMessage.MessageType = CommandMessage.MessageTypeEnum.commandMessage_Error;
            }

            FireCommandEnded();
            return true;
        }
    }
}
