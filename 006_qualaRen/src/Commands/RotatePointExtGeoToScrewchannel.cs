/*
 * Configures the shared two-click alignment for points: the external geometry is rotated about the
 * channel axis until a picked vertex lines up, around that axis, with a picked vertex on the part.
 */
using System.Windows.Forms;

using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Graphics;
using Sylenix.Utils;

using valneVex;
using valneVex.AppLogic;
using valneVex.Commands;
using landaRex;

using InfoBoxExtender;

namespace qualaRen.Commands
{
      public class RotatePointExtGeoToScrewchannel : AdjustExtGeoToInterface
      {
            #region --------------------------------- constructor(s) ---------------------

            /// <summary>
            /// Fixes the mode to RotationPoint; the user-interaction text prompts the first click,
            /// the support text is shown after it succeeds, and the success text gets the angle
            /// appended when the command completes.
            /// </summary>
            public RotatePointExtGeoToScrewchannel(Sylenix.Dental.NestedPart nPart, Sylenix.Dental.ScrewChannel sChannel) : base(nPart, sChannel, TransformationType.RotationPoint)
            {
                  commandMessage.UpdateImmediately = true;
                  commandMessage.UserInteractionMessage = MultiLanguageUtil.TranslateStringID("Command_RotatePointExtGeoToScrewchannel_UserInteract", "Click on point from interface geometry surface");
                  commandMessage.SupportMessage = MultiLanguageUtil.TranslateStringID("Command_RotatePointExtGeoToScrewchannel_Support", "Click on interface flank from part");
                  commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_RotatePointExtGeoToScrewchannel_Success", "Interface geometry rotated around axis");
                  commandMessage.MessageType = CommandMessage.MessageTypeEnum.UserInteractionRequired;
            }
            #endregion

            #region --------------------------------- public methods ---------------------

            /// <summary>
            /// Localized label for this command, looked up by its string ID.
            /// </summary>
            public static string GetLabel(CommandContext cc)
            {
                  return MultiLanguageUtil.TranslateStringID("Command_RotatePointExtGeoToScrewchannel_Label", "Use points to rotate interface geometry on axis to adjust with an interface from part");
            }

            #endregion
      }
}
