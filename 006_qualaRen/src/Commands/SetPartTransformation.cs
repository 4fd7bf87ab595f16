// Language Support
using Sylenix.Utils;
using valneVex.Commands;
using Sylenix.Geo;
using System;
using System.Collections.Generic;
using System.Text;
using Sylenix.Dental;
using valneVex.AppLogic;

namespace qualaRen.Commands
{
    /// <summary>
    /// Class SetPartTransformation.
    /// </summary>
    public class SetPartTransformation : Command
    {
        /// <summary>
        /// Enum MatrixModeEnum
        /// </summary>
        public enum MatrixModeEnum
        {
            /// <summary>
            /// The nesting transformation
            /// </summary>
            NestingTransformation = 2,
            /// <summary>
            /// The tilt transformation
            /// </summary>
            TiltTransformation = 1,
            /// <summary>
            /// The base transformation
            /// </summary>
            BaseTransformation = 0
        };

        private MatrixModeEnum mMatrixMode = MatrixModeEnum.NestingTransformation;
        /// <summary>
        /// This defaults to a freshly constructed matrix, so a caller that never sets Matrix writes
        /// that default.
        /// </summary>
        private Matrix3d mMatrix = new Matrix3d();

        /// <summary>
        /// Gets or sets the matrix mode.
        /// </summary>
        /// <value>The matrix mode.</value>
        public MatrixModeEnum MatrixMode
        {
            get
            {
                return mMatrixMode;
            }
            set
            {
                mMatrixMode = value;
            }
        }


        /// <summary>
        /// Gets or sets the matrix.
        /// </summary>
        /// <value>The matrix.</value>
        public Matrix3d Matrix
        {
            get
            {
                return mMatrix;
            }
            set
            {
                mMatrix = value;
            }
        }

        /// <summary>
        /// GetLabel.
        /// </summary>
        /// <param name="cc">The command context.</param>
        /// <returns>System.String.</returns>
        public static String GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_MacroInterpreter_SetPartTransformation", "Set part transformation");
        }

        /// <summary>
        /// Determines whether this instance can be executed the specified cc.
        /// </summary>
        /// <param name="cc">The command context.</param>
        /// <returns><c>true</c> if this instance can be executed; otherwise, <c>false</c>.</returns>
        public static bool CanBeExecuted(CommandContext cc)
        {
            return StatusUtil.IsAtLeastOneFreeObjectSelected<NestedPart>(cc);
        }

        /// <summary>
        /// Always call at start of Execute.
        /// </summary>
        /// <param name="cc">The command context.</param>
        /// <returns><c>true</c> if this instance can be executed; otherwise, <c>false</c>.</returns>
        public override bool PreExecute(CommandContext cc)
        {
            if (!CanBeExecuted(cc))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// PostExecute.
        /// </summary>
        /// <param name="cc">The command context.</param>
        public override void PostExecute(CommandContext cc)
        {
        }

        /// <summary>
        /// Execute.
        /// </summary>
        /// <param name="cc">The command context.</param>
        /// <returns><c>true</c> if this instance can be executed; otherwise, <c>false</c>.</returns>
        public override bool Execute(CommandContext cc)
        {
            try
            {
                List<NestedPart> selectedObjects = StatusUtil.AtLeastOneFreeObjectSelected<NestedPart>(cc);
                foreach (NestedPart nestedPart in selectedObjects)
                {
                    if (nestedPart != null && nestedPart.Part != null)
                    {
                        if (this.MatrixMode == MatrixModeEnum.NestingTransformation)
                        {
                            // The same Matrix instance is assigned to every selected part. Nesting
                            // and tilt matrices belong to the nested part itself.
                            nestedPart.NestingTransformation = this.Matrix;
                        }
                        else if (this.MatrixMode == MatrixModeEnum.TiltTransformation)
                        {
                            nestedPart.TiltTransformation = this.Matrix;
                        }
                        else if (this.MatrixMode == MatrixModeEnum.BaseTransformation)
                        {
                            // The base transformation sits on the inner part, so parts that share
                            // it are all affected.
                            nestedPart.Part.BaseTransformation = this.Matrix;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LocString s = new LocString("Msg_Title_Error", "Error");
                valneVex.Globals.ShowMessageBox(ex.Message, new object[] { s.GetString(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand });
            }
            FireCommandEnded();
            // Always returns true; an exception is reported by a message box only, with no change
            // to the message type.
            return true;
        }
    }
}
