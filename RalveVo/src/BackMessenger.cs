/*
 * Polls a broadcast source on a timer and passes the received messages to a message browser, after
 * filtering them by date, country, edition, version and display history. Start needs
 * BroadcastLocation to be set first. It builds a fresh BroadcastManager wired to this object's
 * handlers, starts the timer at UpdateInterval and checks once at once; each timer tick checks
 * again. The manager's NewMessagesReceived event drives the filtering, which records shown ids in
 * DisplayedMessages and stamps LastMessageDisplayTime. The manager's download progress is raised
 * again as this object's own event.
 */
using System;
using System.Net;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Timers;
using System.Collections.Generic;
using System.Xml.Serialization;
using VD.Core.AutoUpdate;
using VD.Core.Interfaces;
using VD.Core;

namespace RalveVo
{
    public class BackMessenger : Component, INotifyPropertyChanged
    {
        /// <summary>
        /// Registry location of the user's nation value, read only when Country cannot be turned
        /// into a region.
        /// </summary>
        private const string REGPATH_NATION = @"Control Panel\International\Geo";
        private const string REGKEY_NATION = "Nation";
        private BroadcastManager manager;
        private Timer timer;
        private TimeSpan updateInterval;
        public event EventHandler<DownloadProgressChangedEventArgs> DownloadProgressChanged;
        private Uri _broadcastLocation;

        /// <summary>
        /// Messages are filtered by the version of the host program (FunctionalityManagementCore.HostAssembly).
        /// </summary>
        public BackMessenger() : this(FunctionalityManagementCore.Instance)
        {
        }

        /// <summary>
        /// The provider is required because its VersionNumber feeds the update check and the Major
        /// comparison for every message. The default interval is one hour.
        /// </summary>
        public BackMessenger(IVersionProvider versionProvider)
        {
            if (versionProvider == null)
                throw new ArgumentNullException("versionProvider");
            UpdateInterval = new TimeSpan(1,0,0);
            VersionProvider = versionProvider;
        }

        public TimeSpan UpdateInterval
        {
            get { return updateInterval; }
            set 
            {
                // Values under one minute are rejected, so 30 seconds throws. The timer copies
                // this value only in Start, so a change made while running applies after the next
                // Start.
                if (value < new TimeSpan(0, 1, 0))
                    throw new ArgumentOutOfRangeException("UpdateInterval");
                updateInterval = value;
                OnPropertyChanged("UpdateInterval");
            }
        }

        public Uri BroadcastLocation
        {
            get { return _broadcastLocation; }
            set
            {
                // Uri compares by value here, so setting the same address again does nothing.
                if (_broadcastLocation == value)
                    return;
                _broadcastLocation = value;
                // The Manager getter creates a manager if none exists yet, and the field has
                // already been updated, so a new manager gets this address.
                Manager.BroadcastLocation = value;
            }
        }
        public IBackMessageBrowser MessageBrowser{get;set;}
        /// <summary>
        /// Optional; when null, messages are never treated as already shown and ids are not
        /// recorded.
        /// </summary>
        public ICollection<string> DisplayedMessages{get;set;}
        public IVersionProvider VersionProvider { get; private set; }
        /// <summary>
        /// Left at its default of zero, each message's block time equals the last display time,
        /// which never holds a message back.
        /// </summary>
        public TimeSpan MessageDisplayInterval { get; set; }
        public DateTime LastMessageDisplayTime { get; set; }
        public string Country { get; set; }

        /// <summary>
        /// Turns Country (a region name such as "US") into its numeric GeoId text. Any failure,
        /// including a null or unknown name, falls back to the registry value, which may itself be
        /// null.
        /// </summary>
        private string CountryId
        {
            get
            {
                string cId = null;
                try
                {
                    cId = new RegionInfo(Country).GeoId.ToString();
                }
                catch
                {
                    cId = RegisrtyNationId;
                }
                return cId;
            }
        }
       
        /// <summary>
        /// Returns null when the key is missing, when the value is not a string, or when reading
        /// throws.
        /// </summary>
        private static string RegisrtyNationId
        {
            get
            {
                try
                {
                    var regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(REGPATH_NATION);
                    if (regKey != null)
                    {
                        return regKey.GetValue(REGKEY_NATION) as string;
                    }
                    return null;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }


        /// <summary>
        /// Lazily creates and wires a manager the first time it is read.
        /// </summary>
        public BroadcastManager Manager
        {
            get { return manager ?? (manager = CreateBackMessageManager()); }
        }

        public void Start()
        {
            // A plain Exception is thrown, not an argument exception.
            if (BroadcastLocation == null || string.IsNullOrEmpty(BroadcastLocation.AbsoluteUri))
                throw new Exception("BroadcastLocation not specified");
            // Detaching the old manager first keeps repeated Start calls from adding duplicate
            // handlers.
            if (manager != null)
                DestoryManager(manager);
            manager = CreateBackMessageManager();
            // The timer and its Elapsed handler are created only once, so restarting reuses the
            // same subscription.
            if (timer == null)
            {
                timer = new Timer();
                timer.Elapsed += timer_Elapsed;
            }
            timer.Interval = updateInterval.TotalMilliseconds;
            timer.Start();
            // Checks at once instead of waiting one full interval.
            manager.CheckMessages();
        }

        /// <summary>
        /// Only the timer stops; the manager stays subscribed, so a check already running can still
        /// deliver messages.
        /// </summary>
        public void Stop()
        {
            if(timer != null)
                timer.Stop();
        }

        public void CreateTestMessageFile(string filePath)
        {
            var messages = new SerializableList<Broadcast>();
            Broadcast broadcast1 = new Broadcast
                                       {
                                           Content =
                                               @"This is a test message<br/>It contains only this simple text and two buttons (""Go to app-site.example"" and ""Cancel"").<br/><small>This displayed is availabel for Russia and USA only</small>",
                                           Countries = "ru,us",
                                           Id = "id1",
                                           ScrollbarsEnabled = true,
                                           Start = new DateTime(2011, 6, 1),
                                           Title = @"TEST MESSAGE #1",
                                           Urgent = true
                                       };
            broadcast1.Legal = new Legacy()
                                   {
                                       Eula = new Legacy.NameLinkPair(){Name = "EULA", Link = "http://app-site.example/files/EULA.txt"},
                                       Privacy = new Legacy.NameLinkPair(){Name ="Privacy", Link ="http://app-site.example/files/EULA.txt"}
                                   };
            broadcast1.Buttons = new SerializableList<Button>();
            broadcast1.Buttons.Add(new Button {Text = @"Go to app-site.example", Link = @"http://app-site.example"});   
            

            Broadcast broadcast2 = new Broadcast
            {
                Content =
                                               "http://app-site.example/files/EULA.txt",
                Id = "id2",
                ScrollbarsEnabled = true,
                Start = new DateTime(2011, 6, 2),
                Title = "TEST MESSAGE #2",
                Urgent = true,
                Size = "240x180"
            };
            broadcast2.Buttons = new SerializableList<Button>();
            broadcast2.Buttons.Add(new Button { Text = @"Open in a web-browser", Link = @"http://app-site.example" });   
            broadcast2.Buttons.Add(new Button { Text = @"Download", Link = @"http://app-download.example/?country={COUNTRY}" });   
            broadcast2.Buttons.Add(new Button { Text = @"Accept", Link = @"http://app-site.example/get/latest-direct" });   
            broadcast2.Buttons.Add(new Button { Text = @"Decline"});   
            broadcast2.Legal = new Legacy()
            {
                Eula =new Legacy.NameLinkPair() {Name = "EULA", Link = "http://app-site.example/files/EULA.txt"},
                Privacy = new Legacy.NameLinkPair(){Name = "Privacy", Link = "http://app-site.example/files/EULA.txt"}
            };
            messages.Add(broadcast2);
            // FileMode.Create overwrites any existing file at the path.
            using (FileStream fs = new FileStream(filePath, FileMode.Create))
            {
                XmlSerializer serializer = new XmlSerializer(messages.GetType());
                serializer.Serialize(fs, messages);
                fs.Close();
            }
        }

        private void DestoryManager(BroadcastManager oldManager)
        {
            if (oldManager == null)
                return;
            // After this the old manager's events no longer reach this object; it is not otherwise
            // disposed.
            oldManager.DownloadProgressChanged -= manager_DownloadProgressChanged;
            oldManager.NewMessagesReceived -= manager_NewMessagesReceived;
        }

        void OnDownloadProgressChanged(DownloadProgressChangedEventArgs args)
        {
            if (DownloadProgressChanged != null)
                DownloadProgressChanged(this, args);
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so filtering and
        /// MessageBrowser.Show may run off the UI thread.
        /// </summary>
        protected void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            manager.CheckMessages();
        }

        protected void manager_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            OnDownloadProgressChanged(e);
        }

        protected void manager_NewMessagesReceived(object sender, NewBackMessagesReceivedEventArgs e)
        {
            // A null batch is ignored. Nothing happens either when no browser is attached.
            if (e.ReceivedMessages == null)
                return;
            if (MessageBrowser != null)
            {
                int urgentCounter = 0;
                // Country and its nation id are read once per batch, so the registry is read at
                // most once per batch.
                string currentCountry = Country;
                string currentNationId = CountryId;
                var now = DateTime.Now;
                // true sorts before false, so urgent messages come first; OrderByDescending is
                // stable, so each group keeps its received order.
                var orderedMessages = e.ReceivedMessages.OrderByDescending(m => m.Urgent).ToList();
                foreach (var message in orderedMessages)
                {
                    // This is computed again per message because a shown message updates
                    // LastMessageDisplayTime. For example, with a one-hour MessageDisplayInterval,
                    // once one message shows, the rest of the batch is held back until a check an
                    // hour later.
                    var msgBlockInstanceStartTime = LastMessageDisplayTime != default(DateTime) ? LastMessageDisplayTime.Add(MessageDisplayInterval) : default(DateTime);
                    // A default Start or Stop means that side of the date window is open.
                    var showByDate = (message.Start == default(DateTime) || message.Start <= now) &&
                                        (message.Stop == default(DateTime) || message.Stop >= now) && (msgBlockInstanceStartTime == default(DateTime) || msgBlockInstanceStartTime <= now);
                    // The match is a case-sensitive substring test. For example, Countries "ru,us"
                    // matches Country "us" but not "US".
                    var showByCountry = string.IsNullOrEmpty(message.Countries) || message.Countries == "all" || message.Countries == "*" ||
                                            (currentNationId != null && message.Countries.Contains(currentNationId)) ||
                                            (currentCountry != null && message.Countries.Contains(currentCountry));
                    var displayed = (DisplayedMessages != null ) && DisplayedMessages.Contains(message.Id);

                    // The edition comes from the global FunctionalityManagementCore instance, not
                    // from VersionProvider.
                    var currentVersion = "Free";
                    if (FunctionalityManagementCore.Instance.Version == FunctionalityManagementCore.ApplicationVersion.Beta)
                       currentVersion = "Beta";
                    if (FunctionalityManagementCore.Instance.Version == FunctionalityManagementCore.ApplicationVersion.Plus)
                        currentVersion = "Plus";
                    // A comma-separated list must contain the edition exactly. For example,
                    // "Beta,Plus" hides the message from Free.
                    var versionAvailable = String.IsNullOrEmpty(message.Version) || message.Version.Split(Convert.ToChar(",")).Contains(currentVersion);
                    // bool.Parse throws on any text other than true or false, in any letter case.
                    var isFreeIfLatest = message.NotLatest != null && bool.Parse(message.NotLatest);
                    string latestVersion;
                    // The update check runs once per message.
                    var latestAvailable = AutoUpdateUtility.UpdateAvailable(VersionProvider.VersionNumber, out latestVersion);
                    // A message marked NotLatest shows only when an update is available. Unmarked
                    // messages always pass.
                    var isLatestMessageRestriction = !isFreeIfLatest || isFreeIfLatest && latestAvailable;
                    var majorVersionProp = message.Major == null ? "all" : message.Major.ToLower();
                    // A trailing "+" gives 1 and a trailing "-" gives -1. The suffix is removed
                    // before the comparison.
                    var majorSign = majorVersionProp.EndsWith("+") ? 1 : (majorVersionProp.EndsWith("-") ? -1 : 0);
                    var compareResult = 0;
                    if (majorVersionProp != "all")
                    {
                        if (majorSign != 0)
                            majorVersionProp = majorVersionProp.Substring(0, majorVersionProp.Length - 1);
                        compareResult = Utils.CompareAppVersions(VersionProvider.VersionNumber, majorVersionProp);
                    }
                    // The sign must equal the CompareAppVersions result. So "3+" needs a result of
                    // 1, "3-" needs -1, and a bare "3" needs 0.
                    var majorVersionRight = majorVersionProp == "all" || majorSign == compareResult;
                    // not urgent messaged shows only if no messages above
                    if ((urgentCounter == 0 || message.Urgent) && versionAvailable && showByCountry && showByDate && !displayed && majorVersionRight && isLatestMessageRestriction)
                    {
                        // Once any message is shown, only urgent ones can follow. Because urgent
                        // ones sort first, a non-urgent message appears only when nothing before
                        // it was shown.
                        urgentCounter += 1;
                        if (DisplayedMessages != null)
                            DisplayedMessages.Add(message.Id);
                        // Stamping the time here starts the MessageDisplayInterval block for the
                        // rest of this batch and for later checks.
                        LastMessageDisplayTime = now;
                        MessageBrowser.Show(message);
                    }
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        void OnPropertyChanged(string p)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(p));
        }

        /// <summary>
        /// Built from the current _broadcastLocation and subscribed to both events; DestoryManager
        /// removes exactly these two handlers.
        /// </summary>
        BroadcastManager CreateBackMessageManager()
        { 
            var mngr = new BroadcastManager(_broadcastLocation);
            mngr.DownloadProgressChanged += manager_DownloadProgressChanged;
            mngr.NewMessagesReceived += manager_NewMessagesReceived;
            return mngr;
        }
    }
}
