/*
 * Three delete commands built on Delete, which narrow the object types a deletion acts on through
 * the static list Delete.validTypes that all of them share. DeleteObject<T> and DeletePart replace
 * that list with a single type while base.Execute runs and then put the configured list back.
 * DeleteSelection sets the configured list through SetValidGenericTypes and tests the current
 * selection against it in CanBeExecuted. CommandHandler's generic rule lets DeleteSelection run
 * wherever a Delete-derived type is valid.
 */
using System;
using valneVex.AppLogic;
using Sylenix.Dental;
using Sylenix.Graphics;

namespace valneVex.Commands
{
    /// <summary>
    /// T only chooses the type placed in validTypes during Execute and the type tested in
    /// CanBeExecuted.
    /// </summary>
    public class DeleteObject<T> : Delete
    {
        public DeleteObject() : base()
        {
        }

        /// <summary>
        /// Shares its menu label with DeleteSelection.
        /// </summary>
        public static string GetLabel(CommandContext cc)
        {
            string menuName = MultiLanguageUtil.TranslateStringID("Menu_Edit_Delete", "Delete selected");
            return menuName;
        }

        public static bool CanBeExecuted(CommandContext cc)
        {
            return StatusUtil.IsAtLeastOneFreeObjectSelected<T>(cc);
        }

        public override bool Execute(CommandContext cc)
        {
            System.Collections.Generic.List<Type> configuredTypes = validTypes;
            validTypes = new System.Collections.Generic.List<Type>();

            // validTypes is shared static state on Delete, so it is filled just before the base
            // run and the configured list is put back after it.
            validTypes.Add(typeof(T));

            bool result = base.Execute(cc);

            // Restoring the configured list means later deletes and DeleteSelection.CanBeExecuted
            // do not see this type; an exception from base.Execute would skip the restoring.
            validTypes = configuredTypes;

            return result;
        }
    }

    
    public class DeletePart : Delete
    {
        public DeletePart() : base()
        {
        }

        public static string GetLabel(CommandContext cc)
        {
            string menuName = MultiLanguageUtil.TranslateStringID("Menu_Part_Delete", "Delete part");
            return menuName;
        }

        /// <summary>
        /// Refused while the operation window is showing; otherwise at least one free NestedPart
        /// must be selected.
        /// </summary>
        public static bool CanBeExecuted(CommandContext cc)
        {
            if (StatusUtil.OperationWindowShowing() == true)
            {
                return false;
            }

            return StatusUtil.IsAtLeastOneFreeObjectSelected<NestedPart>(cc);
        }

        public override bool Execute(CommandContext cc)
        {
            // Same swap as in DeleteObject<T>, with NestedPart as the only type while base.Execute
            // runs.
            System.Collections.Generic.List<Type> configuredTypes = validTypes;
            validTypes = new System.Collections.Generic.List<Type>();

            validTypes.Add(typeof(NestedPart));

            bool result = base.Execute(cc);

            validTypes = configuredTypes;

            return result;
        }
    }

    public class DeleteSelection : Delete
    {
        public DeleteSelection()
            : base()
        {
            // Messages are not shown at once; the plural text goes into SupportMessage alongside
            // the singular success text.
            commandMessage.UpdateImmediately = false;

            string successSingular = MultiLanguageUtil.TranslateStringID("Command_Delete_Object", "Object deleted.");
            string successPlural = MultiLanguageUtil.TranslateStringID("Command_Delete_Objects", "Objects deleted.");
            string lockMsg = MultiLanguageUtil.TranslateStringID("Command_Delete_Locked", "Object is locked.");
            string errorMsg = MultiLanguageUtil.TranslateStringID("Command_Delete_Msg_NotPossible", "Deleting is not possible.");

            commandMessage.SuccessMessage = successSingular;
            commandMessage.SupportMessage = successPlural;
            commandMessage.LockMessage = lockMsg;
            commandMessage.ErrorMessage = errorMsg;
        }

        /// <summary>
        /// Stores the given list itself rather than a copy, so later changes by the caller also
        /// change what CanBeExecuted tests and what DeleteObject&lt;T&gt; and DeletePart put back
        /// after their run.
        /// </summary>
        public static void SetValidGenericTypes(System.Collections.Generic.List<Type> _validTypes)
        {
            Delete.validTypes = _validTypes;
        }

        public static string GetLabel(CommandContext cc)
        {
            string menuName = MultiLanguageUtil.TranslateStringID("Menu_Edit_Delete", "Delete selected");
            return menuName;
        }

        public static bool CanBeExecuted(CommandContext cc)
        {
            if (StatusUtil.OperationWindowShowing() == true)
            {
                return false;
            }

            // With a configured list, a selected object counts only if its exact runtime type
            // equals a listed type and it is a DomainObject that CanEdit accepts against the
            // model; e.g. list [X] with one editable X selected gives true, and one subclass of X
            // gives false. A list holding only null entries returns false without reaching the
            // fallback.
            if (validTypes != null && validTypes.Count > 0)
            {
                System.Collections.Generic.List<object> correctSelection = new System.Collections.Generic.List<object>();
                
                foreach (Type validType in validTypes)
                {
                    if (validType == null)
                    {
                        continue;
                    }

                    foreach (object obj in cc.Selection.GetObjects())
                    {
                        if (obj == null)
                        {
                            continue;
                        }

                        if (obj.GetType().Equals(validType))
                        {
                            DomainObject dobj = obj as DomainObject;
                            if (dobj != null && dobj.CanEdit((DomainObject)cc.Model))
                            {
                                correctSelection.Add(obj);
                            }
                        }
                    }
                }

                return correctSelection.Count > 0;
            }

            // Without a configured list, any free IDeleteable in the selection enables the
            // command.
            return StatusUtil.IsAtLeastOneFreeObjectSelected<IDeleteable>(cc);
        }
    }
}
