using System;
using Sylenix.Utils;

namespace Sylenix.Dental
{
    /// <summary>
    /// The native side of BlankGeometry: a new geometry creates its native geometry and binds to
    /// it; geometries sort by name.
    /// </summary>
    public partial class BlankGeometry
    {
        // Properties is not a WrappedUnmanaged: the binding is held here.
        private const Int32 kPtrOffsetTouchableObj = WrappedUnmanaged.kPtrOffsetTouchableObj;
        private readonly NativeBinding mNative = new NativeBinding();

        internal unsafe BlankGeometry()
        {
            setBlankGeometry(fmdental.blankGeometry.Create());
        }

        private void SetUnmanaged(long handle)
        {
            mNative.Bind(handle);
        }

        internal unsafe fmdental.blankGeometry* blankGeometry()
        {
            return (fmdental.blankGeometry*)mNative.Get();
        }

        public string Name { get; set; }

        public int CompareTo(object obj)
        {
            BlankGeometry other = obj as BlankGeometry;
            return other == null ? 1 : String.Compare(Name, other.Name, StringComparison.CurrentCulture);
        }

        protected override void Dispose(bool disposing)
        {
            mNative.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// The native side of BlankType: a new type creates its native type and binds to it; types
    /// sort by name.
    /// </summary>
    public partial class BlankType
    {
        // Properties is not a WrappedUnmanaged: the binding is held here.
        private const Int32 kPtrOffsetTouchableObj = WrappedUnmanaged.kPtrOffsetTouchableObj;
        private readonly NativeBinding mNative = new NativeBinding();

        internal unsafe BlankType()
        {
            setBlankType(fmdental.blankType.Create());
            DefineValues();
        }

        private void SetUnmanaged(long handle)
        {
            mNative.Bind(handle);
        }

        internal unsafe fmdental.blankType* blankType()
        {
            return (fmdental.blankType*)mNative.Get();
        }

        public string Name { get; set; }

        public int CompareTo(object obj)
        {
            BlankType other = obj as BlankType;
            return other == null ? 1 : String.Compare(Name, other.Name, StringComparison.CurrentCulture);
        }

        protected override void Dispose(bool disposing)
        {
            mNative.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Users of the set share the engine's one set of blank geometries.
    /// </summary>
    public partial class BlankGeometrySet
    {
        public unsafe BlankGeometrySet()
        {
            mpInstance = fmdental.blankGeometrySet.Instance();
        }
    }

    /// <summary>
    /// Users of the set share the engine's one set of blank types.
    /// </summary>
    public partial class BlankTypeSet
    {
        public unsafe BlankTypeSet()
        {
            mpInstance = fmdental.blankTypeSet.Instance();
        }
    }
}
