using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Space
{
    public static partial class EffectFactory
    {
        /// <summary>
        /// Looks for targets with <paramref name="targeting"/> and puts a copy of the effect holder
        /// under each one found, running its effect from <paramref name="source"/>.
        /// </summary>
        public static void SpawnSingle(EffectDistributor effect, OrbitObject source, AbstractTargeting targeting)
        {
            if (effect == null || targeting == null) return;

            foreach (var target in targeting.Targets)
            {
                if (target == null) continue;

                var holder = UnityEngine.Object.Instantiate(effect, target.transform);
                holder.initTimestamp = PhotonNetwork.ServerTimestamp;
                if (holder.effect != null)
                {
                    holder.effect.Activate(source, target, holder.initTimestamp);
                }
            }
        }
    }
}
