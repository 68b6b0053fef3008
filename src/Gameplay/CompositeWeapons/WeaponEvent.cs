namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// Struct, so passing a WeaponEvent copies both Type and the Data field.
    /// </summary>
    public struct WeaponEvent
    {
        public WeaponEventType Type;
        public WeaponEventData Data;
    }
}
