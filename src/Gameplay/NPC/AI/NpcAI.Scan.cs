using System;
using System.Collections.Generic;
using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    public partial class NpcAI
    {
        /// <summary>
        /// Offers every live object the craft's targeting finds round it to the target listeners:
        /// first as a possible attack target, then as something worth investigating.
        /// </summary>
        public void ScanForTargetsToAttack()
        {
            var craft = SpaceCraft;
            if (craft == null || craft.Targeting == null)
            {
                return;
            }

            foreach (var target in new List<OrbitObject>(craft.Targeting.Targets))
            {
                if (target == null || target == craft || target.IsDead)
                {
                    continue;
                }
                // Every listener is asked (each behaviour's scan shares the attention data, so a later
                // one answers false for the target an earlier one took); one taking it is enough.
                bool engaged = false;
                foreach (Func<OrbitObject, bool> listener in OnTargetEngaged?.GetInvocationList() ?? Array.Empty<Delegate>())
                {
                    engaged |= listener(target);
                }
                if (engaged)
                {
                    SendSignal(new HostileDetectedSignal(target));
                }
                OnTargetInvestigating?.Invoke(target);
            }
        }
    }
}
