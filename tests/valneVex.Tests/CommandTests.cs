/*
 * Drives the command handler on a shown main form whose command context the test supplies. xUnit
 * builds a new CommandTests for each test, so each test opens its own TestForm over a fresh
 * DomainModel, and Dispose ends all commands before closing the form. EndingCommand ends inside
 * Execute. WaitingCommand stays current until ended, can refuse interruption, and pushes and pops
 * support texts. The form's InformationLabel shows whichever success, interaction or support text
 * is in force, and the MainForm collection keeps these tests from running alongside other classes
 * in it that open a main form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sylenix.Dental;
using valneVex;
using valneVex.Commands;
using Xunit;

namespace valneVex.Tests
{
    /// <summary>
    /// A main form whose command context is the given one; it is shown so the framework finds it
    /// as the application form.
    /// </summary>
    internal class TestForm : valneVexForm
    {
        /// <summary>
        /// Open sets this before the form is shown, so GetCommandContext has the test's context
        /// from the start.
        /// </summary>
        public CommandContext Context;

        /// <summary>
        /// A static constructor runs once, before the first TestForm is created, so the variable is
        /// set ahead of any message box these tests can raise.
        /// </summary>
        static TestForm()
        {
            // Message boxes answer with their default button instead of waiting for a user.
            Environment.SetEnvironmentVariable(InfoBox.InformationBox.NonInteractiveVariable, "1");
        }

        public override CommandContext GetCommandContext()
        {
            return Context;
        }

        /// <summary>
        /// Exposes the protected dock panel to the docking test.
        /// </summary>
        public WeifenLuo.WinFormsUI.Docking.DockPanel Docking
        {
            get { return mDockPanel; }
        }

        public static TestForm Open(CommandContext context)
        {
            TestForm form = new TestForm();
            form.Context = context;
            form.ShowInTaskbar = false;
            form.Show();
            // Show returns before pending window messages are handled; DoEvents handles them so
            // the form is up before a test uses it.
            Application.DoEvents();
            return form;
        }
    }

    /// <summary>
    /// Ends at once with its success message.
    /// </summary>
    public class EndingCommand : Command
    {
        public CommandContext ExecutedIn;

        public EndingCommand()
        {
            // When the command ends, this text appears in the form's information label, as the
            // first test asserts.
            commandMessage.SuccessMessage = "Ending done.";
        }

        public override bool Execute(CommandContext cc)
        {
            ExecutedIn = cc;
            // Because the command ends inside Execute, CurrentCommand is already null when
            // CommandExe returns.
            FireCommandEnded();
            return true;
        }
    }

    /// <summary>
    /// Stays running, showing its interaction text, until ended.
    /// </summary>
    public class WaitingCommand : Command
    {
        public WaitingCommand(bool canBeInterrupted)
        {
            // False makes the handler refuse other commands while this one is current, as
            // CommandThatCannotBeInterruptedBlocksOthers shows.
            mCanBeInterrupted = canBeInterrupted;
            commandMessage.UserInteractionMessage = "Waiting for input.";
        }

        public override List<Type> GetValidCommandsInContext(CommandContext cc)
        {
            // Adding EndingCommand to the base list lets it run nested while this command is
            // current. A second WaitingCommand is not in the list and is refused.
            List<Type> valid = base.GetValidCommandsInContext(cc);
            valid.Add(typeof(EndingCommand));
            return valid;
        }

        public override bool Execute(CommandContext cc)
        {
            // Returns without ending, so the command stays current until EndCurrentCommand or
            // EndAllCommands.
            return true;
        }

        public void ShowSupport(string text)
        {
            // Pushes text that covers the interaction text; RemoveLastInformation pops it so the
            // text beneath shows again.
            InsertInformation(text);
        }

        public void HideSupport()
        {
            RemoveLastInformation();
        }
    }

    [Collection("MainForm")]
    public class CommandTests : IDisposable
    {
        private TestForm mForm = TestForm.Open(new CommandContext(new DomainModel(false)));

        public void Dispose()
        {
            // Commands are ended before the form closes, so none left running, such as an
            // uninterruptible one, outlives its form.
            CommandHandler.GetInstance().EndAllCommands();
            mForm.CloseFormImmediately();
            mForm.Dispose();
        }

        [Fact]
        public void CommandRunsInTheContextAndEndsWithItsMessage()
        {
            EndingCommand command = new EndingCommand();

            Assert.True(CommandHandler.GetInstance().CommandExe(command));

            Assert.Same(mForm.Context, command.ExecutedIn);
            Assert.Null(CommandHandler.GetInstance().CurrentCommand);
            Assert.Equal("Ending done.", mForm.InformationLabel.Text);
        }

        [Fact]
        public void RunningCommandShowsItsTextAndAllowsOnlyValidCommands()
        {
            WaitingCommand waiting = new WaitingCommand(true);
            Assert.True(CommandHandler.GetInstance().CommandExe(waiting));
            Assert.Same(waiting, CommandHandler.GetInstance().CurrentCommand);
            Assert.Equal("Waiting for input.", mForm.InformationLabel.Text);

            // Not valid in the waiting command's context.
            Assert.False(CommandHandler.GetInstance().CommandExe(new WaitingCommand(false)));
            // Valid: it runs nested and ends, and the waiting command is current again.
            Assert.True(CommandHandler.GetInstance().CommandExe(new EndingCommand()));
            Assert.Same(waiting, CommandHandler.GetInstance().CurrentCommand);

            CommandHandler.GetInstance().EndCurrentCommand();
            Assert.Null(CommandHandler.GetInstance().CurrentCommand);
            Assert.Equal(string.Empty, mForm.InformationLabel.Text);
        }

        [Fact]
        public void SupportTextCoversTheInteractionTextUntilRemoved()
        {
            WaitingCommand waiting = new WaitingCommand(true);
            Assert.True(CommandHandler.GetInstance().CommandExe(waiting));

            waiting.ShowSupport("Drag the points.");
            Assert.Equal("Drag the points.", mForm.InformationLabel.Text);
            waiting.HideSupport();
            Assert.Equal("Waiting for input.", mForm.InformationLabel.Text);

            // Texts still on the stack go when the command ends.
            waiting.ShowSupport("Drag the points.");
            CommandHandler.GetInstance().EndCurrentCommand();
            Assert.Equal(string.Empty, mForm.InformationLabel.Text);
        }

        [Fact]
        public void CommandThatCannotBeInterruptedBlocksOthers()
        {
            WaitingCommand waiting = new WaitingCommand(false);
            Assert.True(CommandHandler.GetInstance().CommandExe(waiting));

            EndingCommand blocked = new EndingCommand();
            Assert.False(CommandHandler.GetInstance().CommandExe(blocked));
            // ExecutedIn stays null because the refused command's Execute never ran.
            Assert.Null(blocked.ExecutedIn);
            Assert.Same(waiting, CommandHandler.GetInstance().CurrentCommand);
        }
    }
}
