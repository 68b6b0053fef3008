using SYSALIN.Ship.Shield;
using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    /// <summary>
    /// The shield a moving platform carries while it flies: the shield segment that takes the hits.
    /// </summary>
    public class MovementShield : MonoBehaviour
    {
        /// <summary>The shield segment of this shield (the pilot HUD shows it).</summary>
        public ShieldDamagable damagable;

        public void Awake()
        {
            if (damagable == null)
            {
                damagable = GetComponentInChildren<ShieldDamagable>(true);
            }
        }
    }
}
