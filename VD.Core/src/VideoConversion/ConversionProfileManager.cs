using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LorleVia.Controls;

namespace VD.Core.VideoConversion
{
    /// <summary>
    /// The output profiles: the tree the profile pickers show (LorleVia.Controls'
    /// ConversionProfileGroups) and the format of each identity in it, read once from the
    /// ConversionProfiles.txt that VD.Core carries (one tab-separated line per identity).
    /// </summary>
    public class ConversionProfileManager
    {
        /// <summary>
        /// The profile of a first start and of automatic downloads: the file as downloaded.
        /// </summary>
        public const string DEFAULT_PROFILE_ID = "VideoOptionOriginal";

        private static readonly ConversionProfileManager instance = new ConversionProfileManager();
        private readonly Dictionary<string, VideoConversionProfile> profiles;

        private ConversionProfileManager()
        {
            profiles = ReadProfiles().ToDictionary(p => p.Identity);
        }

        public static ConversionProfileManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The profile tree (the list LorleVia.Controls.ConversionProfileGroups builds once).
        /// </summary>
        public IEnumerable<ProfileGroup> Groups
        {
            get { return ConversionProfileGroups.Groups; }
        }

        /// <summary>
        /// The profile of an identity; null when no profile has it.
        /// </summary>
        public VideoConversionProfile FindById(string identity)
        {
            VideoConversionProfile profile;
            return identity != null && profiles.TryGetValue(identity, out profile) ? profile : null;
        }

        /// <summary>
        /// The profile named on the command line (/profile): by identity, else by the caption the
        /// tree shows for it (case ignored); the default profile when nothing matches.
        /// </summary>
        public VideoConversionProfile Find(string name)
        {
            var profile = FindById(name);
            if (profile == null && !string.IsNullOrEmpty(name))
            {
                var group = Groups.Flatten(g => g.Groups).FirstOrDefault(g => g.Identity != null &&
                    string.Equals(g.Caption, name, StringComparison.OrdinalIgnoreCase));
                profile = group != null ? FindById(group.Identity) : null;
            }
            return profile ?? FindById(DEFAULT_PROFILE_ID);
        }

        /// <summary>
        /// The profile of a node picked in the tree; null for no node or a node without one.
        /// </summary>
        public VideoConversionProfile FromProfileGroup(ProfileGroup group)
        {
            return group != null ? FindById(group.Identity) : null;
        }

        /// <summary>
        /// The mirrors to download for a profile, best first. An audio-only profile takes the
        /// audio-only mirrors (highest quality first), else the video mirror of the lowest
        /// quality. Otherwise the video mirrors (with a URL) of at most the profile's height (any
        /// height when it has none) run from the highest down; with tryOriginal only those of the
        /// profile's preferred stream type, while any of them fits. When no mirror is low enough,
        /// the lowest one is taken alone.
        /// </summary>
        public static List<ResourceLocation> FindSuitableMirror(List<ResourceLocation> mirrors, VideoConversionProfile profile, bool tryOriginal)
        {
            var valid = (mirrors ?? new List<ResourceLocation>()).Where(m => m != null && !string.IsNullOrEmpty(m.URL)).ToList();
            var audio = valid.Where(m => m.AudioOnly).OrderByDescending(m => m.VideoStreamQuality).ToList();
            var video = valid.Where(m => !m.AudioOnly).ToList();
            if (profile.AudioOnly)
                return audio.Count > 0 ? audio : video.OrderBy(m => m.VideoHeight).ThenBy(m => m.VideoStreamQuality).Take(1).ToList();

            var fitting = video.Where(m => profile.Height <= 0 || m.VideoHeight <= profile.Height)
                .OrderByDescending(m => m.VideoHeight).ThenByDescending(m => m.VideoStreamQuality).ToList();
            if (tryOriginal && fitting.Any(m => m.StreamType == profile.PreferedStreamType))
                return fitting.Where(m => m.StreamType == profile.PreferedStreamType).ToList();
            if (fitting.Count > 0)
                return fitting;
            return video.OrderBy(m => m.VideoHeight).ThenBy(m => m.VideoStreamQuality).Take(1).ToList();
        }

        private static IEnumerable<VideoConversionProfile> ReadProfiles()
        {
            using (var stream = typeof(ConversionProfileManager).Assembly.GetManifestResourceStream("VD.Core.VideoConversion.ConversionProfiles.txt"))
            using (var reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Length == 0 || line.StartsWith("#"))
                        continue;
                    var f = line.Split('\t');
                    yield return new VideoConversionProfile
                    {
                        Identity = f[0],
                        FileFormat = f[1],
                        Width = int.Parse(f[2]),
                        Height = int.Parse(f[3]),
                        AudioOnly = bool.Parse(f[4]),
                        AudioBitrate = int.Parse(f[5])
                    };
                }
            }
        }
    }
}
