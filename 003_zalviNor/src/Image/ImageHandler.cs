using System.IO;

namespace zalviNor.Image
{
    /// <summary>
    /// Finds the image files of the suite's image folder (Globals.ImagesPath). A product overlay
    /// replaces an image by a file of the same name prefixed with its id, e.g. "myoem_info_24px.png"
    /// for "info_24px.png" (the prefix form OverlayHandler uses for overlay resources).
    /// </summary>
    public class ImageHandler
    {
        private static string mOverlayId;
        private static string mInternalOverlayId;

        /// <summary>
        /// Sets the overlay ids looked for first; null or empty ids are skipped.
        /// </summary>
        public static void SetOverlayIDs(string overlayId, string internalOverlayId)
        {
            mOverlayId = overlayId;
            mInternalOverlayId = internalOverlayId;
        }

        /// <summary>
        /// The full path of an image: the overlay variant when one exists, else the plain file
        /// (whether it exists or not).
        /// </summary>
        public static string GetImagePath(string imageFile)
        {
            // The images folder is relative to this assembly's file, which lies in bin\ beside the
            // programs: bin\zalviNor.dll\..\..\config\Images\ is config\Images\ beside bin\.
            string folder = Path.Combine(typeof(ImageHandler).Assembly.Location, Globals.ImagesPath);
            string plain = Path.GetFullPath(Path.Combine(folder, imageFile));
            foreach (string id in new string[] { mOverlayId, mInternalOverlayId })
            {
                if (string.IsNullOrEmpty(id))
                    continue;
                string overlay = Path.Combine(Path.GetDirectoryName(plain), id + "_" + Path.GetFileName(plain));
                if (File.Exists(overlay))
                    return overlay;
            }
            return plain;
        }
    }
}
