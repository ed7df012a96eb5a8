/*
 * Attaches a list of child profile groups to a parent group in one chainable call. Each child gets
 * the parent as its Parent and takes the parent's icon when its own is Icon.None. The list is then
 * assigned as the parent's Groups. A null list throws in the loop.
 */
using System.Collections.Generic;
using LorleVia.Controls.Schema;

namespace LorleVia.Controls
{
    public static class ProfileGroupExtension
    {
        public static ProfileGroup AddSubProfiles(this ProfileGroup profileGroup, List<ProfileGroup> list)
        {
            foreach (ProfileGroup profile in list)
            {
                profile.Parent = profileGroup;

                if (profile.Icon == Icon.None)
                {
                    profile.Icon = profileGroup.Icon;
                }
            }

            profileGroup.Groups = list;

            // Returning the same group lets calls be chained to build nested groups inline.
            return profileGroup;
        }
    }
}
