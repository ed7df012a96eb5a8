namespace TelmeLin {
    using System;
    
    
    internal partial class Resources {        
        
        internal static string ConcurrentConversionsClarification {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ConcurrentConversionsClarification", resourceCulture);
            }
        }

        internal static string ConcurrentDownloadsAmount {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ConcurrentDownloadsAmount", resourceCulture);
            }
        }

        internal static string ConcurrentDownloadsClarification {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ConcurrentDownloadsClarification", resourceCulture);
            }
        }

        internal static string Connect {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Connect", resourceCulture);
            }
        }

        internal static string Connected {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Connected", resourceCulture);
            }
        }

        internal static string Connections {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Connections", resourceCulture);
            }
        }

        internal static string ConnectionSettings {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ConnectionSettings", resourceCulture);
            }
        }

        internal static string ConnectionSettings1 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ConnectionSettings1", resourceCulture);
            }
        }

        internal static string ConnectionTimeout {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ConnectionTimeout", resourceCulture);
            }
        }

        internal static string ContactUs {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ContactUs", resourceCulture);
            }
        }

        internal static string Contribute {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Contribute", resourceCulture);
            }
        }

        internal static string ConversionCompleted {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ConversionCompleted", resourceCulture);
            }
        }

        internal static string ConversionCompletedEvent {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ConversionCompletedEvent", resourceCulture);
            }
        }

        internal static string ConversionErrorOccured {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ConversionErrorOccured", resourceCulture);
            }
        }

        internal static string ConversionFailedEvent {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ConversionFailedEvent", resourceCulture);
            }
        }

        internal static string ConversionProfileLoadException {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ConversionProfileLoadException", resourceCulture);
            }
        }

        internal static string Convert {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Convert", resourceCulture);
            }
        }

        internal static string ConvertFile {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ConvertFile", resourceCulture);
            }
        }

        internal static string ConvertionScheduler {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ConvertionScheduler", resourceCulture);
            }
        }

        internal static string ConvertTab {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ConvertTab", resourceCulture);
            }
        }

        internal static string ConvertWatermark {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ConvertWatermark", resourceCulture);
            }
        }

        internal static string Copy {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }

        internal static string CopyMenu {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("CopyMenu", resourceCulture);
            }
        }

        internal static string CopyrightProtectionNotification {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("CopyrightProtectionNotification", resourceCulture);
            }
        }

        internal static string CopyToClipboard {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("CopyToClipboard", resourceCulture);
            }
        }

        internal static string CopyURLToClipboard {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("CopyURLToClipboard", resourceCulture);
            }
        }

        internal static string Created {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Created", resourceCulture);
            }
        }

        internal static string Cropping {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Cropping", resourceCulture);
            }
        }

        internal static string CroppingBottom {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("CroppingBottom", resourceCulture);
            }
        }

        internal static string CroppingLeft {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("CroppingLeft", resourceCulture);
            }
        }

        internal static string CroppingRight {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("CroppingRight", resourceCulture);
            }
        }

        internal static string CroppingTop {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("CroppingTop", resourceCulture);
            }
        }

        internal static string Daily {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Daily", resourceCulture);
            }
        }

        internal static string DateAdded {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DateAdded", resourceCulture);
            }
        }

        internal static string DefaultAVIcodec {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DefaultAVIcodec", resourceCulture);
            }
        }

        internal static string DefaultFeedName {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DefaultFeedName", resourceCulture);
            }
        }

        internal static string DefaultProfileName {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DefaultProfileName", resourceCulture);
            }
        }

        internal static string Delete {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }

        internal static string DeleteFileConfirmation {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DeleteFileConfirmation", resourceCulture);
            }
        }

        internal static string DeleteFolderConfirmation {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DeleteFolderConfirmation", resourceCulture);
            }
        }

        internal static string DeleteFromDisk {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DeleteFromDisk", resourceCulture);
            }
        }

        internal static string DeleteFromList {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DeleteFromList", resourceCulture);
            }
        }

        internal static string DeleteTaskConfirmation {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DeleteTaskConfirmation", resourceCulture);
            }
        }

        internal static string DeleteTasksConfirmation {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DeleteTasksConfirmation", resourceCulture);
            }
        }

        internal static string DeletionConfirmation {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DeletionConfirmation", resourceCulture);
            }
        }

        internal static string Description {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }

        internal static string Device {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Device", resourceCulture);
            }
        }

        internal static string Dimensions {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Dimensions", resourceCulture);
            }
        }

        internal static string Disabled {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Disabled", resourceCulture);
            }
        }

        internal static string Disconnect {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Disconnect", resourceCulture);
            }
        }

        internal static string Disconnected {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Disconnected", resourceCulture);
            }
        }

        internal static string DiscTitle {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DiscTitle", resourceCulture);
            }
        }

        internal static string Disk {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Disk", resourceCulture);
            }
        }

        internal static string DiskNotSupported {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DiskNotSupported", resourceCulture);
            }
        }

        internal static string DisplayEventsList {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DisplayEventsList", resourceCulture);
            }
        }

        internal static string DisplaySidebar {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DisplaySidebar", resourceCulture);
            }
        }

        internal static string Documentation {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Documentation", resourceCulture);
            }
        }

        internal static string Done {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Done", resourceCulture);
            }
        }

        internal static string Download {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Download", resourceCulture);
            }
        }

        internal static string DownloadAddedEvent {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DownloadAddedEvent", resourceCulture);
            }
        }

        internal static string DownloadAgain {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DownloadAgain", resourceCulture);
            }
        }

        internal static string DownloadButton {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DownloadButton", resourceCulture);
            }
        }

        internal static string DownloadCompleted {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DownloadCompleted", resourceCulture);
            }
        }

        internal static string DownloadCompletedEvent0 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DownloadCompletedEvent0", resourceCulture);
            }
        }

        internal static string DownloadCompletedEvent1 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DownloadCompletedEvent1", resourceCulture);
            }
        }

        internal static string DownloadFeedAutomatically {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DownloadFeedAutomatically", resourceCulture);
            }
        }

        internal static string DownloadFeedAutomaticallyError {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DownloadFeedAutomaticallyError", resourceCulture);
            }
        }

        internal static string DownloadingError {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DownloadingError", resourceCulture);
            }
        }

        internal static string DownloadingPleaseWait {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DownloadingPleaseWait", resourceCulture);
            }
        }

        internal static string DownloadLatestVersion {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DownloadLatestVersion", resourceCulture);
            }
        }

        internal static string DownloadScheduler {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DownloadScheduler", resourceCulture);
            }
        }

        internal static string DownloadSelectedVideos {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DownloadSelectedVideos", resourceCulture);
            }
        }

        internal static string DownloadSettings {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DownloadSettings", resourceCulture);
            }
        }

        internal static string DownloadsTab {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DownloadsTab", resourceCulture);
            }
        }

        internal static string DownloadURLField {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DownloadURLField", resourceCulture);
            }
        }

        internal static string DownloadVideo {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DownloadVideo", resourceCulture);
            }
        }

        internal static string Duration {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Duration", resourceCulture);
            }
        }

        internal static string DVD {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DVD", resourceCulture);
            }
        }

        internal static string DVDAuthoringStarted {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DVDAuthoringStarted", resourceCulture);
            }
        }

        internal static string DVDAuthorNotFound {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DVDAuthorNotFound", resourceCulture);
            }
        }

        internal static string DVDBurnException {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DVDBurnException", resourceCulture);
            }
        }

        internal static string DVDBurningCompleted {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DVDBurningCompleted", resourceCulture);
            }
        }

        internal static string DVDBurningFailed {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DVDBurningFailed", resourceCulture);
            }
        }

        internal static string DVDBurningStarted {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DVDBurningStarted", resourceCulture);
            }
        }

        internal static string DVDEmptyWarning {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DVDEmptyWarning", resourceCulture);
            }
        }

        internal static string DVDFormatingError {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DVDFormatingError", resourceCulture);
            }
        }

        internal static string DVDImageError {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DVDImageError", resourceCulture);
            }
        }

        internal static string DVDImageTooBig {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DVDImageTooBig", resourceCulture);
            }
        }
    }
}
