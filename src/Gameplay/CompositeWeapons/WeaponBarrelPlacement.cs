using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// Mount point paired with a presentation type; assigning this struct copies both fields.
    /// </summary>
    [System.Serializable]
    public struct WeaponBarrelPlacement 
    {
        public Transform BarrelMountPoint;
        
        public WeaponBarrelPresentationType Type;

        /// <summary>
        /// The barrel prefab placed at the mount point.
        /// </summary>
        public WeaponBarrelBase Barrel;
    }   
}
