/*
 * Lets a weapon side learn its mirrored partner and whether it is the active one.
 */
namespace Gameplay.CompositeWeapons
{
    public interface IWeaponMirrorAware
    {
        public void SetMirrorPosition(bool isTop, IWeaponMirrorAware otherSide);

        public void SetAsActiveSide(bool isActive);
    }
}
