namespace GAMeasurement.Payloads
{
    /// <summary>
    /// Exception hit. Both fields are optional.
    /// </summary>
    public class ExceptionTrackingPayload : BasicPayload
    {
        [PayloadProperty(IsRequired = true, MappedName = "t")]
        public override string HitType { get { return "exception"; } }

        /// <summary>
        /// Gets or sets exception description.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "exd")]
        public string Description { get; set; }
        /// <summary>
        /// Gets or sets whether exception is fatal.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "exf")]
        public bool IsFatal { get; set; }
    }
}
