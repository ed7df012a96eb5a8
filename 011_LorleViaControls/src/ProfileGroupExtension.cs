using System.Collections.Generic;

namespace LorleVia.Controls
{
    public static class ProfileGroupExtension
    {

        /// <summary>
        /// Children whose icon is Default take this group's icon at call time. The list instance
        /// itself becomes Groups.
        /// </summary>
        public static ProfileGroup AddSubProfiles(this ProfileGroup profileGroup, List<ProfileGroup> list)
        {
            foreach (var item in list)
            {
                item.Parent = profileGroup;
                if(item.Icon == ProfileIcon.Default)
                    item.Icon = profileGroup.Icon;
            }
            profileGroup.Groups = list;
            return profileGroup;
        }
    }
}
