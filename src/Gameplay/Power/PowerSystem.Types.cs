namespace Gameplay.Power
{
    /// <summary>
    /// The share of generated power in use, and the systems of a given kind.
    /// </summary>
    public partial class PowerSystem
    {
        /// <summary>
        /// Power used over power generated: 1 when all of it is drawn, above 1 in overload; 1 when
        /// something draws and nothing generates, 0 when nothing draws.
        /// </summary>
        public float PowerDrainPercentage
        {
            get
            {
                var generated = PowerGenerated();
                var used = PowerUsed();
                if (generated > 0)
                {
                    return (float)used / generated;
                }

                return used > 0 ? 1f : 0f;
            }
        }

        /// <summary>
        /// This system when it is of kind T, else the first system of that kind under it; null
        /// when there is none.
        /// </summary>
        public T GetPowerTypeSystem<T>() where T : PowerSystem
        {
            if (this is T self)
            {
                return self;
            }

            return GetComponentInChildren<T>();
        }
    }
}
