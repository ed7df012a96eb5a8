using SignInService;
using VD.Core.Instrumentation;

namespace VD.Core.Integration
{
    /// <summary>
    /// Shares a video on the user's Facebook wall with the user's signed-in account
    /// (stubs/SignInService stands in for the sign-in service).
    /// </summary>
    public class FacebookIntegrationOption
    {
        /// <exception cref="TelmeLinException">The service refused the post (e.g. not signed in).</exception>
        public static void PublishMessage(string url, string caption, string text)
        {
            Logger.Instance.Trace("FacebookIntegrationOption.PublishMessage " + url);
            if (!new Account().Post(caption + "\n" + text, url))
                throw new TelmeLinException("The video could not be shared on Facebook: sign in first.");
        }
    }
}
