using System.Collections.Generic;
using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    public partial class NpcAI
    {
        /// <summary>
        /// Has the craft's targeting search round it, then offers every live object it found to the
        /// target listeners: first as a possible attack target, then as something worth investigating.
        /// </summary>
        public void ScanForTargetsToAttack()
        {
            var craft = SpaceCraft;
            if (craft == null || craft.Targeting == null)
            {
                return;
            }

            craft.Targeting.FindAllTargets();
            foreach (var target in new List<OrbitObject>(craft.Targeting.Targets))
            {
                if (target == null || target == craft || target.IsDead)
                {
                    continue;
                }
                if (OnTargetEngaged != null && OnTargetEngaged.Invoke(target))
                {
                    SendSignal(new HostileDetectedSignal(target));
                }
                OnTargetInvestigating?.Invoke(target);
            }
        }
    }
}
