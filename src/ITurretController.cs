using Gameplay.CompositeWeapons;

/// <summary>
/// Exposes the CompositeWeaponModule this controller drives as its turret.
/// </summary>
public interface ITurretController
{
    public CompositeWeaponModule Turret { get; }
}
