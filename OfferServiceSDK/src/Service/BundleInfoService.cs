using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;

using DevLib.Model;
using DevLib.Services;
using DevLib.Utilities;

namespace OfferServiceSDK.Service
{
    public class BundleInfoService
    {
        internal static IEventService _eventService = EventService.Instance;
        private static IResourceManager _resourceManager = new ResourceManager();
        private static IUrlHelper _urlHelper = new UrlHelper();
        private static ILogWriter _logWriter = new LogWriter();

        private string _bundleInfoHostUriSecure;
        private string _messageId;

        public static BundleInfoService Instance { get; } = new BundleInfoService();

        public void Initialize(string bundleInfoHostUrl, string messageId)
        {
            if (string.IsNullOrEmpty(bundleInfoHostUrl)) return;

            _bundleInfoHostUriSecure = bundleInfoHostUrl;
            _messageId = messageId;
        }

        public BundleInfo GetBundleInfo()
        {
            var url = _bundleInfoHostUriSecure;
            var requestUrl = $"{url}/v1/bundleinfo/{_messageId}";

            var response = string.Empty;
            do
            {
                try
                {
                    response = _urlHelper.GetStringFromURL(requestUrl);
                    _logWriter.Info($"BundleInfo request URL: {requestUrl}");
                    break;
                }
                catch (WebException e)
                {
                    if (MessageBox.Show(
                            "Installation Wizard encountered an error while trying to connect to the server. Please try again later.",
                            "Connection Error", MessageBoxButtons.RetryCancel) == DialogResult.Cancel)
                    {
                        _eventService.BundleInfoError(e.Status.ToString(),
                            e.Message, _messageId);
                        return null;
                    }
                }
            } while (string.IsNullOrEmpty(response));

            return SimpleJson.DeserializeObject<BundleInfo>(response);
        }

        public BundleInfo GetBundleInfoFromFile()
        {
            var bundleInfoFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "BundleInfo.json");

            BundleInfo bundleInfoObj;
            if (File.Exists(bundleInfoFile))
            {
                using (var file = new StreamReader(bundleInfoFile))
                {
                    var responseString = file.ReadToEnd();
                    bundleInfoObj = SimpleJson.DeserializeObject<BundleInfo>(responseString);
                }
            }
            else
            {
                return null;
            }

            return bundleInfoObj;
        }
    }
}
