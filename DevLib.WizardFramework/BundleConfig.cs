using DevLib.Services;
using OfferServiceSDK.WizardFramework;

namespace DevLib.Bundle
{
    /// <summary>The bundle that the wizard installs, as its pages see it.</summary>
    public class BundleConfig
    {
        public BundleCarrierService CarrierService { get; set; }
    }

    /// <summary>The carrier service with the state of the carrier's installation by the bundle.</summary>
    public class BundleCarrierService : CarrierService
    {
        public InstallationStatus Status { get; set; }
    }
}
