/*
 * Saves the single selected free part to a file the user picks. The last folder and filter index
 * are remembered in AppGlobals, the writing is done by PartSaver, and the part's name goes into
 * the success or error message. The part is held in mPart during Execute so that the error path
 * can name it, and PostExecute releases it.
 */
namespace qualaRen.Commands {
  using System;
  using System.IO;
  using System.Windows.Forms;
  using System.Xml.Serialization;

  using valneVex; 
  using valneVex.AppLogic;
  using valneVex.Components;
  using valneVex.Commands;
  using valneVex.Windows.Dialogs;

	using Sylenix.Dental;
  using Sylenix.Graphics;
	using Sylenix.Utils;

	using InfoBox;
	using Globals = qualaRen.Globals;

  public class SavePart : Command {
    public SavePart() : base() {
      commandMessage.UpdateImmediately = false;
      commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID("Command_SavePart_ErrorMessage", "Could not save part '[p1]'.");
      commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_SavePart_MainMessage", "Part '[p1]' saved.");
      commandMessage.MessageType = CommandMessage.MessageTypeEnum.None;
    }

		public static string GetLabel(CommandContext cc) {
			return MultiLanguageUtil.TranslateStringID("Menu_Part_Save", "Save part");
		}

		public static bool CanBeExecuted(CommandContext cc) {
      if (StatusUtil.OperationWindowShowing()) return (false);

      // Enabled only when exactly one free part is selected; two or more disable the command.
      return (StatusUtil.AtLeastOneFreeObjectSelected<NestedPart>(cc).Count == 1);
    }

    public override bool PreExecute (CommandContext cc) {
      if (!CanBeExecuted(cc)) return (false);
      return (true);
    }

    /// <summary>
    /// Shared between Execute and its catch block, and reset to null by PostExecute.
    /// </summary>
    private NestedPart mPart;
    public override void PostExecute(CommandContext cc) {
      //clean up
      mPart = null;
    }

    public override bool Execute (CommandContext cc) {
      try {
        // Index 0 assumes the single-selection check passed; an empty list throws here, before
        // mPart is set.
        mPart = StatusUtil.AtLeastOneFreeObjectSelected<NestedPart>(cc)[0];
        //activate save file dialog
        string fullPath;
        using (SaveFileDialog dialog = new SaveFileDialog()) {
					string lastUsedSavePartFolder = AppGlobals.Instance().GetValue("lastUsedSavePartFolder") as string;
					// The start folder is the last save folder, then the last part folder, then
					// the dialog default; Directory.Exists returns false for null, so missing
					// settings fall through.
					if (!Directory.Exists(lastUsedSavePartFolder)) lastUsedSavePartFolder = AppGlobals.Instance().GetValue("lastUsedPartFolder") as string;
					if (Directory.Exists(lastUsedSavePartFolder)) dialog.InitialDirectory = lastUsedSavePartFolder;

					dialog.FileName = mPart.Part.Name;

					dialog.Filter = Globals.PartSaveFileFilter();
          // The stored filter index is unboxed as int, and the first filter is used when none is
          // stored.
          if (AppGlobals.Instance().GetValue("lastUsedSavePartFilter") != null) {
            dialog.FilterIndex = (int)AppGlobals.Instance().GetValue("lastUsedSavePartFilter");
          } else {
            dialog.FilterIndex = 1;
          }
					// Cancel ends the command with true and leaves the message template unchanged.
					if (DialogUtil.ShowModalDialog(dialog, Globals.GetApplicationForm()) != DialogResult.OK) {
            FireCommandEnded();
            return (true);
          }
          string[] fileNames = dialog.FileNames;
          fullPath = fileNames[0];
					// The folder and filter are remembered only after the user confirms.
					AppGlobals.Instance().SetValue("lastUsedSavePartFolder", System.IO.Path.GetDirectoryName(dialog.FileName));
          AppGlobals.Instance().SetValue("lastUsedSavePartFilter", dialog.FilterIndex);
        }
        // The using block disposes the saver even if DoSave throws; the message is built only
        // after a successful save.
        using (PartSaver saver = new PartSaver(mPart, fullPath)) {
          saver.DoSave();
					LocString msg = new LocString(commandMessage.SuccessMessage);
          msg.InsertParameter("p1", mPart.Part.Name);
          commandMessage.SuccessMessage = msg.GetString();
        }
      } catch (Exception e) {
				LocString title = new LocString("Msg_Title_Error", "Error");
        valneVex.Globals.ShowMessageBox(e.Message, new object[] { title.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Stop });
        // mPart is null when the failure came before the selection was read, and then the template
        // keeps its placeholder.
        if (mPart != null) {
          LocString message = new LocString(commandMessage.ErrorMessage);
          message.InsertParameter("p1", mPart.Part.Name);
          commandMessage.ErrorMessage = message.GetString();
        }
      }
      FireCommandEnded();
      return (true);
    }
  }
}
