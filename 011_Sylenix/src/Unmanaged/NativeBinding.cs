namespace Sylenix.Utils
{
    /// <summary>
    /// The binding of a WrappedUnmanaged, for the wrappers whose base class is not one
    /// (BlankGeometry, BlankType and SinterPinProfile, which derive from Properties).
    /// </summary>
    internal sealed class NativeBinding : WrappedUnmanaged
    {
        internal void Bind(long handle)
        {
            SetUnmanaged(handle);
        }

        internal unsafe void* Get()
        {
            return Unmanaged();
        }
    }
}
