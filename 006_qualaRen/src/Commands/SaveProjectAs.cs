/*
 * Asks the user for a project file path, binds the application form's model database to that file
 * and saves the current model into it together with a temporary preview image. The preview is
 * rendered at the size a blank preview panel prefers and written as a PNG beside the project file.
 * Its path is then passed to the database save, and the file is deleted afterwards. The chosen
 * folder is stored in app globals for the next dialog. MessageType is set to success, none on
 * cancel, or error before FireCommandEnded is raised.
 */
using System;
using System.Windows.Forms;
using Sylenix.Dental;
using valneVex.Commands;
using System.IO;
using valneVex.AppLogic;
using landaRex;
using valneVex.Windows.Dialogs;
using Sylenix.Utils;
using System.Drawing;
using System.Drawing.Imaging;
using qualaRen.AppLogic;

namespace qualaRen.Commands
{
	public class SaveProjectAs : Command
	{
		public SaveProjectAs( )
			: base( )
		{
			// The messages are set up once here, and Execute changes only MessageType. It starts
			// at NONE, so nothing is reported until a path has been chosen.
			commandMessage.UpdateImmediately = false;
			commandMessage.UserInteractionMessage = MultiLanguageUtil.TranslateStringID( "Command_SaveProject_InteractionMessage", "Choose file path to save project." );
			commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID( "Command_SaveProject_ErrorMessage", "Project could not be saved." );
			commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID( "Command_SaveProject_MainMessage", "Project saved." );
			commandMessage.MessageType = CommandMessage.MessageTypeEnum.NONE;
		}

		public static string GetLabel( CommandContext cc )
		{
			return MultiLanguageUtil.TranslateStringID( "Menu_File_SaveAsAmp", "Save &As" );
		}

		public override bool PreExecute( CommandContext cc )
		{
			// Availability comes from SaveProject's check, so Save As is enabled under the same
			// conditions as Save.
			if( !SaveProject.CanBeExecuted( cc ) )
				return false;

			return true;
		}

		public override void PostExecute( CommandContext cc )
		{

		}

		public override bool Execute( CommandContext cc )
		{
			fmHyperDentForm aForm = Globals.GetApplicationForm( );

			try
			{
				SaveFileDialog dlg = new SaveFileDialog( );
				dlg.Filter = Globals.ProjectFileFilter( false );
				dlg.FilterIndex = 1;
				dlg.RestoreDirectory = true;

				// The last folder is read back as a string. On first use the key is absent, so the
				// dialog keeps its default directory.
				string initDir = AppGlobals.Instance( ).GetValue( "lastUsedProjectFolder" ) as string;
				if( initDir != null )
					dlg.InitialDirectory = initDir;

				if( DialogUtil.ShowModalDialog( dlg, Globals.GetApplicationForm( ) ) == DialogResult.OK )
				{
					// The previous database is disposed before it is replaced. All later path work
					// reads the new database's Filename rather than the dialog.
					if( aForm.mModelDatabase != null )
					{
						aForm.mModelDatabase.Dispose( );
						aForm.mModelDatabase = null;
					}
					aForm.mModelDatabase = new ModelDatabase( cc.Model, dlg.FileName );
					AppGlobals.Instance( ).SetValue( "lastUsedProjectFolder", Path.GetDirectoryName( dlg.FileName ) );
					// Only the preferred size is needed, so a temporary panel is created and
					// disposed at once.
					Size previewImageSize;
                    using ( var panel = new BlankPreviewPanel( ) )
                    {
                        previewImageSize = panel.PreferredPreviewImageSize;
                    }
						ProjectImageCalculator aCalc = new ProjectImageCalculator(cc.Model);
						string path = Path.GetDirectoryName(aForm.mModelDatabase.Filename);
                        string filename = Path.GetFileNameWithoutExtension(aForm.mModelDatabase.Filename);
        
                    try
                    {
                        // Any exception while rendering or writing the preview is caught and
                        // ignored, so the save below still runs.
                        using (Bitmap myImage = aCalc.CreateProjectSketch(previewImageSize.Width, previewImageSize.Height, 0.3f))
                        {
                            using (FileStream fileStream = new FileStream(path + @"\" + filename + ".png", FileMode.Create, FileAccess.Write))
                            {
                                if (StringUtil.EqualsNonCaseSensitive(".png", ".jpeg"))
                                    myImage.Save(fileStream, ImageFormat.Jpeg);
                                else if (StringUtil.EqualsNonCaseSensitive(".png", ".png"))
                                    myImage.Save(fileStream, ImageFormat.Png);
                                else
                                    myImage.Save(fileStream, ImageFormat.Bmp);
                            }
                        }
                    }
                    catch { }

                            // The save receives the preview path built from the project folder and
                            // base name; for example, a project at C:\p\case.xyz gives
                            // C:\p\case.png.
                            aForm.mModelDatabase.SaveModel(
                                path + @"\" + filename + ".png");

                    aForm.SetTitle();
                    // The value is checked for null before the unboxing cast, because casting a
                    // null object to bool throws.
                    if(AppGlobals.Instance().GetValue("savedBlank_Activate")!=null && (bool)AppGlobals.Instance().GetValue("savedBlank_Activate"))
                    {
                        ModelDatabaseManager mdm=new ModelDatabaseManager();
                        mdm.AddModelDatabase(aForm.mModelDatabase.Filename);
                    }  
                    // The preview file only serves as input to SaveModel, so it is removed once
                    // saving is done, and delete errors are ignored.
                    try
                    {
                       if(File.Exists(path + @"\" + filename + ".png"))
                          File.Delete(path + @"\" + filename + ".png");
                    }
                        catch { }

                    commandMessage.MessageType = CommandMessage.MessageTypeEnum.SUCCESS;
				}
				else
				{
					commandMessage.MessageType = CommandMessage.MessageTypeEnum.NONE;
				}
			}
			catch( Exception e )
			{
				// Any exception from the dialog, the database or the save is shown in an error box
				// and marks the command as failed. The method still returns true.
				LocString LS_ERROR = new LocString( "Msg_Title_Error", "Error" );
				Globals.ShowMessageBox( e.Message, LS_ERROR.GetString( ), MessageBoxButtons.OK, MessageBoxIcon.Error );
				commandMessage.MessageType = CommandMessage.MessageTypeEnum.ERROR;
			}

			// This is reached on every path, including cancel and error.
			FireCommandEnded( );

			return true;
		}
	}
}
