namespace Sylenix.Dental
{
    /// <summary>
    /// Why a sinter frame could not be constructed (0: it was).
    /// </summary>
    public enum frameConstrInfo
    {
        notSuccessful = 1,
        noBlank = 2,
        tooFewElements = 3,
        millOutline = 4,
        falseParameter = 5
    }
}
