using Gameplay.Utilities;

namespace Gameplay.Power
{
    /// <summary>
    /// The modifiable values that support a protected power system: how fast tripped breakers
    /// cool down, the overload a system takes before it suffers, and the upkeep it costs.
    /// </summary>
    [System.Serializable]
    public class PowerSupportMods
    {
        public ModifiableFloat PowerCapacityRestoreRate = new ModifiableFloat(1f);
        public ModifiableFloat MinOverloadVal = new ModifiableFloat(0f);
        public ModifiableFloat Upkeep = new ModifiableFloat(0f);
    }
}
