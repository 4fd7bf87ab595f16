using fmGraphics;

namespace Sylenix
{
    namespace Dental
    {
        public partial class Presentation
        {
            /// <summary>
            /// Binds the new presentation to the given native one (through its mSelf).
            /// </summary>
            protected unsafe Presentation(my* pPres)
            {
                setPresentation(pPres);
            }
        }

        public partial class NestedPartPresentation
        {
            internal unsafe NestedPartPresentation()
                : base((my*)my.Create<partPresentation3d>())
            {
            }

            internal unsafe partPresentation3d* partPresentation3d()
            {
                return (partPresentation3d*)Unmanaged();
            }
        }

        public partial class BlankPresentation
        {
            internal unsafe BlankPresentation()
                : base((my*)my.Create<blankPresentation3d>())
            {
            }

            internal unsafe blankPresentation3d* blankPresentation3d()
            {
                return (blankPresentation3d*)Unmanaged();
            }
        }
    }
}
