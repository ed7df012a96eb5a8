using System.Diagnostics;
using DevLib.Model;
using DevLib.Services;
using DevLib.Utilities;

namespace OfferServiceSDK.Service
{
    public class DownloadService
    {
        private static IEventService _eventService = EventService.Instance;

        private static DownloadService _instance;

        public static DownloadService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DownloadService();
                }
                return _instance;
            }
        }

        public void DownloadOfferFile(OfferInstallData offerInstallData, string offerFilePath)
        {
            BundleStatusService.OffersDownloading.Add(offerInstallData.OfferId);
            System.Console.WriteLine("offerDownloadUrl= " + offerInstallData.OfferDownloadUrl);
            var timeoutTime = 3600000;
            var sizeInBytes = 0;
            var timer = Stopwatch.StartNew();
            if (offerInstallData.OfferType != (int)OfferTypes.DownloadCarrierAsOffer)
            {
                sizeInBytes = offerInstallData.OfferDownloadUrl.DownloadFile(offerFilePath, timeoutTime);
            }
            else
            {
                if (offerInstallData.OfferDownloadUrl.DownloadCarrierAsOfferAsync(offerFilePath, timeoutTime))
                {
                    sizeInBytes = (int)WebExtensions.DownloadBytesReceived;
                }
                else
                {
                    OfferDownloadError(offerInstallData.OfferId, "Download failed", sizeInBytes, timer.ElapsedMilliseconds);
                    return;
                }
            }
            OfferDownloadComplete(offerInstallData.OfferId, sizeInBytes, timer.ElapsedMilliseconds);
        }

        private void OfferDownloadComplete(string offerId, int sizeInBytes,
            long elapsedMilliseconds)
        {
            _eventService.OfferDownloadComplete(offerId, sizeInBytes, elapsedMilliseconds);
        }

        private void OfferDownloadError(string offerId, string errorMessage, int sizeInBytes,
            long elapsedMilliseconds)
        {
            BundleStatusService.RemoveOfferFromLists(offerId);
            _eventService.OfferDownloadError(offerId, errorMessage, sizeInBytes, elapsedMilliseconds);
        }
    }
}
