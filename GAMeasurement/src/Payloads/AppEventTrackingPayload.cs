namespace GAMeasurement.Payloads
{
    /// <summary>
    /// Event hit that also carries the application name and version. Its "an" value takes
    /// precedence over ApplicationTracker's name.
    /// </summary>
    public class AppEventTrackingPayload : BasicPayload
    {

        /// <summary>
        /// Re-declared on the override so the tracker finds the "t" attribute on this property.
        /// </summary>
        [PayloadProperty(IsRequired = true, MappedName = "t")]
        public override string HitType { get { return "event"; } }

        /// <summary>
        /// Gets or sets the application name.
        /// </summary>
        [PayloadProperty(IsRequired = true, MappedName = "an")]
        public string AppName { get; set; }
        /// <summary>
        /// Gets or sets the application version.
        /// </summary>
        [PayloadProperty(IsRequired = true, MappedName = "av")]
        public string AppVersion { get; set; }
        /// <summary>
        /// Gets or sets the event type.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "et")]
        public string EventType { get; set; }
        /// <summary>
        /// Gets or sets an event category. This tag is required for all events.
        /// </summary>
        [PayloadProperty(IsRequired = true, MappedName = "ec")]
        public string EventCategory { get; set; }
        /// <summary>
        /// Gets or sets event action. This tag is required for all events.
        /// </summary>
        [PayloadProperty(IsRequired = true, MappedName = "ea")]
        public string EventAction { get; set; }
    }
}
