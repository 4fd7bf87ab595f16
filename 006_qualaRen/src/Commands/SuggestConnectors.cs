/*
 * Runs an interactive command that deletes every connector of a clicked nested part and replaces
 * them with a suggested set. The set is computed from the stored diameter, angle, distance, group
 * size, pontic and cut settings. PreExecute records the nested parts selected at start, pushes
 * mouse move, mouse down and key down handlers, and unlocks the selection. PostExecute puts those
 * parts back, restores the earlier lock state and pops the handlers still recorded. A left press
 * on an unproduced part defers the work to a mouse-up handler, which runs delete and suggest in
 * one undo transaction. A click on a connector selects it alone; then a double click launches
 * MoveConnector and Delete launches DeleteObject<Connector>.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using valneVex.Commands;
using valneVex;
using Sylenix.Dental;
using Sylenix.Graphics;
using landaRex;
using valneVex.Components;
using Sylenix.Utils;
using valneVex.AppLogic;

namespace qualaRen.Commands
{
    public class SuggestConnectors : Command
    {
        /// <summary>
        /// A handler field stays non-null only while its delegate is on the handler stack.
        /// PostExecute pops just the non-null ones, so LMouseUp and MouseDblClick null their fields
        /// when they pop early.
        /// </summary>
        private KeyEventHandler mKeyDownHandler = null;
        private KeyEventHandler mKeyUpHandler = null;
        private MouseEventHandler mMouseMoveHandler = null;
        private MouseEventHandler mMouseLMouseDownHandler = null;
        private MouseEventHandler mMouseLMouseUpHandler = null;
        private MouseEventHandler mMouseDblClickHandler = null;
        /// <summary>
        /// Nested parts found in the selection when PreExecute ran; ResetPartSelection re-selects
        /// exactly these.
        /// </summary>
        private List<NestedPart> mParts = new List<NestedPart>();
        /// <summary>
        /// True once a click has selected a single connector. It gates the double-click path, the
        /// Delete action and the early return in PreExecute.
        /// </summary>
        private bool mConSelectMode = false;
        /// <summary>
        /// Lock state of the selection before the command unlocked it; PostExecute writes it back
        /// as its last selection step.
        /// </summary>
        private bool mSelectionChangesDisabled = false;
        //SuggestConnectors Attributes
        private double mDiameter;
        /// <summary>
        /// These properties are write-only. Their fields are read only when LMouseUp passes them to
        /// SuggestConnectors.
        /// </summary>
        public double Angle { set { mAngle = value; } }
        public double Diameter { set { mDiameter = value; } }
        private double mDistToPrep;
        public double DistToPrep { set { mDistToPrep = value; } }
        private double mAngle;
        private uint mGroupSize;
        public uint GroupSize { set { mGroupSize = value; } }
        private int mCutDepthPercentage;
        public int CutDepthPercentage { set { mCutDepthPercentage = value; } }
        private double mCutSafetyDistToPart;
        public double CutSafetyDistToPart { set { mCutSafetyDistToPart = value; } }
        private bool mHonourPontics; // true: if connector is created on pontics process stops; false : process ignoring pontics
        public bool HonourPontics { set { mHonourPontics = value; } }

      

        /// <summary>
        /// The command may be interrupted without being canceled and lets the selection change; the
        /// prompt text is set at construction.
        /// </summary>
        public SuggestConnectors (bool commandEndOnReturn, double diameter, double angle, double distToPrep, uint groupSize, bool honourPontics, int cutDepthPercentage, double cutSafetyDistToPart)
        {
            this.mCommandEndOnReturn = commandEndOnReturn;
            this.Diameter = diameter;
            this.Angle = angle;
            this.DistToPrep = distToPrep;
            this.GroupSize = groupSize;
            this.CutDepthPercentage = cutDepthPercentage;
            this.CutSafetyDistToPart = cutSafetyDistToPart;
            this.HonourPontics = honourPontics;
            this.mCanBeInterrupted = true;
            this.mCancelOnInterrupt = false;
            this.mCanSelectionBeChanged = true;
            this.SetInformationMessages();
        }
        /// <summary>
        /// Parameterless form with fixed values: diameter 1.5, angle 2.0, distance to preparation
        /// 1.0, group size 3, no cut depth or safety distance, and pontics honoured.
        /// </summary>
        public SuggestConnectors()
        {
            this.Diameter = 1.5;        //just default
            this.Angle = 2.0;
            this.DistToPrep = 1.0;
            this.GroupSize = 3;
            this.CutDepthPercentage = 0;
            this.CutSafetyDistToPart = 0.0;
            this.HonourPontics = true;
            this.mCanBeInterrupted = true;
            this.mCancelOnInterrupt = false;
            this.mCanSelectionBeChanged = true;
            this.SetInformationMessages();
        }

        private void SetInformationMessages()
        {
            this.commandMessage.UpdateImmediately = true;
            this.commandMessage.UserInteractionMessage = MultiLanguageUtil.TranslateStringID("Command_SuggestConnectors_MainMessage", "Click on parts to suggest connectors. Double click on connector to activate moving mode.");
        }

        
        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Setup_consuggest_singledir", "Suggest connectors / Direction for single connector");
        }

        public override List<Type> GetValidCommandsInContext(CommandContext cc)
        {
            // Extends the base list with MoveConnector and DeleteObject<Connector>, the commands
            // started from MouseDblClick and KeyStroke while this command runs.
            List<Type> commands = base.GetValidCommandsInContext(cc);
            commands.Add(typeof(MoveConnector));
            commands.Add(typeof(DeleteObject<Connector>));
            return commands;
        }

        public static bool CanBeExecuted(CommandContext cc)
        {
            // Only a null context blocks this command; any non-null context allows it.
            if (cc == null) return false;

            return true;
        }

        public override bool PreExecute(CommandContext cc)
        {
            // On a repeated call in connector mode, the start-up part selection is restored and
            // the change event kept off. The method returns before pushing handlers again.
            if (mConSelectMode)
                {
                    ResetPartSelection(true);
                    mCc.Selection.EnableSelectionChangedEvent = false;
                    return true;
                }

            if (cc.Scene == null)
            {
                return false;
            }

            // Only objects whose runtime type is exactly NestedPart are recorded.
            if (cc.Selection.Size >= 1)
            {
                object[] selectedObjects = cc.Selection.GetObjects();

                foreach (object o in selectedObjects)
                {
                    if (o.GetType() == typeof(NestedPart))
                    {
                        mParts.Add(o as NestedPart);
                    }
                }
            }

            // Handlers read everything through mCc, so it is set before the first handler is
            // pushed.
            this.mCc = cc;
          
            this.mMouseMoveHandler = new MouseEventHandler(this.MouseMove);
            cc.KbMHandlerStack.PushMouseMoveHandler(this.mMouseMoveHandler);
            this.mMouseLMouseDownHandler = new MouseEventHandler(this.LMouseDown);
            cc.KbMHandlerStack.PushMouseDownHandler(this.mMouseLMouseDownHandler);
          
            this.mKeyDownHandler = new KeyEventHandler(this.KeyDown);
            cc.KbMHandlerStack.PushKeyDownHandler(this.mKeyDownHandler);
            // The lock state is saved before unlocking so PostExecute can restore it; the change
            // event is muted while the command edits the selection.
            this.mSelectionChangesDisabled = cc.Selection.DisableChanges;
            mCc.Selection.EnableSelectionChangedEvent = false;
            mCc.Selection.DisableChanges = false;

           
            return true;
        }

        private bool ResetPartSelection(bool force)
        {
           
            // When force is false and no free Connector is selected, nothing changes and false is
            // returned; all calls here pass true.
            if (!StatusUtil.IsAtLeastOneFreeObjectSelected<Connector>(mCc) && force == false)
            {
                return false;
            }

            //reset previously selected parts
            mCc.Selection.DisableChanges = false;
            // Clear and Add run with the selection unlocked and its event muted, which avoids a
            // notification per step. The lock and the event are then turned back on.
            mCc.Selection.EnableSelectionChangedEvent = false;
            mCc.Selection.Clear();
            if (mParts != null && mParts.Count > 0)
            {
                foreach (NestedPart n in mParts)
                {
                    mCc.Selection.Add(n);
                }
            }
            mCc.Selection.DisableChanges = true;
            mCc.Selection.EnableSelectionChangedEvent = true;
            
            return true;

        }

        public override void PostExecute(CommandContext cc)
        {
            
             // The reset locks the selection, so the lock state saved in PreExecute has to be
             // applied after it.
             ResetPartSelection(true);
            
            //reset enable chnages flag, in case event sent it disables it
            this.mCc.Selection.DisableChanges = mSelectionChangesDisabled;
            
            this.mCc.Selection.EnableSelectionChangedEvent = true;
            
            // Each pop is skipped when its field is null, which covers handlers that were never
            // pushed or were already popped by their own callbacks.
            if (this.mMouseMoveHandler != null)
            {
                cc.KbMHandlerStack.PopMouseMoveHandler();
            }
            this.mMouseMoveHandler = null;
            if (this.mMouseLMouseDownHandler != null)
            {
                cc.KbMHandlerStack.PopMouseDownHandler();
            }
            this.mMouseLMouseDownHandler = null;

            if (this.mMouseLMouseUpHandler != null)
            {
                cc.KbMHandlerStack.PopMouseUpHandler();
            }
            this.mMouseLMouseUpHandler = null;

            if (this.mKeyDownHandler != null)
            {
                cc.KbMHandlerStack.PopKeyDownHandler();
            }
            this.mKeyDownHandler = null;

            if (this.mKeyUpHandler != null)
            {
                cc.KbMHandlerStack.PopKeyUpHandler();
            }
            this.mKeyUpHandler = null;

            if (this.mMouseDblClickHandler != null)
            {
                cc.KbMHandlerStack.PopMouseDoubleClickHandler();
            }
            this.mMouseDblClickHandler = null;
        }

        /// <summary>
        /// The command works only through its pushed event handlers; Execute does nothing and
        /// returns false.
        /// </summary>
        public override bool Execute(CommandContext cc)
        {
            return false;
        }

        public void MouseMove(object sender, MouseEventArgs e)
        {
          
                // The right button changes no cursor. For other moves the picked object's type
                // decides the cursor, with nested parts getting their own cursor file.
                if (e.Button != MouseButtons.Right)
                {
                    object o = ((Scene)mCc.Scene).PickSelect((uint)e.X, (uint)e.Y, 4);

                    if (o == null)
                    {
                        SetCursor(PathUtil.GetCursor(@"..\..\config\Cursors\", @"..\..\config\Cursors\"), e);
                    }
                    else if (o.GetType() == typeof(NestedPart))
                    {
                        SetCursor(PathUtil.GetCursor(@"..\..\config\Cursors\", "PointOutCursor.cur"), e);
                    }
                    else if (o.GetType() == typeof(Connector))
                    {
                        SetCursor(PathUtil.GetCursor(@"..\..\config\Cursors\", @"..\..\config\Cursors\"), e);
                    }
                    else
                    {
                        SetCursor(PathUtil.GetCursor(@"..\..\config\Cursors\", @"..\..\config\Cursors\"), e);
                    }
                }
          
        }

        public void LMouseDown(object sender, MouseEventArgs e)
        {
          
                // Any button other than the left is forwarded to the context's default handler.
                if (e.Button != MouseButtons.Left)
                {
                    if (this.mCc.Handler != null)
                        this.mCc.Handler.MouseDown(sender, e);

                    return;
                }
                else
                {
                    #region test for double click
                    //if already connector selected handle double click
                    if (this.mConSelectMode && e.Clicks == 2)
                    {
                        // A second press while a connector is selected only pushes the
                        // double-click handler; the double-click event then pops it and starts
                        // MoveConnector.
                        mMouseDblClickHandler = new MouseEventHandler(MouseDblClick);
                        mCc.KbMHandlerStack.PushMouseDoubleClickHandler(mMouseDblClickHandler);
                        return;
                    }

                    #endregion

                    // A press that picks no object is ignored.
                    object someObject = ((Scene)mCc.Scene).PickSelect((uint)e.X, (uint)e.Y, 2);
                    if (someObject == null) return;

                    // A connector on an unproduced part is made the sole, locked selection and
                    // connector mode begins. A connector on a produced part matches no branch and
                    // is ignored.
                    if (someObject.GetType() == typeof(Connector) && (someObject as Connector).NestedPart.ProcessStatus!=ProcessStatus.PRODUCED)
                    {
                       
                        //select newly selected connector; reset all other selections
                        mCc.Selection.DisableChanges = false;
                        mCc.Selection.EnableSelectionChangedEvent = false;
                        mCc.Selection.Clear();
                        mCc.Selection.Add(someObject);
                        mCc.Selection.DisableChanges = true;
                        mCc.Selection.EnableSelectionChangedEvent = true;
                        mConSelectMode = true;
                        return;
                    }

                    //reset selected connector and its part selection, if not produced        
                    if (this.mConSelectMode && someObject.GetType() == typeof(NestedPart) && (someObject as NestedPart).ProcessStatus != ProcessStatus.PRODUCED)
                    {
                        // An unproduced part clicked in connector mode ends that mode after the
                        // start-up parts are re-selected.
                        ResetPartSelection(true);
                        mConSelectMode = false;
                    }

                    // Work on the part waits for the release: the handler pushed here runs
                    // LMouseUp once.
                    if (someObject.GetType() == typeof(NestedPart) && (someObject as NestedPart).ProcessStatus != ProcessStatus.PRODUCED)
                    {
                        this.mMouseLMouseUpHandler = new MouseEventHandler(LMouseUp);
                        mCc.KbMHandlerStack.PushMouseUpHandler(mMouseLMouseUpHandler);
                    }
                }
            
           
        }

        public void LMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                if (this.mCc.Handler != null)
                    this.mCc.Handler.MouseUp(sender, e);

                return;
            }
            else
            {
                // Popping the mouse-up handler first limits each press over a part to one
                // suggestion run.
                mCc.KbMHandlerStack.PopMouseUpHandler();
                this.mMouseLMouseUpHandler = null;

                uint x = (uint)e.X;
                uint y = (uint)e.Y;
                // Picking again at the release point means the work runs only if the pointer is
                // still over an unproduced nested part that has a Part.
                object o = ((Scene)mCc.Scene).PickSelect(x, y, 2);
                NestedPart nestedPart = o as NestedPart;

                if (nestedPart != null && nestedPart.ProcessStatus != ProcessStatus.PRODUCED && nestedPart.Part != null)
                {

                    // The existing connectors are always removed before suggesting, with no check
                    // on the number of screw channels. Deletion and suggestion share one undo
                    // transaction.
                    mCc.Model.GetUndoManager().StartTransaction();
                    try
                    {
                        NestedPart np = nestedPart;
                        #region UseWaitCursor
                        UInt32 i;
                        using (WaitCursor lo_WaitCursor = WaitCursor.Show())
                        {
                                    // delete first the connectors, which are existing
                                UInt32 connectorsCount = np.CountConnectors();
                                // With two connectors, indices 1 and then 0 are deleted. Looping
                                // the unsigned i from the count down to 1 and using i - 1 avoids
                                // wrapping below zero.
                                if (connectorsCount > 0)
                                {
                                    for(i = connectorsCount; i > 0; i--)         //connectors must be deleted from last to first number i, otherwise removed connectors will be restored
                                    {
                                        np.DeleteConnectorAt((int)(i - 1));
                                    }
                                }
                                //suggest connectors regardles selection from user
                                np.SuggestConnectors(mCc.Model, mDiameter, mAngle, mDistToPrep, mGroupSize, mHonourPontics, mCutDepthPercentage, mCutSafetyDistToPart); 

                                // The commit is reached only if deletion and suggestion both
                                // finish. An exception disposes the wait cursor, skips the commit
                                // and reaches the rollback in the catch.
                                mCc.Model.GetUndoManager().CommitTransaction();
                        } // lo_WaitCursor disposed!
                        #endregion
                    }
                    catch (System.Exception lo_Exception)
                    {
                        mCc.Model.GetUndoManager().RollbackTransaction();
                        LocString msgTitle = new LocString("Msg_Title_Error", "Error");
                        // The message box shows only the exception's message under the translated
                        // error title.
                        Globals.ShowMessageBox(lo_Exception.Message, msgTitle.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        public void MouseDblClick(object sender, MouseEventArgs e)
        {
            // The check passes for any button state that includes the left button.
            if (e.Button.HasFlag(MouseButtons.Left))
            {
                // Pops the double-click handler pushed in LMouseDown and nulls its field, so
                // PostExecute does not pop it again.
                if (mCc != null && mCc.KbMHandlerStack != null)
                {
                    mCc.KbMHandlerStack.PopMouseDoubleClickHandler();
                    mMouseDblClickHandler = null;
                }
                //move connectors command is called here to simplify switching between single/all connector move, so its only one double click instead of two single clicks
                if(CommandHandler.GetInstance() != null)
                {
                    CommandHandler.GetInstance().CommandExe(new MoveConnector());
                }
            }
        }

        public void KeyDown(object sender, KeyEventArgs e)
        {
            // Keys that KeyStroke leaves unhandled are passed on to the context's default handler.
            if (!KeyStroke(e.KeyData))
            {
                if (this.mCc.Handler != null)
                    this.mCc.Handler.KeyDown(sender, e);
            }
        }

        public override bool KeyStroke(Keys keyData)
        {
            // Delete is always consumed, even when no connector is selected, so it never reaches
            // the default handler. In connector mode it runs DeleteObject<Connector> when that
            // command can execute.
            if (keyData == Keys.Delete)
            {
                if (this.mConSelectMode)
                {
                    if (CommandHandler.GetInstance() != null && DeleteObject<Connector>.CanBeExecuted(mCc))
                    {
                        // Connector mode ends and the start-up parts are re-selected only when the
                        // deletion succeeds.
                        if (CommandHandler.GetInstance().CommandExe(new DeleteObject<Connector>()))
                        {
                            mConSelectMode = false;
                            ResetPartSelection(true);
                        }
                    }
                }
                return true;
            }
            return false;
        }
    }



   

    
}
