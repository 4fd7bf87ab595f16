/*
 * Runs an interactive command that removes all connectors of a clicked nested part and creates one
 * screw channel connector in their place. PreExecute keeps the nested parts selected at start,
 * pushes mouse move, mouse down and key down handlers onto the context's handler stack, and
 * unlocks the selection. PostExecute puts those parts back, restores the earlier lock state and
 * pops every handler still recorded in its field. A left press on an unproduced part only pushes a
 * mouse-up handler, and the release does the work inside one undo transaction. Clicking a
 * connector selects it alone and enters connector mode; from there a double click starts
 * MoveConnector and Delete starts DeleteObject<Connector>.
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
    public class SetScrewchannelConnector : Command
    {
        /// <summary>
        /// Each handler field holds its delegate while it sits on the handler stack. PostExecute
        /// pops only handlers whose field is non-null, so any code that pops a handler early must
        /// also null its field, as LMouseUp and MouseDblClick do.
        /// </summary>
        private KeyEventHandler mKeyDownHandler = null;
        private KeyEventHandler mKeyUpHandler = null;
        private MouseEventHandler mMouseMoveHandler = null;
        private MouseEventHandler mMouseLMouseDownHandler = null;
        private MouseEventHandler mMouseLMouseUpHandler = null;
        private MouseEventHandler mMouseDblClickHandler = null;
        /// <summary>
        /// Nested parts that were selected when PreExecute ran; ResetPartSelection puts these back
        /// into the selection after a connector was selected on its own.
        /// </summary>
        private List<NestedPart> mParts = new List<NestedPart>();
        /// <summary>
        /// Set when a click selects a single connector. It enables the double-click path in
        /// LMouseDown and the Delete action in KeyStroke, and makes PreExecute return early when it
        /// is called again.
        /// </summary>
        private bool mConSelectMode = false;
        /// <summary>
        /// Selection lock state saved in PreExecute and written back in PostExecute, after
        /// ResetPartSelection has locked the selection.
        /// </summary>
        private bool mSelectionChangesDisabled = false;

        //SetScrewchannelConnector Parameters
        private double mWallThickness;
        private double mAngle;
        private int mCutDepthPercentage;
        private double mCutSafetyDistToPart;
        /// <summary>
        /// These four values are passed unchanged to CreateScrewchannelConnector on each release
        /// over a suitable part; this command does not check their ranges.
        /// </summary>
        public double WallThickness { get { return mWallThickness; } set { mWallThickness = value; } }
        public double Angle { get { return mAngle; } set { mAngle = value; } }
        public int CutDepthPercentage { get { return mCutDepthPercentage; } set { mCutDepthPercentage = value; } }
        public double CutSafetyDistToPart { get { return mCutSafetyDistToPart; } set { mCutSafetyDistToPart = value; } }


        /// <summary>
        /// The command may be interrupted without being canceled and allows selection changes; the
        /// user prompt is set here, before the command starts.
        /// </summary>
        public SetScrewchannelConnector (bool commandEndOnReturn, double wallThickness, double angle, int cutDepthPercentage, double cutSafetyDistToPart)
        {
            this.mCommandEndOnReturn = commandEndOnReturn;
            this.WallThickness = wallThickness;
            this.Angle = angle;
            this.CutDepthPercentage = cutDepthPercentage;
            this.CutSafetyDistToPart = cutSafetyDistToPart;
            this.mCanBeInterrupted = true;
            this.mCancelOnInterrupt = false;
            this.mCanSelectionBeChanged = true;
            this.SetInformationMessages();
        }

        private void SetInformationMessages()
        {
            this.commandMessage.UpdateImmediately = true;
            this.commandMessage.UserInteractionMessage = MultiLanguageUtil.TranslateStringID("Command_SetScrewchannelConnector_MainMessage", "Click on part to create screw channel connector. Double click on connector to activate moving mode.");
        }

        
        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Setup_conScrewChan_create", "Create screw channel connector");
        }

        public override List<Type> GetValidCommandsInContext(CommandContext cc)
        {
            // Adds the two commands this one launches itself, MoveConnector from MouseDblClick and
            // DeleteObject<Connector> from KeyStroke, to the commands the base class allows while
            // it runs.
            List<Type> commands = base.GetValidCommandsInContext(cc);
            commands.Add(typeof(MoveConnector));
            commands.Add(typeof(DeleteObject<Connector>));
            return commands;
        }

        public static bool CanBeExecuted(CommandContext cc)
        {
            if (cc == null) return false;
           
            // is a position for a screw channel given?

            var blank = StatusUtil.Blank_Selected(cc);
            // The null-conditional chain turns a missing blank, blank type or geometry into geo ==
            // null. Any gap in the chain therefore disables the command, the same as invalid
            // implant position data.
            BlankType bt = blank?.Type;
            BlankGeometry geo = bt?.Geom;
            if (geo == null || geo.ImplantPositionDataValid == false)
                return false;
           

            return true;
        }

        public override bool PreExecute(CommandContext cc)
        {
            // On a later call while a connector is selected, only the part selection is restored
            // and the change event kept off. Returning before the pushes below means no second set
            // of handlers is stacked.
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

            // Only objects whose exact runtime type is NestedPart are kept, because the GetType
            // comparison rejects derived types.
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

            // mCc must be set before any handler can fire, because every handler reaches the
            // scene, selection and handler stack through it.
            this.mCc = cc;
          
            this.mMouseMoveHandler = new MouseEventHandler(this.MouseMove);
            cc.KbMHandlerStack.PushMouseMoveHandler(this.mMouseMoveHandler);
            this.mMouseLMouseDownHandler = new MouseEventHandler(this.LMouseDown);
            cc.KbMHandlerStack.PushMouseDownHandler(this.mMouseLMouseDownHandler);
          
            this.mKeyDownHandler = new KeyEventHandler(this.KeyDown);
            cc.KbMHandlerStack.PushKeyDownHandler(this.mKeyDownHandler);
            // The previous lock is saved before unlocking so PostExecute can restore it. The
            // change event stays off while the command changes the selection itself.
            this.mSelectionChangesDisabled = cc.Selection.DisableChanges;
            mCc.Selection.EnableSelectionChangedEvent = false;
            mCc.Selection.DisableChanges = false;

           
            return true;
        }

        private bool ResetPartSelection(bool force)
        {
           
            // With force false, the reset happens only if at least one free Connector is selected;
            // every caller in this class passes true.
            if (!StatusUtil.IsAtLeastOneFreeObjectSelected<Connector>(mCc) && force == false)
            {
                return false;
            }

            //reset previously selected parts
            mCc.Selection.DisableChanges = false;
            // The selection is unlocked and its event muted first, so Clear and Add change it
            // without raising change notifications for each step. Afterwards the selection is
            // locked again and the event turned back on.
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
            
             // ResetPartSelection leaves the selection locked, so the saved lock state must be
             // written back after it, not before.
             ResetPartSelection(true);
            
            //reset enable chnages flag, in case event sent it disables it
            this.mCc.Selection.DisableChanges = mSelectionChangesDisabled;
            
            this.mCc.Selection.EnableSelectionChangedEvent = true;
            
            // A pop is skipped when the handler's field is null. This covers handlers never
            // pushed, and the mouse-up and double-click handlers that their own callbacks have
            // already popped.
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
        /// All work is done by the event handlers pushed in PreExecute; Execute performs nothing
        /// and returns false.
        /// </summary>
        public override bool Execute(CommandContext cc)
        {
            return false;
        }

        public void MouseMove(object sender, MouseEventArgs e)
        {
          
                // Moves with the right button leave the cursor as it is. Otherwise the cursor is
                // chosen by the type of object picked under the pointer, with a separate cursor
                // file for nested parts.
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
          
                // Presses with any other button go to the context's default handler, so this
                // method only handles the left button.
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
                        // When a connector is already selected, the second press of a double click
                        // only pushes a double-click handler; MouseDblClick then pops it and
                        // starts MoveConnector.
                        mMouseDblClickHandler = new MouseEventHandler(MouseDblClick);
                        mCc.KbMHandlerStack.PushMouseDoubleClickHandler(mMouseDblClickHandler);
                        return;
                    }

                    #endregion

                    object someObject = ((Scene)mCc.Scene).PickSelect((uint)e.X, (uint)e.Y, 2);
                    if (someObject == null) return;
                    // A connector whose part is not PRODUCED becomes the only selected object, the
                    // selection is locked and connector mode starts. Connectors of produced parts
                    // are ignored by every branch below.
                    if (someObject.GetType() == typeof(Connector) && (someObject as Connector).NestedPart.ProcessStatus != ProcessStatus.PRODUCED)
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
                        // Clicking an unproduced part leaves connector mode and first restores the
                        // parts that were selected at start.
                        ResetPartSelection(true);
                        mConSelectMode = false;
                    }

                    // The part is not changed on the press; the mouse-up handler pushed here does
                    // the work in LMouseUp.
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
                // The mouse-up handler is popped before any work, so each left press over a part
                // causes at most one creation.
                mCc.KbMHandlerStack.PopMouseUpHandler();
                this.mMouseLMouseUpHandler = null;

                uint x = (uint)e.X;
                uint y = (uint)e.Y;
                // The object is picked again at the release point. Releasing over anything other
                // than an unproduced nested part that has a Part does nothing.
                object o = ((Scene)mCc.Scene).PickSelect(x, y, 2);
                NestedPart nestedPart = o as NestedPart;

                if (nestedPart != null && nestedPart.ProcessStatus != ProcessStatus.PRODUCED && nestedPart.Part != null)
                {
                    // Exactly one screw channel is required. With zero channels, or two or more,
                    // an error box is shown and the existing connectors stay untouched.
                    if(nestedPart != null && nestedPart.Part.CountScrewChannels() == 1)
                    {
                        ScrewChannel screw = nestedPart.Part.GetAllScrewChannels()[0];
                        // Deletion and creation share one undo transaction, so a failure in either
                        // one rolls back both.
                        mCc.Model.GetUndoManager().StartTransaction();
                        try
                        {
                            UInt32 i;
                            using (WaitCursor lo_WaitCursor = WaitCursor.Show())
                            {                                
                                // delete first the connectors, which are existing
                                UInt32 connectorsCount = nestedPart.CountConnectors();
                                // With three connectors the loop deletes indices 2, 1 and 0.
                                // Counting the unsigned i down to 1 and deleting at i - 1 keeps
                                // the counter from wrapping below zero.
                                if (connectorsCount > 0)
                                {
                                    for (i = connectorsCount; i > 0; i--)         //connectors must be deleted from last to first number i, otherwise removed connectors will be restored
                                    {
                                        nestedPart.DeleteConnectorAt((int)(i - 1));
                                    }
                                }
                                //create new screw channel connector
                                nestedPart.CreateScrewchannelConnector(mCc.Model, WallThickness, Angle, CutDepthPercentage, CutSafetyDistToPart);

                                // The commit is inside the using block. Any exception before it
                                // skips the commit and disposes the wait cursor, and then the
                                // catch rolls the transaction back.
                                mCc.Model.GetUndoManager().CommitTransaction();
                            } // lo_WaitCursor disposed!
                        }
                        catch (System.Exception lo_Exception)
                        {
                            mCc.Model.GetUndoManager().RollbackTransaction();
                            LocString msgTitle = new LocString("Msg_Title_Error", "Error");
                            // The error text joins the translated failure message with the
                            // exception's own message.
                            Globals.ShowMessageBox(MultiLanguageUtil.TranslateStringID("Command_SetScrewchannelConnector_ErrorMessage", "Creation of screw channel connector failed.") + " - " + lo_Exception.Message, msgTitle.GetString(), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                        }
                    }
                    else
                    {
                        LocString msgTitle = new LocString("Msg_Title_Error", "Error");
                        Globals.ShowMessageBox(MultiLanguageUtil.TranslateStringID("Command_ScrewchannelConnector_Msg_ExactScrew", "Part must have exactly one screw channel!"), msgTitle.GetString(), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                    }
                }
            }
        }

        public void MouseDblClick(object sender, MouseEventArgs e)
        {
            // HasFlag accepts any button combination that includes the left button.
            if (e.Button.HasFlag(MouseButtons.Left))
            {
                // Pops the handler pushed in LMouseDown and clears its field, so PostExecute does
                // not pop it a second time.
                if (mCc != null && mCc.KbMHandlerStack != null)
                {
                    mCc.KbMHandlerStack.PopMouseDoubleClickHandler();
                    mMouseDblClickHandler = null;
                }
                //move connectors command is called here to simplify switching between single/all connector move, so its only one double click instead of two single clicks
                if (CommandHandler.GetInstance() != null)
                {
                    CommandHandler.GetInstance().CommandExe(new MoveConnector());
                }
            }
        }

        public void KeyDown(object sender, KeyEventArgs e)
        {
            // Keys that KeyStroke does not consume go on to the context's default handler.
            if (!KeyStroke(e.KeyData))
            {
                if (this.mCc.Handler != null)
                    this.mCc.Handler.KeyDown(sender, e);
            }
        }

        public override bool KeyStroke(Keys keyData)
        {
            // Delete is always reported as handled, even outside connector mode, so it never
            // reaches the default handler. Only in connector mode does it start
            // DeleteObject<Connector>.
            if (keyData == Keys.Delete)
            {
                if (this.mConSelectMode)
                {
                    if (CommandHandler.GetInstance() != null && DeleteObject<Connector>.CanBeExecuted(mCc))
                    {
                        // Only a successful deletion leaves connector mode and restores the parts
                        // selected at start; if it fails, the connector stays selected.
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
