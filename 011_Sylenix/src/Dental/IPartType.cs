using System.Drawing;

namespace Sylenix.Dental
{
    /// <summary>
    /// A part type: a built-in PartType or a user-defined one derived from a built-in base type.
    /// </summary>
    public interface IPartType
    {
        string DisplayString { get; }
        string IdentifierString { get; }
        string BaseIdentifierString { get; }
        Bitmap Icon { get; }
        bool IsValid { get; }
        bool EqualsPartType(object pOther);
        bool IsFromBaseType(object pOther);
    }
}
