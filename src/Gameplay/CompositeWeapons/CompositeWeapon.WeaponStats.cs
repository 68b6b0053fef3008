namespace Gameplay.CompositeWeapons
{
    public partial class CompositeWeapon
    {
        /// <summary>
        /// The weapon's stats component as the weapon module's children carry it.
        /// </summary>
        public class WeaponStats : Gameplay.CompositeWeapons.WeaponStats
        {
        }
    }
}
