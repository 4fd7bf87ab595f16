/*
 * Offers a drop-down of connector profiles and copies the chosen profile's angle, diameter and
 * milling-cut settings onto the selected free connectors. CanBeExecuted and
 * GetCommandDropDownCollection both get their profiles from GetValidConnectorProfiles. That method
 * keeps only profiles whose screw-channel flag matches the shared BlankDependent value of the
 * selection. When the model has a blank with a material, it starts from the profiles returned for
 * that material. The edits happen in the menu items' click handler, not in Execute, which only
 * ends the command. The handler re-reads the selection and wraps all edits in one undo
 * transaction.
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
    public class SetConnectorProfile : valneVex.Commands.Command
    {
        /// <summary>
        /// SetConnectorProfile
        /// </summary>
        public SetConnectorProfile()
            : base()
        {
        }


        public static string GetLabel(CommandContext cc)
        {
            // The second argument is the default text paired with the string ID.
            return valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Menu_Connector_SetProfile", "Apply parameters from connector profile");
        }

        
        /// <summary>
        /// Enabled only when a context exists, no operation window is open, at least one free
        /// connector is selected, and at least one profile fits that selection. A selection with
        /// mixed BlankDependent values therefore disables the command, because the profile lookup
        /// returns null for it.
        /// </summary>
        public static bool CanBeExecuted(CommandContext cc)
        {
            if (cc == null)
            {
                return false;
            }
            if (StatusUtil.OperationWindowShowing())
            {
                return false;
            }

            List<Connector> conList = StatusUtil.AtLeastOneFreeObjectSelected<Connector>(cc);
            if (conList == null || conList.Count == 0)
            {
                return false;
            }
            
            // Null comes back both for mixed selections and for a missing context. Null or empty
            // comes back when no profiles exist. The check below covers all of these cases.
            ConnectorProfile[] validProfiles = GetValidConnectorProfiles(conList);
            if (validProfiles != null && validProfiles.Length > 0)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// GetValidConnectorProfiles
        /// Returns all ConnectorProfiles, that are valid for the current selection. 
        /// All selected connectors must have an equal "BlankDepentend"-setting.
        /// If connectors with different settings are selected, the array will be empty.
        /// The same is true, if no connectors are given as a parameter.
        /// Possibly you will get connectorprofiles to use for screwchannel connectors, or for "normal" connectors.
        /// </summary>
        private static ConnectorProfile[] GetValidConnectorProfiles(List<Connector> conList)
        {
            // Stays null on every early exit, so callers must treat null as "no profiles".
            ConnectorProfile[] validProfiles = null;
            // The context is fetched globally rather than passed in; a null context gives null
            // even when the list has connectors.
            CommandContext cc = Globals.GetCommandContext();
            if (cc == null || conList == null || conList.Count == 0)
            {
                return validProfiles;
            }

            // The first entry's flag is the reference that every other non-null connector must
            // match. For example, flags true, true, false return null.
            bool bdep = conList[0].BlankDependent;
            foreach (Connector c in conList)
            {
                if (c != null)
                {
                    if (c.BlankDependent != bdep)
                    {
                        //this is a strange situation, don't know what to do here
                        return validProfiles;
                    }
                }
            }

            ConnectorProfileSet cps = new ConnectorProfileSet();
            Material mat = null;
            // The chain guards against a model without a blank; in that case the unfiltered
            // overload is used.
            if (cc != null && cc.Model != null && cc.Model.GetBlank() != null)
            {
                mat = cc.Model.GetBlank().Mat;
            }
            if (mat != null)
            {
                validProfiles = cps.GetAll(mat);
            }
            else
            {
                validProfiles = cps.GetAll();
            }
            // Null or empty from the profile set is passed back unchanged.
            if (validProfiles == null || validProfiles.Length == 0)
            {
                return validProfiles;
            }

            List<ConnectorProfile> fittingList = new List<ConnectorProfile>();
            foreach (ConnectorProfile cp in validProfiles)
            {
                if (cp != null)
                {
                    // Blank-dependent connectors keep only screw-channel profiles, and the others
                    // keep only non-screw-channel ones. For example, bdep = false keeps the
                    // profiles whose UseForScrewchannel is false.
                    if (cp.UseForScrewchannel == bdep)
                    {
                        fittingList.Add(cp);
                    }
                }
            }

            // May be an empty array when no profile matches; CanBeExecuted treats that as not
            // executable.
            return fittingList.ToArray();
        }


        /// <summary>
        /// Returns null when the command is disabled. Otherwise it returns one checkable item per
        /// non-null valid profile, with the profile object stored in Tag for the click handler.
        /// </summary>
        public static List<ToolStripItemEx> GetCommandDropDownCollection(CommandContext cc)
        {
            if (!CanBeExecuted(cc))
            {
                return null;
            }

            List<ToolStripItemEx> items = new List<ToolStripItemEx>();

            // The selection is read again here rather than reused from CanBeExecuted.
            List<Connector> conList = StatusUtil.AtLeastOneFreeObjectSelected<Connector>(cc);
            if (conList == null || conList.Count == 0)
            {
                return items;
            }

            ConnectorProfile[] validProfiles = GetValidConnectorProfiles(conList);
            if (validProfiles != null)
            {
                foreach (ConnectorProfile cp in validProfiles)
                {
                    if (cp != null)
                    {
                        ToolStripItemEx item = new ToolStripItemEx();
                        item.Text = cp.Name;
                        item.Tag = cp;
                        item.CheckOnClick = true;
                        // The static handler is subscribed per item. It reads the selection at
                        // click time, not the selection that existed when the list was built.
                        item.Click += profileItemClick;
                        items.Add(item);
                    }
                }
            }

            return items;
        }


        /// <summary>
        /// Applies the profile in the clicked item's Tag to the currently selected connectors. A
        /// failed type check, a missing Tag or an empty selection returns silently with nothing
        /// changed.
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
            ConnectorProfile cp = profileToolbarItem.Tag as ConnectorProfile;
            if (cp == null)
            {
                return;
            }

            List<Connector> conList = StatusUtil.AtLeastOneFreeObjectSelected<Connector>(Globals.GetCommandContext());
            if (conList == null || conList.Count == 0)
            {
                return;
            }

            CommandContext cc = Globals.GetCommandContext();
            if (cc == null)
            {
                return;
            }

            // Geometry comes from the selected blank, which is not the model blank used for the
            // profile filter. A screw-channel profile without geometry aborts, because its
            // diameter is measured from the screw hole.
            Blank blank = StatusUtil.Blank_Selected(cc);
            BlankType bt = (blank != null) ? blank.Type : null;
            BlankGeometry bg = (bt != null) ? bt.Geom : null;
            if (bg == null)
            {
                if (cp.UseForScrewchannel)
                {
                    //we need the blank geometry to get the screw hole diameter -> exit
                    return;
                }
            }

            // One transaction for all connectors makes the whole application a single undo step.
            // An exception on any connector rolls back the ones already changed.
            cc.Model.GetUndoManager().StartTransaction();
            try
            {
                foreach (Connector c in conList)
                {
                    if (c != null)
                    {
                        c.Angle = cp.Angle;
                        // For screw-channel profiles, Size is added on both sides of the hole. For
                        // example, ScrewHoleOccDiameter 2.5 and Size 0.5 give 2.5 + 0.5*2 = 3.5.
                        // Otherwise Size is used directly as the diameter.
                        c.Diameter = (cp.UseForScrewchannel && bg != null) ? (bg.ScrewHoleOccDiameter + cp.Size*2) : cp.Size;
                        c.MillingCutPercentage = cp.CutDepthPercentage;
                        c.MillingCutObjectDist = cp.CutSafetyDistToPart;
                    }
                }
                cc.Model.GetUndoManager().CommitTransaction();

                // The success text is built only after the commit has gone through.
                LocString ls = new LocString(MultiLanguageUtil.TranslateStringID("Command_SetConnectorProfile_MainMessage", "Applied parameters from connector profile '[p1]'."));
                ls.InsertParameter("p1", cp.Name);
                Globals.GetApplicationForm().InsertInformationText_NoStack(ls.GetString());
            }
            catch (Exception ex)
            {
                // Rolled back before reporting, so the connectors keep the values they had before
                // the click.
                cc.Model.GetUndoManager().RollbackTransaction();

                LocString ls = new LocString(MultiLanguageUtil.TranslateStringID("Command_SetConnectorProfile_ErrorMessage", "Could not apply parameters from connector profile '[p1]'."));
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
            // Only gates on CanBeExecuted; there is no per-instance state to set up.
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
            // Ends at once; the profile is applied through the drop-down item clicks instead.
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
