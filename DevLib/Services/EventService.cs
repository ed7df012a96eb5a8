using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Text;

using DevLib.Model;
using DevLib.Utilities;

namespace DevLib.Services
{
    public interface IEventService
    {
        string InstallId { get; }
        void BundleInfoError(string status, string message, string messageId);
        void BundleInstallError(Exception exception, int errorCode);
        void BundleOfferRejected(string reason, string offerId, string ratePredictId);
        void OfferAccepted(string offerId);
        void OfferDeclined(string offerId);
        void SetAcceptedOffers(List<OfferInstallData> acceptedOffers);
        void OfferInstallStart(string offerId);
        void OfferDownloadComplete(string offerId, long sizeInBytes, long elapsedMilliseconds);
        void OfferDownloadError(string offerId, string errorMessage, long sizeInBytes, long elapsedMilliseconds);
        void OfferDownloadError(string offerId, Exception exception, out string error, long sizeInBytes, long elapsedMilliseconds);
        void OfferExecutionStart(string offerId, string commandLine, long sizeInBytes);
        void OfferExeReturned(string offerId, int exitCode);
        void OfferInstallComplete(string offerId, string message, int exitCode);
        void OfferInstallError(string offerId, string message, string exitCode);
        void OfferInstallError(string offerId, Exception exception, out string error);
    }

    /// <summary>
    /// Reports the installation's events to the event server: GET {HostUrl}/v1/event/{name}?installId=..&amp;...
    /// The host comes from the appSettings key "EventServiceUrl" (or is set by the setup); while it is
    /// empty the events are only logged. A failed report is logged and never stops the installation.
    /// </summary>
    public class EventService : IEventService
    {
        private static readonly ILogWriter _logWriter = new LogWriter();
        private static readonly IUserHelper _userHelper = new UserHelper();

        public static EventService Instance { get; } = new EventService();

        public string HostUrl { get; set; } = ConfigurationManager.AppSettings["EventServiceUrl"];

        public string InstallId { get; } = Guid.NewGuid().ToString();

        public void BundleInfoError(string status, string message, string messageId)
        {
            Send("BundleInfoError", "status", status, "message", message, "messageId", messageId);
        }

        public void BundleInstallError(Exception exception, int errorCode)
        {
            Send("BundleInstallError", "errorCode", errorCode.ToString(), "message", exception.Message);
        }

        public void BundleOfferRejected(string reason, string offerId, string ratePredictId)
        {
            Send("BundleOfferRejected", "offerId", offerId, "reason", reason, "ratePredictId", ratePredictId);
        }

        public void OfferAccepted(string offerId)
        {
            Send("OfferAccepted", "offerId", offerId);
        }

        public void OfferDeclined(string offerId)
        {
            Send("OfferDeclined", "offerId", offerId);
        }

        public void SetAcceptedOffers(List<OfferInstallData> acceptedOffers)
        {
            Send("AcceptedOffers", "offerIds", string.Join(",", acceptedOffers.Select(o => o.OfferId)));
        }

        public void OfferInstallStart(string offerId)
        {
            Send("OfferInstallStart", "offerId", offerId);
        }

        public void OfferDownloadComplete(string offerId, long sizeInBytes, long elapsedMilliseconds)
        {
            Send("OfferDownloadComplete", "offerId", offerId, "size", sizeInBytes.ToString(), "ms", elapsedMilliseconds.ToString());
        }

        public void OfferDownloadError(string offerId, string errorMessage, long sizeInBytes, long elapsedMilliseconds)
        {
            Send("OfferDownloadError", "offerId", offerId, "message", errorMessage, "size", sizeInBytes.ToString(),
                "ms", elapsedMilliseconds.ToString());
        }

        public void OfferDownloadError(string offerId, Exception exception, out string error, long sizeInBytes,
            long elapsedMilliseconds)
        {
            error = exception.Message;
            OfferDownloadError(offerId, error, sizeInBytes, elapsedMilliseconds);
        }

        public void OfferExecutionStart(string offerId, string commandLine, long sizeInBytes)
        {
            Send("OfferExecutionStart", "offerId", offerId, "commandLine", commandLine, "size", sizeInBytes.ToString());
        }

        public void OfferExeReturned(string offerId, int exitCode)
        {
            Send("OfferExeReturned", "offerId", offerId, "exitCode", exitCode.ToString());
        }

        public void OfferInstallComplete(string offerId, string message, int exitCode)
        {
            Send("OfferInstallComplete", "offerId", offerId, "message", message, "exitCode", exitCode.ToString());
        }

        public void OfferInstallError(string offerId, string message, string exitCode)
        {
            Send("OfferInstallError", "offerId", offerId, "message", message, "exitCode", exitCode);
        }

        public void OfferInstallError(string offerId, Exception exception, out string error)
        {
            error = exception.Message;
            OfferInstallError(offerId, error, "");
        }

        /// <param name="parameters">Names and values, in turn.</param>
        private void Send(string eventName, params string[] parameters)
        {
            var query = new StringBuilder("installId=" + Uri.EscapeDataString(InstallId));
            for (var i = 0; i + 1 < parameters.Length; i += 2)
            {
                query.Append('&').Append(parameters[i]).Append('=')
                    .Append(Uri.EscapeDataString(_userHelper.RemoveUserName(parameters[i + 1] ?? "")));
            }

            _logWriter.Info($"Event {eventName}: {query}");
            if (string.IsNullOrEmpty(HostUrl))
            {
                return;
            }

            try
            {
                var request = WebRequest.Create($"{HostUrl.TrimEnd('/')}/v1/event/{eventName}?{query}");
                request.Timeout = 10000;
                request.GetResponse().Close();
            }
            catch (WebException e)
            {
                _logWriter.Warning($"Event {eventName} not sent: {e.Message}");
            }
        }
    }
}
