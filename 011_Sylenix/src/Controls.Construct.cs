using fmdental;
using Sylenix.Graphics;

namespace Sylenix
{
    namespace Dental
    {
        // The draw and edit controls are made for an object in a scene; each holds its own
        // native control (a stand-in that keeps state, see fmGraphics.sceneControl).

        public partial class PartDrawControl
        {
            private readonly NestedPart mPart;
            private readonly Scene mScene;

            public unsafe PartDrawControl(NestedPart part, Scene scene)
            {
                mPart = part;
                mScene = scene;
                mpControl = partDrawControl.Create();
            }
        }

        public partial class PrepDrawControl
        {
            private readonly NestedPart mPart;
            private readonly Scene mScene;

            public unsafe PrepDrawControl(NestedPart part, Scene scene)
            {
                mPart = part;
                mScene = scene;
                mpControl = prepDrawControl.Create();
            }
        }

        public partial class PreplineEditControl
        {
            private readonly NestedPart mPart;
            private readonly PrepLine mPrepLine;
            private readonly Scene mScene;

            public unsafe PreplineEditControl(NestedPart part, PrepLine prepLine, Scene scene)
            {
                mPart = part;
                mPrepLine = prepLine;
                mScene = scene;
                mpControl = preplineEditControl.Create();
            }
        }

        public partial class SinterPinTopPlaneControl
        {
            private readonly Scene mScene;
            private readonly ObjectSelection mSelection;

            public unsafe SinterPinTopPlaneControl(Scene scene, ObjectSelection selection)
            {
                mScene = scene;
                mSelection = selection;
                mpControl = sinterPinTopPlaneControl.Create();
            }
        }

        public partial class ScrewChannelDrawControl
        {
            private readonly NestedPart mPart;
            private readonly Scene mScene;

            public unsafe ScrewChannelDrawControl(NestedPart part, Scene scene)
            {
                mPart = part;
                mScene = scene;
                mpControl = veltezo.screwChannelDrawControl.Create();
            }
        }

        public partial class ConnectorSetControl
        {
            private readonly Scene mScene;

            public unsafe ConnectorSetControl(Scene scene)
            {
                mScene = scene;
                mpControl = veltezo.connectorSetControl.Create();
            }
        }

        public partial class TraverseSetControl
        {
            private readonly Scene mScene;

            public unsafe TraverseSetControl(Scene scene)
            {
                mScene = scene;
                mpControl = veltezo.traverseSetControl.Create();
            }
        }

        public partial class SLMSupportPinEditControl
        {
            private readonly NestedPart mPart;
            private readonly SLMSupportStructure mStructure;
            private readonly Scene mScene;

            public unsafe SLMSupportPinEditControl(NestedPart part, SLMSupportStructure structure, Scene scene)
            {
                mPart = part;
                mStructure = structure;
                mScene = scene;
                mpControl = veltezo.slmSupportPinEditControl.Create();
            }
        }
    }
}
