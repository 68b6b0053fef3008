using ResourceAssets;

namespace Gameplay.CompositeWeapons
{
    public partial class CompositeWeaponModule
    {
        /// <summary>
        /// The name of the ammunition carryable the weapon takes.
        /// </summary>
        public string carryableAmmoName;

        /// <summary>
        /// The weapon's asset def.
        /// </summary>
        public CloneStarObjectDef CompositeWeaponDef;
    }
}
