/*
 * Builds a fixed tree of ProfileGroup nodes that lists the conversion targets on offer, builds it
 * once, and serves it through the static Groups property. The first read of Groups calls
 * BuildOutputFormats, stores the returned list in _groups, and hands that same list back on every
 * later read, so every caller shares one set of objects. Nodes meant to be picked carry
 * IsSelectable set to true and an Identity string, while grouping nodes carry children instead.
 * Most captions are kept as raw ids or literal text, but two pass through GetString while the tree
 * is built.
 */
using WPFLocalization;

namespace LorleVia.Controls
{
    using System.Collections.Generic;

    /// <summary>
    /// Every member is static, so an instance of this class carries nothing and callers work
    /// through ConversionProfileGroups.Groups alone. The catalog exists only as code inside
    /// BuildOutputFormats, so adding, removing or reordering a target means editing the
    /// initializers there. Nothing in this class clears _groups, so after the first read an edit to
    /// the tree only shows up when the type is loaded afresh. Code that walks the result must
    /// handle nodes that have children, selectable leaves, and childless nodes that are not
    /// selectable, such as Favorites and Custom.
    /// </summary>
    public class ConversionProfileGroups
    {
        /// <summary>
        /// Cache for the built tree. It is null until the first read of Groups, and after that it
        /// holds the list BuildOutputFormats returned. Only the Groups getter assigns it, and
        /// nothing in this class sets it back to null, so once filled it keeps pointing at the same
        /// list and the same ProfileGroup objects for the life of the type. Any change a caller
        /// makes to one of those objects, such as altering a caption or a flag, is therefore seen
        /// by every later reader of Groups.
        /// </summary>
        static List<ProfileGroup> _groups;

        /// <summary>
        /// Typed as IEnumerable, so callers get enumeration over the four top-level entries, in the
        /// order they were added: Favorites, Simple, Advanced, Custom. Each read returns the same
        /// underlying list rather than a fresh build. Reaching a selectable entry means descending
        /// through child groups, one level for Simple and up to four levels for Advanced. For
        /// example, the path runs Advanced, General video, MP4 and then the 1080p leaf.
        /// </summary>
        public static IEnumerable<ProfileGroup> Groups
        {
            // The null-coalescing operator runs the build only while _groups is null. On the first
            // read it calls BuildOutputFormats, assigns the result to _groups and returns that
            // assigned value. On later reads it returns _groups directly without building. If
            // BuildOutputFormats throws, the assignment never happens, so _groups stays null and
            // the next read tries the whole build again from the start.
            get { return _groups ?? (_groups = BuildOutputFormats()); }
        }


        /// <summary>
        /// Constructs the whole tree from nested object initializers in one pass and returns the
        /// top-level list. It reads no input and keeps no state of its own, so two calls would
        /// produce two separate trees with the same shape. Children are supplied in two ways: by
        /// setting Groups in the initializer, or by chaining AddSubProfiles with a list, whose
        /// return value is what lands in the enclosing list. A node may mix selectable leaves with
        /// inner nodes among its children, as General audio does with WAV, FLAC and OGG next to its
        /// bitrate groups.
        /// </summary>
        static List<ProfileGroup> BuildOutputFormats()
        {
            // Root list that becomes the cached value. The order of the Add calls below is the
            // order Groups yields its entries, so moving an Add call moves that entry. The list
            // starts empty, and each Add appends one complete top-level node together with
            // everything nested beneath it.
            var topProfiles = new List<ProfileGroup>();

            // Top-level entry with a caption id and an icon, but with no children, no Identity and
            // no IsSelectable set here. Within this tree it is therefore an empty grouping node.
            // Code walking the tree has to accept a node that is neither selectable nor has any
            // children, and Custom at the end of the list has the same shape.
            topProfiles.Add(new ProfileGroup()
            {
                CaptionId = "OutputType_Favorites",
                Icon = ProfileGroupIcons.Favorites
            });
            // Short list of six direct choices. Unlike the Advanced branch, there is no format
            // level between this group and its selectable entries. Each child sets IsSelectable to
            // true and has an Identity such as Video4K or AudioHQ. The last child,
            // VideoOptionOriginal, sets no Icon, and its CaptionId and Identity are the same
            // string. AddSubProfiles is called on the new node and its result is passed to Add, so
            // the node that ends up in topProfiles is whatever AddSubProfiles returns.
            topProfiles.Add(new ProfileGroup()
            {
                CaptionId = "OutputType_Simple",
                Icon = ProfileGroupIcons.Simple
            }.AddSubProfiles(new List<ProfileGroup>
            {
                new ProfileGroup() { CaptionId = "FixedProfile_Video4K", IsSelectable=true, Icon = ProfileGroupIcons.GeneralVideo, Identity = "Video4K" } ,
                new ProfileGroup() { CaptionId = "FixedProfile_VideoFHD", IsSelectable=true, Icon = ProfileGroupIcons.GeneralVideo, Identity = "VideoFHD" } ,
                new ProfileGroup() { CaptionId = "FixedProfile_VideoLQ", IsSelectable=true, Icon = ProfileGroupIcons.GeneralVideoSmall, Identity = "VideoLQ" } ,
                new ProfileGroup() { CaptionId = "FixedProfile_AudioHQ", Icon = ProfileGroupIcons.GeneralAudio, IsSelectable=true, Identity="AudioHQ"},
                new ProfileGroup() { CaptionId = "FixedProfile_AudioLQ", Icon = ProfileGroupIcons.GeneralAudio, IsSelectable=true,Identity="AudioLQ"},
                new ProfileGroup() { CaptionId = "VideoOptionOriginal", IsSelectable=true, Identity = "VideoOptionOriginal" }
            }));

            // Root of the detailed catalog. It holds six category nodes, in order: general video,
            // general audio, television, gaming console, mobile device and internet. Identity
            // values are not unique across this branch. VideoOptionMP41080 sits under MP4 and
            // again under the Android, Apple iOS, Windows Phone and Blackberry groups, so an
            // Identity alone does not tell which branch a choice came from. In the mobile part,
            // Windows Phone sets IsSelectable to false outright, while the other groups simply
            // leave it unset. Blackberry repeats captions such as Bold and Torch and tells those
            // entries apart only by Description.
            topProfiles.Add(new ProfileGroup()
            {
                CaptionId = "OutputType_Advanced",
                Icon = ProfileGroupIcons.Advanced,                
                Groups = new List<ProfileGroup>
                {
                    
                    new ProfileGroup()
                    {
                        // Eight format groups, AVI, MP4, WMV, MPEG, MOV, MKV, 3GP and OGG, each
                        // holding a ladder of resolution leaves. In these leaves, CaptionId is the
                        // short label and Description carries the frame size as width x height,
                        // for example 1920x1080 beside 1080p / FHD. The ladders differ in length:
                        // MP4 adds a 4K entry for six leaves, MKV stops at the DVD size with
                        // three, and OGG has two. The 3GP entries 176x144 and 128x96 carry their
                        // size only in the caption. The Internet category later repeats the
                        // five-step ladder for HTML5, Flash and Shockwave.
                        CaptionId = "OutputGroup_GeneralVideo",
                        Icon = ProfileGroupIcons.GeneralVideo,
                        Groups = new List<ProfileGroup>
                        {
                            new ProfileGroup() { CaptionId = "VideoOptionAVI", Icon = ProfileGroupIcons.Avi, Description = "Audio Video Interleave" }.AddSubProfiles(new List<ProfileGroup>
                            {
                                new ProfileGroup() { CaptionId = "1080p / FHD", Description="1920x1080", IsSelectable=true, Identity="VideoOptionAVIHD1080" } ,
                                new ProfileGroup() { CaptionId = "720p / HD", Description="1280x720", IsSelectable=true, Identity="VideoOptionAVIHD720" } ,
                                new ProfileGroup() { CaptionId = "OutputGroup_DVD", Description="720x576", IsSelectable=true, Identity="VideoOptionAVIDVD" } ,
                                new ProfileGroup() { CaptionId = "TV / VGA", Description="640x480", IsSelectable=true, Identity="VideoOptionAVI640" } ,
                                new ProfileGroup() { CaptionId = "Mobile / QVGA", Description="320x240", IsSelectable=true, Identity="VideoOptionAVI320" } ,
                            }),
                            new ProfileGroup() { CaptionId = "MP4", Icon = ProfileGroupIcons.Mp4, Description = "MPEG-4" }.AddSubProfiles(new List<ProfileGroup>
                            {
                                new ProfileGroup() { CaptionId = "4K", Description="4K", IsSelectable=true, Identity="4KMP4" } ,
                                new ProfileGroup() { CaptionId = "1080p / FHD", Description="1920x1080", IsSelectable=true, Identity="VideoOptionMP41080" } ,
                                new ProfileGroup() { CaptionId = "720p / HD", Description="1280x720", IsSelectable=true, Identity="VideoOptionMP4720" } ,
                                new ProfileGroup() { CaptionId = "OutputGroup_DVD", Description="720x576", IsSelectable=true, Identity="VideoOptionMP4DVD" } ,
                                new ProfileGroup() { CaptionId = "TV / VGA", Description="640x480", IsSelectable=true, Identity="VideoOptionMP4TV" } ,
                                new ProfileGroup() { CaptionId = "Mobile / QVGA", Description="320x240", IsSelectable=true, Identity="VideoOptionMP4Mobile" } ,
                            }),
                            new ProfileGroup() { CaptionId = "WMV", Icon = ProfileGroupIcons.Wmv, Description = "Windows Media Video" }.AddSubProfiles(new List<ProfileGroup>
                            {
                                new ProfileGroup() { CaptionId = "1080p / FHD", Description="1920x1080", IsSelectable=true, Identity="VideoOptionWMVHD1080" } ,
                                new ProfileGroup() { CaptionId = "720p / HD", Description="1280x720", IsSelectable=true, Identity="VideoOptionWMVHD720" } ,
                                new ProfileGroup() { CaptionId = "OutputGroup_DVD", Description="720x576", IsSelectable=true, Identity="VideoOptionWMVDVD" } ,
                                new ProfileGroup() { CaptionId = "TV / VGA", Description="640x480", IsSelectable=true, Identity="VideoOptionWMVTV" } ,
                                new ProfileGroup() { CaptionId = "Mobile / QVGA", Description="320x240", IsSelectable=true, Identity="VideoOptionWMVMobile" } ,
                            }),
                            new ProfileGroup() { CaptionId = "MPEG", Icon = ProfileGroupIcons.Mpeg, Description = "Moving Picture Experts Group" }.AddSubProfiles(new List<ProfileGroup>
                            {
                                new ProfileGroup() { CaptionId = "1080p / FHD", Description="1920x1080", IsSelectable=true, Identity="VideoOptionMpegHD1080" } ,
                                new ProfileGroup() { CaptionId = "720p / HD", Description="1280x720", IsSelectable=true, Identity="VideoOptionMpegHD720" } ,
                                new ProfileGroup() { CaptionId = "OutputGroup_DVD", Description="720x576", IsSelectable=true, Identity="VideoOptionMpegDVD" } ,
                                new ProfileGroup() { CaptionId = "TV / VGA", Description="640x480", IsSelectable=true, Identity="VideoOptionMpegTV" } ,
                                new ProfileGroup() { CaptionId = "Mobile / QVGA", Description="320x240", IsSelectable=true, Identity="VideoOptionMpegMobile" } ,
                            }),
                            new ProfileGroup() { CaptionId = "MOV", Description="QuickTime", Icon = ProfileGroupIcons.Mov }.AddSubProfiles(new List<ProfileGroup>
                            {
                                new ProfileGroup() { CaptionId = "1080p / FHD", Description="1920x1080", IsSelectable=true, Identity="VideoOptionMOVHD1080" } ,
                                new ProfileGroup() { CaptionId = "720p / HD", Description="1280x720", IsSelectable=true, Identity="VideoOptionMOVHD720" } ,
                                new ProfileGroup() { CaptionId = "OutputGroup_DVD", Description="720x576", IsSelectable=true, Identity="VideoOptionMOVDVD" } ,
                                new ProfileGroup() { CaptionId = "TV / VGA", Description="640x480", IsSelectable=true, Identity="VideoOptionMOVTV" } ,
                                new ProfileGroup() { CaptionId = "Mobile / QVGA", Description="320x240", IsSelectable=true, Identity="VideoOptionMOVMobile" } ,
                            }),
                            new ProfileGroup() { CaptionId = "MKV", Description = "Matroska", Icon = ProfileGroupIcons.Mkv }.AddSubProfiles(new List<ProfileGroup>
                            {
                                new ProfileGroup() { CaptionId = "1080p / FHD", Description="1920x1080", IsSelectable=true, Identity="VideoOptionMKV1080" } ,
                                new ProfileGroup() { CaptionId = "720p / HD", Description="1280x720", IsSelectable=true, Identity="VideoOptionMKV720" } ,
                                new ProfileGroup() { CaptionId = "OutputGroup_DVD", Description="720x576", IsSelectable=true, Identity="VideoOptionMKVDVD" } ,
                            }),
                            new ProfileGroup() { CaptionId = "3GP", Icon = ProfileGroupIcons.ThreeGP }.AddSubProfiles(new List<ProfileGroup>
                            { 
                                new ProfileGroup() { CaptionId = "HD", IsSelectable=true, Identity="VideoOption3GPHD720", Description="1280x720" } ,
                                new ProfileGroup() { CaptionId = "QVGA", Description="320x240", IsSelectable=true, Identity="VideoOption3GP" } ,
                                new ProfileGroup() { CaptionId = "176x144", IsSelectable=true, Identity="VideoOption3GP176x144" } ,
                                new ProfileGroup() { CaptionId = "128x96", IsSelectable=true, Identity="VideoOption3GP128x96" } ,
                            }),
                            new ProfileGroup() { CaptionId = "OGG", Icon = ProfileGroupIcons.Ogg }.AddSubProfiles(new List<ProfileGroup>
                            {
                                new ProfileGroup() { CaptionId = "HD", IsSelectable=true, Identity="OGGVideoHD", Description="1920x1280" } ,
                                new ProfileGroup() { CaptionId = "HQ", Description="1280x720", IsSelectable=true, Identity="OGGVideoHQ" } ,
                            })
                        }
                    } ,

                    new ProfileGroup()
                    {
                        CaptionId = "OutputGroup_GeneralAudio",
                        Icon = ProfileGroupIcons.GeneralAudio
                    }.AddSubProfiles(new List<ProfileGroup>
                    {
                        new ProfileGroup() { CaptionId = "MP2", Icon = ProfileGroupIcons.Mp2, Description = "MPEG-1 Audio Layer II" }.AddSubProfiles(new List<ProfileGroup>
                        {
                            new ProfileGroup() { CaptionId = "320Kbps", IsSelectable=true, Identity="AudioOptionMP2320" } ,
                            new ProfileGroup() { CaptionId = "256Kbps", IsSelectable=true, Identity="AudioOptionMP2256" } ,
                            new ProfileGroup() { CaptionId = "192Kbps", IsSelectable=true, Identity="AudioOptionMP2192" } ,
                            new ProfileGroup() { CaptionId = "128Kpbs", IsSelectable=true, Identity="AudioOptionMP2128" } ,
                            new ProfileGroup() { CaptionId = "96Kpbs", Description = "Voice quality", IsSelectable=true,Identity="AudioOptionMP296"},
                        }),
                        new ProfileGroup() { CaptionId = "MP3", Icon = ProfileGroupIcons.Mp3, Description = "MPEG-1/2/2.5 Layer 3" }.AddSubProfiles(new List<ProfileGroup>
                        {
                            new ProfileGroup() { CaptionId = "320Kbps", IsSelectable=true, Identity="AudioOptionMP3320" } ,
                            new ProfileGroup() { CaptionId = "256Kbps", IsSelectable=true, Identity="AudioOptionMP3256" } ,
                            new ProfileGroup() { CaptionId = "192Kbps", IsSelectable=true, Identity="AudioOptionMP3192" } ,
                            new ProfileGroup() { CaptionId = "128Kpbs", IsSelectable=true, Identity="AudioOptionMP3128" } ,
                            new ProfileGroup() { CaptionId = "96Kpbs", Description = "Voice quality", IsSelectable=true,Identity="AudioOptionMP396"},
                        }),
                        new ProfileGroup() { CaptionId = "AC3", Icon = ProfileGroupIcons.Ac3 }.AddSubProfiles(new List<ProfileGroup>
                        {
                            new ProfileGroup() { CaptionId = "320Kbps", IsSelectable=true, Identity="AudioOptionAC3320" } ,
                            new ProfileGroup() { CaptionId = "256Kbps", IsSelectable=true, Identity="AudioOptionAC3256" } ,
                            new ProfileGroup() { CaptionId = "192Kbps", IsSelectable=true, Identity="AudioOptionAC3192" } ,
                            new ProfileGroup() { CaptionId = "128Kpbs", IsSelectable=true, Identity="AudioOptionAC3128" } ,
                            new ProfileGroup() { CaptionId = "96Kpbs", Description = "Voice quality", IsSelectable=true,Identity="AudioOptionAC396"},
                        }),
                        new ProfileGroup() { CaptionId = "WMA", Icon = ProfileGroupIcons.Wma, Description = "Windows Media Audio" }.AddSubProfiles(new List<ProfileGroup>
                        {
                            new ProfileGroup() { CaptionId = "320Kbps", IsSelectable=true, Identity="AudioOptionWMA320" } ,
                            new ProfileGroup() { CaptionId = "256Kbps", IsSelectable=true, Identity="AudioOptionWMA256" } ,
                            new ProfileGroup() { CaptionId = "192Kbps", IsSelectable=true, Identity="AudioOptionWMA192" } ,
                            new ProfileGroup() { CaptionId = "128Kpbs", IsSelectable=true, Identity="AudioOptionWMA128" } ,
                            new ProfileGroup() { CaptionId = "96Kpbs", Description = "Voice quality", IsSelectable=true,Identity="AudioOptionWMA96"},
                        }),
                        new ProfileGroup() { CaptionId = "WAV", Icon = ProfileGroupIcons.Wav, Description = "Waveform Audio Format", IsSelectable=true, Identity = "VideoOptionWAV" },
                        new ProfileGroup() { CaptionId = "FLAC", Icon = ProfileGroupIcons.Flac, Description = "Free Lossless Audio Codec", IsSelectable=true, Identity = "AudioOptionFlac" },
                        new ProfileGroup() { CaptionId = "AAC", Icon = ProfileGroupIcons.AAC, Description = "Advanced Audio Coding" }.AddSubProfiles(new List<ProfileGroup>
                        {
                            new ProfileGroup() { CaptionId = "320Kbps", IsSelectable=true, Identity="AudioOptionAAC320" } ,
                            new ProfileGroup() { CaptionId = "256Kbps", IsSelectable=true, Identity="AudioOptionAAC256" } ,
                            new ProfileGroup() { CaptionId = "192Kbps", IsSelectable=true, Identity="AudioOptionAAC192" } ,
                            new ProfileGroup() { CaptionId = "128Kpbs", IsSelectable=true, Identity="AudioOptionAAC128" } ,
                            new ProfileGroup() { CaptionId = "96Kpbs", Description = "Voice quality", IsSelectable=true,Identity="AudioOptionAAC96"},
                        }),
                        new ProfileGroup() { CaptionId = "OGG", Icon = ProfileGroupIcons.Ogg, IsSelectable=true, Identity="OGGAudio"}
                    }),

                    new ProfileGroup()
                    {
                        CaptionId = "OutputGroup_Television",
                        Icon = ProfileGroupIcons.Television
                    }.AddSubProfiles(new List<ProfileGroup>
                    {
                        new ProfileGroup()
                        {
                            // Disc-format group under Television. It holds six leaves, the NTSC
                            // and PAL variants of DVD, SVCD and VCD, and none of them sets a
                            // Description or an Icon, so only the caption tells them apart. Its
                            // CaptionId is the same OutputGroup_DVD id that the video and web
                            // ladders use as a leaf caption, but here it names an inner node.
                            // Apple TV, the next sibling, is a leaf placed directly beside this
                            // group, so the Television node's children mix one inner node with one
                            // selectable entry.
                            CaptionId = "OutputGroup_DVD",
                            Icon = ProfileGroupIcons.Dvd
                        }.AddSubProfiles(new List<ProfileGroup>
                        {
                            new ProfileGroup() { CaptionId = "NTSC DVD", IsSelectable=true, Identity="VideoOptionDVDN"},
                            new ProfileGroup() { CaptionId = "NTSC SVCD", IsSelectable=true, Identity="VideoOptionSVCDN"},
                            new ProfileGroup() { CaptionId = "NTSC VCD", IsSelectable=true, Identity="VideoOptionVCDN"},
                            new ProfileGroup() { CaptionId = "PAL DVD", IsSelectable=true, Identity="VideoOptionDVDP"},
                            new ProfileGroup() { CaptionId = "PAL SVCD", IsSelectable=true, Identity="VideoOptionSVCDP"},
                            new ProfileGroup() { CaptionId = "PAL VCD", IsSelectable=true, Identity="VideoOptionVCDP"}
                        }),
                        
                        new ProfileGroup() { CaptionId = "Apple TV", Icon = ProfileGroupIcons.AppleTV, IsSelectable = true, Identity = "VideoOptionAppleTV" }
                    }),
                    
                    new ProfileGroup()
                    {
                        CaptionId = "OutputGroup_GamingConsole",
                        Icon = ProfileGroupIcons.GamingConsole,
                        Groups = new List<ProfileGroup>
                        {
                            new ProfileGroup()
                            {
                                // First of three vendor groups under Gaming console, Nintendo,
                                // Sony and Microsoft, each built with AddSubProfiles and holding
                                // device leaves rather than resolution ladders. Nintendo has a
                                // single child, Wii, yet it is still kept as a level of its own,
                                // so reaching that choice always takes one more step than the
                                // vendor list. Sony's two PSP entries carry frame sizes in
                                // Description, 720x480 and 480x272, while the other console leaves
                                // have no Description at all. Leaf icons here come from lower-case
                                // ProfileGroupIcons members such as wii and ps4.
                                CaptionId = "Nintendo",
                                Icon = ProfileGroupIcons.Nintendo
                            }.AddSubProfiles(new List<ProfileGroup>
                            {
                                new ProfileGroup() { CaptionId = "Wii", Icon = ProfileGroupIcons.wii, IsSelectable=true,Identity="VideoOptionWii" },           
                            }),
                            new ProfileGroup()
                            {
                                CaptionId = "Sony",
                                Icon = ProfileGroupIcons.Sony
                            }.AddSubProfiles(new List<ProfileGroup>
                            {
                                new ProfileGroup() { CaptionId = "PlayStation 3", Icon = ProfileGroupIcons.SonyPlayStation, IsSelectable=true,Identity="VideoOptionPlaystation3FHD" } ,
                                new ProfileGroup() { CaptionId = "Playstation 4", Icon = ProfileGroupIcons.ps4, IsSelectable=true,Identity="VideoOptionPS4" } ,
                                new ProfileGroup() { CaptionId = "PSP high quality", Description="720x480", Icon = ProfileGroupIcons.psp, IsSelectable=true,Identity="VideoOptionSonyPSPHQ" },
                                new ProfileGroup() { CaptionId = "PSP standard quality", Description="480x272", Icon = ProfileGroupIcons.psp, IsSelectable=true, Identity="VideoOptionPSP" }
                            }),
                            new ProfileGroup()
                            {
                                CaptionId = "Microsoft",
                                Icon = ProfileGroupIcons.microsoft
                            }.AddSubProfiles(new List<ProfileGroup>
                            {
                                new ProfileGroup() { CaptionId = "XBox 360", Icon = ProfileGroupIcons.xbox360, IsSelectable=true,Identity="VideoOptionXBox360" },
                                new ProfileGroup() { CaptionId = "XBox One", Icon = ProfileGroupIcons.xboxone, IsSelectable=true,Identity="VideoOptionXBox360" }
                            })
                        }
                    },

                    new ProfileGroup()
                    {
                        CaptionId = "OutputGroup_MobileDevice",
                        Icon = ProfileGroupIcons.MobileDevice,
                        Groups = new List<ProfileGroup>
                        {

                            new ProfileGroup() 
                            {                               
                                // The Android list starts with three generic entries, Full HD, HD
                                // and SD. Their Identities reuse VideoOptionMP41080,
                                // VideoOptionMP4720 and VideoOptionMP4Mobile from the MP4 ladder,
                                // and Apple iOS, Windows Phone and Blackberry repeat the same
                                // three lines. Per-device leaves follow in roughly alphabetical
                                // caption order, each with its own icon and an Identity that
                                // follows no single pattern: some are short tokens such as nexus5,
                                // others longer ones such as SamsungGalaxyS2. Adding a device
                                // takes one more initializer line with IsSelectable true, an Icon
                                // member and an Identity.
                                CaptionId = "Android",
                                Icon = ProfileGroupIcons.Android
                            }.AddSubProfiles(new List<ProfileGroup>
                            {
                                new ProfileGroup() { CaptionId = "Full HD", IsSelectable=true, Identity = "VideoOptionMP41080" } ,
                                new ProfileGroup() { CaptionId = "HD", IsSelectable=true, Identity = "VideoOptionMP4720" } ,
                                new ProfileGroup() { CaptionId = "SD", IsSelectable=true, Identity = "VideoOptionMP4Mobile" } ,
                                new ProfileGroup() { CaptionId = "Agora 4G", IsSelectable=true, Icon = ProfileGroupIcons.agora4g, Identity = "agora4g" } ,
                                new ProfileGroup() { CaptionId = "Aquos Crystal", IsSelectable=true, Icon = ProfileGroupIcons.sharpaquoscrystal, Identity = "aquoscrystal" } ,
                                new ProfileGroup() { CaptionId = "Archos 50 Helium 4G", IsSelectable=true, Icon = ProfileGroupIcons.archos50helium4g, Identity = "archos50" } ,
                                new ProfileGroup() { CaptionId = "Ascend P2", IsSelectable=true, Icon = ProfileGroupIcons.huaweiascendp2, Identity = "ascendp2" } ,
                                new ProfileGroup() { CaptionId = "Captivate", IsSelectable=true, Icon = ProfileGroupIcons.captivate, Identity = "SamsungCaptivateSGH-I897" } ,
                                new ProfileGroup() { CaptionId = "Desire 816", IsSelectable=true, Icon = ProfileGroupIcons.htcdesire816, Identity = "desire" } ,
                                new ProfileGroup() { CaptionId = "Droid Charge", IsSelectable=true, Icon = ProfileGroupIcons.droidcharge, Identity = "SamsungDroidCharge" } ,
                                new ProfileGroup() { CaptionId = "Epic 4G", IsSelectable=true, Icon = ProfileGroupIcons.epic4g, Identity = "SamsungEpic4G" } ,
                                new ProfileGroup() { CaptionId = "Exhibit 4G", IsSelectable=true, Icon = ProfileGroupIcons.exhibit4g, Identity = "SamsungExhibit4G" } ,
                                new ProfileGroup() { CaptionId = "Fascinate", IsSelectable=true, Icon = ProfileGroupIcons.fascinate, Identity = "SamsungFascinate" } ,
                                new ProfileGroup() { CaptionId = "Galaxy 550", IsSelectable=true, Icon = ProfileGroupIcons.galaxy550, Identity = "SamsungGalaxy550" } ,
                                new ProfileGroup() { CaptionId = "Galaxy Ace", IsSelectable=true, Icon = ProfileGroupIcons.galaxyace, Identity = "SamsungGalaxyAce" } ,
                                new ProfileGroup() { CaptionId = "Galaxy Alpha", IsSelectable=true, Icon = ProfileGroupIcons.galaxyalpha, Identity = "galaxyalpha" } ,
                                new ProfileGroup() { CaptionId = "Galaxy Express", IsSelectable=true, Icon = ProfileGroupIcons.galaxyexpress, Identity = "gexpress" } ,                                    
                                new ProfileGroup() { CaptionId = "Galaxy Fit", IsSelectable=true, Icon = ProfileGroupIcons.galaxyfit, Identity = "SamsungGalaxyFit" } ,
                                new ProfileGroup() { CaptionId = "Galaxy Gio", IsSelectable=true, Icon = ProfileGroupIcons.galaxygio, Identity = "SamsungGalaxyGio" } ,
                                new ProfileGroup() { CaptionId = "Galaxy Mini", IsSelectable=true, Icon = ProfileGroupIcons.galaxymini, Identity = "SamsungGalaxyMini" } ,
                                new ProfileGroup() { CaptionId = "Galaxy Note 2", IsSelectable=true, Icon = ProfileGroupIcons.note2, Identity = "gnote2" } ,
                                new ProfileGroup() { CaptionId = "Galaxy Note 3", IsSelectable=true, Icon = ProfileGroupIcons.note3, Identity = "gnote3" } ,
                                new ProfileGroup() { CaptionId = "Galaxy Note 4", IsSelectable=true, Icon = ProfileGroupIcons.note4, Identity = "note4" } ,
                                new ProfileGroup() { CaptionId = "Galaxy Note Pro 12.2", IsSelectable=true, Icon = ProfileGroupIcons.notepro, Identity = "gnotepro" } ,
                                new ProfileGroup() { CaptionId = "Galaxy S", IsSelectable=true, Icon = ProfileGroupIcons.galaxy, Identity = "SamsungGalaxyS" } ,
                                new ProfileGroup() { CaptionId = "Galaxy S2", IsSelectable=true, Icon = ProfileGroupIcons.galaxys2, Identity = "SamsungGalaxyS2" } ,
                                new ProfileGroup() { CaptionId = "Galaxy S5", IsSelectable=true, Icon = ProfileGroupIcons.samsunggalaxys5, Identity = "galaxys5" } ,
                                new ProfileGroup() { CaptionId = "G3 Stylus", IsSelectable=true, Icon = ProfileGroupIcons.g3stylus, Identity = "g3stylus" } ,
                                new ProfileGroup() { CaptionId = "G Vista", IsSelectable=true, Icon = ProfileGroupIcons.gvista, Identity = "gvista" } ,
                                new ProfileGroup() { CaptionId = "Hydro Elite", IsSelectable=true, Icon = ProfileGroupIcons.kyocerahydroelite, Identity = "hydroelite" } ,
                                new ProfileGroup() { CaptionId = "Liquid E700", IsSelectable=true, Icon = ProfileGroupIcons.liquide700, Identity = "liquide700" } ,
                                new ProfileGroup() { CaptionId = "Mi Pad", IsSelectable=true, Icon = ProfileGroupIcons.xiaomipad, Identity = "mipad" } ,
                                new ProfileGroup() { CaptionId = "Motion 4G", IsSelectable=true, Icon = ProfileGroupIcons.lgmotion4g, Identity = "motion4g" } ,
                                new ProfileGroup() { CaptionId = "Moto E", IsSelectable=true, Icon = ProfileGroupIcons.motoe, Identity = "motoe" } ,
                                new ProfileGroup() { CaptionId = "Moto X", IsSelectable=true, Icon = ProfileGroupIcons.motox, Identity = "motox" } ,
                                new ProfileGroup() { CaptionId = "Moto X+1", IsSelectable=true, Icon = ProfileGroupIcons.motoxplus1, Identity = "motoxplus1" } ,
                                new ProfileGroup() { CaptionId = "Nexus 5", IsSelectable=true, Icon = ProfileGroupIcons.nexus5, Identity = "nexus5" } ,
                                new ProfileGroup() { CaptionId = "Nexus 6", IsSelectable=true, Icon = ProfileGroupIcons.nexus6, Identity = "nexus6" } ,
                                new ProfileGroup() { CaptionId = "Nexus 7", IsSelectable=true, Icon = ProfileGroupIcons.nexus7, Identity = "nexus7" } ,
                                new ProfileGroup() { CaptionId = "Nexus 10", IsSelectable=true, Icon = ProfileGroupIcons.nexus10, Identity = "nexus10" } ,
                                new ProfileGroup() { CaptionId = "One M8", IsSelectable=true, Icon = ProfileGroupIcons.htconem8, Identity = "onem8" } ,
                                new ProfileGroup() { CaptionId = "One Touch Star", IsSelectable=true, Icon = ProfileGroupIcons.alcatelonetouchstar, Identity = "onetouch" } ,
                                new ProfileGroup() { CaptionId = "One X", IsSelectable=true, Icon = ProfileGroupIcons.htconex, Identity = "onex" } ,
                                new ProfileGroup() { CaptionId = "OnePlus One", IsSelectable=true, Icon = ProfileGroupIcons.oneplusone, Identity = "opo" } ,
                                new ProfileGroup() { CaptionId = "Optimus G Pro", IsSelectable=true, Icon = ProfileGroupIcons.lgoptimusgpro, Identity = "optimusg" } ,
                                new ProfileGroup() { CaptionId = "Oppo N3", IsSelectable=true, Icon = ProfileGroupIcons.oppon3, Identity = "oppon3" } ,
                                new ProfileGroup() { CaptionId = "Oppo R5", IsSelectable=true, Icon = ProfileGroupIcons.oppor5, Identity = "oppor5" } ,
                                new ProfileGroup() { CaptionId = "PadFone", IsSelectable=true, Icon = ProfileGroupIcons.padfone, Identity = "padfone" } ,
                                new ProfileGroup() { CaptionId = "PadFone X Mini", IsSelectable=true, Icon = ProfileGroupIcons.padfonexmini, Identity = "padfonexmini" } ,
                                new ProfileGroup() { CaptionId = "RedMi", IsSelectable=true, Icon = ProfileGroupIcons.xiaomiredmi, Identity = "redmi" } ,
                                new ProfileGroup() { CaptionId = "Status", IsSelectable=true, Icon = ProfileGroupIcons.htcstatus, Identity = "status" } ,
                                new ProfileGroup() { CaptionId = "T-Mobile MyTouch", IsSelectable=true, Icon = ProfileGroupIcons.tmobilemytouch, Identity = "tmobile" } ,
                                new ProfileGroup() { CaptionId = "Vertu Aster", IsSelectable=true, Icon = ProfileGroupIcons.vertuaster, Identity = "vertuaster" } ,
                                new ProfileGroup() { CaptionId = "Vibe X2", Icon = ProfileGroupIcons.vibex2, IsSelectable=true, Identity = "vibex2" } ,
                                new ProfileGroup() { CaptionId = "Xperia C", IsSelectable=true, Icon = ProfileGroupIcons.xperiac, Identity = "xperiac" } ,
                                new ProfileGroup() { CaptionId = "Xperia Z", IsSelectable=true, Icon = ProfileGroupIcons.xperiaz1, Identity = "xperiaz" } ,
                                new ProfileGroup() { CaptionId = "Xperia Z2", IsSelectable=true, Icon = ProfileGroupIcons.xperiaz2, Identity = "xperiaz2" } ,
                                new ProfileGroup() { CaptionId = "Xperia Z3", IsSelectable=true, Icon = ProfileGroupIcons.xperiaz3, Identity = "xperiaz3" } ,
                                new ProfileGroup() { CaptionId = "Xperia ZL", IsSelectable=true, Icon = ProfileGroupIcons.xperiazl, Identity = "xperiazl" } ,
                                new ProfileGroup() { CaptionId = "Yotaphone", IsSelectable=true, Icon = ProfileGroupIcons.yotaphone, Identity = "yotaphone" } ,
                                new ProfileGroup() { CaptionId = "ZTE Zmax", IsSelectable=true, Icon = ProfileGroupIcons.zmax, Identity = "zmax" } ,
                            }),
                            new ProfileGroup() 
                            { 
                                CaptionId = "Apple iOS",
                                Icon = ProfileGroupIcons.AppleiOS
                            }.AddSubProfiles(new List<ProfileGroup>
                            { 
                                new ProfileGroup() { CaptionId = "Full HD", IsSelectable=true, Identity = "VideoOptionMP41080" } ,
                                new ProfileGroup() { CaptionId = "HD", IsSelectable=true, Identity = "VideoOptionMP4720" } ,
                                new ProfileGroup() { CaptionId = "SD", IsSelectable=true, Identity = "VideoOptionMP4Mobile" } ,
                                new ProfileGroup() { CaptionId="iPad Mini 2/Mini",Icon=ProfileGroupIcons.ipadmini, IsSelectable=true,Identity="mini2" },
                                new ProfileGroup() { CaptionId = "iPad Air", Icon=ProfileGroupIcons.ipadair, IsSelectable=true,Identity="air" },
                                new ProfileGroup() { CaptionId = "iPad 4/3", Icon=ProfileGroupIcons.ipad4, IsSelectable=true, Identity="ipad4" },
                                new ProfileGroup() { CaptionId = "iPad 2", Icon=ProfileGroupIcons.ipad2, IsSelectable=true, Identity="ipad2" },
                                new ProfileGroup() { CaptionId = "iPad", Icon=ProfileGroupIcons.ipad, IsSelectable=true, Identity="ipad" },                                    
                                new ProfileGroup() { CaptionId = "iPhone 6/6 Plus", Icon = ProfileGroupIcons.iphone66plus, IsSelectable=true,Identity="iphone66plus"},
                                new ProfileGroup() { CaptionId = "iPhone 5S/5/4S", Icon=ProfileGroupIcons.iphone5s, IsSelectable=true,Identity="iphone5"},
                                new ProfileGroup() { CaptionId = "iPhone 4", Icon=ProfileGroupIcons.iphone4g, IsSelectable=true,Identity="iphone4" },
                                new ProfileGroup() { CaptionId = "iPhone 3GS/3G", Icon=ProfileGroupIcons.iphone3gs, IsSelectable=true,Identity="iphone3gs"},
                                new ProfileGroup() { CaptionId = "iPod Touch 5th Gen", Icon = ProfileGroupIcons.ipodtouch5g, IsSelectable=true,Identity="ipodtouch"},
                            }),

                            new ProfileGroup() 
                            { 
                                CaptionId = "Windows Phone",
                                Icon = ProfileGroupIcons.wp,
                                IsSelectable=false
                            }.AddSubProfiles(new List<ProfileGroup>
                            {
                                new ProfileGroup() { CaptionId = "Full HD", IsSelectable=true, Identity = "VideoOptionMP41080" } ,
                                new ProfileGroup() { CaptionId = "HD", IsSelectable=true, Identity = "VideoOptionMP4720" } ,
                                new ProfileGroup() { CaptionId = "SD", IsSelectable=true, Identity = "VideoOptionMP4Mobile"} ,
                                new ProfileGroup() { CaptionId = "Focus", Icon = ProfileGroupIcons.focus, IsSelectable=true, Identity = "SamsungFocus" } ,
                                new ProfileGroup() { CaptionId = "HTC 8S", IsSelectable=true, Icon = ProfileGroupIcons.htc8s, Identity = "htc8s" } ,
                                new ProfileGroup() { CaptionId = "HTC 8X", IsSelectable=true, Icon = ProfileGroupIcons.htc8x, Identity = "htc8x" } ,
                                new ProfileGroup() { CaptionId = "Lumia 520", IsSelectable=true, Icon = ProfileGroupIcons.lumia520, Identity = "lumia520" } ,
                                new ProfileGroup() { CaptionId = "Lumia 525", IsSelectable=true, Icon = ProfileGroupIcons.lumia525, Identity = "lumia525" } ,
                                new ProfileGroup() { CaptionId = "Lumia 530", IsSelectable=true, Icon = ProfileGroupIcons.lumia530, Identity = "lumia530" } ,
                                new ProfileGroup() { CaptionId = "Lumia 920", IsSelectable=true, Icon = ProfileGroupIcons.lumia920, Identity = "lumia920" } ,
                                new ProfileGroup() { CaptionId = "Lumia 930", IsSelectable=true, Icon = ProfileGroupIcons.lumia930, Identity = "lumia930" } ,
                                new ProfileGroup() { CaptionId = "Lumia 1020", IsSelectable=true, Icon = ProfileGroupIcons.lumia1020, Identity = "lumia1020" } ,
                                new ProfileGroup() { CaptionId = "Lumia 1520", IsSelectable=true, Icon = ProfileGroupIcons.lumia1520, Identity = "lumia1520" } ,
                                new ProfileGroup() { CaptionId = "Lumia Icon", IsSelectable=true, Icon = ProfileGroupIcons.lumiaicon, Identity = "lumiaicon" } ,
                                new ProfileGroup() { CaptionId = "One (M8) for Windows", IsSelectable=true, Icon = ProfileGroupIcons.htconem8windows, Identity = "onem8windows" } ,
                                new ProfileGroup() { CaptionId = "Samsung ATIV SE", IsSelectable=true, Icon = ProfileGroupIcons.ativse, Identity = "samsungativse" } ,
                            }),

                            new ProfileGroup() 
                            { 
                                CaptionId = "Blackberry",
                                Icon = ProfileGroupIcons.Blackberry
                            }.AddSubProfiles(new List<ProfileGroup>
                            {
                                new ProfileGroup() { CaptionId = "Full HD", IsSelectable=true, Identity = "VideoOptionMP41080" } ,
                                new ProfileGroup() { CaptionId = "HD", IsSelectable=true, Identity = "VideoOptionMP4720" } ,
                                new ProfileGroup() { CaptionId = "SD", IsSelectable=true, Identity = "VideoOptionMP4Mobile" } ,
                                new ProfileGroup() { CaptionId = "Bold", Description="9650", Icon = ProfileGroupIcons.torch9650, IsSelectable=true,Identity="VideoOptionBlackberryBold9650"},
                                new ProfileGroup() { CaptionId = "Bold", Description="9780, 9700", Icon = ProfileGroupIcons.torch9780, IsSelectable=true,Identity="VideoOptionBlackberryBold9700"},
                                new ProfileGroup() { CaptionId = "Bold", Description="9900, 9930", Icon=ProfileGroupIcons.bold9900, IsSelectable=true,Identity="VideoOptionBlackberryBold9900"},
                                new ProfileGroup() { CaptionId = "Curve 3G", Description="9300, 9330", Icon=ProfileGroupIcons.torch9300, IsSelectable=true,Identity="VideoOptionBlackberryCurve3G"},
                                new ProfileGroup() { CaptionId = "Passport", IsSelectable=true, Icon = ProfileGroupIcons.passport, Identity = "passport" } ,
                                new ProfileGroup() { CaptionId = "Pearl 3G", Description="9105", Icon=ProfileGroupIcons.pearl3g, IsSelectable=true,Identity="VideoOptionBlackberryPearl3G"},
                                new ProfileGroup() { CaptionId = "Pearl Flip", Description="8230, 8220", Icon=ProfileGroupIcons.flip, IsSelectable=true,Identity="VideoOptionBlackberryPearlFlip"},
                                new ProfileGroup() { CaptionId = "PlayBook", IsSelectable=true, Icon = ProfileGroupIcons.playbook, Identity = "VideoOptionBlackberryPlayBook" } ,
                                new ProfileGroup() { CaptionId = "Porsche Design", IsSelectable=true, Icon = ProfileGroupIcons.porsche, Identity = "porsche" } ,
                                new ProfileGroup() { CaptionId = "Q20", Description="Q20/Q10/Q5", Icon = ProfileGroupIcons.blackberryq10, IsSelectable=true, Identity = "q20" } ,
                                new ProfileGroup() { CaptionId = "Storm", Description="9550, 9530, 9520", Icon=ProfileGroupIcons.storm, IsSelectable=true,Identity="VideoOptionBlackberryStorm9550"},
                                new ProfileGroup() { CaptionId = "Style", Description="9670", Icon = ProfileGroupIcons.torch9670, IsSelectable=true, Identity="VideoOptionBlackberryStyle9670"},
                                new ProfileGroup() { CaptionId = "Torch", Description="9800, 9810", Icon=ProfileGroupIcons.torch9800, IsSelectable=true,Identity="VideoOptionBlackberryTorch9800"},
                                new ProfileGroup() { CaptionId = "Torch", Description="9850, 9860", IsSelectable=true, Icon = ProfileGroupIcons.torch9860, Identity="VideoOptionBlackberryTorch9850"},
                                new ProfileGroup() { CaptionId = "Z10", Description="Z10 / Z3", Icon = ProfileGroupIcons.blackberryz3, IsSelectable=true, Identity = "z10" } ,
                                new ProfileGroup() { CaptionId = "Z30", IsSelectable=true, Icon = ProfileGroupIcons.blackberryz30, Identity = "z30" } ,
                            }),

                            new ProfileGroup() 
                            { 
                                CaptionId = "Amazon",
                                Icon = ProfileGroupIcons.amazonlogo
                            }.AddSubProfiles(new List<ProfileGroup>
                            {                                     
                                new ProfileGroup() { CaptionId = "Fire Phone", IsSelectable=true, Icon = ProfileGroupIcons.amazonphone, Identity = "firephone" } ,
                                new ProfileGroup() { CaptionId = "Kindle Fire HD", IsSelectable=true, Icon = ProfileGroupIcons.amazonfirehd, Identity = "kindlehd" } ,
                                new ProfileGroup() { CaptionId = "Kindle Fire HDX", IsSelectable=true, Icon = ProfileGroupIcons.amazonfirehdx, Identity = "kindlehdx" } ,
                            }),

                            new ProfileGroup() 
                            { 
                                CaptionId = "OutputGroup_Others".GetString(),
                                Icon = ProfileGroupIcons.Custom
                            }.AddSubProfiles(new List<ProfileGroup>
                            {
                                new ProfileGroup() { CaptionId = "C6, C7", Icon = ProfileGroupIcons.c6, Description="640x360", IsSelectable=true,Identity="VideoOptionNokiaC6C7" },
                                new ProfileGroup() { CaptionId = "Duos", Description="B7722", Icon = ProfileGroupIcons.duos, IsSelectable=true, Identity="SamsungDuosB7722"},
                                new ProfileGroup() { CaptionId = "E6", Description="640x360", Icon=ProfileGroupIcons.e6, IsSelectable=true,Identity="VideoOptionNokiaE6"},
                                new ProfileGroup() { CaptionId = "Monte", Icon=ProfileGroupIcons.monte, Description="S5620", IsSelectable=true, Identity="SamsungMonte" },
                                new ProfileGroup() { CaptionId = "N900, N800", Icon=ProfileGroupIcons.n900, IsSelectable=true, Identity="VideoOptionNokiaN900N800" },
                                new ProfileGroup() { CaptionId = "Wave, Wave II", Description="S8500, S8530", Icon=ProfileGroupIcons.wave, IsSelectable=true, Identity="SamsungWaveWave2"},
                                new ProfileGroup() { CaptionId = "X7", Icon = ProfileGroupIcons.X7, Description="640x360", IsSelectable=true, Identity="VideoOptionNokiaX6X7" },
                            })
                        }
                    },

                    new ProfileGroup()
                    {
                        CaptionId = "OutputGroup_Internet".GetString(),
                        Icon = ProfileGroupIcons.Internet,
                        Groups = new List<ProfileGroup>
                        {
                            new ProfileGroup() { CaptionId = "Facebook", Icon = ProfileGroupIcons.Facebook }.AddSubProfiles(new List<ProfileGroup>            {
                                new ProfileGroup() { CaptionId = "HD 1080p", Description="1920x1080", IsSelectable=true, Identity="VideoOptionFacebook1080" } ,
                                new ProfileGroup() { CaptionId = "HD 720p", Description="1280x720", IsSelectable=true, Identity="VideoOptionFacebook720" } ,
                                new ProfileGroup() { CaptionId = "480p", Description="854x480", IsSelectable=true, Identity="VideoOptionFacebook480" } ,
                                new ProfileGroup() { CaptionId = "360p", Description="640x360", IsSelectable=true, Identity="VideoOptionFacebook360" } }),

                            new ProfileGroup() { CaptionId = "YouTube", Icon = ProfileGroupIcons.YouTube }.AddSubProfiles(new List<ProfileGroup>
                            {
                                new ProfileGroup() { CaptionId = "HD 1080p", Description="1920x1080", IsSelectable=true, Identity="VideoOptionYouTube1080" } ,
                                new ProfileGroup() { CaptionId = "HD 720p", Description="1280x720", IsSelectable=true, Identity="VideoOptionYouTube720" } ,
                                new ProfileGroup() { CaptionId = "480p", Description="854x480", IsSelectable=true, Identity="VideoOptionYouTube480" } ,
                                new ProfileGroup() { CaptionId = "360p", Description="640x360", IsSelectable=true, Identity="VideoOptionYouTube360" } ,
                            } ),

                            new ProfileGroup() { CaptionId = "HTML5", Icon = ProfileGroupIcons.HTML5 }.AddSubProfiles(new List<ProfileGroup>
                            {
                                new ProfileGroup() { CaptionId = "1080p / FHD", Description="1920x1080", IsSelectable=true, Identity="VideoOptionHTML5FHD" } ,
                                new ProfileGroup() { CaptionId = "720p / HD", Description="1280x720", IsSelectable=true, Identity="VideoOptionHTML5HD" } ,
                                new ProfileGroup() { CaptionId = "OutputGroup_DVD", Description="720x576", IsSelectable=true, Identity="VideoOptionHTML5DVD" } ,
                                new ProfileGroup() { CaptionId = "TV / VGA", Description="640x480", IsSelectable=true, Identity="VideoOptionHTML5TV" } ,
                                new ProfileGroup() { CaptionId = "Mobile / QVGA", Description="320x240", IsSelectable=true, Identity="VideoOptionHTML5Mobile" } ,
                            } ),

                            new ProfileGroup() { CaptionId = "Flash", Icon = ProfileGroupIcons.Flash }.AddSubProfiles(new List<ProfileGroup>
                            {
                                new ProfileGroup() { CaptionId = "1080p / FHD", Description="1920x1080", IsSelectable=true, Identity="VideoOptionFlashFHD" } ,
                                new ProfileGroup() { CaptionId = "720p / HD", Description="1280x720", IsSelectable=true, Identity="VideoOptionFlashHD" } ,
                                new ProfileGroup() { CaptionId = "OutputGroup_DVD", Description="720x576", IsSelectable=true, Identity="VideoOptionFlashDVD" } ,
                                new ProfileGroup() { CaptionId = "TV / VGA", Description="640x480", IsSelectable=true, Identity="VideoOptionFlashTV" } ,
                                new ProfileGroup() { CaptionId = "Mobile / QVGA", Description="320x240", IsSelectable=true, Identity="VideoOptionFlashMobile" } ,
                            } ),

                            new ProfileGroup() { CaptionId = "Shockwave", Icon = ProfileGroupIcons.Shockwave }.AddSubProfiles(new List<ProfileGroup>
                            {
                                new ProfileGroup() { CaptionId = "1080p / FHD", Description="1920x1080", IsSelectable=true, Identity="VideoOptionShockwaveFHD" } ,
                                new ProfileGroup() { CaptionId = "720p / HD", Description="1280x720", IsSelectable=true, Identity="VideoOptionShockwaveHD" } ,
                                new ProfileGroup() { CaptionId = "OutputGroup_DVD", Description="720x576", IsSelectable=true, Identity="VideoOptionShockwaveDVD" } ,
                                new ProfileGroup() { CaptionId = "TV / VGA", Description="640x480", IsSelectable=true, Identity="VideoOptionShockwaveTV" } ,
                                new ProfileGroup() { CaptionId = "Mobile / QVGA", Description="320x240", IsSelectable=true, Identity="VideoOptionShockwaveMobile" } ,
                            } )
                        }
                    }

                }
            });
            // Last top-level entry, added after the Advanced branch is complete. Like Favorites,
            // it has a caption id and an icon but no children, no Identity and no IsSelectable
            // setting. It uses ProfileGroupIcons.Custom, the same icon as the Others group under
            // Mobile device, so the icon alone does not tell the two apart. The Others and
            // Internet captions differ from the rest because they pass through GetString while
            // this method runs. The cached tree then keeps whatever string those calls returned at
            // that moment.
            topProfiles.Add(new ProfileGroup() { CaptionId = "OutputType_Custom", Icon = ProfileGroupIcons.Custom });


            // Hands back the four-entry list. The Groups getter stores this same reference in
            // _groups before returning it, so every caller receives this list object and the nodes
            // built above, not a copy of them.
            return topProfiles;
        }
    }
}
