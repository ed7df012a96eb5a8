namespace VD.Core.Settings
{
    /// <summary>
    /// The addresses of the feeds, search and update servers.
    /// </summary>
    public partial class ApplicationSettings
    {
        /// <summary>The installer of the latest version, which the update window downloads.</summary>
        [SettingsGroup(ApplicationSettingsGroup.Connection)] public string UpdateInstallerUrl { get; set; } = "http://video-app.example/download/TelmeLinSetup.exe";
        /// <summary>
        /// The result feed (RSS or Atom) of a search on a site: {0} the site, {1} the search type
        /// (video, playlist, user), {2} the keywords.
        /// </summary>
        [SettingsGroup(ApplicationSettingsGroup.Connection)] public string SearchFeedUrl { get; set; } = "http://video-app.example/search/{0}?type={1}&q={2}";
    }
}
