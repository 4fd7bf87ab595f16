namespace Sylenix
{
    namespace Dental
    {
        public partial class ModelScene
        {
            // A model scene holds nothing beyond its Scene.
            private void managedDispose()
            {
            }

            private void managedDisposeFinalizer()
            {
            }
        }
    }
}
