using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using InfoBox;
using landaRex;
using Sylenix.Dental;
using valneVex.Commands;

namespace valneVex
{
    /// <summary>
    /// Shared statics of the Windows Forms programs: message boxes, the command context of the main
    /// form, overlay images from config\Images, fonts, icons and the standard sizes of the layout.
    /// A program's own Globals derives from this class.
    /// </summary>
    public class Globals
    {
        protected const string imagesPathBase = @"..\..\config\Images\";

        #region project assemblies
        private static List<Assembly> projectAssemblies;

        /// <summary>
        /// The assemblies searched for commands (see CommandEntryBuilder); set by the program.
        /// </summary>
        public static List<Assembly> ProjectAssemblies
        {
            get { return projectAssemblies; }
            set { projectAssemblies = value; }
        }
        #endregion

        #region standard sizes
        public const int SettingsPanelWidth = 800;
        public const int SettingsPanelHeight = 600;
        public const int StandardBigDialogWidth = 900;
        public const int StandardBigDialogHeight = 700;
        public const int StandardGenericDialogWidth = 400;
        public const int StandardGenericDialogHight = 150;
        public const int StandardControlMarginSize = 3;
        public const int StandardListIconSize = 24;
        public const int StandardPreviewImageSize = 128;
        public const int StandardSquareButtonSize = 26;
        public const float CustomTableLayoutPanelRowHeight = 24f;
        public const float CustomTableLayoutPanelRowHeightInfoLine = 18f;
        public const int StandardCustomTableLayoutPanelRowHeight = 26;
        public const float StandardDataPanelWidth = 350f;
        public const float StandardDataPanelLabelColumnWidth = 150f;
        public const float StandardDataPanelUnitColumnWidth = 40f;
        public const float OperationPanelMinWidth = 300f;
        public const float OperationSmallPanelMinWidth = 220f;
        public const float OperationEditPanelMinWidth = 260f;
        public const float OperationPanelLabelColumnWidth = 120f;
        public const float OperationPanelUnitColumnWidth = 40f;
        public static readonly Size StandardDialogButtonSize = new Size(75, 23);
        public static readonly Size StandardDialogButtonAndMarginSize = new Size(75 + 2 * StandardControlMarginSize, 23 + 2 * StandardControlMarginSize);
        public static readonly Size StandardDialogBigButtonSize = new Size(100, 30);
        #endregion

        #region images
        public static Bitmap imBmpButtonCalculationStart = GetOverlayBitmap(imagesPathBase, "calculation_start.bmp", true);
        public static Bitmap imBmpButtonCalculationPause = GetOverlayBitmap(imagesPathBase, "calculation_pause.bmp", true);
        public static Bitmap imBmpButtonCalculationResume = GetOverlayBitmap(imagesPathBase, "calculation_resume.bmp", true);
        public static Bitmap imBmpButtonCalculationStop = GetOverlayBitmap(imagesPathBase, "calculation_stop.bmp", true);
        public static Bitmap imBmpButtonNext = GetOverlayBitmap(imagesPathBase, "button_next.bmp", true);
        public static Bitmap imBmpButtonPrev = GetOverlayBitmap(imagesPathBase, "button_prev.bmp", true);
        public static Bitmap imBmpButtonPrint = GetOverlayBitmap(imagesPathBase, "button_print.bmp", true);
        public static Bitmap imBmpButtonOpProfileSave = GetOverlayBitmap(imagesPathBase, "profile_save.bmp", true);
        public static Bitmap imBmpButtonOpProfileSaveAsNew = GetOverlayBitmap(imagesPathBase, "profile_saveAsNew.bmp", true);
        public static Bitmap imBmpButtonOpProfileNewExit = GetOverlayBitmap(imagesPathBase, "profile_newExit.bmp", true);
        public static Bitmap imBmpButtonSettingNew = GetOverlayBitmap(imagesPathBase, "setting_new.bmp", true);
        public static Bitmap imBmpButtonSettingNewExit = GetOverlayBitmap(imagesPathBase, "setting_newExit.bmp", true);
        public static Bitmap imBmpButtonSettingEdit = GetOverlayBitmap(imagesPathBase, "setting_edit.bmp", true);
        public static Bitmap imBmpButtonSettingEditExit = GetOverlayBitmap(imagesPathBase, "setting_editExit.bmp", true);
        public static Bitmap imBmpButtonSettingCopy = GetOverlayBitmap(imagesPathBase, "setting_copy.bmp", true);
        public static Bitmap imBmpButtonSettingDelete = GetOverlayBitmap(imagesPathBase, "setting_delete.bmp", true);
        public static Bitmap imBmpButtonSettingApply = GetOverlayBitmap(imagesPathBase, "setting_apply.bmp", true);
        public static Bitmap imBmpButtonSettingReset = GetOverlayBitmap(imagesPathBase, "setting_reset.bmp", true);
        public static Bitmap imBmpButtonSettingExit = GetOverlayBitmap(imagesPathBase, "setting_exit.bmp", true);
        public static Bitmap imBmpButtonSettingExport = GetOverlayBitmap(imagesPathBase, "setting_export.bmp", true);
        public static Bitmap imBmpButtonSettingImport = GetOverlayBitmap(imagesPathBase, "setting_import.bmp", true);
        public static Bitmap imBmpButtonSettingPrint = GetOverlayBitmap(imagesPathBase, "setting_print.bmp", true);
        public static Bitmap imBmpButtonSettingProtect = GetOverlayBitmap(imagesPathBase, "setting_protect.bmp", true);
        public static Bitmap imBmpCodeProtectValid = GetOverlayBitmap(imagesPathBase, "codeprotect_valid.bmp", true);
        public static Bitmap imBmpCodeProtectInvalid = GetOverlayBitmap(imagesPathBase, "codeprotect_invalid.bmp", true);
        public static Bitmap imBmpIconLogoTopToolbar = GetOverlayBitmap(imagesPathBase, "logo_topToolbar.png", false);
        public static Bitmap imBmpTopToolbarBackground = GetOverlayBitmap(imagesPathBase, "background_topToolbar.png", false);

        public static string imageButtonAccept { get { return GetOverlayImageName(imagesPathBase, "button_accept.bmp"); } }
        public static string imageButtonAdd { get { return GetOverlayImageName(imagesPathBase, "button_add.bmp"); } }
        public static string imageButtonOpen { get { return GetOverlayImageName(imagesPathBase, "open.bmp"); } }
        public static string imageButtonRemove { get { return GetOverlayImageName(imagesPathBase, "button_remove.bmp"); } }
        public static string imageButtonReset { get { return GetOverlayImageName(imagesPathBase, "button_reset.bmp"); } }
        public static string imageButtonViewZoom { get { return GetOverlayImageName(imagesPathBase, "button_viewZoom.bmp"); } }
        public static string imageSet { get { return GetOverlayImageName(imagesPathBase, "set.bmp"); } }
        public static string imageNotSet { get { return GetOverlayImageName(imagesPathBase, "notSet.bmp"); } }
        public static string imageSplash { get { return GetOverlayImageName(imagesPathBase, "splash.bmp"); } }
        #endregion

        #region message boxes
        /// <summary>
        /// Shows an information box. The parameters are those of InformationBox.Show: a title,
        /// buttons, icon and default button, also as Windows Forms MessageBox values, or an object[]
        /// holding them.
        /// </summary>
        public static InformationBoxResult ShowMessageBox(string text, params object[] parameters)
        {
            return InformationBox.Show(text, parameters);
        }
        #endregion

        #region application form
        /// <summary>
        /// The first open main form (a valneVexForm), or null.
        /// </summary>
        public static Form GetApplicationForm()
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form is valneVexForm)
                    return form;
            }
            return null;
        }

        /// <summary>
        /// The form a new window should be owned by: the active form, else the last visible open
        /// form, else the main form.
        /// </summary>
        public static Form GetTopMostWindow()
        {
            if (Form.ActiveForm != null)
                return Form.ActiveForm;
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
            {
                Form form = Application.OpenForms[i];
                if (form != null && form.Visible)
                    return form;
            }
            return GetApplicationForm();
        }

        public static CommandContext GetCommandContext()
        {
            valneVexForm form = GetApplicationForm() as valneVexForm;
            return form != null ? form.GetCommandContext() : null;
        }

        /// <summary>
        /// Refreshes the menus and tool bars of the main form.
        /// </summary>
        public static void UIBuilderUpdate()
        {
            valneVexForm form = GetApplicationForm() as valneVexForm;
            if (form != null)
                form.UpdateUIBuilder();
        }

        /// <summary>
        /// The width the other strips of the tool strip row take, the given strip left out.
        /// </summary>
        public static int GetFixedToolStripRowWidth(ToolStripPanel panel, ToolStrip excluded)
        {
            if (panel == null)
                return 0;

            foreach (ToolStripPanelRow row in panel.Rows)
            {
                if (excluded != null && Array.IndexOf(row.Controls, excluded) < 0)
                    continue;

                int width = 0;
                foreach (Control control in row.Controls)
                {
                    if (control != excluded && control.Visible)
                        width += control.Width + control.Margin.Horizontal;
                }
                return width;
            }
            return 0;
        }

        /// <summary>
        /// Progress in percent of item nth of nall.
        /// </summary>
        public static int GetProgressBarValue(int nth, int nall)
        {
            if (nall <= 0)
                return 0;
            return Math.Max(0, Math.Min(100, (int)((long)nth * 100 / nall)));
        }
        #endregion

        #region window update lock
        [DllImport("user32.dll", EntryPoint = "LockWindowUpdate")]
        private static extern bool NativeLockWindowUpdate(IntPtr hWndLock);

        private static Control mLockedControl;

        /// <summary>
        /// Stops the window from drawing until it is called again with IntPtr.Zero. Without the
        /// Windows call (other systems) the control's layout is suspended instead.
        /// </summary>
        public static void LockWindowUpdate(IntPtr hWnd)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                NativeLockWindowUpdate(hWnd);
                return;
            }

            if (mLockedControl != null && !mLockedControl.IsDisposed)
                mLockedControl.ResumeLayout();
            mLockedControl = null;

            if (hWnd != IntPtr.Zero)
            {
                mLockedControl = Control.FromHandle(hWnd);
                if (mLockedControl != null)
                    mLockedControl.SuspendLayout();
            }
        }
        #endregion

        #region fonts and icons
        /// <summary>
        /// Gives every label under the control the standard dialog font, keeping size and style.
        /// </summary>
        public static void SetLabelFont(Control control)
        {
            if (control == null)
                return;

            foreach (Control child in control.Controls)
            {
                Label label = child as Label;
                if (label != null && label.Font != null)
                    label.Font = ObjectCache.GetFont(SystemFonts.MessageBoxFont.FontFamily, label.Font.Size, label.Font.Style);
                SetLabelFont(child);
            }
        }

        /// <summary>
        /// Sets the form's icon from an image of config\Images and returns it; the caller disposes it.
        /// </summary>
        public static Icon SetFormIcon(Form form, string imageName)
        {
            Bitmap bitmap = GetOverlayBitmap(imagesPathBase, imageName, true);
            if (form == null || bitmap == null)
                return null;

            Icon icon = GraphicsUtil.ImageToIcon(bitmap);
            form.Icon = icon;
            return icon;
        }

        /// <summary>
        /// A tab icon from config\Images; a 1x1 bitmap when the file is missing.
        /// </summary>
        public static Bitmap GetPreFilteredTabIcon(string imageName)
        {
            Bitmap bitmap = GetOverlayBitmap(imagesPathBase, imageName, true);
            return bitmap ?? new Bitmap(1, 1);
        }

        /// <summary>
        /// Lets the user pick an image file; null when the dialog is cancelled or the file is no image.
        /// </summary>
        public static Bitmap GetIconFromUser(string initialDirectory, string fileName, IWin32Window owner)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Images (*.bmp;*.png;*.gif;*.jpg;*.ico)|*.bmp;*.png;*.gif;*.jpg;*.ico|*.*|*.*";
                if (!string.IsNullOrEmpty(initialDirectory))
                    dialog.InitialDirectory = initialDirectory;
                if (!string.IsNullOrEmpty(fileName))
                    dialog.FileName = fileName;
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                    return null;
                try
                {
                    using (Image image = Image.FromFile(dialog.FileName))
                        return new Bitmap(image);
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
        #endregion

        #region overlay images
        /// <summary>
        /// The overlay's version of a file ("&lt;overlay id&gt;_&lt;name&gt;") when it exists in
        /// the folder, else the name itself.
        /// </summary>
        public static string GetOverlayImageName(string path, string name)
        {
            string overlayId = AppGlobals.Instance() != null ? AppGlobals.Instance().OverlayId() : null;
            if (!string.IsNullOrEmpty(overlayId) && !string.IsNullOrEmpty(name))
            {
                string overlayName = overlayId + "_" + name;
                if (PathUtil.GetAbsolutePath(path, overlayName) != "")
                    return overlayName;
            }
            return name;
        }

        /// <summary>
        /// As above; when the file does not exist, the first alternative that exists (or its
        /// overlay version) is taken.
        /// </summary>
        public static string GetOverlayImageName(string path, string name, string[] alternatives)
        {
            string found = GetOverlayImageName(path, name);
            if (PathUtil.GetAbsolutePath(path, found) != "" || alternatives == null)
                return found;

            foreach (string alternative in alternatives)
            {
                string alternativeFound = GetOverlayImageName(path, alternative);
                if (PathUtil.GetAbsolutePath(path, alternativeFound) != "")
                    return alternativeFound;
            }
            return found;
        }

        public static string GetOverlayIconName(string path, string name)
        {
            return GetOverlayImageName(path, name);
        }

        public static Bitmap GetOverlayBitmap(string path, string name, bool makeTransparent)
        {
            return PathUtil.GetBitmap(path, GetOverlayImageName(path, name), makeTransparent);
        }

        /// <summary>
        /// An image of config\Images.
        /// </summary>
        public static Bitmap GetOverlayBitmap(string name, bool makeTransparent)
        {
            return GetOverlayBitmap(imagesPathBase, name, makeTransparent);
        }
        #endregion

        #region logging
        /// <summary>
        /// Also writes the log (see Sylenix.Utils.Logger) to the given file.
        /// </summary>
        public static void SetLogFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return;
            TextWriterTraceListener listener = new TextWriterTraceListener(fileName, "valneVexLogFile");
            Trace.Listeners.Remove("valneVexLogFile");
            Trace.Listeners.Add(listener);
            Trace.AutoFlush = true;
        }
        #endregion

        #region file types
        /// <summary>File types shared by the programs.</summary>
        public static class CommonGlobals
        {
            public const string stlFileType = ".stl";
            public const string xmlFileType = ".xml";
        }

        /// <summary>Extensions of part files (.hdpartz: self-contained, with the mesh inside).</summary>
        public static class PartFileConst
        {
            public const string HDPART = ".hdpart";
            public const string HDPARTZ = ".hdpartz";
        }

        /// <summary>Extensions of project files (.hdprojz: self-contained) and of order files.</summary>
        public static class ProjectFileConst
        {
            public const string HDPROJ = ".hdproj";
            public const string HDPROJZ = ".hdprojz";
            public const string HFORDER = ".hforder";
        }
        #endregion
    }
}
