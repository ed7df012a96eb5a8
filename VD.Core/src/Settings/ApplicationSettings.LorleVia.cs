namespace VD.Core.Settings
{
    /// <summary>
    /// The settings of 001's panels and dialogs.
    /// </summary>
    public partial class ApplicationSettings
    {
        /// <summary>Takes the bug reports of the Report a problem window (an HTML form post).</summary>
        [SettingsGroup(ApplicationSettingsGroup.Connection)] public string BugReportUrl { get; set; } = "http://video-app.example/report-bug";

        /// <summary>The widths of the download list's columns, e.g. "250;80;100".</summary>
        public string DownloadColumnsState { get; set; }
    }
}
