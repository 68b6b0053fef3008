using SYSALIN.Space;

namespace SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets
{
    public abstract partial class Turret
    {
        /// <summary>
        /// The object the turret is mounted on.
        /// </summary>
        public OrbitObject NetworkObject => GetComponentInParent<OrbitObject>();
    }
}
