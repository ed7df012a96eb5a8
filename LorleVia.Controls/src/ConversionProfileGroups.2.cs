/*
 * Builds a fixed tree of ProfileGroup nodes that describes the output choices, and hands it out
 * through one static property. The Groups getter checks a cached list, and only when the cache is
 * empty does it call BuildOutputFormats, which adds four top-level nodes in a set order. After
 * that first completed build, every read returns the same list and the same node objects. Inner
 * nodes carry a caption key and an icon and hold children. Leaves are marked selectable and carry
 * an Identity string that names the chosen output.
 */
using System.Collections.Generic;
using System.Text;
using WPFLocalization;

namespace LorleVia.Controls
{
    /// <summary>
    /// The class has only static members and is not declared static, so it can be instantiated, but
    /// an instance holds no state of its own. Every caller reaches the one shared tree through the
    /// static Groups property. Nothing in the class takes parameters or reads outside state apart
    /// from ProfilesQuality, ProfileGroupIcons and the GetString extension, so its content depends
    /// only on what is written here and on those values.
    /// </summary>
    public class ConversionProfileGroups
    {
        /// <summary>
        /// Cache for the built tree. It stays null until Groups is first read, and once set it is
        /// never reassigned in this class. Callers after the first therefore get the same List and
        /// the same ProfileGroup instances. A change one caller makes to a node, or to the list if
        /// it casts the IEnumerable back to a List, is seen by every other caller for the rest of
        /// the process.
        /// </summary>
        private static List<ProfileGroup> _groups;
        /// <summary>
        /// The list is exposed as IEnumerable&lt;ProfileGroup&gt;, so through the declared type
        /// callers can enumerate it in order but cannot Add or Remove. The order they see is the
        /// order of the Add calls in BuildOutputFormats: the favorites node, the simple node, the
        /// advanced node, then the custom node. Code that picks a top-level node by position
        /// depends on that order, so inserting a top-level node shifts the positions of every node
        /// after it.
        /// </summary>
        public static IEnumerable<ProfileGroup> Groups
        {
            // All the work happens lazily in this getter. Nothing is built when the class is
            // loaded, so the cost of creating the whole tree, including the two GetString calls
            // made for captions, falls on whichever code reads Groups first. If Groups is never
            // read, the tree is never built.
            get
            {
                // When the cache holds a list, the conditional returns it. Otherwise the
                // assignment expression stores the new list in _groups and also yields it, so the
                // first read returns the very object later reads will get. Traced: on the first
                // read _groups is null, BuildOutputFormats returns a new list of four nodes, and
                // that list is stored and returned. On the second read _groups is non-null and the
                // same list comes back without a rebuild. BuildOutputFormats never returns null,
                // so after one completed first read this branch is not taken again.
                return (_groups != null) ? _groups : (_groups = BuildOutputFormats());
            }
        }

        /// <summary>
        /// Builds the tree from nested object and collection initializers, with no parameters and
        /// no branching, so each call yields the same shape. Each call creates fresh node objects;
        /// only the caching in Groups makes the tree shared. Selectable leaves sit between two and
        /// four levels below the top list. For example, the simple node's entries are at level two,
        /// while an advanced frame-size entry sits under the advanced node, a category group and a
        /// format group, at level four.
        /// </summary>
        private static List<ProfileGroup> BuildOutputFormats()
        {
            // This list becomes the top level. The method adds exactly four nodes to it and
            // returns it, so callers get four top-level entries in the order of the Add calls
            // below.
            List<ProfileGroup> groups = new List<ProfileGroup>();

            // The first top-level node has only a caption key and an icon. It has no children and
            // no Identity, and IsSelectable keeps whatever default ProfileGroup gives it. Nothing
            // in this method adds anything under it, so within the built tree it is an empty node.
            groups.Add(new ProfileGroup
            {
                CaptionId = "OutputType_Favorites",
                Icon = ProfileGroupIcons.Favorites
            });

            // The simple node holds its quick choices in one flat level of seven selectable
            // children, each with an Identity. The node is created first, and AddSubProfiles is
            // then called on it with the child list. The value that call returns is what
            // groups.Add receives, so it must be usable as a ProfileGroup. The four video children
            // also set Caption from ProfilesQuality alongside their CaptionId. The two audio
            // children and the last child set no Caption.
            groups.Add(new ProfileGroup
            {
                CaptionId = "OutputType_Simple",
                Icon = ProfileGroupIcons.Simple
            }.AddSubProfiles(new List<ProfileGroup>
            {
                new ProfileGroup
                {
                    // In the first entry, the ProfilesQuality constant goes into Caption. In the
                    // advanced tree the same constants go into CaptionId instead, so code that
                    // reads them must look in Caption here and in CaptionId elsewhere. The
                    // identities here differ from the advanced MP4 group's identities for the same
                    // constants: this entry uses "Video8K", while the MP4 entry whose CaptionId is
                    // UHD8K uses "8KMP4". The last entry in this list sets neither icon nor
                    // Caption, and its CaptionId and Identity are the same string.
                    CaptionId = "FixedProfile_Video8K",
                    IsSelectable = true,
                    Icon = ProfileGroupIcons.Mp4,
                    Identity = "Video8K",
                    Caption = ProfilesQuality.UHD8K
                },
                new ProfileGroup
                {
                    CaptionId = "FixedProfile_Video4K",
                    IsSelectable = true,
                    Icon = ProfileGroupIcons.Mp4,
                    Identity = "Video4K",
                    Caption = ProfilesQuality.UHD
                },
                new ProfileGroup
                {
                    CaptionId = "FixedProfile_VideoFHD",
                    IsSelectable = true,
                    Icon = ProfileGroupIcons.Mp4,
                    Identity = "VideoFHD",
                    Caption = ProfilesQuality.FHD
                },
                new ProfileGroup
                {
                    CaptionId = "FixedProfile_VideoLQ",
                    IsSelectable = true,
                    Icon = ProfileGroupIcons.Mp4,
                    Identity = "VideoLQ",
                    Caption = ProfilesQuality.HD
                },
                new ProfileGroup
                {
                    CaptionId = "FixedProfile_AudioHQ",
                    Icon = ProfileGroupIcons.Mp3,
                    IsSelectable = true,
                    Identity = "AudioHQ",
                },
                new ProfileGroup
                {
                    CaptionId = "FixedProfile_AudioLQ",
                    Icon = ProfileGroupIcons.Mp3,
                    IsSelectable = true,
                    Identity = "AudioLQ",
                },
                new ProfileGroup
                {
                    CaptionId = "VideoOptionOriginal",
                    IsSelectable = true,
                    Identity = "VideoOptionOriginal"
                }
            }));

            // The advanced node attaches its six category groups through the Groups property in
            // its own initializer, not through AddSubProfiles. In order, the children are general
            // video, general audio, television, gaming console, mobile device and internet. Four
            // of them (general video, gaming console, mobile device and internet) also use Groups,
            // while general audio and television use AddSubProfiles. Because the two styles are
            // mixed, moving a node from one style to the other means checking that whatever
            // AddSubProfiles does to a node still happens where it is needed.
            groups.Add(new ProfileGroup
            {
                CaptionId = "OutputType_Advanced",
                Icon = ProfileGroupIcons.Custom,
                Groups = new List<ProfileGroup>
            {
                new ProfileGroup
                {
                    // The general video group holds eight container-format groups in this order:
                    // AVI, MP4, WMV, MPEG, MOV, MKV, 3GP and OGG. No format node is made
                    // selectable, so the choice is always one of its children. Every child in this
                    // group sets IsSelectable to true and has an Identity that is unique within
                    // this group and contains the format name, ignoring case. Six of the format
                    // nodes set a Description with the format's long name. The 3GP and OGG nodes
                    // set none.
                    CaptionId = "OutputGroup_GeneralVideo",
                    Icon = ProfileGroupIcons.GeneralVideo,
                    Groups = new List<ProfileGroup>
                {
                    new ProfileGroup
                    {
                        // Each format node puts the format's short name in CaptionId and its long
                        // name in Description. Its children pair a ProfilesQuality constant as
                        // CaptionId with a Description that gives a frame size in pixels. The AVI
                        // group has five children, from 1920x1080 down to 320x240. The size is
                        // only text: nothing in this method ties a Description to its Identity, so
                        // editing one leaves the other unchanged.
                        CaptionId = "VideoOptionAVI",
                        Icon = ProfileGroupIcons.Avi,
                        Description = "Audio Video Interleave"
                    }.AddSubProfiles(new List<ProfileGroup>
                    {
                        new ProfileGroup
                        {
                            // In the five-entry lists (AVI, WMV, MPEG, MOV, and the frame-size
                            // part of MP4), children run from the largest frame size to the
                            // smallest. The first child is the 1920x1080 entry and the last is the
                            // 320x240 entry. The AVI identities end in HD1080, HD720, DVD, 640 and
                            // 320. WMV, MPEG and MOV repeat the same five constants and sizes, but
                            // their identities use different suffixes, so suffixes cannot be
                            // copied from one format to another.
                            CaptionId = ProfilesQuality.FHD,
                            Description = "1920x1080",
                            IsSelectable = true,
                            Identity = "VideoOptionAVIHD1080"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.HD,
                            Description = "1280x720",
                            IsSelectable = true,
                            Identity = "VideoOptionAVIHD720"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.SD576,
                            Description = "720x576",
                            IsSelectable = true,
                            Identity = "VideoOptionAVIDVD"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.SD480,
                            Description = "640x480",
                            IsSelectable = true,
                            Identity = "VideoOptionAVI640"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.QVGA,
                            Description = "320x240",
                            IsSelectable = true,
                            Identity = "VideoOptionAVI320"
                        }
                    }),

                    new ProfileGroup
                    {
                        CaptionId = "MP4",
                        Icon = ProfileGroupIcons.Mp4,
                        Description = "MPEG-4"
                    }.AddSubProfiles(new List<ProfileGroup>
                    {
                        new ProfileGroup
                        {
                            // MP4 is the only format in this group with seven children. Above its
                            // 1920x1080 entry it has two extra entries whose Description is "8K"
                            // and "4K" rather than a pixel size. Four mobile platform groups
                            // further down reuse three of its identities word for word:
                            // "VideoOptionMP41080", "VideoOptionMP4720" and
                            // "VideoOptionMP4Mobile". A lookup of a node by Identity across the
                            // whole tree therefore finds more than one node for those strings and
                            // must choose among them.
                            CaptionId = ProfilesQuality.UHD8K,
                            Description = "8K",
                            IsSelectable = true,
                            Identity = "8KMP4"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.UHD,
                            Description = "4K",
                            IsSelectable = true,
                            Identity = "4KMP4"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.FHD,
                            Description = "1920x1080",
                            IsSelectable = true,
                            Identity = "VideoOptionMP41080",
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.HD,
                            Description = "1280x720",
                            IsSelectable = true,
                            Identity = "VideoOptionMP4720"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.SD576,
                            Description = "720x576",
                            IsSelectable = true,
                            Identity = "VideoOptionMP4DVD"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.SD480,
                            Description = "640x480",
                            IsSelectable = true,
                            Identity = "VideoOptionMP4TV"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.QVGA,
                            Description = "320x240",
                            IsSelectable = true,
                            Identity = "VideoOptionMP4Mobile"
                        }
                    }),

                    new ProfileGroup
                    {
                        CaptionId = "WMV",
                        Icon = ProfileGroupIcons.Wmv,
                        Description = "Windows Media Video"
                    }.AddSubProfiles(new List<ProfileGroup>
                    {
                        new ProfileGroup
                        {
                            // WMV has the same five-entry layout as AVI. Its identity suffixes mix
                            // two patterns. The two larger sizes keep AVI's HD1080 and HD720, and
                            // the three smaller ones use DVD, TV and Mobile like the MP4 group.
                            // Traced: the 720x576 entry's Identity is "VideoOptionWMVDVD", and the
                            // 1280x720 entry's is "VideoOptionWMVHD720". No single rule turns a
                            // caption constant into an identity, so each string has to be written
                            // out exactly.
                            CaptionId = ProfilesQuality.FHD,
                            Description = "1920x1080",
                            IsSelectable = true,
                            Identity = "VideoOptionWMVHD1080",
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.HD,
                            Description = "1280x720",
                            IsSelectable = true,
                            Identity = "VideoOptionWMVHD720"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.SD576,
                            Description = "720x576",
                            IsSelectable = true,
                            Identity = "VideoOptionWMVDVD"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.SD480,
                            Description = "640x480",
                            IsSelectable = true,
                            Identity = "VideoOptionWMVTV"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.QVGA,
                            Description = "320x240",
                            IsSelectable = true,
                            Identity = "VideoOptionWMVMobile"
                        }
                    }),

                    new ProfileGroup
                    {
                        CaptionId = "MPEG",
                        Icon = ProfileGroupIcons.Mpeg,
                        Description = "Moving Picture Experts Group"
                    }.AddSubProfiles(new List<ProfileGroup>
                    {
                        new ProfileGroup
                        {
                            // MPEG has five entries with the same sizes. The format part of each
                            // Identity is written "Mpeg" in mixed case, while the format node's
                            // caption is "MPEG". For example, the 1280x720 entry's Identity is
                            // "VideoOptionMpegHD720". Code that compares identities with caption
                            // strings, or builds one from the other, has to match the case exactly
                            // as written here.
                            CaptionId = ProfilesQuality.FHD,
                            Description = "1920x1080",
                            IsSelectable = true,
                            Identity = "VideoOptionMpegHD1080"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.HD,
                            Description = "1280x720",
                            IsSelectable = true,
                            Identity = "VideoOptionMpegHD720"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.SD576,
                            Description = "720x576",
                            IsSelectable = true,
                            Identity = "VideoOptionMpegDVD"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.SD480,
                            Description = "640x480",
                            IsSelectable = true,
                            Identity = "VideoOptionMpegTV"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.QVGA,
                            Description = "320x240",
                            IsSelectable = true,
                            Identity = "VideoOptionMpegMobile"
                        }
                    }),

                    new ProfileGroup
                    {
                        CaptionId = "MOV",
                        Description = "QuickTime",
                        Icon = ProfileGroupIcons.Mov
                    }.AddSubProfiles(new List<ProfileGroup>
                    {
                        new ProfileGroup
                        {
                            // MOV has five entries with the same constants and sizes. Its
                            // identities follow the WMV suffix pattern after the "VideoOptionMOV"
                            // prefix: HD1080, HD720, DVD, TV and Mobile. The format node sets
                            // Description before Icon, while the other format nodes set Icon
                            // first.
                            CaptionId = ProfilesQuality.FHD,
                            Description = "1920x1080",
                            IsSelectable = true,
                            Identity = "VideoOptionMOVHD1080"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.HD,
                            Description = "1280x720",
                            IsSelectable = true,
                            Identity = "VideoOptionMOVHD720"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.SD576,
                            Description = "720x576",
                            IsSelectable = true,
                            Identity = "VideoOptionMOVDVD"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.SD480,
                            Description = "640x480",
                            IsSelectable = true,
                            Identity = "VideoOptionMOVTV"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.QVGA,
                            Description = "320x240",
                            IsSelectable = true,
                            Identity = "VideoOptionMOVMobile"
                        }
                    }),

                    new ProfileGroup
                    {
                        CaptionId = "MKV",
                        Description = "Matroska",
                        Icon = ProfileGroupIcons.Mkv
                    }.AddSubProfiles(new List<ProfileGroup>
                    {
                        new ProfileGroup
                        {
                            // MKV offers only the three largest sizes: 1920x1080, 1280x720 and
                            // 720x576. Its identities have no "HD" before the height, unlike WMV
                            // and MOV, giving "VideoOptionMKV1080" and "VideoOptionMKV720". The
                            // trailing comma after the last entry is allowed in C# collection
                            // initializers and adds no element.
                            CaptionId = ProfilesQuality.FHD,
                            Description = "1920x1080",
                            IsSelectable = true,
                            Identity = "VideoOptionMKV1080",
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.HD,
                            Description = "1280x720",
                            IsSelectable = true,
                            Identity = "VideoOptionMKV720"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.SD576,
                            Description = "720x576",
                            IsSelectable = true,
                            Identity = "VideoOptionMKVDVD"
                        },
                    }),
                    new ProfileGroup
                    {
                        CaptionId = "3GP",
                        Icon = ProfileGroupIcons.ThreeGP
                    }.AddSubProfiles(new List<ProfileGroup>
                    {
                        new ProfileGroup
                        {
                            // The 3GP format node has no Description. Only the first two of its
                            // four entries carry a size Description; the QCIF and SQCIF entries
                            // set just a caption constant, IsSelectable and an Identity. The QVGA
                            // entry's Identity, "VideoOption3GP", has no suffix, while the other
                            // three entries add one. The list is ordered HD, QVGA, QCIF, SQCIF.
                            CaptionId = ProfilesQuality.HD,
                            IsSelectable = true,
                            Identity = "VideoOption3GPHD720",
                            Description = "1280x720"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.QVGA,
                            Description = "320x240",
                            IsSelectable = true,
                            Identity = "VideoOption3GP"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.QCIF,
                            IsSelectable = true,
                            Identity = "VideoOption3GP176x144"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.SQCIF,
                            IsSelectable = true,
                            Identity = "VideoOption3GP128x96"
                        }
                    }),
                    new ProfileGroup
                    {
                        CaptionId = "OGG",
                        Icon = ProfileGroupIcons.Ogg
                    }.AddSubProfiles(new List<ProfileGroup>
                    {
                        new ProfileGroup
                        {
                            // The video OGG group has two entries, 1920x1080 and 1280x720. Their
                            // identities, "OGGVideoHD" and "OGGVideoHQ", start with the format
                            // name instead of "VideoOption". The caption string "OGG" is used
                            // again for a selectable leaf in the general audio group. CaptionId
                            // alone therefore cannot tell the two nodes apart; their position in
                            // the tree can, and so can the audio leaf's Identity "OGGAudio".
                            CaptionId = ProfilesQuality.FHD,
                            IsSelectable = true,
                            Identity = "OGGVideoHD",
                            Description = "1920x1080"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.HD,
                            Description = "1280x720",
                            IsSelectable = true,
                            Identity = "OGGVideoHQ"
                        }
                    })
                }
                },

                new ProfileGroup
                {
                    CaptionId = "OutputGroup_GeneralAudio",
                    Icon = ProfileGroupIcons.GeneralAudio
                }.AddSubProfiles(new List<ProfileGroup>
                {
                    new ProfileGroup
                    {
                        // The general audio group attaches its eight children with AddSubProfiles.
                        // Five of them (MP2, MP3, AC3, WMA and AAC) are containers with five
                        // bitrate entries each. The other three (WAV, FLAC and OGG) are selectable
                        // leaves with an Identity and no children. Code that walks this level must
                        // handle containers and direct choices side by side. Most audio format
                        // nodes, MP2 included, carry a Description with the long name; AC3 and OGG
                        // do not.
                        CaptionId = "MP2",
                        Icon = ProfileGroupIcons.Mp2,
                        Description = "MPEG-1 Audio Layer II"
                    }.AddSubProfiles(new List<ProfileGroup>
                    {
                        new ProfileGroup
                        {
                            // Bitrate entries use literal caption strings, not ProfilesQuality
                            // constants, and run from 320 down to 96. In every bitrate list, only
                            // the last entry has a Description, "Voice quality". Each Identity is
                            // "AudioOption", then the format, then the number, with no separator:
                            // MP2 at 96 gives "AudioOptionMP296". Several format names end in a
                            // digit, so reading the bitrate back out of an Identity requires
                            // knowing the exact prefix.
                            CaptionId = "320Kbps",
                            IsSelectable = true,
                            Identity = "AudioOptionMP2320"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "256Kbps",
                            IsSelectable = true,
                            Identity = "AudioOptionMP2256"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "192Kbps",
                            IsSelectable = true,
                            Identity = "AudioOptionMP2192"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "128Kpbs",
                            IsSelectable = true,
                            Identity = "AudioOptionMP2128"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "96Kpbs",
                            IsSelectable = true,
                            Description = "Voice quality",
                            Identity = "AudioOptionMP296"
                        }
                    }),

                    new ProfileGroup
                    {
                        CaptionId = "MP3",
                        Icon = ProfileGroupIcons.Mp3,
                        Description = "MPEG-1/2/2.5 Layer 3"
                    }.AddSubProfiles(new List<ProfileGroup>
                    {
                        new ProfileGroup
                        {
                            // MP3 has the same five bitrates and the same Description on its last
                            // entry; only the format part of each Identity changes, for example
                            // "AudioOptionMP3192". The simple node's two audio entries also use
                            // the Mp3 icon, but their identities, "AudioHQ" and "AudioLQ", appear
                            // nowhere in this group. Choosing from the simple list and choosing
                            // here therefore give different Identity strings.
                            CaptionId = "320Kbps",
                            IsSelectable = true,
                             Identity = "AudioOptionMP3320"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "256Kbps",
                            IsSelectable = true,
                            Identity = "AudioOptionMP3256"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "192Kbps",
                            IsSelectable = true,
                            Identity = "AudioOptionMP3192"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "128Kpbs",
                            IsSelectable = true,
                            Identity = "AudioOptionMP3128"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "96Kpbs",
                            IsSelectable = true,
                            Description = "Voice quality",
                            Identity = "AudioOptionMP396"
                        }
                    }),

                    new ProfileGroup
                    {
                        CaptionId = "AC3",
                        Icon = ProfileGroupIcons.Ac3
                    }.AddSubProfiles(new List<ProfileGroup>
                    {
                        new ProfileGroup
                        {
                            // The AC3 format node sets no Description, unlike the MP2, MP3, WMA
                            // and AAC nodes, so its Description keeps ProfileGroup's default. Code
                            // that shows or reads Description at this level has to cope with it
                            // being unset. The identities follow the usual pattern, such as
                            // "AudioOptionAC3320" for the first entry, where the format's own
                            // trailing digit runs straight into the bitrate.
                            CaptionId = "320Kbps",
                            IsSelectable = true,
                            Identity = "AudioOptionAC3320"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "256Kbps",
                            IsSelectable = true,
                            Identity = "AudioOptionAC3256"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "192Kbps",
                            IsSelectable = true,
                            Identity = "AudioOptionAC3192"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "128Kpbs",
                            IsSelectable = true,
                            Identity = "AudioOptionAC3128"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "96Kpbs",
                            IsSelectable = true,
                            Description = "Voice quality",
                            Identity = "AudioOptionAC396"
                        }
                    }),

                    new ProfileGroup
                    {
                        CaptionId = "WMA",
                        Icon = ProfileGroupIcons.Wma,
                        Description = "Windows Media Audio"
                    }.AddSubProfiles(new List<ProfileGroup>
                    {
                        new ProfileGroup
                        {
                            // WMA has five bitrate entries, from "AudioOptionWMA320" down to
                            // "AudioOptionWMA96". The WAV and FLAC leaves that follow set
                            // IsSelectable and Identity on the format node itself, so they are
                            // chosen one level higher than the bitrate entries. The Identity
                            // prefix does not tell audio from video: the WAV leaf uses
                            // "VideoOptionWAV" and the FLAC leaf uses "AudioOptionFlac".
                            CaptionId = "320Kbps",
                            IsSelectable = true,
                            Identity = "AudioOptionWMA320"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "256Kbps",
                            IsSelectable = true,
                            Identity = "AudioOptionWMA256"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "192Kbps",
                            IsSelectable = true,
                            Identity = "AudioOptionWMA192"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "128Kpbs",
                            IsSelectable = true,
                            Identity = "AudioOptionWMA128"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "96Kpbs",
                            IsSelectable = true,
                            Description = "Voice quality",
                            Identity = "AudioOptionWMA96"
                        }
                    }),

                    new ProfileGroup
                    {
                        CaptionId = "WAV",
                        Icon = ProfileGroupIcons.Wav,
                        Description = "Waveform Audio Format",
                        IsSelectable = true,
                        Identity = "VideoOptionWAV"
                    },

                    new ProfileGroup
                    {
                        CaptionId = "FLAC",
                        Icon = ProfileGroupIcons.Flac,
                        Description = "Free Lossless Audio Codec",
                        IsSelectable = true,
                        Identity = "AudioOptionFlac"
                    },

                    new ProfileGroup
                    {
                        CaptionId = "AAC",
                        Icon = ProfileGroupIcons.AAC,
                        Description = "Advanced Audio Coding"
                    }.AddSubProfiles(new List<ProfileGroup>
                    {
                        new ProfileGroup
                        {
                            // AAC has the same five bitrates, and only the last entry carries
                            // "Voice quality". The blank line inside the first entry's initializer
                            // has no effect. After AAC comes the audio OGG leaf, the last child of
                            // this group, with Identity "OGGAudio". It sets no Description and is
                            // chosen directly, like WAV and FLAC.
                            CaptionId = "320Kbps",
                            IsSelectable = true,
                            Identity = "AudioOptionAAC320"

                        },
                        new ProfileGroup
                        {
                            CaptionId = "256Kbps",
                            IsSelectable = true,
                            Identity = "AudioOptionAAC256"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "192Kbps",
                            IsSelectable = true,
                            Identity = "AudioOptionAAC192"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "128Kpbs",
                            IsSelectable = true,
                            Identity = "AudioOptionAAC128"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "96Kpbs",
                            IsSelectable = true,
                            Description = "Voice quality",
                            Identity = "AudioOptionAAC96"
                        }
                    }),

                    new ProfileGroup
                    {
                        CaptionId = "OGG",
                        Icon = ProfileGroupIcons.Ogg,
                        IsSelectable = true,
                        Identity = "OGGAudio"
                    }
                }),

                new ProfileGroup
                {
                    CaptionId = "OutputGroup_Television",
                    Icon = ProfileGroupIcons.Television
                }.AddSubProfiles(new List<ProfileGroup>
                {
                    new ProfileGroup
                    {
                        // The television group holds a disc container with six selectable presets
                        // and, beside it, one selectable leaf with no children. Like the audio
                        // group, it mixes a container and a direct choice at the same level. The
                        // three NTSC presets come first and the three PAL presets after, and each
                        // Identity ends in N or P to match: "NTSC DVD" gives "VideoOptionDVDN" and
                        // "PAL DVD" gives "VideoOptionDVDP". These captions are plain words, while
                        // their parent's caption is the "OutputGroup_DVD" form.
                        CaptionId = "OutputGroup_DVD",
                        Icon = ProfileGroupIcons.Dvd
                    }.AddSubProfiles(new List<ProfileGroup>
                    {
                        new ProfileGroup
                        {
                            // Each disc preset sets only CaptionId, IsSelectable and Identity.
                            // None has an icon or a Description, so those properties keep whatever
                            // defaults ProfileGroup gives them. The list ends with a trailing
                            // comma, which adds no element. The leaf after the disc container has
                            // its own icon and an Identity, and is chosen without opening a
                            // sub-list.
                            CaptionId = "NTSC DVD",
                            IsSelectable = true,
                            Identity = "VideoOptionDVDN"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "NTSC SVCD",
                            IsSelectable = true,
                            Identity = "VideoOptionSVCDN"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "NTSC VCD",
                            IsSelectable = true,
                            Identity = "VideoOptionVCDN"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "PAL DVD",
                            IsSelectable = true,
                            Identity = "VideoOptionDVDP"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "PAL SVCD",
                            IsSelectable = true,
                            Identity = "VideoOptionSVCDP"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "PAL VCD",
                            IsSelectable = true,
                            Identity = "VideoOptionVCDP"
                        },
                    }),
                    new ProfileGroup
                    {
                        CaptionId = "Apple TV",
                        Icon = ProfileGroupIcons.AppleTV,
                        IsSelectable = true,
                        Identity = "VideoOptionAppleTV"
                    }
                }),

                new ProfileGroup
                {
                    CaptionId = "OutputGroup_GamingConsole",
                    Icon = ProfileGroupIcons.GamingConsole,
                    Groups = new List<ProfileGroup>
                {
                    new ProfileGroup
                    {
                        // The gaming console group attaches its children through Groups. It holds
                        // three vendor containers, with one, four and two selectable entries in
                        // that order. The vendor nodes carry only a caption and an icon, so they
                        // are not selectable themselves. Every entry under them has its own icon,
                        // unlike the disc presets in the television group.
                        CaptionId = "Nintendo",
                        Icon = ProfileGroupIcons.Nintendo
                    }.AddSubProfiles(new List<ProfileGroup>
                    {
                        new ProfileGroup
                        {
                            // The first vendor container has a single entry. It is still built as
                            // a container through AddSubProfiles, so that entry sits one level
                            // below its vendor node, like the entries of the other two vendors.
                            CaptionId = "Wii",
                            Icon = ProfileGroupIcons.wii,
                            IsSelectable = true,
                            Identity = "VideoOptionWii"
                        }
                    }),

                    new ProfileGroup
                    {
                        CaptionId = "Sony",
                        Icon = ProfileGroupIcons.Sony
                    }.AddSubProfiles(new List<ProfileGroup>
                    {
                        new ProfileGroup
                        {
                            // The second vendor container has four entries. The last two share one
                            // icon member and are the only ones here with a Description, a frame
                            // size: "720x480" and "480x272". Because both the caption and the
                            // Description are free text, two entries can share an icon and still
                            // be told apart only by their CaptionId, Description or Identity.
                            CaptionId = "PlayStation 3",
                            Icon = ProfileGroupIcons.SonyPlayStation,
                            IsSelectable = true,
                            Identity = "VideoOptionPlaystation3FHD"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Playstation 4",
                            Icon = ProfileGroupIcons.ps4,
                            IsSelectable = true,
                            Identity = "VideoOptionPS4"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "PSP high quality",
                            Description = "720x480",
                            Icon = ProfileGroupIcons.psp,
                            IsSelectable = true,
                            Identity = "VideoOptionSonyPSPHQ"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "PSP standard quality",
                            Description = "480x272",
                            Icon = ProfileGroupIcons.psp,
                            IsSelectable = true,
                            Identity = "VideoOptionPSP"
                        }
                    }),

                    new ProfileGroup
                    {
                        CaptionId = "Microsoft",
                        Icon = ProfileGroupIcons.microsoft
                    }.AddSubProfiles(new List<ProfileGroup>
                    {
                        new ProfileGroup
                        {
                            // The third vendor container has two entries, each with its own icon
                            // member. The trailing comma after the second entry adds no element.
                            CaptionId = "XBox 360",
                            Icon = ProfileGroupIcons.xbox360,
                            IsSelectable = true,
                            Identity = "VideoOptionXBox360"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "XBox One",
                            Icon = ProfileGroupIcons.xboxone,
                            IsSelectable = true,
                            Identity = "VideoOptionXBox360"
                        },
                    })
                }
                },

                //Mobile Device

                new ProfileGroup
                {
                    CaptionId = "OutputGroup_MobileDevice",
                    Icon = ProfileGroupIcons.MobileDevice,
                    Groups = new List<ProfileGroup>
                {
                    new ProfileGroup
                    {
                        // The mobile device group attaches its children through Groups and holds
                        // six platform containers. Each of the first four starts with the same
                        // three quality entries before its device entries. The fifth has device
                        // entries only. The sixth has seven device entries and gets its CaptionId
                        // from GetString. Nothing sorts these lists, so the order seen by callers
                        // is exactly the order written, and a new device can be inserted anywhere.
                        CaptionId = "Android",
                        Icon = ProfileGroupIcons.Android
                    }.AddSubProfiles(new List<ProfileGroup>
                    {
                        new ProfileGroup
                        {
                            // These three quality entries (FHD, HD and SD480) have no Description
                            // and no icon, but they carry the same identities as the MP4 group's
                            // entries. So nodes that look different can give callers the same
                            // Identity. Traced: choosing this FHD entry or the MP4 group's
                            // 1920x1080 entry yields the same "VideoOptionMP41080". Each device
                            // entry below sets CaptionId, IsSelectable, its own icon member and an
                            // Identity. The identities follow no single pattern: some are short
                            // lowercase words and others longer mixed-case strings.
                            CaptionId = ProfilesQuality.FHD,
                            IsSelectable = true,
                            Identity = "VideoOptionMP41080",
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.HD,
                            IsSelectable = true,
                            Identity = "VideoOptionMP4720"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.SD480,
                            IsSelectable = true,
                            Identity = "VideoOptionMP4Mobile"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Agora 4G",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.agora4g,
                            Identity = "agora4g"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Aquos Crystal",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.sharpaquoscrystal,
                            Identity = "aquoscrystal"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Archos 50 Helium 4G",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.archos50helium4g,
                            Identity = "archos50"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Ascend P2",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.huaweiascendp2,
                            Identity = "ascendp2"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Captivate",
                            Icon = ProfileGroupIcons.captivate,
                            IsSelectable = true,
                            Identity = "SamsungCaptivateSGH-I897"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Desire 816",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.htcdesire816,
                            Identity = "desire"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Droid Charge",
                            Icon = ProfileGroupIcons.droidcharge,
                            IsSelectable = true,
                            Identity = "SamsungDroidCharge"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Epic 4G",
                            Icon = ProfileGroupIcons.epic4g,
                            IsSelectable = true,
                            Identity = "SamsungEpic4G"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Exhibit 4G",
                            Icon = ProfileGroupIcons.exhibit4g,
                            IsSelectable = true,
                            Identity = "SamsungExhibit4G"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Fascinate",
                            Icon = ProfileGroupIcons.fascinate,
                            IsSelectable = true,
                            Identity = "SamsungFascinate"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Galaxy 550",
                            Icon = ProfileGroupIcons.galaxy550,
                            IsSelectable = true,
                            Identity = "SamsungGalaxy550"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Galaxy Ace",
                            Icon = ProfileGroupIcons.galaxyace,
                            IsSelectable = true,
                            Identity = "SamsungGalaxyAce"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Galaxy Alpha",
                            Icon = ProfileGroupIcons.galaxyalpha,
                            IsSelectable = true,
                            Identity = "galaxyalpha"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Galaxy Express",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.galaxyexpress,
                            Identity = "gexpress"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Galaxy Fit",
                            Icon = ProfileGroupIcons.galaxyfit,
                            IsSelectable = true,
                            Identity = "SamsungGalaxyFit"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Galaxy Gio",
                            Icon = ProfileGroupIcons.galaxygio,
                            IsSelectable = true,
                            Identity = "SamsungGalaxyGio"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Galaxy Mini",
                            Icon = ProfileGroupIcons.galaxymini,
                            IsSelectable = true,
                            Identity = "SamsungGalaxyMini"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Galaxy Note 2",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.note2,
                            Identity = "gnote2"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Galaxy Note 3",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.note3,
                            Identity = "gnote3"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Galaxy Note 4",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.note4,
                            Identity = "note4"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Galaxy Note Pro 12.2",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.notepro,
                            Identity = "gnotepro"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Galaxy S",
                            Icon = ProfileGroupIcons.galaxy,
                            IsSelectable = true,
                            Identity = "SamsungGalaxyS"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Galaxy S2",
                            Icon = ProfileGroupIcons.galaxys2,
                            IsSelectable = true,
                            Identity = "SamsungGalaxyS2"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Galaxy S5",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.samsunggalaxys5,
                            Identity = "galaxys5"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "G3 Stylus",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.g3stylus,
                            Identity = "g3stylus"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "G Vista",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.gvista,
                            Identity = "gvista"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Hydro Elite",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.kyocerahydroelite,
                            Identity = "hydroelite"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Liquid E700",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.liquide700,
                            Identity = "liquide700"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Mi Pad",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.xiaomipad,
                            Identity = "mipad"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Motion 4G",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.lgmotion4g,
                            Identity = "motion4g"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Moto E",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.motoe,
                            Identity = "motoe"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Moto X",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.motox,
                            Identity = "motox"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Moto X+1",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.motoxplus1,
                            Identity = "motoxplus1"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Nexus 5",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.nexus5,
                            Identity = "nexus5"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Nexus 6",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.nexus6,
                            Identity = "nexus6"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Nexus 7",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.nexus7,
                            Identity = "nexus7"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Nexus 10",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.nexus10,
                            Identity = "nexus10"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "One M8",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.htconem8,
                            Identity = "onem8"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "One Touch Star",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.alcatelonetouchstar,
                            Identity = "onetouch"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "One X",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.htconex,
                            Identity = "onex"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "OnePlus One",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.oneplusone,
                            Identity = "opo"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Optimus G Pro",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.lgoptimusgpro,
                            Identity = "optimusg"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Oppo N3",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.oppon3,
                            Identity = "oppon3"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Oppo R5",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.oppor5,
                            Identity = "oppor5"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "PadFone",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.padfone,
                            Identity = "padfone"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "PadFone X Mini",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.padfonexmini,
                            Identity = "padfonexmini"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "RedMi",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.xiaomiredmi,
                            Identity = "redmi"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Status",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.htcstatus,
                            Identity = "status"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "T-Mobile MyTouch",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.tmobilemytouch,
                            Identity = "tmobile"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Vertu Aster",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.vertuaster,
                            Identity = "vertuaster"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Vibe X2",
                            Icon = ProfileGroupIcons.vibex2,
                            IsSelectable = true,
                            Identity = "vibex2"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Xperia C",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.xperiac,
                            Identity = "xperiac"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Xperia Z",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.xperiaz1,
                            Identity = "xperiaz"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Xperia Z2",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.xperiaz2,
                            Identity = "xperiaz2"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Xperia Z3",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.xperiaz3,
                            Identity = "xperiaz3"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Xperia ZL",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.xperiazl,
                            Identity = "xperiazl"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Yotaphone",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.yotaphone,
                            Identity = "yotaphone"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "ZTE Zmax",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.zmax,
                            Identity = "zmax"
                        },
                    }),

                    new ProfileGroup
                    {
                        CaptionId = "Apple iOS",
                        Icon = ProfileGroupIcons.AppleiOS
                    }.AddSubProfiles(new List<ProfileGroup>
                    {
                        new ProfileGroup
                        {
                            // The second platform container starts with the same three quality
                            // entries and identities as the first, then lists ten device entries,
                            // each with its own icon. Several captions join more than one model
                            // name with a slash, yet each maps to a single Identity. One entry
                            // therefore stands for several devices, and code that receives the
                            // Identity cannot tell which of them was meant.
                            CaptionId = ProfilesQuality.FHD,
                            IsSelectable = true,
                            Identity = "VideoOptionMP41080",
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.HD,
                            IsSelectable = true,
                            Identity = "VideoOptionMP4720"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.SD480,
                            IsSelectable = true,
                            Identity = "VideoOptionMP4Mobile"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "iPad Mini 2/Mini",
                            Icon = ProfileGroupIcons.ipadmini,
                            IsSelectable = true,
                            Identity = "mini2"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "iPad Air",
                            Icon = ProfileGroupIcons.ipadair,
                            IsSelectable = true,
                            Identity = "air"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "iPad 4/3",
                            Icon = ProfileGroupIcons.ipad4,
                            IsSelectable = true,
                            Identity = "ipad4"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "iPad 2",
                            Icon = ProfileGroupIcons.ipad2,
                            IsSelectable = true,
                            Identity = "ipad2"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "iPad",
                            Icon = ProfileGroupIcons.ipad,
                            IsSelectable = true,
                            Identity = "ipad"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "iPhone 6/6 Plus",
                            Icon = ProfileGroupIcons.iphone66plus,
                            IsSelectable = true,
                            Identity = "iphone66plus"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "iPhone 5S/5/4S",
                            Icon = ProfileGroupIcons.iphone5s,
                            IsSelectable = true,
                            Identity = "iphone5"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "iPhone 4",
                            Icon = ProfileGroupIcons.iphone4g,
                            IsSelectable = true,
                            Identity = "iphone4"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "iPhone 3GS/3G",
                            Icon = ProfileGroupIcons.iphone3gs,
                            IsSelectable = true,
                            Identity = "iphone3gs"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "iPod Touch 5th Gen",
                            Icon = ProfileGroupIcons.ipodtouch5g,
                            IsSelectable = true,
                            Identity = "ipodtouch"
                        }
                    }),

                    new ProfileGroup
                    {
                        CaptionId = "Windows Phone",
                        Icon = ProfileGroupIcons.wp,
                        IsSelectable = false
                    }.AddSubProfiles(new List<ProfileGroup>
                    {
                        new ProfileGroup
                        {
                            // This platform container sets IsSelectable = false explicitly. It is
                            // the only node in the tree that does so; every other container leaves
                            // the property at ProfileGroup's default. If that default ever
                            // changed, this node would stay false while the other containers
                            // followed the new default. After the usual three quality entries come
                            // thirteen device entries. Many of their identities are the caption
                            // lowercased with spaces removed, but the code does not enforce this:
                            // the first device entry's Identity adds a word its caption lacks.
                            CaptionId = ProfilesQuality.FHD,
                            IsSelectable = true,
                            Identity = "VideoOptionMP41080",
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.HD,
                            IsSelectable = true,
                            Identity = "VideoOptionMP4720"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.SD480,
                            IsSelectable = true,
                            Identity = "VideoOptionMP4Mobile"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Focus",
                            Icon = ProfileGroupIcons.focus,
                            IsSelectable = true,
                            Identity = "SamsungFocus"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "HTC 8S",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.htc8s,
                            Identity = "htc8s"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "HTC 8X",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.htc8x,
                            Identity = "htc8x"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Lumia 520",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.lumia520,
                            Identity = "lumia520"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Lumia 525",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.lumia525,
                            Identity = "lumia525"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Lumia 530",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.lumia530,
                            Identity = "lumia530"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Lumia 920",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.lumia920,
                            Identity = "lumia920"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Lumia 930",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.lumia930,
                            Identity = "lumia930"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Lumia 1020",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.lumia1020,
                            Identity = "lumia1020"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Lumia 1520",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.lumia1520,
                            Identity = "lumia1520"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Lumia Icon",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.lumiaicon,
                            Identity = "lumiaicon"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "One (M8) for Windows",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.htconem8windows,
                            Identity = "onem8windows"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Samsung ATIV SE",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.ativse,
                            Identity = "samsungativse"
                        }
                    }),

                    new ProfileGroup
                    {
                        CaptionId = "Blackberry",
                        Icon = ProfileGroupIcons.Blackberry
                    }.AddSubProfiles(new List<ProfileGroup>
                    {
                        new ProfileGroup
                        {
                            // The fourth platform container begins with the same three quality
                            // entries. In its device list, some entries share the same CaptionId
                            // and differ only in Description, icon and Identity, so CaptionId
                            // cannot pick out a node among its siblings; Identity can. Here
                            // Description holds lists of numbers or names rather than frame sizes,
                            // which shows Description is free text with no fixed format anywhere
                            // in the tree.
                            CaptionId = ProfilesQuality.FHD,
                            IsSelectable = true,
                            Identity = "VideoOptionMP41080",
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.HD,
                            IsSelectable = true,
                            Identity = "VideoOptionMP4720"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.SD480,
                            IsSelectable = true,
                            Identity = "VideoOptionMP4Mobile"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Bold",
                            Description = "9650",
                            Icon = ProfileGroupIcons.torch9650,
                            IsSelectable = true,
                            Identity = "VideoOptionBlackberryBold9650"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Bold",
                            Description = "9780, 9700",
                            Icon = ProfileGroupIcons.torch9780,
                            IsSelectable = true,
                            Identity = "VideoOptionBlackberryBold9700"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Bold",
                            Description = "9900, 9930",
                            Icon = ProfileGroupIcons.bold9900,
                            IsSelectable = true,
                            Identity = "VideoOptionBlackberryBold9900"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Curve 3G",
                            Description = "9300, 9330",
                            Icon = ProfileGroupIcons.torch9300,
                            IsSelectable = true,
                            Identity = "VideoOptionBlackberryCurve3G"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Passport",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.passport,
                            Identity = "passport"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Pearl 3G",
                            Description = "9105",
                            Icon = ProfileGroupIcons.pearl3g,
                            IsSelectable = true,
                            Identity = "VideoOptionBlackberryPearl3G"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Pearl Flip",
                            Description = "8230, 8220",
                            Icon = ProfileGroupIcons.flip,
                            IsSelectable = true,
                            Identity = "VideoOptionBlackberryPearlFlip"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "PlayBook",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.playbook,
                            Identity = "VideoOptionBlackberryPlayBook"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Porsche Design",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.porsche,
                            Identity = "porsche"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Q20",
                            Description = "Q20/Q10/Q5",
                            Icon = ProfileGroupIcons.blackberryq10,
                            IsSelectable = true,
                            Identity = "q20"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Storm",
                            Description = "9550, 9530, 9520",
                            Icon = ProfileGroupIcons.storm,
                            IsSelectable = true,
                            Identity = "VideoOptionBlackberryStorm9550"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Style",
                            Description = "9670",
                            Icon = ProfileGroupIcons.torch9670,
                            IsSelectable = true,
                            Identity = "VideoOptionBlackberryStyle9670"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Torch",
                            Description = "9800, 9810",
                            Icon = ProfileGroupIcons.torch9800,
                            IsSelectable = true,
                            Identity = "VideoOptionBlackberryTorch9800"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Torch",
                            Description = "9850, 9860",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.torch9860,
                            Identity = "VideoOptionBlackberryTorch9850"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Z10",
                            Description = "Z10 / Z3",
                            Icon = ProfileGroupIcons.blackberryz3,
                            IsSelectable = true,
                            Identity = "z10"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Z30",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.blackberryz30,
                            Identity = "z30"
                        }
                    }),

                    new ProfileGroup
                    {
                        CaptionId = "Amazon",
                        Icon = ProfileGroupIcons.amazonlogo
                    }.AddSubProfiles(new List<ProfileGroup>
                    {
                        new ProfileGroup
                        {
                            // The fifth platform container has no leading quality entries, only
                            // three device entries, each with its own icon and a lowercase
                            // Identity. Writing CaptionId= with no space before the equals sign is
                            // only layout and has no effect.
                            CaptionId= "Fire Phone",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.amazonphone,
                            Identity = "firephone"
                        },
                        new ProfileGroup
                        {
                            CaptionId= "Kindle Fire HD",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.amazonfirehd,
                            Identity = "kindlehd"
                        },
                        new ProfileGroup
                        {
                            CaptionId= "Kindle Fire HDX",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.amazonfirehdx,
                            Identity = "kindlehdx"
                        }
                    }),

                    new ProfileGroup
                    {
                        CaptionId= "OutputGroup_Others".GetString(),
                        Icon = ProfileGroupIcons.Custom
                    }.AddSubProfiles(new List<ProfileGroup>()
                    {
                        new ProfileGroup
                        {
                            // The sixth platform container's CaptionId is the result of calling
                            // the GetString extension on "OutputGroup_Others". Its siblings store
                            // raw strings. GetString runs when the tree is built, and the tree is
                            // cached, so the stored value stays fixed for the rest of the process.
                            // The empty parentheses in new List<ProfileGroup>() make no difference
                            // before a collection initializer. Six of the seven entries have a
                            // Description, mixing frame sizes and model numbers; the entry with
                            // two comma-separated names in its caption has none.
                            CaptionId = "C6, C7",
                            Description = "640x360",
                            Icon = ProfileGroupIcons.c6,
                            IsSelectable = true,
                            Identity = "VideoOptionNokiaC6C7"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Duos",
                            Description = "B7722",
                            Icon = ProfileGroupIcons.duos,
                            IsSelectable = true,
                            Identity = "SamsungDuosB7722"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "E6",
                            Description = "640x360",
                            Icon = ProfileGroupIcons.e6,
                            IsSelectable = true,
                            Identity = "VideoOptionNokiaE6"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Monte",
                            Description = "S5620",
                            Icon = ProfileGroupIcons.monte,
                            IsSelectable = true,
                            Identity = "SamsungMonte"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "N900, N800",
                            IsSelectable = true,
                            Icon = ProfileGroupIcons.n900,
                            Identity = "VideoOptionNokiaN900N800"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "Wave, Wave II",
                            Description = "S8500, S8530",
                            Icon = ProfileGroupIcons.wave,
                            IsSelectable = true,
                            Identity = "SamsungWaveWave2"
                        },
                        new ProfileGroup
                        {
                            CaptionId = "X7",
                            Description = "640x360",
                            Icon = ProfileGroupIcons.X7,
                            IsSelectable = true,
                            Identity = "VideoOptionNokiaX6X7"
                        }
                    })

                }
                },

                new ProfileGroup
                {
                    CaptionId= "OutputGroup_Internet".GetString(),
                    Icon = ProfileGroupIcons.Internet,
                    Groups = new List<ProfileGroup>
                {
                    new ProfileGroup
                    {
                        // The internet group attaches its children through Groups, and its
                        // CaptionId also comes from GetString at build time. It holds five
                        // containers and then one selectable leaf. The first two containers have
                        // four entries each and the next three have five each. Entries here set a
                        // frame-size Description, and the identities end in a size-related suffix
                        // that differs from group to group.
                        CaptionId = "Facebook",
                        Icon = ProfileGroupIcons.Facebook
                    }.AddSubProfiles(new List<ProfileGroup>()
                    {
                        new ProfileGroup
                        {
                            // The SD480 entry here uses the Description "854x480", while the
                            // general video groups pair the same SD480 constant with "640x480".
                            // The caption constant therefore does not fix the frame size; each
                            // list sets its own Description. The last entry uses the NHD constant
                            // with "640x360", and NHD appears only in this group and the next. The
                            // identities here end in the frame height: 1080, 720, 480 and 360.
                            CaptionId = ProfilesQuality.FHD,
                            Description = "1920x1080",
                            IsSelectable = true,
                            Identity = "VideoOptionFacebook1080"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.HD,
                            Description = "1280x720",
                            IsSelectable = true,
                            Identity = "VideoOptionFacebook720"
                        },
                        new ProfileGroup
                        {
                            CaptionId= ProfilesQuality.SD480,
                            Description = "854x480",
                            IsSelectable = true,
                            Identity = "VideoOptionFacebook480"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.NHD,
                            Description = "640x360",
                            IsSelectable = true,
                            Identity = "VideoOptionFacebook360"
                        }
                    }),

                    new ProfileGroup
                    {
                        CaptionId= "YouTube",
                        Icon = ProfileGroupIcons.YouTube
                    }.AddSubProfiles(new List<ProfileGroup>()
                    {
                        new ProfileGroup
                        {
                            // This group has the same four constants and Descriptions as the
                            // previous one, in the same order, including "854x480" for SD480. Only
                            // the service name in the middle of each Identity differs. For
                            // example, the 640x360 entry here is "VideoOptionYouTube360". Adding a
                            // size to one of these two groups without the other would break that
                            // parallel.
                            CaptionId = ProfilesQuality.FHD,
                            Description = "1920x1080",
                            IsSelectable = true,
                            Identity = "VideoOptionYouTube1080"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.HD,
                            Description = "1280x720",
                            IsSelectable = true,
                            Identity = "VideoOptionYouTube720"
                        },
                        new ProfileGroup
                        {
                            CaptionId= ProfilesQuality.SD480,
                            Description = "854x480",
                            IsSelectable = true,
                            Identity = "VideoOptionYouTube480"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.NHD,
                            Description = "640x360",
                            IsSelectable = true,
                            Identity = "VideoOptionYouTube360"
                        }
                    }),

                    new ProfileGroup
                    {
                        CaptionId = "HTML5",
                        Icon = ProfileGroupIcons.HTML5
                    }.AddSubProfiles(new List<ProfileGroup>()
                    {
                        new ProfileGroup
                        {
                            // The HTML5 group has the same five constants and sizes as the AVI
                            // group, from 1920x1080 to 320x240. Its Identity suffixes are FHD, HD,
                            // DVD, TV and Mobile, a different pattern from the height suffixes in
                            // the two groups above it. For example, the 720x576 entry is
                            // "VideoOptionHTML5DVD".
                            CaptionId = ProfilesQuality.FHD,
                            Description = "1920x1080",
                            IsSelectable = true,
                            Identity = "VideoOptionHTML5FHD"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.HD,
                            Description = "1280x720",
                            IsSelectable = true,
                            Identity = "VideoOptionHTML5HD"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.SD576,
                            Description = "720x576",
                            IsSelectable = true,
                            Identity = "VideoOptionHTML5DVD"
                        },
                        new ProfileGroup
                        {
                            CaptionId= ProfilesQuality.SD480,
                            Description = "640x480",
                            IsSelectable = true,
                            Identity = "VideoOptionHTML5TV"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.QVGA,
                            Description = "320x240",
                            IsSelectable = true,
                            Identity = "VideoOptionHTML5Mobile"
                        }
                    }),

                    new ProfileGroup
                    {
                        CaptionId = "Flash",
                        Icon = ProfileGroupIcons.Flash
                    }.AddSubProfiles(new List<ProfileGroup>()
                    {
                        new ProfileGroup
                        {
                            // This group repeats the five constants and sizes of the group above,
                            // and its identities change only the name after "VideoOption". For
                            // example, the 320x240 entry is "VideoOptionFlashMobile". The SD480
                            // entry's CaptionId= is written without a space, which is only layout.
                            CaptionId = ProfilesQuality.FHD,
                            Description = "1920x1080",
                            IsSelectable = true,
                            Identity = "VideoOptionFlashFHD"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.HD,
                            Description = "1280x720",
                            IsSelectable = true,
                            Identity = "VideoOptionFlashHD"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.SD576,
                            Description = "720x576",
                            IsSelectable = true,
                            Identity = "VideoOptionFlashDVD"
                        },
                        new ProfileGroup
                        {
                            CaptionId= ProfilesQuality.SD480,
                            Description = "640x480",
                            IsSelectable = true,
                            Identity = "VideoOptionFlashTV"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.QVGA,
                            Description = "320x240",
                            IsSelectable = true,
                            Identity = "VideoOptionFlashMobile"
                        }
                    }),

                    new ProfileGroup
                    {
                        CaptionId = "Shockwave",
                        Icon = ProfileGroupIcons.Shockwave
                    }.AddSubProfiles(new List<ProfileGroup>()
                    {
                        new ProfileGroup
                        {
                            // This group repeats the same five constants, sizes and suffix
                            // pattern, for example "VideoOptionShockwaveFHD" for 1920x1080. The
                            // GIF leaf that follows is the last child of the internet group and
                            // closes the advanced node. It is chosen directly, with Identity
                            // "GifHQ", and has no Description.
                            CaptionId = ProfilesQuality.FHD,
                            Description = "1920x1080",
                            IsSelectable = true,
                            Identity = "VideoOptionShockwaveFHD"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.HD,
                            Description = "1280x720",
                            IsSelectable = true,
                            Identity = "VideoOptionShockwaveHD"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.SD576,
                            Description = "720x576",
                            IsSelectable = true,
                            Identity = "VideoOptionShockwaveDVD"
                        },
                        new ProfileGroup
                        {
                            CaptionId= ProfilesQuality.SD480,
                            Description = "640x480",
                            IsSelectable = true,
                            Identity = "VideoOptionShockwaveTV"
                        },
                        new ProfileGroup
                        {
                            CaptionId = ProfilesQuality.QVGA,
                            Description = "320x240",
                            IsSelectable = true,
                            Identity = "VideoOptionShockwaveMobile"
                        }
                    }),

                    new ProfileGroup
                    {
                        CaptionId= "GIF",
                        IsSelectable = true,
                        Icon = ProfileGroupIcons.Gif,
                        Identity = "GifHQ"
                    }
                }
                }
            }
            });

            // The last top-level node has a caption key and an icon and nothing else: no children,
            // no Identity, and IsSelectable at its default. It is given the icon member named
            // Advanced, while the node captioned as advanced above uses the member named Custom.
            // When changing icons, go by the member each node actually uses, not by how its name
            // matches the caption.
            groups.Add(new ProfileGroup
            {
                CaptionId = "OutputType_Custom",
                Icon = ProfileGroupIcons.Advanced
            });

            // The method returns the freshly built list and leaves storing it to the Groups
            // getter, so the caching decision stays in one place. Calling this method directly
            // would produce a separate tree of new node objects, unrelated to the cached one, and
            // changes made to either tree would not show in the other.
            return groups;
        }
    }
}
