using System;
using System.IO;
using System.Net;
using VD.Core.Instrumentation;
using VD.Core.Settings;

namespace VD.Core.AutoUpdate
{
    /// <summary>
    /// Asks the update server (the UpdateCheckUrl setting, which answers the latest version
    /// number in plain text) whether a newer version than the running one is out.
    /// </summary>
    public static class AutoUpdateUtility
    {
        private const int TIMEOUT = 5000;

        /// <summary>
        /// True when the latest version is newer than currentVersion. latestVersion is the
        /// server's answer, or null when the server can't be asked (then false).
        /// </summary>
        public static bool UpdateAvailable(string currentVersion, out string latestVersion)
        {
            latestVersion = null;
            try
            {
                var request = WebRequest.Create(ApplicationSettings.Instance.UpdateCheckUrl);
                request.Timeout = TIMEOUT;
                using (var response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                    latestVersion = reader.ReadToEnd().Trim();
            }
            catch (Exception ex)
            {
                Logger.Instance.DebugException("Update check failed", ex);
                return false;
            }
            return latestVersion.Length > 0 && Utils.CompareAppVersions(currentVersion, latestVersion) < 0;
        }
    }
}
