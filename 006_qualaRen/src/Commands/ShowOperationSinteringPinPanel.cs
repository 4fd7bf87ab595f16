/*
 * Opens the sintering pin panel, makes SetSinterPin valid while it is open, and shows a status
 * badge for the selected part based on its sinter pin count. Execute inserts a new panel every
 * time without checking the selection.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using Sylenix.Dental;
using Sylenix.Utils;
using valneVex.AppLogic;
using valneVex.Commands;
using landaRex;
using valneVex;

namespace qualaRen.Commands
{
	#region ShowOperationSinteringPinPanel

	/// <summary>
	/// Command class to show Sintering Pin Dialog
	/// </summary>
	public class ShowOperationSinteringPinPanel : ShowOperation
	{
		public ShowOperationSinteringPinPanel()
			: base()
		{
			mCanBeInterrupted = true;
			mCancelOnInterrupt = false;
			mCanSelectionBeChanged = true;
		}

		public static String GetLabel(CommandContext cc)
		{
			return MultiLanguageUtil.TranslateStringID("Form_Operation_SetSinterPins", "Set sintering pins");
		}

		public override List<Type> GetValidCommandsInContext(CommandContext cc)
		{
			List<Type> al = base.GetValidCommandsInContext(cc);
			al.Add(typeof(SetSinterPin));

			return al;
		}

		public static Bitmap GetStatusIcon(CommandContext cc)
		{
			Bitmap status = null;

			// Returns null, meaning no badge, unless exactly one free NestedPart is selected and
			// its ProcessStatus is not none.
			NestedPart np = StatusUtil.ExactlyOneFreeObjectSelected<NestedPart>(cc);
			if (np != null
				&& np.ProcessStatus != ProcessStatus.none)
			{
				// Example: 0 pins gives the not-set image, while 1 or more gives the set image.
				if (np.CountSinterPins() == 0)
				{
					status = PathUtil.GetBitmap(@"..\..\config\Images\", Globals.imageButtonStatusNotSet, true);
				}
				else
				{
					status = PathUtil.GetBitmap(@"..\..\config\Images\", Globals.imageButtonStatusSet, true);
				}
			}
			return status;
		}

		public override bool Execute(CommandContext cc)
		{
			InsertPanel(new OperationSinteringPinPanel(), false);
			return true;
		}
	}
	#endregion
}
