using ResourceAssets;
using UnityEngine;

namespace Client.Player.Interactions
{
    public partial class ContextInfo
    {
        /// <summary>
        /// The icon prefab that shows a sector with this info on the galaxy map.
        /// </summary>
        [SerializeField]
        public GameObject interactablePrefab;

        [SerializeField]
        public Code.Gameplay.Sector assetSector;

        [SerializeField]
        public Code.Gameplay.SolarSystem assetSolarSystem;

        /// <summary>
        /// The padlock sprite shown while the sector is locked.
        /// </summary>
        [SerializeField]
        public ResourceAssetRef lock_o_Guid = new ResourceAssetRef();
    }
}
