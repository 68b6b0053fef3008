namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// Struct, so passing a WeaponEvent copies both Type and the Data field.
    /// </summary>
    public struct WeaponEvent
    {
        public WeaponEventType Type;
        public WeaponEventData Data;
        /// <summary>
        /// Names the event for listeners that tell events apart by name; may be null.
        /// </summary>
        public string Name;
        /// <summary>
        /// The propagator the event started from.
        /// </summary>
        public WeaponEventPropagator Source;

        /// <summary>
        /// An impact event: a hit or a projectile's impact, with its data.
        /// </summary>
        public WeaponEvent(WeaponEventData data, string name, WeaponEventPropagator source)
        {
            Type = WeaponEventType.Impact;
            Data = data;
            Name = name;
            Source = source;
        }
    }
}
