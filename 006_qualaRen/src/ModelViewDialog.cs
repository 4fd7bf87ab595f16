/*
 * Shows one mesh in a ModelViewPanel that fills a 500x500 client area. The constructor builds the
 * form, docks the panel and passes it the mesh. When savePosition is set, it restores the stored
 * position and size and saves them again on FormClosing. Dispose detaches that handler and
 * disposes the panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sylenix.Geo;
using valneVex.AppLogic;
using valneVex.Windows.Dialogs;
using valneVex.Windows.Panels;

namespace qualaRen
{
    /// <summary>
    /// Shows a mesh (a blank geometry, an attachment, an external interface geometry) in a 3D view
    /// of its own. The view is fitted to the mesh. A sizable dialog keeps its position and size
    /// between calls when savePosition is set.
    /// </summary>
    public class ModelViewDialog : Form
    {
        /// <summary>
        /// One key is shared by every instance, so all dialogs that save position use the same
        /// stored values.
        /// </summary>
        private const string DialogKey = "modelViewDialog";

        private ModelViewPanel mModelViewPanel;
        private bool mSavePosition;

        public ModelViewDialog(Mesh3d mesh, bool sizable, bool savePosition)
        {
            mSavePosition = savePosition;

            Font = SystemFonts.MessageBoxFont;
            Text = MultiLanguageUtil.TranslateStringID("General_Preview", "Preview");
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = sizable;
            FormBorderStyle = sizable ? FormBorderStyle.Sizable : FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(500, 500);

            mModelViewPanel = new ModelViewPanel();
            mModelViewPanel.Dock = DockStyle.Fill;
            Controls.Add(mModelViewPanel);
            mModelViewPanel.SetMesh(mesh, true);

            if (mSavePosition)
            {
                // This runs after ClientSize is set, so Width and Height here already include the
                // border around the 500x500 client area.
                DialogUtil.InitDialogPositionAndSize(DialogKey, this, -1, -1, Width, Height);
                FormClosing += new FormClosingEventHandler(ModelViewDialog_FormClosing);
            }
        }

        private void ModelViewDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogUtil.SaveDialogPositionAndSize(DialogKey, this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The handler is removed under the same condition under which the constructor
                // added it.
                if (mSavePosition)
                    FormClosing -= new FormClosingEventHandler(ModelViewDialog_FormClosing);
                if (mModelViewPanel != null)
                {
                    mModelViewPanel.Dispose();
                    // Setting the field to null makes a second Dispose call skip the panel.
                    mModelViewPanel = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
