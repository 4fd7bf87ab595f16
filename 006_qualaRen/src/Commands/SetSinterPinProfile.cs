/*
 * Offers a drop-down of sinter pin profiles and copies the chosen profile's angle and size onto
 * the selected sinter pins. Profiles come from GetValidSinterPinProfiles, which filters only by
 * the model blank's material when one exists, so the selection itself never narrows the list.
 * CanBeExecuted, the drop-down builder and PreExecute all require at least one selected free
 * sinter pin and at least one profile. The changes are made in the menu items' click handler
 * inside one undo transaction, while Execute only ends the command.
 */
using System;
using System.Collections.Generic;
using valneVex.Commands;
using valneVex.AppLogic;
using System.Windows.Forms;
using Sylenix.Dental;
using Sylenix.Graphics;
using Sylenix.Utils;
using landaRex;
using valneVex.Components;


namespace qualaRen.Commands
{
    public class SetSinterPinProfile : valneVex.Commands.Command
    {
        /// <summary>
        /// SetSinterPinProfile
        /// </summary>
        public SetSinterPinProfile()
            : base()
        {
        }


        public static string GetLabel(CommandContext cc)
        {
            return valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Menu_SinterPin_SetProfile", "Apply parameters from sinter pin profile");
        }

        
        /// <summary>
        /// Disabled while an operation window is open, when no free sinter pin is selected, or when
        /// the profile lookup yields null or an empty array.
        /// </summary>
        public static bool CanBeExecuted(CommandContext cc)
        {
            if (StatusUtil.OperationWindowShowing())
            {
                return false;
            }
            if (!StatusUtil.IsAtLeastOneFreeObjectSelected<SinterPin>(cc))
            {
                return false;
            }
            SinterPinProfile[] validProfiles = GetValidSinterPinProfiles();
            if (validProfiles != null && validProfiles.Length > 0)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Reads the model blank through the global context, not a passed-in one. With no context,
        /// model or blank, it asks for all profiles. The result may be null or empty and is
        /// returned as it is.
        /// </summary>
        private static SinterPinProfile[] GetValidSinterPinProfiles()
        {
            CommandContext cc = Globals.GetCommandContext();
            SinterPinProfileSet cps = new SinterPinProfileSet();
            Material mat = null;
            if (cc != null && cc.Model != null && cc.Model.GetBlank() != null)
            {
                mat = cc.Model.GetBlank().Mat;
            }
            SinterPinProfile[] validProfiles = null;
            if (mat != null)
            {
                validProfiles = cps.GetAll(mat);
            }
            else
            {
                validProfiles = cps.GetAll();
            }

            return validProfiles;
        }


        /// <summary>
        /// Returns null when the command is disabled. Otherwise it returns one checkable item per
        /// non-null profile, with the profile stored in Tag.
        /// </summary>
        public static List<ToolStripItemEx> GetCommandDropDownCollection(CommandContext cc)
        {
            if (!CanBeExecuted(cc))
            {
                return null;
            }

            List<ToolStripItemEx> items = new List<ToolStripItemEx>();
            
            // Profiles are looked up again after CanBeExecuted, since each call builds a fresh
            // profile set.
            SinterPinProfile[] validProfiles = GetValidSinterPinProfiles();
            if (validProfiles != null && validProfiles.Length > 0)
            {
                foreach (SinterPinProfile cp in validProfiles)
                {
                    if (cp != null)
                    {
                        ToolStripItemEx item = new ToolStripItemEx();
                        item.Text = cp.Name;
                        item.Tag = cp;
                        item.CheckOnClick = true;
                        item.Click += profileItemClick;
                        items.Add(item);
                    }
                }
            }

            return items;
        }


        /// <summary>
        /// Resolves the profile from the item's Tag and the pins from the current selection, and
        /// returns silently if either is missing.
        /// </summary>
        private static void profileItemClick(object sender, EventArgs e)
        {
            if (sender == null)
            {
                return;
            }
            ToolStripItemEx profileToolbarItem = sender as ToolStripItemEx;
            if (profileToolbarItem == null || profileToolbarItem.Tag == null)
            {
                return;
            }
            SinterPinProfile cp = profileToolbarItem.Tag as SinterPinProfile;
            if (cp == null)
            {
                return;
            }

            List<SinterPin> conList = StatusUtil.AtLeastOneFreeObjectSelected<SinterPin>(Globals.GetCommandContext());
            if (conList == null || conList.Count == 0)
            {
                return;
            }

            // The context is fetched again here. The edits below run in one transaction, so they
            // undo as a single step.
            CommandContext cc = Globals.GetCommandContext();
            cc.Model.GetUndoManager().StartTransaction();
            try
            {
                foreach (SinterPin c in conList)
                {
                    if (c != null)
                    {
                        c.Angle = cp.Angle;
                        // Size becomes the pin diameter directly, with no screw-hole offset as
                        // there is for connectors.
                        c.Diameter = cp.Size;
                    }
                }
                // The commit comes before the success message, so the message appears only after
                // every pin in the loop was updated.
                cc.Model.GetUndoManager().CommitTransaction();

                LocString ls = new LocString(MultiLanguageUtil.TranslateStringID("Command_SetSinterPin_MainMessage", "Applied parameters from sinter pin profile '[p1]'."));
                ls.InsertParameter("p1", cp.Name);
                Globals.GetApplicationForm().InsertInformationText_NoStack(ls.GetString());
            }
            catch (Exception ex)
            {
                // The rollback undoes the pins changed before the failure. The error is then
                // written to the information text and also shown in a message box.
                cc.Model.GetUndoManager().RollbackTransaction();

                LocString ls = new LocString(MultiLanguageUtil.TranslateStringID("Command_SetSinterPin_ErrorMessage", "Could not apply parameters from sinter pin profile '[p1]'."));
                ls.InsertParameter("p1", cp.Name);
                Globals.GetApplicationForm().InsertInformationText_NoStack(ls.GetString());

                valneVex.Globals.ShowMessageBox(ex.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Exclamation);
            }
        }
        

        /// <summary>
        /// PreExecute
        /// </summary>
        /// <param name="commandContext"></param>
        /// <returns></returns>
        public override bool PreExecute(CommandContext cc)
        {
            if (!CanBeExecuted(cc))
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Execute
        /// </summary>
        /// <param name="commandContext"></param>

        public override bool Execute(CommandContext cc)
        {
            // Finishes immediately; all changes happen through the drop-down items.
            FireCommandEnded();
            return true;
        }


        /// <summary>
        /// PostExecute
        /// </summary>
        /// <param name="commandContext"></param>
        public override void PostExecute(CommandContext cc)
        {
        }
    }
}
