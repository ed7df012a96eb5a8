using System;

namespace VD.Core.Settings
{
    /// <summary>
    /// Settings of the main application (010).
    /// YoutubeAccessToken stands in for the settings window's YouTube sign-in (a sign-in service is
    /// not rebuilt): set, it is the window's YoutubeTokenReceived; emptied, YoutubeTokenRevoked.
    /// LastWindowState is the main window's state, saved and restored with its position. Its type
    /// is WPF's, which Mono lacks: it is stored as its number (LastWindowStateValue) and is not
    /// stored itself, so this class loads and saves without WPF.
    /// </summary>
    public partial class ApplicationSettings
    {
        [SettingsGroup(ApplicationSettingsGroup.Integration)] public string YoutubeAccessToken { get; set; }

        /// <summary>The number of LastWindowState (0 Normal, 1 Minimized, 2 Maximized).</summary>
        public int LastWindowStateValue { get; set; }

        [NotStored]
        public System.Windows.WindowState LastWindowState
        {
            get { return (System.Windows.WindowState)LastWindowStateValue; }
            set { LastWindowStateValue = (int)value; }
        }
    }

    /// <summary>
    /// Keeps a property of ApplicationSettings out of the stored settings.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NotStoredAttribute : Attribute
    {
    }
}
