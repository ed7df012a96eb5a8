using System;
using System.Collections.ObjectModel;

namespace VD.Core.Tasks
{
    /// <summary>
    /// The files of completed downloads (the Play tab's list), kept between starts.
    /// </summary>
    public class CompletedOperationsManager
    {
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

        public ObservableCollection<string> CompletedOperations { get; private set; }

        public void Save()
        {
            throw new NotImplementedException();
        }
    }
}
