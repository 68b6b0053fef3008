using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class NpcAI
    {
        /// <summary>
        /// Passes a signal to the behaviours: the active one first, then the others in priority
        /// order, until one handles it. False when none does.
        /// </summary>
        public bool SendSignal(BaseSignal signal)
        {
            Initialize();
            if (ActiveBehaviour != null && ActiveBehaviour.HandleSignal(signal))
            {
                return true;
            }
            foreach (BaseBehaviour behaviour in behaviours)
            {
                if (behaviour != ActiveBehaviour && behaviour.HandleSignal(signal))
                {
                    return true;
                }
            }
            return false;
        }

        private void OnDamageReceived(float damage, Vector3 point, OrbitObject source, Gameplay.Damage.DamageType damageType)
        {
            if (source != null && source != OrbitObject)
            {
                SendSignal(new OnAttackSignal(source));
            }
        }
    }
}
