/*
 * Names the input actions a composite weapon can take, with separate torpedo pitch, yaw and scope
 * controls.
 */
namespace Gameplay.CompositeWeapons
{
    public enum WeaponActionType
    {
        Primary,
        Secondary,
        Tertiary,
        AimMove,
        AimSet,
        Action,
        Shoot,
        AltSecondary,
        TorpedoWeapon,
        TorpedoWeaponPitch,
        TorpedoWeaponYaw,
        TorpedoScopeControls
    }
}
