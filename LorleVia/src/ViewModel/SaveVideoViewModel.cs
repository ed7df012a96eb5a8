/*
 * Backs the save-as dialog for one video: it holds the target file name and folder, a trim range
 * in seconds, the mirror choice and a strip of preview thumbnails, and raises change notifications
 * for bindings. The URL constructor starts a BackgroundWorker that fetches resource info through
 * the handler matched to the URL and builds a file name from the profile's name format. On
 * completion it fills title, sizes, duration and range on the UI side. The other constructor
 * receives those values already known and skips the fetch. Both then call GetThumbnails, which
 * extracts frames from a local file with ffmpeg or from a remote MP4 and adds them to Previews
 * through the parent's dispatcher. FileSize is recomputed from FindSuitableMirror or the manually
 * chosen mirror, and ConfirmDialog accepts the dialog after an overwrite check.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using VD.Core;
using VD.Core.Common;
using VD.Core.JSONContracts;
using VD.Core.Settings;
using VD.Core.Video;
using VD.Core.Video.Impl;
using VD.Core.Video.Mp4Parser;
using VD.Core.VideoConversion;
using LorleVia.utils;
using LorleVia.utils.converters;
using WPFLocalization;
using WPFMessageBox;

namespace LorleVia.ViewModel
{
    public class SaveVideoViewModel : Notifier
    {
        SaveAsLayout _cutLayout;
        VideoConversionProfile _conversionProfile;
        string _fileName, _originalFileName;
        bool _isAudio, _isLoadingThumbs;
        double _lowValue;
        /// <summary>
        /// Parsed MP4 metadata, cached by the first remote UpdateThumbs call so later calls with
        /// other start seconds reuse it instead of parsing again.
        /// </summary>
        Mp4File _mp4File;
        /// <summary>
        /// URL of the lowest-quality self-contained video mirror, used to read remote thumbnails;
        /// empty when filterVideoUrlForMp4 rejects the host, which sends UpdateThumbs down the
        /// local-file path.
        /// </summary>
        string _mp4Url;
        SaveVideo _parent;
        /// <summary>
        /// _originalFolder keeps the folder set at construction; IsAutomatedPath compares
        /// SaveFolder against it to decide whether ConfirmDialog checks for an existing file.
        /// </summary>
        string _saveFolder, _originalFolder;
        bool _showThumbnails;
        string _thumbnail;
        BitmapImage _thumbnailImage;
        /// <summary>
        /// Trim range end and slider maximum, in seconds. The LowValue and UpperValue setters keep
        /// more than two seconds between start and end.
        /// </summary>
        double _upperMaximum, _upperValue;
        int _videoLength;
        string _videoSource, _videoTitle;
        bool videoInfoLoaded;
        /// <summary>
        /// True only in the URL constructor; it makes IsInputValidated also wait for
        /// VideoInfoLoaded.
        /// </summary>
        bool isAsyncLoad;
        
        /// <summary>
        /// Together with isFinalError this picks the message shown by VideoInfoText: waiting text,
        /// generic failure text, or the captured exception message.
        /// </summary>
        bool isFetchInfoError;
        bool isFinalError;
        InitialResourceInfo resourceInfo;
        bool videoOnlyMirrorSelected;
        /// <summary>
        /// Counts consecutive re-fetches started from RunWorkerCompleted; reset to 0 when the limit
        /// is reached.
        /// </summary>
        int attempts;
        /// <summary>
        /// Receives the temp-file pattern reported by each thumbnail extraction; nothing in this
        /// class removes entries.
        /// </summary>
        public List<string> TempFilesPatterns = new List<string>();
        /// <summary>
        /// Raised only at the end of a completed load, after every field and notification is set;
        /// not raised on the error or retry paths.
        /// </summary>
        public event EventHandler OnVideoInfoLoaded;

        private bool _cuttingEnabled = true;
        private string _url = string.Empty;
        private ObservableCollection<VideoThumbnail> _previews = new ObservableCollection<VideoThumbnail>();

        /// <summary>
        /// 410 is the compact height; UpdateThumbs grows the window to 535 only when thumbnails are
        /// shown while SelectedTab is 1.
        /// </summary>
        private double _windowHeight = 410;

        public string FileSize
        {
            // The getter recomputes the size from the current mirror choice on every read, so
            // assignments like FileSize = GetFileSize() mainly serve to raise FileSize and
            // ShowFileSize notifications.
            get { return GetFileSize();}
            set
            {
                fileSize = value;
                NotifyPropertyChanged("FileSize");
                NotifyPropertyChanged("ShowFileSize");
            }
        }

        public bool ShowFileSize
        {
            get
            {
                // Reads FileSize, so every evaluation also runs a mirror selection pass.
                return !String.IsNullOrEmpty(FileSize);
            }
        }

        public bool VideoOnlyMirrorSelected
        {
            // Reports false while automatic selection is on, even if the field is true; both
            // selection setters therefore re-raise this property when the mode flips.
            get { return videoOnlyMirrorSelected && !autoMirrorSelection; }
            set
            {
                videoOnlyMirrorSelected = value;
                NotifyPropertyChanged("VideoOnlyMirrorSelected");
            }
        }
        string customError = string.Empty;

        bool autoMirrorSelection = true;
        bool mergeAudio = true;
        string fileSize = string.Empty;

        public bool MergeAudio
        {
            get { return mergeAudio; }
            set
            {
                mergeAudio = value;
                NotifyPropertyChanged("MergeAudio");
            }
        }

        public bool AutoMirrorSelection
        { 
            get { return autoMirrorSelection; }
            set
            {
                // Notifications fire only on a real change; ManualMirrorSelection is the inverse
                // of the same field, so it is raised too.
                if (autoMirrorSelection != value)
                {
                    autoMirrorSelection = value;
                    NotifyPropertyChanged("AutoMirrorSelection");
                    NotifyPropertyChanged("ManualMirrorSelection");
                    NotifyPropertyChanged("VideoOnlyMirrorSelected");
                }
            }
        }
        
        public bool ManualMirrorSelection
        {
            get { return !autoMirrorSelection; }
            set
            {
                // Stores the inverse in the shared field: setting ManualMirrorSelection to true
                // makes autoMirrorSelection false.
                if (autoMirrorSelection != !value)
                {
                    autoMirrorSelection = !value;
                    NotifyPropertyChanged("ManualMirrorSelection");
                    NotifyPropertyChanged("AutoMirrorSelection");
                    NotifyPropertyChanged("VideoOnlyMirrorSelected");
                }
            }
        }

        public string LengthLabel
        {
            get { return LocExtension.GetString("Length") + ":"; }
        }

        public string TotalLengthLabel
        {
            get { return LocExtension.GetString("TotalVideoLength") + ":"; }
        }

        public bool ShowDuration
        {
            get
            {
                // A duration of 0 means unknown, so no duration is shown for zero or negative
                // values.
                if (_videoLength <= 0)
                    return false;
                else
                    return true;
            }
        }

        public InitialResourceInfo ResourceInfo
        {
            get { return resourceInfo; }
        }

        public List<ResourceLocation> OriginalMirrors { get; set; }

        /// <summary>
        /// Async constructor. It clears InitTimeline and DurationTimeline on the passed profile
        /// object itself, so a range from earlier use does not steer FindSuitableMirror, which
        /// branches on InitTimeline. _originalFolder captures the default directory, so
        /// IsAutomatedPath holds until the user changes the folder.
        /// </summary>
        public SaveVideoViewModel(SaveVideo wnd, VideoConversionProfile profile, string url)
        {
            isAsyncLoad = true;
            this._parent = wnd;
            this._conversionProfile = profile;
            this._conversionProfile.InitTimeline = string.Empty;
            this._conversionProfile.DurationTimeline = string.Empty;
            this._url = url;
            SaveFolder = ApplicationSettings.Instance.DefaultDirectory;
            _originalFolder = SaveFolder;

            BufferedThumbnails = new List<VideoThumbnail>();
            this.ConfirmDialogCommand = new RelayCommand(ConfirmDialog, param => true);

            // DoWork runs on a pool thread. RunWorkerCompleted is raised through the
            // SynchronizationContext captured at RunWorkerAsync, which is the UI thread when the
            // view model is built there. An exception in DoWork lands in e.Error; the handler
            // never reads it and relies on resourceInfo being null.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(VideoInfoLoader_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(VideoInfoLoader_RunWorkerCompleted);
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs after every fetch, either finishing the load, reporting a fetch error, or starting
        /// another worker for the retry case.
        /// </summary>
        private void VideoInfoLoader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This catches a handler lookup failure, an empty URL (DoWork returns at once) and a
            // downloader result without a mapped URL. All of them show the failure text and
            // refresh the OK button state.
            if (resourceInfo == null || resourceInfo.MappedUrl == null)
            {
                IsFetchError = true;
                NotifyPropertyChanged("VideoInfoText");
                NotifyPropertyChanged("IsInputValidated");
                return;
            }

            //it happens on twitch
            if (resourceInfo.OriginalURL.ToString().Contains("twitch.tv/") &&
                !resourceInfo.OriginalURL.ToString().Contains("/videos/") &&
                !resourceInfo.MappedUrl.IsLive)
            {
                //every hour the link is changed and the previous one is no longer fetching the vods. so try with a new one.
                if (attempts > 6)
                {
                    // Each completion for a matching non-live URL starts a new fetch until
                    // attempts passes 6. Trace: completions with attempts 0 through 6 each retry
                    // and increment it, and the next completion, with attempts at 7, reports the
                    // error and resets the counter to 0.
                    attempts = 0;
                    IsFetchError = true;
                    NotifyPropertyChanged("VideoInfoText");
                    NotifyPropertyChanged("IsInputValidated");
                    return;
                }

                // The same DoWork and completion handlers are wired again, so the retry runs the
                // full fetch path and comes back here.
                attempts++;
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(VideoInfoLoader_DoWork);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(VideoInfoLoader_RunWorkerCompleted);
                worker.RunWorkerAsync();
                return;
            }

            //fix size for velocidadmax.com.br
            foreach (var mirror in resourceInfo.Mirrors)
            {
                // Only mirrors without a size string, other than F4M and RTMP locations, are
                // probed. The remote size requests are issued synchronously from this handler.
                if (String.IsNullOrEmpty(mirror.FileSize) && !(mirror is F4MResourceLocation) && !(mirror is RtmpResourceLocation))
                {
                    long fileSize = BaseVideoDownloader.GetRemoteFileSize(mirror.URL);
                    long addFileSize = 0;
                    // The related resource is added only when the main size is positive. For
                    // example, 10 485 760 plus 2 097 152 bytes gives 12 582 912, stored as "12
                    // MB"; a main size of 0 leaves the mirror without a size.
                    if (fileSize > 0 && mirror.RelatedResource != null)
                    {
                        addFileSize = BaseVideoDownloader.GetRemoteFileSize(mirror.RelatedResource.URL);
                    }

                    fileSize += addFileSize;
                    if (fileSize > 0)
                    {
                        mirror.FileSizeLong = fileSize;
                        mirror.FileSize = GetFileSizeFormatted(fileSize);
                    }
                }
            }

            // Chooses the smallest self-contained video stream (no related resource, not F4M, RTMP
            // or audio-only, lowest VideoStreamQuality) as the source for remote thumbnails.
            var videoUrl = resourceInfo.Mirrors.Where((mirror) => { return mirror.RelatedResource == null && !(mirror is F4MResourceLocation) && !(mirror is RtmpResourceLocation) && !mirror.AudioOnly; }).OrderBy((m) => m.VideoStreamQuality).FirstOrDefault();
            if (videoUrl != null)
            {
                _mp4Url = filterVideoUrlForMp4(videoUrl.URL);
            }

            // _fileName was set by DoWork; with neither a remote MP4 nor a file name there is
            // nothing to preview, so cutting is turned off.
            if (string.IsNullOrEmpty(_mp4Url) && string.IsNullOrEmpty(_fileName))
            {
                _cuttingEnabled = false;
            }

            VideoTitle = resourceInfo.Title;
            Thumbnail = resourceInfo.Thumbnail;

            // DoWork wrote _videoSource and _fileName off the UI thread without notifying, so
            // their notifications are raised here together with the duration-derived ones.
            _videoLength = resourceInfo.DurationInSeconds;
            NotifyPropertyChanged("VideoLength");
            NotifyPropertyChanged("CuttingEnabled");
            NotifyPropertyChanged("VideoSource");
            NotifyPropertyChanged("FileName");

            // Order matters: LowValue's setter compares against LowMaximum, which is UpperValue -
            // 1, so the upper end must be in place first. Trace for 100 s: UpperValue 100 passes
            // 100 > 0+1+1, then LowValue 0 passes 0 < 99-1. For a 2 s video the UpperValue
            // assignment is rejected and keeps its previous value.
            UpperMaximum = resourceInfo.DurationInSeconds;
            UpperValue = resourceInfo.DurationInSeconds;
            LowValue = 0;
            NotifyPropertyChanged("LowMaximum");
            NotifyPropertyChanged("UpperMinimum");
            NotifyPropertyChanged("Timeline");
            NotifyPropertyChanged("NewLength");
            NotifyPropertyChanged("NewLengthLabel");
            NotifyPropertyChanged("ShowDuration");

            // Audio file extensions mark the item as audio, which skips thumbnails here and makes
            // ResetFolder choose the music directory.
            if (FileName.ToLower().EndsWith(".mp2") ||
                FileName.ToLower().EndsWith(".mp3") ||
                FileName.ToLower().EndsWith(".acc") ||
                FileName.ToLower().EndsWith(".wav"))
            {
                _isAudio = true;
            }

            if (resourceInfo.DurationInSeconds > 0 && !_isAudio)
            {
                // Previews cover the first min(duration, 30) seconds: 120 s gives an offset of 30,
                // 12 s gives 12.
                uint offset = (uint)(resourceInfo.DurationInSeconds > 30 ? 30 : resourceInfo.DurationInSeconds);
                GetThumbnails(0, offset);
            }
            else
            {
                WindowHeight = 410.0;
            }

            // The VideoInfoLoaded setter raises IsInputValidated and recomputes FileSize, which
            // can now use resourceInfo.
            VideoInfoLoaded = true;
            // Resets to automatic mirror choice; notifications fire only if the user had switched
            // to manual.
            AutoMirrorSelection = true;
            OriginalMirrors = resourceInfo.Mirrors;

            if (this.OnVideoInfoLoaded != null)
            {
                this.OnVideoInfoLoaded(this, new EventArgs());
            }
        }

        /// <summary>
        /// Worker body. It only writes fields (resourceInfo, _videoSource, _fileName and the error
        /// state) and raises no notifications. An empty URL returns without touching resourceInfo.
        /// </summary>
        void VideoInfoLoader_DoWork(object sender, DoWorkEventArgs e)
        {
            if (string.IsNullOrEmpty(_url))
                return;

            // Error state is cleared at the start of each fetch so a retry does not keep the
            // previous message.
            isFinalError = false;
            this.customError = string.Empty;
            ResourceLocation url = new ResourceLocation(_url);
            var handler = VideoDownloadExtension.GetHandlerByURL(_url);
            // The exception ends the worker; on a first load resourceInfo is still null, so the
            // completion handler shows the fetch error.
            if (handler == null)
                throw new TelmeLinException(LocExtension.GetString("UnableToObtainInitialInfo"));

            // For the handler named "videoplex", the source shown is SiteName with its first
            // letter upper-cased ("example" becomes "Example"); any other handler shows its Name.
            _videoSource = handler.Name.ToLower() == "videoplex" ? handler.SiteName.First().ToString().ToUpper() + handler.SiteName.Substring(1) : handler.Name;
            // The handler's assembly-qualified type name is stored on the location, and the
            // downloader is created from that same type.
            url.ProtocolProviderType = handler.Type.AssemblyQualifiedName;
            BaseVideoDownloader downloader = (BaseVideoDownloader)Activator.CreateInstance(handler.Type);

            try
            {
                // First attempt uses one set of flags; each fallback below calls again with a
                // different flag combination.
                resourceInfo = downloader.GetInitialResourceInfo(url, false, false, false, true);
            }
            catch (Exception ex)
            {
                // Handler-specific fallback: takes the id between "clip?id=" and "&" and fetches a
                // rebuilt URL. When no id is found, resourceInfo keeps its earlier value.
                if (handler.Name == "ESPN")
                {
                    string eventId = TextUtil.JustAfter(_url, "clip?id=", "&");
                    if (!string.IsNullOrEmpty(eventId))
                    {
                        string newUrl = string.Format("http://www.espn.com.ar/videohub/video/clipDeportes?id={0}", eventId);
                        url.URL = newUrl;
                        resourceInfo = downloader.GetInitialResourceInfo(url, false, false, false, false);
                    }
                }
                else
                {
                    // Generic fallback. If it yields no mirrors, isFinalError makes VideoInfoText
                    // show the first exception's message instead of the generic failure text.
                    resourceInfo = downloader.GetInitialResourceInfo(url, true, false, false, false);
                    if (resourceInfo == null || resourceInfo.Mirrors == null || resourceInfo.Mirrors.Count == 0)
                    {
                        isFinalError = true;
                        this.customError = ex.Message;
                    }
                }
            }

            // Runs even after a failed fetch; GetFileName returns an empty string when
            // resourceInfo is null.
            _fileName = GetFileName(handler);
        }

        /// <summary>
        /// Picks the mirrors to download for a target quality and returns them best first. The
        /// audio and mp3 paths return a one-element list whose element can be null when no mirror
        /// qualifies. An empty list is returned when there is no resource info or mirror list.
        /// </summary>
        private List<ResourceLocation> FindSuitableMirror(VideoQuality qualityIndex)
        {
            if (resourceInfo != null && resourceInfo.Mirrors != null)
            {
                List<ResourceLocation> suitableUrlStream = null;

                var audioStream = resourceInfo.Mirrors.FirstOrDefault(m => m.AudioOnly);
                var videoStream = resourceInfo.Mirrors.FirstOrDefault(m => !m.AudioOnly);

                var validMirrors = new List<ResourceLocation>(resourceInfo.Mirrors);
                // When both audio-only and video mirrors exist, audio-only ones are dropped from
                // the candidates; if every mirror is audio-only, they all stay.
                if (audioStream != null && videoStream != null)
                {
                    validMirrors = resourceInfo.Mirrors.Where(m => !m.AudioOnly).ToList();
                }

                if (validMirrors.Count == 0)
                {
                    validMirrors = resourceInfo.Mirrors.Where(m => !m.AudioOnly).ToList();
                }

                //get the best audio only stream
                if (ConversionProfile.Identity.ToLower().Contains("audio") && audioStream != null)
                {
                    // For an identity containing "audio" in any letter case, with at least one
                    // audio-only mirror, the highest-bitrate audio-only mirror is returned
                    // immediately.
                    List<ResourceLocation> audioOnlyMirrors = resourceInfo.Mirrors.Where(m => m.AudioOnly).OrderByDescending(m => m.Bitrate).ToList();
                    if (audioOnlyMirrors != null && audioOnlyMirrors.Count > 0)
                    {
                        return new List<ResourceLocation>() { audioOnlyMirrors[0] };
                    }
                }

                //select a stream with lower quality, so after record it, when itÂ´s converted it will match with the desired quality.
                var suitableUrl = validMirrors.Where(m => m != null && !string.IsNullOrEmpty(m.URL)).OrderByDescending(m => m.VideoStreamQuality).FirstOrDefault();

                //everything is mp3...
                if (ConversionProfile.TryOriginal)
                {
                    // With TryOriginal and a preferred stream type, candidates must have that
                    // StreamType and a quality strictly below NextQualityLevel(qualityIndex),
                    // ordered best first.
                    if (ConversionProfile.PreferedStreamType.HasValue)
                    {
                        if (ConversionProfile.Identity.Contains("Audio") || ConversionProfile.FileFormat == ".mp3")
                        {
                            // Audio or mp3 output first prefers a self-contained audio-only mirror
                            // whose raw stream type is mp4, highest bitrate first. Otherwise it
                            // takes the lowest-quality self-contained mirror.
                            suitableUrl = validMirrors.Where(m => m != null && !string.IsNullOrEmpty(m.URL) && m.RelatedResource == null && m.AudioOnly && m.RawStreamType.ToLower() == "mp4").OrderByDescending(m => m.Bitrate).FirstOrDefault();
                            if (suitableUrl == null)
                            {
                                suitableUrl = validMirrors.Where(m => m != null && !string.IsNullOrEmpty(m.URL) && m.RelatedResource == null).OrderBy(m => m.VideoStreamQuality).FirstOrDefault();
                            }
                            return new List<ResourceLocation>() { suitableUrl };
                        }

                        var nextQualityIndex = Utils.NextQualityLevel(qualityIndex);

                        if (!string.IsNullOrEmpty(ConversionProfile.InitTimeline))
                        {
                            suitableUrlStream = validMirrors.Where(m => m != null && m.VideoStreamQuality < nextQualityIndex && m.StreamType == ConversionProfile.PreferedStreamType && !String.IsNullOrEmpty(m.URL)).OrderByDescending(m => m.VideoStreamQuality).ToList();
                        }
                        else
                        {
                            suitableUrlStream = validMirrors.Where(m => m != null && m.VideoStreamQuality < nextQualityIndex && m.StreamType == ConversionProfile.PreferedStreamType && !String.IsNullOrEmpty(m.URL)).OrderByDescending(m => m.VideoStreamQuality).ToList();
                        }
                    }
                }

                // Reached when the TryOriginal branch did not build a list. The bound here is
                // inclusive (<=), unlike the strict bound above, so a mirror exactly at the next
                // quality level qualifies.
                if (suitableUrlStream == null)
                {
                    //trim
                    if (!string.IsNullOrEmpty(ConversionProfile.InitTimeline))
                    {
                        if (ConversionProfile.Identity.Contains("Audio") || ConversionProfile.FileFormat == ".mp3")
                        {
                            suitableUrl = validMirrors.Where(m => m != null && !string.IsNullOrEmpty(m.URL) && m.RelatedResource == null && m.AudioOnly && m.RawStreamType.ToLower() == "mp4").OrderByDescending(m => m.Bitrate).FirstOrDefault();
                            if (suitableUrl == null)
                            {
                                suitableUrl = validMirrors.Where(m => m != null && !string.IsNullOrEmpty(m.URL) && m.RelatedResource == null).OrderBy(m => m.VideoStreamQuality).FirstOrDefault();
                            }
                            return new List<ResourceLocation>() { suitableUrl };
                        }

                        suitableUrlStream = validMirrors.Where(m => m != null && m.VideoStreamQuality <= Utils.NextQualityLevel(qualityIndex) && !String.IsNullOrEmpty(m.URL)).OrderByDescending(m => m.VideoStreamQuality).ToList();
                    }
                    else
                    {
                        if (ConversionProfile.Identity.Contains("Audio") || ConversionProfile.FileFormat == ".mp3")
                        {
                            suitableUrl = validMirrors.Where(m => m != null && !string.IsNullOrEmpty(m.URL) && m.RelatedResource == null && m.AudioOnly && m.RawStreamType.ToLower() == "mp4").OrderByDescending(m => m.Bitrate).FirstOrDefault();
                            if (suitableUrl == null)
                            {
                                suitableUrl = validMirrors.Where(m => m != null && !string.IsNullOrEmpty(m.URL) && m.RelatedResource == null).OrderBy(m => m.VideoStreamQuality).FirstOrDefault();
                            }
                            return new List<ResourceLocation>() { suitableUrl };
                        }

                        suitableUrlStream = validMirrors.Where(m => m != null && m.VideoStreamQuality <= Utils.NextQualityLevel(qualityIndex) && !String.IsNullOrEmpty(m.URL)).OrderByDescending(m => m.VideoStreamQuality).ToList();
                    }

                    // A fresh list is returned, so callers can modify it without affecting the
                    // query result.
                    if (suitableUrlStream == null)
                        return new List<ResourceLocation>();

                    return new List<ResourceLocation>(suitableUrlStream);
                }
                else
                {
                    List<ResourceLocation> L = new List<ResourceLocation>();
                    Utils.Add(L, suitableUrlStream);
                    return L;
                }
            }

            return new List<ResourceLocation>();
        }

        /// <summary>
        /// Uses binary units with strictly-greater thresholds: exactly 1024 gives "1024 B", 1536
        /// gives "1.5 KB", and 5 000 000 gives "4.77 MB". "0.##" drops trailing zeros, and a comma
        /// decimal separator from the current culture is turned into a dot.
        /// </summary>
        private string GetFileSizeFormatted(long lValue)
        {
            return (
                lValue > 1024 * 1024 * 1024 ? string.Format("{0} GB", ((double)lValue / (1024.0 * 1024.0 * 1024.0)).ToString("0.##")) :
                lValue > 1024 * 1024 ? string.Format("{0} MB", ((double)lValue / (1024.0 * 1024.0)).ToString("0.##")) :
                lValue > 1024 ? string.Format("{0} KB", ((double)lValue / 1024.0).ToString("0.##")) :
                string.Format("{0} B", ((double)lValue).ToString("0.##"))
                ).Replace(",", ".");
        }

        /// <summary>
        /// The early return applies only in automatic mode. In manual mode with no profile or info,
        /// execution falls through to ManuallySelectedMirror.
        /// </summary>
        public string GetFileSize()
        {
            if (ConversionProfile == null || resourceInfo == null)
            {
                if (AutoMirrorSelection)
                    return string.Empty;
            }

            if (AutoMirrorSelection)
            {

                // PreferedQuality is cast to VideoQuality for the selection. Lists come back best
                // first, so the first element is the mirror that would be used.
                var quality = (VideoQuality)ConversionProfile.PreferedQuality;
                var selectedMirrors = FindSuitableMirror(quality);
                if (selectedMirrors != null && selectedMirrors.Count > 0 && selectedMirrors[0] != null)
                {
                    if (selectedMirrors[0].RelatedResource == null)
                    {
                        return selectedMirrors[0].FileSize;
                    }
                    else
                    {
                        // A mirror with a related resource is sized as the sum of both
                        // FileSizeLong values. A total of 0 gives an empty string, which hides the
                        // size through ShowFileSize.
                        var size = selectedMirrors[0].FileSizeLong + selectedMirrors[0].RelatedResource.FileSizeLong;
                        if (size > 0)
                        {
                            return GetFileSizeFormatted(size);
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                // Manual mode shows the chosen mirror's stored size string as is, which may be
                // empty.
                if (this.ManuallySelectedMirror != null)
                {
                    return this.ManuallySelectedMirror.FileSize;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public ResourceLocation ManuallySelectedMirror { get; set; }

        /// <summary>
        /// Builds the suggested output name. It takes the profile's FeedFileNameFormat when
        /// non-null, otherwise the application's OutputFileFormat, replaces %-tokens with resource
        /// data, and falls back to the title with a fixed bracketed tag. It then appends the
        /// extension.
        /// </summary>
        private string GetFileName(VideoDownloadHandler handler)
        {
            if (resourceInfo == null)
                return string.Empty;

            string _suggestedFileName = string.Empty;
            string customFeedFileNameFormat = _conversionProfile.FeedFileNameFormat != null ? _conversionProfile.FeedFileNameFormat.Trim() : VD.Core.Settings.ApplicationSettings.Instance.OutputFileFormat.Trim();
            if (!string.IsNullOrWhiteSpace(customFeedFileNameFormat))
            {
                //fixing title afterwards
                _suggestedFileName = customFeedFileNameFormat;
                // Each test looks for the bare word while Replace targets the %-prefixed token, so
                // a word that appears without % only leads to a Replace that changes nothing. Any
                // % left over is removed further down.
                if (_suggestedFileName.Contains("title"))
                {
                    _suggestedFileName = _suggestedFileName.Replace(@"%title", resourceInfo.Title);
                }

                if (_suggestedFileName.Contains("brand"))
                {
                    _suggestedFileName = _suggestedFileName.Replace("%brand", "TelmeLin");
                }

                if (_suggestedFileName.Contains("length") && resourceInfo.Duration != null)
                {
                    // Durations become file-name-safe text: "01:02:03" gives "01h02m03s",
                    // "00:04:05" gives "04m05s" after the "00h" removal, and the two-part "04:05"
                    // gives "04m05s".
                    string[] temp = resourceInfo.Duration.Split(Convert.ToChar(":"));
                    string finalLength = string.Empty;
                    if (temp.Length == 3)
                        finalLength = temp[0] + "h" + temp[1] + "m" + temp[2] + "s";
                    else
                        finalLength = temp[0] + "m" + temp[1] + "s";
                    finalLength = finalLength.Replace("00h", string.Empty);
                    _suggestedFileName = _suggestedFileName.Replace("%length", finalLength);
                }

                if (_suggestedFileName.Contains("download-date"))
                {
                    _suggestedFileName = _suggestedFileName.Replace("%download-date", DateTime.Now.ToString("yyyy-MM-dd"));
                }
                // Current time in the same h/m/s form, keeping colons out of the name: 09:05:30
                // gives "09h05m30s", 00:15:00 gives "15m00s".
                if (_suggestedFileName.Contains("%download-time"))
                {
                    var t = DateTime.Now.ToString("HH:mm:ss").Split(Convert.ToChar(":"));
                    string finalTime = string.Empty;
                    if (t.Length == 3)
                        finalTime = t[0] + "h" + t[1] + "m" + t[2] + "s";
                    else
                        finalTime = t[0] + "m" + t[1] + "s";
                    finalTime = finalTime.Replace("00h", string.Empty);
                    _suggestedFileName = _suggestedFileName.Replace("%download-time", finalTime);
                }

                if (_suggestedFileName.Contains("upload-date"))
                {
                    // Without an upload date, the upload date and time tokens fall back to the
                    // current date and time.
                    _suggestedFileName = _suggestedFileName.Replace("%upload-date", resourceInfo.UploadDate.HasValue ? resourceInfo.UploadDate.Value.ToString("yyyy-MM-dd") : DateTime.Now.ToString("yyyy-MM-dd"));
                }
                if (_suggestedFileName.Contains("upload-time"))
                {
                    var t = (resourceInfo.UploadDate.HasValue ? resourceInfo.UploadDate.Value.ToString("HH:mm:ss") : DateTime.Now.ToString("HH:mm:ss")).Split(Convert.ToChar(":"));
                    string finalTime = string.Empty;
                    if (t.Length == 3)
                        finalTime = t[0] + "h" + t[1] + "m" + t[2] + "s";
                    else
                        finalTime = t[0] + "m" + t[1] + "s";
                    finalTime = finalTime.Replace("00h", string.Empty);
                    _suggestedFileName = _suggestedFileName.Replace("%upload-time", finalTime);
                }

                if (_suggestedFileName.Contains("source"))
                {
                    _suggestedFileName = _suggestedFileName.Replace("%source", handler.Name);
                }
                if (_suggestedFileName.Contains("cat"))
                {
                    _suggestedFileName = _suggestedFileName.Replace("%cat", "unknown");
                }
                if (_suggestedFileName.Contains("format"))
                {
                    _suggestedFileName = _suggestedFileName.Replace("%format", _conversionProfile.FileFormat);
                }
                // A profile Height of 720 gives "720p"; a height of 0 removes the token.
                if (_suggestedFileName.Contains("res"))
                {
                    string finalRes = string.Empty;
                    if (_conversionProfile.Height > 0)
                        finalRes = _conversionProfile.Height.ToString() + "p";
                    _suggestedFileName = _suggestedFileName.Replace("%res", finalRes);
                }
                if (_suggestedFileName.Contains("size"))
                {
                    // %size always becomes empty, and %cat above always becomes "unknown".
                    _suggestedFileName = _suggestedFileName.Replace("%size", string.Empty);
                }

                // Every remaining % is stripped before Utils.FormatFileName processes the result.
                _suggestedFileName = _suggestedFileName.Replace("%", string.Empty);
                _suggestedFileName = Utils.FormatFileName(_suggestedFileName);
            }

            // An empty or whitespace-only result falls back to the title followed by the bracketed
            // tag.
            if (string.IsNullOrWhiteSpace(_suggestedFileName))
                _suggestedFileName = Utils.FormatFileName(string.Format("{0} [TelmeLin]", resourceInfo.Title)); ;

            // This uses ConversionProfileManager.FindSuitableMirror, not this class's method of
            // the same name. A profile FileFormat overrides the detected extension, with a dot
            // added when missing: "mp4" becomes ".mp4".
            List<ResourceLocation> mirrors = ConversionProfileManager.FindSuitableMirror(resourceInfo.Mirrors, _conversionProfile, false);
            var extension =  BaseVideoDownloader.GetFileFormat(resourceInfo.MappedUrl, mirrors.ToArray());
            if (!String.IsNullOrEmpty(_conversionProfile.FileFormat))
            {
                extension = _conversionProfile.FileFormat.StartsWith(".") ? _conversionProfile.FileFormat : "." + _conversionProfile.FileFormat;
            }

            return _suggestedFileName + extension;
        }

        /// <summary>
        /// Constructor for a video whose details are already known: no fetch runs and isAsyncLoad
        /// stays false. ConversionProfile is not set here, so FileSize stays empty in automatic
        /// mode until a profile is assigned.
        /// </summary>
        public SaveVideoViewModel(SaveVideo wnd, string videoTitle, string thumbnail, int duration, string source, string fileName, string filePath, BitmapImage thumbnailImage = null, string videoUrl = "", InitialResourceInfo resourceInfo = null)
        {
            // Set first so the setter's notifications fire; with no profile yet, its GetFileSize
            // call returns an empty string in automatic mode.
            VideoInfoLoaded = true;
            this._parent = wnd;
            _thumbnailImage = thumbnailImage;

            // With the default empty videoUrl the filter returns empty, so UpdateThumbs looks for
            // the local file SaveFolder\FileName. SaveFolder is assigned below, before
            // GetThumbnails starts.
            _mp4Url = filterVideoUrlForMp4(videoUrl);
            if (string.IsNullOrEmpty(_mp4Url) && string.IsNullOrEmpty(fileName))
            {
                _cuttingEnabled = false;
            }

            BufferedThumbnails = new List<VideoThumbnail>();
            this.ConfirmDialogCommand = new RelayCommand(ConfirmDialog, param => true);

            VideoTitle = videoTitle;
            Thumbnail = thumbnail;

            _videoLength = duration;
            NotifyPropertyChanged("VideoLength");
            NotifyPropertyChanged("CuttingEnabled");
            NotifyPropertyChanged("ThumbnailImage");

            VideoSource = source;
            FileName = fileName;
            _originalFileName = fileName;
            SaveFolder = filePath;
            _originalFolder = filePath;

            // Same order as in the completion handler: the upper bound first, because LowValue's
            // guard depends on it.
            UpperMaximum = duration;
            UpperValue = duration;
            LowValue = 0;
            NotifyPropertyChanged("LowMaximum");
            NotifyPropertyChanged("UpperMinimum");
            NotifyPropertyChanged("Timeline");
            NotifyPropertyChanged("NewLength");
            NotifyPropertyChanged("NewLengthLabel");
            VideoInfoLoaded = true;

            if (FileName.ToLower().EndsWith(".mp2") ||
                FileName.ToLower().EndsWith(".mp3") ||
                FileName.ToLower().EndsWith(".acc") ||
                FileName.ToLower().EndsWith(".wav"))
            {
                _isAudio = true;
            }

            if (duration > 0 && !_isAudio)
            {
                uint offset = (uint)(duration > 30 ? 30 : duration);
                GetThumbnails(0, offset);
            }
            else
            {
                WindowHeight = 410.0;
            }
        }

        /// <summary>
        /// True while the folder is unchanged since construction; ConfirmDialog then checks for an
        /// existing file before accepting.
        /// </summary>
        public bool IsAutomatedPath
        {
            get { return _originalFolder == SaveFolder; }
        }

        public VideoConversionProfile ConversionProfile
        {
            get { return _conversionProfile; }
            set
            {
                _conversionProfile = value;
                // Changing the profile changes which mirror FindSuitableMirror picks, so the size
                // is recomputed and re-announced.
                FileSize = GetFileSize();
            }
        }

        public bool VideoInfoLoaded
        {
            get { return videoInfoLoaded; }
            set
            {
                videoInfoLoaded = value;
                NotifyPropertyChanged("VideoInfoLoaded");
                NotifyPropertyChanged("IsInputValidated");
                FileSize = GetFileSize();
            }
        }

        public bool IsFetchError
        {
            get { return isFetchInfoError; }
            set
            {
                isFetchInfoError = value;
                NotifyPropertyChanged("IsFetchError");
            }
        }

        public string VideoInfoText
        {
            get
            {
                // Until a fetch error is flagged, the waiting text is shown; the exception message
                // appears only when the fallback fetch also produced no mirrors.
                if (!isFetchInfoError)
                {
                    return LocExtension.GetString("WaitFetchingInfo");
                }
                else if(!isFinalError)
                {
                    return LocExtension.GetString("UnableToObtainInitialInfo");
                }
                else //show reason
                {
                    return customError;
                }
            }
        }

        public List<VideoThumbnail> BufferedThumbnails { get; set; }
        public ICommand ConfirmDialogCommand { get; private set; }

        public SaveAsLayout CutLayout
        {
            get { return _cutLayout; }
            set { 
                _cutLayout = value;
                NotifyPropertyChanged("CutLayout");
            }
        }

        public bool CuttingEnabled
        {
            get
            {
                if (_videoLength <= 0 || !_cuttingEnabled)
                    return false;
                else
                    return true;
            }
        }

        public int Duration
        {
            get { return this._videoLength; }
        }

        public bool IsRanged
        {
            get
            {
                // An unknown length (0) never counts as ranged, unlike IsVideoCut, which only
                // compares the values.
                if (this._videoLength <= 0)
                    return false;

                return this.LowValue > 0 || this.UpperValue < this._videoLength;
            }
        }

        public string EndTimeline
        {
            get
            {
                // The length of the selected span, not its end: Low 30 and Upper 90 give
                // "00:01:00". The TimeSpan "hh" part shows hours within a day, so 90 000 s gives
                // "01:00:00".
                return TimeSpan.FromSeconds(this.UpperValue - this.LowValue).ToString(@"hh\:mm\:ss");
            }
        }

        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                NotifyPropertyChanged("FileName");
                NotifyPropertyChanged("IsInputValidated");
            }
        }

        public string InitTimeline
        {
            get
            {
                return TimeSpan.FromSeconds(this.LowValue).ToString(@"hh\:mm\:ss");
            }
        }

        public bool IsInputValidated
        {
            get
            {
                // Both constructors require a name and a folder; only the fetching one also waits
                // for VideoInfoLoaded.
                if (!isAsyncLoad)
                {
                    return !String.IsNullOrEmpty(this.FileName) && !string.IsNullOrEmpty(this.SaveFolder);
                }
                else
                {
                    return !String.IsNullOrEmpty(this.FileName) && !string.IsNullOrEmpty(this.SaveFolder) && this.VideoInfoLoaded;
                }
            }
        }

        public bool IsLoadingThumbnails
        {
            get { return _isLoadingThumbs; }
            set
            {
                _isLoadingThumbs = value;
                NotifyPropertyChanged("IsLoadingThumbnails");
            }
        }

        public bool IsVideoCut
        {
            get
            {
                return LowValue != 0 || UpperValue != _videoLength;
            }
        }

        public double LowMaximum
        {
            get
            {
                // One second below the upper value, floored at 0: Upper 100 gives 99, Upper 0.5
                // gives 0.
                if ((this.UpperValue - 1) < 0)
                    return 0;
                else
                    return this.UpperValue - 1;
            }
        }

        public double LowValue
        {
            get { return _lowValue; }
            set
            {
                // Values not below LowMaximum - 1 are dropped without notification. With Upper at
                // 100, 97.5 is accepted and 98 is ignored.
                if (value < (this.LowMaximum - 1))
                {
                    _lowValue = value;
                    NotifyPropertyChanged("LowValue");
                    NotifyPropertyChanged("Timeline");
                    NotifyPropertyChanged("NewLength");
                    NotifyPropertyChanged("NewLengthLabel");
                    NotifyPropertyChanged("IsRanged");
                }
            }
        }

        public ObservableCollection<VideoThumbnail> Previews
        {
            get { return _previews; }
            set
            {
                _previews = value;
                NotifyPropertyChanged("Previews");
            }
        }

        public string SaveFolder
        {
            get { return _saveFolder; }
            set
            {
                _saveFolder = value;
                NotifyPropertyChanged("SaveFolder");
                NotifyPropertyChanged("IsInputValidated");
            }
        }

        public int SelectedTab { get; set; }

        public bool ShowThumbnails
        {
            get { return _showThumbnails; }
            set
            {
                _showThumbnails = value;
                NotifyPropertyChanged("ShowThumbnails");
            }
        }

        public string Thumbnail
        {
            get { return _thumbnail; }
            set { 
                _thumbnail = value;
                NotifyPropertyChanged("Thumbnail");
                NotifyPropertyChanged("ThumbnailImage");
            }
        }

        public Object ThumbnailImage
        {
            get
            {
                // Returns the loaded bitmap when present, otherwise the thumbnail path or URL
                // string, so a binding gets an image source either way.
                if (_thumbnailImage == null)
                    return _thumbnail;

                return _thumbnailImage;
            }

            set
            {
                // A value that is not a BitmapImage throws InvalidCastException; null clears the
                // bitmap and the getter falls back to the string.
                _thumbnailImage = (BitmapImage)value;
                NotifyPropertyChanged("ThumbnailImage");
            }
        }

        public string Timeline
        {
            get {
                SecondsToTimeConverter conv = new SecondsToTimeConverter();
                var timeline = conv.ConvertRunTime(LowValue) + " - " + conv.ConvertRunTime(UpperValue);
                // The complete-video note is added only when the range covers exactly 0 to the
                // full length.
                if (LowValue == 0 && UpperValue == this._videoLength)
                {
                    timeline = timeline + " (" + LocExtension.GetString("CompleteVideo") + ")"; 
                }
                return timeline;
            }
        }

        public string NewLengthLabel
        {
            get
            {
                // The span is truncated to whole seconds before comparing: for a 60 s video, 0 to
                // 59.7 gives 59, so the label still shows.
                int dif = (int)(UpperValue - LowValue);
                if (dif == Duration)
                    return string.Empty;

                return LocExtension.GetString("NewVideoLength");
            }
        }

        public string NewLength
        {
            get
            {
                // The unrounded span is passed to the converter; only the equality check with
                // Duration uses the truncated value.
                double count = UpperValue - LowValue;
                int dif = (int)count;
                if (dif == Duration)
                    return string.Empty;

                SecondsToTimeConverter conv = new SecondsToTimeConverter();
                return conv.ConvertRunTime(count);
            }
        }

        public double UpperMaximum
        {
            get { return _upperMaximum; }
            set
            {
                _upperMaximum = value;
                NotifyPropertyChanged("UpperMaximum");
            }
        }

        public double UpperMinimum
        {
            get
            {
                return this.LowValue + 1;
            }
        }

        public double UpperValue
        {
            get { return _upperValue; }
            set
            {
                // Values must exceed LowValue + 2: with Low at 10, UpperMinimum is 11 and 12 is
                // rejected while 12.5 is accepted. Rejected values raise no notification.
                if (value > this.UpperMinimum + 1)
                {
                    _upperValue = value;
                    NotifyPropertyChanged("UpperValue");
                    NotifyPropertyChanged("Timeline");
                    NotifyPropertyChanged("NewLength");
                    NotifyPropertyChanged("NewLengthLabel");
                    NotifyPropertyChanged("IsRanged");
                }
            }
        }

        public string VideoLength
        {
            get { return VD.Core.TextUtil.FormatDurationInSeconds(_videoLength.ToString()); }
        }

        public string VideoSource
        {
            get { return _videoSource; }
            set
            {
                // One spacing variant of a source name is normalized; every other value is stored
                // as given.
                _videoSource = value == "You Tube" ? "YouTube" : value;
                NotifyPropertyChanged("VideoSource");
            }
        }

        public string VideoTitle
        {
            get { return _videoTitle; }
            set
            {
                _videoTitle = value;
                NotifyPropertyChanged("VideoTitle");
            }
        }

        public double WindowHeight
        {
            get { return _windowHeight; }
            set
            {
                _windowHeight = value;
                NotifyPropertyChanged("WindowHeight");
            }
        }

        public void GetThumbnails(uint startingSecond, uint offset)
        {
            // Starts UpdateThumbs on a pool task and returns at once; the task is not awaited, so
            // an exception stays inside the Task.
            System.Threading.Tasks.Task.Factory.StartNew(() => UpdateThumbs(startingSecond, offset));
        }

        public void ResetFolder()
        {
            // Audio items go to the configured music directory, everything else to the default
            // directory.
            if (_isAudio == true)
            {
                SaveFolder = ApplicationSettings.Instance.DefaultMusicDirectory;
            }
            else
            {
                SaveFolder = ApplicationSettings.Instance.DefaultDirectory;
            }
        }

        private void ConfirmDialog(object param)
        {
            // The overwrite prompt appears only for the automatic folder. Answering No leaves
            // DialogResult unset, and a folder the user picked skips the check.
            if (this.IsAutomatedPath)
            {
                string file = System.IO.Path.Combine(this.SaveFolder, this.FileName);
                if (File.Exists(file))
                {
                    if (WPFMessageBox.MessageBox.Show(LocExtension.GetString("ApplicationName"), LocExtension.GetString("FileExistsOverwrite"), WPFMessageBoxButtons.YesNo, WPFMessageBoxImage.Question) == WPFMessageBoxResult.Yes)
                    {
                        _parent.DialogResult = true;
                    }

                    return;
                }
                else
                {
                    this._parent.DialogResult = true;
                    return;
                }
            }
            else
            {
                this._parent.DialogResult = true;
            }
        }

        private string filterVideoUrlForMp4(string videoUrl)
        {
            // The match is case-insensitive; the listed hosts return empty, which disables remote
            // thumbnails and, when there is no file name either, cutting.
            string url = videoUrl.ToLower();
            if (url.Contains("expotv.com/"))
                return string.Empty;

            if (url.Contains("rutube.ru/"))
                return string.Empty;

            if (url.Contains("ted.com/"))
                return string.Empty;

            return videoUrl;
        }

        /// <summary>
        /// Fills Previews and BufferedThumbnails with one frame per second starting at
        /// startingSecond. It reads a local file when there is no http MP4 URL and the remote MP4
        /// otherwise. UI-bound state is changed through the parent's Dispatcher.
        /// </summary>
        private void UpdateThumbs(uint startingSecond, uint offset)
        {
            string fileThumbs = string.Empty;
            if (string.IsNullOrEmpty(_mp4Url) || !_mp4Url.ToLower().StartsWith("http"))
            {
                // The local path is SaveFolder and FileName joined with a backslash; if the file
                // does not exist, the compact layout is restored and nothing is loaded.
                string file = SaveFolder + "\\" + FileName;
                if (!File.Exists(file))
                {
                    WindowHeight = 410.0;
                    CutLayout = SaveAsLayout.Working;
                    IsLoadingThumbnails = false;
                    ShowThumbnails = false;
                    return;
                }

                // Dispatcher.Invoke blocks until the UI thread has run the delegate, so the
                // loading layout is visible before the extraction starts.
                _parent.Dispatcher.Invoke(new ThreadStart(() =>
                {
                    CutLayout = SaveAsLayout.Working;
                    IsLoadingThumbnails = true;
                    ShowThumbnails = false;
                    WindowHeight = 410.0;
                }));

                FFmpegUtility.VideoStreamInfo videoInfo;
                FFmpegUtility ffmpeg = new FFmpegUtility();
                // Requests 280x170 frames; fileThumbs receives the pattern of the temporary
                // images, which is recorded at the end.
                string[] localThumbs = ffmpeg.GetThumbnailBitmaps(file, new System.Windows.Size(280, 170), out videoInfo, out fileThumbs, true);
                if (localThumbs.Length == 0)
                {
                    WindowHeight = 410.0;
                    CutLayout = SaveAsLayout.Working;
                    IsLoadingThumbnails = false;
                    ShowThumbnails = false;
                    return;
                }

                _parent.Dispatcher.Invoke(new ThreadStart(() =>
                {
                    // Both preview images in the window get the first frame; any failure to load
                    // it is ignored.
                    try
                    {
                        ((Image)_parent.FindName("imgThumb")).Source = new BitmapImage(new Uri(localThumbs[0], UriKind.RelativeOrAbsolute));
                        ((Image)_parent.FindName("imgThumb1")).Source = new BitmapImage(new Uri(localThumbs[0], UriKind.RelativeOrAbsolute));
                    }
                    catch
                    { 
                        //ignore wrong thumbnail
                    }

                    // Both lists are cleared before adding, so a repeated call replaces the strip
                    // instead of appending to it.
                    BufferedThumbnails.Clear();
                    Previews.Clear();
                }));

                for (int i = 0; i < localThumbs.Length; i++)
                {
                    // Frames map to consecutive seconds: a start of 0 with 30 frames gives seconds
                    // 0 to 29.
                    VideoThumbnail thumbnail = new VideoThumbnail()
                    {
                        ImageSource = localThumbs[i],
                        Second = (int)startingSecond + i
                    };

                    // Each add is marshalled separately because Previews is an
                    // ObservableCollection bound in the UI and must change on its thread.
                    _parent.Dispatcher.Invoke(new ThreadStart(() =>
                    {
                        BufferedThumbnails.Add(thumbnail);
                        Previews.Add(thumbnail);
                    }));
                }

                _parent.Dispatcher.Invoke(new ThreadStart(() =>
                {
                    IsLoadingThumbnails = false;
                    ShowThumbnails = true;

                    // Only when SelectedTab is 1 does the layout switch to Thumbnails and the
                    // window grow to 535.
                    if (SelectedTab == 1)
                    {
                        CutLayout = SaveAsLayout.Thumbnails;
                        WindowHeight = 535.0;
                    }
                }));

                TempFilesPatterns.Add(fileThumbs);
                return;
            }

            _parent.Dispatcher.Invoke(new ThreadStart(() =>
            {
                CutLayout = SaveAsLayout.Working;
                IsLoadingThumbnails = true;
                ShowThumbnails = false;
                WindowHeight = 410.0;
            }));

            MP4Parser mp4 = new MP4Parser();

            // The MP4 metadata is parsed once per view model and reused for later calls.
            if (_mp4File == null)
            {
                _mp4File = mp4.GetMp4File(_mp4Url);
            }

            // Requests frames for offset seconds starting at startingSecond; a null or empty
            // result restores the compact layout without touching the existing previews.
            string[] thumbnails = mp4.GetRemoteThumbnails(_mp4Url, startingSecond, offset, _mp4File, out fileThumbs);
            if (thumbnails == null || thumbnails.Length == 0)
            {
                WindowHeight = 410.0;
                CutLayout = SaveAsLayout.Working;
                IsLoadingThumbnails = false;
                ShowThumbnails = false;
                return;
            }

            // Same clear-then-add sequence as the local branch, so the remote strip also replaces
            // the previous one.
            _parent.Dispatcher.Invoke(new ThreadStart(() =>
            {
                BufferedThumbnails.Clear();
                Previews.Clear();
            }));

            for (int i = 0; i < thumbnails.Length; i++)
            {
                VideoThumbnail thumbnail = new VideoThumbnail()
                {
                    ImageSource = thumbnails[i],
                    Second = (int)startingSecond + i
                };

                _parent.Dispatcher.Invoke(new ThreadStart(() =>
                {
                    BufferedThumbnails.Add(thumbnail);
                    Previews.Add(thumbnail);
                }));
            }

            // Loading ends on the UI thread, and the thumbnail layout is applied only when
            // SelectedTab is 1.
            _parent.Dispatcher.Invoke(new ThreadStart(() =>
            {
                IsLoadingThumbnails = false;
                ShowThumbnails = true;

                if (SelectedTab == 1)
                {
                    CutLayout = SaveAsLayout.Thumbnails;
                    WindowHeight = 535;
                }
            }));

            // The remote extraction's temp-file pattern is recorded just like the local one.
            TempFilesPatterns.Add(fileThumbs);
        }
    }
}
