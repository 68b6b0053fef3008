using UnityEngine;

namespace UI.Matchmaking
{
    /// <summary>
    /// What a player's tooltip shows: the name, a time and the platform icon.
    /// </summary>
    public class PlayerTooltipData
    {
        public readonly string DisplayName;
        public readonly string TimeStamp;
        public readonly Texture2D PlatformIcon;

        public PlayerTooltipData(string displayName, string timeStamp, Texture2D platformIcon)
        {
            DisplayName = displayName;
            TimeStamp = timeStamp;
            PlatformIcon = platformIcon;
        }
    }
}
