/*
 * Opens a saved project after checking for unsaved work in the current one, then registers the
 * loaded parts with the main form. Unsaved work is detected through the undo manager. Depending on
 * a stored setting and a hyperDENT check, the project is picked either in a blank-based dialog or
 * in a file preview dialog. Each return calls FireCommandEnded first, and only a declined prompt,
 * a failed save or an exception returns false.
 */
namespace qualaRen.Commands {
	using System;

	using valneVex;
	using valneVex.AppLogic;
	using valneVex.Commands;
	using valneVex.Windows.Dialogs;
	using valneVex.Components;

	using Sylenix.Dental;
	using Sylenix.Graphics;
	using Sylenix.Utils;

	using InfoBox;
	using Globals = qualaRen.Globals;

	public class ProjectOpen : ProjectBase {
		public ProjectOpen() : base() { }

  	public static string GetLabel(CommandContext cc) {
			return MultiLanguageUtil.TranslateStringID("Menu_File_Open", "Open project");
		}

		public override bool Execute (CommandContext cc) {
	    fmHyperDentForm form = Globals.GetApplicationForm();
			if (form != null) {
        Sylenix.Utils.UndoManager undoManager = form.Model.GetUndoManager();
        // Any undoable step counts as an unsaved change, so a model whose undo history was cleared
        // on save passes without a prompt.
        if (undoManager != null && undoManager.CanUndo()) {
          // With a blank present the user may save first (Yes/No/Cancel); without one the only
          // choice is to continue or abort.
          if (form.Model.GetBlank() != null) {
						InfoBox.InformationBoxResult answer = valneVex.Globals.ShowMessageBox(MultiLanguageUtil.TranslateStringID("Form_HyperDent_Project_NotSaved", "Current project has been modified. Save changes?"), new object[] { AppGlobals.Instance().AppName(), InfoBox.InformationBoxButtons.YesNoCancel, InfoBox.InformationBoxIcon.Question });
						if (answer == InformationBoxResult.Yes) {
							// If the save fails, the open is abandoned so the current work is not
							// replaced.
							if (!form.DoSaveModel()){
								FireCommandEnded();
								return false;
							}
						} else if (answer != InfoBox.InformationBoxResult.No) {
							FireCommandEnded();
							return false;
						}
					} else {
						InfoBox.InformationBoxResult answer = valneVex.Globals.ShowMessageBox(MultiLanguageUtil.TranslateStringID("Form_HyperDent_Project_NotSavedCont", "Current project has been modified. Continue?"), new object[] { AppGlobals.Instance().AppName(), InfoBox.InformationBoxButtons.YesNo, InfoBox.InformationBoxIcon.Question });
						if (answer != InformationBoxResult.Yes) {
							FireCommandEnded();
							return false;
						}
					}
        }

        try {
						bool _FlexiH = Sylenix.Dental.hyperDENT.cl("");

						// The stored value is null-checked before it is unboxed to bool, because a
						// missing setting would make the cast throw.
						if (AppGlobals.Instance().GetValue("savedBlank_Activate") != null && (bool)AppGlobals.Instance().GetValue("savedBlank_Activate") == true && _FlexiH == true) {
							using (OpenBlankDialog dialog = new OpenBlankDialog(cc.Model, OpenBlankDialog.LoadMode.LoadProject)) {
								using (System.Drawing.Icon icon = Globals.SetFormIcon(dialog, "ProjectOpen.bmp")) {
									DialogUtil.InitDialogPositionAndSize("projectfilesDialog", dialog, -1, -1, Globals.StandardBigDialogWidth, Globals.StandardBigDialogHeight);
									DialogUtil.ShowModalDialog(dialog, form);
									DialogUtil.SaveDialogPositionAndSize("projectfilesDialog", dialog);
								}
							}
						} else {
							using (OpenProjectPreviewDialog dialog = new OpenProjectPreviewDialog()) {
								using (System.Drawing.Icon icon = landaRex.GraphicsUtil.ImageToIcon(Globals.GetOverlayBitmap(Globals.imageButtonOpen, true))) {
									dialog.Icon = icon;
									DialogUtil.ShowModalDialog(dialog, form);
									// Only this branch calls OpenModel itself; in the blank dialog
									// branch no open call is made here.
									if (dialog.FileOK) {
										form.OpenModel(dialog.OpenDialog.FileName);
									}
								}	
							}
						}
				} catch (Exception e) {
          Sylenix.Utils.LocString title = new Sylenix.Utils.LocString("Msg_Title_Error", "Error");
          valneVex.Globals.ShowMessageBox(e.Message, new object[] {title.GetString(), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error});
          FireCommandEnded();
          return false;
        }

        // This also runs when the user closed the dialog without choosing a project.
        form.InitializeGraphicsEvents();

        //add parts from project
        NestedPart[] parts = cc.Model.GetParts();
        foreach (NestedPart part in parts) {
          if ((part != null)&&(part.Part != null)) {
            // Once a part is already listed, the command ends at once, so later parts are not
            // added and the title and builder model are not refreshed.
            if (form.ObjectPanel.IsInList(part)) {
              //file opened twice
              FireCommandEnded();
              return true;
            }
            form.AddObject(part);
          }
        }
        //set title
        form.UpdateBackgroundText();
        // The builder is given the model from the global command context, not cc.Model.
        form.SetUIToolBuilderModel(valneVex.Globals.GetCommandContext().Model);
      }
      FireCommandEnded();
      return true;
    }
  }
}
