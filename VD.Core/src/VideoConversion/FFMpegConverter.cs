using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using VD.Core.Instrumentation;

namespace VD.Core.VideoConversion
{
    /// <summary>
    /// Runs ffmpeg (beside the program, else on PATH) to write a file in a profile's format: the
    /// container follows the target's extension, with the profile's picture size and sound bit
    /// rate; an audio-only profile drops the picture.
    /// </summary>
    internal class FFMpegConverter
    {
        private static readonly Regex DurationPattern = new Regex(@"Duration: (\d+):(\d+):(\d+\.\d+)");
        private static readonly Regex TimePattern = new Regex(@"time=(\d+):(\d+):(\d+\.\d+)");
        private Process process;
        private bool canceled;

        /// <summary>
        /// Raised with the done part in percent as ffmpeg reports its position.
        /// </summary>
        public event Action<int> ProgressChanged;

        public static string FindFFMpeg()
        {
            var dirs = (Environment.GetEnvironmentVariable("PATH") ?? string.Empty).Split(Path.PathSeparator);
            foreach (var dir in new[] { AppDomain.CurrentDomain.BaseDirectory }.Concat(dirs))
            {
                foreach (var name in new[] { "ffmpeg.exe", "ffmpeg" })
                {
                    if (dir.Length > 0 && File.Exists(Path.Combine(dir, name)))
                        return Path.Combine(dir, name);
                }
            }
            return null;
        }

        /// <summary>
        /// The target beside the source, with the profile's extension; " (n)" is added to the name
        /// while that file exists (or is the source).
        /// </summary>
        public static string GetTargetFile(string sourceFile, VideoConversionProfile profile)
        {
            return Utils.UniqueFile(Path.ChangeExtension(sourceFile, profile.FileFormat));
        }

        public static string GetParameters(string sourceFile, string targetFile, VideoConversionProfile profile)
        {
            var sb = new StringBuilder("-y -nostdin -i \"" + sourceFile + "\"");
            if (profile.AudioOnly)
                sb.Append(" -vn");
            else if (profile.Width > 0 && profile.Height > 0)
                sb.AppendFormat(" -s {0}x{1}", profile.Width, profile.Height);
            // 3gp's default codecs fail here: Debian's ffmpeg has no AMR encoder, and h263 takes
            // only a few picture sizes.
            if (string.Equals(profile.FileFormat, ".3gp", StringComparison.OrdinalIgnoreCase))
                sb.Append(" -c:v mpeg4 -c:a aac");
            if (profile.AudioBitrate > 0)
                sb.AppendFormat(" -b:a {0}k", profile.AudioBitrate);
            return sb.Append(" \"" + targetFile + "\"").ToString();
        }

        /// <summary>
        /// Converts sourceFile into targetFile; false when Cancel stopped it. A failing ffmpeg
        /// throws FFMpegException with its parameters and log; no ffmpeg throws TelmeLinException.
        /// </summary>
        public bool Convert(string sourceFile, string targetFile, VideoConversionProfile profile)
        {
            string ffmpeg = FindFFMpeg();
            if (ffmpeg == null)
                throw new TelmeLinException("ffmpeg was not found beside the program or on PATH");

            string parameters = GetParameters(sourceFile, targetFile, profile);
            Logger.Instance.Trace("Conversion: " + ffmpeg + " " + parameters);
            var log = new StringBuilder();
            double duration = 0;
            var info = new ProcessStartInfo(ffmpeg, parameters)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardError = true
            };
            Process p;
            lock (this)
            {
                if (canceled)
                    return false;
                p = process = Process.Start(info);
            }
            string line;
            // ffmpeg ends its progress lines with '\r'; ReadLine splits on it too.
            while ((line = p.StandardError.ReadLine()) != null)
            {
                log.AppendLine(line);
                var match = DurationPattern.Match(line);
                if (match.Success && duration == 0)
                    duration = Seconds(match);
                match = TimePattern.Match(line);
                if (match.Success && duration > 0 && ProgressChanged != null)
                    ProgressChanged((int)Math.Min(100, Seconds(match) * 100 / duration));
            }
            p.WaitForExit();
            lock (this)
            {
                process = null;
            }
            int exitCode = p.ExitCode;
            p.Dispose();
            if (canceled)
            {
                if (File.Exists(targetFile))
                    File.Delete(targetFile);
                return false;
            }
            if (exitCode != 0)
                throw new FFMpegException(string.Format("Conversion of {0} failed (ffmpeg exit code {1})",
                    Path.GetFileName(sourceFile), exitCode), parameters, log.ToString());
            return true;
        }

        public void Cancel()
        {
            lock (this)
            {
                canceled = true;
                if (process == null)
                    return;
                try
                {
                    process.Kill();
                }
                catch (InvalidOperationException)
                {
                    // It has ended already.
                }
            }
        }

        private static double Seconds(Match match)
        {
            return int.Parse(match.Groups[1].Value) * 3600 + int.Parse(match.Groups[2].Value) * 60 +
                double.Parse(match.Groups[3].Value, CultureInfo.InvariantCulture);
        }
    }
}
