using System.Collections.Generic;

namespace Gameplay.NPC.AI
{
    public abstract partial class BaseBehaviour
    {
        /// <summary>
        /// The summed boost of the distance mods at the given distance to the target: each mod
        /// within its MaxDistanceToTarget gives its DistanceModifier plus ModifierPerMeter for each
        /// meter closer; mods farther away give nothing.
        /// </summary>
        protected static float GetTotalStatBoostFromBuff(List<StatMod> statMods, float distanceToTarget)
        {
            float total = 0f;
            if (statMods == null)
            {
                return total;
            }

            foreach (var statMod in statMods)
            {
                if (statMod == null || distanceToTarget > statMod.MaxDistanceToTarget)
                {
                    continue;
                }

                total += statMod.DistanceModifier + statMod.ModifierPerMeter * (statMod.MaxDistanceToTarget - distanceToTarget);
            }

            return total;
        }
    }
}
