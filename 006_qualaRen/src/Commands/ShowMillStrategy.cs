/*
 * Opens the template-parameter dialog for a milling strategy, either the strategy of the one
 * selected nested part or the strategy of a milling strategy profile, and keeps or discards the
 * edits through the strategy's transaction calls. A constructor builds the
 * PropertyGridDialogMillStrategy up front and leaves it null when its preconditions fail.
 * PreExecute refuses to run without a dialog and, on the part path, checks the licence and asks
 * for the password. Execute shows the dialog modally inside StartTransaction, committing on OK and
 * rolling back otherwise. PostExecute disposes a dialog that is still alive and refreshes the
 * object panel. The static helpers decide availability, label and icon from the selection, and the
 * public PasswordControl and CodeControl methods gate access to protected strategies.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using valneVex.Commands;
using valneVex.Components;

using Sylenix.Dental;
using Sylenix.Utils;
using InfoBox;
using System.Drawing;
using valneVex.Windows.Dialogs;
using valneVex.AppLogic;

namespace qualaRen.Commands
{
    /// <summary>
    /// At most one of mProfile and mNestedPart is set by the constructors, and that choice decides
    /// which branch Execute takes.
    /// </summary>
    public  class ShowMillStrategy : Command
    {
        /// <summary>
        /// Built by a constructor and owned by this command: Execute shows it and PostExecute
        /// disposes it together with its icon. It stays null when a constructor returns early,
        /// which makes PreExecute return false.
        /// </summary>
        private PropertyGridDialogMillStrategy mDialog = null;

        private MillStrategyProfile mProfile = null; // the profile
        private MillStrategy mMillStrat = null; // temporarily
        /// <summary>
        /// Set only by the selection-based constructor; Execute switches off its UpdateDependents
        /// while the dialog is open.
        /// </summary>
        private NestedPart mNestedPart = null; // the nested part the strategy is associated with

        /// <summary>
        /// Parameterless form for the selection path: it uses the current command context with
        /// printing allowed, then marks the command as interruptible without cancelling on
        /// interrupt. The other constructors do not set these flags.
        /// </summary>
        public ShowMillStrategy()
            : this(Globals.GetCommandContext(), true)
        {
            mCanBeInterrupted = true;
            mCancelOnInterrupt = false;
        }

        /// <summary>
        /// True on the selection path, where PreExecute re-checks the selection and asks for the
        /// strategy password; the profile constructor clears it, so only the dialog check applies
        /// there.
        /// </summary>
        private bool isPartSpecific = true;

        /// <summary>
        /// Profile path: the dialog edits the profile's own MillingStrategy with the profile's
        /// MaterialFilter. Its title is the translated caption followed by the profile name in
        /// parentheses, and readOnly is passed straight through.
        /// </summary>
        public ShowMillStrategy(MillStrategyProfile profile, DomainModel model, bool readOnly)
        {

            // A missing profile or strategy leaves mDialog null, so PreExecute later returns false
            // and nothing is shown.
            if (profile == null || profile.MillingStrategy == null) return;

            using (WaitCursor.Show())
            {
                mProfile = profile;

                isPartSpecific = false;


                mDialog = new PropertyGridDialogMillStrategy(mProfile.MillingStrategy, mProfile.MaterialFilter, MultiLanguageUtil.TranslateStringID("TP_data", "Template parameters") + " (" + profile.Name + ")", model, readOnly);
            }
        }


        /// <summary>
        /// Returns true when the single selected part is not deleted and has
        /// ProcessStatus.Produced. It also returns true whenever CanBeExecuted fails, so GetLabel
        /// and GetIconName fall back to the view wording and icon when the command cannot run.
        /// </summary>
        public static bool IsSelectedPartTemplateViewOnly(CommandContext cc)
        {
            if (CanBeExecuted(cc))
            {
                NestedPart np = StatusUtil.ExactlyOneObjectSelected<NestedPart>(cc);
                return np != null && !np.IsDeleted() && np.ProcessStatus == ProcessStatus.Produced;
            }
            return true;
        }

        public ShowMillStrategy(CommandContext cc, bool allowPrint)
        {
            // When the command cannot run, nothing is built; mDialog stays null and PreExecute
            // returns false.
            if (!ShowMillStrategy.CanBeExecuted(cc)) return;

            using (WaitCursor.Show())
            {

                // CanBeExecuted has just returned true, which needs
                // StatusUtil.ExactlyOneObjectSelected to yield a live NestedPart, so the first
                // selected object is expected to be that part.
                mNestedPart = (cc.Selection.GetObjects()[0]) as NestedPart;

                // A produced part opens the dialog with the read-only flag set to true; any other
                // part opens it editable.
                if (IsSelectedPartTemplateViewOnly(cc))
                {
                    // With allowPrint, the overload gets the whole nested part plus the
                    // application's page and printer settings; without it, the overload gets only
                    // the strategy and the part type.
                    if (allowPrint)
                    {
                        mDialog = new PropertyGridDialogMillStrategy(mNestedPart, MultiLanguageUtil.TranslateStringID("TP_data", "Template parameters"), cc.Model, cc.ModelView, true, Globals.GetAppPrintPageSettings(), Globals.GetAppPrinterSettings());
                    }
                    else
                    {
                        mDialog = new PropertyGridDialogMillStrategy(mNestedPart.MillStrategy, mNestedPart.Part.Type, MultiLanguageUtil.TranslateStringID("TP_data", "Template parameters"), cc.Model, cc.ModelView, true);
                    }
                }
                else
                {
                    if (allowPrint)
                    {
                        mDialog = new PropertyGridDialogMillStrategy(mNestedPart, MultiLanguageUtil.TranslateStringID("TP_data", "Template parameters"), cc.Model, cc.ModelView, false, Globals.GetAppPrintPageSettings(), Globals.GetAppPrinterSettings());
                    }
                    else
                    {
                        mDialog = new PropertyGridDialogMillStrategy(mNestedPart.MillStrategy, mNestedPart.Part.Type, MultiLanguageUtil.TranslateStringID("TP_data", "Template parameters"), cc.Model, cc.ModelView, false);
                    }
                }
            }
        }

        #region Static methods
        /// <summary>
        /// Every condition must hold: hyperDENT.cl("templateedit") is true, no operation window is
        /// showing, and exactly one selected NestedPart exists that is not deleted and has a
        /// MillStrategy with parameters. A part whose strategy has no parameters therefore disables
        /// the command.
        /// </summary>
        public static bool CanBeExecuted(CommandContext cc)
        {
            if (!hyperDENT.cl("templateedit"))
                return false;

            if (StatusUtil.OperationWindowShowing())
            {
                return false;
            }

            NestedPart np = StatusUtil.ExactlyOneObjectSelected<NestedPart>(cc);

            if (np == null || np.IsDeleted() || np.MillStrategy == null || !np.MillStrategy.HasParameters())
            {
                return false;
            }
            return true;
        }

        public static string GetLabel(CommandContext cc)
        {
            if (IsSelectedPartTemplateViewOnly(cc))
            {
                return MultiLanguageUtil.TranslateStringID("Form_Dialog_ViewTemplateParams", "View template parameters");
            }
            else
            {
                return MultiLanguageUtil.TranslateStringID("Form_Dialog_EditTemplateParams", "Edit template parameters");
            }
        }

        /// <summary>
        /// The icon follows the same view-or-edit rule as GetLabel.
        /// </summary>
        public static string GetIconName(CommandContext cc)
        {
            if (IsSelectedPartTemplateViewOnly(cc))
            {
                return "ShowMillStrategyView";
            }
            else
            {
                return "ShowMillStrategy";
            }
        }

        /// <summary>
        /// A null profile is rejected, and a profile without a strategy passes. Otherwise the
        /// strategy overload runs, with the profile name shown in the prompt.
        /// </summary>
        public static bool PasswordControl(MillStrategyProfile profile, bool askForCodeProtection, IWin32Window owner)
        {
            if (profile == null) return false;

            return profile == null || profile.MillingStrategy == null || PasswordControl(profile.MillingStrategy, profile.Name, askForCodeProtection, owner);
        }

        /// <summary>
        /// A null strategy fails. When askForCodeProtection is set, CodeControl runs first, and a
        /// missing licence fails before any password prompt. A strategy without password protection
        /// passes at once.
        /// </summary>
        public static bool PasswordControl(MillStrategy strategy, string profileName, bool askForCodeProtection, IWin32Window owner)
        {
            if (strategy == null) return false;

            if (askForCodeProtection && !CodeControl(strategy, profileName)) return false;

            if (strategy != null && strategy.IsPasswordProtected())
            {
                fmHyperDentForm frm = Globals.GetApplicationForm();
                var scalingFactor = frm.CurrentScalingFactor;
                // The loop ends only by returning: true once the typed password is valid, false
                // when the dialog closes without OK. A wrong password shows an error box and the
                // prompt opens again.
                while (true)
                {
                    // The text gets both a formatted default and a p1 parameter holding the
                    // profile name, so a translated text can place the name itself.
                    LocString lsPwd = new LocString("Form_Settings_MillStrategyProf_Enter", string.Format("Enter password for milling strategy profile '{0}'", profileName));
                    lsPwd.InsertParameter("p1", profileName);

                    using (GenericDataDialog gdd = new GenericDataDialog(lsPwd.GetString(), Globals.StandardGenericDialogWidth, Globals.StandardGenericDialogHight, 0, false, true, MultiLanguageUtil.TranslateStringID("Form_Settings_MillStrategyProf_EnterShort", "Enter password")))
                    {
                        TextBox txtPwd = (TextBox)gdd.DataPanel.CreateDataRow(MultiLanguageUtil.TranslateStringID("General_Password", "Password"), "", typeof(TextBox), "", Globals.CustomTableLayoutPanelRowHeight, true);
                        // The input is masked, and the field gets the initial focus so typing can
                        // start at once.
                        txtPwd.PasswordChar = '*';
                        gdd.DataPanel.ControlWithInitFocus = txtPwd;

                        DialogResult dlgRes = gdd.ShowDialog(owner);
                        if (dlgRes == DialogResult.OK)
                        {
                            if (strategy.IsPasswordValid(txtPwd.Text))
                            {
                                return true;
                            }
                            else
                            {
                                Globals.ShowMessageBox(MultiLanguageUtil.TranslateStringID("Form_Settings_MillStrategyProf_OldInvalid", "Invalid password"), new object[]{MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"),
                                                                                                                InformationBoxButtons.OK,
                                                                                                                InformationBoxIcon.Error});
                            }
                        }
                        else
                        {
                            return false;     // Password not checked at runtime, abort on cancel!
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Consumes the caller's list: each handled profile is removed, so on success the list ends
        /// empty, and on cancel or a licence failure it still holds the profiles not yet removed. A
        /// null or empty list returns false. Profiles whose strategies share a password are asked
        /// for together in one prompt. Example: with [A, B, C], where A and C share a password and
        /// B has none, one prompt lists A and C. C is removed at once and A after a valid entry; B
        /// is then removed without a prompt, and the method returns true.
        /// </summary>
        public static bool PasswordControl(List<MillStrategyProfile> profiles, bool askForCodeProtection, LocString msgEnterSingle, LocString msgEnterMulti, IWin32Window owner)
        {
            if (profiles == null || profiles.Count == 0) return false;

            fmHyperDentForm frm = Globals.GetApplicationForm();
            var scalingFactor = frm.CurrentScalingFactor;
            while (profiles.Count > 0)
            {
                // Each round works on the head of the list, and every branch below either removes
                // it or returns, which is what lets the while loop end.
                MillStrategyProfile profile = profiles[0];
                if (profile.MillingStrategy != null)
                {
                    // A licence failure stops the whole check with false.
                    if (askForCodeProtection && !CodeControl(profile.MillingStrategy, profile.Name)) return false;

                    if (profile.MillingStrategy.IsPasswordProtected())
                    {
                        // search other profiles with the same password, that should be asked at the same time
                        bool done = false;

                        List<MillStrategyProfile> otherProfiles = new List<MillStrategyProfile>();
                        foreach (MillStrategyProfile prof in profiles)
                        {
                            // Candidates are matched with HasSamePasswordAs against the head's
                            // strategy, and the head itself is skipped by comparing IDs.
                            if (prof.ID != profile.ID && prof.MillingStrategy != null && prof.MillingStrategy.HasSamePasswordAs(profile.MillingStrategy))
                            {
                                otherProfiles.Add(prof);
                            }
                        }

                        string[] profNames = null;
                        // With companions, profNames holds the head's name first and then theirs.
                        // The companions leave the list now and are not prompted for again,
                        // because only the password typed for the head is checked.
                        if (otherProfiles.Count > 0)
                        {
                            profNames = new string[otherProfiles.Count + 1];
                            profNames[0] = profile.Name;
                            int idx = 1;
                            foreach (MillStrategyProfile other in otherProfiles)
                            {
                                profiles.Remove(other);
                                profNames[idx] = other.Name;
                                ++idx;
                            }
                        }

                        otherProfiles.Clear();

                        while (!done)
                        {
                            LocString lsPwd = null;
                            // More than one name means a grouped prompt, using msgEnterMulti or
                            // the built-in list text. Otherwise the single-profile text is used
                            // and gets the head's name as p1; a caller-supplied msgEnterSingle is
                            // changed in place by InsertParameter.
                            if (profNames != null && profNames.Length > 1)
                            {
                                if (msgEnterMulti == null)
                                {
                                    lsPwd = new LocString("Form_Settings_MillStrategyProf_EnterList", "Enter password for the listed milling strategy profiles");
                                }
                                else
                                {
                                    lsPwd = msgEnterMulti;
                                }
                            }
                            else
                            {
                                if (msgEnterSingle == null)
                                {
                                    lsPwd = new LocString("Form_Settings_MillStrategyProf_Enter", string.Format("Enter password for milling strategy profile '[p1]'", profile.Name));
                                }
                                else
                                {
                                    lsPwd = msgEnterSingle;
                                }
                                lsPwd.InsertParameter("p1", profile.Name);
                            }

                            // This prompt is 50 wider than the single-strategy prompt, and the
                            // icon set on the form is disposed when the using block ends.
                            using (GenericDataDialog gdd = new GenericDataDialog(lsPwd.GetString(), Globals.StandardGenericDialogWidth + 50, Globals.StandardGenericDialogHight, 0, false, true, MultiLanguageUtil.TranslateStringID("Form_Settings_MillStrategyProf_EnterShort", "Enter password")))
                            {
                                using (Icon icon = Globals.SetFormIcon(gdd, "password.bmp"))
                                {
                                    ListBox mnuList = null;
                                    // The name list is shown only for a group; SelectionMode.None
                                    // makes its items unselectable, so it serves as display only.
                                    if (profNames != null)
                                    {
                                        mnuList = (ListBox)(gdd.DataPanel.CreateDataRow(MultiLanguageUtil.TranslateStringID("Form_Settings_MillStrategyProf", "Milling strategy profiles"), "", typeof(ListBox), profNames, 100, true));
                                        mnuList.Enabled = true;
                                        mnuList.SelectionMode = SelectionMode.None;
                                    }

                                    TextBox txtPwd = (TextBox)gdd.DataPanel.CreateDataRow(MultiLanguageUtil.TranslateStringID("General_Password", "Password"), "", typeof(TextBox), "", Globals.CustomTableLayoutPanelRowHeight, true);
                                    txtPwd.PasswordChar = '*';

                                    // The label column width is recalculated after both rows have
                                    // been added.
                                    gdd.DataPanel.UpdateLabelColumnWidth();

                                    gdd.DataPanel.ControlWithInitFocus = txtPwd;

                                    DialogResult dlgRes = gdd.ShowDialog(owner);
                                    if (dlgRes == DialogResult.OK)
                                    {
                                        // Only the head's strategy validates the input. On success
                                        // the head is removed, and the outer loop moves on to the
                                        // next remaining profile.
                                        if (profile.MillingStrategy.IsPasswordValid(txtPwd.Text))
                                        {
                                            profiles.Remove(profile);
                                            done = true;
                                        }
                                        else
                                        {
                                            Globals.ShowMessageBox(MultiLanguageUtil.TranslateStringID("Form_Settings_MillStrategyProf_OldInvalid", "Invalid password"), new object[]{MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"),
                                                                                                                InformationBoxButtons.OK,
                                                                                                                InformationBoxIcon.Error});
                                        }
                                    }
                                    else
                                    {
                                        return false;     // Password not checked at runtime, abort on cancel!
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // remove profiles with empty passwords from the list of those to be checked
                        profiles.Remove(profile);
                    }
                }
                else
                {
                    // profiles without a strategy have nothing to check
                    profiles.Remove(profile);
                }
            }
            return true;
        }

        /// <summary>
        /// Fails for a null strategy. It also fails for a code-protected strategy that
        /// IsLicensed('w') rejects, after a stop message naming the profile. Every other strategy
        /// passes.
        /// </summary>
        public static bool CodeControl(MillStrategy strategy, string profileName)
        {
            if (strategy == null) return false;

            if (strategy.IsCodeProtected() && !strategy.IsLicensed('w'))
            {
                LocString lsInvalid = null;

                lsInvalid = new LocString("Form_Settings_MillStrategyNotLicenced", string.Format("No valid licence found for milling strategy '{0}'", profileName));
                lsInvalid.InsertParameter("p1", profileName);

                LocString lsTitle = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(lsInvalid.GetString(), new object[]{lsTitle.GetString(),
                                                                  InformationBoxButtons.OK,
                                                                  InformationBoxIcon.Stop});
                return false;
            }

            return true;
        }

        #endregion
        #region Command members

        /// <summary>
        /// Returns false to stop the command when no source object was set, when a part-specific
        /// command's selection no longer passes CanBeExecuted, or when the dialog was never built.
        /// For a part, the password prompt names the strategy's BaseProfile, or shows the
        /// translated "No name" when there is none, and code protection is checked as well.
        /// </summary>
        public override bool PreExecute(CommandContext cc)
        {
            // Return if no part is selected or not valid during testing
            if (mProfile == null && mNestedPart == null && mMillStrat == null)
                return false;
            if (isPartSpecific && mNestedPart != null && !CanBeExecuted(cc))
                return false;

            if (mDialog == null) return false;

            if (isPartSpecific)
            {
                string profileName = MultiLanguageUtil.TranslateStringID("General_NoName", "No name");

                MillStrategy strategy = mNestedPart.MillStrategy;
                if (strategy != null && strategy.BaseProfile != null)
                {
                    profileName = strategy.BaseProfile.Name;
                }

                return strategy != null && PasswordControl(strategy, profileName, true, Globals.GetApplicationForm());
            }
            return true;
        }

        /// <summary>
        /// Disposes the dialog and its icon if they are still alive, and clears the reference so a
        /// later call does not touch it again. The selected-object info of the object panel is then
        /// refreshed whenever the application form and its panel exist.
        /// </summary>
        public override void PostExecute(CommandContext cc)
        {
            // if dialog is still alive it has been cancelled and had been not yet disposed.
            if (mDialog != null)
            {
                if (!mDialog.IsDisposed)
                {
                    if (mDialog.Icon != null)
                    {
                        mDialog.Icon.Dispose();
                    }
                    mDialog.Dispose();
                    mDialog = null;
                }
            }

            fmHyperDentForm frm = Globals.GetApplicationForm();
            if (frm != null && frm.ObjectPanel != null)
            {
                frm.ObjectPanel.UpdateSelectedObjectInfo();
            }
        }

        /// <summary>
        /// An invalid profile in the dialog ends the command with false before any transaction
        /// starts. Otherwise the first non-null of mProfile, mNestedPart and mMillStrat is edited:
        /// its strategy transaction starts and the dialog opens with its size and position kept
        /// under "templateparameterDialog"; OK commits and any other result rolls back. An
        /// exception is shown in an error box, and the command still ends with true.
        /// </summary>
        public override bool Execute(CommandContext cc)
        {
            try
            {
                if (mDialog != null && !mDialog.IsValidProfile)
                {
                    base.FireCommandEnded();
                    return false;
                }

                if (mProfile != null)
                {
                    mProfile.MillingStrategy.StartTransaction();

                    DialogUtil.InitDialogPositionAndSize("templateparameterDialog", mDialog, -1, -1, Globals.StandardBigDialogWidth, Globals.StandardBigDialogHeight);
                    Globals.SetFormIcon(mDialog, "ShowMillStrategy.bmp");
                    if (DialogUtil.ShowModalDialog(mDialog, null) != DialogResult.OK)
                    {
                        mProfile.MillingStrategy.RollbackTransaction();
                    }
                    else
                    {
                        mProfile.MillingStrategy.CommitTransaction();
                    }
                    DialogUtil.SaveDialogPositionAndSize("templateparameterDialog", mDialog);
                }
                else if (mNestedPart != null)
                {
                    // Dependent updates of the part are switched off while the dialog is open and
                    // switched back on in the finally block, even when showing the dialog throws.
                    mNestedPart.UpdateDependents = false;
                    bool ok = false;
                    mNestedPart.MillStrategy.StartTransaction();
                    try
                    {
                        DialogUtil.InitDialogPositionAndSize("templateparameterDialog", mDialog, -1, -1, Globals.StandardBigDialogWidth, Globals.StandardBigDialogHeight);
                        Globals.SetFormIcon(mDialog, "ShowMillStrategy.bmp");
                        if (DialogUtil.ShowModalDialog(mDialog, null) == DialogResult.OK)
                        {
                            mNestedPart.MillStrategy.CommitTransaction();
                        }
                        else
                        {
                            mNestedPart.MillStrategy.RollbackTransaction();
                        }
                        // ok is set only after commit or rollback has returned. If anything before
                        // it throws, the finally block rolls the transaction back before the
                        // exception reaches the outer catch.
                        ok = true;
                        DialogUtil.SaveDialogPositionAndSize("templateparameterDialog", mDialog);
                    }
                    finally
                    {
                        mNestedPart.UpdateDependents = true;
                        if (!ok) mNestedPart.MillStrategy.RollbackTransaction();
                    }
                }
                else if (mMillStrat != null)
                {
                    mMillStrat.StartTransaction();

                    DialogUtil.InitDialogPositionAndSize("templateparameterDialog", mDialog, -1, -1, Globals.StandardBigDialogWidth, Globals.StandardBigDialogHeight);
                    Globals.SetFormIcon(mDialog, "ShowMillStrategy.bmp");
                    if (DialogUtil.ShowModalDialog(mDialog, null) != DialogResult.OK)
                    {
                        mMillStrat.RollbackTransaction();
                    }
                    else
                    {
                        mMillStrat.CommitTransaction();
                    }
                    DialogUtil.SaveDialogPositionAndSize("templateparameterDialog", mDialog);
                }
            }
            catch (Exception e)
            {
                LocString lsCaption = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(e.Message, new object[]{lsCaption.GetString(),
                                                               MessageBoxButtons.OK,
                                                               MessageBoxIcon.Error});
            }
            base.FireCommandEnded();
            return true;
        }

        #endregion
	}
}
