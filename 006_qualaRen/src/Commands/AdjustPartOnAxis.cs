/*
 * Interruptible command that opens an edit panel for moving one abutment-type part along its
 * screw-channel axis inside the selected blank. PreExecute stores the context, part and blank.
 * Execute saves the view, hides everything except the blank and the part, moves the part into the
 * prefab stock and raises the panel through InsertPanel. PostExecute restores the saved view.
 * While the command runs, three blank-border commands are added to the commands allowed in its
 * context.
 */
using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Graphics;

using valneVex;
using valneVex.AppLogic;
using valneVex.Commands;

using System.Collections.Generic;

namespace qualaRen.Commands
{
    public class AdjustPartOnAxis : ShowEditPanel
    {
        public AdjustPartOnAxis()
        {
            mCanBeInterrupted       = true;
            mCancelOnInterrupt      = false;
        }

        #region Command management

        public static string GetLabel(valneVex.Commands.CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Form_OperationAdjustAxisPanel", "Adjust part on screwchannel axis");
        }

        /// <summary>
        /// All of these must hold: no operation window is open; the selected blank's geometry has
        /// valid implant position data; exactly one free nested part is selected; its type derives
        /// from Abutment or AbutmentCrown; and it has exactly one screw channel.
        /// </summary>
        public static bool CanBeExecuted(valneVex.Commands.CommandContext cc)
        {
            if (StatusUtil.OperationWindowShowing()) return false;

            Blank blank = StatusUtil.Blank_Selected(cc);
            BlankType blanktype = blank != null ? blank.Type as BlankType : null;
            BlankGeometry geom = blanktype != null ? blanktype.Geom as BlankGeometry : null;

            if (geom == null || !geom.ImplantPositionDataValid) return false;

            NestedPart nestedpart = StatusUtil.ExactlyOneFreeObjectSelected<NestedPart>(cc);
            if (nestedpart == null)
                return false;

            bool partIsValidForOperation = nestedpart.Part.Type.IsFromBaseType(PartType.Abutment()) || nestedpart.Part.Type.IsFromBaseType(PartType.AbutmentCrown());
            if (!partIsValidForOperation)
                return false;

            ScrewChannel[] scArray = nestedpart.Part.GetAllScrewChannels();
            if (scArray == null || scArray.Length != 1)
                return false;

            return true;
        }

        /// <summary>
        /// The list returned by the base class is extended in place and returned.
        /// </summary>
        public override List<System.Type> GetValidCommandsInContext(CommandContext cc)
        {
            List<System.Type> validCommands = base.GetValidCommandsInContext(cc);

            validCommands.Add(typeof(TranslatePartToBlankBorder));
            validCommands.Add(typeof(RotatePointPartToBlankBorder));
            validCommands.Add(typeof(RotatePlanePartToBlankBorder));

            return validCommands;
        }

        public override bool PreExecute(valneVex.Commands.CommandContext cc)
        {
            if (!CanBeExecuted(cc))
                return false;

            // The context is kept for Execute and PostExecute, which use mCc rather than their own
            // argument.
            mCc = cc;

            // get selected free objects - one nested parts
            mPart = StatusUtil.ExactlyOneFreeObjectSelected<NestedPart>(cc);

            if (mPart == null)
                return false;

            // get selected blank
            mBlank = StatusUtil.Blank_Selected(cc);

            if (mBlank == null)
                return false;

            return true;
        }

        public override void PostExecute(valneVex.Commands.CommandContext cc)
        {
            // Does nothing when Execute never saved a view, for example when it returned early.
            if (mCc == null || mCc.Scene == null || mView == null)
                return;            

            mCc.Scene.RestoreView(mView);
        }

        public override bool Execute(valneVex.Commands.CommandContext cc)
        {
            if(mCc == null || mCc.Scene == null)
                return false;

            // save view
            mView = mCc.Scene.SaveView();

            // switch off all visible virtual bodies(e.g. abutments, screwchannel)
            mCc.Scene.HideAll();

            // show bodies which must be visible in order to allow adjusting part on axis
            mCc.Scene.Show(mBlank, true);
            mCc.Scene.Show(mPart, true);

            // place part in prefab stock in order to prevent intersection check between blank an screwchannel
            mCc.Model.PlacePartInPrefabStock(mPart);            

            // false is passed for saveRestoreView because this command saves and restores the view
            // itself.
            InsertPanel(new OperationAdjustPartOnAxisPanel(), false);

            return true;
        }
        #endregion Command management

        #region Members
        private Blank mBlank;
        private NestedPart mPart;
        /// <summary>
        /// Opaque value returned by SaveView and handed back unchanged to RestoreView.
        /// </summary>
        private object mView;
        #endregion Members
    }
}
