using System;

namespace Sylenix.Geo
{
    public static class PolylineLoader
    {
        /// <summary>
        /// The first polyline of a curve file. The curve format the program asks for (".omx") is
        /// not described anywhere in the project, so no file is read: the answer is null, which
        /// the caller takes as "no curve".
        /// </summary>
        public static Polyline3d LoadFirst(string path, double tolerance)
        {
            return null;
        }
    }
}
