using System;
using System.IO;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace VD.Core.Instrumentation
{
    /// <summary>
    /// The application's trace: writes to trace.log in the user's settings folder. Only fatal
    /// errors are written until EnableTraceMode turns on everything down to trace level. The
    /// NLog loggers of the plug-ins write to the same file.
    /// </summary>
    public class Logger
    {
        private static readonly Logger instance = new Logger();
        private readonly NLog.Logger logger;
        private readonly LoggingRule rule;

        private Logger()
        {
            var config = new LoggingConfiguration();
            var file = new FileTarget("trace")
            {
                FileName = Path.Combine(Settings.ApplicationSettings.SettingsFolder, "trace.log"),
                Layout = "${longdate} ${level:uppercase=true} ${message} ${exception:format=tostring}"
            };
            config.AddTarget(file);
            rule = new LoggingRule("*", LogLevel.Fatal, file);
            config.LoggingRules.Add(rule);
            LogManager.Configuration = config;
            logger = LogManager.GetLogger("TelmeLin");
        }

        public static Logger Instance
        {
            get { return instance; }
        }

        public void EnableTraceMode()
        {
            rule.EnableLoggingForLevels(LogLevel.Trace, LogLevel.Fatal);
            LogManager.ReconfigExistingLoggers();
        }

        public void Trace(string message)
        {
            logger.Trace(message);
        }

        public void TraceException(string message, Exception ex)
        {
            logger.Trace(ex, message);
        }

        public void DebugException(string message, Exception ex)
        {
            logger.Debug(ex, message);
        }

        public void FatalException(string message, Exception ex)
        {
            logger.Fatal(ex, message);
        }
    }
}
