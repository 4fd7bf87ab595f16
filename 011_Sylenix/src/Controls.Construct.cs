using fmdental;
using Sylenix.Graphics;

namespace Sylenix
{
    namespace Dental
    {
        // The draw and edit controls are made for an object in a scene; each holds its own
        // native control. The native controls are stand-ins that keep the state they are given
        // (see fmGraphics.sceneControl) and need neither the object nor the scene.

        public partial class PartDrawControl
        {
            public unsafe PartDrawControl(NestedPart part, Scene scene)
            {
                mpControl = partDrawControl.Create();
            }
        }

        public partial class PrepDrawControl
        {
            public unsafe PrepDrawControl(NestedPart part, Scene scene)
            {
                mpControl = prepDrawControl.Create();
            }
        }

        public partial class PreplineEditControl
        {
            public unsafe PreplineEditControl(NestedPart part, PrepLine prepLine, Scene scene)
            {
                mpControl = preplineEditControl.Create();
            }
        }

        public partial class SinterPinTopPlaneControl
        {
            public unsafe SinterPinTopPlaneControl(Scene scene, ObjectSelection selection)
            {
                mpControl = sinterPinTopPlaneControl.Create();
            }
        }

        public partial class ScrewChannelDrawControl
        {
            public unsafe ScrewChannelDrawControl(NestedPart part, Scene scene)
            {
                mpControl = veltezo.screwChannelDrawControl.Create();
            }
        }

        public partial class ConnectorSetControl
        {
            public unsafe ConnectorSetControl(Scene scene)
            {
                mpControl = veltezo.connectorSetControl.Create();
            }
        }

        public partial class TraverseSetControl
        {
            public unsafe TraverseSetControl(Scene scene)
            {
                mpControl = veltezo.traverseSetControl.Create();
            }
        }

        public partial class SLMSupportPinEditControl
        {
            public unsafe SLMSupportPinEditControl(NestedPart part, SLMSupportStructure structure, Scene scene)
            {
                mpControl = veltezo.slmSupportPinEditControl.Create();
            }
        }
    }
}
