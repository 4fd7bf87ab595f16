/*
 * Replaces one selected free nested part with a part loaded from a file the user picks in a
 * preview dialog. Execute offers the old model's folder and the last used file filter, then loads
 * the file through the model view. It copies placement and attached items onto the new part,
 * selects it and marks the old part deleted. AssignPartRelatedProperties must run before
 * SetDeleted because it reads the old part's connectors, sinter pins and sinter frame. The outcome
 * is reported through commandMessage, set to Info or Error.
 */
using System;
using System.IO;
using System.Windows.Forms;
using qualaRen;
using valneVex;
using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.Components;
using valneVex.Windows.Dialogs;
using Sylenix.Dental;
using Sylenix.Utils;
using landaRex;

namespace qualaRen.Commands
{
    public class ExchangePart : Command
    {
        public ExchangePart()
        {
            // Message type starts as None and stays so if the user cancels the dialog.
            commandMessage.UpdateImmediately = false;
            commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID("Command_ExchangePart_ErrorMessage", "Could not exchange part.");
            commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_ExchangePart_MainMessage", "Part exchanged.");
            commandMessage.MessageType = CommandMessage.MessageTypeEnum.eCM_None;
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_Part_Exchange", "Exchange part");
        }

        /// <summary>
        /// Disabled while an operation window is showing, and unless exactly one free NestedPart is
        /// selected.
        /// </summary>
        public static bool CanBeExecuted(CommandContext cc)
        {
            if (StatusUtil.OperationWindowShowing())
            {
                return false;
            }
            if (!StatusUtil.IsExactlyOneFreeObjectSelected<NestedPart>(cc))
            {
                return false;
            }

            return true;
        }

        public override bool PreExecute(CommandContext cc)
        {
            if (!CanBeExecuted(cc))
            {
                return false;
            }
            return true;
        }


        public override void PostExecute(CommandContext cc)
        {
        }

        public override bool Execute(CommandContext cc)
        {
            try
            {
                NestedPart selectedNestedPart = StatusUtil.ExactlyOneFreeObjectSelected<NestedPart>(cc);
                // This is the only path that returns false. Every later outcome, including a
                // cancelled dialog or a caught exception, fires CommandEnded and returns true.
                if (selectedNestedPart == null || selectedNestedPart.Part == null) { return false; }
                using (OpenFilePreviewDialog of = new OpenFilePreviewDialog())
                {
                    using (System.Drawing.Icon ico = GraphicsUtil.ImageToIcon(valneVex.Globals.GetOverlayBitmap("ExchangePart.png", true)))
                    {
                        of.Icon = ico;
                        // With no model path, defaultDir is empty and Directory.Exists returns
                        // false for it, so the dialog keeps its own starting folder.
                        string defaultDir = !string.IsNullOrEmpty(selectedNestedPart.Part.ModelPath) ? Path.GetDirectoryName(selectedNestedPart.Part.ModelPath) : string.Empty;
                        if (Directory.Exists(defaultDir))
                        { // define default path
                            of.OpenDialog.InitialDirectory = defaultDir;
                        }

                        of.OpenDialog.Title = MultiLanguageUtil.TranslateStringID("Command_ExchangePart_DialogTitle", "Choose file to exchange.");
                        of.OpenDialog.Filter = Globals.PartFileFilter(true);
                        // select previously used filetype
                        if (AppGlobals.Instance().GetValue("lastUsedPartFilter") != null)
                        {
                            // Reuses the filter index stored under lastUsedPartFilter, unboxed as
                            // int; when no value is stored, index 1 is used.
                            of.OpenDialog.FilterIndex = (int)AppGlobals.Instance().GetValue("lastUsedPartFilter");
                        }
                        else
                        {
                            of.OpenDialog.FilterIndex = 1;
                        }

                        // choose file
                        DialogUtil.ShowModalDialog(of, Globals.GetApplicationForm());

                        if (of.FileOK)
                        {
                            using (WaitCursor wc = WaitCursor.Show())
                            {
                                // A load result that is not a NestedPart with a Part counts as
                                // failure and leaves the old part untouched.
                                NestedPart newPart = valneVex.Globals.GetCommandContext().ModelView.LoadObject(of.OpenDialog.FileName) as NestedPart;
                                if (newPart != null && newPart.Part != null)
                                {
                                    // Properties are copied before the old part is deleted because
                                    // the copy reads its connectors, pins and frame.
                                    AssignPartRelatedProperties(selectedNestedPart, newPart);
                                    valneVex.Globals.GetCommandContext().Handler.SelectObject(newPart);

                                    // delete old part
                                    selectedNestedPart.SetDeleted();

                                    commandMessage.MessageType = CommandMessage.MessageTypeEnum.eCM_Info;
                                }
                                else
                                {
                                    commandMessage.MessageType = CommandMessage.MessageTypeEnum.eCM_Error;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown to the user and reported as an error message instead of
                // being rethrown.
                LocString locError = new LocString("Msg_Title_Error", "Error");
                valneVex.Globals.ShowMessageBox(ex.Message, locError.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                commandMessage.MessageType = CommandMessage.MessageTypeEnum.eCM_Error;
            }

            FireCommandEnded();
            return true;
        }

        private void AssignPartRelatedProperties(NestedPart partFrom, NestedPart partTo)
        {
            // If either part is missing or has no Part, the copy does nothing.
            if (partFrom == null || partFrom.Part == null || partTo == null || partTo.Part == null) { return; }

            // Material and every transformation are copied so the new part takes the old one's
            // place and orientation.
            partTo.Part.IntendedMaterial = partFrom.Part.IntendedMaterial;
            partTo.Part.BaseTransformation = partFrom.Part.BaseTransformation;
            partTo.TiltTransformation = partFrom.TiltTransformation;
            partTo.NestingTransformation = partFrom.NestingTransformation;

            // assign connectors
            Connector[] partFromConnectors = partFrom.GetConnectors();
            // Connectors are rebuilt only when the new part has element prep lines; deleted and
            // blank-dependent connectors are skipped.
            if (partFromConnectors != null && partFromConnectors.Length > 0 && partTo.Part.CountElementPrepLines() > 0)
            {
                foreach (Connector con in partFromConnectors)
                {
                    if (con != null && !con.IsDeleted() && !con.BlankDependent)
                    {
                        // Anchor and end positions are mapped through the old part's
                        // nested-to-world transformation before being passed. Diameter, angle and
                        // the milling cut values come from the old connector.
                        Connector newCon = partTo.CreateSingleConnector(valneVex.Globals.GetCommandContext().Model
                            , partFrom.NestedPartToWorldTransformation * con.AnchorPos
                            , partFrom.NestedPartToWorldTransformation * con.EndPos
                            , true, con.Diameter, con.Angle
                            , 0.3, con.MillingCutPercentage, con.MillingCutObjectDist
                            , false);
                        // A link to another connector moves to the new connector: the old
                        // connector's ConnectedWith is cleared first, then set on the new one.
                        if (newCon != null && con.ConnectedWith != null)
                        {
                            Connector prev = con.ConnectedWith;
                            con.ConnectedWith = null;
                            newCon.ConnectedWith = prev;
                        }
                    }
                }
            }

            // assign sinter pins
            SinterPin[] partFromSPs = partFrom.GetSinterPins();
            if (partFromSPs != null && partFromSPs.Length > 0)
            {
                foreach (SinterPin sp in partFromSPs)
                {
                    if (sp != null && !sp.IsDeleted())
                    {
                        // Pins are recreated at their position mapped through PinToWorldTrafo,
                        // with the same diameter and angle. Unlike connectors and the frame, this
                        // does not depend on prep lines.
                        var nestedTransformation = sp.PinToWorldTrafo;
                        var newPosition = nestedTransformation * sp.Position;
                        partTo.CreateSinterPin(newPosition, sp.Diameter, sp.Angle);
                    }
                }
            }

            // assign sinter frame
            SinterFrame partFromSF = partFrom.SFrame;
            // The frame is rebuilt from the old frame's dimensions when it exists, is not deleted
            // and the new part has prep lines. The index written back through startIndex is not
            // used here.
            if (partFromSF != null && !partFromSF.IsDeleted() && partTo.Part.CountElementPrepLines() > 0)
            {
                int startIndex = 0;
                partTo.CreateSinterFrame(
                    partFromSF.WallThickness, partFromSF.BaseHeight, partFromSF.BaseExtendedWidth, partFromSF.SupportPlateThickness, partFromSF.SupportPlateCenterOffset, ref startIndex);
            }
        }
    }
}
