/*
 * Lets the user pick a prep line or a part in the scene, and delete prep lines, while the command
 * runs. PreExecute pushes mouse-move, mouse-down and key-down handlers and saves the selection's
 * DisableChanges flag; PostExecute pops them and restores the flags. Left presses pick prep lines
 * before parts and rebuild the selection around the hit. Key presses are tried in KeyStroke first,
 * and only unhandled keys go on to the context handler.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Graphics;
using valneVex.Commands;
using landaRex;

namespace qualaRen.Commands
{
	public class FindPrepLine : Command
	{
		protected DomainModel mModel;
		protected KeyEventHandler mKeyDownHandler = null;
		protected KeyEventHandler mKeyUpHandler = null;
		protected MouseEventHandler mMouseMoveHandler = null;
		protected MouseEventHandler mMouseMouseDownHandler = null;
		protected MouseEventHandler mMouseMouseUpHandler = null;
		
		protected PrepLineType mPrepType;
		/// <summary>
		/// When true, PreExecute skips handler setup; a successful Delete switches it back off.
		/// </summary>
		protected bool mPrepSelectMode = false;

		/// <summary>
		/// Caller's DisableChanges value, saved in PreExecute and restored in PostExecute.
		/// </summary>
		protected bool mSelectionChangesDisabled;
		protected NestedPart mPart;

		public PrepLineType PrepType
		{
			get { return mPrepType; }
			set { mPrepType = value; }
		}

		public NestedPart Part
		{
			get { return mPart; }
			set { mPart = value; }
		}

		public delegate void SelectionChangedEventHandler();
		public event SelectionChangedEventHandler SelectionChangedEvent;
		/// <summary>
		/// Used only in select mode, where PreExecute resets the part selection and mutes selection
		/// events when it is true.
		/// </summary>
		protected bool mResetSelectionAfterInterrupt = true;

		public FindPrepLine()
		{
			mPrepType = PrepLineType.HARD;
			mCanBeInterrupted = true;
			commandMessage.UpdateImmediately = true;
		}

		/// <summary>
		/// Chains to the parameterless constructor first, so the HARD default is set there and then
		/// replaced.
		/// </summary>
		public FindPrepLine(PrepLineType prepType, bool resetSelectionAfterInterrupt)
			: this()
		{
			mPrepType = prepType;
			mResetSelectionAfterInterrupt = resetSelectionAfterInterrupt;
		}

		/// <summary>
		/// Adds four command types that may run while this one is active.
		/// </summary>
		public override List<Type> GetValidCommandsInContext(CommandContext cc)
		{
			List<Type> result = base.GetValidCommandsInContext(cc);
			result.Add(typeof(MovePrepLine));
			result.Add(typeof(DeleteObject<PrepLine>));
			result.Add(typeof(PreplineModifyToInner));
			result.Add(typeof(LoadPrepLine));
			return result;
		}

		/// <summary>
		/// In select mode only the part and reset are handled. Otherwise a single selected free
		/// part replaces mPart; a null mPart passes, but a part whose Part is null fails before any
		/// handler is pushed.
		/// </summary>
		public override bool PreExecute(CommandContext cc)
		{
			if (mPrepSelectMode)
			{
				if (mPart == null) return false;
				if (mResetSelectionAfterInterrupt)
				{
					ResetPartSelection(true);
					mCc.Selection.EnableSelectionChangedEvent = false; //no interaction just after pre-execution
				}
				return true;
			} 
			//else select nested part from current selection
			NestedPart currentNestedPart = StatusUtil.ExactlyOneFreeObjectSelected<NestedPart>(cc);
			if (currentNestedPart != null)
			{
				mPart = currentNestedPart;
			}
			if (mPart != null && mPart.Part == null)
			{
				return false;
			}

			mCc = cc;
			mModel = mCc.Model;

			mMouseMoveHandler = new MouseEventHandler(MouseMove);
			mCc.KbMHandlerStack.PushMouseMoveHandler(mMouseMoveHandler);
			mMouseMouseDownHandler = new MouseEventHandler(MouseDown);
			mCc.KbMHandlerStack.PushMouseDownHandler(mMouseMouseDownHandler);
			mKeyDownHandler = new KeyEventHandler(KeyDown);
			mCc.KbMHandlerStack.PushKeyDownHandler(mKeyDownHandler);
			mSelectionChangesDisabled = cc.Selection.DisableChanges;
			mCc.Selection.EnableSelectionChangedEvent = false; //no interaction in here
			mCc.Selection.DisableChanges = false;
			return true;
		}

		public bool ResetPartSelection(bool force)
		{
			return false;
		}

		/// <summary>
		/// Unsubscribes every selection listener, then pops only the handlers that are non-null, so
		/// the mouse-up and key-up pops happen only if those handlers were set.
		/// </summary>
		public override void PostExecute(CommandContext cc)
		{
			ResetPartSelection(true);
			if (cc != null && cc.Selection != null)
			{
				cc.Selection.DisableChanges = mSelectionChangesDisabled;
				cc.Selection.EnableSelectionChangedEvent = true;
			}
			if (SelectionChangedEvent != null)
			{
				foreach (Delegate d in SelectionChangedEvent.GetInvocationList())
				{
					SelectionChangedEventHandler handler = (SelectionChangedEventHandler)d;
					SelectionChangedEvent -= handler;
				}
			}
			if (mMouseMoveHandler != null) cc.KbMHandlerStack.PopMouseMoveHandler();
			mMouseMoveHandler = null;
			if (mMouseMouseDownHandler != null) cc.KbMHandlerStack.PopMouseDownHandler();
			mMouseMouseDownHandler = null;
			if (mMouseMouseUpHandler != null) cc.KbMHandlerStack.PopMouseUpHandler();
			mMouseMouseUpHandler = null;
			if (mKeyDownHandler != null) cc.KbMHandlerStack.PopKeyDownHandler();
			mKeyDownHandler = null;
			if (mKeyUpHandler != null) cc.KbMHandlerStack.PopKeyUpHandler();
			mKeyUpHandler = null;
		}

		public override bool Execute(CommandContext cc)
		{
			return true;
		}

		/// <summary>
		/// Shows the pointing cursor only over an exact NestedPart; prep lines and misses get the
		/// default cursor.
		/// </summary>
		public virtual void MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right)
			{
				Object mObj = ((Scene)mCc.Scene).PickSelect((uint)e.X, (uint)e.Y, (uint)PickFilterEnum.PART | (uint)PickFilterEnum.PREPLINE);
				if (mObj == null)
				{
					SetCursor(PathUtil.GetCursor(PathUtil.Path2BasePath, PathUtil.Path2BasePath), e);
				}
				else if (mObj.GetType() == typeof(NestedPart))
				{
					SetCursor(PathUtil.GetCursor(PathUtil.Path2BasePath, "PointOutCursor.cur"), e);
				}
				else if (mObj.GetType() == typeof(PrepLine))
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
		/// Without a context handler, non-left presses are dropped. A prep line hit is checked
		/// before a part hit, so a prep line wins.
		/// </summary>
		public virtual void MouseDown(object sender, MouseEventArgs e)
		{
			if (mCc == null) return;
			if (e.Button != MouseButtons.Left)
			{
				if (mCc.Handler != null)
				{
					mCc.Handler.MouseDown(sender, e);
					return;
				}
			}
			else
			{
				// This command's pending mouse-up handler, if any, is popped on every left press, before picking, so
				// the stack stays balanced even when the click hits nothing.
				if (mMouseMouseUpHandler != null) mCc.KbMHandlerStack.PopMouseUpHandler();
				mMouseMouseUpHandler = null;
				Object mObj = ((Scene)mCc.Scene).PickSelect((uint)e.X, (uint)e.Y, (uint)PickFilterEnum.PART | (uint)PickFilterEnum.PREPLINE);
				if (mObj == null)
				{
					return;
				}
                if (mObj.GetType() == typeof(PrepLine))
                {
                    SelectPrepLine(mObj as PrepLine);
                    return;
                }
				if (mObj.GetType() == typeof(NestedPart))
				{
					SelectPart(mObj as NestedPart);
					return;
				}
			}
		}

		public virtual void MouseUp(object sender, MouseEventArgs e)
		{
			if (mCc != null && mCc.Handler != null)
			{
				mCc.Handler.MouseUp(sender, e);
			}
		}

		/// <summary>
		/// Unlike forwarding every key, the context handler sees only keys that KeyStroke did not
		/// consume.
		/// </summary>
		public void KeyDown(object sender, KeyEventArgs e)
		{
			if (!KeyStroke(e.KeyData))
			{
				if (mCc != null && mCc.Handler != null)
				{
					mCc.Handler.KeyDown(sender, e);
				}
			}
		}

		/// <summary>
		/// Delete is always consumed; a successful delete leaves select mode. Escape, and Return
		/// when mCommandEndOnReturn is set, reselect the part only if no free part is selected;
		/// otherwise false lets KeyDown forward the key.
		/// </summary>
		public override bool KeyStroke(Keys keyData)
		{
			if (keyData == Keys.Delete)
			{
				if (CommandHandler.GetInstance() != null)
				{
					if (DeleteObject<PrepLine>.CanBeExecuted(mCc))
					{
						if (CommandHandler.GetInstance().CommandExe(new DeleteObject<PrepLine>()))
						{
							mPrepSelectMode = false;
							ResetPartSelection(true);
						}
					}
				}
				return true;
			}
			else if (keyData == Keys.Escape || (mCommandEndOnReturn && keyData == Keys.Return))
			{
				if (!StatusUtil.IsAtLeastOneFreeObjectSelected<NestedPart>(mCc))
				{
					SelectPart(mPart);
					return true;
				}
			}
			return false;
		}

        /// <summary>
        /// A null prep line falls back to selecting mPart. Changes are unlocked for the rewrite and
        /// locked again afterwards.
        /// </summary>
        public void SelectPrepLine(PrepLine prep)
        {
            mCc.Selection.DisableChanges = false;
            mCc.Selection.EnableSelectionChangedEvent = false;
            mCc.Selection.Clear();
            if (prep != null)
            {
                mCc.Selection.Add(prep);
            }
            else
            {
                mCc.Selection.Add(mPart);
            }
            mCc.Selection.DisableChanges = true; //<-- makes sense here, otherwise partial disabling of next object will not be visible
            mCc.Selection.EnableSelectionChangedEvent = true;
        }

        /// <summary>
        /// A null argument leaves the selection untouched; otherwise the selection is cleared and
        /// filled with mPart.
        /// </summary>
        public void SelectPart(NestedPart nPart)
        {
            if (nPart == null) return;
            mCc.Selection.DisableChanges = false;
            mCc.Selection.EnableSelectionChangedEvent = false;
            mCc.Selection.Clear();
            if (mPart != null)
            {
                mCc.Selection.Add(mPart);
            }
            mCc.Selection.DisableChanges = true; //<-- makes sense here, otherwise partial disabling of next object will not be visible
            mCc.Selection.EnableSelectionChangedEvent = true;
        }

		/// <summary>
		/// Raises SelectionChangedEvent for current listeners; PostExecute removes them all.
		/// </summary>
		protected void TriggerSelectionChangedEvent()
        {
            if (SelectionChangedEvent != null) SelectionChangedEvent();
        }
	}
}
