using System.Windows.Media;

using zalviNor.Image;

namespace zalviNor.Converter
{
    /// <summary>
    /// Turns an image file name of the suite's image folder (config\Images\, e.g. "info_24px.png"
    /// or "culture/german_24px.png") into an image source.
    /// </summary>
    public class ImageConverter
    {
        /// <summary>
        /// Returns null when the name is empty or the file cannot be read.
        /// </summary>
        public static ImageSource ConvertImage(string imageFile)
        {
            if (string.IsNullOrEmpty(imageFile))
                return null;
            return ImageCache.Cache.GetImage(ImageHandler.GetImagePath(imageFile));
        }
    }
}
