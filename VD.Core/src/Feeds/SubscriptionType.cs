namespace VD.Core.Common
{
    /// <summary>
    /// The kind of a feed: a search's results, a playlist or a channel (a user's videos).
    /// </summary>
    public enum SubscriptionType
    {
        Search,
        Playlist,
        Channel
    }
}
