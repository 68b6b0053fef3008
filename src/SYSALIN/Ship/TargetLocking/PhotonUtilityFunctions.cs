using ExitGames.Client.Photon;
using Photon.Realtime;

namespace SYSALIN.Ship.TargetLocking
{
    /// <summary>
    /// Small checks on Photon room and player data.
    /// </summary>
    public static class PhotonUtilityFunctions
    {
        /// <summary>
        /// True when a player property change concerns <paramref name="key"/>.
        /// </summary>
        public static bool IsPlayerPropertiesMatching(Player targetPlayer, Hashtable changedProps, object key)
        {
            return targetPlayer != null && changedProps != null && key != null && changedProps.ContainsKey(key);
        }
    }
}
