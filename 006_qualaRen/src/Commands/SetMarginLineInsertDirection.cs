/*
 * Sets the insertion direction of the single selected preparation line to the user's current view
 * direction. PreExecute checks the selection and stores the context in mCc. Execute reads the view
 * ray and writes its reversed direction in the part's own coordinates. PostExecute clears the
 * stored context and line. Execute ends the command itself on both success and failure, and sets
 * the message type before doing so.
 */
using System;
using System.Text;
using qualaRen.AppLogic;
using valneVex.Commands;
using valneVex.Components;

using Sylenix.Dental;
using Sylenix.Graphics;
using Sylenix.Geo;

using landaRex;
using System.Windows.Forms;
using Sylenix.Utils;

namespace qualaRen.Commands
{
    public class SetMarginLineInsertDirection : valneVex.Commands.Command  
    {
        private Sylenix.Dental.NestedPart mPart = null;
        private Sylenix.Dental.PrepLine mPrep = null;

        /// <summary>
        /// SetMarginLineInsertDirection 
        /// </summary>
        public SetMarginLineInsertDirection()
            : base()
        {
            commandMessage.UpdateImmediately = false;
            commandMessage.LockMessage = valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Command_General_Locked", "Part is locked - please unlock.");
            commandMessage.ErrorMessage = valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Command_SetInsertDirection_ErrorMessage", "Could not set insertion direction of preparation line to users view direction.");
            commandMessage.SuccessMessage = valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Command_SetInsertDirection_MainMessage", "Insertion direction of preparation line was set to users view direction.");
            commandMessage.MessageType = CommandMessage.MessageTypeEnum.PROMPT;
           
        }


        public static string GetLabel(CommandContext cc)
        {
            return valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Menu_Prep_SetInsertDir", "Set insertion direction");
        }


        public static bool CanBeExecuted(CommandContext cc)
        {
            if (StatusUtil.OperationWindowShowing())
            {
                return false;
            }
            return StatusUtil.IsExactlyOneFreeObjectSelected<PrepLine>(cc);
        }


        public override bool PreExecute(CommandContext cc)
        {
            if (!CanBeExecuted(cc))
            {
                return false;
            }
            // Execute reads the scene and model through mCc, so PreExecute must have run first.
            mCc = cc;

            return true;
        }


        public override void PostExecute(CommandContext cc)
        {
            mCc = null;
            mPrep = null;
        }


        public override bool Execute(CommandContext cc)
        {
            try
            {
                // Only the ray direction is used below; the origin is discarded.
                Vector3d dir = null;
                Point3d orig = null;
                ((Sylenix.Graphics.Scene)mCc.Scene).GetViewRayAt(0, 0, out orig, out dir);
                mPrep = StatusUtil.ExactlyOneFreeObjectSelected<PrepLine>(cc);
                mPart = mCc.Model.FindPartOf(mPrep);
                // The inverse of the part-to-world matrix maps world-space vectors into the part's
                // coordinate system.
                Sylenix.Geo.Matrix3d toPartCoord = mPart.PartToWorldTransformation.Inverse();
                
                // The view ray direction is reversed before conversion, so the stored direction is
                // the opposite of the ray.
                mPrep.InsertionDirection = toPartCoord * (dir*-1);

                ((Sylenix.Graphics.Scene)mCc.Scene).raise_ScenePaint();
               
                // Set before FireCommandEnded so the command ends with the success type.
                commandMessage.MessageType = CommandMessage.MessageTypeEnum.SUCCESS;
                FireCommandEnded();
                return true;
            }
            catch (Exception ex)
            {

                LocString ls = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(ex.Message, ls.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                commandMessage.MessageType = CommandMessage.MessageTypeEnum.ERROR;
            }
            // The failure path also ends the command and returns false.
            FireCommandEnded();
            return false;
        }
    }
}
