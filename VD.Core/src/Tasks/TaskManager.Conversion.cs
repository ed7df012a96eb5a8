using System.ComponentModel;
using System.IO;

namespace VD.Core.Tasks
{
    /// <summary>
    /// The conversions: of given files (the /file command line) and
    /// of a download whose output profile asks for one.
    /// </summary>
    public partial class TaskManager
    {
        /// <summary>
        /// Adds one conversion task per file into the profile's format.
        /// </summary>
        public void AddConversionTasks(string[] paths, VideoConversionProfile profile)
        {
            foreach (var path in paths)
                AddTask(new ConversionTask(path, profile));
        }

        /// <summary>
        /// Converts the downloaded file when the download's profile has a format; the download
        /// ends with the conversion (Completed with the converted file as its file, Failed, or
        /// Canceled). The conversion counts as the task manager's work while it runs.
        /// </summary>
        partial void OnDownloadFinished(DownloadTask task, ref bool converting)
        {
            if (task.OutputProfile == null || !task.OutputProfile.RequiresConversion)
                return;
            converting = true;
            var conversion = new ConversionTask(task.SpecifiedTargetFile, task.OutputProfile) { Download = task };
            task.Conversion = conversion;
            conversion.PropertyChanged += Task_PropertyChanged;
            conversion.Ended += (sender, e) =>
            {
                if (conversion.Status == TaskStatus.Completed)
                {
                    task.SpecifiedTargetFile = conversion.SpecifiedTargetFile;
                    task.FileName = Path.GetFileName(conversion.SpecifiedTargetFile);
                }
                task.Status = conversion.Status;
            };
            // The download takes FinishedDownload once this returns; the conversion starts then, so
            // that its end comes after it.
            PropertyChangedEventHandler downloaded = null;
            downloaded = (sender, e) =>
            {
                if (e.PropertyName != "Status" || task.Status != TaskStatus.FinishedDownload)
                    return;
                task.PropertyChanged -= downloaded;
                conversion.Start();
            };
            task.PropertyChanged += downloaded;
        }
    }
}
