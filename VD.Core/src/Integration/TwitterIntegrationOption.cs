using SignInService;
using VD.Core.Instrumentation;

namespace VD.Core.Integration
{
    /// <summary>
    /// Posts a message with the user's signed-in Twitter account (stubs/SignInService stands in
    /// for the sign-in service).
    /// </summary>
    public class TwitterIntegrationOption
    {
        /// <summary>False when the service refused the message (e.g. not signed in).</summary>
        public bool PostMessage(string message, bool authenticate)
        {
            Logger.Instance.Trace("TwitterIntegrationOption.PostMessage");
            return new Account().Post(message, null);
        }
    }
}
