/*
 * Hands the single selected part to the launch call once toolpaths exist for it. CanBeExecuted and
 * Execute apply the same test, so if the selection changes in between, Execute ends the command
 * and returns false.
 */
using System;
using System.Collections.Generic;
using Sylenix.Dental;
using Sylenix.Utils;
using System.Windows.Forms;
using valneVex.AppLogic;
using valneVex.Commands;

namespace qualaRen.Commands
{
    public class ShowPartToolpaths : Command
    {

		public ShowPartToolpaths() : base()
        {
            mCanBeInterrupted = true;
            mCancelOnInterrupt = false;
        }

        public static String GetLabel(CommandContext cc)
        {
			return MultiLanguageUtil.TranslateStringID("Menu_Part_ShowToolpaths", "Show toolpaths");
        }

        public static bool CanBeExecuted(CommandContext cc)
        {
            if (StatusUtil.OperationWindowShowing())
            {
                return false;
            }

			// exactly one object must be selected
			List<Sylenix.Dental.NestedPart> nps = StatusUtil.AtLeastOneObjectSelected<Sylenix.Dental.NestedPart>(cc);
			// AtLeastOneObjectSelected returns every selected NestedPart, and the command needs
			// exactly one that is not deleted and has toolpaths; two selected parts fail even if
			// both have toolpaths.
			if (nps.Count == 1 && !nps[0].IsDeleted() && nps[0].GetToolPathsExist())
			{
				return true; 
			}

            return false;
        }

        public override bool PreExecute(CommandContext cc)
        {
            if (!CanBeExecuted(cc))
            {
                return false;
            }

            return true;
        }

        public override void PostExecute(CommandContext cc)
        {
		}

        public override bool Execute(CommandContext cc)
        {
			try
			{
				List<Sylenix.Dental.NestedPart> nps = StatusUtil.AtLeastOneObjectSelected<Sylenix.Dental.NestedPart>(cc);
				if (nps.Count == 1 && !nps[0].IsDeleted() && nps[0].GetToolPathsExist())
				{
					hyperDENT.LaunchHyperVIEW(nps[0]);
				}
				else
				{
					this.FireCommandEnded();
					return false;
				}
			}
			catch (Exception e)
			{
				// A failure while launching is shown as an error box, after which the command
				// still ends and returns true.
				Globals.ShowMessageBox(e.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

            this.FireCommandEnded();
            return true;
        }
    }
}
