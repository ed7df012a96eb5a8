using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace DevLib.Utilities
{
    public static class IOExtensions
    {
        private static readonly ILogWriter _logWriter = new LogWriter();

        public static void DeleteFile(this string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                _logWriter.Warning($"Cannot delete {path}: {e.Message}");
            }
        }

        /// <summary>
        /// Runs a command line ("file" arguments). With waitForExit it returns only when the process
        /// has ended (onFinished with its standard error and exit code) or after the timeout, when the
        /// process is killed and onTimedOut is called; otherwise the wait runs in the background.
        /// </summary>
        public static void ExecuteCmd(string commandLine, Action<string, string, int> onFinished,
            Action<string> onTimedOut, string id, bool runElevated, bool waitForExit, int timeout)
        {
            SplitCommandLine(commandLine, out var fileName, out var arguments);
            var error = new StringBuilder();
            var process = Start(fileName, arguments, null, runElevated, !runElevated);
            if (!runElevated)
            {
                process.ErrorDataReceived += (sender, e) =>
                {
                    if (e.Data != null)
                    {
                        lock (error) error.AppendLine(e.Data);
                    }
                };
                process.BeginErrorReadLine();
            }

            Action wait = () =>
            {
                using (process)
                {
                    if (!process.WaitForExit(timeout))
                    {
                        try { process.Kill(); } catch (InvalidOperationException) { }
                        onTimedOut(id);
                        return;
                    }

                    process.WaitForExit();
                    string text;
                    lock (error) text = error.ToString().Trim();
                    onFinished(id, text, process.ExitCode);
                }
            };

            if (waitForExit)
            {
                wait();
            }
            else
            {
                ThreadPool.QueueUserWorkItem(state => wait());
            }
        }

        /// <summary>
        /// Starts a program and waits at most waitMilliseconds for it; true if it has ended by then.
        /// </summary>
        public static bool Execute(string fileName, string arguments, string workingDirectory, bool runElevated,
            int waitMilliseconds)
        {
            using (var process = Start(fileName, arguments, workingDirectory, runElevated, false))
            {
                return process.WaitForExit(waitMilliseconds);
            }
        }

        private static Process Start(string fileName, string arguments, string workingDirectory, bool runElevated,
            bool redirectError)
        {
            var info = new ProcessStartInfo(fileName, arguments ?? "") { WorkingDirectory = workingDirectory ?? "" };
            if (runElevated)
            {
                info.UseShellExecute = true;
                info.Verb = "runas";
            }
            else
            {
                info.UseShellExecute = false;
                info.CreateNoWindow = true;
                info.RedirectStandardError = redirectError;
            }

            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // A downloaded file has no execute bit on Unix; Windows runs it by its extension.
                chmod(fileName, 0x1ED /* 0755 */);
            }

            return Process.Start(info);
        }

        private static void SplitCommandLine(string commandLine, out string fileName, out string arguments)
        {
            commandLine = commandLine.Trim();
            var end = commandLine.StartsWith("\"") ? commandLine.IndexOf('"', 1) : commandLine.IndexOf(' ');
            if (end < 0)
            {
                fileName = commandLine.Trim('"');
                arguments = "";
                return;
            }

            fileName = commandLine.Substring(0, end).Trim('"');
            arguments = commandLine.Substring(end + 1).Trim();
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int chmod(string path, uint mode);
    }
}
