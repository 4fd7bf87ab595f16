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
        internal unsafe BlankGeometry()
        {
            setBlankGeometry(fmdental.blankGeometry.Create());
        }

        internal unsafe fmdental.blankGeometry* blankGeometry()
        {
            return (fmdental.blankGeometry*)Unmanaged();
        }

        public string Name { get; set; }

        public int CompareTo(object obj)
        {
            BlankGeometry other = obj as BlankGeometry;
            return other == null ? 1 : String.Compare(Name, other.Name, StringComparison.CurrentCulture);
        }
    }

    /// <summary>
    /// The native side of BlankType: a new type creates its native type and binds to it; types
    /// sort by name.
    /// </summary>
    public partial class BlankType
    {
        internal unsafe BlankType()
        {
            setBlankType(fmdental.blankType.Create());
            DefineValues();
        }

        internal unsafe fmdental.blankType* blankType()
        {
            return (fmdental.blankType*)Unmanaged();
        }

        public string Name { get; set; }

        public int CompareTo(object obj)
        {
            BlankType other = obj as BlankType;
            return other == null ? 1 : String.Compare(Name, other.Name, StringComparison.CurrentCulture);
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
