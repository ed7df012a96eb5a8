namespace VD.Core
{
    public enum VideoStreamTypes
    {
        MP4,
        FLV,
        WebM,
        Mobile,
        MP3
    }

    /// <summary>
    /// A stream quality level; ResourceLocation.VideoStreamQuality holds its number.
    /// </summary>
    public enum VideoQuality
    {
    }
}
