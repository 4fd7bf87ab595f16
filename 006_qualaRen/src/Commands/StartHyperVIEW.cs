/*
 * Menu command with a fixed, untranslated label that launches hyperVIEW through
 * hyperDENT.LaunchHyperVIEW. Any exception is shown in an error box, and the command then ends and
 * reports true in every case.
 */
using System;
using System.Text;
//
using qualaRen;

using valneVex.Commands;
using Sylenix.Utils;
using InfoBox;

namespace qualaRen.Commands
{
	public class StartHyperView : Command
    {
        #region public functions
		public StartHyperView()
        {
        }

        public static string GetLabel(CommandContext cc)
        {
            return "hyperVIEW ...";
        }

        public static bool CanBeExecuted(CommandContext cc)
        {
            return true;
        }

        public override bool Execute(CommandContext cc)
        {
            try
            {
                Sylenix.Dental.hyperDENT.LaunchHyperVIEW();
            }
            catch (Exception ex)
            {
                // The exception's own message is shown under a localized Error title.
                LocString locError = new LocString("Msg_Title_Error", "Error");
                valneVex.Globals.ShowMessageBox(ex.Message, locError.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);
            }

            FireCommandEnded();
            return true;
        }
        #endregion public functions
    }
}
