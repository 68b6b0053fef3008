using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// The in-game map around the local player: map x is world x and map y is world z, measured
    /// from the player.
    /// </summary>
    public static class RuntimeMap
    {
        public static Vector3 WorldToMap(Vector3 world)
        {
            var player = SYSALIN.Game.Player.LocalPlayer.Instance;
            var offset = player != null ? world - player.transform.position : world;
            return new Vector3(offset.x, offset.z, 0f);
        }
    }
}
