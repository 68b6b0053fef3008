using Photon.Pun;
using ResourceAssets;
using SYSALIN.Objects;
using UnityEngine;

namespace SYSALIN.Server.Game.Loot
{
    /// <summary>
    /// Makes carryables on the network by their craftable's id.
    /// </summary>
    public class PoolSingleton
    {
        public static PoolSingleton Instance { get; } = new PoolSingleton();

        /// <summary>
        /// Instantiates the carryable whose asset has the id, over the network, with the id's
        /// instance number as its first instantiation value; null when no enabled container lists
        /// the id.
        /// </summary>
        public CarryableObject CreateCarryable(GUIDUnion guid)
        {
            IResourceAsset asset = ResourceAssetContainerBase.FindAsset(guid);
            GameObject prefab = asset?.Asset as GameObject;
            if (prefab == null && asset?.Asset is Component component)
            {
                prefab = component.gameObject;
            }

            if (prefab == null)
            {
                return null;
            }

            GameObject made = PhotonNetwork.Instantiate(prefab.name, Vector3.zero, Quaternion.identity, 0, new object[] { guid.Instance });
            return made != null ? made.GetComponent<CarryableObject>() : null;
        }
    }
}
