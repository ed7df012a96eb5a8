namespace TelmeLin {
    using System;
    
    
    /// <summary>
    ///   Uma classe de recurso fortemente tipado, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str, ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal partial class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TelmeLin.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso fortemente tipada.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a About.
        /// </summary>
        internal static string About {
            get {
                return ResourceManager.GetString("About", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Activate.
        /// </summary>
        internal static string Activate {
            get {
                return ResourceManager.GetString("Activate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a  active downloads({0}).
        /// </summary>
        internal static string ActiveTasksNotification {
            get {
                return ResourceManager.GetString("ActiveTasksNotification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Activity.
        /// </summary>
        internal static string Activity {
            get {
                return ResourceManager.GetString("Activity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa um Bitmap localizado semelhante a System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap activity_indicator {
            get {
                object obj = ResourceManager.GetObject("activity_indicator", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a There is nothing to show.
        /// </summary>
        internal static string ActivityEmptyWarning {
            get {
                return ResourceManager.GetString("ActivityEmptyWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Task status changed to Burning.
        /// </summary>
        internal static string ActivityStatusBurning {
            get {
                return ResourceManager.GetString("ActivityStatusBurning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Task status changed to s.
        /// </summary>
        internal static string ActivityStatusCapturingStream {
            get {
                return ResourceManager.GetString("ActivityStatusCapturingStream", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Task status changed to Preparing Conversions.
        /// </summary>
        internal static string ActivityStatusConversions {
            get {
                return ResourceManager.GetString("ActivityStatusConversions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Task status changed to Downloading.
        /// </summary>
        internal static string ActivityStatusDownloads {
            get {
                return ResourceManager.GetString("ActivityStatusDownloads", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Task status changed to Loading Web Page.
        /// </summary>
        internal static string ActivityStatusLoadingWeb {
            get {
                return ResourceManager.GetString("ActivityStatusLoadingWeb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Task status changed to RSS Updates.
        /// </summary>
        internal static string ActivityStatusRSS {
            get {
                return ResourceManager.GetString("ActivityStatusRSS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Task status changed to Online Search.
        /// </summary>
        internal static string ActivityStatusSearch {
            get {
                return ResourceManager.GetString("ActivityStatusSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Add.
        /// </summary>
        internal static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Add as favorite.
        /// </summary>
        internal static string AddAsFavorite {
            get {
                return ResourceManager.GetString("AddAsFavorite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Add these words to the RSS you selected.
        /// </summary>
        internal static string AddFeedKeywordResult {
            get {
                return ResourceManager.GetString("AddFeedKeywordResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Additional scheduler options.
        /// </summary>
        internal static string AdditionalSchedulerOptions {
            get {
                return ResourceManager.GetString("AdditionalSchedulerOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Add RSS to monitor.
        /// </summary>
        internal static string AddRss {
            get {
                return ResourceManager.GetString("AddRss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Add to DVD Burning.
        /// </summary>
        internal static string AddToDVD {
            get {
                return ResourceManager.GetString("AddToDVD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Advanced Audio Codec Settings.
        /// </summary>
        internal static string AdvancedAudioCodecSettings {
            get {
                return ResourceManager.GetString("AdvancedAudioCodecSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Advanced Video Codec Settings.
        /// </summary>
        internal static string AdvancedVideoCodecSettings {
            get {
                return ResourceManager.GetString("AdvancedVideoCodecSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a All Feeds.
        /// </summary>
        internal static string AllFeeds {
            get {
                return ResourceManager.GetString("AllFeeds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a All fields required.
        /// </summary>
        internal static string AllFieldsRequired {
            get {
                return ResourceManager.GetString("AllFieldsRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a All files ({0}).
        /// </summary>
        internal static string AllFiles {
            get {
                return ResourceManager.GetString("AllFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a All formats.
        /// </summary>
        internal static string AllFormats {
            get {
                return ResourceManager.GetString("AllFormats", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a You are already logged in.
        /// </summary>
        internal static string AlreadyLogged {
            get {
                return ResourceManager.GetString("AlreadyLogged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a The application already started.
        /// </summary>
        internal static string AlreadyStarted {
            get {
                return ResourceManager.GetString("AlreadyStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Application.
        /// </summary>
        internal static string Application {
            get {
                return ResourceManager.GetString("Application", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Video Downloader.
        /// </summary>
        internal static string ApplicationName {
            get {
                return ResourceManager.GetString("ApplicationName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a The application started.
        /// </summary>
        internal static string ApplicationStartedEvent {
            get {
                return ResourceManager.GetString("ApplicationStartedEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Apply this option to all your selected tasks.
        /// </summary>
        internal static string ApplyAsTranslator {
            get {
                return ResourceManager.GetString("ApplyAsTranslator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Approximate estimation.
        /// </summary>
        internal static string ApproximateEstimation {
            get {
                return ResourceManager.GetString("ApproximateEstimation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Ask a question.
        /// </summary>
        internal static string AskQuestion {
            get {
                return ResourceManager.GetString("AskQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Audio bitrate.
        /// </summary>
        internal static string AudioBitrate {
            get {
                return ResourceManager.GetString("AudioBitrate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Audio codec.
        /// </summary>
        internal static string AudioCodec {
            get {
                return ResourceManager.GetString("AudioCodec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Audio samplerate.
        /// </summary>
        internal static string AudioSamplerate {
            get {
                return ResourceManager.GetString("AudioSamplerate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Audio sampling rate.
        /// </summary>
        internal static string AudioSamplingRate {
            get {
                return ResourceManager.GetString("AudioSamplingRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Authorization failed!.
        /// </summary>
        internal static string AuthorizationFailed {
            get {
                return ResourceManager.GetString("AuthorizationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Please set a default directory for streams if you keep the automatic feature selected. Default directory will be used when there is no default directory defined for the captured site..
        /// </summary>
        internal static string AutoandDefaultDirectoryWarningMessage {
            get {
                return ResourceManager.GetString("AutoandDefaultDirectoryWarningMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Automatic.
        /// </summary>
        internal static string Automatic {
            get {
                return ResourceManager.GetString("Automatic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Automatic downloads.
        /// </summary>
        internal static string AutomaticDownloads {
            get {
                return ResourceManager.GetString("AutomaticDownloads", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Avi files.
        /// </summary>
        internal static string AVIFiles {
            get {
                return ResourceManager.GetString("AVIFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a back.
        /// </summary>
        internal static string BackButton {
            get {
                return ResourceManager.GetString("BackButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Basic codec settings.
        /// </summary>
        internal static string BasicCodecSettings {
            get {
                return ResourceManager.GetString("BasicCodecSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Batch download.
        /// </summary>
        internal static string BatchDownload {
            get {
                return ResourceManager.GetString("BatchDownload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Source {0} Completed!.
        /// </summary>
        internal static string BatchProcessState {
            get {
                return ResourceManager.GetString("BatchProcessState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Completed with {0} error(s). Source({1}).
        /// </summary>
        internal static string BatchTaskError {
            get {
                return ResourceManager.GetString("BatchTaskError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Become a fan in our facebook page!.
        /// </summary>
        internal static string BecomeFan {
            get {
                return ResourceManager.GetString("BecomeFan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Begin Download.
        /// </summary>
        internal static string BeginLoadOnClipboard {
            get {
                return ResourceManager.GetString("BeginLoadOnClipboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Beta.
        /// </summary>
        internal static string Beta {
            get {
                return ResourceManager.GetString("Beta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Browse.
        /// </summary>
        internal static string Browse {
            get {
                return ResourceManager.GetString("Browse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Browser.
        /// </summary>
        internal static string Browser {
            get {
                return ResourceManager.GetString("Browser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Browse.
        /// </summary>
        internal static string BrowseTab {
            get {
                return ResourceManager.GetString("BrowseTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Search Videos...
        ///You can also inform a url to browse to.
        ///Press Enter to make a search or to load from the url..
        /// </summary>
        internal static string BrowseWatermark {
            get {
                return ResourceManager.GetString("BrowseWatermark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a The application can&apos;t access your internet connection to check the updates.
        ///Please try again later.
        ///
        ///If you&apos;re sure you have an Internet connection, please click yes button to download and install the update..
        /// </summary>
        internal static string BugReportNewVersionNotification {
            get {
                return ResourceManager.GetString("BugReportNewVersionNotification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Some techincal data error occured. Please try again later. Or access the software website and download and install the latest version..
        /// </summary>
        internal static string BugReportSendError {
            get {
                return ResourceManager.GetString("BugReportSendError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a ENTER ON DIRECTORY FIELD TO AUTO CREATE SUBDIRETORY FOR BATCH..
        /// </summary>
        internal static string BulkDownloadInfo {
            get {
                return ResourceManager.GetString("BulkDownloadInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Burn.
        /// </summary>
        internal static string Burn {
            get {
                return ResourceManager.GetString("Burn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a We can&apos;t burn these files to a DVD because they don&apos;t have the same format..
        /// </summary>
        internal static string BurnFormNotValid {
            get {
                return ResourceManager.GetString("BurnFormNotValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a A burn task has been started.
        /// </summary>
        internal static string BurningAddedEvent {
            get {
                return ResourceManager.GetString("BurningAddedEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Burning options are not valid!.
        /// </summary>
        internal static string BurningDeviceNotSpecified {
            get {
                return ResourceManager.GetString("BurningDeviceNotSpecified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Preparing video to burning.
        /// </summary>
        internal static string BurnPreparingVideo {
            get {
                return ResourceManager.GetString("BurnPreparingVideo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Buy Premium Version.
        /// </summary>
        internal static string BuyPremiumVersion {
            get {
                return ResourceManager.GetString("BuyPremiumVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a can be adjusted if you do not want the exactly name from site.
        /// </summary>
        internal static string CanBeAdjusted {
            get {
                return ResourceManager.GetString("CanBeAdjusted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Cancel.
        /// </summary>
        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Unable to open player. You must have a registered software player for the used format. click web page to search files online..
        /// </summary>
        internal static string CantBePlayer {
            get {
                return ResourceManager.GetString("CantBePlayer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Change Format.
        /// </summary>
        internal static string ChangeFormat {
            get {
                return ResourceManager.GetString("ChangeFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Check for updates.
        /// </summary>
        internal static string CheckForUpdates {
            get {
                return ResourceManager.GetString("CheckForUpdates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Check RSS monitoring every.
        /// </summary>
        internal static string CheckRssUpdate {
            get {
                return ResourceManager.GetString("CheckRssUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Clear all cache.
        /// </summary>
        internal static string ClearCache {
            get {
                return ResourceManager.GetString("ClearCache", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Confirm to clear the cache of the application?.
        /// </summary>
        internal static string ClearCacheConfirmation {
            get {
                return ResourceManager.GetString("ClearCacheConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Clear filter.
        /// </summary>
        internal static string ClearFilter {
            get {
                return ResourceManager.GetString("ClearFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Clear finished and failed conversions on application restart.
        /// </summary>
        internal static string ClearFinishedOnRestart {
            get {
                return ResourceManager.GetString("ClearFinishedOnRestart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Click to view the application.
        /// </summary>
        internal static string ClickToBaloonTip {
            get {
                return ResourceManager.GetString("ClickToBaloonTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Click to open the application.
        /// </summary>
        internal static string ClickToOpenMainForm {
            get {
                return ResourceManager.GetString("ClickToOpenMainForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a You have active tasks on download or conversion. The application can&apos;t be closed now..
        /// </summary>
        internal static string CloseApplicationWarning {
            get {
                return ResourceManager.GetString("CloseApplicationWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Close button.
        /// </summary>
        internal static string CloseButton {
            get {
                return ResourceManager.GetString("CloseButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Close button actions.
        /// </summary>
        internal static string CloseButtonSettings {
            get {
                return ResourceManager.GetString("CloseButtonSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Ask the action to do.
        /// </summary>
        internal static string CloseOption1 {
            get {
                return ResourceManager.GetString("CloseOption1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Minimize to tray.
        /// </summary>
        internal static string CloseOption2 {
            get {
                return ResourceManager.GetString("CloseOption2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Close the application.
        /// </summary>
        internal static string CloseOption3 {
            get {
                return ResourceManager.GetString("CloseOption3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Codec extras settings.
        /// </summary>
        internal static string CodecExtrasSettings {
            get {
                return ResourceManager.GetString("CodecExtrasSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Download and conversions concurrently now.
        /// </summary>
        internal static string ConcurrentConversionsAmount {
            get {
                return ResourceManager.GetString("ConcurrentConversionsAmount", resourceCulture);
            }
        }
    }
}
