/*
 * Creates one connector on each selected free nested part, either along a fixed axis or between
 * two caller-supplied points. The caller sets DirectionId, FreeStart/FreeEnd for the free modes,
 * Autoconnect and the profile before execution. PreExecute checks the selection and the profile.
 * Execute shows any exception in a message box, returns false in that case, and fires the end
 * event from a finally block.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Sylenix.Geo;
using Sylenix.Dental;
using Sylenix.Utils;
using valneVex.Commands;
using LocString = Sylenix.Utils.LocString;
using valneVex;

namespace qualaRen.Commands {
	public class SetSingleConnector : Command {

		public SetSingleConnector() {
		}

		#region Properties

		/// <summary>
		/// The fixed-axis values come in pairs, with the positive direction even (0, 2) and the
		/// negative one odd (1, 3). The free modes 4 and 5 are not passed on as a direction:
		/// Execute routes them to the point-based overload instead.
		/// </summary>
		public enum DirectionIdEnum {
			XNegative = 1,
			XPositive = 0,
			YNegative = 3,
			YPositive = 2,
			FreeXY = 5,
			FreeXYZ = 4,
		}

		/// <summary>
		/// Without an explicit setting the connector is created along positive X.
		/// </summary>
		private DirectionIdEnum mDirectionId = DirectionIdEnum.XPositive;

		public DirectionIdEnum DirectionId {
			get {
				return mDirectionId;
			}
			set {
				mDirectionId = value;
			}
		}

		private Point3d mFreeStart = null;

		public Point3d FreeStart {
			get {
				return mFreeStart;
			}
			set {
				mFreeStart = value;
			}

		}

		private Point3d mFreeEnd = null;

		public Point3d FreeEnd {
			get {
				return mFreeEnd;
			}
			set {
				mFreeEnd = value;
			}
		}

		/// <summary>
		/// Defaults to true and is passed unchanged to both CreateSingleConnector overloads.
		/// </summary>
		private bool mAutoconnect = true;

		public bool Autoconnect {
			get {
				return mAutoconnect;
			}
			set {
				mAutoconnect = value;
			}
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
		#endregion


		#region Static methods

		public static string GetLabel(CommandContext cc) {
			return valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Menu_MacroInterpreter_SetSingleConnector", "Mount connector");
		}

		public static bool CanBeExecuted(CommandContext cc) {
			if (cc == null) return false;
			return StatusUtil.IsAtLeastOneFreeObjectSelected<NestedPart>(cc);
		}
		#endregion

		#region Execute Methodes
		//Eigentliche Ausführung//
		public override bool PreExecute(CommandContext cc) {
			if (!CanBeExecuted(cc)) return false;
			if (ConnectorProfile == null) return false;
			return true;
		}
		public override void PostExecute(CommandContext cc) {}

		public override bool Execute(CommandContext cc) {
			bool ret = true;

			try {
				//Get and Set Data+

				List<NestedPart> parts = StatusUtil.AtLeastOneFreeObjectSelected<NestedPart>(cc);
				if (parts != null && parts.Count > 0) {
					foreach (NestedPart part in parts) {
						if (part != null && part.Part != null) {
							// In a free mode both points are required. If either is null, the part
							// is skipped with no message and ret stays true. The boolean passed is
							// true only for FreeXYZ, and that flag is the only thing that
							// distinguishes the two free modes in the call.
							if (DirectionId == DirectionIdEnum.FreeXY || DirectionId == DirectionIdEnum.FreeXYZ) {
								if (FreeStart != null && FreeEnd != null) part.CreateSingleConnector(cc.Model, FreeStart, FreeEnd, (DirectionId == DirectionIdEnum.FreeXYZ), ConnectorProfile.Size, ConnectorProfile.Angle, ConnectorProfile.DistToPrep, ConnectorProfile.CutDepthPercentage, ConnectorProfile.CutSafetyDistToPart, Autoconnect);
							} else {
								// For the four axis values the enum itself is handed to the part.
								part.CreateSingleConnector(cc.Model, DirectionId, ConnectorProfile.Size, ConnectorProfile.Angle, ConnectorProfile.DistToPrep, ConnectorProfile.CutDepthPercentage, ConnectorProfile.CutSafetyDistToPart, Autoconnect);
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
				// Because this is in finally, the end event fires both after success and after the
				// catch has reported an error.
				FireCommandEnded();
				#endregion
			}
			return ret;
		}
		#endregion
	}
}
