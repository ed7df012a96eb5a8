namespace OfferServiceSDK.WizardFramework {
    /// <summary>
    /// Install x86 or x64 or AnyCPU Applicatino
    /// </summary>
    public enum CPUConfigurationEnum {
        /// <summary>
        /// x86 CPU Configuration
        /// </summary>
        X86,

        /// <summary>
        /// x64 CPU Configuration
        /// </summary>
        X64,

        /// <summary>
        /// CPU Configuration
        /// </summary>
        AnyCPU
    }
    /// <summary>
    /// Offer type EXE or MSI
    /// </summary>
    public enum CarrierFileTypeEnum {
        /// <summary>
        /// EXE File type
        /// </summary>
        EXE,
        /// <summary>
        /// MSI File type
        /// </summary>
        MSI
    }
    /// <summary>
    /// Tells whether an installed offer is tracked by a registry entry or by a file. Members take
    /// implicit values (Registry 0, File 1), so reordering changes any stored numeric value.
    /// </summary>
    public enum InstallTrackEnum {
        Registry,
        File
    }
}
