using System;
using System.Linq;
using System.Globalization;
using System.Windows.Forms;

namespace GAMeasurement
{
    /// <summary>
    /// Base class for all hits. Each subclass overrides HitType, and the tracker serializes every
    /// property marked with PayloadPropertyAttribute.
    /// </summary>
    public abstract class BasicPayload
    {
        public BasicPayload()
        {
            // A new Random is created for each payload, so payloads built within the same clock
            // tick can get the same value.
            this.CacheBuster = new Random().Next();
            // Hits default to non-interaction, so they do not count as user activity unless the
            // caller sets this to false.
            this.NonInteractionHit = true;
            this.UserLanguage = CultureInfo.CurrentCulture.Name;
            // Read from the primary screen when the payload is created, for example "32-bits" and
            // "1920x1080".
            this.ScreenColors = Screen.PrimaryScreen.BitsPerPixel.ToString() + "-bits";
            this.ScreenResolution = String.Format("{0}x{1}", 
                Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
        }

        /// <summary>
        /// Gets the protocol version. The current advertised version number is 1. Measurement Protocol
        /// will always point to the current advertised version.
        /// </summary>
        [PayloadProperty(IsRequired = true, MappedName="v")]
        public string Version { get { return "1"; } }
        /// <summary>
        /// Gets or sets a value that specifies the hit type.
        /// </summary>
        [PayloadProperty(IsRequired = true, MappedName = "t")]
        public abstract string HitType { get; }
        /// <summary>
        /// Gets or sets a value indicating whether enables IP anonymization.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "aip")]
        public bool AnonymizeIP { get; set; }
        /// <summary>
        /// Gets or sets queue time, the amount of time in milliseconds it took for this hit to arrive.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "qt")]
        public int? QueueTime { get; set; }
        /// <summary>
        /// Gets or sets a value used to prevent browsers from caching responses.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "z")]
        public int CacheBuster { get; set; }
        /// <summary>
        /// Gets or sets whether this hit should be considered a non-interaction hit.
        /// </summary>
        [PayloadProperty(IsRequired = true, MappedName = "ni")]
        public bool NonInteractionHit { get; set; }
        /// <summary>
        /// Gets or sets language of a user/application.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "ul")]
        public string UserLanguage { get; set; }
        /// <summary>
        /// Gets or sets screen colors. Detected automatically.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "sd")]
        public string ScreenColors { get; set; }
        /// <summary>
        /// Gets or sets screen resolution. Specified by format: WIDTHxHEIGHT
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "sr")]
        public string ScreenResolution { get; set; }
    }

    /// <summary>
    /// MappedName is the form parameter name. IsRequired only takes effect for values that can be
    /// null.
    /// </summary>
    class PayloadPropertyAttribute : Attribute
    {
        /// <summary>
        /// A name of property that will be used in payload.
        /// </summary>
        public string MappedName { get; set; }
        /// <summary>
        /// A value indicating whether this property must be specified.
        /// </summary>
        public bool IsRequired { get; set; }
    }

}
