/*
 * Applies a stored connector profile to every selected free nested part by having each part
 * suggest its own connectors from the profile's size, angle, distances, group size, pontic setting
 * and cut values. PreExecute refuses to run without such a selection or without a profile, because
 * Execute reads the profile for each part. Any exception is shown in a message box. The end event
 * still fires and Execute returns true.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using Sylenix.Geo;
using Sylenix.Dental;
using Sylenix.Utils;
using valneVex.Commands;
using valneVex.Components;
using InfoBox;
using valneVex;

namespace qualaRen.Commands {
	public class SetDefaultConnectors : Command {

		public SetDefaultConnectors() {
		}

		private ConnectorProfile mProfile = null;

		public ConnectorProfile ConnectorProfile {
			get {
				return mProfile;
			}
			set {
				mProfile = value;
			}
		}


		public static string GetLabel(CommandContext cc) {
			return valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Form_Operation_SetDefaultConnectors", "Set default connectors");
		}

		public static bool CanBeExecuted(CommandContext cc) {
			if (cc == null) return false;
			return StatusUtil.IsAtLeastOneFreeObjectSelected<NestedPart>(cc);
		}

		public override bool PreExecute(CommandContext cc) {
			if (!CanBeExecuted(cc)) return false;
			// The profile must be assigned before running; Execute dereferences it for every part
			// without a further null check.
			if (ConnectorProfile == null) return false;
			return true;
		}

		public override void PostExecute(CommandContext cc) {}

		public override bool Execute(CommandContext cc) {

			try {
				//Get and Set Data+

				List<NestedPart> parts = StatusUtil.AtLeastOneFreeObjectSelected<NestedPart>(cc);
				// Entries that are null or have no Part are skipped silently.
				foreach (NestedPart part in parts) {
					if (part != null && part.Part != null) {
						part.SuggestConnectors(cc.Model, ConnectorProfile.Size, ConnectorProfile.Angle, ConnectorProfile.DistToPrep, ConnectorProfile.GroupSize, ConnectorProfile.HonourPontics, ConnectorProfile.CutDepthPercentage, ConnectorProfile.CutSafetyDistToPart);
					}
				}

			} catch (System.Exception e) {
				LocString error = new LocString("Msg_Title_Error", "Error");
				valneVex.Globals.ShowMessageBox(e.Message, error.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			#region Standard-Code
			// This sits after the catch, so the end event is reached whether or not a part threw,
			// and true is returned even after an error.
			FireCommandEnded();
			#endregion
			return true;
		}
	}
}
