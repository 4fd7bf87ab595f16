/*
 * Configures the shared two-click alignment for translation: the external geometry is moved along
 * the channel axis until a picked surface point sits at the same axial height as a picked part
 * surface point.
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
      public class TranslateExtGeoToScrewchannel : AdjustExtGeoToInterface
      {
            #region --------------------------------- constructor(s) ---------------------

            /// <summary>
            /// Fixes the mode to Translation; the user-interaction text prompts the first click,
            /// the support text is shown after it succeeds, and the success text gets the distance
            /// appended when the command completes.
            /// </summary>
            public TranslateExtGeoToScrewchannel(Sylenix.Dental.NestedPart nPart, Sylenix.Dental.ScrewChannel sChannel) : base(nPart, sChannel, TransformationType.Translation)
            {
                  commandMessage.UpdateImmediately = true;
                  commandMessage.UserInteractionMessage = MultiLanguageUtil.TranslateStringID("Command_TranslateExtGeoToScrewchannel_UserInteract", "Click on surface from interface geometry");
                  commandMessage.SupportMessage = MultiLanguageUtil.TranslateStringID("Command_TranslateExtGeoToScrewchannel_Support", "Click on interface surface from part");
                  commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_TranslateExtGeoToScrewchannel_Success", "Interface geometry translated on axis");
                  commandMessage.MessageType = CommandMessage.MessageTypeEnum.UserInteractionRequired;
            }

            #endregion

            #region --------------------------------- public methods ---------------------

            /// <summary>
            /// Localized label for this command, looked up by its string ID.
            /// </summary>
            public static string GetLabel(CommandContext cc)
            {
                  return MultiLanguageUtil.TranslateStringID("Command_TranslateExtGeoToScrewchannel_Label", "Translate interface geometry on axis to adjust a surface with an interface from part");
            }

            #endregion
      }
}
