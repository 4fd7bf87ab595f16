/*
 * Gives managed callers a thin handle on a native part-drawing control. Each public method
 * forwards one call through the mpControl pointer, and the class holds no other state. Drawing
 * modes are switched through a single native SetDrawModeOrAdd call: the Set methods pass true and
 * the Add methods pass false for the same mode flag, while RemoveDrawModeFacetVisibility goes
 * through SetDrawModeMinusMode. Scene attach and detach each come in two variants that differ only
 * in the boolean they pass. No method checks mpControl for null, so it must point to a live native
 * control before any call.
 */
using System;
using System.Security;

using std;
using fm;
using fmdental;
using fmGeo;
using fmGraphics;
using fmUtils;

namespace Sylenix
{
    namespace Dental
    {
        /// <summary>
        /// PartDrawControl class
        /// </summary>
        public partial class PartDrawControl : System.IDisposable
        {
            /// <summary>
            /// Native control that every member dereferences directly.
            /// </summary>
            private unsafe partDrawControl* mpControl;

            /// <summary>
            /// Hands the raw native pointer to other code in this assembly, which can then call the
            /// native control without going through these wrappers.
            /// </summary>
            unsafe internal partDrawControl* unmanaged()
            {
                return mpControl;
            }

            unsafe public void CalculateFacetVisibility()
            {
                mpControl->CalculateFacetVisibility();
            }

            /// <summary>
            /// Passes true to the native attach, while AttachToSceneUnchanged passes false; the
            /// detach pair below splits the same way.
            /// </summary>
            public unsafe void AttachToScene()
            {
                mpControl->AttachToScene(true);
            }

            public unsafe void AttachToSceneUnchanged()
            {
                mpControl->AttachToScene(false);
            }

            public unsafe void DetachFromScene()
            {
                mpControl->DetachFromScene(true);
            }

            public unsafe void DetachFromSceneUnchanged()
            {
                mpControl->DetachFromScene(false);
            }

            public unsafe void UpdateDrawing()
            {
                mpControl->UpdateDrawing();
            }

            public unsafe void SetDrawModeStandard()
            {
                mpControl->SetDrawModeStandard();
            }

            /// <summary>
            /// Both this and AddDrawModeFacetVisibility name kFacetVisibility. Only the second
            /// argument differs: true here, false in the Add variant.
            /// </summary>
            public unsafe void SetDrawModeFacetVisibility()
            {
                mpControl->SetDrawModeOrAdd(ePartDrawMode.kFacetVisibility, true);
            }

            public unsafe void AddDrawModeFacetVisibility()
            {
                mpControl->SetDrawModeOrAdd(ePartDrawMode.kFacetVisibility, false);
            }
            public unsafe void RemoveDrawModeFacetVisibility()
            {
                mpControl->SetDrawModeMinusMode(ePartDrawMode.kFacetVisibility);
            }

            public unsafe void SetDrawModeBoundingBox()
            {
                mpControl->SetDrawModeOrAdd(ePartDrawMode.kBoundingBox, true);
            }

            public unsafe void AddDrawModeBoundingBox()
            {
                mpControl->SetDrawModeOrAdd(ePartDrawMode.kBoundingBox, false);
            }

            /// <summary>
            /// The three dimension modes have only Set variants, and each of them passes true.
            /// </summary>
            public unsafe void SetDrawModeBoundingBoxDimX()
            {
                mpControl->SetDrawModeOrAdd(ePartDrawMode.kBoundingBoxDimX, true);
            }
            public unsafe void SetDrawModeBoundingBoxDimY()
            {
                mpControl->SetDrawModeOrAdd(ePartDrawMode.kBoundingBoxDimY, true);
            }
            public unsafe void SetDrawModeBoundingBoxDimZ()
            {
                mpControl->SetDrawModeOrAdd(ePartDrawMode.kBoundingBoxDimZ, true);
            }

            public unsafe void SetDrawModeSearchCubes()
            {
                mpControl->SetDrawModeOrAdd(ePartDrawMode.kSearchCubes, true);
            }

            public unsafe void AddDrawModeSearchCubes()
            {
                mpControl->SetDrawModeOrAdd(ePartDrawMode.kSearchCubes, false);
            }

            public unsafe void SetDrawModeAdditionalBoundariesAll()
            {
                mpControl->SetDrawModeOrAdd(ePartDrawMode.kAdditionalBoundAll, true);
            }

            public unsafe void AddDrawModeAdditionalBoundariesAll()
            {
                mpControl->SetDrawModeOrAdd(ePartDrawMode.kAdditionalBoundAll, false);
            }

            public unsafe void SetPrepLineInsertionDirectionFromView()
            {
                mpControl->SetPrepLineInsertionDirectionFromView();
            }

            /// <summary>
            /// Both rotation methods call the same native method and differ only in the part side
            /// they pass: kCavity here and kOcclusal in the next.
            /// </summary>
            public unsafe void RotatePartCavitySideToAlignWithView()
            {
                mpControl->RotatePartSideToAlignWithView(ePartSide.kCavity);
            }

            public unsafe void RotatePartOcclusalSideToAlignWithView()
            {
                mpControl->RotatePartSideToAlignWithView(ePartSide.kOcclusal);
            }

            public unsafe void ApplyCurrentRotation()
            {
                mpControl->ApplyCurrentRotation();
            }

            /// <summary>
            /// Runs the disposing path, then tells the runtime not to finalize this object, so the
            /// garbage collector does not repeat the cleanup.
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }
    }
}
