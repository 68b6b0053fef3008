using SYSALIN.Ship.Object;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// The wrapper of a composite weapon build box: stores a spawned weapon in the box beside it,
    /// and, as the box's craft wrapper, gives the space the box takes up.
    /// </summary>
    public class CompositeWeaponBuildBoxWrapper : MonoBehaviour, ICraftWrapper
    {
        /// <summary>
        /// The box around the build box's colliders and renderers.
        /// </summary>
        public CraftVolumes WorldVolumes
        {
            get
            {
                var bounds = new Bounds(transform.position, Vector3.zero);
                foreach (var collider in GetComponentsInChildren<Collider>())
                {
                    bounds.Encapsulate(collider.bounds);
                }
                foreach (var renderer in GetComponentsInChildren<Renderer>())
                {
                    bounds.Encapsulate(renderer.bounds);
                }
                return new CraftVolumes(bounds);
            }
        }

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
