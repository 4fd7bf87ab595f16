using System;
using System.Collections.Generic;
using System.Windows.Forms;
using valneVex.AppLogic;

namespace valneVex.Commands
{
    /// <summary>
    /// Base of every command run through the CommandHandler. A command is prepared in PreExecute,
    /// runs in Execute and ends by calling FireCommandEnded; the handler then calls PostExecute and
    /// disposes it. Its CommandMessage is shown in the status strip while it runs and when it ends.
    /// </summary>
    public abstract class Command : IDisposable
    {
        public delegate void CommandEndedHandler(Command command);
        /// <summary>
        /// Raised by FireCommandEnded; the CommandHandler subscribes when it starts the command.
        /// </summary>
        public event CommandEndedHandler CommandEnded;

        public delegate void SetCursorHandler(Cursor cursor);
        /// <summary>
        /// The CommandHandler connects this to the 3D view, so SetCursor changes the view's cursor.
        /// </summary>
        public event SetCursorHandler SetCursorExt;

        protected CommandContext mCc;
        protected CommandMessage commandMessage = new CommandMessage();

        /// <summary>
        /// A running command blocks every new one unless it may be interrupted.
        /// </summary>
        protected bool mCanBeInterrupted = false;
        /// <summary>
        /// An interrupted command is cancelled unless it clears this flag.
        /// </summary>
        protected bool mCancelOnInterrupt = true;
        protected bool mCanInterrupt = false;
        protected Type mCanInterruptType = null;
        /// <summary>
        /// A direct command runs beside the current one instead of being nested on top of it.
        /// </summary>
        protected bool mDirectExec = false;
        protected bool mCanSelectionBeChanged = false;
        protected bool mCommandEndOnReturn = false;
        protected bool mUsesExternalKeyStrokes = false;
        protected bool mShowObjectToolTipInformation = false;

        private ICommandResultSink mCommandResultSink;
        private bool mCancelled;
        private bool mCommandHasEnded;
        private bool mHasBeenDisposed;

        protected Command()
        {
        }

        #region properties
        public bool CanBeInterrupted
        {
            get { return mCanBeInterrupted; }
        }

        public bool CancelOnInterrupt
        {
            get { return mCancelOnInterrupt; }
        }

        public bool CanInterrupt
        {
            get { return mCanInterrupt; }
        }

        public Type CanInterruptType
        {
            get { return mCanInterruptType; }
        }

        public bool DirectExec
        {
            get { return mDirectExec; }
        }

        public bool CanSelectionBeChanged
        {
            get { return mCanSelectionBeChanged; }
        }

        public bool UsesExternalKeyStrokes
        {
            get { return mUsesExternalKeyStrokes; }
        }

        public bool ShowObjectToolTipInformation
        {
            get { return mShowObjectToolTipInformation; }
        }

        public bool IsCancelled
        {
            get { return mCancelled; }
        }

        /// <summary>True once the command has called FireCommandEnded.</summary>
        public bool CommandHasEnded
        {
            get { return mCommandHasEnded; }
        }

        public CommandMessage Message
        {
            get { return commandMessage; }
        }

        /// <summary>
        /// Receives the command's result; told by the CommandHandler when the command has ended.
        /// </summary>
        public ICommandResultSink CommandResultSink
        {
            get { return mCommandResultSink; }
            set { mCommandResultSink = value; }
        }
        #endregion

        #region execution
        public virtual bool PreExecute(CommandContext cc)
        {
            mCc = cc;
            return cc != null;
        }

        public abstract bool Execute(CommandContext cc);

        public virtual void PostExecute(CommandContext cc)
        {
        }

        /// <summary>
        /// Commands of these types (and their subtypes) may start while this command runs.
        /// </summary>
        public virtual List<Type> GetValidCommandsInContext(CommandContext cc)
        {
            return new List<Type>();
        }

        /// <summary>
        /// Commands of these types may never start while this command runs.
        /// </summary>
        public virtual List<Type> GetInvalidCommandsInContext(CommandContext cc)
        {
            return new List<Type>();
        }

        /// <summary>
        /// Entries the running command adds to the context menu; none by default.
        /// </summary>
        public virtual List<ToolStripItemEx> GetContextMenuEntries()
        {
            return null;
        }

        /// <summary>
        /// Offered every key first while the command runs; true consumes the key.
        /// </summary>
        public virtual bool KeyStroke(Keys keyData)
        {
            return false;
        }

        public virtual string GetCommandIdentifier()
        {
            return GetType().Name;
        }

        /// <summary>
        /// Only signals the command (see CommandHandler.ClearAll): the command ends itself when it
        /// sees IsCancelled, or is ended by the handler. Overrides undo work left half done.
        /// </summary>
        public virtual void CancelCommand()
        {
            mCancelled = true;
        }

        protected void FireCommandEnded()
        {
            mCommandHasEnded = true;
            if (CommandEnded != null)
                CommandEnded(this);
        }
        #endregion

        #region cursor
        protected void SetCursor(Cursor cursor)
        {
            if (SetCursorExt != null)
                SetCursorExt(cursor);
        }

        /// <summary>
        /// Changes the cursor only while no mouse button is held, so a drag keeps its cursor.
        /// </summary>
        protected void SetCursor(Cursor cursor, MouseEventArgs e)
        {
            if (e != null && e.Button != MouseButtons.None)
                return;
            SetCursor(cursor);
        }
        #endregion

        #region information text
        private static valneVexForm ApplicationForm
        {
            get { return Globals.GetApplicationForm() as valneVexForm; }
        }

        /// <summary>
        /// Shows the interaction text while the command runs; the handler calls it before Execute.
        /// </summary>
        public virtual void PreInformationExecute()
        {
            if (commandMessage.MessageType == CommandMessage.MessageTypeEnum.Interaction)
                InsertInformation(commandMessage.UserInteractionMessage);
        }

        /// <summary>
        /// Removes the running text and shows the text the command ended with; the handler calls
        /// it after PostExecute.
        /// </summary>
        public virtual void PostInformationExecute()
        {
            valneVexForm form = ApplicationForm;
            if (form == null)
                return;

            if (commandMessage.HasInformationText)
            {
                form.RemoveLastInformationText(commandMessage.MarkInfoStack, commandMessage.UpdateImmediately);
                commandMessage.HasInformationText = false;
                mInformationMarks.Clear();
            }

            if (commandMessage.MessageType != CommandMessage.MessageTypeEnum.None
                && commandMessage.MessageType != CommandMessage.MessageTypeEnum.Interaction)
            {
                form.InsertInformationText_NoStack(commandMessage.GetMessage());
            }
        }

        /// <summary>
        /// Marks of the texts this command put on the status strip's stack, the last on top.
        /// </summary>
        private readonly Stack<int> mInformationMarks = new Stack<int>();

        /// <summary>
        /// Puts a text on the status strip's stack and shows it; RemoveLastInformation takes it off
        /// again, PostInformationExecute takes off all texts of the command.
        /// </summary>
        protected void InsertInformation(string text)
        {
            valneVexForm form = ApplicationForm;
            if (form == null || text == null)
                return;

            int mark = form.InsertInformationText(text, commandMessage.UpdateImmediately);
            if (!commandMessage.HasInformationText)
                commandMessage.MarkInfoStack = mark;
            commandMessage.HasInformationText = true;
            mInformationMarks.Push(mark);
        }

        /// <summary>
        /// Takes the text last put on by InsertInformation off the stack; the text below shows again.
        /// </summary>
        protected void RemoveLastInformation()
        {
            valneVexForm form = ApplicationForm;
            if (form == null || mInformationMarks.Count == 0)
                return;

            form.RemoveLastInformationText(mInformationMarks.Pop(), commandMessage.UpdateImmediately);
            commandMessage.HasInformationText = mInformationMarks.Count > 0;
        }

        /// <summary>
        /// Shows a text in the status strip without putting it on the text stack.
        /// </summary>
        public static void InsertInformationStatic(string text)
        {
            valneVexForm form = ApplicationForm;
            if (form != null && text != null)
                form.InsertInformationText_NoStack(text);
        }
        #endregion

        #region background work
        private CommandBackgroundWorker mWorker;

        /// <summary>The worker started by StartWorker; null before.</summary>
        protected CommandBackgroundWorker Worker
        {
            get { return mWorker; }
        }

        /// <summary>
        /// Runs DoWorkHandler on a thread-pool thread, with the status bar's progress bar and
        /// cancel button; ProgressChangedHandler and WorkerEndedHandler run on the UI thread.
        /// </summary>
        protected void StartWorker()
        {
            if (mWorker == null)
            {
                mWorker = new CommandBackgroundWorker();
                mWorker.DoWorkHandler += DoWorkHandler;
                mWorker.ProgressChangedHandler += ProgressChangedHandler;
                mWorker.RunWorkerCompletedHandler += WorkerEndedHandler;
            }
            mWorker.StartWorker();
        }

        protected virtual void DoWorkHandler(System.ComponentModel.DoWorkEventArgs e)
        {
        }

        protected virtual void ProgressChangedHandler(System.ComponentModel.ProgressChangedEventArgs e)
        {
        }

        /// <summary>Called when the work is done or cancelled (Worker.Cancelled).</summary>
        protected virtual void WorkerEndedHandler(System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
        }
        #endregion

        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (mHasBeenDisposed)
                return;

            if (disposing)
            {
                CommandEnded = null;
                SetCursorExt = null;
                mCc = null;
            }
            mHasBeenDisposed = true;
        }
        #endregion
    }
}
