using VD.Core.Instrumentation;

namespace VD.Core
{
    public enum UserActions
    {
        Init
    }

    /// <summary>
    /// Records what the user does, with the application version, in the trace.
    /// </summary>
    public class ActivityMonitor
    {
        private static readonly ActivityMonitor instance = new ActivityMonitor();

        public static ActivityMonitor Instance
        {
            get { return instance; }
        }

        public string Version { get; set; }

        public void LogUserAction(UserActions action)
        {
            Logger.Instance.Trace(string.Format("User action {0} (version {1})", action, Version));
        }
    }
}
