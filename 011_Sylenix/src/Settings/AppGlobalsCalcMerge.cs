/*
 * Declares the calculation merger's settings with their defaults, reads the stored values over
 * them, and shares one instance built on the first request.
 */
using System;

namespace Sylenix.Dental
{
    /// <summary>
    /// The settings of the calculation merger program (file "AppGlobalsCalcMerge.xml", see
    /// PersistentProperties).
    /// </summary>
    public class AppGlobalsCalcMerge : PersistentProperties
    {
        private static AppGlobalsCalcMerge sInstance;

        private AppGlobalsCalcMerge() : base("AppGlobalsCalcMerge.xml")
        {
            const string misc = "Setup_cat_misc|Miscellaneous";
            Define("calcdatafilter", "bool", false, misc, "Setup_calcdatafilter", "Filter calculations by time span");
            Define("calcdatafiltertimespan", "int", 48, misc, "Setup_calcdatafiltertimespan", "Time span of the calculation filter (hours)");
            // A null category hides the setting from the property grids; these hold window state
            // and other values the program keeps for itself.
            Define("restartrequired", "bool", false, null);
            Define("mainformMaximised", "bool", false, null);
            Define("openFileDialogAddCalc_Directory", "string", "", null);
            foreach (string s in new[] { "user_mergePartListState", "user_mergeToolListState", "user_selectionPartListState",
                                         "user_selectionToolListState" })
                Define(s, "string", "", null);
            foreach (string s in new[] { "Main", "CalcList", "MergeOutput", "MergeCalc" })
                Define("splitContainerRatio_" + s, "double", 0.5, null);
            // Load runs after every Define so that each stored value is converted to its default's
            // type.
            Load();
        }

        public static AppGlobalsCalcMerge Instance()
        {
            // The first call builds and loads the settings; later calls return that same object.
            if (sInstance == null)
                sInstance = new AppGlobalsCalcMerge();
            return sInstance;
        }
    }
}
