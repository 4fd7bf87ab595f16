using System;
using System.Drawing;
using System.Windows.Forms;

using landaRex;
using valneVex.AppLogic;

using fmHDCalcMerge.UserControls;

namespace fmHDCalcMerge
{
    /// <summary>
    /// Shared statics of the calculation merge program; the framework's statics (message boxes,
    /// overlay images, standard sizes) come from valneVex.Globals.
    /// </summary>
    public class Globals : valneVex.Globals
    {
        /// <summary>
        /// The application icon (config\Images\appCalcMerge_icon.bmp); null when the image is
        /// missing.
        /// </summary>
        public static Icon imBmpAppCalcMergeIcon = GetAppIcon();

        private static Icon GetAppIcon()
        {
            Bitmap bitmap = GetOverlayBitmap(imagesPathBase, "appCalcMerge_icon.bmp", true);
            return bitmap != null ? GraphicsUtil.ImageToIcon(bitmap) : null;
        }

        /// <summary>
        /// The holder named after "Copyright ©" in the about box.
        /// </summary>
        public const string Copyright = "SYLENIX! Technology Systems GmbH";

        public static string TranslatedAppName
        {
            get { return MultiLanguageUtil.TranslateStringID("CalcMerge_Title", "Calculation Merge"); }
        }

        /// <summary>
        /// The first open calculation merge main form, or null.
        /// </summary>
        public new static fmHDCalcMergeForm GetApplicationForm()
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form is fmHDCalcMergeForm)
                    return (fmHDCalcMergeForm)form;
            }
            return null;
        }

        /// <summary>
        /// The calculation list of the main form, or null.
        /// </summary>
        public static CalcDataGridView GetCalcProjectView()
        {
            fmHDCalcMergeForm form = GetApplicationForm();
            return form != null ? form.CalculationList : null;
        }
    }
}
