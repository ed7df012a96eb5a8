using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;

using DevLib.Model;
using DevLib.Services;
using DevLib.Utilities;

namespace OfferServiceSDK.Service
{
    public class InstallService : InstallServiceBase
    {
        private static IEventService _eventService = EventService.Instance;
        private static IExceptionHandler _exceptionHandler = new ExceptionHandler();
        private static ILogWriter _logWriter = new LogWriter();

        public InstallService(List<OfferInstallData> offerList)
            : base(offerList)
        {
        }

        /// <summary>
        /// Executes rules in a sequence, stop execution on the first failed step
        /// </summary>
        public string Install(OfferInstallData offerInstallData)
        {
            var timer = Stopwatch.StartNew();
            string error = null;

            OfferInstallStart(offerInstallData.OfferId);

            var offerFilePath = GetOfferFilePath(offerInstallData);
            error = DownloadOfferFile(offerInstallData, offerFilePath, timer);
            if (error != null)
            {
                return error;
            }
            var commandLine = GetCommandLine(offerInstallData, offerFilePath);

            error = InstallOffer(offerInstallData, offerFilePath, commandLine);

            BundleStatusService.RemoveOfferFromLists(offerInstallData.OfferId);

            return error;
        }

        private string GetCommandLine(OfferInstallData offerInstallData, string offerFilePath)
        {
            offerInstallData.OfferCommandLine = offerInstallData.OfferCommandLine?.Replace("{{uuid}}", _eventService.InstallId) ?? "";
            offerInstallData.OfferCommandLine = offerInstallData.OfferCommandLine.Replace("{InternalOfferCommandLine}", offerInstallData.InternalOfferCommandLine);
            return $"\"{offerFilePath}\" {offerInstallData.OfferCommandLine}";
        }

        private string InstallOffer(OfferInstallData offerInstallData, string offerFilePath, string commandLine)
        {
            string error = null;
            try
            {
                if (!FileExists(offerFilePath))
                {
                    error = "Offer installer file not Found.";
                    OfferDownloadError(offerInstallData.OfferId, error, 0, 0);
                    return error;
                }

                var sizeInBytes = GetSizeInBytes(offerFilePath);
                OfferExecutionStart(offerInstallData.OfferId, commandLine, sizeInBytes);

                PerformInstallation(offerInstallData, commandLine);
            }
            catch (Exception e)
            {
                OfferInstallError(offerInstallData.OfferId, e, out error);
            }
            finally
            {
                offerFilePath.DeleteFile();
            }

            return error;
        }

        private string DownloadOfferFile(OfferInstallData offerInstallData, string offerFilePath,
            Stopwatch timer)
        {
            long sizeInBytes = 0;
            string error = null;
            try
            {
                DownloadOfferFile(offerInstallData, offerFilePath);
            }
            catch (WebException ex)
            {
                var elapsedMilliseconds = timer.ElapsedMilliseconds;
                timer.Stop();

                var webExceptionDetails = _exceptionHandler.GetWebExceptionDetails(ex);

                _logWriter.Error(ex);

                sizeInBytes = GetSizeInBytes(offerFilePath);
                OfferDownloadError(offerInstallData.OfferId, webExceptionDetails, sizeInBytes, elapsedMilliseconds);
                return webExceptionDetails;
            }
            catch (Exception ex)
            {
                var elapsedMilliseconds = timer.ElapsedMilliseconds;
                timer.Stop();
                sizeInBytes = GetSizeInBytes(offerFilePath);
                OfferDownloadError(offerInstallData.OfferId, ex, out error, sizeInBytes, elapsedMilliseconds);
                return error;
            }

            return error;
        }

        protected string GetOfferFilePath(OfferInstallData offerInstallData)
        {
            if (offerInstallData != null)
            {
                if (offerInstallData.KeepOfferExeName)
                {
                    return GetOriginalFilename(offerInstallData.OfferDownloadUrl);
                }

                var offerFileExtenstion = GetFileExtenstionFromURI(offerInstallData.OfferDownloadUrl);
                return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()).Trim('.',' ') + offerFileExtenstion;
            }

            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        }
        private string GetOriginalFilename(string url)
        {
            try
            {
                if (!string.IsNullOrEmpty(Path.GetFileName(url)))
                {
                    return Path.GetFileName(url);
                }

                var request = (HttpWebRequest)WebRequest.Create(url);
                request.UserAgent = "Mozilla/5.0 (Windows; U; MSIE 9.0; Windows NT 9.0; en-US)";
                return Path.GetFileName(request.GetResponse().ResponseUri.AbsolutePath);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
