/*
 * Keeps shared bitmaps, fonts and cursors in three string-keyed dictionaries on one lazily created
 * instance, so repeated requests return the same object instead of loading or building a new one.
 * The static getters build a key from their arguments and return a non-null cached hit if there is
 * one. Otherwise they create the object, add it under that key and return it; GetBitmap leaves
 * missing files uncached, and a null merge is not stored. Objects handed out are shared, so
 * callers must not dispose them. Dispose on the instance disposes every cached object and empties
 * the dictionaries, after which the getters start filling them again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using System.Resources;
using System.Collections;

namespace landaRex
{
    /// <summary>
    /// Class to encapsulate all memory object cache.
    /// This eliminates the need to reinstantiate objects such as icons, fonts, cursors, etc.
    /// </summary>
    public class ObjectCache : IDisposable
    {
        /// <summary>
        /// Backing field for the shared instance. It is public, so outside code can read or replace
        /// it directly. Dispose does not reset it, so Cache keeps returning the disposed instance
        /// with its emptied dictionaries.
        /// </summary>
        public static ObjectCache mObjectCache;
        /// <summary>
        /// Creates the instance on first read. Because of this, the Cache != null checks in the
        /// getters are never false.
        /// </summary>
        public static ObjectCache Cache
        {
            get
            {
                if (mObjectCache == null)
                    mObjectCache = new ObjectCache();

                return mObjectCache;
            }
        }

        /// <summary>
        /// Set by Dispose(bool) so the cached objects are released at most once, however often
        /// Dispose is called.
        /// </summary>
        bool disposed;
        IDictionary<string, Bitmap> mBitMap;
        IDictionary<string, Font> mFontMap;
        IDictionary<string, Cursor> mCursorMap;

        /// <summary>
        /// Private, so reading Cache is the only way to obtain an instance.
        /// </summary>
        private ObjectCache()
        {
            mBitMap = new Dictionary<string, Bitmap>();
            mFontMap = new Dictionary<string, Font>();
            mCursorMap = new Dictionary<string, Cursor>();
        }

        /// <summary>
        /// The finalizer passes false, which releases nothing. The cached GDI+ wrappers are managed
        /// objects that may already have been finalized themselves.
        /// </summary>
        ~ObjectCache()
        {
            Dispose(false);
        }

        #region IDisposable Members

        /// <summary>
        /// Releases all three caches, then suppresses the finalizer because nothing is left for it
        /// to do.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    ReleaseBitmapCache();
                    ReleaseFontCache();
                    ReleaseCursorCache();
                }
                // Indicate that the instance has been disposed.
                disposed = true;
            }
        }

        #endregion

        #region Bit map cache

        /// <summary>
        /// Gives the static getters access to the bitmap dictionary through Cache.BitMap.
        /// </summary>
        protected IDictionary<string, Bitmap> BitMap
        {
            get { return mBitMap; }
        }

        /// <summary>
        /// Get the bit map file from a path that is relative to the application position
        /// </summary>
        /// <param name="applicRelativePath"></param>
        /// <param name="imFileName"></param>
        /// <param name="makeTransparent"></param>
        static public Bitmap GetBitmap(string applicRelativePath, string imFileName, bool makeTransparent)
        {
            // The file name is appended without a separator, so applicRelativePath must end with
            // one. For example, "images\" plus "open.bmp" becomes the startup folder followed by
            // images\open.bmp.
            string fullPath = Path.Combine(Application.StartupPath, applicRelativePath) + imFileName;
            return GetBitmap(fullPath, makeTransparent);
        }

        static public Bitmap GetBitmap(string filePath, bool makeTransparent)
        {
            Bitmap iRetVal = null;

            if ((Cache != null) && (Cache.BitMap != null))
            {
                // On a cache hit, the same Bitmap object goes to every caller, so a transparency
                // request changes it for all of them.
                if (Cache.BitMap.TryGetValue(filePath, out iRetVal) == true)
                {
                    if (iRetVal != null)
                    {
                        if (makeTransparent == true)
                        {
                            bool hasBeenMadeTransparent = false;
                            // The "maketransparent" tag marks a cached bitmap that was already
                            // converted, so this path calls MakeTransparent on a bitmap at most
                            // once.
                            if (iRetVal.Tag != null && iRetVal.Tag is string && (string)iRetVal.Tag == "maketransparent")
                                hasBeenMadeTransparent = true;

                            if (hasBeenMadeTransparent == false)
                            {
                                iRetVal.MakeTransparent(Color.Magenta);
                                iRetVal.Tag = "maketransparent";
                            }
                        }
                        return iRetVal;
                    }
                }
            }

            // Reached on a cache miss, or when the cache holds null for this path.
            iRetVal = null;
            // Existing files are cached under the full path even when decoding fails. A missing
            // file gets a fresh question-mark icon bitmap on every call, which is never cached.
            if (File.Exists(filePath) == true)
            {
                try
                {
                    // Reading the bytes into a MemoryStream keeps the Bitmap from holding the file
                    // open while it lives.
                    iRetVal = new Bitmap(new MemoryStream(File.ReadAllBytes(filePath)));
                    if (makeTransparent == true)
                        iRetVal.MakeTransparent(Color.FromArgb(0xff, 0x00, 0xff));
                }
                catch (Exception)
                {
                    // A file that exists but cannot be decoded becomes a 1x1 transparent bitmap.
                    // It is cached like a real one, so later calls return it without retrying the
                    // file.
                    iRetVal = new Bitmap(1, 1);
                    iRetVal.SetPixel(0, 0, System.Drawing.Color.Transparent);
                }

                if ((Cache != null) && (Cache.BitMap != null))
                    Cache.BitMap.Add(filePath, iRetVal);
            }
            else
                iRetVal = System.Drawing.SystemIcons.Question.ToBitmap();

            return iRetVal;
        }
        
        static public Bitmap GetResizedBitmap(Image image, int width, int height)
        {
            if (image == null)
                return null;

            // When the size already matches, the input itself is returned. The as cast gives null
            // when the image is not a Bitmap.
            if (image.Width == width && image.Height == height)
                return image as Bitmap;

            // The key is the image's hash code, width and height, such as "<hash>_32_32", so each
            // size of each image gets its own entry. These keys share the bitmap dictionary with
            // the file-path keys.
            StringBuilder fullName = new StringBuilder();
            fullName.Append(image.GetHashCode().ToString());
            fullName.Append('_');
            fullName.Append(width.ToString());
            fullName.Append('_');
            fullName.Append(height.ToString());

            Bitmap iRetVal = null;
            if ((Cache != null) && (Cache.BitMap != null))
            {
                if ((Cache.BitMap.TryGetValue(fullName.ToString(), out iRetVal) == true) && (iRetVal != null))
                    return iRetVal;
            }

            // The resized copy is owned by the cache and disposed along with it, not by the
            // caller.
            iRetVal = CreateResizedImage(image, width, height);
            if ((iRetVal != null) && (Cache != null) && (Cache.BitMap != null))
            {
                // Remember to release this bitmap when no longer needed.
                Cache.BitMap.Add(fullName.ToString(), iRetVal);
            }

            return iRetVal;
        }

        private static Bitmap CreateResizedImage(Image image, int width, int height)
        {
            Bitmap iRetVal = new Bitmap(width, height);
            // Copies the source resolution so the result draws at the same physical scale.
            iRetVal.SetResolution(image.HorizontalResolution, image.VerticalResolution);
            using (Graphics graphics = Graphics.FromImage(iRetVal))
            {
                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                // Stretches the whole source into the target size. If the requested proportions
                // differ from the source's, the image is distorted.
                graphics.DrawImage(image, 0, 0, iRetVal.Width, iRetVal.Height);
            }

            return iRetVal;
        }

        static public Bitmap GetMergedBitmap(List<Image> images)
        {
            if (images == null || images.Count == 0)
                return null;

            // A single image is returned as is, or as null when it is not a Bitmap, and is not
            // cached.
            if (images.Count == 1)
                return images[0] as Bitmap;

            // The key joins the hash codes of the non-null images with '_' in list order, so the
            // same images in another order produce a different entry.
            StringBuilder fullName = new StringBuilder();
            foreach (Image image in images)
            {
                if (image != null)
                {
                    if (fullName.Length > 0)
                        fullName.Append('_');
                    fullName.Append(image.GetHashCode().ToString());
                }
            }


            Bitmap iRetVal = null;
            if ((Cache != null) && (Cache.BitMap != null))
            {
                if ((Cache.BitMap.TryGetValue(fullName.ToString(), out iRetVal) == true) && (iRetVal != null))
                    return iRetVal;
            }

            // A null merge result is not cached, so a failing set is rebuilt on every call.
            iRetVal = CreateMergedImage(images);
            if ((iRetVal != null) && (Cache != null) && (Cache.BitMap != null))
            {
                // Remember to release this bitmap when no longer needed.
                Cache.BitMap.Add(fullName.ToString(), iRetVal);
            }

            return iRetVal;
        }

        static private Bitmap CreateMergedImage(List<Image> images)
        {
            if (images == null || images.Count == 0)
                return null;

            Bitmap bitmap = null;
            try
            {
                int width = 0, height = 0;
                foreach (Image image in images)
                {
                    if (image != null)
                    {
                        // The canvas takes the largest width and the largest height among the
                        // non-null images: images of 20x10 and 10x30 give a 20x30 canvas.
                        width = image.Width > width ? image.Width : width;
                        height = image.Height > height ? image.Height : height;
                    }
                }

                // If every image is null the size stays 0x0. The Bitmap constructor then throws,
                // and the catch returns null.
                bitmap = new Bitmap(width, height);
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(System.Drawing.Color.Transparent);
                    // Draws each image at the origin at its own size, in list order, so later
                    // images cover earlier ones. The loop casts each element to Bitmap; an element
                    // that is not one throws, which ends in the catch.
                    foreach (Bitmap image in images)
                    {
                        if (image != null)
                            graphics.DrawImage(image, new System.Drawing.Rectangle(0, 0, image.Width, image.Height));
                    }
                }
            }
            catch (Exception)
            {
                // On any failure, disposes the partly built canvas and reports null.
                if (bitmap != null)
                {
                    bitmap.Dispose();
                    bitmap = null;
                }
                return null;
            }

            return bitmap;
        }

        /// <summary>
        /// Disposes each cached bitmap, then clears the dictionary. References to these bitmaps
        /// still held elsewhere point to disposed objects afterward.
        /// </summary>
        private void ReleaseBitmapCache()
        {
            if (BitMap != null)
            {
                Bitmap iTempRef = null;
                foreach (Bitmap iMapInst in BitMap.Values)
                {
                    if (iMapInst != null)
                    {
                        iTempRef = iMapInst;
                        iTempRef.Dispose();
                        iTempRef = null;
                    }
                }
                BitMap.Clear();
            }
        }
        #endregion Bit map cache

        #region Font cache

        protected IDictionary<string, Font> FontMap
        {
            get { return mFontMap; }
        }

        /// <summary>
        /// The key is the family name and size joined by '_', such as "Arial_9". emSize.ToString()
        /// follows the current culture, so a fractional size may appear as "8,25" rather than
        /// "8.25".
        /// </summary>
        static public Font GetFont(string fontFamily, float emSize)
        {
            StringBuilder fullName = new StringBuilder();
            fullName.Append(fontFamily.ToString());
            fullName.Append('_');
            fullName.Append(emSize.ToString());

            Font iRetVal = null;
            if ((Cache != null) && (Cache.FontMap != null))
            {
                if ((Cache.FontMap.TryGetValue(fullName.ToString(), out iRetVal) == true) && (iRetVal != null))
                    return iRetVal;
            }

            iRetVal = new Font(fontFamily, emSize);
            if ((Cache != null) && (Cache.FontMap != null))
                Cache.FontMap.Add(fullName.ToString(), iRetVal);

            return iRetVal;
        }

        /// <summary>
        /// Keys on origFont.ToString(), which describes the source font, followed by the requested
        /// style.
        /// </summary>
        static public Font GetFont(Font origFont, FontStyle fontStyle)
        {
            StringBuilder fullName = new StringBuilder();
            fullName.Append(origFont.ToString());
            fullName.Append('_');
            fullName.Append(fontStyle.ToString());

            Font iRetVal = null;
            if ((Cache != null) && (Cache.FontMap != null))
            {
                if ((Cache.FontMap.TryGetValue(fullName.ToString(), out iRetVal) == true) && (iRetVal != null))
                    return iRetVal;
            }

            iRetVal = new Font(origFont, fontStyle);
            if ((Cache != null) && (Cache.FontMap != null))
                Cache.FontMap.Add(fullName.ToString(), iRetVal);

            return iRetVal;
        }

        /// <summary>
        /// FontFamily overloads key on fontFamily.Name. A string overload given the same name, size
        /// and other arguments builds the same key and shares the cached Font.
        /// </summary>
        static public Font GetFont(FontFamily fontFamily, float emSize)
        {
            StringBuilder fullName = new StringBuilder();
            fullName.Append(fontFamily.Name);
            fullName.Append('_');
            fullName.Append(emSize.ToString());

            Font iRetVal = null;
            if ((Cache != null) && (Cache.FontMap != null))
            {
                if ((Cache.FontMap.TryGetValue(fullName.ToString(), out iRetVal) == true) && (iRetVal != null))
                    return iRetVal;
            }

            iRetVal = new Font(fontFamily, emSize);
            if ((Cache != null) && (Cache.FontMap != null))
                Cache.FontMap.Add(fullName.ToString(), iRetVal);

            return iRetVal;
        }

        /// <summary>
        /// Each overload appends one '_'-separated part per argument in a fixed order, such as
        /// "Arial_9_Bold" here or "Arial_9_Point" for the unit overload.
        /// </summary>
        static public Font GetFont(FontFamily fontFamily, float emSize, FontStyle fontStyle)
        {
            StringBuilder fullName = new StringBuilder();
            fullName.Append(fontFamily.Name);
            fullName.Append('_');
            fullName.Append(emSize.ToString());
            fullName.Append('_');
            fullName.Append(fontStyle.ToString());

            Font iRetVal = null;
            if ((Cache != null) && (Cache.FontMap != null))
            {
                if ((Cache.FontMap.TryGetValue(fullName.ToString(), out iRetVal) == true) && (iRetVal != null))
                    return iRetVal;
            }

            iRetVal = new Font(fontFamily, emSize, fontStyle);
            if ((Cache != null) && (Cache.FontMap != null))
                Cache.FontMap.Add(fullName.ToString(), iRetVal);

            return iRetVal;
        }

        static public Font GetFont(FontFamily fontFamily, float emSize, GraphicsUnit unit)
        {
            StringBuilder fullName = new StringBuilder();
            fullName.Append(fontFamily.Name);
            fullName.Append('_');
            fullName.Append(emSize.ToString());
            fullName.Append('_');
            fullName.Append(unit.ToString());

            Font iRetVal = null;
            if ((Cache != null) && (Cache.FontMap != null))
            {
                if ((Cache.FontMap.TryGetValue(fullName.ToString(), out iRetVal) == true) && (iRetVal != null))
                    return iRetVal;
            }

            iRetVal = new Font(fontFamily, emSize, unit);
            if ((Cache != null) && (Cache.FontMap != null))
                Cache.FontMap.Add(fullName.ToString(), iRetVal);

            return iRetVal;
        }
        static public Font GetFont(string fontFamily, float emSize, FontStyle fontStyle)
        {
            StringBuilder fullName = new StringBuilder();
            fullName.Append(fontFamily);
            fullName.Append('_');
            fullName.Append(emSize.ToString());
            fullName.Append('_');
            fullName.Append(fontStyle.ToString());

            Font iRetVal = null;
            if ((Cache != null) && (Cache.FontMap != null))
            {
                if ((Cache.FontMap.TryGetValue(fullName.ToString(), out iRetVal) == true) && (iRetVal != null))
                    return iRetVal;
            }

            iRetVal = new Font(fontFamily, emSize, fontStyle);
            if ((Cache != null) && (Cache.FontMap != null))
                Cache.FontMap.Add(fullName.ToString(), iRetVal);

            return iRetVal;
        }

        static public Font GetFont(string fontFamily, float emSize, GraphicsUnit unit)
        {
            StringBuilder fullName = new StringBuilder();
            fullName.Append(fontFamily);
            fullName.Append('_');
            fullName.Append(emSize.ToString());
            fullName.Append('_');
            fullName.Append(unit.ToString());

            Font iRetVal = null;
            if ((Cache != null) && (Cache.FontMap != null))
            {
                if ((Cache.FontMap.TryGetValue(fullName.ToString(), out iRetVal) == true) && (iRetVal != null))
                    return iRetVal;
            }

            iRetVal = new Font(fontFamily, emSize, unit);
            if ((Cache != null) && (Cache.FontMap != null))
                Cache.FontMap.Add(fullName.ToString(), iRetVal);

            return iRetVal;
        }
        static public Font GetFont(FontFamily fontFamily, float emSize, FontStyle fontStyle, GraphicsUnit unit)
        {
            StringBuilder fullName = new StringBuilder();
            fullName.Append(fontFamily.Name);
            fullName.Append('_');
            fullName.Append(emSize.ToString());
            fullName.Append('_');
            fullName.Append(fontStyle.ToString());
            fullName.Append('_');
            fullName.Append(unit.ToString());

            Font iRetVal = null;
            if ((Cache != null) && (Cache.FontMap != null))
            {
                if ((Cache.FontMap.TryGetValue(fullName.ToString(), out iRetVal) == true) && (iRetVal != null))
                    return iRetVal;
            }

            iRetVal = new Font(fontFamily, emSize, fontStyle, unit);
            if ((Cache != null) && (Cache.FontMap != null))
                Cache.FontMap.Add(fullName.ToString(), iRetVal);

            return iRetVal;
        }

        static public Font GetFont(string fontFamily, float emSize, FontStyle fontStyle, GraphicsUnit unit)
        {
            StringBuilder fullName = new StringBuilder();
            fullName.Append(fontFamily);
            fullName.Append('_');
            fullName.Append(emSize.ToString());
            fullName.Append('_');
            fullName.Append(fontStyle.ToString());
            fullName.Append('_');
            fullName.Append(unit.ToString());

            Font iRetVal = null;
            if ((Cache != null) && (Cache.FontMap != null))
            {
                if ((Cache.FontMap.TryGetValue(fullName.ToString(), out iRetVal) == true) && (iRetVal != null))
                    return iRetVal;
            }

            iRetVal = new Font(fontFamily, emSize, fontStyle, unit);
            if ((Cache != null) && (Cache.FontMap != null))
                Cache.FontMap.Add(fullName.ToString(), iRetVal);

            return iRetVal;
        }

        /// <summary>
        /// The character set is appended as its decimal number, and in the longest overloads the
        /// final bool as True or False.
        /// </summary>
        static public Font GetFont(FontFamily fontFamily, float emSize, FontStyle fontStyle, GraphicsUnit unit, byte gdiCharSet)
        {
            StringBuilder fullName = new StringBuilder();
            fullName.Append(fontFamily.Name);
            fullName.Append('_');
            fullName.Append(emSize.ToString());
            fullName.Append('_');
            fullName.Append(fontStyle.ToString());
            fullName.Append('_');
            fullName.Append(unit.ToString());
            fullName.Append('_');
            fullName.Append(gdiCharSet.ToString());

            Font iRetVal = null;
            if ((Cache != null) && (Cache.FontMap != null))
            {
                if ((Cache.FontMap.TryGetValue(fullName.ToString(), out iRetVal) == true) && (iRetVal != null))
                    return iRetVal;
            }

            iRetVal = new Font(fontFamily, emSize, fontStyle, unit, gdiCharSet);
            if ((Cache != null) && (Cache.FontMap != null))
                Cache.FontMap.Add(fullName.ToString(), iRetVal);

            return iRetVal;
        }

        static public Font GetFont(string familyName, float emSize, FontStyle fontStyle, GraphicsUnit unit, byte gdiCharSet)
        {
            StringBuilder fullName = new StringBuilder();
            fullName.Append(familyName);
            fullName.Append('_');
            fullName.Append(emSize.ToString());
            fullName.Append('_');
            fullName.Append(fontStyle.ToString());
            fullName.Append('_');
            fullName.Append(unit.ToString());
            fullName.Append('_');
            fullName.Append(gdiCharSet.ToString());

            Font iRetVal = null;
            if ((Cache != null) && (Cache.FontMap != null))
            {
                if ((Cache.FontMap.TryGetValue(fullName.ToString(), out iRetVal) == true) && (iRetVal != null))
                    return iRetVal;
            }

            iRetVal = new Font(familyName, emSize, fontStyle, unit, gdiCharSet);
            if ((Cache != null) && (Cache.FontMap != null))
                Cache.FontMap.Add(fullName.ToString(), iRetVal);

            return iRetVal;
        }

        static public Font GetFont(FontFamily fontFamily, float emSize, FontStyle fontStyle, GraphicsUnit unit, byte gdiCharSet, bool gdiVerticalFont)
        {
            StringBuilder fullName = new StringBuilder();
            fullName.Append(fontFamily.Name);
            fullName.Append('_');
            fullName.Append(emSize.ToString());
            fullName.Append('_');
            fullName.Append(fontStyle.ToString());
            fullName.Append('_');
            fullName.Append(unit.ToString());
            fullName.Append('_');
            fullName.Append(gdiCharSet.ToString());
            fullName.Append('_');
            fullName.Append(gdiVerticalFont.ToString());

            Font iRetVal = null;
            if ((Cache != null) && (Cache.FontMap != null))
            {
                if ((Cache.FontMap.TryGetValue(fullName.ToString(), out iRetVal) == true) && (iRetVal != null))
                    return iRetVal;
            }

            iRetVal = new Font(fontFamily, emSize, fontStyle, unit, gdiCharSet, gdiVerticalFont);
            if ((Cache != null) && (Cache.FontMap != null))
                Cache.FontMap.Add(fullName.ToString(), iRetVal);

            return iRetVal;
        }

        static public Font GetFont(string fontFamily, float emSize, FontStyle fontStyle, GraphicsUnit unit, byte gdiCharSet, bool gdiVerticalFont)
        {
            StringBuilder fullName = new StringBuilder();
            fullName.Append(fontFamily);
            fullName.Append('_');
            fullName.Append(emSize.ToString());
            fullName.Append('_');
            fullName.Append(fontStyle.ToString());
            fullName.Append('_');
            fullName.Append(unit.ToString());
            fullName.Append('_');
            fullName.Append(gdiCharSet.ToString());
            fullName.Append('_');
            fullName.Append(gdiVerticalFont.ToString());

            Font iRetVal = null;
            if ((Cache != null) && (Cache.FontMap != null))
            {
                if ((Cache.FontMap.TryGetValue(fullName.ToString(), out iRetVal) == true) && (iRetVal != null))
                    return iRetVal;
            }

            iRetVal = new Font(fontFamily, emSize, fontStyle, unit, gdiCharSet, gdiVerticalFont);
            if ((Cache != null) && (Cache.FontMap != null))
                Cache.FontMap.Add(fullName.ToString(), iRetVal);

            return iRetVal;
        }
        /// <summary>
        /// Same release pattern as the bitmaps: dispose every cached Font, then clear the
        /// dictionary.
        /// </summary>
        private void ReleaseFontCache()
        {
            if (FontMap != null)
            {
                Font iTempRef = null;
                foreach (Font iMapInst in FontMap.Values)
                {
                    if (iMapInst != null)
                    {
                        iTempRef = iMapInst;
                        iTempRef.Dispose();
                        iTempRef = null;
                    }
                }
                FontMap.Clear();
            }
        }
        #endregion Font cache

        #region Cursor Cache
        protected IDictionary<string, Cursor> CursorMap
        {
            get { return mCursorMap; }
        }

        /// <summary>
        /// Keys on the path string exactly as given, so two different spellings of one file load
        /// and cache two cursors. Exceptions from the Cursor constructor, such as for a missing
        /// file, reach the caller, and nothing is cached.
        /// </summary>
        static public Cursor GetCursor(string curFilePath)
        {
            Cursor iRetVal = null;

            if ((Cache != null) && (Cache.CursorMap != null))
            {
                if ((Cache.CursorMap.TryGetValue(curFilePath, out iRetVal) == true) && (iRetVal != null))
                    return iRetVal;
            }

            iRetVal = new Cursor(curFilePath);
            if ((Cache != null) && (Cache.CursorMap != null))
                Cache.CursorMap.Add(curFilePath, iRetVal);

            return iRetVal;
        }

        /// <summary>
        /// Disposes every cached cursor and clears the dictionary. Like the other release methods,
        /// it is called only from Dispose(true).
        /// </summary>
        private void ReleaseCursorCache()
        {
            if (CursorMap != null)
            {
                Cursor iTempRef = null;
                foreach (Cursor icurMapInst in CursorMap.Values)
                {
                    if (icurMapInst != null)
                    {
                        iTempRef = icurMapInst;
                        iTempRef.Dispose();
                        iTempRef = null;
                    }
                }
                CursorMap.Clear();
            }
        }
        #endregion Cursor Cache
    }
}
