/*
 * Commands that start a new project of a given type. ProjectBase makes them interruptible, lets
 * the three save commands run in their context, and blocks them while an operation window or a
 * system lock is present. ProjectNew first asks whether to save or discard pending changes. It
 * then has the application form create a new model of the type given by the virtual ProjectType
 * property. The subclasses override that property to return Express, Hybrid or LaserSintering,
 * each with its own menu label.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using valneVex.Commands;
using valneVex.AppLogic;
using Sylenix.Utils;
using Sylenix.Dental;
using valneVex.Windows.Dialogs;
using valneVex;
using System.Drawing.Printing;

namespace qualaRen.Commands
{
    public class ProjectBase : Command
    {
        public ProjectBase()
            : base()
        {
            mCanBeInterrupted = true;
        }

        public override List<Type> GetValidCommandsInContext(CommandContext cc)
        {
            List<Type> res = base.GetValidCommandsInContext(cc);
            res.Add(typeof(SaveProject));
            res.Add(typeof(SaveProjectAs));
            res.Add(typeof(SaveProjectCopy));
            return res;
        }

        /// <summary>
        /// Static gate: false while an operation window is showing or a system lock is present in
        /// the context, otherwise true.
        /// </summary>
        public static bool CanBeExecuted(CommandContext cc)
        {
            if (StatusUtil.OperationWindowShowing()) return false;
            if (StatusUtil.IsSystemLockPresent(cc)) return false;
            return true;
        }

        public override bool Execute(CommandContext cc)
        {
            return true;
        }
    }

    public class ProjectNew: ProjectBase
    {
        public ProjectNew()
            : base()
        {
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_File_New", "New project");
        }

        /// <summary>
        /// The base returns Express, and ProjectNew_Milling also returns Express, so both create
        /// the same project type.
        /// </summary>
        protected virtual ProjectType ProjectType
        {
            get { return ProjectType.Express; }
        }

        public override bool Execute(CommandContext cc)
        {
            fmHyperDentForm appForm = Globals.GetApplicationForm();
            if (appForm != null)
            {
                UndoManager undoMan = cc.Model.GetUndoManager();
                // An undoable step is taken to mean there are pending changes; with none, the new
                // model is created without any prompt.
                if (undoMan != null &&
                    undoMan.CanUndo())
                {
                    // if there were task changes add question for saving
                    if (cc.Model.GetBlank() != null)
                    {
                        // With a blank in the model the user is offered saving: Yes saves first,
                        // No discards the changes, and Cancel ends the command.
                        InfoBox.InformationBoxResult res = Globals.ShowMessageBox(MultiLanguageUtil.TranslateStringID("Form_HyperDent_Project_NotSaved", "Current project has been modified. Save changes?"),
                            AppGlobals.Instance().AppName(),
                            InfoBox.InformationBoxButtons.YesNoCancel,
                            InfoBox.InformationBoxIcon.Question);
                        if (res == InfoBox.InformationBoxResult.Yes)
                        {
                            // If DoSaveModel returns false, no new project is created and the
                            // command ends with false.
                            if (!appForm.DoSaveModel())
                            {
                                FireCommandEnded();
                                return false;
                            }
                        }
                        else if (res != InfoBox.InformationBoxResult.No)
                        {
                            // Any result other than Yes or No, such as Cancel, ends the command
                            // with false.
                            FireCommandEnded();
                            return false;
                        }
                    }
                    else
                    {
                        // Without a blank, only discarding is offered: Yes continues, and anything
                        // else ends the command with false.
                        InfoBox.InformationBoxResult res = Globals.ShowMessageBox(MultiLanguageUtil.TranslateStringID("Form_HyperDent_Project_NotSavedCont", "Current project has been modified. Continue?"),
                            AppGlobals.Instance().AppName(),
                            InfoBox.InformationBoxButtons.YesNo,
                            InfoBox.InformationBoxIcon.Question);
                        if (res != InfoBox.InformationBoxResult.Yes)
                        {
                            FireCommandEnded();
                            return false;
                        }
                    }
                }
                // Reached only when nothing is pending or the user agreed; the overridable
                // ProjectType picks the kind of project.
                appForm.NewModel(ProjectType);
            }
            // With no application form nothing is created, but the command still fires its end
            // event and returns true.
            FireCommandEnded();
            return true;
        }
    }

    public class ProjectNew_Milling : ProjectNew
    {
        public ProjectNew_Milling()
            : base()
        {
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_File_New", "New project")
                + " - "
                + MultiLanguageUtil.TranslateStringID("General_Milling", "Milling");
        }

        protected override ProjectType ProjectType
        {
            get { return ProjectType.Express; }
        }
    }
    public class ProjectNew_Hybrid : ProjectNew
    {
        public ProjectNew_Hybrid()
            : base()
        {
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_File_New", "New project")
                + " - "
                + MultiLanguageUtil.TranslateStringID("General_Hybrid", "Hybrid");
        }

        protected override ProjectType ProjectType
        {
            get { return ProjectType.Hybrid; }
        }
    }
    public class ProjectNew_LaserSintering : ProjectNew
    {
        public ProjectNew_LaserSintering()
            : base()
        {
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_File_New", "New project")
                + " - "
                + MultiLanguageUtil.TranslateStringID("General_LaserSintering", "Laser sintering");
        }

        protected override ProjectType ProjectType
        {
            get { return ProjectType.LaserSintering; }
        }
    }
}
