using Sylenix.Dental;
using Sylenix.Utils;

namespace Sylenix.GeoGL
{
    /// <summary>
    /// The starting conditions of the automatic nesting (one set per process): "location" (a
    /// NestingLocation) and "partdistance", the gap in millimetres kept between parts and to the
    /// blank's edge.
    /// </summary>
    public class NestInitConditionProperties : Properties
    {
        private static NestInitConditionProperties sInstance;

        private NestInitConditionProperties()
        {
            AddProperty(new PropertyInfo("location", "int", (int)NestingLocation.GLOBAL,
                new LocString("Nest_Location", "Nesting area"), null));
            AddProperty(new PropertyInfo("partdistance", "double", 1.0,
                new LocString("Nest_PartDistance", "Distance between parts"), null));
        }

        public static NestInitConditionProperties Instance()
        {
            if (sInstance == null)
                sInstance = new NestInitConditionProperties();
            return sInstance;
        }
    }
}
