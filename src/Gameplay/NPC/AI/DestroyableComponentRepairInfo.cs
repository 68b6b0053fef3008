using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// A request, sent on the event bus, to repair a destroyable part by a percentage of its
    /// maximum hit points. The part's owner carries it out.
    /// </summary>
    public class DestroyableComponentRepairInfo
    {
        public readonly DestroyableComponent Destroyable;
        public readonly int HpPercent;
        public readonly ObserverIdentity RequestingIdentity;

        static DestroyableComponentRepairInfo()
        {
            EventBus<DestroyableComponentRepairInfo>.Subscribe(Repair);
        }

        public DestroyableComponentRepairInfo(DestroyableComponent destroyable, int hpPercent, ObserverIdentity requestingIdentity)
        {
            Destroyable = destroyable;
            HpPercent = hpPercent;
            RequestingIdentity = requestingIdentity;
        }

        /// <summary>
        /// Adds the percentage of the part's maximum hit points, up to the maximum, where this
        /// client owns the part.
        /// </summary>
        private static void Repair(DestroyableComponentRepairInfo info)
        {
            var destroyable = info?.Destroyable;
            if (destroyable == null || !destroyable.AmOwner)
            {
                return;
            }
            float max = destroyable.MaxHitPointsValue;
            destroyable.HitPoints = Mathf.Min(max, destroyable.HitPoints + max * info.HpPercent / 100f);
        }
    }
}
