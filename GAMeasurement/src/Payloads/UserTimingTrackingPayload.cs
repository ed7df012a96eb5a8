namespace GAMeasurement.Payloads
{
    /// <summary>
    /// Timing hit. TimingTime is a long and is always sent, so an unset value goes out as "utt=0".
    /// </summary>
    public class UserTimingTrackingPayload : BasicPayload
    {
        [PayloadProperty(IsRequired = true, MappedName = "t")]
        public override string HitType { get { return "timing"; } }

        /// <summary>
        /// Gets or sets a category for this timing.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "utc")]
        public string TimingCategory { get; set; }
        /// <summary>
        /// Gets or sets a variable name.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "utv")]
        public string TimingVariable { get; set; }
        /// <summary>
        /// Gets or sets a value of measured time.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "utt")]
        public long TimingTime { get; set; }
        /// <summary>
        /// Gets or sets a lable for this timing.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "utl")]
        public string TimingLabel { get; set; }
        /// <summary>
        /// Gets or sets a timing related to DNS load.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "dns")]
        public string DNSLoadTime { get; set; }
        /// <summary>
        /// Gets or sets a timing related to page download.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "pdt")]
        public string PageDownloadTime { get; set; }
        /// <summary>
        /// Gets or sets a timing related to redirect.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "rrt")]
        public string RedirectTime { get; set; }
        /// <summary>
        /// Gets or sets a timing related to TCP connect.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "tcp")]
        public string TCPConnectTime { get; set; }
        /// <summary>
        /// Gets or sets a timing related to server response.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "srt")]
        public string ServerResponseTime { get; set; }
    }
}
