using System;

namespace VD.Core.ErrorManagement
{
    public enum LogItemType
    {
        Event,
        Error,
        Info,
        Success,
        Warning,
        Exception
    }

    public enum LogItemStatus
    {
        None,
        Completion,
        CompletionAfterConversion
    }

    /// <summary>
    /// The task stage an event comes from; None for events of no task.
    /// </summary>
    public enum TaskEventType
    {
        None,
        DownloadUrlStage
    }

    /// <summary>
    /// One entry of the application's events list.
    /// </summary>
    public class LogItem
    {
        public LogItemType Type { get; set; }

        public string Description { get; set; }

        public DateTime Occured { get; set; }

        public Exception Exception { get; set; }

        public TaskEventType TaskEventType { get; set; }

        public LogItemStatus LogItemStatus { get; set; }

        /// <summary>
        /// The key the events list sorts its Type column by: the order of LogItemType.
        /// </summary>
        public int PriorityIndex
        {
            get { return (int)Type; }
        }

        /// <summary>
        /// The line copied to the clipboard from the events list.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}\t{1}\t{2}", Occured, Type, Description);
        }
    }
}
