using SYSALIN.Ship.Object;
using UnityEngine;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// The wrapper of a composite weapon build box: stores a spawned weapon in the box beside it.
    /// </summary>
    public class CompositeWeaponBuildBoxWrapper : MonoBehaviour
    {
        /// <summary>
        /// The weapon last stored in the box; null before one is.
        /// </summary>
        public CompositeWeaponWrapper StoredWeapon { get; private set; }

        public void StoreWeapon(CompositeWeaponWrapper weapon)
        {
            StoredWeapon = weapon;
            var buildBox = GetComponent<CompositeWeaponBuildBox>();
            if (buildBox != null && weapon != null)
            {
                buildBox.SetData(weapon.Data);
            }
        }
    }
}
