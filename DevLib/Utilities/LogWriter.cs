using System;
using System.Diagnostics;

namespace DevLib.Utilities
{
    public interface ILogWriter
    {
        void Info(string message);
        void Warning(string message);
        void Error(string message);
        void Error(Exception exception);
    }

    /// <summary>
    /// Writes the log through System.Diagnostics.Trace (listeners come from the app's config).
    /// </summary>
    public class LogWriter : ILogWriter
    {
        public void Info(string message)
        {
            Trace.TraceInformation(message);
        }

        public void Warning(string message)
        {
            Trace.TraceWarning(message);
        }

        public void Error(string message)
        {
            Trace.TraceError(message);
        }

        public void Error(Exception exception)
        {
            Trace.TraceError(exception.ToString());
        }
    }
}
