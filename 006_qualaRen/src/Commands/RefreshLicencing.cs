/*
 * Refreshes licensing for the current model through hyperDENT.refreshLC while a wait cursor is
 * shown. The command is always enabled, skips the call when there is no context or model, shows
 * any exception in an error box, and still ends with true.
 */
using System;

using valneVex.AppLogic;
using valneVex;
using valneVex.Commands;
using valneVex.Components;

namespace qualaRen.Commands {
	using Sylenix.Dental;
	using Sylenix.Graphics;
	using Sylenix.Utils;
	using InfoBox;

	public class RefreshLicencing : Command {
		public RefreshLicencing() : base() { }

		public static string GetLabel(CommandContext cc) {
			return MultiLanguageUtil.TranslateStringID("Menu_Extras_Licencing_Refresh", "Refresh licencing");
		}

		public static bool CanBeExecuted(CommandContext cc) {
        return (true);
    }

    public override bool Execute (CommandContext cc) {
			try {
        if (cc != null && cc.Model != null) {
          // Disposing the WaitCursor restores the cursor even if refreshLC throws.
          using (WaitCursor w = WaitCursor.Show()) {
						Sylenix.Dental.hyperDENT.refreshLC(cc.Model);
          }
        }
      } catch (Exception e) {
				LocString title = new LocString("Msg_Title_Error", "Error");
				valneVex.Globals.ShowMessageBox(e.Message, new object[] { title.GetString(), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error });
      }
      FireCommandEnded();
      return true;
    }
  }
}
