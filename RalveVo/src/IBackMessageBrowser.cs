namespace RalveVo
{
    /// <summary>
    /// Shows the messages that BackMessenger lets through.
    /// </summary>
    public interface IBackMessageBrowser
    {
        void Show(Broadcast message);
    }
}
