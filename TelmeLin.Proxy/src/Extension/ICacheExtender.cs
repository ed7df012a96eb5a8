using System.Collections.Specialized;
using System.IO;

namespace TelmeLin.Proxy.Extension
{
    /// <summary>
    /// A hook of the cache: it is asked about every HTTP request the listener sees and gets the
    /// responses of the requests it took.
    /// </summary>
    public interface ICacheExtender
    {
        /// <summary>True when the extender wants the response of this request.</summary>
        bool HandleRequestedResult(string requestedURL, StringDictionary headers);

        /// <summary>
        /// The response of a request the extender took: resStream holds the whole message, its
        /// header and its body as sent (not decoded).
        /// </summary>
        void HanledReceivedResult(string resultURL, StringDictionary headers, Stream resStream);
    }
}
