namespace GenericSetup
{
    /// <summary>What the page sends with an event: the action (LOAD, EXIT, CLOSE_REQUEST, ...).</summary>
    public class SenderArgs
    {
        public SenderArgs(string action)
        {
            Action = action;
        }

        public string Action { get; }
    }
}
