using System.Collections.Generic;

namespace DevLib.Model
{
    /// <summary>
    /// The bundle's configuration as the bundle info server (or BundleInfo.json) gives it.
    /// </summary>
    public class BundleInfo
    {
        public List<OfferInstallData> Offers { get; set; } = new List<OfferInstallData>();
    }

    /// <summary>
    /// Kinds of offers; 0 is an installer that is downloaded and run.
    /// </summary>
    public enum OfferTypes
    {
        WebPageOffer = 1,
        DownloadCarrierAsOffer = 2
    }

    public enum OfferRejectionReason
    {
        None = 0
    }

    public enum BundleTypeEnum
    {
    }

    public enum BundleRunningModeEnum
    {
    }
}
