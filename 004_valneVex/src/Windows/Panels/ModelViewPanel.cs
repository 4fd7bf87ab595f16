using System;
using System.Windows.Forms;
using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Graphics;
using valneVex.Graphics;

namespace valneVex.Windows.Panels
{
    /// <summary>
    /// A small 3D view of a mesh (previews in dialogs and settings panels).
    /// </summary>
    public class ModelViewPanel : UserControl
    {
        protected ModelView3D mGraphicsView3d;
        private DomainModel mModel;
        private MeshEntity mMeshEntity;
        private Mesh3d mMesh;
        private bool mZoom;
        private bool mSceneReady;

        public ModelViewPanel()
        {
            mModel = new DomainModel(true);
            mGraphicsView3d = new ModelView3D(mModel);
            mGraphicsView3d.TopLevel = false;
            mGraphicsView3d.FormBorderStyle = FormBorderStyle.None;
            mGraphicsView3d.Dock = DockStyle.Fill;
            mGraphicsView3d.SceneReadyEvent += new ModelView3D.SceneReadyEventHandler(GraphicsView3d_SceneReady);
            Controls.Add(mGraphicsView3d);
            mGraphicsView3d.Show();
            mGraphicsView3d.TriggerSupportOpenGL();
        }

        /// <summary>
        /// Shows the mesh (none for null); with zoom the view is fitted to it.
        /// </summary>
        public void SetMesh(Mesh3d mesh, bool zoom)
        {
            mMesh = mesh;
            mZoom = zoom;
            if (mSceneReady)
                ShowMesh();
        }

        private void GraphicsView3d_SceneReady()
        {
            mSceneReady = true;
            ShowMesh();
        }

        private void ShowMesh()
        {
            Scene scene = mGraphicsView3d.Handler != null ? mGraphicsView3d.Handler.Scene : null;
            if (scene == null)
                return;
            if (mMeshEntity != null)
            {
                scene.RemoveEntity(mMeshEntity);
                mMeshEntity.Dispose();
                mMeshEntity = null;
            }
            if (mMesh != null && !mMesh.Empty)
            {
                mMeshEntity = new MeshEntity(mMesh);
                scene.AddEntity(mMeshEntity);
            }
            if (mZoom)
                scene.ZoomAll();
            mGraphicsView3d.TriggerOpenGLOnPaint();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (mMeshEntity != null)
                {
                    mMeshEntity.Dispose();
                    mMeshEntity = null;
                }
                if (mGraphicsView3d != null)
                {
                    mGraphicsView3d.Dispose();
                    mGraphicsView3d = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
