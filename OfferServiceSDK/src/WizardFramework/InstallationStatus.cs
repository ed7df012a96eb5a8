/*
 * Names the states an installation can report, each pinned to an explicit integer value.
 */
namespace OfferServiceSDK.WizardFramework
{
    public enum InstallationStatus
    {
        NotStarted = 0,
        Started = 1,
        TimeOut = 2,
        InstallError = 3,
        ErrorOnRegistryCheck = 4,
        Installed = 5,
        Downloaded = 6,
    }
}
