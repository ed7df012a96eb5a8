using Microsoft.Win32;

namespace DevLib.Services
{
    public interface IOfferValidatorService
    {
        bool IsOfferInstalled(string registryName);
    }

    public class OfferValidatorService : IOfferValidatorService
    {
        private const string UninstallKey = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\";

        /// <summary>
        /// True if the offer's key is in Add/Remove programs (HKLM 64/32-bit or HKCU).
        /// </summary>
        public bool IsOfferInstalled(string registryName)
        {
            if (string.IsNullOrEmpty(registryName))
            {
                return false;
            }

            foreach (var hive in new[] { RegistryHive.LocalMachine, RegistryHive.CurrentUser })
            {
                foreach (var view in new[] { RegistryView.Registry64, RegistryView.Registry32 })
                {
                    using (var root = RegistryKey.OpenBaseKey(hive, view))
                    using (var key = root.OpenSubKey(UninstallKey + registryName))
                    {
                        if (key != null)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }
}
