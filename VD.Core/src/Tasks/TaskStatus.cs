namespace VD.Core.Tasks
{
    public enum TaskStatus
    {
        /// <summary>Waiting to start, or at work.</summary>
        Preparing,
        /// <summary>Paused by the user.</summary>
        Suspending,
        /// <summary>Downloaded; the conversion that follows the download is not done yet.</summary>
        FinishedDownload,
        Completed,
        Failed,
        /// <summary>The address gives no video that can be downloaded.</summary>
        FailedValidation,
        Canceled
    }
}
