namespace Sylenix.Dental
{
    /// <summary>
    /// Shape of a blank geometry; the values are those of the native blank geometry type
    /// (fmdental.blankGeometry.kBox, kCylinder, kDisc).
    /// </summary>
    public enum BlankGeometryType
    {
        Box = 0,
        Cylinder = 1,
        Disc = 2,
        Extrusion = 3,
        Freeform = 4
    }
}
