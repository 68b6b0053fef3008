using Photon.Pun;
using SYSALIN.Game.Player;
using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// Spawns objects by resource name for the debug tools, in a row in front of the local player
    /// (at the scene's origin without one); the index says the place in the row.
    /// </summary>
    public static class CreateObjectRequestProcessor
    {
        public const float SPAWN_DISTANCE = 3f;
        public const float SPAWN_SPACING = 1f;

        public static GameObject SpawnObjectRequest(int index, string resourceName)
        {
            return Spawn(index, resourceName, false);
        }

        /// <summary>
        /// Spawns the container's item at the index; nothing when it holds none there.
        /// </summary>
        public static GameObject SpawnObjectRequest(int index, InventoryContainer container)
        {
            if (container == null || index < 0 || index >= container.Items.Count)
                return null;
            return Spawn(index, container.Items[index].ToResourceName(), false);
        }

        /// <summary>
        /// As SpawnObjectRequest, with the object told (its first instantiation value) to warp in.
        /// </summary>
        public static GameObject SpawnObjectRequestWarpIn(int index, string resourceName)
        {
            return Spawn(index, resourceName, true);
        }

        /// <summary>
        /// Drops the current sector's references to objects that no longer exist.
        /// </summary>
        public static void FixObjects()
        {
            GameSessionSector.ClientSector?.spaceObjects.RemoveAll(o => o == null);
        }

        private static GameObject Spawn(int index, string resourceName, bool warpIn)
        {
            if (string.IsNullOrEmpty(resourceName))
                return null;

            Transform player = LocalPlayer.Instance != null ? LocalPlayer.Instance.transform : null;
            Vector3 position = player != null
                ? player.position + player.forward * SPAWN_DISTANCE + player.right * (index * SPAWN_SPACING)
                : Vector3.right * (index * SPAWN_SPACING);
            return PhotonNetwork.Instantiate(resourceName, position, Quaternion.identity, 0, new object[] { warpIn });
        }
    }
}
