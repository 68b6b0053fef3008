/// <summary>
/// What a weapon module is doing, as its effects read it.
/// </summary>
public enum WeaponModuleState
{
    Idle,
    ChargingUp,
}
