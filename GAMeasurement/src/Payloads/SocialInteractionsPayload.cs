namespace GAMeasurement.Payloads
{
    /// <summary>
    /// Social hit. Action, network and target are all required, and a null in any of them makes
    /// formatting throw.
    /// </summary>
    public class SocialInteractionsPayload : BasicPayload
    {
        [PayloadProperty(IsRequired = true, MappedName = "t")]
        public override string HitType { get { return "social"; } }

        /// <summary>
        /// Gets or sets a social action.
        /// </summary>
        [PayloadProperty(IsRequired = true, MappedName = "sa")]
        public string SocialAction { get; set; }
        /// <summary>
        /// Gets or sets a social network, i.e. FB, VK, G+ etc.
        /// </summary>
        [PayloadProperty(IsRequired = true, MappedName = "sn")]
        public string SocialNetwork { get; set; }
        /// <summary>
        /// Gets or sets a target of social network, which is usually a URL.
        /// </summary>
        [PayloadProperty(IsRequired = true, MappedName = "st")]
        public string SocialTarget { get; set; }
    }
}
