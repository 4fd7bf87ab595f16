using System;
using System.Windows.Forms;
using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Graphics;
using valneVex.Graphics;
using WeifenLuo.WinFormsUI.Docking;

namespace valneVex.Windows.Panels
{
    /// <summary>
    /// A small 3D view (previews in dialogs and settings panels) docked in the panel's own
    /// DockPanel: it shows a mesh (SetMesh) or, in a subclass, a part loaded into its model
    /// (mNestedPart, drawn by mPartDrawControl through SetScene and ZoomToObject).
    /// </summary>
    public class ModelViewPanel : UserControl
    {
        protected WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;
        protected ModelView3D mGraphicsView3d;
        protected PartDrawControl mPartDrawControl;
        protected NestedPart mNestedPart;
        /// <summary>
        /// The view's scene exists; parts can be loaded.
        /// </summary>
        protected bool mSceneReady;

        /// <summary>
        /// The view's scene is ready (raised once the panel knows it).
        /// </summary>
        public event ModelView3D.SceneReadyEventHandler SceneReadyEvent;

        private DomainModel mModel;
        private MeshEntity mMeshEntity;
        private Mesh3d mMesh;
        private bool mZoom;

        public ModelViewPanel()
        {
            dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            dockPanel.Theme = new DockPanelTheme.PlainDockPanelTheme();
            dockPanel.Dock = DockStyle.Fill;
            dockPanel.DocumentStyle = DocumentStyle.DockingSdi;
            Controls.Add(dockPanel);

            mModel = new DomainModel(true);
            mGraphicsView3d = new ModelView3D(mModel);
            mGraphicsView3d.SceneReadyEvent += new ModelView3D.SceneReadyEventHandler(GraphicsView3d_SceneReady);
            mGraphicsView3d.Show(dockPanel);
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

        private Scene ViewScene
        {
            get { return mGraphicsView3d != null && mGraphicsView3d.Handler != null ? mGraphicsView3d.Handler.Scene : null; }
        }

        private void GraphicsView3d_SceneReady()
        {
            mSceneReady = true;
            ShowMesh();
            if (SceneReadyEvent != null)
                SceneReadyEvent();
        }

        private void ShowMesh()
        {
            Scene scene = ViewScene;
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

        /// <summary>
        /// Draws mNestedPart in the scene (a draw control is made once for it) and shows the view
        /// again when it was hidden.
        /// </summary>
        protected void SetScene()
        {
            Scene scene = ViewScene;
            if (mPartDrawControl == null && mNestedPart != null && mNestedPart.Part != null && scene != null)
            {
                mPartDrawControl = new PartDrawControl(mNestedPart, scene);
                mPartDrawControl.AttachToScene();
            }
            if (mGraphicsView3d != null && mGraphicsView3d.IsHidden)
                mGraphicsView3d.Show(dockPanel);
        }

        /// <summary>
        /// Fits the view to mNestedPart, with a fifth of its extent as margin on each side.
        /// </summary>
        protected void ZoomToObject()
        {
            Scene scene = ViewScene;
            if (mNestedPart == null || scene == null)
                return;
            BoundingBox3d box = new BoundingBox3d(mNestedPart.BoundingBox.Minimum, mNestedPart.BoundingBox.Maximum);
            double delta = (box.Maximum.X - box.Minimum.X) * 0.2;
            box.Minimum.X -= delta;
            box.Maximum.X += delta;
            delta = (box.Maximum.Y - box.Minimum.Y) * 0.2;
            box.Minimum.Y -= delta;
            box.Maximum.Y += delta;
            delta = (box.Maximum.Z - box.Minimum.Z) * 0.2;
            box.Minimum.Z -= delta;
            box.Maximum.Z += delta;
            scene.ZoomToImmediate(box);
            mGraphicsView3d.TriggerOpenGLOnPaint();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (mPartDrawControl != null)
                {
                    mPartDrawControl.DetachFromScene();
                    mPartDrawControl.Dispose();
                    mPartDrawControl = null;
                }
                if (mMeshEntity != null)
                {
                    mMeshEntity.Dispose();
                    mMeshEntity = null;
                }
                if (mGraphicsView3d != null)
                {
                    mGraphicsView3d.SceneReadyEvent -= new ModelView3D.SceneReadyEventHandler(GraphicsView3d_SceneReady);
                    mGraphicsView3d.Dispose();
                    mGraphicsView3d = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
