using System;

namespace VD.Core.Video.Impl
{
    /// <summary>
    /// A video site or media server answered with an error or with a page the handler cannot read.
    /// </summary>
    [Serializable]
    public class VideoServerException : Exception
    {
        public VideoServerException(string message) : base(message)
        {
        }

        public VideoServerException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
