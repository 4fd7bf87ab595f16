/*
 * Inserts a new support structure panel and adds SetSupportStructure to the commands valid while
 * it is open.
 */
using System;
using System.Collections.Generic;
using Sylenix.Dental;
using Sylenix.Utils;
using valneVex.AppLogic;
using valneVex.Commands;
using landaRex;
using valneVex;
using qualaRen.Operations.LaserSintering;

namespace qualaRen.Commands
{
	#region ShowOperationSupportStructurePanel

	/// <summary>
	/// Command class to show Support Structure Dialog
	/// </summary>
	public class ShowOperationSupportStructurePanel : ShowOperation
	{
		public ShowOperationSupportStructurePanel()
			: base()
		{
			// Unlike the connector, sintering pin and tilt commands, this one leaves
			// mCanSelectionBeChanged at the base default.
			mCanBeInterrupted = true;
			mCancelOnInterrupt = false;
		}

		public static String GetLabel(CommandContext cc)
		{
			return MultiLanguageUtil.TranslateStringID("LaserSintering_SetSupportStructures", "Set support structures");
		}

		public override List<Type> GetValidCommandsInContext(CommandContext cc)
		{
			List<Type> al = base.GetValidCommandsInContext(cc);
			al.Add(typeof(SetSupportStructure));
			return al;
		}

		/// <summary>
		/// Puts no condition on the selection or on an open operation window here.
		/// </summary>
		public static bool CanBeExecuted(CommandContext cc)
		{
			return true;
		}

		public override bool Execute(CommandContext cc)
		{
			InsertPanel(new OperationSupportStructurePanel(), true);
			return true;
		}
	}
	#endregion
}
