using SYSALIN.Game.Player;

namespace SYSALIN.Web.MegaApiClient.Utils
{
    /// <summary>
    /// Questions about a player's group.
    /// </summary>
    public static class GroupUtils
    {
        /// <summary>
        /// True when the player plays alone: no group, or a group of one.
        /// </summary>
        public static bool IsSoloInstance(PlayerGroupData group)
        {
            return group == null || group.Members.Count <= 1;
        }
    }
}
