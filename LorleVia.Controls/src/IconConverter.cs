/*
 * Turns a ProfileGroupIcons value into an icon image stored as a PNG resource in this assembly. It
 * produces either a WPF BitmapImage for data binding or a 16x16 System.Drawing bitmap. Both paths
 * look the value up in one shared static table of resource base names, and both return null when
 * the value has no entry. The binding path converts one way only, and ConvertBack rejects every
 * call. ProfileGroup.Icon is the enum that feeds it, and its default member Parent has no table
 * entry, so a group with no icon set gets no image.
 */
namespace LorleVia.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Media.Imaging;
    using System.IO;
    using System.Windows.Media;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;

    /// <summary>
    /// Holds no state apart from the read-only static table, so one instance can be shared by any
    /// number of bindings.
    /// </summary>
    public class IconConverter : IValueConverter
  {
    /// <summary>
    /// Each value is the file name, without extension, of a PNG under the Icons folder of this
    /// assembly. It goes into the resource path unchanged, so spaces and letter case must match the
    /// embedded file; for example, GamingConsole resolves to Icons/gaming console.png. Keys must be
    /// unique, because a repeated key makes the initializer throw and the type then fails to
    /// initialize on first use.
    /// </summary>
    private static readonly Dictionary<ProfileGroupIcons, string> Icons = new Dictionary<ProfileGroupIcons, string>()
          {
              { ProfileGroupIcons.Advanced      , "advanced" },
              { ProfileGroupIcons.Custom        , "custom"    },
              { ProfileGroupIcons.Favorites     , "favorites" },
              { ProfileGroupIcons.GamingConsole , "gaming console" },
              { ProfileGroupIcons.GeneralAudio  , "general audio" },
              { ProfileGroupIcons.GeneralVideo  , "general video" },
              { ProfileGroupIcons.GeneralAudioSmall  , "general audio small" },
              { ProfileGroupIcons.GeneralVideoSmall , "general video small" },
              { ProfileGroupIcons.MobileDevice  , "mobile device" },
              { ProfileGroupIcons.Simple        , "simple" },
              { ProfileGroupIcons.Television    , "television" },
              { ProfileGroupIcons.AppleiOS , "apple ios" },
              { ProfileGroupIcons.Android   , "android"   },
              { ProfileGroupIcons.Nokia   , "nokia"   },
              { ProfileGroupIcons.Samsung   , "samsung"   },
              { ProfileGroupIcons.Sony    , "sony"    },
              { ProfileGroupIcons.Blackberry    , "blackberry"    },
              { ProfileGroupIcons.Internet  , "internet"  },
              { ProfileGroupIcons.YouTube   , "youtube"   },
              { ProfileGroupIcons.Facebook  , "facebook"   },
              { ProfileGroupIcons.HTML5     , "HTML5"     },
              { ProfileGroupIcons.Flash     , "flash"     },
              { ProfileGroupIcons.Shockwave , "Shockwave" },
              { ProfileGroupIcons.Avi       , "avi"       },
              { ProfileGroupIcons.AAC       , "aac"       },
              { ProfileGroupIcons.Mpeg      , "mpeg"      },
              { ProfileGroupIcons.ThreeGP   , "3gp"       },
              { ProfileGroupIcons.Mov       , "mov"       },
              { ProfileGroupIcons.Wmv       , "wmv"       },
              { ProfileGroupIcons.Mp4       , "mp4"       },
              { ProfileGroupIcons.Mp3       , "mp3"       },
              { ProfileGroupIcons.Mp2       , "mp2"       },
              { ProfileGroupIcons.Ac3       , "ac3"       },
              { ProfileGroupIcons.Wma       , "wma"       },
              { ProfileGroupIcons.Wav       , "wav"       },
              { ProfileGroupIcons.Flac      , "flac"      },
              { ProfileGroupIcons.Ogg       , "ogg"       },
              { ProfileGroupIcons.Dvd       , "dvd"       },
              { ProfileGroupIcons.AppleTV   , "apple tv"  },
              { ProfileGroupIcons.BlueRay   , "Blueray"   }, 
              { ProfileGroupIcons.xbox360  , "xbox"     },
              { ProfileGroupIcons.xboxone, "xboxone"},
              { ProfileGroupIcons.SonyPlayStation, "playstation"},
              { ProfileGroupIcons.Nintendo    , "wii"  },
              { ProfileGroupIcons.Mkv       , "mkv"       },
              { ProfileGroupIcons.amazonfirehd ,"kindlehd" },
              { ProfileGroupIcons.amazonfirehdx ,"kindlehdx" },
              { ProfileGroupIcons.alcatelonetouchstar,"alcatelonetouchstar"},
              { ProfileGroupIcons.archos50helium4g,"archos50helium4g"},
              { ProfileGroupIcons.galaxyexpress,"galaxyexpress"},
              { ProfileGroupIcons.htcdesire816,"htcdesire816"},
              { ProfileGroupIcons.htconem8,"htconem8"},
              { ProfileGroupIcons.htconex,"htconex"},
              { ProfileGroupIcons.htcstatus,"htcstatus"},
              { ProfileGroupIcons.huaweiascendp2,"huaweiascendp2"},
              { ProfileGroupIcons.kyocerahydroelite,"kyocerahydroelite"},
              { ProfileGroupIcons.lgmotion4g,"lgmotion4g"},
              { ProfileGroupIcons.lgoptimusgpro,"lgoptimusgpro"},
              { ProfileGroupIcons.motoe,"motoe"},
              { ProfileGroupIcons.motox,"motox"},
              { ProfileGroupIcons.nexus5,"nexus5"},
              { ProfileGroupIcons.oneplusone,"oneplusone"},
              { ProfileGroupIcons.samsunggalaxys5,"samsunggalaxys5"},
              { ProfileGroupIcons.sharpaquoscrystal,"sharpaquoscrystal"},
              { ProfileGroupIcons.tmobilemytouch,"tmobilemytouch"},
              { ProfileGroupIcons.xiaomiredmi,"xiaomiredmi"},
              { ProfileGroupIcons.xperiac,"xperiac"},
              {ProfileGroupIcons.nexus10,"nexus10"},
              {ProfileGroupIcons.nexus7,"nexus7"},
              {ProfileGroupIcons.note2,"note2"},
              {ProfileGroupIcons.note3,"note3"},
              {ProfileGroupIcons.notepro,"notepro"},
              {ProfileGroupIcons.padfone,"padfone"},
              {ProfileGroupIcons.xiaomipad,"xiaomipad"},
              {ProfileGroupIcons.xperiazl,"xperiazl"},
              {ProfileGroupIcons.ativse,"ativse"},
              {ProfileGroupIcons.htc8s,"htc8s"},
              {ProfileGroupIcons.htc8x,"htc8x"},
              {ProfileGroupIcons.htconem8windows,"htconem8windows"},
              {ProfileGroupIcons.lumia1020,"lumia1020"},
              {ProfileGroupIcons.lumia1520,"lumia1520"},
              {ProfileGroupIcons.lumia520,"lumia520"},
              {ProfileGroupIcons.lumia525,"lumia525"},
              {ProfileGroupIcons.lumia920,"lumia920"},
              {ProfileGroupIcons.lumia930,"lumia930"},
              {ProfileGroupIcons.lumiaicon,"lumiaicon"},
              {ProfileGroupIcons.xperiaz1,"xperiaz1"},
              {ProfileGroupIcons.xperiaz2,"xperiaz2"},
              {ProfileGroupIcons.wp,"wplogo"},
              {ProfileGroupIcons.blackberryq10,"blackberryq10"},
              {ProfileGroupIcons.blackberryz3,"blackberryz3"},
              {ProfileGroupIcons.blackberryz30,"blackberryz30"},
              {ProfileGroupIcons.bold9900,"bold9900"},
              {ProfileGroupIcons.passport,"passport"},
              {ProfileGroupIcons.porsche,"porsche"},
              {ProfileGroupIcons.ipad,"ipad"},
              {ProfileGroupIcons.ipad2,"ipad2"},
              {ProfileGroupIcons.ipad4,"ipad4"},
              {ProfileGroupIcons.ipadair,"ipadair"},
              {ProfileGroupIcons.ipadmini,"ipadmini"},
              {ProfileGroupIcons.iphone3gs,"iphone3gs"},
              {ProfileGroupIcons.iphone4g,"iphone4g"},
              {ProfileGroupIcons.iphone5s,"iphone5s"},
              {ProfileGroupIcons.ipodtouch5g,"ipodtouch5g"},
              {ProfileGroupIcons.c6,"c6"},
              {ProfileGroupIcons.duos,"duos"},
              {ProfileGroupIcons.e6,"e6"},
              {ProfileGroupIcons.focus,"focus"},
              {ProfileGroupIcons.monte,"monte"},
              {ProfileGroupIcons.n900,"n900"},
              {ProfileGroupIcons.vibrant,"vibrant"},              
              {ProfileGroupIcons.wave,"wave"},
              {ProfileGroupIcons.X7,"X7"},
              {ProfileGroupIcons.captivate,"captivate"},
              {ProfileGroupIcons.droidcharge,"droidcharge"},
              {ProfileGroupIcons.epic4g,"epic4g"},
              {ProfileGroupIcons.exhibit4g,"exhibit4g"},
              {ProfileGroupIcons.galaxy,"galaxy"},
              {ProfileGroupIcons.galaxy550,"galaxy550"},
              {ProfileGroupIcons.galaxyace,"galaxyace"},
              {ProfileGroupIcons.galaxyfit,"galaxyfit"},
              {ProfileGroupIcons.galaxygio,"galaxygio"},
              {ProfileGroupIcons.galaxymini,"galaxymini"},
              {ProfileGroupIcons.galaxys2,"galaxys2"},              
              {ProfileGroupIcons.fascinate ,"fascinate"},
              {ProfileGroupIcons.torch9300,"torch9300"},
              {ProfileGroupIcons.torch9650,"torch9650"},              
              {ProfileGroupIcons.torch9780,"torch9780"},
              {ProfileGroupIcons.pearl3g,"pearl3g"},              
              {ProfileGroupIcons.torch9670,"torch9670"},
              {ProfileGroupIcons.torch9800,"torch9800"},
              {ProfileGroupIcons.storm,"storm"},              
              {ProfileGroupIcons.flip,"flip"},
              {ProfileGroupIcons.playbook,"playbook"},              
              {ProfileGroupIcons.torch9860, "torch9860"},
              {ProfileGroupIcons.psp, "psp"},
              { ProfileGroupIcons.microsoft, "microsoft"},
              { ProfileGroupIcons.ps4, "ps4"},
              { ProfileGroupIcons.wii,"Nintendo"},
    {ProfileGroupIcons.amazonphone,"amazonphone"},
    {ProfileGroupIcons.amazonlogo,"amazonlogo"},
    {ProfileGroupIcons.g3stylus,"g3stylus"},
    {ProfileGroupIcons.motoxplus1,"motoxplus1"},
    {ProfileGroupIcons.nexus6,"nexus6"},
    {ProfileGroupIcons.note4,"note4"},
    {ProfileGroupIcons.galaxyalpha,"galaxyalpha"},
    {ProfileGroupIcons.xperiaz3,"xperiaz3"},
    {ProfileGroupIcons.yotaphone,"yotaphone"},
    {ProfileGroupIcons.padfonexmini,"padfonexmini"},
    {ProfileGroupIcons.gvista,"gvista"},
    {ProfileGroupIcons.liquide700,"liquide700"},
    {ProfileGroupIcons.agora4g,"agora4g"},
    {ProfileGroupIcons.zmax,"zmax"},
    {ProfileGroupIcons.vertuaster,"vertuaster"},
    {ProfileGroupIcons.vibex2,"vibex2"},
    {ProfileGroupIcons.oppon3,"oppon3"},
    {ProfileGroupIcons.oppor5,"oppor5"},
    {ProfileGroupIcons.lumia530,"lumia530"},
    { ProfileGroupIcons.iphone66plus,"iphone66plus"}
          };
    

    /// <summary>
    /// Ignores targetType, parameter and culture. The value must be a boxed ProfileGroupIcons, and
    /// a null value makes the unboxing cast throw instead of returning null.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      ProfileGroupIcons icon = (ProfileGroupIcons)value;
      string icn;
      // A value missing from the table, such as Parent, yields null, so the bound image shows
      // nothing instead of failing.
      if (Icons.TryGetValue(icon, out icn))
      {
        // The relative pack form names the component assembly explicitly, so it resolves to this
        // assembly's resources even when the binding is declared in another assembly.
        return new BitmapImage(
         new Uri(string.Format("/LorleVia.Controls;component/Icons/{0}.png", icn), System.UriKind.Relative));
      }
      else
        return null;
    }

      /// <summary>
      /// Builds a 16x16 GDI+ bitmap of the same icon for code that needs System.Drawing images
      /// instead of WPF ones. The caller owns the returned Bitmap and must dispose it, since
      /// nothing here keeps a reference. Returns null for a value with no table entry, or when
      /// loading fails before the target bitmap exists.
      /// </summary>
      public static Bitmap GetIconBitmap(ProfileGroupIcons icon)
      {
          string icn;
          // Uses the same table as Convert, so both paths agree on which values have icons.
          if (Icons.TryGetValue(icon, out icn))
          {
              Bitmap retVal = null;
              try
              {
                  // Uses the absolute pack form of the same resource path that Convert builds.
                  var uriPath = new Uri(string.Format("pack://application:,,,/LorleVia.Controls;component/Icons/{0}.png", icn));
                  // The resource stream stays open until the copy below has been drawn. GDI+ needs
                  // the source stream alive for as long as the Bitmap read from it is used, so the
                  // icon is redrawn into a separate bitmap before both are disposed.
                  using (var stream = System.Windows.Application.GetResourceStream(uriPath).Stream)
                  {
                      using (var outBMp = new Bitmap(stream))
                      {
                          // The output is 16x16 whatever the source size, and the whole source is
                          // drawn into the full square without keeping its aspect ratio. For
                          // example, a 32x32 PNG is halved in each direction, while a 48x24 one
                          // shrinks to a third of its width but two thirds of its height.
                          retVal = new Bitmap(16,16);

                          using (Graphics graph = Graphics.FromImage(retVal))
                          {
                              // High-quality bicubic interpolation keeps the edges of downscaled
                              // icons smooth.
                              graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                              graph.DrawImage(outBMp, 0, 0, 16, 16);
                          }
                      }
                  }
              }
              catch { }

             

              // Every exception from loading or drawing is swallowed. If it happened before the
              // 16x16 bitmap was created the result is null; otherwise it is that bitmap as far as
              // it was drawn, possibly still blank.
              return retVal;
          }
          else
              return null;
      }

    /// <summary>
    /// Only one-way conversion is supported, so a two-way binding that tries to write back gets
    /// NotSupportedException.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
