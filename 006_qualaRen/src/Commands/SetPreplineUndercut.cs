/*
 * Defines commands that change the coping undercut flag of the single selected free preparation
 * line. The base class captures the line and model in PreExecute and clears the line in
 * PostExecute. ExecuteBase, called by both subclasses' Execute, either forces the flag to
 * mSetUndercut or, when mForce is false, toggles it, and each change happens inside an undo
 * transaction. The resulting flag picks the shown message: Success when an undercut is used,
 * Support when none is, and Error after an exception. Each subclass's IsCommandGoalActive reports
 * whether the line already has that subclass's value.
 */
using System;
using System.Text;
using System.Windows.Forms;
using valneVex;
using valneVex.Commands;
using valneVex.AppLogic;
using Sylenix.Dental;
using Sylenix.Utils;

namespace qualaRen.Commands
{
    public class SetPreplineUndercut : Command
    {
        protected PrepLine mPrep;

        protected DomainModel mModel;
        /// <summary>
        /// When true, ExecuteBase sets the flag to mSetUndercut; when false, it toggles the current
        /// flag. Only the parameterized constructor and the subclass constructors set it.
        /// </summary>
        protected bool mForce;
        protected bool mSetUndercut;

        public SetPreplineUndercut()
        {
            commandMessage.UpdateImmediately = false;
            commandMessage.LockMessage = MultiLanguageUtil.TranslateStringID("Command_General_Locked", "Part is locked - please unlock.");
            commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID("Command_SetPreplineUndercut_ErrorMessage", "Could not change preparation line's coping undercut property.");
            commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_SetPreplineUndercut_MainMessage", "Preparation line is using coping undercut.");
            // SupportMessage holds the "not using" text; ExecuteBase chooses it over
            // SuccessMessage by setting MessageType to Support.
            commandMessage.SupportMessage = MultiLanguageUtil.TranslateStringID("Command_SetPreplineUndercut_SupportMessage", "Preparation line is not using coping undercut.");
            commandMessage.MessageType = CommandMessage.MessageTypeEnum.None;
        }

        /// <summary>
        /// This is the forcing constructor. For example, new SetPreplineUndercut(false) clears the
        /// flag and leaves an already clear flag untouched.
        /// </summary>
        public SetPreplineUndercut(bool undercut)
            : this()
        {
            mForce = true;
            mSetUndercut = undercut;
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_Prep_SetUndercut", "Change margin line's coping undercut property");
        }

        public static bool CanBeExecuted(CommandContext cc)
        {
            if (StatusUtil.OperationWindowShowing())
                return false;

            return StatusUtil.IsExactlyOneFreeObjectSelected<PrepLine>(cc);
        }

        public override bool PreExecute(CommandContext cc)
        {
            if (CanBeExecuted(cc) == false)
                return false;

            mPrep = StatusUtil.ExactlyOneFreeObjectSelected<PrepLine>(cc);
            mModel = cc.Model;

            return true;
        }

        public override void PostExecute(CommandContext cc)
        {
            mPrep = null;
        }

        /// <summary>
        /// Ends the command without touching the flag; the subclasses route Execute to ExecuteBase
        /// instead.
        /// </summary>
        public override bool Execute(CommandContext cc)
        {
            FireCommandEnded();

            return true;
        }

        protected bool ExecuteBase(CommandContext cc)
        {
            try
            {
                if (mPrep != null)
                {
                    // Starts from the current flag so the message stays correct even when forcing
                    // a value the line already has.
                    bool undercutSet = mPrep.Undercut;
                    if (mForce)
                    {
                        // No transaction is opened when the flag already equals the forced value.
                        if (mPrep.Undercut != mSetUndercut)
                        {
                            mModel.GetUndoManager().StartTransaction();
                            mPrep.Undercut = mSetUndercut;
                            undercutSet = mSetUndercut;
                            mModel.GetUndoManager().CommitTransaction();
                        }
                    }
                    else
                    {
                        mModel.GetUndoManager().StartTransaction();
                        // In the toggle path, true becomes false and false becomes true, and each
                        // toggle is recorded as one undo step.
                        mPrep.Undercut = !mPrep.Undercut;
                        undercutSet = mPrep.Undercut;
                        mModel.GetUndoManager().CommitTransaction();
                    }

                    // For example, forcing true on a line whose flag is false gives undercutSet
                    // true and Success ("using coping undercut"), while toggling a true flag gives
                    // false and Support.
                    if (undercutSet)
                        commandMessage.MessageType = CommandMessage.MessageTypeEnum.Success;
                    else
                        commandMessage.MessageType = CommandMessage.MessageTypeEnum.Support;

                }

                FireCommandEnded();

                return true;
            }
            catch (Exception e)
            {
                LocString caption = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(e.Message, caption.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Rolls back the transaction opened above. The command still ends and returns
                // true, and MessageType Error selects the error text.
                mModel.GetUndoManager().RollbackTransaction();

                commandMessage.MessageType = CommandMessage.MessageTypeEnum.Error;

                FireCommandEnded();
                return true;
            }
        }
    }

    /// <summary>
    /// Forces the flag to true.
    /// </summary>
    public class SetPreplineUndercutTrue : SetPreplineUndercut
    {
        public SetPreplineUndercutTrue()
            : base()
        {
            mForce = true;
            mSetUndercut = true;
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_Prep_SetUndercut_True", "Margin line's coping has undercuts");
        }

        /// <summary>
        /// True when the command is available and the selected line already uses a coping undercut.
        /// </summary>
        public static bool IsCommandGoalActive(CommandContext cc)
        {
            if (SetPreplineUndercut.CanBeExecuted(cc) == false)
                return false;

            PrepLine prep = StatusUtil.ExactlyOneFreeObjectSelected<PrepLine>(cc);
            if (prep == null)
                return false;

            return prep.Undercut;
        }

        public override bool Execute(CommandContext cc)
        {
            return this.ExecuteBase(cc);
        }
    }

    /// <summary>
    /// Forces the flag to false.
    /// </summary>
    public class SetPreplineUndercutFalse : SetPreplineUndercut
    {
        public SetPreplineUndercutFalse()
            : base()
        {
            mForce = true;
            mSetUndercut = false;
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_Prep_SetUndercut_False", "Margin line's coping has no undercuts");
        }

        /// <summary>
        /// True when the command is available and the selected line does not use a coping undercut.
        /// </summary>
        public static bool IsCommandGoalActive(CommandContext cc)
        {
            if (SetPreplineUndercut.CanBeExecuted(cc) == false)
                return false;

            PrepLine prep = StatusUtil.ExactlyOneFreeObjectSelected<PrepLine>(cc);
            if (prep == null)
                return false;

            return (prep.Undercut == false);
        }

        public override bool Execute(CommandContext cc)
        {
            return this.ExecuteBase(cc);
        }
    }
}
