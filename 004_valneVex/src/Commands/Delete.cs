using System;
using System.Collections.Generic;
using Sylenix.Dental;
using Sylenix.Utils;

namespace valneVex.Commands
{
    /// <summary>
    /// Deletes the selected objects in one undo step. With validTypes set, only objects whose type
    /// is listed exactly are deleted; otherwise every selected IDeleteable. Objects that cannot be
    /// edited against the model are left alone and reported with the lock message.
    /// </summary>
    public class Delete : Command
    {
        /// <summary>
        /// Shared by every Delete command (see DeleteObject, DeletePart, DeleteSelection).
        /// </summary>
        protected static List<Type> validTypes;

        public Delete() : base()
        {
        }

        public override bool PreExecute(CommandContext cc)
        {
            if (cc == null || cc.Model == null || cc.Selection == null)
                return false;
            mCc = cc;
            return true;
        }

        public override bool Execute(CommandContext cc)
        {
            List<DomainObject> deletable = new List<DomainObject>();
            int locked = 0;

            foreach (object obj in cc.Selection.GetObjects())
            {
                if (obj == null || !IsDeleteType(obj))
                    continue;

                DomainObject dobj = obj as DomainObject;
                if (dobj == null)
                    continue;

                if (dobj.CanEdit((DomainObject)cc.Model))
                    deletable.Add(dobj);
                else
                    locked++;
            }

            if (deletable.Count == 0)
            {
                if (locked > 0)
                    commandMessage.MessageType = CommandMessage.MessageTypeEnum.Lock;
                else
                    commandMessage.MessageType = CommandMessage.MessageTypeEnum.Error;
                FireCommandEnded();
                return false;
            }

            UndoManager undoManager = cc.Model.GetUndoManager();
            if (undoManager != null)
                undoManager.StartTransaction();
            try
            {
                cc.Selection.Clear();
                foreach (DomainObject dobj in deletable)
                    dobj.SetDeleted();

                if (undoManager != null)
                    undoManager.CommitTransaction();
            }
            catch
            {
                // The handler shows the error and removes the command.
                if (undoManager != null)
                    undoManager.RollbackTransaction();
                throw;
            }

            // The singular text is the success message, the plural one the support message.
            if (deletable.Count > 1)
                commandMessage.MessageType = CommandMessage.MessageTypeEnum.Support;
            else
                commandMessage.MessageType = CommandMessage.MessageTypeEnum.Success;
            FireCommandEnded();
            return true;
        }

        private static bool IsDeleteType(object obj)
        {
            if (validTypes == null || validTypes.Count == 0)
                return obj is IDeleteable;

            foreach (Type type in validTypes)
            {
                if (type != null && obj.GetType().Equals(type))
                    return true;
            }
            return false;
        }
    }
}
