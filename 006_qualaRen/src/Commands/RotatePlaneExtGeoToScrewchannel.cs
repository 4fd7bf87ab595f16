/*
 * Configures the shared two-click alignment for patch normals: the external geometry is rotated
 * about the channel axis until its picked flank surface faces the same way as the picked part
 * surface.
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
      public class RotatePlaneExtGeoToScrewchannel : AdjustExtGeoToInterface
      {
            #region --------------------------------- constructor(s) ---------------------

            /// <summary>
            /// Fixes the mode to RotationPlane; the user-interaction text prompts the first click,
            /// the support text is shown after it succeeds, and the success text gets the angle
            /// appended when the command completes.
            /// </summary>
            public RotatePlaneExtGeoToScrewchannel(Sylenix.Dental.NestedPart nPart, Sylenix.Dental.ScrewChannel sChannel) : base(nPart, sChannel, TransformationType.RotationPlane)
            {
                  commandMessage.UpdateImmediately = true;
                  commandMessage.UserInteractionMessage = MultiLanguageUtil.TranslateStringID("Command_RotatePlaneExtGeoToScrewchannel_UserInteract", "Click on surface from interface geometry");
                  commandMessage.SupportMessage = MultiLanguageUtil.TranslateStringID("Command_RotatePlaneExtGeoToScrewchannel_Support", "Click on interface flank surface from part");
                  commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_RotatePlaneExtGeoToScrewchannel_Success", "Interface geometry rotated around axis");
                  commandMessage.MessageType = CommandMessage.MessageTypeEnum.UserInteractionRequired;
            }
            #endregion

            #region --------------------------------- public methods ---------------------

            /// <summary>
            /// Localized label for this command, looked up by its string ID.
            /// </summary>
            public static string GetLabel(CommandContext cc)
            {
                  return MultiLanguageUtil.TranslateStringID("Command_RotatePlaneExtGeoToScrewchannel_Label", "Use surface normals to rotate interface geometry on axis to adjust with an interface from part");
            }

            #endregion

      }
}
