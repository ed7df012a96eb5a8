using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using VD.Core.Instrumentation;

namespace VD.Core
{
    /// <summary>
    /// System helpers: the user's country, the shell, power states, versions and file names.
    /// Partial: the video helpers live with the video code.
    /// </summary>
    public static partial class Utils
    {
        private static string country;

        /// <summary>
        /// The two-letter code of the user's country: looked up from the public IP address once,
        /// else the region of the system.
        /// </summary>
        public static string Country
        {
            get
            {
                if (country == null)
                {
                    string code = null;
                    try
                    {
                        var ip = Ip2coutry.PublicIpAddress;
                        code = string.IsNullOrEmpty(ip) ? null : Ip2coutry.Ip2Country(ip);
                        if (code != null)
                            code = new RegionInfo(code).TwoLetterISORegionName;
                    }
                    catch (Exception ex)
                    {
                        Logger.Instance.DebugException("Country lookup failed", ex);
                        code = null;
                    }
                    country = code ?? RegionInfo.CurrentRegion.TwoLetterISORegionName;
                }
                return country;
            }
        }

        /// <summary>
        /// Opens a document or URL with the program the shell associates with it.
        /// </summary>
        public static void OpenByShell(string target)
        {
            Process.Start(new ProcessStartInfo(target) { UseShellExecute = true });
        }

        public static void ShutDownPC()
        {
            Process.Start(new ProcessStartInfo("shutdown", "/s /t 0") { UseShellExecute = false, CreateNoWindow = true });
        }

        public static void SleepPC()
        {
            System.Windows.Forms.Application.SetSuspendState(System.Windows.Forms.PowerState.Suspend, false, false);
        }

        public static void HibernatePC()
        {
            System.Windows.Forms.Application.SetSuspendState(System.Windows.Forms.PowerState.Hibernate, false, false);
        }

        /// <summary>
        /// Compares a version with a version pattern over the parts the pattern has, so that
        /// ("3.2.5", "3.2") gives 0, ("3.3.0", "3.2") gives 1 and ("3.1.9", "3.2") gives -1.
        /// Numeric parts compare as numbers, others as text; a missing part counts as 0.
        /// </summary>
        public static int CompareAppVersions(string version, string pattern)
        {
            var left = (version ?? string.Empty).Split('.');
            var right = (pattern ?? string.Empty).Split('.');
            for (int i = 0; i < right.Length; i++)
            {
                var a = i < left.Length ? left[i].Trim() : "0";
                var b = right[i].Trim();
                int x, y;
                int result = int.TryParse(a, out x) && int.TryParse(b, out y)
                    ? x.CompareTo(y)
                    : string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
                if (result != 0)
                    return Math.Sign(result);
            }
            return 0;
        }

        /// <summary>
        /// Makes a file name of a text: characters that a file name can't hold are removed.
        /// </summary>
        public static string FormatFileName(string name)
        {
            if (name == null)
                return null;
            var invalid = Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }).ToArray();
            return new string(name.Where(c => !invalid.Contains(c)).ToArray()).Trim();
        }

        /// <summary>
        /// The path, or, while that file exists (or taken says the name is taken), the path with " (n)" added to its name.
        /// </summary>
        internal static string UniqueFile(string path, Func<string, bool> taken = null)
        {
            string dir = Path.GetDirectoryName(path), name = Path.GetFileNameWithoutExtension(path), ext = Path.GetExtension(path);
            for (int i = 1; File.Exists(path) || (taken != null && taken(path)); i++)
                path = Path.Combine(dir, string.Format("{0} ({1}){2}", name, i, ext));
            return path;
        }
    }
}
