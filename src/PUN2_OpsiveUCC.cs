using System;
using Photon.Pun;
using ResourceAssets;
using UnityEngine;

/// <summary>
/// The character controller's multiplayer side: the local player's carrying, and items spawned
/// into the room.
/// </summary>
public static class PUN2_OpsiveUCC
{
    /// <summary>
    /// The local player as the character controller sees it: the item it carries.
    /// </summary>
    public class LocalPlayerType
    {
        public static readonly LocalPlayerType LocalPlayer = new LocalPlayerType();

        /// <summary>
        /// The item the local player carries; null when its hands are empty.
        /// </summary>
        public CarryableItem CarriedItem;
    }

    /// <summary>
    /// Puts items made from assets into the scene.
    /// </summary>
    public static class ItemSpawnManager
    {
        private static int s_NextSiblingIndex;

        /// <summary>
        /// Makes count items of the asset at the position, over the network when networked, and
        /// tells onSpawned of each; hands back the last one made, or null when the asset is no
        /// prefab.
        /// </summary>
        public static GameObject SpawnItem(IResourceAsset definition, int count, Vector3 position, bool networked, Action<Component> onSpawned)
        {
            var prefab = definition?.Asset as GameObject;
            if (prefab == null) return null;
            GameObject last = null;
            for (int i = 0; i < count; i++)
            {
                last = networked
                    ? PhotonNetwork.Instantiate(definition.AssetGuid.ToResourceName(), position, Quaternion.identity)
                    : UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity);
                var item = last.GetComponent<CarryableItem>();
                if (item == null)
                {
                    item = last.AddComponent<CarryableItem>();
                }
                item.ResourceAssetDefinition = definition;
                item.RuntimeSiblingIndex = s_NextSiblingIndex++;
                onSpawned?.Invoke(item);
            }
            return last;
        }
    }
}
