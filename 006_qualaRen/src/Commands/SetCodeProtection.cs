/*
 * Opens the code protection dialog for the selected nested parts that are neither user locked nor
 * system locked. CanBeExecuted requires hyperDENT.cl to accept "hdPartCodeProtect" and at least
 * one such part. Execute rebuilds the same list rather than keeping the one from the check. It
 * then hands the list to a modal dialog and ends the command.
 */
using System;
using System.Collections.Generic;
using InfoBox;
using qualaRen.Dialogs.Object;
using Sylenix.Dental;
using valneVex;
using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.Windows.Dialogs;
using Sylenix.Utils;

namespace qualaRen.Commands
{
	class SetCodeProtection : Command
	{
        public SetCodeProtection()
			: base( )
		{
			mCanBeInterrupted = true;
			mCancelOnInterrupt = false;
		}

		public static string GetLabel( CommandContext cc )
		{
			return MultiLanguageUtil.TranslateStringID( "Form_Dialog_PartCodeProtection", "Set code protection" );
		}

		public static bool CanBeExecuted( CommandContext cc )
		{
            if (!hyperDENT.cl("hdPartCodeProtect"))
                return false;

            List<NestedPart> allValidParts = GetSelectedValidParts(cc);

            if (allValidParts == null || allValidParts.Count == 0)
                return false;


			return true;
		}

        /// <summary>
        /// Never returns null: a missing context or an empty selection yields an empty list. Locked
        /// parts are filtered out, so three selected parts with one user-locked part give two. The
        /// selection is read with AtLeastOneObjectSelected, not the free-object variant.
        /// </summary>
        private static List<NestedPart> GetSelectedValidParts(CommandContext cc)
        {
            List<NestedPart> validParts = new List<NestedPart>();

            if (cc == null)
                return validParts;

            List<NestedPart> objects = StatusUtil.AtLeastOneObjectSelected<NestedPart>(cc);

            if (objects == null || objects.Count == 0)
                return validParts;

            foreach (NestedPart obj in objects)
                if (obj != null && !obj.GetUserLocked() && !obj.GetSystemLocked())
                    validParts.Add(obj);

            return validParts;
        }


		public override bool PreExecute(CommandContext cc)
		{
			if( !CanBeExecuted( cc ) )
				return false;

			return true;
		}

		public override bool Execute( CommandContext cc )
		{
            try
            {
                List<NestedPart> validParts = GetSelectedValidParts(cc);

                // Returning here still calls FireCommandEnded, like every other path through this
                // method.
                if (validParts == null || validParts.Count == 0)
                {
                    FireCommandEnded( );
                    return false;
                }

                // The dialog is disposed after it closes. Its result is not inspected, so Execute
                // returns true whether the user confirmed or cancelled.
                using (SetCodeProtectionDialog ppd = new SetCodeProtectionDialog(validParts))
                    DialogUtil.ShowModalDialog(ppd, Globals.GetApplicationForm());
            }
            catch (Exception exc)
            {
                // The error is shown with the InfoBox button and icon types, and the command still
                // ends below.
                LocString LS_ERROR = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(exc.Message, LS_ERROR.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);
            }

			FireCommandEnded( );

			return true;
		}

		public override void PostExecute( CommandContext cc )
		{
			return;
		}
	}
}
