/*
 * Extends the screw-channel picking mode with corners on the selected channel. It can run only
 * when exactly one free ScrewChannel is selected. LMouseDown picks corners or channels, and a left
 * press on the part arms a one-time mouse-up handler. LMouseUp feeds points into an
 * ImplantInterfaceCornerDrawControl attached to the scene; once the control's marker is defined,
 * it adds a corner to the channel inside an undo transaction. SelectCorner leaves the channel plus
 * at most one corner selected and raises CornerSelectionChangedEvent. KeyStroke adds Delete,
 * Escape, Backspace and Return handling for drawn and selected corners, and PostExecute tears down
 * corner selection, subscribers, handlers and the draw control.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using valneVex.Commands;
using valneVex.AppLogic;
using landaRex;

#pragma warning disable IDE1006

namespace qualaRen.Commands
{
  public class FindInterfaceGeo_Corner : FindInterfaceGeo
  {
    /// <summary>
    /// Non-null while a corner is being drawn. It is created on the first qualifying mouse-up and
    /// disposed when a corner is selected, confirmed or deleted, or in PostExecute.
    /// </summary>
    private Sylenix.Dental.ImplantInterfaceCornerDrawControl mCornerDrawControl;
    /// <summary>
    /// Corner produced by the latest completed drawing; Delete and Backspace remove this one, while
    /// SelectCorner, InitializeCornerDraw and ClearCache forget it.
    /// </summary>
    private Sylenix.Dental.ImplantInterfaceCorner mCurrentDrawnCorner;
    /// <summary>
    /// Corner currently in the selection next to the channel; it is also the starting point for
    /// corner navigation.
    /// </summary>
    private Sylenix.Dental.ImplantInterfaceCorner mCurrentSelectedCorner;

    public delegate void CornerSelectionChangedEventHandler(Sylenix.Dental.ImplantInterfaceCorner corner);
    public event CornerSelectionChangedEventHandler CornerSelectionChangedEvent;


    public FindInterfaceGeo_Corner(Sylenix.Dental.NestedPart part, Sylenix.Dental.ScrewChannel screwChannel, bool findScrewPlateau, bool allowExplicitDetectFunctionality, bool subSelectModePlane, int planeCategory, int findScrewChannelAngleTolerance, double minCylinderLength)
        : base(part, screwChannel)
    {
        // Runs after the base constructor has stored the part and channel, and before the message
        // is built.
        mAllowExplicitDetectFunctionality = allowExplicitDetectFunctionality;

        InitializeCommandMessages();
    }

    /// <summary>
    /// Überlagert die GetValidCommands der Oberklasse Command.
    /// </summary>
    public override List<Type> GetValidCommandsInContext(CommandContext cc)
    {
      return base.GetValidCommandsInContext(cc);
    }

    void InitializeCommandMessages()
    {
      // Prepares the user-interaction message from a translated string ID, with the given English
      // text as fallback.
      commandMessage.UpdateImmediately = true;

      commandMessage.UserInteractionMessage = MultiLanguageUtil.TranslateStringID("Command_FindScrewChannel_Corner_Create", "Click in corner to define additional milling by drill.");

      commandMessage.MessageType = CommandMessage.MessageTypeEnum.UserInteraction;
    }

    public Sylenix.Dental.ImplantInterfaceCorner CurrentSelectedCorner
    {
      get { return mCurrentSelectedCorner; }
    }

    public static bool CanBeExecuted(CommandContext cc)
    {
      if (!Sylenix.Dental.hyperDENT.cl("screwchannels"))
        return false;

      // Unlike the base check, the part type is not tested; exactly one free ScrewChannel must be
      // in the selection.
      var scrChannels = StatusUtil.AtLeastOneFreeObjectSelected<Sylenix.Dental.ScrewChannel>(cc);

      if (scrChannels.Count == 1)
        return true;

      return false;
    }

    /// <summary>
    /// Same handler setup as the base, but it uses this class's CanBeExecuted. Here MouseMove binds
    /// to this class's own version, which also reacts to corners. The draw control is not created
    /// here but on the first qualifying mouse-up.
    /// </summary>
    public override bool PreExecute(CommandContext cc)
    {
      if (!CanBeExecuted(cc))
        return false;

      mCc = cc;

      mMouseMoveHandler = MouseMove;
      cc.KbMHandlerStack.PushMouseMoveHandler(mMouseMoveHandler);
      mMouseLMouseDownHandler = LMouseDown;
      cc.KbMHandlerStack.PushMouseDownHandler(mMouseLMouseDownHandler);
      mKeyDownHandler = KeyDown;
      cc.KbMHandlerStack.PushKeyDownHandler(mKeyDownHandler);


      mSelectionChangesDisabled = cc.Selection.DisableChanges;

      mCc.Selection.EnableSelectionChangedEvent = false;
      mCc.Selection.DisableChanges = false;


      return true;
    }

    private void InitializeScrewChannelDraw()
    {
      if (mPart == null)
        return;
    }

    /// <summary>
    /// Forgets any previously drawn corner and attaches a fresh draw control for mPart to the
    /// scene.
    /// </summary>
    private void InitializeCornerDraw()
    {
      if (mPart == null)
        return;
      mCurrentDrawnCorner = null;

      mCornerDrawControl = new Sylenix.Dental.ImplantInterfaceCornerDrawControl(this.mPart, (Sylenix.Graphics.Scene)mCc.Scene);
      mCornerDrawControl.AttachToScene();
    }

    /// <summary>
    /// Detaches before disposing and nulls the field, so later null checks treat drawing as
    /// finished; a second call does nothing.
    /// </summary>
    private void DisposeCornerDraw()
    {
      if (mCornerDrawControl != null)
      {
        mCornerDrawControl.DetachFromScene();
        mCornerDrawControl.Dispose();
        mCornerDrawControl = null;
      }
    }

    /// <summary>
    /// Only forgets the corner references; the selection and the draw control are left as they are.
    /// </summary>
    public override void ClearCache()
    {
      base.ClearCache();

      if (mCurrentSelectedCorner != null)
        mCurrentSelectedCorner = null;

      if (mCurrentDrawnCorner != null)
        mCurrentDrawnCorner = null;
    }

    ~FindInterfaceGeo_Corner()
    {
        // The finalizer path passes false, so only the flag is set and the base runs.
        Dispose(false);
    }

    public new void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Prevents a second disposal from running the body again.
    /// </summary>
    private bool mHasBeenDisposed = false;

    protected override void Dispose(bool disposing)
    {
        if (mHasBeenDisposed)
            return;

        // If disposing equals true, dispose managed resources.
        if (disposing)
        {
            // Dispose managed resources.
            if (this.mCornerDrawControl != null)
            {
                this.mCornerDrawControl.Dispose();
                this.mCornerDrawControl = null;
            }
        }

        // Note disposing has been done.
        mHasBeenDisposed = true;

        // Call base class implementation.
        base.Dispose(disposing);
    }

    /// <summary>
    /// ResetCornerSelection runs before subscribers are removed, so listeners still receive its
    /// null notification. A mouse-up handler left by a press without a release is popped here as
    /// well, and the draw control is removed last.
    /// </summary>
    public override void PostExecute(CommandContext cc)
    {
      ResetCornerSelection();
      DisposeScrewChannelSelectionChangedEvent();

        if (CornerSelectionChangedEvent != null)
            foreach (CornerSelectionChangedEventHandler eh in CornerSelectionChangedEvent.GetInvocationList())
                CornerSelectionChangedEvent -= eh;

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

      cc.Selection.DisableChanges = mSelectionChangesDisabled;
      cc.Selection.EnableSelectionChangedEvent = true;

      DisposeCornerDraw();
    }

    public override bool Execute(CommandContext cc)
    {
      return false;
    }

    public void SelectCorner(Sylenix.Dental.ImplantInterfaceCorner corner)
    {
      // Does nothing without a selected channel. The selection becomes the channel plus the
      // corner, or just the channel for null, and the event fires after changes are locked again.
      // Any drawing in progress is ended, so Escape and navigation abandon an unfinished marker.
      if (mCurrentSelectedScrewChannel == null)
        return;

      mCurrentSelectedCorner = corner;
      mCurrentDrawnCorner = null;

      mCc.Selection.DisableChanges = false;

      mCc.Selection.EnableSelectionChangedEvent = false;

      mCc.Selection.Clear();
      mCc.Selection.Add(mCurrentSelectedScrewChannel);
      if (mCurrentSelectedCorner != null)
        mCc.Selection.Add(mCurrentSelectedCorner);

      mCc.Selection.DisableChanges = true;
      mCc.Selection.EnableSelectionChangedEvent = true;
      if (CornerSelectionChangedEvent != null)
        CornerSelectionChangedEvent(mCurrentSelectedCorner);

      if (mCornerDrawControl != null)
        DisposeCornerDraw();
    }

    public void ResetCornerSelection()
    {
      // Removes every ImplantInterfaceCorner from the selection and keeps other objects, notifies
      // with null, and always ends with DisableChanges set to true, whatever it was before.
      mCc.Selection.DisableChanges = false;
      foreach (object o in mCc.Selection.GetObjects())
      {
        if (o == null)
          continue;

        var corner = o as Sylenix.Dental.ImplantInterfaceCorner;
        if (corner != null)
          mCc.Selection.Remove(corner);
      }

      if (CornerSelectionChangedEvent != null)
        CornerSelectionChangedEvent(null);

      mCurrentSelectedCorner = null;
      mCc.Selection.DisableChanges = true;
    }

    public void MouseMove(object sender, MouseEventArgs e)
    {
      // Same as the base, except that channels also get PointOutCursor.cur, since both the part
      // and channels lead to an action in LMouseDown.
      if (e.Button != MouseButtons.Right)
      {
        // Real objects, not virtual markers
        object o = ((Sylenix.Graphics.Scene)mCc.Scene).PickSelect((uint)e.X, (uint)e.Y, (uint)Sylenix.Graphics.CPickFilter.Real);

        if (o == null)
        {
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
          SetCursor(PathUtil.GetCursor("..\\..\\config\\Cursors\\", "PointOutCursor.cur"), e);
          return;
        }

        if (o.GetType() == typeof(Sylenix.Dental.ImplantInterfaceCorner))
        {
          SetCursor(PathUtil.GetCursor("..\\..\\config\\Cursors\\", "..\\..\\config\\Cursors\\"), e);
          return;
        }

        SetCursor(PathUtil.GetCursor("..\\..\\config\\Cursors\\", "..\\..\\config\\Cursors\\"), e);
      }
    }

    public override void LMouseDown(object sender, MouseEventArgs e)
    {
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

      // A corner click counts only when the picked corner's ID belongs to the selected channel; a
      // corner of another channel is consumed without effect.
      if (mAllowExplicitDetectFunctionality &&
          mCurrentSelectedScrewChannel != null &&
          o.GetType() == typeof(Sylenix.Dental.ImplantInterfaceCorner))
      {
        var corners = mCurrentSelectedScrewChannel.GetAllCorners();
        if (corners != null && corners.Length > 0)
        {
          foreach (var corner in corners)
          {
            if (corner.ID == (o as Sylenix.Dental.ImplantInterfaceCorner).ID)
              SelectCorner(o as Sylenix.Dental.ImplantInterfaceCorner);
          }
        }
        return;
      }
      else
      {
        // A channel click reselects that channel, again only with the flag set and a channel
        // already selected.
        if (mAllowExplicitDetectFunctionality &&
            mCurrentSelectedScrewChannel != null &&
            o.GetType() == typeof(Sylenix.Dental.ScrewChannel))
        {
          SelectScrewChannel(o as Sylenix.Dental.ScrewChannel);
          return;
        }
      }
      // User has probably clicked onto the model => start corner drawing

      if (o.GetType() == typeof(Sylenix.Dental.NestedPart))
      {
        // A press on the part only arms LMouseUp; the point is added on release.
        mMouseLMouseUpHandler = LMouseUp;
        mCc.KbMHandlerStack.PushMouseUpHandler(mMouseLMouseUpHandler);
      }
    }

    public void LMouseUp(object sender, MouseEventArgs e)
    {
      if (e.Button != MouseButtons.Left)
      {
        if (mCc.Handler != null)
          mCc.Handler.MouseUp(sender, e);
        return;
      }

      // Pops itself first, so each press-and-release pair adds at most one point.
      mCc.KbMHandlerStack.PopMouseUpHandler();
      mMouseLMouseUpHandler = null;

      if (mAllowExplicitDetectFunctionality && mCurrentSelectedScrewChannel != null)
      {
        // A control is built on first use, and one whose marker is already complete is replaced,
        // so the next point starts a new corner.
        if (mCornerDrawControl == null)
          InitializeCornerDraw();
        else
          if (mCornerDrawControl.MarkerDefined)
        {
          DisposeCornerDraw();
          InitializeCornerDraw();
        }

        // Picks with the VirtualMarker filter.
        mCornerDrawControl.AddPoint((uint)e.X, (uint)e.Y, (uint)Sylenix.Graphics.CPickFilter.VirtualMarker);
        if (mCornerDrawControl.MarkerDefined)
        {
          // Adding the corner runs inside an undo transaction. Any exception rolls it back and is
          // swallowed, leaving mCurrentDrawnCorner unchanged.
          mCc.Model.GetUndoManager().StartTransaction();
          try
          {
            mCurrentDrawnCorner = mCurrentSelectedScrewChannel.AddCorner(mCornerDrawControl.PointPart);

            mCc.Model.GetUndoManager().CommitTransaction();
          }
          catch
          {
            mCc.Model.GetUndoManager().RollbackTransaction();
          }
        }
      }
    }

    public override void KeyDown(object sender, KeyEventArgs e)
    {
      if (mCc.Handler != null)
        mCc.Handler.KeyDown(sender, e);
    }

    public bool NavigateCornerSelection(bool navigateForward)
    {
      // Runs only when no marker is half drawn (either no control or a completed one), a channel
      // is selected and the flag is set.
      if ((mCornerDrawControl == null || mCornerDrawControl.MarkerDefined) &&
          mCurrentSelectedScrewChannel != null &&
          mAllowExplicitDetectFunctionality)
      {
        Sylenix.Dental.ImplantInterfaceCorner[] corners = null;
        if (mCurrentSelectedScrewChannel != null)
        {
          corners = mCurrentSelectedScrewChannel.GetAllCorners();
        }
        else
        {
          if (mCurrentSelectedCorner != null)
          {
            var sc = mCc.Model.FindScrewChannelOf(mCurrentSelectedCorner);
            if (sc != null)
              corners = sc.GetAllCorners();
          }
        }

        // Matches by ID. With corners P, Q, R: forward from Q selects R, forward from R selects no
        // corner, and backward from P selects no corner.
        if (mCurrentSelectedCorner != null && corners != null && corners.Length > 0)
        {
          Sylenix.Dental.ImplantInterfaceCorner cornerFound = null;
          for (int i = 0; i < corners.Length; i++)
            if (corners[i].ID == mCurrentSelectedCorner.ID)
            {
              if (navigateForward)
              {
                if (i == corners.Length - 1)
                {
                  SelectCorner(null);
                  return true;
                }
                cornerFound = corners[i + 1];
              } else
              {
                if (i == 0)
                {
                  SelectCorner(null);
                  return true;
                }
                cornerFound = corners[i - 1];
              }
              break;
            }
          if (cornerFound != null)
          {
            SelectCorner(cornerFound);
            return true;
          }
        }
        // Reached with no corner selected or with an ID not in the list: forward starts at the
        // first corner and backward at the last.
        if (corners != null && corners.Length > 0)
        {
          if (navigateForward)
            SelectCorner(corners[0]);
          else
            SelectCorner(corners[corners.Length-1]);

            return true;
        }
      }
      return false;
    }

    bool NavigateSelection(bool navigateForward)
    {
      // Corners take priority; channel navigation runs only when corner navigation declines, for
      // example while a marker is half drawn, when the flag is off or when the channel has no
      // corners.
      if (NavigateCornerSelection(navigateForward))
        return true;

      return NavigateScrewChannelSelection(navigateForward);
    }

    public override bool KeyStroke(Keys keyData)
    {
      switch (keyData)
      {
        case Keys.Delete:
          // With a draw control open, deletes the last drawn corner if there is one, otherwise the
          // channel, and then ends drawing. Without a control, deletes the selected corner and
          // reselects the channel, or else deletes the channel. Delete is always reported as
          // handled.
          if (CommandHandler.GetInstance() != null &&
              mAllowExplicitDetectFunctionality)
          {
            if (mCornerDrawControl != null)
            {
              if (mCurrentDrawnCorner != null)
              {
                if (DeleteObject<Sylenix.Dental.ImplantInterfaceCorner>.CanBeExecuted(mCc))
                  if (CommandHandler.GetInstance().CommandExeForce(new DeleteObject<Sylenix.Dental.ImplantInterfaceCorner>()))
                  {
                    mCurrentDrawnCorner = null;
                  }
              }
              else
                DeleteSelectedScrewChannel();

              DisposeCornerDraw();
            }
            else
             if (mCurrentSelectedCorner != null)
            {
              if (DeleteObject<Sylenix.Dental.ImplantInterfaceCorner>.CanBeExecuted(mCc))
                if (CommandHandler.GetInstance().CommandExeForce(new DeleteObject<Sylenix.Dental.ImplantInterfaceCorner>()))
                  SelectScrewChannel(mCurrentSelectedScrewChannel);
            }
            else
              DeleteSelectedScrewChannel();
          }
          return true;
        case Keys.Escape:
          // Clearing a selected or drawn corner takes precedence over falling back to the part.
          if (mCurrentSelectedCorner != null ||
              mCurrentDrawnCorner != null)
          {
            SelectCorner(null);
            return true;
          }
          else
            if (ResetPartSelection())
            return true;
          break;
        case Keys.Back:
          // Removes the last drawn corner directly from the channel and keeps the draw control
          // open. With no drawn corner it ends drawing instead; Backspace is always reported as
          // handled.
          if (mAllowExplicitDetectFunctionality && mCornerDrawControl != null)
          {
            if (mCurrentDrawnCorner != null)
            {
              mCurrentSelectedScrewChannel.DeleteCorner(mCurrentDrawnCorner);
              mCurrentDrawnCorner = null;

              return true;
            }
            DisposeCornerDraw();

          }
          return true;
        case Keys.Return:
          // Confirms a completed corner by closing the draw control; the corner stays on the
          // channel.
          if (mCornerDrawControl != null &&
              mCornerDrawControl.MarkerDefined &&
              mCurrentDrawnCorner != null)
          {
            DisposeCornerDraw();

            return true;         
          }
          break;
        case Keys.Left:
        case Keys.Right:
          if (NavigateSelection(keyData == Keys.Right))
            return true;
          break;

        default:
          break;
      }

      return false;
    }
  }
}
