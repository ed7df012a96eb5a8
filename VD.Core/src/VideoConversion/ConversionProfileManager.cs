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
