/*
 * Inserts a new laser sintering template panel each time it runs, under the translated "Choose
 * template" label. It adds no commands to the valid set, shows no status icon and has no
 * precondition of its own.
 */
using System;
using Sylenix.Dental;
using Sylenix.Utils;
using valneVex.AppLogic;
using valneVex.Commands;
using landaRex;
using valneVex;
using qualaRen.Operations.LaserSintering;

namespace qualaRen.Commands
{
	#region ShowOperationLaserSinteringTemplatePanel

	/// <summary>
	/// Command class to associate currently selected parts with a template.
	/// </summary>
	public class ShowOperationLaserSinteringTemplatePanel : ShowOperation
	{
		public ShowOperationLaserSinteringTemplatePanel()
			: base()
		{
			mCanBeInterrupted = true;
			mCancelOnInterrupt = false;
		}
		
		public static String GetLabel(CommandContext cc)
		{
			return MultiLanguageUtil.TranslateStringID("Form_Dialog_Template", "Choose template");
		}

		public override bool Execute(CommandContext cc)
		{
			InsertPanel(new OperationLaserSinteringTemplatePanel(), true);
			return true;
		}
	}

	#endregion
}
