/*
 * Opens the sintering pin edit panel. It is offered only while no operation window is showing and
 * at least one free SinterPin is selected. Execute inserts a new OperationSinteringPinEditPanel
 * through the inherited InsertPanel.
 */
using System.Windows.Forms;

using Sylenix.Geo;
using Sylenix.Graphics;
using Sylenix.Dental;

using valneVex;
using valneVex.Commands;

using landaRex;
using valneVex.Components;
using valneVex.AppLogic;


namespace qualaRen.Commands
{
    /// <summary>
    /// Shows the edit panel for sintering pins
    /// </summary>
    public class ShowSinteringPinEditPanel : ShowEditPanel
    {
        public ShowSinteringPinEditPanel()
        {
            mCanBeInterrupted = true;
            mCancelOnInterrupt = false;
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Form_Operation_EditSinteringPins", "Edit sintering pins");
        }
        public static bool CanBeExecuted(CommandContext cc)
        {
            if (StatusUtil.OperationWindowShowing())
                return false;

            return StatusUtil.IsAtLeastOneFreeObjectSelected<SinterPin>(cc);
        }

        public override bool Execute(CommandContext cc)
        {
            // The command does not call FireCommandEnded here, unlike the dialog commands.
            InsertPanel(new OperationSinteringPinEditPanel(), false);

            return true;
        }
    }
}
