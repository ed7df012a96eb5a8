namespace VD.Core.Interfaces
{
    /// <summary>
    /// Gives the version number of the running application (e.g. to broadcast messages meant for
    /// some versions only).
    /// </summary>
    public interface IVersionProvider
    {
        string VersionNumber { get; }
    }
}
