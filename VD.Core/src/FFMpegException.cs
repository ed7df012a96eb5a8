using System;

namespace VD.Core
{
    /// <summary>
    /// ffmpeg failed on a conversion: ConversionParameters are the arguments it ran with, FFmpegLog
    /// what it wrote (the events list shows both).
    /// </summary>
    [Serializable]
    public class FFMpegException : TelmeLinException
    {
        public FFMpegException(string message, string conversionParameters, string ffmpegLog) : base(message)
        {
            ConversionParameters = conversionParameters;
            FFmpegLog = ffmpegLog;
        }

        public string ConversionParameters { get; private set; }

        public string FFmpegLog { get; private set; }
    }
}
