using System;
using System.Collections.Generic;
using System.IO;

using DevLib.Model;
using DevLib.Services;
using DevLib.Utilities;

namespace OfferServiceSDK.Service
{
    public abstract class InstallServiceBase
    {
        protected List<OfferInstallData> _offerList;
        private static IEventService _eventService = EventService.Instance;
        private static IExceptionHandler _exceptionHandler = new ExceptionHandler();
        private object _locker = new object();

        public InstallServiceBase(List<OfferInstallData> offerList)
        {
            _offerList = offerList;
        }

        protected virtual void DownloadOfferFile(OfferInstallData offerInstallData, string offerFilePath)
        {
            DownloadService.Instance.DownloadOfferFile(offerInstallData, offerFilePath);
        }

        protected virtual bool FileExists(string path)
        {
            return File.Exists(path);
        }

        protected string GetFileExtenstionFromURI(string Url)
        {
            var offerFileExtenstion = ".exe";
            try
            {
                var uri = new Uri(Url);
                var offerFileName = Path.GetFileName(uri.AbsolutePath);

                if (!string.IsNullOrEmpty(offerFileName))
                {
                    offerFileExtenstion = Path.GetExtension(offerFileName);
                }

                if (string.IsNullOrEmpty(offerFileExtenstion) ||
                    (string.Compare(offerFileExtenstion, ".exe", true) != 0 &&
                     string.Compare(offerFileExtenstion, ".msi", true) != 0))
                {
                    offerFileExtenstion = ".exe";
                }
            }
            catch (Exception ex)
            {
                _exceptionHandler.HandleException(ex);
            }

            return offerFileExtenstion;
        }

        protected virtual long GetSizeInBytes(string path)
        {
            var fileInfo = new FileInfo(path);
            return fileInfo.Exists ? fileInfo.Length : 0;
        }
 
        protected virtual void OfferDownloadError(string offerId, string errorMessage, long sizeInBytes,
           long elapsedMilliseconds)
        {
            _eventService.OfferDownloadError(offerId, errorMessage, sizeInBytes, elapsedMilliseconds);
            BundleStatusService.RemoveOfferFromLists(offerId);
        }

        protected virtual void OfferDownloadError(string offerId, Exception e, out string error,
            long sizeInBytes, long elapsedMilliseconds)
        {
            _eventService.OfferDownloadError(offerId, e, out error, sizeInBytes, elapsedMilliseconds);
        }

        protected virtual void OfferExecutionStart(string offerId, string commandLine, long sizeInBytes)
        {
            _eventService.OfferExecutionStart(offerId, commandLine, sizeInBytes);
        }

        protected virtual void OfferInstallError(string offerId, Exception e,
            out string error)
        {
            _eventService.OfferInstallError(offerId, e, out error);
        }

        protected virtual void OfferInstallStart(string offerId)
        {
            _eventService.OfferInstallStart(offerId);
        }

        protected virtual void OnOfferInstallationFinished(string offerId, string error, int exitCode)
        {
            using (OfferInstallationChecker checker = new OfferInstallationChecker(offerId, error, exitCode, _offerList))
            {
                checker.Check();
            }
        }

        protected virtual void OnOfferInstallationTimedOut(string offerId)
        {
            _eventService.OfferInstallError(offerId, "Offer installation process timed out", "");
            BundleStatusService.RemoveOfferFromLists(offerId);
        }

        protected virtual void PerformInstallation(OfferInstallData offerInstallData, string commandLine)
        {
            BundleStatusService.OffersInstalling.Add(offerInstallData.OfferId);
            IOExtensions.ExecuteCmd(commandLine, OnOfferInstallationFinished, OnOfferInstallationTimedOut,
                offerInstallData.OfferId, offerInstallData.IsUACRequired, true, (int)TimeSpan.FromMinutes(90).TotalMilliseconds);
        }
    }
}
