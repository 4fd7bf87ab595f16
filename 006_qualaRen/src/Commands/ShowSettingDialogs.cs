/*
 * Settings-menu commands that each open one modal settings dialog over the application form, plus
 * one command that toggles result-mesh drawing for selected nested parts. The dialog commands
 * follow one sequence: show a wait cursor, build the dialog, attach its icon, drop the wait
 * cursor, apply size limits and a stored position, show the dialog modally, then store the
 * position again under the same key. Any exception is caught and shown in an error box with a
 * localized title, after which FireCommandEnded runs and Execute returns true. The import command
 * opens no dialog itself but hands an ImportSettings command to the command handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using InfoBox;
using Sylenix.Dental;
using Sylenix.Utils;

using valneVex;
using valneVex.Commands;
using valneVex.Components;
using valneVex.Windows.Dialogs;
using valneVex.AppLogic;
using qualaRen.Commands;
using qualaRen.Settings.Dialogs;

namespace qualaRen.Commands
{
	#region ShowBuildingElementSettingsDialog
	/// <summary>
	/// Opens the building element dialog; unlike its siblings it reads nothing from the command
	/// context, so Execute has no null guard on cc.
	/// </summary>
	public class ShowBuildingElementSettingsDialog : ShowSettingDialog
	{
		#region ctors
		public ShowBuildingElementSettingsDialog()
		{
			
		}
		#endregion

		public static string GetLabel(CommandContext cc)
		{
			return MultiLanguageUtil.TranslateStringID( "Menu_Settings_BuildingElements", "Building elements..." );
		}

		#region command methods
		/// <summary>
		/// Executes the command. Don't handle undo-states here!
		/// </summary>
		/// <param name="cc">The command context.</param>
		/// <returns>True, if everything went ok, otherwise false.</returns>
		public override bool Execute(CommandContext cc)
		{			
			// Dialog construction is inside the try as well, so a failing constructor still ends
			// in the error box and FireCommandEnded.
			try
			{
				// cursor handling
				using(WaitCursor Wait = WaitCursor.Show())
				{
                    using(BuildingElementSettingsDialog Dialog = new BuildingElementSettingsDialog())
					{
						// Set the icon
						using(Globals.SetFormIcon(Dialog, "ShowBuildingElementSettingsDialog.bmp"))
						{
							// stop hourglass cursor
							Wait.Dispose();
							// The wait cursor was disposed just before this, so sizing,
							// positioning and the modal session run with the normal cursor; only
							// construction and icon loading happen under the hourglass.
							DialogUtil.SetScreenCheckedMinimumMaximumSize(Dialog, Dialog.Width, Dialog.Height);
							// The key "buildElementSettingsDialog" must match the one passed to
							// SaveDialogPosition below, or the stored position is never read back.
							DialogUtil.InitDialogPosition("buildElementSettingsDialog", Dialog, Dialog.Top, Dialog.Left);
							DialogUtil.ShowModalDialog(Dialog, Globals.GetApplicationForm());
							// Runs only after the modal dialog has closed, so the position the
							// user left it at is stored for the next opening.
							DialogUtil.SaveDialogPosition("buildElementSettingsDialog", Dialog);
						}
					}
				}
			}			
			catch(Exception ex)
			{			
				LocString loc = new LocString("Msg_Title_Error", "Error");
				
				// fail
				Globals.ShowMessageBox(ex.Message, new object[]{ loc.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error });
			}

			// Reached on both the normal path and the exception path, so the command always
			// reports its end, and true is returned either way.
			FireCommandEnded();
			return true;
		}
		#endregion command methods
	}
	#endregion
	
	#region ShowToolSettingsDialog
	/// <summary>
	/// Opens the tool settings dialog for the current model, gated by CanBeExecuted below.
	/// </summary>
	public class ShowToolSettingsDialog : ShowSettingDialog
	{
		#region ctors
		public ShowToolSettingsDialog()
		{
			
		}
		#endregion

		public static string GetLabel(CommandContext cc)
		{
			return MultiLanguageUtil.TranslateStringID( "Menu_Settings_Tools", "Tools..." );
		}

		public static bool CanBeExecuted(CommandContext cc)
		{		
			// A false result for "templateedit" makes the command unavailable before the base
			// checks run; otherwise the base class decides.
			if(!hyperDENT.cl("templateedit"))
			{
				return false;
			}
			return ShowSettingDialog.CanBeExecuted(cc);
		}

		#region command methods
		/// <summary>
		/// Executes the command. Don't handle undo-states here!
		/// </summary>
		/// <param name="cc">The command context.</param>
		/// <returns>True, if everything went ok, otherwise false.</returns>
		public override bool Execute(CommandContext cc)
		{			
			try
			{
				// With no context or no model nothing is shown, but FireCommandEnded still runs
				// and true is returned.
				if(cc != null && cc.Model != null)
				{
					// cursor handling
					using(WaitCursor Wait = WaitCursor.Show())
					{
                        // The dialog receives cc.Model, which is why the guard above requires it.
                        using(ToolSettingsDialog Dialog = new ToolSettingsDialog(cc.Model))
						{																						
							// Set the icon
								using(Globals.SetFormIcon(Dialog, "ShowToolSettingsDialog.bmp"))
							{
								// stop hourglass cursor
								Wait.Dispose();
									
								DialogUtil.SetScreenCheckedMinimumMaximumSize(Dialog, Dialog.Width, Dialog.Height);
								DialogUtil.InitDialogPosition("toolSettingsDialog", Dialog, Dialog.Top, Dialog.Left);
								DialogUtil.ShowModalDialog(Dialog, Globals.GetApplicationForm());
								DialogUtil.SaveDialogPosition("toolSettingsDialog", Dialog);								
							}
						}
					}
				}
			}			
			catch(Exception ex)
			{			
				LocString loc = new LocString("Msg_Title_Error", "Error");
				
				// fail
				Globals.ShowMessageBox(ex.Message, new object[]{ loc.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error });
			}

			FireCommandEnded();
			return true;
		}
		#endregion command methods
	}
	#endregion
	
	#region ShowMillStrategySettingsDialog
	public class ShowMillStrategySettingsDialog : ShowSettingDialog
	{
		#region members
		#endregion
		
		#region ctors
		public ShowMillStrategySettingsDialog()
		{
					
		}
		#endregion

		#region ICommand
		public static string GetLabel(CommandContext cc)
		{
            return MultiLanguageUtil.TranslateStringID("Menu_Settings_MillStrategies", "Milling strategies...");
		}

		/// <summary>
		/// Extends the base list with ShowMillStrategy so that command is also reported as valid in
		/// this command's context.
		/// </summary>
		public override List<Type> GetValidCommandsInContext(CommandContext cc)
		{
			List<Type> types = base.GetValidCommandsInContext(cc);
			types.Add(typeof(ShowMillStrategy));
			return types;
		}

		public static bool CanBeExecuted(CommandContext cc)
		{		
			if(!hyperDENT.cl("templateedit"))
			{
				return false;
			}
			return ShowSettingDialog.CanBeExecuted(cc);
		}

		/// <summary>
		/// Executes the command. Don't handle undo-states here!
		/// </summary>
		/// <param name="cc">The command context.</param>
		/// <returns>True, if everything went ok, otherwise false.</returns>
		public override bool Execute(CommandContext cc)
		{			
			try
			{
				// The dialog needs both the model and the model view, so both are checked along
				// with cc.
				if(cc != null && cc.Model != null && cc.ModelView != null)
				{
					// cursor handling
					using(WaitCursor wait = WaitCursor.Show())
					{
						using(MillStrategySettingsDialog dialog = new MillStrategySettingsDialog(cc.Model, cc.ModelView))
						{							
							// Set the icon
							using(Globals.SetFormIcon(dialog, "ShowMillStrategySettingsDialog.bmp"))
							{
								// stop hourglass cursor
								wait.Dispose();

								// Only a minimum size is set here, unlike the tool and building
								// element commands, which also pass their size as the maximum;
								// this dialog can therefore grow.
								DialogUtil.SetScreenCheckedMinimumSize(dialog, dialog.Width, dialog.Height);
								// Position and size are restored together; -1, -1 and the standard
								// big dialog width and height are passed as the initial values.
								DialogUtil.InitDialogPositionAndSize("millStrategiesDialog", dialog, -1, -1, Globals.StandardBigDialogWidth, Globals.StandardBigDialogHeight );
								DialogUtil.ShowModalDialog(dialog, Globals.GetApplicationForm());
							
								// Saving size as well as position under "millStrategiesDialog"
								// keeps any resize the user made for the next opening.
								DialogUtil.SaveDialogPositionAndSize("millStrategiesDialog", dialog);								
							}
						}
					}
				}
			}			
			catch(Exception ex)
			{			
				LocString loc = new LocString("Msg_Title_Error", "Error");
				
				// fail
				Globals.ShowMessageBox(ex.Message, new object[]{ loc.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error });
			}
			FireCommandEnded();
			return true;
		}
		#endregion command methods
	}
	#endregion
	
	#region ShowPartSettingsDialog
	public class ShowPartSettingsDialog : ShowSettingDialog
	{
		#region members
		#endregion
		
		#region ctors
		public ShowPartSettingsDialog()
		{
					
		}
		#endregion

		#region ICommand
		/// <summary>
		/// Declared with new, so it hides a GetLabel of the base chain rather than overriding it; a
		/// caller gets this text only when it resolves the method on this type.
		/// </summary>
		public new static string GetLabel(CommandContext cc)
		{
            return MultiLanguageUtil.TranslateStringID("Form_Settings_Parts", "Parts...");
		}

		#region command methods
		/// <summary>
		/// Executes the command. Don't handle undo-states here!
		/// </summary>
		/// <param name="cc">The command context.</param>
		/// <returns>True, if everything went ok, otherwise false.</returns>
		public override bool Execute(CommandContext cc)
		{			
			try
			{
				if(cc != null && cc.Model != null)
				{
					// cursor handling
					using(WaitCursor Wait = WaitCursor.Show())
					{
                        using (PartSettingsDialog Dialog = new PartSettingsDialog(cc.Model))
						{																						
							// Set the icon
							using(Globals.SetFormIcon(Dialog, "ShowPartSettingsDialog.bmp"))
							{
								// stop hourglass cursor and set normal cursur
								Wait.Dispose();

								DialogUtil.SetScreenCheckedMinimumSize(Dialog, Dialog.Width, Dialog.Height);
								// Unlike the mill strategy command, the dialog's own current top,
								// left, width and height are passed as the initial values, under
								// the key "partInfoDialog".
								DialogUtil.InitDialogPositionAndSize("partInfoDialog", Dialog, Dialog.Top, Dialog.Left,
									Dialog.Width, Dialog.Height);
								DialogUtil.ShowModalDialog(Dialog, Globals.GetApplicationForm());
							
								DialogUtil.SaveDialogPositionAndSize("partInfoDialog", Dialog);								
							}
						}
					}
				}
			}			
			catch(Exception ex)
			{			
				LocString loc = new LocString("Msg_Title_Error", "Error");
				
				// fail
				Globals.ShowMessageBox(ex.Message, new object[]{ loc.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error });
			}
			FireCommandEnded();
			return true;
		}
		#endregion command methods
		#endregion
	}
	#endregion
	
	#region ShowImportSetting
	public class ShowImportSettingsDialog : ShowSettingDialog
	{
		#region members
		#endregion
		
		#region ctors
		/// <summary>
		/// Marks the command as interruptible by the user while keeping it from being cancelled on
		/// interrupt; both fields come from the base class.
		/// </summary>
		public ShowImportSettingsDialog()
		{
			// allow user to interrupt
			mCanBeInterrupted = true;
			mCancelOnInterrupt = false;
		}
		#endregion

		#region ICommand
		public override List<Type> GetValidCommandsInContext(CommandContext cc)
		{
			// ImportSettings is added to the base list, matching the command that Execute starts.
			List<Type> validCmds = base.GetValidCommandsInContext(cc);
			validCmds.Add(typeof(ImportSettings));
			return validCmds;
		}
		
		public new static string GetLabel(CommandContext cc)
		{
			return MultiLanguageUtil.TranslateStringID( "Menu_Settings_ImportSettings", "Import settings..." );
		}

		public static bool CanBeExecuted(CommandContext cc)
		{		
			// Gated on "importsettings" the same way the tool and mill strategy commands are gated
			// on "templateedit".
			if(!hyperDENT.cl("importsettings"))
			{
				return false;
			}
			return ShowSettingDialog.CanBeExecuted(cc);
		}

		#region command methods
		/// <summary>
		/// Executes the command. Don't handle undo-states here!
		/// </summary>
		/// <param name="cc">The command context.</param>
		/// <returns>True, if everything went ok, otherwise false.</returns>
		public override bool Execute(CommandContext cc)
		{			
			try
			{
				// The import runs as its own command through the handler singleton; if GetInstance
				// yields null, nothing is imported and the command just ends.
				CommandHandler cmdhdlr = CommandHandler.GetInstance();
				
				if(cmdhdlr != null)
				{
					cmdhdlr.CommandExe(new ImportSettings());
				}
			}			
			catch(Exception ex)
			{			
				LocString loc = new LocString("Msg_Title_Error", "Error");
				
				// fail
				Globals.ShowMessageBox(ex.Message, new object[]{ loc.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error });
			}
			FireCommandEnded();
			return true;
		}
		#endregion command methods
		#endregion
	}
	#endregion

	#region ShowGeneralSetting
	/// <summary>
	/// Shows the general application properties in a property grid and commits or discards the
	/// edits as one transaction.
	/// </summary>
	public class ShowGeneralSettingsDialog : ShowPropertySettingDialog
	{
		#region members
		#endregion
		
		#region ctors
		public ShowGeneralSettingsDialog()
		{
					
		}
		#endregion

		#region ICommand
		public new static string GetLabel(CommandContext cc)
		{
			return MultiLanguageUtil.TranslateStringID( "Menu_Settings_General", "General..." );
		}

		#region command methods
		/// <summary>
		/// Executes the command. Don't handle undo-states here!
		/// </summary>
		/// <param name="cc">The command context.</param>
		/// <returns>True, if everything went ok, otherwise false.</returns>
		public override bool Execute(CommandContext cc)
		{			
			try
			{
				// The same settings object is edited by the grid and read afterwards for
				// "restartrequired".
				Properties setting = AppGlobals.Instance();
				if (setting != null && cc != null && cc.Model != null)
				{
					// Only when neither background image file, plain or alpha, exists in the
					// config Images folder are the four background image properties marked
					// disabled; this code never re-enables them when a file is present.
					if (!System.IO.File.Exists(landaRex.PathUtil.GetAbsolutePath("..\\..\\config\\Images\\", Globals.imageBackground))
					  && !System.IO.File.Exists(landaRex.PathUtil.GetAbsolutePath("..\\..\\config\\Images\\", Globals.imageBackgroundAlpha)))
					{
						setting.SetPropertyDisabled("usebackgroundimage", true);
						setting.SetPropertyDisabled("backgroundimagetransparency", true);
						setting.SetPropertyDisabled("backgroundimagesizing", true);
						setting.SetPropertyDisabled("backgroundimagealignment", true);
					}
					// cursor handling
					using(WaitCursor Wait = WaitCursor.Show())
					{
						// Each entry joins a string ID and an English text with '|'; the list is
						// passed to the dialog as its mpageoffset argument.
						List<string> mpageoffset = new List<string>();
						mpageoffset.Add("Setup_PrintSettings|Print settings");
						mpageoffset.Add("Form_Settings_BlankAdmin_NewBlanks|New blanks");
						mpageoffset.Add("Form_Settings_BlankAdmin_SavedBlanks|Saved blanks");
                        using (PropertyGridDialog Dialog = new PropertyGridDialog(setting, "Form_Settings_General", "General settings", cc.Model, true, false, false, false, false, mpageoffset, default(PropertyGridBasePanel.CategoryFilter), null))
						{																						
							// Set the icon
							using(Globals.SetFormIcon(Dialog, "ShowGeneralSettingsDialog.bmp"))
							{
								// stop hourglass cursor and set normal cursur
								Wait.Dispose();
								
								DialogUtil.InitDialogPositionAndSize("settingsDialog", Dialog, -1, -1, Globals.StandardBigDialogWidth, Globals.StandardBigDialogHeight );

								// Category icons are set up after positioning and before the
								// dialog is shown.
								InitCategoryIcons(Dialog);

								// The transaction starts before the modal session so all edits
								// made in the grid are handled as one unit.
								setting.StartTransaction();
								
								try
								{
									// show, read and set values
									if(DialogUtil.ShowModalDialog(Dialog, Globals.GetApplicationForm()) != DialogResult.OK)
									{
										setting.RollbackTransaction();
									}
									else
									{
										setting.CommitTransaction();
									}
								}
								finally
								{
									setting.RollbackTransaction();
								}

								// Saved after the transaction has ended, whether it was committed
								// or not.
								DialogUtil.SaveDialogPositionAndSize("settingsDialog", Dialog);								

								#region check if one of the changed settings requires a restart of the application
								// The null check guards the unboxing cast below: null means no
								// warning, a boxed true shows the restart warning, and a boxed
								// false shows nothing.
								if (setting.GetValue("restartrequired") != null)
								{
									bool restartrequired = (bool)setting.GetValue("restartrequired");
									if (restartrequired)
									{
										LocString loc = new LocString("Msg_Title_Warning", "Warning");
										LocString fail = new LocString("Msg_RestartRequired", "These changes require a restart of the application.\n\nPlease save your changes, close and restart hyperDENT");
										Globals.ShowMessageBox(fail.GetString(), new object[] { loc.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Warning });
									}
								}
								#endregion
							} // using icon
						} // using
					} // using
				}
			}			
			catch(Exception ex)
			{			
				LocString loc = new LocString("Msg_Title_Error", "Error");
				
				// fail
				Globals.ShowMessageBox(ex.Message, new object[]{ loc.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error });
			}
			
			FireCommandEnded();
			return true;
		}

		/// <summary>
		/// Maps each category key to its icon; these ten keys are the only ones
		/// GetCategoryIconEvent asks for, so a new key here also needs a branch there.
		/// </summary>
		protected override Dictionary<string, Bitmap> GetImages()
		{
			return new Dictionary<string, Bitmap> {
				{ "miscellaneous", LoadPreFilteredIcon("miscellaneous.png") },
                { "loadwizard", LoadPreFilteredIcon("loadwizard.png") },
                { "projectman", LoadPreFilteredIcon("projectman.png") },
                { "parttracking", LoadPreFilteredIcon("parttracking.png") },
                { "consistency", LoadPreFilteredIcon("consistency.png") },
                { "calculation", LoadPreFilteredIcon("calculation.png") },
                { "postprocessing", LoadPreFilteredIcon("postprocessing.png") },
                { "navigation", LoadPreFilteredIcon("navigation.png") },
                { "display", LoadPreFilteredIcon("display.png") },
                { "connector_behaviour", LoadPreFilteredIcon("connector_behaviour.png") }
			};
		}

		protected override Image GetCategoryIconEvent(PropertyGridBasePanel.CategoryItem cItem)
		{
			// Categories arrive by their shown name, so each is compared with the translated
			// category text in the current language; for example a category named with the
			// translation of "Setup_cat_display" gets the "display" icon. A null or empty name, or
			// one matching none of the ten, yields null.
			if(cItem != null && cItem.ItemName != null && !cItem.ItemName.Equals(String.Empty))
			{
                if (cItem.ItemName.Equals(MultiLanguageUtil.TranslateStringID("Setup_cat_misc", "Miscellaneous")))
                    return GetCategoryIcon("miscellaneous");
                if (cItem.ItemName.Equals(MultiLanguageUtil.TranslateStringID("Setup_cat_loadwizard", "Load wizard")))
                    return GetCategoryIcon("loadwizard");
                if (cItem.ItemName.Equals(MultiLanguageUtil.TranslateStringID("Setup_cat_projectman", "Project management")))
                    return GetCategoryIcon("projectman");
                if (cItem.ItemName.Equals(MultiLanguageUtil.TranslateStringID("Setup_cat_Parttracking", "Part tracking")))
                    return GetCategoryIcon("parttracking");
                if (cItem.ItemName.Equals(MultiLanguageUtil.TranslateStringID("Setup_cat_consistencychecks", "Consistency checks")))
                    return GetCategoryIcon("consistency");
                if (cItem.ItemName.Equals(MultiLanguageUtil.TranslateStringID("Setup_cat_calculation", "Calculation")))
                    return GetCategoryIcon("calculation");
                if (cItem.ItemName.Equals(MultiLanguageUtil.TranslateStringID("Setup_cat_postprocessing", "Postprocessing")))
                    return GetCategoryIcon("postprocessing");
                if (cItem.ItemName.Equals(MultiLanguageUtil.TranslateStringID("Setup_cat_Navigation", "Navigation")))
                    return GetCategoryIcon("navigation");
                if (cItem.ItemName.Equals(MultiLanguageUtil.TranslateStringID("Setup_cat_display", "Display")))
                    return GetCategoryIcon("display");
                if (cItem.ItemName.Equals(MultiLanguageUtil.TranslateStringID("Setup_cat_connectors", "Connector behaviour")))
                    return GetCategoryIcon("connector_behaviour");
			}
			return null;
		}
		#endregion command methods
		#endregion
	}
	#endregion
	
	#region SwitchResultMeshDisplay
	/// <summary>
	/// Summary description for SwitchResultMeshDisplay.
	/// </summary>
	public class SwitchResultMeshDisplay : Command
	{
		public static string GetLabel(CommandContext cc)
		{
			// Returns a fixed, untranslated name, unlike the settings commands.
			return "SwitchResultMeshDisplay";
		}
		
		#region public static member functions
		/// <summary>
		/// Check if the command can be executed.
		/// </summary>
		/// <param name="cc">the commandcontext.
		///		It has always to look like this.
		///		-> if it is null -> function will return false.
		///		-> all elements (model,view) are mandatory, you can't pass on null.
		///		-> don't pass in anything else, because they will be ignored.
		///	</param>
		/// <returns>true - everything ok, false - something is missing or not resolvable</returns>
		public static bool CanBeExecuted(CommandContext cc)
		{
			// Only the model and model view are checked here; Execute additionally needs Selection
			// and Scene and checks them itself.
			if((cc == null) ||
				(cc.Model == null) ||
				(cc.ModelView == null))
				return false;
			return true;
		}
		#endregion public static member functions

		public override bool PreExecute(CommandContext cc)
		{
			// Execute dereferences cc.Selection without checking cc, so it relies on this check
			// having passed first.
			if(!CanBeExecuted(cc))
				return false;
			return true;
		}
	
		public override bool Execute(CommandContext cc)
		{
			try
			{
				// An empty selection or a missing scene throws; the message box then shows the
				// text "false", the scene is not regenerated, and true is still returned.
				if(cc.Selection.Size < 1)
					throw new Exception("false");
				if(cc.Scene == null)
					throw new Exception("false");
				object[] selectedObjects = cc.Selection.GetObjects();
				NestedPart selNested = null;
				// Each selected NestedPart's presentation flips its own flag, so two parts drawn
				// as true and false end as false and true rather than at a common value. Objects
				// that are not a NestedPart, or that have no NestedPartPresentation in the scene,
				// are skipped.
				foreach(object j in selectedObjects)
				{
					selNested = j as NestedPart;
					if(selNested != null)
					{
						NestedPartPresentation nestedPart = cc.Scene.GetPresentation(selNested) as NestedPartPresentation;
						
						if(nestedPart != null)
							nestedPart.DrawResultMesh = !nestedPart.DrawResultMesh;
					}
				}
                // One regeneration after all toggles applies the changed flags to the scene.
                cc.Scene.Regenerate();
				// On success the command ends here and returns early, so the FireCommandEnded
				// below runs only after a caught exception; it fires once on each path.
				FireCommandEnded();
				return true;
			}
			catch(Exception ex)
			{
				// Uses the Windows Forms button and icon enums with a fixed caption, unlike the
				// InfoBox types and localized title the settings commands pass.
				Globals.ShowMessageBox(ex.Message, new object[]{"hyperDENT", MessageBoxButtons.OK, MessageBoxIcon.Error});
			}
			FireCommandEnded();
			return true;
		}
	}
	#endregion
}
