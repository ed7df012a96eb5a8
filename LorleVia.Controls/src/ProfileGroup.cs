/*
 * Describes a node in a tree of profile groups. Each node has a caption set directly or resolved
 * through localization, an optional description, an icon from ProfileGroupIcons that IconConverter
 * renders, and links to its child and parent groups. Only replacing the Groups list raises
 * PropertyChanged; the other properties change without notification.
 */
namespace LorleVia.Controls
{
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Windows;

  /// <summary>
  /// Members take implicit values counting up from zero in declaration order, so Parent is 0 and is
  /// the default Icon of a new ProfileGroup. Inserting a member anywhere but the end renumbers
  /// every member after it. IconConverter's table must gain an entry for each new member, or that
  /// member converts to null.
  /// </summary>
  public enum ProfileGroupIcons
  {
    Parent,
    Advanced,
    Custom,
    Favorites,
    GamingConsole,
    GeneralAudio,
    GeneralVideo,
    GeneralAudioSmall,
    GeneralVideoSmall,
    MobileDevice,
    Simple,
    Television,
    AppleiOS, amazonfirehdx, amazonfirehd,
    Android,
    Nokia,
    Samsung,
    Sony,
    Blackberry,
    Internet,
    Facebook,
    YouTube,
    HTML5,
    Flash,
    Shockwave,
    Avi,
    AAC,
    Mpeg,
    ThreeGP,
    Mov,
    Wmv,
    Mp4,
    Mp3,
    Mp2,
    Ac3,
    Wma,
    Wav,
    Flac,
    Ogg,
    Dvd,
    AppleTV,
    BlueRay,
    SonyPlayStation,
    xbox360,
    Nintendo,
    Mkv,
    alcatelonetouchstar,
    archos50helium4g,
    galaxyexpress,
    htcdesire816,
    htconem8,
    htconex,
    htcstatus,
    huaweiascendp2,
    kyocerahydroelite,
    lgmotion4g,
    lgoptimusgpro,
    motoe,
    motox,
    nexus5,
    oneplusone,
    samsunggalaxys5,
    sharpaquoscrystal,
    tmobilemytouch,
    xiaomiredmi,
    xperiac,
    xperiaz1,
    xperiaz2,
    xperiazl,
    nexus10,
    nexus7,
    note2,
    note3,
    notepro,
    padfone,
    xiaomipad,
    ativse,
    htc8s,
    htc8x,
    htconem8windows,
    lumia1020,
    lumia1520,
    lumia520,
    lumia525,
    lumia920,
    lumia930,
    lumiaicon,
    wp,
    blackberryq10,
    blackberryz3,
    blackberryz30,
    bold9900,
    passport,
    porsche,
    ipad,
    ipad2,
    ipad4,
    ipadair,
    ipadmini,
    iphone3gs,
    iphone4g,
    iphone5s,
    ipodtouch5g,
    c6,
    duos,
    e6,
    focus,
    monte,
    n900,
    vibrant,
    wave,
    X7,
    captivate,
    droidcharge,
    epic4g,
    exhibit4g,
    galaxy,
    galaxy550,
    galaxyace,
    galaxyfit,
    galaxygio,
    galaxymini,
    galaxys2,
    fascinate,
    pearl3g,
    torch9300,
    torch9650,
    torch9670, torch9780,
    torch9800, torch9860,
    storm,
    flip,
    playbook,
    psp,microsoft,
    xboxone,
    ps4,
    wii,
    amazonphone,
    amazonlogo,
    g3stylus,
    motoxplus1,
    nexus6,
    note4,
    galaxyalpha,
    xperiaz3,
    yotaphone,
    padfonexmini,
    gvista,
    liquide700,
    agora4g,
    zmax,
    vertuaster,
    vibex2,
    oppon3,
    oppor5,
    lumia530,
    iphone66plus
  }

  public class ProfileGroup : INotifyPropertyChanged
  {
    private List<ProfileGroup> _groups;
    private string _caption;

    /// <summary>
    /// An explicitly set caption takes priority. Otherwise CaptionId is looked up through the
    /// localization extension, and a result that is empty or starts with [Resource: is treated as
    /// not found, so the raw id is shown; for example, CaptionId Video with no resource gives
    /// Video. Setting Caption back to null or empty restores the lookup, and the getter returns
    /// null when neither value is set.
    /// </summary>
    public string Caption
    {
      get
      {
        if (!string.IsNullOrEmpty(_caption))
          return _caption;

        if (!string.IsNullOrEmpty(CaptionId))
        {
          string cap = WPFLocalization.LocExtension.GetString(CaptionId);
          if (string.IsNullOrEmpty(cap) || cap.StartsWith("[Resource:"))
            cap = CaptionId;

          return cap;
        }
        
        return null;
      }
      set { _caption = value; }
    }

    public string CaptionId { get; set; }
    public string Description { get; set; }
    public bool IsSelectable { get; set; }
    public bool DescriptionVisible { get { return !string.IsNullOrEmpty(Description); } }
    

    /// <summary>
    /// Replacing the list notifies bindings, but adding or removing items in the existing list does
    /// not. Parent of added children is not set here.
    /// </summary>
    public List<ProfileGroup> Groups 
    { 
      get { return _groups; }
      set { _groups = value; NotifyPropertyChanged("Groups"); }
    }

    public ProfileGroup Parent { get; set; }
    public ProfileGroupIcons Icon { get; set; }
    public string Identity { get; set; }

    public ProfileGroup()
    {
      IsSelectable = false;
    }

    public override string ToString()
    {
      return Caption;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    void NotifyPropertyChanged(string property)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(property));
    }
  }
}
