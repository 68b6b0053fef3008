using SYSALIN.Space;

/// <summary>
/// Pairs the targeted unit with the part that takes damage. Either field can be null by default.
/// </summary>
public class WeaponTarget
{
    public OrbitObject TargetedUnit;
    public IDamageReceiver ShootingElement;
}
