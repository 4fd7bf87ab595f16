/*
 * Runs an interactive mode for picking screw channels on a part. The constructor stores the part
 * and a starting channel. PreExecute checks CanBeExecuted, pushes mouse-move, mouse-down and
 * key-down handlers and saves the selection's DisableChanges flag; PostExecute pops those
 * handlers, drops event subscribers and restores the flag. Clicks, arrow keys, Delete and Escape
 * lead to SelectScrewChannel, SelectPart or ResetPartSelection. These rewrite the shared
 * CommandContext selection so it holds either the part or one channel, then raise
 * ScrewChannelSelectionChangedEvent. Execute returns false, so all work happens in the input
 * handlers between PreExecute and PostExecute.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using valneVex.Commands;
using landaRex;

#pragma warning disable IDE1006

namespace qualaRen.Commands
{
  public class FindInterfaceGeo : Command
  {
    /// <summary>
    /// Each handler field is set only while its delegate sits on the KbMHandlerStack; PostExecute
    /// pops a handler only when its field is non-null and then nulls it, so nothing is popped
    /// twice.
    /// </summary>
    protected KeyEventHandler mKeyDownHandler;
    protected KeyEventHandler mKeyUpHandler;
    protected MouseEventHandler mMouseMoveHandler;
    protected MouseEventHandler mMouseLMouseDownHandler;
    protected MouseEventHandler mMouseLMouseUpHandler;

    /// <summary>
    /// Null means the part itself is selected. It is set from the constructor and by
    /// SelectScrewChannel, cleared by SelectPart and ResetPartSelection, and is the starting point
    /// for arrow-key navigation.
    /// </summary>
    protected Sylenix.Dental.ScrewChannel mCurrentSelectedScrewChannel;
    /// <summary>
    /// Captured in PreExecute from the selection; PostExecute writes it back.
    /// </summary>
    protected bool mSelectionChangesDisabled;

    protected Sylenix.Dental.NestedPart mPart;

    public delegate void ScrewChannelSelectionChangedEventHandler(Sylenix.Dental.ScrewChannel screwChannel);
    /// <summary>
    /// Raised with the newly selected channel, or with null when the selection falls back to the
    /// part; PostExecute removes every subscriber.
    /// </summary>
    public event ScrewChannelSelectionChangedEventHandler ScrewChannelSelectionChangedEvent;

    /// <summary>
    /// Defaults to true; the corner subclass overwrites it from its constructor and tests it before
    /// acting on corner and channel clicks.
    /// </summary>
    protected bool mAllowExplicitDetectFunctionality = true;


    public FindInterfaceGeo(Sylenix.Dental.NestedPart part, Sylenix.Dental.ScrewChannel screwChannel)
    {
      mCurrentSelectedScrewChannel = screwChannel;

      mPart = part;

      mCanBeInterrupted = true;
      mCancelOnInterrupt = false;
      mUsesExternalKeyStrokes = true;
    }


    /// <summary>
    /// Überlagert die GetValidCommands der Oberklasse Command.
    /// </summary>
    public override List<Type> GetValidCommandsInContext(CommandContext cc)
    {
      var vc = base.GetValidCommandsInContext(cc);

      // Adds AdjustExtGeoToInterface to the commands the base allows to run while this one is
      // active.
      vc.Add(typeof(AdjustExtGeoToInterface));

      return vc;
    }

    public static bool CanBeExecuted(CommandContext cc)
    {
      // Fails at once when cl returns false for "screwchannels".
      if (!Sylenix.Dental.hyperDENT.cl("screwchannels"))
        return false;

      var part = StatusUtil.ExactlyOneFreeObjectSelected<Sylenix.Dental.NestedPart>(cc);

      // When there is not exactly one free NestedPart selected, part is null and the check passes;
      // only a selected part whose type derives from none of the four abutment types is rejected.
      if (part != null)
        if (!part.Part.Type.IsFromBaseType(Sylenix.Dental.PartType.Abutment()) &&
            !part.Part.Type.IsFromBaseType(Sylenix.Dental.PartType.AbutmentCrown()) &&
            !part.Part.Type.IsFromBaseType(Sylenix.Dental.PartType.AbutmentBridge()) &&
            !part.Part.Type.IsFromBaseType(Sylenix.Dental.PartType.AbutmentCrownBridge()))
          return false;

      return true;
    }

    public override bool PreExecute(CommandContext cc)
    {
      if (!CanBeExecuted(cc))
        return false;

      // mCc is set before any handler is pushed, because every handler reads it.
      mCc = cc;

      mMouseMoveHandler = MouseMove;
      cc.KbMHandlerStack.PushMouseMoveHandler(mMouseMoveHandler);
      mMouseLMouseDownHandler = LMouseDown;
      cc.KbMHandlerStack.PushMouseDownHandler(mMouseLMouseDownHandler);
      mKeyDownHandler = KeyDown;
      cc.KbMHandlerStack.PushKeyDownHandler(mKeyDownHandler);


      // Saved so PostExecute can restore it; meanwhile changes are allowed and selection-changed
      // events are muted, and the Select methods toggle both flags around each rewrite.
      mSelectionChangesDisabled = cc.Selection.DisableChanges;

      mCc.Selection.EnableSelectionChangedEvent = false;
      mCc.Selection.DisableChanges = false;


      return true;
    }

    public override void PostExecute(CommandContext cc)
    {
      DisposeScrewChannelSelectionChangedEvent();

      if (mMouseMoveHandler != null)
        cc.KbMHandlerStack.PopMouseMoveHandler();
      mMouseMoveHandler = null;

      if (mMouseLMouseDownHandler != null)
      cc.KbMHandlerStack.PopMouseDownHandler();
      mMouseLMouseDownHandler = null;

      if (mMouseLMouseUpHandler != null)
        cc.KbMHandlerStack.PopMouseUpHandler();
      mMouseLMouseUpHandler = null;

      if (mKeyDownHandler != null)
        cc.KbMHandlerStack.PopKeyDownHandler();
      mKeyDownHandler = null;

      if (mKeyUpHandler != null)
        cc.KbMHandlerStack.PopKeyUpHandler();
      mKeyUpHandler = null;

      // DisableChanges is restored to the saved value, but selection-changed events are turned on
      // unconditionally rather than restored.
      cc.Selection.DisableChanges = mSelectionChangesDisabled;
      cc.Selection.EnableSelectionChangedEvent = true;


    }

    public override bool Execute(CommandContext cc)
    {
      // Always false, because the command's effect comes from its input handlers.
      return false;
    }


    public virtual void KeyDown(object sender, KeyEventArgs e)
    {
      // Forwards raw key-down events to the context's handler; the keys this command reacts to
      // arrive through KeyStroke instead.
      if (mCc.Handler != null)
        mCc.Handler.KeyDown(sender, e);
    }

    public override bool KeyStroke(Keys keyData)
    {
      switch (keyData)
      {
        case Keys.Delete:
          // Delete is reported as handled even when no channel is selected or the deletion fails.
          // On success the selection is forced back to the part.
          if (mCurrentSelectedScrewChannel != null)
            if (DeleteSelectedScrewChannel())
              ResetPartSelection(true);
          return true;
        case Keys.Escape:
          // Escape counts as handled only when a free ScrewChannel was selected and the part could
          // be reselected; otherwise the method returns false.
          if (ResetPartSelection())
            return true;
          break;
        case Keys.Left:
        case Keys.Right:
          // Right steps forward and Left steps backward; the key stays unhandled when the part has
          // no channels.
          if (NavigateScrewChannelSelection(keyData == Keys.Right))
            return true;
          break;

        default:
          break;
      }


      return false;
    }

    public virtual void MouseMove(object sender, MouseEventArgs e)
    {
      // No cursor change happens while the right button is down.
      if (e.Button != MouseButtons.Right)
      {
        // Real objects, not virtual markers
        object o = ((Sylenix.Graphics.Scene)mCc.Scene).PickSelect((uint)e.X, (uint)e.Y, (uint)Sylenix.Graphics.CPickFilter.Real);

        if (o == null)
        {
          // Picks with the Real filter and chooses a cursor by the kind of object under the
          // pointer; only a NestedPart gets PointOutCursor.cur.
          SetCursor(PathUtil.GetCursor("..\\..\\config\\Cursors\\", "..\\..\\config\\Cursors\\"), e);
          return;
        }

        if (o.GetType() == typeof(Sylenix.Dental.NestedPart))
        {
          SetCursor(PathUtil.GetCursor("..\\..\\config\\Cursors\\", "PointOutCursor.cur"), e);
          return;
        }

        if (o.GetType() == typeof(Sylenix.Dental.ScrewChannel))
        {
          SetCursor(PathUtil.GetCursor("..\\..\\config\\Cursors\\", "..\\..\\config\\Cursors\\"), e);
          return;
        }

        SetCursor(PathUtil.GetCursor("..\\..\\config\\Cursors\\", "..\\..\\config\\Cursors\\"), e);
      }
    }

    public virtual void LMouseDown(object sender, MouseEventArgs e)
    {
      // Any button other than left is passed on to the context handler unchanged.
      if (e.Button != MouseButtons.Left)
      {
        if (mCc.Handler != null)
          mCc.Handler.MouseDown(sender, e);
        return;
      }

      // Real objects, not virtual markers
      object o = ((Sylenix.Graphics.Scene)mCc.Scene).PickSelect((uint)e.X, (uint)e.Y, (uint)Sylenix.Graphics.CPickFilter.Real);

      if (o == null)
        return;

      // The types are compared exactly, so subclasses are ignored, and a click on any other object
      // leaves the selection unchanged.
      if (o.GetType() == typeof(Sylenix.Dental.ScrewChannel))
        SelectScrewChannel(o as Sylenix.Dental.ScrewChannel);
      else
       if (o.GetType() == typeof(Sylenix.Dental.NestedPart))
        SelectPart(o as Sylenix.Dental.NestedPart);
    }


    public virtual void ClearCache()
    {
    }

    public bool ResetPartSelection(bool force=false)
    {
      // Without force, nothing happens unless a free ScrewChannel is selected. Delete needs force
      // because SelectScrewChannel(null) has already put the part back, so this check would
      // otherwise return false.
      if (!StatusUtil.IsAtLeastOneFreeObjectSelected<Sylenix.Dental.ScrewChannel>(mCc) && !force)
        return false;

      // Unlike the Select methods, this neither mutes selection-changed events nor sets
      // DisableChanges back to true afterwards.
      mCc.Selection.DisableChanges = false;
      mCc.Selection.Clear();

      mCc.Selection.Add(mPart);

      mCurrentSelectedScrewChannel = null;

      if (ScrewChannelSelectionChangedEvent != null)
        ScrewChannelSelectionChangedEvent(null);

      return true;
    }

    public Sylenix.Dental.ScrewChannel CurrentSelectedScrewChannel
    {
      get { return mCurrentSelectedScrewChannel; }
    }

    /// <summary>
    /// Passing null selects the part instead. Changes are unlocked and events muted for the
    /// rewrite, then changes are locked and events re-enabled before the event is raised, so
    /// listeners see the final selection.
    /// </summary>
    public void SelectScrewChannel(Sylenix.Dental.ScrewChannel channel)
    {
      mCurrentSelectedScrewChannel = channel;

      mCc.Selection.DisableChanges = false;
      mCc.Selection.EnableSelectionChangedEvent = false;

      mCc.Selection.Clear();
      if (mCurrentSelectedScrewChannel != null)
        mCc.Selection.Add(mCurrentSelectedScrewChannel);
      else
        mCc.Selection.Add(mPart);

      mCc.Selection.DisableChanges = true;
      mCc.Selection.EnableSelectionChangedEvent = true;
      if (ScrewChannelSelectionChangedEvent != null)
        ScrewChannelSelectionChangedEvent(mCurrentSelectedScrewChannel);
    }

    /// <summary>
    /// The clicked part is only null-checked: the selection is always reset to mPart, and the event
    /// fires only if a channel was selected before.
    /// </summary>
    public void SelectPart(Sylenix.Dental.NestedPart nPart)
    {
      if (nPart == null)
        return;
      
      mCc.Selection.DisableChanges = false;

      mCc.Selection.EnableSelectionChangedEvent = false;

      mCc.Selection.Clear();
      if (mPart != null)
        mCc.Selection.Add(mPart);

      mCc.Selection.DisableChanges = true;
      mCc.Selection.EnableSelectionChangedEvent = true;

      if (mCurrentSelectedScrewChannel != null)
      {
        mCurrentSelectedScrewChannel = null;
        if (ScrewChannelSelectionChangedEvent != null)
          ScrewChannelSelectionChangedEvent(null);
      }
    }

    /// <summary>
    /// Matches channels by ID in the order GetAllScrewChannels returns them. With channels A, B, C:
    /// forward from B selects C, forward from C selects none (the part), and forward with nothing
    /// or an unknown channel selected starts at A. Backward mirrors this, going from A to the part
    /// and from the part to C.
    /// </summary>
    public bool NavigateScrewChannelSelection(bool navigateForward)
    {
      if (mPart != null && mPart.Part != null)
      {
        var scChannels = mPart.Part.GetAllScrewChannels();

        if (scChannels != null && scChannels.Length > 0)
        {
          Sylenix.Dental.ScrewChannel scFound = null;

          if (mCurrentSelectedScrewChannel != null)
            for (int i = 0; i < scChannels.Length; i++)
              if (scChannels[i].ID == mCurrentSelectedScrewChannel.ID)
              {
                if (navigateForward)
                {
                  if (i == scChannels.Length - 1)
                  {
                    SelectScrewChannel(null);
                    return true;
                  }
                  scFound = scChannels[i + 1];
                } else
                {
                  if (i == 0)
                  {
                    SelectScrewChannel(null);
                    return true;
                  }
                  scFound = scChannels[i - 1];
                }
                break;
              }
          
          if (scFound != null)
          {
            SelectScrewChannel(scFound);
            return true;
          }
          else
          {
            if (navigateForward)
                SelectScrewChannel(scChannels[0]);
            else
                SelectScrewChannel(scChannels[scChannels.Length-1]);
          }
          return true;
        }
      }
      
      return false;
    }

    public void ZoomSelectedScrewChannel()
    {
      // Zooms the scene to its selection only while a channel is selected.
      if (mCc != null && mCurrentSelectedScrewChannel != null)
        ((Sylenix.Graphics.Scene)mCc.Scene).ZoomSelected();
    }

    protected bool DeleteSelectedScrewChannel()
    {
      // The channel is not passed to the delete command. DeleteObject is created without
      // arguments, checked against mCc and run through CommandExeForce; on success the selection
      // falls back to the part.
      if(mCurrentSelectedScrewChannel != null &&
        mPart != null &&
      mPart.Part != null &&
        DeleteObject<Sylenix.Dental.ScrewChannel>.CanBeExecuted(mCc))
      {
        if (CommandHandler.GetInstance().CommandExeForce(new DeleteObject<Sylenix.Dental.ScrewChannel>()))
        {
            SelectScrewChannel(null);
            return true;
        }
      }

      return false;
    }

    /// <summary>
    /// GetInvocationList returns a separate array, so removing handlers inside the loop does not
    /// disturb the iteration.
    /// </summary>
    protected void DisposeScrewChannelSelectionChangedEvent()
    {
      if (ScrewChannelSelectionChangedEvent != null)
        foreach (ScrewChannelSelectionChangedEventHandler eh in ScrewChannelSelectionChangedEvent.GetInvocationList())
          ScrewChannelSelectionChangedEvent -= eh;
    }
  }
}
