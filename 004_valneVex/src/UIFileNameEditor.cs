/*
 * Lets a string property in the grid be set by picking an existing file. An optional
 * FileDialogInfoAttribute on the property supplies the filter and title. Filters naming one of the
 * extensions in graphicFiles get OpenFilePreviewDialog, and all others get a standard
 * OpenFileDialog. The chosen name replaces the value only if the dialog was confirmed and the file
 * exists; otherwise the old value is returned.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using valneVex.Windows.Dialogs;
using System.IO;
using System.Drawing;
using landaRex;


namespace valneVex
{
    public class UIFileNameEditor : UITypeEditor
    {
        [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
        public class FileDialogInfoAttribute : System.Attribute
        {
            public string Filter = "";
            public string DialogTitle = "";

            public FileDialogInfoAttribute(string filter, string dialogTitle)
            {
                Filter = filter;
                DialogTitle = dialogTitle;
            }
        }

        /// <summary>
        /// True when the filter contains .stl, .hdpart or .xml, as tested by
        /// ContainsNonCaseSensitive. For example, "Parts|*.hdpart" gives true and "Text|*.txt"
        /// gives false.
        /// </summary>
        private bool graphicFiles(string filter)
        {
            return filter.ContainsNonCaseSensitive(".stl") == true ||
                filter.ContainsNonCaseSensitive(".hdpart") == true ||
                filter.ContainsNonCaseSensitive(".xml") == true;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext typeDescContext)
        {
            if (typeDescContext != null)
            {
                return UITypeEditorEditStyle.Modal;
            }

            return UITypeEditorEditStyle.None;
        }

        [RefreshProperties(RefreshProperties.All)]
        public override object EditValue(ITypeDescriptorContext typeDescContext, IServiceProvider serviceProvider, object fileName)
        {
            // Without a context, a service provider or an instance there is no property whose
            // attributes can be read, so the base editor handles the value.
            if (typeDescContext == null || serviceProvider == null || typeDescContext.Instance == null)
            {
                return base.EditValue(serviceProvider, fileName);
            }

            FileDialogInfoAttribute fileDialogAttr = null;

            // Only the exact FileDialogInfoAttribute type matches, not a subclass, and the first
            // match found is used.
            foreach (object obj in typeDescContext.PropertyDescriptor.Attributes)
            {
                if (obj.GetType() == typeof(FileDialogInfoAttribute))
                {
                    fileDialogAttr = obj as FileDialogInfoAttribute;
                    break;
                }
            }

            if (fileDialogAttr != null && graphicFiles(fileDialogAttr.Filter) == true)
            {
                using (OpenFilePreviewDialog openFileDialog = new OpenFilePreviewDialog())
                {
                    // The icon is disposed when this block ends, after the modal dialog has
                    // closed.
                    using (Icon icon = GraphicsUtil.ImageToIcon(PathUtil.GetBitmap(@"..\..\config\Images\", Globals.imageButtonOpen, true)))
                    {
                        openFileDialog.Icon = icon;
                        openFileDialog.OpenDialog.CheckFileExists = true;
                        openFileDialog.OpenDialog.FileName = fileName as string; // Normally that is not filled.
                        openFileDialog.OpenDialog.AddExtension = true;
                        openFileDialog.OpenDialog.Title = fileDialogAttr.DialogTitle;
                        openFileDialog.OpenDialog.Filter = fileDialogAttr.Filter;

                        // The dialog is shown modally with the application form as owner, and
                        // FileOK then tells whether the user confirmed.
                        DialogUtil.ShowModalDialog(openFileDialog, Globals.GetApplicationForm());

                        if (openFileDialog.FileOK == true)
                        {
                            // A confirmed name that does not exist on disk is ignored, leaving the
                            // old value.
                            if (File.Exists(openFileDialog.OpenDialog.FileName) == true)
                            {
                                fileName = openFileDialog.OpenDialog.FileName;
                            }
                        }
                    }
                }
            }
            else
            {
                using (OpenFileDialog openFileDialog = new OpenFileDialog())
                {
                    openFileDialog.CheckFileExists = true;
                    // A value that is not a string becomes null here.
                    openFileDialog.FileName = fileName as string; // Normally that is not filled.
                    openFileDialog.AddExtension = true;
                    // Without the attribute, the dialog keeps its default title and filter.
                    if (fileDialogAttr != null)
                    {
                        openFileDialog.Title = fileDialogAttr.DialogTitle;
                        openFileDialog.Filter = fileDialogAttr.Filter;
                    }

                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        if (File.Exists(openFileDialog.FileName) == true)
                        {
                            fileName = openFileDialog.FileName;
                        }
                    }
                }
            }

            // This is the unchanged input whenever the dialog was cancelled or the file was
            // missing.
            return fileName;
        }
    }
}
