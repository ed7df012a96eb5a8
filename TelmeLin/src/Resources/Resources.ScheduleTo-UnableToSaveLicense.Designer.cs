namespace TelmeLin {
    internal partial class Resources {

        internal static string ScheduleTo {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ScheduleTo", resourceCulture);
            }
        }

        internal static string ScheduleWeekDays {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ScheduleWeekDays", resourceCulture);
            }
        }

        internal static string ScheduleWeekEnds {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ScheduleWeekEnds", resourceCulture);
            }
        }

        internal static string Search {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }

        internal static string SearchCompleted {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SearchCompleted", resourceCulture);
            }
        }

        internal static string SearchEmptyWarning {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SearchEmptyWarning", resourceCulture);
            }
        }

        internal static string SearchFilterWatermark {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SearchFilterWatermark", resourceCulture);
            }
        }

        internal static string SearchOptionKeyword {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SearchOptionKeyword", resourceCulture);
            }
        }

        internal static string SearchOptionMy {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SearchOptionMy", resourceCulture);
            }
        }

        internal static string SearchOptionMyFavorites {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SearchOptionMyFavorites", resourceCulture);
            }
        }

        internal static string SearchOptionMyHistory {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SearchOptionMyHistory", resourceCulture);
            }
        }

        internal static string SearchOptionMyLikes {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SearchOptionMyLikes", resourceCulture);
            }
        }

        internal static string SearchOptionMyPlaylists {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SearchOptionMyPlaylists", resourceCulture);
            }
        }

        internal static string SearchOptionMyUploads {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SearchOptionMyUploads", resourceCulture);
            }
        }

        internal static string SearchOptionPlaylist {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SearchOptionPlaylist", resourceCulture);
            }
        }

        internal static string SearchOptionUserID {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SearchOptionUserID", resourceCulture);
            }
        }

        internal static string SearchVideo {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SearchVideo", resourceCulture);
            }
        }

        internal static string SearchWatermark {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SearchWatermark", resourceCulture);
            }
        }

        internal static string SelectOutputDirectory {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SelectOutputDirectory", resourceCulture);
            }
        }

        internal static string Send {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Send", resourceCulture);
            }
        }

        internal static string SetFileDefault {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SetFileDefault", resourceCulture);
            }
        }

        internal static string Settings {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Settings", resourceCulture);
            }
        }

        internal static string SettingsExportError {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SettingsExportError", resourceCulture);
            }
        }

        internal static string SettingsExportSuccess {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SettingsExportSuccess", resourceCulture);
            }
        }

        internal static string SettingsImportError {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SettingsImportError", resourceCulture);
            }
        }

        internal static string SettingsImportSuccess {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SettingsImportSuccess", resourceCulture);
            }
        }

        internal static string SettingsSaved {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SettingsSaved", resourceCulture);
            }
        }

        internal static string ShareOnFacebook {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ShareOnFacebook", resourceCulture);
            }
        }

        internal static string ShortDescriptionOfProblem {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ShortDescriptionOfProblem", resourceCulture);
            }
        }

        internal static string ShowHideWindow {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ShowHideWindow", resourceCulture);
            }
        }

        internal static string ShowNotificationDownloadCompletion {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ShowNotificationDownloadCompletion", resourceCulture);
            }
        }

        internal static string ShowNotificationError {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ShowNotificationError", resourceCulture);
            }
        }

        internal static string ShowNotificationNewRSSDownloads {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ShowNotificationNewRSSDownloads", resourceCulture);
            }
        }

        internal static string ShowPartialFiles {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ShowPartialFiles", resourceCulture);
            }
        }

        internal static string ShowSaveConfirmation {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ShowSaveConfirmation", resourceCulture);
            }
        }

        internal static string Shutdown {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Shutdown", resourceCulture);
            }
        }

        internal static string ShutdownSchedulerWhenFinished {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ShutdownSchedulerWhenFinished", resourceCulture);
            }
        }

        internal static string ShutdownSpecification {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ShutdownSpecification", resourceCulture);
            }
        }

        internal static string Size {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Size", resourceCulture);
            }
        }

        internal static string SizeTo {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SizeTo", resourceCulture);
            }
        }

        internal static string Sleep {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Sleep", resourceCulture);
            }
        }

        internal static string SoundAsterisk {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SoundAsterisk", resourceCulture);
            }
        }

        internal static string SoundBeep {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SoundBeep", resourceCulture);
            }
        }

        internal static string SoundExclamation {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SoundExclamation", resourceCulture);
            }
        }

        internal static string SoundHand {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SoundHand", resourceCulture);
            }
        }

        internal static string SoundQuestion {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SoundQuestion", resourceCulture);
            }
        }

        internal static string Sounds {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Sounds", resourceCulture);
            }
        }

        internal static string SpecifiedPathNotExists {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SpecifiedPathNotExists", resourceCulture);
            }
        }

        internal static string SpecifyMergeFile {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SpecifyMergeFile", resourceCulture);
            }
        }

        internal static string SplashMessage {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SplashMessage", resourceCulture);
            }
        }

        internal static string Status {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }

        internal static string StepsDescriptionRequest {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("StepsDescriptionRequest", resourceCulture);
            }
        }

        internal static string StopButton {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("StopButton", resourceCulture);
            }
        }

        internal static string SubscribeToUpdates {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SubscribeToUpdates", resourceCulture);
            }
        }

        internal static string SubscribeToUpdatesFacebook {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SubscribeToUpdatesFacebook", resourceCulture);
            }
        }

        internal static string SubscribeToUpdatesTwitter {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SubscribeToUpdatesTwitter", resourceCulture);
            }
        }

        internal static string SuggestFeature {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SuggestFeature", resourceCulture);
            }
        }

        internal static string Support {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Support", resourceCulture);
            }
        }

        internal static string SystemInformationIncluded {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SystemInformationIncluded", resourceCulture);
            }
        }

        internal static string TakeSurvey {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("TakeSurvey", resourceCulture);
            }
        }

        internal static string TargetDevice {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("TargetDevice", resourceCulture);
            }
        }

        internal static string TaskAddedEvent {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("TaskAddedEvent", resourceCulture);
            }
        }

        internal static string TaskCanceledNotification {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("TaskCanceledNotification", resourceCulture);
            }
        }

        internal static string TaskErrorEvent {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("TaskErrorEvent", resourceCulture);
            }
        }

        internal static string TaskPriority {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("TaskPriority", resourceCulture);
            }
        }

        internal static string TaskPrioritySetDown {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("TaskPrioritySetDown", resourceCulture);
            }
        }

        internal static string TaskPrioritySetLow {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("TaskPrioritySetLow", resourceCulture);
            }
        }

        internal static string TaskPrioritySetTop {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("TaskPrioritySetTop", resourceCulture);
            }
        }

        internal static string TaskPrioritySetUp {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("TaskPrioritySetUp", resourceCulture);
            }
        }

        internal static string TaskRestarted {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("TaskRestarted", resourceCulture);
            }
        }

        internal static string TellYourFriends {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("TellYourFriends", resourceCulture);
            }
        }

        internal static string TestAllSites {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("TestAllSites", resourceCulture);
            }
        }

        internal static string TestProxySettings {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("TestProxySettings", resourceCulture);
            }
        }

        internal static string TestSitesMessage {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("TestSitesMessage", resourceCulture);
            }
        }

        internal static string TestSitesNotFound {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("TestSitesNotFound", resourceCulture);
            }
        }

        internal static string Thumbnail {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Thumbnail", resourceCulture);
            }
        }

        internal static string ThumbnailCreationException {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ThumbnailCreationException", resourceCulture);
            }
        }

        internal static string Time {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }

        internal static string To {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("To", resourceCulture);
            }
        }

        internal static string TVFormat {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("TVFormat", resourceCulture);
            }
        }

        internal static string TypeOfProblem {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("TypeOfProblem", resourceCulture);
            }
        }

        internal static string UnableToDeleteFolder {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("UnableToDeleteFolder", resourceCulture);
            }
        }

        internal static string UnableToGetDataFrom {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("UnableToGetDataFrom", resourceCulture);
            }
        }

        internal static string UnableToGetTitle {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("UnableToGetTitle", resourceCulture);
            }
        }

        internal static string UnableToObtainInitialInfo {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("UnableToObtainInitialInfo", resourceCulture);
            }
        }

        internal static string UnableToPlayFile {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("UnableToPlayFile", resourceCulture);
            }
        }

        internal static string UnableToRestoreSettings {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("UnableToRestoreSettings", resourceCulture);
            }
        }

        internal static string UnableToSaveLicense {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("UnableToSaveLicense", resourceCulture);
            }
        }
    }
}
