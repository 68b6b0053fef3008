namespace Gameplay.CompositeWeapons
{
    public partial class CompositeWeapon
    {
        /// <summary>
        /// True for a weapon that is there, as Unity objects test.
        /// </summary>
        public static implicit operator bool(CompositeWeapon weapon) => weapon != null;
    }
}
