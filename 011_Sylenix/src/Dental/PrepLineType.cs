namespace Sylenix.Dental
{
    /// <summary>
    /// What a prep line (feature line) of a part marks. HARD is the plain preparation margin the
    /// margin-line search starts with; CLIP is the user-defined surface area (the one type with
    /// a category).
    /// </summary>
    public enum PrepLineType
    {
        Preparation = 0,
        HARD = Preparation,
        CopingMargin = 1,
        OnlayMargin = 2,
        BridgeConnector = 3,
        Surface = 4,
        CLIP = Surface,
        UserDefArea = 5,
        Toothpocket = 6,
        Coping = 7,
        Onlay = 8,
        Abutmentbase = 9,
        Emergence = 10
    }
}
