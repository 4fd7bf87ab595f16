using System;
using System.Collections.Generic;
using Sylenix.Dental;
using Sylenix.Graphics;
using valneVex.AppLogic;
using valneVex.Components;
using valneVex.Commands;

namespace qualaRen.Commands
{
    /// <summary>
    /// Class implements the command <see cref="Command" /> to move
    /// a part <see cref="NestedPart" /> in the space.
    /// </summary>
    public class MovePart : valneVex.Commands.Move
    {
        /// <summary>
        /// This movement is performed on a list of nested parts.
        /// </summary>
        private List<NestedPart> mParts;
        /// <summary>
        /// This control is used the allow three-dimensional transformations
        /// to the nested part.
        /// </summary>
        protected MoveRotationControl mMoveRotControl;
        /// <summary>
        /// If a key down event appeared during the movement,
        /// the event should be handled or not.
        /// </summary>
        private bool mControlHandled;

        private bool mHasBeenDisposed;

        /// <summary>
        /// If this variable is true and the CTRL-Key is pressed,
        /// the object can be tilted <see cref="Sylenix.Graphics.MoveRotationControl.TiltInsteadMove" />.
        /// </summary>
        private bool mEnableGraphicTilting = true;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MovePart()
            : base()
        {
            commandMessage.UpdateImmediately = true;
            commandMessage.UserInteractionMessage = MultiLanguageUtil.TranslateStringID("Command_Move_Part",
                "Click, hold and move mouse to position part: Select part center to translate, nested part bounding to rotate. Press control key and click on part center to tilt part.");
            commandMessage.MessageType = CommandMessage.MessageTypeEnum.VALIDATION;
        }

        /// <summary>
        /// This methods returns the description of the command depending
        /// on the selection context.
        /// </summary>
        /// <param name="cc">Commandcontext</param>
        /// <returns>Return text strong.</returns>
        public static new string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_Part_Move", "Move part");
        }

        /// <summary>
        /// This method replaces the commands, which are not valid at the same time as this command.
        /// </summary>
        /// <param name="cc">Commandcontext</param>
        /// <returns>A list of command types, which will be highlighted.</returns>
        public override List<Type> GetValidCommandsInContext(valneVex.Commands.CommandContext cc)
        {
            List<Type> result = base.GetValidCommandsInContext(cc);
            result.Add(typeof(NestPartsInBlank));
            return result;
        }

        /// <summary>
        /// This method returns, if the command can be executed <see cref="Command.Execute" />
        /// based on the selection status of the scene. Here at least one part must be selected.
        /// </summary>
        /// <param name="cc">Commandcontext</param>
        /// <returns>True, if the command can be executed, otherwise false.</returns>
        public static new bool CanBeExecuted(CommandContext cc)
        {
            // This command can be executed if we have on nested part selected.
            return valneVex.Commands.StatusUtil.IsAtLeastOneFreeObjectSelected<NestedPart>(cc);
        }

        /// <summary>
        /// Here the nested parts <see cref="NestedPart" /> are collected, which are in the selection,
        /// the movement control <see cref="MoveRotationControl" /> is created or if more as one part
        /// has been selected an translation with multiple parts <see cref="MultiplyWithPartNestingTrafo_List" />.
        /// </summary>
        /// <param name="cc">Commandcontext</param>
        /// <returns>True if the preconditions are fullfilled, otherwise false.</returns>
        public override bool PreExecute(CommandContext cc)
        {
            if (cc == null || cc.Selection == null || cc.Scene == null)
                return false;

            if (!CanBeExecuted(cc))
                return false;

            // Get the nested parts <see cref="NestedPart" /> in the selection context.
            mParts = valneVex.Commands.StatusUtil.AtLeastOneFreeObjectSelected<NestedPart>(cc);
            mCc = cc;

            // Initiate the move rotation control.
            InitMoveRotControl();

            return true;
        }

        /// <summary>
        /// Method initiates the movement control <see cref="MoveRotationControl" />.
        /// </summary>
        private void InitMoveRotControl()
        {
            // Initiate the move rotation control.
            if (mParts != null && mParts.Count > 0)
            {
                // A single part rotates about its own part system; several parts share one base
                // system at their common origin and a list functor, so the two setups are not
                // interchangeable.
                if (mParts.Count == 1)
                    PreExecute_OnePart();
                else
                    PreExecute_MultipleParts();
            }

            mMouseMoveHandler = new System.Windows.Forms.MouseEventHandler(MouseMove);
            // Each pushed handler is popped once in DisposeMoveRotControl, which pops only where
            // the field is non-null, so the fields must be set exactly when a push happened.
            mCc.KbMHandlerStack.PushMouseMoveHandler(mMouseMoveHandler);
            mMouseLMouseDownHandler = new System.Windows.Forms.MouseEventHandler(this.LMouseDown);
            mCc.KbMHandlerStack.PushMouseDownHandler(mMouseLMouseDownHandler);
            mKeyDownHandler = new System.Windows.Forms.KeyEventHandler(this.KeyDown);
            mCc.KbMHandlerStack.PushKeyDownHandler(mKeyDownHandler);
            mKeyUpHandler = new System.Windows.Forms.KeyEventHandler(this.KeyUp);
            mCc.KbMHandlerStack.PushKeyUpHandler(mKeyUpHandler);

            // Unsubscribed in DisposeMoveRotControl; InitMoveRotControl and DisposeMoveRotControl
            // run in pairs around NestPartsInBlank, so each init must be matched by one dispose to
            // avoid double subscription.
            mCc.Selection.Changed += new ChangedHandler(Selection_Changed);
        }

        /// <summary>
        /// Method initializes the move <see cref="MovePart" /> rotation control <see cref="MoveRotationControl"/>
        /// for one part <see cref="NestedPart" />.
        /// </summary>
        private void PreExecute_OnePart()
        {
            if (mCc == null || mParts == null || mParts.Count != 1)
                return;

            NestedPart part = mParts[0];

            Presentation prst = mCc.Scene.GetPresentation(part);
            if (prst != null)
                mCc.Scene.SetModifyEnabled(prst, true);

            mMoveRotControl = new MoveRotationControl(mCc.Scene);
            // The control works in the part's own frame: part-to-nested-part is applied first,
            // then nested-part-to-world.
            mMoveRotControl.BaseSystem = part.NestedPartToWorldTransformation * part.PartToNestedPartTransformation;

            // X and Y size zero remove those axis handles; only the Z handle of length 30 remains,
            // unless main-view-only mode sets it to zero below.
            mMoveRotControl.XSize = 0.0;
            mMoveRotControl.YSize = 0.0;
            mMoveRotControl.ZSize = 30.0;

            // Set the rotation motion dependent on the toggle value in the restoration view.
            bool modifyInMainViewsOnly = false;
            // The property may be absent, so the default false is kept when GetValue returns null;
            // a present value must be a bool or the cast throws.
            if (((Properties)AppGlobals.Instance()).GetValue("partMoveInMainViewsOnly") != null)
                modifyInMainViewsOnly = (bool)((Properties)AppGlobals.Instance()).GetValue("partMoveInMainViewsOnly");

            mEnableGraphicTilting = true;
            if (((Properties)AppGlobals.Instance()).GetValue("enableGraphicTilting") != null)
                mEnableGraphicTilting = (bool)((Properties)AppGlobals.Instance()).GetValue("enableGraphicTilting");

            mMoveRotControl.ModifyInMainViewsOnly = modifyInMainViewsOnly;
            // Overrides the ZSize of 30 set above; in main-view-only mode the Z handle is hidden.
            mMoveRotControl.ZSize = (modifyInMainViewsOnly) ? 0 : 30;

            // Set the rotation area dependent on the state of the rotation lock of the nested part.
            if (part.RotationLock == false)
            {
                // An unlocked part can only turn about Z inside its connector outline; X and Y
                // rotation stay off, and tilting is reached through the Ctrl key instead.
                mMoveRotControl.ZRotationArea = part.ConnectorsOutline;
                mMoveRotControl.ShowRotationArea = false;
                mMoveRotControl.XRotationEnabled = mMoveRotControl.YRotationEnabled = false;

                if (hyperDENT.cl("parttilt") && mEnableGraphicTilting)
                {
                    // The tilt sphere is made 0.5 larger than the part's bounding sphere so it
                    // encloses the whole part.
                    mMoveRotControl.RotationShpereRadius = part.BoundingSphereRadius + 0.5;
                }
            }
            else
            {
                // A rotation-locked part can only be translated.
                mMoveRotControl.ZRotationEnabled = mMoveRotControl.XRotationEnabled = mMoveRotControl.YRotationEnabled = false;
            }

            // prst may be null, as the check above allows, so its drawables are added only when present.
            if (prst != null)
                foreach (Sylenix.Graphics.Drawable ent in prst.Drawables)
                    mMoveRotControl.AddToXYMove(ent);

            MultiplyWithPartNestingTrafo func = new MultiplyWithPartNestingTrafo(part);
            mMoveRotControl.SetFunctor(func);

            // Show the (red) boundcurves of the part, so that the user sees,
            // if the part is inside the substrat object.
            Sylenix.Geo.Polyline3d[] boundCrv = hyperDENT.CalculateBoundCurvesForPartMove(part, mCc.Model);
            // The red curves go into mTmpEnts so DisposeMoveRotControl can remove and dispose them
            // from the scene.
            if (boundCrv != null)
            {
                foreach (Sylenix.Geo.Polyline3d poly in boundCrv)
                {
                    PolylineEntity ent = new PolylineEntity(poly);
                    ent.Color = System.Drawing.Color.Red;
                    ent.Linewidth = 3;
                    mTmpEnts.Add(ent);
                    ((Sylenix.Graphics.Scene)mCc.Scene).AddEntity(ent);
                }
            }

            mMoveRotControl.AttachToScene();
        }

        /// <summary>
        /// Method inizializes the move rotation control <see cref="MoveRotationControl"/>
        /// for multiple parts <see cref="NestedPart" />.
        /// </summary>
        private void PreExecute_MultipleParts()
        {
            if (mCc == null || mParts == null || mParts.Count < 2)
                return;

            List<Presentation> prst = new List<Presentation>();
            foreach (NestedPart part in mParts)
            {
                if (part != null)
                {
                    Presentation pr = mCc.Scene.GetPresentation(part);
                    if (pr != null)
                    {
                        mCc.Scene.SetModifyEnabled(pr, true);
                        prst.Add(pr);
                    }
                }
            }

            mMoveRotControl = new MoveRotationControl(mCc.Scene);

            // Collect the transformations of all parts.
            Sylenix.Geo.Matrix3d[] trafos = new Sylenix.Geo.Matrix3d[mParts.Count];
            // Only the nested-part-to-world transformations are combined here, unlike the
            // single-part case which also applies the part-to-nested-part transformation.
            for (int i = 0; i < mParts.Count; i++)
                trafos[i] = mParts[i].NestedPartToWorldTransformation;

            // Use the geo origin of all elements as base system.
            mMoveRotControl.BaseSystem = Sylenix.Geo.GeoAlgoWrapper.GetTrafoGeoOrigin(trafos);

            // This settings locks a movement control in this direction.
            mMoveRotControl.XSize = 0.0;
            mMoveRotControl.YSize = 0.0;
            mMoveRotControl.ZSize = 30.0;

            // Check if none of the nested parts has a rotation lock.
            bool canRotate = true;
            // Rotation is allowed only if no part in the selection has a rotation lock; one locked
            // part disables rotation for all.
            foreach (NestedPart part in mParts)
                if (part != null)
                    canRotate = (canRotate && !part.RotationLock);

            if (canRotate)
            {
                Sylenix.Geo.Polyline2d[] outlines = new Sylenix.Geo.Polyline2d[mParts.Count];
                for (int i = 0; i < mParts.Count; i++)
                {
                    NestedPart part = mParts[i];
                    if (part != null)
                    {
                        Sylenix.Geo.Polyline2d outline = part.ConnectorsOutline;
                        // Each outline is brought into world space and then into the shared base
                        // system, so all outlines lie in the same plane before their common
                        // boundary is computed.
                        outline.TransformBy(part.NestedPartToWorldTransformation);
                        outline.TransformBy(mMoveRotControl.BaseSystem.Inverse());

                        outlines[i] = outline;
                    }
                }

                // Holes are ignored so the rotation area is the outer hull of all connector
                // outlines together.
                mMoveRotControl.ZRotationArea = Sylenix.Geo.GeoAlgoWrapper.GetPolylineBoundary(outlines, Sylenix.Geo.PolyBoundaryType.IGNORE_HOLES, 0.0);
                mMoveRotControl.ShowRotationArea = false;
                mMoveRotControl.XRotationEnabled = mMoveRotControl.YRotationEnabled = false;
            }
            else
            {
                mMoveRotControl.ZRotationEnabled = mMoveRotControl.XRotationEnabled = mMoveRotControl.YRotationEnabled = false;
            }

            // Add all presentations to the control, which needs to be moved.
            foreach (Presentation pr in prst)
                if (pr != null)
                    foreach (Sylenix.Graphics.Drawable drw in pr.Drawables)
                        mMoveRotControl.AddToXYMove(drw);

            // Use a multiply nesting transformation to move all presentations.
            MultiplyWithPartNestingTrafo_List nesting = new MultiplyWithPartNestingTrafo_List(mMoveRotControl.BaseSystem);
            foreach (NestedPart part in mParts)
            {
                if (part != null)
                {
                    nesting.AddPart(part);

                    // Show the (red) boundcurves of the part, so that the user sees,
                    // if the part is inside the substrat object.
                    Sylenix.Geo.Polyline3d[] boundCrv = hyperDENT.CalculateBoundCurvesForPartMove(part, mCc.Model);
                    if (boundCrv != null)
                    {
                        foreach (Sylenix.Geo.Polyline3d poly in boundCrv)
                        {
                            PolylineEntity ent = new PolylineEntity(poly);
                            ent.Color = System.Drawing.Color.Red;
                            ent.Linewidth = 3;
                            mTmpEnts.Add(ent);
                            ((Sylenix.Graphics.Scene)mCc.Scene).AddEntity(ent);
                        }
                    }
                }
            }

            mMoveRotControl.SetFunctor(nesting);

            mMoveRotControl.AttachToScene();
        }

        /// <summary>
        /// Method post-executes the command move part and clean-up memory.
        /// </summary>
        /// <param name="cc">Commandcontext</param>
        public override void PostExecute(CommandContext cc)
        {
            if (cc == null || cc.Selection == null || cc.Scene == null)
                return;

            if (CommandHandler.GetInstance() != null)
            {
                CommandHandler.GetInstance().CommandRunningEvent -= new CommandHandler.CommandRunning(MovePart_CommandRunningEvent);
                CommandHandler.GetInstance().CommandIdleEvent -= new CommandHandler.CommandIdle(MovePart_CommandIdleEvent);
            }

            bool hadMoveRotControl = mMoveRotControl != null;
            DisposeMoveRotControl();

            if (mCancelOnInterrupt && hadMoveRotControl)
                CancelCommand();
        }

        /// <summary>
        /// Method disposes the move rotation control <see cref="MoveRotationControl" />.
        /// </summary>
        private void DisposeMoveRotControl()
        {
            mCc.Selection.Changed -= new ChangedHandler(Selection_Changed);

            // Temporary entities must be removed here.
            if (mTmpEnts != null)
            {
                foreach (object tmpEnt in mTmpEnts)
                {
                    Sylenix.Graphics.Drawable ent = tmpEnt as Sylenix.Graphics.Drawable;
                    if (ent != null)
                    {
                        ((Sylenix.Graphics.Scene)mCc.Scene).RemoveEntity(ent);
                        ((Sylenix.Utils.WrappedUnmanaged)ent).Dispose();
                        ent = null;
                    }
                }

                mTmpEnts.Clear();
            }

            if (mParts != null)
            {
                foreach (NestedPart part in mParts)
                {
                    if (part != null)
                    {
                        Presentation prst = mCc.Scene.GetPresentation(part);
                        if (prst != null)
                            mCc.Scene.SetModifyEnabled(prst, false);

                        // Dependents are switched back on here as well, because a drag interrupted
                        // before mouse up leaves them off.
                        part.UpdateDependents = true;
                    }
                }
            }

            if (mMoveRotControl != null)
            {
                mMoveRotControl.DetachFromScene();
                mMoveRotControl.Dispose();
            }
            mMoveRotControl = null;

            if (mMouseMoveHandler != null)
                mCc.KbMHandlerStack.PopMouseMoveHandler();
            mMouseMoveHandler = null;

            if (mMouseLMouseDownHandler != null)
                mCc.KbMHandlerStack.PopMouseDownHandler();
            mMouseLMouseDownHandler = null;

            if (mMouseLMouseUpHandler != null)
                mCc.KbMHandlerStack.PopMouseUpHandler();
            mMouseLMouseUpHandler = null;

            if (mKeyDownHandler != null)
                mCc.KbMHandlerStack.PopKeyDownHandler();
            mKeyDownHandler = null;

            if (mKeyUpHandler != null)
                mCc.KbMHandlerStack.PopKeyUpHandler();
            mKeyUpHandler = null;
        }

        /// <summary>
        /// This method executes the command and initializes the move control.
        /// </summary>
        /// <param name="cc">Commandcontext</param>
        /// <returns>True, if the command runs, otherwise false.</returns>
        public override bool Execute(CommandContext cc)
        {
            if (!CanBeExecuted(cc))
            {
                FireCommandEnded();
                return false;
            }

            if (CommandHandler.GetInstance() != null)
            {
                CommandHandler.GetInstance().CommandRunningEvent += new valneVex.Commands.CommandHandler.CommandRunning(MovePart_CommandRunningEvent);
                CommandHandler.GetInstance().CommandIdleEvent += new valneVex.Commands.CommandHandler.CommandIdle(MovePart_CommandIdleEvent);
            }

            // Show the current used command in the command line panel.
            Command.InsertInformationStatic(commandMessage.UserInteractionMessage);

            return true;
        }

        /// <summary>
        /// This event arrives while a command in the command handler is executed.
        /// </summary>
        /// <param name="command">The running command.</param>
        private void MovePart_CommandRunningEvent(Command command)
        {
            // Nesting moves the parts, so the control and its bound curves are taken down while it
            // runs and rebuilt in the idle handler.
            if (command != null && landaRex.CommonUtil.IsFromBaseType(typeof(NestPartsInBlank), command.GetType()))
            {
                DisposeMoveRotControl();
            }
        }

        /// <summary>
        /// This event arrives, when the last command in the command handler has been finished.
        /// </summary>
        /// <param name="command">The command, which has been finished.</param>
        private void MovePart_CommandIdleEvent(Command command)
        {
            if (command != null && landaRex.CommonUtil.IsFromBaseType(typeof(NestPartsInBlank), command.GetType()))
            {
                // Rebuilding reads the parts' new positions after nesting has finished.
                InitMoveRotControl();
            }
        }

        /// <summary>
        /// This is a keydown event for the keyboard and maus input stack.
        /// </summary>
        /// <param name="sender">The object, which calls this event.</param>
        /// <param name="e">Argument with the event information.</param>
        public override void KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // mControlHandled ignores key auto-repeat so the tilt mode is only set up once while
            // Ctrl is held.
            if (e.KeyCode == System.Windows.Forms.Keys.ControlKey && mControlHandled == false)
            {
                mControlHandled = true;
                // PRECONDITIONS
                // Check if one and only on Nested Part is selected

                List<NestedPart> NPs =
                    valneVex.Commands.StatusUtil.AtLeastOneFreeObjectSelected<NestedPart>(mCc);
                // Tilting applies to a single part only; with several parts Ctrl falls through to
                // the base handler.
                if ((NPs != null) && (NPs.Count == 1) && (mMoveRotControl != null) && (mEnableGraphicTilting))
                {
                    bool showTilt = hyperDENT.cl("parttilt");
                    mMoveRotControl.TiltInsteadMove = showTilt;
                    // Re-hovering at the last mouse position updates the hot operation and cursor
                    // without waiting for a mouse move.
                    mMoveRotControl.Hover(mLastX, mLastY, 4u);

                    MoveRotationControl.HotOperationType hotOp = mMoveRotControl.HotOperation;

                    mHotOpMoveRotControl = hotOp;
                    System.Windows.Forms.Cursor currCursor = valneVex.Commands.Move.GetCursor(hotOp);

                    SetCursor(currCursor == null ? mCursor : currCursor);
                    return;
                }
            }

            base.KeyDown(sender, e);
        }

        /// <summary>
        /// This is a keyup event for the keyboard and maus input stack.
        /// </summary>
        /// <param name="sender">The object, which calls this event.</param>
        /// <param name="e">Argument with the event information.</param>
        public override void KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.ControlKey && mControlHandled == true)
            {
                mControlHandled = false;
                // mControlHandled is only set in KeyDown after mMoveRotControl was non-null, but
                // the control may have been disposed since, so this line can meet a null control.
                mMoveRotControl.TiltInsteadMove = false;
                mMoveRotControl.Hover(mLastX, mLastY, 4u);

                MoveRotationControl.HotOperationType hotOp = mMoveRotControl.HotOperation;

                mHotOpMoveRotControl = hotOp;
                System.Windows.Forms.Cursor currCursor = valneVex.Commands.Move.GetCursor(hotOp);

                SetCursor(currCursor == null ? mCursor : currCursor);
            }
        }

        /// <summary>
        /// Keystroke.
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        public override bool KeyStroke(System.Windows.Forms.Keys keyData)
        {
            return base.KeyStroke(keyData);
        }

        /// <summary>
        /// This is a move event for the keyboard and maus input stack.
        /// </summary>
        /// <param name="sender">The object, which calls this event.</param>
        /// <param name="e">Argument with the event information.</param>
        public void MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Stored so KeyDown and KeyUp can re-hover at the current cursor position.
            mLastX = (uint)e.X;
            mLastY = (uint)e.Y;

            if (mMoveRotControl != null)
            {
                if (e.Button != System.Windows.Forms.MouseButtons.Left)
                {
                    mMoveRotControl.Hover((uint)e.X, (uint)e.Y, 4u);

                    MoveRotationControl.HotOperationType hotOp = mMoveRotControl.HotOperation;

                    mHotOpMoveRotControl = hotOp;
                    System.Windows.Forms.Cursor currCursor = valneVex.Commands.Move.GetCursor(hotOp);

                    SetCursor(currCursor == null ? mCursor : currCursor, e);
                }
                else
                {
                    mMoveRotControl.Modify((uint)e.X, (uint)e.Y);
                }
            }
        }

        /// <summary>
        /// This is a left mouse down event for the keyboard and maus input stack.
        /// </summary>
        /// <param name="sender">The object, which calls this event.</param>
        /// <param name="e">Argument with the event information.</param>
        public override void LMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                if (mCc.Handler != null)
                    mCc.Handler.MouseDown(sender, e);
            }
            else
            {
                mMouseLMouseUpHandler = new System.Windows.Forms.MouseEventHandler(this.LMouseUp);
                mCc.KbMHandlerStack.PushMouseUpHandler(mMouseLMouseUpHandler);

                if (mMoveRotControl != null)
                {
                    // The whole drag is one undo step: committed on mouse up, or rolled back here
                    // if the click hit no handle.
                    mCc.Model.GetUndoManager().StartTransaction();
                    bool startHotOp = mMoveRotControl.StartModify((uint)e.X, (uint)e.Y, 4u);
                    // A click outside every handle ends the command and releases the control
                    // immediately.
                    if (startHotOp == false)
                    {
                        mCc.Model.GetUndoManager().RollbackTransaction();
                        mCc.KbMHandlerStack.PopMouseUpHandler();
                        mMouseLMouseUpHandler = null;
                        mMoveRotControl.DetachFromScene();
                        mMoveRotControl.Dispose();
                        mMoveRotControl = null;
                        FireCommandEnded();
                    }
                    else if (mParts != null)
                    {
                        foreach (NestedPart part in mParts)
                        {
                            // Dependents are not recomputed during the drag; they are switched on
                            // again on mouse up or when the control is disposed.
                            if (part != null)
                                part.UpdateDependents = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This is a left mouse up event for the keyboard and maus input stack.
        /// </summary>
        /// <param name="sender">The object, which calls this event.</param>
        /// <param name="e">Argument with the event information.</param>
        public override void LMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                if (mCc.Handler != null)
                    mCc.Handler.MouseUp(sender, e);
            }
            else
            {
                mCc.KbMHandlerStack.PopMouseUpHandler();
                mMouseLMouseUpHandler = null;

                WaitCursor wc = WaitCursor.Show();
                try
                {
                    if (mMoveRotControl != null)
                    {
                        mMoveRotControl.EndModify((uint)e.X, (uint)e.Y);
                    }

                    // Re-enable the update of the nested part dependents.
                    if (mParts != null)
                    {
                        foreach (NestedPart part in mParts)
                        {
                            if (part != null)
                                part.UpdateDependents = true;
                        }
                    }

                    // Commits the transaction opened in LMouseDown; the commit runs even when the
                    // control was disposed between down and up.
                    mCc.Model.GetUndoManager().CommitTransaction();
                    mAnythingCommitted = true;
                }
                finally
                {
                    if (wc != null)
                        ((IDisposable)wc).Dispose();
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        ///     Destructor.
        /// </summary>
        ~MovePart()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal for readability and maintainability.
            Dispose(false);
        }

        /// <summary>
        ///     Public implementation of Dispose pattern callable by consumers.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        ///     Protected implementation of Dispose pattern.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Guards against a second pass from Dispose after the finalizer or vice versa.
            if (mHasBeenDisposed)
                return;

            if (disposing)
            {
                // Free managed objects by explicitly calling Dispose on them.
                // Do not reference other objects.  They have not been
                // finalized yet and may be in an unstable state.

                if (mMoveRotControl != null)
                {
                    mMoveRotControl.Dispose();
                    mMoveRotControl = null;
                }
            }

            // Release unmanaged resources here.
            // Sets a flag so we don't do this more than once.
            mHasBeenDisposed = true;

            base.Dispose(disposing);
        }

        #endregion IDisposable Members
    }
}
