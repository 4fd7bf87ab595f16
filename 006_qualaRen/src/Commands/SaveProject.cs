/*
 * Saves the current model as a project database attached to the main form, and also saves copies
 * to another path. When the form has no database yet, the file name comes from SaveName, then an
 * automatic project name, then a save dialog. With PerformSave off, the chosen database is only
 * attached to the form and the title set. A full save first writes a preview sketch beside the
 * project file and passes its path to SaveModel. It then updates part status, clears undo history
 * and attaches the database. SaveProjectCopy writes to a new path without attaching anything or
 * touching undo or status.
 */
namespace qualaRen.Commands {
	using System;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;

	using valneVex;
	using valneVex.AppLogic;
	using valneVex.Commands;
	using valneVex.Windows.Dialogs;
	using landaRex;


	using Sylenix.Dental;
	using Sylenix.Graphics;
	using Sylenix.Utils;

	using InfoBox;
  using qualaRen.AppLogic;
  using Globals = qualaRen.Globals;

	public class SaveProject : Command {
		/// <summary>
		/// When non-empty, this name is used in place of the automatic name and the dialog.
		/// </summary>
		protected string mSaveName;
		public string SaveName { get { return (mSaveName); } set { mSaveName = value; } }
		public bool PerformSave { get { return (mPerformSave); } set { mPerformSave = value; } }
		/// <summary>
		/// Defaults to true; false makes Execute only pick and attach the file.
		/// </summary>
		protected bool mPerformSave = true;

    public SaveProject() : base() {
      commandMessage.UpdateImmediately = false;
      commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID("Command_SaveProject_ErrorMessage", "Project could not be saved.");
      commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_SaveProject_MainMessage", "Project saved.");
      commandMessage.MessageType = CommandMessage.MessageTypeEnum.None;
    }

		public static string GetLabel(CommandContext cc) {
			return MultiLanguageUtil.TranslateStringID("Menu_File_Save", "Save project");
		}

		public static bool CanBeExecuted(CommandContext cc) {
      if (cc == null || cc.Model == null) return (false);
      if (StatusUtil.OperationWindowShowing()) return (false);
      if (!StatusUtil.Blank_IsSelected(cc)) return (false);
      if (StatusUtil.IsSystemLockPresent(cc)) return (false);
      //								  V v Workaround V v
      fmHyperDentForm _Form = Globals.GetApplicationForm();
      // Saving is disabled when no form exists or while the form's hfconnector is set.
      if ((_Form == null) || (_Form.hfconnector != null)) return (false);
      //																^ ^ Workaround ^ ^

      return (true);
    }


    public override bool PreExecute (CommandContext cc) {
      if (!CanBeExecuted(cc)) return (false);
      return (true);
    }

    public override void PostExecute(CommandContext cc) {
      
    }

		public override bool Execute (CommandContext cc) {
      fmHyperDentForm form = Globals.GetApplicationForm();
      try {
        //get the fmo database
        ModelDatabase database = form.mModelDatabase;
        //request save name if no database present
        if (database == null) {
					string saveName = GetSaveName(cc.Model);
          // The dialog appears only when neither SaveName nor the automatic name gives a non-empty
          // string.
          if ((saveName == null) || saveName.Length == 0) {
            using (SaveFileDialog dialog = new SaveFileDialog()) {
							dialog.Filter = Globals.ProjectFileFilter(false);
              dialog.FilterIndex = 1;
              dialog.RestoreDirectory = true;
              string lastUsedProjectFolder = AppGlobals.Instance().GetValue("lastUsedProjectFolder") as string;
              if (lastUsedProjectFolder != null) {
                dialog.InitialDirectory = lastUsedProjectFolder;
              }
              if (DialogUtil.ShowModalDialog(dialog, Globals.GetApplicationForm()) == DialogResult.OK) {
                saveName = dialog.FileName;
              } else {
                commandMessage.MessageType = CommandMessage.MessageTypeEnum.None;
              }
            }
          }  
          if ((saveName != null) && (saveName.Length > 0)) {
            // The new database is bound to the current model and the chosen file.
            database = new ModelDatabase(cc.Model, saveName);

						AppGlobals.Instance().SetValue("lastUsedProjectFolder", System.IO.Path.GetDirectoryName(saveName));

            // Attaching without saving lets a later run find form.mModelDatabase and skip the
            // naming step.
            if (!PerformSave) {
              form.mModelDatabase = database;
              form.SetTitle();
            }
          }
        }
        // The save runs only with a database and PerformSave set; a cancelled dialog leaves
        // database null and nothing is written.
        if ((database != null) && (PerformSave)) {
          Size size;
          using (BlankPreviewPanel panel = new BlankPreviewPanel()) {
            //We are to use the same size calculation as the BPP to make sure the image fits as tightly as possible into the BPP
            size = panel.PreferredPreviewImageSize;
          }
          //save project sketch
					string projectFile = Path.GetDirectoryName(database.Filename) + "\\" + Path.GetFileNameWithoutExtension(database.Filename) + ".png";
          //try to delete the old image
          try {
            // An old sketch is removed first, and any failure to delete it is ignored.
            File.Delete(Path.GetDirectoryName(database.Filename) + "\\" + Path.GetFileNameWithoutExtension(database.Filename) + ".png");
          } catch { }

					try {
						ProjectImageCalculator imageCalculator = new ProjectImageCalculator(cc.Model);
						using (Bitmap projectSketch = imageCalculator.CreateProjectSketch(size.Width, size.Height, 0.3f)) {
							// FileMode.Create overwrites an existing file of that name.
							using (FileStream fps = new FileStream(Path.GetDirectoryName(database.Filename) + "\\" + Path.GetFileNameWithoutExtension(database.Filename) + ".png", FileMode.Create, FileAccess.Write)) {
                // projectFile always ends in .png, so the Png branch is the one taken.
                if (StringUtil.EqualsNonCaseSensitive(System.IO.Path.GetExtension(projectFile), ".jpeg")) {
                  projectSketch.Save(fps, System.Drawing.Imaging.ImageFormat.Jpeg);
                } else if (StringUtil.EqualsNonCaseSensitive(System.IO.Path.GetExtension(projectFile), ".png")) {
                  projectSketch.Save(fps, System.Drawing.Imaging.ImageFormat.Png);	
                } else {
                  projectSketch.Save(fps, System.Drawing.Imaging.ImageFormat.Bmp);
                }
              }
						}
					} catch {}
          
					// The sketch is written before this call and deleted only after it, so the
					// file exists while SaveModel runs.
					database.SaveModel(Path.GetDirectoryName(database.Filename) + "\\" + Path.GetFileNameWithoutExtension(database.Filename) + ".png");
          //set parent
          PartStatusManager statusManager = form.PartManager;
          // The status manager is pointed at the saved file before each part's status is
          // refreshed.
          statusManager.SetCurrentProjectfile(database.Filename, cc.Model);

          //update part status
          foreach (NestedPart part in cc.Model.GetParts()) {
            statusManager.UpdatePartStatus(part);
          }
          // Committing and then opening a new transaction closes the saved state and starts a
          // fresh one for later changes.
          statusManager.CommitTransaction();
          statusManager.StartTransaction();

          //clear transactions
          Sylenix.Utils.UndoManager undoMgr = cc.Model.GetUndoManager();
          if (undoMgr != null) {
            // Clearing undo history makes the project count as unmodified, since ProjectOpen
            // treats any undoable step as unsaved work.
            undoMgr.ClearTransactions();
          }

          //save the database
          form.mModelDatabase = database;
          //set the title
          form.SetTitle();

					// The setting is null-checked before it is unboxed to bool, and the database
					// manager is updated only when the setting is true.
					if (AppGlobals.Instance().GetValue("savedBlank_Activate") != null && (bool)AppGlobals.Instance().GetValue("savedBlank_Activate") == true) {
						ModelDatabaseManager databaseManager = new ModelDatabaseManager();
						databaseManager.UpdateModelDatabase(form.mModelDatabase.Filename);
					}

          try {
            // The sketch is kept only when keepSavedProjectImage is true; a missing setting
            // deletes it.
            if (AppGlobals.Instance().GetValue("keepSavedProjectImage") == null || (bool)AppGlobals.Instance().GetValue("keepSavedProjectImage") == false) {
						  File.Delete(Path.GetDirectoryName(database.Filename) + "\\" + Path.GetFileNameWithoutExtension(database.Filename) + ".png");
					  }
					} catch { }

				}
        // This line also runs when no database was created or PerformSave was off.
        commandMessage.MessageType = CommandMessage.MessageTypeEnum.Info;
      } catch (Exception e) {
        LocString title = new LocString("Msg_Title_Error", "Error");
        valneVex.Globals.ShowMessageBox(e.Message, new object[] { title.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Stop });
        commandMessage.MessageType = CommandMessage.MessageTypeEnum.Error;
      }
      FireCommandEnded();
      return (true);
    }

    /// <summary>
    /// Reports whether the form has an attached database, and returns false whenever hfconnector is
    /// set.
    /// </summary>
    public static bool SaveResult() {
      fmHyperDentForm form = Globals.GetApplicationForm();
      if (form.hfconnector != null) return (false);
      if (form.mModelDatabase != null) return (true);
      return (false);
    }

		/// <summary>
		/// An explicit SaveName wins over hyperDENT's automatic project name.
		/// </summary>
		public string GetSaveName(DomainModel model) {
			if ((SaveName != null) && (SaveName.Length > 0)) return (SaveName);
			return (hyperDENT.GetAutoProjectName(model));
		}
  }

  /// <summary>
  /// Execute is replaced entirely, so PerformSave plays no part, and the form's database, undo
  /// history and part status stay as they were.
  /// </summary>
  public class SaveProjectCopy : SaveProject {
    public SaveProjectCopy() : base() {
      commandMessage.UpdateImmediately = false;
			commandMessage.UserInteractionMessage = MultiLanguageUtil.TranslateStringID("Command_SaveProject_InteractionMessage", "Choose file path to save project.");
      commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID("Command_SaveProject_ErrorMessage", "Project could not be saved.");
      commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_SaveProject_MainMessage", "Project saved.");
      commandMessage.MessageType = CommandMessage.MessageTypeEnum.None;
    }

		public static new string GetLabel(CommandContext cc) {
			return MultiLanguageUtil.TranslateStringID("Menu_File_SaveCopy", "Save copy of project");
		}

    /// <summary>
    /// Unlike the base check, an hfconnector on the form does not disable copying.
    /// </summary>
    public static new bool CanBeExecuted(CommandContext cc) {
      if (cc == null || cc.Model == null) return (false);
      if (StatusUtil.OperationWindowShowing()) return (false);
      if (!StatusUtil.Blank_IsSelected(cc)) return (false);
      if (StatusUtil.IsSystemLockPresent(cc)) return (false);
      fmHyperDentForm form = Globals.GetApplicationForm();
      if (form == null) return (false);

      return (true);
    }

    public override bool Execute(CommandContext cc) {
      fmHyperDentForm form = Globals.GetApplicationForm();
      try {
        string saveName = SaveName;
        if ((saveName == null) || saveName.Length == 0) {
          using (SaveFileDialog dialog = new SaveFileDialog()) {
						dialog.Filter = Globals.ProjectFileFilter(false);
            dialog.FilterIndex = 1;
            dialog.RestoreDirectory = true;
            string lastUsedProjectFolder = AppGlobals.Instance().GetValue("lastUsedProjectFolder") as string;
            if (lastUsedProjectFolder != null) {
              dialog.InitialDirectory = lastUsedProjectFolder;
            }
            if (DialogUtil.ShowModalDialog(dialog, Globals.GetApplicationForm()) == DialogResult.OK) {
              // The chosen path is stored in SaveName too, so a later run on this instance writes
              // to the same file without the dialog.
              saveName = SaveName = dialog.FileName;
            } else {
              commandMessage.MessageType = CommandMessage.MessageTypeEnum.None;
            }
          }
        }  
        if ((saveName != null) && (saveName.Length > 0)) {
          //just create a model database tied to the current model
          ModelDatabase database = new ModelDatabase(cc.Model, saveName);

          Size size;
          using (BlankPreviewPanel panel = new BlankPreviewPanel()) {
            //We are to use the same size calculation as the BPP to make sure the image fits as tightly as possible into the BPP
            size = panel.PreferredPreviewImageSize;
          }
					//save project sketch
					ProjectImageCalculator imageCalculator = new ProjectImageCalculator(cc.Model);
					string projectFile = Path.GetDirectoryName(saveName) + "\\" + Path.GetFileNameWithoutExtension(saveName) + ".png";
					// Here sketch errors are not caught locally, so a failed image aborts the copy
					// before SaveModel runs.
					using (Bitmap projectSketch = imageCalculator.CreateProjectSketch(size.Width, size.Height, 0.3f)) {
            using (FileStream fps = new FileStream(Path.GetDirectoryName(saveName) + "\\" + Path.GetFileNameWithoutExtension(saveName) + ".png", FileMode.Create, FileAccess.Write)) {
              if (StringUtil.EqualsNonCaseSensitive(System.IO.Path.GetExtension(projectFile), ".jpeg")) {
                projectSketch.Save(fps, System.Drawing.Imaging.ImageFormat.Jpeg);
              } else if (StringUtil.EqualsNonCaseSensitive(System.IO.Path.GetExtension(projectFile), ".png")) {
                projectSketch.Save(fps, System.Drawing.Imaging.ImageFormat.Png);	
              } else {
                projectSketch.Save(fps, System.Drawing.Imaging.ImageFormat.Bmp);
              }
            }
					}
					
					//finally, save copy of project database
					database.SaveModel(Path.GetDirectoryName(saveName) + "\\" + Path.GetFileNameWithoutExtension(saveName) + ".png");

					try {
						// The copy's sketch is always deleted; keepSavedProjectImage is not
						// consulted.
						File.Delete(Path.GetDirectoryName(saveName) + "\\" + Path.GetFileNameWithoutExtension(saveName) + ".png");
					} catch { }

          commandMessage.MessageType = CommandMessage.MessageTypeEnum.Info;
        }
      } catch (Exception e) {
        LocString title = new LocString("Msg_Title_Error", "Error");
        valneVex.Globals.ShowMessageBox(e.Message, new object[] { title.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Stop });
        commandMessage.MessageType = CommandMessage.MessageTypeEnum.Error;
      }
      FireCommandEnded();
      return (true);
    }
  }
}
