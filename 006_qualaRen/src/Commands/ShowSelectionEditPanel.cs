/*
 * Runs whichever edit-panel command fits the current selection, provided exactly one does.
 */
using System.Collections.Generic;

using System.Windows.Forms;

using valneVex.Commands;
using Sylenix.Geo;
using valneVex.AppLogic;

namespace qualaRen.Commands
{
    /// <summary>
    /// Shows the edit panel which matches the current selection.
    /// </summary>
    public class ShowSelectionEditPanel : Command
    {
        /// <summary>
        /// Commands derived from ShowEditPanel, looked up once on the first CanBeExecuted call and
        /// shared by all instances.
        /// </summary>
        static private List<CommandEntry> cmdDerived = null;
        /// <summary>
        /// Set by CanBeExecuted and read by Execute, so Execute runs the command found by the most
        /// recent check.
        /// </summary>
        static private CommandEntry cmdEntry = null;

        public ShowSelectionEditPanel()
        {
            mCanBeInterrupted = true;
            mCancelOnInterrupt = true;
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_Edit_Edit", "Edit selected");
        }
        public static bool CanBeExecuted(CommandContext cc)
        {
            if (cmdDerived == null)
                cmdDerived = CommandEntryBuilder.GetDerivedClasses(typeof(ShowEditPanel));
            cmdEntry = null;
            // Zero matches, or a second match, yields false; for example, if both the connector
            // and the sintering pin panel commands can run, this command is not offered.
            foreach (CommandEntry cmd in cmdDerived)
            {
                if (cmd.CanBeExecuted(cc))
                {
                    if (cmdEntry == null)
                        cmdEntry = cmd;
                    else
                        return false;
                }
            }
            return cmdEntry != null;
        }

        public override bool Execute(CommandContext cc)
        {
            if (cmdEntry != null)
            {
                // This command ends before the chosen panel command runs.
                FireCommandEnded();
                cmdEntry.ExecuteCommandEntry();
                return true;
            }
            FireCommandEnded();
            return false;
        }
    }
}
