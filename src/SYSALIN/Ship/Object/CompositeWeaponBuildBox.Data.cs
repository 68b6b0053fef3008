namespace SYSALIN.Ship.Object
{
    public partial class CompositeWeaponBuildBox
    {
        /// <summary>
        /// The data of the weapon the box builds; null without one.
        /// </summary>
        public Gameplay.CompositeWeapons.CompositeWeaponData GetCompositeWeaponData() => WeaponDataRef?.Get();
    }
}
