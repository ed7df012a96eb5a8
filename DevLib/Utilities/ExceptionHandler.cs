using System;
using System.Net;

namespace DevLib.Utilities
{
    public interface IExceptionHandler
    {
        string GetWebExceptionDetails(WebException exception);
        void HandleException(Exception exception);
    }

    public class ExceptionHandler : IExceptionHandler
    {
        private static readonly ILogWriter _logWriter = new LogWriter();

        /// <summary>
        /// The status, the HTTP status code when there is a response, and the message.
        /// </summary>
        public string GetWebExceptionDetails(WebException exception)
        {
            var response = exception.Response as HttpWebResponse;
            return response == null
                ? $"{exception.Status}: {exception.Message}"
                : $"{exception.Status}: {(int)response.StatusCode} {response.StatusDescription}: {exception.Message}";
        }

        public void HandleException(Exception exception)
        {
            _logWriter.Error(exception);
        }
    }
}
