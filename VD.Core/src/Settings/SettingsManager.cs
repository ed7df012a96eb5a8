using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace VD.Core.Settings
{
    /// <summary>
    /// Exports groups of the application settings to a file and imports them back (the export
    /// and import settings windows). The file holds the settings of the exported groups only.
    /// </summary>
    public static class SettingsManager
    {
        public static void Export(string fileName, IList<ApplicationSettingsGroup> groups)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new TelmeLinException("No file is chosen for the exported settings.");
            ApplicationSettings.Instance.Write(groups).Save(fileName);
        }

        /// <summary>
        /// Sets the settings of the given groups from the file and saves them. Settings of other
        /// groups keep their values, even when the file holds them.
        /// </summary>
        public static void Import(string fileName, IList<ApplicationSettingsGroup> groups)
        {
            var settings = ApplicationSettings.Instance;
            settings.Read(ReadFile(fileName), groups);
            settings.Save();
        }

        /// <summary>
        /// The groups whose settings the file holds.
        /// </summary>
        public static IList<ApplicationSettingsGroup> GetSettingsGroup(string fileName)
        {
            var groups = new List<ApplicationSettingsGroup>();
            foreach (var name in ReadFile(fileName).Root.Elements("Setting").Select(e => (string)e.Attribute("Group")))
            {
                ApplicationSettingsGroup group;
                if (Enum.TryParse(name, out group) && !groups.Contains(group))
                    groups.Add(group);
            }
            return groups;
        }

        private static XDocument ReadFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                throw new TelmeLinException("The settings file does not exist.");
            XDocument document;
            try
            {
                document = XDocument.Load(fileName);
            }
            catch (XmlException ex)
            {
                throw new TelmeLinException("The file is not a settings file.", ex);
            }
            if (document.Root.Name != "Settings")
                throw new TelmeLinException("The file is not a settings file.");
            return document;
        }
    }
}
