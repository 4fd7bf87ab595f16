/*
 * Adds parts to the model through one of two dialogs. When the main form's PartManager has its
 * part queue enabled and hyperDENT.cl allows it, OpenPartDialog is shown with a default size of
 * 1000 by 800, and its size and position are kept under "loadPartDialog". Otherwise, unless the
 * disallowFreeModelFiles property is true, a file dialog preset with the blank's material lets the
 * user pick one or more model files. Each file is loaded through the model view and given the
 * chosen part type and material, and the loaded parts go to the form's ObjectsDropped. The last
 * folder and filter index are kept in the application properties for the next call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CustomControls.Controls;
using CustomControls.OS;
using fmGraphics;
using valneVex.Commands;
using valneVex.Components;
using valneVex.Windows.Dialogs;
using landaRex;
using valneVex.AppLogic;

using Sylenix.Dental;
using Sylenix.Graphics;
using Sylenix.Utils;


namespace qualaRen.Commands
{
    /// <summary>
    /// Dialog to load and add parts to the model
    /// </summary>
    public class ShowOpenPartDialog : Command
    {
        public ShowOpenPartDialog()
        {
            mCanBeInterrupted = true;
            mCancelOnInterrupt = false;
        }

        #region Static methods

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Form_Dialog_LoadPart", "Add object");
        }

        /// <summary>
        /// Only an open operation window blocks this command.
        /// </summary>
        public static bool CanBeExecuted(CommandContext cc)
        {

            if (StatusUtil.OperationWindowShowing()) return false;

            return true;
        }
        
        #endregion


        /// <summary>
        /// Override the base class
        /// </summary>
        public override List<System.Type> GetValidCommandsInContext(CommandContext cc)
        {
            // While this command runs, MovePart and NestPartsInBlank are added to the commands
            // allowed by the base class.
            List<System.Type> validCommands = base.GetValidCommandsInContext(cc);

            // All commands that are good for open part (not running command specific for the current command
            validCommands.Add(typeof(MovePart));
            validCommands.Add(typeof(NestPartsInBlank));

            return validCommands;
        }


        #region Command Implementation

        public override bool Execute(CommandContext cc)
        {
            fmHyperDentForm frm = Globals.GetApplicationForm();
            if (frm != null)
            {
                if (cc != null && cc.Model != null && cc.ModelView != null)
                {
                    bool allowChangeOnRight = hyperDENT.cl("");  // allow right shild

                    // The queue dialog needs all three: a PartManager, its PartInQueueEnabled
                    // flag, and a true result from hyperDENT.cl.
                    if (frm.PartManager != null && frm.PartManager.PartInQueueEnabled && allowChangeOnRight)
                    {
                        using (OpenPartDialog obd = new OpenPartDialog(cc.ModelView, cc.Model))
                        {
                            using (Globals.SetFormIcon(obd, "ShowOpenPartDialog.bmp"))
                            {
                                DialogUtil.InitDialogPositionAndSize("loadPartDialog", obd, -1, -1, 1000, 800);
                                DialogUtil.ShowModalDialog(obd, frm);
                                DialogUtil.SaveDialogPositionAndSize("loadPartDialog", obd);
                            }
                        }
                    }
                    else if (((Properties)AppGlobals.Instance()).GetValue("disallowFreeModelFiles") == null ||
                        !(bool)((Properties)AppGlobals.Instance()).GetValue("disallowFreeModelFiles"))
                    {
                        // Free file loading runs when the disallowFreeModelFiles property is
                        // missing or false. The blank's material, if a blank exists, is handed to
                        // the file dialog as its preset.
                        Blank blank = cc.Model.GetBlank();
                        Material mat = null;

                        if (blank != null)
                        {
                            mat = blank.Mat;
                        }

                        using (OpenFileDialogObject sd = new OpenFileDialogObject(null, mat))
                        {
                            using (Icon icon = GraphicsUtil.ImageToIcon(Globals.GetOverlayBitmap("ShowOpenPartDialog.bmp", true)))
                            {
                                sd.Icon = icon;
                                sd.StartLocation = AddonWindowLocation.Right;
                                sd.DefaultViewMode = FolderViewMode.Details;

                                sd.OpenDialog.Multiselect = true;
                                
                                // The last used folder is reused only if it still exists;
                                // otherwise the dialog starts in testData\Objects, resolved
                                // relative to the executable path.
                                string prevPath = ((Properties)AppGlobals.Instance()).GetValue("lastUsedPartFolder") as string;
                                if (prevPath != null && Directory.Exists(prevPath))
                                {
                                    sd.OpenDialog.InitialDirectory = prevPath;
                                }
                                else
                                {
                                    sd.OpenDialog.InitialDirectory = PathUtil.GetCombinedPath(Application.ExecutablePath, "..\\..\\testData\\Objects");
                                }
                                sd.OpenDialog.AddExtension = true;
                                sd.OpenDialog.Filter = Globals.PartFileFilter(true);
                                // A stored filter index is reused; when none is stored, the first
                                // filter is selected, because FilterIndex is 1-based in the
                                // standard file dialog.
                                if (((Properties)AppGlobals.Instance()).GetValue("lastUsedPartFilter") != null)
                                {
                                    sd.OpenDialog.FilterIndex = (int)((Properties)AppGlobals.Instance()).GetValue("lastUsedPartFilter");
                                } 
                                else
                                {
                                    sd.OpenDialog.FilterIndex = 1;
                                }

                                DialogUtil.ShowModalDialog(sd, frm);
                                // Only on OK are the folder of FileName and the current filter
                                // index saved for the next call.
                                if (sd.FileOK)
                                {
                                    ((Properties)AppGlobals.Instance()).SetValue("lastUsedPartFolder", Path.GetDirectoryName(sd.OpenDialog.FileName));
                                    ((Properties)AppGlobals.Instance()).SetValue("lastUsedPartFilter", sd.OpenDialog.FilterIndex);

                                    string[] files;
                                    // Falls back to the single FileName when FileNames is null.
                                    if (sd.OpenDialog.FileNames != null)
                                    {
                                        files = sd.OpenDialog.FileNames;
                                    }
                                    else
                                    {
                                        files = new string[1];
                                        files[0] = sd.OpenDialog.FileName;
                                    }

                                    List<NestedPart> loaded = new List<NestedPart>();

                                    // multi selects which part-type rule applies below.
                                    bool multi = files.Length > 1;

                                    foreach (string file in files)
                                    {
                                        // A file whose load returns null, or an object without a
                                        // part, is skipped without a message.
                                        NestedPart np = cc.ModelView.LoadObject(file);
                                        if (np != null && np.Part != null)
                                        {
                                            if (sd.PartType != null)
                                            {
                                                // With one file, the chosen type is always applied;
                                                // with several, only to parts that have no prep
                                                // lines and no screw channels. Example: loading
                                                // three files where one part has a prep line sets
                                                // the type on the other two and leaves that one
                                                // unchanged.
                                                if (!multi || (np.Part.CountPrepLines() == 0 && np.Part.CountScrewChannels() == 0))
                                                {
                                                    np.Part.Type = sd.PartType;
                                                }
                                            }

                                            // The chosen material replaces the part's intended
                                            // material only when it is set and differs.
                                            if (sd.Material != null && sd.Material != np.Part.IntendedMaterial)
                                            {
                                                np.Part.IntendedMaterial = sd.Material;
                                            }

                                            loaded.Add(np);

                                        }
                                    }

                                    // All loaded parts, possibly none, are passed to
                                    // ObjectsDropped in a single call.
                                    frm.ObjectsDropped(loaded);
                                }
                            }
                        }
                    }
                    
                }
            }
            base.FireCommandEnded();
            return true;
        }

        #endregion
    }
}
