/*
 * Names three registration stages: Registration, Verification and ShowData.
 */
namespace renveDor
{
    public enum RegistrationStep
    {
        Registration,
        Verification,
        ShowData,
    }
}
