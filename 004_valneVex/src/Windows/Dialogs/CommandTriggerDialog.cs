/*
 * A fixed-size dialog in which the user types or picks a command name and runs the matching
 * command. The entered text is first mapped from a translated menu label to an internal name. It
 * is then matched case-insensitively against the simple names of all types in the project
 * assemblies that derive, directly or indirectly, from valneVex.Commands.Command. A match is
 * wrapped in a CommandEntry, checked against the current command context and executed: success
 * closes the dialog, while failure shows a message box and refocuses the combo box. The combo box
 * history and the last entered name are read from application settings when the dialog is built
 * and written back when it closes.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Reflection;
using valneVex.AppLogic;
using valneVex.Commands;
using Sylenix.Utils;
using Sylenix.Dental;
using landaRex;
using System.Drawing;

using valneVex;
using valneVex.Components;

namespace valneVex.Windows.Dialogs
{
	public class CommandTriggerDialog : Form
	{
		/// <summary>
		/// Set by each CommandTrigger call to the result of FindCommand, and null when no command
		/// type matched the entered text.
		/// </summary>
		private CommandEntry currentCommandEntry;
		/// <summary>
		/// Cache of the types of all project assemblies, filled by GetTypes on the first
		/// FindCommand call. If no assemblies were available it stays null, and the next lookup
		/// tries again.
		/// </summary>
		private System.Type[] types;
        private System.ComponentModel.IContainer components;
        #region main table elements
        private CustomTableLayoutPanel CustomTableLayoutPanelControls;
		#region CustomTableLayoutPanelContent
		private Label labelCommand;
		private ComboBox comboBoxCommand;
		#endregion CustomTableLayoutPanelContent
		private CustomTableLayoutPanel CustomTableLayoutPanelContent;
		private Button buttonExecute;
        private Label labelRunningCmdDescription;
        private Label labelRunningCmd;
        private Label labelFeedbackDescription;
        private Label labelFeedback;
        #region CustomTableLayoutPanelCloseButton
        private Button buttonEnd;
        #endregion CustomTableLayoutPanelCloseButton
        private CustomTableLayoutPanel CustomTableLayoutPanelCloseButton;
        private Button buttonClose;
		#endregion main table elements

        /// <summary>
        /// InitializeComponent must run first, because the height calculation, translation and
        /// combo box setup below all use the controls it creates.
        /// </summary>
        public CommandTriggerDialog()
		{
			this.Font = SystemFonts.MessageBoxFont;

            this.InitializeComponent();

			Globals.SetLabelFont(this);

			this.Load += CommandTriggerDialog_Load;
			this.comboBoxCommand.SelectedValueChanged += comboBoxCommand_SelectedValueChanged;

			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.FormBorderStyle = FormBorderStyle.Fixed3D;

			// Caption height plus two frame borders plus the absolute heights of the two tables.
			// For example, a caption of 23, a border of 4 and table heights of 40 and 34 give 23 +
			// 8 + 40 + 34 = 105 pixels.
			this.Height = ((int)(SystemInformation.CaptionHeight +
                SystemInformation.FrameBorderSize.Height * 2 +
                ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelControls) +
                ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelContent)));

            // Pinning minimum and maximum to the same size stops resizing, on top of the fixed
            // border style.
            this.MinimumSize = this.Size;
            this.MaximumSize = this.Size;

			MultiLanguageUtil.TranslateCtrl(this);

			InitializeCommandBox();
		}

		private void CommandTriggerDialog_Load(System.Object sender, System.EventArgs e)
		{
			FocusCommandBox();
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// The names are saved before base handling and disposal, while the combo box items can
		/// still be read. Disposing here means a closed instance cannot be shown again, so callers
		/// need a new dialog each time.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			SaveCmdNames();

			base.OnClosing(e);
			this.Dispose(true);

			// if main form is available, set focus (because focus is lost when application was closed while this dialog was focused)
			if (Globals.GetApplicationForm() != null)
			{
				Globals.GetApplicationForm().Focus();
			}
		}

		/// <summary>
		/// Escape closes the dialog from any control. Return runs the command only while the combo
		/// box has focus; otherwise the key gets default handling. Returning true marks the key as
		/// consumed.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.Escape)
			{
				Close();
				return true;
			}
			else if (comboBoxCommand.Focused && keyData == Keys.Return)
			{
				CommandTrigger();
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void buttonExecute_Click(System.Object sender, System.EventArgs e)
		{
			CommandTrigger();
		}

		private void buttonEnd_Click(System.Object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Looks up the entered text and, when a matching type is found, executes it only if the
		/// current command context allows it. A command that cannot run and one whose execution
		/// returns false both lead to the same "conditions not met" message.
		/// </summary>
		private void CommandTrigger()
		{
			if (this.comboBoxCommand == null || this.labelFeedback == null)
			{
				return;
			}

			// Besides the lookup, FindCommand may add the name to the combo box history and
			// replace the box text with the exact type name.
			this.currentCommandEntry = FindCommand(this.comboBoxCommand.Text);

			if (this.currentCommandEntry != null && this.currentCommandEntry.CmdType != null)
			{
				bool cmdResult = false;

				// Only commands that pass this check are logged, and they are logged before
				// execution, so a log entry does not mean the command succeeded.
				if (this.currentCommandEntry.CanBeExecuted(Globals.GetCommandContext()))
				{
					Logger logger = new Logger("valneVex.Windows.Dialogs.CommandTriggerDialog");
					logger.Log_UI("Executed via CommandTriggerDialog: " + this.currentCommandEntry.GetLabel(Globals.GetCommandContext()), "UIToolbuilder.cs", 120, "CommandTrigger()");
					cmdResult = this.currentCommandEntry.ExecuteCommandEntry();
				}

				if (cmdResult)
				{
					this.Close();
				}
				else
				{
					string title = MultiLanguageUtil.TranslateStringID("Command_Dialog_Title", "Trigger command");
					string message = MultiLanguageUtil.TranslateStringID("Command_Dialog_FeedbackConditions", "Conditions are not met for executing command.");
					Globals.ShowMessageBox(message, new object[] { title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation });

					FocusCommandBox();
				}
			}
			else
			{
				string title = MultiLanguageUtil.TranslateStringID("Command_Dialog_Title", "Trigger command");
				string message = MultiLanguageUtil.TranslateStringID("Command_Dialog_FeedbackNotFound", "Command not found.");
				Globals.ShowMessageBox(message, new object[] { title, MessageBoxButtons.OK, MessageBoxIcon.Hand });

				FocusCommandBox();
			}
		}

		/// <summary>
		/// Returns a new CommandEntry for the first type whose simple name equals the translated
		/// input, ignoring case, and which derives from Command. For example, "Save part" becomes
		/// "SavePart", and typing "savepart" also matches a type named SavePart. When several
		/// namespaces hold the same name, assembly order decides which one wins.
		/// </summary>
		private CommandEntry FindCommand(string cmdName)
		{
            cmdName = GetTranslatedCommand(cmdName);

            if (types == null)
			{
				types = GetTypes();

				if (types == null)
				{
					return null;
				}
			}

			foreach (System.Type type in types)
			{
				if (type == null)
				{
                    continue;
				}

                // determine if type derives from Command by walking up its base classes

                bool EqualsV9Command = false;
                System.Type cur = type;

                // Walks up the base classes until Command is found or the chain ends. Command
                // itself never matches, because its own ancestors do not include it.
                while (EqualsV9Command == false && cur.BaseType != null)
                {
                    EqualsV9Command = EqualsV9Command || System.Object.Equals(cur.BaseType, typeof(valneVex.Commands.Command));
                    cur = cur.BaseType;
                }


                if (EqualsV9Command == true && StringUtil.EqualsNonCaseSensitive(type.Name, cmdName))
				{
					// The name is recorded in the history before returning, so a found command is
					// remembered even if it then fails to execute.
					InsertCommandName(type.Name);
					return new CommandEntry(type);
				}
			}

			return null;
		}

        /// <summary>
        /// Maps the six built-in translated menu labels to internal command names. The comparison
        /// is exact and case-sensitive, and any other text is returned unchanged, so typed internal
        /// names pass straight through.
        /// </summary>
        private string GetTranslatedCommand(string cmdName)
        {
            if (cmdName == MultiLanguageUtil.TranslateStringID("Menu_Part_Save", "Save part"))
            {
                return "SavePart";
            }
            if (cmdName == MultiLanguageUtil.TranslateStringID("Menu_Part_Export", "Export part"))
            {
                return "ExportPart";
            }
            if (cmdName == MultiLanguageUtil.TranslateStringID("Menu_Part_DeletePartTrafo", "Delete part transformations"))
            {
                return "DeletePartTransformations";
            }
            if (cmdName == MultiLanguageUtil.TranslateStringID("Menu_Part_DeletePartNestingTrafo", "Delete part nesting transformations"))
            {
                return "DeletePartNestingTransformations";
            }
            if (cmdName == MultiLanguageUtil.TranslateStringID("Menu_Extras_Licencing_Refresh", "Refresh licencing"))
            {
                return "RefreshLicencing";
            }
            if (cmdName == MultiLanguageUtil.TranslateStringID("Menu_Extras_LogSettings", "Log settings"))
            {
                return "ShowLogSettingsDialog";
            }
            return cmdName;
        }

        /// <summary>
        /// The inverse of GetTranslatedCommand: it turns a stored internal name back into the label
        /// of the current language, and returns unknown names as they are.
        /// </summary>
        private string GetCommandTranslation(string cmdName)
        {
            if (cmdName == "SavePart")
            {
                return MultiLanguageUtil.TranslateStringID("Menu_Part_Save", "Save part");
            }
            if (cmdName == "ExportPart")
            {
                return MultiLanguageUtil.TranslateStringID("Menu_Part_Export", "Export part");
            }
            if (cmdName == "DeletePartTransformations")
            {
                return MultiLanguageUtil.TranslateStringID("Menu_Part_DeletePartTrafo", "Delete part transformations");
            }
            if (cmdName == "DeletePartNestingTransformations")
            {
                return MultiLanguageUtil.TranslateStringID("Menu_Part_DeletePartNestingTrafo", "Delete part nesting transformations");
            }
            if (cmdName == "RefreshLicencing")
            {
                return MultiLanguageUtil.TranslateStringID("Menu_Extras_Licencing_Refresh", "Refresh licencing");
            }
            if (cmdName == "ShowLogSettingsDialog")
            {
                return MultiLanguageUtil.TranslateStringID("Menu_Extras_LogSettings", "Log settings");
            }
            return cmdName;
        }

        /// <summary>
        /// Concatenates the types of every non-null project assembly into one array. It returns
        /// null when the list is null or empty, or when every entry in it is null.
        /// </summary>
        private System.Type[] GetTypes()
		{
			// get list of assemblies
			List<Assembly> assemblies = Globals.ProjectAssemblies;

			if (assemblies == null || assemblies.Count == 0)
			{
				return null;
			}

			System.Type[] result = null;

			// merge types of other assemblies in first argument
			foreach (Assembly assembly in assemblies)
			{
				if (assembly == null)
				{
                    continue;
				}

				System.Type[] tmpTypes;
				try
				{
					tmpTypes = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					// When some types fail to load, the exception's Types array still holds the
					// loaded ones, with null in place of the failures. Those null slots are
					// carried into the result and skipped by FindCommand.
					tmpTypes = e.Types;
				}

				int length = 0;

				if (result != null)
				{
					length = result.Length;
				}

				// Each assembly reallocates the array and copies the previous contents. For
				// example, assemblies with 100, 50 and 20 types grow the array to 100, 150 and
				// finally 170 slots.
				System.Type[] buff = new System.Type[length + tmpTypes.Length];

				if (result != null)
				{
					for (int i = 0; i < length; i++)
					{
						System.Type type = result[i];
						if (type != null)
						{
							buff[i] = type;
						}
					}
				}
				if (tmpTypes != null)
				{
					for (int i = 0; i < tmpTypes.Length; i++)
					{
						System.Type type = tmpTypes[i];
						if (type != null)
						{
							buff[length + i] = type;
						}
					}
				}

				result = buff;
			}

			return result;
		}

		/// <summary>
		/// Activates the form first and then the combo box, so typing resumes in the box after a
		/// message box has taken focus.
		/// </summary>
		private void FocusCommandBox()
		{
			base.Focus();
			base.Select();

			this.comboBoxCommand.Focus();
			this.comboBoxCommand.Select();
		}

		/// <summary>
		/// Runs a Command instance through the CommandHandler singleton, and returns false if
		/// either the command or the singleton is missing.
		/// </summary>
		private bool ExecuteCommand(valneVex.Commands.Command cmd)
		{
			if (cmd == null || CommandHandler.GetInstance() == null)
			{
				return false;
			}

			return CommandHandler.GetInstance().CommandExe(cmd);
		}

		/// <summary>
		/// Adds a found type name to the history once, using an exact match, and makes it the box
		/// text. The six built-in names return early and are not added, since their translated
		/// labels are already listed. For example, typing "mycommand" for a type MyCommand stores
		/// "MyCommand" and shows it in the box.
		/// </summary>
		private void InsertCommandName(string cmdName)
		{
			if (this.comboBoxCommand != null)
			{
				bool found = false;

				// do not allow specific commands to get stored in command box

				bool block = false;
				block = block || cmdName == "SavePart" ;
				block = block || cmdName == "ExportPart" ;
				block = block || cmdName == "DeletePartTransformations" ;
				block = block || cmdName == "DeletePartNestingTransformations" ;
				block = block || cmdName == "RefreshLicencing" ;
				block = block || cmdName == "ShowLogSettingsDialog" ;
				
				if (block){
					return;
				}

				foreach (string entry in this.comboBoxCommand.Items)
				{
					if (entry != null && entry == cmdName)
					{
						found = true;
					}
				}

				if (!found)
				{
					this.comboBoxCommand.Items.Add(cmdName);
				}
                // SelectedText replaces only the current selection, so the text is cleared first
                // to make the type name the whole content.
                this.comboBoxCommand.Text = "";
                this.comboBoxCommand.SelectedText = cmdName;
            }
		}

		private void comboBoxCommand_SelectedValueChanged(object sender, System.EventArgs e)
		{
		}

		// items are stored in user settings
		private void InitializeCommandBox()
		{
			// Rebuilds the list with the six built-in labels, then appends the saved names split
			// on ';'. Empty pieces and exact duplicates are skipped, so "Foo;Bar;Foo;" adds Foo
			// and Bar once each.
			if (this.comboBoxCommand != null)
			{
				this.comboBoxCommand.Items.Clear();

				// hard code these ones in dialog
				this.comboBoxCommand.Items.Add(MultiLanguageUtil.TranslateStringID("Menu_Part_Save", "Save part"));
                this.comboBoxCommand.Items.Add(MultiLanguageUtil.TranslateStringID("Menu_Part_Export", "Export part"));
                this.comboBoxCommand.Items.Add(MultiLanguageUtil.TranslateStringID("Menu_Part_DeletePartTrafo", "Delete part transformations"));
                this.comboBoxCommand.Items.Add(MultiLanguageUtil.TranslateStringID("Menu_Part_DeletePartNestingTrafo", "Delete part nesting transformations"));
                this.comboBoxCommand.Items.Add(MultiLanguageUtil.TranslateStringID("Menu_Extras_Licencing_Refresh", "Refresh licencing"));
                this.comboBoxCommand.Items.Add(MultiLanguageUtil.TranslateStringID("Menu_Extras_LogSettings", "Log settings"));

				// read user settings here
				string cmdName = "command_triggered";

				object userPref = AppGlobals.Instance().GetValue(cmdName);

				if (userPref == null)
				{
					return;
				}

				string userPrefString = userPref as string;

				if (userPrefString == null)
				{
					return;
				}

				string[] strings = StringUtil.SeperateString(userPrefString, ';');

				if (strings != null)
				{
					foreach (string newCmdName in strings)
					{
						if (newCmdName == null || newCmdName == System.String.Empty)
						{
							continue;
						}

						bool found = false;

						foreach (object item in this.comboBoxCommand.Items)
						{
							if (item != null)
							{
								string entry = item as string;

								if (entry != null && entry == newCmdName)
								{
									found = true;
								}
							}
						}

						if (!found)
						{
							this.comboBoxCommand.Items.Add(newCmdName);
						}
					}
				}

				// The last command is stored as an internal name and shown as its current label.
				// For example, "SavePart" appears as the translated "Save part", while other names
				// appear unchanged.
				if (AppGlobals.Instance().GetValue("lastcmd_triggered") != null)
				{
                    string cmdNameLastCommandTriggered = AppGlobals.Instance().GetValue("lastcmd_triggered") as string;

                    if (cmdNameLastCommandTriggered != null && !cmdNameLastCommandTriggered.Equals(System.String.Empty))
                    {
                        string translatedCommandName = GetCommandTranslation(cmdNameLastCommandTriggered);

                        if (string.IsNullOrEmpty(translatedCommandName))
                        {
                            translatedCommandName = cmdNameLastCommandTriggered;
                        }

						this.comboBoxCommand.Text = translatedCommandName;
                    }
				}
			}
		}

		/// <summary>
		/// Writes the history as a semicolon-terminated list that skips built-in entries in both
		/// their internal and translated forms. Items of the six labels, "Foo" and "Bar" are saved
		/// as "Foo;Bar;".
		/// </summary>
		private void SaveCmdNames()
		{
			if (this.comboBoxCommand != null)
			{
				string cmdName = "command_triggered";
				string whatToSave = string.Empty;

				// hard coded items should not be stored
				foreach (string entry in this.comboBoxCommand.Items)
				{
					if (entry != null && entry != string.Empty)
					{
						bool block = false;
						block = block || entry == "SavePart" || entry ==  MultiLanguageUtil.TranslateStringID("Menu_Part_Save", "Save part") ;
						block = block || entry == "ExportPart" || entry ==  MultiLanguageUtil.TranslateStringID("Menu_Part_Export", "Export part") ;
						block = block || entry == "DeletePartTransformations" || entry ==MultiLanguageUtil.TranslateStringID("Menu_Part_DeletePartTrafo", "Delete part transformations") ;
						block = block || entry == "DeletePartNestingTransformations" || entry ==MultiLanguageUtil.TranslateStringID("Menu_Part_DeletePartNestingTrafo", "Delete part nesting transformations") ;
						block = block || entry == "RefreshLicencing" || entry ==  MultiLanguageUtil.TranslateStringID("Menu_Extras_Licencing_Refresh", "Refresh licencing") ;
						block = block || entry == "ShowLogSettingsDialog" || entry ==  MultiLanguageUtil.TranslateStringID("Menu_Extras_LogSettings", "Log settings") ;

						if (!block){
							whatToSave = whatToSave + entry + ";" ;
						}
					}
				}

				// write user settings here
				AppGlobals.Instance().SetValue(cmdName, whatToSave);

				// The last text is stored in internal-name form, so GetCommandTranslation can show
				// it in whatever language is active on the next load.
				string lastCmdName = GetTranslatedCommand(this.comboBoxCommand.Text);
                if (string.IsNullOrEmpty(lastCmdName))
                {
                    lastCmdName = this.comboBoxCommand.Text;
                }

                AppGlobals.Instance().SetValue("lastcmd_triggered", lastCmdName);
			}
		}

        protected override void Dispose(bool disposing)
        {
            // OnClosing calls this with true, so these resources are released every time the
            // dialog closes.
            if (disposing)
            {
                if (components != null){
                    components.Dispose();
                }

                // An icon assigned to the form is disposed here along with the container
                // components. The shared default form icon is left alone.
                using (Form defaultIconForm = new Form())
                {
                    if (this.Icon != null && !System.Object.ReferenceEquals(this.Icon, defaultIconForm.Icon))
                    {
                        this.Icon.Dispose();
                    }
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds three nested tables. The outer single-column table has a content row that fills
        /// the remaining space and a button row of fixed StandardDialogButtonAndMarginSize height.
        /// The content table puts the label and combo box side by side at 50% each, in a 32-pixel
        /// row with a 2-pixel spacer row below it. The button table centres Execute and Close in
        /// two fixed-width columns between two 50% columns.
        /// </summary>
        private void InitializeComponent()
        {
            this.CustomTableLayoutPanelControls = new CustomTableLayoutPanel();
            this.labelCommand = new System.Windows.Forms.Label();
            this.comboBoxCommand = new System.Windows.Forms.ComboBox();
            this.CustomTableLayoutPanelContent = new CustomTableLayoutPanel();
            this.buttonExecute = new System.Windows.Forms.Button();
            this.labelRunningCmdDescription = new System.Windows.Forms.Label();
            this.labelRunningCmd = new System.Windows.Forms.Label();
            this.labelFeedbackDescription = new System.Windows.Forms.Label();
            this.labelFeedback = new System.Windows.Forms.Label();
            this.buttonEnd = new System.Windows.Forms.Button();
            this.CustomTableLayoutPanelCloseButton = new CustomTableLayoutPanel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.CustomTableLayoutPanelControls.SuspendLayout();
            this.CustomTableLayoutPanelContent.SuspendLayout();
            this.CustomTableLayoutPanelCloseButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // CustomTableLayoutPanelControls
            // 
            this.CustomTableLayoutPanelControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelControls.ColumnCount = 1;
            this.CustomTableLayoutPanelControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelControls.Controls.Add(this.CustomTableLayoutPanelContent, 0, 0);
            this.CustomTableLayoutPanelControls.Controls.Add(this.CustomTableLayoutPanelCloseButton, 0, 1);
            this.CustomTableLayoutPanelControls.Name = "CustomTableLayoutPanel1";
            this.CustomTableLayoutPanelControls.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelControls.RowCount = 2;
            this.CustomTableLayoutPanelControls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelControls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, Globals.StandardDialogButtonAndMarginSize.Height));
            this.CustomTableLayoutPanelControls.TabIndex = 0;
            // 
            // labelCommand
            // 
            this.labelCommand.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelCommand.AutoSize = true;
            this.labelCommand.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCommand.Name = "labelCommand";
            this.labelCommand.TabIndex = 0;
            this.labelCommand.Tag = "Command_Dialog_EnterCommand";
            this.labelCommand.Text = "Enter command";
            this.labelCommand.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			this.comboBoxCommand.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxCommand.Name = "textBoxCommand";
            this.comboBoxCommand.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxCommand.TabIndex = 0;
			// 
            // CustomTableLayoutPanelContent
            // 
            this.CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContent.ColumnCount = 2;
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelContent.Controls.Add(this.labelCommand, 0, 0);
            this.CustomTableLayoutPanelContent.Controls.Add(this.comboBoxCommand, 1, 0);
            this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanel2";
            this.CustomTableLayoutPanelContent.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelContent.RowCount = 2;
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32));
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2));
            this.CustomTableLayoutPanelContent.TabIndex = 1;
            //
            // labelRunningCmdDescription
            // 
            this.labelRunningCmdDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelRunningCmdDescription.AutoSize = true;
            this.labelRunningCmdDescription.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRunningCmdDescription.Name = "labelRunningCmdDescription";
            this.labelRunningCmdDescription.TabIndex = 0;
            this.labelRunningCmdDescription.Tag = "Command_Dialog_RunningCommand";
            this.labelRunningCmdDescription.Text = "Running command";
            this.labelRunningCmdDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelRunningCmd
            // 
            this.labelRunningCmd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelRunningCmd.AutoSize = true;
            this.labelRunningCmd.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRunningCmd.Name = "labelRunningCmd";
            this.labelRunningCmd.TabIndex = 0;
            this.labelRunningCmd.Text = "";
            this.labelRunningCmd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelRunningCmd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // labelFeedbackDescription
            // 
            this.labelFeedbackDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelFeedbackDescription.AutoSize = true;
            this.labelFeedbackDescription.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFeedbackDescription.Name = "labelFeedbackDescription";
            this.labelFeedbackDescription.TabIndex = 0;
            this.labelFeedbackDescription.Tag = "Command_Dialog_Feedback";
            this.labelFeedbackDescription.Text = "Feedback";
            this.labelFeedbackDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelFeedback
            // 
            this.labelFeedback.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelFeedback.AutoSize = true;
            this.labelFeedback.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFeedback.Name = "labelCommand";
            this.labelFeedback.TabIndex = 0;
            this.labelFeedback.Text = "";
            this.labelFeedback.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelFeedback.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // buttonEnd
            // 
            this.buttonEnd.Name = "buttonEnd";
            this.buttonEnd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonEnd.TabIndex = 0;
            this.buttonEnd.Tag = "Command_Dialog_EndCommand";
            this.buttonEnd.Text = "End command";
            this.buttonEnd.UseVisualStyleBackColor = true;
            this.buttonEnd.Click += new System.EventHandler(this.buttonEnd_Click);
            this.buttonEnd.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 

			#region CustomTableLayoutPanelCloseButton
            // CustomTableLayoutPanelCloseButton
            // 
            this.CustomTableLayoutPanelCloseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelCloseButton.ColumnCount = 4;
            this.CustomTableLayoutPanelCloseButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelCloseButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, Globals.StandardDialogButtonAndMarginSize.Width));
            this.CustomTableLayoutPanelCloseButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, Globals.StandardDialogButtonAndMarginSize.Width));
            this.CustomTableLayoutPanelCloseButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.CustomTableLayoutPanelCloseButton.Controls.Add(this.buttonExecute, 1, 0);
            this.CustomTableLayoutPanelCloseButton.Controls.Add(this.buttonClose, 2, 0);
            this.CustomTableLayoutPanelCloseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelCloseButton.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelCloseButton.Name = "CustomTableLayoutPanelCloseButton";
            this.CustomTableLayoutPanelCloseButton.RowCount = 1;
            this.CustomTableLayoutPanelCloseButton.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelCloseButton.TabIndex = 0;
			// 
            // buttonExecute
            // 
            this.buttonExecute.Name = "buttonExecute";
            this.buttonExecute.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonExecute.TabIndex = 0;
            this.buttonExecute.Tag = "Command_Dialog_ExecuteCommand";
            this.buttonExecute.Text = "Execute";
            this.buttonExecute.UseVisualStyleBackColor = true;
            this.buttonExecute.Click += new System.EventHandler(this.buttonExecute_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Tag = "General_Close";
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			#endregion CustomTableLayoutPanelCloseButton
            // 
            // CommandTriggerDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CustomTableLayoutPanelControls);
            this.Name = "CommandTriggerDialog";
            this.Tag = "Command_Dialog_Title";
            this.Text = "Trigger command";
            this.Width = 400;
            this.CustomTableLayoutPanelControls.ResumeLayout(false);
            this.CustomTableLayoutPanelControls.PerformLayout();
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            this.CustomTableLayoutPanelContent.PerformLayout();
            this.CustomTableLayoutPanelCloseButton.ResumeLayout(false);
            this.CustomTableLayoutPanelCloseButton.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
