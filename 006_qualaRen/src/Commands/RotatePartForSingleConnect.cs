/*
 * Turns every selected free part for a single connector, in the direction held by DirectionId,
 * with no dialog. The direction is set on the instance before execution and passed as an integer
 * to each part's RotatePartForSingleConnect. Null entries and entries without a Part are skipped,
 * exceptions are shown in a box, and the command returns true.
 */
namespace qualaRen.Commands {
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Xml.Serialization;

	using valneVex;
	using valneVex.AppLogic;
	using valneVex.Components;
	using valneVex.Commands;
	using valneVex.Windows;
	using valneVex.Windows.Dialogs;

	using Sylenix.Dental;
	using Sylenix.Graphics;
	using Sylenix.Utils;

	public class RotatePartForSingleConnect : Command {
		/// <summary>
		/// The integer value of each member is passed directly to the part, so the numbers must
		/// stay as they are: positive directions are even (X 0, Y 2) and negative ones odd (X 1, Y
		/// 3).
		/// </summary>
		public enum DirectionIdEnum { XNegative = 1, XPositive = 0, YNegative = 3, YPositive = 2 }

		private DirectionIdEnum mDirectionId;
		public DirectionIdEnum DirectionId { get { return mDirectionId; } set { mDirectionId = value; } }

		public static string GetLabel(CommandContext cc) {
			return MultiLanguageUtil.TranslateStringID("Menu_MacroInterpreter_RotatePartForSingleConnect", "Rotate part for single connector");
		}

		public static bool CanBeExecuted(CommandContext cc) {
			if (StatusUtil.OperationWindowShowing()) return (false);

			return (StatusUtil.IsAtLeastOneFreeObjectSelected<NestedPart>(cc));
		}

		public override bool PreExecute (CommandContext cc) {
			if (!CanBeExecuted(cc)) return (false);
			return (true);
		}

		public override void PostExecute(CommandContext cc) {}

		public override bool Execute(CommandContext cc) {
			try {
				List<NestedPart> _SelectedParts = StatusUtil.AtLeastOneFreeObjectSelected<NestedPart>(cc);

				// The loop sits inside the try block, so an exception on one part leaves the
				// remaining parts unrotated.
				foreach (NestedPart _Part in _SelectedParts) {
					if ((_Part != null) && (_Part.Part != null)) {
						_Part.RotatePartForSingleConnect((int)DirectionId);
					}
				}
			} catch (Exception e) {
				LocString title = new LocString("Msg_Title_Error", "Error");
				valneVex.Globals.ShowMessageBox(e.Message, new object[] { title.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Hand });
			}
			FireCommandEnded();
			return (true);
		}
	}
}
