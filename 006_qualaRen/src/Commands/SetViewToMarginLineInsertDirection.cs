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
    /// Class SetViewToMarginLineInsertDirection.
    /// </summary>
    public class SetViewToMarginLineInsertDirection : Command
    {
        private Sylenix.Dental.NestedPart mPart = null;
        private Sylenix.Dental.PrepLine mPrep = null;
        private bool mOpposite = false;

        /// <summary>
        /// Constructor.
        /// </summary>
        public SetViewToMarginLineInsertDirection()
        {
            commandMessage.UpdateImmediately = false;
            commandMessage.LockMessage = MultiLanguageUtil.TranslateStringID("Command_General_Locked", "Part is locked - please unlock.");
            commandMessage.ErrorMessage =
            MultiLanguageUtil.TranslateStringID("Command_SetViewToInsertDirection_ErrorMessage", "Could not rotate view to insertion direction of preparation line.");
            commandMessage.SuccessMessage =
                MultiLanguageUtil.TranslateStringID("Command_SetViewToInsertDirection_MainMessage", "View rotated to insertion direction of preparation line.");
            commandMessage.MessageType = CommandMessage.MessageTypeEnum.UserRemark;
        }

        /// <summary>
        /// GetLabel.
        /// </summary>
        /// <param name="cc">The command context.</param>
        /// <returns>System.String.</returns>
        /// <summary>
        /// With opposite the view looks along the insertion direction instead of against it.
        /// </summary>
        public SetViewToMarginLineInsertDirection(bool opposite)
            : this()
        {
            mOpposite = opposite;
        }

        public static String GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_Prep_SetViewToInsertDir", "Rotate view to insertion direction");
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
            // Enabled only with no operation window open and exactly one preparation line
            // selected.
            return StatusUtil.IsExactlyOneObjectSelected<Sylenix.Dental.PrepLine>(cc);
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
            mPrep = null;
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
                mPrep = StatusUtil.ExactlyOneObjectSelected<Sylenix.Dental.PrepLine>(cc);
                if (mPrep == null)
                {
                    FireCommandEnded();
                    return false;
                }

                // The preparation line's direction is held in part space, so the owning nested
                // part is needed to map it into the world.
                mPart = mCc.Model.FindPartOf(mPrep);
                if (mPart == null || mPart.Part == null)
                {
                    FireCommandEnded();
                    return false;
                }

                // A zero-length direction means none was set for this line.
                Vector3d dir = mPrep.InsertionDirection;
                if (dir.Length == 0)
                {
                    // With no direction set, the fallback is the part's local negative Z axis,
                    // brought back through the inverse of the base transformation into the part's
                    // own frame.
                    dir = mPart.Part.BaseTransformation.Inverse() * new Vector3d(0, 0, -1);
                }

                // The direction is negated so the camera looks against the insertion direction,
                // and is then mapped from part space into world space.
                dir = mPart.PartToWorldTransformation * (mOpposite ? dir : dir * -1);
                ((Sylenix.Graphics.Scene)mCc.Scene).SetCustomViewDirection(dir.X, dir.Y, dir.Z, GraphicViewUtilities.GetGraphicViewPivotPoint());

                // The message type is raised from UserRemark to Information only on success, so
                // the success message is shown.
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
            // Both the error path and the early exits end the command, so the command handler is
            // never left waiting.
            FireCommandEnded();
            return false;
        }
    }
}
