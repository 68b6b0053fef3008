namespace Gameplay.CompositeWeapons
{
    public partial class CompositeWeaponModule
    {
        /// <summary>
        /// The side of the module that spawns its shots, as the weapon mutators reach it: the stats
        /// component (under the module, as its context info reads it) whose damage each shot carries.
        /// </summary>
        public class Ballistics
        {
            public Ballistics(CompositeWeapon.WeaponStats weaponStats)
            {
                WeaponStats = weaponStats;
            }

            public CompositeWeapon.WeaponStats WeaponStats { get; }
        }

        /// <summary>
        /// The module's shot spawning and the stats under it.
        /// </summary>
        public Ballistics BallisticsSpawner => new Ballistics(GetComponentInChildren<CompositeWeapon.WeaponStats>());
    }
}
