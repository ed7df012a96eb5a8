namespace TelmeLin.UI
{
    /// <summary>
    /// The work areas of the main window (its sidebar tabs and View menu tags).
    /// </summary>
    public enum WorkAreaState
    {
        Download,
        Search,
        Browser,
        Rss,
        History,
        Disk,
        Burn,
        Play
    }

    /// <summary>
    /// The states of the main window's events list; each value is the height of its grid row.
    /// </summary>
    public enum EventsListStates
    {
        Hided = 0,
        Closed = 26,
        Opened = 120
    }
}
