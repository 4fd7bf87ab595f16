/*
 * Menu command that asks the application's part manager to remove all invalid references from its
 * collection. Any exception is shown in an error box, and the command always ends and returns
 * true.
 */
using System;
using System.Text;
using Sylenix.Utils;
using Sylenix.Geo;
using Sylenix.GeoGL;
using Sylenix.Dental;
using Sylenix.Graphics;
using valneVex.AppLogic;
using valneVex.Commands;
using InfoBox;

namespace qualaRen.Commands
{
  /// <summary>
  /// Class PartAdminCleanUp
  /// </summary>
  public class PartAdminCleanUp : Command
  {
    public PartAdminCleanUp()
    {
    }

    public static string GetLabel(CommandContext cc)
    {
      return MultiLanguageUtil.TranslateStringID("Menu_Extras_PartAdmin_CleanUp", "Clean up part administration collection");
    }

    /// <summary>
    /// Always available; no selection or model is needed.
    /// </summary>
    public static bool CanBeExecuted(CommandContext cc)
    {
      return true;
    }

    public override bool Execute(CommandContext cc)
    {
      try
      {
        PartStatusManager pm = Globals.GetApplicationForm().PartManager;
        // Without a part manager, the command does nothing but still ends normally.
        if (pm != null)
        {
          pm.RemoveAllInvalidReferences();
        }
      }
      catch (System.Exception ex)
      {
        LocString locTitleError = new LocString("Msg_Title_Error", "Error");
        Globals.ShowMessageBox(ex.Message, new Object[] { locTitleError.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error });
      }

      FireCommandEnded();
      return true;
    }
  } // class PartAdminCleanUp
}
