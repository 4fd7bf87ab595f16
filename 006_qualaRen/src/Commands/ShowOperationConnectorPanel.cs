/*
 * Opens the connector panel for the selected part and widens the set of commands allowed while it
 * is open. GetStatusIcon checks the selection on its own, apart from Execute, and picks a set or
 * not-set badge from the part's connector count. Execute inserts a new panel each time without
 * checking the selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Sylenix.Dental;
using Sylenix.Utils;
using valneVex.AppLogic;
using valneVex.Commands;
using landaRex;
using valneVex;

namespace qualaRen.Commands
{
	#region ShowOperationSetConnectorPanel

	/// <summary>
	/// Command class to show the connector panel
	/// </summary>
	public class ShowOperationConnectorPanel : ShowOperation
	{
		public ShowOperationConnectorPanel()
			: base()
		{
			mCanBeInterrupted = true;
			mCancelOnInterrupt = false;
			mCanSelectionBeChanged = true;
		}

		public static String GetLabel(CommandContext cc)
		{
			return MultiLanguageUtil.TranslateStringID("Form_Operation_SetConnectors", "Set connectors");
		}

		/// <summary>
		/// Connector, traverse, suggestion, screw channel connector and sinter frame commands become
		/// available while this panel is open.
		/// </summary>
		public override List<Type> GetValidCommandsInContext(CommandContext cc)
		{
			// The base list comes first, so the panel's commands are added to those the base
			// allows rather than replacing them.
			List<Type> al = base.GetValidCommandsInContext(cc);
			al.Add(typeof(SetConnector));
			al.Add(typeof(SetTraverse));
			al.Add(typeof(SuggestConnectors));
			al.Add(typeof(SetScrewchannelConnector));
			al.Add(typeof(SetSinterFrame));

			return al;
		}

		public static Bitmap GetStatusIcon(CommandContext cc)
		{
			Bitmap status = null;

			// Gives null, meaning no badge, unless exactly one free NestedPart is selected and its
			// ProcessStatus is not none; with no selection or with two parts there is no icon.
			NestedPart np = StatusUtil.ExactlyOneFreeObjectSelected<NestedPart>(cc);
			if (np != null && np.ProcessStatus != ProcessStatus.none)
			{
				// Example: a part with 0 connectors gets the not-set image, and one with 3
				// connectors gets the set image.
				if (np.CountConnectors() == 0)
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
			InsertPanel(new OperationConnectorPanel(), false);
			return true;
		}
	}
	#endregion
}
