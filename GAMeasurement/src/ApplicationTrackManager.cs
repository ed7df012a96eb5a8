using System;
using GAMeasurement.Payloads;

namespace GAMeasurement
{
    /// <summary>
    /// Holds the single shared tracker instance. Instance initializes it on first use; otherwise
    /// InitManager must run before Tracker is read.
    /// </summary>
    public class ApplicationTrackManager
    {
        /// <summary>
        /// Google Analytics identifier.
        /// </summary>
        private static string TRACKING_ID = "UA-00000000-1";

        private static ApplicationTracker instance;

        private static ApplicationTrackManager manager;

        /// <summary>
        /// Gets the shared manager, initializing the tracker on first use.
        /// </summary>
        public static ApplicationTrackManager Instance
        {
            get
            {
                if (manager == null)
                {
                    InitManager();
                    manager = new ApplicationTrackManager();
                }
                return manager;
            }
        }

        /// <summary>
        /// Gets the application tracker instance for sending statistics to TelmeLin analytics.
        /// </summary>
        public static ApplicationTracker Tracker
        {
            get
            {
                if (instance == null)
                    throw new Exception("Tracker was not initialized");
                return instance;
            }
        }

        /// <summary>
        /// Initializes application tacker manager. Should be called at the begininning of the application.
        /// </summary>
        public static void InitManager()
        {
            // Calling this again replaces the instance, and anything still queued on the old
            // instance is left behind. The client ID is derived from the OS, machine and user, so
            // it is the same on every run.
            instance = new ApplicationTracker(TRACKING_ID, Utils.GetClientID(), "TelmeLin");
        }

        public void StartSession()
        {
            Tracker.PostData(new SessionControlPayload { Operation = SessionControlPayload.SessionOperation.start });
        }

        public void EndSession()
        {
            Tracker.PostData(new SessionControlPayload { Operation = SessionControlPayload.SessionOperation.end });
        }

        public void LogEvent(string category, string action, string label)
        {
            Tracker.PostData(new EventTrackingPayload { Category = category, Action = action, Label = label });
        }

        public void LogScreen(string name, int width, int height)
        {
            Tracker.PostData(new AppScreenTrackingPayload
            {
                AppName = Tracker.ApplicationName,
                ScreenName = name,
                ViewportSize = String.Format("{0}x{1}", width, height)
            });
        }
    }
}
