using fmdental;

namespace Sylenix
{
    namespace Dental
    {
        /// <summary>
        /// Every manager works on the engine's one part status manager; it binds on first use.
        /// </summary>
        public partial class PartStatusManager
        {
            internal unsafe partStatusManager* partStatusManager()
            {
                if (Unmanaged() == null)
                    SetUnmanaged(fmdental.partStatusManager.Instance()->mTouchObjID + kPtrOffsetTouchableObj);
                return (partStatusManager*)Unmanaged();
            }
        }

        public partial class PartExporter
        {
            internal unsafe partExporter* partExporter()
            {
                return (partExporter*)Unmanaged();
            }
        }
    }
}
