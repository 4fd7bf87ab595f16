/*
 * Command that, for one selected screw channel, realigns the base transformation of the nested
 * part that owns it, using the channel's main axis. PreExecute checks availability, finds the
 * owning part and stores the axis mapped by the part's current base transformation. Execute
 * applies that vector, resets tilting, sets a success or error message and fires the command end.
 * Execute relies on the fields filled by PreExecute, so PreExecute must run and succeed first.
 */
using System;
using System.Windows.Forms;

using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Graphics;
using Sylenix.Utils;

using valneVex;
using valneVex.AppLogic;
using valneVex.Commands;

namespace qualaRen.Commands
{
    public class AdjustBaseTransformation : Command
    {
        public AdjustBaseTransformation()
        {
            commandMessage.UpdateImmediately = false;
            commandMessage.LockMessage = MultiLanguageUtil.TranslateStringID("Command_General_Locked", "Part is locked - please unlock.");
            commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID("Command_AdjustBaseTransformation_ErrorMessage", "Could not adjust base transformation of part from screw channel.");
            commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_AdjustBaseTransformation_MainMessage", "Base transformation of part adjusted from screw channel.");
            commandMessage.MessageType = CommandMessage.MessageTypeEnum.Ready;
        }

        public static String GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_Prep_AdjustBaseTrafo", "Adjust Base Transformation");
        }

        /// <summary>
        /// Returns false while an operation window is open or without "screwchannels" module
        /// access. Despite the helper's name, it also requires the selection count to be exactly
        /// one.
        /// </summary>
        public static bool CanBeExecuted(CommandContext cc)
        {
            if (StatusUtil.OperationWindowShowing())
                return false;

            bool isEnabled = hyperDENT.HasModuleAccess("screwchannels");
            if (!isEnabled) return false;

            // only a single selected screw channel
            var screwchannels = StatusUtil.AtLeastOneFreeObjectSelected<ScrewChannel>(cc);

            return screwchannels.Count == 1;
        }

        public override bool PreExecute(CommandContext cc)
        {
            if (!CanBeExecuted(cc)) return false;

            ScrewChannel mScrewchannel = StatusUtil.AtLeastOneFreeObjectSelected<ScrewChannel>(cc)[0];

            if (mScrewchannel == null) return false;

            mPart = cc.Model.FindPartOf(mScrewchannel);
            if (mPart == null) return false;

            // The axis is computed here rather than in Execute, so Execute works on the channel
            // and part as they were when the command started.
            mVector = mPart.Part.BaseTransformation * mScrewchannel.MainAxis;

            return true;
        }

        public override void PostExecute(CommandContext cc)
        {
        }

        public override bool Execute(CommandContext cc)
        {
            try
            {
                // Any exception from adjusting or resetting shows its message in a box and marks
                // the message as an error. Execute still returns true, and FireCommandEnded is
                // called on both paths.
                mPart.Part.AdjustBaseTransformation(mVector);
                mPart.ResetTilting();

                commandMessage.MessageType = CommandMessage.MessageTypeEnum.Success;
            }
            catch (Exception e)
            {
                LocString locString = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(e.Message, locString.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);

                commandMessage.MessageType = CommandMessage.MessageTypeEnum.Error;
            }

            FireCommandEnded();
            return true;
        }

        //-- private members
        private Vector3d mVector;
        /// <summary>
        /// Set by PreExecute and null until it succeeds.
        /// </summary>
        private NestedPart mPart;
    }
}
