/*
 * Wraps the undo manager's undo step as an instant command, with a translated menu label and
 * availability taken from CanUndo.
 */
using valneVex.AppLogic;

namespace valneVex.Commands
{
    public class Undo : InstantCommand
    {	
    	public static string GetLabel(CommandContext cc)
		{
			return MultiLanguageUtil.TranslateStringID("Menu_Edit_Undo", "Undo");
		}

    	public static bool CanBeExecuted(CommandContext cc)
    	{
    		return cc.Model.GetUndoManager().CanUndo();
    	}
    	
    	public override bool PreExecute(CommandContext cc)
		{
    		return true;
		}
		
    	public override bool Execute(CommandContext cc)
		{
            // Undoes one step, then fires the ended event before returning true.
            cc.Model.GetUndoManager().Undo();

            FireCommandEnded();
			return true;
		}
		
    	/// <summary>
    	/// Rebuilds the scene after the undo; the cast throws if cc.Scene is not a Sylenix scene.
    	/// </summary>
    	public override void PostExecute(CommandContext cc)
		{
			((Sylenix.Graphics.Scene)cc.Scene).Regenerate();
		}
    }
}
