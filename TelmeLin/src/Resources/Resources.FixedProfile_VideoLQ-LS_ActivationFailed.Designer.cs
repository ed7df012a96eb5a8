#pragma warning disable 1591

namespace TelmeLin {
    
    
    internal partial class Resources {
        
        /// <summary>
        /// Every getter in this part follows one pattern: a numeric id goes to
        /// LookupStrings.StringTable.Get, which returns the resource key, and that key goes to
        /// ResourceManager.GetString with resourceCulture. Nothing is cached here, so each read
        /// does a fresh lookup, and a change to the display language shows up on the next read.
        /// </summary>
        internal static string FixedProfile_VideoLQ {
            // NoInlining keeps each getter a separate method, so the JIT never folds the lookup
            // into the caller. Keep the attribute on any getter added to this class, to match the
            // rest.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // The id passed to StringTable.Get is the only link between this property and its
                // resource entry. Copying a getter without changing the id makes the new property
                // return the old text.
                return ResourceManager.GetString(LookupStrings.StringTable.Get(24634), resourceCulture);
            }
        }
        
        /// <summary>
        /// The ids rise in the same order as the properties are declared, from 24634 here up to
        /// 27784 at the end. The gaps between them are not equal: 24634 to 24678 is 44, and 24678
        /// to 24734 is 56. Take a new id from StringTable itself, never by adding a fixed step.
        /// </summary>
        internal static string FlashDefaultFolderRequired {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // ResourceManager throws MissingManifestResourceException when it finds no usable
                // resource set at all, not even the neutral one. That exception reaches the caller
                // through this getter unchanged.
                return ResourceManager.GetString(LookupStrings.StringTable.Get(24678), resourceCulture);
            }
        }
        
        /// <summary>
        /// The text read here may be used as part of a file dialog filter. If so, a translation
        /// that drops the separator characters breaks the filter when it is assigned.
        /// </summary>
        internal static string FLVFiles {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // The culture passed in is whatever resourceCulture holds at the moment of the
                // call. Setting that field between two reads can give one screen strings in two
                // languages.
                return ResourceManager.GetString(LookupStrings.StringTable.Get(24734), resourceCulture);
            }
        }
        
        /// <summary>
        /// Folder, history and settings-import messages are read at the moment a message is shown,
        /// so they always follow the current language.
        /// </summary>
        internal static string FolderEmptyWarning {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(24754), resourceCulture);
            }
        }
        
        internal static string FolderPathColumn {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(24794), resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetching this through the same ResourceManager as every other string means a missing
        /// translation falls back to the neutral text, not to an empty label.
        /// </summary>
        internal static string FollowTab {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(24830), resourceCulture);
            }
        }
        
        internal static string Formatting {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(24852), resourceCulture);
            }
        }
        
        internal static string ForwardButton {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(24876), resourceCulture);
            }
        }
        
        internal static string Free {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(24906), resourceCulture);
            }
        }
        
        internal static string FreeSupport {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(24918), resourceCulture);
            }
        }
        
        internal static string FreeYouTubeDownloader {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(24944), resourceCulture);
            }
        }
        
        /// <summary>
        /// Generic error text like this is often shown from error paths. If the resource lookup
        /// itself fails there, GetString can throw inside an error handler.
        /// </summary>
        internal static string GeneralProblem {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(24990), resourceCulture);
            }
        }
        
        internal static string GeneralSettings {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25022), resourceCulture);
            }
        }
        
        internal static string GetMoreResults {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25056), resourceCulture);
            }
        }
        
        internal static string GoButton {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25088), resourceCulture);
            }
        }
        
        internal static string GridView {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25108), resourceCulture);
            }
        }
        
        /// <summary>
        /// Short words such as this one and Length below are separate entries, not parts of longer
        /// messages. Each language can then translate them on their own.
        /// </summary>
        internal static string Height {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25128), resourceCulture);
            }
        }
        
        internal static string Help {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25144), resourceCulture);
            }
        }
        
        /// <summary>
        /// The three scheduler help strings are separate keys, so a culture may translate some and
        /// fall back to the neutral language for the others.
        /// </summary>
        internal static string HelpSchedulerEnable {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25156), resourceCulture);
            }
        }
        
        internal static string HelpSchedulerWeekdays {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25198), resourceCulture);
            }
        }
        
        internal static string HelpSchedulerWeekend {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25244), resourceCulture);
            }
        }
        
        internal static string Hibernate {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25288), resourceCulture);
            }
        }
        
        internal static string HidePartialFiles {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25310), resourceCulture);
            }
        }
        
        internal static string History {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25346), resourceCulture);
            }
        }
        
        internal static string HistoryEmptyHeader {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25364), resourceCulture);
            }
        }
        
        internal static string HistoryEmptyWarning {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25404), resourceCulture);
            }
        }
        
        internal static string HistoryItemNotReady {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25446), resourceCulture);
            }
        }
        
        /// <summary>
        /// HistoryNoAdapter and HistoryNoWinPCapWarning are separate keys, so each failure gets its
        /// own text in each culture.
        /// </summary>
        internal static string HistoryNoAdapter {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25488), resourceCulture);
            }
        }
        
        internal static string HistoryNoWinPCapWarning {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25524), resourceCulture);
            }
        }
        
        internal static string HTTPProxy {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25574), resourceCulture);
            }
        }
        
        internal static string IAgree {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25596), resourceCulture);
            }
        }
        
        /// <summary>
        /// IAgree and IAgree_Continue are distinct entries with distinct ids. The underscore in the
        /// property name does not link them to each other.
        /// </summary>
        internal static string IAgree_Continue {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25612), resourceCulture);
            }
        }
        
        internal static string IgnoreSchedule {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25646), resourceCulture);
            }
        }
        
        internal static string ImageFileNotSpecified {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25678), resourceCulture);
            }
        }
        
        internal static string ImageFilesFilter {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25724), resourceCulture);
            }
        }
        
        internal static string ImageWatermark {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25760), resourceCulture);
            }
        }
        
        /// <summary>
        /// The disc-burning messages IMAPI2Missed, IncompatibleDisk, InsertDVD, ISOCreationError
        /// and ISOSizeError are reached only through these getters. Renaming a property does not
        /// change its resource key, because the key comes from the id.
        /// </summary>
        internal static string IMAPI2Missed {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25792), resourceCulture);
            }
        }
        
        internal static string ImportOptions {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25820), resourceCulture);
            }
        }
        
        internal static string ImportSettings {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25850), resourceCulture);
            }
        }
        
        internal static string IncludeActivityLog {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25882), resourceCulture);
            }
        }
        
        internal static string IncompatibleDisk {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25922), resourceCulture);
            }
        }
        
        internal static string InsertDVD {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25958), resourceCulture);
            }
        }
        
        internal static string IntegrateContextMenu {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(25980), resourceCulture);
            }
        }
        
        internal static string IntegrationCommon {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(26024), resourceCulture);
            }
        }
        
        internal static string IntegrationLogInRequired {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(26062), resourceCulture);
            }
        }
        
        internal static string IntegrationSettings {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(26114), resourceCulture);
            }
        }
        
        internal static string IntegrationTab {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(26156), resourceCulture);
            }
        }
        
        internal static string InternetConnectionUnavailable {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(26188), resourceCulture);
            }
        }
        
        /// <summary>
        /// The conversion input checks in this block each read their own key. InvalidBitrate,
        /// InvalidDimensions and InvalidSamplerate can therefore differ between cultures without
        /// affecting one another.
        /// </summary>
        internal static string InvalidBitrate {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(26250), resourceCulture);
            }
        }
        
        internal static string InvalidConversionParametersSpecified {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(26282), resourceCulture);
            }
        }
        
        internal static string InvalidDimensions {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(26358), resourceCulture);
            }
        }
        
        internal static string InvalidEmailFormat {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(26396), resourceCulture);
            }
        }
        
        /// <summary>
        /// InvalidLicenseMessage and InvalidLicenseMessage2 map to ids 26436 and 26482. These are
        /// two independent entries, not one string in two parts.
        /// </summary>
        internal static string InvalidLicenseMessage {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(26436), resourceCulture);
            }
        }
        
        internal static string InvalidLicenseMessage2 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(26482), resourceCulture);
            }
        }
        
        internal static string InvalidLicenseVersion {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(26530), resourceCulture);
            }
        }
        
        internal static string InvalidMaxCacheFolderSize {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(26576), resourceCulture);
            }
        }
        
        internal static string InvalidOutputDirectory {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(26630), resourceCulture);
            }
        }
        
        /// <summary>
        /// Translated text may contain composite format placeholders. If a caller passes this
        /// string to string.Format, every culture must keep the same placeholders, or the call
        /// throws FormatException.
        /// </summary>
        internal static string InvalidProxyPort {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(26678), resourceCulture);
            }
        }
        
        internal static string InvalidQualitySpecified {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(26714), resourceCulture);
            }
        }
        
        internal static string InvalidRssURL {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(26764), resourceCulture);
            }
        }
        
        internal static string InvalidSamplerate {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(26794), resourceCulture);
            }
        }
        
        internal static string InvalidSerialkeyFormat {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(26832), resourceCulture);
            }
        }
        
        internal static string InvalidSettingsValue {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(26880), resourceCulture);
            }
        }
        
        internal static string InvalidTargetDeviceSpecified {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(26924), resourceCulture);
            }
        }
        
        internal static string InvalidURL {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(26984), resourceCulture);
            }
        }
        
        internal static string InvalidVideoFileLength {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(27008), resourceCulture);
            }
        }
        
        internal static string InvalidVideoRegion {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(27056), resourceCulture);
            }
        }
        
        internal static string ISOCreationError {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(27096), resourceCulture);
            }
        }
        
        internal static string ISOSizeError {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(27132), resourceCulture);
            }
        }
        
        internal static string KeywordFilter {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(27160), resourceCulture);
            }
        }
        
        /// <summary>
        /// LangAuto and Language are looked up in the current culture like all the others. The
        /// label for automatic language choice is therefore itself shown in the language that was
        /// chosen.
        /// </summary>
        internal static string LangAuto {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(27190), resourceCulture);
            }
        }
        
        internal static string Language {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(27210), resourceCulture);
            }
        }
        
        internal static string LastViewed {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(27230), resourceCulture);
            }
        }
        
        internal static string LatestVersion {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(27254), resourceCulture);
            }
        }
        
        /// <summary>
        /// The update strings here are read each time they are shown, so a message shown after a
        /// language switch uses the new language.
        /// </summary>
        internal static string LatestVersionAlreadyInstalled {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(27284), resourceCulture);
            }
        }
        
        internal static string LatestVersionDownloaded {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(27346), resourceCulture);
            }
        }
        
        internal static string LearnMore {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(27396), resourceCulture);
            }
        }
        
        internal static string Length {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(27418), resourceCulture);
            }
        }
        
        internal static string LicenseActivationProblem {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(27434), resourceCulture);
            }
        }
        
        internal static string LicenseFileNotFound {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(27486), resourceCulture);
            }
        }
        
        internal static string LicenseRegistration {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(27528), resourceCulture);
            }
        }
        
        /// <summary>
        /// Connection-error texts for the licence server, the internet and login are separate keys.
        /// Each can be translated or left to fall back on its own.
        /// </summary>
        internal static string LicenseServerConnectionError {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(27570), resourceCulture);
            }
        }
        
        internal static string LicensingProblem {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(27630), resourceCulture);
            }
        }
        
        internal static string LimitedPermissions {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(27666), resourceCulture);
            }
        }
        
        internal static string ListView {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(27706), resourceCulture);
            }
        }
        
        internal static string LocalProxyInfo {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(27726), resourceCulture);
            }
        }
        
        internal static string LoginFailed {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(27758), resourceCulture);
            }
        }
        
        /// <summary>
        /// The LS_ prefix is part of the property name only. The resource key still comes from id
        /// 27784 through StringTable.
        /// </summary>
        internal static string LS_ActivationFailed {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(27784), resourceCulture);
            }
        }
    }
}
