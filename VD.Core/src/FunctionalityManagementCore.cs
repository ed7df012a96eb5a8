using System;
using System.Reflection;
using System.Text;
using Microsoft.Win32;
using VD.Core.Instrumentation;
using VD.Core.Interfaces;

namespace VD.Core
{
    /// <summary>
    /// The licence checks. The licence code is stored as HKCU Software\TelmeLin, value License
    /// (UTF-8 bytes, written by the Registrator and TelmeLinUtility programs). The scheme that
    /// would validate a code is not part of this code, so every code is refused: the application
    /// stays unregistered and the limited functions stay unavailable.
    /// Also gives the version of the host program.
    /// </summary>
    public class FunctionalityManagementCore : IVersionProvider
    {
        public enum ApplicationVersion
        {
            FreeVersion,
            Beta,
            Plus
        }

        public enum LimitedFunctions
        {
            Undefined,
            History,
            RSS,
            Disk,
            Burn,
            PlusFeatures,
            Proxy,
            Scheduler,
            Scheduling,
            TraceMode
        }

        private const string REGISTRY_KEY = @"Software\TelmeLin";
        private const string REGISTRY_VALUE = "License";
        private static readonly FunctionalityManagementCore instance = new FunctionalityManagementCore();

        public static FunctionalityManagementCore Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The program whose licence is checked.
        /// </summary>
        public Assembly HostAssembly { get; set; }

        /// <summary>
        /// The version of the host program, null until it is set.
        /// </summary>
        public string VersionNumber
        {
            get { return HostAssembly == null ? null : HostAssembly.GetName().Version.ToString(); }
        }

        /// <summary>
        /// True when the stored licence code is valid.
        /// </summary>
        public bool IsRegistered
        {
            get
            {
                var code = StoredLicense;
                return code != null && IsValid(code);
            }
        }

        /// <summary>
        /// True when the stored code is a licence of an older version that must be exchanged.
        /// Telling one needs the licence scheme, which this code lacks.
        /// </summary>
        public bool IsOldLicense
        {
            get { return false; }
        }

        public ApplicationVersion Version
        {
            get { return IsRegistered ? ApplicationVersion.Plus : ApplicationVersion.FreeVersion; }
        }

        /// <summary>
        /// Tells the user that a function needs a licence (function, owner window). The host
        /// program sets it: the dialog is a window, and this assembly stays free of WPF.
        /// </summary>
        public Action<LimitedFunctions, object> LicenseRequiredNotice { get; set; }

        /// <summary>
        /// Whether a limited function may be used: only with a valid licence. When it is refused
        /// and showDialog is set, LicenseRequiredNotice tells the user, over owner.
        /// </summary>
        public bool CheckAvailability(LimitedFunctions function, bool showDialog, object owner = null)
        {
            bool available = function == LimitedFunctions.Undefined || IsRegistered;
            if (!available && showDialog && LicenseRequiredNotice != null)
                LicenseRequiredNotice(function, owner);
            return available;
        }

        /// <summary>
        /// Checks a licence key that the user entered; true when it is valid.
        /// </summary>
        /// <exception cref="InvalidLicenseException">The key is not valid.</exception>
        public bool ValidateLicense(string key)
        {
            if (string.IsNullOrEmpty(key) || !IsValid(key))
                throw new InvalidLicenseException("The license key is not valid.");
            return true;
        }

        /// <summary>
        /// The licence scheme is not in this code: no key is valid.
        /// </summary>
        private static bool IsValid(string key)
        {
            return false;
        }

        private static string StoredLicense
        {
            get
            {
                try
                {
                    using (var key = Registry.CurrentUser.OpenSubKey(REGISTRY_KEY))
                    {
                        var value = key == null ? null : key.GetValue(REGISTRY_VALUE);
                        return value is byte[] ? Encoding.UTF8.GetString((byte[])value) : value as string;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Instance.DebugException("Unable to read the license", ex);
                    return null;
                }
            }
        }
    }
}
