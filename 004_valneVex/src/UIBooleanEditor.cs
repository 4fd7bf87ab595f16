/*
 * Draws a boolean property in the grid as one of two images and offers no real editing, because
 * EditValue hands back the value it received.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing;
using landaRex;

namespace valneVex
{
    public class UIBooleanEditor : UITypeEditor
    {
        public override bool GetPaintValueSupported(ITypeDescriptorContext typeDescContext)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            Image image;

            // Unboxing requires e.Value to be a bool, and any other value makes this cast throw.
            if (((bool)e.Value) == true)
            {
                // The image folder is relative, so it resolves against the process's current
                // directory. The image is drawn 5 pixels right of and 3 pixels below the cell's
                // corner.
                image = ObjectCache.GetBitmap(@"..\..\config\Images\", Globals.imageSet, false);
            }
            else
            {
                image = ObjectCache.GetBitmap(@"..\..\config\Images\", Globals.imageNotSet, false);
            }
            e.Graphics.DrawImage(image, e.Bounds.X + 5, e.Bounds.Y + 3);
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext typeDescContext)
        {
            // A Modal style is reported whenever a context exists, although EditValue opens
            // nothing.
            if (typeDescContext != null)
            {
                return UITypeEditorEditStyle.Modal;
            }

            return UITypeEditorEditStyle.None;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            return value;
        }
    }
}
