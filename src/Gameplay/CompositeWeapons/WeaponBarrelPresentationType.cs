/*
 * How a barrel is mirrored: not at all, horizontally, vertically, or both ways.
 */
namespace Gameplay.CompositeWeapons
{
    public enum WeaponBarrelPresentationType
    {
        Default,
        HorizontalFlip,
        VerticalFlip,
        HorizontalAndVerticalFlip
    }
}
