using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.Win32;
using VD.Core.Instrumentation;

namespace VD.Core.Settings
{
    /// <summary>
    /// The user's settings. Instance reads them from the user's application-data folder on first
    /// use (defaults when there is no file yet); Save() writes them back. Every public read/write
    /// property is a setting; those with a SettingsGroup can be exported and imported.
    /// </summary>
    public partial class ApplicationSettings
    {
        public enum CloseActions
        {
            Default,
            Minimize
        }

        private const string SETTINGS_FILE = "settings.xml";
        private const string SHELL_FOLDERS = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders";
        private static readonly object locker = new object();
        private static ApplicationSettings instance;

        public static ApplicationSettings Instance
        {
            get
            {
                lock (locker)
                {
                    return instance ?? (instance = Load());
                }
            }
        }

        /// <summary>
        /// The folder that holds the settings and the other files of the user (messages, trace).
        /// </summary>
        public static string SettingsFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TelmeLin"); }
        }

        public static string SettingsLocation
        {
            get { return Path.Combine(SettingsFolder, SETTINGS_FILE); }
        }

        /// <summary>
        /// The folder of the proxy's video cache.
        /// </summary>
        public static string CacheLocation
        {
            get { return Path.Combine(SettingsFolder, "Cache"); }
        }

        /// <summary>
        /// Reads a folder of the user's shell (e.g. "My Video") from the registry, or gives
        /// defaultPath when it is not there.
        /// </summary>
        public static string ReadShellFolderPath(string name, string defaultPath)
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(SHELL_FOLDERS))
                {
                    var path = key == null ? null : key.GetValue(name) as string;
                    return string.IsNullOrEmpty(path) ? defaultPath : path;
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.DebugException("ReadShellFolderPath", ex);
                return defaultPath;
            }
        }

        #region Settings
        /// <summary>True when no settings file existed at start. Not stored.</summary>
        public bool IsFirstStart { get; private set; }

        [SettingsGroup(ApplicationSettingsGroup.General)] public string Language { get; set; }
        [SettingsGroup(ApplicationSettingsGroup.General)] public bool MonitorClipboard { get; set; } = true;
        [SettingsGroup(ApplicationSettingsGroup.General)] public int CheckForUpdates { get; set; } = 1;
        [SettingsGroup(ApplicationSettingsGroup.General)] public bool AutomaticUpdateMode { get; set; } = true;
        [SettingsGroup(ApplicationSettingsGroup.General)] public CloseActions DefaultCloseAction { get; set; }
        [SettingsGroup(ApplicationSettingsGroup.General)] public bool RestoreDefaultPosition { get; set; } = true;
        [SettingsGroup(ApplicationSettingsGroup.General)] public bool DisplayEventsList { get; set; } = true;
        [SettingsGroup(ApplicationSettingsGroup.General)] public bool DisplaySidebar { get; set; } = true;
        [SettingsGroup(ApplicationSettingsGroup.General)] public SoundSetting DownloadCompletedSound { get; set; }
        [SettingsGroup(ApplicationSettingsGroup.General)] public SoundSetting ConversionCompletedSound { get; set; }
        [SettingsGroup(ApplicationSettingsGroup.General)] public SoundSetting ErrorOccurredSound { get; set; }
        [SettingsGroup(ApplicationSettingsGroup.General)] public bool IsErrorOccurredSoundOn { get; set; }
        [SettingsGroup(ApplicationSettingsGroup.General)] public bool ShowNotificationError { get; set; } = true;
        [SettingsGroup(ApplicationSettingsGroup.General)] public bool ShowNotificationDownloadCompletion { get; set; } = true;
        [SettingsGroup(ApplicationSettingsGroup.General)] public bool ShowNotificationConversionCompletion { get; set; } = true;

        [SettingsGroup(ApplicationSettingsGroup.Download)] public string DefaultDirectory { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
        [SettingsGroup(ApplicationSettingsGroup.Download)] public string DefaultMusicDirectory { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
        [SettingsGroup(ApplicationSettingsGroup.Download)] public bool DownloadURLImmediately { get; set; }
        [SettingsGroup(ApplicationSettingsGroup.Download)] public bool ClearFinishedDownloadsOnRestart { get; set; }

        /// <summary>Answers the caller's public IP address as plain text.</summary>
        [SettingsGroup(ApplicationSettingsGroup.Connection)] public string PublicIpAddressUrl { get; set; } = "http://video-app.example/ip";
        /// <summary>Answers the two-letter country code of the IP address put in for {0}.</summary>
        [SettingsGroup(ApplicationSettingsGroup.Connection)] public string Ip2CountryUrl { get; set; } = "http://video-app.example/ip2country?ip={0}";
        /// <summary>The host pinged to tell whether the Internet connection is up.</summary>
        [SettingsGroup(ApplicationSettingsGroup.Connection)] public string ConnectionCheckHost { get; set; } = "video-app.example";
        /// <summary>Answers the latest version number of the application.</summary>
        [SettingsGroup(ApplicationSettingsGroup.Connection)] public string UpdateCheckUrl { get; set; } = "http://video-app.example/latest-version";

        [SettingsGroup(ApplicationSettingsGroup.Integration)] public bool EnableHistoryCatcher { get; set; }
        [SettingsGroup(ApplicationSettingsGroup.Integration)] public string DeviceListened { get; set; }

        [SettingsGroup(ApplicationSettingsGroup.OutputFormats)] public string ConversionProfileIdentify { get; set; }
        [SettingsGroup(ApplicationSettingsGroup.OutputFormats)] public string OutputFileFormat { get; set; } = "%title";

        [SettingsGroup(ApplicationSettingsGroup.RSS)] public bool ShowNotificationNewRSSDownloads { get; set; } = true;

        [SettingsGroup(ApplicationSettingsGroup.Scheduler)] public bool EnableConversionScheduler { get; set; }
        [SettingsGroup(ApplicationSettingsGroup.Scheduler)] public bool EnableDownloadScheduler { get; set; }
        [SettingsGroup(ApplicationSettingsGroup.Scheduler)] public bool RunProgramWhenSchedulerFinished { get; set; }
        [SettingsGroup(ApplicationSettingsGroup.Scheduler)] public string ProgramWhenSchedulerFinished { get; set; }
        [SettingsGroup(ApplicationSettingsGroup.Scheduler)] public bool ShutdownWhenSchedulerFinished { get; set; }
        [SettingsGroup(ApplicationSettingsGroup.Scheduler)] public TimeSpan? ShutdownWhenSchedulerFinishedFrom { get; set; }
        [SettingsGroup(ApplicationSettingsGroup.Scheduler)] public TimeSpan? ShutdownWhenSchedulerFinishedTo { get; set; }
        [SettingsGroup(ApplicationSettingsGroup.Scheduler)] public ShutdownType ShutdownType { get; set; }

        // Window and view state: NaN leaves a window's own position and size.
        public double LastWindowPosLeft { get; set; } = double.NaN;
        public double LastWindowPosTop { get; set; } = double.NaN;
        public double LastWindowWidth { get; set; } = double.NaN;
        public double LastWindowHeight { get; set; } = double.NaN;
        public string LastEventsListViewState { get; set; } = "opened";
        public ExplorerMode ActivityExplorerMode { get; set; }
        public ExplorerMode SearchExplorerMode { get; set; }
        public ExplorerMode RssExplorerMode { get; set; }
        public ExplorerMode HistoryExplorerMode { get; set; }
        public ExplorerMode DiskExplorerMode { get; set; }
        public ExplorerMode PlayExplorerMode { get; set; }
        public ExplorerMode ViewExplorerMode { get; set; }

        public bool WinPCapStartSuccess { get; set; }
        public bool OldLicenseNotified { get; set; }
        /// <summary>Number of DVD burnings done (WindowPlusFeatures shows 3 minus it).</summary>
        public int LND { get; set; }
        /// <summary>Number of conversions done (WindowPlusFeatures shows 3 minus it).</summary>
        public int LNC { get; set; }
        #endregion

        /// <summary>
        /// The stored settings: public read/write properties, with their group if they have one.
        /// </summary>
        internal static IEnumerable<PropertyInfo> StoredProperties
        {
            get
            {
                return typeof(ApplicationSettings).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.CanRead && p.GetSetMethod() != null && !Attribute.IsDefined(p, typeof(NotStoredAttribute)));
            }
        }

        internal static ApplicationSettingsGroup? GroupOf(PropertyInfo property)
        {
            var attribute = (SettingsGroupAttribute)Attribute.GetCustomAttribute(property, typeof(SettingsGroupAttribute));
            return attribute == null ? (ApplicationSettingsGroup?)null : attribute.Group;
        }

        internal static ApplicationSettings Load()
        {
            var settings = new ApplicationSettings();
            if (!File.Exists(SettingsLocation))
            {
                settings.IsFirstStart = true;
                return settings;
            }
            try
            {
                settings.Read(XDocument.Load(SettingsLocation), null);
            }
            catch (Exception ex)
            {
                Logger.Instance.DebugException("Unable to read settings", ex);
            }
            return settings;
        }

        public void Save()
        {
            lock (locker)
            {
                Directory.CreateDirectory(SettingsFolder);
                Write(null).Save(SettingsLocation);
            }
        }

        /// <summary>
        /// The settings as XML: all of them, or those of the given groups.
        /// </summary>
        internal XDocument Write(IList<ApplicationSettingsGroup> groups)
        {
            var root = new XElement("Settings");
            foreach (var property in StoredProperties)
            {
                var group = GroupOf(property);
                if (groups != null && (group == null || !groups.Contains(group.Value)))
                    continue;
                var value = property.GetValue(this, null);
                var element = new XElement("Setting", new XAttribute("Name", property.Name));
                if (group != null)
                    element.Add(new XAttribute("Group", group.Value));
                if (value == null)
                    element.Add(new XAttribute("Null", true));
                else
                    element.Value = TypeDescriptor.GetConverter(property.PropertyType).ConvertToInvariantString(value);
                root.Add(element);
            }
            return new XDocument(root);
        }

        /// <summary>
        /// Sets the settings found in the XML: all of them, or only those of the given groups.
        /// A setting whose value can't be read keeps its value.
        /// </summary>
        internal void Read(XDocument document, IList<ApplicationSettingsGroup> groups)
        {
            var properties = StoredProperties.ToDictionary(p => p.Name);
            foreach (var element in document.Root.Elements("Setting"))
            {
                PropertyInfo property;
                if (!properties.TryGetValue((string)element.Attribute("Name") ?? string.Empty, out property))
                    continue;
                var group = GroupOf(property);
                if (groups != null && (group == null || !groups.Contains(group.Value)))
                    continue;
                try
                {
                    property.SetValue(this, element.Attribute("Null") != null ? null :
                        TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(element.Value), null);
                }
                catch (Exception ex)
                {
                    Logger.Instance.DebugException("Unable to read setting " + property.Name, ex);
                }
            }
        }
    }
}
