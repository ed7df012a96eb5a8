using System;
using GAMeasurement;

namespace VD.Core
{
    /// <summary>
    /// Holds the single shared tracker instance. InitManager must run before Tracker is read.
    /// </summary>
    public class ApplicationTrackManager
    {
        /// <summary>
        /// Google Analytics identifier.
        /// </summary>
        private static string TRACKING_ID = "UA-00000000-1";

        private static ApplicationTracker instance;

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
    }
}
