// Stands in for the engine's starting values of a laser-sintering support structure (the
// engine is not in the tree): plain values in millimetres and degrees.
namespace Sylenix.Dental
{
    public partial class SupportStructures
    {
        /// <summary>
        /// The values a new support structure starts with (a new config each time).
        /// </summary>
        public static SupportStructureConfig GetDefaultConfig()
        {
            SupportStructureConfig c = new SupportStructureConfig();
            c.PinDiameter = 0.8;
            c.PinDistance = 2.0;
            c.ConDiameter = 0.4;
            c.ConHighness = 0.8;
            c.ConGoInside = 0.2;
            c.BarDiameter = 1.0;
            c.BarDistance = 5.0;
            c.BarZOffset = 1.0;
            c.FltMaxAngle = 45.0;
            c.DxyGridRes = 0.5;
            c.DhhGradient = 0.1;
            return c;
        }
    }
}
