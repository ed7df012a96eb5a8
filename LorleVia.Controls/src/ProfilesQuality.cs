namespace LorleVia.Controls
{
    /// <summary>
    /// Quality captions of the profile tree (ConversionProfileGroups). They are used as Caption or
    /// as CaptionId; a CaptionId that is no resource key is shown as it stands.
    /// </summary>
    public static class ProfilesQuality
    {
        public const string UHD8K = "8K";
        public const string UHD = "4K";
        public const string FHD = "1080p / FHD";
        public const string HD = "720p / HD";
        public const string SD576 = "OutputGroup_DVD";
        public const string SD480 = "TV / VGA";
        public const string NHD = "360p";
        public const string QVGA = "Mobile / QVGA";
        public const string QCIF = "176x144";
        public const string SQCIF = "128x96";
    }
}
