/*
 * Lets the user define a screw channel on a part by placing three points on it. The command then
 * asks the part to find a screw channel near those points, inside an undo transaction. A left
 * press on the part pushes LMouseUp onto the handler stack. Each release pops that handler,
 * creates the draw control if needed and adds one point. The third point runs the search and
 * reinitialises the control. Clicking an existing screw channel between point sets selects it
 * instead, and keys delete the selection, remove the last point or close the draw control.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using valneVex;
using valneVex.Commands;
using Sylenix.Dental;
using valneVex.Components;
using Sylenix.Utils;
using valneVex.AppLogic;
using landaRex;


namespace qualaRen.Commands
{
    /// <summary>
    /// Relies on inherited members it does not declare here, such as mPart, mCc,
    /// mCurrentSelectedScrewChannel, mAllowExplicitDetectFunctionality, SelectScrewChannel and
    /// ResetPartSelection.
    /// </summary>
    public class FindInterfaceGeo_ScrewChannel : FindInterfaceGeo
    {
        #region MEMBERS
        // ----------------------


        private ScrewChannelDrawControl mScrewChannelDrawControl = null;  // used for screw channel target drawing

        /// <summary>
        /// Holds the result of FindScrewChannelNear after the third point and is cleared whenever a
        /// new draw control is created. Return closes the draw control only while this is non-null.
        /// </summary>
        private ScrewChannel mCurrentDrawnScrewChannel = null;            // holds screw channel after drawing
        private bool mFindScrewPlateau = false;     // if true, finds a big flat area around screw channels on parts

        /// <summary>
        /// Changing it through SetSubSelectMode re-runs SelectScrewChannel on the current selection
        /// so the new mode applies to it.
        /// </summary>
        private bool mSubSelectModePlane = true;   // for other filter in which subobjects (facets) are selected

        /// <summary>
        /// Like mFindScrewPlateau and mMinCylinderLength, this value is handed unchanged to
        /// FindScrewChannelNear in LMouseUp; its effect is decided by that method.
        /// </summary>
        private int mFindScrewChannelAngleTolerance = 1;  // decides which magnitude of variation that the the axis of the screw channel can have in order to be further processed

        private double mMinCylinderLength = 0.4; // defines minimum valid length of cylinder of found screw channel, in mm

        /// <summary>
        /// Makes Dispose(bool) a no-op after its first run, so repeated Dispose calls do not
        /// dispose the draw control or call the base cleanup twice.
        /// </summary>
        private bool mHasBeenDisposed = false;

        #endregion

        #region CONSTRUCTIONS
        // ----------------------

        public FindInterfaceGeo_ScrewChannel(NestedPart part, ScrewChannel screwChannel, bool findScrewPlateau,
                                             bool allowExplicitDetectFunctionality, bool subSelectModePlane, int planeCategory,
                                             int findScrewChannelAngleTolerance, double minCylinderLength)
            : base(part, screwChannel)
        {
            // The base constructor takes the part and the screw channel; the remaining arguments
            // only configure selection and the screw channel search.
            mFindScrewPlateau = findScrewPlateau;
            mAllowExplicitDetectFunctionality = allowExplicitDetectFunctionality;
            mSubSelectModePlane = subSelectModePlane;
            mFindScrewChannelAngleTolerance = findScrewChannelAngleTolerance;
            mMinCylinderLength = minCylinderLength;

            InitializeCommandMessages();
        }

        #endregion

        #region METHODS
        // ----------------------

        public override List<Type> GetValidCommandsInContext(CommandContext cc)
        {
            // Adds no commands of its own; the result is exactly the base list.
            List<Type> commands = base.GetValidCommandsInContext(cc);

            return commands;
        }

        private void InitializeCommandMessages()
        {
            commandMessage.UpdateImmediately = true;
            commandMessage.UserInteractionMessage = MultiLanguageUtil.TranslateStringID("Command_FindScrewChannel_MainMessage", "Set three points at the beginning edge of the drill to set screw channel.");
        }

        public ScrewChannel CurrentDrawnScrewChannel
        {
            get { return mCurrentDrawnScrewChannel;  }
        }

        public void SetSubSelectMode(bool plane)
        {
            // Reselects only when the mode really changes and a screw channel is selected, so
            // calls with the current value do nothing.
            if (mSubSelectModePlane != plane)
            {
                mSubSelectModePlane = plane;

                if (mCurrentSelectedScrewChannel != null)
                {
                    SelectScrewChannel(mCurrentSelectedScrewChannel);
                }
            }
        }

        public int FindScrewChannelAngleTolerance
        {
            get { return mFindScrewChannelAngleTolerance;  }
            set { mFindScrewChannelAngleTolerance = value; }
        }

        public double MinCylinderLength
        {
            get { return mMinCylinderLength;  }
            set { mMinCylinderLength = value; }
        }

        // Screw Channel Drawing  
        // ----------------------

        #region Screw-Channel-Drawing specific Methods
        // ----------------------

        /// <summary>
        /// Sets the screwChannel-draw mode and attachs the draw control to the scene of the context.
        /// </summary>
        private void InitializeScrewChannelDraw()
        {
            // Without a part there is nothing to draw on, and the draw control stays null.
            if (mPart == null)
            {
                return;
            }

            // A new point set starts, so the result of the previous search is dropped.
            mCurrentDrawnScrewChannel = null;

            // The control is bound to this part and to the context's scene, which is cast to
            // Sylenix.Graphics.Scene.
            mScrewChannelDrawControl = new ScrewChannelDrawControl(mPart, (Sylenix.Graphics.Scene)mCc.Scene);
            mScrewChannelDrawControl.AttachToScene();  // mark it dirty for showing
        }

        private void DisposeScrewChannelDraw()
        {
            if (mScrewChannelDrawControl != null)
            {
                // Detaches before disposing so the scene stops showing the control. Setting the
                // field to null marks draw mode as off for the mouse and key handlers, which test
                // it for null.
                mScrewChannelDrawControl.DetachFromScene();
                mScrewChannelDrawControl.Dispose();
                mScrewChannelDrawControl = null;
            }
        }
        #endregion




        public override void PostExecute(CommandContext cc)
        {
            base.PostExecute(cc);

            // Runs after the base cleanup so any unfinished point set is removed from the scene
            // when the command ends.
            DisposeScrewChannelDraw();
        }


        public override bool Execute(valneVex.Commands.CommandContext cc)
        {
            // Does nothing and returns false; all of the work happens in the mouse and key
            // handlers.
            return false;
        }


        public override void MouseMove(object sender, MouseEventArgs e)
        {

            // The cursor is not updated while the right button is involved.
            if (e.Button != MouseButtons.Right)
            {
                Sylenix.Graphics.Scene scene = (Sylenix.Graphics.Scene)mCc.Scene;

                // Picks with size 2 and chooses the cursor by the exact runtime type of the picked
                // object. Only a NestedPart gets PointOutCursor, and subclasses do not match these
                // checks.
                object pickObj = scene.PickSelect((uint)e.X, (uint)e.Y, 2u);
                if (pickObj == null)
                {
                    this.SetCursor(PathUtil.GetCursor("..\\..\\config\\Cursors\\", "..\\..\\config\\Cursors\\"), e);

                }
                else if (pickObj.GetType() == typeof(NestedPart))
                {
                    this.SetCursor(PathUtil.GetCursor("..\\..\\config\\Cursors\\", "PointOutCursor.cur"), e);
                }
                else if (pickObj.GetType() == typeof(ScrewChannel))
                {
                    this.SetCursor(PathUtil.GetCursor("..\\..\\config\\Cursors\\", "..\\..\\config\\Cursors\\"), e);
                }
                else
                {
                    this.SetCursor(PathUtil.GetCursor("..\\..\\config\\Cursors\\", "..\\..\\config\\Cursors\\"), e);
                }
            }
        }
        private void TestCommand(object sender, EventArgs e)
        {

        }

        public override void LMouseDown(object sender, MouseEventArgs e)
        {
            // Non-left presses go to the context's default handler so that other mouse actions
            // keep working.
            if (e.Button != MouseButtons.Left)
            {
                if (mCc.Handler != null)
                {
                    mCc.Handler.MouseDown(sender, e);
                }
                return;
            }


            Sylenix.Graphics.Scene scene = (Sylenix.Graphics.Scene)mCc.Scene;

            object pickObj = scene.PickSelect((uint)e.X, (uint)e.Y, 2u);
            if (pickObj == null)
            {
                return;
            }
            // A screw channel can be selected only between point sets, that is, when there is no
            // control, when it has no points or when it holds a full set of three. A click on a
            // channel in the middle of a set falls through and is ignored, because the picked
            // object is not a part.
            if (mScrewChannelDrawControl == null || (mScrewChannelDrawControl.NrOfPoints() == 0 || mScrewChannelDrawControl.NrOfPoints() == 3))
            {
                if (pickObj.GetType() == typeof(ScrewChannel))
                {
                    SelectScrewChannel((ScrewChannel)pickObj);
                    return;
                }
            }
            // Points are added on release, not here. Pushing LMouseUp makes the handler stack
            // route the matching release to this command.
            if (pickObj.GetType() == typeof(NestedPart))
            {
                //start screw channel draw
                mMouseLMouseUpHandler = new MouseEventHandler(this.LMouseUp);
                mCc.KbMHandlerStack.PushMouseUpHandler(mMouseLMouseUpHandler);
            }

        }



        public void LMouseUp(object sender, MouseEventArgs e)
        {
            // left mouse up
            if (e.Button != MouseButtons.Left)
            {
                if (mCc.Handler != null)
                {
                    mCc.Handler.MouseUp(sender, e);
                }
                return;
            }

            // Pops the handler pushed in LMouseDown, so each press on the part adds exactly one
            // point on its left release.
            mCc.KbMHandlerStack.PopMouseUpHandler();
            mMouseLMouseUpHandler = null;

            //start screw channel draw
            if (mScrewChannelDrawControl == null)
            {
                // On the first point of a set the control is created. A control that already holds
                // three points is a finished set, so it is replaced by a fresh one before the next
                // point is added.
                InitializeScrewChannelDraw();
            }
            else if (mScrewChannelDrawControl.NrOfPoints() == 3)
            {
                DisposeScrewChannelDraw();
                InitializeScrewChannelDraw();
            }

            //left mouse button up  
            mScrewChannelDrawControl.AddPoint((uint)e.X, (uint)e.Y, 8u);


            // The third point runs the search. For example, clicks one, two and three become world
            // points 0, 1 and 2 for FindScrewChannelNear, together with the plateau flag, the
            // angle tolerance and the minimum cylinder length.
            if (mScrewChannelDrawControl.NrOfPoints() == 3)
            {



                // The search is wrapped in an undo transaction. It is committed after a search,
                // and rolled back if there is no part or if anything inside the try throws.
                mCc.Model.GetUndoManager().StartTransaction();
                try
                {
                    using (WaitCursor wc = WaitCursor.Show())
                    {
                        if (mPart != null)
                        {
                            mCurrentDrawnScrewChannel = mPart.FindScrewChannelNear(mScrewChannelDrawControl.PointWorld(0),
                                                                           mScrewChannelDrawControl.PointWorld(1),
                                                                           mScrewChannelDrawControl.PointWorld(2),
                                                                           mFindScrewPlateau, mFindScrewChannelAngleTolerance, mMinCylinderLength);
                            mCc.Model.GetUndoManager().CommitTransaction();
                        }
                      
                        else
                        {
                            mCc.Model.GetUndoManager().RollbackTransaction();
                        }

                    }
                }
                catch { mCc.Model.GetUndoManager().RollbackTransaction();}
                // Runs whether the search succeeded or not, readying the control for the next set
                // of three points.
                mScrewChannelDrawControl.ReInit();
            }


        }

        public override void KeyDown(object sender, KeyEventArgs e)
        {
            // Handle KeyDown event
            if (mCc.Handler != null)
            {
                // Every key press is forwarded to the default handler; the keys this command
                // handles are processed in KeyStroke.
                mCc.Handler.KeyDown(sender, e);
            }
        }


        public override bool KeyStroke(Keys keyData)
        {

                    // Delete removes the selected screw channel and resets the part selection only
                    // if the deletion reports success. The key counts as handled even when nothing
                    // is selected.
                    if (keyData == Keys.Delete)
                    {
                        if (mCurrentSelectedScrewChannel != null)
                        {
                            if (DeleteSelectedScrewChannel())
                            {
                                ResetPartSelection(true);
                            }
                        }
                        return true;
                    }
                    if (keyData == Keys.Back)
                    {
                        // Backspace removes the last placed point. When that empties the set, the
                        // control itself is dropped, so the next click creates a new one.
                        if (mScrewChannelDrawControl != null && mScrewChannelDrawControl.NrOfPoints() > 0)
                        {
                            mScrewChannelDrawControl.RemoveLastPoint();

                            if (mScrewChannelDrawControl.NrOfPoints() == 0)
                            {
                                DisposeScrewChannelDraw();
                            }
                        }
                        return true;
                    }
                    if (keyData == Keys.Return)
                    {
                        // Return closes the draw control only when no points are pending and a
                        // screw channel was found earlier; otherwise it is handled with no effect.
                        if (mScrewChannelDrawControl != null && mScrewChannelDrawControl.NrOfPoints() == 0)
                        {

                            if (mCurrentDrawnScrewChannel != null)  // exit screw channel drawing mode
                            {
                                DisposeScrewChannelDraw();

                            }

                          
                        }
                        return true;

                    }

            // Any other key returns false and is left unhandled here.
            return false;
        }
        #region IDisposable Members
        /// <summary>
        /// The finalizer passes false so that the managed draw control is not touched on this path.
        /// </summary>
        ~FindInterfaceGeo_ScrewChannel()
        {
            // Do not re-create Dispose clean-up code here.
            // Just change the value of the flag to 'false' in Dispose(bool) method
            // and invoke that method, as well as GC.SuppressFinalize() method
            Dispose(false);
        }

        public void Dispose()
        {
            // Dispose of resources held by this instance.
            // Change the flag to 'true' in this implementation of Dispose()
            // and invoke the method below:
            Dispose(true);

            // Make an explicit GC call to tell garbage collector about unmanaged resources
            // that are being disposed.
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Dispose implementation
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (mHasBeenDisposed)
            {
                return;
            }

            // The draw control is released only on explicit disposal.
            if (disposing)
            {
                if (mScrewChannelDrawControl != null)
                {
                    mScrewChannelDrawControl.Dispose();
                    mScrewChannelDrawControl = null;
                }
            }
            // The flag is set before the base call, and the base cleanup runs on both the explicit
            // and the finalizer paths.
            mHasBeenDisposed = true;
            //call base
            base.Dispose(disposing);
        }
        #endregion
    }
}
