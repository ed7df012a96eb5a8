using System;
using System.Net;

using DevLib.Utilities;

namespace OfferServiceSDK.Service
{
    class PixelService
    {
        private static readonly ILogWriter _logWriter = new LogWriter();
        private const int MAX_TRY_COUNT = 2;

        public static void SendPixelTracking(string pixelURL)
        {
            int tryCount = 0;
            while (tryCount++ < MAX_TRY_COUNT)
            {
                try
                {
                    HttpStatusCode responseCode = 0;
                    WebRequest request = WebRequest.Create(pixelURL);
                    request.Method = "GET";
                    request.Headers["Cache-Control"] = "no-cache";
                    request.Headers["ContentType"] = "application/x-www-form-urlencoded";

                    using (HttpWebResponse result = request.GetResponse() as HttpWebResponse)
                    {
                        if (result != null)
                        {
                            responseCode = result.StatusCode;
                            result.Close();
                        }
                        else
                        {
                            _logWriter.Info(string.Format("Pixel Tracking sent: {0}, response is null", pixelURL));
                            return;
                        }
                    }

                    if (responseCode == HttpStatusCode.OK)
                    {
                        _logWriter.Info(string.Format("Pixel Tracking sent: {0}, Status code: {1}", pixelURL, responseCode));
                        return;
                    }

                    if (tryCount == 1)
                    {
                        _logWriter.Warning(string.Format("Send Pixel Tracking failed: {0}, Status code: {1}",
                            pixelURL, responseCode));
                    }
                    else
                    {
                        _logWriter.Error(string.Format("Send Pixel Tracking failed: {0}, Status code: {1}",
                            pixelURL, responseCode));
                    }
                }
                catch (Exception ex)
                {
                    if (tryCount == 1)
                    {
                        _logWriter.Warning(string.Format("Send Pixel Tracking failed: {0}, Error message: {1}",
                            pixelURL, ex.Message));
                    }
                    else
                    {
                        _logWriter.Error(string.Format("Send Pixel Tracking failed: {0}, Error message: {1}",
                            pixelURL, ex.Message));
                    }
                }

                pixelURL = pixelURL.Replace("https", "http");
            }
        }
    }
}
