using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using VD.Core.Instrumentation;
using VD.Core.Settings;

namespace VD.Core.Tasks
{
    /// <summary>
    /// The files of completed downloads (the Play tab's list), kept between starts in
    /// completed.txt of the settings folder, one file a line.
    /// </summary>
    public class CompletedOperationsManager
    {
        private const string COMPLETED_FILE = "completed.txt";
        private static readonly object locker = new object();
        private static CompletedOperationsManager instance;

        public static CompletedOperationsManager Instance
        {
            get
            {
                lock (locker)
                {
                    return instance ?? (instance = new CompletedOperationsManager());
                }
            }
        }

        private CompletedOperationsManager()
        {
            CompletedOperations = new ObservableCollection<string>();
            try
            {
                if (File.Exists(Location))
                {
                    foreach (string file in File.ReadAllLines(Location).Where(File.Exists))
                        CompletedOperations.Add(file);
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.TraceException("CompletedOperationsManager", ex);
            }
        }

        private static string Location
        {
            get { return Path.Combine(ApplicationSettings.SettingsFolder, COMPLETED_FILE); }
        }

        public ObservableCollection<string> CompletedOperations { get; private set; }

        internal void Add(string file)
        {
            lock (CompletedOperations)
            {
                if (!CompletedOperations.Contains(file))
                    CompletedOperations.Add(file);
            }
        }

        public void Save()
        {
            Directory.CreateDirectory(ApplicationSettings.SettingsFolder);
            lock (CompletedOperations)
                File.WriteAllLines(Location, CompletedOperations.ToArray());
        }
    }
}
