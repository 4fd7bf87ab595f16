/*
 * Opens the part tilting panel and, while it is open, lets seven positioning commands run:
 * minimizing height or inclination, resetting tilt, centering, axis rotation optimization, a 180
 * degree turn and moving the part.
 */
using System;
using System.Collections.Generic;
using Sylenix.Dental;
using Sylenix.Utils;
using valneVex.AppLogic;
using valneVex.Commands;

namespace qualaRen.Commands
{
	#region ShowOperationTiltPartPanel

	/// <summary>
	/// Command class to show the panel for tilting the part in the blank
	/// </summary>
	public class ShowOperationTiltPartPanel : ShowOperation
	{
		public ShowOperationTiltPartPanel()
			: base()
		{
			mCanBeInterrupted = true;
			mCancelOnInterrupt = false;
			mCanSelectionBeChanged = true;
		}

		public static String GetLabel(CommandContext cc)
		{
			return MultiLanguageUtil.TranslateStringID("Form_Operation_TiltPart", "Tilt part in blank");
		}

		public override List<Type> GetValidCommandsInContext(CommandContext cc)
		{
			List<Type> al = base.GetValidCommandsInContext(cc);
			al.Add(typeof(MinimizeHeight));
			al.Add(typeof(MinimizeInclination));
			al.Add(typeof(ResetTilting));
			al.Add(typeof(CenterPart));
			al.Add(typeof(AxisRotationOptimization));
			al.Add(typeof(Rotate180));
			al.Add(typeof(MovePart));

			return al;
		}

		public override bool Execute(CommandContext cc)
		{
			// A new panel is inserted on every run; this command has no status icon and no
			// precondition of its own.
			InsertPanel(new OperationTiltPartPanel(), false);
			return true;
		}
	}

	#endregion
}
