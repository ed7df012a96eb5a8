namespace TelmeLin {
    using System;
    
    
    internal partial class Resources {
        
        internal static string OperationNotSupported {
            get {
                return ResourceManager.GetString("OperationNotSupported", resourceCulture);
            }
        }
        
        internal static string Options {
            get {
                return ResourceManager.GetString("Options", resourceCulture);
            }
        }
        
        internal static string OutputFolder {
            get {
                return ResourceManager.GetString("OutputFolder", resourceCulture);
            }
        }
        
        internal static string OutputFormat {
            get {
                return ResourceManager.GetString("OutputFormat", resourceCulture);
            }
        }
        
        internal static string OutputformatChangedTo {
            get {
                return ResourceManager.GetString("OutputformatChangedTo", resourceCulture);
            }
        }
        
        internal static string OutputFormats {
            get {
                return ResourceManager.GetString("OutputFormats", resourceCulture);
            }
        }
        
        internal static string OutputFormatsSettings {
            get {
                return ResourceManager.GetString("OutputFormatsSettings", resourceCulture);
            }
        }
        
        internal static string OutputType_Advanced {
            get {
                return ResourceManager.GetString("OutputType_Advanced", resourceCulture);
            }
        }
        
        internal static string OutputType_Favorites {
            get {
                return ResourceManager.GetString("OutputType_Favorites", resourceCulture);
            }
        }
        
        internal static string OutputType_Simple {
            get {
                return ResourceManager.GetString("OutputType_Simple", resourceCulture);
            }
        }
        
        internal static string PAL {
            get {
                return ResourceManager.GetString("PAL", resourceCulture);
            }
        }
        
        internal static string Part {
            get {
                return ResourceManager.GetString("Part", resourceCulture);
            }
        }
        
        internal static string PartialDownload {
            get {
                return ResourceManager.GetString("PartialDownload", resourceCulture);
            }
        }
        
        internal static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        internal static string Pause {
            get {
                return ResourceManager.GetString("Pause", resourceCulture);
            }
        }
        
        internal static string Play {
            get {
                return ResourceManager.GetString("Play", resourceCulture);
            }
        }
        
        internal static string PlaylistDownload {
            get {
                return ResourceManager.GetString("PlaylistDownload", resourceCulture);
            }
        }
        
        internal static string PlayListEmpty {
            get {
                return ResourceManager.GetString("PlayListEmpty", resourceCulture);
            }
        }
        
        internal static string PlaylistInfo {
            get {
                return ResourceManager.GetString("PlaylistInfo", resourceCulture);
            }
        }
        
        internal static string PlaylistReturn {
            get {
                return ResourceManager.GetString("PlaylistReturn", resourceCulture);
            }
        }
        
        internal static string PlayNow {
            get {
                return ResourceManager.GetString("PlayNow", resourceCulture);
            }
        }
        
        internal static string PlaySoundDownloadCompletion {
            get {
                return ResourceManager.GetString("PlaySoundDownloadCompletion", resourceCulture);
            }
        }
        
        internal static string PlaySoundError {
            get {
                return ResourceManager.GetString("PlaySoundError", resourceCulture);
            }
        }
        
        internal static string PlayTab {
            get {
                return ResourceManager.GetString("PlayTab", resourceCulture);
            }
        }
        
        internal static string Plus {
            get {
                return ResourceManager.GetString("Plus", resourceCulture);
            }
        }
        
        internal static string PlusSupport {
            get {
                return ResourceManager.GetString("PlusSupport", resourceCulture);
            }
        }
        
        internal static string Port {
            get {
                return ResourceManager.GetString("Port", resourceCulture);
            }
        }
        
        internal static string PostMessageCaption {
            get {
                return ResourceManager.GetString("PostMessageCaption", resourceCulture);
            }
        }
        
        internal static string PrefQuality {
            get {
                return ResourceManager.GetString("PrefQuality", resourceCulture);
            }
        }
        
        internal static string PremiumVersionOnly {
            get {
                return ResourceManager.GetString("PremiumVersionOnly", resourceCulture);
            }
        }
        
        internal static string Presentation {
            get {
                return ResourceManager.GetString("Presentation", resourceCulture);
            }
        }
        
        internal static string PreviousPage {
            get {
                return ResourceManager.GetString("PreviousPage", resourceCulture);
            }
        }
        
        internal static string PriorityIndex {
            get {
                return ResourceManager.GetString("PriorityIndex", resourceCulture);
            }
        }
        
        internal static string PrivacyPolicy {
            get {
                return ResourceManager.GetString("PrivacyPolicy", resourceCulture);
            }
        }
        
        internal static string ProblemToOpenWebSite {
            get {
                return ResourceManager.GetString("ProblemToOpenWebSite", resourceCulture);
            }
        }
        
        internal static string ProfileFileLocation {
            get {
                return ResourceManager.GetString("ProfileFileLocation", resourceCulture);
            }
        }
        
        internal static string ProfileName {
            get {
                return ResourceManager.GetString("ProfileName", resourceCulture);
            }
        }
        
        internal static string Progress {
            get {
                return ResourceManager.GetString("Progress", resourceCulture);
            }
        }
        
        internal static string ProxySettingsChange {
            get {
                return ResourceManager.GetString("ProxySettingsChange", resourceCulture);
            }
        }
        
        internal static string ProxyTestFailed {
            get {
                return ResourceManager.GetString("ProxyTestFailed", resourceCulture);
            }
        }
        
        internal static string ProxyTestSuccess {
            get {
                return ResourceManager.GetString("ProxyTestSuccess", resourceCulture);
            }
        }
        
        internal static string ProxyUser {
            get {
                return ResourceManager.GetString("ProxyUser", resourceCulture);
            }
        }
        
        internal static string PublishToFacebook {
            get {
                return ResourceManager.GetString("PublishToFacebook", resourceCulture);
            }
        }
        
        internal static string PurchasePremiumVersion {
            get {
                return ResourceManager.GetString("PurchasePremiumVersion", resourceCulture);
            }
        }
        
        internal static string PurchseLicense {
            get {
                return ResourceManager.GetString("PurchseLicense", resourceCulture);
            }
        }
        
        internal static string QualityOption4K {
            get {
                return ResourceManager.GetString("QualityOption4K", resourceCulture);
            }
        }
        
        internal static string QualityOptionHD {
            get {
                return ResourceManager.GetString("QualityOptionHD", resourceCulture);
            }
        }
        
        internal static string QualityOptionHQ {
            get {
                return ResourceManager.GetString("QualityOptionHQ", resourceCulture);
            }
        }
        
        internal static string QualityOptionStandard {
            get {
                return ResourceManager.GetString("QualityOptionStandard", resourceCulture);
            }
        }
        
        internal static string RefreshButton {
            get {
                return ResourceManager.GetString("RefreshButton", resourceCulture);
            }
        }
        
        internal static string Register {
            get {
                return ResourceManager.GetString("Register", resourceCulture);
            }
        }
        
        internal static string RegistrationComplete {
            get {
                return ResourceManager.GetString("RegistrationComplete", resourceCulture);
            }
        }
        
        internal static string RegProcessFailed {
            get {
                return ResourceManager.GetString("RegProcessFailed", resourceCulture);
            }
        }
        
        internal static string ReleaseNotes {
            get {
                return ResourceManager.GetString("ReleaseNotes", resourceCulture);
            }
        }
        
        internal static string RemoteProxyInfo {
            get {
                return ResourceManager.GetString("RemoteProxyInfo", resourceCulture);
            }
        }
        
        internal static string Rename {
            get {
                return ResourceManager.GetString("Rename", resourceCulture);
            }
        }
        
        internal static string ReportABug {
            get {
                return ResourceManager.GetString("ReportABug", resourceCulture);
            }
        }
        
        internal static string ReportAProblem {
            get {
                return ResourceManager.GetString("ReportAProblem", resourceCulture);
            }
        }
        
        internal static string ReportSentEvent {
            get {
                return ResourceManager.GetString("ReportSentEvent", resourceCulture);
            }
        }
        
        internal static string ResetFilter {
            get {
                return ResourceManager.GetString("ResetFilter", resourceCulture);
            }
        }
        
        internal static string RestorePositionOption {
            get {
                return ResourceManager.GetString("RestorePositionOption", resourceCulture);
            }
        }
        
        internal static string Resume {
            get {
                return ResourceManager.GetString("Resume", resourceCulture);
            }
        }
        
        internal static string Rewind {
            get {
                return ResourceManager.GetString("Rewind", resourceCulture);
            }
        }
        
        internal static string RewindTitle {
            get {
                return ResourceManager.GetString("RewindTitle", resourceCulture);
            }
        }
        
        internal static string RSSDownloadSince {
            get {
                return ResourceManager.GetString("RSSDownloadSince", resourceCulture);
            }
        }
        
        internal static string RSSNotDefinedWarning {
            get {
                return ResourceManager.GetString("RSSNotDefinedWarning", resourceCulture);
            }
        }
        
        internal static string RssProcessingError {
            get {
                return ResourceManager.GetString("RssProcessingError", resourceCulture);
            }
        }
        
        internal static string RSSSettings {
            get {
                return ResourceManager.GetString("RSSSettings", resourceCulture);
            }
        }
        
        internal static string RssTab {
            get {
                return ResourceManager.GetString("RssTab", resourceCulture);
            }
        }
        
        internal static string RSSUpdatedNotification {
            get {
                return ResourceManager.GetString("RSSUpdatedNotification", resourceCulture);
            }
        }
        
        internal static string RTMPDownloadFailed {
            get {
                return ResourceManager.GetString("RTMPDownloadFailed", resourceCulture);
            }
        }
        
        internal static string RtmpLimitedNotification {
            get {
                return ResourceManager.GetString("RtmpLimitedNotification", resourceCulture);
            }
        }
        
        internal static string RunOnLoad {
            get {
                return ResourceManager.GetString("RunOnLoad", resourceCulture);
            }
        }
        
        internal static string RunWhenSchedulerFinished {
            get {
                return ResourceManager.GetString("RunWhenSchedulerFinished", resourceCulture);
            }
        }
        
        internal static string SameFoldersWarning {
            get {
                return ResourceManager.GetString("SameFoldersWarning", resourceCulture);
            }
        }
        
        internal static string SampleRate {
            get {
                return ResourceManager.GetString("SampleRate", resourceCulture);
            }
        }
        
        internal static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        internal static string Saved {
            get {
                return ResourceManager.GetString("Saved", resourceCulture);
            }
        }
        
        internal static string SaveFileDialogTitle {
            get {
                return ResourceManager.GetString("SaveFileDialogTitle", resourceCulture);
            }
        }
        
        internal static string SaveImageDialogTitle {
            get {
                return ResourceManager.GetString("SaveImageDialogTitle", resourceCulture);
            }
        }
        
        internal static string SaveSelectedVideos {
            get {
                return ResourceManager.GetString("SaveSelectedVideos", resourceCulture);
            }
        }
        
        internal static string SaveSettings {
            get {
                return ResourceManager.GetString("SaveSettings", resourceCulture);
            }
        }
        
        internal static string ScheduleEnable {
            get {
                return ResourceManager.GetString("ScheduleEnable", resourceCulture);
            }
        }
        
        internal static string ScheduleFrom {
            get {
                return ResourceManager.GetString("ScheduleFrom", resourceCulture);
            }
        }
        
        internal static string SchedulerSettings {
            get {
                return ResourceManager.GetString("SchedulerSettings", resourceCulture);
            }
        }
        
        internal static string SchedulerTab {
            get {
                return ResourceManager.GetString("SchedulerTab", resourceCulture);
            }
        }
        
        internal static string SchedulerTypeAll {
            get {
                return ResourceManager.GetString("SchedulerTypeAll", resourceCulture);
            }
        }
        
        internal static string SchedulerTypeAuto {
            get {
                return ResourceManager.GetString("SchedulerTypeAuto", resourceCulture);
            }
        }
    }
}
