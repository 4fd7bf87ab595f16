/*
 * Changes the single selected prep line through its part's ModifyToInnerPrepLine, using the
 * configured maximum distance, as one undoable step. PreExecute starts only when exactly one free
 * prep line is selected, and stores that line and the model. Execute finds the owning part,
 * applies the change inside an undo transaction and refreshes the view. On an exception it shows
 * the message and rolls back. It always ends the command and returns true.
 */
using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Graphics;
using Sylenix.Utils;
using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.Components;
using System;
using System.Text;
using System.Windows.Forms;

namespace qualaRen.Commands
{
    public class PreplineModifyToInner : valneVex.Commands.Command
    {

        #region ATTRIBUTES
        // ==========================
        private PrepLine mPrep = null;
        private DomainModel mModel = null;
        /// <summary>
        /// This is the limit passed to ModifyToInnerPrepLine; the constructor replaces this
        /// default.
        /// </summary>
        private double mMaxDist = 0.2;

        #endregion

        #region CONSTRUCTIONS
        // ----------------------
        public PreplineModifyToInner(double maxDist,System.Type canInterruptType)
        {
            mMaxDist = maxDist;
            // Marks the command as interruptible and stores the type given for interruption.
            mCanInterrupt = true;
            mCanInterruptType = canInterruptType;

        }

        #endregion

        #region STATIC METHODS
        // ----------------------

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_MacroInterpreter_PreplineModifyToInner", "Modify preparation line with offset");
        }

        public static bool CanBeExecuted(CommandContext cc)
        {
            return StatusUtil.IsExactlyOneFreeObjectSelected<PrepLine>(cc);
        }

        #endregion

        #region METHODS
        // ----------------------



        public override bool PreExecute(CommandContext cc)
        {
            if (!PreplineModifyToInner.CanBeExecuted(cc))
            {
                return false;
            }

            // Index 0 exists because CanBeExecuted has just confirmed that exactly one prep line
            // is selected.
            mPrep = cc.Selection.GetObjects()[0] as PrepLine;
            mModel = cc.Model;

            return true;
        }

        public override void PostExecute(CommandContext cc)
        {
            // Clears only the prep line; the model reference is kept.
            mPrep = null;
        }



        public override bool Execute(CommandContext cc)
        {



            try
            {
                if (mPrep != null)
                {

                    NestedPart np = mModel.FindPartOf(mPrep);
                    if (np != null && np.Part != null)
                    {
                        using (WaitCursor wc = WaitCursor.Show())
                        {
                            mModel.GetUndoManager().StartTransaction();

                            np.Part.ModifyToInnerPrepLine(mPrep, mMaxDist);

                            mModel.GetUndoManager().CommitTransaction();
                            cc.ModelView.Refresh();

                        }
                    }
                }
                // Also reached when the prep line or its part is missing, in which case nothing is
                // changed.
                this.FireCommandEnded();
                return true;

            }
            catch (Exception e)
            {
                LocString title = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(e.Message, title.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                mModel.GetUndoManager().RollbackTransaction();
            }
            this.FireCommandEnded();
            return true;
        }

        #endregion
    }



}
