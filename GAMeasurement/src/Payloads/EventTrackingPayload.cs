using System;

namespace GAMeasurement.Payloads
{
    /// <summary>
    /// Event hit. Category and action are required, while label and value are left out when null.
    /// </summary>
    public class EventTrackingPayload : BasicPayload
    {

        [PayloadProperty(IsRequired = true, MappedName = "t")]
        public override string HitType { get { return "event"; } }

        /// <summary>
        /// Gets or sets the event category.
        /// </summary>
        [PayloadProperty(IsRequired = true, MappedName = "ec")]
        public string Category { get; set; }
        /// <summary>
        /// GEts or sets the event action.
        /// </summary>
        [PayloadProperty(IsRequired = true, MappedName = "ea")]
        public string Action { get; set; }
        /// <summary>
        /// Gets or sets the event label.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "el")]
        public string Label { get; set; }
        /// <summary>
        /// Gets or sets the measurement event value.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "ev")]
        public string Event { get; set; }
    }
}
