/*
 * Applies a stored ObjectSelection to the context's selection, or clears the selection when
 * nothing is stored. The caller sets Selection before the command runs. Execute always ends the
 * command and returns true, showing any exception in an error box.
 */
using System;
using System.Text;
using System.Windows.Forms;
using valneVex;
using valneVex.Commands;
using valneVex.AppLogic;
using Sylenix.Dental;
using Sylenix.Utils;

namespace qualaRen.Commands
{
    public class SetSelection : Command
    {
        /// <summary>
        /// Holds the objects to add; null means the selection is cleared.
        /// </summary>
        private ObjectSelection mSelection;

        public ObjectSelection Selection
        {
            get { return mSelection; }
            set { mSelection = value; }
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_MacroInterpreter_SetSelection", "Set selection");
        }

        public static bool CanBeExecuted(CommandContext cc)
        {
            // The command requires a context with both a model and a model view.
            if (cc == null || cc.Model == null || cc.ModelView == null)
                return false;

            return true;
        }

        public override bool PreExecute(CommandContext cc)
        {
            if (CanBeExecuted(cc) == false)
                return false;

            return true;
        }

        public override bool Execute(CommandContext cc)
        {
            try
            {
                // If selection is null we clear the selection
                if (this.Selection == null)
                {
                    // The DisableChanges lock is lifted for the clear and then restored to its
                    // earlier value.
                    bool disabledChange = cc.Selection.DisableChanges;
                    cc.Selection.DisableChanges = false;
                    cc.Selection.Clear();
                    cc.Selection.DisableChanges = disabledChange;
                }
                else
                {
                    bool disabledChange = cc.Selection.DisableChanges;
                    cc.Selection.DisableChanges = false;
                    // Selection-changed events are switched off while objects are added, so no
                    // event fires per object. The finally block re-enables them and restores the
                    // lock even if an Add throws.
                    cc.Selection.EnableSelectionChangedEvent = false;
                    try
                    {
                        object[] objects = this.Selection.GetObjects();
                        foreach (object obj in objects)
                        {
                            // Objects are added to whatever is already selected; the existing
                            // selection is not cleared first.
                            cc.Selection.Add(obj);
                        }
                    }
                    finally
                    {
                        // Events are set back to enabled rather than restored to their earlier
                        // state.
                        cc.Selection.EnableSelectionChangedEvent = true;
                        cc.Selection.DisableChanges = disabledChange;
                    }
                }

            }
            catch (Exception e)
            {
                LocString caption = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(e.Message, caption.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            FireCommandEnded();
            return true;
        }
    }
}
