/*
 * Lets the user place traverse connectors interactively through a TraverseSetControl attached to
 * the scene. Releasing the left button over a part first sets a start point; the next release over
 * a part creates the traverse inside an undo transaction. PreExecute records the selected nested
 * parts, pushes mouse and key handlers and configures the control from stored parameters.
 * PostExecute restores the selection and pops each handler that is still recorded. Clicking a
 * connector enters a connector-selection mode in which a double click starts MoveConnector and
 * Delete removes the connector. Execute does nothing itself: all work happens in the event
 * handlers.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using landaRex;
using Sylenix.Geo;
using Sylenix.Dental;
using Sylenix.Graphics;
using valneVex.Commands;
using valneVex.AppLogic;
using valneVex.Components;
using Sylenix.Utils;

namespace qualaRen.Commands {
	/// <summary>
	/// Command that implements the drawing of a connector set control.
	/// </summary>
	public class SetTraverse : Command {
		public SetTraverse() {

			// Defaults: diameter 1.5, angle 2.0, distance to preparation 1.0 and both milling
			// values 0. The command can be interrupted without being cancelled, and selection
			// changes are allowed.
			Diameter = 1.5;	mAngle = 2.0; mDistToPrep = 1.0; mMillingCutPercentage = 0; mMillingCutObjectDist = 0; mCanBeInterrupted = true; mCancelOnInterrupt = false; mCanSelectionBeChanged = true;
			SetInformationMessages();
		}

		public static string GetLabel(valneVex.Commands.CommandContext cc) {
			return MultiLanguageUtil.TranslateStringID("Form_Operation_SetConnectors_Traverse_Set", "Set traverses"); 
		}

		/// <summary>
		/// When commandEndOnReturn is true, KeyStroke treats Return like Escape.
		/// </summary>
		public SetTraverse(bool commandEndOnReturn, double diameter, double angle, double distToPrep, double millingCutPercentage, double millingCutObjectDist) {
			mCommandEndOnReturn = commandEndOnReturn;
			Diameter = diameter;	Angle = angle; mDistToPrep = distToPrep; this.mMillingCutPercentage = millingCutPercentage; this.mMillingCutObjectDist = millingCutObjectDist; mCanBeInterrupted = true; mCancelOnInterrupt = false; mCanSelectionBeChanged = true;
			SetInformationMessages();
		}

		void SetInformationMessages() {
			// UpdateImmediately makes the instruction text show as soon as it is set.
			commandMessage.UpdateImmediately = true;
			commandMessage.UserInteractionMessage = MultiLanguageUtil.TranslateStringID("Command_SetTraverse_MainMessage", "Click on parts to create traverse connector at this position. Double click on connector to activate moving mode.");
		}

		/// <summary>
		/// These write-only setters store the value and, once the control exists, forward it too.
		/// Before PreExecute they only store it, and PreExecute copies the stored values into the
		/// new control.
		/// </summary>
		public double Angle { set { mAngle = value;	 if (mConnectorSetControl != null) mConnectorSetControl.Angle = mAngle; } }
		public double Diameter { set { mDiameter = value;  if (mConnectorSetControl != null) mConnectorSetControl.Diameter = mDiameter; } }
		public double MillingCutPercentage { set { mMillingCutPercentage = value; if (mConnectorSetControl != null) mConnectorSetControl.MillingCutPercentage = mMillingCutPercentage; } }
		public double MillingCutObjectDist { set { mMillingCutObjectDist = value; if (mConnectorSetControl != null) mConnectorSetControl.MillingCutObjectDist=mMillingCutObjectDist; } }
		public double DistToPrep {set {mDistToPrep=value;if (mConnectorSetControl != null) mConnectorSetControl.DistToPrep=mDistToPrep;} }

		/// <summary>
		/// Each handler field is non-null only while that handler is pushed on the context's
		/// handler stack. PostExecute and the handlers themselves use this to pop each push exactly
		/// once.
		/// </summary>
		KeyEventHandler mKeyDownHandler = null;
		KeyEventHandler mKeyUpHandler = null;
		MouseEventHandler mMouseMoveHandler = null;
		MouseEventHandler mMouseLMouseDownHandler = null;
		MouseEventHandler mMouseLMouseUpHandler = null;
		MouseEventHandler mMouseDblClickHandler = null;
		TraverseSetControl mConnectorSetControl = null;
		/// <summary>
		/// True after the user clicked a connector. While true, a double click launches
		/// MoveConnector and Delete removes the selected connector.
		/// </summary>
		bool mConSelectMode = false;
		/// <summary>
		/// Holds the selection's DisableChanges value from PreExecute so PostExecute can put it
		/// back.
		/// </summary>
		bool mSelectionChangesDisabled = false;
		double mDiameter;
		double mAngle;
		double mDistToPrep;
		double mMillingCutPercentage;
		double mMillingCutObjectDist;
		bool mHasBeenDisposed = false;
		/// <summary>
		/// The nested parts that were selected when the command started; ResetPartSelection
		/// restores exactly this set.
		/// </summary>
		List<NestedPart> mParts = new List<NestedPart>();

		/// <summary>
		/// MoveConnector and connector deletion are added so the double-click and Delete paths can
		/// run while this command stays active.
		/// </summary>
		public override List<Type> GetValidCommandsInContext(CommandContext cc) {
			List<Type> c = base.GetValidCommandsInContext (cc);
			
			c.Add (typeof (MoveConnector));
			c.Add (typeof (valneVex.Commands.DeleteObject <Connector>));
			return c;
		}

		public static bool CanBeExecuted(CommandContext cc) {
			if (cc == null) return false;
			return true;
		}

		/// <summary>
		/// Resets the part selection the obtains the old selection, that was made before selecting (may contain parts and connectors).
		/// </summary>
		/// <param name="force">Do this also if no connector is selected.</param>
		/// <returns>Returns if selection was reset or not.</returns>
		bool ResetPartSelection(bool force) {
			// Without force, nothing happens unless a connector is currently selected, and false
			// tells the caller so.
			if (!StatusUtil.IsAtLeastOneFreeObjectSelected<Connector>(mCc) && !force) return false;

			// The selection is unlocked and its events muted during Clear and Add so that no event
			// fires for the intermediate states. It is then locked again with events back on.
			mCc.Selection.DisableChanges = false;
			mCc.Selection.EnableSelectionChangedEvent = false;
			mCc.Selection.Clear();
			if (mParts != null && mParts.Count > 0) {
				foreach (NestedPart np in mParts) {
					mCc.Selection.Add(np);
				}
			}
			mCc.Selection.DisableChanges = true;
			mCc.Selection.EnableSelectionChangedEvent = true;
			return true;
		}

		public override bool PreExecute(CommandContext cc) {
		
			// Once a connector has been selected in this command, PreExecute only restores the
			// recorded parts and mutes selection events. It returns without recording parts,
			// pushing handlers or creating a new control.
			if (mConSelectMode) {
				ResetPartSelection (true);
				mCc.Selection.EnableSelectionChangedEvent = false;
				return true;
			}

			if (cc.Scene == null) return false;
			if (cc.Selection.Size >= 1) {
				object[] objects = cc.Selection.GetObjects ();
				foreach (object obj in objects) {
					// The type comparison is exact, so only objects whose runtime type is
					// NestedPart itself are recorded.
					if (obj.GetType () == typeof(NestedPart)) {
						mParts.Add (obj as NestedPart);
					}
				}
			}

			mCc = cc;
			mMouseMoveHandler = new MouseEventHandler (MouseMove);
			cc.KbMHandlerStack.PushMouseMoveHandler (mMouseMoveHandler);

			mMouseLMouseDownHandler = new MouseEventHandler (LMouseDown);
			cc.KbMHandlerStack.PushMouseDownHandler (mMouseLMouseDownHandler);

			mKeyDownHandler = new KeyEventHandler (KeyDown);
			cc.KbMHandlerStack.PushKeyDownHandler (mKeyDownHandler);
			
			// The control gets every stored parameter before it is attached to the scene.
			mConnectorSetControl = new TraverseSetControl((Scene) cc.Scene);
			mConnectorSetControl.Angle = mAngle;
			mConnectorSetControl.Diameter = mDiameter;
			mConnectorSetControl.MillingCutPercentage = mMillingCutPercentage;
			mConnectorSetControl.MillingCutObjectDist = mMillingCutObjectDist;
			mConnectorSetControl.DistToPrep = mDistToPrep;
			mConnectorSetControl.AttachToScene ();
			// The lock state is saved first, then the selection is unlocked so clicks in this
			// command can change it, with events muted.
			mSelectionChangesDisabled = cc.Selection.DisableChanges;
			mCc.Selection.EnableSelectionChangedEvent = false;
			mCc.Selection.DisableChanges = false;

			return true;
		}

		public override void PostExecute(CommandContext cc) {

			// The order is: restore the recorded parts, restore the original lock state, detach
			// the control, then pop each handler whose field shows it is still pushed.
			ResetPartSelection(true);
			mCc.Selection.DisableChanges = mSelectionChangesDisabled;
			mCc.Selection.EnableSelectionChangedEvent = true;
			if (mConnectorSetControl != null) mConnectorSetControl.DetachFromScene ();

			if (mMouseMoveHandler != null) cc.KbMHandlerStack.PopMouseMoveHandler ();
			mMouseMoveHandler = null;
			if (mMouseLMouseDownHandler != null) cc.KbMHandlerStack.PopMouseDownHandler ();
			mMouseLMouseDownHandler = null;
			if (mMouseLMouseUpHandler != null) cc.KbMHandlerStack.PopMouseUpHandler ();
			mMouseLMouseUpHandler = null;
			if (mKeyDownHandler != null) cc.KbMHandlerStack.PopKeyDownHandler ();
			mKeyDownHandler = null;
			if (mKeyUpHandler != null) cc.KbMHandlerStack.PopKeyUpHandler ();
			mKeyUpHandler = null;
			if (mMouseDblClickHandler != null) cc.KbMHandlerStack.PopMouseDoubleClickHandler ();
			mMouseDblClickHandler = null;
		}

		/// <summary>
		/// Returning false here is intended, because the command acts only through the pushed event
		/// handlers.
		/// </summary>
		public override bool Execute (CommandContext cc) {
			return false;
		}


		#region Event handler

			public void MouseMove(object sender, MouseEventArgs e) {

			// Only plain movement with no button pressed updates the cursor. A hover hit within 4
			// pixels shows the point-out cursor.
			if ((mConnectorSetControl != null)&&(e.Button==0)) {
				if (mConnectorSetControl.Hover ((uint) e.X, (uint) e.Y, 4)) SetCursor (PathUtil.GetCursor ("..\\..\\config\\Cursors\\", "PointOutCursor.cur"), e);
				else SetCursor (PathUtil.GetCursor ("..\\..\\config\\Cursors\\", "..\\..\\config\\Cursors\\"), e);
			}
		}

		public void LMouseDown(object sender, MouseEventArgs e) {

			// A non-left press cancels a pending start point if there is one; otherwise it is
			// passed on to the context's own handler.
			if (e.Button != MouseButtons.Left) {
				if ((mConnectorSetControl != null) && mConnectorSetControl.StartSet ()) {
					mConnectorSetControl.Reset ();
					return;
				} else {
					if (mCc.Handler != null) mCc.Handler.MouseDown (sender, e);
					return;
				}
			}

			// A double click in connector-selection mode pushes a one-shot double-click handler,
			// which then launches MoveConnector.
			if (mConSelectMode && e.Clicks == 2) {
				mMouseDblClickHandler = new MouseEventHandler (MouseDblClick);
				mCc.KbMHandlerStack.PushMouseDoubleClickHandler (mMouseDblClickHandler);
			} else {
				// Picking uses a tolerance of 2, while the control's hover and placement calls use
				// 4.
				object picked = ((Scene) mCc.Scene).PickSelect ((uint) e.X, (uint) e.Y, 2);
				if (picked == null) return;

				// Picking a connector whose part is not deleted makes it the only selected object,
				// locks the selection and enters connector-selection mode.
				if ((picked.GetType () == typeof(Connector))&&((picked as Connector).NestedPart.ProcessStatus != ProcessStatus.Deleted)) {
					mCc.Selection.DisableChanges = false;
					mCc.Selection.EnableSelectionChangedEvent = false;
					mCc.Selection.Clear ();
					mCc.Selection.Add (picked);
					mCc.Selection.DisableChanges = true;
					mCc.Selection.EnableSelectionChangedEvent = true;
					mConSelectMode = true;
				} else {
					// Picking a live part while in connector-selection mode restores the recorded
					// parts and leaves that mode before the placement below.
					if (mConSelectMode && picked.GetType () == typeof(NestedPart) && (picked as NestedPart).ProcessStatus != ProcessStatus.Deleted) {
						ResetPartSelection (true);
						mConSelectMode = false;
					}
					if (picked.GetType () == typeof(NestedPart) && (picked as NestedPart).ProcessStatus != ProcessStatus.Deleted) {
						// The traverse is placed on release: the pushed mouse-up handler does the
						// work and pops itself.
						mMouseLMouseUpHandler = new MouseEventHandler (LMouseUp);
						mCc.KbMHandlerStack.PushMouseUpHandler (mMouseLMouseUpHandler);
					}
				}
			}
		} 

		public void LMouseUp(object sender, MouseEventArgs e) {

			// A non-left release is forwarded, and the mouse-up handler stays pushed until the
			// left button is released.
			if (e.Button != MouseButtons.Left) {
				if (mCc.Handler != null) mCc.Handler.MouseUp (sender, e);
				return;
			}

			// The handler is popped before any early return, so each left press leads to at most
			// one placement.
			mCc.KbMHandlerStack.PopMouseUpHandler ();
			mMouseLMouseUpHandler = null;

			uint X = (uint) e.X;
			uint Y = (uint) e.Y;
			
			object picked = ((Scene) mCc.Scene).PickSelect (X, Y, 2);
			if (picked == null) return;

			if (!picked.GetType ().Equals (typeof(NestedPart))) return;

			NestedPart nestedPart = picked as NestedPart;

			// A part marked deleted by its status or by IsDeleted is ignored, and no point is set.
			if (nestedPart.ProcessStatus == ProcessStatus.Deleted || nestedPart.IsDeleted()) return;

			if (mConnectorSetControl != null) {
				// If a start point is already set, this release creates the traverse. A failure
				// rolls the transaction back and is swallowed without a message. Otherwise this
				// release only sets the start point.
				if (mConnectorSetControl.StartSet ()) {
					mCc.Model.GetUndoManager().StartTransaction();
					try {
						mConnectorSetControl.CreateTraverse ((uint) e.X, (uint) e.Y, 4);
						mCc.Model.GetUndoManager().CommitTransaction();
					}
					catch {
						mCc.Model.GetUndoManager().RollbackTransaction();
					}
				} else {
					mConnectorSetControl.SetStart ((uint) e.X, (uint) e.Y, 4);
				}
			}
		}


		public void MouseDblClick(object sender, MouseEventArgs e) {
			// Only a double click with the left button counts. The handler pops itself once before
			// launching MoveConnector.
			if ((e.Button & MouseButtons.Left)==MouseButtons.Left) {
				if (mCc !=null && mCc.KbMHandlerStack != null)mCc.KbMHandlerStack.PopMouseDoubleClickHandler ();
				mMouseDblClickHandler = null;
				if(CommandHandler.GetInstance()!=null) CommandHandler.GetInstance().CommandExe(new MoveConnector());
			}
		}

		public void KeyDown(object sender, KeyEventArgs e) {
			// Keys that KeyStroke does not handle are forwarded to the context's own key handler.
			if (!KeyStroke (e.KeyData))
				if (mCc.Handler != null)mCc.Handler.KeyDown (sender, e);
		}

		public override bool KeyStroke(Keys keyData) {
			// Backspace clears a pending start point and is always reported as handled.
			if (keyData == Keys.Back) {
				if (mConnectorSetControl != null) mConnectorSetControl.Reset ();
				return true;
			} else if (keyData == Keys.Delete) {
				// Delete removes the selected connector only in connector-selection mode and only
				// if the delete command is executable and accepted. The key is consumed in every
				// case.
				if (mConSelectMode && 
					CommandHandler.GetInstance() != null &&
					valneVex.Commands.DeleteObject<Connector>.CanBeExecuted (mCc) &&
					CommandHandler.GetInstance().CommandExe(new valneVex.Commands.DeleteObject<Connector>())
				) {
					mConSelectMode = false;
					ResetPartSelection (true);						
				}
				return true;
			} else if (keyData == Keys.Escape || (mCommandEndOnReturn && keyData == Keys.Return )) {
				if(mConnectorSetControl != null && mConnectorSetControl.StartSet()) {
					mConnectorSetControl.Reset();
					return true;
				}
			}
			return false;
		}
		#endregion

		~SetTraverse() {
			// Called from the finalizer with false, so the managed control is not touched on that
			// path.
			Dispose(false);
		}

		/// <summary>
		/// Releases the resource used by the SetTraverse command.
		/// </summary>
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Disposes any managed resource of this SetTraverse command
		/// </summary>
		/// <param name="disposing">Indicates whether we want to release managed resource or not</param>
		protected override void Dispose( bool disposing ) {
			// The flag makes repeated calls do nothing after the first one.
			if(mHasBeenDisposed) return;
			if(disposing) {//dispose objects owned by the class
				if(mConnectorSetControl != null) {
					mConnectorSetControl.Dispose();
					mConnectorSetControl = null;
				}
			}
			mHasBeenDisposed = true;
			base.Dispose(disposing);
		}
	}
}
