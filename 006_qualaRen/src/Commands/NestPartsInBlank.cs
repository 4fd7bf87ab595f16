/*
 * Commands that place the selected nested parts in the selected blank. They load an external
 * auto-nesting module, run it, apply its transforms and unload it. Execute does this
 * synchronously: it keeps only parts whose mill strategy is valid, switches off their dependent
 * updates for the run, and switches them back on afterwards, including after an exception. If the
 * selected fixture has no type, Execute hands over to a MovePart command instead, unless only
 * auto-nesting was requested. The module's message and result events rewrite the success text and
 * are relayed to subscribers of nestingMessageEvent. Two subclasses fix the nesting location to
 * local or global and add a check through hyperDENT.cl.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

using Sylenix.Utils;
using Sylenix.Geo;
using Sylenix.GeoGL;
using Sylenix.Dental;
using Sylenix.Graphics;
using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.Components;
using valneVex.Windows.Dialogs;
using landaRex;

namespace qualaRen.Commands
{

  /// <summary>
  /// Class NestPartsInBlank
  /// </summary>
  public abstract class NestPartsInBlank : Command
  {
    public bool FirstPlacement
    {
      get { return mFirstPlacement; }
      set { mFirstPlacement = value; }
    }

    /// <summary>
    /// Set by Execute when it gives up on nesting because no typed fixture is selected, so a caller
    /// can tell that control went to manual moving.
    /// </summary>
    public bool ChangedToManualMove
    {
      get { return mChangedToManualMove; }
    }

    /// <summary>
    /// nesting module used for the nesting run
    /// </summary>
    protected AutonestingModule nestingModule;

    /// <summary>
    /// When true, Execute never starts MovePart as a fallback. PreExecute forces it on when the
    /// running command is a MovePart.
    /// </summary>
    protected bool mOnlyAutoNest;

    /// <summary>
    /// Set by each subclass constructor and written, as an int, into the nesting start parameters
    /// under "location".
    /// </summary>
    protected NestingLocation mNestingLocation;

    protected bool mFirstPlacement;

    protected bool mChangedToManualMove = false;

    /// <summary>
    /// Kept so that PostExecute pops the handler stack only when PreExecute has pushed onto it.
    /// </summary>
    protected KeyEventHandler mKeyDownHandler;

    public delegate void NestingMessageHandler(object sender, string msg);

    /// <summary>
    /// Backing delegate for nestingMessageEvent; it is changed only through the compare-and-swap
    /// loops below.
    /// </summary>
    private NestingMessageHandler nestingNestingMessage;

    public event NestingMessageHandler nestingMessageEvent
    {
      // Lock-free add: read the current list, build a combined one, and store it only if the field
      // still holds what was read. If another thread changed the field in the meantime, the loop
      // retries with the new value, so no subscription is lost.
      add
      {
        NestingMessageHandler check;
        NestingMessageHandler branch;

        do
        {
          check = nestingNestingMessage;
          branch = (NestingMessageHandler)Delegate.Combine(
            check,
            value);
        }
        while (check != System.Threading.Interlocked.CompareExchange<NestingMessageHandler>(
          ref nestingNestingMessage,
          branch,
          check));
      }

      // Same retry pattern as add, but using Delegate.Remove. Removing a handler that is not
      // subscribed leaves the list unchanged.
      remove
      {
        NestingMessageHandler check;
        NestingMessageHandler branch;

        do
        {
          check = nestingNestingMessage;
          branch = (NestingMessageHandler)Delegate.Remove(
            check,
            value);
        }
        while (check != System.Threading.Interlocked.CompareExchange<NestingMessageHandler>(
          ref nestingNestingMessage,
          branch,
          check));
      }
    }

    public NestPartsInBlank()
    { 
      commandMessage.UpdateImmediately = false;
      commandMessage.LockMessage = MultiLanguageUtil.TranslateStringID("Command_NestPartsInBlank_LockMessage", "Nesting library could not be loaded.");
      commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID("Command_NestPartsInBlank_ErrorMessage", "Error while nesting Part(s).");
      // The [p1] parameter is filled with the nested-part count by nestingObj_NestingResultOutput,
      // unless a module message has already replaced this text.
      commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_NestPartsInBlank_MainMessage", "[p1] part(s) nested.");
      commandMessage.SupportMessage = MultiLanguageUtil.TranslateStringID("Command_NestPartsInBlank_SupportMessage", "Size of blank is too small."); 
    }

    public NestPartsInBlank(bool onlyAutoNest)
      : this()
    {
      mOnlyAutoNest = onlyAutoNest;
    }

    public static new string GetLabel(CommandContext cc)
    {
      return MultiLanguageUtil.TranslateStringID("Form_Operation_PartNesting", "Nest parts in blank");
    }

    /// <summary>
    /// Allows MovePart to be started while this command is active, as Execute's fallback does.
    /// </summary>
    public override List<Type> GetValidCommandsInContext(CommandContext cc)
    {
      List<Type> types = base.GetValidCommandsInContext( cc );
     
      types.Add(typeof(MovePart));

      return types;
    }

    public static bool CanBeExecuted(CommandContext cc)
    {
      // Expects a non-null context, because cc.Model is read directly.
      if ((cc.Model == null) || (cc.Selection == null))
      {
        return false;
      }

      if (StatusUtil.Blank_IsSelected(cc) == false)
      {
        return false;
      }

      List<NestedPart> parts = StatusUtil.AtLeastOneFreeObjectSelected<NestedPart>(cc);

      // Counts only parts whose mill strategy exists and reports IsValid. For example, three
      // selected parts where one has no strategy and one is invalid give nParts = 1, which is
      // enough.
      int nParts = 0;

      foreach (NestedPart part in parts)
      {
        if (part != null)
        {
          if (part.MillStrategy != null)
          {
            if (part.MillStrategy.IsValid() == true)
              nParts++;
          }
        }
      }

      if (nParts == 0)
      {
        return false;
      }
        
      return true;
    }

    public override bool PreExecute(CommandContext cc)
    {
      // The availability check is repeated here, so a direct start still needs a selected blank
      // and at least one valid part.
      if (!(CanBeExecuted(cc)))
      {
        return false;
      }

      mCc = cc;

      //Auto nesting is called during move operations. In this case it is only one part
      if (CommandHandler.GetInstance() != null &&
        CommandHandler.GetInstance().CurrentCommand != null)
        if (CommonUtil.IsFromBaseType( typeof(MovePart), 
          CommandHandler.GetInstance().CurrentCommand ))
          mOnlyAutoNest = true;

      // The pushed handler forwards key presses to the context's handler while this command runs;
      // PostExecute pops it again.
      mKeyDownHandler = new KeyEventHandler(KeyDown);
      cc.KbMHandlerStack.PushKeyDownHandler(mKeyDownHandler);

      return true;
    }

    /// <summary>
    /// Executed right after main execution
    /// </summary>
    /// <param name="cc"></param>
    public override void PostExecute(CommandContext cc)
    {
      if (cc == null)
        return;

      if (mKeyDownHandler != null)
      {
        cc.KbMHandlerStack.PopKeyDownHandler();
      }
      mKeyDownHandler = null;
    }

    /// <summary>
    /// keyboard handler to avoid deadlock
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void KeyDown(object sender, KeyEventArgs e)
    {
      // Forwards only when PreExecute has stored a context that has a handler; otherwise the key
      // is ignored.
      if ((mCc!= null) &&
        ( mCc.Handler != null  ))
            mCc.Handler.KeyDown(sender, e);
    }

    /// <summary>
    /// Read key stroke.
    /// </summary>
    /// <param name="keyData"></param>
    public override bool KeyStroke(Keys keyData)
    {
      // Escape cancels a running worker and is always reported as handled, even when no worker
      // exists.
      if (keyData == Keys.Escape)
      {
        if (Worker != null)
        {
          Worker.CancelWorker();
        }
        return true;
      }

      return false;
    }

    public override bool Execute(CommandContext cc)
    {
      // set or compare the blank
      bool selectedBlankChanged = false;

      // A missing fixture, or one without a type, counts as a changed blank and stops nesting.
      if (StatusUtil.Fixture_Selected(cc)==null ||
        StatusUtil.Fixture_Selected(cc).Type == null)
        selectedBlankChanged = true;
      
      if (selectedBlankChanged)
      {
        // This command is ended first, and only then is MovePart started, unless only auto-nesting
        // was requested. Execute then returns false.
        mChangedToManualMove = true;
        FireCommandEnded();

        if (!mOnlyAutoNest)
         if (CommandHandler.GetInstance() != null)
           CommandHandler.GetInstance().CommandExe(new MovePart());

        return false;
      }

      List<NestedPart> selectedParts = null;

      try
      {
        //set intial parameters
        NestInitConditionProperties nest = NestInitConditionProperties.Instance();
        // Start parameters for the run; when no instance exists, the location is simply not set.
        if (nest != null)
        {
          nest.SetValue( "location", (int)mNestingLocation);
        }

        //---- Instantiate Nesting Object
        nestingModule = AutonestingModule.LoadAutoNesting( "autoNestAPI" );
        // A null module means the nesting library could not be loaded. Execution then falls
        // through to the Lock message below.
        if (nestingModule != null)
        {
          // The handlers are attached before Nest, so messages and results raised during the run
          // update commandMessage.
          nestingModule.NestingMessageOutput += new NestingMessageOutputHandler(nestingObj_NestingMessageOutput);
          nestingModule.NestingStatusChanged += new NestingStatusChangedHandler(nestingObj_NestingStatusChanged);
          nestingModule.NestingResultOutput += new NestingResultOutputHandler(nestingObj_NestingResultOutput);

          // prepare parts work list: only valid parts aren't ignored.
          List<NestedPart> parts = StatusUtil.AtLeastOneFreeObjectSelected<NestedPart>(
            Globals.GetCommandContext());
          selectedParts = new List<NestedPart>();
          foreach (NestedPart enumeratedPart in parts)
          {
            if (enumeratedPart != null)
            {
              if (enumeratedPart.MillStrategy != null)
              {
                if (enumeratedPart.MillStrategy.IsValid() == true)
                {
                  //Do all non-essential things here..
                  //I.e. run nesting(this is not a command and doesn't generate undo), then do transform. Transform is a command and will undo/redo all changes,
                  //other things will still stay, like emissions etc.
                  //Hence do non-essential things (those that would not create a re-do/undo event) above.

                  // need to avoid all internal nest function calls during nesting
                  enumeratedPart.UpdateDependents = false;
                  selectedParts.Add(enumeratedPart);
                }
              }
            }
          }

          // Only the filtered parts are handed to the module, and dependent updates are already
          // switched off for each of them.
          nestingModule.Initialize(
            Globals.GetCommandContext().Model,  selectedParts.ToArray() );

          nestingModule.Nest();

          //Call 3D trafo commands from here, BEFORE unloading the nesting module.
          //Doing this from within the thread seems to lead to deadlock-problems from
          //time to time.
          nestingModule.Transform();

          nestingModule.Unload();

          //re-enable updates after nesting is done
          foreach( NestedPart part in selectedParts )
          {
            // Restores the flag that was cleared before the run, for every part handed to the
            // module.
            part.UpdateDependents = true;
          }

          // The success path ends the command here and returns true without reaching the shared
          // FireCommandEnded at the end of the method.
          FireCommandEnded();

          // exit here, when autonest module is loaded
          return true;
        }

        // there was an error: nesting module could not be loaded
        commandMessage.MessageType = CommandMessage.MessageTypeEnum.Lock;
      }
      catch (System.Exception ex)
      {
        // selectedParts is null if the failure happened before the part list was built. Otherwise,
        // every part whose updates were switched off gets them back.
        if (selectedParts != null)
        {
          foreach (NestedPart part in selectedParts)
          {
            part.UpdateDependents = true;
          }
        }
        //exception was thrown:
        //restore updates after an exception is thrown
               
        commandMessage.MessageType = CommandMessage.MessageTypeEnum.Error;

        LocString locTitleError = new LocString("Msg_Title_Error", "Error");
        Globals.ShowMessageBox(ex.Message, new Object[] { locTitleError.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Hand });
      }

      // Reached after a Lock or Error result; Execute then returns false.
      FireCommandEnded();

      return false;
    }

    /// <summary>
    /// Worker variant: it rebuilds the same filtered part list from the current selection and only
    /// initializes the module. Unlike Execute, it leaves dependent updates on and does not call
    /// Nest.
    /// </summary>
    protected override void DoWorkHandler(DoWorkEventArgs e)
    {
      if (nestingModule != null)
      {
        List<NestedPart> parts = StatusUtil.AtLeastOneFreeObjectSelected<NestedPart>(
          Globals.GetCommandContext());
        List<NestedPart> partsToNest = new List<NestedPart>();
        foreach (NestedPart enumeratedPart in parts)
        {
          if (enumeratedPart != null)
          {
            if (enumeratedPart.MillStrategy != null)
            {
              if (enumeratedPart.MillStrategy.IsValid() == true)
              {
                partsToNest.Add(enumeratedPart);
              }
            }
          }
        }
        nestingModule.Initialize(
          Globals.GetCommandContext().Model, partsToNest.ToArray() );
      }
    }

    protected override void ProgressChangedHandler(ProgressChangedEventArgs e)
    {
    }

    /// <summary>
    /// The module's transforms are applied only when the worker was not cancelled, for example by
    /// Escape in KeyStroke. The module is always unloaded and the command always ends.
    /// </summary>
    protected override void WorkerEndedHandler(RunWorkerCompletedEventArgs e)
    {
      if (nestingModule != null)
      {
        if (!Worker.Cancelled)
        {
          nestingModule.Transform();
        }

        nestingModule.Unload();
      }

      FireCommandEnded();
    }

    /// <summary>
    /// Each module message replaces the success text, so the last message before the result event
    /// is the text that gets p1 filled in. The message is then relayed to nestingMessageEvent
    /// subscribers.
    /// </summary>
    private void nestingObj_NestingMessageOutput(object sender, string msg)
    {
      commandMessage.SuccessMessage = msg;

      if (nestingNestingMessage != null)
      {
        nestingNestingMessage(sender, msg);
      }
    }

    private void nestingObj_NestingStatusChanged(object sender, NestingStatus ns)
    {
      if (ns == NestingStatus.Completed)
        return;
    }

    private void nestingObj_NestingResultOutput(
      object sender, double totalSheetArea, double totalCutArea, int totalPartsNested)
    {
      InsertInformationStatic( "InsertInformationStatic" );

      // Sets parameter p1 of the current success text to totalPartsNested (for example 4) and
      // stores the resulting string as the success message.
      LocString locInfo = new LocString(commandMessage.SuccessMessage);
      locInfo.InsertParameter("p1", totalPartsNested);
      commandMessage.SuccessMessage = locInfo.GetString();
    } 

  } // class NestPartsInBlank

  /// <summary>
  /// Class NestPartsInBlank_Local
  /// </summary>
  public class NestPartsInBlank_Local : NestPartsInBlank
  {
    public NestPartsInBlank_Local()
    {
      // Selects local nesting. The parameterless base constructor still runs implicitly and sets
      // up the messages.
      mNestingLocation = NestingLocation.LOCAL;
    }

    public NestPartsInBlank_Local(bool onlyAutoNest)
      : base(onlyAutoNest)
    {
      mNestingLocation = NestingLocation.LOCAL;
    }

    public static new string GetLabel(CommandContext cc)
    {
      return MultiLanguageUtil.TranslateStringID("Form_Operation_PartNesting_Local", "Nest parts in blank - Local area");
    }

    public static new bool CanBeExecuted(CommandContext cc)
    {
      if (!NestPartsInBlank.CanBeExecuted(cc))
      {
        return false;
      }

      // Available only if the base checks pass and hyperDENT.cl accepts "autoNestingLocal".
      return hyperDENT.cl("autoNestingLocal");
    }
  } // class NestPartsInBlank_Local

  /// <summary>
  /// Class NestPartsInBlank_Global
  /// </summary>
  public class NestPartsInBlank_Global : NestPartsInBlank
  {  
    public NestPartsInBlank_Global()
    {
      mNestingLocation = NestingLocation.GLOBAL;
    }

    public NestPartsInBlank_Global(bool onlyAutoNest)
      : base(onlyAutoNest)
    {
      mNestingLocation = NestingLocation.GLOBAL;
    }

    public static new string GetLabel(CommandContext cc)
    {
      return MultiLanguageUtil.TranslateStringID("Form_Operation_PartNesting_Global", "Nest parts in blank - Global area");
    }

    public static new bool CanBeExecuted(CommandContext cc)
    {
      if (!NestPartsInBlank.CanBeExecuted(cc))
      {
        return false;
      }

      // Available only if the base checks pass and hyperDENT.cl accepts "autoNesting".
      return hyperDENT.cl("autoNesting");
    }

    /// <summary>
    /// Reads the boolean "useautonest" property of the selected fixture's type. Any missing step
    /// (context, fixture, type, properties or value) gives false, and a stored value that is not a
    /// bool makes the cast throw.
    /// </summary>
    public static bool UseAutoNest(CommandContext cc)
    {
      if (cc == null)
        return false;

      Fixture f = StatusUtil.Fixture_Selected(cc);
      if (f != null)
      {
        if (f.Type != null)
        {
          Sylenix.Dental.Properties properties = f.Type.Properties;
          if (properties != null)
          {
            object prop = properties.GetValue("useautonest");
            if (prop != null)
              return (bool)prop;
          }
        }
      }
      return false;
    }
  } // class NestPartsInBlank_Global
}
