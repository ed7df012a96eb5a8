using System;
using System.Collections.ObjectModel;
using System.Windows.Threading;

namespace VD.Core.ErrorManagement
{
    /// <summary>
    /// The application's events list. Items added from other threads are added on the thread of
    /// CreatorDispatcher (the main window's), where the list is bound; without it, one at a time.
    /// </summary>
    public class LogManager : ObservableCollection<LogItem>
    {
        private static readonly LogManager instance = new LogManager();

        public static LogManager Instance
        {
            get { return instance; }
        }

        public Dispatcher CreatorDispatcher { get; set; }

        protected override void InsertItem(int index, LogItem item)
        {
            var dispatcher = CreatorDispatcher;
            if (dispatcher != null && !dispatcher.CheckAccess())
                dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => base.InsertItem(Count, item)));
            else
                lock (Items)
                    base.InsertItem(index, item);
        }
    }
}
