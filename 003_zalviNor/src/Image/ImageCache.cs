using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace zalviNor.Image
{
    /// <summary>
    /// Keeps each image file loaded once, like landaRex.ObjectCache does for the Windows Forms
    /// bitmaps. The programs dispose it at exit.
    /// </summary>
    public class ImageCache : IDisposable
    {
        private static ImageCache mImageCache;
        public static ImageCache Cache
        {
            get
            {
                if (mImageCache == null)
                    mImageCache = new ImageCache();
                return mImageCache;
            }
        }

        private Dictionary<string, ImageSource> mImages = new Dictionary<string, ImageSource>(StringComparer.OrdinalIgnoreCase);

        private ImageCache()
        {
        }

        /// <summary>
        /// A missing or unreadable file gives null and is not cached, so a later call tries again.
        /// </summary>
        public ImageSource GetImage(string filePath)
        {
            ImageSource image;
            if (mImages.TryGetValue(filePath, out image))
                return image;
            if (!File.Exists(filePath))
                return null;

            try
            {
                BitmapImage bitmap = new BitmapImage();
                bitmap.BeginInit();
                // Read the whole file now, so the file is not kept open.
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.UriSource = new Uri(filePath, UriKind.Absolute);
                bitmap.EndInit();
                // Frozen images can be shared by every window and thread.
                bitmap.Freeze();
                image = bitmap;
            }
            catch (Exception)
            {
                return null;
            }
            mImages.Add(filePath, image);
            return image;
        }

        /// <summary>
        /// Empties the cache; images already handed out stay usable.
        /// </summary>
        public void Dispose()
        {
            mImages.Clear();
        }
    }
}
