namespace Sylenix.Dental
{
    /// <summary>
    /// Shape of a blank geometry; the values are those of the native blank geometry type
    /// (fmdental.blankGeometry.kBox, kCylinder, kDisc).
    /// </summary>
    public enum BlankGeometryType
    {
        Box = 1,
        Cylinder = 2,
        Disc = 3,
        Extrusion = 4,
        Freeform = 5
    }
}
