namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// Base of the payload a weapon event carries; each event type that needs data has its own
    /// kind (WESteerData for steering, say).
    /// </summary>
    public abstract class WeaponEventData
    {
    }
}
