using System;
using Photon.Realtime;
using SYSALIN.Client.PlayerData;

namespace SYSALIN.Profile
{
    /// <summary>
    /// A player's public profile as their Photon properties carry it: their projection cosmetic
    /// and its colour.
    /// </summary>
    public static partial class Profile
    {
        public const string ProjectionProperty = "projection";
        public const string ProjectionColorProperty = "projectionColor";

        /// <summary>
        /// Calls back with the player's projection cosmetic; not at all when they chose none.
        /// </summary>
        public static void GetPlayerProjection(Player player, Action<ProjectionCosmetic> callback)
        {
            if (Asset(player, ProjectionProperty) is ProjectionCosmetic projection)
                callback?.Invoke(projection);
        }

        public static void GetPlayerProjectionColor(Player player, Action<ProjectionColorCosmetic> callback)
        {
            if (Asset(player, ProjectionColorProperty) is ProjectionColorCosmetic color)
                callback?.Invoke(color);
        }

        private static object Asset(Player player, string key)
        {
            if (player == null || !player.CustomProperties.TryGetValue(key, out object value) || !(value is string guid) || string.IsNullOrEmpty(guid))
                return null;
            return GUIDUnion.GetAssetFromGUID(new GUIDUnion(guid));
        }
    }
}
