/*
 * Holds two prep line commands built on FindPrepLine. FindPrepLine_Automatic selects a prep line
 * when one is clicked, and clears that selection when the part or empty space is clicked
 * afterwards. A press on a part that is not Prohibited arms MouseUp, which casts a view ray at the
 * release point and gets a vertex point from the part. If that part is the command's own part,
 * MouseUp asks it to find a prep line near the point with the stored angle, as one undo step.
 * FindPrepLine_InsertDir edits one selected prep line through a PartDrawControl that is created in
 * PreExecute and applies its rotation in PostExecute; clicking another prep line switches to it,
 * and clicking anything else ends the command.
 */
using Sylenix.Dental;
using Sylenix.Geo;
using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.Components;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace qualaRen.Commands
{
    public class FindPrepLine_Automatic : FindPrepLine
    {
        /// <summary>
        /// The angle is passed to FindPrepLineNear as a double; the parameterless constructor sets
        /// it to 0.
        /// </summary>
        private uint mAngle;

        #region METHODS
        // ----------------------
        public FindPrepLine_Automatic()
        {
            mAngle = 0;
            InitCommandMessages();
        }

        public FindPrepLine_Automatic(bool commandEndOnReturn, uint angle, PrepLineType prepType, bool resetSelectionAfterInterrupt)
            : base(prepType, resetSelectionAfterInterrupt)
        {
            // Stored in the inherited field, while prepType and resetSelectionAfterInterrupt go to
            // the base constructor.
            mCommandEndOnReturn = commandEndOnReturn;
            mAngle = angle;
            InitCommandMessages();
        }


        private void InitCommandMessages()
        {
            commandMessage.UserInteractionMessage = MultiLanguageUtil.TranslateStringID("Command_FindPrepLines_MainMessage", "Click in cavities to set preparation curves automatically on object.");
        }


        public static string GetLabel(CommandContext cc)
        {
            
            // Static, so the menu label is available without an instance; the context argument is
            // not used.
            return MultiLanguageUtil.TranslateStringID("Menu_MacroInterpreter_FindPrepLines", "Set preparation line automatically");
        }


        public override List<Type> GetValidCommandsInContext(CommandContext cc)
        {
            // Adds nothing to the base list.
            return base.GetValidCommandsInContext(cc);
        }

        public override bool PreExecute(CommandContext cc)
        {
            return base.PreExecute(cc);
        }

        public override void PostExecute(CommandContext cc)
        {
            base.PostExecute(cc);
        }


        public override void MouseMove(object sender, MouseEventArgs e)
        {
            base.MouseMove(sender, e);
        }

        public override void MouseDown(object sender, MouseEventArgs e)
        {
            // Non-left presses go to the default handler.
            if (e.Button != MouseButtons.Left)
            {
                if (mCc.Handler != null)
                {
                    mCc.Handler.MouseDown(sender, e);
                }
                return;
            }

           

            // Both press and release pick with size 4.
            object pickObj = ((Sylenix.Graphics.Scene)mCc.Scene).PickSelect((uint)e.X, (uint)e.Y, 4u);
            
            
            // A prep line under the cursor takes priority: it is selected and select mode is set.
            // The support message is inserted only when the global CommandHandler reports this
            // command as active.
            if (pickObj != null && pickObj.GetType() == typeof(PrepLine))
            {
                SelectPrepLine((PrepLine)pickObj);
                mPrepSelectMode = true;
                if(CommandHandler.GetInstance() != null && CommandHandler.GetInstance().IsActiveCommand(this))
                    InsertInformation(commandMessage.SupportMessage);
                return; // prep line has more priority
            }
            if (mPrepSelectMode)
            {//handles the case that a prep line is selected and a 'subobject' of the part is selected (face or edge), the prep-line should then be unselected.
                // Only a click on the command's own part or on empty space clears the selection.
                // Clicks on other objects fall through to the part check below.
                if (pickObj == mPart || pickObj == null)
                {
                    ResetPartSelection(true);
                    RemoveLastInformation();
                    mPrepSelectMode = false;
                    return;
                }
            }


            // Only parts whose ProcessStatus is not Prohibited arm the release handler; the search
            // itself runs in MouseUp.
            if (pickObj != null && pickObj.GetType() == typeof(NestedPart) && ((NestedPart)pickObj).ProcessStatus != ProcessStatus.Prohibited)
            {
                mMouseMouseUpHandler = new MouseEventHandler(this.MouseUp);
                mCc.KbMHandlerStack.PushMouseUpHandler(mMouseMouseUpHandler);
            }

        }


        public override void MouseUp(object sender, MouseEventArgs e)
        {
            //if not left mouse button then make default picking
            if (e.Button != MouseButtons.Left)
            {

                // Non-left releases go to the default handler, and if there is no handler the
                // release is ignored.
                if (mCc.Handler != null)
                {
                    mCc.Handler.MouseUp(sender, e);
                    return;
                }
            }
            else
            {
                // Pops the handler pushed in MouseDown before picking again at the release
                // position.
                mCc.KbMHandlerStack.PopMouseUpHandler();
                mMouseMouseUpHandler = null;

                uint x = (uint)e.X;
                uint y = (uint)e.Y;

                // The release point is picked again, so a press on a part that is released off it
                // finds no part and runs no search.
                Object prepObject = ((Sylenix.Graphics.Scene)mCc.Scene).PickSelect(x, y, 4u);

                // Find a facet to the corresponding pick location
                NestedPart np = prepObject as NestedPart;


                if (np != null)
                {
                    // These are declared outside the try so the finally block can dispose
                    // whichever of them were assigned, even if a call throws.
                    Vector3d hit = null;
                    Point3d pickPoint = null;
                    Point3d point = null;

                    try
                    {
                        using (WaitCursor wc = WaitCursor.Show())
                        {
                            //get pick point and hit vector

                            ((Sylenix.Graphics.Scene)mCc.Scene).GetViewRayAt(x, y, out pickPoint, out hit);
                            point = np.FindMinimumVertexPoint(pickPoint, hit);

                            if (point != null && np == mPart)
                            {
                                mModel.GetUndoManager().StartTransaction();
                                // mAngle is converted to double for the search; the search only
                                // runs when the picked np is the command's part mPart.
                                mPart.FindPrepLineNear(point, (double)mAngle, mPrepType);
                                mModel.GetUndoManager().CommitTransaction();
                            }
                        }
                    }
                    finally
                    {
                        // Each geometry object is disposed explicitly, and only if it was
                        // assigned.
                        if (hit != null) hit.Dispose();
                        if (pickPoint != null) pickPoint.Dispose();
                        if (point != null) point.Dispose();
                    }

                }
            }
        }

        #endregion
    }


    public class FindPrepLine_InsertDir : FindPrepLine
    {
        #region MEMBERS
        // ----------------------
        private PartDrawControl mPartDrawControl = null;

        public PartDrawControl PartDrawCtrl { get { return mPartDrawControl; } }

        private PrepLine mPrep = null;

        /// <summary>
        /// Setting this while the draw control exists also adds the line to the control's drawing.
        /// Note that PreExecute overwrites the field with the selected prep line.
        /// </summary>
        public PrepLine Prep
        {
            get { return mPrep; }
            set { mPrep = value;
                if (mPartDrawControl != null && mPrep != null)
                {
                    mPartDrawControl.AddDrawModePrepLines(mPrep);
                }
            }
        }// set by prep line dialog --> to select this prep line as finding is possible
        #endregion

        #region METHODS
        // ----------------------
        public FindPrepLine_InsertDir()
        {
            InitCommandMessages();
        }

        public FindPrepLine_InsertDir(bool commandEndOnReturn, PrepLineType prepType, bool resetSelectionAfterInterrupt)
            : base(prepType, resetSelectionAfterInterrupt)
        {
            mCommandEndOnReturn = commandEndOnReturn;
            InitCommandMessages();
        }


        private void InitCommandMessages()
        {
            mShowObjectToolTipInformation = true;
            commandMessage.UserInteractionMessage = MultiLanguageUtil.TranslateStringID("Command_FindPrepLine_InsertDir_MainMessage", "Edit parameters and insertion direction for selected preparation line.");
        }

        
        public static string GetLabel(CommandContext cc)
        {
            
            return MultiLanguageUtil.TranslateStringID("Command_FindPrepLine_InsertDir_Label", "Edit insertion direction of preparation line");
        }

        public static bool CanBeExecuted(CommandContext cc)
        {
            // Requires exactly one free prep line in the selection, which PreExecute then reads.
            return StatusUtil.IsExactlyOneFreeObjectSelected<PrepLine>(cc);
        }

        public override List<Type> GetValidCommandsInContext(CommandContext cc)
        {
            List<Type> commands = base.GetValidCommandsInContext(cc);
            // Adds the command that sets the view to the insertion direction on top of the base
            // list.
            commands.Add(typeof(SetViewToMarginLineInsertDirection));
            return commands;
        }

        public override bool PreExecute(CommandContext cc)
        {
            // With a null context no draw control is created, but the base PreExecute still runs.
            if (cc != null)
            {
                this.mPrep = StatusUtil.ExactlyOneFreeObjectSelected<PrepLine>(cc);

                // The draw control is set up before base.PreExecute; it shows facet visibility and
                // the selected prep line in the scene.
                mPartDrawControl = new PartDrawControl(mPart, (Sylenix.Graphics.Scene)cc.Scene);
                mPartDrawControl.AttachToSceneUnchanged();
                mPartDrawControl.SetDrawModeFacetVisibility();
                mPartDrawControl.AddDrawModePrepLines(mPrep);
         
            }
            return base.PreExecute(cc);
        }

        public override void PostExecute(CommandContext cc)
        {
            // Under a wait cursor, the control's current rotation is applied before the control is
            // detached and disposed, and the base cleanup runs last.
            using (WaitCursor waitCursor = WaitCursor.Show())
            {
                if (cc != null && mPartDrawControl != null)
                {
                    mPartDrawControl.ApplyCurrentRotation();

                    mPartDrawControl.DetachFromSceneUnchanged();
                    mPartDrawControl.Dispose();
                    mPartDrawControl = null;
                }

                base.PostExecute(cc);
            }
        }


        public override void MouseMove(object sender, MouseEventArgs e)
        {
            base.MouseMove(sender, e);
        }

        public override void MouseDown(object sender, MouseEventArgs e)
        {
            // Without a context there is no scene to pick in, so the press is ignored.
            if (mCc == null)
                return;

            // Non-left presses go to the default handler, and if there is none nothing happens.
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
                object pickObj = ((Sylenix.Graphics.Scene)mCc.Scene).PickSelect((uint)e.X, (uint)e.Y, 4u);
                // A click on empty space ends the command.
                if (pickObj == null)
                {
                    FireCommandEnded();
                    return;
                }

                if (pickObj.GetType() == typeof(PrepLine))
                {
                    // Clicking the current prep line again changes nothing. A different prep line
                    // replaces it, is selected and is added to the draw control.
                    if (mPrep != (PrepLine)pickObj)
                    {
                        mPrep = (PrepLine)pickObj;
                        SelectPrepLine(mPrep);

                        if (mPartDrawControl != null)  // add draw elements as soon as prep is set
                        {
                            mPartDrawControl.AddDrawModePrepLines(mPrep);
                        }
                    }
                    return; // prep line has more priority
                }

                FireCommandEnded();  // leaves the select prep-line mode
            }

        }


        public override void MouseUp(object sender, MouseEventArgs e)
        {
            base.MouseUp(sender, e);
        }
        #endregion
    }
}
