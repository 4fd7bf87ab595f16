/*
 * Minimises the machining inclinations of the part held by the base class, then optionally aligns
 * and locks its tilt axis. The constructor stores the settings and axis choices. Execute turns the
 * axis choice into a unit direction and makes up to three part calls in a fixed order: optimise,
 * align, lock. Unlike the axis rotation command, it opens no undo transaction. Errors are shown in
 * a message box and marked as Error, and each run fires the command-ended event once.
 */
using System;
using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.Windows.Dialogs;
using valneVex.Components;
using Sylenix.Geo;
using Sylenix.Dental;
using Sylenix.Utils;

namespace qualaRen.Commands
{
    public class MinimizeInclination : PartTrafo
    {
        private double mAngleLimits = 20;
        private double mAngleStep = 1;
        private ERotAxis mRotAxis;
        private bool mLockAxis;
        /// <summary>
        /// When true, the optimisation is limited to rotations about the chosen direction; Execute
        /// clears it when the axis is NoOptimize.
        /// </summary>
        private bool mTiltAroundRotAxisOnly;

        // -------------------------------------------------------------------
        public MinimizeInclination(double angleLimits,
                                    double angleStep,
                                    ERotAxis rotAxis,
                                    bool tiltAroundRotAxisOnly,
                                    bool lockAxis)
        {
            mAngleLimits = angleLimits;
            mAngleStep = angleStep;
            mRotAxis = rotAxis;
            mLockAxis = lockAxis;
            mTiltAroundRotAxisOnly = tiltAroundRotAxisOnly;
            commandMessage.UpdateImmediately = false;
            commandMessage.LockMessage = MultiLanguageUtil.TranslateStringID("Command_General_Locked", "Part is locked - please unlock.");
            commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID("Command_MinimizeInclination_ErrorMessage", "Part inclination could not be minimized.");
            commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_MinimizeInclination_MainMessage", "Part inclination minimized.");
        }

        // -------------------------------------------------------------------
        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Form_Operation_TiltPart_InclinationMinimize", "Minimize part inclination");
        }

        // -------------------------------------------------------------------
        public override bool Execute(CommandContext cc)
        {
            try
            {
                using (WaitCursor cursor = WaitCursor.Show())
                {
                    // Start from the zero vector and set one component: AxisX gives (1,0,0), and
                    // any other value, NoOptimize included, gives (0,1,0).
                    Vector3d rotDir = new Vector3d(0, 0, 0);
                    if (mRotAxis == ERotAxis.AxisX)
                    {
                        rotDir.X = 1;
                    }
                    else
                    {
                        rotDir.Y = 1;
                    }
                    // NoOptimize gives no chosen axis to tilt around, so the whole-part variant is
                    // used instead. The field itself is overwritten, so the restriction stays off
                    // for any later run of this instance.
                    if (mTiltAroundRotAxisOnly &&
                        (mRotAxis == ERotAxis.NoOptimize))
                    {
                        mTiltAroundRotAxisOnly = false;
                    }
                    if (mTiltAroundRotAxisOnly)
                    {
                        mPart.OptimizeMachiningInclinations(rotDir);
                    }
                    else
                    {
                        mPart.OptimizeMachiningInclinations();
                    }
                    // Alignment happens only for an actual axis choice and always runs after the
                    // optimisation call.
                    if (mRotAxis != ERotAxis.NoOptimize)
                    {
                        mPart.AlignTiltAxis(rotDir);
                    }
                    // Locking is governed by its own flag and uses rotDir whatever the axis
                    // choice, so with NoOptimize it locks the Y direction.
                    if (mLockAxis)
                    {
                        mPart.LockTiltAxis(rotDir);
                    }
                }
                commandMessage.MessageType = CommandMessage.MessageTypeEnum.InfoShort;
                FireCommandEnded();
                return true;
            }
            catch (Exception e)
            {
                // Show the exception text in an error box and mark the run as failed; Execute
                // still returns true.
                LocString caption = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(e.Message, caption.GetString(),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
                commandMessage.MessageType = CommandMessage.MessageTypeEnum.Error;
            }
            FireCommandEnded();
            return true;
        }
    }
}
