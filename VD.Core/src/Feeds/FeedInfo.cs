namespace VD.Core.Feeds
{
    /// <summary>
    /// A feed offered for subscription: its caption and the address of its RSS/Atom document.
    /// </summary>
    public class FeedInfo
    {
        public string Caption { get; set; }

        public string Url { get; set; }
    }
}
