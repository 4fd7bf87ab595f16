/*
 * Keeps the running commands as a nested stack in a list whose last element is the current
 * command, and decides whether a new command may start on top of it. CommandExe and
 * CommandExeForce both lead to ExecCommand. It checks the interruption rules and the current
 * command's invalid and valid type lists, calls PreExecute, appends the command, raises
 * CommandRunningEvent and calls Execute. Commands leave through CommandEnded, which unwinds the
 * list from the top down to the ended command, calling PostExecute, PostInformationExecute,
 * CommandIdleEvent and Dispose on each, and then starts one command from the waiting stack.
 * DirectExec commands bypass the list entirely, and one shared instance from GetInstance holds all
 * this state.
 */
using System;
using System.Collections.Generic;
using Sylenix.Graphics;
using Sylenix.Utils;
using valneVex.AppLogic;
using landaRex;

namespace valneVex.Commands
{
    /// <summary>
    /// Controller of the command functionality.
    /// The CommandHandler allows to start commands and interrupt
    /// commands.
    /// </summary>
    public class CommandHandler
    {
        /// <summary>
        /// Shared instance, created on the first GetInstance call and returned unchanged
        /// afterwards; the constructor is private, so GetInstance is the only way to obtain a
        /// handler.
        /// </summary>
        private static CommandHandler cmdHandler = null;

        public static CommandHandler GetInstance()
        {
            if(cmdHandler == null)
            {
                cmdHandler = new CommandHandler();
            }
            return cmdHandler;
        }

        /// <summary>
        /// Module name checked in ExecCommand before any non-instant command runs; the constructor
        /// sets it to an empty string, which switches that check off.
        /// </summary>
        private string mCmdExeModule;

        public string CmdExeModule
        {
            get { return mCmdExeModule; }
            set { mCmdExeModule = value; }
        }

        /// <summary>
        /// Raised from ExecCommand after the command is appended, so CurrentCommand already returns
        /// it, and before PreInformationExecute and Execute are called.
        /// </summary>
        public delegate void CommandRunning(Command command);
        /// <summary>
        /// Handler to subscribe to, in order to be notified when
        /// a command is entering the running state.
        /// </summary>
        public event CommandRunning CommandRunningEvent;

        /// <summary>
        /// Raised for each command removed from the list, after removal and before Dispose, and
        /// also with null when ExecCommand refuses a command while nothing is running.
        /// </summary>
        public delegate void CommandIdle(Command command);
        /// <summary>
        /// Handler to subscribe to, in order to be notified when
        /// a command is becoming inactive.
        /// </summary>
        public event CommandIdle CommandIdleEvent;

        private CommandHandler() 
        {
            mCurrentCommands = new List<Command>();
            mWaitingCommands = new Stack<Command>();
            mCmdExeModule = string.Empty;
        }
        /// <summary>
        /// Removes every subscribed delegate from both events when the instance is finalized.
        /// </summary>
        ~CommandHandler()
        {
            if(CommandRunningEvent != null)
            {
                // disconnect all (local) event handlers
                foreach(CommandRunning cmdRun in CommandRunningEvent.GetInvocationList())
                {
                    CommandRunningEvent -= cmdRun;
                }
            }

            if(CommandIdleEvent != null)
            {
                // disconnect all (local) event handlers
                foreach(CommandIdle cmdIdle in CommandIdleEvent.GetInvocationList())
                {
                    CommandIdleEvent -= cmdIdle;
                }
            }
        }

        //************************************************************
        /// <summary>
        /// Reference to the currently run command.
        /// <para>Returns null if the command handler is idle. The
        /// current command is stored at the end of the current commands
        /// list if the list is not empty.</para>
        /// </summary>
        /// <returns>Currently run command</returns>
        public Command CurrentCommand
        {
            get {
                if(mCurrentCommands == null || mCurrentCommands.Count < 1)
                {
                    return null;
                }
                else
                {
                    return mCurrentCommands[mCurrentCommands.Count -1];
                }
            }
        }

        //************************************************************
        public void ClearCommandsExceptSelected(Command which)
        {
            // Iterates over a copy because calling Remove on mCurrentCommands inside a foreach
            // over that same list would make the enumerator throw on its next step.
            List<Command> iteratorList = new List<Command>(mCurrentCommands);
            foreach(Command cmd in iteratorList)
            {
                // Null entries and which stay in the list; every other command is finished in the
                // same order as in CommandEnded, but its result sink is not notified, the cursor
                // is not reset and no waiting command is started.
                if(cmd != null && cmd != which)
                {
                    cmd.PostExecute(Globals.GetCommandContext());
                    cmd.PostInformationExecute();
                    mCurrentCommands.Remove(cmd);
                    if (CommandIdleEvent != null)
                    {
                        CommandIdleEvent(cmd);
                    }

                    cmd.Dispose();
                }
            }
        }

        //************************************************************
        /// <summary>
        /// Triggers the end of the current command.
        /// <para>A Command usually knows when it is ending and
        /// calls this method to the CommandHandler, hence this
        /// method is rarely used directly.</para>
        /// </summary>
        public void EndCurrentCommand()
        {
            // The top entry is the one passed, so CommandEnded finds it first and unwinds only
            // that entry.
            if(CurrentCommand != null)
            {
                CommandEnded(CurrentCommand);
            }
        }

        //************************************************************
        /// <summary>
        /// Ends all running commands.
        /// </summary>
        public void EndAllCommands()
        {
            // Each CommandEnded call removes the top entry; if the waiting stack holds commands,
            // each call also starts one of them, and a later pass of this loop ends it in turn.
            while(CurrentCommand != null)
            {
                CommandEnded(CurrentCommand);
            }
        }

        //************************************************************
        /// <summary>
        /// Interrupts all running commands.
        /// </summary>
        public void ClearAll()
        {
            // Only calls CancelCommand on each non-null command and removes nothing itself; unlike
            // EndAllCommands, no PostExecute, events or Dispose happen here.
            if (mCurrentCommands != null && mCurrentCommands.Count > 0)
            { 
                foreach (Command c in mCurrentCommands)
                {
                    if (c != null)
                    {
                        c.CancelCommand();
                    }
                }
            }
        }

        //************************************************************
        /// <summary>
        /// Executes a command. In general Commands are only executed
        /// if the current Command (if existing) supports the execution.
        /// </summary>
        public bool CommandExe(System.Object commandObj)
        {
            // A commandObj that is not a Command becomes null through the as cast, and ExecCommand
            // never adds a null command to the running list.
            return ExecCommand(commandObj as Command);
        }

        /// <summary>
        /// Set only for the duration of a CommandExeForce call; while it is set, ExecCommand
        /// ignores CanBeInterrupted and the context check, but PreExecute can still refuse the
        /// command.
        /// </summary>
        private bool commandExeForce = false;

        public bool CommandExeForce(object commandObj)
        {
            commandExeForce = true;
            bool result = ExecCommand(commandObj as Command);
            commandExeForce = false;
            return result;
        }

        //************************************************************
        private bool ExecCommand(Command command)
        {
            bool result = false;

            LocString ls;
            // Instant commands and an empty CmdExeModule skip this gate; otherwise a false result
            // from the module call shows the LocString it returns and refuses the command before
            // the running command is touched.
            if (!CommonUtil.IsFromBaseType(typeof(InstantCommand), command) && !String.IsNullOrEmpty(CmdExeModule) && !Sylenix.Dental.hyperDENT.cl(CmdExeModule, out ls))
            {
                Globals.ShowMessageBox(ls.GetString(), new object[] { "hyperDENT", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error });
                return false;
            }

            if (command != null)
            {
                if (null != CurrentCommand)
                {
                    // A DirectExec command runs at once beside the current one, with no
                    // PreExecute, no context check, no list entry and no events; an exception only
                    // turns into false, and the current command keeps running.
                    if (command.DirectExec)
                    {
                        // This can happen in case of a time notification
                        // within a command!
                        try
                        {
                            return command.Execute(Globals.GetCommandContext());
                        }
                        catch
                        {
                            return false;
                        }
                    }

                    // Otherwise the new command nests on top only if the current one may be
                    // interrupted or the call is forced; a current command with CancelOnInterrupt
                    // gets CancelCommand but stays in the list below the new one.
                    if (CurrentCommand.CanBeInterrupted || commandExeForce)
                    {
                        if (CurrentCommand.CancelOnInterrupt)
                        {
                            CurrentCommand.CancelCommand();
                        }
                    }
                    else
                    {
                        return result;
                    }
                }
            
                // Each started command gets its cursor requests routed to the model view;
                // CommandEnded later resets the cursor to null.
                if(Globals.GetCommandContext() != null && Globals.GetCommandContext().ModelView != null)
                {
                    command.SetCursorExt += new Command.SetCursorHandler(Globals.GetCommandContext().ModelView.SetCursor);
                }

                // The context check comes before PreExecute, so PreExecute runs only for a command
                // that is allowed; forcing skips only the check.
                bool ok = CommandCanBeExecutedInContext(command, Globals.GetCommandContext()) || commandExeForce;
                if (ok)
                {
                    ok = command.PreExecute(Globals.GetCommandContext());
                }

                if (ok)
                {
                    Logger logger = new Logger("valneVex.Commands.CommandHandler");
                    logger.Log_Info(command.ToString(), "CommandHandler.cs", 178, "ExecCommand()");
                    // This subscription lets the command's CommandEnded event call back into
                    // CommandEnded with the command that ended.
                    command.CommandEnded += new Command.CommandEndedHandler(CommandEnded);

                    // Appended last, so from here on CurrentCommand returns this command,
                    // including inside the running event and Execute.
                    mCurrentCommands.Add(command);
                    try
                    {
                        if (CommandRunningEvent != null)
                        {
                            CommandRunningEvent(command);
                        }
                        command.PreInformationExecute();
                        ok = command.Execute(Globals.GetCommandContext());

                    }
                    catch (Exception ex)
                    { 
                        // On an exception, whatever is on top at that moment is removed and
                        // disposed without PostExecute, and the message is shown to the user.
                        if (CurrentCommand != null)
                        {
                            Command cmd = CurrentCommand;

                            mCurrentCommands.Remove(cmd);
                            if (CommandIdleEvent != null)
                            {
                                CommandIdleEvent(cmd);
                            }

                            cmd.Dispose();
                            cmd = null;
                        }

                        Globals.ShowMessageBox(ex.Message, new object[] { "hyperDENT", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error });
                    }
                }
                else
                {
                    // When the command is refused: if the top of the waiting stack equals the
                    // current command, it is popped; if nothing runs at all, CommandIdleEvent is
                    // raised with null.
                    if (CurrentCommand != null && mWaitingCommands.Count > 0 && mWaitingCommands.Peek() == CurrentCommand)
                    {
                        mWaitingCommands.Pop();
                    }
                    else if(CurrentCommand == null && CommandIdleEvent != null)
                    {
                        CommandIdleEvent(null);
                    }
                }

                result = ok;
            }

            return result;
        }

        //************************************************************
        public void CommandEnded(Command which)
        {
            if(which != null)
            {
                Logger logger = new Logger("valneVex.Commands.CommandHandler");
                logger.Log_Info(which.ToString(), "CommandHandler.cs", 234, "CommandEnded()");
                
                // Exceptions from the result sink are swallowed so they cannot stop the unwinding
                // below.
                if(which.CommandResultSink != null)
                {
                    try
                    {
                        which.CommandResultSink.CommandEnded();
                    }
                    catch(Exception)
                    {
                    }
                }
            }

            // Clears any cursor the ended command set through SetCursorExt.
            if(Globals.GetCommandContext() != null && Globals.GetCommandContext().ModelView != null)
            {
                Globals.GetCommandContext().ModelView.SetCursor(null);
            }
                        
            if(mCurrentCommands != null && mCurrentCommands.Count > 0)
            {
                // Unwinds from the top down to and including which, so commands nested after it
                // end first; e.g. with [A, B, C] and which = B, C and then B are ended and A stays
                // current. A null which, or one not in the list, ends every running command.
                bool cmdFound = false;
                Command cmd = CurrentCommand;
                while(!cmdFound && CurrentCommand != null)
                {
                    if(CurrentCommand == which)
                    {
                        cmdFound = true;
                    }

                    cmd = CurrentCommand;
                    
                    if (cmd != null)
                    {
                        cmd.PostExecute(Globals.GetCommandContext());
                        cmd.PostInformationExecute();

                        mCurrentCommands.Remove(cmd);
                        if (CommandIdleEvent != null)
                        {
                            CommandIdleEvent(cmd);
                        }
                        
                        cmd.Dispose();
                        cmd = null;
                    }
                }

                // One waiting command is started after the unwinding, and only when the list was
                // non-empty on entry.
                if(mWaitingCommands.Count > 0)
                {
                    ExecCommand(mWaitingCommands.Pop());
                }
            }
        }

        //************************************************************
        /// <summary>
        /// Tests if the command cmd can be executed in the
        /// context of the currently running command.
        /// </summary>
        /// <returns>true if command can be executed in context of current command</returns>
        public bool CommandCanBeExecutedInContext(Command cmd, CommandContext cc)
        {
            // The checks run in a fixed order. Invalid types of the current command veto first, a
            // public static CanAlwaysBeExecuted returning true then allows, valid types allow
            // next, and the DeleteSelection rule comes last. A null list from the current command
            // refuses.
            if (cc == null || cmd == null)
            {
                return false;
            }

            // Idle => Always true
            if(CurrentCommand == null)
            {
                return true;
            }

            List<Type> invalidCmds = CurrentCommand.GetInvalidCommandsInContext(cc);

            if(invalidCmds == null)
            {
                return false;
            }

            foreach(Type invCmd in invalidCmds)
            {
                if(invCmd != null && CommonUtil.IsFromBaseType(invCmd, cmd.GetType()))
                {
                    return false;
                }
            }

            // canAlwaysBeExecuted hack
            try
            {
                // FlattenHierarchy lets a static CanAlwaysBeExecuted declared on a base class
                // count, and the target passed to Invoke is ignored for a static method; a
                // reflection failure is shown to the user, and the valid-type checks still run.
                System.Reflection.MethodInfo methodInfo = cmd.GetType().GetMethod("CanAlwaysBeExecuted", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);
                if (methodInfo != null)
                {
                    System.Object returnObj = methodInfo.Invoke(cmd.GetType(), new System.Object[] { });
                    if (returnObj != null && returnObj is bool && (bool)returnObj)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Globals.ShowMessageBox(ex.Message, new object[] { "hyperDENT", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error });
            }

            // Test if the command is included in the valid commands context
            List<Type> validCmds = CurrentCommand.GetValidCommandsInContext(cc);

            if (validCmds == null)
            {
                return false;
            }

            foreach(Type valCmd in validCmds)
            {
                if(valCmd != null && CommonUtil.IsFromBaseType(valCmd, cmd.GetType()))
                {
                    return true;
                }
            }

            if (CommandCanBeExecutedGeneric(cmd.GetType(), validCmds, cc))
            {
                return true;
            }

            return false;
        }

        //************************************************************
        /// <summary>
        /// Tests if the command cmd can be executed in the current
        /// context of the CommandHandler.
        /// </summary>
        /// <returns>true if command that is going to be executed can run normally</returns>
        public bool CommandCanBeExecutedInContext(CommandEntry cmdEntry, CommandContext cc)
        {
            // Same order as the Command overload, but it works on the type stored in the entry and
            // asks the entry for CanAlwaysBeExecuted directly, with no reflection and no catch.
            if (cc == null || cmdEntry == null || cmdEntry.CmdType == null)
            {
                return false;
            }

            // Idle => Always true
            if (CurrentCommand == null)
            {
                return true;
            }

            List<Type> invalidCmds = CurrentCommand.GetInvalidCommandsInContext(cc);

            if (invalidCmds == null)
            {
                return false;
            }

            foreach (Type invCmd in invalidCmds)
            {
                if (invCmd != null && CommonUtil.IsFromBaseType(invCmd, cmdEntry.CmdType))
                {
                    return false;
                }
            }

            // canAlwaysBeExecuted hack
            if (cmdEntry.CanAlwaysBeExecuted())
            {
                return true;
            }

            // Test if the command is included in the valid commands context
            List<Type> validCmds = CurrentCommand.GetValidCommandsInContext(cc);

            if (validCmds == null)
            {
                return false;
            }

            foreach(Type valCmd in validCmds)
            {
                if(valCmd != null && CommonUtil.IsFromBaseType(valCmd, cmdEntry.CmdType))
                {
                    return true;
                }
            }

            if (CommandCanBeExecutedGeneric(cmdEntry.CmdType, validCmds, cc))
            {
                return true;
            }

            return false;
        }

        private bool CommandCanBeExecutedGeneric(Type cmdType, List<Type> validTypes, CommandContext cc)
        {
            if (cmdType == null || validTypes == null)
            {
                return false;
            }

            // Generics
            foreach (Type type in validTypes)
            {
                // The only generic rule: a request for exactly DeleteSelection, not a subclass, is
                // allowed when a valid type passes IsFromBaseType against Delete and a
                // CommandEntry for that type reports CanBeExecuted; e.g. a current command listing
                // DeleteObject<T> as valid lets DeleteSelection run while that entry can execute.
                if (type != null && CommonUtil.IsFromBaseType(typeof(Delete), type) && cmdType.Equals(typeof(DeleteSelection)))
                {
                    CommandEntry cmdEntry = new CommandEntry(type);
                    if (cmdEntry.CanBeExecuted(cc))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        //************************************************************
        /// <summary>
        /// Tests if the command cmd is the currently active
        /// command.
        /// </summary>
        /// <returns>true if command is the active command</returns>
        public bool IsActiveCommand(Command cmd)
        {
            // Compares only against the top command, so a command lower in the nested list counts
            // as inactive.
            if(cmd != null && CurrentCommand != null && CurrentCommand.Equals(cmd))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Running commands in start order; the last element is CurrentCommand, and CommandEnded
        /// removes entries from the end.
        /// </summary>
        private List<Command> mCurrentCommands;
        /// <summary>
        /// Popped and executed by CommandEnded after an unwind, and popped by ExecCommand when a
        /// refused command finds the current command on top.
        /// </summary>
        private Stack<Command> mWaitingCommands;
    }
}
