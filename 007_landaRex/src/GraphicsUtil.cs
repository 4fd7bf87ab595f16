using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace landaRex
{
    /// <summary>
    /// Image helpers for lists, icons and previews.
    /// </summary>
    public static class GraphicsUtil
    {
        /// <summary>
        /// The colour of the separator lines drawn beside group captions.
        /// </summary>
        public static Color GroupBoxCaptionColor
        {
            get { return SystemColors.ActiveCaption; }
        }

        /// <summary>
        /// Scales an image to the given size. A null image gives null.
        /// </summary>
        public static Bitmap ResizeImage(Image img, int width, int height)
        {
            if (img == null)
                return null;
            Bitmap result = new Bitmap(Math.Max(1, width), Math.Max(1, height));
            using (Graphics g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(img, 0, 0, result.Width, result.Height);
            }
            return result;
        }

        /// <summary>
        /// The largest width and the largest height among the given bitmaps (nulls are skipped).
        /// </summary>
        public static Size GetMaxImgSize(List<Bitmap> images)
        {
            Size max = Size.Empty;
            if (images == null)
                return max;
            foreach (Bitmap bm in images)
            {
                if (bm == null)
                    continue;
                max.Width = Math.Max(max.Width, bm.Width);
                max.Height = Math.Max(max.Height, bm.Height);
            }
            return max;
        }

        /// <summary>
        /// Adds each bitmap under its key, scaled to the image list's size.
        /// </summary>
        public static void DictionaryToImageList(Dictionary<string, Bitmap> images, ImageList imageList)
        {
            if (images == null || imageList == null)
                return;
            foreach (KeyValuePair<string, Bitmap> entry in images)
            {
                if (entry.Value != null)
                    imageList.Images.Add(entry.Key, ResizeImage(entry.Value, imageList.ImageSize.Width, imageList.ImageSize.Height));
            }
        }

        /// <summary>
        /// Makes an icon of an image; the caller disposes it. A null image gives null.
        /// </summary>
        public static Icon ImageToIcon(Image img)
        {
            if (img == null)
                return null;
            using (Bitmap bm = new Bitmap(img))
            {
                IntPtr hIcon = bm.GetHicon();
                using (Icon tmp = Icon.FromHandle(hIcon))
                {
                    return (Icon)tmp.Clone();
                }
            }
        }

        /// <summary>
        /// Places the images side by side in one image, in list order. Null when there is nothing
        /// to merge.
        /// </summary>
        public static Image MergeImages(List<Image> images)
        {
            if (images == null)
                return null;
            List<Image> parts = images.FindAll(i => i != null);
            if (parts.Count == 0)
                return null;
            int width = 0, height = 0;
            foreach (Image img in parts)
            {
                width += img.Width;
                height = Math.Max(height, img.Height);
            }
            Bitmap result = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.Clear(Color.White);
                int x = 0;
                foreach (Image img in parts)
                {
                    g.DrawImage(img, x, 0, img.Width, img.Height);
                    x += img.Width;
                }
            }
            return result;
        }
    }
}
