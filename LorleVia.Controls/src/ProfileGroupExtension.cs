using System.Collections.Generic;

namespace LorleVia.Controls
{
    public static class ProfileGroupExtension
    {

        /// <summary>
        /// Children whose icon is Parent (none set) take this group's icon at call time. The list instance
        /// itself becomes Groups.
        /// </summary>
        public static ProfileGroup AddSubProfiles(this ProfileGroup profileGroup, List<ProfileGroup> list)
        {
            foreach (var item in list)
            {
                item.Parent = profileGroup;
                if(item.Icon == ProfileGroupIcons.Parent)
                    item.Icon = profileGroup.Icon;
            }
            profileGroup.Groups = list;
            return profileGroup;
        }
    }
}
