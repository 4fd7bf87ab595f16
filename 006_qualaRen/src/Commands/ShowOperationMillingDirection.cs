/*
 * Starts the set-milling-direction operation by inserting an OperationMillingDirectionPanel
 * through the ShowOperation base class.
 */
using System.Windows.Forms;

using valneVex.Commands;

using Sylenix.Dental;

using valneVex.AppLogic;

namespace qualaRen.Commands
{
	public class ShowOperationMillingDirection : ShowOperation
	{
        public ShowOperationMillingDirection()
        {
            mCanBeInterrupted = true;
            mCancelOnInterrupt = false;
        }

        #region Static methods
		
        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Form_Operation_SetMillingDir", "Set milling direction");
        }
        
        #endregion

        #region Command Impl

        /// <summary>
        /// Execute inserts the panel, passing true to InsertPanel, and returns true without calling
        /// FireCommandEnded itself.
        /// </summary>
        public override bool Execute(CommandContext cc)
        {
            InsertPanel(new OperationMillingDirectionPanel(), true);

            return true;
        }
 
        #endregion
	}
}
