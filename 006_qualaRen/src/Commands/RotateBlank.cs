/*
 * Sets the blank's rotation about Z from a modal dialog that starts at the current angle. The new
 * value is written inside an undo transaction, the background text is refreshed, and the success
 * message gets the applied angle. Errors are shown in a box and switch the command message to
 * Error, and the command always returns true.
 */
namespace qualaRen.Commands {
  using System;
  using System.Windows.Forms;
  using System.Xml.Serialization;

  using valneVex;
  using valneVex.AppLogic;
  using valneVex.Components;
  using valneVex.Commands;
  using valneVex.Windows.Dialogs;
	using landaRex;

  using Sylenix.Dental;
  using Sylenix.Graphics;
  using Sylenix.Utils;
  using InfoBox;
  using Globals = qualaRen.Globals;

  public class RotateBlank : Command {
    public RotateBlank() : base() {
      // The success template keeps a [p1] placeholder, which Execute fills with the angle.
      commandMessage.UpdateImmediately = false;
      commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID("Command_RotateBlank_ErrorMessage", "Blank could not be rotated.");
      commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_RotateBlank_MainMessage", "Blank rotated around [p1] degrees.");
      // MessageType stays None unless the catch block sets it to Error.
      commandMessage.MessageType = CommandMessage.MessageTypeEnum.None;
    }

		public static string GetLabel(CommandContext cc) {
			return MultiLanguageUtil.TranslateStringID("Form_Dialog_RotateBlank", "Rotate blank");
		}

		public static bool CanBeExecuted(CommandContext cc) {
      // Enabled only when no operation window is open, the context has a model and a view, a blank
      // is selected and no system lock is present.
      if (StatusUtil.OperationWindowShowing()) return (false);
      if (cc == null || cc.Model == null || cc.ModelView == null) return (false);
      if (!StatusUtil.Blank_IsSelected(cc))  return (false);
      if (StatusUtil.IsSystemLockPresent(cc)) return (false);

      return (true);
    }

    public override bool PreExecute (CommandContext cc) {
      if (!CanBeExecuted(cc)) return (false);

      return (true);
    }

    public override bool Execute (CommandContext cc) {
      try { 
        using (RotateBlankDialog dialog = new RotateBlankDialog()) {
          using (Globals.SetFormIcon(dialog, "RotateBlank.bmp")) {
            // The dialog works in decimal and the model in double, so the value is converted each
            // way.
            dialog.Angle = (decimal)(cc.Model.BlankZRotation);
            fmHyperDentForm form = Globals.GetApplicationForm();
            if (DialogUtil.ShowModalDialog(dialog, form) == DialogResult.OK) {
              // Wrapping the assignment in a transaction records the rotation in the undo history
              // as one entry.
              cc.Model.GetUndoManager().StartTransaction();
              cc.Model.BlankZRotation = (double)(dialog.Angle);
              cc.Model.GetUndoManager().CommitTransaction();
              form.UpdateBackgroundText();
              LocString message = new LocString(commandMessage.SuccessMessage);
              // The value is read back from the model, so entering 30 inserts the 30 that was
              // stored.
              message.InsertParameter("p1", cc.Model.BlankZRotation);
              commandMessage.SuccessMessage = message.GetString();
            }
          }
        }
      } catch (Exception e) {
				LocString title = new LocString("Msg_Title_Error", "Error");
        valneVex.Globals.ShowMessageBox(e.Message, new object[] { title.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Stop });
        commandMessage.MessageType = CommandMessage.MessageTypeEnum.Error;
      }
      FireCommandEnded();
      return (true);
    }

		/// <summary>
		/// Returns the same translated text as GetLabel.
		/// </summary>
		public static string GetTitle() {
			return MultiLanguageUtil.TranslateStringID("Form_Dialog_RotateBlank", "Rotate blank");
		}
  }
}
