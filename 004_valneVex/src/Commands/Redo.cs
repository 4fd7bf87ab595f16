/*
 * Wraps the undo manager's redo step as an instant command, with a translated menu label and
 * availability taken from CanRedo.
 */
using valneVex.AppLogic;

namespace valneVex.Commands
{
    public class Redo : InstantCommand
    {	
    	public static string GetLabel(CommandContext cc)
		{
			return MultiLanguageUtil.TranslateStringID("Menu_Edit_Redo", "Redo");
		}

    	public static bool CanBeExecuted(CommandContext cc)
    	{
    		return cc.Model.GetUndoManager().CanRedo();
    	}
    	
    	public override bool PreExecute(CommandContext cc)
		{
    		return true;
		}
		
    	public override bool Execute(CommandContext cc)
		{
            // Redoes one step, then fires the ended event before returning true.
            cc.Model.GetUndoManager().Redo();

            FireCommandEnded();
			return true;
		}
		
    	/// <summary>
    	/// Rebuilds the scene after the redo; the cast throws if cc.Scene is not a Sylenix scene.
    	/// </summary>
    	public override void PostExecute(CommandContext cc)
		{
			((Sylenix.Graphics.Scene)cc.Scene).Regenerate();
		}
    }
}
