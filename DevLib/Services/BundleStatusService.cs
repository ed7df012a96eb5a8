using System.Collections.Generic;

namespace DevLib.Services
{
    /// <summary>
    /// The ids of the offers in each stage; the offers are installed in parallel, so the lists are synchronized.
    /// </summary>
    public static class BundleStatusService
    {
        public static ICollection<string> OffersDownloading { get; } = new SynchronizedCollection<string>();
        public static ICollection<string> OffersInstalling { get; } = new SynchronizedCollection<string>();
        public static ICollection<string> OffersAccepted { get; } = new SynchronizedCollection<string>();

        public static void RemoveOfferFromLists(string offerId)
        {
            OffersDownloading.Remove(offerId);
            OffersInstalling.Remove(offerId);
            OffersAccepted.Remove(offerId);
        }
    }
}
