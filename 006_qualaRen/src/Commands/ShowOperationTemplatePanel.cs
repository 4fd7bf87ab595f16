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
	#region ShowOperationTemplatePanel

	/// <summary>
	/// Command class to associate currently selected parts with a template.
	/// </summary>
	public class ShowOperationTemplatePanel : ShowOperation
	{
		public ShowOperationTemplatePanel() : base()
		{
			mCanBeInterrupted = true;
			mCancelOnInterrupt = false;
			mCanSelectionBeChanged = true;
		}
		public static String GetLabel(CommandContext cc)
		{
			return MultiLanguageUtil.TranslateStringID("Form_Dialog_Template", "Choose template");
		}

		/// <summary>
		/// Returns null when no free part is selected, so the icon only appears once there is a
		/// selection.
		/// </summary>
		public static Bitmap GetStatusIcon(CommandContext cc)
		{
			Bitmap status = null;

			List<NestedPart> nps = StatusUtil.AtLeastOneFreeObjectSelected<NestedPart>(cc);

			// Starts true and is cleared by any selected part whose mill strategy is missing,
			// invalid or has no parameters.
			bool allSelectedHaveMillStrategy = true;

			foreach (NestedPart np in nps)
			{
				// Null entries are skipped, so they count as having a strategy.
				if (np != null)
				{
					if ((np.MillStrategy == null) ||
						(!np.MillStrategy.IsValid()) ||
						(!np.MillStrategy.HasParameters()))
					{
						allSelectedHaveMillStrategy = false;
					}
				}
			}

			// With an empty selection the flag would stay true, so the count check stops a
			// misleading "set" icon.
			if (nps.Count > 0)
			{
				if (allSelectedHaveMillStrategy)
				{
					status = PathUtil.GetBitmap(@"..\..\config\Images\", Globals.imageButtonStatusSet, true);
				}
				else
				{
					status = PathUtil.GetBitmap(@"..\..\config\Images\", Globals.imageButtonStatusNotSet, true);
				}
			}
			return status;
		}

		/// <summary>
		/// Checks on the GUI level if the command can be executed
		/// </summary>
		public static bool CanBeExecuted(CommandContext cc)
		{
			// command not possible inside an open operation
			if (StatusUtil.OperationWindowShowing())
			{
				// Refuses to run while another operation window is open, so panels do not stack.
				return false;
			}

			// blank must be selected
			if (!StatusUtil.Blank_IsSelected(cc))
			{
				return false;
			}

			// at least one object must be selected
			if (!StatusUtil.IsAtLeastOneFreeObjectSelected<Sylenix.Dental.NestedPart>(cc))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Opens a new template panel each time; the selected parts are taken up by the panel
		/// itself.
		/// </summary>
		public override bool Execute(CommandContext cc)
		{
			InsertPanel(new OperationTemplatePanel(), false);
			return true;
		}
	}

	#endregion
}
