using System;
using System.Text;
using Sylenix.Dental;
using Sylenix.Utils;
using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.Windows.Dialogs;

namespace fmHDCalcMerge.Commands
{
   /// <summary>
   /// Low Level command for showing the applications about dialog.
   /// </summary>
   public class ShowHDCalcMergeAboutDialog : Command
   {
      /// <summary>
      /// Constructor.
      /// </summary>
      public ShowHDCalcMergeAboutDialog()
         : base()
      {
      }

      /// <summary>
      /// Gets the label for the command.
      /// </summary>
      /// <param name="cc">The command context.</param>
      /// <returns>The command label.</returns>
      public static string GetLabel(CommandContext cc)
      {
         return MultiLanguageUtil.TranslateStringID("Menu_Help_AboutAmp", "&About...");
      }

      /// <summary>
      /// Ascertains whether the command can be run in the current context.
      /// </summary>
      /// <param name="cc">The command context.</param>
      /// <returns>True if the command can be executed.</returns>
      public static bool CanBeExecuted(CommandContext cc)
      {
         return true;
      }

      /// <summary>
      /// Executes the command logic.
      /// </summary>
      /// <param name="cc">The command context.</param>
      /// <returns>True if the command executed successfully.</returns>
      public override bool Execute(CommandContext cc)
      {
         try
         {
            StringBuilder aboutBuilder = new StringBuilder();

            object aboutProperty;
            if (AppGlobals.Instance() != null)
            {// the first string if there is something to be get from the appGlobals
               aboutProperty = AppGlobals.Instance().GetValue("aboutTextPredecessor");
               // The optional prefix text is used only when it is a non-empty string.
               if (aboutProperty != null && aboutProperty is string && !string.IsNullOrEmpty((aboutProperty as string)))
               {
                  aboutBuilder.AppendLine(aboutProperty as string);
               }
               aboutBuilder.AppendLine(Globals.TranslatedAppName);
               aboutBuilder.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Form_Dialog_About_Version", "Version"));
               aboutBuilder.Append(": ");
               aboutBuilder.Append(AppGlobals.Instance().AppVersion());
               aboutBuilder.AppendLine();
               aboutBuilder.AppendLine();
            }
            aboutBuilder.Append("Copyright ");
            aboutBuilder.Append("©");
            aboutBuilder.Append(Globals.Copyright);

            if (AppGlobals.Instance() != null)
            {// the second string if there is something to be get from appGlobals
               aboutProperty = AppGlobals.Instance().GetValue("aboutTextSuccessor");
               if (aboutProperty != null && aboutProperty is string && !string.IsNullOrEmpty(aboutProperty as string))
               {
                  aboutBuilder.AppendLine();
                  aboutBuilder.Append(aboutProperty as string);
               }
            }

            // replace net strings
            string about = aboutBuilder.ToString();
            // Settings may hold escaped "\r\n" and "\n" text; these become real line breaks.
            // "\r\n" is replaced first, otherwise its "\n" part would be replaced alone and leave
            // a stray "\r".
            about = about.Replace("\\r\\n", Environment.NewLine);
            about = about.Replace("\\n", Environment.NewLine);
            
            using (AboutDialog dialog = new AboutDialog(Globals.TranslatedAppName, about, 
               valneVex.Globals.GetOverlayBitmap("about_calcmerge.bmp", false)))
            {
               
               // The icon handle is disposed once the modal dialog closes.
               using (valneVex.Globals.SetFormIcon(dialog, "appCalcMerge_icon.bmp"))
               {
                  DialogUtil.ShowModalDialog(dialog, fmHDCalcMerge.Globals.GetApplicationForm());
               }
            }
         }
         catch (Exception exc)
         {
            LocString locMsgTitle = new LocString("Msg_Title_Error", "Error");
            valneVex.Globals.ShowMessageBox(exc.Message, locMsgTitle.GetString(),
               InfoBox.InformationBoxButtons.OK,
               InfoBox.InformationBoxIcon.Error);
         }

         FireCommandEnded();
         return true;
      }
   }
}
