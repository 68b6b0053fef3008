using Gameplay.CompositeWeapons;

namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// The weapon's figures for the context info: name, damage, fire rate, range and whether it is
    /// manned.
    /// </summary>
    public class WeaponViewModel
    {
        public CompositeWeaponModule Weapon;

        public WeaponViewModel(CompositeWeaponModule weapon)
        {
            Weapon = weapon;
        }

        public string Name => Weapon != null ? Weapon.DisplayName : string.Empty;
        public float Damage => Weapon != null ? Weapon.Damage.Value : 0f;
        public float FireRate => Weapon != null ? Weapon.FireRate.Value : 0f;
        public float Range => Weapon != null ? Weapon.Range.Value : 0f;
        public bool IsTaken => Weapon != null && Weapon.Chair != null && Weapon.IsTaken;
    }
}
