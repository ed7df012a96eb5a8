/*
 * Describes one video link and fills in its title, thumbnail and duration by querying a matching
 * downloader on a background thread. The link constructor starts that thread; `ProcessFoundUrl`
 * picks a handler type for the URL, creates it, and asks it for the resource info. The setters
 * raise `PropertyChanged`, so bound views update as the results arrive. If the lookup fails, the
 * error message becomes the title and `IsValid` stays false.
 */
using System;
using VD.Core;
using VD.Core.Video;
using System.ComponentModel;
using System.Threading;
using System.Windows;

namespace LorleVia
{
    public class FoundEmbeddedVideo : INotifyPropertyChanged
    {
        private String _thumbnail;
        private String _duration;
        private String _title;
        private bool _selected;

        public FoundEmbeddedVideo()
        {
            // New entries start selected and show a placeholder title until the background lookup
            // replaces it.
            Selected = true;
            Title = "Retrieving title";
        }

        public FoundEmbeddedVideo(String link) : this()
        {
            Link = link;
            // The thread is marked as a background thread so it won't keep the process alive. Its
            // property writes raise `PropertyChanged` on that thread, not the one that built the
            // object.
            Thread thread = new Thread(new ThreadStart(ProcessFoundUrl));
            thread.IsBackground = true;
            thread.Start();
        }

        public String Description { get; set; }

        public bool IsValid { get; set; }

        public String Link { get; private set; }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                RaisePropertyChanged("Selected");
            }
        }

        public String Duration
        {
            get { return _duration; }
            set
            {
                _duration = value;
                RaisePropertyChanged("Duration");
            }
        }

        public String Thumbnail
        {
            get { return _thumbnail; }
            set
            {
                _thumbnail = value;
                RaisePropertyChanged("Thumbnail");
                // `ThumbnailLoading` depends on `Thumbnail`, so its listeners are told as well.
                RaisePropertyChanged("ThumbnailLoading");
            }
        }

        /// <summary>
        /// This stays true until a thumbnail URL is set, including when the lookup fails.
        /// </summary>
        public bool ThumbnailLoading { get { return Thumbnail == null; } }

        public String Title
        {
            get { return _title; }
            set
            {
                _title = value;
                RaisePropertyChanged("Title");
            }
        }

        private void ProcessFoundUrl()
        {
            VideoDownloadHandler handler = VideoDownloadExtension.GetHandlerByURL(Link);
            VD.Core.Video.Impl.BaseVideoDownloader temp = (VD.Core.Video.Impl.BaseVideoDownloader)Activator.CreateInstance(handler.Type);
            InitialResourceInfo info = null;
            String errorText = null;
            try
            {
                // Any exception here leads to a second attempt with the flag set to true.
                info = temp.GetInitialResourceInfo(new ResourceLocation(Link), false);
            }
            catch
            {
                try
                {
                    info = temp.GetInitialResourceInfo(new ResourceLocation(Link), true);
                }
                catch (Exception innere)
                {
                    info = null;
                    errorText = innere.Message;
                }
            }
            if (info != null)
            {
                Title = info.Title;
                Thumbnail = info.MappedUrl.ThumbnailUrl;
                Duration = formatDuration(info.Duration);
                IsValid = true;
            }
            else
            {
                // On failure the exception message takes the place of the title.
                Title = errorText;
                IsValid = false;
            }
        }

        private String formatDuration(String duration)
        {
            // For example, "00:03:25" becomes "03:25", while "01:03:25" stays unchanged because it
            // has a nonzero hour.
            if (!duration.StartsWith("00:"))
                return duration;
            String[] parts = duration.Split(Convert.ToChar(":"));
            // Only the three-part form is trimmed; "00:12" splits into two parts and is returned
            // as is.
            if (parts.Length == 3)
                return parts[1] + ":" + parts[2];
            return duration;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void RaisePropertyChanged(String property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }
    }
}
