namespace TelmeLin {
    using System;
    
    
    internal partial class Resources {
        
        internal static string UnableToSaveSettings {
            get {
                return ResourceManager.GetString("UnableToSaveSettings", resourceCulture);
            }
        }
        
        internal static string UnknownError {
            get {
                return ResourceManager.GetString("UnknownError", resourceCulture);
            }
        }
        
        internal static string UnsupportedFormatException {
            get {
                return ResourceManager.GetString("UnsupportedFormatException", resourceCulture);
            }
        }
        
        internal static string Update {
            get {
                return ResourceManager.GetString("Update", resourceCulture);
            }
        }
        
        internal static string UpdateDownloading {
            get {
                return ResourceManager.GetString("UpdateDownloading", resourceCulture);
            }
        }
        
        internal static string UpdateError {
            get {
                return ResourceManager.GetString("UpdateError", resourceCulture);
            }
        }
        
        internal static string UpdateQuestion {
            get {
                return ResourceManager.GetString("UpdateQuestion", resourceCulture);
            }
        }
        
        internal static string UpdatingInProgress {
            get {
                return ResourceManager.GetString("UpdatingInProgress", resourceCulture);
            }
        }
        
        internal static string UpgradeURL {
            get {
                return ResourceManager.GetString("UpgradeURL", resourceCulture);
            }
        }
        
        internal static string URL {
            get {
                return ResourceManager.GetString("URL", resourceCulture);
            }
        }
        
        internal static string UrlParamRequired {
            get {
                return ResourceManager.GetString("UrlParamRequired", resourceCulture);
            }
        }
        
        internal static string URLToClipboard {
            get {
                return ResourceManager.GetString("URLToClipboard", resourceCulture);
            }
        }
        
        internal static string UseAutoDirectory {
            get {
                return ResourceManager.GetString("UseAutoDirectory", resourceCulture);
            }
        }
        
        internal static string UseAutoDirectoryTooltip {
            get {
                return ResourceManager.GetString("UseAutoDirectoryTooltip", resourceCulture);
            }
        }
        
        internal static string UseDefaultDirectory {
            get {
                return ResourceManager.GetString("UseDefaultDirectory", resourceCulture);
            }
        }
        
        internal static string UseDefaultDirectoryTooltip {
            get {
                return ResourceManager.GetString("UseDefaultDirectoryTooltip", resourceCulture);
            }
        }
        
        internal static string UseFileFormat {
            get {
                return ResourceManager.GetString("UseFileFormat", resourceCulture);
            }
        }
        
        internal static string UseFileFormatTooltip {
            get {
                return ResourceManager.GetString("UseFileFormatTooltip", resourceCulture);
            }
        }
        
        internal static string UseProxy {
            get {
                return ResourceManager.GetString("UseProxy", resourceCulture);
            }
        }
        
        internal static string UseProxyWhenNecessary {
            get {
                return ResourceManager.GetString("UseProxyWhenNecessary", resourceCulture);
            }
        }
        
        internal static string Username {
            get {
                return ResourceManager.GetString("Username", resourceCulture);
            }
        }
        
        internal static string UsernameAndPasswordRequired {
            get {
                return ResourceManager.GetString("UsernameAndPasswordRequired", resourceCulture);
            }
        }
        
        internal static string ValumeLevel {
            get {
                return ResourceManager.GetString("ValumeLevel", resourceCulture);
            }
        }
        
        internal static string TelmeLinVersionString {
            get {
                return ResourceManager.GetString("TelmeLinVersionString", resourceCulture);
            }
        }
        
        internal static string VerifyAgeRequired {
            get {
                return ResourceManager.GetString("VerifyAgeRequired", resourceCulture);
            }
        }
        
        internal static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        internal static string Video {
            get {
                return ResourceManager.GetString("Video", resourceCulture);
            }
        }
        
        internal static string Video2PassEncoding {
            get {
                return ResourceManager.GetString("Video2PassEncoding", resourceCulture);
            }
        }
        
        internal static string VideoAspectRatio {
            get {
                return ResourceManager.GetString("VideoAspectRatio", resourceCulture);
            }
        }
        
        internal static string VideoBitrate {
            get {
                return ResourceManager.GetString("VideoBitrate", resourceCulture);
            }
        }
        
        internal static string VideoCodec {
            get {
                return ResourceManager.GetString("VideoCodec", resourceCulture);
            }
        }
        
        internal static string VideoDeinterlace {
            get {
                return ResourceManager.GetString("VideoDeinterlace", resourceCulture);
            }
        }
        
        internal static string VideoFilesFilter {
            get {
                return ResourceManager.GetString("VideoFilesFilter", resourceCulture);
            }
        }
        
        internal static string VideoFormat {
            get {
                return ResourceManager.GetString("VideoFormat", resourceCulture);
            }
        }
        
        internal static string VideoInfoException {
            get {
                return ResourceManager.GetString("VideoInfoException", resourceCulture);
            }
        }
        
        internal static string VideoItemStatusBurning {
            get {
                return ResourceManager.GetString("VideoItemStatusBurning", resourceCulture);
            }
        }
        
        internal static string VideoItemStatusCanceled {
            get {
                return ResourceManager.GetString("VideoItemStatusCanceled", resourceCulture);
            }
        }
        
        internal static string VideoItemStatusCanceling {
            get {
                return ResourceManager.GetString("VideoItemStatusCanceling", resourceCulture);
            }
        }
        
        internal static string VideoItemStatusConverting {
            get {
                return ResourceManager.GetString("VideoItemStatusConverting", resourceCulture);
            }
        }
        
        internal static string VideoItemStatusDone {
            get {
                return ResourceManager.GetString("VideoItemStatusDone", resourceCulture);
            }
        }
        
        internal static string VideoItemStatusError {
            get {
                return ResourceManager.GetString("VideoItemStatusError", resourceCulture);
            }
        }
        
        internal static string VideoItemStatusFormatting {
            get {
                return ResourceManager.GetString("VideoItemStatusFormatting", resourceCulture);
            }
        }
        
        internal static string VideoItemStatusNeedToPrepare {
            get {
                return ResourceManager.GetString("VideoItemStatusNeedToPrepare", resourceCulture);
            }
        }
        
        internal static string VideoItemStatusPaused {
            get {
                return ResourceManager.GetString("VideoItemStatusPaused", resourceCulture);
            }
        }
        
        internal static string VideoItemStatusPausing {
            get {
                return ResourceManager.GetString("VideoItemStatusPausing", resourceCulture);
            }
        }
        
        internal static string VideoItemStatusPrepared {
            get {
                return ResourceManager.GetString("VideoItemStatusPrepared", resourceCulture);
            }
        }
        
        internal static string VideoItemStatusPreparing {
            get {
                return ResourceManager.GetString("VideoItemStatusPreparing", resourceCulture);
            }
        }
        
        internal static string VideoLength {
            get {
                return ResourceManager.GetString("VideoLength", resourceCulture);
            }
        }
        
        internal static string VideoNotReady {
            get {
                return ResourceManager.GetString("VideoNotReady", resourceCulture);
            }
        }
        
        internal static string VideoOption3GP {
            get {
                return ResourceManager.GetString("VideoOption3GP", resourceCulture);
            }
        }
        
        internal static string VideoOptionAVI {
            get {
                return ResourceManager.GetString("VideoOptionAVI", resourceCulture);
            }
        }
        
        internal static string VideoOptionAVI320 {
            get {
                return ResourceManager.GetString("VideoOptionAVI320", resourceCulture);
            }
        }
        
        internal static string VideoOptionAVI320L {
            get {
                return ResourceManager.GetString("VideoOptionAVI320L", resourceCulture);
            }
        }
        
        internal static string VideoOptionAVI640 {
            get {
                return ResourceManager.GetString("VideoOptionAVI640", resourceCulture);
            }
        }
        
        internal static string VideoOptionDVDN {
            get {
                return ResourceManager.GetString("VideoOptionDVDN", resourceCulture);
            }
        }
        
        internal static string VideoOptionDVDP {
            get {
                return ResourceManager.GetString("VideoOptionDVDP", resourceCulture);
            }
        }
        
        internal static string VideoOptionIPad {
            get {
                return ResourceManager.GetString("VideoOptionIPad", resourceCulture);
            }
        }
        
        internal static string VideoOptionIPhone {
            get {
                return ResourceManager.GetString("VideoOptionIPhone", resourceCulture);
            }
        }
        
        internal static string VideoOptionMKV1080 {
            get {
                return ResourceManager.GetString("VideoOptionMKV1080", resourceCulture);
            }
        }
        
        internal static string VideoOptionMKV720 {
            get {
                return ResourceManager.GetString("VideoOptionMKV720", resourceCulture);
            }
        }
        
        internal static string VideoOptionMP3 {
            get {
                return ResourceManager.GetString("VideoOptionMP3", resourceCulture);
            }
        }
        
        internal static string VideoOptionMP41080 {
            get {
                return ResourceManager.GetString("VideoOptionMP41080", resourceCulture);
            }
        }
        
        internal static string VideoOptionMP4720 {
            get {
                return ResourceManager.GetString("VideoOptionMP4720", resourceCulture);
            }
        }
        
        internal static string VideoOptionMpeg {
            get {
                return ResourceManager.GetString("VideoOptionMpeg", resourceCulture);
            }
        }
        
        internal static string VideoOptionNokia800 {
            get {
                return ResourceManager.GetString("VideoOptionNokia800", resourceCulture);
            }
        }
        
        internal static string VideoOptionOriginal {
            get {
                return ResourceManager.GetString("VideoOptionOriginal", resourceCulture);
            }
        }
        
        internal static string VideoOptionPSP {
            get {
                return ResourceManager.GetString("VideoOptionPSP", resourceCulture);
            }
        }
        
        internal static string VideoOptionSVCDN {
            get {
                return ResourceManager.GetString("VideoOptionSVCDN", resourceCulture);
            }
        }
        
        internal static string VideoOptionSVCDP {
            get {
                return ResourceManager.GetString("VideoOptionSVCDP", resourceCulture);
            }
        }
        
        internal static string VideoOptionVCDN {
            get {
                return ResourceManager.GetString("VideoOptionVCDN", resourceCulture);
            }
        }
        
        internal static string VideoOptionVCDP {
            get {
                return ResourceManager.GetString("VideoOptionVCDP", resourceCulture);
            }
        }
        
        internal static string VideoOptionWii {
            get {
                return ResourceManager.GetString("VideoOptionWii", resourceCulture);
            }
        }
        
        internal static string VideoOptionXBox360 {
            get {
                return ResourceManager.GetString("VideoOptionXBox360", resourceCulture);
            }
        }
        
        internal static string VideoOptionZune {
            get {
                return ResourceManager.GetString("VideoOptionZune", resourceCulture);
            }
        }
        
        internal static string VideoPostlude {
            get {
                return ResourceManager.GetString("VideoPostlude", resourceCulture);
            }
        }
        
        internal static string VideoPrelude {
            get {
                return ResourceManager.GetString("VideoPrelude", resourceCulture);
            }
        }
        
        internal static string VideoUrl {
            get {
                return ResourceManager.GetString("VideoUrl", resourceCulture);
            }
        }
        
        internal static string View {
            get {
                return ResourceManager.GetString("View", resourceCulture);
            }
        }
        
        internal static string ViewsCount {
            get {
                return ResourceManager.GetString("ViewsCount", resourceCulture);
            }
        }
        
        internal static string VirtualImageBurningDevice {
            get {
                return ResourceManager.GetString("VirtualImageBurningDevice", resourceCulture);
            }
        }
        
        internal static string VisitOurWebsite {
            get {
                return ResourceManager.GetString("VisitOurWebsite", resourceCulture);
            }
        }
        
        internal static string Watched {
            get {
                return ResourceManager.GetString("Watched", resourceCulture);
            }
        }
        
        internal static string WatermarkPosition {
            get {
                return ResourceManager.GetString("WatermarkPosition", resourceCulture);
            }
        }
        
        internal static string WatermarkPositionBottomLeft {
            get {
                return ResourceManager.GetString("WatermarkPositionBottomLeft", resourceCulture);
            }
        }
        
        internal static string WatermarkPositionBottomRight {
            get {
                return ResourceManager.GetString("WatermarkPositionBottomRight", resourceCulture);
            }
        }
        
        internal static string WatermarkPositionCenter {
            get {
                return ResourceManager.GetString("WatermarkPositionCenter", resourceCulture);
            }
        }
        
        internal static string WatermarkPositionTopLeft {
            get {
                return ResourceManager.GetString("WatermarkPositionTopLeft", resourceCulture);
            }
        }
    }
}
