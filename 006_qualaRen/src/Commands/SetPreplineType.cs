/*
 * Defines commands that change the type of the single selected free preparation line, with one
 * subclass per target type: Coping, Onlay, Abutmentbase and Emergence. The base class checks
 * availability, captures the line and model in PreExecute and clears the line in PostExecute, so
 * ExecuteSetPrepLineType only acts between those two calls. Each subclass fixes mSetType in its
 * constructor and routes Execute to ExecuteSetPrepLineType. That method changes the type inside
 * one undo transaction and fills the localized success or error text. The static
 * IsCommandGoalActive methods report whether the selected line already has the subclass's type,
 * and Abutmentbase and Emergence also limit availability to lines inside abutment-type parts.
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
    public class SetPreplineType : Command
    {
        /// <summary>
        /// The line is captured by PreExecute and cleared by PostExecute; while it is null,
        /// ExecuteSetPrepLineType changes nothing but still ends the command.
        /// </summary>
        protected PrepLine mPrep;

        /// <summary>
        /// This is the model whose undo manager wraps the type change; PreExecute takes it from the
        /// context.
        /// </summary>
        protected DomainModel mModel;
        /// <summary>
        /// The target type is fixed by each subclass constructor or by the parameterized
        /// constructor.
        /// </summary>
        protected PrepLineType mSetType;

        public SetPreplineType()
        {
            commandMessage.UpdateImmediately = false;
            commandMessage.LockMessage = MultiLanguageUtil.TranslateStringID("Command_General_Locked", "Part is locked - please unlock.");
            commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID("Command_SetPreplineType_ErrorMessage", "Could not set type of preparation line to '[p1]'.");
            // The success text keeps its [p1] placeholder until ExecuteSetPrepLineType substitutes
            // the translated type name after a real change.
            commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_SetPreplineType_MainMessage", "Type of preparation line type set to '[p1]'.");
            commandMessage.MessageType = CommandMessage.MessageTypeEnum.None;
        }

        /// <summary>
        /// Runs the default constructor first so the messages are set up, then records the target
        /// type.
        /// </summary>
        public SetPreplineType(PrepLineType setType)
            : this()
        {
            mSetType = setType;
        }

        public override string GetCommandIdentifier()
        {
            return "PrepType";
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_Prep_SetType", "Change type of margin line");
        }

        /// <summary>
        /// The command is available only when no operation window is open and exactly one free
        /// preparation line is selected; every subclass check starts with this test.
        /// </summary>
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

            // Taking the single selection is valid here because CanBeExecuted has just confirmed
            // that exactly one free preparation line is selected.
            mPrep = StatusUtil.ExactlyOneFreeObjectSelected<PrepLine>(cc);
            mModel = cc.Model;

            return true;
        }

        public override void PostExecute(CommandContext cc)
        {
            mPrep = null;
        }

        /// <summary>
        /// Ends the command without changing anything; the subclasses override Execute to call
        /// ExecuteSetPrepLineType instead.
        /// </summary>
        public override bool Execute(CommandContext cc)
        {
            FireCommandEnded();

            return true;
        }

        /// <summary>
        /// This is the shared work of all subclasses. It returns true when the line was changed or
        /// already had the target type, and false after an exception.
        /// </summary>
        protected bool ExecuteSetPrepLineType(CommandContext cc)
        {
            try
            {
                // When the type already matches, no transaction is started, so repeating the
                // command records no undo step and leaves the success text unfilled.
                if (mPrep != null && mPrep.Type != mSetType)
                {
                    mModel.GetUndoManager().StartTransaction();

                    mPrep.Type = mSetType;

                    mModel.GetUndoManager().CommitTransaction();

                    // Modify messages
                    LocString successMessage = new LocString(commandMessage.SuccessMessage);
                    // Looks up a translation keyed by "Dental_" plus the enum name and falls back
                    // to the bare name. For Coping, the key is "Dental_Coping" and the fallback is
                    // "Coping".
                    successMessage.InsertParameter("p1", MultiLanguageUtil.TranslateStringID("Dental_" + mPrep.Type.ToString(), mPrep.Type.ToString()));
                    commandMessage.SuccessMessage = successMessage.GetString();
                }

                FireCommandEnded();
                return true;
            }
            catch (Exception e)
            {
                // On failure, the exception text is shown in an error box and the open transaction
                // is rolled back before the error text is filled.
                LocString caption = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(e.Message, caption.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                mModel.GetUndoManager().RollbackTransaction();

                LocString errorMessage = new LocString(commandMessage.ErrorMessage);
                // The type is read after the rollback, so the error text names the line's type as
                // it stands now.
                errorMessage.InsertParameter("p1", MultiLanguageUtil.TranslateStringID("Dental_" + mPrep.Type.ToString(), mPrep.Type.ToString()));
                commandMessage.ErrorMessage = errorMessage.GetString();
            }

            // The error path ends the command here and returns false; the success path has already
            // returned above.
            FireCommandEnded();
            return false;

        }
    }

    /// <summary>
    /// Sets the selected line to Coping; its own GetLabel and identifier hide the base ones.
    /// </summary>
    public class SetPreplineTypeCoping : SetPreplineType
    {
        public SetPreplineTypeCoping()
        {
            mSetType = PrepLineType.Coping;
        }

        public override string GetCommandIdentifier()
        {
            return "PrepTypeCoping";
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Dental_cap_single", "Coping");
        }

        /// <summary>
        /// True only when the command is available and the selected line is already a Coping line.
        /// </summary>
        public static bool IsCommandGoalActive(CommandContext cc)
        {
            if (SetPreplineType.CanBeExecuted(cc) == false)
                return false;

            PrepLine prep = StatusUtil.ExactlyOneFreeObjectSelected<PrepLine>(cc);
            if (prep == null)
                return false;


            return (prep.Type == PrepLineType.Coping);
        }

        public override bool Execute(CommandContext cc)
        {
            return this.ExecuteSetPrepLineType(cc);
        }
    }

    /// <summary>
    /// Sets the selected line to Onlay, shown with the "Inlay/Onlay" label.
    /// </summary>
    public class SetPreplineTypeOnlay : SetPreplineType
    {
        public SetPreplineTypeOnlay()
        {
            mSetType = PrepLineType.Onlay;
        }

        public override string GetCommandIdentifier()
        {
            return "PrepTypeOnlay";
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Dental_onlay_single", "Inlay/Onlay");
        }

        /// <summary>
        /// True only when the command is available and the selected line is already an Onlay line.
        /// </summary>
        public static bool IsCommandGoalActive(CommandContext cc)
        {
            if (SetPreplineType.CanBeExecuted(cc) == false)
                return false;

            PrepLine prep = StatusUtil.ExactlyOneFreeObjectSelected<PrepLine>(cc);
            if (prep == null)
                return false;


            return (prep.Type == PrepLineType.Onlay);
        }

        public override bool Execute(CommandContext cc)
        {
            return this.ExecuteSetPrepLineType(cc);
        }
    }

    /// <summary>
    /// Sets Abutmentbase and is offered only for lines that belong to abutment parts.
    /// </summary>
    public class SetPreplineTypeAbutmentbase : SetPreplineType
    {
        public SetPreplineTypeAbutmentbase()
        {
            mSetType = PrepLineType.Abutmentbase;
        }

        public override string GetCommandIdentifier()
        {
            return "PrepTypeAbutmentbase";
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Dental_Abutmentbase", "Abutmentbase");
        }

        /// <summary>
        /// Hides the base check and adds a rule: the selected line must belong to a nested part
        /// whose type derives from Abutment, AbutmentCrown, AbutmentBridge or AbutmentCrownBridge.
        /// </summary>
        public static new bool CanBeExecuted(CommandContext cc)
        {
            if (SetPreplineType.CanBeExecuted(cc) == false)
                return false;

            PrepLine prep = StatusUtil.ExactlyOneFreeObjectSelected<PrepLine>(cc);

            // FindPartOf returning null means the line belongs to no part, which makes the command
            // unavailable.
            NestedPart nestedPart = cc.Model.FindPartOf(prep);
            if (nestedPart == null)
                return false;

            return (nestedPart.Part.Type.IsFromBaseType(PartType.Abutment()) || 
                    nestedPart.Part.Type.IsFromBaseType(PartType.AbutmentCrown()) ||
                    nestedPart.Part.Type.IsFromBaseType(PartType.AbutmentBridge()) ||
                    nestedPart.Part.Type.IsFromBaseType(PartType.AbutmentCrownBridge()));
        }

        public static bool IsCommandGoalActive(CommandContext cc)
        {
            // Calls this class's own CanBeExecuted, so the goal can only be active for lines in
            // abutment parts.
            if (CanBeExecuted(cc) == false)
                return false;

            PrepLine prep = StatusUtil.ExactlyOneFreeObjectSelected<PrepLine>(cc);
            if (prep == null)
                return false;

            return (prep.Type == PrepLineType.Abutmentbase);
        }

        public override bool Execute(CommandContext cc)
        {
            return this.ExecuteSetPrepLineType(cc);
        }
    }

    /// <summary>
    /// Uses the same abutment part-type restriction as the Abutmentbase command, but sets the line
    /// to Emergence.
    /// </summary>
    public class SetPreplineTypeEmergence : SetPreplineType
    {
        public SetPreplineTypeEmergence()
        {
            mSetType = PrepLineType.Emergence;
        }

        public override string GetCommandIdentifier()
        {
            return "PrepTypeEmergence";
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Dental_Emergence", "Emergence");
        }

        public static new bool CanBeExecuted(CommandContext cc)
        {
            if (SetPreplineType.CanBeExecuted(cc) == false)
                return false;

            PrepLine prep = StatusUtil.ExactlyOneFreeObjectSelected<PrepLine>(cc);

            NestedPart nestedPart = cc.Model.FindPartOf(prep);
            if (nestedPart == null)
                return false;

            return (nestedPart.Part.Type.IsFromBaseType(PartType.Abutment()) ||
                    nestedPart.Part.Type.IsFromBaseType(PartType.AbutmentCrown()) ||
                    nestedPart.Part.Type.IsFromBaseType(PartType.AbutmentBridge()) ||
                    nestedPart.Part.Type.IsFromBaseType(PartType.AbutmentCrownBridge()));
        }

        /// <summary>
        /// Uses the restricted check of this class, so lines outside abutment parts never report
        /// Emergence as active.
        /// </summary>
        public static bool IsCommandGoalActive(CommandContext cc)
        {
            if (CanBeExecuted(cc) == false)
                return false;

            PrepLine prep = StatusUtil.ExactlyOneFreeObjectSelected<PrepLine>(cc);
            if (prep == null)
                return false;


            return (prep.Type == PrepLineType.Emergence);
        }

        public override bool Execute(CommandContext cc)
        {
            return this.ExecuteSetPrepLineType(cc);
        }
    }
}
