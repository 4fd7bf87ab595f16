using System;
using System.Drawing;
using System.Windows.Forms;
using valneVex.AppLogic;

namespace qualaRen
{
    /// <summary>
    /// Print preview of the project document: the standard preview dialog with a translated title,
    /// anti-aliased pages and a sizable window (PrintProjectPreview stores its size on closing).
    /// </summary>
    public class CustomPrintPreviewDialog : PrintPreviewDialog
    {
        public CustomPrintPreviewDialog()
        {
            Text = MultiLanguageUtil.TranslateStringID("Menu_File_PrintPreview", "Print project Preview...").TrimEnd('.');
            UseAntiAlias = true;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            MinimumSize = new Size(400, 300);
            Size = new Size(800, 600);
        }
    }
}
