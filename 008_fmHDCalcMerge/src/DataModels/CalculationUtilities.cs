/*
 * Supplies list icons for part and tool calculation entries: a success or failure status image for
 * a part, and type icons for parts and tools scaled to the standard list size. Part type icons
 * come from the type itself, or otherwise from a shared image list that is built once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sylenix;
using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Utils;
using qualaRen.AppLogic;

namespace fmHDCalcMerge.DataModels
{
    public class CalculationUtilities
    {
        /// <summary>
        /// Shared by all callers, and built on first use by PartImageList.
        /// </summary>
        private static ImageList mImageList = null;
        public static ImageList PartImageList
        {
            get
            {
                if(mImageList == null)
                {
                    mImageList = ImageOperations.GetPartTypeIcons(new Size(valneVex.Globals.StandardListIconSize, valneVex.Globals.StandardListIconSize));
                }
                return mImageList;
            }
        }
        public static Image GetPartStatusIcon(PartCalcInfo pCalcInfo)
        {
            if(pCalcInfo == null)
            {
                return null;
            }
            if (pCalcInfo.CalcSuccess)
            {
                // Loads the shared status image from config\Images, found from the program file: one
                // image for a successful part calculation, another for a failed one.
                return landaRex.PathUtil.GetBitmap("..\\..\\config\\Images\\", valneVex.Globals.imageSet, true);
            }
            else
            {
                return landaRex.PathUtil.GetBitmap("..\\..\\config\\Images\\", valneVex.Globals.imageNotSet, true);
            }
        }
        /// <summary>
        /// The type's own icon is preferred and resized; otherwise the image list entry keyed by
        /// the base identifier is returned unscaled, and null is returned if neither exists.
        /// </summary>
        public static Image GetPartTypeIcon(PartCalcInfo pCalcInfo)
        {
            if(pCalcInfo == null)
            {
                return null;
            }
            Bitmap icon = pCalcInfo.Type != null ? pCalcInfo.Type.Icon : null;
            if (icon != null)
            {
                return landaRex.GraphicsUtil.ResizeImage(icon, valneVex.Globals.StandardListIconSize, valneVex.Globals.StandardListIconSize);
            }
            Image image = null;
            if (pCalcInfo.Type != null && PartImageList.Images.ContainsKey(pCalcInfo.Type.BaseIdentifierString))
            {
                image = PartImageList.Images[PartImageList.Images.IndexOfKey(pCalcInfo.Type.BaseIdentifierString)];
            }
            return image;
        }
        public static Image GetToolTypeIcon(ToolCalcInfo tCalcInfo)
        {
            if (tCalcInfo == null)
            {
                return null;
            }
            // Icons are looked up by the tool's numeric type and resized; an unknown type yields
            // null.
            Image icon = ImageOperations.GetToolIcon(tCalcInfo.Type);
            if (icon != null)
            {
                return landaRex.GraphicsUtil.ResizeImage(icon, valneVex.Globals.StandardListIconSize, valneVex.Globals.StandardListIconSize);
            }
            else
            {
                return null;
            }
        }
    }
}
