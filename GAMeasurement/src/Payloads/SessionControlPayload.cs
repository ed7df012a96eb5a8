namespace GAMeasurement.Payloads
{
    /// <summary>
    /// Sent as an "appview" hit that carries "sc" to start or end a session.
    /// </summary>
    public class SessionControlPayload : BasicPayload
    {
        [PayloadProperty(IsRequired = true, MappedName = "t")]
        public override string HitType { get { return "appview"; } }

        public enum SessionOperation
        {
            /// <summary>
            /// Members are lower-case because the member name itself is what gets sent.
            /// </summary>
            start,
            end
        }

        /// <summary>
        /// Gets or sets string to denote the beginning or end of a user's visit/session.
        /// </summary>
        [PayloadProperty(IsRequired = true, MappedName = "sc")]
        public SessionOperation Operation { get; set; }
    }
}
