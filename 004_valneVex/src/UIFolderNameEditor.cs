/*
 * Lets a string property in the grid be set by choosing a folder. The dialog starts at the current
 * value, takes its title from an optional FolderDialogInfoAttribute, and is owned by the top-most
 * window when there is one. The value changes only if the user confirms an existing directory.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using landaRex;

namespace valneVex
{
    public class UIFolderNameEditor : UITypeEditor
    {
        [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
        public class FolderDialogInfoAttribute : System.Attribute
        {
            public string DialogDescription = "";

            public FolderDialogInfoAttribute(string dialogDescription)
            {
                DialogDescription = dialogDescription;
            }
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
        public override object EditValue(ITypeDescriptorContext typeDescContext, IServiceProvider serviceProvider, object folderName)
        {
            // Without a context, a service provider or an instance, the base editor handles the
            // value instead.
            if (typeDescContext == null || serviceProvider == null || typeDescContext.Instance == null)
            {
                return base.EditValue(serviceProvider, folderName);
            }

            FolderSelect.FolderSelectDialog dialog = new FolderSelect.FolderSelectDialog();
            // A null value or one that is not a string gives a null initial directory.
            dialog.InitialDirectory = folderName as string;
            foreach (object obj in typeDescContext.PropertyDescriptor.Attributes)
            {
                // Only the exact attribute type matches, and the first match sets the title.
                if (obj.GetType() == typeof(FolderDialogInfoAttribute))
                {
                    dialog.Title = (obj as FolderDialogInfoAttribute).DialogDescription;
                    break;
                }
            }

            // IntPtr.Zero is passed when there is no top-most window, so the dialog then has no
            // owner handle.
            IntPtr ptr = IntPtr.Zero;

            Form window = Globals.GetTopMostWindow();
            if (window != null)
            {
                ptr = window.Handle;
            }

            // Both tests must pass. A cancelled dialog or a path that is not an existing directory
            // returns the old folderName.
            if (dialog.ShowDialog(ptr) == true && Directory.Exists(dialog.FileName) == true)
            {
                folderName = dialog.FileName;
            }

            return folderName;
        }
    }
}
