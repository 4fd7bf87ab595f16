/*
 * Lets the user pick one of a screw channel's plane mill boundaries, or draw a new one with two
 * clicks on the part, from which the channel searches for a nearby planar surface. PreExecute
 * pushes mouse and key handlers onto the context's handler stack, and PostExecute pops them and
 * restores the selection flags it saved. A left press on the part pushes LMouseUp, which feeds
 * points to a temporary MillBoundaryDrawControl; on the second point the search runs inside an
 * undo transaction. The draw control, the drawn boundary and the selected boundary are shared
 * across the handlers, KeyStroke and NavigatePlaneBoundarySelection. Listeners on
 * PlaneBoundarySelectionChangedEvent learn of each selected boundary, or null for none.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Graphics;
using valneVex.Commands;
using valneVex.AppLogic;
using landaRex;

namespace qualaRen.Commands
{
	public class FindInterfaceGeo_Plane : FindInterfaceGeo
	{
		/// <summary>
		/// Exists only while a two-point draw is in progress; null when no draw is active, and
		/// rebuilt when a click follows a completed pair.
		/// </summary>
		private MillBoundaryDrawControl mPlaneBoundaryDrawControl;
		/// <summary>
		/// Boundary returned by the last two-point search; stays null if that search threw.
		/// </summary>
		private MillBoundary mCurrentDrawnPlaneBoundary;
		/// <summary>
		/// Boundary shown in the selection next to the screw channel; null means only the channel
		/// is selected.
		/// </summary>
		private MillBoundary mCurrentSelectedPlaneBoundary;
		/// <summary>
		/// Backing delegate behind the custom event accessors, so PostExecute can walk its
		/// invocation list and unsubscribe every handler.
		/// </summary>
		private PlaneBoundarySelectionChangedEventHandler mPlaneBoundarySelectionChangedEvent;
		/// <summary>
		/// Makes Dispose(bool) run its body only once.
		/// </summary>
		private bool mHasBeenDisposed;

		public delegate void PlaneBoundarySelectionChangedEventHandler(MillBoundary millBoundary);

		public event PlaneBoundarySelectionChangedEventHandler PlaneBoundarySelectionChangedEvent
		{
			add
			{
				mPlaneBoundarySelectionChangedEvent += value;
			}
			remove
			{
				mPlaneBoundarySelectionChangedEvent -= value;
			}
		}

		/// <summary>
		/// Passed unchanged to FindPlanarSurfaceNear; the constructor overwrites this default of 1.
		/// </summary>
		private int mPlaneCategory = 1;

		/// <summary>
		/// Of the extra flags, only allowExplicitDetectFunctionality and planeCategory are stored.
		/// </summary>
		public FindInterfaceGeo_Plane(NestedPart part, ScrewChannel screwChannel, bool findScrewPlateau, 
			bool allowExplicitDetectFunctionality, bool subSelectModePlane, int planeCategory,
			int findScrewChannelAngleTolerance, double minCylinderLength):
			base(part, screwChannel)
		{
			mAllowExplicitDetectFunctionality = allowExplicitDetectFunctionality;
			mPlaneCategory = planeCategory;
			InitializeCommandMessages();
		}

		public override List<Type> GetValidCommandsInContext(CommandContext cc)
		{
			return base.GetValidCommandsInContext(cc);
		}

		private void InitializeCommandMessages()
		{
			commandMessage.UpdateImmediately = true;
			commandMessage.UserInteractionMessage = MultiLanguageUtil.TranslateStringID("Command_FindScrewChannel_PlaneBoundary_Create", "Set two points by clicking on begin and end of orthogonal planes to create milling boundary.");
			commandMessage.SupportMessage = MultiLanguageUtil.TranslateStringID("Command_FindScrewChannel_PlaneBoundary_Select", "Edit plane parameter of selected milling boundary.");
			commandMessage.MessageType = CommandMessage.MessageTypeEnum.QUESTION_ON_INFOTEXTFIELD;
		}

		public MillBoundary CurrentSelectedPlaneBoundary
		{
			get { return mCurrentSelectedPlaneBoundary; }
		}

		public MillBoundary CurrentDrawnPlaneBoundary
		{
			get { return mCurrentDrawnPlaneBoundary; }
		}

		public int PlaneCategory
		{
			get { return mPlaneCategory; }
			set { mPlaneCategory = value; }
		}

		/// <summary>
		/// False unless the static check on the given key passes and exactly one free ScrewChannel
		/// is selected; zero or two selected channels both fail.
		/// </summary>
		public static bool CanBeExecuted(CommandContext cc)
		{
			if (!hyperDENT.cl("screwchannels")) return false;
			return StatusUtil.AtLeastOneFreeObjectSelected<ScrewChannel>(cc).Count == 1;
		}

		/// <summary>
		/// The mouse-up handler is not pushed here; LMouseDown pushes it per press. The saved
		/// DisableChanges value is restored in PostExecute, and selection-changed events stay off
		/// until then.
		/// </summary>
		public override bool PreExecute(CommandContext cc)
		{
			if (!CanBeExecuted(cc)) return false;

			mCc = cc;
			mMouseMoveHandler = new MouseEventHandler(MouseMove);
			cc.KbMHandlerStack.PushMouseMoveHandler(mMouseMoveHandler);
			mMouseLMouseDownHandler = new MouseEventHandler(LMouseDown);
            cc.KbMHandlerStack.PushMouseDownHandler(mMouseLMouseDownHandler);
			mKeyDownHandler = new KeyEventHandler(KeyDown);
			cc.KbMHandlerStack.PushKeyDownHandler(mKeyDownHandler);
			// Saved before the flag is changed on the next lines, so PostExecute restores the
			// caller's value rather than this command's.
			mSelectionChangesDisabled = cc.Selection.DisableChanges;
			mCc.Selection.EnableSelectionChangedEvent = false;
			mCc.Selection.DisableChanges = false;
			return true;
		}

		public override void ClearCache()
		{
			base.ClearCache();
			if (mCurrentSelectedPlaneBoundary != null) mCurrentSelectedPlaneBoundary = null;
			if (mCurrentDrawnPlaneBoundary != null) mCurrentDrawnPlaneBoundary = null;
		}

		/// <summary>
		/// Needs mCc from PreExecute; without a part nothing is created and the draw control stays
		/// null.
		/// </summary>
		private void InitializePlaneBoundaryDraw()
		{
			if (mPart == null) return;
			mCurrentDrawnPlaneBoundary = null;
			mPlaneBoundaryDrawControl = new MillBoundaryDrawControl(mPart, (Scene)mCc.Scene);
			mPlaneBoundaryDrawControl.AttachToScene();
			InsertInformation(commandMessage.UserInteractionMessage);
		}

		/// <summary>
		/// Detaches from the scene before disposing, then nulls the field so later null checks
		/// treat drawing as finished.
		/// </summary>
		private void DisposePlaneBoundaryDraw()
		{
			if (mPlaneBoundaryDrawControl != null)
			{
				mPlaneBoundaryDrawControl.DetachFromScene();
				mPlaneBoundaryDrawControl.Dispose();
				mPlaneBoundaryDrawControl = null;
			}
		}

		/// <summary>
		/// Unlocks the selection, removes every MillBoundary while keeping other objects, tells
		/// listeners no boundary is selected, then locks changes again.
		/// </summary>
		public void ResetPlaneSelection()
		{
			mCc.Selection.DisableChanges = false;
			foreach (object o in mCc.Selection.GetObjects())
			{
				if (o != null)
				{
					MillBoundary mb = o as MillBoundary;
					if (mb != null)
					{
						mCc.Selection.Remove(mb);
					}
				}
			}
			if (mPlaneBoundarySelectionChangedEvent != null)
			{
				mPlaneBoundarySelectionChangedEvent(null);
			}
			mCurrentSelectedPlaneBoundary = null;
			mCc.Selection.DisableChanges = true;
		}

		/// <summary>
		/// Clears boundary selection first while the selection is still usable, then unsubscribes
		/// each listener and pops only the handlers that were actually pushed; the mouse-up and
		/// key-up handlers are often null.
		/// </summary>
		public override void PostExecute(CommandContext cc)
		{
			ResetPlaneSelection();
			DisposeScrewChannelSelectionChangedEvent();
			if (mPlaneBoundarySelectionChangedEvent != null)
			{
				foreach (Delegate d in mPlaneBoundarySelectionChangedEvent.GetInvocationList())
				{
					PlaneBoundarySelectionChangedEventHandler handler = (PlaneBoundarySelectionChangedEventHandler)d;
					PlaneBoundarySelectionChangedEvent -= handler;
				}
			}
			if (mMouseMoveHandler != null) cc.KbMHandlerStack.PopMouseMoveHandler();
			mMouseMoveHandler = null;
			if (mMouseLMouseDownHandler != null) cc.KbMHandlerStack.PopMouseDownHandler();
			mMouseLMouseDownHandler = null;
			if (mMouseLMouseUpHandler != null) cc.KbMHandlerStack.PopMouseUpHandler();
			mMouseLMouseUpHandler = null;
			if (mKeyDownHandler != null) cc.KbMHandlerStack.PopKeyDownHandler();
			mKeyDownHandler = null;
			if (mKeyUpHandler != null) cc.KbMHandlerStack.PopKeyUpHandler();
			mKeyUpHandler = null;
			cc.Selection.DisableChanges = mSelectionChangesDisabled;
			cc.Selection.EnableSelectionChangedEvent = true;
			DisposePlaneBoundaryDraw();
		}

		/// <summary>
		/// Returns false: all work happens in the mouse and key handlers between PreExecute and
		/// PostExecute.
		/// </summary>
		public override bool Execute(CommandContext cc)
		{
			return false;
		}

		/// <summary>
		/// Does nothing without a selected screw channel. Rebuilds the selection as the channel
		/// plus the boundary, or the channel alone for null, shows the matching prompt, notifies
		/// listeners and ends any draw in progress.
		/// </summary>
		public void SelectPlaneBoundary(MillBoundary boundary)
		{
			if (mCurrentSelectedScrewChannel == null) return;

			mCurrentSelectedPlaneBoundary = boundary;
			mCurrentDrawnPlaneBoundary = null;

			mCc.Selection.DisableChanges = false;
			mCc.Selection.EnableSelectionChangedEvent = false;
			mCc.Selection.Clear();
			mCc.Selection.Add(mCurrentSelectedScrewChannel);
			if (mCurrentSelectedPlaneBoundary != null)
			{
				mCc.Selection.Add(mCurrentSelectedPlaneBoundary);
				InsertInformation(commandMessage.SupportMessage);
			}
			else
			{
				InsertInformation(commandMessage.UserInteractionMessage);
			}
			mCc.Selection.DisableChanges = true; //<-- makes sense here, otherwise partial disabling of next object will not be visible
			mCc.Selection.EnableSelectionChangedEvent = true;
			if (mPlaneBoundarySelectionChangedEvent != null)
			{
				mPlaneBoundarySelectionChangedEvent(mCurrentSelectedPlaneBoundary);
			}

			if (mPlaneBoundaryDrawControl != null) DisposePlaneBoundaryDraw();
		}

		/// <summary>
		/// Right-button moves are ignored. The pointing cursor appears only over a part or screw
		/// channel; the exact-type checks send any subclass to the default cursor.
		/// </summary>
		public override void MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right)
			{
				object o = ((Scene)mCc.Scene).PickSelect((uint)e.X, (uint)e.Y, (uint)PickFilterEnum.PART | (uint)PickFilterEnum.SCREWCHANNEL);
				if (o == null)
				{
					SetCursor(PathUtil.GetCursor(PathUtil.Path2BasePath, PathUtil.Path2BasePath), e);
				}
				else if (o.GetType() == typeof(NestedPart))
				{
					SetCursor(PathUtil.GetCursor(PathUtil.Path2BasePath, "PointOutCursor.cur"), e);
				}
				else if (o.GetType() == typeof(ScrewChannel))
				{
					SetCursor(PathUtil.GetCursor(PathUtil.Path2BasePath, "PointOutCursor.cur"), e);
				}
				else if (o.GetType() == typeof(MillBoundary))
				{
					SetCursor(PathUtil.GetCursor(PathUtil.Path2BasePath, PathUtil.Path2BasePath), e);
				}
				else if (o.GetType() == typeof(Drawable))
				{
					SetCursor(PathUtil.GetCursor(PathUtil.Path2BasePath, PathUtil.Path2BasePath), e);
				}
				else
				{
					SetCursor(PathUtil.GetCursor(PathUtil.Path2BasePath, PathUtil.Path2BasePath), e);
				}
			}
		}

		/// <summary>
		/// Non-left presses go to the context handler. In explicit-detect mode with a channel
		/// selected, a boundary hit is selected only if its ID is among that channel's plane
		/// boundaries, and a channel hit switches channels; both return early.
		/// </summary>
		public override void LMouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
			{
				if (mCc.Handler != null)
					mCc.Handler.MouseDown(sender, e);
				return;
			}

			object o = ((Scene)mCc.Scene).PickSelect((uint)e.X, (uint)e.Y, (uint)PickFilterEnum.PART | (uint)PickFilterEnum.SCREWCHANNEL);
			if (o == null)
			{
				return;
			}

			if (mAllowExplicitDetectFunctionality && mCurrentSelectedScrewChannel != null)
			{
				if (o.GetType() == typeof(MillBoundary))
				{
					MillBoundary[] allPlaneBoundaries = mCurrentSelectedScrewChannel.GetAllPlaneBoundaries();
					if (allPlaneBoundaries != null && allPlaneBoundaries.Length > 0)
					{
						foreach (MillBoundary mb in allPlaneBoundaries)
						{
							if (mb.ID == (o as MillBoundary).ID)
							{
								SelectPlaneBoundary(o as MillBoundary);
							}
						}
					}
					return;
				}

				if (o.GetType() == typeof(ScrewChannel))
				{
					SelectScrewChannel(o as ScrewChannel);
					return;
				}
			}

			// Without explicit detection, every left press that hits something resets the part
			// selection first.
			if (!mAllowExplicitDetectFunctionality)
			{
				ResetPartSelection(true);
			}

			// The up handler is pushed only for part hits, so a draw point is added on release
			// rather than on press.
			if (o.GetType() == typeof(NestedPart))
			{
				mMouseLMouseUpHandler = new MouseEventHandler(LMouseUp);
				mCc.KbMHandlerStack.PushMouseUpHandler(mMouseLMouseUpHandler);
			}
		}

		/// <summary>
		/// Pops itself first, so each press on the part gets exactly one release.
		/// </summary>
		public void LMouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
			{
				if (mCc.Handler != null)
					mCc.Handler.MouseUp(sender, e);
				return;
			}

			mCc.KbMHandlerStack.PopMouseUpHandler();
			mMouseLMouseUpHandler = null;

			if (mAllowExplicitDetectFunctionality && mCurrentSelectedScrewChannel != null)
			{
				// A click after a completed pair starts a new draw. Example: click 1 creates the
				// control and adds point 1; click 2 adds point 2 and runs the search; click 3
				// disposes the control and begins again with point 1.
				if (mPlaneBoundaryDrawControl == null)
				{
					InitializePlaneBoundaryDraw();
				}
				else if (mPlaneBoundaryDrawControl.NrOfPoints() == 2)
				{
					DisposePlaneBoundaryDraw();
					InitializePlaneBoundaryDraw();
				}

				mPlaneBoundaryDrawControl.AddPoint((uint)e.X, (uint)e.Y, (uint)PickFilterEnum.PART | (uint)PickFilterEnum.DRAWABLE);
				InsertInformation(commandMessage.UserInteractionMessage);

				if (mPlaneBoundaryDrawControl.NrOfPoints() == 2)
				{
					// The ray at pixel (0,0) is taken only for its direction, which is negated and
					// then moved into part coordinates with the inverse of the part-to-world
					// matrix.
					Vector3d worldViewDir = null;
					Point3d worldViewPnt = null;
					((Scene)mCc.Scene).GetViewRayAt(0, 0, out worldViewPnt, out worldViewDir);
					Matrix3d partMatInv = mPart.PartToWorldTransformation.Inverse();
					Vector3d viewDir = new Vector3d(-worldViewDir.X, -worldViewDir.Y, -worldViewDir.Z);
					viewDir = partMatInv * viewDir; // convert from world to initial part coordinate system
					// Any exception from the search rolls the transaction back and leaves the
					// drawn boundary null, as InitializePlaneBoundaryDraw cleared it when this
					// pair began.
					mCc.Model.GetUndoManager().StartTransaction();
					try
					{
						mCurrentDrawnPlaneBoundary = mCurrentSelectedScrewChannel.FindPlanarSurfaceNear(mPlaneBoundaryDrawControl.PointPlane, viewDir, mPlaneBoundaryDrawControl.PointHeight, mPlaneCategory);
						mCc.Model.GetUndoManager().CommitTransaction();
					}
					catch
					{
						mCc.Model.GetUndoManager().RollbackTransaction();
					}
				}
			}
		}

		/// <summary>
		/// Forwards every key press to the context handler; this command's own key logic lives in
		/// KeyStroke.
		/// </summary>
		public override void KeyDown(object sender, KeyEventArgs e)
		{
			if (mCc.Handler != null)
			{
				mCc.Handler.KeyDown(sender, e);
			}
		}

		/// <summary>
		/// Works only when no draw is half-done and explicit detection is on. Example with
		/// boundaries A, B, C: Right on C selects none, Right again selects A; Left on A selects
		/// none, Left again selects C. Returns false when the channel has no boundaries.
		/// </summary>
		public bool NavigatePlaneBoundarySelection(bool navigateForward)
		{
			if (mPlaneBoundaryDrawControl == null || mPlaneBoundaryDrawControl.NrOfPoints() == 2)
			{
				if (mCurrentSelectedScrewChannel != null && mAllowExplicitDetectFunctionality)
				{
					MillBoundary[] millBoundaries = null;
					if (mCurrentSelectedScrewChannel != null)
					{
						millBoundaries = mCurrentSelectedScrewChannel.GetAllPlaneBoundaries();
					}
					else if (mCurrentSelectedPlaneBoundary != null)
					{
						ScrewChannel screwChannel = mCc.Model.FindScrewChannelOf(mCurrentSelectedPlaneBoundary);
						if (screwChannel != null)
						{
							millBoundaries = screwChannel.GetAllPlaneBoundaries();
						}
					}

					// If the selected boundary's ID is not in the list, no neighbour is found and
					// the code below selects the first or last boundary instead.
					if (mCurrentSelectedPlaneBoundary != null && millBoundaries != null && millBoundaries.Length > 0)
					{
						MillBoundary newSelection = null;
						for (int i = 0; i < millBoundaries.Length; i++)
						{
							if (millBoundaries[i].ID == mCurrentSelectedPlaneBoundary.ID)
							{
								if (navigateForward)
								{
									if (i == millBoundaries.Length - 1)
									{
										SelectPlaneBoundary(null);
										return true;
									}
									else
									{
										newSelection = millBoundaries[i + 1];
										break;
									}
								}
								else
								{
									if (i == 0)
									{
										SelectPlaneBoundary(null);
										return true;
									}
									else
									{
										newSelection = millBoundaries[i - 1];
										break;
									}
								}
							}
						}

						if (newSelection != null)
						{
							SelectPlaneBoundary(newSelection);
							return true;
						}
					}

					if (millBoundaries != null && millBoundaries.Length > 0)
					{
						if (navigateForward)
						{
							SelectPlaneBoundary(millBoundaries[0]);
						}
						else
						{
							SelectPlaneBoundary(millBoundaries[millBoundaries.Length - 1]);
						}
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Screw channel navigation is tried only when plane-boundary navigation returns false.
		/// </summary>
		private bool NavigateSelection(bool navigateForward)
		{
			return NavigatePlaneBoundarySelection(navigateForward) || NavigateScrewChannelSelection(navigateForward);
		}

		/// <summary>
		/// Delete is always consumed, even when nothing is deleted. Back and Return act only during
		/// a draw; Escape first clears any boundary, otherwise it tries a part reset.
		/// </summary>
		public override bool KeyStroke(Keys keyData)
		{
			if (keyData == Keys.Delete)
			{
				if (CommandHandler.GetInstance() != null && mAllowExplicitDetectFunctionality)
				{
					// During a draw, Delete removes the drawn boundary through the delete command,
					// or the screw channel if nothing was drawn yet, and then ends the draw.
					if (mPlaneBoundaryDrawControl != null)
					{
						if (mCurrentDrawnPlaneBoundary != null)
						{
							if (DeleteObject<MillBoundary>.CanBeExecuted(mCc)
								&& CommandHandler.GetInstance().CommandExeForce(new DeleteObject<MillBoundary>()))
							{
								mCurrentDrawnPlaneBoundary = null;
							}
						}
						else
						{
							DeleteSelectedScrewChannel();
						}
						DisposePlaneBoundaryDraw();
					}
					else if (mCurrentSelectedPlaneBoundary != null)
					{
						if (DeleteObject<MillBoundary>.CanBeExecuted(mCc)
							&& CommandHandler.GetInstance().CommandExeForce(new DeleteObject<MillBoundary>()))
						{
							// After the selected boundary is deleted, reselecting the channel
							// refreshes the selection and the prompt.
							SelectScrewChannel(mCurrentSelectedScrewChannel);
						}
					}
					else
					{
						DeleteSelectedScrewChannel();
					}
				}
				return true;
			}
			else if (keyData == Keys.Escape)
			{
				if (mCurrentSelectedPlaneBoundary != null || mCurrentDrawnPlaneBoundary != null)
				{
					SelectPlaneBoundary(null);
					return true;
				}
				else if (ResetPartSelection(false))
				{
					return true;
				}
			}
			else if (keyData == Keys.Back)
			{
				if (mAllowExplicitDetectFunctionality && mPlaneBoundaryDrawControl != null)
				{
					if (mCurrentDrawnPlaneBoundary != null)
					{
						// Back removes the drawn boundary straight from the channel; otherwise it
						// removes the last point and ends the draw once none remain.
						mCurrentSelectedScrewChannel.DeletePlaneBoundary(mCurrentDrawnPlaneBoundary);
						mCurrentDrawnPlaneBoundary = null;
						return true;
					}

					mPlaneBoundaryDrawControl.RemoveLastPoint();
					if (mPlaneBoundaryDrawControl.NrOfPoints() == 0) DisposePlaneBoundaryDraw();
					return true;
				}
			}
			else if (keyData == Keys.Return)
			{
				// Return keeps the drawn boundary and only ends the draw control.
				if (mPlaneBoundaryDrawControl != null && mPlaneBoundaryDrawControl.NrOfPoints() == 2 && mCurrentDrawnPlaneBoundary != null)
				{
					DisposePlaneBoundaryDraw();
					return true;
				}
			}
			else if (keyData == Keys.Left || keyData == Keys.Right)
			{
				if (NavigateSelection(keyData == Keys.Right))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Passes false, so the draw control is not disposed here; it is disposed only by an
		/// explicit Dispose.
		/// </summary>
		~FindInterfaceGeo_Plane()
		{
			Dispose(false);
		}

		/// <summary>
		/// Declared new, so a call through a FindInterfaceGeo reference runs the base Dispose, not
		/// this one.
		/// </summary>
		public new void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (mHasBeenDisposed) return;

			if (disposing)
			{
				if (mPlaneBoundaryDrawControl != null)
				{
					mPlaneBoundaryDrawControl.Dispose();
					mPlaneBoundaryDrawControl = null;
				}
			}

			mHasBeenDisposed = true;
			base.Dispose(disposing);
		}
	}
}
