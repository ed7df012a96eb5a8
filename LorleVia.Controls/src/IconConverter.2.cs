/*
 * Converts ProfileGroupIcons values into PNG images taken from embedded resources. Each value's
 * file stem is looked up in the static Icons dictionary, which is filled once when the type loads
 * and only read afterwards. Convert serves WPF bindings: after the lookup it picks a folder by
 * icon category and returns a new BitmapImage built from a relative component URI. GetIconBitmap
 * serves GDI+ code and returns a 16x16 System.Drawing.Bitmap. Its enum overload builds an absolute
 * pack URI and hands it to the string overload, which loads and scales the image. No call order is
 * required.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

#endregion

namespace LorleVia.Controls
{
    /// <summary>
    /// Turns a ProfileGroupIcons value into an image loaded from the PNG resources of this
    /// assembly, or of the TelmeLin4 assembly for the feed icons. It is one-way only; see
    /// ConvertBack.
    /// </summary>
    public class IconConverter : IValueConverter
    {
        /// <summary>
        /// Maps each icon to a file stem. The stem goes into the resource URI as it stands, with
        /// ".png" appended. Some stems are shared: Mp4 and MirrorMP4 both use "mp4", and the same
        /// holds for 3gp, mov and wmv. Only the folder that Convert picks tells those files apart.
        /// ProfileGroupIcons.Parent and ProfileGroupIcons.telmelin have no entry, so both
        /// methods return null for them. A duplicate key here would throw in the static
        /// initializer, and the whole type would then fail to load.
        /// </summary>
        private static readonly Dictionary<ProfileGroupIcons, string> Icons = new Dictionary
                                                                              <ProfileGroupIcons, string>
                                                                              {
                                                                                  {
                                                                                      ProfileGroupIcons.Advanced,
                                                                                      "advanced"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Custom, "custom"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Favorites,
                                                                                      "favorites"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons
                                                                                      .GamingConsole,
                                                                                      "gaming console"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.GeneralAudio,
                                                                                      "general audio"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.GeneralVideo,
                                                                                      "general video"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons
                                                                                      .GeneralAudioSmall,
                                                                                      "general audio small"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons
                                                                                      .GeneralVideoSmall,
                                                                                      "general video small"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.MobileDevice,
                                                                                      "mobile device"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Simple, "simple"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Television,
                                                                                      "television"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.AppleiOS,
                                                                                      "apple ios"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Android,
                                                                                      "android"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Nokia, "nokia"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Samsung,
                                                                                      "samsung"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Sony, "sony"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Blackberry,
                                                                                      "blackberry"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Internet,
                                                                                      "internet"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.YouTube,
                                                                                      "youtube"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Facebook,
                                                                                      "facebook"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.HTML5, "HTML5"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Flash, "flash"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Shockwave,
                                                                                      "Shockwave"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Avi, "avi"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.AAC, "aac"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Mpeg, "mpeg"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.ThreeGP, "3gp"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Mov, "mov"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Wmv, "wmv"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Mp4, "mp4"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Mp3, "mp3"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Mp2, "mp2"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Ac3, "ac3"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Wma, "wma"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Wav, "wav"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Flac, "flac"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Ogg, "ogg"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Gif, "gif"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Dvd, "dvd"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.AppleTV,
                                                                                      "apple tv"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.BlueRay,
                                                                                      "Blueray"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.xbox360, "xbox"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.xboxone,
                                                                                      "xboxone"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons
                                                                                      .SonyPlayStation,
                                                                                      "playstation"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Nintendo, "wii"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Mkv, "mkv"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons
                                                                                      .amazonfirehd, "kindlehd"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons
                                                                                      .amazonfirehdx, "kindlehdx"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons
                                                                                      .alcatelonetouchstar,
                                                                                      "alcatelonetouchstar"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons
                                                                                      .archos50helium4g,
                                                                                      "archos50helium4g"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons
                                                                                      .galaxyexpress,
                                                                                      "galaxyexpress"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons
                                                                                      .htcdesire816, "htcdesire816"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.htconem8,
                                                                                      "htconem8"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.htconex,
                                                                                      "htconex"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.htcstatus,
                                                                                      "htcstatus"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons
                                                                                      .huaweiascendp2,
                                                                                      "huaweiascendp2"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons
                                                                                      .kyocerahydroelite,
                                                                                      "kyocerahydroelite"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.lgmotion4g,
                                                                                      "lgmotion4g"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons
                                                                                      .lgoptimusgpro, "lgoptimusgpro"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.motoe, "motoe"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.motox, "motox"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.nexus5,
                                                                                      "nexus5"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.oneplusone,
                                                                                      "oneplusone"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons
                                                                                      .samsunggalaxys5,
                                                                                      "samsunggalaxys5"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons
                                                                                      .sharpaquoscrystal,
                                                                                      "sharpaquoscrystal"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons
                                                                                      .tmobilemytouch,
                                                                                      "tmobilemytouch"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.xiaomiredmi,
                                                                                      "xiaomiredmi"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.xperiac,
                                                                                      "xperiac"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.nexus10,
                                                                                      "nexus10"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.nexus7,
                                                                                      "nexus7"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.note2, "note2"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.note3, "note3"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.notepro,
                                                                                      "notepro"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.padfone,
                                                                                      "padfone"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.xiaomipad,
                                                                                      "xiaomipad"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.xperiazl,
                                                                                      "xperiazl"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.ativse, "ativse"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.htc8s, "htc8s"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.htc8x, "htc8x"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons
                                                                                      .htconem8windows,
                                                                                      "htconem8windows"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.lumia1020,
                                                                                      "lumia1020"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.lumia1520,
                                                                                      "lumia1520"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.lumia520,
                                                                                      "lumia520"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.lumia525,
                                                                                      "lumia525"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.lumia920,
                                                                                      "lumia920"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.lumia930,
                                                                                      "lumia930"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.lumiaicon,
                                                                                      "lumiaicon"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.xperiaz1,
                                                                                      "xperiaz1"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.xperiaz2,
                                                                                      "xperiaz2"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.wp, "wplogo"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons
                                                                                      .blackberryq10, "blackberryq10"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons
                                                                                      .blackberryz3, "blackberryz3"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons
                                                                                      .blackberryz30, "blackberryz30"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.bold9900,
                                                                                      "bold9900"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.passport,
                                                                                      "passport"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.porsche,
                                                                                      "porsche"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.ipad, "ipad"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.ipad2, "ipad2"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.ipad4, "ipad4"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.ipadair,
                                                                                      "ipadair"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.ipadmini,
                                                                                      "ipadmini"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.iphone3gs,
                                                                                      "iphone3gs"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.iphone4g,
                                                                                      "iphone4g"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.iphone5s,
                                                                                      "iphone5s"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.ipodtouch5g,
                                                                                      "ipodtouch5g"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.c6, "c6"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.duos, "duos"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.e6, "e6"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.focus, "focus"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.monte, "monte"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.n900, "n900"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.vibrant,
                                                                                      "vibrant"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.wave, "wave"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.X7, "X7"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.captivate,
                                                                                      "captivate"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.droidcharge,
                                                                                      "droidcharge"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.epic4g,
                                                                                      "epic4g"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.exhibit4g,
                                                                                      "exhibit4g"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.galaxy,
                                                                                      "galaxy"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.galaxy550,
                                                                                      "galaxy550"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.galaxyace,
                                                                                      "galaxyace"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.galaxyfit,
                                                                                      "galaxyfit"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.galaxygio,
                                                                                      "galaxygio"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.galaxymini,
                                                                                      "galaxymini"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.galaxys2,
                                                                                      "galaxys2"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.fascinate,
                                                                                      "fascinate"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.torch9300,
                                                                                      "torch9300"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.torch9650,
                                                                                      "torch9650"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.torch9780,
                                                                                      "torch9780"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.pearl3g,
                                                                                      "pearl3g"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.torch9670,
                                                                                      "torch9670"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.torch9800,
                                                                                      "torch9800"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.storm, "storm"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.flip, "flip"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.playbook,
                                                                                      "playbook"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.torch9860,
                                                                                      "torch9860"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.psp, "psp"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.microsoft,
                                                                                      "microsoft"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.ps4, "ps4"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.wii, "Nintendo"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.amazonphone,
                                                                                      "amazonphone"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.amazonlogo,
                                                                                      "amazonlogo"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.g3stylus,
                                                                                      "g3stylus"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.motoxplus1,
                                                                                      "motoxplus1"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.nexus6,
                                                                                      "nexus6"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.note4, "note4"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.galaxyalpha,
                                                                                      "galaxyalpha"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.xperiaz3,
                                                                                      "xperiaz3"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.yotaphone,
                                                                                      "yotaphone"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.padfonexmini,
                                                                                      "padfonexmini"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.gvista,
                                                                                      "gvista"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.liquide700,
                                                                                      "liquide700"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.agora4g,
                                                                                      "agora4g"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.zmax, "zmax"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.vertuaster,
                                                                                      "vertuaster"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.vibex2,
                                                                                      "vibex2"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.oppon3, "oppon3"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.oppor5, "oppor5"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.lumia530,
                                                                                      "lumia530"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.iphone66plus,
                                                                                      "iphone66plus"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.MirrorVideo,
                                                                                      "movie"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.MirrorAudio,
                                                                                      "music"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.MirrorMP4,
                                                                                      "mp4"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.MirrorWebM,
                                                                                      "webm"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.Mirror3gp,
                                                                                      "3gp"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.MirrorFLV,
                                                                                      "flv"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.MirrorMOV,
                                                                                      "mov"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons.MirrorWMV,
                                                                                      "wmv"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons
                                                                                      .FeedAutoRefresh, 
                                                                                      "refresh"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons
                                                                                      .FeedAutoDownload, 
                                                                                      "download"
                                                                                      },
                                                                                  {
                                                                                      ProfileGroupIcons
                                                                                      .FeedDisabled, 
                                                                                      "rss-syndicate-disabled"
                                                                                      }
                                                                                  };

        /// <summary>
        /// Picks the image in a fixed order: the dictionary lookup, then MirrorVideo and
        /// MirrorAudio, then the six other mirror icons, then the three feed icons, and last every
        /// other mapped icon. The first matching branch returns, so an icon listed in two checks
        /// would only ever reach the earlier one. targetType and culture are ignored, and parameter
        /// matters only in the last branch. Example: Television with no parameter gives
        /// "/LorleVia.Controls;component/Icons/television.png".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This is an unboxing cast. A null value throws NullReferenceException and a boxed
            // value of an unrelated type throws InvalidCastException, so the binding has to supply
            // a ProfileGroupIcons.
            var icon = (ProfileGroupIcons)value;
            // Receives the file stem from the lookup below. It stays null when the icon has no
            // entry, but in that case it is never read.
            string assemblyIconLink;
            // Only a string parameter that equals "16" under ordinal comparison selects the 16x16
            // folder. An int 16, "16 " or null all give the empty prefix. The prefix ends in a
            // slash so it can sit directly between "Icons/" and the stem.
            var size = parameter is string && (string)parameter == "16" ? "16x16/" : string.Empty;
            // Unmapped values, such as Parent, telmelin or an undefined number, skip every
            // branch and reach the null return.
            if (Icons.TryGetValue(icon, out assemblyIconLink))
            {
                // These two icons always load from the root Icons folder, even when the parameter
                // is "16", so they never get the 16x16 variant. Example: MirrorAudio gives
                // "/LorleVia.Controls;component/Icons/music.png" whatever the parameter.
                if (icon == ProfileGroupIcons.MirrorVideo || icon == ProfileGroupIcons.MirrorAudio)
                {
                    // Every call builds a new BitmapImage and nothing is cached, so binding many
                    // items to the same icon creates one image object per conversion. WPF resolves
                    // the relative URI as a resource inside the assembly named in the path.
                    return
                        new BitmapImage(
                            new Uri(string.Format("/LorleVia.Controls;component/Icons/{0}.png", assemblyIconLink),
                                    UriKind.Relative));
                }

                // This check must stay ahead of the final return. MirrorMP4 and Mp4 share the stem
                // "mp4", so only the 128x128 folder keeps the mirror icon apart. Example:
                // MirrorMP4 gives "/LorleVia.Controls;component/Icons/128x128/mp4.png".
                if (icon == ProfileGroupIcons.MirrorMP4 || icon == ProfileGroupIcons.MirrorWebM ||
                    icon == ProfileGroupIcons.Mirror3gp || icon == ProfileGroupIcons.MirrorFLV ||
                    icon == ProfileGroupIcons.MirrorMOV || icon == ProfileGroupIcons.MirrorWMV)
                {
                    // The size parameter is ignored here too. The stems webm and flv appear only
                    // under mirror keys, so they are only ever requested from the 128x128 folder.
                    // Example: MirrorWebM gives
                    // "/LorleVia.Controls;component/Icons/128x128/webm.png".
                    return
                        new BitmapImage(
                            new Uri(
                                string.Format("/LorleVia.Controls;component/Icons/128x128/{0}.png",
                                              assemblyIconLink), UriKind.Relative));
                }

                // Feed icons are resolved from the TelmeLin4 assembly's 48x48 folder, not from
                // this library. Loading them therefore depends on that assembly and that path
                // existing.
                if (icon == ProfileGroupIcons.FeedAutoRefresh || icon == ProfileGroupIcons.FeedAutoDownload || icon == ProfileGroupIcons.FeedDisabled)
                {
                    // The size parameter is ignored here as well. Example: FeedDisabled gives
                    // "/TelmeLin4;component/img/gui/icons/48x48/rss-syndicate-disabled.png".
                    return
                        new BitmapImage(
                            new Uri(
                                string.Format("/TelmeLin4;component/img/gui/icons/48x48/{0}.png",
                                              assemblyIconLink), UriKind.Relative));
                }

                // The size is concatenated into the format string, not passed as an argument. That
                // works because it never contains braces. Example: Mp4 with parameter "16" gives
                // "/LorleVia.Controls;component/Icons/16x16/mp4.png", and without the
                // parameter it gives ".../Icons/mp4.png".
                return
                    new BitmapImage(
                        new Uri(
                            string.Format("/LorleVia.Controls;component/Icons/" + size + "{0}.png",
                                          assemblyIconLink), UriKind.Relative));
            }

            // Returns null rather than DependencyProperty.UnsetValue. WPF therefore does not treat
            // the result as a failed conversion and does not switch to a FallbackValue; the target
            // simply receives null.
            return null;
        }

        public static Bitmap GetIconBitmap(ProfileGroupIcons icon)
        {
            // Filled only when the lookup succeeds, and the conditional below reads it only on
            // that branch.
            string assemblyIconLink;
            // The absolute pack form matters because the string overload builds its Uri with the
            // single-argument constructor, which expects an absolute URI. A relative path would
            // throw there and, through the catch, yield null.
            return Icons.TryGetValue(icon, out assemblyIconLink)
                       ? GetIconBitmap(
                           string.Format("pack://application:,,,/LorleVia.Controls;component/Icons/{0}.png",
                                         assemblyIconLink))
                       : null;
        }

        /// <summary>
        /// Loads any resource that Application.GetResourceStream can reach, redraws it into a new
        /// 16x16 bitmap and returns that copy. It returns null when loading fails before the copy
        /// exists. Every exception is swallowed, so the null result is the only sign of failure.
        /// The returned Bitmap is a new GDI+ object, and the caller becomes responsible for
        /// disposing it.
        /// </summary>
        public static Bitmap GetIconBitmap(string assemblyIconPath)
        {
            // Stays null unless execution reaches the allocation below, which is why failures
            // before that point return null.
            Bitmap image = null;
            // Anything thrown inside is caught below. Examples are UriFormatException for a
            // non-absolute path, and NullReferenceException if GetResourceStream returns null and
            // .Stream is read.
            try
            {
                // GDI+ needs the source stream for the whole lifetime of a Bitmap built from it.
                // The image is therefore copied into a separate bitmap before the source is
                // disposed at the end of this block, and the copy stays valid afterwards.
                using (
                    var bitmap =
                        new Bitmap(System.Windows.Application.GetResourceStream(new Uri(assemblyIconPath)).Stream))
                {
                    // Always 16x16 whatever the source size, and the aspect ratio is not kept: a
                    // 128x64 source is squeezed to 16x16. Because image is assigned before drawing
                    // starts, an exception while drawing returns an undrawn or partly drawn 16x16
                    // bitmap instead of null.
                    image = new Bitmap(16, 16);
                    // Disposed at the end of the block, so the drawing surface is released before
                    // image is returned.
                    using (Graphics g = Graphics.FromImage(image))
                    {
                        // Bicubic filtering makes shrinking, for example from 48x48 to 16x16,
                        // smoother than the default mode does.
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        // Scales the whole source into the 16x16 rectangle at the origin, so the
                        // full image fills the copy.
                        g.DrawImage(bitmap, 0, 0, 16, 16);
                    }
                }
            }
            catch
            {
            }
            // Null comes back only when the failure happened before the 16x16 bitmap was
            // allocated.
            return image;
        }

        /// <summary>
        /// Bindings that push target values back to the source, such as TwoWay or OneWayToSource,
        /// would reach the exception below, so this converter fits only bindings that never call
        /// it.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
