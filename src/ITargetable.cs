using SYSALIN.Space;

/// <summary>
/// Something a weapon can aim at: the unit it belongs to and the part that takes the damage.
/// </summary>
public interface ITargetable
{
    OrbitObject TargetedUnit { get; }

    IDamageReceiver ShootingElement { get; }
}
