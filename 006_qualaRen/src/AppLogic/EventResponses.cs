/*
 * Keeps the scene's view pre-rotation and camera in step with the current fixture type and project
 * view mode, switches blank and fixture visibility for laser sintering models, and builds the
 * blank that belongs to a laser sintering machine. FixtureChanged and HandleProjectTypeOrientation
 * work the same way. They read the current pre-rotation, store the new one, turn the camera back
 * by the old angle and forward by the new one about the origin, and then invalidate the scene.
 * HandleProjectTypeView picks a view mode, applies orientation and then visibility, and records
 * the mode in the static mLastProjectTypeView. UpdateProjectTypeView replays that mode, and the
 * CurrentLSMachine setter reads it to decide whether to zoom. All state is reached through
 * Globals' command context and scene.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Graphics;
using Sylenix.Utils;

using valneVex.AppLogic;
using valneVex.Commands;

using InfoBox;

namespace qualaRen.AppLogic
{
    public class EventResponses
    {
        /// <summary>
        /// View mode applied by the last HandleProjectTypeView call; it is static, so it is shared
        /// by every caller. UpdateProjectTypeView replays it, and the CurrentLSMachine setter
        /// checks it before ZoomAll.
        /// </summary>
        private static ProjectTypeView mLastProjectTypeView;

        #region Event-EventResponses

        /// <summary>
        /// A null fixture, a fixture whose Type is not a FixtureType, or a false "usedevview"
        /// setting all leave the target at angle 0 about Z. Any rotation from a previous fixture is
        /// then undone.
        /// </summary>
        public static void FixtureChanged(Fixture fixture)
        {
            if (Globals.GetCommandContext() != null && Globals.GetCommandContext().Scene != null)
            {
                double preAngle = 0.0;
                double newPreAngle = 0.0;

                Vector3d preAxis = new Vector3d(0.0, 0.0, 1.0);
                Vector3d newPreAxis = new Vector3d(0.0, 0.0, 1.0);

                preAngle = Globals.GetCommandContext().Scene.GetViewPreAngle();
                preAxis = Globals.GetCommandContext().Scene.GetViewPreAxis();

                // A missing AppGlobals instance or a missing "usedevview" entry counts as true. A
                // stored value that is not a bool makes the cast throw.
                bool useDevView = (AppGlobals.Instance() != null && AppGlobals.Instance().GetValue("usedevview") != null) ? (bool)AppGlobals.Instance().GetValue("usedevview") : true;

                // vectors for zeroing view before adjustment
                Globals.GetCommandContext().Scene.SetViewPreRotation(0.0, new Vector3d(0.0, 0.0, 1.0));

                // vector for view after adjustment
                newPreAngle = 0.0;
                newPreAxis = new Vector3d(0.0, 0.0, 1.0);

                if (useDevView && fixture != null)
                {
                    FixtureType fixtureType = fixture.Type as FixtureType;
                    if (fixtureType != null)
                    {
                        Globals.GetCommandContext().Scene.SetViewPreRotation(fixtureType.ViewPreRotationAngle, fixtureType.ViewPreRotationAxis);

                        newPreAngle = fixtureType.ViewPreRotationAngle;
                        newPreAxis = fixtureType.ViewPreRotationAxis;
                    }
                }

                // The camera is only turned when the angle or an axis component differs, using
                // exact double comparison. Example: old 180 about (1,0,0) and new 0 about (0,0,1)
                // gives one RotateCamera by -180 about (1,0,0), and the second rotation is skipped
                // because its angle is 0.
                if (preAngle != newPreAngle || (preAxis.X != newPreAxis.X || preAxis.Y != newPreAxis.Y || preAxis.Z != newPreAxis.Z))
                {
                    //reset view
                    if (preAngle != 0.0)
                    {
                        // Undoing the old angle first brings the camera back to the unrotated
                        // state; without it the new rotation would stack on top of the old one.
                        Globals.GetCommandContext().Scene.RotateCamera(preAxis, -preAngle, new Point3d(0.0, 0.0, 0.0), false);
                    }

                    // rotate view to orientation of selected model type
                    if (newPreAngle != 0.0)
                    {
                        Globals.GetCommandContext().Scene.RotateCamera(newPreAxis, newPreAngle, new Point3d(0.0, 0.0, 0.0), false);
                    }

                    // Unlike HandleProjectTypeOrientation, the scene is invalidated and the view
                    // vector info refreshed only when the orientation actually changed.
                    Globals.GetCommandContext().Scene.raise_SceneInvalid();

                    if (Globals.GetApplicationForm() != null)
                    {
                        Globals.GetApplicationForm().UpdateViewVectorInfo();
                    }
                }
            }
        }

        /// <summary>
        /// LaserExtraInv maps to Universal and every other project type to None, except a new
        /// LaserSintering model, which maps to LaserSintering. Example: a LaserSintering project
        /// with newModel false gets None, so its blank is hidden and its fixture shown.
        /// </summary>
        public static void HandleProjectTypeView(ProjectType projectType, bool newModel)
        {
            ProjectTypeView prTypeOrientation = projectType == ProjectType.LaserExtraInv ? ProjectTypeView.Universal : ProjectTypeView.None;

            if (newModel)
            {
                //Default for new models
                mLastProjectTypeView = ProjectTypeView.None;

                if (projectType == ProjectType.LaserSintering)
                {
                    mLastProjectTypeView = ProjectTypeView.LaserSintering;
                    prTypeOrientation = ProjectTypeView.LaserSintering;
                }
            }

            // Orientation is applied before visibility, and both receive the mode as a parameter.
            // The field is overwritten afterwards with the same mode.
            HandleProjectTypeOrientation(prTypeOrientation);
            HandleProjectTypeBlankRepresentation(prTypeOrientation);

            mLastProjectTypeView = prTypeOrientation;
        }       

        /// <summary>
        /// Reapplies the stored mode without looking at the project type again.
        /// </summary>
        public static void UpdateProjectTypeView()
        {            
            HandleProjectTypeOrientation(mLastProjectTypeView);
            HandleProjectTypeBlankRepresentation(mLastProjectTypeView);
        }

        /// <summary>
        /// Only LaserSintering sets a new pre-rotation, 180 degrees about X. Every other mode keeps
        /// the current pre-rotation, so the camera is not turned. When a scene exists, the scene is
        /// invalidated and the view vector info refreshed in every case.
        /// </summary>
        public static void HandleProjectTypeOrientation(ProjectTypeView prTypeOrientation)
        {
            double currentPreAngle = 0.0;
            double newPreAngle = 0.0;

            Vector3d currentPreAxis = new Vector3d(0.0, 0.0, 1.0);
            Vector3d newPreAxis = new Vector3d(0.0, 0.0, 1.0);

            if (Globals.GetCommandContext() != null && Globals.GetCommandContext().Scene != null)
            {
                currentPreAngle = Globals.GetCommandContext().Scene.GetViewPreAngle();
                currentPreAxis = Globals.GetCommandContext().Scene.GetViewPreAxis();

                if (prTypeOrientation == ProjectTypeView.LaserSintering)
                {
                    newPreAngle = 180.0;
                    newPreAxis = new Vector3d(1, 0, 0);
                }
                else
                {
                    //The view of a blank should be equal to the pre scene stock view (defined in sceneproperties of the universal device)
                    //Therefore we do not have to rotate a blank project
                    newPreAngle = currentPreAngle;
                    newPreAxis = currentPreAxis;
                }

                // The new pre-rotation is stored before the camera turns, so GetViewPreAngle and
                // GetViewPreAxis already return the target values.
                Globals.GetCommandContext().Scene.SetViewPreRotation(newPreAngle, newPreAxis);

                // Example: current 0 about Z and mode LaserSintering skips the undo because the
                // angle is 0, then rotates 180 about (1,0,0). For other modes new equals current,
                // so this block is skipped.
                if (currentPreAngle != newPreAngle || (currentPreAxis.X != newPreAxis.X || currentPreAxis.Y != newPreAxis.Y || currentPreAxis.Z != newPreAxis.Z))
                {
                    //reset view
                    if (currentPreAngle != 0.0)
                    {
                        Globals.GetCommandContext().Scene.RotateCamera(currentPreAxis, -currentPreAngle, new Point3d(0.0, 0.0, 0.0), false);
                    }

                    // rotate view to orientation of selected model type
                    if (newPreAngle != 0.0)
                    {
                        Globals.GetCommandContext().Scene.RotateCamera(newPreAxis, newPreAngle, new Point3d(0.0, 0.0, 0.0), false);
                    }
                }

                Globals.GetCommandContext().Scene.raise_SceneInvalid();

                if (Globals.GetApplicationForm() != null)
                {
                    Globals.GetApplicationForm().UpdateViewVectorInfo();
                }
            }
        }

        /// <summary>
        /// Overwrites blank representation in lasersintering mode
        /// </summary>
        public static void HandleProjectTypeBlankRepresentation(ProjectTypeView prTypeOrientation)
        {
            // Models whose own project type is not LaserSintering keep their current visibility.
            // The scene itself is not checked here.
            if (Globals.GetCommandContext() == null || Globals.GetCommandContext().Model == null || Globals.GetCommandContext().Model.GetProjectType() != ProjectType.LaserSintering)
                return;

            Blank blank  = Globals.GetCommandContext().Model.GetBlank();
            Fixture fixture = Globals.GetCommandContext().Model.GetFixture();

            // The LaserSintering view shows the blank and hides the fixture; any other mode
            // reverses this. A null blank or fixture is simply skipped.
            if (prTypeOrientation == ProjectTypeView.LaserSintering)
            {
                if (blank != null)
                {
                    Globals.GetCommandContext().Scene.Show(blank, false);
                }

                if (fixture != null)
                {
                    Globals.GetCommandContext().Scene.Hide(fixture, false);
                }
            }
            else
            {
                if (blank != null)
                {
                    Globals.GetCommandContext().Scene.Hide(blank, false);
                }

                if (fixture != null)
                {
                    Globals.GetCommandContext().Scene.Show(fixture, false);
                }                
            }
        }

        #endregion Event-EventResponses

        /// <summary>
        /// The getter returns null when there is no command context or no model.
        /// </summary>
        public static LSMachine CurrentLSMachine
        {
            get
            {
                if(Globals.GetCommandContext() != null && Globals.GetCommandContext().Model != null)
                    return Globals.GetCommandContext().Model.GetLSMachine();

                return null;
            }
            // A null value, or a machine whose Type is not an LSMachineType, leaves blank null,
            // and that null is still set on the model together with the machine. Otherwise a blank
            // type whose name matches the machine type is reused, or a new one is built from the
            // machine type's material, color, polyline, extrusion depth and transparency.
            set
            {
                //Create blank
                LSMachine machine = value;
                LSMachineType machineType = machine != null ? machine.Type as LSMachineType : null;
                Blank blank = null;

                if (machineType != null)
                {
                    BlankTypeSet blankTypeSet = new BlankTypeSet();
                    BlankType blankType = null;
                    BlankType[] blankTypes = blankTypeSet.GetAll(Globals.GetCommandContext().Model);

                    if (blankTypes != null && blankTypes.Length > 0)
                    {
                        // The first entry whose name equals the machine type name wins; null
                        // entries are skipped.
                        foreach(var type in blankTypes)
                        {
                            if(type != null && type.Name == machineType.Name)
                            {
                                blankType = type;
                                break;
                            }
                        }
                    }

                    if (blankType == null)
                    {
                        //Create precondition
                        Material material = machineType.Material;

                        // A missing material or color shows an error and returns before the model
                        // is touched, so the previous blank and machine stay in place.
                        if (material == null)
                        {
                            Globals.ShowMessageBox("No valid material defined in laser sintering machine.", MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Hand);
                            return;
                        }

                        Sylenix.Dental.Color color = machineType.Color;
                        if (color == null)
                        {
                            Globals.ShowMessageBox("No valid color defined in laser sintering machine.", MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Hand);
                            return;
                        }

                        //Create blank geometry
                        BlankGeometrySet geomSet = new BlankGeometrySet();
                        BlankGeometry blankGeom = null;
                        BlankGeometry[] geoms = geomSet.GetAll(Globals.GetCommandContext().Model);

                        if (geoms != null && geoms.Length > 0)
                        {
                            foreach(var geom in geoms)
                            {
                                if(geom != null && geom.Name == machineType.Name)
                                {
                                    blankGeom = geom;
                                    break;
                                }
                            }
                        }

                        // A geometry found by name is reused unchanged. Only a newly created
                        // extrusion gets the machine type's FixtureMesh attached and is then
                        // removed from the set again.
                        if (blankGeom == null)
                        {
                            blankGeom = geomSet.CreateNewExtrusion(machineType.Name, machineType.ModelPolyline, machineType.ModelExtDepth);
                            if (machineType.FixtureMesh != null)
                            {
                                blankGeom.Attachment = machineType.FixtureMesh;
                            }

                            //Remove from model, needed to be undoable
                            geomSet.RemoveBlankGeometry(blankGeom);
                        }

                        //Create blank type
                        blankType = blankTypeSet.CreateNewBlankType(machineType.Name, material, blankGeom, color, color, machineType.Transparency);

                        //Remove from model, needed to be undoable
                        blankTypeSet.RemoveBlankType(blankType);
                    }

                    //Create blank
                    String name = machineType.Name + "_" + Crc32.Crc32FromString(Guid.NewGuid().ToString());
                    // Because the name appends a CRC32 of a fresh GUID string to the machine type
                    // name, repeated calls for the same machine normally give blanks with
                    // different names, even when they share one blank type.
                    blank = new Blank(blankType, name);
                }

                // The blank is set before the machine. Both are set only when a model is loaded.
                if (Globals.GetCommandContext().Model != null)
                {
                    Globals.GetCommandContext().Model.SetBlank(blank);
                    Globals.GetCommandContext().Model.SetLSMachine(machine);
                }

                if (Globals.GetApplicationForm() != null)
                {
                    // The background text is refreshed even when no model was loaded and nothing
                    // was set.
                    Globals.GetApplicationForm().UpdateBackgroundText();                    
                }

                // zoom to fit in view "Laser Sintering"
                if (mLastProjectTypeView == ProjectTypeView.LaserSintering)
                {
                    // Zooming only happens when the last applied view mode was LaserSintering.
                    Globals.GetCommandContext().Scene.ZoomAll();
                }
            }
        }      
    }
}
