/*
 * Lets the user align a screw channel's external (interface) geometry with a nested part by two
 * clicks, then composes a correcting matrix onto the channel's ExternalGeometryTrafo. PreExecute
 * and Execute prepare the scene (part made opaque, view saved, only the screw channel shown) and
 * push mouse and key handlers, and each left button release in LMouseUp picks on the current
 * target and advances mStep from 1 to 2 to 3. The first pick lands on the external geometry in its
 * own local frame, the second on the part in world coordinates. Once mStep passes 2,
 * TransformExternalGeometry chooses one of the three Align methods by mTransformationType, applies
 * the result and ends the command. PostExecute undoes the scene changes and pops the pushed
 * handlers, while Escape or Return end the command early.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Graphics;
using Sylenix.Utils;

using valneVex;
using valneVex.AppLogic;
using valneVex.Commands;

using landaRex;

using InfoBoxExtender;
using Color = System.Drawing.Color;

namespace qualaRen.Commands
{
      public class AdjustExtGeoToInterface : Command
      {
            /// <summary>
            /// Chooses which kind of pick each click performs and which Align method computes the
            /// correction: a surface point moved along the channel axis, a vertex point rotated
            /// about it, or a patch normal rotated about it.
            /// </summary>
            public enum TransformationType
            {
                  Translation = 0,
                  RotationPoint,
                  RotationPlane
            }

            /// <summary>
            /// Camera state returned by Scene.SaveView in Execute and handed back to RestoreView in
            /// PostExecute; null means there is nothing to restore.
            /// </summary>
            protected object mStoredView = null; 
            protected object mStoredPartView = null; 
            /// <summary>
            /// Transparency of the part's presentation before PreExecute forced it to 0.0, put back
            /// in PostExecute.
            /// </summary>
            protected double mPartTransparency = 0.0;

            /// <summary>
            /// Click progress: 1 waits for the external-geometry pick, 2 for the part pick, and 3
            /// means both picks exist so the alignment can be computed.
            /// </summary>
            protected int mStep = 1;

            protected Sylenix.Dental.NestedPart mSelectedPart = null;
            protected Sylenix.Dental.ScrewChannel mSelectedScrewChannel = null;

            /// <summary>
            /// Null whenever no screw channel was given, which makes LMouseUp skip picking
            /// entirely.
            /// </summary>
            protected Sylenix.Dental.Part ExternalGeometry
            {
                  get
                  {
                        if (mSelectedScrewChannel != null)
                              return mSelectedScrewChannel.ExternalGeometry;
                        return null;
                  }
            }

            /// <summary>
            /// Picked surface point on the external geometry, in the external geometry's local
            /// frame because the view ray is mapped into that frame before picking.
            /// </summary>
            protected Sylenix.Geo.Point3d mMovePointExtGeo = null;
            protected Sylenix.Geo.Vector3d mMovePointExtGeoSelVec = null;
            /// <summary>
            /// Picked surface point on the part, in world coordinates because the step-2 ray is
            /// used untransformed.
            /// </summary>
            protected Sylenix.Geo.Point3d mMovePointPart = null;
            protected Sylenix.Geo.Vector3d mMovePointPartSelVec = null;

            /// <summary>
            /// Vertex on the external geometry for RotationPoint, or the local ray origin for
            /// RotationPlane; the selection vector holds the ray direction or the picked patch
            /// normal.
            /// </summary>
            protected Sylenix.Geo.Point3d mRotPointExtGeo = null;
            protected Sylenix.Geo.Vector3d mRotPointExtGeoSelVec = null;
            /// <summary>
            /// Counterpart picks on the part, in world coordinates, mirroring the external-geometry
            /// fields above.
            /// </summary>
            protected Sylenix.Geo.Point3d mRotPointPart = null;
            protected Sylenix.Geo.Vector3d mRotPointPartSelVec = null;

            protected TransformationType mTransformationType;

            /// <summary>
            /// Temporary drawables added to the scene during picking; PostExecute removes and
            /// disposes each one and clears the list.
            /// </summary>
            protected ArrayList mTmpEnts = new ArrayList();

            protected KeyEventHandler mKeyDownHandler;
            protected KeyEventHandler mKeyUpHandler;

            protected MouseEventHandler mMouseMoveHandler;
            protected MouseEventHandler mMouseLMouseDownHandler;
            protected MouseEventHandler mMouseLMouseUpHandler;

            /// <summary>
            /// Cursor shown while the pointer is over something pickable.
            /// </summary>
            protected System.Windows.Forms.Cursor mPointOutCursor = PathUtil.GetCursor(
                @"..\..\config\Cursors\", "PointOutCursor.cur");


            /// <summary>
            /// Numeric result of the last Align call formatted with FormatString, appended to the
            /// success message together with a unit.
            /// </summary>
            protected string mTrafoToString = string.Empty;


            #region --------------------------------- constructor(s) ---------------------

            /// <summary>
            /// Only stores the inputs; the subclasses set the messages, and no scene or handler
            /// work happens until PreExecute.
            /// </summary>
            public AdjustExtGeoToInterface(Sylenix.Dental.NestedPart nPart,
                                                      Sylenix.Dental.ScrewChannel sChannel,
                                                      TransformationType transformationType)
            {
                  mSelectedPart = nPart;
                  mSelectedScrewChannel = sChannel;
                  mTransformationType = transformationType;

                  // if true, the command can be interrupted (by the ESC key) in the middle
                  mCanBeInterrupted = true;
            }

            #endregion

            #region --------------------------------- public methods ---------------------

            /// <summary>
            /// Always true, so the checks in PreExecute and Execute never reject.
            /// </summary>
            public static bool CanBeExecuted(CommandContext cc)
            {
                  return true;
            }

            /// <summary>
            /// Makes the part fully opaque so the second pick can reach its surface, remembers the
            /// old transparency, and pushes mouse-move, mouse-down and key-down handlers; the
            /// mouse-up handler is pushed later, per click, by LMouseDown.
            /// </summary>
            public override bool PreExecute(valneVex.Commands.CommandContext cc)
            {
                  if (CanBeExecuted(cc) == false) return false;

                  // The presentation is looked up through the global command context's scene
                  // rather than cc, and the step is skipped when there is no scene or no
                  // NestedPartPresentation.
                  if (mSelectedPart != null)
                  {
                        NestedPartPresentation vo = ((valneVex.Globals.GetCommandContext().Scene != null) ?
                            valneVex.Globals.GetCommandContext().Scene.GetPresentation(mSelectedPart) : null) as NestedPartPresentation;
                        if (vo != null)
                        {
                              mPartTransparency = vo.Transparency;
                              vo.Transparency = 0.0;
                        }
                  }

                  mCc = cc;

                  mMouseMoveHandler = new MouseEventHandler(MouseMove);
                  cc.KbMHandlerStack.PushMouseMoveHandler(mMouseMoveHandler);
                  mMouseLMouseDownHandler = new MouseEventHandler(LMouseDown);
                  cc.KbMHandlerStack.PushMouseDownHandler(mMouseLMouseDownHandler);

                  mKeyDownHandler = new KeyEventHandler(KeyDown);
                  cc.KbMHandlerStack.PushKeyDownHandler(mKeyDownHandler);


                  return true;
            }

            /// <summary>
            /// Reverses PreExecute and Execute: temporary markers are removed, transparency and
            /// view restored, then each handler is popped only if its field is set, so handlers
            /// that were never pushed are not popped from the stack.
            /// </summary>
            public override void PostExecute(valneVex.Commands.CommandContext cc)
            {
                  if (mTmpEnts != null)
                  {
                        Sylenix.Graphics.Drawable tmpDrwbl = null;
                        foreach (System.Object obj in mTmpEnts)
                        {
                              tmpDrwbl = (obj as Sylenix.Graphics.Drawable);
                              if (tmpDrwbl != null)
                              {
                                    ((Sylenix.Graphics.Scene)cc.Scene).RemoveEntity(tmpDrwbl);
                                    tmpDrwbl.Dispose();
                                    tmpDrwbl = null;
                              }
                        }
                        mTmpEnts.Clear();
                  }

                  if (mSelectedPart != null)
                  {
                        NestedPartPresentation vo = (( valneVex.Globals.GetCommandContext().Scene != null)
                            ?  valneVex.Globals.GetCommandContext().Scene.GetPresentation(mSelectedPart) : null) as NestedPartPresentation;
                        if (vo != null)
                              vo.Transparency = mPartTransparency;
                  }

                  if (mStoredView != null)
                        ((Sylenix.Graphics.Scene)cc.Scene).RestoreView(mStoredView);
                  mStoredView = null;

                  if (mMouseMoveHandler != null)
                        cc.KbMHandlerStack.PopMouseMoveHandler();
                  mMouseMoveHandler = null;

                  if (mMouseLMouseDownHandler != null)
                        cc.KbMHandlerStack.PopMouseDownHandler();
                  mMouseLMouseDownHandler = null;

                  // Set by LMouseDown and cleared by LMouseUp, so it is normally null here unless
                  // a left press had no matching release.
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
            /// Restarts at step 1 and isolates the screw channel so the first click can only hit
            /// the external geometry; the saved view is restored in PostExecute.
            /// </summary>
            public override bool Execute(CommandContext cc)
            {
                  if (CanBeExecuted(cc) == false)
                  {
                        base.FireCommandEnded();
                        return false;
                  }

                  mStep = 1;
                  mCc = cc;

                  mStoredView = ((Sylenix.Graphics.Scene)cc.Scene).SaveView();
                  cc.Scene.HideAll();

                  if (mSelectedScrewChannel != null)
                        mCc.Scene.Show(mSelectedScrewChannel, true);

                  return true;
            }

            #endregion

            #region protected methods

            /// <summary>
            /// Builds a composite format with one optional digit per configured decimal; with 3
            /// digits it yields "{0:0.###}", so 1.5 prints as 1.5 and 1.23456 as 1.235.
            /// </summary>
            protected string FormatString
            {
                  get
                  {
                        StringBuilder sb = new StringBuilder();
                        sb.Append("{0:0.");
                        for (int count = 0; count < Globals.NrDecimalDigits(); count++)
                              sb.Append("#");
                        sb.Append("}");
                        return sb.ToString();
                  }
            }

            /// <summary>
            /// Moves the external geometry along its local Z so that the two picked points end up
            /// at the same height along the channel's main axis.
            /// </summary>
            public Matrix3d AlignExtGeoAndPartMovePoints()
            {
                  if (mSelectedPart == null || mSelectedScrewChannel == null)
                        return new Matrix3d();

                  Vector3d mainAxis = mSelectedScrewChannel.MainAxis;
                  // Orientation built from the main axis; its inverse rotates points into a frame
                  // whose Z runs along that axis, so only the Z difference has to be compared.
                  Matrix3d orientMatrix = Matrix3d.CreateFromVectorAndPoint(mainAxis, (Point3d)null);
                  Matrix3d orientInverted = orientMatrix.Inverse();

                  Matrix3d extGeomTrafo = mSelectedScrewChannel.ExternalGeometryTrafo;
                  // The external point goes through ExternalGeometryTrafo and the part point from
                  // world through the inverse part transformation, bringing both into the part
                  // frame before the axis rotation.
                  Point3d mp1eg = orientInverted * extGeomTrafo * mMovePointExtGeo;

                  Matrix3d partTrafoInv = mSelectedPart.PartToWorldTransformation.Inverse();
                  Point3d mp1pp = orientInverted * partTrafoInv * mMovePointPart;

                  // Example: part point at Z 5.0 and external point at Z 3.5 give a move of 1.5,
                  // later shown as "1.5" with the millimetre unit.
                  double mainAxisMoveLength = mp1pp.Z - mp1eg.Z;
                  Matrix3d trafo = Matrix3d.CreateMoveMatrix(new Vector3d(0, 0, mainAxisMoveLength));

                  mTrafoToString = string.Format(FormatString, mainAxisMoveLength);
                  return trafo;
            }

            /// <summary>
            /// Computes the angle about the main axis between the two picked points as seen from
            /// the external geometry's local origin, and returns a rotation by that angle about
            /// local Z through the local origin.
            /// </summary>
            public Matrix3d AlignExtGeoAndPartRotationPoints()
            {
                  if (mSelectedPart == null || mSelectedScrewChannel == null)
                        return new Matrix3d();

                  Vector3d mainAxis = mSelectedScrewChannel.MainAxis;
                  // Chain that maps external-geometry local coordinates to world, the same one
                  // used for the first pick; its inverse brings the world-space part point into
                  // the frame of the external point.
                  Matrix3d extGeomTrafo = ( mSelectedPart.NestedPartToWorldTransformation
                        * mSelectedPart.PartToNestedPartTransformation
                        * mSelectedPart.Part.BaseTransformation
                        * mSelectedScrewChannel.ExternalGeometryTrafo);
                  Matrix3d extGeomTrafoInv = extGeomTrafo.Inverse();
                  Point3d p1eg = mRotPointExtGeo;
                  Point3d p1pp = extGeomTrafoInv * mRotPointPart;
                  // Dropping Z projects both points onto the local XY plane so only their
                  // direction around the axis counts; since p1eg is the same object as
                  // mRotPointExtGeo, the stored point's Z is zeroed as well.
                  p1eg.Z = p1pp.Z = 0.0;

                  Vector3d axEG = new Vector3d(p1eg.X, p1eg.Y, p1eg.Z);
                  Vector3d axPP = new Vector3d(p1pp.X, p1pp.Y, p1pp.Z);
                  // The angle is measured with mainAxis as reference axis and reused unchanged as
                  // the rotation about local Z.
                  double rotAngle = axEG.AngleTo(axPP, mainAxis );
                  Point3d origin = new Point3d(0.0, 0.0, 0.0);
                  Vector3d axisZAxis = new Vector3d(0, 0, 1);  
                  Matrix3d trafo = Matrix3d.CreateRotationMatrix( rotAngle, axisZAxis, origin );
                  
                  mTrafoToString = string.Format(FormatString, rotAngle);
                  return trafo;
            }

            /// <summary>
            /// Same as the rotation-point alignment but compares the two picked patch normals
            /// instead of point positions, so the picked faces of both geometries end up facing the
            /// same way around the axis.
            /// </summary>
            public Matrix3d AlignExtGeoAndPartRotationPlanes()
            {
                  if (mSelectedPart == null || mSelectedScrewChannel == null)
                        return new Matrix3d();

                  Vector3d mainAxis = mSelectedScrewChannel.MainAxis;
                  Matrix3d orientMatrix = Matrix3d.CreateFromVectorAndPoint(mainAxis, (Point3d)null);
                  Matrix3d orientInverted = orientMatrix.Inverse();

                  Matrix3d extGeomTrafo = (mSelectedPart.NestedPartToWorldTransformation
                        * mSelectedPart.PartToNestedPartTransformation
                        * mSelectedPart.Part.BaseTransformation
                        * mSelectedScrewChannel.ExternalGeometryTrafo);

                  Matrix3d extGeomTrafoInv = extGeomTrafo.Inverse();
                  Vector3d axEG = mRotPointExtGeoSelVec;
                  // The part normal was picked in world coordinates and is brought into the
                  // external-geometry frame; the external normal is already in that frame.
                  Vector3d axPP = extGeomTrafoInv * mRotPointPartSelVec;
                  // axEG is the stored mRotPointExtGeoSelVec object itself, so zeroing its Z
                  // changes the stored normal too.
                  axEG.Z = axPP.Z = 0.0;
                  double rotAngle = axEG.AngleTo(axPP, mainAxis);

                  Vector3d axisZAxis = new Vector3d(0, 0, 1);
                  Matrix3d trafo = Matrix3d.CreateRotationMatrix(rotAngle, axisZAxis, new Point3d(0, 0, 0));
                  mTrafoToString = string.Format( FormatString, rotAngle );
                  return trafo;
            }

            /// <summary>
            /// Runs the Align method for mTransformationType only after both picks (mStep above 2);
            /// otherwise trafo stays the freshly constructed Matrix3d, which is non-null and
            /// therefore still composed onto the channel.
            /// </summary>
            public void TransformExternalGeometry()
            {
                  Matrix3d trafo = new Matrix3d();
                  switch (mTransformationType)
                  {
                        case TransformationType.Translation:
                              if (mStep > 2)
                                    trafo = AlignExtGeoAndPartMovePoints();
                              break;
                        case TransformationType.RotationPoint:
                              if (mStep > 2)
                                    trafo = AlignExtGeoAndPartRotationPoints();
                              break;
                        case TransformationType.RotationPlane:
                              if (mStep > 2)
                                    trafo = AlignExtGeoAndPartRotationPlanes();
                              break;
                  }
                  if (trafo != null)
                  {
                        // Multiplying on the right applies the correction in the external
                        // geometry's local frame, before its existing transformation, which is why
                        // each Align method works in that frame.
                        mSelectedScrewChannel.ExternalGeometryTrafo = mSelectedScrewChannel.ExternalGeometryTrafo * trafo;
                        switch (mTransformationType)
                        {
                              case TransformationType.Translation:
                                    // Translation results are labelled with the millimetre unit
                                    // string, both rotation cases with the degree unit string.
                                    commandMessage.SuccessMessage += " (" + mTrafoToString + " " + MultiLanguageUtil.TranslateStringID("Math_Millimeter_Short", "mm") + ")";
                                    break;
                              case TransformationType.RotationPoint:
                                    commandMessage.SuccessMessage += " (" + mTrafoToString + " " + MultiLanguageUtil.TranslateStringID("Math_Degrees_Short", "deg") + ")";
                                    break;
                              case TransformationType.RotationPlane:
                                    commandMessage.SuccessMessage += " (" + mTrafoToString + " " + MultiLanguageUtil.TranslateStringID("Math_Degrees_Short", "deg") + ")";
                                    break;
                        }

                        // Marks the command as successful with the value appended, and switches
                        // UpdateImmediately off at this point.
                        commandMessage.MessageType = CommandMessage.MessageTypeEnum.Success;
                        commandMessage.UpdateImmediately = false;
                  }
            }

            #endregion


            #region MouseEvents

            /// <summary>
            /// A pick test with a 4-pixel tolerance decides whether the point-out cursor is shown.
            /// </summary>
            public void MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e)
            {
                  object pick = ((Sylenix.Graphics.Scene)mCc.Scene).PickSelect((uint)e.X, (uint)e.Y, 4u);

                  if (pick != null && mPointOutCursor != null)
                        this.SetCursor(mPointOutCursor, e);
                  else
                        this.SetCursor(PathUtil.GetCursor(@"..\..\config\Cursors\", @"..\..\config\Cursors\"), 
                                       e);
            }

            /// <summary>
            /// Non-left buttons are passed to the context's default handler; a left press only arms
            /// LMouseUp, so the actual picking happens on release.
            /// </summary>
            public void LMouseDown( System.Object sender, System.Windows.Forms.MouseEventArgs e )
            {
                  if( e.Button != MouseButtons.Left )
                  {
                        if( mCc.Handler != null )
                              mCc.Handler.MouseDown(sender, e);
                        return;
                  }

                  this.mMouseLMouseUpHandler = new MouseEventHandler(LMouseUp);
                  this.mCc.KbMHandlerStack.PushMouseUpHandler(mMouseLMouseUpHandler);
            }

            /// <summary>
            /// Performs the pick for the current step on left release, always pops its own mouse-up
            /// handler afterwards, and finishes the command once both picks exist.
            /// </summary>
            public void LMouseUp( System.Object sender, System.Windows.Forms.MouseEventArgs e )
            {
                  System.Windows.Forms.MouseEventArgs mea = e;
                  if( mea.Button != MouseButtons.Left )
                  {
                        if( mCc.Handler != null )
                              mCc.Handler.MouseUp(sender, e);
                        return;
                  }

                  Vector3d n = null;
                  Point3d p = null;
                  Point3d origin = null;
                  Vector3d direction = null;

                  // If the part, its Part or the external geometry is missing, no pick is made and
                  // mStep stays unchanged, so the command keeps waiting.
                  if (mCc != null
                        && mSelectedPart != null && mSelectedPart.Part != null
                        && ExternalGeometry != null )
                  {
                        switch (mStep)
                        {
                              case 1:
                                    {
                                          ((Sylenix.Graphics.Scene)mCc.Scene).GetViewRayAt((uint)mea.X, (uint)mea.Y, out origin, out direction);
                                          // Same local-to-world chain as in the rotation Align
                                          // methods; its inverse maps the view ray into the
                                          // external geometry's local frame, so the pick results
                                          // are local.
                                          Matrix3d trafo =
                                                ( mSelectedPart.NestedPartToWorldTransformation
                                                  * mSelectedPart.PartToNestedPartTransformation
                                                  * mSelectedPart.Part.BaseTransformation
                                                  * mSelectedScrewChannel.ExternalGeometryTrafo);
                                          Matrix3d trafoInv = trafo.Inverse();
                                          origin = trafoInv * origin;
                                          direction = trafoInv * direction;

                                          switch (mTransformationType)
                                          {
                                                case TransformationType.Translation:
                                                      p = ExternalGeometry.CalculateMinimumIntersectionPoint(origin, direction);
                                                      if (p != null)
                                                      {
                                                            mStep = 2;
                                                            mMovePointExtGeo = p;
                                                            mRotPointExtGeoSelVec = direction;
                                                            base.InsertInformation(commandMessage.SupportMessage);
                                                      }
                                                      break;
                                                case TransformationType.RotationPoint:
                                                      p = ExternalGeometry.FindMinimumVertexPoint(origin, direction);
                                                      if (p != null)
                                                      {
                                                            mStep = 2;
                                                            mRotPointExtGeo = p;
                                                            mRotPointExtGeoSelVec = direction;
                                                            base.InsertInformation(commandMessage.SupportMessage);
                                                      }
                                                      break;
                                                case TransformationType.RotationPlane:
                                                      n = ExternalGeometry.FindMinimumPatchNormal(origin, direction);
                                                      // A zero-length normal is rejected, since it gives
                                                      // no direction to measure an angle from.
                                                      if (n != null && n.Length != 0)
                                                      {
                                                            mStep = 2;
                                                            mRotPointExtGeo = origin;
                                                            mRotPointExtGeoSelVec = n;
                                                            base.InsertInformation(commandMessage.SupportMessage);
                                                      }
                                                      break;
                                          }
                                          // After a successful first pick the screw channel is
                                          // hidden and the part shown, with every screw channel of
                                          // the part hidden as well, so the second click hits the
                                          // part surface.
                                          if (mStep == 2)
                                          {
                                                if( mSelectedScrewChannel != null )
                                                      mCc.Scene.Hide(mSelectedScrewChannel, true);

                                                if( mSelectedPart != null )
                                                {
                                                      mCc.Scene.Show(mSelectedPart, true);

                                                      if (mSelectedPart.Part != null)
                                                      {
                                                            ScrewChannel[] screwChannels = mSelectedPart.Part.GetAllScrewChannels();
                                                            if (screwChannels != null)
                                                            {
                                                                  foreach (ScrewChannel screwChannel in screwChannels)
                                                                  {
                                                                        if (screwChannel != null)
                                                                              mCc.Scene.Hide(screwChannel, true);
                                                                  }
                                                            }
                                                      }
                                                }
                                          }
                                    }
                                    break;

                              case 2:
                                    {
                                          ((Sylenix.Graphics.Scene)mCc.Scene).GetViewRayAt((uint)mea.X, (uint)mea.Y, out origin, out direction);
                                          switch (mTransformationType)
                                          {
                                                case TransformationType.Translation:
                                                      p = mSelectedPart.CalculateMinimumIntersectionPoint(origin, direction);
                                                      if (p != null)
                                                      {
                                                            mStep = 3;
                                                            mMovePointPart = p;
                                                            mMovePointPartSelVec = direction;
                                                            // Marks the picked part point with a blue marker
                                                            // tracked in mTmpEnts.
                                                            AddPointToScene(p);
                                                      }
                                                      break;
                                                case TransformationType.RotationPoint:
                                                      p = mSelectedPart.FindMinimumVertexPoint(origin, direction);
                                                      if (p != null)
                                                      {
                                                            mStep = 3;
                                                            mRotPointPart = p;
                                                            mRotPointPartSelVec = direction;
                                                            AddPointToScene(p);
                                                      }
                                                      break;
                                                case TransformationType.RotationPlane:
                                                      n = mSelectedPart.FindMinimumPatchNormal(origin, direction);
                                                      if (n != null && n.Length != 0)
                                                      {
                                                            mStep = 3;
                                                            mRotPointPart = origin;
                                                            mRotPointPartSelVec = n;
                                                      }
                                                      break;
                                          }
                                    }
                                    break;
                        }
                  }
                  // Popped on every release, matching the push in LMouseDown, whether or not a
                  // pick succeeded.
                  mCc.KbMHandlerStack.PopMouseUpHandler();
                  this.mMouseLMouseUpHandler = null;

                  // Only a successful second pick gets past step 2, so the command completes right
                  // after it.
                  if (mStep > 2) 
                  {
                        this.TransformExternalGeometry();
                        base.FireCommandEnded();
                  }
                  
            }

            #endregion

            #region KeyEvents

            /// <summary>
            /// Keys not handled by KeyStroke fall through to the context's default handler.
            /// </summary>
            public void KeyDown( System.Object sender, System.Windows.Forms.KeyEventArgs e )
            {
                  if( KeyStroke(e.KeyData) == false )
                  {
                        if( mCc.Handler != null )
                              mCc.Handler.KeyDown(sender, e);
                  }
            }

            /// <summary>
            /// Escape ends without changing the geometry; Return applies whatever
            /// TransformExternalGeometry computes from the picks made so far and ends; every other
            /// key returns false.
            /// </summary>
            public override bool KeyStroke(Keys keyData)
            {
                  switch (keyData)
                  {
                        case Keys.Escape:
                              base.FireCommandEnded();
                              return true;

                        case Keys.Return:
                              this.TransformExternalGeometry();
                              base.FireCommandEnded();
                              return true;
                  }
                  return false;
            }

            #endregion

            #region --------------------- Disposable Pattern Implementation -----------------------


            /// <summary>
            /// Guards Dispose so repeated calls or a later finalizer run reach base.Dispose only
            /// once.
            /// </summary>
            protected bool mHasBeenDisposed = false;

            /// <summary>
            /// Adds a blue point marker of edge length 6 to the scene and records it in mTmpEnts so
            /// PostExecute removes it.
            /// </summary>
            protected void AddPointToScene( Point3d p )
            {
                  if (p == null) return;

                  PointEntity pE = new PointEntity(p);
                  pE.Color = Color.Blue;
                  pE.EdgeLength = 6;
                  ((Sylenix.Graphics.Scene)mCc.Scene).AddEntity(pE);
                  mTmpEnts.Add(pE);
            }


            /// <summary>
            /// Finalizer path of the dispose pattern, passing false.
            /// </summary>
            ~AdjustExtGeoToInterface()
            {
                  Dispose( false );
            }

            /// <summary>
            /// Suppresses finalization after explicit disposal, so the finalizer does not run
            /// Dispose(false) later.
            /// </summary>
            public void Dispose()
            {
                  this.Dispose(true);
                  GC.SuppressFinalize( this );
            }

            protected override void Dispose( bool disposing )
            {
                  if (mHasBeenDisposed)
                        return;
                  mHasBeenDisposed = true;
                  base.Dispose(disposing);
            }

            #endregion
      }
}
