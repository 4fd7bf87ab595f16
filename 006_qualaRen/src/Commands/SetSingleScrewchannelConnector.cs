/*
 * Replaces the connectors of selected parts with a single connector derived from the part's screw
 * channel. CanBeExecuted needs a selected blank whose type geometry has valid implant-position
 * data, plus at least one selected free nested part. PreExecute additionally needs a profile
 * flagged for screw-channel use. For each non-deleted part with exactly one screw channel, Execute
 * deletes all existing connectors and creates the new one inside a single undo transaction, and
 * rolls back on failure. Every part that fails or has a different channel count gets its own error
 * message, and then the result is false.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Sylenix.Geo;
using Sylenix.Dental;
using Sylenix.Utils;
using valneVex.Commands;
using LocString = Sylenix.Utils.LocString;
using valneVex;
using valneVex.AppLogic;
using valneVex.Components;
using InfoBox;

namespace qualaRen.Commands {
	public class SetSingleScrewchannelConnector : Command {

		/// <summary>
		/// The profile comes only from here or from the setter. PreExecute rejects it unless
		/// UseForScrewchannel is set.
		/// </summary>
		public SetSingleScrewchannelConnector(ConnectorProfile connectorProfile) {
			ConnectorProfile = connectorProfile;
		}

		#region Properties


		private ConnectorProfile mProfile = null;

		public ConnectorProfile ConnectorProfile {
			get {
				return mProfile;
			}
			set {
				mProfile = value;
			}
		}
		#endregion


		#region Static methods

		public static string GetLabel(CommandContext cc) {
			return valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Menu_MacroInterpreter_SetSingleScrewchannelConnector", "Mount screwchannel connector");
		}

		public static bool CanBeExecuted(CommandContext cc) {
			if (cc == null) return false;
			// Each link of blank, type and geometry may be missing; any null in the chain yields
			// false, as does invalid implant-position data.
			Blank selectedBlank = StatusUtil.Blank_Selected(cc);
			BlankType selectedBlankType = selectedBlank == null ? null : selectedBlank.Type;
			BlankGeometry selectedBlankGeom = selectedBlankType == null ? null : selectedBlankType.Geom;
			if (selectedBlankGeom == null || !selectedBlankGeom.ImplantPositionDataValid) return false;
			return StatusUtil.IsAtLeastOneFreeObjectSelected<NestedPart>(cc);
		}

		#endregion

		#region Execute Methodes
		//Eigentliche Ausführung//
		public override bool PreExecute(CommandContext cc) {
			if (!CanBeExecuted(cc)) return false;
			if (ConnectorProfile == null || !ConnectorProfile.UseForScrewchannel) return false;
			return true;
		}
		public override void PostExecute(CommandContext cc) {}

		public override bool Execute(CommandContext cc) {
			bool ret = true;

			try {
				//Get and Set Data+

				List<NestedPart> parts = StatusUtil.AtLeastOneFreeObjectSelected<NestedPart>(cc);
				if (parts != null && parts.Count > 0) {
					foreach (NestedPart n in parts) {
						if (n != null && n.ProcessStatus!=ProcessStatus.Deleted && n.Part != null) {

							//check if part has exact one screwchannel
							if (n != null && n.Part.CountScrewChannels() == 1) {
								ScrewChannel channel = n.Part.GetAllScrewChannels()[0];

								//Delete existing Connectors
								cc.Model.GetUndoManager().StartTransaction();
								try {
									using (valneVex.Components.WaitCursor wc = WaitCursor.Show()) {
										// Deleting from the highest index down keeps the remaining
										// indices valid. For a count of 3, indices 2, 1 and 0 are
										// removed. The uint counter stops at i > 0, so a count of
										// 0 runs no iterations.
										for (uint i = n.CountConnectors(); i > 0; i--) {
											n.DeleteConnectorAt((int) (i-1));
										}
										n.CreateScrewchannelConnector(cc.Model, ConnectorProfile.Size, ConnectorProfile.Angle, ConnectorProfile.CutDepthPercentage, ConnectorProfile.CutSafetyDistToPart);
										// The commit happens inside the using block, so the wait
										// cursor stays shown until the transaction is committed.
										cc.Model.GetUndoManager().CommitTransaction();
									}
									continue;	
								} catch (System.Exception e) {
									cc.Model.GetUndoManager().RollbackTransaction();
									LocString error = new LocString("Msg_Title_Error", "Error");
									valneVex.Globals.ShowMessageBox(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Command_SetScrewchannelConnector_ErrorMessage", "Creation of screw channel connector failed.")+" - "+e.Message, error.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);
									// The failure marks the result false but does not stop the
									// loop; the remaining parts are still processed.
									ret = false;
									continue;
								}
	
							} else {
								LocString error = new LocString("Msg_Title_Error", "Error");
								valneVex.Globals.ShowMessageBox(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Command_ScrewchannelConnector_Msg_ExactScrew", "Part must have exactly one screw channel!"), error.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);
								// A part with the wrong channel count makes the whole command
								// report false, even if other parts succeeded.
								ret = false;
							}
						}
					}
				}

			} catch (System.Exception e) {
				LocString error = new LocString("Msg_Title_Error", "Error");
				valneVex.Globals.ShowMessageBox(e.Message, error.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
				ret = false;
			} finally {
				#region Standard-Code
				// The end event fires in finally, after both the per-part handling and the outer
				// catch.
				FireCommandEnded();
				#endregion
			}
			return ret;
		}
		#endregion
	}
}
