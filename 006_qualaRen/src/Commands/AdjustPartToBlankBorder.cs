/*
 * Lets the user align one selected abutment part, which has a single screw channel, with the
 * border of the selected blank by moving it along, or turning it about, that channel's axis.
 * PreExecute checks the selection and pushes the mouse and key handlers. Execute saves the view
 * and shows only the part. Two left-button releases then pick a feature on the part and the
 * matching feature on the blank. TransformPart builds the matching translation or rotation in the
 * screw channel's frame and applies it to the part, and PostExecute removes the marker points,
 * restores the blank's transparency and the view, and pops every handler still pushed.
 */
using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Graphics;
using valneVex;
using valneVex.AppLogic;
using valneVex.Commands;
using landaRex;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace qualaRen.Commands
{
    /// <summary>
    /// Shared base of the three blank-border commands. The mode passed to the constructor decides
    /// which pick method LMouseUp uses and which Align method TransformPart calls.
    /// </summary>
    public class AdjustPartToBlankBorder : Command
    {
        /// <summary>
        /// Picks the alignment that is computed. Translation matches two points along the screw
        /// axis. RotationPoint matches two points by their angle about the axis. RotationPlane
        /// matches two surface normals by their angle about the axis.
        /// </summary>
        public enum TransformationType
        {
            Translation = 0,
            RotationPoint = 1,
            RotationPlane = 2
        }
        /// <summary>
        /// Progress of the picks: 1 waits for a pick on the part, 2 waits for a pick on the blank,
        /// and 3 or more means both are stored and the transformation can be applied.
        /// </summary>
        protected int     mStep = 1;
        /// <summary>
        /// View saved in Execute before everything is hidden, so that PostExecute can restore the
        /// user's scene.
        /// </summary>
        protected object  mStoredView = null;

        protected object               mStoredPartView = null;
        protected NestedPart           mSelectedPart = null;
        protected Blank                mBlank = null;
        /// <summary>
        /// Overwritten in PreExecute with the blank's own transparency. LMouseUp sets the blank
        /// opaque after the first pick, and PostExecute writes this saved value back.
        /// </summary>
        protected double               mBlankTransparency = 0.65;
        /// <summary>
        /// Cursor shown while a vertex lies under the mouse. MouseMove falls back to another cursor
        /// when this one could not be loaded.
        /// </summary>
        protected Cursor               mPointOutCursor = PathUtil.GetCursor("..\\..\\config\\Cursors\\", "PointOutCursor.cur");
        /// <summary>
        /// Numeric result of the last Align call, formatted with FormatString. TransformPart
        /// appends it, with a unit, to the success message.
        /// </summary>
        protected string               mTrafoToString = string.Empty;

        /// <summary>
        /// Points and view-ray directions picked in Translation mode. The part point comes from
        /// step 1 and the blank point from step 2, and AlignPartAndBlankMovePoints reads both
        /// points.
        /// </summary>
        protected Point3d              mMovePointPart = null;
        protected Vector3d             mMovePointPartSelVec = null;

        protected Point3d              mMovePointBlank = null;
        protected Vector3d             mMovePointBlankSelVec = null;

        /// <summary>
        /// Rotation picks on the part. In RotationPoint mode these hold a vertex and the view ray.
        /// In RotationPlane mode they hold the view origin and the surface normal, and only the
        /// normal is used later.
        /// </summary>
        protected Point3d              mRotPointPart = null;
        protected Vector3d             mRotPointPartSelVec = null;

        protected Point3d              mRotPointBlank = null;
        protected Vector3d             mRotPointBlankSelVec = null;

        protected   TransformationType mTransformationType = TransformationType.Translation;
        /// <summary>
        /// Marker entities added by AddPointToScene. PostExecute removes them from the scene and
        /// disposes them.
        /// </summary>
        protected   ArrayList          mTmpEnts = new ArrayList();

        protected KeyEventHandler      mKeyDownHandler = null;
        protected KeyEventHandler      mKeyUpHandler = null;

        protected MouseEventHandler    mMouseMoveHandler = null;
        protected MouseEventHandler    mMouseLMouseDownHandler = null;
        /// <summary>
        /// Pushed on each left press and popped on the matching left release, so it is only set
        /// between those two events.
        /// </summary>
        protected MouseEventHandler    mMouseLMouseUpHandler = null;

        /// <summary>
        /// Interruption is allowed, so another command may cut in; PostExecute still pops whatever
        /// handlers remain set.
        /// </summary>
        public AdjustPartToBlankBorder(TransformationType transformationType)
        {
            mTransformationType = transformationType;
            mCanBeInterrupted = true;   
        }

        /// <summary>
        /// Allowed only when no operation window is open, a blank is selected, and exactly one free
        /// nested part is selected. That part must have a Part whose type derives from Abutment or
        /// AbutmentCrown, with exactly one screw channel.
        /// </summary>
        public static bool CanBeExecuted(CommandContext cc)
        {
            if (StatusUtil.OperationWindowShowing())
                return false;

            if (!StatusUtil.Blank_IsSelected(cc))
                return false;

            NestedPart nestedPart = StatusUtil.ExactlyOneFreeObjectSelected<NestedPart>(cc);
            if (nestedPart == null)
                return false;
            Part part = nestedPart.Part;
            if (part == null)
                return false;
            if (!part.Type.IsFromBaseType(PartType.Abutment())  && 
                 !part.Type.IsFromBaseType(PartType.AbutmentCrown()))
                return false;
            // The Align methods always use screws[0], so this rule makes sure that index refers to
            // the only screw channel.
            if (part.CountScrewChannels() != 1)
                return false;

            return true;
        }
        /// <summary>
        /// Repeats the checks, because CanBeExecuted returns only a flag. It then stores the part,
        /// the blank and the blank's transparency, and pushes the move, down and key handlers. The
        /// mouse-up handler is pushed later, by LMouseDown.
        /// </summary>
        public override bool PreExecute(CommandContext cc)
        {
            if (!CanBeExecuted(cc))
                return false;

            NestedPart nestedPart = StatusUtil.ExactlyOneFreeObjectSelected<NestedPart>(cc);
            if (nestedPart == null || nestedPart.Part == null)
                return false;
            mSelectedPart = nestedPart;

            mBlank = StatusUtil.Blank_Selected(cc);
            mBlankTransparency = mBlank.Type.Transparency;

            mCc = cc;

            // Each handler is kept in a field so that PostExecute pops only the handlers that were
            // actually pushed.
            mMouseMoveHandler     = new MouseEventHandler(MouseMove);     cc.KbMHandlerStack.PushMouseMoveHandler(mMouseMoveHandler);
            mMouseLMouseDownHandler = new MouseEventHandler(LMouseDown); cc.KbMHandlerStack.PushMouseDownHandler(mMouseLMouseDownHandler);

            mKeyDownHandler = new KeyEventHandler(KeyDown);               cc.KbMHandlerStack.PushKeyDownHandler(mKeyDownHandler);

            return true;
        }
        /// <summary>
        /// Undoes everything the command changed, in any order of picks. This includes an Escape
        /// before any click, and a press whose release never arrived.
        /// </summary>
        public override void PostExecute(CommandContext cc)
        {
            if (mTmpEnts != null)
            {
                foreach (object o in mTmpEnts)
                {
                    Drawable tmpDrawable = o as Drawable;
                    if (tmpDrawable != null)
                    {
                        ((Scene)cc.Scene).RemoveEntity(tmpDrawable);
                        tmpDrawable.Dispose();
                        tmpDrawable = null;
                    }
                }
                mTmpEnts.Clear();
            }

            // Brings back the transparency saved in PreExecute, because LMouseUp sets it to 0.0
            // after the first pick.
            mBlank.Type.Transparency = mBlankTransparency;

            if (mStoredView != null)
                ((Scene)cc.Scene).RestoreView(mStoredView);
            mStoredView = null;

            if (mMouseMoveHandler != null)
                cc.KbMHandlerStack.PopMouseMoveHandler();
            mMouseMoveHandler = null;

            if (mMouseLMouseDownHandler != null)
                cc.KbMHandlerStack.PopMouseDownHandler();
            mMouseLMouseDownHandler = null;

            // Still set only if a left press was not followed by its release, because LMouseUp
            // pops this handler itself.
            if (mMouseLMouseUpHandler != null)
                cc.KbMHandlerStack.PopMouseUpHandler();
            mMouseLMouseUpHandler = null;

            if (mKeyDownHandler != null)
                cc.KbMHandlerStack.PopKeyDownHandler();
            mKeyDownHandler = null;

            if (mKeyUpHandler != null)
                cc.KbMHandlerStack.PopKeyUpHandler();
            mKeyUpHandler = null;
        }
        /// <summary>
        /// If the selection is no longer valid, the command ends itself at once. Otherwise it
        /// resets to step 1 and isolates the part so the first pick can only hit the part.
        /// </summary>
        public override bool Execute(CommandContext cc)
        {
            if (!CanBeExecuted(cc))
            {
                FireCommandEnded();
                return false;
            }

            mStep = 1;
            mCc = cc;

            // Saved before HideAll, so that the restored view is the one the user had before the
            // command.
            this.mStoredView = ((Scene)mCc.Scene).SaveView();
            mCc.Scene.HideAll();
            mCc.Scene.Show(mSelectedPart, true);

            return true;
        }

        /// <summary>
        /// Builds a .NET custom format with one optional digit per configured decimal place. With 2
        /// places it gives "{0:0.##}", so 1.8 prints as "1.8" and 1.456 as "1.46".
        /// </summary>
        protected string FormatString
        {
            get 
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append("{0:0.");
                for (int i = 0; i < Globals.NrDecimalDigits(); i++)
                    sb.Append('#');
                sb.Append('}');
                return sb.ToString();
            } 
        }
        /// <summary>
        /// Moves the part along its screw axis until the part point and the blank point lie at the
        /// same height on that axis. The axis is expressed in a frame whose Z is the axis
        /// direction, with no origin. The two points are mapped into that frame, and the Z
        /// difference is the distance to move. Example: part Z 3.2 and blank Z 5.0 give a move of
        /// 1.8 along the axis, and "1.8" as the message value.
        /// </summary>
        public Matrix3d AlignPartAndBlankMovePoints(Matrix3d rtrafo)
        {
            ScrewChannel[] screws = this.mSelectedPart.Part.GetAllScrewChannels();
            if (screws == null || screws.Length < 1)
                return rtrafo;

            Vector3d screwAxis = screws[0].MainAxis;
            // The channel axis is stored in part coordinates. It is taken to world by
            // PartToWorldTransformation, then by rtrafo, so that it matches the part as already
            // adjusted.
            screwAxis = (rtrafo * this.mSelectedPart.PartToWorldTransformation) * screwAxis;
            Matrix3d screwTrafo     = Matrix3d.CreateFromVectorAndPoint(screwAxis, null);
            Matrix3d screwTrafoInv  = screwTrafo.Inverse();

            // The part point is moved with rtrafo first because it belongs to the part, while the
            // blank point is fixed.
            Point3d partMovePointScrew  = screwTrafoInv * rtrafo * mMovePointPart;
            Point3d blankMovePointScrew = screwTrafoInv * mMovePointBlank;
            // The offset is built along Z in the screw frame and taken back by screwTrafo, so the
            // move runs only along the channel axis. X and Y are left unchanged.
            Matrix3d moveTrafo = Matrix3d.CreateMoveMatrix(screwTrafo * new Vector3d(0.0, 0.0, blankMovePointScrew.Z - partMovePointScrew.Z));

            mTrafoToString = string.Format(FormatString, blankMovePointScrew.Z - partMovePointScrew.Z);
            
            // The move is applied after rtrafo, so any earlier adjustment is kept.
            return moveTrafo * rtrafo;
        }
        /// <summary>
        /// Turns the part about its screw axis until the picked part point and the picked blank
        /// point lie at the same angle around it. The screw frame is centred on the channel centre,
        /// and both points are flattened to Z = 0. The signed angle about the frame's Z axis, from
        /// the part vector to the blank vector, is the rotation.
        /// </summary>
        public Matrix3d AlignPartAndBlankRotationPoints(Matrix3d rtrafo)
        {
            ScrewChannel[] screws = this.mSelectedPart.Part.GetAllScrewChannels();
            if (screws == null || screws.Length < 1)
                return rtrafo;

            Vector3d screwAxis = screws[0].MainAxis;
            screwAxis = (rtrafo * this.mSelectedPart.PartToWorldTransformation) * screwAxis;
            // This mode needs the channel centre as the frame origin, so that the X and Y of a
            // point are measured from the axis itself.
            Point3d screwCenter     = (rtrafo * this.mSelectedPart.PartToWorldTransformation) * screws[0].Center;
            Matrix3d screwTrafo     = Matrix3d.CreateFromVectorAndPoint(screwAxis, screwCenter);
            Matrix3d screwTrafoInv  = screwTrafo.Inverse();

            // Zeroing Z drops the height along the axis, so that only the direction around the
            // axis counts in the angle.
            Point3d partRotPointScrew  = screwTrafoInv * rtrafo * mRotPointPart;   partRotPointScrew.Z = 0.0;
            Point3d blankRotPointScrew = screwTrafoInv * mRotPointBlank;           blankRotPointScrew.Z = 0.0;

            Vector3d vec1 = new Vector3d(partRotPointScrew.X, partRotPointScrew.Y, partRotPointScrew.Z);
            Vector3d vec2  = new Vector3d(blankRotPointScrew.X, blankRotPointScrew.Y, blankRotPointScrew.Z);

            Vector3d rotAxisScrew = new Vector3d(0.0, 0.0, 1.0);
            // The Z axis is passed as the reference, so the angle has a sign that follows this
            // axis. This sets which way the part turns.
            double theta = vec1.AngleTo(vec2, rotAxisScrew);

            // The rotation is about the screw channel's own axis, so the part keeps its place.
            Matrix3d rotTrafo =  Matrix3d.CreateRotationMatrix(theta, screwTrafo * rotAxisScrew, screwCenter);

            // The angle is shown with the "deg" unit in TransformPart.
            mTrafoToString = string.Format(FormatString, theta);
            
            return rotTrafo * rtrafo; 
        }
        /// <summary>
        /// Turns the part about its screw axis so that the picked part normal matches the picked
        /// blank normal in angle around that axis. The normals are mapped into a Z-along-axis frame
        /// without an origin and used without flattening. Their signed angle about Z is applied as
        /// a rotation about the world axis through the channel centre.
        /// </summary>
        public Matrix3d AlignPartAndBlankRotationPlanes(Matrix3d rtrafo)
        {
            ScrewChannel[] screws = this.mSelectedPart.Part.GetAllScrewChannels();
            if (screws == null || screws.Length < 1)
                return rtrafo;

            Vector3d screwAxis = screws[0].MainAxis;
            screwAxis = (rtrafo * this.mSelectedPart.PartToWorldTransformation) * screwAxis;
            Point3d screwCenter     = (rtrafo * this.mSelectedPart.PartToWorldTransformation) * screws[0].Center;
            // Only directions are mapped into this frame, so no origin is given. The centre is
            // still needed as the pivot of the rotation below.
            Matrix3d screwTrafo     = Matrix3d.CreateFromVectorAndPoint(screwAxis, null);
            Matrix3d screwTrafoInv  = screwTrafo.Inverse();

            // Only the part normal is moved by rtrafo, because the blank is fixed.
            Vector3d partPointSelVecScrew  = screwTrafoInv * rtrafo * mRotPointPartSelVec;   
            Vector3d blankPointSelVecScrew = screwTrafoInv * mRotPointBlankSelVec;

            Vector3d rotAxisScrew = new Vector3d(0.0, 0.0, 1.0);
            double theta = partPointSelVecScrew.AngleTo(blankPointSelVecScrew, rotAxisScrew);

            Matrix3d rotTrafo =  Matrix3d.CreateRotationMatrix(theta, screwTrafo * rotAxisScrew, screwCenter);

            mTrafoToString = string.Format(FormatString, theta);
            
            return rotTrafo * rtrafo;
        }

        /// <summary>
        /// Applies the chosen alignment once both picks exist. Before step 3 the new matrix is used
        /// unchanged and mTrafoToString keeps its earlier value, which Return can reach. The result
        /// is put in front of the part's current placement, and the value and unit are added to the
        /// success message.
        /// </summary>
        public void TransformPart()
        {
            Matrix3d rtrafo = new Matrix3d();

            switch (mTransformationType)
            {
                case TransformationType.Translation:
                    if (mStep > 2)
                        rtrafo = AlignPartAndBlankMovePoints(rtrafo);
                break;

                case TransformationType.RotationPoint:
                    if (mStep > 2)
                        rtrafo = AlignPartAndBlankRotationPoints(rtrafo);
                break;

                case TransformationType.RotationPlane:
                    if (mStep > 2)
                        rtrafo = AlignPartAndBlankRotationPlanes(rtrafo);
                break;

            }

            if (rtrafo != null)
            {
                // rtrafo is placed leftmost, so it acts in world space on the part's current
                // placement. The placement is built from part to nested part to world.
                mSelectedPart.SetTiltAndNestingTransformation(rtrafo * mSelectedPart.NestedPartToWorldTransformation * mSelectedPart.PartToNestedPartTransformation);

                switch (mTransformationType)
                {   
                    case TransformationType.Translation:
                        // Appends to the text set in the subclass constructor. Each command runs
                        // this only once, because FireCommandEnded follows every call.
                        commandMessage.SuccessMessage += " (" + mTrafoToString + " " + valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Math_Millimeter_Short", "mm") + ")";
                    break;
                    case TransformationType.RotationPoint:
                        commandMessage.SuccessMessage += " (" + mTrafoToString + " " + valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Math_Degrees_Short", "deg") + ")";
                    break;
                    case TransformationType.RotationPlane:
                            commandMessage.SuccessMessage += " (" + mTrafoToString + " " + valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Math_Degrees_Short", "deg") + ")";
                    break;
                }
                commandMessage.MessageType = CommandMessage.MessageTypeEnum.Success;
                // The message is no longer updated immediately, unlike the subclass constructors
                // that set this to true.
                commandMessage.UpdateImmediately = false;
            }
        }

        /// <summary>
        /// Vertex pick under the cursor, used only to choose the cursor shape.
        /// </summary>
        public void MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            object pickObj = ((Scene)mCc.Scene).PickSelect((uint)e.X, (uint)e.Y, (uint)(int)SelectionTypeEnum.Vertex);

            if (pickObj != null && mPointOutCursor != null)
                SetCursor(mPointOutCursor, e);
            else 
                SetCursor(PathUtil.GetCursor("..\\..\\config\\Cursors\\", "..\\..\\config\\Cursors\\"), e);
        }
        /// <summary>
        /// Non-left buttons go to the context's default handler. A left press only arms LMouseUp,
        /// so each pick happens on release.
        /// </summary>
        public void LMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                if (mCc.Handler != null)
                    mCc.Handler.MouseDown(sender, e);
                return;
            }

            mMouseLMouseUpHandler = new MouseEventHandler(LMouseUp); 
            mCc.KbMHandlerStack.PushMouseUpHandler(mMouseLMouseUpHandler);
        }
        /// <summary>
        /// Handles one left release. Step 1 picks on the part, step 2 picks on the blank. The
        /// mouse-up handler is popped whatever the result, and the part is transformed and the
        /// command ended once step 3 is reached. A pick that hits nothing leaves the step
        /// unchanged, so the user can click again.
        /// </summary>
        public void LMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {

            if (e.Button != MouseButtons.Left)
            {
                if (mCc.Handler != null)
                    mCc.Handler.MouseUp(sender, e);
                return;
            }


            Vector3d sel_vec   = null;
            Point3d  viewPoint = null;
            Point3d  isecPoint = null;

            Vector3d n = null;

            if (mStep == 1)
            {
                switch (mTransformationType)
                {
                        case TransformationType.Translation:
                        {
                            ((Scene)mCc.Scene).GetViewRayAt((uint)e.X, (uint)e.Y, out viewPoint, out sel_vec);

                            // The nearest hit on the part's surface along the view ray becomes the
                            // part point for the translation.
                            isecPoint = mSelectedPart.CalculateMinimumIntersectionPoint(viewPoint, sel_vec);

                            if (isecPoint != null)
                            {
                                mStep = 2;

                                mMovePointPart      = isecPoint;
                                mMovePointPartSelVec = sel_vec;
                                AddPointToScene(isecPoint);

                                InsertInformation(commandMessage.SupportMessage);

                            }
                        }
                        break;
                        case TransformationType.RotationPoint:
                        {
                            ((Scene)mCc.Scene).GetViewRayAt((uint)e.X, (uint)e.Y, out viewPoint, out sel_vec);

                            // This mode snaps to the nearest vertex instead of a surface hit
                            // point.
                            isecPoint = mSelectedPart.FindMinimumVertexPoint(viewPoint, sel_vec);

                            if (isecPoint != null)
                            {
                                mStep = 2;

                                mRotPointPart = isecPoint;
                                mRotPointPartSelVec = sel_vec;
                                AddPointToScene(isecPoint);

                                InsertInformation(commandMessage.SupportMessage);
                            }
                        }
                        break;
                        case TransformationType.RotationPlane:
                        {
                            ((Scene)mCc.Scene).GetViewRayAt((uint)e.X, (uint)e.Y, out viewPoint, out sel_vec);
                            // A zero-length normal counts as a failed pick, so that AngleTo never
                            // gets a degenerate vector.
                            n = mSelectedPart.FindMinimumPatchNormal(viewPoint, sel_vec);

                            if (n != null && ! double.Equals(n.Length,0.0) )
                            {
                                mStep = 2;

                                mRotPointPart = viewPoint;
                                mRotPointPartSelVec = n;

                                InsertInformation(commandMessage.SupportMessage);
                            }
                        }
                        break;
                }

                // After a part pick succeeds, the part is hidden and the blank made opaque and
                // shown, so the next click can only land on the blank.
                if (mStep == 2)
                {
                    mBlank.Type.Transparency = 0.0;
                    mCc.Scene.Hide(mSelectedPart, true);
                    mCc.Scene.Show(mBlank, true);
                }

            }
            else if (mStep == 2)
            {
                switch (mTransformationType)
                {
                    case TransformationType.Translation:
                    {
                        ((Scene)mCc.Scene).GetViewRayAt((uint)e.X, (uint)e.Y, out viewPoint, out sel_vec);
                        // The extra true flag is passed to each blank pick method in step 2.
                        isecPoint = mBlank.CalculateMinimumIntersectionPoint(viewPoint, sel_vec, true);
                        if (isecPoint != null)
                        {
                            mStep = 3;
                            mMovePointBlank = isecPoint;
                            mMovePointBlankSelVec = sel_vec; 
                            AddPointToScene(isecPoint);
                        }
                    }
                    break;
                    case TransformationType.RotationPoint:
                    {
                        ((Scene)mCc.Scene).GetViewRayAt((uint)e.X, (uint)e.Y, out viewPoint, out sel_vec);
                        isecPoint = mBlank.FindMinimumVertexPoint(viewPoint, sel_vec, true);
                        if (isecPoint != null)
                        {
                            mStep = 3;
                            mRotPointBlank = isecPoint;
                            mRotPointBlankSelVec = sel_vec; 
                            AddPointToScene(isecPoint);
                        }
                    }
                    break;
                    case TransformationType.RotationPlane:
                    {
                        ((Scene)mCc.Scene).GetViewRayAt((uint)e.X, (uint)e.Y, out viewPoint, out sel_vec);
                        n = mBlank.FindMinimumPatchNormal(viewPoint, sel_vec, true);

                        if (n != null && ! double.Equals(n.Length, 0.0))
                        {
                            mStep = 3;
                            mRotPointBlank = viewPoint;
                            mRotPointBlankSelVec = n;
                        }
                    }
                    break;
                }
            }

            // Popped here even for picks that missed, because the next left press pushes a new
            // handler.
            mCc.KbMHandlerStack.PopMouseUpHandler();
            mMouseLMouseUpHandler = null;

            if (mStep > 2)
            {
                TransformPart();
                FireCommandEnded();
            }
        }

        /// <summary>
        /// Keys that KeyStroke does not use are passed on to the context's default handler.
        /// </summary>
        public void KeyDown(object sender, KeyEventArgs e)
        {
            if (!KeyStroke(e.KeyData) && mCc.Handler != null)
                mCc.Handler.KeyDown(sender, e);
        }
        /// <summary>
        /// Escape ends the command with no change. Return applies TransformPart at once, even if
        /// fewer than two picks were made.
        /// </summary>
        public override bool KeyStroke(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                FireCommandEnded();
                return true;
            }
            if (keyData == Keys.Return)
            {
                TransformPart();
                FireCommandEnded();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Marks a picked point with a blue point entity and records it in mTmpEnts, so that
        /// PostExecute removes it again.
        /// </summary>
        protected void AddPointToScene(Point3d p)
        {
            if (p == null)
                return;

            PointEntity pointEnt = new PointEntity(p);
            pointEnt.Color = System.Drawing.Color.Blue;
            pointEnt.EdgeLength = 6;
            ((Scene)mCc.Scene).AddEntity(pointEnt);
            mTmpEnts.Add(pointEnt);
        }

        /// <summary>
        /// Calls Dispose(false), so base.Dispose runs with false when the object is finalized
        /// without an explicit Dispose.
        /// </summary>
        ~AdjustPartToBlankBorder()
        {
            Dispose(false);
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Makes Dispose run its body once, even if it is called again or reached again from the
        /// finalizer.
        /// </summary>
        protected bool mHasBeenDisposed = false;
        protected override void Dispose( bool disposing )
        {
            if(mHasBeenDisposed)
                return;
            mHasBeenDisposed = true;

            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Translation mode: the user picks a surface point on the part and then on the blank border,
    /// and the part moves along its screw axis.
    /// </summary>
    public class TranslatePartToBlankBorder : AdjustPartToBlankBorder
    {
        /// <summary>
        /// Sets the texts for each phase. The interaction text is shown first, the support text
        /// after the part pick, and the success text is completed with the value by TransformPart.
        /// </summary>
        public TranslatePartToBlankBorder() : base(TransformationType.Translation)
        {
            //set message properties
            commandMessage.UpdateImmediately = true;
            commandMessage.UserInteractionMessage = MultiLanguageUtil.TranslateStringID("Command_TranslatePartToBlankBorder_UserInteract","Click on surface from part");
            commandMessage.SupportMessage         = MultiLanguageUtil.TranslateStringID("Command_TranslatePartToBlankBorder_Support", "Click on surface from blank border");
            commandMessage.SuccessMessage         = MultiLanguageUtil.TranslateStringID("Command_TranslatePartToBlankBorder_Success", "Part translated on axis");
            commandMessage.MessageType = CommandMessage.MessageTypeEnum.InteractionInformation;
        }
        /// <summary>
        /// Hides the base GetLabel with a label specific to this mode.
        /// </summary>
        public static new string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Command_TranslatePartToBlankBorder_Label", "Translate part on axis to adjust a surface with blank border");
        }
    }

    /// <summary>
    /// RotationPoint mode: the user picks a vertex on the part and one on the blank border, and the
    /// part turns about its screw axis.
    /// </summary>
    public class RotatePointPartToBlankBorder : AdjustPartToBlankBorder
    {
        public RotatePointPartToBlankBorder() : base(TransformationType.RotationPoint)
        {
            //set message properties
            commandMessage.UpdateImmediately = true;
            commandMessage.UserInteractionMessage = MultiLanguageUtil.TranslateStringID("Command_RotatePointPartToBlankBorder_UserInteract","Click on point from part surface");
            commandMessage.SupportMessage         = MultiLanguageUtil.TranslateStringID("Command_RotatePointPartToBlankBorder_Support", "Click on blank border");
            commandMessage.SuccessMessage         = MultiLanguageUtil.TranslateStringID("Command_RotatePointPartToBlankBorder_Success", "Part rotated around axis");
            commandMessage.MessageType = CommandMessage.MessageTypeEnum.InteractionInformation;
        }
        public static new string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Command_RotatePointPartToBlankBorder_Label", "Use points to rotate part on axis to adjust with blank border");
        }
    }

    /// <summary>
    /// RotationPlane mode: the user picks a surface on the part and one on the blank border, and
    /// their normals set the turn about the screw axis.
    /// </summary>
    public class RotatePlanePartToBlankBorder : AdjustPartToBlankBorder
    {
		public RotatePlanePartToBlankBorder() : base(TransformationType.RotationPlane) 
        {
            //set message properties
            commandMessage.UpdateImmediately = true;
            commandMessage.UserInteractionMessage = MultiLanguageUtil.TranslateStringID("Command_RotatePlanePartToBlankBorder_UserInteract","Click on surface from part");
            commandMessage.SupportMessage         = MultiLanguageUtil.TranslateStringID("Command_RotatePlanePartToBlankBorder_Support", "Click on blank border surface");
            commandMessage.SuccessMessage         = MultiLanguageUtil.TranslateStringID("Command_RotatePlanePartToBlankBorder_Success", "Part rotated around axis");
            commandMessage.MessageType = CommandMessage.MessageTypeEnum.InteractionInformation;
        }
        public static new string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Command_RotatePlanePartToBlankBorder_Label", "Use surface normals to rotate part on axis to adjust with blank border");
        }
    }

}
