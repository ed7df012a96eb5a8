namespace GAMeasurement.Payloads
{
    /// <summary>
    /// Transaction hit. Only the transaction ID is required. Amounts are strings and are sent
    /// exactly as given.
    /// </summary>
    public class EcommerceTrackingTransactionPayload : BasicPayload
    {
        [PayloadProperty(IsRequired = true, MappedName = "t")]
        public override string HitType { get { return "transaction"; } }

        /// <summary>
        /// Gets or sets the transaction ID. For best results, the ID should be unique for each transaction.
        /// This tag is required for both transactions and items.
        /// </summary>
        [PayloadProperty(IsRequired = true, MappedName = "ti")]
        public string TransactionId { get; set; }
        /// <summary>
        /// Gets or sets the transaction affiliation, i.e. the store or affiliation from which this 
        /// transaction occurred.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "ta")]
        public string TransactionAffiliation { get; set; }
        /// <summary>
        /// Gets or sets the total revenue associated with the transaction including shipping and tax,
        /// if applicable.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "tr")]
        public string TransactionRevenue { get; set; }
        /// <summary>
        /// Gets or sets the total shipping cost of the transaction.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "ts")]
        public string TransactionShipping { get; set; }
        /// <summary>
        /// Gets or sets the total tax of the transaction.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "tt")]
        public string TransactionTax { get; set; }
        /// <summary>
        /// Gets or sets the local currency for the transaction. Only needs to be set once per transaction.
        /// If it is not set, your default currency will be used. Currency codes should be in ISO 4217 format.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "cu")]
        public string CurrencyCode { get; set; }
    }
}
