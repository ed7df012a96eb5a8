namespace VD.Core
{
    /// <summary>
    /// How a panel shows its items (the view menu of the main window and 001's explorers).
    /// </summary>
    public enum ExplorerMode
    {
        Details,
        Tiles,
        LargeTiles,
        Content,
        Large,
        EXPLORER
    }
}
