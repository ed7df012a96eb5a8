namespace TelmeLin {
    internal partial class Resources {
        
        internal static string DVDSizeEstimationToolTip {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(21392), resourceCulture);
            }
        }
        
        internal static string DVDVideoAuthoringError {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(21444), resourceCulture);
            }
        }
        
        internal static string DVDWrtingError {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(21492), resourceCulture);
            }
        }
        
        internal static string EmailAddress {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(21524), resourceCulture);
            }
        }
        
        internal static string EnableConversionScheduler {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(21552), resourceCulture);
            }
        }
        
        internal static string EnableConversionSchedulerWhenACPower {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(21606), resourceCulture);
            }
        }
        
        internal static string EnableConversionSchedulerWhenIdle {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(21682), resourceCulture);
            }
        }
        
        internal static string EnableConversionWeekdaysScheduler {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(21752), resourceCulture);
            }
        }
        
        internal static string EnableDownloadScheduler {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(21822), resourceCulture);
            }
        }
        
        internal static string EnableFlashCapture {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(21872), resourceCulture);
            }
        }
        
        internal static string EnableHistory {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(21912), resourceCulture);
            }
        }
        
        internal static string EnableHistoryCatcher {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(21942), resourceCulture);
            }
        }
        
        internal static string EnableLocalProxyServer {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(21986), resourceCulture);
            }
        }
        
        internal static string EnableProxy {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22034), resourceCulture);
            }
        }
        
        internal static string EnableScheduler {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22060), resourceCulture);
            }
        }
        
        internal static string EnableSchedulerWhenACPower {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22094), resourceCulture);
            }
        }
        
        internal static string EnableSchedulerWhenIdle {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22150), resourceCulture);
            }
        }
        
        internal static string EnableWeekdaysScheduler {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22200), resourceCulture);
            }
        }
        
        internal static string EnableWeekendsConversionScheduler {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22250), resourceCulture);
            }
        }
        
        internal static string EnableWeekendsScheduler {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22320), resourceCulture);
            }
        }
        
        internal static string EnterKeyword {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22370), resourceCulture);
            }
        }
        
        internal static string EnterLicenseKey {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22398), resourceCulture);
            }
        }
        
        internal static string ErrorDuringDownload {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22432), resourceCulture);
            }
        }
        
        internal static string ErrorOccurred {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22474), resourceCulture);
            }
        }
        
        internal static string ErrorPopulateSearchRes {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22504), resourceCulture);
            }
        }
        
        internal static string ErrorRateCalculation {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22552), resourceCulture);
            }
        }
        
        internal static string ErrorUnselectSearchRes {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22596), resourceCulture);
            }
        }
        
        internal static string EtaColumn {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22644), resourceCulture);
            }
        }
        
        internal static string EULA {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22666), resourceCulture);
            }
        }
        
        internal static string EULA_URL {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22678), resourceCulture);
            }
        }
        
        internal static string EULAFileMissing {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22698), resourceCulture);
            }
        }
        
        internal static string EventsList {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22732), resourceCulture);
            }
        }
        
        internal static string Every10Min {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22756), resourceCulture);
            }
        }
        
        internal static string Every12Hr {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22780), resourceCulture);
            }
        }
        
        internal static string Every1Hr {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22802), resourceCulture);
            }
        }
        
        internal static string Every1Min {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22822), resourceCulture);
            }
        }
        
        internal static string Every24Hr {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22844), resourceCulture);
            }
        }
        
        internal static string Every2Weeks {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22866), resourceCulture);
            }
        }
        
        internal static string Every30Min {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22892), resourceCulture);
            }
        }
        
        internal static string Every3Hr {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22916), resourceCulture);
            }
        }
        
        internal static string Every48Hr {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22936), resourceCulture);
            }
        }
        
        internal static string Every5Min {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22958), resourceCulture);
            }
        }
        
        internal static string Every6Hr {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(22980), resourceCulture);
            }
        }
        
        internal static string Exit {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(23000), resourceCulture);
            }
        }
        
        internal static string ExitPrompt {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(23012), resourceCulture);
            }
        }
        
        internal static string ExportOptions {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(23036), resourceCulture);
            }
        }
        
        internal static string ExportSettings {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(23066), resourceCulture);
            }
        }
        
        internal static string FacebookApplicationAuthorized {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(23098), resourceCulture);
            }
        }
        
        internal static string FacebookAuthorization {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(23160), resourceCulture);
            }
        }
        
        internal static string FacebookAuthorizationError {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(23206), resourceCulture);
            }
        }
        
        internal static string FacebookEventMessage_Downloaded {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(23262), resourceCulture);
            }
        }
        
        internal static string FacebookMessagePostedNotification {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(23328), resourceCulture);
            }
        }
        
        internal static string FacebookPostError {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(23398), resourceCulture);
            }
        }
        
        internal static string FaceBookPostErrorMessage {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(23436), resourceCulture);
            }
        }
        
        internal static string FacebookPostEventNotification {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(23488), resourceCulture);
            }
        }
        
        internal static string FacebookPublishNotification {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(23550), resourceCulture);
            }
        }
        
        internal static string FavoriteFormats {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(23608), resourceCulture);
            }
        }
        
        internal static string FavoritesList {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(23642), resourceCulture);
            }
        }
        
        internal static string Feedback {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(23672), resourceCulture);
            }
        }
        
        internal static string FeedInvalid {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(23692), resourceCulture);
            }
        }
        
        internal static string FeedName {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(23718), resourceCulture);
            }
        }
        
        internal static string FeedSelection {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(23738), resourceCulture);
            }
        }
        
        internal static string FeedSource {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(23768), resourceCulture);
            }
        }
        
        internal static string FeedURL {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(23792), resourceCulture);
            }
        }
        
        internal static string FFMpegNotFound {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(23810), resourceCulture);
            }
        }
        
        internal static string File {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(23842), resourceCulture);
            }
        }
        
        internal static string FileAlreadyExists {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(23854), resourceCulture);
            }
        }
        
        internal static string FileCantBeDownloaded {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(23892), resourceCulture);
            }
        }
        
        internal static string FileConversionFailed {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(23936), resourceCulture);
            }
        }
        
        internal static string FileCreationTime {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(23980), resourceCulture);
            }
        }
        
        internal static string FileExtension {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(24016), resourceCulture);
            }
        }
        
        internal static string FileFormat {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(24046), resourceCulture);
            }
        }
        
        internal static string FileFormatCantBeBurned {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(24070), resourceCulture);
            }
        }
        
        internal static string FileLocation {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(24118), resourceCulture);
            }
        }
        
        internal static string FileName {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(24146), resourceCulture);
            }
        }
        
        internal static string FileNameColumn {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(24166), resourceCulture);
            }
        }
        
        internal static string FilenameformatRSS {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(24198), resourceCulture);
            }
        }
        
        internal static string FileNameForOpenFolderDialog {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(24236), resourceCulture);
            }
        }
        
        internal static string FileNotFound {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(24294), resourceCulture);
            }
        }
        
        internal static string FileNotReady {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(24322), resourceCulture);
            }
        }
        
        internal static string FilePathColumn {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(24350), resourceCulture);
            }
        }
        
        internal static string FileSize {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(24382), resourceCulture);
            }
        }
        
        internal static string FirstViewed {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(24402), resourceCulture);
            }
        }
        
        internal static string FirstVisited {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(24428), resourceCulture);
            }
        }
        
        internal static string FixedProfile_AudioHQ {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(24456), resourceCulture);
            }
        }
        
        internal static string FixedProfile_AudioLQ {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(24500), resourceCulture);
            }
        }
        
        internal static string FixedProfile_Video4K {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(24544), resourceCulture);
            }
        }
        
        internal static string FixedProfile_VideoFHD {
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.HMktJSLUEf(24588), resourceCulture);
            }
        }
    }
}
