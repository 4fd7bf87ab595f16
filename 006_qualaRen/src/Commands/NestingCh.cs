/*
 * Two GenerateRegions subclasses override GenerateData. Each passes the nested part's prep line
 * and its own class name to GenerateBiteSplintParameters and returns that call's result.
 */
namespace qualaRen.Commands
{
    public class CManifold2dPolyline : GenerateRegions
    {
        protected override bool GenerateData(Sylenix.Dental.NestedPart nPart, Sylenix.Dental.PrepLine preSelectedPrep)
        {
            return nPart.GenerateBiteSplintParameters(preSelectedPrep, "CManifold2dPolyline");
        }
    }
    public class CSLMPinGenerator : GenerateRegions
    {
        protected override bool GenerateData(Sylenix.Dental.NestedPart nPart, Sylenix.Dental.PrepLine preSelectedPrep)
        {
            // The string literal matches this class's name by hand, so renaming the class leaves
            // the literal unchanged.
            return nPart.GenerateBiteSplintParameters(preSelectedPrep, "CSLMPinGenerator");
        }
    }
}
