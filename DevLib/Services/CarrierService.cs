using System.IO;

using DevLib.Utilities;

namespace DevLib.Services
{
    /// <summary>
    /// The bundle's own application (the carrier): where the setup installed it and how to start it.
    /// </summary>
    public class CarrierService
    {
        public string InstallFolder { get; set; }

        /// <summary>The program's file name without ".exe".</summary>
        public string AppFileName { get; set; }

        /// <summary>Extra arguments for the carrier's installer, chosen on the wizard pages.</summary>
        public string RuntimeInstallCommandLine { get; set; }

        public void LaunchCarrier(string arguments)
        {
            IOExtensions.Execute(Path.Combine(InstallFolder, AppFileName + ".exe"), arguments, InstallFolder, false, 0);
        }
    }
}
