using System;
using System.Collections.Specialized;
using System.Media;
using VD.Core.ErrorManagement;
using VD.Core.Instrumentation;

namespace VD.Core
{
    /// <summary>
    /// The sounds played when a download or a conversion completes and when an error occurs
    /// (made from the sound settings by the main window). The completion sounds play when the
    /// completion event of a download reaches the events list; the main window plays the error sound.
    /// </summary>
    public class SoundManager
    {
        private static readonly SoundManager instance = new SoundManager();

        private SoundManager()
        {
            LogManager.Instance.CollectionChanged += LogManager_CollectionChanged;
        }

        public static SoundManager Instance
        {
            get { return instance; }
        }

        public SoundPlayer DownloadCompletedSound { get; set; }

        public SoundPlayer ConversionCompletedSound { get; set; }

        public SoundPlayer ErrorOccurredSound { get; set; }

        private void LogManager_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action != NotifyCollectionChangedAction.Add || e.NewItems == null)
                return;
            foreach (LogItem item in e.NewItems)
            {
                if (item.Type != LogItemType.Info || item.TaskEventType != TaskEventType.DownloadUrlStage)
                    continue;
                var sound = item.LogItemStatus == LogItemStatus.Completion ? DownloadCompletedSound
                    : item.LogItemStatus == LogItemStatus.CompletionAfterConversion ? ConversionCompletedSound : null;
                try
                {
                    if (sound != null)
                        sound.Play();
                }
                catch (Exception ex)
                {
                    Logger.Instance.DebugException("Play sound failed", ex);
                }
            }
        }
    }
}
