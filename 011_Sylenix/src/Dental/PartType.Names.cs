using System;
using Sylenix.Utils;

namespace Sylenix.Dental
{
    /// <summary>
    /// The identifier and the display text of the built-in part types, by native part type
    /// value (fmdental.partType).
    /// </summary>
    public partial class PartType
    {
        private static readonly string[] sStringIDs =
        {
            "coping", "copingFine", "copingBridge", "crown", "crownBridge", "telescope",
            "abutment", "abutmentCrown", "abutmentBridge", "abutmentCrownBridge", "overpress",
            "onlay", "onlayCrown", "onlayBridge", "onlayCrownBridge", "test", "bitesplint",
            "model", "modelStump"
        };

        private static readonly string[] sDefaultTexts =
        {
            "Coping", "Coping (fine)", "Coping bridge", "Crown", "Crown bridge", "Telescope",
            "Abutment", "Abutment crown", "Abutment bridge", "Abutment crown bridge", "Overpress",
            "Onlay", "Onlay crown", "Onlay bridge", "Onlay crown bridge", "Test", "Bite splint",
            "Model", "Model stump"
        };

        private bool isKnown()
        {
            return mPartTypeVal >= 0 && mPartTypeVal < sStringIDs.Length;
        }

        /// <summary>
        /// The identifier of the type; empty for an invalid one.
        /// </summary>
        public string StringID
        {
            get { return isKnown() ? sStringIDs[mPartTypeVal] : String.Empty; }
        }

        /// <summary>
        /// The display text of the type in the current language (string id "PartType_" + StringID).
        /// </summary>
        public string LocString
        {
            get
            {
                if (!isKnown())
                    return String.Empty;
                return new Sylenix.Utils.LocString("PartType_" + StringID, sDefaultTexts[mPartTypeVal]).GetString();
            }
        }
    }
}
