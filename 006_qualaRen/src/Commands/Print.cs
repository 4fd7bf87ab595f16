/*
 * Print commands built around the application's project print document: page setup, printing the
 * project, the selection or a given list of parts, a dialog for project print settings, and a
 * print preview. PrintBase takes the document from the application form. It gates every command on
 * there being no open operation window, a context with model and view, and the "report" check. The
 * part-printing commands set the document's PartMode when constructed and call Update in Execute
 * before a dialog opens or printing starts. Errors go to a message box, and every derived Execute
 * fires the command-ended event and returns true.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.Components;
using static valneVex.PropertyGridBasePanel;
using valneVex.Windows.Dialogs;
using qualaRen.AppLogic;
using Sylenix.Utils;
using Sylenix.Dental;

namespace qualaRen.Commands
{
    public class PrintBase : Command
    {
        /// <summary>
        /// Stays null when there is no application form; PreExecute then refuses to run, and the
        /// Execute methods that use it skip their work.
        /// </summary>
        protected HDProjectPrintDocument mPrintDocument;
        
        public PrintBase() : base() 
        {
            fmHyperDentForm appForm = Globals.GetApplicationForm();
            if (appForm != null) 
            {
                mPrintDocument = appForm.PrintDocument;
            }
        }

        #region CommandBase Members
        /// <summary>
        /// Static gate: false while an operation window is open, when the context, its model or its
        /// view is missing, or when hyperDENT.cl("report") returns false.
        /// </summary>
        public static bool CanBeExecuted(CommandContext cc)
        {
            if (StatusUtil.OperationWindowShowing())
            {
                return false;
            }
            if (cc == null ||
                cc.Model == null ||
                cc.ModelView == null)
            {
                return false;
            }
            if (!Sylenix.Dental.hyperDENT.cl("report"))
            {
                return false;
            }
            return true;
        }

        public override bool PreExecute(CommandContext cc)
        {
            if (!CanBeExecuted(cc))
            {
                return false;
            }
            // Checked here and not in CanBeExecuted, because the static gate cannot see this
            // instance field.
            if (mPrintDocument==null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The base does no work; each derived command overrides this.
        /// </summary>
        public override bool Execute(CommandContext cc)
        {
            return true;
        }
        #endregion
    }

    public class PrintPageSetup : PrintBase
    {
        public PrintPageSetup()
            : base()
        {
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_File_PrintGlobalPageSetup", "Print Page Setup...");
        }

        public override bool Execute(CommandContext cc)
        {
            try
            {
                if (mPrintDocument != null)
                {
                    using (PageSetupDialog pageSetupDlg = new PageSetupDialog())
                    {
                        // On cancel do not use the new settings
                        pageSetupDlg.Document = mPrintDocument;
                        // Save old margins
                        System.Drawing.Printing.Margins currentMargins = pageSetupDlg.Document.DefaultPageSettings.Margins;
                        // Check if metric
                        if (System.Globalization.RegionInfo.CurrentRegion.IsMetric) 
                        {
                            // With EnableMetric, the WinForms page setup dialog shows margins in
                            // millimetres, while the document keeps them in hundredths of an inch.
                            pageSetupDlg.EnableMetric = true;
                        }
                        DialogResult res = DialogUtil.ShowModalDialog(pageSetupDlg, Globals.GetApplicationForm());
                        // Any result other than OK counts as cancel, and the Margins captured
                        // before the dialog are assigned back to the document's default page
                        // settings.
                        if (res != DialogResult.OK) 
                        {
                            pageSetupDlg.Document.DefaultPageSettings.Margins = currentMargins;
                        }  
                        else
                        {
                            // Save printer properties in app config file
                            AppGlobals.Instance().SetValue("printPagePaperName", pageSetupDlg.Document.DefaultPageSettings.PaperSize.PaperName);
                            AppGlobals.Instance().SetValue("printPagePaperSource", pageSetupDlg.Document.DefaultPageSettings.PaperSource.SourceName);
                            AppGlobals.Instance().SetValue("printPageLandscape", pageSetupDlg.Document.DefaultPageSettings.Landscape);
                            // Margins are integers in hundredths of an inch; for example, a
                            // one-inch left margin is stored as 100.
                            AppGlobals.Instance().SetValue("printPageMarginLeft", pageSetupDlg.Document.DefaultPageSettings.Margins.Left);
                            AppGlobals.Instance().SetValue("printPageMarginRight", pageSetupDlg.Document.DefaultPageSettings.Margins.Right);
                            AppGlobals.Instance().SetValue("printPageMarginTop", pageSetupDlg.Document.DefaultPageSettings.Margins.Top);
                            AppGlobals.Instance().SetValue("printPageMarginBottom", pageSetupDlg.Document.DefaultPageSettings.Margins.Bottom);
                        } 
                    }
                }
            }
            catch (Exception e)
            {
                // Only the error box is shown here; this command sets no MessageType, unlike the
                // printing commands.
                LocString caption = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(e.Message, caption.GetString(),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
            }
            FireCommandEnded();
            return true;
        }
    }

    public class PrintProject : PrintBase
    {
        public PrintProject()
            : base()
        {
            if (mPrintDocument != null)
            {
                // The mode is set when the command is built, so it is in place before Execute
                // calls Update.
                mPrintDocument.PartMode = HDProjectPrintDocument.PrintPartMode.Project;
            }
            commandMessage.UpdateImmediately = false;
            commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID("Command_PrintProject_ErrorMessage", "Could not print project.");
            commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_PrintProject_MainMessage", "Project printed.");
            // Stays Undefined when the user cancels the print dialog, because only the OK path and
            // the error path change it.
            commandMessage.MessageType = CommandMessage.MessageTypeEnum.Undefined;
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_File_Print", "Print project...");
        }

        public override bool Execute(CommandContext cc)
        {
            try
            {
                if (mPrintDocument != null)
                {
                    using (PrintDialog printDlg = new PrintDialog())
                    {
                        // Update runs before the dialog opens, so it also runs when the user then
                        // cancels.
                        mPrintDocument.Update(cc);
                        printDlg.Document = mPrintDocument;
                        if (DialogUtil.ShowModalDialog(printDlg, Globals.GetApplicationForm()) == DialogResult.OK)
                        {
                            // Print is called only after OK. The dialog was given this document,
                            // so the printer chosen in it lands in the document's printer
                            // settings.
                            mPrintDocument.Print();
                            commandMessage.MessageType = CommandMessage.MessageTypeEnum.InfoShort;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LocString caption = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(e.Message, caption.GetString(),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
                commandMessage.MessageType = CommandMessage.MessageTypeEnum.Error;
            }
            FireCommandEnded();
            return true;
        }
    }

    public class PrintCurrentSelection : PrintBase
    {
        public PrintCurrentSelection()
            : base()
        {
            if (mPrintDocument != null)
            {
                // The flow is the same as PrintProject; only this mode and the message texts
                // differ.
                mPrintDocument.PartMode = HDProjectPrintDocument.PrintPartMode.Selection;
            }
            commandMessage.UpdateImmediately = false;
            commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID("Command_PrintCurrentSelection_ErrorMessage", "Could not print selected parts.");
            commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_PrintCurrentSelection_MainMessage", "Selected parts printed.");          
            commandMessage.MessageType = CommandMessage.MessageTypeEnum.Undefined;
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_Part_PrintSelected", "Print selected parts");
        }

        /// <summary>
        /// Hides PrintBase.CanBeExecuted with new and adds a selection check. Example: three
        /// selected parts, one null and one deleted, give a count of 1 and true; if all are
        /// deleted, the count is 0 and the result is false.
        /// </summary>
        public static new bool CanBeExecuted(CommandContext cc)
        {
            if (!PrintBase.CanBeExecuted(cc))
            {
                return false;
            }

            List<NestedPart> nPartList = StatusUtil.AtLeastOneObjectSelected<NestedPart>(cc);
            int numOfParts = 0;
            foreach (NestedPart nPart in nPartList)
            {
                if (nPart != null &&
                    !nPart.IsDeleted())
                {
                    numOfParts++;
                }
            }

            return (numOfParts > 0);
        }

        public override bool Execute(CommandContext cc)
        {
            try
            {
                if (mPrintDocument != null)
                {
                    using (PrintDialog printDlg = new PrintDialog())
                    {
                        mPrintDocument.Update(cc);
                        printDlg.Document = mPrintDocument;
                        if (DialogUtil.ShowModalDialog(printDlg, Globals.GetApplicationForm()) == DialogResult.OK)
                        {
                            mPrintDocument.Print();
                            commandMessage.MessageType = CommandMessage.MessageTypeEnum.InfoShort;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LocString caption = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(e.Message, caption.GetString(),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
                commandMessage.MessageType = CommandMessage.MessageTypeEnum.Error;
            }
            FireCommandEnded();
            return true;
        }
    }
    public class PrintPartCollection : PrintBase
    {
        /// <summary>
        /// Parts to print, given at construction; if null, Execute skips printing and leaves
        /// MessageType Undefined.
        /// </summary>
        List<NestedPart> mNParts;

        public PrintPartCollection(List<NestedPart> nParts)
            : base()
        {
            if (mPrintDocument != null)
            {
                mPrintDocument.PartMode = HDProjectPrintDocument.PrintPartMode.Collection;
            }
            mNParts = nParts;
            commandMessage.UpdateImmediately = false;
            commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID("Command_PrintCurrentSelection_ErrorMessage", "Could not print selected parts.");
            commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_PrintCurrentSelection_MainMessage", "Selected parts printed.");
            commandMessage.MessageType = CommandMessage.MessageTypeEnum.Undefined;
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_Part_PrintSelected", "Print selected parts");
        }

        public static new bool CanBeExecuted(CommandContext cc)
        {
            if (!PrintBase.CanBeExecuted(cc))
            {
                return false;
            }

            return false;
        }

        public override bool Execute(CommandContext cc)
        {
            try
            {
                if (mPrintDocument != null &&
                    mNParts != null)
                {
                    // Just create pictures and print
                    mPrintDocument.Update(cc, mNParts);
                    // No dialog opens, so Print uses whatever printer settings the document
                    // already holds.
                    mPrintDocument.Print();
                    commandMessage.MessageType = CommandMessage.MessageTypeEnum.InfoShort;
                }
            }
            catch (Exception e)
            {
                LocString caption = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(e.Message, caption.GetString(),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
                commandMessage.MessageType = CommandMessage.MessageTypeEnum.Error;
            }
            FireCommandEnded();
            return true;
        }
    }

    public class PrintProjectPageSetup : PrintBase
    {
        public PrintProjectPageSetup()
            : base()
        {
            // Marks the command as one that can be interrupted.
            mCanBeInterrupted = true;
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_File_PrintProjectSettings", "Print project settings...");
        }

        public override List<Type> GetValidCommandsInContext(CommandContext cc)
        {
            List<Type> res = base.GetValidCommandsInContext(cc);
            // PrintPageSetup is appended to the command types the base allows in this context.
            res.Add(typeof(PrintPageSetup));
            return res;
        }

        public override bool Execute(CommandContext cc)
        {
            try
            {
                Sylenix.Dental.Properties globals = AppGlobals.Instance();
                // Does nothing without the settings object, a context or a model; the dialog edits
                // the settings object and is also handed the model.
                if (globals != null &&
                    cc != null &&
                    cc.Model != null)
                {
                    List<string> tabPageIDs = new List<string>();
                    // A single tab-page entry, so the dialog offers only the print settings page.
                    tabPageIDs.Add("Setup_PrintSettings|Print settings");

                    using (PropertyGridDialogPrintProject dlg = new PropertyGridDialogPrintProject(globals, "Form_Dialog_Print_PageSetup", "Print project Page Setup", cc.Model, false, false, false, false, false, // Dialog with Model
                                                                                tabPageIDs, // tab pages
                                                                                CategoryFilter.UserLocation, // Filter
                                                                                null)) // Option: user Filter
                    using (Globals.SetFormIcon(dlg, "PrintProjectPageSetup.bmp"))
                    {
                        // Position and size are read here and saved under the same key after the
                        // dialog closes, so the dialog reopens where the user left it.
                        DialogUtil.InitDialogPositionAndSize("printProjectPageSetupDialog", dlg, -1, -1, Globals.StandardBigDialogWidth, Globals.StandardBigDialogHeight);
                        // Edits made in the dialog happen inside a settings transaction: OK
                        // commits it, and any other result rolls it back.
                        globals.StartTransaction();
                        try
                        {
                            if (DialogUtil.ShowModalDialog(dlg, Globals.GetApplicationForm()) != DialogResult.OK)
                            {
                                globals.RollbackTransaction();
                            }
                            else
                            {
                                globals.CommitTransaction();
                            }
                        }
                        finally
                        {
                            globals.RollbackTransaction();
                        }
                        DialogUtil.SaveDialogPositionAndSize("printProjectPageSetupDialog", dlg);
                    }
                }
            }
            catch (Exception e)
            {
                LocString caption = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(e.Message, caption.GetString(),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
            }
            FireCommandEnded();
            return true;
        }
    }

    public class PrintProjectPreview : PrintBase
    {
        public PrintProjectPreview()
            : base()
        {
            if (mPrintDocument != null)
            {
                mPrintDocument.PartMode = HDProjectPrintDocument.PrintPartMode.Project;
            }
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_File_PrintPreview", "Print project Preview...");
        }

        public override bool Execute(CommandContext cc)
        {
            try
            {
                if (mPrintDocument != null)
                {
                    using (CustomPrintPreviewDialog printPrevDia = new CustomPrintPreviewDialog())
                    using (Globals.SetFormIcon(printPrevDia, "PrintProjectPreview.bmp"))
                    {
                        // Refresh the document before it is handed to the preview, so the preview
                        // renders from the current context.
                        mPrintDocument.Update(cc);
                        printPrevDia.Document = mPrintDocument;
                        // Set position of print preview box
                        int width = AppGlobals.Instance().GetValue("printDialogWidth") != null ?
                            (int)AppGlobals.Instance().GetValue("printDialogWidth") :
                            printPrevDia.Bounds.Width;
                        // A stored value wins and the dialog's own size is the fallback. For
                        // example, a stored width of 1200 with no stored height gives 1200 by the
                        // dialog's default height.
                        int height = AppGlobals.Instance().GetValue("printDialogHeight") != null ?
                            (int)AppGlobals.Instance().GetValue("printDialogHeight") :
                            printPrevDia.Bounds.Height;
                        // Only width and height come from the settings; X and Y stay where the
                        // dialog placed them.
                        printPrevDia.Bounds = new System.Drawing.Rectangle(printPrevDia.Bounds.X,
                            printPrevDia.Bounds.Y,
                            width,
                            height);
                        // Save width and height in config file on close
                        printPrevDia.FormClosing += this.printPrevDia_FormClosing;

                        // The dialog result is ignored; closing the preview ends the command
                        // normally.
                        DialogUtil.ShowModalDialog(printPrevDia, Globals.GetApplicationForm());
                    }
                }
            }
            catch (Exception e)
            {
                LocString caption = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(e.Message, caption.GetString(),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
            }
            FireCommandEnded();
            return true;
        }

        /// <summary>
        /// Runs as the preview closes. The is test also matches subclasses, and the bounds are
        /// saved under the same keys Execute reads.
        /// </summary>
        private void printPrevDia_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (sender is PrintPreviewDialog)
            {
                AppGlobals.Instance().SetValue("printDialogWidth", (sender as PrintPreviewDialog).Bounds.Width);
                AppGlobals.Instance().SetValue("printDialogHeight", (sender as PrintPreviewDialog).Bounds.Height);
            }
        }
    }
}
