/*
 * Builds hover tooltips for objects in the dental scene. CreateToolTip picks the object under the
 * cursor and dispatches on its exact runtime type to one of the Info_ helpers. It shows the
 * returned text under a localized title, and an empty text suppresses the tooltip. The part,
 * preparation-line and screw-channel helpers share one pattern: take a local direction, fall back
 * to the base frame's Z axis when its length is zero, move it into world space, and format its
 * angles about the axes. The remaining helpers list stored sizes, each passed through
 * MathUtil.Floor with 2 and followed by a localized unit.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;


namespace qualaRen.AppLogic
{
    public class DentalToolTipHandler : valneVex.AppLogic.ToolTipHandler
    {
        /// <summary>
        /// Only forwards the graphics control to the base tooltip handler.
        /// </summary>
        public DentalToolTipHandler(CPF.GRV10.GRControl grControl) : base(grControl)
        { 
        }

        override public void CreateToolTip(Point pt)
        {
            try
            {
                // Without a command context or scene there is nothing to pick. The method returns
                // without showing or ending a tooltip and leaves mObjAtCursorPos unchanged.
                if (valneVex.Globals.GetCommandContext() == null || 
                    valneVex.Globals.GetCommandContext().Scene == null)
                {
                    return;
                }

                // The scene is cast to the Sylenix scene type to use its picking. A null result
                // means nothing lies under the cursor, which ends the tooltip below.
                object pickedObj = ((Sylenix.Graphics.Scene)valneVex.Globals.GetCommandContext().Scene).PickSelect((uint)pt.X, (uint)pt.Y, 4u);

                if (pickedObj != null)
                {
                    // GetType() == compares exact types. A subclass of any of these types
                    // therefore falls through to the final else and ends the tooltip instead of
                    // showing one.
                    if (pickedObj.GetType() == typeof(Sylenix.Dental.NestedPart))
                    {
                        string nPartInfo = Info_NestedPart(pickedObj as Sylenix.Dental.NestedPart);
                        // An empty info string shows nothing but also skips EndToolTip. For a
                        // nested part this happens when its Part is null. The tooltip title is the
                        // part's own name rather than a translated label.
                        if (nPartInfo != null && nPartInfo.Length > 0)
                        {
                            ShowToolTip(new valneVex.AppLogic.ToolTipInfo(
                                (pickedObj as Sylenix.Dental.NestedPart).Part.Name,
                                nPartInfo,
                                ToolTipIcon.Info,
                                pt));
                        }
                    }
                    else if (pickedObj.GetType() == typeof(Sylenix.Dental.PrepLine))
                    {
                        // The title of each branch from here on is a translated label with an
                        // English fallback, since these objects carry no name of their own.
                        string prepInfo = Info_PrepLine(pickedObj as Sylenix.Dental.PrepLine);
                        if (prepInfo != null && prepInfo.Length > 0)
                        {
                            ShowToolTip(new valneVex.AppLogic.ToolTipInfo(
                                valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Dental_PreparationLine", "Preparation line"),
                                prepInfo,
                                ToolTipIcon.Info,
                                pt));
                        }
                    }
                    else if (pickedObj.GetType() == typeof(Sylenix.Dental.ScrewChannel))
                    {
                        string screwChInfo = Info_ScrewChannel(pickedObj as Sylenix.Dental.ScrewChannel);
                        if (screwChInfo != null && screwChInfo.Length > 0)
                        {
                            ShowToolTip(new valneVex.AppLogic.ToolTipInfo(
                                valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Dental_ScrewChannel", "Screw channel"),
                                screwChInfo,
                                ToolTipIcon.Info,
                                pt));
                        }
                    }
                    else if (pickedObj.GetType() == typeof(Sylenix.Dental.MillBoundary))
                    {
                        string millBoundInfo = Info_MillBoundary(pickedObj as Sylenix.Dental.MillBoundary);
                        if (millBoundInfo != null && millBoundInfo.Length > 0)
                        {
                            ShowToolTip(new valneVex.AppLogic.ToolTipInfo(
                                valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Milling_Boundary", "Milling boundary"),
                                millBoundInfo,
                                ToolTipIcon.Info,
                                pt));
                        }
                    }
                    else if (pickedObj.GetType() == typeof(Sylenix.Dental.Connector))
                    {
                        string connectorInfo = Info_Connector(pickedObj as Sylenix.Dental.Connector);
                        if (connectorInfo != null && connectorInfo.Length > 0)
                        {
                            ShowToolTip(new valneVex.AppLogic.ToolTipInfo(
                                valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Milling_Connector", "Connector"),
                                connectorInfo,
                                ToolTipIcon.Info,
                                pt));
                        }
                    }
                    else if (pickedObj.GetType() == typeof(Sylenix.Dental.SinterPin))
                    {
                        string sinterPinInfo = Info_Sinterpin(pickedObj as Sylenix.Dental.SinterPin);
                        if (sinterPinInfo != null && sinterPinInfo.Length > 0)
                        {
                            ShowToolTip(new valneVex.AppLogic.ToolTipInfo(
                                valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Milling_SinteringPin", "Sintering pin"),
                                sinterPinInfo,
                                ToolTipIcon.Info,
                                pt));
                        }
                    }
                    else if (pickedObj.GetType() == typeof(Sylenix.Dental.SinterFrame))
                    {
                        string sinterFrameInfo = Info_Sinterframe(pickedObj as Sylenix.Dental.SinterFrame);
                        if (sinterFrameInfo != null && sinterFrameInfo.Length > 0)
                        {
                            ShowToolTip(new valneVex.AppLogic.ToolTipInfo(
                                valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Milling_SinteringFrame", "Sinter frame"),
                                sinterFrameInfo,
                                ToolTipIcon.Info,
                                pt));
                        }
                    }
                    else
                    {
                        // A picked object of any type not listed above closes the tooltip.
                        EndToolTip();
                    }
                }
                else
                {
                    EndToolTip();
                }

                // Set on every pass that reaches this point, including a null pick, so the base
                // class holds the latest pick even when no tooltip is shown.
                valneVex.AppLogic.ToolTipHandler.mObjAtCursorPos = pickedObj;
            }
            catch (Exception ex)
            {
                // An exception from picking or from building the text is reported in a message box
                // instead of reaching the caller.
                valneVex.Globals.ShowMessageBox(ex.Message, "hyperDENT", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }          
        }

        /// <summary>
        /// Reports the largest per-axis insertion angle over the part's occlusal direction, all its
        /// prep lines and all its screw channels, then the occlusal angles alone. Example: occlusal
        /// (10, 5, 0), one prep line (3, 12, 0) and one screw channel (8, 2, 20) give a maximum of
        /// (10, 12, 20). The occlusal section still shows (10, 5, 0).
        /// </summary>
        string Info_NestedPart(Sylenix.Dental.NestedPart nPart)
        {
            StringBuilder info = new StringBuilder();

            if (nPart != null && nPart.Part != null)
            {
                // Seed for the component-wise maximum; each direction checked below can only raise
                // its components.
                Sylenix.Geo.Vector3d maxAngles = new Sylenix.Geo.Vector3d();

                Sylenix.Geo.Matrix3d partToBaseTransform = nPart.Part.BaseTransformation;
                Sylenix.Geo.Matrix3d partToWorldTransform = nPart.PartToWorldTransformation;

                // Get the insert direction of the model
                Sylenix.Geo.Vector3d partInsertDir = nPart.Part.OcclusalInsertionDirection;
                // If no insert direction was set calculate the insert direction from the base transformation
                if (partInsertDir.Length == 0.0)
                {
                    // A zero-length occlusal direction counts as unset. The inverse base
                    // transformation maps the base frame's Z axis into part coordinates, and that
                    // vector stands in for it. The occlusal section at the end then reports this
                    // fallback direction.
                    partInsertDir = partToBaseTransform.Inverse() * new Sylenix.Geo.Vector3d(0,0,1);
                }

                // Transform the insert direction into world coordinates
                Sylenix.Geo.Vector3d insertDirWorld = partToWorldTransform * partInsertDir;

                // Calculate the insert dir angles
                Sylenix.Geo.Vector3d insertDirAnglesAroundAxis = GeometricUtilities.CalculateInsertDirAnglesAroundAxis(insertDirWorld);

                // The part's own angles are folded in first, so a part with no prep lines or screw
                // channels reports its occlusal angles as the maximum.
                maxAngles.X = Math.Max(maxAngles.X, insertDirAnglesAroundAxis.X);
                maxAngles.Y = Math.Max(maxAngles.Y, insertDirAnglesAroundAxis.Y);
                maxAngles.Z = Math.Max(maxAngles.Z, insertDirAnglesAroundAxis.Z);

                // Iterate over all prep lines
                Sylenix.Dental.PrepLine[] prepLines = nPart.Part.GetPrepLines();

                // A null array is skipped, and so is each null entry inside it, leaving the
                // maximum as it was.
                if (prepLines != null)
                {
                    foreach (Sylenix.Dental.PrepLine pl in prepLines)
                    {
                        if (pl != null)
                        {
                            // Get the insert direction of the prepline
                            insertDirWorld = pl.InsertionDirection;
                            // If no insert direction was set calculate the insert direction from the base transformation
                            if (insertDirWorld.Length == 0.0)
                            {
                                // Same fallback as for the part. Despite its name, insertDirWorld
                                // holds a part-local vector until the transform two steps below.
                                insertDirWorld = partToBaseTransform.Inverse() * new Sylenix.Geo.Vector3d(0, 0, 1);
                            }

                            // Now transform the insertion direction from local into world coordinates
                            insertDirWorld = partToWorldTransform * insertDirWorld;

                            // Calculate the insert dir angles
                            Sylenix.Geo.Vector3d prepAngles = GeometricUtilities.CalculateInsertDirAnglesAroundAxis(insertDirWorld);

                            // Every prep line can raise each axis on its own, so the three maxima
                            // may come from different prep lines.
                            maxAngles.X = Math.Max(maxAngles.X, prepAngles.X);
                            maxAngles.Y = Math.Max(maxAngles.Y, prepAngles.Y);
                            maxAngles.Z = Math.Max(maxAngles.Z, prepAngles.Z);
                        }
                    }
                }

                // Iterate over all screw channels
                Sylenix.Dental.ScrewChannel[] screwChannels = nPart.Part.GetAllScrewChannels();

                if (screwChannels != null)
                {
                    foreach (Sylenix.Dental.ScrewChannel sc in screwChannels)
                    {
                        if (sc != null)
                        {
                            // Get the main axis of the screw channel
                            insertDirWorld = sc.MainAxis;
                            // If no main axis was set calculate the insert direction from the base transformation
                            if (insertDirWorld.Length == 0.0)
                            {
                                // Screw channels contribute their main axis under the same
                                // zero-length fallback as the prep lines.
                                insertDirWorld = partToBaseTransform.Inverse() * new Sylenix.Geo.Vector3d(0, 0, 1);
                            }

                            // Now transform the insertion direction from local into world coordinates
                            insertDirWorld = partToWorldTransform * insertDirWorld;

                            // Calculate the insert dir angles
                            Sylenix.Geo.Vector3d screwAngles = GeometricUtilities.CalculateInsertDirAnglesAroundAxis(insertDirWorld);

                            maxAngles.X = Math.Max(maxAngles.X, screwAngles.X);
                            maxAngles.Y = Math.Max(maxAngles.Y, screwAngles.Y);
                            maxAngles.Z = Math.Max(maxAngles.Z, screwAngles.Z);
                        }
                    }
                }

                // Add the max insert dir angles to the info string
                info.Append("\n");
                info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("TT_MaxInsertDirAngles", "Maximum insertion direction angles") + ":\n");
                // Formats the accumulated maxima, which combine the part, its prep lines and its
                // screw channels.
                info.Append(GeometricUtilities.GetFormattedInsertDirAngleInfo(maxAngles));

                // Add the occlusal insert dir angles to the info string
                if (partInsertDir != null && partInsertDir.Length > 0)
                {
                    // Reached when the occlusal direction or its fallback has a positive length.
                    // insertDirAnglesAroundAxis still holds the part's own angles, because the
                    // loops above wrote to separate variables.
                    info.Append("\n\n");
                    info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("TT_OccInsertDir", "Occlusal insertion direction") + ":\n");
                    info.Append(GeometricUtilities.GetFormattedInsertDirAngleInfo(insertDirAnglesAroundAxis));
                }
            }

            // Empty when the nested part or its Part is null, which makes CreateToolTip show
            // nothing.
            return info.ToString();
        }

        string Info_PrepLine(Sylenix.Dental.PrepLine prep)
        {
            StringBuilder info = new StringBuilder();

            if (prep != null)
            {
                // The owning part is looked up in the command context's model. If it is not a
                // NestedPart, the as-cast gives null and the text stays empty.
                Sylenix.Dental.NestedPart nPart = valneVex.Globals.GetCommandContext().Model.FindPartOf(prep) as Sylenix.Dental.NestedPart;

                if (nPart != null && nPart.Part != null)
                {
                    // Now transform the insertion direction into world coordinates
                    Sylenix.Geo.Vector3d insertDirWorld = prep.InsertionDirection;

                    if (insertDirWorld.Length == 0.0)
                    {
                        // A zero-length insertion direction falls back to the base frame's Z axis,
                        // the same way Info_NestedPart handles it.
                        insertDirWorld = nPart.Part.BaseTransformation.Inverse() * new Sylenix.Geo.Vector3d(0, 0, 1); ;
                    }

                    // The world transform of the owning nested part applies, so the angles reflect
                    // the part as placed.
                    insertDirWorld = nPart.PartToWorldTransformation * insertDirWorld;
                    
                    // Calculate the insert dir angles
                    Sylenix.Geo.Vector3d insertDirAnglesAroundAxis = GeometricUtilities.CalculateInsertDirAnglesAroundAxis(insertDirWorld);

                    // Add the insert dir angles to the info string
                    info.Append("\n");
                    info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Form_Operation_FeatureDetect_InsertDir", "Insertion direction") + ":\n" + GeometricUtilities.GetFormattedInsertDirAngleInfo(insertDirAnglesAroundAxis));

                    // Show the type/category of the preplines too:
                    info.Append("\n\n");
                    // CLIP lines show their Category name untranslated. Every other type looks up
                    // "Dental_" plus its type name and falls back to the bare name, so a type
                    // named Foo uses the key Dental_Foo.
                    if (prep.Type == Sylenix.Dental.PrepLineType.CLIP)
                    {
                        info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("General_Category", "Category"));
                        info.Append(": ");
                        info.Append(prep.Category.ToString());
                    }
                    else
                    {
                        info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("General_Type", "Type"));
                        info.Append(": ");
                        info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Dental_" + prep.Type.ToString(), prep.Type.ToString()));
                    }
                }
            }

            return info.ToString();
        }


        string Info_ScrewChannel(Sylenix.Dental.ScrewChannel screwChannel)
        {
            StringBuilder info = new StringBuilder();

            if (screwChannel != null)
            {
                // The owning part is found the same way as for prep lines; without a NestedPart
                // the tooltip text stays empty.
                Sylenix.Dental.NestedPart nPart = valneVex.Globals.GetCommandContext().Model.FindPartOf(screwChannel) as Sylenix.Dental.NestedPart;

                if (nPart != null && nPart.Part != null)
                {
                    // Now transform the insertion direction into world coordinates
                    Sylenix.Geo.Vector3d insertDirWorld = screwChannel.MainAxis;

                    // A main axis of zero length falls back to the base frame's Z axis, as in the
                    // other helpers.
                    if (insertDirWorld.Length == 0.0)
                    {
                        insertDirWorld = nPart.Part.BaseTransformation.Inverse() * new Sylenix.Geo.Vector3d(0, 0, 1); ;
                    }

                    insertDirWorld = nPart.PartToWorldTransformation * insertDirWorld;
                    
                    // Calculate the insert dir angles
                    Sylenix.Geo.Vector3d insertDirAnglesAroundAxis = GeometricUtilities.CalculateInsertDirAnglesAroundAxis(insertDirWorld);

                    // Add the insert dir angles to the info string
                    info.Append("\n");
                    info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Form_Operation_FeatureDetect_InsertDir", "Insertion direction") + ":\n" + GeometricUtilities.GetFormattedInsertDirAngleInfo(insertDirAnglesAroundAxis));

                    // Add diameter info
                    info.Append("\n\n");
                    info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Form_Operation_FeatureDetect_MinMaxDiameter", "Min/Max diameter"));
                    info.Append(": ");
                    // Both diameters are scaled by the part-to-world transformation, so they
                    // describe the part as placed. Calling ToString without a format provider
                    // makes the decimal separator follow the current culture.
                    info.Append(landaRex.MathUtil.Floor(screwChannel.GetScaledMinDiameter(nPart.PartToWorldTransformation), 2).ToString());
                    info.Append(" / ");
                    info.Append(landaRex.MathUtil.Floor(screwChannel.GetScaledMaxDiameter(nPart.PartToWorldTransformation), 2).ToString());
                    info.Append(" ");
                    info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Math_Millimeter_Short", "mm"));
                }
            }

            return info.ToString();
        }

        /// <summary>
        /// No owning part is looked up and no transformation is applied. Category, boundary type
        /// and XY allowance are shown as stored.
        /// </summary>
        string Info_MillBoundary(Sylenix.Dental.MillBoundary millBound)
        {
            StringBuilder info = new StringBuilder();

            if (millBound != null)
            {
                info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("General_Category", "Category"));
                info.Append(": ");
                // The category is its raw ToString name without translation, as with CLIP prep
                // lines.
                info.Append(millBound.Category.ToString());

                info.Append("\n");
                info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Form_Operation_FeatureDetect_PlaneBoundType", "Abutment basis geometry"));
                info.Append(": ");
                // BoundaryType is appended as it is, untranslated.
                info.Append(millBound.BoundaryType);

                info.Append("\n");
                info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Form_Operation_FeatureDetect_XYOffset", "XY allowance"));
                info.Append(": ");
                // The XY allowance is shown in millimetres after MathUtil.Floor with 2, like every
                // length in these tooltips.
                info.Append(landaRex.MathUtil.Floor(millBound.XYOffset, 2).ToString());
                info.Append(" ");
                info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Math_Millimeter_Short", "mm"));
            }

            return info.ToString();
        }


        /// <summary>
        /// Two lines: diameter in millimetres and angle in degrees, both read directly from the
        /// connector without any transformation.
        /// </summary>
        string Info_Connector(Sylenix.Dental.Connector connector)
        {
            StringBuilder info = new StringBuilder();

            if (connector != null)
            {
                info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Math_Diameter", "Diameter"));
                info.Append(": ");
                info.Append(landaRex.MathUtil.Floor(connector.Diameter, 2).ToString());
                info.Append(" ");
                info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Math_Millimeter_Short", "mm"));

                info.Append("\n");
                info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Math_Angle", "Angle"));
                info.Append(": ");
                // The angle goes through the same MathUtil.Floor call as the lengths; only the
                // unit label changes to degrees.
                info.Append(landaRex.MathUtil.Floor(connector.Angle, 2).ToString());
                info.Append(" ");
                info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Math_Degrees_Short", "deg"));
            }

            return info.ToString();
        }
  
        /// <summary>
        /// Uses the same layout and labels as Info_Connector, applied to a sintering pin.
        /// </summary>
        string Info_Sinterpin(Sylenix.Dental.SinterPin sinterPin)
        {
            StringBuilder info = new StringBuilder();

            if (sinterPin != null)
            {
                info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Math_Diameter", "Diameter"));
                info.Append(": ");
                info.Append(landaRex.MathUtil.Floor(sinterPin.Diameter, 2).ToString());
                info.Append(" ");
                info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Math_Millimeter_Short", "mm"));

                info.Append("\n");
                info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Math_Angle", "Angle"));
                info.Append(": ");
                info.Append(landaRex.MathUtil.Floor(sinterPin.Angle, 2).ToString());
                info.Append(" ");
                info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Math_Degrees_Short", "deg"));
            }

            return info.ToString();
        }

        /// <summary>
        /// Always lists wall thickness, base height and extended width. The two support-plate
        /// values follow only when the frame uses a support plate.
        /// </summary>
        string Info_Sinterframe(Sylenix.Dental.SinterFrame sinterFrame)
        {
            StringBuilder info = new StringBuilder();

            if (sinterFrame != null)
            {
                info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Form_Operation_SetScrewChannelConnectors_WallThickness", "Wall thickness"));
                info.Append(": ");
                info.Append(landaRex.MathUtil.Floor(sinterFrame.WallThickness, 2).ToString());
                info.Append(" ");
                info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Math_Millimeter_Short", "mm"));

                info.Append("\n");
                info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Form_Operation_SetSinterFrame_BaseHeight", "Base height"));
                info.Append(": ");
                info.Append(landaRex.MathUtil.Floor(sinterFrame.BaseHeight, 2).ToString());
                info.Append(" ");
                info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Math_Millimeter_Short", "mm"));

                info.Append("\n");
                info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Form_Operation_SetSinterFrame_BaseExtendedWidth", "Extended width"));
                info.Append(": ");
                info.Append(landaRex.MathUtil.Floor(sinterFrame.BaseExtendedWidth, 2).ToString());
                info.Append(" ");
                info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Math_Millimeter_Short", "mm"));

                // Without a support plate the tooltip ends after the extended width, so the text
                // has three lines instead of five.
                if (sinterFrame.UsesSupportPlate)
                {
                    info.Append("\n");
                    info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Form_Operation_SetSinterFrame_SupportPlateThickness", "Support plate thickness"));
                    info.Append(": ");
                    info.Append(landaRex.MathUtil.Floor(sinterFrame.SupportPlateThickness, 2).ToString());
                    info.Append(" ");
                    info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Math_Millimeter_Short", "mm"));

                    info.Append("\n");
                    info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Form_Operation_SetSinterFrame_SupportPlateCenterOffset", "Support plate center offset"));
                    info.Append(": ");
                    info.Append(landaRex.MathUtil.Floor(sinterFrame.SupportPlateCenterOffset, 2).ToString());
                    info.Append(" ");
                    info.Append(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Math_Millimeter_Short", "mm"));
                }
            }
            return info.ToString();
        }
       }
}
