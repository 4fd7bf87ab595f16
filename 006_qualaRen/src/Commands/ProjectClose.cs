/*
 * Closing a project runs the new-project command unchanged: Execute passes straight to ProjectNew,
 * and only the translated menu label differs.
 */
namespace qualaRen.Commands {
	using valneVex;
	using valneVex.AppLogic;
	using valneVex.Commands;
	using valneVex.Windows.Dialogs;

	using Sylenix.Dental;
	using Sylenix.Graphics;

	public class ProjectClose : ProjectNew {
		public ProjectClose() : base() { }

		public static new string GetLabel(CommandContext cc) {
			return MultiLanguageUtil.TranslateStringID("Menu_File_Close", "Close project");
		}

		public override bool Execute(CommandContext cc) {
			return base.Execute(cc);
		}
	}
}
