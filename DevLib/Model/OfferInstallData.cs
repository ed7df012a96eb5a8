using System.Collections.Generic;

namespace DevLib.Model
{
    /// <summary>
    /// One third-party offer of the bundle, as the bundle info lists it, with the user's choice.
    /// </summary>
    public class OfferInstallData
    {
        public string OfferId { get; set; }
        public string OfferDownloadUrl { get; set; }
        /// <summary>An <see cref="OfferTypes"/> value.</summary>
        public int OfferType { get; set; }
        /// <summary>Arguments of the offer installer; "{{uuid}}" and "{InternalOfferCommandLine}" are filled in.</summary>
        public string OfferCommandLine { get; set; }
        public string InternalOfferCommandLine { get; set; }
        public bool KeepOfferExeName { get; set; }
        public bool IsUACRequired { get; set; }
        /// <summary>Name of the offer's Add/Remove programs (Uninstall) registry key.</summary>
        public string RegistryName { get; set; }
        public bool DoExtraFileCheck { get; set; }
        /// <summary>Files the offer leaves when installed; relative names are in the temp folder.</summary>
        public List<string> FilesToCheck { get; set; } = new List<string>();
        /// <summary>Seconds to wait for the files to check.</summary>
        public int FileCheckDelay { get; set; }
        public bool AllowToInstall { get; set; }
        public bool InstallLast { get; set; }
        public bool? AllowToShow { get; set; }
        public int ShowOnceEachDays { get; set; }
        public int ReShowDelay { get; set; }
        public bool? IsAccepted { get; set; }
        /// <summary>An <see cref="Model.OfferRejectionReason"/> value.</summary>
        public int OfferRejectionReason { get; set; }
        public string RatePredictId { get; set; }
    }
}
