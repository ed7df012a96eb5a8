using System;

namespace VD.Core.Settings
{
    /// <summary>
    /// The groups that the export and import settings windows offer.
    /// </summary>
    public enum ApplicationSettingsGroup
    {
        General,
        Download,
        Connection,
        Integration,
        OutputFormats,
        RSS,
        Scheduler
    }

    /// <summary>
    /// Puts a setting into an export/import group. Settings without it are saved but never
    /// exported or imported (window positions, counters).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SettingsGroupAttribute : Attribute
    {
        public SettingsGroupAttribute(ApplicationSettingsGroup group)
        {
            Group = group;
        }

        public ApplicationSettingsGroup Group { get; private set; }
    }

    public enum ShutdownType
    {
        Shutdown,
        Sleep,
        Hibernate
    }

    public enum PlusFeatureWarnings
    {
        None,
        DVDBurning,
        AutoDownloadFeeds,
        Conversion,
        History
    }
}
