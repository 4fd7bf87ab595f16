/*
 * Reorients the part held by the base class by letting it optimise its inclinations about one tilt
 * axis, chosen when the command is built. Execute wraps the part call in an undo transaction on
 * the model, so the change is undone as one step or rolled back on an exception. A wait cursor
 * shows while it runs. Each path sets the message type and fires the command-ended event once.
 */
using System;
using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.Windows.Dialogs;
using valneVex.Components;
using Sylenix.Geo;
using Sylenix.Dental;
using Sylenix.Utils;

namespace qualaRen.Commands
{
    public class AxisRotationOptimization : PartTrafo
    {
        /// <summary>
        /// Axis chosen at construction; Execute tests only for AxisX, and every other value selects
        /// the Y axis.
        /// </summary>
        private ERotAxis mRotAxis = ERotAxis.AxisX;

        // -------------------------------------------------------------------
        public AxisRotationOptimization(ERotAxis rotAxis)
        {
            mRotAxis = rotAxis;
            commandMessage.UpdateImmediately = false;
            commandMessage.LockMessage = MultiLanguageUtil.TranslateStringID("Command_General_Locked", "Part is locked - please unlock.");
            commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID("Command_AxisRotationOptimization_ErrorMessage", "Part axis rotation could not be optimized.");
            commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_AxisRotationOptimization_MainMessage", "Part axis rotation optimized.");
        }

        // -------------------------------------------------------------------
        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Form_Operation_TiltPart_RotatePart", "Rotate part");
        }

        // -------------------------------------------------------------------
        public override bool Execute(CommandContext cc)
        {
            try
            {
                using (WaitCursor cursor = WaitCursor.Show())
                {
                    cc.Model.GetUndoManager().StartTransaction();
                    // Example: AxisX passes the unit vector (1,0,0); any other value passes
                    // (0,1,0).
                    if (mRotAxis == ERotAxis.AxisX)
                    {
                        mPart.OptimizeInclinationsFor(new Vector3d(1, 0, 0));
                    }
                    else
                    {
                        mPart.OptimizeInclinationsFor(new Vector3d(0, 1, 0));
                    }
                    // Commit is reached only when the optimisation does not throw; on an exception
                    // the transaction is rolled back in the catch below.
                    cc.Model.GetUndoManager().CommitTransaction();
                }
                // Reached only after the using block has disposed the wait cursor and the
                // transaction has been committed.
                commandMessage.MessageType = CommandMessage.MessageTypeEnum.InfoShort;
                FireCommandEnded();
                return true;
            }
            catch (Exception e)
            {
                // Discards whatever the optimisation changed before the exception, then shows the
                // exception text in an error box; failure is carried by the Error message type,
                // not by the return value.
                cc.Model.GetUndoManager().RollbackTransaction();
                LocString caption = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(e.Message, caption.GetString(),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
                commandMessage.MessageType = CommandMessage.MessageTypeEnum.Error;
            }
            // Only the failure path gets here, because the success path returns inside the try.
            FireCommandEnded();
            return true;
        }
    }
}
