// Language Support
using Sylenix.Utils;
using valneVex.AppLogic;
using valneVex.Commands;
using System;
using System.Text;
using Sylenix.Dental;
using Sylenix.Graphics;
using Sylenix.Geo;
using System.Windows.Forms;

namespace qualaRen.Commands
{
    /// <summary>
    /// Class SetPartOcclusalInsertDirection.
    /// </summary>
    public class SetPartOcclusalInsertDirection : Command
    {
        private Sylenix.Dental.NestedPart mPart = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        public SetPartOcclusalInsertDirection()
        {
            commandMessage.UpdateImmediately = false;
            commandMessage.LockMessage = MultiLanguageUtil.TranslateStringID("Command_General_Locked", "Part is locked - please unlock.");
            commandMessage.ErrorMessage =
                MultiLanguageUtil.TranslateStringID("Command_SetOcclusalInsertDirection_ErrorMessage", "Could not set occlusal insertion direction of part to users view direction.");
            commandMessage.SuccessMessage =
                MultiLanguageUtil.TranslateStringID("Command_SetOcclusalInsertDirection_MainMessage", "Occlusal insertion direction of part was set to users view direction.");
            commandMessage.MessageType = CommandMessage.MessageTypeEnum.UserRemark;
        }

        /// <summary>
        /// GetLabel.
        /// </summary>
        /// <param name="cc">The command context.</param>
        /// <returns>System.String.</returns>
        public static String GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_Part_SetOccInsertDir", "Set occlusal insertion direction");
        }

        /// <summary>
        /// Determines whether this instance can be executed the specified cc.
        /// </summary>
        /// <param name="cc">The command context.</param>
        /// <returns><c>true</c> if this instance can be executed; otherwise, <c>false</c>.</returns>
        public static bool CanBeExecuted(CommandContext cc)
        {
            if (StatusUtil.OperationWindowShowing())
            {
                return false;
            }
            // Only one free nested part may be selected, which excludes locked parts.
            return StatusUtil.IsExactlyOneFreeObjectSelected<Sylenix.Dental.NestedPart>(cc);
        }

        /// <summary>
        /// Always call at start of Execute.
        /// </summary>
        /// <param name="cc">The command context.</param>
        /// <returns><c>true</c> if this instance can be executed; otherwise, <c>false</c>.</returns>
        public override bool PreExecute(CommandContext cc)
        {
            if (!CanBeExecuted(cc))
            {
                return false;
            }
            mCc = cc;
            return true;
        }

        /// <summary>
        /// PostExecute.
        /// </summary>
        /// <param name="cc">The command context.</param>
        public override void PostExecute(CommandContext cc)
        {
            mCc = null;
            mPart = null;
        }

        /// <summary>
        /// Execute.
        /// </summary>
        /// <param name="cc">The command context.</param>
        /// <returns><c>true</c> if this instance can be executed; otherwise, <c>false</c>.</returns>
        public override bool Execute(CommandContext cc)
        {
            try
            {
                // get view direction
                Vector3d viewDirection = null;
                Point3d viewPos = null;
                ((Sylenix.Graphics.Scene)mCc.Scene).GetViewRayAt(0, 0, out viewPos, out viewDirection);

                // CanBeExecuted has already checked the selection, so mPart is not tested for null
                // here.
                mPart = StatusUtil.ExactlyOneFreeObjectSelected<Sylenix.Dental.NestedPart>(cc);
                // The view direction is in world space, but the part stores it in its own frame,
                // so the inverse part-to-world transform converts it.
                Matrix3d inverseTrans = mPart.PartToWorldTransformation.Inverse();
                mPart.Part.OcclusalInsertionDirection = inverseTrans * viewDirection;

                ((Sylenix.Graphics.Scene)mCc.Scene).raise_ScenePaint();

                commandMessage.MessageType = CommandMessage.MessageTypeEnum.Information;
                FireCommandEnded();
                return true;
            }
            catch (Exception ex)
            {
                LocString s = new LocString("Msg_Title_Error", "Error");
                valneVex.Globals.ShowMessageBox(ex.Message, new object[] { s.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Hand });
                commandMessage.MessageType = CommandMessage.MessageTypeEnum.Error;
            }
            FireCommandEnded();
            return false;
        }
    }
}
