namespace GAMeasurement.Payloads
{
    /// <summary>
    /// Page view hit. Every field is optional, so a bare pageview can be sent.
    /// </summary>
    public class PageTrackingPayload : BasicPayload
    {
        [PayloadProperty(IsRequired = true, MappedName = "t")]
        public override string HitType { get { return "pageview"; } }

        /// <summary>
        /// Gets or sets document host name.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "dh")]
        public string DocumentHost { get; set; }
        /// <summary>
        /// Gets or sets document path (like /test.aspx?param=1)
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "dp")]
        public string Page { get; set; }
        /// <summary>
        /// Gets or sets the document title.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "dt")]
        public string Title { get; set; }
    }
}
