using System.Collections.Generic;
using System.Xml;
using DevLib.Model;
using DevLib.Services;
using DevLib.Utilities;

namespace OfferServiceSDK.WizardFramework
{
    public class WizardConfig
    {
        public string BundleId { get; set; }
        public string AppName { get; set; }
        public string AppTitle { get; set; }
        public BundleTypeEnum BundleType { get; set; }
        public BundleRunningModeEnum BundleRunningMode { get; set; }
        public BundleInfo BundleInfo { get; set; }
        public Dictionary<string, object> Extras { get; set; }
        public string CampaignId { get; set; }
        public bool IsMultiOffer { get; set; }
        public bool BannerOffer { get; set; }
        public bool UseOfferInstaller { get; set; }
        public string PixelTrackingUrl { get; set; }
        public XmlNode Pages { get; set; }
        public string DefaultLanguage { get; set; }
        public bool SupportAppEsteemFlow { get; set; } = true;
        public bool AppEsteemFlowEnable { get; set; }
        public bool ShowNoTitleBar { get; set; }
        public bool InstallationCancelled { get; set; }
        public bool ShowCancelMessage { get; set; } = true;
        public string CustomCancelMessage { get; set; }
        public int FormHeight { get; set; }
        public int FormWidth { get; set; }
        public bool IsSuite { get; set; }
    }
}
