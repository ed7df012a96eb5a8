namespace VD.Core.DVDBurning
{
    /// <summary>
    /// A video file on the list of a DVD to burn, at its place (OrderIndex) on the disc.
    /// </summary>
    public class BurnItem
    {
        public string FileName { get; set; }

        public int OrderIndex { get; set; }
    }
}
