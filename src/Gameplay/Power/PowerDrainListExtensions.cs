using System.Collections.Generic;

namespace Gameplay.Power
{
    /// <summary>
    /// What a power element asks of the drains hanging below it: how much power they use together,
    /// and the parent's power state handed down to them.
    /// </summary>
    public static class PowerDrainListExtensions
    {
        public static int ValueOfDrainsUsingPower(this List<PowerDrain> drains)
        {
            int total = 0;
            foreach (var drain in drains)
            {
                if (drain != null)
                    total += drain.PowerUsed();
            }
            return total;
        }

        public static void SetDrainsToPowerState(this List<PowerDrain> drains, bool isOn)
        {
            foreach (var drain in drains)
            {
                if (drain != null)
                    drain.ParentConnectionStateChanged(isOn);
            }
        }
    }
}
