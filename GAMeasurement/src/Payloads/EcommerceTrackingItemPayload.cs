namespace GAMeasurement.Payloads
{
    /// <summary>
    /// Item hit belonging to a transaction. It is linked to that transaction only by TransactionId.
    /// </summary>
    public class EcommerceTrackingItemPayload : BasicPayload
    {
        [PayloadProperty(IsRequired = true, MappedName = "t")]
        public override string HitType { get { return "item"; } }

        /// <summary>
        /// Gets or sets the transaction ID. For best results, the ID should be unique for each transaction.
        /// This tag is required for both transactions and items.
        /// </summary>
        [PayloadProperty(IsRequired = true, MappedName = "ti")]
        public string TransactionId { get; set; }
        /// <summary>
        /// Gets or sets the item name. Required.
        /// </summary>
        [PayloadProperty(IsRequired = true, MappedName = "in")]
        public string ItemName { get; set; }
        /// <summary>
        /// Gets or sets the item price.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "ip")]
        public string ItemPrice { get; set; }
        /// <summary>
        /// Gets or sets the item quantity.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "iq")]
        public string ItemQuantity { get; set; }
        /// <summary>
        /// Gets or sets the item code.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "ic")]
        public string ItemCode { get; set; }
        /// <summary>
        /// Gets or sets the item variation.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "iv")]
        public string ItemVariation { get; set; }

        /// <summary>
        /// Gets or sets the local currency for the transaction. Only needs to be set once per transaction.
        /// If it is not set, your default currency will be used. Currency codes should be in ISO 4217 format.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "cu")]
        public string CurrencyCode { get; set; }
    }
}
