/*
 * Shows one part in a 3D graphics view inside a panel, and lets callers reload it, switch the
 * bounding-box measurement display, and hide, show or focus the view. UpdateModelPreview stores
 * the part item or file name and loads the part only when asked to and when the scene is ready. It
 * then sets the scene, reapplies the stored measure dimension and zooms to the object. mCurrentDim
 * is the state these share: SetDrawModeBoundingBox records it and each preview update replays it.
 * The clear methods remove the draw control before the graphics view, and the HiddenGraphics
 * setter keeps the draw control's scene attachment in step with the view's visibility.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using valneVex.Windows.Panels;

namespace qualaRen.Dialogs.Object
{
    /// <summary>
    /// panel to show a part in a graphics window
    /// </summary>
    public partial class PartViewPanel : ModelViewPanel
    {
        /// <summary>
        /// determines the part to view
        /// </summary>
        private Sylenix.Dental.PartStatusManagerItem mCurrentPartItem = null;
        /// <summary>
        /// current bounding box dimension
        /// </summary>
        protected MeasureDim mCurrentDim = MeasureDim.Default;
        /// <summary>
        /// Can have none/default, x, y, z.
        /// </summary>
        public enum MeasureDim { Default = 0, DimX = 1, DimY = 2, DimZ = 3 };

        /// <summary>
        /// File name that is loaded when no part item is given; it is overwritten on every
        /// UpdateModelPreview call, together with mCurrentPartItem.
        /// </summary>
        private string mCurrentPartFileName = "";

        public PartViewPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Load or reload part object. Set drawing mode, zoom camera. 
        /// </summary>
        /// <param name="load">decides if the part is loaded into the graphicsview</param>
        /// <param name="currentPartItem">a partstatusmanageritem</param>
        /// <param name="currentPartFileName">file loaded when no part item is given</param>
        /// <returns>returns the loaded nested part</returns>
        public Sylenix.Dental.NestedPart UpdateModelPreview(bool load, Sylenix.Dental.PartStatusManagerItem currentPartItem, string currentPartFileName)
        {
            this.mCurrentPartItem = currentPartItem;
            this.mCurrentPartFileName = currentPartFileName;

            // When load is false or the scene is not ready, mNestedPart keeps whatever object it
            // held before, and only the scene, draw mode and zoom are refreshed.
            if (load)
                if (mSceneReady)
                {
                    // A part item takes precedence; the file name is used only when the item is
                    // null.
                    if (mCurrentPartItem != null)
                    {
                        mNestedPart = mGraphicsView3d.LoadObject(mCurrentPartItem.PartFile);
                    }
                    else
                    {
                        mNestedPart = mGraphicsView3d.LoadObject(mCurrentPartFileName);
                    }
                }

            SetScene();
            // Reapplies the last accepted measure dimension, so a reloaded part keeps the
            // bounding-box mode chosen earlier; this does nothing while mPartDrawControl is null.
            SetDrawModeBoundingBox(this.mCurrentDim);
            ZoomToObject();
            return mNestedPart;
        }

        /// <summary>
        /// deletes the mPartDrawControl
        /// </summary>
        public void ClearPartDrawControl()
        {
            if (mPartDrawControl != null)
            {
                mPartDrawControl.DetachFromScene();
                mPartDrawControl.Dispose();
            }
            // Set to null even when it already was, so later calls such as SetDrawModeBoundingBox
            // see no control and return early.
            mPartDrawControl = null;
        }

        /// <summary>
        /// deletes mGraphics3dView and mPartDrawControl
        /// </summary>
        public void ClearPreviewGraphic()
        {
            // The draw control is detached and disposed before the graphics view it draws into is
            // cleared and disposed.
            ClearPartDrawControl();
            if (mGraphicsView3d != null)
            {
                mGraphicsView3d.ClearAll();
                mGraphicsView3d.Dispose();
            }
            mGraphicsView3d = null;
        }

        /// <summary>
        /// changes DrawMode
        /// </summary>
        /// <param name="dim">determines the BoundingBox</param>
        public void SetDrawModeBoundingBox(MeasureDim dim)
        {
            // Without a draw control the method returns before mCurrentDim is stored, so the
            // requested dimension is dropped and the previous one stays in effect for the next
            // UpdateModelPreview.
            if (mPartDrawControl == null)
                return;

            mCurrentDim = dim;
            switch (dim)
            {
                case MeasureDim.Default:
                    mPartDrawControl.SetDrawModeStandard();
                    break;

                case MeasureDim.DimX:
                    mPartDrawControl.SetDrawModeBoundingBoxDimX();
                    break;

                case MeasureDim.DimY:
                    mPartDrawControl.SetDrawModeBoundingBoxDimY();
                    break;

                case MeasureDim.DimZ:
                    mPartDrawControl.SetDrawModeBoundingBoxDimZ();
                    break;
            }
        }

        /// <summary>
        /// hiddenGraphics
        /// </summary>
        public bool HiddenGraphics
        {
            // Reports false when there is no graphics view, otherwise the view's IsHidden flag.
            get
            {
                if (mGraphicsView3d == null)
                    return false;
                return mGraphicsView3d.IsHidden;
            }
            set
            {
                if (mGraphicsView3d != null)
                {
                    // Hiding acts only on a visible view and showing only on a view that is not
                    // visible, so setting the same value twice does not detach or attach the draw
                    // control a second time.
                    if (value)
                    {
                        if (mGraphicsView3d.Visible)
                        {
                            if (mPartDrawControl != null)
                            {
                                mPartDrawControl.DetachFromScene();
                            }
                            mGraphicsView3d.Hide();
                        }
                    }
                    else
                    {
                        if (!mGraphicsView3d.Visible)
                        {
                            // The draw control is attached to the scene again before the view is
                            // shown in dockPanel.
                            if (mPartDrawControl != null)
                            {
                                mPartDrawControl.AttachToScene();
                            }
                            mGraphicsView3d.Show(dockPanel);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// focusGraphics
        /// </summary>
        public bool FocusGraphics
        {
            get
            {
                if (mGraphicsView3d == null)
                    return false;
                return mGraphicsView3d.Focused;
            }
            set
            {
                if (mGraphicsView3d != null)
                {
                    // Setting false does nothing; focus is only requested, never released, and
                    // only when the view does not already have it.
                    if (value)
                    {
                        if (!mGraphicsView3d.Focused)
                        {
                            mGraphicsView3d.Focus();
                        }
                    }
                }
            }
        }
    }	// public partial class PartViewPanel : ModelViewPanel
}	// namespace qualaRen.Dialogs.Object
