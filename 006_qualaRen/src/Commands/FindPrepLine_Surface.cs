/*
 * A FindPrepLine variant that only sets its own main prompt and label and adds EditWorkingSurface
 * to the follow-up commands. Execution, mouse-down and mouse-up all defer to the base class. Mouse
 * movement is ignored completely, because MouseMove does not call base.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using valneVex.Commands;
using valneVex.AppLogic;

using Sylenix.Dental;
using Sylenix.Graphics;

namespace qualaRen.Commands
{
    public class FindPrepLine_Surface : FindPrepLine
    {
        public FindPrepLine_Surface()
            : base()
        {
            commandMessage.UserInteractionMessage = valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Command_FindPrepLine_Surface_MainMessage", "Click on button to start drawing mode.");
        }

        #region Command implementation

        /// <summary>
        /// Menu text, translated by key with the English text as fallback.
        /// </summary>
        public static string GetLabel(CommandContext cc)
        {
            return valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Command_FindPrepLine_Surface_Label", "Draw user-defined area");
        }

        /// <summary>
        /// Keeps every command the base allows and adds EditWorkingSurface to the list.
        /// </summary>
        public override List<System.Type> GetValidCommandsInContext(CommandContext cc)
        {
            List<System.Type> cmds = base.GetValidCommandsInContext(cc);

            cmds.Add(typeof(EditWorkingSurface));
            return cmds;
        }
     
        public override bool PreExecute(CommandContext cc)
        {
            return base.PreExecute(cc);
        }

        public override void PostExecute(CommandContext cc)
        {
            base.PostExecute(cc);
        }


        #endregion


        #region Input devices
        /// <summary>
        /// Left empty, so the base command's mouse-move handling never runs for this command.
        /// </summary>
        public override void MouseMove(object sender, MouseEventArgs e)
        {
            
        }

        public override void MouseDown(object sender, MouseEventArgs e)
        {
            base.MouseDown(sender, e);
        }


        public override void MouseUp(object sender, MouseEventArgs e)
        {
            base.MouseUp(sender, e);
        }
        #endregion
    }

}
