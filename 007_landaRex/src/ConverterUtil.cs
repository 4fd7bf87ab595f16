using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace landaRex
{
    /// <summary>
    /// Conversions between numbers, bits and raw image data.
    /// </summary>
    public static class ConverterUtil
    {
        /// <summary>
        /// The 32 bits of a value, bit 0 first.
        /// </summary>
        public static BitArray IntToBits(int value)
        {
            return new BitArray(new int[] { value });
        }

        /// <summary>
        /// Copies the pixels of an image into a byte array in the given pixel format, row by row
        /// (bottom row first when flipRows is set, as a texture expects).
        /// </summary>
        public static void ImageToData(Image image, PixelFormat format, bool flipRows, out byte[] data)
        {
            data = null;
            if (image == null)
                return;
            using (Bitmap bm = new Bitmap(image.Width, image.Height, format))
            {
                using (Graphics g = Graphics.FromImage(bm))
                {
                    g.DrawImage(image, 0, 0, image.Width, image.Height);
                }
                BitmapData bd = bm.LockBits(new Rectangle(0, 0, bm.Width, bm.Height), ImageLockMode.ReadOnly, format);
                try
                {
                    int stride = Math.Abs(bd.Stride);
                    data = new byte[stride * bm.Height];
                    for (int y = 0; y < bm.Height; y++)
                    {
                        int row = flipRows ? bm.Height - 1 - y : y;
                        Marshal.Copy(IntPtr.Add(bd.Scan0, row * bd.Stride), data, y * stride, stride);
                    }
                }
                finally
                {
                    bm.UnlockBits(bd);
                }
            }
        }
    }
}
