using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

using Sylenix.Dental;
using valneVex.AppLogic;
using valneVex.Commands;
using qualaRen.AppLogic;

namespace qualaRen.Commands
{
    /// <summary>
    /// Writes the data of the project print document (project, machine, fixture, blank, parts)
    /// as a text file. Without SaveName the file goes beside the project file (or into the
    /// temporary folder for a project not saved yet).
    /// </summary>
    public class CreateProjectInfoFile : Command
    {
        private string mSaveName;

        public CreateProjectInfoFile()
        {
            commandMessage.UpdateImmediately = false;
            commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID("Command_CreateProjectInfoFile_ErrorMessage", "Could not write the project info file.");
        }

        public string SaveName
        {
            get { return mSaveName; }
            set { mSaveName = value; }
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_MacroInterpreter_CreateProjectInfoFile", "Create project info file");
        }

        public static bool CanBeExecuted(CommandContext cc)
        {
            return cc != null && cc.Model != null;
        }

        public override bool Execute(CommandContext cc)
        {
            bool written = false;
            try
            {
                if (CanBeExecuted(cc))
                {
                    string file = mSaveName;
                    if (string.IsNullOrEmpty(file))
                        file = DefaultFileName();

                    using (HDProjectPrintDocument document = new HDProjectPrintDocument())
                    {
                        document.PartMode = HDProjectPrintDocument.PrintPartMode.Project;
                        document.Update(cc);
                        File.WriteAllLines(file, document.GetInfoLines().ToArray());
                    }
                    mSaveName = file;
                    written = true;
                }
            }
            catch (Exception)
            {
                commandMessage.MessageType = CommandMessage.MessageTypeEnum.Error;
            }
            FireCommandEnded();
            return written;
        }

        private static string DefaultFileName()
        {
            fmHyperDentForm form = Globals.GetApplicationForm();
            if (form != null && form.mModelDatabase != null && !string.IsNullOrEmpty(form.mModelDatabase.Filename))
                return Path.ChangeExtension(form.mModelDatabase.Filename, ".txt");
            return Path.Combine((string)AppGlobals.Instance().GetValue("temppath"), "projectinfo.txt");
        }
    }

    /// <summary>
    /// Writes a sketch of the project (the outlines of the blank and of the parts, as seen from the
    /// top) into the calculation folder after a calculation, so the calculation merger can show
    /// it. The image has the aspect of the printable area of the print document.
    /// </summary>
    public class CreateProjectSketchFile : Command
    {
        /// <summary>
        /// Name of the sketch in a calculation folder.
        /// </summary>
        public const string FileName = "projectsketch.png";

        private HDProjectPrintDocument mPrintDocument;
        private string mCalculationPath;
        private List<NestedPart> mParts;

        public CreateProjectSketchFile(HDProjectPrintDocument printDocument, string calculationPath, List<NestedPart> parts)
        {
            mPrintDocument = printDocument;
            mCalculationPath = calculationPath;
            mParts = parts;
        }

        public override bool Execute(CommandContext cc)
        {
            bool written = false;
            try
            {
                if (cc != null && cc.Model != null && !string.IsNullOrEmpty(mCalculationPath) &&
                    Directory.Exists(mCalculationPath) && mParts != null && mParts.Count > 0)
                {
                    Size size = SketchSize();
                    using (Bitmap sketch = new ProjectImageCalculator(cc.Model).CreateProjectSketch(size.Width, size.Height, 2.0f))
                    {
                        if (sketch != null)
                        {
                            sketch.Save(Path.Combine(mCalculationPath, FileName), ImageFormat.Png);
                            written = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                written = false;
            }
            FireCommandEnded();
            return written;
        }

        private Size SketchSize()
        {
            const int width = 1000;
            try
            {
                if (mPrintDocument != null)
                {
                    Rectangle bounds = mPrintDocument.DefaultPageSettings.Bounds;
                    if (bounds.Width > 0 && bounds.Height > 0)
                        return new Size(width, width * bounds.Height / bounds.Width);
                }
            }
            catch (Exception)
            {
                // No printer: the default aspect is taken.
            }
            return new Size(width, width * 3 / 4);
        }
    }

    /// <summary>
    /// Saves a picture of the 3D view (as it is drawn at the moment, e.g. in the off-screen size
    /// set up by CalculateToolpaths) into the temporary folder. FileName is the file written.
    /// </summary>
    public class CreateProjectScreenshotFile : Command
    {
        private string mFileName = string.Empty;

        public string FileName
        {
            get { return mFileName; }
        }

        /// <summary>
        /// Extension of the screenshot files (the calculation merger writes its copy with it).
        /// </summary>
        public static string GetImageFormat()
        {
            return ".png";
        }

        public override bool Execute(CommandContext cc)
        {
            bool written = false;
            try
            {
                System.Windows.Forms.Control view = (cc != null) ? cc.ModelView : null;
                if (view != null && view.Width > 0 && view.Height > 0)
                {
                    string file = Path.Combine((string)AppGlobals.Instance().GetValue("temppath"), "screen" + GetImageFormat());
                    using (Bitmap bitmap = new Bitmap(view.Width, view.Height))
                    {
                        view.DrawToBitmap(bitmap, new Rectangle(0, 0, view.Width, view.Height));
                        bitmap.Save(file, ImageFormat.Png);
                    }
                    mFileName = file;
                    written = true;
                }
            }
            catch (Exception)
            {
                written = false;
            }
            FireCommandEnded();
            return written;
        }
    }
}
