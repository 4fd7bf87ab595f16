/*
 * Builds each control wrapper: it creates the wrapper's native control, keeps the part, scene,
 * prep line, selection or structure its methods read, and then registers a handler that forwards
 * native events to the wrapper's onNative. Attach runs after the fields are set, so a handler
 * finds them filled. The handle it returns goes to mObserver, which the release code in
 * Controls.Binding.cs detaches.
 */
using fmdental;
using Sylenix.Graphics;

namespace Sylenix
{
    namespace Dental
    {
        // The draw and edit controls are made for an object in a scene; each holds its own
        // native control. The native controls are stand-ins that keep the state they are given
        // (see fmGraphics.sceneControl) and need neither the object nor the scene; the wrappers
        // that work on the object keep it and the scene (see Controls.Engine.cs).

        public partial class PartDrawControl
        {
            /// <summary>
            /// The scene is not stored: RotatePart and onNative work only from the part and its
            /// bounding box.
            /// </summary>
            public unsafe PartDrawControl(NestedPart part, Scene scene)
            {
                mpControl = partDrawControl.Create();
                mPart = part;
                // The event argument is dropped here; this handler only reacts to the
                // rotation-applied event.
                mObserver = ControlObserver.Attach(mpControl, this, (c, ev, arg) => c.onNative(ev));
            }
        }

        public partial class PrepDrawControl
        {
            public unsafe PrepDrawControl(NestedPart part, Scene scene)
            {
                mpControl = prepDrawControl.Create();
                mPart = part;
                mScene = scene;
                // The argument is passed on boxed; onNative acts only on a point-added event whose
                // argument is an int point index.
                mObserver = ControlObserver.Attach(mpControl, this, (c, ev, arg) => c.onNative(ev, arg));
            }
        }

        public partial class PreplineEditControl
        {
            public unsafe PreplineEditControl(NestedPart part, PrepLine prepLine, Scene scene)
            {
                mpControl = preplineEditControl.Create();
                mPart = part;
                mPrep = prepLine;
                mScene = scene;
                // The cast uses as, so an argument that is not a uint[] arrives as null, and
                // onNative then returns without changing the line.
                mObserver = ControlObserver.Attach(mpControl, this, (c, ev, arg) => c.onNative(ev, arg as uint[]));
            }
        }

        public partial class SinterPinTopPlaneControl
        {
            /// <summary>
            /// A selection is kept instead of a part, so each hover or finished drag looks at the
            /// sinter pins of every part selected at that moment.
            /// </summary>
            public unsafe SinterPinTopPlaneControl(Scene scene, ObjectSelection selection)
            {
                mpControl = sinterPinTopPlaneControl.Create();
                mScene = scene;
                mSelection = selection;
                mObserver = ControlObserver.Attach(mpControl, this, (c, ev, arg) => c.onNative(ev));
            }
        }

        public partial class ScrewChannelDrawControl
        {
            public unsafe ScrewChannelDrawControl(NestedPart part, Scene scene)
            {
                mpControl = veltezo.screwChannelDrawControl.Create();
                mPart = part;
                mScene = scene;
                mObserver = ControlObserver.Attach(mpControl, this, (c, ev, arg) => c.onNative(ev, arg));
            }
        }

        public partial class ConnectorSetControl
        {
            /// <summary>
            /// No observer is attached: connectors are made only when CreateConnector is called
            /// directly with a pixel.
            /// </summary>
            public unsafe ConnectorSetControl(Scene scene)
            {
                mpControl = veltezo.connectorSetControl.Create();
                mScene = scene;
            }
        }

        public partial class TraverseSetControl
        {
            public unsafe TraverseSetControl(Scene scene)
            {
                mpControl = veltezo.traverseSetControl.Create();
                mScene = scene;
                // Index 0 of the argument records the start point; any other index makes the
                // traverse from the start to the end point.
                mObserver = ControlObserver.Attach(mpControl, this, (c, ev, arg) => c.onNative(ev, arg));
            }
        }

        public partial class SLMSupportPinEditControl
        {
            public unsafe SLMSupportPinEditControl(NestedPart part, SLMSupportStructure structure, Scene scene)
            {
                mpControl = veltezo.slmSupportPinEditControl.Create();
                mPart = part;
                mStructure = structure;
                mScene = scene;
                // Hover, erase and drag-end events need no argument, because the pixels are read
                // from the native control's own fields.
                mObserver = ControlObserver.Attach(mpControl, this, (c, ev, arg) => c.onNative(ev));
            }
        }
    }
}
